/*
 * Purchase panel on UI3D.PEY with two visual variants. Init stores the index in Current and hides
 * one set of images, and both buy handlers read Current to choose the code string sent to the
 * Android pay call. Buy and Close are wired here. The outcome returns through GiftCallback with
 * true or GiftFailedCallback with false, after which E_End_Once is cleared, the panel is hidden
 * and the fade ends.
 */
using static QUALARA.UICore;
using UnityEngine;

namespace FENRATRA {
    public class UIEV_PEY {
        public delegate void D_End(bool p_ok);
        public static D_End E_End_Once;
        public static int Current;
        public static bool isActive { get { return null != E_End_Once; } }

        public static void Init( int p_idx ) {
            Current = p_idx;

            UI3D.PEY.Btn.Buy.SeType = SE_Type.DefaultDone;
            UI3D.PEY.Btn.Buy.E_Click = E_Click_Buy;
            UI3D.PEY.Btn.Close.E_Click = E_Click_Close;

            // Hidden for every index.
            UI3D.PEY.Img.Guider_Spring.Hide();

            // Index 7 keeps the _Spring images and hides the plain ones; any other index, such as
            // 3, hides the _Spring set instead.
            if ( 7 == p_idx ) {
                UI3D.PEY.Img.Chara.Hide();
                UI3D.PEY.Img.Flash.Hide();
                UI3D.PEY.Img.Header.Hide();
                UI3D.PEY.Img.ValueName.Hide();
                UI3D.PEY.Img.ValuePrice.Hide();
            } else {
                UI3D.PEY.Img.Chara_Spring.Hide();
                UI3D.PEY.Img.Flash_Spring.Hide();
                UI3D.PEY.Img.Header_Spring.Hide();
                UI3D.PEY.Img.ValueName_Spring.Hide();
                UI3D.PEY.Img.ValuePrice_Spring.Hide();
            }

            UI3D.PEY.Num.Medal.setValue("x8");
            UI3D.PEY.Num.Boost.setValue("x10");
            UI3D.PEY.Num.Missile.setValue("x10");
            UI3D.PEY.Num.Shield.setValue("x10");
            UI3D.PEY.Num.Stealth.setValue("x10");

            UIEV_FX.ShowMask();

            UI3D.PEY.Btn.Pay_360.Hide();
        }

        static void E_Click_Buy360( Clickable p_tgt ) {
                string pickupNum = string.Empty;
                if ( Current == 7 )
                    pickupNum = (17).ToString ();
                else
                pickupNum = (12).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay360(pickupNum);
        }

        static void E_Click_Buy(Clickable p_tgt) {
                string pickupNum = string.Empty;
                // Same choice as Init: Current 7 sends "17", and any other value, including the
                // default 0 if Init never ran, sends "12".
                if ( Current == 7 )
                    pickupNum = ( 17 ).ToString ();
                else
                    pickupNum = ( 12 ).ToString ();
                Debug_FENRATRA.Log( pickupNum );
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
            // Close ignores its argument, so null reaches the same report-false-then-clean-up
            // path.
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
            UI3D.PEY.Hide();
            UIEV_FX.Fade_End();
        }
    }
}
