/*
 * Controls the top bar shared by the menu screens. Init binds a click handler and a check handler
 * to each button. The check handlers decide from global state whether a tap is accepted, and most
 * of them go through P_Check, which refuses while a purchase, gift, unlock, lottery, tutorial or
 * ranking request is in progress. The click handlers read Main_FENRATRA.Step, call the current
 * screen's To_ or Back method so that screen can tear itself down, and then set Step to the target
 * screen's Enter step. The class keeps no state of its own and depends on the static flags of the
 * other UIEV classes.
 */
using UnityEngine;

using FENRATRA;
using static QUALARA.UICore;

namespace FENRATRA{
	public class UIEV_Topbar{

		/// <summary>
		/// Calling this again only overwrites the same handlers with the same methods, which
		/// ShowNormalBar relies on.
		/// </summary>
		public static void Init(){
			UI3D.Topbar.Show();
			UI3D.Topbar.Btn.AddGold.E_Click = E_Click_AddGold;
			UI3D.Topbar.Btn.AddJade.E_Click = E_Click_AddJade;
			UI3D.Topbar.Btn.Exit.E_Click = E_Click_Exit;
			UI3D.Topbar.Btn.Name.E_Click = E_Click_Name;
			UI3D.Topbar.Btn.Setup.E_Click = E_Click_Setup;

			// ひかれたときの応答
			UI3D.Topbar.Btn.AddGold.E_Check = E_Check_Add;
			UI3D.Topbar.Btn.AddJade.E_Check = E_Check_Add;
			UI3D.Topbar.Btn.Exit.E_Check = E_Check;
			UI3D.Topbar.Btn.Name.E_Check = E_Check_Name;
			UI3D.Topbar.Btn.Setup.E_Check = E_Check_SetUp;

			Chara_FENRATRA.Update_Topbar();
			if( UI3D.Topbar.Img.Exit != null )	UI3D.Topbar.Img.Exit.Show();
		}
		
		// 戻りおき押せます押せません
		static bool E_Check_Add( Clickable p_tgt ){
			// 遷移中などタップTopbarくとも全画面ある
			if( UIEV_PurchD.isActive || UIEV_PurchG.isActive || UIEV_Employ.isActive 
					|| UIEV_BuyG.isActive || UIEV_BuyD.isActive
					|| UIEV_Main.P_isActive_Gift ) {
				// Shared by the gold and jade add buttons. An open purchase, employ, buy or gift
				// window rejects the tap before the common checks in P_Check run.
				return false;
			}
			
			// After the common checks, the About screen and a ranking connection in progress also
			// block the add buttons.
			if(!P_Check())	return false;
			// ■お知らせ画面中
			if( Main_FENRATRA.Step == Main_FENRATRA.MainStep.About_Enter || Main_FENRATRA.Step == Main_FENRATRA.MainStep.About_Idle ){
				return false;
			}
			// 通信中
			if( UIEV_Ranking.Http != null ) {
				if( UIEV_Ranking.Http.isConnecting )	return false;
			}
			
			// 交換中
			if( Main_FENRATRA.Step == Main_FENRATRA.MainStep.Exchange ){
				// While Step is Exchange, the tap is accepted only if the exchange window is
				// actually open. E_Check_SetUp applies the same rule.
				if( UIEV_Exchange.isActive )
					return true;
				else	return false;
			}
			
			return true;
			
		}
		
		// 名前をｸﾘｯｸしても17.08.30押せません
		static bool E_Check_Name( Clickable p_tgt ){
			// Returns false for every tap, whatever the current state.
			return false;
		}
		
		// 戻りおき押せます押せません
		static bool E_Check( Clickable p_tgt ){
			// The exit button needs only the common checks.
			if(!P_Check())	return false;
			return true;
		}
		
		// ｾｯﾄｱｯﾌﾟｵﾝ押せます押せません
		static bool E_Check_SetUp( Clickable p_tgt ){
			// Unlike the add buttons, the About screen does not block Setup, and E_Click_Setup has
			// an About case for leaving that screen.
			if(!P_Check())	return false;
			
			// 交換中
			if( Main_FENRATRA.Step == Main_FENRATRA.MainStep.Exchange ){
				if( UIEV_Exchange.isActive )
					return true;
				else	return false;
			}
			
			return true;
		}
		
