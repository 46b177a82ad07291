/*
 * Drives the main menu as a per-frame state machine: Framemove acts on the current MainStep and
 * usually moves Step to the next one, so most transitions take one frame each. Start-up goes from
 * Unknown through the arena and UI render-texture build steps to Loading, which loads the modules,
 * decides on the tutorial, records logins and picks the first page from Next_BackFromGame. Leaving
 * for a race fades out, clears static UI state and loads the Game level with Step back at Unknown,
 * so coming back rebuilds everything.
 */
using UnityEngine;

namespace FENRATRA {
	public class Main_FENRATRA : Sys.iMain {
		/// <summary>
		/// Each page has a paired Enter and Idle value: Enter shows and initialises the page once
		/// and then switches to Idle. Idle values without a case here do nothing each frame.
		/// </summary>
		public enum MainStep {
			Unknown,

			GRT_Main_Begin,
			GRT_Main_2,
			GRT_Main_Delay,
			GRT_Main_End,

			GRT_Arena,//----背景CG
			GRT_Arena_End,

			Loading,

			//-- Popup

			About_Enter,
			About_Idle,

			Chase_Enter,
			Chase_Idle,

			Deposer_Enter,
			Deposer_Idle,

			DeposerGift,

			Exchange,

			//-------------Main
			Title_Enter,
			Title_Idle,

			Tutorial_Enter,
			Tutorial_Idle,

			Main_Enter,
			Main_Idle,

			Sign_Enter,
			Sign_Idle,

			Quick_Enter,
			Quick_Idle,

			Rank_Enter,
			Rank_Idle,

			Achieve_Enter,
			Achieve_Idle,

			Mission_Enter,
			Mission_Idle,

			Chara_Enter,
			Chara_Idle,

			Lottery_Enter,
			Lottery_Idle,

			Diamond_Enter,
			Diamond_Idle,

			Gold_Enter,
			Gold_Idle,

			Setup_Enter,
			Setup_Idle,

			Shop_Enter,
			Shop_Idle,

			Story_Enter,
			Story_Idle,

			Stage_Enter,
			Stage_Idle,

			Item_Enter,
			Item_Idle,

			Plot_Enter,
			Plot_Idle,

			Exit_Enter,
			Exit_Idle,

			Game_Enter,
			Game_GRT_Arena,//----遊戲CG
			Game_FadeEnd,

			Wait,

			//-------------
			Debug,
			Onlyme,//----replay: the game reloads its own level

			Count
		};

		/// <summary>
		/// Selects which page's Framemove is ticked at the top of every frame, independent of Step.
		/// </summary>
		public enum PageArrow {
			Unkown,
			Chara,
			Quick,
			Stage,
			Chase,
		}

		private static MainStep m_Step;
		public static MainStep Step {
			set {
				m_Step = value;
			}
			get {
				return m_Step;
			}
		}
		private static PageArrow m_arrowPage = PageArrow.Unkown;
		public static PageArrow arrowPage {
			set {
				m_arrowPage = value;
			}
			get {
				return m_arrowPage;
			}
		}

		/// <summary>
		/// Page to reopen after the menu loads again: Unknown means a first start, and
		/// Tutorial_Enter means a language change.
		/// </summary>
		public static MainStep Next_BackFromGame { get; set; }

		/// <summary>
		/// Step to resume once the render-texture build steps finish; GRT_Main_End moves Step to it
		/// and resets it to Unknown.
		/// </summary>
		private static MainStep m_NextStep;

		/// <summary>
		/// Bytes to megabytes with one decimal; 1572864 gives 1.5.
		/// </summary>
		private string ToString_Byte2MB(uint p_val) {
			return ((float)p_val / 1024.0f / 1024.0f).ToString("F1");
		}

		static int m_Counter_Delay = 0;

