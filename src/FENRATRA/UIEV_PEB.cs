/*
 * Drives one purchase panel: Init points UI3D.PEB at the in-game or main-menu instance, shows it
 * with fixed quantity labels, wires Buy and Close and shows the mask. Buy sends a fixed code
 * string to AndroidStatic.AndroidPay, and the outcome comes back through GiftCallback or
 * GiftFailedCallback. Each ending calls and clears the pending E_End_Once, then hides the panel
 * and ends the fade.
 */
using System.Collections.Generic;
using static QUALARA.UICore;
using UnityEngine;

namespace FENRATRA {
    public class UIEV_PEB {
        public delegate void D_End(bool p_ok);
        public static D_End E_End_Once;
        public static int Current;
        public static bool isActive { get { return null != E_End_Once; } }

        static UIEV_MessageS.D_End gd;

        /// <summary>
        /// Must run before any click or callback, because every later step acts on whichever
        /// instance UI3D.PEB points to.
        /// </summary>
        public static void Init(bool p_game) {
            if (p_game) {
                UI3D.PEB = UI3D.PEB_inGame;
            } else {
                UI3D.PEB = UI3D.PEB_inMain;
            }
            UI3D.PEB.Show();

            UI3D.PEB.Num.Diamond.setValue("x50");
            UI3D.PEB.Num.Gold.setValue("x500000");
            UI3D.PEB.Num.Medal.setValue("x20");
            UI3D.PEB.Num.Boost.setValue("x20");
            UI3D.PEB.Num.Missile.setValue("x20");
            UI3D.PEB.Num.Shield.setValue("x20");
            UI3D.PEB.Num.Stealth.setValue("x20");

            UI3D.PEB.Btn.Buy.SeType = SE_Type.DefaultDone;
            UI3D.PEB.Btn.Buy.E_Click = E_Click_Buy;
            UI3D.PEB.Btn.Close.E_Click = E_Click_Close;

            UIEV_FX.ShowMask();

            UI3D.PEB.Btn.Pay_360.Hide();
        }

        static void E_Click_Buy360( Clickable p_tgt ) {
                string pickupNum = (14).ToString();
                AndroidStatic.AndroidPay360(pickupNum);

        }

        static void E_Click_Buy(Clickable p_tgt) {
                string pickupNum = (14).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay(pickupNum);
        }

        public static void GiftCallback() {
            if (null != E_End_Once) {
                E_End_Once(true);
                // Cleared right after the call so one assigned delegate fires at most once.
                E_End_Once = null;
            }
            // must enter chase if user is not using BC
            List<MessageDescrip_FENRATRA> messageCommd = new List<MessageDescrip_FENRATRA>();
            UIEV_Main.mHaveBlackCat = 1 ;
            UI3D.Main.Img.Lock_Chase.Hide();

            if (!Player_FENRATRA.me.Role[3].Usable && !Player_FENRATRA.me.Role[6].Usable && (UIEV_Unlock.mUnLockBool != 1)) {

                messageCommd.Add(MessageDescrip_FENRATRA.ChaseReady_3);
                messageCommd.Add(MessageDescrip_FENRATRA.ChaseReady_2);
                messageCommd.Add(MessageDescrip_FENRATRA.ChaseReady_1);
                for (int i = 0; i < messageCommd.Count; i++) {
                    // Reads the list back to front: i=0 takes index 2, so ChaseReady_1 is queued
                    // first, then ChaseReady_2, then ChaseReady_3.
                    MessageS_FENRATRA.Add(new MessageData_FENRATRA(messageCommd[(messageCommd.Count - i) - 1]));
                }
                // The runner is started, with a no-op completion, only when Peek returns null.
                if (null == Message_FENRATRA.Peek()) {
                    MessageS_FENRATRA.Run(f => { });
                }
            }
            P_Cleanup();
        }

        public static void GiftFailedCallback() {
            // E_Click_Close ignores its argument, so null is enough to take the failure path.
            E_Click_Close(null);
        }

        static void E_Click_Close(Clickable p_tgt) {
            if (null != E_End_Once) {
                E_End_Once(false);
                E_End_Once = null;
            }
            P_Cleanup();
        }

        static void P_Cleanup() {
            UI3D.PEB.Hide();
            UIEV_FX.Fade_End();
        }
    }
}