		static bool P_Check(){
			// Checks run in this order: forced tutorial steps, then any lottery not yet at End,
			// then open modal windows, then a ranking request in flight, and finally the tutorial
			// flag. The first match returns false. Example: with lotteryState at Start, every
			// guarded button is refused even when no window is open.
			if( UIEV_Main.mSuccess13 == UIEV_Main.Success13.TurForce || Raiders_FENRATRA.mRaiderTutorialStep == Raiders_FENRATRA.RaiderTutorialStep.TurForce ) return false;
			if( UIEV_Lottery.lotteryState != UIEV_Lottery.LotteryState.End ) return false;
			if( UIEV_PurchD.isActive || UIEV_PurchG.isActive || UIEV_Employ.isActive 
					|| UIEV_Main.P_isActive_Gift ) {
				return false;
			}
			// 買うｳｲﾝﾄﾞｳｱｸﾃｨﾌﾞ
			if( UIEV_BuyD.isActive )		return false;
			if( UIEV_BuyG.isActive )		return false;
			// 寝ているｷｬﾗがいないと
			if( UIEV_Full.isActive )		return false;
			// ﾌﾟﾚｾﾞﾝﾄ受取中
			if( UIEV_Gift.isActive )		return false;
			// ｷｬﾗ雇用
			if( UIEV_Unlock.isActive )		return false;
			
			
			// 通信中
			if( UIEV_Ranking.Http != null ) {
				// Http can be null, so it is tested before isConnecting is read.
				if( UIEV_Ranking.Http.isConnecting )	return false;
			}
			
			// ﾁｭｰﾄﾘｱﾙ中
			if( Tutorial_FENRATRA.isTutorial )	return false;
			//ここから入れる
			return true;
		}
		
		
		// ﾌﾟﾚﾋﾞｭｱ時だけ
		public static void ShowNormalBar(){
			// Re-binds all handlers through Init, then hides the Back image.
			Init();
			UI3D.Topbar.Img.Back.Hide();
		}
		
		// ﾌﾟﾚﾋﾞｭｱ時だけ
		public static void ShowPreviewBar(){
			// Hides everything in the bar, then shows only the Exit button without its Exit image,
			// so exit is the only button left in view.
			UI3D.Topbar.dispAllChilren(false);
			UI3D.Topbar.Btn.Exit.Show();
			UI3D.Topbar.Img.Exit.Hide();
		}			

		// ☆ ■■■ メインﾒﾆｭｰから呼ばれる ■■■
		
