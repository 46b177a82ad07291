/*
 * Runs the ranked mode: it starts one of five maps, limits ranked plays to PlayAllTimes per
 * calendar day across all maps together, and charges DiamondPrice Jade for each play past that
 * limit. Load sets the shared mapType and passes through CheckTodayTimes, which counts a play and
 * calls LoadGame, or routes to PurPlayTimes and PurCallBack when the limit is reached. ReLoad and
 * ReStart replay from the result screen using mapType. It also keeps per-map best-time strings and
 * lock flags in persistent storage.
 */
using System;
using UnityEngine;

namespace FENRATRA
{
    public class Rank_FENRATRA
    {
        /// <summary>
        /// The numbering differs from the raid mode's MapType: here ChinaTown is 2, Mountain 3,
        /// EmeraldStar 4 and WestTown 5.
        /// </summary>
        public enum MapType
        {
            Unknow = 0,
            Forest = 1,
            ChinaTown = 2,
            Mountain = 3,
            EmeraldStar = 4,
            WestTown = 5,
            Count = 6
        }

        public enum ResultType
        {
            Unknow = 0,
            Over = 1,
            Count = 2,
        }

        public static ResultType resultType;
        private const string ForestKey = "rankForest";
        private const string MountainKey = "rankMountain";
        private const string ChinaTownKey = "rankChinaTown";
        private const string WestTownKey = "rankWestTown";
        private const string EmeraldStarKey = "rankEmeraldStar";
        private const string BestTime = "BestTime";
        private const string LockEnable = "LockEnable";
        public const int PlayAllTimes = 5;
        private const int DiamondPrice = 10;
        public static MapType mapType = MapType.Unknow;

        /// <summary>
        /// Ranked plays left today, clamped at 0; for example, 3 plays used gives 2 left.
        /// </summary>
        public static int CurrentLeftTimes
        {
            get
            {
                if (Rank_FENRATRA.PlayAllTimes - mCurrentDayUseTimes > 0)
                {
                    return Rank_FENRATRA.PlayAllTimes - mCurrentDayUseTimes;
                }
                return 0;
            }
        }
        public static int mCurrentDayUseTimes
        {
            get
            {
                // The argument plays no part: the count comes from one daily key shared by every
                // map.
                return GetPlayRankTimes(string.Empty);
            }
        }

        private const string ForBTimeKey = "rankForestBestTime";
        private const string MouBTimeKey = "rankMountainBestTime";
        private const string ChiBTimeKey = "rankChinaTownBestTime";
        private const string WesBTimeKey = "rankWestTownBestTime";
        private const string EmeBTimeKey = "rankEmeraldStarBestTime";
        private static string forBTime;
        /// <summary>
        /// Each of the five best-time properties reads its stored string on every get and writes it
        /// through on set; the value is kept as a string, not a number.
        /// </summary>
        public static string mForBTime
        {
            get
            {
                forBTime = Perfs_FENRATRA.GetString(Rank_FENRATRA.ForBTimeKey);
                return Rank_FENRATRA.forBTime;
            }

            set
            {
                Rank_FENRATRA.forBTime = value;
                Perfs_FENRATRA.SetString(Rank_FENRATRA.ForBTimeKey, Rank_FENRATRA.forBTime);
            }
        }

        private static string mouBTime;
        public static string mMouBTime
        {
            get
            {
                mouBTime = Perfs_FENRATRA.GetString(Rank_FENRATRA.MouBTimeKey);
                return Rank_FENRATRA.mouBTime;
            }

            set
            {
                Rank_FENRATRA.mouBTime = value;
                Perfs_FENRATRA.SetString(Rank_FENRATRA.MouBTimeKey, Rank_FENRATRA.mouBTime);
            }
        }

        private static string chiBTime;
        public static string mChiBTime
        {
            get
            {
                chiBTime = Perfs_FENRATRA.GetString(Rank_FENRATRA.ChiBTimeKey);
                return Rank_FENRATRA.chiBTime;
            }

            set
            {
                Rank_FENRATRA.chiBTime = value;
                Perfs_FENRATRA.SetString(Rank_FENRATRA.ChiBTimeKey, Rank_FENRATRA.chiBTime);
            }
        }

