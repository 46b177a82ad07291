/*
 * Runs an in-game popup with buy, close and upgrade buttons, and a tutorial whose stage is kept in
 * preferences under LeadTurKey. Init wires the buttons and fades the background. Depending on the
 * saved stage, it shows the upgrade arrow or a panel tied to role 3 or role 6. Those panels
 * register high-priority touch handlers that call UIEV_Result and close the popup on the next
 * touch. P_Cleanup hides everything, ends the fade, sets Game_FENRATRA.Step to End and unregisters
 * all three touch handlers; Close then changes that step to Fail_Idle.
 */
#define ANDROID
#define ANDROID_WM

using System;

using UnityEngine;

using QUALARA;
using QUALARA.UIAnimation;
using QUALARA.Graphic2D;
using QUALARA.UIParticle;
using QUALARA.UIParticle.UIMagic;
using static QUALARA.UICore;

namespace FENRATRA
{
	public class UIEV_Lead
	{
		public enum LeadTur
		{
			Unknow,
			LeadUpgrade,
			CharaUpgrade,
			BlackCatTryUse,
			BlackCatUsing,
			BlackCat2TryUse,
			BlackCat2Using,
			Over,
			Count
		}

		//==============================
		// Flag
		//==============================
		const string LeadTurKey = "LeadTurKey";
		static int leadTur;
		/// <summary>
		/// The stage is read from preferences on every get and written on every set, so it
		/// persists; leadTur is only the last value read or written. The int is cast to the enum
		/// without a range check.
		/// </summary>
		public static LeadTur mLeadTur{
			get{ 
				leadTur = Perfs_FENRATRA.GetInt(LeadTurKey);
				return (LeadTur)leadTur;
			}
			set{ 
				leadTur = (int)value;
				Perfs_FENRATRA.SetInt( LeadTurKey, leadTur );
			}
		}

		/// <summary>
		/// Gates both InitTur and ClickUpgradeTur.
		/// </summary>
		public static bool LeadTurOnOff = true;
		public static bool mLeadTurSpecial;

		static float mLead_Z;
		static float m_Z;

		public static bool isShow;

		//==============================
		// Method
		//==============================
		public static void Init ()
		{
			isShow = true;

			UI3D.Lead.Btn.Buy.E_Click		= E_Click_Buy;
			UI3D.Lead.Btn.Close.E_Click		= E_Click_Close;
			UI3D.Lead.Btn.Upgrade.E_Click	= E_Click_Upgrade;

			UI3D.Lead.Btn.Buy.E_Check		= E_Check;
			UI3D.Lead.Btn.Close.E_Check		= E_Check;
			UIEV_FX.Fade_Fixed( 0.5f );
			if( LeadTurOnOff )InitTur();
			// Reaching either Using stage on entry ends the tutorial: the stage becomes Over,
			// mLeadTurSpecial is set and the panels are hidden.
			if(mLeadTur == LeadTur.BlackCat2Using || mLeadTur == LeadTur.BlackCatUsing )
			{
				mLeadTur = LeadTur.Over;
				mLeadTurSpecial = true;
				HideTryUse();
			}
			// The panel shows only if the matching role (3 for BlackCatTryUse, 6 for
			// BlackCat2TryUse) is not yet usable.
			if( mLeadTur == LeadTur.BlackCatTryUse)
			{
				if( Player_FENRATRA.me.Role[ 3 ].Usable )
					HideTryUse();
				else
					ShowTryUse();

			}
			else if( mLeadTur == LeadTur.BlackCat2TryUse)
			{
				if( Player_FENRATRA.me.Role[ 6 ].Usable )
					HideTryUse();
				else
					ShowTryUse();
				
			}

		}

		static  void  HideSuperTur()
		{
			UI3D.Lead.Img.tryUseGirlChara.Hide();
			UI3D.Lead.Img.tryRaiderUseFont.Hide();
			UI3D.Lead.Img.tryShootUseFont.Hide();		
		}