		// 金遷移
		static void E_Click_AddGold( Clickable p_tgt ){
			// Each case hands control to the screen being left through its To_Gold. Steps without
			// a case, such as About, Shop or Exchange, skip that call and still switch to
			// Gold_Enter. On the gold screen itself, the method returns without touching Step.
			// Example: Step Stage_Idle calls UIEV_Stage.To_Gold(), and then Step becomes
			// Gold_Enter.
			switch( Main_FENRATRA.Step ){
				case Main_FENRATRA.MainStep.Deposer_Enter: case Main_FENRATRA.MainStep.Deposer_Idle: 	UIEV_Deposer.To_Gold(); 	break;
				case Main_FENRATRA.MainStep.Chase_Enter:   case Main_FENRATRA.MainStep.Chase_Idle: 	UIEV_Chase.To_Gold(); 		break;
				case Main_FENRATRA.MainStep.Setup_Enter:   case Main_FENRATRA.MainStep.Setup_Idle:	UIEV_Setup.To_Gold(); 		break;
				case Main_FENRATRA.MainStep.Diamond_Enter: case Main_FENRATRA.MainStep.Diamond_Idle:	UIEV_Diamond.To_Gold(); 	break;
				case Main_FENRATRA.MainStep.Main_Enter:    case Main_FENRATRA.MainStep.Main_Idle: 	UIEV_Main.To_Gold();    	break;
				case Main_FENRATRA.MainStep.Quick_Enter:   case Main_FENRATRA.MainStep.Quick_Idle: 	UIEV_Quick.To_Gold();   	break;
				case Main_FENRATRA.MainStep.Achieve_Enter: case Main_FENRATRA.MainStep.Achieve_Idle: 	UIEV_Achieve.To_Gold(); 	break;
				case Main_FENRATRA.MainStep.Rank_Enter:    case Main_FENRATRA.MainStep.Rank_Idle:		UIEV_Ranking.To_Gold(); 	break;
				case Main_FENRATRA.MainStep.Mission_Enter: case Main_FENRATRA.MainStep.Mission_Idle: 	UIEV_Mission.To_Gold(); 	break;
				case Main_FENRATRA.MainStep.Lottery_Enter: case Main_FENRATRA.MainStep.Lottery_Idle: 	UIEV_Lottery.To_Gold(); 	break;
				case Main_FENRATRA.MainStep.Chara_Enter:   case Main_FENRATRA.MainStep.Chara_Idle: 	UIEV_Chara.To_Gold(); 		break;
				case Main_FENRATRA.MainStep.Story_Enter:   case Main_FENRATRA.MainStep.Story_Idle: 	UIEV_Story.To_Gold(); 		break;
				case Main_FENRATRA.MainStep.Stage_Enter:   case Main_FENRATRA.MainStep.Stage_Idle: 	UIEV_Stage.To_Gold(); 		break;
				case Main_FENRATRA.MainStep.Item_Enter:	  case Main_FENRATRA.MainStep.Item_Idle:		UIEV_Item.To_Gold(); 		break;
				case Main_FENRATRA.MainStep.Gold_Enter:    case Main_FENRATRA.MainStep.Gold_Idle:		return;
			}
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Gold_Enter;
		}
		// 名前
		static void E_Click_Chara( Clickable p_tgt ){
			switch( Main_FENRATRA.Step ){
				case Main_FENRATRA.MainStep.Setup_Enter:   case Main_FENRATRA.MainStep.Setup_Idle: 	UIEV_Setup.To_Chara(); 		break;
				case Main_FENRATRA.MainStep.Gold_Enter:    case Main_FENRATRA.MainStep.Gold_Idle: 	UIEV_Gold.To_Chara(); 		return;
				case Main_FENRATRA.MainStep.Diamond_Enter: case Main_FENRATRA.MainStep.Diamond_Idle:	UIEV_Diamond.To_Chara();	break;
				case Main_FENRATRA.MainStep.Main_Enter:    case Main_FENRATRA.MainStep.Main_Idle: 	UIEV_Main.To_Chara();    	break;
				case Main_FENRATRA.MainStep.Quick_Enter:   case Main_FENRATRA.MainStep.Quick_Idle: 	UIEV_Quick.To_Chara();   	break;
				case Main_FENRATRA.MainStep.Achieve_Enter: case Main_FENRATRA.MainStep.Achieve_Idle: 	UIEV_Achieve.To_Chara(); 	break;
				case Main_FENRATRA.MainStep.Rank_Enter:    case Main_FENRATRA.MainStep.Rank_Idle:		UIEV_Ranking.To_Chara(); 	break;
				case Main_FENRATRA.MainStep.Mission_Enter: case Main_FENRATRA.MainStep.Mission_Idle: 	UIEV_Mission.To_Chara(); 	break;
				case Main_FENRATRA.MainStep.Lottery_Enter: case Main_FENRATRA.MainStep.Lottery_Idle: 	UIEV_Lottery.To_Chara(); 	break;
				case Main_FENRATRA.MainStep.Story_Enter:   case Main_FENRATRA.MainStep.Story_Idle: 	UIEV_Story.To_Chara(); 		break;
				case Main_FENRATRA.MainStep.Stage_Enter:   case Main_FENRATRA.MainStep.Stage_Idle: 	UIEV_Stage.To_Chara(); 		break;
				case Main_FENRATRA.MainStep.Item_Enter:	  case Main_FENRATRA.MainStep.Item_Idle:		UIEV_Item.To_Chara(); 		break;
			}
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Chara_Enter;
		}
		// 宝石遷移
		static void E_Click_AddJade( Clickable p_tgt ){
			// Follows the same pattern as E_Click_AddGold but leads to the diamond screen. Here
			// the gold screen is a source, and Diamond_Enter or Diamond_Idle returns without
			// changing Step.
			switch( Main_FENRATRA.Step ){
				case Main_FENRATRA.MainStep.Deposer_Enter: case Main_FENRATRA.MainStep.Deposer_Idle:	UIEV_Deposer.To_Diamond();			break;
				case Main_FENRATRA.MainStep.Chase_Enter:   case Main_FENRATRA.MainStep.Chase_Idle: 	UIEV_Chase.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Setup_Enter:   case Main_FENRATRA.MainStep.Setup_Idle:	UIEV_Setup.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Gold_Enter:    case Main_FENRATRA.MainStep.Gold_Idle: 	UIEV_Gold.To_Diamond();    			break;
				case Main_FENRATRA.MainStep.Main_Enter:    case Main_FENRATRA.MainStep.Main_Idle: 	UIEV_Main.To_Diamond();    			break;
				case Main_FENRATRA.MainStep.Quick_Enter:   case Main_FENRATRA.MainStep.Quick_Idle: 	UIEV_Quick.To_Diamond();   			break;
				case Main_FENRATRA.MainStep.Achieve_Enter: case Main_FENRATRA.MainStep.Achieve_Idle: 	UIEV_Achieve.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Rank_Enter:    case Main_FENRATRA.MainStep.Rank_Idle:		UIEV_Ranking.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Mission_Enter: case Main_FENRATRA.MainStep.Mission_Idle: 	UIEV_Mission.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Lottery_Enter: case Main_FENRATRA.MainStep.Lottery_Idle: 	UIEV_Lottery.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Chara_Enter:   case Main_FENRATRA.MainStep.Chara_Idle: 	UIEV_Chara.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Story_Enter:   case Main_FENRATRA.MainStep.Story_Idle: 	UIEV_Story.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Stage_Enter:   case Main_FENRATRA.MainStep.Stage_Idle: 	UIEV_Stage.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Item_Enter:	  case Main_FENRATRA.MainStep.Item_Idle:		UIEV_Item.To_Diamond(); 			break;
				case Main_FENRATRA.MainStep.Diamond_Enter: case Main_FENRATRA.MainStep.Diamond_Idle:	return;
			}
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Diamond_Enter;
		}