        private static string wesBTime;
        public static string mWesBTime
        {
            get
            {
                wesBTime = Perfs_FENRATRA.GetString(Rank_FENRATRA.WesBTimeKey);
                return Rank_FENRATRA.wesBTime;
            }

            set
            {
                Rank_FENRATRA.wesBTime = value;
                Perfs_FENRATRA.SetString(Rank_FENRATRA.WesBTimeKey, Rank_FENRATRA.wesBTime);
            }
        }

        private static string emeBTime;
        public static string mEmeBTime
        {
            get
            {
                emeBTime = Perfs_FENRATRA.GetString(Rank_FENRATRA.EmeBTimeKey);
                return Rank_FENRATRA.emeBTime;
            }

            set
            {
                Rank_FENRATRA.emeBTime = value;
                Perfs_FENRATRA.SetString(Rank_FENRATRA.EmeBTimeKey, Rank_FENRATRA.emeBTime);
            }
        }

        private const string ChiLockKey = "rankChinaTownLockEnable";
        private const string MouLockKey = "rankMountainLockEnable";
        private const string EmeLockKey = "rankEmeraldStarLockEnable";
        private const string WesLockKey = "rankWestTownLockEnable";
        private static bool chiLock;
        /// <summary>
        /// Each of the four lock flags is stored as 1 or 0. Any stored value other than 1 reads as
        /// false, and Forest has no flag.
        /// </summary>
        public static bool mChiLock
        {
            get
            {
                chiLock = Perfs_FENRATRA.GetInt(Rank_FENRATRA.ChiLockKey) == 1 ? true : false;
                return Rank_FENRATRA.chiLock;
            }

            set
            {
                Rank_FENRATRA.chiLock = value;
                Perfs_FENRATRA.SetInt(Rank_FENRATRA.ChiLockKey, Rank_FENRATRA.chiLock ? 1 : 0);
            }
        }

        private static bool mouLock;
        public static bool mMouLock
        {
            get
            {
                mouLock = Perfs_FENRATRA.GetInt(Rank_FENRATRA.MouLockKey) == 1 ? true : false;
                return Rank_FENRATRA.mouLock;
            }

            set
            {
                Rank_FENRATRA.mouLock = value;
                Perfs_FENRATRA.SetInt(Rank_FENRATRA.MouLockKey, Rank_FENRATRA.mouLock ? 1 : 0);
            }
        }

        private static bool emeLock;
        public static bool mEmeLock
        {
            get
            {
                emeLock = Perfs_FENRATRA.GetInt(Rank_FENRATRA.EmeLockKey) == 1 ? true : false;
                return Rank_FENRATRA.emeLock;
            }

            set
            {
                Rank_FENRATRA.emeLock = value;
                Perfs_FENRATRA.SetInt(Rank_FENRATRA.EmeLockKey, Rank_FENRATRA.emeLock ? 1 : 0);
            }
        }

        private static bool wesLock;
        public static bool mWesLock
        {
            get
            {
                wesLock = Perfs_FENRATRA.GetInt(Rank_FENRATRA.WesLockKey) == 1 ? true : false;
                return Rank_FENRATRA.wesLock;
            }

            set
            {
                Rank_FENRATRA.wesLock = value;
                Perfs_FENRATRA.SetInt(Rank_FENRATRA.WesLockKey, Rank_FENRATRA.wesLock ? 1 : 0);
            }
        }

        private static string currentMapKey;
        private static int currentMapIndex;
        /// <summary>
        /// Reflects the map most recently passed through CheckTodayTimes, which can differ from
        /// mapType if Load was given an index outside 1–5.
        /// </summary>
        public static MapType CurrentMap
        {
            get
            {
                return (MapType)Rank_FENRATRA.currentMapIndex;
            }
        }

        public static float playerCurrentMapUseTime;
        private static void Init()
        {
            Rank_FENRATRA.resultType = ResultType.Unknow;
        }
        public Rank_FENRATRA()
        {

        }

        /// <summary>
        /// Init clears resultType and mapType is set before dispatch, because ReLoad and ReStart
        /// later read mapType to replay the same map.
        /// </summary>
        public static void Load(int index)
        {
            Init();
            mapType = (MapType)index;
            switch (index)
            {
                case 1:
                    LoadForest();
                    break;
                case 2:
                    LoadChinaTown();
                    break;
                case 3:
                    LoadMountain();
                    break;
                case 4:
                    LoadEmeraldStar();
                    break;
                case 5:
                    LoadWestTown();
                    break;
            }
        }

