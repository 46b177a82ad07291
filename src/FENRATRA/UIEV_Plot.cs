using System.Collections.Generic;

using UnityEngine;
using Debug = UnityEngine.Debug;

using QUALARA;
using static QUALARA.UICore;

namespace FENRATRA
{
    /// <summary>
    /// Story-mode dialog shown before a stage. It runs as a per-frame state machine. Each dialog
    /// step shows a portrait and a text image and parks in WaitTouch. A touch then moves to
    /// m_NextStep, repeating until End.
    /// </summary>
    public class UIEV_Plot
    {
        //---------variable---------
        public enum PlotStep
        {
            /// <summary>
            /// Idle state, and also what an unmapped chapter/stage leaves behind. Framemove has no
            /// case for it, so nothing advances.
            /// </summary>
            Unknown = 0,
            C1S1_1,
            C1S2_1,
            C1S2_2,
            C1S2_3,
            C1S3_1,
            C1S3_2,
            C1S4_1,
            C1S4_2,
            //chapter 2
            C2S1_1,
            C2S2_1,
            C2S3_1,
            C2S3_2,
            C2S4_1,
            C2S4_2,
            C2S5_1,
            C2S5_2,
            C2S5_3,
            C2S6_1,
            C2S6_2,
            //chapter 3
            C3S1_1,
            C3S1_2,
            C3S1_3,
            C3S2_1,
            C3S2_2,
            C3S2_3,
            C3S2_4,
            C3S3_1,
            C3S3_2,
            C3S4_1,
            C3S5_1,
            C3S5_2,
            C3S6_1,
            C3S6_2,
            C3S7_1,
            C3S7_2,
            C3S7_3,
            C3S8_1,
            C3S8_2,
            //chapter 4
            C4S1_1,
            C4S1_2,
            C4S2_1,
            C4S2_2,
            C4S2_3,
            C4S3_1,
            C4S3_2,
            C4S3_3,
            C4S4_1,
            C4S4_2,
            C4S5_1,
            C4S5_2,
            C4S6_1,
            C4S7_1,
            C4S8_1,
            C4S8_2,
            C4S9_1,
            C4S9_2,
            //-----
            WaitTouch,
            End,
            Count
        }

        static PlotStep m_Step;
        /// <summary>
        /// Written by each dialog step before it parks. It is read only when a touch is consumed in
        /// WaitTouch.
        /// </summary>
        static PlotStep m_NextStep;
        /// <summary>
        /// m_WaitTouch decides whether a touch is captured. m_Touch holds one touch until Framemove
        /// consumes it.
        /// </summary>
        static bool m_WaitTouch;
        static bool m_Touch;
        static UICore.Image m_LastPhoto;

