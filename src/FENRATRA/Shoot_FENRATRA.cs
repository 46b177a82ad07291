using System;
using UnityEngine;

namespace FENRATRA
{
	// The chase mode (shoot the boss): its config, the plays of the day, the best times and the launch.
	// The race for boss N (uiAiIndex, 0..2) is the free-race row [mode Shoot][N].
	public class Shoot_FENRATRA
	{
		private const string PlayTimesKey = "shootPlayTimes";
		private const string BestTimeKey = "shootBestTime";
		private const int DiamondPrice = 10;

		// Free plays a day, per boss.
		public const int playTimes = 3;

		// The character driven in the chase (the black cat).
		public const int ShootBlackCatIndex = 3;

		// The boss chosen on the chase screen.
		public static int uiAiIndex;

		// Medal and star thresholds of the result: hit rates (hits / shots) and times taken (s).
		public const float hitslevel01 = 0.5f;
		public const float hitslevel02 = 0.8f;
		public const float useTimelevel02 = 20f;
		public const float useTimelevel03 = 40f;
		public const int useTimelevel02_one = 20;
		public const int useTimelevel02_bear = 25;
		public const int useTimelevel02_ape = 30;

		// The race: the boss's AI (a copy of its config, whose energy the missiles take), whether it runs,
		// the time left (s), the player's shots and the hits on the boss.
		public static ShootAI GameAI = new ShootAI();
		public static bool gameGo;
		public static float PlayerUseTime;
		public static int PlayerShootTimes;
		public static int AIShootedTimes;

		public enum PlayType
		{
			Unknown,
			OneEar,
			BearBoos,
			ApeDoctor,
		}

		public static PlayType playType
		{
			// Unknown is 0, so boss index 0..2 maps to OneEar..ApeDoctor. Any other index finds no
			// config in P_Reset.
			get { return (PlayType)(uiAiIndex + 1); }
		}

		// The fire button works while the chase runs.
		public static bool canShoot
		{
			get { return gameGo; }
		}

		// The time taken by the race (s).
		public static float PlayerTakeTime
		{
			// PlayerUseTime counts down from playercountTime (set in P_Reset), so time taken is
			// the count down minus the time left: 60 - 42 = 18 s.
			get { return playercountTime - PlayerUseTime; }
		}

		// Config: the player's missile cool down and the race's count down.
		public static int playerPC;
		public static int playercountTime;

		// Config: the three bosses' AI.
		public static ShootAI oneEar;
		public static ShootAI bearBoos;
		public static ShootAI apeDoctor;

		public static float mOneBestTime
		{
			get { return Perfs_FENRATRA.GetFloat(BestTimeKey + 0); }
			set { Perfs_FENRATRA.SetFloat(BestTimeKey + 0, value); }
		}
		public static float mBearBestTime
		{
			get { return Perfs_FENRATRA.GetFloat(BestTimeKey + 1); }
			set { Perfs_FENRATRA.SetFloat(BestTimeKey + 1, value); }
		}
		public static float mApeBestTime
		{
			get { return Perfs_FENRATRA.GetFloat(BestTimeKey + 2); }
			set { Perfs_FENRATRA.SetFloat(BestTimeKey + 2, value); }
		}

		// Plays of boss p_idx today.
		public static int GetPlayShootTimes(int p_idx)
		{
			return Perfs_FENRATRA.GetInt(P_Key(p_idx));
		}

		// Starts the race against the chosen boss: free for the first plays of the day, then for diamonds.
		public static void StartGo()
		{
			// The count is read before P_Go raises it. With playTimes 3, plays 1..3 of the day are
			// free and the 4th costs DiamondPrice.
			if (GetPlayShootTimes(uiAiIndex) < playTimes)
			{
				P_Go();
				return;
			}
			if (Player_FENRATRA.me.Data.Jade >= DiamondPrice)
			{
				P_Pay();
				return;
			}
			// Asks to buy only the shortfall: with 7 diamonds, 3 more. The race starts only when
			// the purchase succeeds.
			UIEV_BuyD.Run(DiamondPrice - Player_FENRATRA.me.Data.Jade, false, delegate(bool p_ok, int p_cnt) {
				if (p_ok)
				{
					P_Pay();
				}
			});
		}