        private static void LoadForest()
        {
            if (LoadMapEnable(ForestKey))
            {
                CheckTodayTimes(ForestKey);
            }
        }

        private static void LoadMountain()
        {
            if (LoadMapEnable(MountainKey))
            {
                CheckTodayTimes(MountainKey);
            }
        }

        private static void LoadChinaTown()
        {
            if (LoadMapEnable(ChinaTownKey))
            {
                CheckTodayTimes(ChinaTownKey);
            }
        }

        private static void LoadWestTown()
        {
            if (LoadMapEnable(WestTownKey))
            {
                CheckTodayTimes(WestTownKey);
            }
        }

        private static void LoadEmeraldStar()
        {
            if (LoadMapEnable(EmeraldStarKey))
            {
                CheckTodayTimes(EmeraldStarKey);
            }
        }

        /// <summary>
        /// Returns true for every key, so every ranked map can always be started.
        /// </summary>
        private static bool LoadMapEnable(string p_mapKey)
        {
            return true;
        }

        private static void CheckTodayTimes(string mapKey)
        {
            int index = 0;
            switch (mapKey)
            {
                case ForestKey:
                    index = 1;
                    break;
                case ChinaTownKey:
                    index = 2;
                    break;
                case MountainKey:
                    index = 3;
                    break;
                case EmeraldStarKey:
                    index = 4;
                    break;
                case WestTownKey:
                    index = 5;
                    break;
            }
            currentMapKey = mapKey;
            currentMapIndex = index;
            // Because the counter is shared, five plays on any mix of maps use up the day's free
            // plays.
            if (Rank_FENRATRA.GetPlayRankTimes(mapKey) < Rank_FENRATRA.PlayAllTimes)
            {
                SavePlayRankTimes(mapKey);
                LoadGame(index);
            }
            else
            {
                //limit,can use 10 diamond buy times
                PurPlayTimes(mapKey, index);
            }
        }

        /// <summary>
        /// Closes the ranking page first, then converts the 1-based map index to a zero-based arena
        /// index.
        /// </summary>
        public static void LoadGame(int index)
        {
            UIEV_Ranking.DisPage();
            LoadRankGame(index - 1);
        }

        private static void LoadRankGame(int areIndex)
        {
            string rankType = "RankMode,";
            Rank_FENRATRA.MapType mType = Rank_FENRATRA.MapType.Unknow;
            // Rebuilds the map from the arena index only to choose the analytics label, for
            // example "RankMode,Mountain" for arena 2.
            mType = (MapType)(areIndex + 1);
            Game_FENRATRA.GameType = Game_FENRATRA.PlayType.Free;
            // GameMode and the arena must be set before getData, which looks up the free-play data
            // by mode and arena index.
            Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Rank;
            UIEV_Quick.setArena(areIndex);
            Value_FENRATRA.Free.Current = Value_FENRATRA.Free.getData((int)Game_FENRATRA.GameMode, UIEV_Quick.getArena());
            Arena_FENRATRA.Current = Value_FENRATRA.Free.Current.Arena;
            Main_FENRATRA.Step = Main_FENRATRA.MainStep.Game_Enter;
            UIEV_FX.Fade_Begin();
            switch (mType)
            {
                case MapType.Forest:
                    rankType += "Forest";
                    break;
                case MapType.Mountain:
                    rankType += "Mountain";
                    break;
                case MapType.ChinaTown:
                    rankType += "ChinaTown";
                    break;
                case MapType.WestTown:
                    rankType += "WestTown";
                    break;
                case MapType.EmeraldStar:
                    rankType += "EmeraldStar";
                    break;
            }
            AndroidStatic.TalkingDataEventValue("ranktype", rankType);
        }