		/// <summary>
		/// Returns without showing anything if role 6 is already usable or if
		/// UIEV_Deposer.CheckPlayGameDay(1) fails. isRaider picks both the text image and the touch
		/// handler, and the handler passes the same flag to TryUseBlackCat2.
		/// </summary>
		public static void ShowTryUse(bool isRaider)
		{

			if( Player_FENRATRA.me.Role[ 6 ].Usable)
				return;

			if( !UIEV_Deposer.CheckPlayGameDay(1))
				return;

			// Every child is hidden first so that only the panel images show.
			UI3D.Lead.dispAllChilren(false);
			UI3D.Lead.Img.tryUseGirlChara.Show();
			UI3D.Lead.Img.tryUseBG.Show();
			UIEV_FX.Fade_Fixed( 0.5f );
			if(isRaider)
			{
				UI3D.Lead.Img.tryRaiderUseFont.Show();
				Input_QUALARA.registerTouch_Began_HighPriority(E_BeganRaiderRecover);
			}
			else{
				UI3D.Lead.Img.tryShootUseFont.Show();
				Input_QUALARA.registerTouch_Began_HighPriority(E_BeganShootRecover); 
			}

		}

		static void ShowTryUse()
		{
			UI3D.Lead.dispAllChilren(false);
			
			UIEV_FX.Fade_Fixed( 0.5f );
			UI3D.Lead.Img.tryUseBG.Show();
			UI3D.Lead.Img.tryUseChara.Show();
			UI3D.Lead.Img.tryUseFont.Show();
			
			Input_QUALARA.registerTouch_Began_HighPriority(E_BeganRecover); 
	

			
		}
		
		static void HideTryUse()
		{
			UI3D.Lead.Img.tryUseBG.Hide();
			UI3D.Lead.Img.tryUseChara.Hide();
			UI3D.Lead.Img.tryUseFont.Hide();
			HideSuperTur();
		}
		
		/// <summary>
		/// Calls UIEV_Result first, then P_Cleanup, which also unregisters this handler so it fires
		/// only once.
		/// </summary>
		static bool  E_BeganRaiderRecover( Touch_QUALARA p_val)
		{
			// 點任何地方結束提示
			UIEV_Result.TryUseBlackCat2 (true);
			P_Cleanup();
			
			return false;
		}
		static bool  E_BeganShootRecover( Touch_QUALARA p_val)
		{
			// 點任何地方結束提示
			UIEV_Result.TryUseBlackCat2 (false);
			P_Cleanup();
			
			return false;
		}
		static bool  E_BeganRecover( Touch_QUALARA p_val)
		{
			// 點任何地方結束提示
			UIEV_Result.TryUseBlackCat ();
			P_Cleanup();

			return false;
		}

		/// <summary>
		/// Buy and Close are blocked during the LeadUpgrade stage, leaving Upgrade, which has no
		/// E_Check, as the only button that works.
		/// </summary>
		static bool E_Check( Clickable p_tgt )
		{
			if(mLeadTur == LeadTur.LeadUpgrade)
				return false;
			return true;
		}

