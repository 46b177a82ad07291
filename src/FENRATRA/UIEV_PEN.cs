/*
 * Purchase panel on the single UI3D.PEN instance. Init records the caller's index in Current,
 * wires Buy and Close and fills the gold and item labels, but it does not choose an instance or
 * call Show. Buy sends a fixed code string to AndroidStatic.AndroidPay. GiftCallback reports true,
 * and GiftFailedCallback or Close report false, through E_End_Once. The delegate is then cleared
 * before P_Cleanup hides the panel and ends the fade.
 */
using static QUALARA.UICore;
using UnityEngine;

namespace FENRATRA {
    public class UIEV_PEN {
        public delegate void D_End(bool p_ok);
        public static D_End E_End_Once;
        public static int Current;
        public static bool isActive { get { return null != E_End_Once; } }

        public static void Init( int p_idx ) {
            Current = p_idx;

            UI3D.PEN.Btn.Buy.SeType = SE_Type.DefaultDone;
            UI3D.PEN.Btn.Buy.E_Click = E_Click_Buy;
            UI3D.PEN.Btn.Close.E_Click = E_Click_Close;

            UI3D.PEN.Num.Gold.setValue("x200000");
            UI3D.PEN.Num.Boost.setValue("x10");
            UI3D.PEN.Num.Missile.setValue("x10");
            UI3D.PEN.Num.Shield.setValue("x10");
            UI3D.PEN.Num.Stealth.setValue("x10");

            UIEV_FX.ShowMask();

            UI3D.PEN.Btn.Pay_360.Hide();
        }

        static void E_Click_Buy360( Clickable p_tgt ) {
                string pickupNum = (10).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay360(pickupNum);
        }

        static void E_Click_Buy(Clickable p_tgt) {
                string pickupNum = (10).ToString();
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
            // Close never reads its argument, so the failure path can pass null.
            E_Click_Close(null);
        }

        static void E_Click_Close(Clickable p_tgt) {
            if (null != E_End_Once) {
                E_End_Once(false);
                E_End_Once = null;
            }
            // Cleanup runs whether or not a delegate was pending.
            P_Cleanup();
        }

        static void P_Cleanup() {
            UI3D.PEN.Hide();
            UIEV_FX.Fade_End();
        }
    }
}