        /// <summary>
        /// When Jade is short, the purchase dialog is asked for the shortfall (price minus current
        /// Jade), and PurCallBack finishes the start.
        /// </summary>
        private static void PurPlayTimes(string p_MapKey, int p_idx)
        {
            if (Player_FENRATRA.me.Data.Jade >= DiamondPrice)
            {
                Player_FENRATRA.me.Data.Jade -= Rank_FENRATRA.DiamondPrice;
                Player_FENRATRA.me.Data.JadeSpend += Rank_FENRATRA.DiamondPrice;
                Rank_FENRATRA.SavePlayRankTimes(p_MapKey);
                LoadGame(p_idx);
                return;
            }
            UIEV_BuyD.Run(Rank_FENRATRA.DiamondPrice - Player_FENRATRA.me.Data.Jade, false, PurCallBack);
        }

        /// <summary>
        /// A cancelled purchase changes nothing. On success the full price is deducted and the map
        /// stored by CheckTodayTimes is counted and started.
        /// </summary>
        private static void PurCallBack(bool p_ok, int p_cnt)
        {
            if (p_ok == false)
            {
                return;
            }
            Player_FENRATRA.me.Data.Jade -= Rank_FENRATRA.DiamondPrice;
            Player_FENRATRA.me.Data.JadeSpend += Rank_FENRATRA.DiamondPrice;
            SavePlayRankTimes(currentMapKey);
            LoadGame(currentMapIndex);
        }

        /// <summary>
        /// Also serves as the purchase callback. Past the daily limit, a false p_ok ends it, enough
        /// Jade is deducted, and a shortfall opens the purchase dialog, which re-enters ReLoad to
        /// check again. Otherwise the replay is free.
        /// </summary>
        public static void ReLoad(bool p_ok, int p_cnt = 0)
        {
            if (Rank_FENRATRA.GetPlayRankTimes(string.Empty) >= Rank_FENRATRA.PlayAllTimes)
            {
                if (p_ok == false) { return; }
                if (Player_FENRATRA.me.Data.Jade >= DiamondPrice)
                {
                    Player_FENRATRA.me.Data.Jade -= DiamondPrice;
                    Player_FENRATRA.me.Data.JadeSpend += DiamondPrice;
                }
                else
                {
                    UIEV_BuyD.Run(DiamondPrice - Player_FENRATRA.me.Data.Jade, true, ReLoad);
                    return;
                }
                ReStart();
            }
            else
            {
                ReStart();
            }
        }

        /// <summary>
        /// Counts the replay on today's shared counter for any known mapType, clears resultType,
        /// logs "ReRankMode,&lt;map&gt;" and hands control to the result screen. With an Unknow
        /// mapType no play is counted.
        /// </summary>
        private static void ReStart()
        {
            string rankType = "ReRankMode,";
            switch (mapType)
            {
                case MapType.Forest:
                    SavePlayRankTimes(ForestKey);
                    rankType += "Forest";
                    break;
                case MapType.Mountain:
                    SavePlayRankTimes(MountainKey);
                    rankType += "Mountain";
                    break;
                case MapType.ChinaTown:
                    SavePlayRankTimes(ChinaTownKey);
                    rankType += "ChinaTown";
                    break;
                case MapType.WestTown:
                    SavePlayRankTimes(WestTownKey);
                    rankType += "WestTown";
                    break;
                case MapType.EmeraldStar:
                    SavePlayRankTimes(EmeraldStarKey);
                    rankType += "EmeraldStar";
                    break;
            }
            Init();
            AndroidStatic.TalkingDataEventValue("ranktype", rankType);
            UIEV_Result.BuyRaiderAgainCallBack();
        }

        public static int GetPlayRankTimes(string p_MapKey)
        {
            // The key is "Rank" plus the date, so the count restarts each calendar day.
            int times = Perfs_FENRATRA.GetInt("Rank" + GetNowTime());
            return times;
        }

        private static void SavePlayRankTimes(string p_MapKey)
        {
            // Read, increment, write on the shared key: one more ranked play is counted whichever
            // map is named.
            int times = GetPlayRankTimes(p_MapKey);
            times++;
            Perfs_FENRATRA.SetInt("Rank" + GetNowTime(), times);
        }

        /// <summary>
        /// Year followed by two-digit month and two-digit day, matching the daily key scheme of the
        /// raid mode.
        /// </summary>
        private static string GetNowTime()
        {
            string nowTime = string.Empty;
            nowTime += System.DateTime.Now.Year + string.Empty;
            nowTime += System.DateTime.Now.Month.ToString("00");
            nowTime += System.DateTime.Now.Day.ToString("00");
            return nowTime;
        }
    }
}
