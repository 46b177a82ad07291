/*
 * Runs the chase stage-select screen. Init shows the screen and wires the buttons; while the
 * stored plot flag is still 0 it also starts a four-page dialogue that Framemove steps through,
 * one tap per page. The arrow buttons move the shared static index within 0..2. UpdataView redraws
 * the boss picture, title, best time, play cost and remaining plays for that index, and decides
 * the lock overlay that Next reads. Back and the To_ methods release the loaded textures through
 * P_Cleanup and record where each screen should return.
 */
using UnityEngine;
using QUALARA;
using static QUALARA.UICore;
using FENRATRA;

namespace FENRATRA{
	public class UIEV_Chase
	{
		#region Shoot Push
		/// <summary>
		/// Preference key; the step is saved as its int value.
		/// </summary>
		private const string FirstCompleteShootPushSuper = "FirstCompleteShootPushSuper";
		/// <summary>
		/// 首次完成 推广
		/// </summary>
		public static PushSuperStep GetFirstCompletePushSuper
		{
			get
			{
				stepIndex = Perfs_FENRATRA.GetInt(FirstCompleteShootPushSuper);
				return (PushSuperStep)stepIndex;
			}
			set
			{
				stepIndex = (int)value;
				Perfs_FENRATRA.SetInt(FirstCompleteShootPushSuper, stepIndex);
			}
		}

		/// <summary>
		/// Values are saved as ints by position (0..5), so reordering or inserting members changes
		/// the meaning of steps already saved.
		/// </summary>
		public enum PushSuperStep
		{
			Unknow = 0,
			Dialog,
			TryUse,
			PushGiftSuper,
			Over,
			Count,
		}
		#endregion
		#region TURtrialPlot
		/// <summary>
		/// Preference key for plot progress: PlotStateOn (0) means the dialogue still has to run,
		/// and P_End writes 1.
		/// </summary>
		private const	string				TurtrialPlotKey	= "TurtrialPlotKey";
		#region ShootPlotStep
		/// <summary>
		/// S01..S04 each load one dialogue page, WaitTouch holds until a tap, and End finishes the
		/// dialogue.
		/// </summary>
		public enum ShootPlotStep{
			Unknown     = 0,
			S01         = 1,
			S02         = 2,
			S03         = 3,
			S04         = 4,
			WaitTouch	= 5,
			End			= 6,
			Count       = 7,
		}
		#endregion
		private const	int					PlotStateOn		= 0;	// 開啓新手繭頭
		/// <summary>
		/// Textures loaded by UpdateBossIcon and destroyed in P_Cleanup; m_Img_Boss remembers which
		/// boss image got the character texture, so cleanup can clear the right material.
		/// </summary>
		private static	Texture2D           m_T2D_Arena;
		private static	Texture2D           m_T2D_Char;
		private static	QUALARA.UICore.Image	m_Img_Boss;
		#endregion
		/// <summary>
		/// Main step that Back switches to; the caller sets it before entering.
		/// </summary>
		public static Main_FENRATRA.MainStep Step_Back
		{
			get;
			set;
		}
		/// <summary>
		/// Selected stage, kept in 0..2 by the arrow handlers; it stays -1 until P_Init_Normal sets
		/// it to 0.
		/// </summary>
		private static int index = -1;
		private static int stepIndex;
		private static int passPlot;
		/// <summary>
		/// Reads the preference on every get, so the 1 written by P_End is seen on the next
		/// Framemove.
		/// </summary>
		private static int mPassPlot
		{
			get
			{
				passPlot = Perfs_FENRATRA.GetInt(TurtrialPlotKey);
				return passPlot;
			}
			set
			{
				passPlot = value;
				Perfs_FENRATRA.SetInt(TurtrialPlotKey, passPlot);
			}
		}
		public static bool ChaseTutorial = false;
		/// <summary>
		/// Arrow base positions taken in P_Init_Normal; Framemove offsets the buttons from these
		/// values every frame.
		/// </summary>
		private static Vector3 leftPos;
		private static Vector3 rightPos;
		private static int charaSelectCurrent = 0;
		/// <summary>
		/// Diamond cost shown once the free plays for a stage are used up.
		/// </summary>
		private const int purTiemsDia = 10 ;
		public static bool isShoot = false;
		public static bool isGo = false;
		public static bool showDes;
		/// <summary>
		/// Base for the medal number: UpdateMaxMedal shows minMedal + index, e.g. index 2 shows 5.
		/// </summary>
		private const	int minMedal		= 3;
		/// <summary>
		/// m_Step is the current dialogue state and m_NextStep is the state to enter after the next
		/// tap.
		/// </summary>
		private static	ShootPlotStep		m_Step;
		private static	ShootPlotStep		m_NextStep;
		/// <summary>
		/// m_WaitTouch is true while a page is shown; E_Touch_Began then sets m_Touch, which the
		/// WaitTouch case consumes.
		/// </summary>
		private static	bool				m_WaitTouch;
		private static	bool				m_Touch;
		private	static	QUALARA.UICore.Image	m_LastPhoto;
		private	const	float				showLongTime	= 3f;
		/// <summary>
		/// Plays per stage used for the "remaining/total" counter.
		/// </summary>
		private static	int			playerCanTimes = 3;

