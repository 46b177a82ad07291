/*
 * Holds every UI3D page as a static instance and groups them into one array for the main scene and
 * one for the in-game scene. Init must run before pages are shown. It hands both arrays to
 * m_PageAry_Main and m_PageAry_Game, installs E_dispPage as the shared Page.E_Disp handler and
 * copies RT from GRT_UI_FENRATRA. When any page other than the loading page is shown, E_dispPage
 * records it as the active page and asks updateRolePosition to turn the role camera to the angles
 * configured for that page. It then picks the topbar's Exit or Back image from the main step, the
 * tutorial and sign state, and the character detail mode. Framemove_Main drives the per-frame
 * update of the character and home views on every step except the title idle step.
 */
using QUALARA;
using System;
using UnityEngine;

namespace FENRATRA
{
	public partial class UI3D : QUALARA.UICore
	{
		#region ... Page ...

		#region ... Pages for In-Main Scene ...
		/// <summary>
		/// These in-main-scene references start null and are in neither page array, so code that
		/// reads them has to allow for null until something assigns them.
		/// </summary>
		public static Page_Chara Chara = null;
		public static Page_BuyD BuyD = null;
		public static Page_Diamond_Base Diamond = null;
		public static Page_PE_B PEB = null;
		public static Page_PE_C PEC = null;
		public static Page_PE_I PEI = null;
		public static Page_PE_U PEU = null;
		public static Page_Message Message = null;
		public static Page_MessageNet MessageNet = null;
		public static Page_MessageS MessageS = null;
		public static Page_Tutorial Tutorial = null;
		public static Page_Unlock Unlock = null;
		public static Page_FX FX = null;
		#endregion //... In-Main Scene ...

		#region ... Pages for Not Only In-Main Scene ...
		/// <summary>
		/// The pages from here on are built eagerly by static initializers, and the arrays below
		/// capture these same instances. Assigning a new page to one of these fields later does not
		/// change the array entry that was captured.
		/// </summary>
		public static Page_About About = new Page_About();
		public static Page_BuyD BuyD_inMain = new Page_BuyD();
		public static Page_BuyG BuyG = new Page_BuyG();
		public static Page_Chase Chase = new Page_Chase();
		public static Page_ChaseDesc ChaseDesc = new Page_ChaseDesc();
		public static Page_Deposer Deposer = new Page_Deposer();
		public static Page_Loading Loading_inMain = new Page_Loading();
		public static Page_Title Title = new Page_Title();
		public static Page_Topbar Topbar = new Page_Topbar();

		public static Page_Diamond4 Diamond_inMain = new Page_Diamond4();
		public static Page_Employ Employ = new Page_Employ();
		public static Page_Full Full = new Page_Full();
		public static Page_Gold Gold = new Page_Gold();
		public static Page_PurchD PurchD_inMain = new Page_PurchD();
		public static Page_PurchG PurchG = new Page_PurchG();

		public static Page_Main Main = new Page_Main();
		public static Page_Message Message_inMain = new Page_Message();
		public static Page_MessageNet MessageNet_inMain = new Page_MessageNet();
		public static Page_MessageS MessageS_inMain = new Page_MessageS();

		public static Page_Achieve Achieve = new Page_Achieve();
		public static Page_Mission Mission = new Page_Mission();
		public static Page_Exchange Exchange = new Page_Exchange();

		public static Page_PE_B PEB_inMain = new Page_PE_B();
		public static Page_PE_C PEC_inMain = new Page_PE_C();
		public static Page_PE_I PEI_inMain = new Page_PE_I();
		public static Page_PE_N PEN = new Page_PE_N();
		public static Page_PE_S PES = new Page_PE_S();

		public static Page_PE_U PEU_inMain = new Page_PE_U();
		public static Page_PE_Y PEY = new Page_PE_Y();
		public static Page_Plot Plot = new Page_Plot();
		public static Page_Quick Quick = new Page_Quick();
		public static Page_Ranking Ranking = new Page_Ranking();
		public static Page_Setup Setup = new Page_Setup();
		public static Page_Shop Shop = new Page_Shop();
		public static Page_Story Story = new Page_Story();
		public static Page_Stage Stage = new Page_Stage();
		public static Page_Item Item = new Page_Item();
		public static Page_Tutorial Tutorial_inMain = new Page_Tutorial();
		public static Page_FX FX_inMain = new Page_FX();

		public static Page_Quit Quit = new Page_Quit();

		public static Page_Select Select = new Page_Select(); //"select"

