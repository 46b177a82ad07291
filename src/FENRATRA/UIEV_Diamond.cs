/*
 * Runs the diamond top-up panel. Init picks the in-game or main-menu panel variant, fills the four
 * price and x2 labels, wires the buy buttons and hides x2 art for packages already flagged. A buy
 * tap opens a UIEV_PurchD confirmation; once confirmed, AndroidStatic is asked to pay through one
 * of two channels. DiamondPayCallback or DiamondPayFailedCallback then closes the panel and
 * restores Main_FENRATRA.Step from Step_Back. E_End_Once marks a modal opening: while it is set,
 * Init freezes in-game time and P_Cleanup restores time and clears it.
 */
using UnityEngine;
using static QUALARA.UICore;
namespace FENRATRA{
    public class UIEV_Diamond {
        #region IBS_JAR
        //******************** IBS_JAR ********************
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void IAP_InitIAPManager(string p_go, string p_cb_product, string p_cb_provide, string p_cb_failed);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void IAP_RequstProductInfo(string p_val);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern bool IAP_IsProductAvailable();

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void IAP_BuyProduct(string p_val);

        //******************** IBS_JAR ********************
        #endregion
        #region StaticInterface
        //******************** Static interface. ********************
        public delegate void D_End(bool p_ok);
        /// <summary>
        /// This is the caller's completion callback. Its being non-null also decides whether Init
        /// dims and pauses and whether P_Cleanup undoes that, so the caller must set it before
        /// Init.
        /// </summary>
        public static D_End E_End_Once=null;
        public static Main_FENRATRA.MainStep Step_Back{
            get;
            set;
        }
        /// <summary>
        /// Records which panel variant Init chose. It also controls whether cleanup shows the
        /// game's pause button again and whether the purchase dialog runs in game mode.
        /// </summary>
        private static bool m_InGame=false;
        /// <summary>
        /// Holds a reward message prepared elsewhere. DiamondPayCallback queues it and then nulls
        /// it, so it is shown only once.
        /// </summary>
        public static MessageData_FENRATRA Msg;
        //******************** Static interface. ********************
        #endregion
        #region IBS_JAR
        //******************** IBS_JAR ********************
        public static void Init(bool p_game){
            m_InGame=p_game;
            if (p_game) {
                UI3D.Diamond=UI3D.Diamond_inGame;
            } else {
                UI3D.Diamond=UI3D.Diamond_inMain;
            }
            GRT_UI_FENRATRA.Overlay("buy", true);
            UI3D.Diamond.Show();
            UI3D.Diamond.Btn.Cancel.Hide();
            if (UI3D.Diamond.Img.Value_3_iOS!=null) UI3D.Diamond.Img.Value_3_iOS.Hide();
            for (int v_idx=0; v_idx<UI3D.Diamond.Img.Ary_Value_2_iOS.Length; ++v_idx) {
                if (UI3D.Diamond.Img.Ary_Value_2_iOS[v_idx]!=null) UI3D.Diamond.Img.Ary_Value_2_iOS[v_idx].Hide();
            }
            for (int v_idx=0; v_idx<UI3D.Diamond.Img.Ary_Value_4_iOS.Length; ++v_idx) {
                if (UI3D.Diamond.Img.Ary_Value_4_iOS[v_idx]!=null) UI3D.Diamond.Img.Ary_Value_4_iOS[v_idx].Hide();
            }
            #region 价格
            // Displayed prices by button index. P_Buy_Android maps indexes to the same four
            // counts, so both lists must change together, and Ary_Price needs at least four
            // entries.
            int[] vary={6,10,20,30};
            int len=4;
            for(int i=0;i<len;i++){
                int tmp=vary[i];
                UI3D.Diamond.Num.Ary_Price[i].setValue(tmp);

            }
            // 双倍
            UI3D.Diamond.Num.Multi_1.setValue("x2");
            UI3D.Diamond.Num.Multi_2.setValue("x2");
            UI3D.Diamond.Num.Multi_3.setValue("x2");
            UI3D.Diamond.Num.Multi_4.setValue("x2");
            #endregion

            #region 按钮
            // All buy buttons share one handler, and each button's Index selects the package.
            // E_Check rejects taps while a purchase dialog is already up.
            for (int v_idx=0; v_idx<UI3D.Diamond.Btn.Ary_Buy.Length; v_idx+=1){
                UI3D.Diamond.Btn.Ary_Buy[v_idx].E_Click=new Clickable.Delegate.D_Touch(E_Click_Buy);
                UI3D.Diamond.Btn.Ary_Buy[v_idx].E_Check=new Clickable.Delegate.D_Check(E_Check);
            }
            #endregion

            #region 优惠
            P_Check_Double();
            #endregion

            if (UI3D.Diamond.Btn.Vip != null) UI3D.Diamond.Btn.Vip.Hide();

            // Only a modal opening freezes time, and only in game (timeScale 0). P_Cleanup sets
            // timeScale back to 1 under the same E_End_Once check.
            if (E_End_Once != null) {
                UIEV_FX.Fade_Fixed(0.5f);
                if (m_InGame) Time.timeScale=0;
            }
        }

