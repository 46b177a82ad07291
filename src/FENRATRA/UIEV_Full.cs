/*
 * Shows a full-version purchase prompt with a fixed displayed price. The caller sets E_End_Once
 * before Init. Each exit hides the panel and ends the fade, then invokes the callback with
 * (bought, via 360) and clears it. FullFailed lets an outside failure take the close path.
 */
using UnityEngine;
using static QUALARA.UICore;
using System;
namespace FENRATRA{
    public class UIEV_Full {
        #region StaticInterface
        public delegate void D_End(bool p_ok,bool is360);
        public static D_End E_End_Once=null;
        public static bool isActive{
            get{return null!=E_End_Once;}
        }
        #endregion
    
        #region Init_Cleanup
        public static void Init() {
            UI3D.Full.Num.FullPrice.setValue ("6");
            UI3D.Full.Btn.Buy.E_Click=new Clickable.Delegate.D_Touch(E_Click_Buy);
            UI3D.Full.Btn.Close.E_Click=new Clickable.Delegate.D_Touch(E_Click_Close);
            UIEV_FX.Fade_Fixed(0.5f);

            UI3D.Full.Btn.Pay_360.Hide();
        
        }
    
        private static void E_Click_Buy360(Clickable p_tgt) {
            P_Cleanup();
            if(E_End_Once!=null)E_End_Once(true,true);
            E_End_Once = null;
        }

        /// <summary>按钮：购买.</summary>
        /// <param name="p_tgt">Element接口：目标.</param>
        private static void E_Click_Buy(Clickable p_tgt){
            // Cleanup runs before the callback, so anything the callback opens is not hidden by
            // this handler afterwards.
            P_Cleanup();
            if(E_End_Once!=null)E_End_Once(true,false);
            E_End_Once=null;
        }
    
        /// <summary>按钮：放弃.</summary>
        /// <param name="p_tgt">Element接口：目标.</param>

        public static void FullFailed()
        {
            E_Click_Close(null);
        }

        private static void E_Click_Close(Clickable p_tgt){
            P_Cleanup();
            if(E_End_Once!=null)E_End_Once(false,false);
            E_End_Once=null;
        }
    
        /// <summary>清理资源.</summary>
        private static void P_Cleanup(){
            UI3D.Full.Hide();
            UIEV_FX.Fade_End();
        }
        #endregion
    }
}
