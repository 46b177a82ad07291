/*
 * Counts returns to the game that are at least a configured interval apart and shows an item
 * reward for each of the first Max counts. Login runs during main-menu loading after the
 * continuous login has set LoginTime, and it bumps SpecialLoginTimes. Check turns the clamped
 * count into a table index, queues an Obtain_Login_SP message with a random item once per index,
 * and resets the count after it reaches Max.
 */
using UnityEngine;
using System;
using System.Linq;

namespace FENRATRA {
	// 特殊登入獎勵
	public class Login_Special_FENRATRA {
		public const int Max = 3;

		// 簽到
		public static void Login() {
			DateTime now = DateTime.Now;
			// LoginTime holds ticks. A first-ever login has just set it, so the elapsed time is
			// near zero and no count is added when Interval is positive.
			Double seconds = (now - new DateTime(Player_FENRATRA.me.Data.LoginTime)).TotalSeconds;
			if (seconds < GameCfg_FENRATRA.LoginBonus.Special.Interval) {
				return;
			}

			Player_FENRATRA.me.Data.LoginTime = now.Ticks;
			Player_FENRATRA.me.Data.SpecialLoginTimes++;
		}

		/// <summary>
		/// One flag per table index, held in static memory and never cleared in this class, so each
		/// index queues its popup at most once while the process runs.
		/// </summary>
		private static bool[] m_Ary_Checked = new bool[Login_Special_FENRATRA.Max];

		// 檢查特殊登入獎勵
		public static void Check() {
			MessageBonusType_FENRATRA item;

			int cnt = Player_FENRATRA.me.Data.SpecialLoginTimes;
			if (cnt > Login_Special_FENRATRA.Max) {
				cnt = Login_Special_FENRATRA.Max;
			}
			if (cnt <= 0) {
				return;
			}
			int idx = cnt - 1;
			if (false == m_Ary_Checked[idx]) {
				m_Ary_Checked[idx] = true;

				// 獎勵類型(隨機).
				switch ((int)(UnityEngine.Random.value * 4.0f)) {
				case 0:
					item = MessageBonusType_FENRATRA.Boost;
					break;
				case 1:
					item = MessageBonusType_FENRATRA.Missile;
					break;
				case 2:
					item = MessageBonusType_FENRATRA.Shield;
					break;
				default:
					item = MessageBonusType_FENRATRA.Stealth;
					break;
				}

				// 獎勵數量.
				int bonus_item;
				if (idx >= GameCfg_FENRATRA.LoginBonus.Special.Ary_Bonus_Item.Length) {
					Debug_FENRATRA.LogError("special login bonus table empty.");
					bonus_item = 0;
				}
				else {
					bonus_item = GameCfg_FENRATRA.LoginBonus.Special.Ary_Bonus_Item[idx];
				}

				// 完成彈框.
				Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Obtain_Login_SP, new object[] { item, bonus_item }));
			}

			// Resetting after the Max-th count starts a new cycle; the flags above still block
			// repeat popups.
			if (Player_FENRATRA.me.Data.SpecialLoginTimes >= Login_Special_FENRATRA.Max) {
				// Already done.
				Player_FENRATRA.me.Data.SpecialLoginTimes = 0;
			}
		}
	}
}
