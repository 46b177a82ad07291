/*
 * Purchase panel like the others, except that Init remembers whether it runs in game and
 * GiftCallback grants more on success. Success calls E_End_Once with true and sets the lottery
 * flag; outside the game it also sets the main-screen flag and hides the chase lock. When Role[3]
 * and Role[6] are both unusable and UIEV_Unlock.mUnLockBool is not 1, it queues three chase
 * messages, starts the in-game or main runner if Peek is null, and refreshes the main UI. Close
 * and failure report false, and every path ends by hiding the panel and ending the fade.
 */
using System.Collections.Generic;
using static QUALARA.UICore;
using UnityEngine;

namespace FENRATRA {
    public class UIEV_PEU {

        const int                   SuperCatIndex = 6;

        public delegate void D_End(bool p_ok);
        public static D_End E_End_Once;
        public static int Current;
        public static bool isActive { get { return null != E_End_Once; } }

        static UIEV_MessageS.D_End gf;
        static UIEV_MessageS.D_End gg;

        /// <summary>
        /// Set by Init and read by GiftCallback to pick the main-screen updates and the message
        /// runner, so Init must run first.
        /// </summary>
        static bool                     CurrentIsGame;

        public static void Init(bool p_game) {
            CurrentIsGame = p_game;
            if (p_game) {
                UI3D.PEU = UI3D.PEU_inGame;
            } else {
                UI3D.PEU = UI3D.PEU_inMain;
                // Only the main-menu path raises the "gift" overlay; the in-game path skips it.
                GRT_UI_FENRATRA.Overlay("gift", true);
            }
            UI3D.PEU.Show();

            UI3D.PEU.Num.Diamond.setValue("x50");
            UI3D.PEU.Num.Gold.setValue("x500000");
            UI3D.PEU.Num.Boost.setValue("x20");
            UI3D.PEU.Num.Missile.setValue("x20");
            UI3D.PEU.Num.Shield.setValue("x20");
            UI3D.PEU.Num.Stealth.setValue("x20");

            UI3D.PEU.Btn.Buy.SeType = SE_Type.DefaultDone;
            UI3D.PEU.Btn.Buy.E_Click = E_Click_Buy;
            UI3D.PEU.Btn.Close.E_Click = E_Click_Close;

            UIEV_FX.ShowMask();

            UI3D.PEU.Btn.Pay_360.Hide();

        }

        static void E_Click_Buy360( Clickable p_tgt ) {
                string pickupNum = (16).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay360(pickupNum);
        }

        static void E_Click_Buy(Clickable p_tgt) {
                string pickupNum = (16).ToString();
                Debug_FENRATRA.Log(pickupNum);
                AndroidStatic.AndroidPay(pickupNum);
        }

        public static void GiftCallback() {
            if (null != E_End_Once) {
                E_End_Once(true);
                // Cleared after one call so a later Close cannot fire it again.
                E_End_Once = null;
            }


            // update lottery 
            UIEV_Lottery.M_haveBlackCat = 1;

            List<MessageDescrip_FENRATRA> messageCommd = new List<MessageDescrip_FENRATRA>();
            // must enter chase if user is not using BC

            if (!CurrentIsGame) {
                UIEV_Main.mHaveBlackCat = 1;
                UI3D.Main.Img.Lock_Chase.Hide();

            }


            if ( (!Player_FENRATRA.me.Role[3].Usable && !Player_FENRATRA.me.Role[6].Usable && (UIEV_Unlock.mUnLockBool != 1) )) {
                messageCommd.Add( MessageDescrip_FENRATRA.ChaseReady_3 );
                messageCommd.Add( MessageDescrip_FENRATRA.ChaseReady_2 );
                messageCommd.Add( MessageDescrip_FENRATRA.ChaseReady_1 );
                for (int i = 0; i < messageCommd.Count; i++) {
                    // Reverse read: i=0 takes index 2, so the queue gets ChaseReady_1, then
                    // ChaseReady_2, then ChaseReady_3.
                    MessageS_FENRATRA.Add( new MessageData_FENRATRA( messageCommd[( messageCommd.Count - i ) - 1] ) );
                }
                if ( null == Message_FENRATRA.Peek() ) {
                    // The runner is chosen by where the panel was opened, matching the instance
                    // chosen in Init.
                    if (CurrentIsGame) {
                        MessageS_FENRATRA.Run_inGame(f => { });

                    } else {
                        MessageS_FENRATRA.Run( f => { } );

                    }
                }

                UIEV_Main.GiftCallBackUpdateUI();

            }


            #region Super_BlackCat

            UseSuperBlackCat();

            #endregion

            // End of Grant Reward

            P_Cleanup();
        }



        static void UseSuperBlackCat() {

            if (!CurrentIsGame)
            if ( UIEV_Main.isPushGiftSuper ) {
            }

            UIEV_Main.GiftCallBackUpdateUI();

        }

        public static void GiftFailedCallback() {
            Debug.Log("Uback");
            // Logs, then reuses the Close path, which ignores its null argument.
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
            UI3D.PEU.Hide();
            UIEV_FX.Fade_End();
        }
    }
}
