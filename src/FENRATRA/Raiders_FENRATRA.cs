/*
 * Runs the daily raid mode over five maps. It unlocks each map by the days elapsed since a stored
 * open date, counts plays per map per calendar day in persistent storage, and charges DiamondPrice
 * Jade for every play beyond PlayTimesByDay in a day. Load picks a map, LoadMapEnable checks the
 * unlock, and CheckTodayTimes either counts a free play or hands off to PurPlayTimes; both paths
 * end in LoadGame, which sets the shared mapType. Replays from the result screen go through ReLoad
 * and ReStart using that same mapType, while talkCoinsNums feeds the star ratings and CheckResult
 * drives the final countdown display.
 */
using System;
using UnityEngine;

namespace FENRATRA
{
    public class Raiders_FENRATRA
    {
        /// <summary>
        /// Progress through the raid tutorial, stored as its int value under RaiderTutorialKey.
        /// </summary>
        public enum RaiderTutorialStep
        {
            Unknown,
            UnLock,
            TurForce,
            Over,
            Count
        }

        public static bool AllowPushSuperBlackCat = true;
        public static bool AllowPushBlackCat = false;
        private const string ForestKey = "raidersForest";
        private const string MountainKey = "raidersMountain";
        private const string ChinaTownKey = "raidersChinaTown";
        private const string WestTownKey = "raidersWestTown";
        private const string EmeraldStarKey = "raidersEmeraldStar";
        /// <summary>
        /// Storage key for the date string written by RecordOpen and RecordOpenPur; the day count
        /// that unlocks each map is measured from this date.
        /// </summary>
        private const string RaidersOpenTime = "raidersopentime";
        private const string RaiderTutorialKey = "RaiderTutorialKey";
        /// <summary>
        /// Free plays per map per calendar day; the play that would take the count to this value or
        /// beyond costs DiamondPrice Jade instead.
        /// </summary>
        private const int PlayTimesByDay = 2;
        private const int DiamondPrice = 10;

        private static string raidersOpenTime;
        /// <summary>
        /// The getter reads storage again on every access, so the backing field only mirrors the
        /// last value read or written.
        /// </summary>
        public static string mRaidersOpenTIme
        {
            get
            {
                raidersOpenTime = Perfs_FENRATRA.GetString(Raiders_FENRATRA.RaidersOpenTime);
                return Raiders_FENRATRA.raidersOpenTime;
            }

            set
            {
                Raiders_FENRATRA.raidersOpenTime = value;
                Perfs_FENRATRA.SetString(Raiders_FENRATRA.RaidersOpenTime, Raiders_FENRATRA.raidersOpenTime);
            }
        }

        private static int raiderTutorialStep;
        public static RaiderTutorialStep mRaiderTutorialStep
        {
            get
            {
                // The stored int is cast to the enum without a range check, so any stored number
                // comes back as that raw enum value.
                Raiders_FENRATRA.raiderTutorialStep = Perfs_FENRATRA.GetInt(RaiderTutorialKey);
                return (RaiderTutorialStep)Raiders_FENRATRA.raiderTutorialStep;
            }
            set
            {
                Raiders_FENRATRA.raiderTutorialStep = (int)value;
                Perfs_FENRATRA.SetInt(RaiderTutorialKey, Raiders_FENRATRA.raiderTutorialStep);
            }
        }

        public enum MapType
        {
            Unknow = 0,
            Forest = 1,
            Mountain = 2,
            ChinaTown = 3,
            WestTown = 4,
            EmeraldStar = 5,
            Count = 6
        }

        public static MapType mapType = MapType.Unknow;
        /// <summary>
        /// Time limit per map, indexed by the MapType value; index 0 serves Unknow.
        /// </summary>
        public static int[] MapTime = new int[] { 0, 65, 65, 60, 95, 95 };
        public static int CurrentTimeLimit
        {
            // Reads from the shared mapType, which LoadGame sets, so the value only reflects the
            // map most recently started.
            get { return MapTime[(int)mapType]; }
        }

        public static int ThisGameCoinTotalNums;
        public static int ThisGameCoinGetNums;
        public static float playerUseTime;
        public const int StandardStar01 = 20000;
        public const int StandardStar02 = 35000;