		private	static ShootPlotStep NextStep
		{
			set	{m_NextStep = value;}
		}

		/// <summary>
		/// The dialogue setup runs before P_Init_Normal, and m_Step is set to S01 only when the
		/// plot is still pending. The next Framemove then loads page 1.
		/// </summary>
		public static void Init()
		{
			GRT_UI_FENRATRA.Overlay("select_1","chase_2",false);
			isGo = false;
			showDes = false;
			if( mPassPlot == PlotStateOn )
			{// 開啓新手繭頭
				ChaseTutorial = true;
				P_Init_Tutorial();
				m_Step = ShootPlotStep.S01;
			}
			P_Init_Normal();
		}

		private static void P_Init_Tutorial()
		{
			// P_Init_Normal calls Show again in either case.
			UI3D.Chase.Show();

			P_showTutorial(true);
			// Registered at high priority so taps on dialogue pages reach E_Touch_Began; P_End
			// unregisters it.
			Input_QUALARA.registerTouch_Began_HighPriority( E_Touch_Began );
		}

		/// <summary>
		/// Toggles every dialogue element together, including each entry of Ary_SerifDA.
		/// </summary>
		private static void P_showTutorial(bool p_val)
		{
			UI3D.Chase.Img.PageMark.Disp	= p_val;
			UI3D.Chase.Img.Photo_C0003.Disp	= p_val;
			UI3D.Chase.Img.SerifDlg.Disp	= p_val;
			UI3D.Chase.Img.Serif.Disp		= p_val;

		for (int i = 0; i < UI3D.Chase.Img.Ary_SerifDA.Length; i++) 
		{
				UI3D.Chase.Img.Ary_SerifDA[i].Disp	= p_val;
		}
		}