        /// <summary>
        /// Hides the x2 offer for each package whose FCD_Jade_n flag is non-zero: its three
        /// FontDouble images, its Ary_Double image and its Multi label. Example: with FCD_Jade_2 =
        /// 1 and the other flags 0, index 1 loses its x2 art while indexes 0, 2 and 3 keep it.
        /// P_Exit runs this again so the panel matches the flags at exit.
        /// </summary>
        private static void P_Check_Double() {
            bool v_val;
            int count = 0;
            for(int i = 0; i< UI3D.Diamond.Btn.Ary_Buy.Length;i++){
                switch(i){
                    case 0: 
                        v_val = (0 != Player_FENRATRA.me.Data.FCD_Jade_1); 
                        if(v_val){count++;UI3D.Diamond.Img.FontDouble01[0].Hide();UI3D.Diamond.Img.FontDouble01[1].Hide();UI3D.Diamond.Img.FontDouble01[2].Hide();}
                        break;
                    case 1: 
                        v_val = (0 != Player_FENRATRA.me.Data.FCD_Jade_2); 
                        if(v_val){count++;UI3D.Diamond.Img.FontDouble02[0].Hide();UI3D.Diamond.Img.FontDouble02[1].Hide();UI3D.Diamond.Img.FontDouble02[2].Hide();}
                        break;
                    case 2: 
                        v_val = (0 != Player_FENRATRA.me.Data.FCD_Jade_3); 
                        if(v_val){count++;UI3D.Diamond.Img.FontDouble03[0].Hide();UI3D.Diamond.Img.FontDouble03[1].Hide();UI3D.Diamond.Img.FontDouble03[2].Hide();}
                        break;
                    case 3: 
                        v_val = (0 != Player_FENRATRA.me.Data.FCD_Jade_4); 
                        if(v_val){count++;UI3D.Diamond.Img.FontDouble04[0].Hide();UI3D.Diamond.Img.FontDouble04[1].Hide();UI3D.Diamond.Img.FontDouble04[2].Hide();}
                        break;
                    default: v_val = false; break;
                }
                
                if (UI3D.Diamond.Img.Ary_Double[i] != null) UI3D.Diamond.Img.Ary_Double[i].Disp = !v_val;
                switch(i){
                    case 0: UI3D.Diamond.Num.Multi_1.Disp = !v_val; break;
                    case 1: UI3D.Diamond.Num.Multi_2.Disp = !v_val; break;
                    case 2: UI3D.Diamond.Num.Multi_3.Disp = !v_val; break;
                    case 3: UI3D.Diamond.Num.Multi_4.Disp = !v_val; break;
                }
            }
        }
        /// <summary>
        /// Returning false rejects the tap, which keeps a second confirmation from opening over the
        /// current one.
        /// </summary>
        private static bool E_Check(Clickable p_tgt){
            if (UIEV_PurchD.isActive) return false;
            return true;
        }

        private static void E_Click_Buy(Clickable p_tgt){
            P_Buy_Android(p_tgt.Index);
        }

        public static void E_IAP_Failed(string p_val) {
        }
        
        public static void E_IAP_Provide(string p_val) {
        }
        
        /// <summary>
        /// Buys the product named by the last tab-separated field; with no tab, the whole string is
        /// used. Example: "a\tb" buys "b". Exceptions from the native call are logged, not
        /// rethrown.
        /// </summary>
        public static void E_IAP_Product(string p_val) {
            string[] v_ary=p_val.Split('\t');
            string v_tmp=v_ary[v_ary.Length-1];
            if(	null==v_tmp)
                return;
            
            UIEV_FX.Fade_End();
            Debug.Log("IAP_BuyProduct("+v_tmp+")...");
            try {
                IAP_BuyProduct(v_tmp);
                Debug.Log("OK.");
            } catch (System.Exception e) {
                Debug.Log(e.ToString());
            }
        }
        #endregion

        #region ButtonOperate

        private static void P_Buy_iOS(int p_idx) {
        }

        /// <summary>
        /// Maps the button index to the diamond count shown in the dialog (0→6, 1→10, 2→20, 3→30);
        /// any other index returns before a dialog opens. On confirmation, is360 chooses the
        /// payment channel. On refusal the caller is told false, while the diamond panel stays
        /// open.
        /// </summary>
        private static void P_Buy_Android(int p_idx) {
            int count = 0;
            switch (p_idx) {
                case 0:
                    count = 6;
                    break;
                case 1:
                    count = 10;
                    break;
                case 2:
                    count = 20;
                    break;
                case 3:
                    count = 30;
                    break;
                default:
                    return;
            }
            UIEV_PurchD.Run(m_InGame
                , AndroidStatic.getRecharge_Diamond(p_idx), count
                , 
                new UIEV_PurchD.D_End((bool p_ok,int p_cnt,bool is360) =>{
                    if (!p_ok) {
                        if (E_End_Once != null)
                            E_End_Once(false);
                        return;
                    }

                    if(is360){
                        P_Buy360(p_idx);
                    }else 
                        P_Buy(p_idx);
                }));
        }