        /// <summary>
        /// index is 1-based and matches MapType (1 = Forest … 5 = EmeraldStar); any other value
        /// does nothing.
        /// </summary>
        public static void Load(int index)
        {
            switch (index)
            {
                case 1:
                    LoadForest();
                    break;
                case 2:
                    LoadMountain();
                    break;
                case 3:
                    LoadChinaTown();
                    break;
                case 4:
                    LoadWestTown();
                    break;
                case 5:
                    LoadEmeraldStar();
                break;
            }
        }

        public static void LoadForest()
        {
            // A map that is not yet unlocked is ignored silently; no message is raised here.
            if (LoadMapEnable(ForestKey))
            {
                CheckTodayTimes(ForestKey);
            }
        }

        public static void LoadMountain()
        {
            if (LoadMapEnable(MountainKey))
            {
                CheckTodayTimes(MountainKey);
            }
        }

        public static void LoadChinaTown()
        {
            if (LoadMapEnable(ChinaTownKey))
            {
                CheckTodayTimes(ChinaTownKey);
            }
        }

        public static void LoadWestTown()
        {
            if (LoadMapEnable(WestTownKey))
            {
                CheckTodayTimes(WestTownKey);
            }
        }

        public static void LoadEmeraldStar()
        {
            if (LoadMapEnable(EmeraldStarKey))
            {
                CheckTodayTimes(EmeraldStarKey);
            }
        }

        /// <summary>
        /// Remembered so that PurCallBack, which runs later after a purchase dialog, knows which
        /// map to charge for and start.
        /// </summary>
        private static string currentMapKey;
        private static int currentMapIndex;
        private static void CheckTodayTimes(string mapKey)
        {
            int index = 0;
            switch (mapKey)
            {
                case ForestKey:
                    index = 1;
                    break;
                case MountainKey:
                    index = 2;
                    break;
                case ChinaTownKey:
                    index = 3;
                    break;
                case WestTownKey:
                    index = 4;
                    break;
                case EmeraldStarKey:
                    index = 5;
                    break;
            }
            currentMapKey = mapKey;
            currentMapIndex = index;
            // Example: with PlayTimesByDay at 2, counts of 0 and 1 give free plays, and from the
            // third start of the day on each play is bought.
            if (Raiders_FENRATRA.GetPlayRaidersTimes(mapKey) < PlayTimesByDay)
            {
                SavePlayRaidersTimes(mapKey);
                LoadGame(index);
            }
            else
            {
                //limit,can use 10 diamond buy times
                PurPlayTimes(mapKey, index);
            }
        }

        /// <summary>
        /// Reports whether the next play on a 1-based map index would cost Jade; indexes outside
        /// 1–5 give false.
        /// </summary>
        public static bool GetDiamondEnable(int mapIndex)
        {
            switch (mapIndex)
            {
                case 1:
                    return PurDiamondEnable(ForestKey);
                case 2:
                    return PurDiamondEnable(MountainKey);
                case 3:
                    return PurDiamondEnable(ChinaTownKey);
                case 4:
                    return PurDiamondEnable(WestTownKey);
                case 5:
                    return PurDiamondEnable(EmeraldStarKey);
                default:
                    return false;
            }
        }

