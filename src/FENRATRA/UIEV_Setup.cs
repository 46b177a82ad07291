/*
 * Settings screen logic: Init wires every dark On/Off button to one shared handler and gives both
 * buttons of a row the same index, so P_Set tells rows apart by that index alone. P_Set stores the
 * new state in the sound manager or the control setting, then redraws each row through P_Update
 * while the page is shown. Leaving hides the page in P_Cleanup, and the caller picks the next
 * step.
 */
using UnityEngine;
using static QUALARA.UICore;

namespace FENRATRA{
	// The settings screen: music, sound effects, control (virtual buttons or tilt) and vibration on/off,
	// the version; it opens About, the gift code (Exchange) and "more games".
	// Each switch has an On and an Off button: the light one shows the current state, the dark one switches to it.
	public class UIEV_Setup {
		public static Main_FENRATRA.MainStep Step_Back { get; set; }

		// 1: the race is driven with the virtual buttons, 0: by tilting.
		public static int mUseVirtualBut {
			get { return Perfs_FENRATRA.GetInt(Perfs_FENRATRA.Key_User_SetupVirlBut); }
			set {
				Perfs_FENRATRA.SetInt(Perfs_FENRATRA.Key_User_SetupVirlBut, value);
				// The race uses virtual buttons whenever the stored value differs from the
				// configured default type, so this flag follows the config rather than the raw 1
				// or 0.
				UIEV_Game.useVirtualButton = (value != GameCfg_FENRATRA.Input_Cfg.DefaultType);
			}
		}

		public static void Init() {
			GRT_UI_FENRATRA.Overlay("setup_1", null, false);

			UI3D.Setup.Btn.BGM_On_Dark.E_Click = E_Click_On;
			UI3D.Setup.Btn.SE_On_Dark.E_Click = E_Click_On;
			UI3D.Setup.Btn.Control_On_Dark.E_Click = E_Click_On;
			UI3D.Setup.Btn.Virbrate_On_Dark.E_Click = E_Click_On;
			UI3D.Setup.Btn.BGM_Off_Dark.E_Click = E_Click_Off;
			UI3D.Setup.Btn.SE_Off_Dark.E_Click = E_Click_Off;
			UI3D.Setup.Btn.Control_Off_Dark.E_Click = E_Click_Off;
			UI3D.Setup.Btn.Virbrate_Off_Dark.E_Click = E_Click_Off;
			// Both buttons of a row share one index, so E_Click_On and E_Click_Off read
			// p_tgt.Index to know which setting to change; an index that matches no case changes
			// nothing.
			UI3D.Setup.Btn.BGM_On_Dark.Index = UI3D.Setup.Btn.BGM_Off_Dark.Index = UI3D.Page_Setup.Index_BGM;
			UI3D.Setup.Btn.SE_On_Dark.Index = UI3D.Setup.Btn.SE_Off_Dark.Index = UI3D.Page_Setup.Index_SE;
			UI3D.Setup.Btn.Control_On_Dark.Index = UI3D.Setup.Btn.Control_Off_Dark.Index = UI3D.Page_Setup.Index_Control;
			UI3D.Setup.Btn.Virbrate_On_Dark.Index = UI3D.Setup.Btn.Virbrate_Off_Dark.Index = UI3D.Page_Setup.Index_Vibrate;

			UI3D.Setup.Btn.About.E_Click = E_Click_About;
			UI3D.Setup.Btn.Exchange.E_Click = E_Click_Exchange;
			UI3D.Setup.Btn.More.E_Click = E_Click_More;

			UI3D.Setup.Num.Version.setValue(AndroidStatic.VersionCode);
			P_Update();
		}

		// The tutorial turns a switch on.
		public static void switchON(int p_index) {
			P_Set(p_index, true);
		}

		private static void E_Click_On(Clickable p_tgt) {
			P_Set(p_tgt.Index, true);
		}

		private static void E_Click_Off(Clickable p_tgt) {
			P_Set(p_tgt.Index, false);
		}

		private static void P_Set(int p_index, bool p_on) {
			switch (p_index) {
			case UI3D.Page_Setup.Index_BGM: SoundMgr_FENRATRA.soundBGM = p_on; break;
			case UI3D.Page_Setup.Index_SE: SoundMgr_FENRATRA.soundSE = p_on; break;
			case UI3D.Page_Setup.Index_Control: mUseVirtualBut = p_on ? 1 : 0; break;
			case UI3D.Page_Setup.Index_Vibrate: SoundMgr_FENRATRA.shockEnable = p_on; break;
			}
			// switchON can run while the page is hidden, so the buttons are redrawn only when it
			// shows; Init redraws them when the page opens.
			if (UI3D.Setup.Disp) {
				P_Update();
			}
		}

		private static void P_Update() {
			P_Disp(UI3D.Setup.Btn.BGM_On_Light, UI3D.Setup.Btn.BGM_On_Dark, UI3D.Setup.Btn.BGM_Off_Light, UI3D.Setup.Btn.BGM_Off_Dark, SoundMgr_FENRATRA.soundBGM);
			P_Disp(UI3D.Setup.Btn.SE_On_Light, UI3D.Setup.Btn.SE_On_Dark, UI3D.Setup.Btn.SE_Off_Light, UI3D.Setup.Btn.SE_Off_Dark, SoundMgr_FENRATRA.soundSE);
			// Any nonzero stored value shows the control row as On.
			P_Disp(UI3D.Setup.Btn.Control_On_Light, UI3D.Setup.Btn.Control_On_Dark, UI3D.Setup.Btn.Control_Off_Light, UI3D.Setup.Btn.Control_Off_Dark, 0 != mUseVirtualBut);
			P_Disp(UI3D.Setup.Btn.Virbrate_On_Light, UI3D.Setup.Btn.Virbrate_On_Dark, UI3D.Setup.Btn.Virbrate_Off_Light, UI3D.Setup.Btn.Virbrate_Off_Dark, SoundMgr_FENRATRA.shockEnable);
		}

		/// <summary>
		/// Light buttons mark the current state, and dark ones switch to the other state: with p_on
		/// true, On_Light and Off_Dark show while On_Dark and Off_Light hide.
		/// </summary>
		private static void P_Disp(Button p_on_light, Button p_on_dark, Button p_off_light, Button p_off_dark, bool p_on) {
			p_on_light.Disp = p_on;
			p_on_dark.Disp = !p_on;
			p_off_light.Disp = !p_on;
			p_off_dark.Disp = p_on;
		}

		private static void E_Click_About(Clickable p_tgt) {
			P_Cleanup();
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.About_Idle;
			UIEV_About.Init();
		}

		private static void E_Click_Exchange(Clickable p_tgt) {
			P_Cleanup();
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Exchange;
			UIEV_Exchange.Init();
		}

		private static void E_Click_More(Clickable p_tgt) {
			AndroidStatic.AndroidMore();
		}

		private static void P_Cleanup() {
			UI3D.Setup.Hide();
		}

		public static void Back() {
			P_Cleanup();
			// Returns to the step that the opener of this screen stored in Step_Back.
			Main_FENRATRA.Step = Step_Back;
		}

		public static void To_Chara() {
			P_Cleanup();
			// To_Chara, To_Diamond and To_Gold only hide the page and make the next screen return
			// here; the caller changes the step.
			UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Setup_Enter;
		}

		public static void To_Diamond() {
			P_Cleanup();
			UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Setup_Enter;
		}

		public static void To_Gold() {
			P_Cleanup();
			UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Setup_Enter;
		}
	}
}
