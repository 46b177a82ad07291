/*
 * Bridges the Unity game and the hosting Android activity. Outgoing calls for purchases, login,
 * phone number, vibration, music setting and analytics events are made by name on
 * UnityPlayer.currentActivity through the AndroidMethod overloads. Replies come back as strings to
 * a PayCallbackObj component, which forwards them to the static handlers here. Requests that
 * expect a reply first build that callback object with CreatPayCallbackObj, and each handler ends
 * with DestroyPayCallbackObj, so one object serves one pending request. Purchase replies carry a
 * numeric pay code: success grants currency or gifts, records analytics and notifies the UI chosen
 * by goldBuyType, diamondBuyType, doubleResult or the code itself.
 */
using UnityEngine;
using FENRATRA;
using QUALARA;
using System;

public class AndroidStatic{

	public enum AdState{Unknow, CanShow, NotShow, Count}
	/// <summary>
	/// Set to NotShow by AndroidPay, AndroidPay360 and AndroidExit; no method in this class sets it
	/// to any other value.
	/// </summary>
	public static AdState adState = AdState.Unknow;
    public enum DoubleResult { None, Win, Fail };
    /// <summary>
    /// Read by the WinDouble branch of both pay callbacks: Win passes true and Fail passes false to
    /// UIEV_Result, while None makes those branches do nothing.
    /// </summary>
    public static DoubleResult doubleResult = DoubleResult.None;

	/// <summary>
	/// Set to 1 by CallbackCheckMM when the native reply is "1"; this class never sets it back.
	/// </summary>
	public static int isMMSim; 
	/// <summary>
	/// True only after CallbackMusicEnable has received "1"; its value is copied into
	/// SoundMgr_FENRATRA.soundBGM.
	/// </summary>
	public static bool isGameMusicEnable; 

    public const string VersionCode = "2.4.8";

	public enum BuyType{Defaute, Short}
	/// <summary>
	/// Picks who handles gold and diamond purchase results, on success and on failure alike.
	/// Defaute grants the currency in PaySuccessCallBack and calls UIEV_Gold or UIEV_Diamond. Short
	/// grants nothing here and hands the result to UIEV_BuyG or UIEV_BuyD.
	/// </summary>
	public static BuyType diamondBuyType = BuyType.Defaute;
	public static BuyType goldBuyType = BuyType.Defaute;

    public const string ComPletedTurorial = "completedturorial";

    public const string ClickBeginGame = "clickbegingame";

    public const string EmployChara = "employchara";

    public const string UseChara = "usechara";

    public const string StoryLevel = "storylevel";

    public const string FreeSpecies = "freespecies";

    public const string ShootType = "shoottype";

    public const string RaidersType = "raiderstype";

    public const string RankType = "ranktype";

	public const string LotteryReward = "lotteryreward";

	public const string MissionReward = "missionreward";

	public const string AchieveReward = "achievereward";

	public const string SignReward = "signreward";

    /// <summary>
    /// Pay codes in string form. The diamond branch of PaySuccessCallBack subtracts 3 from its
    /// codes, which lines DIAMOND01 ("3") up with diamondNums[0].
    /// </summary>
    public const string GOLD01 = "0";
    public const string GOLD02 = "1";
    public const string GOLD03 = "2";
    public const string DIAMOND01 = "3";
    public const string DIAMOND02 = "4";
    public const string DIAMOND03 = "5";
    public const string DIAMOND04 = "6";
    public const string UPGRADEALL = "7";
    public const string UNLOCKALL = "8";
    public const string WINDOUBLE = "9";

	/// <summary>
	/// Price per pay code, indexed by the code parsed in PaySuccessCallBack and handed to
	/// UIEV_Lottery.M_money. Its 18 entries match the 18 codes handled there (3 gold, 4 diamond,
	/// UpgradeAll, UnlockAll, WinDouble and 8 gifts); for example, code 0 gives 6.
	/// </summary>
	public static int[] itemPrices = new int[]{6, 12, 20, 6, 10, 20, 30, 6, 4, 4, 2, 6, 8, 10, 20, 0, 20, 18}; 

    /// <summary>
    /// Amount granted per pack. Gold packs are indexed by their pay code directly and diamond packs
    /// by pay code minus 3. The first Defaute purchase of a pack pays twice the listed amount.
    /// </summary>
    public static int[] goldNums = new int[] { 650000, 1400000, 2400000 };
    public static int[] Gold_DiamondNums = new int[] { 65, 140, 240 };
    public static int[] diamondNums = new int[] { 65, 115, 245, 400 };

    /// <summary>
    /// Names of methods on the Android activity that are invoked through AndroidMethod; each string
    /// must match a method name the activity exposes.
    /// </summary>
    static string startShock = "StartShock";

    static string stopShock = "StopShock";

    //talkingData
    static string talkingDataPay = "TalkingDataPay";

