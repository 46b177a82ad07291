/*
 * Static HUD event layer for a race: Init wires the pause, control-mode, item and temporary-item
 * buttons to click handlers, and each button gets a check predicate that refuses input while a
 * rule, buy or supply popup is open, while a camera effect locks control, or while the tutorial
 * has not unlocked it. Framemove runs each frame in the Match state: it moves the progress
 * indicators, spins the net-sync icon in Rank mode and turns virtual-button presses into a ramped
 * InputValue. Item clicks spend the player's item stock, count this session's uses, and P_Result
 * keeps the larger of the saved and session counts. obtainItem runs a timed roulette that stores a
 * random temporary item in m_TempItem, which E_Click_TempItem later spends. Init must run before
 * Framemove because it captures the indicator end points and the user mark from the scene; Cleanup
 * clears them.
 */
using System;
using QUALARA;
using static QUALARA.UICore;
using UnityEngine;

namespace FENRATRA {
	/**
	 * Event Handler Instance of Game
	 *
	 **/

	#region UIEV_Game
	// Game UI Event Function
	public class UIEV_Game {
		// Init
		public static float Time_Press_Boost { get; set; }
		/// <summary>
		/// Each Time_Press_* is set to the real time since startup when its item button passes the
		/// end and Match checks, even if there is no stock to spend.
		/// </summary>
		public static float Time_Press_Missile { get; set; }
		public static float Time_Press_Stealth { get; set; }
		public static float Time_Press_Shield { get; set; }
		
		/// <summary>
		/// Time.time at which the left or right turn button began to be held; 0 means not held.
		/// Pressing one side clears the other, and releasing both clears both.
		/// </summary>
		private static float m_Begin_Left = 0;
		private static float m_Begin_Right = 0;
		
		
		/// <summary>
		/// Local x of the Indicator_Min and Indicator_Max images, captured in Init; race progress
		/// from 0 to 1 is mapped linearly between them.
		/// </summary>
		private static float m_X_IndicatorMin;
		private static float m_X_IndicatorMax;
		/// <summary>
		/// Per-session use counts, reset in Init and merged into player data by P_Result. Boost and
		/// Missile count only successful uses, while Shield and Stealth are incremented before
		/// their stock check.
		/// </summary>
		private static int m_ItemCost_Boost = 0;
		private static int m_ItemCost_Missile = 0;
		private static int m_ItemCost_Shield = 0;
		private static int m_ItemCost_Stealth = 0;
		
		/// <summary>
		/// Base x of the selected user mark, captured in Init; P_Update_Indocator shifts the mark
		/// from here by the same offset as the player indicator.
		/// </summary>
		private static float m_X_MarkMin;
		private static Image m_UserMark;
		
		/// <summary>
		/// 玩家温柔缓慢的控制车往左还是往右边转圈.
		/// </summary>
		public static float InputValue { get; set; }
		/// <summary>
		/// 玩家是否开启了虚拟按钮控制.
		/// </summary>
		public static bool useVirtualButton { get; set; }

		
		/// <summary>
		/// RotateNetSync turns the icon only when more than NetSyneTimeSpace real seconds have
		/// passed since NetSyneTime, its last turn.
		/// </summary>
		private static float NetSyneTimeSpace = 0.05f;
		private static float NetSyneTime = 0;
		
		/// <summary>
		/// When true and the magnet type is SuperBlackCat, missiles are created with a special
		/// MissileType, and the shoot button is rate-limited by GetShootMissileEnable.
		/// </summary>
		public static bool superMissileEnable = true;
		
