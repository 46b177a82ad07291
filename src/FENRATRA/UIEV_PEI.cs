/*
 * Purchase panel for UI3D.PEI with four item labels set to "x30". Init chooses the in-game or
 * main-menu instance and wires it, and Buy sends a fixed code string to AndroidStatic.AndroidPay.
 * Success or failure returns through GiftCallback or GiftFailedCallback.
 */
using static QUALARA.UICore;
using UnityEngine;

namespace FENRATRA {
    public class UIEV_PEI {
        public delegate void D_End(bool p_ok);
        public static D_End E_End_Once;
        public static bool isActive { get { return null != E_End_Once; } }

        /// <summary>
        /// Call this before any click or callback, because the handlers and P_Cleanup all use
        /// UI3D.PEI as set here.
        /// </summary>
        public static void Init(bool p_game) {
            if (p_game) {
                UI3D.PEI = UI3D.PEI_inGame;
            } else {
                UI3D.PEI = UI3D.PEI_inMain;
            }
            UI3D.PEI.Show();

            UI3D.PEI.Num.Boost.setValue("x30");
            UI3D.PEI.Num.Missile.setValue("x30");
            UI3D.PEI.Num.Shield.setValue("x30");
            UI3D.PEI.Num.Stealth.setValue("x30");

            UI3D.PEI.Btn.Buy.SeType = SE_Type.DefaultDone;
            UI3D.PEI.Btn.Buy.E_Click = E_Click_Buy;
            // Assigned with =, so calling Init again replaces these handlers instead of adding a
            // second one.
            UI3D.PEI.Btn.Close.E_Click = E_Click_Close;

            UIEV_FX.ShowMask();

            UI3D.PEI.Btn.Pay_360.Hide();
        }

        static void E_Click_Buy360( Clickable p_tgt ) {
                string pickupNum = (13).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay360(pickupNum);
        }

        static void E_Click_Buy(Clickable p_tgt) {
                string pickupNum = (13).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay(pickupNum);
        }

        public static void GiftCallback() {
            if (null != E_End_Once) {
                E_End_Once(true);
                // Nulling after the call makes a later Close or callback skip the delegate.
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
                E_End_Once = null;
            }
            P_Cleanup();
        }

        static void P_Cleanup() {
            UI3D.PEI.Hide();
            UIEV_FX.Fade_End();
        }
    }
}
