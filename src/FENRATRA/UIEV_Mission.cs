/*
 * Runs the mission screen. It builds five mission rows from one template, fills each from the
 * stored mission slots and the player's progress counters, and lets a reward be claimed once per
 * mission. Init must run first: it overlays the screen, loads or regenerates the slot list, builds
 * the rows and registers the touch handlers. Framemove then updates the countdown each frame and
 * regenerates the missions when it reaches zero. P_Cleanup, called by every exit method, undoes
 * what Init did, so these methods share static state and have to run in that order.
 */
using System;
using UnityEngine;
using FUI;
using QUALARA;

namespace FENRATRA
{
    public class UIEV_Mission
    {
        /// <summary>
        /// Row transforms are named with this prefix followed by the slot index, e.g. "record_3".
        /// </summary>
        public const string Prefix_Record = "record_";

        /// <summary>
        /// Counts the top rows P_SetTop has already given to claimable missions; Init resets it to
        /// 0 before the rows are laid out.
        /// </summary>
        private static int add;
        /// <summary>
        /// True between a touch that began inside the dialog bound and the touch end; while it is
        /// false, E_Moved does nothing.
        /// </summary>
        private static bool m_Down;
        private static int m_Last_Y;
        /// <summary>
        /// Vertical scroll offset, kept within 0 to GameCfg_FENRATRA.Scroll.Mission.Max and written
        /// straight to the container's local y.
        /// </summary>
        private static int m_Scroll_Cur;
        /// <summary>
        /// Parent of all five cloned rows, so moving this one transform scrolls them together.
        /// </summary>
        private static UnityEngine.Transform m_TF_Container;

        /// <summary>
        /// Local positions read from element 0 of each widget group in Init; P_Cleanup puts every
        /// element of that group back at this position.
        /// </summary>
        private static UnityEngine.Vector3 m_Pos_Bonus;
        private static UnityEngine.Vector3 m_Pos_Prgs_Term;
        private static UnityEngine.Vector3 m_Pos_Descrip;
        private static UnityEngine.Vector3 m_Pos_Type;

        private static GameObject m_GO_Complete;

        /// <summary>
        /// These three arrays are indexed by display slot (0–4), as are m_TF_Record and
        /// m_Ary_RecNo.
        /// </summary>
        private static UICore.Button[] m_Ary_Btn_Disabled;
        private static UICore.Button[] m_Ary_Btn_Done;
        private static UICore.Button[] m_Ary_Btn_Receive;

        private static Transform[] m_TF_Record; // 0-top,...
        /// <summary>
        /// Mission data index shown in each slot. Slot 0 holds the last entry of
        /// Value_FENRATRA.Mission.Ary_Data, and slots 1–4 hold the records picked by Refresh.
        /// </summary>
        private static int[] m_Ary_RecNo;
        /// <summary>
        /// Term type of each picked record, used only inside Refresh to stop two slots sharing a
        /// type.
        /// </summary>
        private static int[] m_Ary_RecType;
        private static string refreshTime = "02";//任務更新時間(小時)
        private static bool startRefresh;//是否開始刷新?真->不進行刷新
        public static bool onceRefresh;
        /// <summary>
        /// Set by checkComplete when any shown mission is claimable and not yet received;
        /// P_checkComplete clears it before re-evaluating.
        /// </summary>
        public static bool Dirty { get; set; }

        /// <summary>
        /// Returns the live slot array itself, not a copy.
        /// </summary>
        public static int[] RefreshData
        {
            get { return m_Ary_RecNo; }
        }

        public static bool isEnterMission { get; set; }    
        /// <summary>
        /// False when there is no completion object or it has no legacy animation component;
        /// otherwise reports whether that animation is running.
        /// </summary>
        public static bool isPlaying
        {
            get
            {
                if (null == m_GO_Complete)
                {
                    return false;
                }
                if (null == m_GO_Complete.animation)
                {
                    return false;
                }
                return m_GO_Complete.animation.isPlaying;
            }
        }

        

