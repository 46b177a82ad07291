/*
 * Tracks a daily streak of consecutive logins and pays a reward for it. Login runs once while the
 * main menu loads: it compares today's day-of-year with the stored one and then leaves the streak
 * alone, extends it, or restarts it at 1. Check then pays gold and a random item from the config
 * tables, indexed by the streak length capped at Max, queues an Obtain message and logs a
 * statistics event. Both work on the player's ContinuousLoginDay, ContinuousLoginTimes and
 * ContinuousLoginReceived fields, and a reward is owed while Received is below Times.
 */
using UnityEngine;
using System;
using System.Linq;

namespace FENRATRA {
	// 連續登入獎勵
	public class Login_Continuous_FENRATRA {
		/// <summary>
		/// Streak length at which the reward stops growing; longer streaks reuse the last table
		/// entry.
		/// </summary>
		public const int Max = 5;

		/// <summary>
		/// True once the claimed count has caught up with the streak; while it is false and the
		/// tutorial is off, Main_Enter opens the sign-in page instead of the main page.
		/// </summary>
		public static bool isSigned { get { return Player_FENRATRA.me.Data.ContinuousLoginReceived >= Player_FENRATRA.me.Data.ContinuousLoginTimes; } }

		// 簽到
		public static void Login() {
			DateTime now = DateTime.Now;
			int day = now.DayOfYear;
			int year = now.Year;
			// Outside master builds, a non-zero configured Year or DayOfYear replaces the real
			// value, so streak changes can be tested without waiting for real days.
			if (false == GameCfg_FENRATRA.Version.isMaster) {
				// 非Master版，使用假日期測試
				if (GameCfg_FENRATRA.LoginBonus.Continuous.Year != 0) {
					year = GameCfg_FENRATRA.LoginBonus.Continuous.Year;
				}
				if (GameCfg_FENRATRA.LoginBonus.Continuous.DayOfYear != 0) {
					day = GameCfg_FENRATRA.LoginBonus.Continuous.DayOfYear;
				}
			}
			// first login
			if (Player_FENRATRA.me.Data.LoginTime == 0) {
				// A zero LoginTime marks a player who has never logged in, so the streak starts at
				// 1 on today. LoginTime is also the timestamp that the special login measures its
				// interval from.
				Player_FENRATRA.me.Data.LoginTime = now.Ticks;
				Player_FENRATRA.me.Data.ContinuousLoginDay = day;
				Player_FENRATRA.me.Data.ContinuousLoginTimes = 1;
				return;
			}
			// Already sign
			if (day == Player_FENRATRA.me.Data.ContinuousLoginDay) {
				// Only the day-of-year is stored, so any login whose day matches the stored day
				// counts as already signed and changes nothing.
				Debug_FENRATRA.Log("already sign.");
				return;
			}

			bool is_continuous = (day == Player_FENRATRA.me.Data.ContinuousLoginDay + 1);
			// On day 1 of a year the streak continues only if the stored day was the last day of
			// the previous year. Example: a stored 366 and 1 January after a leap year gives days
			// = 366, so the streak goes on; a stored 365 then would break it.
			if (false == is_continuous && day == 1) {
				int days; // previous year total days
				int last_year = year - 1;
				if ((last_year % 4 == 0 && last_year % 100 != 0) || (last_year % 400 == 0)) { // leap year
					days = 366;
				}
				else {
					days = 365;
				}
				if (days == Player_FENRATRA.me.Data.ContinuousLoginDay) { // 創建以來時間的天數(1,2,3, ... 365, 366, 1, 2)
					is_continuous = true;
				}
			}
			// continuous sign
			if (is_continuous) {
				Debug_FENRATRA.Log("continuous sign: " + Player_FENRATRA.me.Data.ContinuousLoginDay + " -> " + day);
				// Moving the stored day forward makes a later login on the same day take the
				// already-signed branch.
				Player_FENRATRA.me.Data.ContinuousLoginDay = day;
				Player_FENRATRA.me.Data.ContinuousLoginTimes++;
			}
			// break continuous sign (a day skipped, or a new year after one)
			else {
				Debug_FENRATRA.Log("break continuous sign: " + Player_FENRATRA.me.Data.ContinuousLoginDay + " < " + day);
				// Any gap restarts the streak at 1 and clears the claimed count, so the day-1
				// reward is owed again.
				Player_FENRATRA.me.Data.ContinuousLoginDay = day;
				Player_FENRATRA.me.Data.ContinuousLoginTimes = 1;
				Player_FENRATRA.me.Data.ContinuousLoginReceived = 0;
			}
		}

