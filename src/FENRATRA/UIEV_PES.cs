/*
 * Purchase panel on UI3D.PES. Init keeps the index in Current, wires Buy and Close, sets four item
 * labels to "x5", shows the mask, and hides the Pay_360 button plus two image variants. Buy logs
 * and sends a fixed code string to AndroidStatic.AndroidPay. The result arrives via GiftCallback
 * (true) or GiftFailedCallback (false, the same path as Close).
 */
using static QUALARA.UICore;
using UnityEngine;

namespace FENRATRA {
    public class UIEV_PES {
        public delegate void D_End(bool p_ok);
        public static D_End E_End_Once;
        public static int Current;
        /// <summary>
        /// Reads true while a caller's E_End_Once is waiting; every ending path sets it back to
        /// null.
        /// </summary>
        public static bool isActive { get { return null != E_End_Once; } }

        public static void Init(int p_idx) {
            Current = p_idx;

            UI3D.PES.Btn.Buy.SeType = SE_Type.DefaultDone;
            UI3D.PES.Btn.Buy.E_Click = E_Click_Buy;
            UI3D.PES.Btn.Close.E_Click = E_Click_Close;

            UI3D.PES.Num.Boost.setValue("x5");
            UI3D.PES.Num.Missile.setValue("x5");
            UI3D.PES.Num.Shield.setValue("x5");
            UI3D.PES.Num.Stealth.setValue("x5");

            UIEV_FX.ShowMask();

            UI3D.PES.Btn.Pay_360.Hide();
            UI3D.PES.Img.Value1_360Off.Hide();
            UI3D.PES.Img.Value2_360Off.Hide();
        }

        static void E_Click_Buy360( Clickable p_tgt ) {
                string pickupNum = (15).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay360(pickupNum);
        }

        static void E_Click_Buy(Clickable p_tgt) {
                string pickupNum = (15).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay(pickupNum);
        }

        public static void GiftCallback() {
            if (null != E_End_Once) {
                E_End_Once(true);
                E_End_Once = null;
            }
            P_Cleanup();
        }

        public static void GiftFailedCallback() {
            E_Click_Close(null);
        }

        static void E_Click_Close(Clickable p_tgt) {
            if (null != E_End_Once) {
                E_End_Once(false);
                // Cleared before P_Cleanup so a second ending call, such as Close after a failure,
                // does not invoke it again.
                E_End_Once = null;
            }
            P_Cleanup();
        }

        static void P_Cleanup() {
            UI3D.PES.Hide();
            UIEV_FX.Fade_End();
        }
    }
}