		private static void P_Init_Normal()
		{
		UI3D.Chase.Show();
		// If the plot was already passed, the dialogue parts are hidden. If it is pending, they
		// stay as P_Init_Tutorial left them.
		if( mPassPlot != PlotStateOn )
			{
					P_showTutorial(false);
			}

			UI3D.Chase.Num.Medal.Hide();
			UI3D.Chase.Img.icon_medal.Hide();
			UI3D.Chase.Img.font_bonus.Hide();
			UI3D.Chase.Btn.Chase.SeType			= SE_Type.Arrow;
			UI3D.Chase.Btn.LeftArrow.SeType		= SE_Type.Arrow;
			UI3D.Chase.Btn.RightArrow.SeType	= SE_Type.Arrow;
			// Each button gets a click handler and a check handler. The check handlers return
			// false while the Unlock or BuyD screens are active.
			UI3D.Chase.Btn.Chase.E_Click		= E_Click_Chase;
			UI3D.Chase.Btn.LeftArrow.E_Click	= E_Click_LeftArrow;
			UI3D.Chase.Btn.RightArrow.E_Click	= E_Click_RightArrow;
			UI3D.Chase.Btn.Next.SeType			= SE_Type.DefaultDone;
			UI3D.Chase.Btn.Next.E_Click			= E_Click_Next;
			UI3D.Chase.Btn.Chase.E_Check		= E_Check_Chase;
			UI3D.Chase.Btn.LeftArrow.E_Check	= E_Check;
			UI3D.Chase.Btn.RightArrow.E_Check	= E_Check;
			UI3D.Chase.Btn.Next.E_Check			= E_Check_Next;

			UI3D.Chase.Img.GoldIcon.Hide();
			UI3D.Chase.Img.useTimeOver.Hide();
			UI3D.Chase.Img.DiamondIcon.Hide();
			UI3D.Chase.Num.GoldDiaNum.Hide();

			if( UI3D.Chase.Btn.LeftArrow != null )
			{
				leftPos = UI3D.Chase.Btn.LeftArrow.TF.position;
			}
			if( UI3D.Chase.Btn.RightArrow != null )
			{
				rightPos = UI3D.Chase.Btn.RightArrow.TF.position;
			}
			Main_FENRATRA.arrowPage = Main_FENRATRA.PageArrow.Chase;

			// Resetting index to 0 before UpdataView means every entry starts on the first stage.
			ChangeChara();
			index = 0;
			UpdataView();
		}
		#region ShootPlotStep
		/// <summary>
		/// The number is zero-padded to two digits, e.g. p_idx 3 loads "FENRATRA/UI/font2/plot/03".
		/// Switching to WaitTouch right away makes each page load only once.
		/// </summary>
		private static void P_loadSerif(int p_idx)
		{
			string p_path	= ("FENRATRA/UI/font2/plot/" + p_idx.ToString("D2"));
			UI3D.Chase.Img.Serif.Fui.Mtrl.mainTexture = (Texture)T2D_QUALARA.Load_fromResources_inPkg(p_path);
			m_Step				= ShootPlotStep.WaitTouch;
			m_WaitTouch			= true;
		}

		/// <summary>
		/// While a page waits, this records the tap and returns false; otherwise it returns true.
		/// </summary>
		private	static bool			E_Touch_Began	(Touch_QUALARA p_val)
		{
			if( m_WaitTouch == true )
			{
				m_Touch = true;
				return ( false );
			}
			else
			{
				return ( true );
			}
		}

		/// <summary>
		/// Only reinitialises the main character's sound through SoundMgr_FENRATRA.
		/// </summary>
		private	static void ChangeChara()
		{

			SoundMgr_FENRATRA.MainCharaInit();
		}

		private	static void RecoveryChara()
		{
		}

		

		/// <summary>
		/// 射击游戏的新手引导
		/// </summary>
		private static void ShootPlotFramemove()
		{
			// Trace: S01 loads page 01, enters WaitTouch and sets next to S02; a tap moves to S02,
			// and so on. After page 04 the next step is End, where P_End runs.
			switch( m_Step )
			{
				case ShootPlotStep.S01:
					P_loadSerif(1);
					NextStep		= ShootPlotStep.S02;
					break;
				case ShootPlotStep.S02:
					P_loadSerif(2);
					NextStep		= ShootPlotStep.S03;
					break;
				case ShootPlotStep.S03:
					P_loadSerif(3);
					NextStep		= ShootPlotStep.S04;
					break;
				case ShootPlotStep.S04:
					P_loadSerif(4);
					NextStep		= ShootPlotStep.End;
					break;
				case ShootPlotStep.WaitTouch:
					if( m_Touch == true )
					{
						m_Touch = false;
						m_Step = m_NextStep;
					}
					break;
				case ShootPlotStep.End:
					P_End();
					break;
			}


			// Every 0.2 s, the page marker blinks while the dialogue box is shown and is forced
			// off otherwise.
			Timer_QUALARA.Interval(
				"shootplot_page",
				0.2f,
				delegate (Timer_QUALARA.TimerData p_val) 
				{
					if (UI3D.Chase.Img.SerifDlg.Disp == true)
					{
						UI3D.Chase.Img.page.Disp	= ! UI3D.Chase.Img.page.Disp;
					}
					else
					{
						UI3D.Chase.Img.page.Disp	= false;
					}
				}
				,null
				);
		}