    static string talkingDataEventValue = "TalkingDataEventValue";

    static string talkingDataEventClick = "TalkingDataEventClick";

    static string talkingDataPaySuccess = "TalkingDataPaySuccess";

    /// <summary>
    /// Event identifiers passed to TalkingDataEventValue by PayTotalDaysTD and PayResolutionTD.
    /// </summary>
    public const string PayTotalDays = "paytotalday";

    public const string PayResolution = "payresolution";

    /// <summary>
    /// Perfs_FENRATRA key under which the first play date is stored; GetPayTotal reads it to count
    /// days.
    /// </summary>
    public const string PlayGameFirstDay = "playgamefirstday";

  

    static string gamePhoneNum = "GamePhoneNum";

    static string gameLogIn = "GameLogIn";


	static string gamePay = "GamePay";

    static string gamePay360 = "GamePay360";

	static string gameMusic = "GameMusicEnable";

	static string gameExit = "GameExit";

	static string gamePause = "GamePause";

    static string gameShare = "GameShare";

    static string gameMore = "GameMore";

	static string gameisMM = "CheckMM";


    /// <summary>
    /// Empty until GetPhoneNumCallBack stores the native reply; PhoneNumberID treats empty as not
    /// yet known.
    /// </summary>
    static string phoneNumID = string.Empty;
    

    /// <summary>
    /// Name given to the GameObject that CreatPayCallbackObj builds to receive native replies.
    /// </summary>
    public const string gameOjbName = "PayCallbackObj";

    /// <summary>
    /// Set true by PayFailedCallBack; nothing in this class resets it, so it stays true after the
    /// first failure.
    /// </summary>
    public static bool isPurFailed;

    /// <summary>
    /// Returns the number reported natively once GetPhoneNumCallBack has stored a non-empty one,
    /// otherwise Unity's SystemInfo.deviceUniqueIdentifier.
    /// </summary>
    public static string PhoneNumberID
    {
        get
        {
            if (phoneNumID == string.Empty) 
            {
                return SystemInfo.deviceUniqueIdentifier;
            }
            else
            {
                return phoneNumID;
            }
        }
    }

    /// <summary>
    /// Exposes the first-purchase flag of the first gold pack: 0 until PaySuccessCallBack grants
    /// that pack in Defaute mode, then 1.
    /// </summary>
    public static int GetGold01
    {
        get
        {
            return Player_FENRATRA.me.Data.FCD_Gold_1;
        }
    }



    public static int getRechargeCount_Diamond()
    {
        return diamondNums.Length;
    }

    /// <summary>
    /// Out-of-range indices return 0 instead of throwing; with four entries, index 4 or -1 gives 0.
    /// </summary>
    public static int getRecharge_Diamond(int p_idx)
    {
        if (p_idx < 0 || p_idx >= diamondNums.Length)
            return 0;
        return diamondNums[p_idx];
    }

    public static int getRechargeCount_Gold()
    {
        return goldNums.Length;
    }

    /// <summary>
    /// Indexes goldNums directly with no range check, so an index outside 0 to 2 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int getRecharge_Gold(int p_idx)
    {
        return goldNums[p_idx];
    }

    /// <summary>
    /// Stores the bought item's price, taken from itemPrices, for UIEV_Lottery; the string overload
    /// calls it as its second-to-last step.
    /// </summary>
    static void PaySuccessCallBack(int money)
    {
        UIEV_Lottery.M_money = money;
    }

   
	/// <summary>
	/// The callback object must exist first, because the native answer returns through
	/// PayCallbackMusicEnable into CallbackMusicEnable, which then destroys it.
	/// </summary>
	public static void CallMusicEnable()
	{
		CreatPayCallbackObj();
		Debug.Log("调用声音开关");
		AndroidMethod (gameMusic);
	}

	/// <summary>
	/// LogInCallbackSuccess and LogInCallbackFailed both land here, so the state string decides,
	/// not the entry point. "1" runs UIEV_Title.LogInSuccessCallBack; "0" and any other value only
	/// tear down the callback object.
	/// </summary>
	public static void LogInCallBack(string state)
	{
		if(state == "1")
		{
			UIEV_Title.LogInSuccessCallBack ();
		}
		else if(state == "0")
		{
		}
		DestroyPayCallbackObj ();
	}

    /// <summary>
    /// Keeps the number for PhoneNumberID; an empty reply leaves PhoneNumberID returning the device
    /// identifier.
    /// </summary>
    public static void GetPhoneNumCallBack(string p_PhoneNum)
    {
        phoneNumID = p_PhoneNum;
        Debug.Log("unity - phoneNumID:" + phoneNumID);
        DestroyPayCallbackObj();
    }