		/// <summary>
		/// On the first run (Unknow), the mask and arrow are shown. The arrow's z is saved in m_Z
		/// and moved to -95, and the stage advances to LeadUpgrade so this branch runs only once.
		/// </summary>
		static void InitTur()
		{
			if( mLeadTur == LeadTur.Unknow )
			{
				UIEV_FX.ShowMask();
				Tutorial_FENRATRA.TurShowArrow( Tutorial_FENRATRA.TutorialType.LeadTur , 315 , "LeadTur");
				if(UI3D.Tutorial.Img.Arrow != null)
				{
					UI3D.Tutorial.Img.Arrow.Fui.loadT2D( true, null, null );

					m_Z = UI3D.Tutorial.Img.Arrow.TF.localPosition.z;
					Vector3 pos = UI3D.Tutorial.Img.Arrow.TF.localPosition;
					pos.z = -95;
					UI3D.Tutorial.Img.Arrow.TF.localPosition = pos;
				}

				HideTryUse();
				mLeadTur = LeadTur.LeadUpgrade;

			}
			if(mLeadTur == LeadTur.Over)
				HideTryUse();


		}
		//----------------------------------------------------------------------
		static void E_Click_Buy( Clickable p_tgt )
		{
			P_Cleanup();
			
			SoundMgr_FENRATRA.StopSE();
			
			// Clears UIEV_Chara.Step_Back and makes the return from the game go to Main_Enter
			// before TutorialUpGrade runs.
			UIEV_Chara.Step_Back			= Main_FENRATRA.MainStep.Unknown;
			
			Main_FENRATRA.Next_BackFromGame		= Main_FENRATRA.MainStep.Main_Enter;
			UIEV_Result.TutorialUpGrade();
		}
		//----------------------------------------------------------------------
		static void E_Click_Close( Clickable p_tgt )
		{
			P_Cleanup();
			
			SoundMgr_FENRATRA.StopSE();
			
			// Must come after P_Cleanup, which sets Step to End; this line overrides it.
			Game_FENRATRA.Step					= Game_FENRATRA.GameStep.Fail_Idle;
		}
		//----------------------------------------------------------------------
		static void E_Click_Upgrade( Clickable p_tgt )
		{
			P_Cleanup();
			
			SoundMgr_FENRATRA.StopSE();
			
			UIEV_Chara.Step_Back			= Main_FENRATRA.MainStep.Unknown;
			
			Main_FENRATRA.Next_BackFromGame		= Main_FENRATRA.MainStep.Main_Enter;
			UIEV_Main.CharaDetail.itemMain = true;
			
			UIEV_Result.TutorialUpGrade();

			if(LeadTurOnOff)ClickUpgradeTur();
		}

		static void ClickUpgradeTur()
		{
			// Acts only in the LeadUpgrade stage. It hides the arrow and restores the z saved in
			// InitTur, logging any exception instead of throwing. The next stage is
			// BlackCat2TryUse when the play-day check passes and role 6 is not usable, otherwise
			// BlackCatTryUse.
			if(mLeadTur == LeadTur.LeadUpgrade)
			{
				Tutorial_FENRATRA.RuleHideArrow();
				if(UI3D.Tutorial != null)
				{
					try{
						Vector3 pos = UI3D.Tutorial.Img.Arrow.TF.localPosition;
						pos.z = m_Z;
						UI3D.Tutorial.Img.Arrow.TF.localPosition = pos;
					}catch(System.Exception e){
						Debug_FENRATRA.LogError(e);
					}
				}
				if(UIEV_Deposer.CheckPlayGameDay(1) && !Player_FENRATRA.me.Role[ 6 ].Usable)
					mLeadTur = LeadTur.BlackCat2TryUse;
				else
					mLeadTur = LeadTur.BlackCatTryUse;
			}
		}
		
		
		//==============================
		// Method ( lead )
		//==============================
		static void P_Cleanup ()
		{
			isShow = false;
			
			UI3D.Lead.Hide();

			UI3D.Lead.Btn.Buy.E_Click = null;
			UI3D.Lead.Btn.Upgrade.E_Click = null;		

			UIEV_FX.Fade_End();
		
			Game_FENRATRA.Step					= Game_FENRATRA.GameStep.End;

			// All three handlers are unregistered whichever one was registered.
			Input_QUALARA.unregisterTouch_Began( E_BeganRecover );
			Input_QUALARA.unregisterTouch_Began( E_BeganRaiderRecover );
			Input_QUALARA.unregisterTouch_Began( E_BeganShootRecover );
		}

		static void P_CleanupHide ()
		{
		
			UI3D.Lead.Hide();
			
			UI3D.Lead.Btn.Buy.E_Click = null;
			UI3D.Lead.Btn.Upgrade.E_Click = null;

			Game_FENRATRA.Step					= Game_FENRATRA.GameStep.Fail_Idle;
		}


	}
}