        private static bool PurDiamondEnable(string mapKey)
        {
            if (Raiders_FENRATRA.GetPlayRaidersTimes(mapKey) < PlayTimesByDay)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// When Jade is short, the purchase dialog is asked for the shortfall; for example, 4 Jade
        /// on hand requests 6. The play is then counted and started in PurCallBack.
        /// </summary>
        private static void PurPlayTimes(string p_MapKey, int p_idx)
        {
            if (Player_FENRATRA.me.Data.Jade >= DiamondPrice)
            {
                Player_FENRATRA.me.Data.Jade -= Raiders_FENRATRA.DiamondPrice;
                Player_FENRATRA.me.Data.JadeSpend += Raiders_FENRATRA.DiamondPrice;
                Raiders_FENRATRA.SavePlayRaidersTimes(p_MapKey);
                LoadGame(p_idx);
                return;
            }
            // The call to UIEV_BuyD.Run returns at once; the deduction and the play count are left
            // to PurCallBack.
            UIEV_BuyD.Run(Raiders_FENRATRA.DiamondPrice - Player_FENRATRA.me.Data.Jade, false, PurCallBack);
        }

        /// <summary>
        /// A cancelled purchase (p_ok false) leaves the count and Jade untouched. On success it
        /// deducts the full price, on the assumption that the purchase brought Jade up to it.
        /// </summary>
        private static void PurCallBack(bool p_ok, int p_cnt)
        {
            if (p_ok == false)
            {
                return;
            }
            Player_FENRATRA.me.Data.Jade -= Raiders_FENRATRA.DiamondPrice;
            Player_FENRATRA.me.Data.JadeSpend += Raiders_FENRATRA.DiamondPrice;
            SavePlayRaidersTimes(currentMapKey);
            LoadGame(currentMapIndex);
        }

        public static int talkCoinsNums;

        /// <summary>
        /// Resets the coin tally and sets mapType before the load, because CurrentTimeLimit and the
        /// analytics label in LoadRaidersGame both read mapType.
        /// </summary>
        public static void LoadGame(int index)
        {
            Raiders_FENRATRA.talkCoinsNums = 0;
            mapType = (MapType)index;
            // Arenas are zero-based, so map 1 (Forest) becomes arena 0.
            LoadRaidersGame(index - 1);
        }

        private static void LoadRaidersGame(int areIndex)
        {
            // The analytics label combines the mode with the map name, for example
            // "RaidersMode,Forest"; for Unknow only the prefix is sent.
            string raidersType = "RaidersMode,";
            UIEV_Deposer.isGo = true;
            // GameMode and the arena must be set before getData, which looks up the free-play data
            // by mode and arena index.
            Game_FENRATRA.GameType = Game_FENRATRA.PlayType.Free;
            Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Raiders;
            UIEV_Quick.setArena(areIndex);
            Value_FENRATRA.Free.Current = Value_FENRATRA.Free.getData((int)Game_FENRATRA.GameMode, UIEV_Quick.getArena());
            Arena_FENRATRA.Current = Value_FENRATRA.Free.Current.Arena;
            Main_FENRATRA.Step = Main_FENRATRA.MainStep.Game_Enter;
            UIEV_FX.Fade_Begin();
            switch (mapType)
            {
                case MapType.Forest:
                    raidersType += "Forest";
                    break;
                case MapType.Mountain:
                    raidersType += "Mountain";
                    break;
                case MapType.ChinaTown:
                    raidersType += "ChinaTown";
                    break;
                case MapType.WestTown:
                    raidersType += "WestTown";
                    break;
                case MapType.EmeraldStar:
                    raidersType += "EmeraldStar";
                    break;
            }
            AndroidStatic.TalkingDataEventValue("raiderstype", raidersType);
        }

        /// <summary>
        /// Repeats the data and arena lookup that LoadRaidersGame does, using whatever GameMode and
        /// arena are current.
        /// </summary>
        private static void LoadValue()
        {
            int mode = (int)Game_FENRATRA.GameMode;
            Value_Free_FENRATRA.FreeData data = Value_FENRATRA.Free.getData(mode, UIEV_Quick.getArena());
            Value_FENRATRA.Free.Current = data;
            Arena_FENRATRA.Current = data.Arena;
        }

        /// <summary>
        /// Replays the current mapType from the result screen. It also serves as the UIEV_BuyD
        /// callback, so p_cnt defaults for direct calls. Past the daily limit, a false p_ok ends
        /// it, enough Jade is deducted, and a shortfall opens the purchase dialog with ReLoad as
        /// the callback, which then checks the count and Jade again. Below the limit it replays for
        /// free. An Unknow mapType does nothing.
        /// </summary>
        public static void ReLoad(bool p_ok, int p_cnt = 0)
        {
            switch (mapType)
            {
                case MapType.Forest:
                    if (Raiders_FENRATRA.GetPlayRaidersTimes(ForestKey) >= PlayTimesByDay)
                    {
                        if (p_ok == false) { return; }
                        if (Player_FENRATRA.me.Data.Jade >= DiamondPrice)
                        {
                            Player_FENRATRA.me.Data.Jade -= DiamondPrice;
                            Player_FENRATRA.me.Data.JadeSpend += DiamondPrice;
                        }
                        else
                        {
                            // Returning here matters: the replay happens only when the purchase
                            // dialog calls back into ReLoad.
                            UIEV_BuyD.Run(DiamondPrice - Player_FENRATRA.me.Data.Jade, true, ReLoad);
                            return;
                        }
                        ReStart();
                    }
                    else
                    {
                        ReStart();
                    }
                    break;
                case MapType.Mountain:
                    if (Raiders_FENRATRA.GetPlayRaidersTimes(MountainKey) >= PlayTimesByDay)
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
                    break;
                case MapType.ChinaTown:
                    if (Raiders_FENRATRA.GetPlayRaidersTimes(ChinaTownKey) >= PlayTimesByDay)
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
                    break;
                case MapType.WestTown:
                    if (Raiders_FENRATRA.GetPlayRaidersTimes(WestTownKey) >= PlayTimesByDay)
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
                    break;
                case MapType.EmeraldStar:
                    if (Raiders_FENRATRA.GetPlayRaidersTimes(EmeraldStarKey) >= PlayTimesByDay)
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
                    break;
            }
        }
        /// <summary>
        /// ReStarted Addtimes
        /// </summary>
        private static void ReStart()
        {
            // Counts the replay against today's total for the current map, clears the coin tally,
            // logs a "ReRaiderMode,<map>" event and hands control to the result screen. With an
            // Unknow mapType no play is counted.
            string raidersType = "ReRaiderMode,";
            switch (mapType)
            {
                case MapType.Forest:
                    SavePlayRaidersTimes(ForestKey);
                    raidersType += "Forest";
                    break;
                case MapType.Mountain:
                    SavePlayRaidersTimes(MountainKey);
                    raidersType += "Mountain";
                    break;
                case MapType.ChinaTown:
                    SavePlayRaidersTimes(ChinaTownKey);
                    raidersType += "ChinaTown";
                    break;
                case MapType.WestTown:
                    SavePlayRaidersTimes(WestTownKey);
                    raidersType += "WestTown";
                    break;
                case MapType.EmeraldStar:
                    SavePlayRaidersTimes(EmeraldStarKey);
                    raidersType += "EmeraldStar";
                    break;
            }
            ResetShoot();
            AndroidStatic.TalkingDataEventValue("raiderstype", raidersType);
            UIEV_Result.BuyRaiderAgainCallBack();
        }

        private static void ResetShoot()
        {
            Raiders_FENRATRA.talkCoinsNums = 0;
        }

        /// <summary>
        /// Both Record methods store today's date through DateTime.ToString, which uses the current
        /// culture; GetDate later parses it back. Calling either one again moves the unlock
        /// schedule forward to today.
        /// </summary>
        public static void RecordOpenPur()
        {
            Raiders_FENRATRA.mRaidersOpenTIme = DateTime.Now.Date.ToString();
        }
        public static void RecordOpen()
        {
            Raiders_FENRATRA.mRaidersOpenTIme = DateTime.Now.Date.ToString();
            // Unlike RecordOpenPur, this also moves the tutorial to UnLock.
            Raiders_FENRATRA.mRaiderTutorialStep = RaiderTutorialStep.UnLock;
        }

        /// <summary>
        /// Rates talkCoinsNums divided by 10 (integer division) against three ascending thresholds.
        /// For example, with 25000 coins and thresholds 1000, 2000 and 3000, the value 2500 gives 2
        /// stars. The result is 0 to 3.
        /// </summary>
        public static int GetStarNums(int star01, int star02, int star03)
        {
            int star = 0;
            int currentTotalCoins = talkCoinsNums / 10;
            if (currentTotalCoins < star01)
            {
                star = 0;
            }
            else if (currentTotalCoins >= star01 && currentTotalCoins < star02)
            {
                star = 1;
            }
            else if (currentTotalCoins >= star02 && currentTotalCoins < star03)
            {
                star = 2;
            }
            else if (currentTotalCoins >= star03)
            {
                star = 3;
            }
            return star;
        }

        /// <summary>
        /// Rates the raw talkCoinsNums against StandardStar01 and StandardStar02. The result is 1
        /// to 3 and never 0; for example, 19999 gives 1, 20000 gives 2 and 35000 gives 3.
        /// </summary>
        public static int GetStarNums()
        {
            int star = 0;
            if (talkCoinsNums < Raiders_FENRATRA.StandardStar01)
            {
                star = 1;
            }
            else if (talkCoinsNums >= Raiders_FENRATRA.StandardStar01 && talkCoinsNums < Raiders_FENRATRA.StandardStar02)
            {
                star = 2;
            }
            else
            {
                star = 3;
            }
            return star;
        }

        /// <summary>
        /// Days still to wait before a map unlocks, clamped at 0. For example, EmeraldStar needs 3
        /// days, so one day after opening it returns 2.
        /// </summary>
        public static int GetLeftDays(string p_mapKey)
        {
            int days = 0;
            days = GetNeedDays(p_mapKey) - (System.DateTime.Now.Date - GetDate(mRaidersOpenTIme)).Days;
            if (days < 0)
            {
                return 0;
            }
            return days;
        }

        /// <summary>
        /// It tries the current culture first and then the invariant culture. A string that parses
        /// in neither (including an empty one) counts as today, so no days have elapsed.
        /// </summary>
        public static DateTime GetDate(string p_date)
        {
            DateTime date;
            if (DateTime.TryParse(p_date, out date) || DateTime.TryParse(p_date, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
            {
                return date;
            }
            return DateTime.Now.Date;
        }

        private static bool LoadMapEnable(string p_mapKey)
        {
            // With no open date recorded, every map stays locked, including those that need 0
            // days.
            if (mRaidersOpenTIme == String.Empty)
            {
                return false;
            }
            // Compares calendar days, not elapsed hours. For example, if ChinaTown needs 1 day, it
            // opens at the first midnight after the open date.
            if ((System.DateTime.Now.Date - GetDate(mRaidersOpenTIme)).Days >= GetNeedDays(p_mapKey))
            {
                return true;
            }
            return false;
        }

        private const int timeSpace = 1;

        /// <summary>
        /// Returns an "HH:MM:SS" countdown to the unlock of a later map, using zero-based indexes 0
        /// = ChinaTown, 1 = WestTown and 2 = EmeraldStar, and an empty string once that map is
        /// open. Hours include whole days times 24; for example, 1 day 3 h 5 min 9 s gives
        /// "27:05:09".
        /// </summary>
        public static string GetMapLeftHMS(int mapIdx)
        {
            string mapLeftHMS = string.Empty;
            string key = string.Empty;
            System.DateTime currentTime = System.DateTime.Now;
            switch (mapIdx)
            {
                case 0:
                    key = ChinaTownKey;
                    // The target is midnight at the start of the unlock day, since GetDate returns
                    // a date parsed from a date-only string.
                    currentTime = GetDate(mRaidersOpenTIme).AddDays(1);
                    break;
                case 1:
                    key = WestTownKey;
                    currentTime = GetDate(mRaidersOpenTIme).AddDays(2);
                    break;
                case 2:
                    key = EmeraldStarKey;
                    currentTime = GetDate(mRaidersOpenTIme).AddDays(3);
                    break;
            }
            System.TimeSpan addTimeSpan =
                 currentTime - System.DateTime.Now;
            // Another index leaves key empty, which needs 0 days, so it gives an empty string as
            // long as the open date is today or earlier.
            if ((System.DateTime.Now.Date - GetDate(mRaidersOpenTIme)).Days >= GetNeedDays(key))
            {
                return mapLeftHMS;
            }
            mapLeftHMS = mapLeftHMS + GetTwoDigits(addTimeSpan.Days * 24 + addTimeSpan.Hours);
            mapLeftHMS = mapLeftHMS + ":";
            mapLeftHMS = mapLeftHMS + GetTwoDigits(addTimeSpan.Minutes);
            mapLeftHMS = mapLeftHMS + ":";
            mapLeftHMS += GetTwoDigits(addTimeSpan.Seconds);
            return mapLeftHMS;
        }

        /// <summary>
        /// The comparison is against DiamondPrice, whose value of 10 pads single digits: 7 gives
        /// "07" and 12 gives "12".
        /// </summary>
        private static string GetTwoDigits(int digits)
        {
            string dig = string.Empty;
            if (digits < DiamondPrice)
            {
                dig = "0" + digits;
            }
            else
            {
                dig = digits + string.Empty;
            }
            return dig;
        }

        /// <summary>
        /// Days after the open date before each map unlocks; any unknown key needs 0.
        /// </summary>
        private static int GetNeedDays(string p_mapKey)
        {
            int needDays = 0;
            switch (p_mapKey)
            {
                case ForestKey:
                    needDays = 0;
                    break;
                case MountainKey:
                    needDays = 0;
                    break;
                case ChinaTownKey:
                    needDays = 1;
                    break;
                case WestTownKey:
                    needDays = 2;
                    break;
                case EmeraldStarKey:
                    needDays = 3;
                    break;
            }
            return needDays;
        }

        /// <summary>
        /// Free plays left today for a zero-based index (0 = Forest … 4 = EmeraldStar), clamped at
        /// 0. An unknown index counts as 0 played and returns PlayTimesByDay.
        /// </summary>
        public static int GetPlayLeftRaidersTimes(int c_idx)
        {
            int leftTime = 0;
            switch (c_idx)
            {
                case 0:
                    leftTime = GetPlayRaidersTimes(ForestKey);
                    break;
                case 1:
                    leftTime = GetPlayRaidersTimes(MountainKey);
                    break;
                case 2:
                    leftTime = GetPlayRaidersTimes(ChinaTownKey);
                    break;
                case 3:
                    leftTime = GetPlayRaidersTimes(WestTownKey);
                    break;
                case 4:
                    leftTime = GetPlayRaidersTimes(EmeraldStarKey);
                    break;
            }
            leftTime = PlayTimesByDay - leftTime;
            if (leftTime <= 0)
            {
                leftTime = 0;
            }
            return leftTime;
        }

        /// <summary>
        /// Same counts as the string overload, but with a 1-based index that matches MapType; other
        /// indexes return 0.
        /// </summary>
        public static int GetPlayRaidersTimes(int index)
        {
            int times = 0;
            switch (index)
            {
                case 1:
                    times = GetPlayRaidersTimes(ForestKey);
                    break;
                case 2:
                    times = GetPlayRaidersTimes(MountainKey);
                    break;
                case 3:
                    times = GetPlayRaidersTimes(ChinaTownKey);
                    break;
                case 4:
                    times = GetPlayRaidersTimes(WestTownKey);
                    break;
                case 5:
                    times = GetPlayRaidersTimes(EmeraldStarKey);
                    break;
            }
            return times;
        }

        public static int GetPlayRaidersTimes(string p_MapKey)
        {
            // The key joins the map key with today's date, so each calendar day starts a new
            // counter and earlier days' keys are left in storage.
            int times = Perfs_FENRATRA.GetInt(p_MapKey + GetNowTime());
            return times;
        }

        private static void SavePlayRaidersTimes(string p_MapKey)
        {
            // Read, increment, write: one more play is counted under today's key.
            int times = GetPlayRaidersTimes(p_MapKey);
            times++;
            Perfs_FENRATRA.SetInt(p_MapKey + GetNowTime(), times);
        }

        /// <summary>
        /// Year followed by two-digit month and two-digit day, so every day has its own key.
        /// </summary>
        private static string GetNowTime()
        {
            string nowTime = string.Empty;
            nowTime += System.DateTime.Now.Year + string.Empty;
            nowTime += System.DateTime.Now.Month.ToString("00");
            nowTime += System.DateTime.Now.Day.ToString("00");
            return nowTime;
        }

        private static float times;
        private static int tempIndex;

        /// <summary>
        /// While the value in playerUseTime is from 0 up to just under 10 seconds, each change of
        /// its whole-second value plays the countdown sound and shows that number. When it falls
        /// below 0.1 the number is hidden. The value is returned unchanged.
        /// </summary>
        public static float CheckResult()
        {
            int time = (int)playerUseTime;
            if (time >= 0 && time < 10)
            {
                if (time == 8)
                {
                    times = 0f;
                }
                // tempIndex starts at 0 and keeps the last second shown, so the same second is
                // never shown twice in a row.
                if (time != tempIndex)
                {
                    tempIndex = time;
                    SoundMgr_FENRATRA.playSE("countDownTime", false);
                    UI3D.Game.Num.CD.Show();
                    UI3D.Game.Num.CD.setValue(time);
                }
                if (playerUseTime < 0.1f)
                {
                    if (UI3D.Game.Num.CD.Disp)
                    {
                        UI3D.Game.Num.CD.Hide();
                    }
                }
            }

            return playerUseTime;
        }
    }
}