	public static void CallbackMusicEnable(string state)
	{
		// Any value other than "1", including null or empty, turns background music off.
		isGameMusicEnable = state == "1" ? true : false;
		SoundMgr_FENRATRA.soundBGM = isGameMusicEnable;
		DestroyPayCallbackObj ();
	}

	/// <summary>
	/// Returns true unconditionally, without asking the native side.
	/// </summary>
	public static bool GetJDMusicEnable()
	{
		return true;
	}

    /// <summary>
    /// Handles a successful purchase, where type is the pay code as decimal text. Analytics for
    /// payment days and resolution are sent first, then the code selects the grant and the UI
    /// callback, and finally the price is recorded and the callback object destroyed. int.Parse
    /// throws on non-numeric text, and then none of these steps run, including the teardown.
    /// </summary>
    public static void PaySuccessCallBack(string type)
    {
        Debug.Log("AndroidStatic.cs :    " + type + "\t" + diamondBuyType + "\t" + goldBuyType);
        int i_money;
        int i_type = int.Parse(type);
        // Analytics run before the switch, so they are sent even for codes that no case below
        // handles.
        PayTotalDaysTD();
        PayResolutionTD(i_type);

        #region 
        switch (i_type)
        {
            #region gold
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gold01)):
                switch (goldBuyType)
                {
                    case BuyType.Defaute:
                        // Worked example for a pack amount of 650000 while FCD_Gold_1 is still 0:
                        // the message lists 650000 bought plus 650000 extra, the flag becomes 1
                        // and Gold rises by 1300000. Later buys of the same pack add 650000 with
                        // the plain message.
                        i_money = goldNums[(int)AdBuyInfo_FENRATRA.PayCode.Gold01];
                        // The flag is written before Gold is raised, and only when it is 0, so the
                        // doubling happens once per pack for the player's data.
                        if (Player_FENRATRA.me.Data.FCD_Gold_1 == 0)
                        {
                            Player_FENRATRA.me.Data.FCD_Gold_1 = 1;
                            UIEV_Gold.Msg = new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Gold, i_money, MessageBonusType_FENRATRA.Gold, i_money });
                            i_money *= 2;
                        }
                        else
                        {
                            UIEV_Gold.Msg = new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Gold, i_money });
                        }
                        Player_FENRATRA.me.Data.Gold += i_money;
                        UIEV_Gold.GoldPayCallback();
                       
                        break;
                    // Short mode adds no gold here; UIEV_BuyG.ShortGCallback handles the outcome.
                    case BuyType.Short:
                        UIEV_BuyG.ShortGCallback();
                        break;
                }
                break;
            // Same flow as the first gold pack, with FCD_Gold_2 as the first-purchase flag.
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gold02)):
                switch (goldBuyType)
                {
                    case BuyType.Defaute:
                        i_money = goldNums[(int)AdBuyInfo_FENRATRA.PayCode.Gold02];
                        if (Player_FENRATRA.me.Data.FCD_Gold_2 == 0)
                        {
                            Player_FENRATRA.me.Data.FCD_Gold_2 = 1;
                            UIEV_Gold.Msg = new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Gold, i_money, MessageBonusType_FENRATRA.Gold, i_money });
                            i_money *= 2;
                        }
                        else
                        {
                            UIEV_Gold.Msg = new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Gold, i_money });
                        }
                        Player_FENRATRA.me.Data.Gold += i_money;
                        UIEV_Gold.GoldPayCallback();
                        break;
                    case BuyType.Short:
                        UIEV_BuyG.ShortGCallback();
                        break;
                }
                break;
            // Same flow again, with FCD_Gold_3 as the first-purchase flag.
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gold03)):
                switch (goldBuyType)
                {
                    case BuyType.Defaute:
                        i_money = goldNums[(int)AdBuyInfo_FENRATRA.PayCode.Gold03];
                        if (Player_FENRATRA.me.Data.FCD_Gold_3 == 0) 
                        {
                            Player_FENRATRA.me.Data.FCD_Gold_3 = 1;
                            UIEV_Gold.Msg = new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Gold, i_money, MessageBonusType_FENRATRA.Gold, i_money });
                            i_money *= 2;
                        }
                        else
                        {
                            UIEV_Gold.Msg = new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Gold, i_money });
                        }
                        Player_FENRATRA.me.Data.Gold += i_money;
                        UIEV_Gold.GoldPayCallback();
                        break;
                    case BuyType.Short:
                        UIEV_BuyG.ShortGCallback();
                        break;
                }
                break;
            #endregion
            #region diamond
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond01)):
                switch (diamondBuyType)
                {
                    case BuyType.Defaute:
                        // Subtracting 3 turns the diamond code into a diamondNums index, which
                        // assumes Diamond01 has code 3, the value DIAMOND01 holds. First-purchase
                        // doubling works as in the gold branches, using FCD_Jade_1 and adding to
                        // Jade.
                        i_money = diamondNums[(int)AdBuyInfo_FENRATRA.PayCode.Diamond01 - 3];
                        if (Player_FENRATRA.me.Data.FCD_Jade_1 == 0) 
                        {
                            Player_FENRATRA.me.Data.FCD_Jade_1 = 1;
                            UIEV_Diamond.Msg = new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Diamond, i_money, MessageBonusType_FENRATRA.Diamond, i_money });
                            i_money *= 2;
                        }
                        else
                        {
                            UIEV_Diamond.Msg = new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Diamond, i_money });
                        }
                        Player_FENRATRA.me.Data.Jade += i_money;
                        UIEV_Diamond.DiamondPayCallback();
                        break;
                    // Short mode grants no diamonds here; UIEV_BuyD.ShortDCallback handles the
                    // outcome.
                    case BuyType.Short:
                        UIEV_BuyD.ShortDCallback();
                        break;
                }
                break;
            // Same diamond flow, with FCD_Jade_2 as the flag and diamondNums index 1 if Diamond02
            // follows Diamond01.
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond02)):
                switch (diamondBuyType)
                {
                    case BuyType.Defaute:
                        i_money = diamondNums[(int)AdBuyInfo_FENRATRA.PayCode.Diamond02 - 3];
                        if (Player_FENRATRA.me.Data.FCD_Jade_2 == 0)
                        {
                            Player_FENRATRA.me.Data.FCD_Jade_2 = 1;
                            UIEV_Diamond.Msg = new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Diamond, i_money, MessageBonusType_FENRATRA.Diamond, i_money });
                            i_money *= 2;
                        }
                        else
                        {
                            UIEV_Diamond.Msg = new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Diamond, i_money });
                        }
                        Player_FENRATRA.me.Data.Jade += i_money;
                        UIEV_Diamond.DiamondPayCallback();
                        break;
                    case BuyType.Short:
                        UIEV_BuyD.ShortDCallback();
                        break;
                }
                break;
            // Same diamond flow, with FCD_Jade_3 as the first-purchase flag.
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond03)):
                switch (diamondBuyType)
                {
                    case BuyType.Defaute:
                        i_money = diamondNums[(int)AdBuyInfo_FENRATRA.PayCode.Diamond03 - 3];
                        if (Player_FENRATRA.me.Data.FCD_Jade_3 == 0)
                        {
                            Player_FENRATRA.me.Data.FCD_Jade_3 = 1;
                            UIEV_Diamond.Msg = new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Diamond, i_money, MessageBonusType_FENRATRA.Diamond, i_money });
                            i_money *= 2;
                        }
                        else
                        {
                            UIEV_Diamond.Msg = new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Diamond, i_money });
                        }
                        Player_FENRATRA.me.Data.Jade += i_money;
                        UIEV_Diamond.DiamondPayCallback();
                        break;
                    case BuyType.Short:
                        UIEV_BuyD.ShortDCallback();
                        break;
                }
                break;
            // Same diamond flow, with FCD_Jade_4 as the first-purchase flag.
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond04)):
                switch (diamondBuyType)
                {
                    case BuyType.Defaute:
                        i_money = diamondNums[(int)AdBuyInfo_FENRATRA.PayCode.Diamond04 - 3];
                        if (Player_FENRATRA.me.Data.FCD_Jade_4 == 0)
                        {
                            Player_FENRATRA.me.Data.FCD_Jade_4 = 1;
                            UIEV_Diamond.Msg = new MessageData_FENRATRA(1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, new object[] { MessageBonusType_FENRATRA.Diamond, i_money, MessageBonusType_FENRATRA.Diamond, i_money });
                            i_money *= 2;
                        }
                        else
                        {
                            UIEV_Diamond.Msg = new MessageData_FENRATRA(MessageDescrip_FENRATRA.Buy, new object[] { MessageBonusType_FENRATRA.Diamond, i_money });
                        }
                        Player_FENRATRA.me.Data.Jade += i_money;
                        UIEV_Diamond.DiamondPayCallback();
                        break;
                    case BuyType.Short:
                        UIEV_BuyD.ShortDCallback();
                        break;
                }
                break;
            #endregion
            // UpgradeAll and UnlockAll grant nothing here, because their UI callbacks do the work.
            // UpgradeAll also passes the current real time since startup and BuyChara to
            // UIEV_Main.BackSDKFlag.
            case ((int)(AdBuyInfo_FENRATRA.PayCode.UpgradeAll)):
                UIEV_Main.UpgradeAllCallback();
                UIEV_Main.BackSDKFlag(Time.realtimeSinceStartup, UIEV_Main.UpdateBuyState.BuyChara);
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.UnlockAll)):
                UIEV_Unlock.UnlockCallback();
                break;
            // doubleResult tells UIEV_Result whether the doubled reward followed a win or a
            // failure; None skips the call entirely.
            case ((int)(AdBuyInfo_FENRATRA.PayCode.WinDouble)):
                switch(doubleResult)
                {
                    case DoubleResult.Fail:
                        UIEV_Result.DoubleCallback(false);
                        break;
                    case DoubleResult.Win:
                        UIEV_Result.DoubleCallback(true);
                        break;
                    default:
                        break;
                }

                break;
            // Each gift code first applies the bonuses prepared in temp_data through Gift and then
            // notifies its gift UI. Gift02, Gift03, Gift05, Gift07 and Gift08 also report the
            // BuyChara timestamp to UIEV_Main.
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift01)):
                Gift(temp_data);
                UIEV_PEN.GiftCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift02)):
                Gift(temp_data);
                UIEV_PEC.GiftCallback();
                UIEV_Main.BackSDKFlag(Time.realtimeSinceStartup, UIEV_Main.UpdateBuyState.BuyChara);
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift03)):
                Gift(temp_data);
                UIEV_PEY.GiftCallback();
                UIEV_Main.BackSDKFlag(Time.realtimeSinceStartup, UIEV_Main.UpdateBuyState.BuyChara);
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift04)):
                Gift(temp_data);
                UIEV_PEI.GiftCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift05)):
                Gift(temp_data);
                UIEV_PEB.GiftCallback();
                UIEV_Main.BackSDKFlag(Time.realtimeSinceStartup, UIEV_Main.UpdateBuyState.BuyChara);
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift06)):
                Gift(temp_data);
                UIEV_PES.GiftCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift07)):
                Gift(temp_data);
                UIEV_PEU.GiftCallback();
                UIEV_Main.BackSDKFlag(Time.realtimeSinceStartup, UIEV_Main.UpdateBuyState.BuyChara);
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift08)):
                Gift(temp_data);
                UIEV_PEY.GiftCallback();
                UIEV_Main.BackSDKFlag(Time.realtimeSinceStartup, UIEV_Main.UpdateBuyState.BuyChara);
                break;
        }//switch
        #endregion

        // Runs for every parsed code, including codes no case matched, so i_type has to be a valid
        // itemPrices index from 0 to 17.
        PaySuccessCallBack(itemPrices[i_type]);
        DestroyPayCallbackObj();
    }

    /// <summary>
    /// Adds every bonus in temp to the player: gold, diamonds and medals go to Data, and item
    /// counts go to Boost, Missile, Stealth and Shield. Null entries and bonus types not listed are
    /// skipped, and a null temp returns at once. Afterwards temp_data is cleared, so the same
    /// bonuses are not granted on a later success.
    /// </summary>
    static void Gift(MessageData_FENRATRA temp)
    {
        if(temp == null)
        {
            return;
        }
        for (int i = 0; i < temp.Ary_Bonus.Length; i++)
        {
            MessageBonus_FENRATRA msg = temp.Ary_Bonus[i];
            if(msg == null)
            {
                continue;
            }
            switch (msg.Type)
            {
                case MessageBonusType_FENRATRA.Gold:
                    Player_FENRATRA.me.Data.Gold += msg.Count;
                    break;
                case MessageBonusType_FENRATRA.Diamond:
                    Player_FENRATRA.me.Data.Jade += msg.Count;
                    break;
                case MessageBonusType_FENRATRA.Medal:
                    Player_FENRATRA.me.Data.Medal += msg.Count;
                    break;
                case MessageBonusType_FENRATRA.Boost:
                    Player_FENRATRA.me.Boost.Count += msg.Count;
                    break;  
                case MessageBonusType_FENRATRA.Missile:
                    Player_FENRATRA.me.Missile.Count += msg.Count;
                    break;  
                case MessageBonusType_FENRATRA.Stealth:
                    Player_FENRATRA.me.Stealth.Count += msg.Count;
                    break;  
                case MessageBonusType_FENRATRA.Shield:
                    Player_FENRATRA.me.Shield.Count += msg.Count;
                    break;  
            }
        }
        temp_data = null;
    }

    /// <summary>
    /// Bonuses of the gift being bought. It has to be set before the gift's success reply arrives,
    /// since PaySuccessCallBack passes it to Gift, which clears it.
    /// </summary>
    public static MessageData_FENRATRA temp_data = null;
    /// <summary>
    /// Counterpart of PaySuccessCallBack: it raises isPurFailed, grants nothing and sends no
    /// analytics. It calls only the failure callback of the UI chosen by the same buy type,
    /// doubleResult or code. UpgradeAll's failure goes to UIEV_Chara, and codes matching no case
    /// only tear down the callback object.
    /// </summary>
    public static void PayFailedCallBack(string type)
    {
        isPurFailed = true;
        int i_type = int.Parse(type);

        #region 
        switch(i_type)
        {
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gold01)):
                 switch (goldBuyType)
                    {
                        case BuyType.Defaute:
                            UIEV_Gold.GoldPayFailedCallback();
                            break;
                        case BuyType.Short:
                            UIEV_BuyG.ShortGFailedCallback();
                            break;
                    }
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gold02)):
                 switch (goldBuyType)
                    {
                        case BuyType.Defaute:
                            UIEV_Gold.GoldPayFailedCallback();
                            break;
                        case BuyType.Short:
                            UIEV_BuyG.ShortGFailedCallback();
                            break;
                    }
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gold03)):
                 switch (goldBuyType)
                    {
                        case BuyType.Defaute:
                            UIEV_Gold.GoldPayFailedCallback();
                            break;
                        case BuyType.Short:
                            UIEV_BuyG.ShortGFailedCallback();
                            break;
                    }
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond01)):
                switch (diamondBuyType)
                    {
                        case BuyType.Defaute:
                            UIEV_Diamond.DiamondPayFailedCallback();
                            break;
                        case BuyType.Short:
                            UIEV_BuyD.ShortDFailedCallback();
                            break;
                    }
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond02)):
                 switch (diamondBuyType)
                    {
                        case BuyType.Defaute:
                            UIEV_Diamond.DiamondPayFailedCallback();
                            break;
                        case BuyType.Short:
                            UIEV_BuyD.ShortDFailedCallback();
                            break;
                    }
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond03)):
                 switch (diamondBuyType)
                    {
                        case BuyType.Defaute:
                            UIEV_Diamond.DiamondPayFailedCallback();
                            break;
                        case BuyType.Short:
                            UIEV_BuyD.ShortDFailedCallback();
                            break;
                    }
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond04)):
                 switch (diamondBuyType)
                    {
                        case BuyType.Defaute:
                            UIEV_Diamond.DiamondPayFailedCallback();
                            break;
                        case BuyType.Short:
                            UIEV_BuyD.ShortDFailedCallback();
                            break;
                    }
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.UpgradeAll)):
                UIEV_Chara.UpgradeAllFailedCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.UnlockAll)):
                UIEV_Unlock.UnlockFailedCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.WinDouble)):
                switch (doubleResult)
                {
                    case DoubleResult.Fail:
                        UIEV_Result.DoubleFailedCallback(false);
                        break;
                    case DoubleResult.Win:
                        UIEV_Result.DoubleFailedCallback(true);
                        break;
                    default:
                        break;
                }
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift01)):
                UIEV_PEN.GiftFailedCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift02)):
                UIEV_PEC.GiftFailedCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift03)):
                UIEV_PEY.GiftFailedCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift04)):
                UIEV_PEI.GiftFailedCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift05)):
                UIEV_PEB.GiftFailedCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift06)):
                UIEV_PES.GiftFailedCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift07)):
                UIEV_PEU.GiftFailedCallback();
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift08)):
                UIEV_PEY.GiftFailedCallback();
                break;
        }//switch
        #endregion 

        DestroyPayCallbackObj();
    }

	/// <summary>
	/// Only "1" changes isMMSim; any other reply leaves its earlier value.
	/// </summary>
	public static void CallbackCheckMM(string isMM)
	{
		if(isMM == "1")
		{
			isMMSim = 1;
		}
		DestroyPayCallbackObj ();
	}

    /// <summary>
    /// 0 plays the default pattern, 1 the tutorial pattern and 2 the light pattern; other values do
    /// nothing.
    /// </summary>
    public static void PlayShock(int type)
    {
        switch (type)
        {
            case 0:
                DefaultShock();
                break;
            case 1:
                TutorialShock();
                break;
            case 2:
                LightShock();
                break;
        }
    }

    /// <summary>
    /// 默认震动
    /// </summary>
    static void DefaultShock()
    {
        // Uses the same pattern as LightDefaultShock.
        LightDefaultShock();
    }

    /// <summary>
    /// 轻量震动
    /// </summary>
    static void LightDefaultShock()
    {
        // Builds 15 alternating durations that start and end with 60 (60, 10, 60, …, 60), that is
        // eight 60s and seven 10s. It then calls StartShock with -1 as the last argument.
        long[] pattern = new long[15];
        for (int i = 0; i < pattern.Length; i++)
        {
            if (i % 2 == 0)
            {
                pattern[i] = 60;
            }
            else
            {
                pattern[i] = 10;
            }
        }

        AndroidMethod(startShock, pattern, -1);
    }

    /// <summary>
    /// 教程震动
    /// </summary>
    static void TutorialShock()
    {
        // Same native method, with a four-step 500/1000 pattern and 2 as the last argument instead
        // of the -1 the other patterns pass.
        long[] pattern = new long[4] { 500, 1000, 500, 1000 };
        AndroidMethod(startShock, pattern, 2);
    }

    /// <summary>
    /// 轻震动
    /// </summary>
    static void LightShock()
    {
        // Same shape as the tutorial pattern but with shorter steps, and -1 as the last argument.
        long[] pattern = new long[4] { 86, 100, 86, 100 };
        AndroidMethod(startShock, pattern, -1);
    }

    //分辨率
    static void PayResolutionTD(int payCode)
    {
        // Builds "PayResolution,<width>X<height>-<item>"; for example, a 1920 by 1080 screen and
        // Gold02 give "PayResolution,1920X1080-gold02". An unknown code leaves the string ending
        // in "-".
        string a;
        string x = Screen.width + "X" + Screen.height;
        a = "PayResolution,";
        a += x;
        a += "-";
        switch (payCode)
        {
            #region
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gold01)):
                a += "gold01";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gold02)):
                a += "gold02";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gold03)):
                a += "gold03";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond01)):
                a += "diamond01";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond02)):
                a += "diamond02";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond03)):
                a += "diamond03";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Diamond04)):
                a += "diamond04";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.UpgradeAll)):
                a += "upgradeall";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.UnlockAll)):
                a += "unlockall";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.WinDouble)):
                a += "windouble";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift01)):
                a += "gift01";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift02)):
                a += "gift02";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift03)):
                a += "gift03";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift04)):
                a += "gift04";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift05)):
                a += "gift05";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift06)):
                a += "gift06";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift07)):
                a += "gift07";
                break;
            case ((int)(AdBuyInfo_FENRATRA.PayCode.Gift08)):
                a += "gift08";
                break;
            #endregion    
        }
        TalkingDataEventValue(PayResolution, a);
    }

    static void PayTotalDaysTD()
    {
        // Sends "PayTotalDays," followed by GetPayTotal's count, for example "PayTotalDays,4".
        string a;
        a = "PayTotalDays,";
        a += GetPayTotal();
        TalkingDataEventValue(PayTotalDays, a);
    }

    static string GetPayTotal()
    {
        // Counts the first play day as day 1. If GetDate yields a date three days before today,
        // t.Days is 3 and the result is "4"; with no stored date the result stays "0".
        int d = 0;
        if (Perfs_FENRATRA.GetString(PlayGameFirstDay) != string.Empty)
        {
            TimeSpan t = DateTime.Now.Date - Raiders_FENRATRA.GetDate(Perfs_FENRATRA.GetString(PlayGameFirstDay));
            d = t.Days + 1;
        }

        return d.ToString();
    }

    /// <summary>
    /// 停止震动
    /// </summary>
    public static void StopShock()
    {
        // Asks the activity's StopShock method to end the vibration.
        AndroidMethod(stopShock);
    }

    /// <summary>
    /// talkingdata游戏内付费
    /// </summary>
    public static void TalkingDataPay(int index)
    {
        // Appends three random digits to "-", giving for example "-407". Random.Range with int
        // bounds excludes the maximum, so each digit is 0 to 8. The string is then sent together
        // with the item index.
        string platform = "-";
        for(int i = 0; i < 3; ++i)
        {
            platform += UnityEngine.Random.Range(0, 9).ToString();
        }

        AndroidMethod(talkingDataPay, platform, index);
    }

    /// <summary>
    /// talkingdata游戏内付费成功
    /// </summary>
    public static void TalkingDataPaySuccess()
    {
        AndroidMethod(talkingDataPaySuccess);
    }

    /// <summary>
    /// talkingdata统计
    /// </summary>
    //标识被点击
    public static void TalkingDataEventClick(string eventID)
    {
        // Thin wrapper: forwards the event id to the activity's click-tracking method.
        AndroidMethod(talkingDataEventClick, eventID);
    }

    //标识发生时/页面开始时
    public static void TalkingDataEventValue(string eventID, string values)
    {
        // Forwards the id and value string as two separate Java arguments through the two-argument
        // overload.
        AndroidMethod(talkingDataEventValue, eventID, values);
    }
    /// <summary>
    /// 测试支付接口
    /// </summary>
    public static void AndroidPayTest(string index)
    {
        // Creates the callback object so the reply to "CallbackTest" can reach PayCallbackObj; a
        // non-numeric index makes int.Parse throw before the native call.
        CreatPayCallbackObj();
        Debug.Log("购买商品编号：\t" + index);
        int i_index = int.Parse(index);
        AndroidMethod("CallbackTest", index);
    }

    /// <summary>
    /// 检测号码
    /// </summary>
    public static void CheckPhonePlace(string phoneNum)
    {
        AndroidMethod("GetGameInfo", phoneNum);
    } 

    /// <summary>
    /// 获取手机号码
    /// </summary>
    public static void GetPhoneNumber()
    {
        // The reply returns through PayCallbackGetPhoneNum into GetPhoneNumCallBack, which stores
        // the number and destroys the object.
        CreatPayCallbackObj();
        AndroidMethod(gamePhoneNum);
    }

	/// <summary>
	/// 安卓登录
	/// </summary>
	public static void AndroidLogIn()
	{
		// The reply returns through LogInCallbackSuccess or LogInCallbackFailed, both of which
		// reach LogInCallBack.
		CreatPayCallbackObj ();
		AndroidMethod (gameLogIn);
	}

    /// <summary>
    /// 360付费
    /// </summary>
    public static void AndroidPay360(string index)
    {
        // Creates the callback object, sets ads to NotShow, sends the code to the native pay
        // method and then records the attempt with TalkingDataPay. int.Parse runs before the
        // native call, so a non-numeric index stops the purchase from being sent.
        CreatPayCallbackObj();
        adState = AdState.NotShow;
        int i_index = int.Parse(index);
        AndroidMethod(gamePay360, index);
        TalkingDataPay(i_index);
    }

    /// <summary>
    /// 游戏内购买付费
    /// </summary>
	public static void AndroidPay(string index)
	{ 
		// Same sequence as AndroidPay360, but calls the gamePay method; success or failure returns
		// through PayCallbackSuccess or PayCallbackFailed.
		CreatPayCallbackObj();
        adState = AdState.NotShow;
        int i_index = int.Parse(index);
		AndroidMethod (gamePay, index);
        TalkingDataPay(i_index);
	}

    /// <summary>
    /// 震动测试
    /// </summary>
    public static void ShockTest()
    {
        AndroidMethod("ShockTest");
    }
    
	/// <summary>
	/// 创建回调脚本
	/// </summary>
	public static void CreatPayCallbackObj()
	{
        // Builds a fresh GameObject named gameOjbName and attaches a PayCallbackObj, whose public
        // methods are the entry points for native replies.
        PayCallObj = null;
        paycallbackobj = null;
        PayCallObj = GO_QUALARA.New(gameOjbName, null).gameObject;
		paycallbackobj = PayCallObj.AddComponent<PayCallbackObj> ();
	}

	/// <summary>
	/// 销毁回调脚本
	/// </summary>
    public static void DestroyPayCallbackObj(string type = "")
	{
		// Repeated calls are harmless: with no object present it only clears fields that are
		// already null.
		if(PayCallObj != null)
		{
			GameObject.Destroy(PayCallObj);
		}
		PayCallObj = null;
		paycallbackobj = null;
	}

	/// <summary>
	/// 检测联通号码
	/// </summary>
	public static void AndroidCheckMM()
	{
		CreatPayCallbackObj();
		AndroidMethod(gameisMM);
	}


    /// <summary>
    /// 更多游戏
    /// </summary>
    public static void AndroidMore()
    {
        AndroidMethod(gameMore);
    }

    /// <summary>
    /// 分享
    /// </summary>
    public static void AndroidShare()
    {
        AndroidMethod(gameShare);
    }


	/// <summary>
	/// 暂停
	/// </summary>
	public static void AndroidPause()
	{
	}

	/// <summary>
	/// 退出
	/// </summary>
	public static void AndroidExit()
	{
		// Sets ads to NotShow before asking the activity to exit.
		adState = AdState.NotShow;
		AndroidMethod(gameExit);
	}

	/// <summary>
	/// The GameObject of the current callback object; it is null whenever no request is waiting.
	/// </summary>
	private static GameObject PayCallObj;

	/// <summary>
	/// The PayCallbackObj component on PayCallObj, created and cleared together with it.
	/// </summary>
	private static PayCallbackObj paycallbackobj;

   
	/// <summary>
	/// 安卓原生方法数组类型传参测试
	/// </summary>
	public static void AndroidMethod(string methodName, object[] arg)
	{
		// Looks up Unity's current activity and invokes methodName on it. The array is passed as
		// Call's params array itself, so each element becomes a separate Java argument.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call(methodName, arg);
		}
	}

	/// <summary>
	/// 安卓原生方法两个参数传参测试
	/// </summary>
	public static void AndroidMethod(string methodName,object arg01, object arg02)
	{
		// Same lookup with two arguments; the vibration methods use it to send a long[] pattern
		// together with an int.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call(methodName, arg01, arg02);
		}
	}

	/// <summary>
	/// 安卓原生方法单个参数传参测试
	/// </summary>
	public static void AndroidMethod(string methodName, object arg)
	{
		// Sends exactly one argument; a caller passing an object[] gets the array overload
		// instead, since that is the closer match.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call(methodName, arg);
		}
	}

	/// <summary>
	/// 无参数安卓方法调用测试
	/// </summary>
	public static void AndroidMethod(string methodName)
	{
		// Call with no arguments; as in every overload, the using block disposes the UnityPlayer
		// class handle after the call.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call(methodName);
		}
	}
	


}