		public static void Init() {
			// Cleared so obtainItem responds again after P_Cleanup has set it.
			uievGameHide = false;
			
			UI3D.Game.Btn.Pause.E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_Pause);
			UI3D.Game.Btn.Gravity.E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_Gravity);
			UI3D.Game.Btn.Touch.E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_Touch);
		
			UI3D.Game.Btn.Item[0].E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_Item_Stealth);
			UI3D.Game.Btn.Item[1].E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_Item_Missile);
			UI3D.Game.Btn.Item[2].E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_Item_Shield);
			UI3D.Game.Btn.Item[3].E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_Item_Boost);
			
			// E_Check
			UI3D.Game.Btn.Pause.E_Check = new Clickable.Delegate.D_Check(UIEV_Game.E_Check);
			// Pause uses E_Check, the strictest predicate, while the control-mode buttons and the
			// temporary-item button share E_Check_Operate.
			UI3D.Game.Btn.Gravity.E_Check = new Clickable.Delegate.D_Check(UIEV_Game.E_Check_Operate);
			UI3D.Game.Btn.Touch.E_Check = new Clickable.Delegate.D_Check(UIEV_Game.E_Check_Operate);
			UI3D.Game.Btn.TempItem.E_Check = new Clickable.Delegate.D_Check(UIEV_Game.E_Check_Operate);
		
			UI3D.Game.Btn.Item[0].E_Check = new Clickable.Delegate.D_Check(UIEV_Game.E_Check_Item_Stealth);
			UI3D.Game.Btn.Item[1].E_Check = new Clickable.Delegate.D_Check(UIEV_Game.E_Check_Item_Missile);
			UI3D.Game.Btn.Item[2].E_Check = new Clickable.Delegate.D_Check(UIEV_Game.E_Check_Item_Shield);
			UI3D.Game.Btn.Item[3].E_Check = new Clickable.Delegate.D_Check(UIEV_Game.E_Check_Item_Boost);

			// -1 means no temporary item is held; Resume's switch then hides every temporary icon.
			m_TempItem = -1;
			// In the tutorial the item buttons, icons and counters stay hidden until something
			// else shows them.
			if (Tutorial_FENRATRA.isTutorial) {
				for (int i = 0; i < UI3D.Game.Btn.Item.Length; i++) {
					UI3D.Game.Btn.Item[i].Hide();
					UI3D.Game.Img.Ary_Item[i].Hide();
					UI3D.Game.Num.Ary_Item[i].Hide();
				}
			}
			
			UI3D.Game.Num.CD.Hide();
			UI3D.Game.Num.Rank.setValue(String.Empty);
			UI3D.Game.Num.Round.setValue(String.Empty);
			UI3D.Game.Num.Speed.setValue("000");
			UI3D.Game.Num.Gold.setValue(Player_FENRATRA.me.Data.GoldInGame);

			// The end-point images are read before being hidden; their positions still define the
			// bar while they are invisible.
			m_X_IndicatorMin = UI3D.Game.Img.Indicator_Min.TF.localPosition.x;
			m_X_IndicatorMax = UI3D.Game.Img.Indicator_Max.TF.localPosition.x;

			UI3D.Game.Img.Indicator_Min.Hide();
			UI3D.Game.Img.Indicator_Max.Hide();
			// Every indicator starts at the minimum end, that is, zero progress.
			UI3D.Game.Img.Indicator_Player.TF.localPosition = UI3D.Game.Img.Indicator_Min.TF.localPosition;
			for(int i = 0; i < UI3D.Game.Img.Ary_Indicator_Opp.Length; ++i) {
				if (UI3D.Game.Img.Ary_Indicator_Opp[i] != null) {
					UI3D.Game.Img.Ary_Indicator_Opp[i].Hide();
					UI3D.Game.Img.Ary_Indicator_Opp[i].TF.localPosition = UI3D.Game.Img.Indicator_Min.TF.localPosition;
				}
			}

			// Fresh counts for this session, so P_Result compares only this race's usage with the
			// saved values.
			m_ItemCost_Boost = 0;
			m_ItemCost_Missile = 0;
			m_ItemCost_Shield = 0;
			m_ItemCost_Stealth = 0;

			UI3D.Game.Img.NetSync.Hide();
			// Win, Fail and RankResult are null-checked because these images need not exist in
			// every layout.
			if(UI3D.Game.Img.Win != null) UI3D.Game.Img.Win.Hide();
			if(UIEV_ChaseBonus.isActive)
				UIEV_ChaseBonus.HideBreakRecordPage();
			if(UI3D.Game.Img.Fail != null) UI3D.Game.Img.Fail.Hide();
			if(UI3D.Game.Img.RankResult != null) UI3D.Game.Img.RankResult.Hide();
			
			for (int i = 0; i < UI3D.Game.Img.Ary_Temp.Length; i++) {
				UI3D.Game.Img.Ary_Temp[i].Hide();
			}
			
			// Set Mark
			m_UserMark = UI3D.Game.Img.Ary_Mark[Player_FENRATRA.me.Data.Selected];
			
			// Resume
			Resume();
			
			// 记录X轴最小位置
			m_X_MarkMin = m_UserMark.TF.localPosition.x;
			// Fills every Ary_Item counter from the player's stock.
			updateCount();
			
			// Shoot mode rebinds the temporary-item button to the missile-shooting check and
			// click. Rank and all other modes keep E_Check_Operate and use E_Click_TempItem.
			if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot){
				UI3D.Game.Btn.TempItem.E_Check = null;
				UI3D.Game.Btn.TempItem.E_Check = new Clickable.Delegate.D_Check(UIEV_Game.E_Check_TempShoot);
				UI3D.Game.Btn.TempItem.E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_TempShoot);
				InitHide_Shoot();
			}else if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank){
				InitHide_Rank();
				UI3D.Game.Btn.TempItem.E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_TempItem);
			}else{
				UI3D.Game.Btn.TempItem.E_Click = new Clickable.Delegate.D_Touch(UIEV_Game.E_Click_TempItem);
			}
			
			//解决起始时TimeAttack没有倒计时问题
			Game_FENRATRA.updateTime();			
		}
		
		/// <summary>
		/// Shoot-mode layout: hides the four item slots and the race counters, and shows only the
		/// missile temporary icon, since the temporary button fires missiles there. The loop
		/// assumes every item array has at least 4 entries.
		/// </summary>
		private static void InitHide_Shoot(){
			for(int i = 0; i < 4; i++){
				UI3D.Game.Img.Ary_Item_BG[i].Hide();
				UI3D.Game.Img.Ary_Flag[i].Hide();
				UI3D.Game.Btn.Item[i].Hide();
				UI3D.Game.Num.Ary_Item[i].Hide();
				UI3D.Game.Img.Ary_Item[i].Hide();
			}
			UI3D.Game.Num.Speed.Hide();
			UI3D.Game.Num.Gold.Hide();
			UI3D.Game.Num.Rank.Hide();
			UI3D.Game.Num.Round.Hide();
			UI3D.Game.Num.CD.Hide();
			UI3D.Game.Img.tempIcon_boost.Hide();
			UI3D.Game.Img.tempIcon_shield.Hide();
			UI3D.Game.Img.tempIcon_stealth.Hide();
			UI3D.Game.Img.font_Tip.Hide();
			UI3D.Game.Img.tempIcon_missile.Show();
		}
		
		/// <summary>
		/// Rank-mode layout: hides the four item buttons and the tip, but leaves their counters and
		/// icons visible.
		/// </summary>
		private static void InitHide_Rank(){
			for(int i = 0; i < 4; i++){
				UI3D.Game.Btn.Item[i].Hide();
			}
			
			UI3D.Game.Img.font_Tip.Hide();			
		}

		/// <summary>
		/// 检查是否可以控制Game,不能控制经常会有遮罩隔离拦截Touch事件.
		/// </summary>
		/// <param name="p_tgt">P_tgt.</param>
		private static bool E_Check(Clickable p_tgt) {
			// Pause is allowed only when the user car exists and can be controlled, the game step
			// is Game_Idle, gamePauseDelay is true and no end camera locks control, there is no
			// begin gift and Shoot_FENRATRA.gameGo is set, the car is not over, and no popup is
			// open.
			if(CarMove_FENRATRA.User == null){
				return false;
			}
			if(!CarMove_FENRATRA.User.canControl){
				return false;
			}

			// 第1点：Game状态要为idle
			if (Game_FENRATRA.Step != Game_FENRATRA.GameStep.Game_Idle) {
				return false;
			}

			// gamePauseDelay acts as an enable flag here: while it is false, pause is refused.
			if(!gamePauseDelay ||ShootEndCameras.DonControlGame){
				return false;
			}
			
			if (gameBeginGift || !Shoot_FENRATRA.gameGo) {
				return false;
			}
			if(CarMove_FENRATRA.User.isOver){
				return false;
			}
			// UI上有弹出窗口要拦截
			if (UIEV_RuleC.isActive || UIEV_RuleD.isActive || UIEV_RuleK.isActive || UIEV_RuleR.isActive || UIEV_RuleS.isActive || 
				UIEV_RuleT.isActive || UIEV_RuleV.isActive || UIEV_Supply.isActive || 
				UIEV_BuyD.isActive || UIEV_BuyG.isActive) {
				return false;
			}			
			
			
			// During the tutorial pause is always refused, whatever the other conditions.
			if(!Tutorial_FENRATRA.isTutorial){
				return true;
			}else{
				return false;
			}
		}
		
		/// <summary>
		/// Fires only when Shoot_FENRATRA allows shooting and no end camera locks control; during
		/// the tutorial the button also needs Unlocked.
		/// </summary>
		private static bool E_Check_TempShoot(Clickable p_tgt) {
			if(!Shoot_FENRATRA.canShoot || ShootEndCameras.DonControlGame)
				return false;
			
			// Same cooldown condition that P_launchMissile_Shoot uses to return null, so a
			// cooling-down SuperBlackCat shot is rejected before the click.
			if(superMissileEnable && CarCollision_FENRATRA.Get_Type == CarCollision_FENRATRA.MagnetType.SuperBlackCat && !GetShootMissileEnable){
				return false;
			}
			if(!Tutorial_FENRATRA.isTutorial){
				return true;
			}else{
				if(Tutorial_FENRATRA.Unlocked){
					return true;
				}else{
					return false;
				}
			}
		}
		
		/// <summary>
		/// 玩家的换道,半自动操作按钮是否开启.
		/// </summary>
		/// <returns><c>true</c> 玩家的换道,半自动操作按钮是否开启, <c>false</c> If check.</returns>
		/// <param name="p_tgt">是否开启了按钮.</param>
		private static bool E_Check_Operate(Clickable p_tgt) {
			// UI上有弹出窗口要拦截
			if (
				UIEV_RuleC.isActive || 
				UIEV_RuleD.isActive || 
				UIEV_RuleK.isActive || 
				UIEV_RuleR.isActive || 
				UIEV_RuleS.isActive || 
				UIEV_RuleT.isActive || 
				UIEV_RuleV.isActive ||
				gameBeginGift || 
				CameraSpeciallyEffect.missiledRotateEnable || 
				ShootEndCameras.DonControlGame
			) {
				return false;
			}
			// Outside the tutorial the Supply and BuyD popups also block, but BuyG is not checked
			// here. Inside the tutorial only Unlocked decides.
			if(!Tutorial_FENRATRA.isTutorial){
				if(UIEV_Supply.isActive){
					return false;	
				}
				// 广告
				if(UIEV_BuyD.isActive){
					return false;
				}	
				return true;
			}else{
				if(Tutorial_FENRATRA.Unlocked){
					return true;
				}else{
					return false;
				}
			}
		}
		
		/// <summary>
		/// The four item checks differ only in the name passed to isWaitUseIterm. After the shared
		/// popup and camera checks, outside the tutorial they allow; inside it, isWaitTouch blocks,
		/// the step waiting for this item allows, and otherwise Unlocked decides.
		/// </summary>
		private static bool E_Check_Item_Stealth(Clickable p_tgt) {
			// UI上有弹出窗口要拦截
			if (
				UIEV_RuleC.isActive || 
				UIEV_RuleD.isActive || 
				UIEV_RuleK.isActive || 
				UIEV_RuleR.isActive || 
				UIEV_RuleS.isActive || 
				UIEV_RuleT.isActive || 
				UIEV_RuleV.isActive || 
				UIEV_BuyD.isActive ||
				UIEV_BuyG.isActive || 
				UIEV_Supply.isActive || 
				CameraSpeciallyEffect.missiledRotateEnable || 
				ShootEndCameras.DonControlGame
			) {
				return false;
			}
			if(!Tutorial_FENRATRA.isTutorial){
				return true;
			}else{
				if(Tutorial_FENRATRA.isWaitTouch){
					return false;
				}
				if(Tutorial_FENRATRA.isWaitUseIterm("stealth")){
					return true;	
				}else{
					if(Tutorial_FENRATRA.Unlocked){
						return true;
					}else{
						return false;
					}
				}
			}
		}
		
		/// <summary>
		/// Same rule as the stealth check, keyed on "missile".
		/// </summary>
		private static bool E_Check_Item_Missile(Clickable p_tgt) {
			// UI上有弹出窗口要拦截
			if (
				UIEV_RuleC.isActive || 
				UIEV_RuleD.isActive || 
				UIEV_RuleK.isActive || 
				UIEV_RuleR.isActive || 
				UIEV_RuleS.isActive || 
				UIEV_RuleT.isActive || 
				UIEV_RuleV.isActive || 
				UIEV_BuyD.isActive || 
				UIEV_BuyG.isActive || 
				UIEV_Supply.isActive ||
				CameraSpeciallyEffect.missiledRotateEnable || 
				ShootEndCameras.DonControlGame
			) {
				return false;
			}
			if(!Tutorial_FENRATRA.isTutorial){
				
				return true;
			}else{
				if(Tutorial_FENRATRA.isWaitTouch){
					return false;
				}
				if(Tutorial_FENRATRA.isWaitUseIterm("missile")){
					return true;	
				}else{
					if(Tutorial_FENRATRA.Unlocked){
						return true;
					}else{
						return false;
					}
				}
			}
		}
		
		/// <summary>
		/// Same rule as the stealth check, keyed on "shield".
		/// </summary>
		private static bool E_Check_Item_Shield(Clickable p_tgt) {
			// UI上有弹出窗口要拦截
			if (
				UIEV_RuleC.isActive || 
				UIEV_RuleD.isActive || 
				UIEV_RuleK.isActive || 
				UIEV_RuleR.isActive || 
				UIEV_RuleS.isActive || 
				UIEV_RuleT.isActive || 
				UIEV_RuleV.isActive || 
				UIEV_BuyD.isActive || 
				UIEV_BuyG.isActive || 
				UIEV_Supply.isActive || 
				CameraSpeciallyEffect.missiledRotateEnable || 
				ShootEndCameras.DonControlGame
			) {
				return false;
			}
			if(!Tutorial_FENRATRA.isTutorial){
				return true;
			}else{
				if(Tutorial_FENRATRA.isWaitTouch){
					return false;
				}
				if(Tutorial_FENRATRA.isWaitUseIterm("shield")){
					return true;
				}else{
					if(Tutorial_FENRATRA.Unlocked){
						return true;
					}else{
						return false;
					}
				}
			}
		}
		
		/// <summary>
		/// Same rule as the stealth check, keyed on "boost".
		/// </summary>
		private static bool E_Check_Item_Boost(Clickable p_tgt) {
			// UI上有弹出窗口要拦截
			if (
				UIEV_RuleC.isActive || 
				UIEV_RuleD.isActive || 
				UIEV_RuleK.isActive || 
				UIEV_RuleR.isActive || 
				UIEV_RuleS.isActive || 
				UIEV_RuleT.isActive || 
				UIEV_RuleV.isActive || 
				UIEV_BuyD.isActive || 
				UIEV_BuyG.isActive || 
				UIEV_Supply.isActive || 
				CameraSpeciallyEffect.missiledRotateEnable || 
				ShootEndCameras.DonControlGame
			) {
				return false;
			}
			if(!Tutorial_FENRATRA.isTutorial){
				return true;
			}else{
				if(Tutorial_FENRATRA.isWaitTouch){
					return false;
				}
				if(Tutorial_FENRATRA.isWaitUseIterm("boost")){
					return true;	
				}else{
					if(Tutorial_FENRATRA.Unlocked){
						return true;
					}else{
						return false;
					}
				}
			}
		}
		
		/// <summary>
		/// Restores the HUD to its running layout: reapplies the control mode, hides ready,
		/// cooldown and tip overlays, sets per-mode visibility, shows the held temporary icon, then
		/// reapplies the Shoot or Rank hides last.
		/// </summary>
		public static void Resume() {
			// Knockout clears both flags and hides the player and opponent indicators. TimeAttack,
			// Versus and Shoot hide only the opponent indicators.
			bool v_signRound = true;
			bool v_indicator_opp = true;
			P_applyVirtualButton();
			
			UI3D.Game.Img.Indicator_Min.Hide();
			UI3D.Game.Img.Indicator_Max.Hide();
			
			// 隐藏Ready图标
			for(int i = 0; i < UI3D.Game.Tex.Ary_Ready.Length; ++i) {
				if (UI3D.Game.Tex.Ary_Ready[i] != null) {
					UI3D.Game.Tex.Ary_Ready[i].Hide();
				}
			}
			// 隐藏Item上的CD时的灰色遮罩
			for(int i = 0; i < UI3D.Game.Tex.Ary_CD.Length; ++i) {
				if (UI3D.Game.Tex.Ary_CD[i] != null) {
					UI3D.Game.Tex.Ary_CD[i].Hide();
				}
			}
			// 隐藏开局提示的新手和CD提示
			for (int i = 0; i < UI3D.Game.Tex.AA_Tip.Length; i++) {
				if (UI3D.Game.Tex.AA_Tip[i] == null) {
					continue;
				}
				for (int j = 0; j < UI3D.Game.Tex.AA_Tip[i].Length; j++) {
					if(UI3D.Game.Tex.AA_Tip[i][j] != null) {
						UI3D.Game.Tex.AA_Tip[i][j].Hide();
					}
				}
			}
			// 隐藏Tutorial的提示
			if(UI3D.Game.Tex.Tip_Tutorial != null) {
				UI3D.Game.Tex.Tip_Tutorial.Hide();
			}

			UI3D.Game.Img.GO.Hide();
			
			for (int i = 0; i < UI3D.Game.Tex.Ary_Ready.Length; i++) {
				UI3D.Game.Tex.Ary_Ready[i].Hide();
			}
			switch (Game_FENRATRA.GameMode) {
				case Game_FENRATRA.PlayMode.Knockout:
				// 淘汰赛没有回合数
				UI3D.Game.Img.Round_BG.Hide();
				UI3D.Game.Img.Round_Name.Hide();
				v_signRound = false;
				v_indicator_opp = false;
				break;
				case Game_FENRATRA.PlayMode.TimeAttack:
				// 时间赛没有排名
				UI3D.Game.Img.Rank_BG.Hide();
				UI3D.Game.Img.Rank_Name.Hide();
				v_indicator_opp = false;
				break;
				case Game_FENRATRA.PlayMode.Versus:
				case Game_FENRATRA.PlayMode.Shoot:
				v_indicator_opp = false;
				break;
			}
			
			// 不同模式下Indicator中要显示的对象
			UI3D.Game.Img.Indicator_Player.Disp = v_signRound;
			for (int i = 0; i < UI3D.Game.Img.Ary_Indicator_Opp.Length; i++) {
				if(UI3D.Game.Img.Ary_Indicator_Opp[i] != null){
					UI3D.Game.Img.Ary_Indicator_Opp[i].Disp = v_indicator_opp;
				}
			}
			
			UI3D.Game.Num.CD.Hide();
			for (int i = 0; i < UI3D.Game.Img.Ary_Mark.Length; i++) {
				UI3D.Game.Img.Ary_Mark[i].Hide();
			}
			
			// All marks were hidden above; only the selected user mark is shown again, except in
			// Knockout.
			if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Knockout) {
				m_UserMark.Hide();
			} else {
				m_UserMark.Show();
			}
			
			// Temporary item index to icon: 0 stealth, 1 missile, 2 shield, 3 boost, the same
			// order E_Click_TempItem applies.
			switch (m_TempItem) {
				case 0:
				UI3D.Game.Img.tempIcon_boost.Hide();
				UI3D.Game.Img.tempIcon_missile.Hide();
				UI3D.Game.Img.tempIcon_shield.Hide();
				UI3D.Game.Img.tempIcon_stealth.Show();
				break;
				case 1:
				UI3D.Game.Img.tempIcon_boost.Hide();
				UI3D.Game.Img.tempIcon_missile.Show();
				UI3D.Game.Img.tempIcon_shield.Hide();
				UI3D.Game.Img.tempIcon_stealth.Hide();
				break;
				case 2:
				UI3D.Game.Img.tempIcon_boost.Hide();
				UI3D.Game.Img.tempIcon_missile.Hide();
				UI3D.Game.Img.tempIcon_shield.Show();
				UI3D.Game.Img.tempIcon_stealth.Hide();
				break;
				case 3:
				UI3D.Game.Img.tempIcon_boost.Show();
				UI3D.Game.Img.tempIcon_missile.Hide();
				UI3D.Game.Img.tempIcon_shield.Hide();
				UI3D.Game.Img.tempIcon_stealth.Hide();
				break;
				default:
				UI3D.Game.Img.tempIcon_boost.Hide();
				UI3D.Game.Img.tempIcon_missile.Hide();
				UI3D.Game.Img.tempIcon_shield.Hide();
				UI3D.Game.Img.tempIcon_stealth.Hide();
				break;
			}
			
			// Runs after the generic shows above so the mode layouts win; in Shoot mode the
			// missile icon is shown whatever m_TempItem holds.
			if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot){
				InitHide_Shoot();
			}else if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank){
				InitHide_Rank();
			}
			
		}
		
		/// <summary>
		/// Skipped once the game has ended, while time is frozen (timeScale 0), and in Knockout,
		/// which has no progress bar.
		/// </summary>
		private static void P_Update_Indicator() {
			// 玩家结束游戏，则不进行血条刷新
			if(Game_FENRATRA.isEnd){
				return;
			}
			
			if(Time.timeScale == 0){
				return;
			}
			
			if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Knockout){
				return;
			}
			
			int v_round = 0;
			// The round count passed to getPercent_Total comes from the current Free or Story
			// setting; other play types use 1.
			switch (Game_FENRATRA.GameType) {
			case Game_FENRATRA.PlayType.Free:
				v_round = Value_FENRATRA.Free.Current.Round;
				break;
			case Game_FENRATRA.PlayType.Story:
				v_round = Value_FENRATRA.Story.Current.Round;
				break;
			default:
				v_round = 1;
				break;
			}
			
			// Opponent
			int v_max = Mathf.Min(UI3D.Game.Img.Ary_Indicator_Opp.Length, Car_FENRATRA.Ary_Cars.Length-1);
			for (int i = 0; i < v_max; i++) {
				Car_FENRATRA v_car = Car_FENRATRA.Ary_Cars[i];
				Image v_indicator = UI3D.Game.Img.Ary_Indicator_Opp[i];
				// A missing car hides its indicator, and a missing indicator is just skipped.
				if (null == v_car) {
					if (v_indicator != null && v_indicator.Disp) {
						v_indicator.Disp = false;
					}
					continue;
				}else if(v_indicator == null){
					continue;
				}else {
					if (!v_indicator.Disp) {
						v_indicator.Disp = true;
					}
					P_Update_Indocator(v_car, v_indicator, v_round);
				}
			}
			
			// User
			if (UI3D.Game.Img.Indicator_Player != null) {
				// The player indicator uses the same mapping, and P_Update_Indocator also moves
				// the user mark from it.
				P_Update_Indocator(Car_FENRATRA.User, UI3D.Game.Img.Indicator_Player, v_round);
			}
		}
		
		/// <summary>
		/// Maps a car's total progress onto the bar. Progress is capped at 1 but not floored.
		/// Example: min -200, max 200, percent 0.25 gives an offset of 400 × 0.25 = 100 and x =
		/// -100.
		/// </summary>
		private static void P_Update_Indocator(Car_FENRATRA p_car, Image p_img, int p_round) {
			// 玩家结束游戏，则不进行血条刷新
			if(Game_FENRATRA.isEnd){
				return;
			}
			float v_percent;
			float v_value;
			//角色距离终点的距离
			Vector3 v_pos = p_img.TF.localPosition;
			v_percent = p_car.CM.getPercent_Total(p_round);
			if(v_percent > 1){
				//如果大于1，表明角色已经越过了终点
				v_percent = 1;	
			}
			v_value = (m_X_IndicatorMax - m_X_IndicatorMin) * v_percent;
			v_pos.x = m_X_IndicatorMin + v_value;
			p_img.TF.localPosition = v_pos;
			
			// The user mark moves by the same offset but from its own base x, so it tracks the
			// player indicator.
			if (p_car.CM.isUser && m_UserMark != null) {
				v_pos = m_UserMark.TF.localPosition;
				v_pos.x = m_X_MarkMin + v_value;
				m_UserMark.TF.localPosition = v_pos;
			}
		}
		
		public static void E_Click_Pause(Clickable p_tgt) {
			// With no popup open, the current step is saved in UIEV_Exit.Step_Back, presumably for
			// the exit screen to return to, before switching to Exit_Enter and pausing sound, the
			// missile camera effect and the Android layer.
			if (!UIEV_RuleC.isActive && !UIEV_RuleD.isActive && !UIEV_RuleK.isActive && 
				!UIEV_RuleR.isActive && !UIEV_RuleS.isActive && !UIEV_RuleT.isActive && 
				!UIEV_RuleV.isActive && !UIEV_Supply.isActive && 
				!UIEV_BuyD.isActive && !UIEV_BuyG.isActive) {
				UIEV_Exit.Step_Back = Game_FENRATRA.Step;
				Game_FENRATRA.Step = Game_FENRATRA.GameStep.Exit_Enter;
				SoundMgr_FENRATRA.PauseSE();
				CameraSpeciallyEffect.PauseMissile();
				
				AndroidStatic.AndroidPause();
				
			}
		}

		private static void E_Click_Gravity(Clickable p_tgt) {
			// Only one mode button is visible at a time: in virtual-button mode the Gravity button
			// shows and switches to tilt, and in tilt mode the Touch button shows and switches
			// back.
			useVirtualButton = false;
			P_applyVirtualButton();
		}
		
		private static void E_Click_Touch(Clickable p_tgt) {
			useVirtualButton = true;
			P_applyVirtualButton();
		}
	
		/// <summary>
		/// Fires a missile without spending stock; a null result, for example during the
		/// SuperBlackCat cooldown, is simply ignored.
		/// </summary>
		private static void E_Click_TempShoot(Clickable p_tgt){
			// 玩家结束游戏，则不响应
			if(Game_FENRATRA.isEnd){
				return;
			}
			
			if(null == P_launchMissile_Shoot()){
				return;
			}
		}
		
		private static void E_Click_TempItem(Clickable p_tgt) {
			// 玩家结束游戏，则不响应
			if(Game_FENRATRA.isEnd){
				return;
			}
			
			// 如果不是match则不响应
			if(Game_FENRATRA.State != GameState_FENRATRA.Match){
				return;
			}
			
			// -1 means no item is held, so the click does nothing.
			if (m_TempItem == -1) {
				return;
			}
			switch (m_TempItem) {
				case 0:
				// Stealth is set false and then true, so an already active stealth is switched off
				// and on again rather than left as is.
				CarMove_FENRATRA.User.Stealth.Enable = false;
				CarMove_FENRATRA.User.Stealth.Enable = true;
				break;
				case 1:
				P_launchMissile();
				CarMove_FENRATRA.User.animation.Play("chara_attack");
				break;
				case 2:
				CarMove_FENRATRA.User.Shield.Enable = true;
				break;
				case 3:
				// Boost is stopped and started again in the same way.
				CarMove_FENRATRA.User.Boost(false);
				CarMove_FENRATRA.User.Boost(true);
				break;
			}
			// The item is spent: the roulette images are hidden and the empty Temp image is shown.
			m_TempItem = -1;
			for (int i = 0; i < UI3D.Game.Img.Ary_Temp.Length; i++) {
				UI3D.Game.Img.Ary_Temp[i].Hide();
			}
			UI3D.Game.Img.Temp.Show();
		}
		
		// Item
		public static void E_Click_Item_Boost(Clickable p_tgt){
			// 玩家结束游戏，则不响应
			if(Game_FENRATRA.isEnd){
				return;
			}
			
			// 如果不是match则不响应
			if(Game_FENRATRA.State != GameState_FENRATRA.Match){
				return;
			}
			
			Time_Press_Boost = Time.realtimeSinceStartup;
			// With stock, a click during an active boost is ignored; otherwise usage is counted,
			// one item is spent (perhaps free by skill) and the boost starts.
			if (Player_FENRATRA.me.Boost.Count > 0) {
				if(CarMove_FENRATRA.User.isBoost){
					return;
				}
				Player_FENRATRA.me.Data.ItemUsed_Boost++;
				Player_FENRATRA.me.Data.ItemUsed_Boost_Mission++;
				m_ItemCost_Boost++;
				P_decreaseItem(Player_FENRATRA.me.Boost);
				CarMove_FENRATRA.User.Boost(true);
				updateCount_Boost();
			} else {
				if(!Tutorial_FENRATRA.isTutorial){
					// With no stock outside the tutorial, the supply popup opens and, after a
					// successful purchase, calls this handler again.
					P_Supply(ItemType_FENRATRA.Boost, new Clickable.Delegate.D_Touch(E_Click_Item_Boost));
				}
			}
		}
		
		public static void E_Click_Item_Missile(Clickable p_tgt) {
			// 玩家结束游戏，则不响应
			if(Game_FENRATRA.isEnd){
				return;
			}
			
			// 如果不是match则不响应
			if(Game_FENRATRA.State != GameState_FENRATRA.Match){
				return;
			}
			Time_Press_Missile = Time.realtimeSinceStartup;
			if (Player_FENRATRA.me.Missile.Count > 0) {
				// Missile usage is counted and the item spent only when a missile was actually
				// created.
				if(null == P_launchMissile()){
					return;
				}else{
					Player_FENRATRA.me.Data.ItemUsed_Missile++;
					Player_FENRATRA.me.Data.ItemUsed_Missile_Mission++;
					m_ItemCost_Missile++;
					P_decreaseItem(Player_FENRATRA.me.Missile);		
					updateCount_Missile();
					CarMove_FENRATRA.User.animation.Play("chara_attack");
					// In the locked tutorial, firing also enables the shield of Ary_Cars[0].
					if(Tutorial_FENRATRA.isTutorial && !Tutorial_FENRATRA.Unlocked){
						Car_FENRATRA.Ary_Cars[0].CM.Shield.Enable = true;
					}
				}
			} else {
				if(!Tutorial_FENRATRA.isTutorial){
					P_Supply(ItemType_FENRATRA.Missile, new Clickable.Delegate.D_Touch(E_Click_Item_Missile));
				}
			}
		}
		
		public static void E_Click_Item_Shield(Clickable p_tgt){
			// 玩家结束游戏，则不响应
			if(Game_FENRATRA.isEnd){
				return;
			}
			
			// 如果不是match则不响应
			if(Game_FENRATRA.State != GameState_FENRATRA.Match){
				return;
			}

			Time_Press_Shield = Time.realtimeSinceStartup;
			// Counted on every click that passes the end and Match checks, including clicks with
			// no stock or an already active shield.
			m_ItemCost_Shield++;
			if (Player_FENRATRA.me.Shield.Count > 0) {
				if(CarMove_FENRATRA.User.Shield.Enable){
					return;
				}
				Player_FENRATRA.me.Data.ItemUsed_Shield++;
				Player_FENRATRA.me.Data.ItemUsed_Shield_Mission++;
				P_decreaseItem(Player_FENRATRA.me.Shield);
				CarMove_FENRATRA.User.Shield.Enable = true;
				updateCount_Shield();
			} else {
				if(!Tutorial_FENRATRA.isTutorial){
					P_Supply(ItemType_FENRATRA.Shield, new Clickable.Delegate.D_Touch(E_Click_Item_Shield));
				}
			}
		}
		
		public static void E_Click_Item_Stealth(Clickable p_tgt) {
			// 玩家结束游戏，则不响应
			if(Game_FENRATRA.isEnd){
				return;
			}
			
			// 如果不是match则不响应
			if(Game_FENRATRA.State != GameState_FENRATRA.Match){
				return;
			}

			Time_Press_Stealth = Time.realtimeSinceStartup;
			// Counted on every click that passes the end and Match checks, as with Shield.
			m_ItemCost_Stealth++;
			if (Player_FENRATRA.me.Stealth.Count > 0) {
				if(CarMove_FENRATRA.User.Stealth.Enable){
					return;
				}
				Player_FENRATRA.me.Data.ItemUsed_Stealth++;
				Player_FENRATRA.me.Data.ItemUsed_Stealth_Mission++;
				P_decreaseItem(Player_FENRATRA.me.Stealth);
				CarMove_FENRATRA.User.Stealth.Enable = true;
				updateCount_Stealth();
			} else {
				if(!Tutorial_FENRATRA.isTutorial){
					P_Supply(ItemType_FENRATRA.Stealth, new Clickable.Delegate.D_Touch(E_Click_Item_Stealth));
				}
			}
		}
		
		/// <summary>
		/// Opens the supply popup for p_type and registers a one-shot end callback; on success it
		/// refreshes the named counters and replays the item click with a null target.
		/// UIEV_Supply.Init runs only after type and callback are set.
		/// </summary>
		private static void P_Supply(ItemType_FENRATRA p_type, Clickable.Delegate.D_Touch p_cb) {
			UI3D.Supply.Show();
			UIEV_Supply.ItemType = p_type;
			UIEV_Supply.E_End_Once = delegate(bool p_ok) {
				if (p_ok) {
					if(p_cb != null){
						updateItemCountInGame();
						p_cb(null);
					}
				}
			};
			UIEV_Supply.Init();
		}
		
		/// <summary>
		/// Clears the values captured by Init; Init must run again before indicators are updated.
		/// </summary>
		public static void Cleanup() {
			m_UserMark = null;
			m_X_IndicatorMin = 0;
			m_X_IndicatorMax = 0;
			m_X_MarkMin = 0;
		}
		
		private static void P_Cleanup() {
			UI3D.Game.Hide();
			UI3D.Game.Img.tempIcon_missile.Hide();
			UI3D.Game.Img.tempIcon_boost.Hide();
			UI3D.Game.Img.tempIcon_shield.Hide();
			UI3D.Game.Img.tempIcon_stealth.Hide();			
			// A leading slash makes Find look for a root-level object named Stage. uievGameHide is
			// set only when that object exists and is destroyed.
			GameObject v_gameObj = GameObject.Find("/Stage");
			if(null == v_gameObj){
				return;
			}
			QUALARA.GO_QUALARA.Destroy(v_gameObj);
			uievGameHide = true;
		}
		
		public static void updateCount_Boost() {
			// Each updateCount_* writes one named counter from the player's stock for that item.
			UI3D.Game.Num.Boost.setValue(Player_FENRATRA.me.Boost.Count);
		}
		
		public static void updateCount_Missile() {
			UI3D.Game.Num.Missile.setValue(Player_FENRATRA.me.Missile.Count);
		}
		
		public static void updateCount_Shield() {
			UI3D.Game.Num.Shield.setValue(Player_FENRATRA.me.Shield.Count);
		}
		
		public static void updateCount_Stealth() {
			UI3D.Game.Num.Stealth.setValue(Player_FENRATRA.me.Stealth.Count);
		}
		
		/// <summary>
		/// Maps display slot to the player's item index: slots 2 and 3 are swapped, so slot 2 shows
		/// me[3] and slot 3 shows me[2], while other slots use the same index.
		/// </summary>
		public static void updateCount(int p_index) {
			switch (p_index) {
				case 2:
				// Shield
				UI3D.Game.Num.Ary_Item[p_index].setValue(Player_FENRATRA.me[p_index + 1].Count);
				break;
				case 3:
				// Boost
				UI3D.Game.Num.Ary_Item[p_index].setValue(Player_FENRATRA.me[p_index - 1].Count);
				break;
				default:
				UI3D.Game.Num.Ary_Item[p_index].setValue(Player_FENRATRA.me[p_index].Count);
				break;
			}
		}
		
		/// <summary>
		/// 跳转到商城前，更新身上的道具数量.
		/// </summary>
		private static void updateItemCountInGame(){
			// Refreshes the four named counters, not the Ary_Item slot counters.
			updateCount_Boost();
			updateCount_Missile();
			updateCount_Shield();
			updateCount_Stealth();
		}
		
		public static void updateCount() {
			// Refreshes every slot counter through the slot-to-item mapping.
			for (int i = 0; i < UI3D.Game.Num.Ary_Item.Length; i++) {
				updateCount(i);
			}
		}
		
		private static void P_applyVirtualButton() {
			// Publishes the mode to UIEV_Setup.mUseVirtualBut (1 or 0) and shows the turn buttons,
			// without sound effects, only in virtual-button mode.
			if (useVirtualButton) {
				UIEV_Setup.mUseVirtualBut = 1; //1是使用虚拟按钮
				// 按键转向
				UI3D.Game.Btn.TurnLeft.Show();
				UI3D.Game.Btn.TurnLeft.SeType = SE_Type.None;
				UI3D.Game.Btn.TurnRight.Show();
				UI3D.Game.Btn.TurnRight.SeType = SE_Type.None;
				UI3D.Game.Btn.Gravity.Show();
				UI3D.Game.Btn.Touch.Hide();
				UI3D.Game.Img.Gravity.Show();
				UI3D.Game.Img.Touch.Hide();
			} else {
				UIEV_Setup.mUseVirtualBut = 0;//0是没用使用虚拟按钮
				UI3D.Game.Btn.TurnLeft.Hide();
				UI3D.Game.Btn.TurnRight.Hide();
				UI3D.Game.Btn.Gravity.Hide();
				UI3D.Game.Btn.Touch.Show();
				UI3D.Game.Img.Gravity.Hide();
				UI3D.Game.Img.Touch.Show();
			}
		}

		public static void Win() {
			// Enters the win step, hides the Win image and any chase-bonus record page, then
			// merges usage stats.
			Game_FENRATRA.Step = Game_FENRATRA.GameStep.Win_Enter;
			UI3D.Game.Img.Win.Hide(); 
			if(UIEV_ChaseBonus.isActive)
				UIEV_ChaseBonus.HideBreakRecordPage();
			P_Result();
		}
		
		public static void Fail() {
			// Enters the fail step, hides the Fail image, then merges usage stats.
			Game_FENRATRA.Step = Game_FENRATRA.GameStep.Fail_Enter;
			UI3D.Game.Img.Fail.Hide();
			P_Result();
		}
		
		public static void P_Result() {
			// Each saved count keeps the larger of its saved value and this session's value.
			// Example: saved 3 and session 5 give 5; saved 7 and session 2 stay 7.
			Player_FENRATRA.me.Data.ItemCost_Boost = Math.Max(Player_FENRATRA.me.Data.ItemCost_Boost, m_ItemCost_Boost);
			Player_FENRATRA.me.Data.ItemCost_Boost_Mission = Math.Max(Player_FENRATRA.me.Data.ItemCost_Boost_Mission, m_ItemCost_Boost);
			Player_FENRATRA.me.Data.ItemCost_Missile = Math.Max(Player_FENRATRA.me.Data.ItemCost_Missile, m_ItemCost_Missile);
			Player_FENRATRA.me.Data.ItemCost_Missile_Mission = Math.Max(Player_FENRATRA.me.Data.ItemCost_Missile_Mission, m_ItemCost_Missile);
			Player_FENRATRA.me.Data.ItemCost_Shield = Math.Max(Player_FENRATRA.me.Data.ItemCost_Shield, m_ItemCost_Shield);
			Player_FENRATRA.me.Data.ItemCost_Shield_Mission = Math.Max(Player_FENRATRA.me.Data.ItemCost_Shield_Mission, m_ItemCost_Shield);
			Player_FENRATRA.me.Data.ItemCost_Stealth = Math.Max(Player_FENRATRA.me.Data.ItemCost_Stealth, m_ItemCost_Stealth);
			Player_FENRATRA.me.Data.ItemCost_Stealth_Mission = Math.Max(Player_FENRATRA.me.Data.ItemCost_Stealth_Mission, m_ItemCost_Stealth);
			SoundMgr_FENRATRA.GameOver();
		}
		
		/// <summary>
		/// Held temporary item: -1 none, 0 stealth, 1 missile, 2 shield, 3 boost.
		/// </summary>
		private static int m_TempItem = -1;
		
		public static void obtainItem() {
			// 玩家结束游戏，则不响应
			if(CarMove_FENRATRA.User.isOver || uievGameHide){
				return;
			}
			
			string v_id = "obtainItem";
			// The "obtainItem" timer ticks every 0.1 s with a step counter in p_val.UD. Steps 0 to
			// 9 cycle the preview icons, and at step 10 the timer removes itself and picks the
			// item, about one second of spin.
			Timer_QUALARA.Interval(v_id, 0.1f, (Timer_QUALARA.TimerData p_val) => {
				int v_step = (int)p_val.UD;
				int v_tempItem;
				if (v_step >= 10) {
					Timer_QUALARA.Remove(v_id);
					// Random.value scaled to an integer and taken mod 4 picks 0 to 3. Example:
					// 0.537 gives 537 and 537 % 4 = 1, a missile.
					v_tempItem = (int)(UnityEngine.Random.value * 1000) % 4;
					// 竞速赛，不要道具2
					if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank && v_tempItem == 2){
						v_tempItem = UnityEngine.Random.Range(0, 3);
						if(v_tempItem == 2){
							v_tempItem = 3;
						}
					}
					m_TempItem = v_tempItem;
					
				} else {
					
					v_tempItem = v_step % 4;
					UI3D.Game.Img.Temp.Show();
					p_val.UD = v_step + 1;
				}
				for (int i = 0; i < UI3D.Game.Img.Ary_Temp.Length; i++) {
					UI3D.Game.Img.Ary_Temp[i].Hide();
				}
				// Ary_Temp is ordered differently from the item index: 0 shows Ary_Temp[3] and 3
				// shows Ary_Temp[0], while 1 and 2 match.
				switch (v_tempItem) {
					case 0:
					UI3D.Game.Img.Ary_Temp[3].Show();
					break;
					case 1:
					UI3D.Game.Img.Ary_Temp[1].Show();
					break;
					case 2:
					UI3D.Game.Img.Ary_Temp[2].Show();
					break;
					case 3:
					UI3D.Game.Img.Ary_Temp[0].Show();
					break;
				}
				UI3D.Game.Img.Temp.Hide();
			}, 0);
		}

		public static void Framemove() {
			if(Tutorial_FENRATRA.isTutorial){
				UI3D.Game.Img.font_Tip.Hide();
			}
			// Indicators, the net-sync icon and steering update only during a match; steering runs
			// only in virtual-button mode.
			if(Game_FENRATRA.State != GameState_FENRATRA.Match){
				return;
			}
			P_Update_Indicator();
			RotateNetSync();
			if(!useVirtualButton){
				return;
			}
			//Rotate Normal
			float v_time;
			float v_power;
			// Holding left ramps InputValue toward -1 as sin(elapsed) × Speed. Example: Speed 2
			// and 0.3 s held give sin 0.3 ≈ 0.2955 × 2 ≈ 0.591, so InputValue is -0.591. Once
			// power exceeds 1, InputValue clamps to -1 and stays there while the button is held.
			if (UI3D.Game.Btn.TurnLeft.isPress) {
				m_Begin_Right = 0;
				if(m_Begin_Left == 0) {
					m_Begin_Left = Time.time;
				}
				v_time = Time.time - m_Begin_Left;
				if (InputValue > -1) {
					v_power = Mathf.Sin(v_time) * GameCfg_FENRATRA.Input_Cfg.VirtualButton.Speed;
				} else {
					v_power = 1;
				}
				if(v_power > 1) {
					InputValue = -1;
				} else {
					InputValue = -v_power;
				}
			} else if (UI3D.Game.Btn.TurnRight.isPress) {
				m_Begin_Left = 0;
				// Unlike the left side, starting a right press also zeroes InputValue before the
				// ramp.
				if(m_Begin_Right == 0) {
					m_Begin_Right = Time.time;
					InputValue = 0;
				}
				v_time = Time.time - m_Begin_Right;
				if (InputValue < 1) {
					v_power = Mathf.Sin(v_time) * GameCfg_FENRATRA.Input_Cfg.VirtualButton.Speed;
				} else {
					v_power = 1;
				}
				if(v_power > 1) {
					InputValue = 1;
				} else {
					InputValue = v_power;
				}
			} else {
				// With neither button held, both timers reset and steering returns to centre.
				m_Begin_Left = 0;
				m_Begin_Right = 0;
				InputValue = 0;
			}
		}
		
		public static void RotateNetSync(){
			// Only in Rank mode and only while the icon is visible, the icon turns -30 degrees per
			// step, so 12 steps, about 0.6 s, make a full turn.
			if(Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank){
				if(!UI3D.Game.Img.NetSync.Disp){
					return;	
				}
				if(Time.realtimeSinceStartup > (NetSyneTime + NetSyneTimeSpace)){
					Vector3 v_v3Temp = UI3D.Game.Img.NetSync.TF.localEulerAngles;
					v_v3Temp.z = v_v3Temp.z - 30;
					UI3D.Game.Img.NetSync.TF.localEulerAngles = v_v3Temp;
					NetSyneTime = Time.realtimeSinceStartup;
				}
				
			}
		}
		
		// 减少道具
		
		private static void P_decreaseItem(Item_FENRATRA p_val) {
			// A null item is ignored. With the ItemNoCost skill, Skill_Add is read as a percent
			// chance to keep the item. Example: Skill_Add 25 gives rate 0.25, so a roll of 0.1
			// skips the decrement.
			if (null == p_val) {
				return;
			}
			
			if (Player_FENRATRA.me.Skill_Type == SkillType_FENRATRA.ItemNoCost) {
				float v_rate;
				float v_val = UnityEngine.Random.value;
				v_rate = Player_FENRATRA.me.Skill_Add * 0.01f;
				if (v_val < v_rate) {
					return;
				}
			}
			p_val.Count--;
		}

		/// <summary>
		/// Missile life is multiplied by (1 + Skill_Add) under the MissileLifeTime skill; for
		/// example 0.5 gives 1.5 times the configured life.
		/// </summary>
		private static Missile_FENRATRA P_launchMissile_Shoot() {
			float v_life = GameCfg_FENRATRA.Missile.Life;
			if(Player_FENRATRA.me.Skill_Type == SkillType_FENRATRA.MissileLifeTime)
			{
				v_life *= (1 + Player_FENRATRA.me.Skill_Add);
			}
			
			Missile_FENRATRA v_missile;
			if(superMissileEnable)
			{
				if (CarCollision_FENRATRA.Get_Type == CarCollision_FENRATRA.MagnetType.SuperBlackCat) //超级黑猫,慢速子弹
				{
					if(!GetShootMissileEnable){
						return null;
					}
					// The shot time is recorded before creation, and it starts the one-second
					// cooldown checked by GetShootMissileEnable.
					missileShootTimes = Time.realtimeSinceStartup;
					Missile_FENRATRA.MissileType v_missileType =new Missile_FENRATRA.MissileType(Missile_FENRATRA.ArrayType.PartialSpace, CarMove_FENRATRA.User.Horizon, 76f/1000, 5);
					v_missile = Missile_FENRATRA.Create(
							CarMove_FENRATRA.User.MP_Car, 
							CarMove_FENRATRA.User.transform, 
							CarMove_FENRATRA.User.Horizon, 
							v_life,
							false,//不掉下子弹
							v_missileType);	
				}
				else
				{
					v_missile = Missile_FENRATRA.Create(
							CarMove_FENRATRA.User.MP_Car, 
							CarMove_FENRATRA.User.transform, 
							CarMove_FENRATRA.User.Horizon, 
							v_life,
							true,
							null);		
				}
			}
			else
			{
				v_missile = Missile_FENRATRA.Create(
							CarMove_FENRATRA.User.MP_Car, 
							CarMove_FENRATRA.User.transform, 
							CarMove_FENRATRA.User.Horizon, 
							v_life,
							true,
							null);		
			}
			
			if(v_missile != null) {
				// PlayerShootTimes counts only missiles actually created.
				Shoot_FENRATRA.PlayerShootTimes++;
			}
			
			return v_missile;
		}
		
		
		/// <summary>
		/// Same life and type choice as the shoot variant, but with no cooldown check, false for
		/// the fifth Create argument in every branch, and no update of PlayerShootTimes.
		/// </summary>
		private static Missile_FENRATRA P_launchMissile() {
			float v_life = GameCfg_FENRATRA.Missile.Life;
			if(Player_FENRATRA.me.Skill_Type == SkillType_FENRATRA.MissileLifeTime)
			{
				v_life *= (1 + Player_FENRATRA.me.Skill_Add);
			}
			
			Missile_FENRATRA v_missile;
			if(superMissileEnable)
			{
				if (CarCollision_FENRATRA.Get_Type == CarCollision_FENRATRA.MagnetType.SuperBlackCat) //超级黑猫,慢速子弹
				{
					Missile_FENRATRA.MissileType v_missileType =new Missile_FENRATRA.MissileType(Missile_FENRATRA.ArrayType.PartialSpace, CarMove_FENRATRA.User.Horizon, 76f/1000, 5);
					
					v_missile = Missile_FENRATRA.Create(
									CarMove_FENRATRA.User.MP_Car, 
									CarMove_FENRATRA.User.transform, 
									CarMove_FENRATRA.User.Horizon, 
									v_life,
									false,//不掉下子弹
									v_missileType);	
				}
				else
				{
					v_missile = Missile_FENRATRA.Create(
								CarMove_FENRATRA.User.MP_Car, 
								CarMove_FENRATRA.User.transform, 
								CarMove_FENRATRA.User.Horizon, 
								v_life,
								false,//不掉下子弹
								null);	
				}
			}
			else
			{
				v_missile = Missile_FENRATRA.Create(
								CarMove_FENRATRA.User.MP_Car, 
								CarMove_FENRATRA.User.transform, 
								CarMove_FENRATRA.User.Horizon, 
								v_life,
								false,//不掉下子弹
								null);		
			}
			return v_missile;
		}

		/// <summary>
		/// 玩家是否开启了导弹射击模式,按键射击被冷却控制,直接射击可以有更快的射速
		/// </summary>
		public static bool GetShootMissileEnable{
			get{
				// True once more than timeShootMissileSpace real seconds have passed since the
				// last recorded shot. Example: a shot at 10.0 s enables the next after 11.0 s.
				if(Time.realtimeSinceStartup > (missileShootTimes + timeShootMissileSpace)){
					return true;
				}
			return false;
			}
		}
		
		/// <summary>
		/// Starts at 0, so the first shot needs more than one second since startup.
		/// </summary>
		public static float missileShootTimes = 0;
		//玩家发射很多导弹必须要有时间限制
		private static int timeShootMissileSpace = 1;
		
		/// <summary>
		/// While gameBeginGift is true, E_Check and E_Check_Operate refuse input. gamePauseDelay,
		/// below, must stay true for E_Check to allow pause.
		/// </summary>
		public static bool gameBeginGift = false;
		/// <summary>
		///赛车启动时不进行端口检查动作 
		/// </summary>
		public static bool gamePauseDelay = true;
		
		/// <summary>
		/// Set when P_Cleanup destroys the stage and cleared by Init; while set, obtainItem does
		/// nothing.
		/// </summary>
		private static bool uievGameHide;
	}
	#endregion UIEV_Game
}
