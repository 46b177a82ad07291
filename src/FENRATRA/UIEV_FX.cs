/*
 * Controls a full-screen darkening mask. Init picks the in-game or main-menu FX set, gives the
 * mask material the Mask_Darkness shader and hides the mask. Fade_Direct sets the shader's
 * _ColorAdj from a 0..1 ratio. Fade_In and Fade_Out derive that ratio from the time since
 * Fade_Begin, and callers poll them until they return true.
 */
using UnityEngine;
using QUALARA;
using static QUALARA.UICore;
namespace FENRATRA{
    public class UIEV_FX {
        #region Init_Cleanup
        public static void Init(bool p_game) {
            if (p_game) {
                UI3D.FX=UI3D.FX_inGame;
            } else {
                UI3D.FX=UI3D.FX_inMain;
            }

            UI3D.FX.Show();

            Shader v_shader=Shader.Find("FENRATRA/Mask_Darkness");
            if (UI3D.FX.Img.Mask != null) {
                if (null != UI3D.FX.Img.Mask.Fui.Mtrl)
                    UI3D.FX.Img.Mask.Fui.Mtrl.shader=v_shader;
                UI3D.FX.Img.Mask.Hide();
            }

            UI3D.FX.Raise(-23);
        }
        private static void P_Cleanup() {
            UI3D.FX.Hide();
        }
        #endregion

        #region FX_Method
        public static float m_Fade, m_Time_Begin,m_Time_inGame;
        /// <summary>
        /// Scales the ratio by Fade.Max and inverts it for a fade-in; for example, Max 1 with ratio
        /// 0.25 fading in gives 0.75. Returns true when the ratio is exactly 1 (a completed fade-in
        /// also hides the mask) or when there is no mask material. Otherwise it shows the mask and
        /// returns false.
        /// </summary>
        public static bool Fade_Direct(float p_ratio,bool p_in) {
            float v_ratio=p_ratio * GameCfg_FENRATRA.FX.Fade.Max;
            if (p_in) v_ratio=GameCfg_FENRATRA.FX.Fade.Max-v_ratio;

            if (UI3D.FX.Img.Mask == null || null == UI3D.FX.Img.Mask.Fui || null == UI3D.FX.Img.Mask.Fui.Mtrl)
                return true;

            UI3D.FX.Img.Mask.Fui.Mtrl.SetFloat("_ColorAdj", v_ratio);
            if (1 == p_ratio) {
                if (p_in)
                    UI3D.FX.Img.Mask.Fui.Disp=false;
                return true;
            } else {
                UI3D.FX.Img.Mask.Fui.Disp=true;
                return false;
            }
        }
        public static void Fade_Begin() {
            m_Time_Begin=Time.time;
        }
        public static void Fade_Fix() {
            Fade_Direct(1, false);
            UI3D.FX.Img.Mask.Fui.Disp=true;
        }
        public static  void ShowMask(float aph)
        {

            // Unlike Fade_Direct, this writes the value as given, without scaling by Fade.Max.
            UI3D.FX.Img.Mask.Fui.Mtrl.SetFloat("_ColorAdj", aph);
            UI3D.FX.Img.Mask.Fui.Disp=true;

        }
        public static  void ShowMask()
        {
            UI3D.FX.Img.Mask.Fui.Mtrl.SetFloat("_ColorAdj", 0.5f);
            UI3D.FX.Img.Mask.Fui.Disp=true;
        }

        public static  void HideMask()
        {
            UI3D.FX.Img.Mask.Fui.Disp=false;
        }
        public static void Fade_Fixed(float p_val) {

        }
        /// <summary>
        /// Fade_Direct(0) leaves the mask displayed, so it has to be hidden afterwards.
        /// </summary>
        public static void Fade_End() {
            Fade_Direct(0, false);
            UI3D.FX.Img.Mask.Fui.Disp=false;
        }
        public static void Fade_Mark_Show() {

        }
        /// <summary>
        /// The index is not used. The result stays false until more than 0.1 s have passed since
        /// m_Time_inGame.
        /// </summary>
        public static bool Fade_In(int index) {

            if(Time.time - m_Time_inGame>0.1f)
                return Fade_In();
            else
            return false;
        }

        public static bool Fade_In() {
            // Example: with Speed 0.5 and 0.25 s since Fade_Begin, the ratio is 0.5. Clipping
            // makes it reach exactly 1, which Fade_Direct's completion test needs.
            float v_ratio=(Time.time-m_Time_Begin)/GameCfg_FENRATRA.FX.Fade.Speed;
            v_ratio=Math_QUALARA.ClipMinMax(v_ratio, 0, 1);

            return Fade_Direct(v_ratio, true);
        }
        public static bool Fade_Out() {
            float v_ratio=(Time.time-m_Time_Begin)/GameCfg_FENRATRA.FX.Fade.Speed;
            v_ratio=Math_QUALARA.ClipMinMax(v_ratio, 0, 1);

            return Fade_Direct(v_ratio, false);
        }
        #endregion
    }
}
