/*
 * Confirms leaving a game in progress. Init freezes time and hides the game HUD. No restores
 * Step_Back, time, sound and the missile effect. Yes ends the game and chooses the main-menu step
 * to return to from the play type and mode.
 */
using UnityEngine;
using static QUALARA.UICore;
namespace FENRATRA{
    public class UIEV_Exit {
        #region StaticInterface
        public static Game_FENRATRA.GameStep Step_Back{
            get;
            set;
        }
        #endregion

        #region Init_Cleanup
        public static void Init() {
            UI3D.Exit.Btn.No.E_Click=new Clickable.Delegate.D_Touch(E_Click_No);
            UI3D.Exit.Btn.Yes.E_Click=new Clickable.Delegate.D_Touch(E_Click_Yes);
            UI3D.Game.Hide();
            Time.timeScale=0f;

            // Only a value of 1 is advanced to 2 when the dialog opens; any other value is left
            // unchanged.
            if(UIEV_Result.isTryUseBlackCat==1) UIEV_Result.isTryUseBlackCat=2;
        }
        public static void E_Click_No(Clickable p_tgt) {
            P_Cleanup();
            // Undoes Init's timeScale 0 before the game step and sounds are restored.
            Time.timeScale=1f;
            UI3D.Game.Show();

            
            Game_FENRATRA.Step=Step_Back;
			UIEV_Game.Resume();
			SoundMgr_FENRATRA.RePlaySE();


            SoundMgr_FENRATRA.playSE("engineSound", true);

            CameraSpeciallyEffect.ContinueMissile();

            UI3D.Game.Img.Win.Hide();
            UI3D.Game.Img.Fail.Hide();
            UI3D.Game.Img.NetSync.Hide();
			UI3D.Game.Img.RankResult.Hide ();
			UI3D.Game.Img.Tip.Hide ();
        }
        private static void E_Click_Yes(Clickable p_tgt) {
            P_Cleanup();
            UIEV_Result.RecoverTryUseChara();
            UIEV_Result.RecoverTryUseChara2();
			SoundMgr_FENRATRA.StopSE();
            Time.timeScale=1f;

            Shoot_FENRATRA.gameGo = false;

			UIEV_Game.gamePauseDelay = false;        
            Game_FENRATRA.Step=Game_FENRATRA.GameStep.End;

            // This must run before the mode is reset to Unknown further down, or the Shoot check
            // would no longer match.
            if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot){
                    Shoot_FENRATRA.RecoveryChara();
            }

            // Story returns to Stage_Enter. Other types return to Quick_Enter, except that modes
            // Shoot, Raiders and Rank select Chase_Enter, Deposer_Enter and Rank_Enter and reset
            // the mode to Unknown.
            if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story) {
                Main_FENRATRA.Next_BackFromGame=Main_FENRATRA.MainStep.Stage_Enter;
            } else {
                Main_FENRATRA.Next_BackFromGame=Main_FENRATRA.MainStep.Quick_Enter;


                    if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot)
                    {
                        Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Unknown;
                        Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Chase_Enter;
                    }else if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Raiders)
                    {
                        Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Unknown;
                        Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Deposer_Enter;
                    }else if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank)
                    {
                        Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Unknown;
                        Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Rank_Enter;
                    }


                }
            }
        private static void P_Cleanup() {           
            UI3D.Exit.Hide();
        }
        #endregion
    }
}
