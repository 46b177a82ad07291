/*
 * Runs the same panel flow for UI3D.PEC. Init selects the in-game or main-menu instance, shows it
 * with gold and medal labels and wires Buy and Close. The purchase ends through GiftCallback with
 * true, or through GiftFailedCallback and Close with false, and each of these clears E_End_Once
 * before hiding the panel and ending the fade.
 */
using static QUALARA.UICore;
using UnityEngine;

namespace FENRATRA {
    public class UIEV_PEC {
        public delegate void D_End(bool p_ok);
        public static D_End E_End_Once;
        /// <summary>
        /// True only between a caller assigning E_End_Once and the first ending path that calls and
        /// clears it.
        /// </summary>
        public static bool isActive { get { return null != E_End_Once; } }

        public static void Init(bool p_game) {
            if (p_game) {
                UI3D.PEC = UI3D.PEC_inGame;
            } else {
                UI3D.PEC = UI3D.PEC_inMain;
            }
            UI3D.PEC.Show();

            UI3D.PEC.Num.Gold.setValue("x200000");
            UI3D.PEC.Num.Medal.setValue("x3");
            UI3D.PEC.Btn.Buy.SeType = SE_Type.DefaultDone;
            UI3D.PEC.Btn.Buy.E_Click = E_Click_Buy;
            UI3D.PEC.Btn.Close.E_Click = E_Click_Close;

            UIEV_FX.ShowMask();
            UI3D.PEC.Btn.Pay_360.Hide();
        }

        static void E_Click_Buy360( Clickable p_tgt ) {
                string pickupNum = (11).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay360(pickupNum);
        }

        static void E_Click_Buy(Clickable p_tgt) {
                string pickupNum = (11).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay(pickupNum);
        }

        public static void GiftCallback() {
            if (null != E_End_Once) {
                E_End_Once(true);
                E_End_Once = null;
            }
            // Runs even when no E_End_Once was set, so the panel still closes.
            P_Cleanup();
        }

        public static void GiftFailedCallback() {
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
            UI3D.PEC.Hide();
            UIEV_FX.Fade_End();
        }
    }
}
