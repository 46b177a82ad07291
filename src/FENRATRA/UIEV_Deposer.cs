/*
 * Runs the raider stage-select screen. For each stage, Init shows either the remaining plays or a
 * diamond cost, wires the GO and Buy buttons, and hides Buy from the second play day on or when
 * Role[6] is usable. Framemove spins the halo and refreshes the opening countdowns every frame. GO
 * loads stage Index+1, and Back and the To_ methods hide the screen and record the return step.
 */
using QUALARA;
using static QUALARA.UICore;
using UnityEngine;


namespace FENRATRA{
	public class UIEV_Deposer {
		#region 推广
		
		/// <summary>
		/// Preference key; the step is saved as its int value.
		/// </summary>
		private const string FirstCompleteRaiderPushSuper = "FirstCompleteRaiderPushSuper";
		/// <summary>
		/// 首次完成 推广
		/// </summary>
		public static PushSuperStep GetFirstCompletePushSuper
		{
			get
			{
				stepIndex = Perfs_FENRATRA.GetInt(FirstCompleteRaiderPushSuper);
				return (PushSuperStep)stepIndex;
			}
			set
			{
				stepIndex = (int)value;
				Perfs_FENRATRA.SetInt(FirstCompleteRaiderPushSuper, stepIndex);
			}
		}
		
		/// <summary>
		/// Saved by int position (0..5), so member order must stay fixed.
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
		public static bool isGo = false;
		private static int stepIndex;

		/// <summary>
		/// Stored first-play day, which Raiders_FENRATRA.GetDate parses.
		/// </summary>
		private static string GetPlayGameFirstDate
		{
			get
			{
				return Perfs_FENRATRA.GetString("playgamefirstday");
			}
		}
		
		public static Main_FENRATRA.MainStep Step_Back {
						get;
						set;
				}

		public static void Init()
		{
			isGo = false;
			GRT_UI_FENRATRA.Overlay("select_1","deposer_2",false);
			UI3D.Deposer.Show();
			
			// Resets the halo to its origin before Framemove starts rotating it.
			UI3D.Deposer.Img.Halo.TF.localPosition = UI3D.Deposer.Img.Origin.TF.localPosition;

			for( int i = 0 ;i < UI3D.Deposer.Num.Ary_Remain.Length ; i ++ )
			{
				// With no plays left, the count and its images are hidden and a diamond cost of
				// "10" is shown; otherwise the count is shown and the diamond images are hidden.
				if( Raiders_FENRATRA.GetPlayLeftRaidersTimes(i) <= 0 )
				{
					UI3D.Deposer.Num.Ary_Remain[i].Hide();
					for(int j = 0;j < UI3D.Deposer.Img.leftTimes[i].Length;j++ )
					{
						UI3D.Deposer.Img.leftTimes[i][j].Hide();
					}
					UI3D.Deposer.Num.Ary_Diamod[i].setValue("10");
				}
				else
				{
					UI3D.Deposer.Num.Ary_Remain[i].setValue( Raiders_FENRATRA.GetPlayLeftRaidersTimes(i) );
					UI3D.Deposer.Num.Ary_Diamod[i].Hide();
					for(int j = 0;j< UI3D.Deposer.Img.useDiamonds[i].Length;j++)
					{
						UI3D.Deposer.Img.useDiamonds[i][j].Hide();
					}
				}
			}
			
			UpdateLeftTimesHMS();
			
			for(int i = 0;i < UI3D.Deposer.Btn.Ary_GO.Length;i++)
			{
				UI3D.Deposer.Btn.Ary_GO[i].SeType = SE_Type.DefaultDone;
				UI3D.Deposer.Btn.Ary_GO[i].E_Click = E_Click_Arena;
				UI3D.Deposer.Btn.Ary_GO[i].E_Check = E_Check_Arena;
			}
			UI3D.Deposer.Btn.Buy.E_Click =	E_Click_Buy;
			UI3D.Deposer.Btn.Buy.E_Check = E_Check_Buy;

			ControlHideSuper2Gift();
		}
		/// <summary>
		/// 控制显示或隐藏GIFTSERVEN按钮
		/// </summary>
		private static void ControlHideSuper2Gift()
		{
			// Buy is hidden once a day has passed since the first play or when Role[6] is usable.
			if ((CheckPlayGameSecondDay() || Player_FENRATRA.me.Role[6].Usable))
			{
				UI3D.Deposer.Btn.Buy.Hide();
				UI3D.Deposer.Img.flash_buy_1.Hide();
			}
		}
		/// <summary>
		/// 检测是否满足玩的第几天
		/// </summary>
		/// <returns><c>true</c>, if play game day was checked, <c>false</c> otherwise.</returns>
		public static bool  CheckPlayGameSecondDay()
		{
						bool flag = false;
						System.DateTime playGameFirstDay = Raiders_FENRATRA.GetDate(GetPlayGameFirstDate);
						// Compares today's midnight with the first day, so the result turns true
						// on the next calendar day, even just after midnight.
						System.TimeSpan span = System.DateTime.Now.Date - playGameFirstDay;
						if (span.Days >= 1) 
						{
								flag = true;
						}
						return flag;
				}
		