		// 設定
		static void E_Click_Setup( Clickable p_tgt ){
			// Uses the same dispatch for the settings screen. About is a source here, and
			// Setup_Enter or Setup_Idle leaves Step unchanged. Steps with no case, such as Shop or
			// Exchange, go straight to Setup_Enter.
			switch( Main_FENRATRA.Step ){
				case Main_FENRATRA.MainStep.Deposer_Enter: case Main_FENRATRA.MainStep.Deposer_Idle: 	UIEV_Deposer.To_Setup(); 		break;
				case Main_FENRATRA.MainStep.Chase_Enter:   case Main_FENRATRA.MainStep.Chase_Idle: 	UIEV_Chase.To_Setup(); 			break;
				case Main_FENRATRA.MainStep.About_Enter:   case Main_FENRATRA.MainStep.About_Idle: 	UIEV_About.To_Setup(); 			break;
				case Main_FENRATRA.MainStep.Diamond_Enter: case Main_FENRATRA.MainStep.Diamond_Idle: 	UIEV_Diamond.To_Setup(); 		break;
				case Main_FENRATRA.MainStep.Gold_Enter:    case Main_FENRATRA.MainStep.Gold_Idle: 	UIEV_Gold.To_Setup();    		break;
				case Main_FENRATRA.MainStep.Main_Enter:    case Main_FENRATRA.MainStep.Main_Idle: 	UIEV_Main.To_Setup();    		break;
				case Main_FENRATRA.MainStep.Quick_Enter:   case Main_FENRATRA.MainStep.Quick_Idle: 	UIEV_Quick.To_Setup();   		break;
				case Main_FENRATRA.MainStep.Achieve_Enter: case Main_FENRATRA.MainStep.Achieve_Idle: 	UIEV_Achieve.To_Setup(); 		break;
				case Main_FENRATRA.MainStep.Rank_Enter:    case Main_FENRATRA.MainStep.Rank_Idle:		UIEV_Ranking.To_Setup(); 		break;
				case Main_FENRATRA.MainStep.Mission_Enter: case Main_FENRATRA.MainStep.Mission_Idle: 	UIEV_Mission.To_Setup(); 		break;
				case Main_FENRATRA.MainStep.Lottery_Enter: case Main_FENRATRA.MainStep.Lottery_Idle: 	UIEV_Lottery.To_Setup(); 		break;
				case Main_FENRATRA.MainStep.Chara_Enter:   case Main_FENRATRA.MainStep.Chara_Idle: 	UIEV_Chara.To_Setup(); 			break;
				case Main_FENRATRA.MainStep.Story_Enter:   case Main_FENRATRA.MainStep.Story_Idle: 	UIEV_Story.To_Setup(); 			break;
				case Main_FENRATRA.MainStep.Stage_Enter:   case Main_FENRATRA.MainStep.Stage_Idle: 	UIEV_Stage.To_Setup(); 			break;
				case Main_FENRATRA.MainStep.Item_Enter:	  case Main_FENRATRA.MainStep.Item_Idle:		UIEV_Item.To_Setup(); 			break;
				case Main_FENRATRA.MainStep.Setup_Enter:   case Main_FENRATRA.MainStep.Setup_Idle:	return;
			}
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Setup_Enter;
		}
		
