/*
 * Shows a diamond purchase panel, in an in-game or a main-menu variant, and reports Buy or Close
 * through a one-shot callback. Run has Init pick the variant, show it, fill in the diamond and
 * price values, hook the buttons and start the mask, and then stores the callback. Each handler
 * hides the chosen panel, ends the fade, and fires the callback once before clearing it. Time
 * scale is left untouched.
 */
using UnityEngine;

using QUALARA;
using static QUALARA.UICore;

namespace FENRATRA
{
    public class UIEV_PurchD
    {
        public delegate void D_End(bool p_ok, int p_cnt, bool is360);

        //---------variable---------
        public static D_End E_End_Once;

        //---------property_get/set---------
        public static bool isActive { get { return (null != E_End_Once); } }

        //---------public---------
        public static void Init(bool p_game, int p_jade, int p_money)
        {
            // The chosen variant goes into the shared UI3D.PurchD slot, and P_Cleanup later hides
            // whatever that slot holds. Init must therefore run before any click.
            if (p_game) { UI3D.PurchD = UI3D.PurchD_inGame; }
            else        { UI3D.PurchD = UI3D.PurchD_inMain; }
            UI3D.PurchD.Show();

            UI3D.PurchD.Num.Diamond.setValue(p_jade);
            UI3D.PurchD.Num.Price.setValue(p_money);
            UI3D.PurchD.Btn.Buy.SeType = SE_Type.DefaultDone;
            UI3D.PurchD.Btn.Buy.E_Click = E_Click_Buy;
            UI3D.PurchD.Btn.Close.E_Click = E_Click_Close;
        
            UI3D.PurchD.Btn.Pay_360.Hide();
        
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
            UI3D.PurchD.Hide();
            UIEV_FX.Fade_End();
        }

        public static void Run(bool p_game, int p_jade, int p_money, D_End p_cb)
        {
            Init(p_game, p_jade, p_money);
            // Assigned after Init, so isActive is still false while Init runs.
            E_End_Once = p_cb;
        }
    }
}
