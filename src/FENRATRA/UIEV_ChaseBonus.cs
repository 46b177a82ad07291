/*
 * Shows the chase bonus screen and adds 20 Jade on entry. After a broken record, all children are
 * hidden first; one tap adds another 20 and moves to the reward page. On the reward page, a tap
 * hides the screen. Each page registers its own touch handler, and each handler moves on or cleans
 * up.
 */
using UnityEngine;
using QUALARA;

namespace FENRATRA{
	public class UIEV_ChaseBonus 
	{
		public static bool isActive;
		private static int startNum;
		/// <summary>
		/// The types and bonusnums arguments are not read here.
		/// </summary>
		public static void Init( bool isBreakRecord , UIEV_Result.ShootBonusType[] types , int bonusnums = 0)
		{
			isActive = true;
			UI3D.ChaseBonus.Show();
			Player_FENRATRA.me.Data.Jade += 20;

			if( isBreakRecord == true )//是否刷新记录
			{
				UI3D.ChaseBonus.dispAllChilren(false);
				ShowBreakRecord();
				// This handler stays registered until E_BeganReward unregisters it.
				Input_QUALARA.registerTouch_Began_HighPriority( E_BeganBreakRecord );
			}
			else
			{
				ShowReward();
				Input_QUALARA.registerTouch_Began_HighPriority( E_BeganReward );
			}
			// Runs after ShowReward has hidden Extra, so "20" is visible on both paths.
			UI3D.ChaseBonus.Num.Extra.Show();
			UI3D.ChaseBonus.Num.Extra.setValue("20");
		}
		/// <summary>
		/// 开始刷记录时的处理
		/// </summary>
		private static bool E_BeganBreakRecord(Touch_QUALARA p_val)
		{
			HideBreakRecord();
			ShowReward();
			Player_FENRATRA.me.Data.Jade += 20;
			Input_QUALARA.registerTouch_Began_HighPriority( E_BeganReward );
			return ( false );
		}
		/// <summary>
		/// 点击界面关闭强化界面
		/// </summary>
		private static bool E_BeganReward(Touch_QUALARA p_val)
		{
			HideReward();
			Input_QUALARA.unregisterTouch_Began( E_BeganBreakRecord );
			return ( false );
		}
		
		
		#region BreakRecord
		/// <summary>
		/// 是否破纪录刷新按钮
		/// </summary>
		private static void ShowBreakRecord()
		{
		}

		private static void HideBreakRecord()
		{
		}
		#endregion
		
		#region Reward
		/// <summary>
		/// 显示强化界面
		/// </summary>
		private static void ShowReward()
		{
			UI3D.ChaseBonus.Show();
			UI3D.ChaseBonus.Num.Extra.Hide();
			RewardVlues();
			HideBreakRecord();
		}
		private static void RewardVlues()
		{
		}
		public static void HideBreakRecordPage()
		{
			P_Cleanup();
		}
		
		private static void HideReward()
		{
			P_Cleanup();
		}
		#endregion
		#region Cleanup
		private static void P_Cleanup()
		{
			// Hiding and unregistering the reward handler closes the bonus flow.
			UI3D.ChaseBonus.Hide();
			Input_QUALARA.unregisterTouch_Began( E_BeganReward );
		}
		#endregion
		
	}
	
}