		// 戻る
		public static void E_Click_Exit( Clickable p_tgt ){
			// E_Click_Exit is public, so this lottery guard also covers callers that do not go
			// through E_Check.
			if( UIEV_Lottery.lotteryState == UIEV_Lottery.LotteryState.Start || UIEV_Lottery.lotteryState == UIEV_Lottery.LotteryState.LotteryIng ) return;
			// Unlike the forward handlers, this method never sets Step; each screen's Back handles
			// the transition. A step with no case, such as Tutorial_Enter, makes the tap do
			// nothing.
			switch( Main_FENRATRA.Step ){
				case Main_FENRATRA.MainStep.Deposer_Enter: case Main_FENRATRA.MainStep.Deposer_Idle: 	UIEV_Deposer.Back();		break;
				case Main_FENRATRA.MainStep.Shop_Enter:    case Main_FENRATRA.MainStep.Shop_Idle: 	UIEV_Shop.Back();			break;
				case Main_FENRATRA.MainStep.Chase_Enter:   case Main_FENRATRA.MainStep.Chase_Idle: 	UIEV_Chase.Back(); 			break;
				case Main_FENRATRA.MainStep.About_Enter:   case Main_FENRATRA.MainStep.About_Idle: 	UIEV_About.Back(); 			break;
				case Main_FENRATRA.MainStep.Diamond_Enter: case Main_FENRATRA.MainStep.Diamond_Idle: 	UIEV_Diamond.Back(); 		break;
				case Main_FENRATRA.MainStep.Gold_Enter:    case Main_FENRATRA.MainStep.Gold_Idle: 	UIEV_Gold.Back();    		break;
				case Main_FENRATRA.MainStep.Main_Enter:    case Main_FENRATRA.MainStep.Main_Idle: 	UIEV_Main.Back();    		break;
				case Main_FENRATRA.MainStep.Quick_Enter:   case Main_FENRATRA.MainStep.Quick_Idle: 	UIEV_Quick.Back();   		break;
				case Main_FENRATRA.MainStep.Achieve_Enter: case Main_FENRATRA.MainStep.Achieve_Idle: 	UIEV_Achieve.Back(); 		break;
				case Main_FENRATRA.MainStep.Rank_Enter:    case Main_FENRATRA.MainStep.Rank_Idle:		UIEV_Ranking.Back(); 		break;
				case Main_FENRATRA.MainStep.Mission_Enter: case Main_FENRATRA.MainStep.Mission_Idle: 	UIEV_Mission.Back(); 		break;
				case Main_FENRATRA.MainStep.Lottery_Enter: case Main_FENRATRA.MainStep.Lottery_Idle: 	UIEV_Lottery.Back(); 		break;
				case Main_FENRATRA.MainStep.Chara_Enter:   case Main_FENRATRA.MainStep.Chara_Idle: 	UIEV_Chara.Back(); 			break;
				case Main_FENRATRA.MainStep.Story_Enter:   case Main_FENRATRA.MainStep.Story_Idle: 	UIEV_Story.Back(); 			break;
				case Main_FENRATRA.MainStep.Stage_Enter:   case Main_FENRATRA.MainStep.Stage_Idle: 	UIEV_Stage.Back(); 			break;
				case Main_FENRATRA.MainStep.Item_Enter:	  case Main_FENRATRA.MainStep.Item_Idle:		UIEV_Item.Back();			break;
				case Main_FENRATRA.MainStep.Setup_Enter:   case Main_FENRATRA.MainStep.Setup_Idle:	UIEV_Setup.Back(); 			break;
				case Main_FENRATRA.MainStep.Exchange:								UIEV_Exchange.Back();		break;
			}
		}
		public static void E_Click_Name( Clickable p_tgt ){
			// From here only the main menu leads to the character screen. Any other step returns
			// before Step is changed.
			switch( Main_FENRATRA.Step ){
				case Main_FENRATRA.MainStep.Main_Enter:    case Main_FENRATRA.MainStep.Main_Idle: 	UIEV_Main.To_Chara();    	break;
				default:															return;
			}
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Chara_Enter;	
		}
		
	}
}