		public static Page_Sign Sign = new Page_Sign();
		public static Page_Lottery Lottery = new Page_Lottery();
		public static Page_Unlock Unlock_inMain = new Page_Unlock();
		#endregion // ... Not Only In-Main Scene ...
		#region .... Page Array ...
		/// <summary>
		/// Static field initializers in one file run in textual order, which is why this array
		/// comes after the page fields it lists. A page declared below this initializer would be
		/// captured here as null.
		/// </summary>
		static Page[] m_PageAry_UI3D_Main = new Page[]
		{
			About,

			BuyD_inMain,
			BuyG,

			Chase,
			ChaseDesc,

			Deposer,

			Loading_inMain,

			Employ,

			Title,
			Topbar,

			Diamond_inMain,
			Full,
			Gold,
			PurchD_inMain,
			PurchG,

			Main,

			Message_inMain,
			MessageNet_inMain,
			MessageS_inMain,

			Achieve,
			Mission,
			Exchange,

			PEB_inMain,
			PEC_inMain,
			PEI_inMain,
			PEN,
			PES,

			PEU_inMain,
			PEY,

			Plot,

			Quick,
			Ranking,

			Select,

			Setup,
			Shop,
			Story,

			Stage,
			Item,

			Tutorial_inMain,
			FX_inMain,

			Quit,

			Sign,

			Lottery,
			Unlock_inMain,
		};
		#endregion // ... Page Array ...
		#endregion //... Page ...

		#region ... Page for In-Game Scene
		/// <summary>
		/// Each game-scene page type listed here sets m_Scene to "game" in its own constructor, so
		/// the scene is fixed when the instance is created.
		/// </summary>
		public static Page_BuyD_inGame BuyD_inGame = new Page_BuyD_inGame();
		public static Page_ChaseBonus ChaseBonus = new Page_ChaseBonus();
		public static Page_Diamond4_inGame Diamond_inGame = new Page_Diamond4_inGame();
		public static Page_Exit Exit = new Page_Exit();
		public static Page_Game Game = new Page_Game();
		public static Page_Loading_inGame Loading_inGame = new Page_Loading_inGame();
		public static Page_Lead Lead = new Page_Lead();
		public static Page_Message_inGame Message_inGame = new Page_Message_inGame();
		public static Page_MessageNet_inGame MessageNet_inGame = new Page_MessageNet_inGame();
		public static Page_MessageS_inGame MessageS_inGame = new Page_MessageS_inGame();
		public static Page_Purch2X Purch2X = new Page_Purch2X();
		public static Page_PurchD_inGame PurchD_inGame = new Page_PurchD_inGame();
		public static Page_PE_B_inGame PEB_inGame = new Page_PE_B_inGame();
		public static Page_PE_C_inGame PEC_inGame = new Page_PE_C_inGame();
		public static Page_PE_I_inGame PEI_inGame = new Page_PE_I_inGame();
		/// <summary>
		/// The field is typed Page_PE_U but holds a Page_PE_U_inGame, so only Page_PE_U members are
		/// reachable through it without a cast.
		/// </summary>
		public static Page_PE_U PEU_inGame = new Page_PE_U_inGame();
		public static Page_Result Result = new Page_Result();
		public static Page_RuleC RuleC = new Page_RuleC();
		public static Page_RuleD RuleD = new Page_RuleD();
		public static Page_RuleK RuleK = new Page_RuleK();
		public static Page_RuleR RuleR = new Page_RuleR();
		public static Page_RuleS RuleS = new Page_RuleS();
		public static Page_RuleT RuleT = new Page_RuleT();
		public static Page_RuleV RuleV = new Page_RuleV();
		public static Page_Supply Supply = new Page_Supply();
		public static Page_Tutorial_inGame Tutorial_inGame = new Page_Tutorial_inGame();
		public static Page_FX_inGame FX_inGame = new Page_FX_inGame();
		public static Page_Unlock_inGame Unlock_inGame = new Page_Unlock_inGame();
		public static Page_UnlockChase UnlockChase = new Page_UnlockChase();
		#region .... Page Array ...
		/// <summary>
		/// This array follows the same ordering rule as the main array: it must stay below the
		/// game-page fields so that none of them is still null when it is built.
		/// </summary>
		static Page[] m_PageAry_UI3D_Game = new Page[]
		{
			BuyD_inGame,
			ChaseBonus,
			Diamond_inGame,
			Exit,
			FX_inGame,
			Game,
			Loading_inGame,
			Lead,
			Message_inGame,
			MessageNet_inGame,
			MessageS_inGame,
			Purch2X,
			PurchD_inGame,
			PEB_inGame,
			PEI_inGame,
			PEU_inGame,
			Result,
			RuleC,
			RuleD,
			RuleK,
			RuleR,
			RuleS,
			RuleT,
			RuleV,
			Supply,
			Tutorial_inGame,
			Unlock_inGame,
			UnlockChase,
		};
		#endregion // ... Page Array ...
		#endregion //... Page for In-Game Scene

		// --------------------------------------- //

		public static Page_PurchD PurchD = new Page_PurchD();