		/// <summary>
		/// Writing 1 stops Framemove from calling ShootPlotFramemove, so End runs only once.
		/// </summary>
		private static void P_End()
		{
			mPassPlot	= 1;
			ChaseTutorial = false;
			Input_QUALARA.unregisterTouch_Began( E_Touch_Began );
			P_showTutorial(false);
		}

		/// <summary>
		/// Clears the wait flag, hides the Plot screen's dialogue parts and hides and forgets the
		/// last photo.
		/// </summary>
		private static void P_hideSerif()
		{
			m_WaitTouch	= false;
			UI3D.Plot.Img.Dlg.Hide();
			UI3D.Plot.Img.Da_lb.Hide();
			UI3D.Plot.Img.Da_lt.Hide();
			UI3D.Plot.Img.Da_rb.Hide();
			UI3D.Plot.Img.Da_rt.Hide();
			UI3D.Plot.Img.Serif.Hide();
			if( m_LastPhoto != null )
			{
				m_LastPhoto.Hide	();
				m_LastPhoto	= null;
			}
		}
		#endregion

		public static void Framemove()
		{
			// During the global tutorial, returning here also stops the arrow movement.
			if (Tutorial_FENRATRA.isTutorial)
			{
				return;
			}

			if (mPassPlot == PlotStateOn)
			{											
				ShootPlotFramemove();
			}

			// Both arrows move by sin(t·Speed)·Scale.y·Distance in opposite directions, mirroring
			// each other; e.g. with a sine of 1, Scale.y 1 and Distance 10, the right arrow shifts
			// 10 left and the left arrow 10 right.
			Vector3 pos_r = rightPos;
			Vector3 pos_l = leftPos;
			pos_r.x -= (Mathf.Sin (Time.realtimeSinceStartup * TutorialScript_FENRATRA.Config.Arrow.Speed) * Scale.y * TutorialScript_FENRATRA.Config.Arrow.Distance );
			pos_l.x += (Mathf.Sin (Time.realtimeSinceStartup * TutorialScript_FENRATRA.Config.Arrow.Speed) * Scale.y * TutorialScript_FENRATRA.Config.Arrow.Distance);
			
			pos_r = Vector_QUALARA.Rotate_Z (pos_r, 0f);
			pos_l = Vector_QUALARA.Rotate_Z (pos_l, 0f);
			
			// Keeps the smaller of the computed z and the button's current z.
			if( null!=UI3D.Chase.Btn.RightArrow.TF)
			{
				pos_r.z = Mathf.Min( pos_r.z , UI3D.Chase.Btn.RightArrow.TF.position.z );
			}
			
			if( null!=UI3D.Chase.Btn.LeftArrow.TF)
			{
				pos_l.z = Mathf.Min( pos_l.z , UI3D.Chase.Btn.LeftArrow.TF.position.z );
			}
			
			if( null!=UI3D.Chase.Btn.RightArrow.TF)
			{
				UI3D.Chase.Btn.RightArrow.TF.position = pos_r;
			}
			
			if( null!=UI3D.Chase.Btn.LeftArrow.TF )
			{
				UI3D.Chase.Btn.LeftArrow.TF.position = pos_l;
			}
		}
		