        private static void E_Click_Cancel(Clickable p_tgt) {
            P_Cleanup();
            if (E_End_Once != null) E_End_Once(false);
        }

        /// <summary>
        /// Uses the same index mapping as P_Buy but through AndroidPay360. The argument is the
        /// index plus three, written as a string; for example, index 2 sends "5".
        /// </summary>
        private static void P_Buy360(int p_idx){
            AndroidStatic.diamondBuyType=AndroidStatic.BuyType.Defaute;
            switch (p_idx) {
            case 0:
                Debug_FENRATRA.Log("buy 6");
                AndroidStatic.AndroidPay360("3");
                break;
            case 1:
                Debug_FENRATRA.Log("buy 10");
                AndroidStatic.AndroidPay360("4");
                break;
            case 2:
                Debug_FENRATRA.Log("buy 20");
                AndroidStatic.AndroidPay360("5");
                break; 
            case 3:
                Debug_FENRATRA.Log("buy 30");
                AndroidStatic.AndroidPay360("6");
                break;
            default:
                return;
            }
        }

        private static void P_Buy(int p_idx) {
            AndroidStatic.diamondBuyType=AndroidStatic.BuyType.Defaute;
            switch (p_idx) {
            case 0:
                Debug_FENRATRA.Log("buy 6");
                AndroidStatic.AndroidPay("3");
                break;
            case 1:
                Debug_FENRATRA.Log("buy 10");
                AndroidStatic.AndroidPay("4");
                break;
            case 2:
                Debug_FENRATRA.Log("buy 20");
                AndroidStatic.AndroidPay("5");
                break; 
            case 3:
                Debug_FENRATRA.Log("buy 30");
                AndroidStatic.AndroidPay("6");
                break;
            default:
                return;
            }
        }

        /// <summary>
        /// If a reward message is pending, it is queued and cleared. Only after that message closes
        /// is the caller told true, and then P_Exit runs, so E_End_Once is invoked before P_Exit
        /// clears it.
        /// </summary>
        public static void DiamondPayCallback() {

            if(Msg != null){
                Message_FENRATRA.Add(Msg);
                Msg = null;
                Message_FENRATRA.Run(new UIEV_Message.D_End((int p_cnt) =>{
                            if (E_End_Once != null)
                                E_End_Once(true);
                            P_Exit();
                            }), m_InGame);
            }else{
                P_Exit();
                if (E_End_Once != null) E_End_Once(false);
            }
        }

        public static void DiamondPayFailedCallback() {

            P_Exit();
        }

        private static void P_Exit() {
            P_Check_Double();
            P_Cleanup();
            Main_FENRATRA.Step=Step_Back;
        }

        private static void E_Click_VIP(Clickable p_tgt) {
            Debug_FENRATRA.Log("buy VIP");
        }
        /// <summary>
        /// In game, this raises the panel by 23 and shows the pause button again. For a modal
        /// opening it also ends the fade, sets timeScale to 1 and nulls E_End_Once, so any later
        /// check of E_End_Once finds no caller.
        /// </summary>
        private static void P_Cleanup() {
            if (m_InGame) {
                UI3D.Diamond.Raise(23);
                UI3D.Game.Btn.Pause.Show();
            }
            UI3D.Diamond.Hide();
            if (E_End_Once != null) {
                UIEV_FX.Fade_End();
                Time.timeScale=1;
                E_End_Once=null;
            }
        }
        /// <summary>
        /// 返回/关闭.
        /// </summary>
        public static void Back(){
            P_Cleanup();
            Main_FENRATRA.Step=Step_Back;
        }

        /// <summary>
        /// 转到角色界面.
        /// </summary>
        public static void To_Chara(){
            // Passes the return step on to the next screen but leaves Main_FENRATRA.Step
            // unchanged; the switch itself is up to the caller. To_Gold and To_Setup follow the
            // same pattern.
            P_Cleanup();
            UIEV_Chara.Step_Back=Step_Back;
        }

        /// <summary>
        /// 转到金币界面.
        /// </summary>
        public static void To_Gold(){
            P_Cleanup();
            UIEV_Gold.Step_Back=Step_Back;
        }

        /// <summary>
        /// 转到设置界面.
        /// </summary>
        public static void To_Setup(){
            P_Cleanup();
            UIEV_Setup.Step_Back=Step_Back;
        }
        #endregion

        #region Init_Cleanup
        /// <summary>
        /// Nothing in this code calls these private methods. Their names match the static handlers,
        /// so a message sent to this component by method name is forwarded to those handlers.
        /// </summary>
        public class IAP_Listener : MonoBehaviour {
            void E_IAP_Product(string p_val) {
                UIEV_Diamond.E_IAP_Product(p_val);
            }
            void E_IAP_Provide(string p_val) {
                UIEV_Diamond.E_IAP_Provide(p_val);
            }
            void E_IAP_Failed(string p_val) {
                UIEV_Diamond.E_IAP_Failed(p_val);
            }
        }
        public static void Cleanup() {
        }
        #endregion

    }
}
