/*
 * Shows a hire confirmation with a price in jade or gold, the player's balance in that currency
 * and the character's name art. Run stores the callback and then calls Init. Buy reports true and
 * Close reports false, each nulling the callback after invoking it; both then hide the panel and
 * undo the fade and the -23 raise that Init applied.
 */
using UnityEngine;
using static QUALARA.UICore;
using QUALARA;

namespace FENRATRA{
    public class UIEV_Employ {
        #region StaticInterface
        public delegate void D_End(bool p_ok);
        public static D_End E_End_Once=null;

        /// <summary>
        /// True from Run until a button clears the callback.
        /// </summary>
        public static bool isActive{
            get{return null!=E_End_Once;}
        }

        public static void Init(bool p_jade, int p_price, int p_chara){
            UI3D.Employ.Num.CurrencyCount_Price.setValue(p_price);
            int v_tmp;
            Vector2[] v_uv;
            // Both currency-name images receive the same UV, so the price and the balance always
            // show one currency. The jade case copies the Remind image's original UV and the gold
            // case copies the Price image's.
            if (p_jade) {
                v_tmp=Player_FENRATRA.me.Data.Jade;
                v_uv=UI3D.Employ.Img.CurrencyName_Remind.Fui.UV_Origin;
            } else {
                v_tmp=Player_FENRATRA.me.Data.Gold;
                v_uv=UI3D.Employ.Img.CurrencyName_Price.Fui.UV_Origin;
            }
            UI3D.Employ.Num.CurrencyCount_Remind.setValue(v_tmp);
            UI3D.Employ.Img.CurrencyName_Price.Fui.UV_New=v_uv;
            UI3D.Employ.Img.CurrencyName_Remind.Fui.UV_New=v_uv;
            UI3D.Employ.Img.CharaName.Fui.Mtrl_Shared=UI3D.Employ.Num.CurrencyCount_Remind.Fui.Mtrl_Shared;
            QUALARA.UICore.changeUV(UI3D.Employ.Img.CharaName, "main", "common_chara-name_"+Chara_FENRATRA.getName_Design(p_chara), false, true);

            UI3D.Employ.Btn.Buy.SeType=SE_Type.DefaultDone;
            UI3D.Employ.Btn.Buy.E_Click=new Clickable.Delegate.D_Touch(E_Click_Buy);
            UI3D.Employ.Btn.Close.E_Click=new Clickable.Delegate.D_Touch(E_Click_Close);

            // Close is refused during the tutorial, both here and inside E_Click_Close. Init gives
            // Buy no such check.
            UI3D.Employ.Btn.Close.E_Check=new Clickable.Delegate.D_Check(E_Check);
            UIEV_FX.Fade_Fixed(0.5f);
            UI3D.Employ.Raise(-23);
        }
        private static bool E_Check(Clickable p_tgt){
            if (Tutorial_FENRATRA.isTutorial) return false;
            return true;
        }
        private static void E_Click_Buy(Clickable p_tgt){
            if (E_End_Once != null) { E_End_Once(true);E_End_Once=null; }
            P_Cleanup();
        }
        private static void E_Click_Close(Clickable p_tgt){
            if (Tutorial_FENRATRA.isTutorial) return;
            if (E_End_Once != null) { E_End_Once(false);E_End_Once=null; }
            P_Cleanup();
        }
        private static void P_Cleanup(){
            UI3D.Employ.Hide();
            UIEV_FX.Fade_End();
            UI3D.Employ.Raise(23);
        }
        #endregion

        #region Init_Cleanup
        public static void Run(bool p_jade, int p_price, int p_chara,D_End p_cb) {
            UI3D.Employ.Show();
            E_End_Once=p_cb;
            Init(p_jade, p_price, p_chara);
        }
        #endregion

    }
}
