/*
 * Shows a gold purchase panel and reports Buy or Close through a one-shot callback. Run shows the
 * panel, and Init sets the gold and price, hooks the buttons, hides the Pay_360 button and starts
 * the mask. The callback is stored after that. Either handler hides the panel and ends the fade
 * before firing and clearing the callback.
 */
using UnityEngine;

using QUALARA;
using static QUALARA.UICore;
using Debug = UnityEngine.Debug;

namespace FENRATRA
{
    public class UIEV_PurchG
    {
        public delegate void D_End(bool p_ok, int p_cnt, bool is360);

        //---------variable---------
        public static D_End E_End_Once;

        //---------property_get/set---------
        public static bool isActive { get { return (null != E_End_Once); } }

        //---------public---------
        public static void Init(int p_gold, int p_money)
        {
            UI3D.PurchG.Num.Gold.setValue(p_gold);
            UI3D.PurchG.Num.Price.setValue(p_money);
            UI3D.PurchG.Btn.Buy.SeType = SE_Type.DefaultDone;
            UI3D.PurchG.Btn.Buy.E_Click = E_Click_Buy;
            UI3D.PurchG.Btn.Close.E_Click = E_Click_Close;
            UI3D.PurchG.Btn.Pay_360.Hide();
            UIEV_FX.ShowMask();
        }
        static void E_Click_360(Clickable p_tgt)
        {
            P_Cleanup();
            if (E_End_Once != null)
                { E_End_Once(true, 0, true); E_End_Once = null; }
        }
        static void E_Click_Buy(Clickable p_tgt)
        {
            P_Cleanup();
            // Buy reports success with a count of 0 and the 360 flag false. Close reports failure
            // with the same zero count.
            if (E_End_Once != null)
                { E_End_Once(true, 0, false); E_End_Once = null; }
        }
        static void E_Click_Close(Clickable p_tgt)
        {
            P_Cleanup();
            if (E_End_Once != null)
                { E_End_Once(false, 0, false); E_End_Once = null; }
        }

        static void P_Cleanup()
        {
            UI3D.PurchG.Hide();
            UIEV_FX.Fade_End();
        }

        public static void Run(int p_gold, int p_money, D_End p_cb)
        {
            UI3D.PurchG.Show();
            Init(p_gold, p_money);
            // Set after Init, so isActive becomes true only once the panel is fully wired. It
            // stays true until a handler clears the callback.
            E_End_Once = p_cb;
        }
    }
}