		public static bool CheckPlayGameDay(int currentDay)
		{
						bool flag = false;
						System.DateTime playGameFirstDay = Raiders_FENRATRA.GetDate(GetPlayGameFirstDate);
						System.TimeSpan span = System.DateTime.Now.Date - playGameFirstDay;
						// True only when exactly currentDay−1 days have passed; currentDay 1 means
						// the first-play day itself.
						if (span.Days == (currentDay - 1)) {
								flag = true;
						}
						return flag;
				}

		public static void Framemove()
		{
			if( null == UI3D.Deposer.Img.Halo )
			{
				return;
			}
			// Speed is scaled by deltaTime, so the spin rate doesn't depend on frame rate.
			UI3D.Deposer.Img.Halo.TF.Rotate(Vector3.forward, Time.deltaTime * GameCfg_FENRATRA.Lottery.Halo.Speed);
			UpdateLeftTimesHMS();
		}
		
		private static void InitLeftTimeForestMounTain()
		{

			
		}
		
		private static void UpdateLeftTimesHMS()
		{
			// Countdown i belongs to stage i+2, e.g. i 0 is stage 2. A non-empty countdown hides
			// that stage's play count and diamond cost, and an empty one hides the countdown,
			// label and lock. The stage arrays need at least Ary_Open.Length+2 entries.
			for( int i = 0 ; i < UI3D.Deposer.Num.Ary_Open.Length ; i ++ )
			{
				if( Raiders_FENRATRA.GetMapLeftHMS(i) != string.Empty  )
				{
					UI3D.Deposer.Num.Ary_Open[i].setValue( Raiders_FENRATRA.GetMapLeftHMS(i) );
					if( UI3D.Deposer.Num.Ary_Remain[i+2].Disp)
					{
						UI3D.Deposer.Num.Ary_Remain[i+2].Hide();
					}
					for( int j = 0 ; j< UI3D.Deposer.Img.leftTimes[i+2].Length;j ++)
					{
						if( UI3D.Deposer.Img.leftTimes[i+2][j].Disp )
						{
							UI3D.Deposer.Img.leftTimes[i+2][j].Hide();
						}
					}
					if( UI3D.Deposer.Num.Ary_Diamod[i+2].Disp)
					{
						UI3D.Deposer.Num.Ary_Diamod[i+2].Hide();
					}
					for(int k = 0 ; k< UI3D.Deposer.Img.useDiamonds[i+2].Length ; k ++ )
					{
						if(UI3D.Deposer.Img.useDiamonds[i+2][k].Disp )
						{
							UI3D.Deposer.Img.useDiamonds[i+2][k].Hide();
						}
					}
					
				}
				else
				{
					if( UI3D.Deposer.Num.Ary_Open[i].Disp== true)
					{
						UI3D.Deposer.Num.Ary_Open[i].Hide();
					}
					if( UI3D.Deposer.Img.font_open[i].Disp==true)
					{
						UI3D.Deposer.Img.font_open[i].Hide();
					}
					if( UI3D.Deposer.Img.icon_lock[i].Disp== true)
					{
						UI3D.Deposer.Img.icon_lock[i].Hide();
					}
					
				}
			}
		}
		
		private static bool E_Check_Arena(Clickable p_tgt)
		{
			if (UIEV_PEU.isActive) 
			{
				return false;
			}
			if (UIEV_BuyD.isActive)
			{
				return false;
			}
			return true;
		}
		
		private static void E_Click_Arena(Clickable p_tgt)
		{
			if (isGo)
			{
				return;
			}
			// Button indexes are 0-based and stages 1-based.
			Raiders_FENRATRA.Load( p_tgt.Index + 1);
		}
		
		
		private static bool E_Check_Buy(Clickable p_tgt)
		{
			if (UIEV_PEU.isActive) 
			{
				return false;
			}
			if (UIEV_BuyD.isActive)
			{
				return false;
			}
			return true;
		}
		
		private static void E_Click_Buy(Clickable p_tgt)
		{
			// The step is set before cleanup, then the seven-day gift screen opens.
			Main_FENRATRA.Step	= Main_FENRATRA.MainStep.DeposerGift;
			P_Cleanup	();
			UIEV_Main.ClickGiftSeven_Deposer();
		}
		
		
		
		private static void P_Cleanup()
		{
			UI3D.Deposer.Hide();
		}
		
		public static void Back()
		{
			P_Cleanup();
			Main_FENRATRA.Step	= Step_Back;
		}

		#region change Main Interface
		/// <summary>
		/// Each To_ method hides this screen, then tells the target screen to return to
		/// Deposer_Enter.
		/// </summary>
		public static void To_Chara()
		{
			P_Cleanup();	
			UIEV_Chara.Step_Back	= Main_FENRATRA.MainStep.Deposer_Enter;
		}
		
		public static void To_Diamond()
		{
			P_Cleanup();	
			UIEV_Diamond.Step_Back	= Main_FENRATRA.MainStep.Deposer_Enter;
		}
		
		public static void To_Gold()
		{
			P_Cleanup();	
			UIEV_Gold.Step_Back	= Main_FENRATRA.MainStep.Deposer_Enter;
		}
		
		public static void To_Setup()
		{
			P_Cleanup();	
			UIEV_Setup.Step_Back	= Main_FENRATRA.MainStep.Deposer_Enter;
		}
		#endregion



	}
}
