/*
 * Shows a price panel that pauses the game and reports the player's choice through a one-shot
 * callback. Run shows the panel, then Init sets the price, hooks the Buy and Close buttons and
 * starts the mask, and only then is the callback stored. Either button hides the panel, ends the
 * fade, resumes time and fires the callback once.
 */
using UnityEngine;

using QUALARA;
using static QUALARA.UICore;

namespace FENRATRA
{
    public class UIEV_Purch2X
    {
        public delegate void D_End(bool p_ok, int p_cnt, bool is360);

        //---------variable---------
        public static D_End E_End_Once;

        //---------property_get/set---------
        public static bool isActive { get { return (null != E_End_Once); } }

        //---------public---------
        public static void Init(int p_val)
        {
            UI3D.Purch2X.Num.Price.setValue(p_val);
            UI3D.Purch2X.Btn.Buy.E_Click = E_Click_Buy;
            UI3D.Purch2X.Btn.Close.E_Click = E_Click_Close;
            UIEV_FX.ShowMask();
            // Pauses time-scaled updates while the panel is open. P_Cleanup sets the scale back to
            // 1, not to whatever value it had before.
            Time.timeScale = 0;
         
            UI3D.Purch2X.Btn.Pay_360.Hide();
      
        }
        static void E_Click_Buy360(Clickable p_tgt)
        {
            P_Cleanup();
            if (E_End_Once != null)
                { E_End_Once(true, 0,true); E_End_Once = null; }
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
                { E_End_Once(false, 0,false); E_End_Once = null; }
        }

        static void P_Cleanup()
        {
            UI3D.Purch2X.Hide();
            UIEV_FX.Fade_End();
            Time.timeScale = 1;
        }            

        public static void Run(int p_val, D_End p_cb)
        {
            UI3D.Purch2X.Show();
            Init(p_val);
            // Stored last, so isActive turns true only after Init. It stays true until Buy or
            // Close fires the callback and clears it.
            E_End_Once = p_cb;
        }
    }
}