		#region ... Function ...
		/// <summary>
		/// Event handler for page display
		/// </summary>
		public static void E_dispPage(bool p_val, Page p_page, String p_id, ref Page p_active)
		{
			// A hide event (p_val false) or a show of the page whose ID is "loading" leaves the
			// active page, the camera and the topbar untouched. Both Page_Loading and
			// Page_Loading_inGame report that ID.
			if (p_val && "loading" != p_id)
			{
				// The ref parameter makes the caller's active-page slot follow the page that has
				// just been shown.
				p_active = p_page;

				updateRolePosition(p_page.TF);

				// The topbar block runs only when both the topbar page and its transform are
				// present. Otherwise the page switch still counts, but neither the Exit image nor
				// the Back image is changed.
				if (null != Topbar && null != Topbar.TF)
				{
					// On the main enter and idle steps, Back is hidden first and then at most one
					// of Exit or Back is shown. During a tutorial this branch shows nothing.
					if (Main_FENRATRA.Step == Main_FENRATRA.MainStep.Main_Enter || Main_FENRATRA.Step == Main_FENRATRA.MainStep.Main_Idle)
					{
						if (null != Topbar.Img.Back)
							Topbar.Img.Back.Hide();

						if (null != Topbar.Img.Exit)
						{
							if (!Tutorial_FENRATRA.isTutorial)
							{
								// A DetailMode of 0 shows the Exit image. Any other value shows
								// Back, which was hidden just above.
								if (UIEV_Main.CharaDetail.DetailMode == 0)
								{
									Topbar.Img.Exit.Show();
								}
								else
								{
									Topbar.Img.Back.Show();
								}
							}
						}
					}
					else
					{
						// On every step other than the two main steps, Exit is hidden before Back
						// is considered.
						if (null != Topbar.Img.Exit)
							Topbar.Img.Exit.Hide();

						// Back is shown only while the sign screen is not up, no tutorial is
						// running and the Back image exists.
						if (!UIEV_Sign.isShowSign
							&& !Tutorial_FENRATRA.isTutorial
							&& null != Topbar.Img.Back)
						{
							// IndexOf returns -1 when "Diffuse" is absent, so Back appears only
							// while its material name lacks that word. For example, a material
							// named "Diffuse_Gray" would keep Back hidden.
							MeshRenderer meshRend = Topbar.Img.Back.TF.GetComponent<MeshRenderer>();
							if (null != meshRend
								&& null != meshRend.material
								&& meshRend.material.name.IndexOf("Diffuse") == -1)
								Topbar.Img.Back.Show();
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns the role camera to the Euler angles configured for the page whose transform is
		/// passed in. It returns without change when the character container or the transform is
		/// missing, or when the config has no entry for the page.
		/// </summary>
		public static void updateRolePosition(Transform p_tf)
		{
			if (null == Chara_FENRATRA.TF_Container)
				return;

			if (null == p_tf)
				return;

			Vector3 val;

			// The first four characters are dropped as the "pag_" prefix whatever they actually
			// are, so "pag_main" is looked up as "main". A name shorter than four characters makes
			// Substring throw.
			if (!GameCfg_FENRATRA.Chara.Apply(p_tf.name.Substring("pag_".Length), out val))
				return;

			// The camera is looked up again for the assignment. The configured vector replaces the
			// camera's local rotation outright rather than adding to it.
			if(QUALARA.GO_QUALARA.Find_GO("/Cameras/Camera_RoleUI") != null)
				QUALARA.GO_QUALARA.Find_GO("/Cameras/Camera_RoleUI").transform.localEulerAngles = val;


			if (!GameCfg_FENRATRA.CharaDisc.Apply(p_tf.name.Substring("pag_".Length), out val))
				return;
		}
		#endregion //... Function ...



		#region ... Init ...
		/// <summary>
		/// Without this call E_Disp does not point to E_dispPage, so page shows do not update the
		/// active page, the camera or the topbar, and m_PageAry_Main and m_PageAry_Game keep
		/// whatever they held before.
		/// </summary>
		public static void Init()
		{
			m_PageAry_Main = m_PageAry_UI3D_Main;
			m_PageAry_Game = m_PageAry_UI3D_Game;

			Page.E_Disp = E_dispPage;

			RT = GRT_UI_FENRATRA.RT;
		}
		#endregion //... Init ...

		/// <summary>
		/// The shared main-scene update always runs first. The character and home updates follow on
		/// every step except Title_Idle, and p_cam goes only to the character update.
		/// </summary>
		public static void Framemove_Main(Camera p_cam)
		{
			P_Framemove_Main();

			switch (Main_FENRATRA.Step)
			{
				case Main_FENRATRA.MainStep.Title_Idle:
					break;
				default:
					Chara_FENRATRA.Framemove(p_cam);
					Home_FENRATRA.Framemove();
					break;
			}


		}

	}
}