        /// <summary>
        /// Builds the screen. Shared widgets are moved under the first row template, which is
        /// cloned five times. Per-slot widgets are moved into each clone, buttons are linked, and
        /// each slot is filled and ordered.
        /// </summary>
        public static void Init()
        {
            int i, record;
            Transform tf_record, tf_record_0, tf_tmp;
            Vector3 pos_record, v3_tmp;
            UICore.Button btn_tmp;
            int[] refresh;

            add = 0;
            GRT_UI_FENRATRA.Overlay(UI3D.Mission.ID, true);
            // checkRefresh runs before the rows exist. When it regenerates missions it returns
            // null and m_Ary_RecNo is already filled by Refresh.
            refresh = checkRefresh();
            P_updateTime();

            // These handlers stay registered until P_Cleanup unregisters them.
            Input_QUALARA.registerTouch_Began(E_Began);
            Input_QUALARA.registerTouch_Ended(E_Ended);
            Input_QUALARA.registerTouch_Moved(E_Moved);

            m_Scroll_Cur = 0;
            // Row pitch in world units, taken from the gap between the first two design rows; the
            // second design row is only a measure and is hidden.
            var height = (int)(UI3D.Mission.Img.Record_1nd.TF.position.y - UI3D.Mission.Img.Record_2nd.TF.position.y);
            UI3D.Mission.Img.Record_2nd.Hide();
            tf_record_0 = UI3D.Mission.Img.Record_1nd.TF;
            pos_record = tf_record_0.position;
            tf_record_0.name = Prefix_Record + 0;

            // The shared widgets become children of the template before it is cloned, so every
            // clone gets its own copy of them.
            P_changeParent(tf_record_0);

            tf_record_0.gameObject.SetActive(true);

            m_TF_Container = UI3D.Mission.TF.FindChild("ScrollContainer");
            if (null == m_TF_Container)
            {
                m_TF_Container = GO_QUALARA.New("ScrollContainer", UI3D.Mission.TF);
            }
            m_TF_Container.localScale = Vector3.one;


            m_Ary_Btn_Disabled = new UICore.Button[5];
            m_Ary_Btn_Done = new UICore.Button[5];
            m_Ary_Btn_Receive = new UICore.Button[5];

            // Saved before the loop reparents and shifts these widgets, so that P_Cleanup can
            // restore them.
            m_Pos_Bonus = UI3D.Mission.Num.Ary_Bonus[0].TF.localPosition;
            m_Pos_Prgs_Term = UI3D.Mission.Num.Ary_Prgs_Term[0].TF.localPosition;
            m_Pos_Descrip = UI3D.Mission.Img.Ary_Descrip[0].TF.localPosition;
            m_Pos_Type = UI3D.Mission.Img.Type.TF.localPosition;

            m_TF_Record = new Transform[5] { null, null, null, null, null, };
            for (i = 0; i < 5; i++)
            {
                tf_record = ((GameObject)UnityEngine.Object.Instantiate(tf_record_0.gameObject)).transform;
                m_TF_Record[i] = tf_record;
                tf_record.name = Prefix_Record + i;

                // The world position is set before the parent. Assigning Transform.parent keeps
                // the world position, so each clone stays one pitch below the previous one.
                tf_record.position = pos_record;
                tf_record.parent = m_TF_Container;

                tf_record.localScale = tf_record_0.localScale;

                tf_tmp = UI3D.Mission.Num.Ary_Bonus[i].TF;
                tf_tmp.parent = tf_record;
                v3_tmp = tf_tmp.localPosition;
                // Moves the slot's widget down by i row pitches, converted to local units. E.g.
                // height 120, Scale.y 2, i 3 gives 180 units lower.
                v3_tmp.y -= height * i / UICore.Scale.y;
                tf_tmp.localPosition = v3_tmp;

                tf_tmp = UI3D.Mission.Num.Ary_Prgs_Term[i].TF;
                tf_tmp.parent = tf_record;
                v3_tmp = tf_tmp.localPosition;
                v3_tmp.y -= height * i / UICore.Scale.y;
                tf_tmp.localPosition = v3_tmp;

                tf_tmp = UI3D.Mission.Img.Ary_Descrip[i].TF;
                tf_tmp.parent = tf_record;
                v3_tmp = tf_tmp.localPosition;
                v3_tmp.y -= height * i / UICore.Scale.y;
                tf_tmp.localPosition = v3_tmp;

                pos_record.y -= height;
                
                // Each button is found by name inside this clone and bound to the manager of the
                // matching design button, so clicks and drawing go through that manager.
                btn_tmp = UI3D.Mission.LinkButton("btn31_receive", tf_record);
                btn_tmp.Fui.Bind(UI3D.Mission.Btn.Receive.Fui.Mgr);
                m_Ary_Btn_Receive[i] = btn_tmp;
                btn_tmp.TF.name = "btn31_recv_" + i;
                btn_tmp.Index = i;
                btn_tmp.E_Click = E_Click_Receive;

                btn_tmp = UI3D.Mission.LinkButton("btn31_done", tf_record);
                btn_tmp.Fui.Bind(UI3D.Mission.Btn.Done.Fui.Mgr);
                m_Ary_Btn_Done[i] = btn_tmp;
                btn_tmp.TF.name = "btn31_done_" + i;
                btn_tmp.Index = i;
                // The check for the done and disabled buttons always returns false, so only the
                // receive button has a click handler.
                btn_tmp.E_Check = p_tgt => false;

                btn_tmp = UI3D.Mission.LinkButton("btn31_disabled", tf_record);
                btn_tmp.Fui.Bind(UI3D.Mission.Btn.Disabled.Fui.Mgr);
                m_Ary_Btn_Disabled[i] = btn_tmp;
                btn_tmp.TF.name = "btn31_disabled_" + i;
                btn_tmp.Index = i;
                btn_tmp.E_Check = p_tgt => false;


                // The single type image is attached only to the first clone.
                if (0 == i)
                {
                    UI3D.Mission.Img.Type.TF.parent = tf_record;
                }
            } // loop i

            if (null != refresh)
            {
                m_Ary_RecNo = refresh;
            }

            // P_Setup must run before P_SetTop for each slot, because P_SetTop reads the receive
            // button's Disp that P_Setup has just set.
            for (i = 0; i < m_TF_Record.Length; i++)
            {
                record = m_Ary_RecNo[i];
                P_Setup(i, record, m_TF_Record[i]);

                P_SetTop(i, record, m_TF_Record[i]);
            }

            // Only the template is hidden; the clones were made while it was active and stay
            // visible.
            tf_record_0.gameObject.SetActive(false);

            startRefresh = false;
            onceRefresh = false;
        }