		/// <summary>
		/// Arrows refuse input during the global tutorial and while the Unlock or BuyD screens are
		/// active.
		/// </summary>
		private static bool E_Check(Clickable p_tgt)
		{
			if(!Tutorial_FENRATRA.isTutorial)
			{
				if (UIEV_Unlock.isActive)
				{
					return false;
				}
				if (UIEV_BuyD.isActive)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unlike E_Check, only BuyD blocks this button, and it stays usable during the global
		/// tutorial.
		/// </summary>
		private static bool E_Check_Chase(Clickable p_tgt)
		{
			if(!Tutorial_FENRATRA.isTutorial)
			{
				if (UIEV_BuyD.isActive)
				{
					return false;
				}
				return true;
			}
			return true;
		}

		/// <summary>
		/// Same rule as E_Check, except that it allows input during the global tutorial.
		/// </summary>
		private static bool E_Check_Next(Clickable p_tgt)
		{
			if (!Tutorial_FENRATRA.isTutorial)
			{
				if (UIEV_Unlock.isActive)
				{
					return false;
				}
				if (UIEV_BuyD.isActive)
				{
					return false;
				}
				return true;
			}
			return true;
		}

		private static void E_Click_Chase(Clickable p_tgt)
		{
			showDes = true;
			UIEV_ChaseDesc.Init();
		}


		private static void E_Click_LeftArrow(Clickable p_tgt)
		{
			// Clamped at 0; UpdataView also hides the left arrow there.
			index-- ;
			if (index <= 0)
			{
				index = 0;
			}
			UpdataView();
		}
		
		private static void E_Click_RightArrow(Clickable p_tgt)
		{
			// Clamped at 2, the last stage; UpdataView hides the right arrow there.
			index++;
			if (index >= 2)
			{
				index = 2;
			}
			UpdataView();
		}
		
		private static void E_Click_Next(Clickable p_tgt)
		{
			if (isGo)
			{
				return;
			}

			// Uses the lock state that UpdataView set. The message depends on the stage: index 1
			// needs chapter 3, index 2 chapter 4, and anything else chapter 2.
			if( UI3D.Chase.Img.Lock.Disp== true )
			{
				MessageDescrip_FENRATRA dis ;
				if (index == 1)
				{
					dis = MessageDescrip_FENRATRA.NeedChapter3;
				}
				else if (index == 2)
				{
					dis = MessageDescrip_FENRATRA.NeedChapter4;
				}
				else 
				{
					dis = MessageDescrip_FENRATRA.NeedChapter2;
				}
				MessageS_FENRATRA.Add( new MessageData_FENRATRA( dis ) );

				MessageS_FENRATRA.Run( null );
			}
			else
			{
				// The stage index must be handed over before StartGo.
				Shoot_FENRATRA.uiAiIndex = index;
				Shoot_FENRATRA.StartGo();
			}
		}
		
		/// <summary>
		/// 控制界面显示状况
		/// </summary>
		private static void UpdataView()
		{
			// Lock rule: stage 0 is never locked, stage 1 opens at max unlocked chapter 2 or
			// higher, and stage 2 at 3 or higher. Any stage opens if Role[3] is usable. The
			// overlay stays off whenever Unlock.Free is non-zero. For example, chapter 2 at index
			// 2 stays locked unless Role[3] is usable.
			bool p_lock = true;
			int chapters = Player_FENRATRA.me.Record.Chapter_getMaxUnlocked();
			switch (index) 
			{
			case 0:
				p_lock = false;
				UI3D.Chase.Btn.LeftArrow.Hide();
				UI3D.Chase.Btn.RightArrow.Show();
				break;
			case 1:
				UI3D.Chase.Btn.LeftArrow.Show();
				UI3D.Chase.Btn.RightArrow.Show();

				if (chapters >= 2) 
				{
					p_lock = false;
				}
				break;
			case 2:
				UI3D.Chase.Btn.LeftArrow.Show();
				UI3D.Chase.Btn.RightArrow.Hide();

				if (chapters >= 3) 
				{
					p_lock =false;
				}
				break;
			}

			if (Player_FENRATRA.me.Role[3].Usable)
			{
				p_lock = false;			
			}

			UpdateBossIcon(index);
			UpdateBossTitle( index );
			UpdateRecord( index );
			UpdateUesTime( index );
			UpdatePlayTimes( index );
			if( GameCfg_FENRATRA.Unlock.Free == 0 )
			{
				UI3D.Chase.Img.Lock.Disp		= p_lock;
			}
			else
			{
				UI3D.Chase.Img.Lock.Disp		= false;
			}
		}
		/// <summary>
		/// 刷新关卡挑战次数
		/// </summary>
		private static void UpdatePlayTimes(int index)
		{
			// Shows remaining/total, e.g. one play used gives "2/3"; the counter hides once plays
			// reach playerCanTimes.
			string p_playnum = (playerCanTimes - Shoot_FENRATRA.GetPlayShootTimes(index)).ToString() + "/" + playerCanTimes;
						if (Shoot_FENRATRA.GetPlayShootTimes (index) >= playerCanTimes) {
								UI3D.Chase.Num.Chance.Hide ();
						} 
						else 
						{
							UI3D.Chase.Num.Chance.Show ();
							UI3D.Chase.Num.Chance.setValue (p_playnum);
						}
		}
		/// <summary>
		/// 刷新最大挑战数
		/// </summary>
		private static void UpdateMaxMedal(int index)
		{
			UI3D.Chase.Num.Medal.setValue(minMedal + index);
		}
		/// <summary>
		/// 刷新挑战时候数
		/// </summary>
		private static void UpdateUesTime(int index)
		{
			UseTimeShow(index);
		}
		
		// 時間表示.
		private static void UseTimeShow(int index)
		{
			// Shows the free marker while plays are below Shoot_FENRATRA.playTimes, and the
			// diamond icon with cost 10 after that.
			int p_time = Shoot_FENRATRA.GetPlayShootTimes(index);
			if( p_time < Shoot_FENRATRA.playTimes )
			{
				UI3D.Chase.Img.useTimeFree.Show();
				UI3D.Chase.Img.DiamondIcon.Hide();
				UI3D.Chase.Num.GoldDiaNum.Hide();
			}
			else
			{
				UI3D.Chase.Img.useTimeFree.Hide();
				UI3D.Chase.Img.DiamondIcon.Show();
				UI3D.Chase.Num.GoldDiaNum.Show();
				UI3D.Chase.Num.GoldDiaNum.setValue(purTiemsDia);
			}
			
			
		}
		/// <summary>
		/// 刷新BOSSicon
		/// </summary>
		private static void UpdateBossIcon(int index)
		{
			int t_index;
			// Indexed by index directly, so index must be 0..2.
			string[] boosName = new string[]{"c0002-c","c0004-b","c0005-b"};
			t_index = index;
			switch (index) 
			{
			case 0:
				m_Img_Boss = UI3D.Chase.Img.boss_0;
				UI3D.Chase.Img.boss_0.Show();
				UI3D.Chase.Img.boss_1.Hide();
				UI3D.Chase.Img.boss_2.Hide();
				break;
			case 1:
				m_Img_Boss = UI3D.Chase.Img.boss_1;
				UI3D.Chase.Img.boss_0.Hide();
				UI3D.Chase.Img.boss_1.Show();
				UI3D.Chase.Img.boss_2.Hide();
				// The arena number skips one: index 0, 1 and 2 give t_index 0, 2 and 3, which
				// become files 01, 03 and 04 after the +1 below.
				t_index = 2;
				break;
			case 2:
				m_Img_Boss = UI3D.Chase.Img.boss_2;
				UI3D.Chase.Img.boss_0.Hide();
				UI3D.Chase.Img.boss_1.Hide();
				UI3D.Chase.Img.boss_2.Show();
				t_index = 3;
				break;
			}

			m_T2D_Char					= T2D_QUALARA.Load_fromResources_inPkg("FENRATRA/UI/image2/char/"+boosName[index], m_T2D_Char);
			m_Img_Boss.Fui.Mtrl.mainTexture	= ((Texture)m_T2D_Char);

			//背景
			t_index = t_index + 1;
			m_T2D_Arena				= T2D_QUALARA.Load_fromResources_inPkg("FENRATRA/UI/image2/arena/"+t_index.ToString("D2"), m_T2D_Arena);
			UI3D.Chase.Img.Arena.Fui.Mtrl.mainTexture	= m_T2D_Arena;
		}
		
		/// <summary>
		/// 刷新记录目标的数据
		/// </summary>
		private static void UpdateRecord( int index )
		{
			
			// 60 stays only if index is outside 0..2; a stored best time of 0 means no record,
			// which shows the placeholder.
			float p_time = 60f ;
			switch (index) 
			{
			case 0:
				p_time = Shoot_FENRATRA.mOneBestTime;
				break;
			case 1:
				p_time = Shoot_FENRATRA.mBearBestTime;
				break;
			case 2:
				p_time = Shoot_FENRATRA.mApeBestTime;
				break;
			}
			if( p_time != 0 )
			{
				string time = String_QUALARA.Format_MS(  p_time );
				UI3D.Chase.Num.Record.setValue( time );
			}
			else
			{
				UI3D.Chase.Num.Record.setValue( "--:--:--" );
			}
		}
		
		private static void UpdateBossTitle(int index)
		{
			switch (index) 
			{
			case 0:
				UI3D.Chase.Img.boss_title_0.Show();
				UI3D.Chase.Img.boss_title_1.Hide();
				UI3D.Chase.Img.boss_title_2.Hide();
				break;
			case 1:
				UI3D.Chase.Img.boss_title_0.Hide();
				UI3D.Chase.Img.boss_title_1.Show();
				UI3D.Chase.Img.boss_title_2.Hide();
				break;
			case 2:
				UI3D.Chase.Img.boss_title_0.Hide();
				UI3D.Chase.Img.boss_title_1.Hide();
				UI3D.Chase.Img.boss_title_2.Show();
				break;
			}
		}
		/// <summary>
		/// 隐藏
		/// </summary>
		private static void P_Cleanup()
		{
			// Material references are cleared before the textures are destroyed. m_Img_Boss must
			// have been set by UpdateBossIcon, so this assumes Init ran first.
			UI3D.Chase.Img.Arena.Fui.Mtrl.mainTexture	= null;
			GO_QUALARA.Destroy((Texture)m_T2D_Arena);
			m_T2D_Arena	= null;
			
			m_Img_Boss.Fui.Mtrl.mainTexture				= null;
			m_Img_Boss									= null;
			GO_QUALARA.Destroy((Texture)m_T2D_Char);
			m_T2D_Char									= null;

			Main_FENRATRA.arrowPage = Main_FENRATRA.PageArrow.Unkown;
			UI3D.Chase.Hide();
			// Removes the Next handler so a hidden screen can't start a run.
			UI3D.Chase.Btn.Next.E_Click	= null;
		}
		/// <summary>
		/// 向前退出
		/// </summary>
		public static void Back()
		{
			// Restores and reloads the character saved under "beforeShootChara" before returning
			// to Step_Back.
			Player_FENRATRA.me.Data.Selected	= Perfs_FENRATRA.GetInt("beforeShootChara");
			Chara_FENRATRA.Load(Player_FENRATRA.me.Data.Selected);
			isShoot = false;
			P_Cleanup();	
			Main_FENRATRA.Step	= Step_Back;
		}

		#region change Main Interface
		/// <summary>
		/// Each To_ method cleans up this screen, then tells the target screen to return to
		/// Chase_Enter.
		/// </summary>
		public static void To_Chara()
		{
			P_Cleanup();	
			UIEV_Chara.Step_Back	= Main_FENRATRA.MainStep.Chase_Enter;
		}
		
		public static void To_Diamond()
		{
			P_Cleanup();	
			UIEV_Diamond.Step_Back	= Main_FENRATRA.MainStep.Chase_Enter;
		}
		
		public static void To_Gold()
		{
			P_Cleanup();	
			UIEV_Gold.Step_Back	= Main_FENRATRA.MainStep.Chase_Enter;
		}
		
		public static void To_Setup()
		{
			P_Cleanup();	
			UIEV_Setup.Step_Back	= Main_FENRATRA.MainStep.Chase_Enter;
		}
		#endregion
	}
}