		// "Again" on the result: the same boss once more, for diamonds past the free plays (p_ok false: the purchase failed).
		public static void ReLoad(bool p_ok, int p_cnt = 0)
		{
			// Past the free plays, a failed purchase ends here. ReLoad is its own purchase
			// callback, so the diamonds are checked again after buying.
			if (GetPlayShootTimes(uiAiIndex) >= playTimes)
			{
				if (!p_ok)
				{
					return;
				}
				if (Player_FENRATRA.me.Data.Jade < DiamondPrice)
				{
					UIEV_BuyD.Run(DiamondPrice - Player_FENRATRA.me.Data.Jade, true, ReLoad);
					return;
				}
				Player_FENRATRA.me.Data.Jade -= DiamondPrice;
				Player_FENRATRA.me.Data.JadeSpend += DiamondPrice;
			}
			// The play is counted before the race is reset, in the same order as P_Go.
			Perfs_FENRATRA.SetInt(P_Key(uiAiIndex), GetPlayShootTimes(uiAiIndex) + 1);
			P_Reset();
			UIEV_Result.BuyShootAgainCallBack();
		}

		// Gives back the character selected before the chase (UIEV_Main keeps it).
		public static void RecoveryChara()
		{
			Player_FENRATRA.me.Data.Selected = Perfs_FENRATRA.GetInt(UIEV_Main.BeforeShootChara);
		}

		// End of the race: the end camera of the chase holds the input.
		public static void ShootEndCreatCam()
		{
			// Only the chase mode holds the input. Other modes leave the flag as it is.
			if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot)
			{
				ShootEndCameras.DonControlGame = true;
			}
		}

		private static void P_Reset()
		{
			ShootAI cfg = null;
			switch (playType)
			{
				case PlayType.OneEar: cfg = oneEar; break;
				case PlayType.BearBoos: cfg = bearBoos; break;
				case PlayType.ApeDoctor: cfg = apeDoctor; break;
			}
			// The race gets a copy, so the missiles take energy from it and not from the config.
			// With no config, the AI has all fields at zero.
			GameAI = null == cfg ? new ShootAI() : cfg.Copy();
			gameGo = false;
			// The count down starts full for each race.
			PlayerUseTime = playercountTime;
			PlayerShootTimes = 0;
			AIShootedTimes = 0;
		}

		private static void P_Pay()
		{
			Player_FENRATRA.me.Data.Jade -= DiamondPrice;
			Player_FENRATRA.me.Data.JadeSpend += DiamondPrice;
			P_Go();
		}

		private static void P_Go()
		{
			Perfs_FENRATRA.SetInt(P_Key(uiAiIndex), GetPlayShootTimes(uiAiIndex) + 1);
			P_Reset();
			UIEV_Chase.isGo = true;
			Game_FENRATRA.GameType = Game_FENRATRA.PlayType.Free;
			// The mode is set before the free-race row is read, because that row is looked up by
			// mode and boss.
			Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Shoot;
			Value_FENRATRA.Free.Current = Value_FENRATRA.Free.getData((int)Game_FENRATRA.GameMode, uiAiIndex);
			Arena_FENRATRA.Current = Value_FENRATRA.Free.Current.Arena;
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Game_Enter;
			UIEV_FX.Fade_Begin();
		}

		private static string P_Key(int p_idx)
		{
			// The count is keyed by boss and local day, so each new day starts at zero plays: boss
			// 1 reads "shootPlayTimes1_" plus the yyyyMMdd date.
			return PlayTimesKey + p_idx + "_" + DateTime.Now.ToString("yyyyMMdd");
		}

		public class ShootAI
		{
			public int trackIndex;
			public int initPos;
			public int laneFre;
			public int raceAdd;
			public int disMin;
			public int disMax;
			public int energy;

			public ShootAI Copy()
			{
				// Every field is an int, so this shallow clone copies the whole config.
				return (ShootAI)MemberwiseClone();
			}
		}
	}
}