        //---------property_set---------
        static PlotStep NextStep { set { m_NextStep = value; } }
        //---------public---------
        public static void Init()
        {
            //check game type
            if (Game_FENRATRA.GameType != Game_FENRATRA.PlayType.Story)
                    { P_Cleanup(); return; }
            //check plot stage
            PlayerData_FENRATRA.IntArySL _plot = Player_FENRATRA.me.Data.getIA_Plot_Stage(Stage_FENRATRA.SelectedChapter);
            // A nonzero entry means this stage's plot already played (P_End writes 1). In that
            // case the plot is skipped and P_Cleanup goes straight on to entering the game.
            if (_plot.Get(Stage_FENRATRA.SelectedStage) != 0)    { P_Cleanup(); return; }

            UI3D.Plot.Show();
            // The panel is shown with every child hidden. P_showSerif reveals only the parts each
            // line uses.
            UI3D.Plot.dispChilren(false);

            m_Step = PlotStep.Unknown;
            m_WaitTouch = false;
            m_Touch = false;

            // While a line is waiting, E_Touch_Began captures the touch. Outside that state it
            // sets nothing.
            Input_QUALARA.registerTouch_Began_HighPriority(E_Touch_Began);
            // The key is chapter*10 + stage, so stage must stay below 10 to be unique. The stage
            // index is zero-based: chapter 3, stage 4 gives 34, which maps to C3S5_1. Unlisted
            // keys leave m_Step at Unknown.
            switch (Stage_FENRATRA.SelectedChapter * 10 + Stage_FENRATRA.SelectedStage)
            {
                //chapter 1
                case 10: m_Step = PlotStep.C1S1_1; break;
                case 11: m_Step = PlotStep.C1S2_1; break;
                case 12: m_Step = PlotStep.C1S3_1; break;
                case 13: m_Step = PlotStep.C1S4_1; break;

                //chapter 2
                case 20: m_Step = PlotStep.C2S1_1; break;
                case 21: m_Step = PlotStep.C2S2_1; break;
                case 22: m_Step = PlotStep.C2S3_1; break;
                case 23: m_Step = PlotStep.C2S4_1; break;
                case 24: m_Step = PlotStep.C2S5_1; break;
                case 25: m_Step = PlotStep.C2S6_1; break;

                //chapter 3
                case 30: m_Step = PlotStep.C3S1_1; break;
                case 31: m_Step = PlotStep.C3S2_1; break;
                case 32: m_Step = PlotStep.C3S3_1; break;
                case 33: m_Step = PlotStep.C3S4_1; break;
                case 34: m_Step = PlotStep.C3S5_1; break;
                case 35: m_Step = PlotStep.C3S6_1; break;
                case 36: m_Step = PlotStep.C3S7_1; break;
                case 37: m_Step = PlotStep.C3S8_1; break;

                //chapter 4
                case 40: m_Step = PlotStep.C4S1_1; break;
                case 41: m_Step = PlotStep.C4S2_1; break;
                case 42: m_Step = PlotStep.C4S3_1; break;
                case 43: m_Step = PlotStep.C4S4_1; break;
                case 44: m_Step = PlotStep.C4S5_1; break;
                case 45: m_Step = PlotStep.C4S6_1; break;
                case 46: m_Step = PlotStep.C4S7_1; break;
                case 47: m_Step = PlotStep.C4S8_1; break;
                case 48: m_Step = PlotStep.C4S9_1; break;
            }
        }