		public override void Framemove() {
			switch (m_arrowPage) {
			case PageArrow.Unkown:
				break;
			case PageArrow.Chara:
				UIEV_Chara.Framemove();
				break;
			case PageArrow.Quick:
				UIEV_Quick.Framemove();
				break;
			case PageArrow.Stage:
				UIEV_Stage.Framemove();
				break;
			case PageArrow.Chase:
				UIEV_Chase.Framemove();
				break;
			}
			// When the UI render texture has been lost, save the current step and rerun the build
			// from GRT_Main_Begin. This is skipped while already inside those steps, because a
			// restart would cut their work short and overwrite the saved return step with a build
			// step.
			if (null != GRT_UI_FENRATRA.RT && false == GRT_UI_FENRATRA.RT.IsCreated()) {
				switch (m_Step) {
				// 其中的中間處理在GRT_UI_FENRATRA.Framemove(), 因此必需忽略所有阻截狀態.
				case MainStep.GRT_Main_Begin:
				case MainStep.GRT_Main_2:
				case MainStep.GRT_Main_Delay:
				case MainStep.GRT_Main_End:
				case MainStep.GRT_Arena:
				case MainStep.GRT_Arena_End:
					break;
				default:
					m_NextStep = m_Step;
					Step = MainStep.GRT_Main_Begin;
					break;
				}
			}
			switch (m_Step) {
			// Debug ends the whole frame here, so the render and UI ticks below are skipped as
			// well.
			case MainStep.Debug:
				return;
			// First frame: set up the UI core and the loading screen, start the arena step through
			// GRT_Arena_FENRATRA.Init, and queue Loading to follow the build chain.
			case MainStep.Unknown:
				FUI.FUI_BG.Layer = Sys.Env.Layer.TransparentFX;
				FUI.FUI_BG2.Layer = Sys.Env.Layer.TransparentFX;
				FUI.FUI_Number.Load_Digit();
				FUI.FUI_Number.Load_Color2Index();
				UI3D.Init();

				QUALARA.UICore.Cam_UI = Camera_UI_FENRATRA.Instance.camera;
				QUALARA.UICore.Attach_Main(2048, 2048);
				QUALARA.UICore.Init_Main();
				UI3D.Loading_inMain.Show();

				GRT_Arena_FENRATRA.Init(5);

				Step = MainStep.GRT_Arena;
				m_NextStep = MainStep.Loading;
				break;
			// These steps each advance one step per frame, so every Init and its matching End fall
			// on different frames.
			case MainStep.GRT_Arena:
				Step = MainStep.GRT_Arena_End;
				break;
			case MainStep.GRT_Arena_End:
				GRT_Arena_FENRATRA.End();
				Step = MainStep.GRT_Main_Begin;
				break;
			case MainStep.GRT_Main_Begin:
				GRT_UI_FENRATRA.Init_Main_1();
				Step = MainStep.GRT_Main_2;
				break;
			case MainStep.GRT_Main_2:
				GRT_UI_FENRATRA.End_Main();
				GRT_UI_FENRATRA.Init_Main_2();
				Step = MainStep.GRT_Main_Delay;
				break;
			case MainStep.GRT_Main_Delay:
				Step = MainStep.GRT_Main_End;
				break;
			// Return to the step saved before the build, which is Loading at start-up.
			case MainStep.GRT_Main_End:
				GRT_UI_FENRATRA.End_Main();
				GRT_UI_FENRATRA.Init_Main_3();
				GRT_UI_FENRATRA.Overlay_Refresh();
				Step = m_NextStep;
				m_NextStep = MainStep.Unknown;
				break;

			case MainStep.Loading:
				UIEV_FX.Init(false);
				Tutorial_FENRATRA.Load();

				// static of modules.
				Perfs_FENRATRA.Load();
				GameCfg_FENRATRA.Load();
				Value_FENRATRA.Load();
				Items_FENRATRA.Load();
				// The player is loaded only when not already present, so an existing
				// Player_FENRATRA.me is reused after a race.
				if(null == Player_FENRATRA.me) {
					Player_FENRATRA.Load();
				}
				Chara_FENRATRA.Init();

				// Tutorial
				bool is_tutorial = false;
				// The tutorial runs when the pref u_t_e is 0, unless the debug config disables it;
				// otherwise a debug ForceON turns it on. Either way it is kept only when
				// Next_BackFromGame is Unknown or Tutorial_Enter.
				if (Perfs_FENRATRA.GetInt("u_t_e") == 0) {
					is_tutorial = true;
				}
				if (is_tutorial) {
					if (0 != TutorialScript_FENRATRA.Config.DebugCfg.Disable) {
						Tutorial_FENRATRA.isTutorial = false;
						is_tutorial = false;
					}
				} else {
					if (0 != TutorialScript_FENRATRA.Config.DebugCfg.ForceON) {
						is_tutorial = true;
					}
				}
				if (is_tutorial) {
					// 語言頁 或首次進游戏.
					switch (Next_BackFromGame) {
					case MainStep.Unknown:
					case MainStep.Tutorial_Enter:
						break;
					default:
						is_tutorial = false;
						break;
					}
				}
				// Init runs only when the tutorial was off before, while Reset runs on every
				// tutorial load. Selected -1 marks no car chosen, and Main_Enter sets it back to 0
				// once the tutorial is over.
				if (false == is_tutorial) {
					if(Tutorial_FENRATRA.isTutorial) {
						Tutorial_FENRATRA.isTutorial = false;
					}
				} else {
					if (false == Tutorial_FENRATRA.isTutorial) {
						Tutorial_FENRATRA.isTutorial = true;
						Tutorial_FENRATRA.Init();
					}
					Tutorial_FENRATRA.Reset();

					UIEV_Tutorial.Init(false);

					Player_FENRATRA.me.Data.Selected = -1;
				}

				// Load steps.
				SoundMgr_FENRATRA.Load();
				// Every clickable UI element plays the button sound through this hook.
				QUALARA.UICore.Clickable.E_SE = SoundMgr_FENRATRA.onButtonSE;

				// 連續登入.
				Login_Continuous_FENRATRA.Login();

				// The continuous login above must run first, because it sets LoginTime for a
				// first-ever player and the special login measures its interval from that value.
				if (0 != GameCfg_FENRATRA.Version.SpecialLoginBonus) {
					// 特殊登入.
					Login_Special_FENRATRA.Login();
				}


				// First page: Title on a first start, Tutorial after a language change (clearing
				// the marker), and Main_Enter otherwise, which then jumps on to Next_BackFromGame.
				switch (Next_BackFromGame) {
				case MainStep.Unknown: {
					// 第1次.
					Step = MainStep.Title_Enter;
					break;
				}
				case MainStep.Tutorial_Enter: {
					// 語言切換.
					Next_BackFromGame = MainStep.Unknown;
					Step = MainStep.Tutorial_Enter;
					break;
				}
				default: {
					// In App切換, 或退出後.
					Step = MainStep.Main_Enter;
					break;
				}
				}

				// Debug: 直接進入 Game.
				if (0 != GameCfg_FENRATRA.Debug_Cfg.SkipMenu.Enable) {
					// The debug skip takes mode, type, arena, free-race data and car from the
					// config and heads straight for Game_Enter with a fade.
					Game_FENRATRA.GameMode = GameCfg_FENRATRA.Debug_Cfg.SkipMenu.Mode;
					Game_FENRATRA.GameType = GameCfg_FENRATRA.Debug_Cfg.SkipMenu.Type;
					UIEV_Quick.setArena(GameCfg_FENRATRA.Debug_Cfg.SkipMenu.Arena);
					Value_Free_FENRATRA.FreeData data;
					data = Value_FENRATRA.Free.getData((int)Game_FENRATRA.GameMode, UIEV_Quick.getArena());
					Value_FENRATRA.Free.Current = data;
					Arena_FENRATRA.Current = data.Arena;
					Player_FENRATRA.me.Data.Selected = GameCfg_FENRATRA.Debug_Cfg.SkipMenu.Car;
					Step = MainStep.Game_Enter;
					UIEV_FX.Fade_Begin();
				}

				// This runs on every load path, including the debug skip, so the role camera
				// starts disabled until Main_Enter enables it.
				SoundMgr_FENRATRA.CreatRoleUICamera();
				SoundMgr_FENRATRA.roleUICamera.enabled = false;
				Chara_FENRATRA.Load();
				Home_FENRATRA.Init();
				UI3D.Loading_inMain.Hide();
				UI3D.Loading_inMain.FreeIndividual();
				break;

			case MainStep.Chase_Enter:
				Step = MainStep.Chase_Idle;
				// Chase and Deposer return to Main_Enter when closed.
				UIEV_Chase.Step_Back = MainStep.Main_Enter;
				UI3D.Main.Hide();
				UIEV_Chase.Init();
				break;

			case MainStep.Deposer_Enter:
				Step = MainStep.Deposer_Idle;
				UIEV_Deposer.Step_Back = MainStep.Main_Enter;
				UI3D.Main.Hide();
				UIEV_Deposer.Init();
				break;
			case MainStep.Deposer_Idle:
				UIEV_Deposer.Framemove();
				break;

			case MainStep.Rank_Idle:
				UIEV_Ranking.Framemove();
				break;

			// 主畫面(第1次啓動) =====.

			case MainStep.Title_Enter:
				Step = MainStep.Title_Idle;
				UI3D.Title.Show();
				UIEV_Title.Init();
				// Cache preload.
				FUI.FUI_Base.Preload();
				break;

			case MainStep.Tutorial_Enter:
				// The top bar and its buttons may be absent, hence the null checks before hiding
				// back and exit.
				if(null != UI3D.Topbar) {
					if(null != UI3D.Topbar.Img.Back) {
						UI3D.Topbar.Img.Back.Hide();
					}
					if(null != UI3D.Topbar.Img.Exit) {
						UI3D.Topbar.Img.Exit.Hide();
					}
				}
				// 進入第一次.
				if (true == Tutorial_FENRATRA.isTutorial) {
					Tutorial_FENRATRA.Framemove();
					Step = MainStep.Tutorial_Idle;
				}
				// Step ends at Tutorial_Idle whether or not the tutorial is active.
				UIEV_Main.Patch_BF232();
				Step = MainStep.Tutorial_Idle;
				break;

			case MainStep.Tutorial_Idle:
				Tutorial_FENRATRA.Framemove();
				break;

			// 主畫面(非第1次啓動) =====.

			case MainStep.Main_Enter:
				// The sign-in page comes first while a streak reward is unclaimed and the tutorial
				// is off.
				if (false == Tutorial_FENRATRA.isTutorial && Login_Continuous_FENRATRA.isSigned == false) {
					Step = MainStep.Sign_Enter;
				}
				else {
					Step = MainStep.Main_Idle;
					UIEV_Topbar.Init();
					Player_FENRATRA.updateGoldAndJade();
					// Returning to a remembered page replaces Main_Idle and skips UIEV_Main.Init;
					// the marker is cleared, so this happens once.
					if(MainStep.Unknown != Next_BackFromGame && MainStep.Main_Enter != Next_BackFromGame) {
						Step = Next_BackFromGame;
						Next_BackFromGame = MainStep.Unknown;
					} else {
						UIEV_Main.Init();
					}
					if (Tutorial_FENRATRA.isTutorial) {
						Tutorial_FENRATRA.Framemove();
						Step = MainStep.Tutorial_Idle;
					}
					else {
						//----------check 成就
						if(MainStep.Main_Idle == Step) {
							// Achievements and missions are checked only when the main page itself
							// is showing, and a pending achievement completion suppresses the
							// mission check this time.
							UIEV_Mission.checkRefresh();
							UnityEngine.Debug.Log("checkComplete");
							if(false == UIEV_Achieve.checkComplete()) {
								UIEV_Mission.checkComplete();
							}
						}
						if (-1 == Player_FENRATRA.me.Data.Selected) {
							Player_FENRATRA.me.Data.Selected = 0;
						}
					}
					SoundMgr_FENRATRA.roleUICamera.enabled = true;
				}
				break;

			case MainStep.Main_Idle:
				UIEV_Main.Framemove();
				break;

			// After Login.

			case MainStep.Sign_Enter:
				Step = MainStep.Sign_Idle;
				UIEV_Sign.isShowSign = true;
				UIEV_Sign.Init();
				break;

			case MainStep.Quick_Enter:
				Step = MainStep.Quick_Idle;
				UI3D.Quick.Show();
				UIEV_Quick.Init();
				break;

			//-------------

			case MainStep.Rank_Enter:
				Step = MainStep.Rank_Idle;
				UIEV_Ranking.Init();
				break;

			//-------------

			case MainStep.Achieve_Enter:
				Step = MainStep.Achieve_Idle;
				UI3D.Achieve.Show();
				UIEV_Achieve.Init();
				break;

			//-------------

			case MainStep.Mission_Enter:
				Step = MainStep.Mission_Idle;
				UI3D.Mission.Show();
				UIEV_Mission.Init();
				break;

			case MainStep.Mission_Idle:
				UIEV_Mission.Framemove();
				break;

			//-------------

			case MainStep.Chara_Enter:
				Step = MainStep.Chara_Idle;
				UI3D.Chara.Show();
				UIEV_Chara.Init();
				// During the tutorial these pages hand control to Tutorial_Idle right after
				// opening, so the tutorial script ticks instead of the page.
				if (Tutorial_FENRATRA.isTutorial) {
					Tutorial_FENRATRA.Framemove();
					Step = MainStep.Tutorial_Idle;
				}
				break;

			//-------------

			case MainStep.Lottery_Enter:
				Step = MainStep.Lottery_Idle;
				UI3D.Lottery.Show();
				UIEV_Lottery.Init();
				break;

			case MainStep.Lottery_Idle:
				UIEV_Lottery.Framemove();
				break;

			//-------------

			case MainStep.Diamond_Enter:
				Step = MainStep.Diamond_Idle;
				UIEV_Diamond.Init(false);
				break;

			case MainStep.Gold_Enter:
				Step = MainStep.Gold_Idle;
				UI3D.Gold.Show();
				UIEV_Gold.Init();
				break;

			//-------------

			case MainStep.Setup_Enter:
				Step = MainStep.Setup_Idle;
				UI3D.Setup.Show();
				UIEV_Setup.Init();
				break;

			//-------------

			case MainStep.Shop_Enter:
				Step = MainStep.Shop_Idle;
				UIEV_Shop.Init();
				break;

			//-------------

			case MainStep.Story_Enter:
				Step = MainStep.Story_Idle;
				UI3D.Story.Show();
				UIEV_Story.Init();
				if (true == Tutorial_FENRATRA.isTutorial) {
					Tutorial_FENRATRA.Framemove();
					Step = MainStep.Tutorial_Idle;
				}
				break;

			//-------------

			case MainStep.Stage_Enter:
				Step = MainStep.Stage_Idle;
				UI3D.Stage.Show();
				UIEV_Stage.Init();
				if (true == Tutorial_FENRATRA.isTutorial) {
					Tutorial_FENRATRA.Framemove();
					Step = MainStep.Tutorial_Idle;
				}
				break;

			//-------------

			case MainStep.Item_Enter:
				Step = MainStep.Item_Idle;
				UI3D.Item.Show();
				UIEV_Item.Init();
				if (true == Tutorial_FENRATRA.isTutorial) {
					Tutorial_FENRATRA.Framemove();
					Step = MainStep.Tutorial_Idle;
				}
				break;

			//-------------

			case MainStep.Plot_Enter:
				Step = MainStep.Plot_Idle;
				UIEV_Plot.Init();
				break;

			case MainStep.Plot_Idle:
				UIEV_Plot.Framemove();
				break;

			//-------------

			case MainStep.Exit_Enter:
				Step = MainStep.Exit_Idle;
				UI3D.Quit.Show();
				UIEV_Quit.Init();
				if(null != UI3D.Topbar.Img.Back) {
					UI3D.Topbar.Img.Back.Hide();
				}
				break;

			//-------遊戲

			case MainStep.Game_Enter:
				// Fade_Out is polled every frame, and Step advances once it reports true.
				if (UIEV_FX.Fade_Out()) {
					Step = MainStep.Game_GRT_Arena;
				}
				break;

			case MainStep.Game_GRT_Arena:
				// Ends the menu's UI render pass and builds the arena chosen for the race.
				GRT_UI_FENRATRA.End_Main();
				GRT_Arena_FENRATRA.Init(Arena_FENRATRA.Current);
				Step = MainStep.Game_FadeEnd;
				break;

			case MainStep.Game_FadeEnd:
				// Tear-down before the level load: Step is left at Unknown so the next menu load
				// starts again from initialisation, and statics are cleaned before LoadLevel.
				GRT_Arena_FENRATRA.End();
				Step = MainStep.Wait;
				Chara_FENRATRA.Hide();
				if (null != UI3D.Topbar) {
					UI3D.Topbar.Hide();
				}
				QUALARA.UICore.Detach_Main();
				Step = MainStep.Unknown;
				P_CleanStatic();
				P_loadLevel();
				break;

			//-------------

			case MainStep.Wait:
				break;
			}

			QUALARA.T2D_QUALARA.Framemove(); // Must be here.
			UI3D.Framemove_Main(SoundMgr_FENRATRA.roleUICamera);
			GRT_UI_FENRATRA.Framemove();

			// No Tutorial Back Key.
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// Escape is ignored while any of these popups, the gift page, the chase tutorial
				// or a ranking request is active.
				if (
					UIEV_PurchD.isActive || UIEV_PurchG.isActive || UIEV_Unlock.isActive || UIEV_Employ.isActive || UIEV_BuyD.isActive || UIEV_BuyG.isActive || UIEV_Full.isActive
				 ||	UIEV_Main.P_isActive_Gift
				 || UIEV_Chase.ChaseTutorial
				 || ((null != UIEV_Ranking.Http) && UIEV_Ranking.Http.isConnecting)
					) {
					return;
				}
				// Outside the tutorial, Escape cancels the quit dialog if it is open and otherwise
				// calls the top bar's exit handler.
				if ((false == Tutorial_FENRATRA.isTutorial)) {
					if (MainStep.Exit_Idle == Step) {
						UIEV_Quit.E_Click_No(null);
					}else{
						UIEV_Topbar.E_Click_Exit(null);
					}
				}
			}
		}

		public override void Init() {
		}

		public override void OnGUI() {
		}

		private void P_CleanStatic() {
			// Any exception while fetching the role camera's Skybox is swallowed and leaves
			// sky_box null, so the destroy is skipped.
			Skybox sky_box = null;
			UI3D.Tutorial = null;
			try {
				sky_box = SoundMgr_FENRATRA.roleUICamera.GetComponent<Skybox>();
			}
			catch (System.Exception) {
			}
			if(null != sky_box) {
				QUALARA.GO_QUALARA.Destroy(sky_box);
			}
			Chara_FENRATRA.Term();
			Home_FENRATRA.Cleanup();
			GRT_UI_FENRATRA.Cleanup();
			QUALARA.Timer_QUALARA.Term();
			Arena_FENRATRA.Unload();
			UIEV_Diamond.Cleanup();
		}

		private void P_loadLevel() {
			const string LoadLevel = "Game";
			Debug_FENRATRA.Log("LoadLevel(" + LoadLevel + ") arena: " + Arena_FENRATRA.Current);
			Application.LoadLevel(LoadLevel); //Loading!!
		}
	}
}