		// 檢查連續登入獎勵
		public static bool Check(out bool p_chase) {
			bool is_bonus = false;

			p_chase = false;
			// A reward is paid only while claims lag the streak; this method does not raise
			// ContinuousLoginReceived itself.
			if (Player_FENRATRA.me.Data.ContinuousLoginReceived < Player_FENRATRA.me.Data.ContinuousLoginTimes) {
				// 簽到獎勵籌碼.
				int cnt = Player_FENRATRA.me.Data.ContinuousLoginTimes;
				// Clamp the streak to 1..Max and then make it a zero-based table index: a streak
				// of 7 becomes 5 and then index 4, and a streak of 0 becomes 1 and then index 0.
				if (cnt >= Login_Continuous_FENRATRA.Max) {
					cnt = Login_Continuous_FENRATRA.Max;
				}
				if (cnt <= 0) {
					cnt = 1;
				}
				--cnt;

				// 獎勵類型(隨機).
				MessageBonusType_FENRATRA item;
				// Unity's Random.value spans 0 to 1 inclusive, so the product truncates to 0..3
				// or, at exactly 1, to 4, which lands in default together with 3.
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
				int bonus_gold;
				int bonus_item;
				// An index past the item table pays nothing and skips the gold credit and the
				// statistics event, but the message below is still queued with zero amounts.
				if (cnt >= GameCfg_FENRATRA.LoginBonus.Continuous.Ary_Bonus_Item.Length) {
					Debug_FENRATRA.LogError("continuous login bonus table empty.");
					bonus_gold = 0;
					bonus_item = 0;
				}
				else {
					// 金錢.
					bonus_gold = GameCfg_FENRATRA.LoginBonus.Continuous.Ary_Bonus_Gold[cnt];
					// 道具.
					bonus_item = GameCfg_FENRATRA.LoginBonus.Continuous.Ary_Bonus_Item[cnt];
					Player_FENRATRA.me.Data.Gold += bonus_gold;

					// 連續簽到獎勵統計
					string bonusA = "SignReward,";
					// The event text is the one-based day, the gold amount or AnEar, the item name
					// and the item amount; index 2 with 300 gold and 2 boosts gives
					// SignReward,3-300-Boost-2.
					bonusA += (cnt + 1) + "-";
					if (bonus_gold == 0) {
						bonusA += "AnEar-";
						UIEV_Sign.mSignAnEar = 1;
					} else {
						bonusA += bonus_gold + "-";
					}
					switch (item) {
					case MessageBonusType_FENRATRA.Boost:
						bonusA += "Boost-";
						Player_FENRATRA.me.Boost.Count += bonus_item;
						break;
					case MessageBonusType_FENRATRA.Missile:
						bonusA += "Missile-";
						Player_FENRATRA.me.Missile.Count += bonus_item;
						break;
					case MessageBonusType_FENRATRA.Shield:
						bonusA += "Shield-";
						Player_FENRATRA.me.Shield.Count += bonus_item;
						item = MessageBonusType_FENRATRA.Shield;
						break;
					case MessageBonusType_FENRATRA.Stealth:
						bonusA += "Stealth-";
						Player_FENRATRA.me.Stealth.Count += bonus_item;
						item = MessageBonusType_FENRATRA.Stealth;
						break;
					}
					bonusA += bonus_item + "";
					AndroidStatic.TalkingDataEventValue("signreward", bonusA);

				}

				// At index 1 (the second streak day), while Role[2] is not usable, the message
				// shows one C0002 instead of the gold and p_chase reports it; the gold was still
				// credited above. Every other case shows the gold and the item.
				if (Player_FENRATRA.me.Role[2].Usable || cnt != 1) {
					// The four objects form two type/amount pairs, which MessageData turns into
					// two bonus slots.
					Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Obtain, new object[] { MessageBonusType_FENRATRA.Gold, bonus_gold, item, bonus_item }));
				}
				else {
					Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Obtain, new object[] { MessageBonusType_FENRATRA.C0002, 1, item, bonus_item }));
					p_chase = true;
				}

				is_bonus = true;
			}

			return is_bonus;
		}
	}
}