        /// <summary>
        /// Claims the reward of the slot whose receive button was clicked. The received flag is
        /// stored before the bonus is added, so a repeated click returns early at the check below.
        /// </summary>
        private static void E_Click_Receive(UICore.Clickable p_tgt)
        {
            int record = m_Ary_RecNo[p_tgt.Index];
            Value_Mission_FENRATRA.MissionData data = Value_FENRATRA.Mission.Ary_Data[record];
            if (0 != Player_FENRATRA.me.Data.IA_MissionReceive.Get(record))
            {
                // too latency
                return;
            }

            Player_FENRATRA.me.Data.IA_MissionReceive.Set(record, 1);
            // Bonus type 1 adds gold and type 3 adds medals, each with a message. Type 2 and any
            // other value award nothing here.
            switch (data.BonusType)
            {
                case 1:
                    Player_FENRATRA.me.Data.Gold += data.BonusCount;
                    Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Mission, MessageBonusType_FENRATRA.Gold, data.BonusCount));
                    break;
                case 2: // class A
                    break;
                case 3:
                    Player_FENRATRA.me.Data.Medal += data.BonusCount;
                    Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Mission, MessageBonusType_FENRATRA.Medal, data.BonusCount));
                    break;
                default:
                    break;
            }

            // Redraws the slot so it now shows the done button and hides the receive button.
            P_Setup(p_tgt.Index, m_Ary_RecNo[p_tgt.Index], m_TF_Record[p_tgt.Index]);
            for (int i = 0; i < 1; i++)
            {
                if (i != p_tgt.Index)
                {
                    P_Setup(i, m_Ary_RecNo[i], m_TF_Record[i]);
                }
            }

            Message_FENRATRA.Begin();
        }

        /// <summary>
        /// Starts a drag only when the touch lies inside the dialog bound, which is computed the
        /// first time it is needed. Touches outside leave m_Down unchanged.
        /// </summary>
        private static bool E_Began(Touch_QUALARA p_val)
        {
            if (null == UI3D.Mission.Dlg.Bound)
            {
                UI3D.Mission.Dlg.RecalculateBound();
            }

            if (!UI3D.Mission.Dlg.Bound.Contains(p_val.xy))
            {
                return true;
            }

            m_Down = true;
            m_Last_Y = p_val.Y;
            return true;
        }

        private static bool E_Ended(Touch_QUALARA p_val)
        {
            m_Down = false;
            return true;
        }

        private static bool E_Moved(Touch_QUALARA p_val)
        {
            if (!m_Down)
            {
                return true;
            }

            var v3 = m_TF_Container.localPosition;
            // Moving the finger by +40 in Y lowers the offset by 40; the result is then clamped to
            // 0..Max.
            m_Scroll_Cur -= p_val.Y - m_Last_Y;
            m_Last_Y = p_val.Y;
            if (m_Scroll_Cur < 0)
            {
                m_Scroll_Cur = 0;
            }
            else if (m_Scroll_Cur > GameCfg_FENRATRA.Scroll.Mission.Max)
            {
                m_Scroll_Cur = GameCfg_FENRATRA.Scroll.Mission.Max;
            }
            v3.y = m_Scroll_Cur;
            m_TF_Container.localPosition = v3;

            // Button hit bounds are cached, so they are recalculated after every scroll to match
            // where the buttons now are.
            for (int i = 0; i < m_Ary_Btn_Receive.Length; i++)
            {
                m_Ary_Btn_Disabled[i].RecalculateBound();
                m_Ary_Btn_Done[i].RecalculateBound();
                m_Ary_Btn_Receive[i].RecalculateBound();
            }

            return true;
        }

        /// <summary>
        /// Moves every shared row widget under the given transform: the template in Init, and the
        /// screen root in P_Cleanup.
        /// </summary>
        private static void P_changeParent(Transform p_tf)
        {
            UI3D.Mission.Btn.Disabled.TF.parent = p_tf;
            UI3D.Mission.Btn.Done.TF.parent = p_tf;
            UI3D.Mission.Btn.Receive.TF.parent = p_tf;
            UI3D.Mission.Img.FBG_Term.TF.parent = p_tf;
            UI3D.Mission.Img.FBG_Descrip.TF.parent = p_tf;
            UI3D.Mission.Img.FBG_Difficult.TF.parent = p_tf;
            UI3D.Mission.Img.Font_Bonus.TF.parent = p_tf;
            UI3D.Mission.Img.Font_Difficult.TF.parent = p_tf;
            UI3D.Mission.Img.Gold.TF.parent = p_tf;
            UI3D.Mission.Img.Jade.TF.parent = p_tf;
            UI3D.Mission.Img.Medal.TF.parent = p_tf;

            for (int i = 0; i < UI3D.Mission.Img.Ary_Star_On.Length; i++)
            {
                UI3D.Mission.Img.Ary_Star_On[i].TF.parent = p_tf;
            }
            for (int i = 0; i < UI3D.Mission.Img.Ary_Star_Off.Length; i++)
            {
                UI3D.Mission.Img.Ary_Star_Off[i].TF.parent = p_tf;
            }
        }

        /// <summary>
        /// Reads the five persisted slot records. More than one zero means no usable set is stored,
        /// so it regenerates through Refresh and returns null. One zero is allowed because record 0
        /// is a valid random pick, e.g. {last,3,0,7,9} is kept. A zero in slot 0 is replaced with
        /// the last mission entry.
        /// </summary>
        public static int[] checkRefresh()
        {
            int n = 0;
            int[] tmp;
            tmp = new int[5];
            for(int i=0 ; i< tmp.Length ; i++)
            {
                tmp[i] = Player_FENRATRA.me.Data.IA_MissionRefreshData.Get(i);
                if (tmp[i] == 0)
                {
                    n++;
                }
            }
            if (n > 1)
            {
                Refresh();

                return null;
            }
            else
            {
                if (tmp[0].Equals(0))
                {
                    tmp[0] = Value_FENRATRA.Mission.Ary_Data.Length - 1;
                }
                
                return tmp;
            }
        }

        /// <summary>
        /// Public wrapper over P_checkComplete: true when at least one shown mission has just
        /// become claimable.
        /// </summary>
        public static bool checkComplete()
        {
            bool isComp = false;

            isComp =  P_checkComplete();

            if (!isComp) { return false; }

            return true;
        }

        /// <summary>
        /// Returns false before any slots exist. Otherwise it re-runs checkComplete for all five
        /// slots.
        /// </summary>
        private static bool P_checkComplete()
        {
            bool flag = false;

            if(null == m_Ary_RecNo)
            {
                return false;
            }

            Dirty = false;
            for (int i = 0; i < 5; i++)
            {
                // checkComplete is evaluated first in the condition, so it runs for every slot
                // even after flag is true; that sets Dirty and the remind flag for each slot.
                if (checkComplete(i, m_Ary_RecNo[i])
                    && !flag)
                {
                    flag = true;
                }
            }

            return flag;
        }

        /// <summary>
        /// A mission is available when it has not been received and its progress reaches its
        /// target. It returns true only the first time an available mission is seen, because the
        /// remind flag is then set to 1 and later calls return false.
        /// </summary>
        public static bool checkComplete(int p_idx, int p_rec)
        {
            bool ret = false;
            int val = 0, needed = 0, status = 0, remindstatus = 0;
            Value_Mission_FENRATRA.MissionData data = Value_FENRATRA.Mission.Ary_Data[p_rec];

            val = P_getTermValue(p_rec + 1);

            status = Player_FENRATRA.me.Data.IA_MissionReceive.Get(p_rec);

            // The last mission entry is the daily one; its target is fixed at 4 instead of
            // TermCount.
            if (Value_FENRATRA.Mission.Ary_Data.Length - 1 == p_rec)
            {
                needed = 4;
            }
            else
            {
                needed = data.TermCount;
            }

            if (0 == status && val >= needed) // available
            {
                if (!Dirty) { Dirty = true; }

                remindstatus = Player_FENRATRA.me.Data.IA_MissionRemind.Get(p_rec);

                if (0 == remindstatus)
                {
                    ret = true;//剛達成任務狀態
                    Player_FENRATRA.me.Data.IA_MissionRemind.Set(p_rec, 1);
                }
            }

            return ret;
        }

        /// <summary>
        /// Moves claimable rows toward the top by swapping positions. Example: receive is shown on
        /// slots 0 and 3 only. Slot 0 sets add to 1. Slot 3 then finds slot 1 not claimable, swaps
        /// the positions of rows 1 and 3, and sets add to 2.
        /// </summary>
        private static void P_SetTop(int p_idx, int p_rec, Transform p_tf)
        {
            if (m_Ary_Btn_Receive[p_idx].Disp)
            {//which btn to disp first
                Vector3 pos = Vector3.zero;
                //top

                if (p_idx == add)
                {
                    add++;
                }
                else
                {
                    if (add == 0) { add = 1; }

                    // The search starts at add, which is at least 1 here, so row 0 is never moved
                    // and rows already promoted stay in place.
                    for (int i = add; i < p_idx; i++)
                    {
                        if (!m_Ary_Btn_Receive[i].Disp)
                        {
                            pos = m_TF_Record[i].localPosition;
                            m_TF_Record[i].localPosition = p_tf.localPosition;
                            p_tf.localPosition = pos;
                            // switch pos
                            add++;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills one row. It shows "progress/target", the button for the row's state, the
        /// difficulty stars, the bonus icon and amount, and the description image.
        /// </summary>
        private static void P_Setup(int p_idx, int p_rec, Transform p_tf)
        {
            int i;
            int val = 0;
            int needed = 0, realIdx = 0;
            string txt;
            FUI_Mgr mgr = UI3D.Mission.Btn.Receive.Fui.Mgr;
            // Icons are looked up by name inside this row under the receive button's manager, so
            // each clone changes only its own copies.
            FUI_Icon icon_Gold = (FUI_Icon)FUI_Base.FindInChild(mgr, p_tf, "icon_gold");
            FUI_Icon icon_Medal = (FUI_Icon)FUI_Base.FindInChild(mgr, p_tf, "icon_diamond");
            FUI_Icon icon_ClassA = (FUI_Icon)FUI_Base.FindInChild(mgr, p_tf, "icon_medal");
            FUI_Base[] ary_Star_Off = new FUI_Base[3]
            {
                FUI_Base.FindInChild(mgr, p_tf, "icon_star_off_1"),
                FUI_Base.FindInChild(mgr, p_tf, "icon_star_off_2"),
                FUI_Base.FindInChild(mgr, p_tf, "icon_star_off_3"),
            };
            FUI_Base[] ary_Star_On = new FUI_Base[3]
            {
                FUI_Base.FindInChild(mgr, p_tf, "icon_star_on_1"),
                FUI_Base.FindInChild(mgr, p_tf, "icon_star_on_2"),
                FUI_Base.FindInChild(mgr, p_tf, "icon_star_on_3"),
            };
            FUI_Number num_Bonus = (FUI_Number)UI3D.Mission.Num.Ary_Bonus[p_idx].Fui;
            FUI_Number num_Prgs_Term = (FUI_Number)UI3D.Mission.Num.Ary_Prgs_Term[p_idx].Fui;
            Value_Mission_FENRATRA.MissionData missionData = Value_FENRATRA.Mission.Ary_Data[p_rec];

            // The progress counter is selected by record index plus one, e.g. record 4 uses case
            // 5.
            val = P_getTermValue(p_rec + 1);

            if (Value_FENRATRA.Mission.Ary_Data.Length - 1 == p_rec)
            {
                needed = 4;
            }
            else
            {
                needed = missionData.TermCount;
            }

            num_Prgs_Term.setValue(val + "/" + needed);

            // A received mission shows only done. Otherwise it shows receive when progress reaches
            // the target, or disabled when it does not.
            int status = Player_FENRATRA.me.Data.IA_MissionReceive.Get(p_rec);
            if (0 == status)
            { // not yet got
                m_Ary_Btn_Done[p_idx].Hide();
                if (val >= needed)
                {
                    m_Ary_Btn_Receive[p_idx].Disp = true;
                    m_Ary_Btn_Disabled[p_idx].Hide();
                }
                else
                {
                    m_Ary_Btn_Receive[p_idx].Disp = false;
                    m_Ary_Btn_Disabled[p_idx].Show();
                }
            }
            else
            {
                m_Ary_Btn_Done[p_idx].Show();
                m_Ary_Btn_Receive[p_idx].Hide();
                m_Ary_Btn_Disabled[p_idx].Hide();
            }


            // With Difficult 2, stars 1–2 show on and star 3 shows off; values of 3 or more light
            // all three.
            for (i = 0; i < 3; i++)
            {
                ary_Star_Off[i].Disp = i + 1 > missionData.Difficult;
                ary_Star_On[i].Disp = i + 1 <= missionData.Difficult;
            }

            icon_ClassA.Disp = false;
            icon_Gold.Disp = false;
            icon_Medal.Disp = false;
            // Only bonus type 1 gets the gold icon; every other type shows the class A icon, and
            // the medal icon stays hidden.
            switch (missionData.BonusType)
            {
                case 1:
                    icon_Gold.Disp = true;
                    break;
                default:
                    icon_ClassA.Disp = true;
                    break;
            }

            txt = missionData.BonusCount + string.Empty;
            if (null != num_Bonus)
            {
                num_Bonus.setValue(txt);
            }

            // The description image name uses the one-based record number padded to two digits,
            // e.g. record 4 gives "mission_font_descrip_05".
            realIdx = p_rec + 1;
            UICore.changeUV(UI3D.Mission.Img.Ary_Descrip[p_idx], UI3D.Mission.ID, "mission_font_descrip_" + realIdx.ToString("D2"));
        }

        /// <summary>
        /// Maps a term type to the player's matching mission counter. When the debug mission config
        /// is enabled, the configured value replaces it. Unlisted types return 0.
        /// </summary>
        private static int P_getTermValue(int p_type)
        {
            int val = 0;

            switch (p_type)
            {
                case 1:
                case 2:
                case 3:
                    val = Player_FENRATRA.me.Data.GoldSpend_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.GoldSpend; }
                    break;
                case 4:
                case 5:
                case 6:
                    val = Player_FENRATRA.me.Data.CollectBonus_Gold_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.CollectBonus_Gold; }
                    break;
                case 7:
                case 8:
                case 9:
                    val = Player_FENRATRA.me.Data.PlayTimes_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.PlayTimes; }
                    break;
                case 10:
                case 11:
                case 12:
                    val = Player_FENRATRA.me.Data.Win_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.Win; }
                    break;
                case 13:
                case 14:
                    // The four item purchase counts are summed and divided with integer division:
                    // 7+9+3+4 = 23 gives 2.
                    val = (Player_FENRATRA.me.Data.ItemBuy_Boost_Mission + Player_FENRATRA.me.Data.ItemBuy_Missile_Mission + Player_FENRATRA.me.Data.ItemBuy_Shield_Mission + Player_FENRATRA.me.Data.ItemBuy_Stealth_Mission) / 10;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemBuy; }
                    break;
                case 15:
                case 16:
                    val = Player_FENRATRA.me.Data.ItemCost_Boost_Mission + Player_FENRATRA.me.Data.ItemCost_Missile_Mission + Player_FENRATRA.me.Data.ItemCost_Shield_Mission + Player_FENRATRA.me.Data.ItemCost_Stealth_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemCost; }
                    break;
                case 17:
                case 18:
                case 19:
                    val = Player_FENRATRA.me.Data.PlayTimes_Free_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.PlayTimes_Free; }
                    break;
                case 20:
                    val = Player_FENRATRA.me.Data.PlayTimes_SpeedRace_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.PlayTimes_SpeedRace; }
                    break;
                case 21:
                    val = Player_FENRATRA.me.Data.PlayTimes_TimeAttack_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.PlayTimes_TimeAttack; }
                    break;
                case 22:
                    val = Player_FENRATRA.me.Data.PlayTimes_Knockout_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.PlayTimes_Knockout; }
                    break;
                case 23:
                    val = Player_FENRATRA.me.Data.Win_SpeedRace_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.Win_SpeedRace; }
                    break;
                case 24:
                    val = Player_FENRATRA.me.Data.Win_TimeAttack_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.Win_TimeAttack; }
                    break;
                case 25:
                    val = Player_FENRATRA.me.Data.Win_Knockout_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.Win_Knockout; }
                    break;
                case 26:
                    val = Player_FENRATRA.me.Data.ItemBuy_Boost_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemBuy_Boost; }
                    break;
                case 27:
                    val = Player_FENRATRA.me.Data.ItemUsed_Boost_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemUsed_Boost; }
                    break;
                case 28:
                    val = Player_FENRATRA.me.Data.ItemBuy_Missile_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemBuy_Missile; }
                    break;
                case 29:
                    val = Player_FENRATRA.me.Data.ItemUsed_Missile_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemUsed_Missile; }
                    break;
                case 30:
                    val = Player_FENRATRA.me.Data.ItemBuy_Stealth_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemBuy_Stealth; }
                    break;
                case 31:
                    val = Player_FENRATRA.me.Data.ItemUsed_Stealth_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemUsed_Stealth; }
                    break;
                case 32:
                    val = Player_FENRATRA.me.Data.ItemBuy_Shield_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemBuy_Shield; }
                    break;
                case 33:
                    val = Player_FENRATRA.me.Data.ItemUsed_Shield_Mission;
                    if (GameCfg_FENRATRA.Debug_Cfg.Mission.isEnable) { val = GameCfg_FENRATRA.Debug_Cfg.Mission.ItemUsed_Shield; }
                    break;
                case 34:
                    // Counts how many of slots 1–4 have been received, so it ranges from 0 to 4;
                    // slot 0 is not counted.
                    for (int i = 1; i < m_Ary_RecNo.Length; i++)
                    {
                        if (0 != Player_FENRATRA.me.Data.IA_MissionReceive.Get(m_Ary_RecNo[i]))
                        {
                            val++;
                        }
                    }
                    break;
            }
            return val;
        }

        /// <summary>
        /// Undoes Init. Widgets go back under the screen root at their saved positions, the linked
        /// buttons are released, the row container is destroyed and the touch handlers are removed.
        /// </summary>
        private static void P_Cleanup()
        {
            if (null != m_GO_Complete)
            {
                GO_QUALARA.Destroy(m_GO_Complete);
                m_GO_Complete = null;
            }
            UI3D.Mission.Hide();

            UI3D.Mission.Img.Type.TF.parent = UI3D.Mission.TF;
            UI3D.Mission.Img.Type.TF.localPosition = m_Pos_Type;

            // Every element of each group returns to the single position saved from element 0.
            for (int i = 0; i < UI3D.Mission.Num.Ary_Bonus.Length; i++)
            {
                Transform tf;

                tf = UI3D.Mission.Num.Ary_Bonus[i].TF;
                tf.parent = UI3D.Mission.TF;
                tf.localPosition = m_Pos_Bonus;

                tf = UI3D.Mission.Num.Ary_Prgs_Term[i].TF;
                tf.parent = UI3D.Mission.TF;
                tf.localPosition = m_Pos_Prgs_Term;

                tf = UI3D.Mission.Img.Ary_Descrip[i].TF;
                tf.parent = UI3D.Mission.TF;
                tf.localPosition = m_Pos_Descrip;
            }

            for (int i = 0; i < m_Ary_Btn_Disabled.Length; i++)
            {
                UI3D.Mission.Unlink(m_Ary_Btn_Disabled[i]);
            }
            for (int i = 0; i < m_Ary_Btn_Done.Length; i++)
            {
                UI3D.Mission.Unlink(m_Ary_Btn_Done[i]);
            }
            for (int i = 0; i < m_Ary_Btn_Receive.Length; i++)
            {
                UI3D.Mission.Unlink(m_Ary_Btn_Receive[i]);
            }

            // The shared widgets must leave the template before the container is destroyed.
            P_changeParent(UI3D.Mission.TF);

            if (null != m_TF_Container)
            {
                GO_QUALARA.Destroy(m_TF_Container);
                m_TF_Container = null;
            }

            // Without this, the drag handlers would keep receiving touches after the screen is
            // left.
            Input_QUALARA.unregisterTouch_Began(E_Began);
            Input_QUALARA.unregisterTouch_Ended(E_Ended);
            Input_QUALARA.unregisterTouch_Moved(E_Moved);
        }

        /// <summary>
        /// Regenerates the slots and redraws all five rows in their current positions; P_SetTop is
        /// not run again.
        /// </summary>
        public static void RefreshMission()
        {
            Refresh();
            for (int i = 0; i < m_TF_Record.Length; i++)
            {
                P_Setup(i, m_Ary_RecNo[i], m_TF_Record[i]);
            }
        }

        /// <summary>
        /// Shows the time left until the next mission reset and regenerates once when the countdown
        /// reads zero.
        /// </summary>
        private static void P_updateTime()
        {
            float sec = CalcaTime();
            // startRefresh stops a second refresh while the display still reads zero. Only Init
            // clears it, so this runs at most once per time the screen is opened.
            if (String_QUALARA.Format_Sec(sec) == "00:00:00" && !startRefresh)
            {//這次剛達成00:00:00時才進行刷新
                startRefresh = true;
                RefreshMission();
            }
            UI3D.Mission.Num.Time.setValue(String_QUALARA.Format_Sec(sec));
        }

        /// <summary>
        /// Returns the seconds until the next reset hour. Example: with "02" and the time now
        /// 23:00, today's 02:00 has passed, so it counts to tomorrow's 02:00, giving 10800.
        /// </summary>
        private static float CalcaTime()
        {
            float second;
            // Builds a date-time string for today at the reset hour from the current date, then
            // parses it back.
            DateTime today = DateTime.Parse(System.DateTime.Now.ToString("yyyy/MM/dd " + refreshTime + ":00:00"));
            DateTime tmr = today.AddDays(1);
            if (System.DateTime.Now <= today)
            {//換算現在時間到設定任務更新時間的秒數
                second = (float)(today - System.DateTime.Now).TotalSeconds;
            }
            else
            {
                second = (float)(tmr - System.DateTime.Now).TotalSeconds;
            }
            return second;
        }

        private static float P_calcElapsed()
        {
            return (float)(System.DateTime.Now - new DateTime(Player_FENRATRA.me.Data.MissionTime)).TotalSeconds;
        }
        /// <summary>
        /// Hides the description images and stores the refresh time. Slot 0 is fixed to the daily
        /// entry, and slots 1–4 get random records that differ from each other both in record and
        /// in TermType. Each choice is persisted so checkRefresh can restore it. Returns true when
        /// all slots are filled.
        /// </summary>
        public static bool Refresh()
        {//刷新
            int i;

            for (i = 0; i < UI3D.Mission.Img.Ary_Descrip.Length; i++)
            {
                UI3D.Mission.Img.Ary_Descrip[i].Hide();
            }

            // Stores the refresh moment in ticks in the player data.
            Player_FENRATRA.me.Data.MissionTime = System.DateTime.Now.Ticks;

            m_Ary_RecNo = new int[5];
            m_Ary_RecType = new int[5];

            // random select
            for (i = 1; i < m_Ary_RecNo.Length; i++)
            {
                m_Ary_RecNo[i] = -1;
                m_Ary_RecType[i] = 0;
            }
            // 1st is daily limit
            m_Ary_RecNo[0] = Value_FENRATRA.Mission.Ary_Data.Length - 1;
            // The slot index in IA_MissionRefreshData matches the slot index in m_Ary_RecNo.
            Player_FENRATRA.me.Data.IA_MissionRefreshData.Set(0, m_Ary_RecNo[0]);
            i = 1;
            while (i < m_Ary_RecNo.Length)
            {
                if (1 >= m_Ary_RecNo.Length)
                {
                    Debug_FENRATRA.LogError("Mission record error: " + m_Ary_RecNo.Length);
                    return false;
                }

                int rec;
                // Scales Random.value over the mission entries below the daily one, so the daily
                // entry is not normally picked again.
                rec = (int)(UnityEngine.Random.value * (Value_FENRATRA.Mission.Ary_Data.Length - 1));
                bool isSame = false;
                for (int j = 1; j < m_Ary_RecNo.Length; j++)
                {
                    if (rec == m_Ary_RecNo[j])
                    {
                        isSame = true;
                        break;
                    }
                }

                if (isSame)
                {
                    continue;
                }

                // A candidate whose term type is already used is skipped, so each slot tracks a
                // different counter.
                var termType = Value_FENRATRA.Mission.Ary_Data[rec].TermType;
                for (int j = 1; j < m_Ary_RecNo.Length; j++)
                {
                    if (termType == m_Ary_RecType[j])
                    {
                        isSame = true;
                        break;
                    }
                }
                if (isSame)
                {
                    continue;
                }

                m_Ary_RecNo[i] = rec;
                m_Ary_RecType[i] = termType;

                Player_FENRATRA.me.Data.IA_MissionRefreshData.Set(i, rec);

                i++;
            } // loop i
            // Marks the daily entry as received when its counter reads 4 and not received
            // otherwise.
            int daily = P_getTermValue((Value_FENRATRA.Mission.Ary_Data.Length - 1));
            if (daily == 4) { daily = 1; } else { daily = 0; }
            Player_FENRATRA.me.Data.IA_MissionReceive.Set((Value_FENRATRA.Mission.Ary_Data.Length - 1), daily);
            return true;
        }

        /// <summary>
        /// Concatenates year, month and day as plain numbers with no separators or padding.
        /// </summary>
        public static string CurrentDate
        {
            get
            {
                return DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
            }
        }

        /// <summary>
        /// Per-frame update of the screen; it only advances the countdown.
        /// </summary>
        public static void Framemove()
        {
            P_updateTime();
        }

        /// <summary>
        /// Each exit method runs P_Cleanup first. This one returns to the main screen; the others
        /// set the target screen's back step to the mission screen.
        /// </summary>
        public static void Back()
        {
            P_Cleanup();
            Main_FENRATRA.Step = Main_FENRATRA.MainStep.Main_Enter;
        }

        public static void To_Chara()
        {
            P_Cleanup();
            UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Mission_Enter;
        }

        public static void To_Diamond()
        {
            P_Cleanup();
            UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Mission_Enter;
        }

        public static void To_Gold()
        {
            P_Cleanup();
            UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Mission_Enter;
        }

        public static void To_Setup()
        {
            P_Cleanup();
            UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Mission_Enter;
        }
    }
}