        public static void Framemove()
        {
            // Each dialog case calls P_showSerif, which switches m_Step to WaitTouch, and then
            // sets where the next touch leads. This is why each line's case runs only once.
            switch (m_Step)
            {
                //------chapter1------
                case PlotStep.C1S1_1:
                    // The second argument is the line number within the stage. It becomes the
                    // suffix of the text image name.
                    P_showSerif(UI3D.Plot.Img.Photo_C0000, 1);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C1S2_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0000, 1);
                    NextStep = PlotStep.C1S2_2;
                    break;
                case PlotStep.C1S2_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C1001, 2);
                    NextStep = PlotStep.C1S2_3;
                    break;
                case PlotStep.C1S2_3:
                    P_showSerif(UI3D.Plot.Img.Photo_C0000, 3);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C1S3_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0000, 1);
                    NextStep = PlotStep.C1S3_2;
                    break;
                case PlotStep.C1S3_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C1002, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C1S4_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0000, 1);
                    NextStep = PlotStep.C1S4_2;
                    break;
                case PlotStep.C1S4_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 2);
                    NextStep = PlotStep.End;
                    break;
                //------Chapter 2-----
                case PlotStep.C2S1_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 1);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C2S2_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 1);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C2S3_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0001, 1);
                    NextStep = PlotStep.C2S3_2;
                    break;
                case PlotStep.C2S3_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C2S4_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 1);
                    NextStep = PlotStep.C2S4_2;
                    break;
                case PlotStep.C2S4_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C1003, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C2S5_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 1);
                    NextStep = PlotStep.C2S5_2;
                    break;
                case PlotStep.C2S5_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 2);
                    NextStep = PlotStep.C2S5_3;
                    break;
                case PlotStep.C2S5_3:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 3);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C2S6_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C1004, 1);
                    NextStep = PlotStep.C2S6_2;
                    break;
                case PlotStep.C2S6_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 2);
                    NextStep = PlotStep.End;
                    break;
                //------Chapter 3-----
                case PlotStep.C3S1_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C1002, 1);
                    NextStep = PlotStep.C3S1_2;
                    break;
                case PlotStep.C3S1_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0000, 2);
                    NextStep = PlotStep.C3S1_3;
                    break;
                case PlotStep.C3S1_3:
                    P_showSerif(UI3D.Plot.Img.Photo_C1002, 3);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C3S2_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 1);
                    NextStep = PlotStep.C3S2_2;
                    break;
                case PlotStep.C3S2_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 2);
                    NextStep = PlotStep.C3S2_3;
                    break;
                case PlotStep.C3S2_3:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 3);
                    NextStep = PlotStep.C3S2_4;
                    break;
                case PlotStep.C3S2_4:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 4);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C3S3_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 1);
                    NextStep = PlotStep.C3S3_2;
                    break;
                case PlotStep.C3S3_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0004, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C3S4_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0004, 1);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C3S5_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C1003, 1);
                    NextStep = PlotStep.C3S5_2;
                    break;
                case PlotStep.C3S5_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C3S6_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 1);
                    NextStep = PlotStep.C3S6_2;
                    break;
                case PlotStep.C3S6_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C3S7_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0000, 1);
                    NextStep = PlotStep.C3S7_2;
                    break;
                case PlotStep.C3S7_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 2);
                    NextStep = PlotStep.C3S7_3;
                    break;
                case PlotStep.C3S7_3:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 3);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C3S8_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 1);
                    NextStep = PlotStep.C3S8_2;
                    break;
                case PlotStep.C3S8_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 2);
                    NextStep = PlotStep.End;
                    break;
                //------chapter4-------
                case PlotStep.C4S1_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 1);
                    NextStep = PlotStep.C4S1_2;
                    break;
                case PlotStep.C4S1_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0001, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C4S2_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 1);
                    NextStep = PlotStep.C4S2_2;
                    break;
                case PlotStep.C4S2_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C1004, 2);
                    NextStep = PlotStep.C4S2_3;
                    break;
                case PlotStep.C4S2_3:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 3);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C4S3_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 1);
                    NextStep = PlotStep.C4S3_2;
                    break;
                case PlotStep.C4S3_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 2);
                    NextStep = PlotStep.C4S3_3;
                    break;
                case PlotStep.C4S3_3:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 3);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C4S4_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 1);
                    NextStep = PlotStep.C4S4_2;
                    break;
                case PlotStep.C4S4_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C4S5_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 1);
                    NextStep = PlotStep.C4S5_2;
                    break;
                case PlotStep.C4S5_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0002, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C4S6_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0001, 1);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C4S7_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 1);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C4S8_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 1);
                    NextStep = PlotStep.C4S8_2;
                    break;
                case PlotStep.C4S8_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C1000, 2);
                    NextStep = PlotStep.End;
                    break;
                case PlotStep.C4S9_1:
                    P_showSerif(UI3D.Plot.Img.Photo_C0003, 1);
                    NextStep = PlotStep.C4S9_2;
                    break;
                case PlotStep.C4S9_2:
                    P_showSerif(UI3D.Plot.Img.Photo_C0005, 2);
                    NextStep = PlotStep.End;
                    break;
                //------process-------
                case PlotStep.WaitTouch:
                    // The current line is hidden before jumping, so the next case starts from an
                    // empty dialog. If the next step is End, it runs on the following frame.
                    if (m_Touch)
                    {
                        m_Touch = false;
                        P_hideSerif();
                        m_Step = m_NextStep;
                    }
                    break;
                case PlotStep.End:
                    // The plot is marked as played before P_Cleanup moves on to Game_Enter.
                    P_End();
                    P_Cleanup();
                    break;
            }

            //page mark blink
            Timer_QUALARA.Interval("plot_page", 0.2f, delegate(Timer_QUALARA.TimerData p_val)
            {
                // Registered under the key "plot_page" on every frame, with a 0.2 s interval. The
                // page mark blinks only while the dialog is up and is forced off otherwise.
                // P_Cleanup removes the timer by this key.
                if (UI3D.Plot.Img.Dlg.Disp)
                    { UI3D.Plot.Img.PageMark.Disp = !UI3D.Plot.Img.PageMark.Disp; }
                else
                    { UI3D.Plot.Img.PageMark.Disp = false; }
            });
        }

        //---------private---------
        static void P_showSerif(UICore.Image p_photo, int p_serif)
        {
            // The previous portrait is hidden first, so only one photo is visible even when
            // consecutive lines use different images.
            if (m_LastPhoto != null)    { m_LastPhoto.Hide(); }

            UI3D.Plot.Img.Dlg.Show();
            UI3D.Plot.Img.Da_lb.Show();
            UI3D.Plot.Img.Da_lt.Show();
            UI3D.Plot.Img.Da_rb.Show();
            UI3D.Plot.Img.Da_rt.Show();
            // The texture is loaded before Serif is shown, so the new line replaces the previous
            // one on screen.
            P_loadSerif_Stage(p_serif);
            UI3D.Plot.Img.Serif.Show();
            p_photo.Show();
            m_LastPhoto = p_photo;

            // Parks the state machine here. Framemove will not re-run this line's case until a
            // touch advances it.
            m_Step = PlotStep.WaitTouch;
            m_WaitTouch = true;
        }
        static void P_hideSerif()
        {
            m_WaitTouch = false;

            UI3D.Plot.Img.Dlg.Hide();
            UI3D.Plot.Img.Da_lb.Hide();
            UI3D.Plot.Img.Da_lt.Hide();
            UI3D.Plot.Img.Da_rb.Hide();
            UI3D.Plot.Img.Da_rt.Hide();
            UI3D.Plot.Img.Serif.Hide();
            // m_LastPhoto is cleared so the next P_showSerif has nothing left to hide.
            if (m_LastPhoto != null)    { m_LastPhoto.Hide(); m_LastPhoto = null; }
        }

        static void P_loadSerif_Stage(int p_idx)
        {
            string _name;
            _name = "c"+Stage_FENRATRA.SelectedChapter+"s"+(Stage_FENRATRA.SelectedStage+1)+"_"+p_idx;
            P_loadSerif(_name);
        }

        static void P_loadSerif_Chapter(int p_idx)
        {
            string _name;
            _name = "p"+Stage_FENRATRA.SelectedChapter.ToString("D3")+"_"+p_idx;
            P_loadSerif(_name);
        }

        static void P_loadSerif(string p_name)
        {
            string _path;
            // The loaded asset replaces the main texture of the Serif material, which is shared by
            // every line.
            _path = "FENRATRA/UI/font2/plot/"+p_name;
            Debug_FENRATRA.Log("loadSerif: "+_path);
            //load dialog from pkg
            UI3D.Plot.Img.Serif.Fui.Mtrl.mainTexture = 
                    (Texture)T2D_QUALARA.Load_fromResources_inPkg(_path);
        }

        /// <summary>
        /// Captures a touch only while a line is displayed, returning false then. In every other
        /// state it returns true and sets nothing.
        /// </summary>
        static bool E_Touch_Began(Touch_QUALARA p_val)
        {
            if (m_WaitTouch)    { m_Touch = true; return false; }
            return true;
        }
        static void P_End()
        {
            // Writes 1 only while the entry is still 0, so a stage that is already marked is left
            // as is. Init reads this entry to skip the plot.
            PlayerData_FENRATRA.IntArySL _plot = Player_FENRATRA.me.Data.getIA_Plot_Stage(Stage_FENRATRA.SelectedChapter);
            if (_plot.Get(Stage_FENRATRA.SelectedStage) == 0)
                _plot.Set(Stage_FENRATRA.SelectedStage, 1);    //set plot played
        }
        static void P_Cleanup()
        {
            // Resets all state so a later Init starts from Unknown. It also drops the touch
            // handler and the blink timer.
            m_Step = PlotStep.Unknown;
            m_NextStep = PlotStep.Unknown;
            m_WaitTouch = false;
            m_Touch = false;
            m_LastPhoto = null;

            Timer_QUALARA.Remove("plot_page");
            Input_QUALARA.unregisterTouch_Began(E_Touch_Began);
            // Both the skip path in Init and the End step come through here, so the stage always
            // proceeds to Game_Enter.
            Main_FENRATRA.Step = Main_FENRATRA.MainStep.Game_Enter;
            UIEV_FX.Fade_Begin();
        }
    }
}
