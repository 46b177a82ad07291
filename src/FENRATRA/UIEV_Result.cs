/*
 * Scores a finished run and builds the result screen shown after it, keeping all of its state in
 * static fields. calcResult computes the run's results: star rating, stage bonus, chase ("Shoot")
 * hit rate, medals and item reward, raid ("Raiders") coins, and a saved record on a win. Init
 * reads the fields calcResult wrote, so it shows whatever the latest calcResult left there, and
 * lays out the UI3D.Result panel for the current game mode and type, wires its buttons and, in
 * ranked mode, sends a standings query. Framemove plays the star effects one by one, and
 * Framemove_Net polls the ranked query, whose XML reply is parsed into m_RD and shown by
 * P_applyRecord. The leaving buttons go through P_Cleanup, which pays gold, medals and items to
 * the player, hides the panel and sets the next main step.
 */
using QUALARA;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;


namespace FENRATRA
{
    /// <summary>
    /// All members are static, so the screen holds one set of results at a time and each new
    /// calcResult/Init pair overwrites the previous run's values.
    /// </summary>
    public class UIEV_Result
    {
        /// <summary>
        /// Set to WinUnlock by Init when a story stage is cleared for the first time and unlock
        /// messages are queued.
        /// </summary>
        public enum MessageType:int{
            UnKown,
            WinUnlock
        }
        /// <summary>
        /// Values 1 to 4 are the item kinds RandomBonusType can return. ShowShootBonusItems maps a
        /// value v to icon slot v - 1, so Boost uses slot 0 and Shield uses slot 3. Unknown and
        /// Count are outside the range RandomBonusType draws from.
        /// </summary>
        public enum ShootBonusType : int
        {
            Unknown = 0,
            Boost,
            Missile,
            Stealth,
            Shield,
            Count
        }
        /// <summary>
        /// Seconds of real time between two star effects in ShowStarFx.
        /// </summary>
        private const float TimeSpace = 0.2f;
        /// <summary>
        /// Realtime stamp of the last star step. starIndex is the next star (0 to 2) to handle, and
        /// starState holds which of the three stars were earned, as copied by InitShowStarFx.
        /// </summary>
        private static float currentTimes = 0;
        private static int starIndex = 0;
        private static bool[] starState;
        /// <summary>
        /// While true, Framemove keeps stepping ShowStarFx; it is cleared on the step that handles
        /// the third star.
        /// </summary>
        private static bool isActivity = false;
        /// <summary>
        /// Effect and object names passed to FX_Mgr and GO_QUALARA; GOName is the root object that
        /// the wing and star effects are placed under.
        /// </summary>
        public const string fx_wingL = "fx_wing_L";
        public const string fx_wingR = "fx_wing_R";
        public const string fx_star = "fx_star";
        public const string GOName = "FX_Screen";
        private static Transform m_TF_Container;
        /// <summary>
        /// Horizontal distance of each wing effect from the win title; ShowWinParticle places one
        /// wing 130 units to each side.
        /// </summary>
        private const int FxWingHalfSpace = 130;
        private static Transform fxWing;
        /// <summary>
        /// Story stage bonus chosen by calcResult from the star rating. It is shown on the screen
        /// and added to gold in P_Cleanup, doubled when M_Double is 1.
        /// </summary>
        private static int m_Bonus_Stage;
        private const int bonusMinNum = 3;
        /// <summary>
        /// Star rating from 1 to 3 set by calcResult. When no limit is met, calcResult leaves it
        /// unchanged; P_Cleanup and TutorialUpGrade set it back to 0 after paying a medal for a
        /// rating of 3.
        /// </summary>
        private static int m_Rating;
        /// <summary>
        /// Best time of the current record after a win, shown in the Record label.
        /// </summary>
        private static float m_BestTime;
        /// <summary>
        /// Finishing place of the run, written elsewhere. calcResult and P_Init_Number compare it
        /// with the Limit values using &lt;=, so a lower place earns more stars.
        /// </summary>
        public static int m_RankTemp = 0;
        private static GameObject m_GO_Stars;
        private static Transform[] m_TFary_Stars;
        /// <summary>
        /// Holds the ranked standings parsed from the server. Init creates it and P_Cleanup sets it
        /// to null; E_onData_Result drops any reply that arrives while it is null.
        /// </summary>
        private static RD_Arena m_RD;
        /// <summary>
        /// Stays 0 until Framemove_Net makes its one delayed retry and sets it to 1; Init and
        /// P_Cleanup put it back to 0.
        /// </summary>
        private static int m_DelayQuery;
        /// <summary>
        /// Chase results from calcResult: the medal count, the stars (1 to 3 on a win, 0 on a loss)
        /// and the hit rate as a percentage with two decimals.
        /// </summary>
        private static int shootMedal = 0;
        private static int shootStarNum = 0;
        private static float hitProb = 0f;

        /// <summary>
        /// Raid results from calcResult. The coin count is already credited to gold there, and the
        /// extra value is 100 times it.
        /// </summary>
        private static int raidersStarNum = 0;
        private static int raidersCoinNum = 0;
        private static int raidersExtraCoinNum = 0;
        /// <summary>
        /// Set by calcResult when a chase win stores a new best time for its boss.
        /// </summary>
        private static bool breakBestRecord = false;
        /// <summary>
        /// Character index saved before a trial character is forced; RecoverTryUseChara and
        /// RecoverTryUseChara2 put it back.
        /// </summary>
        private static int oldChara;
        public static bool blackPackagePush = false;

        /// <summary>
        /// One random item kind per earned chase star. It has length 3 and is allocated once by
        /// InitShootBonusData.
        /// </summary>
        private static ShootBonusType[] shootBonustype;
        /// <summary>
        /// Item kind granted for a chase win; CleanupShootBonus adds shootBonusNum of this kind to
        /// the player's stock.
        /// </summary>
        private static ShootBonusType BonusType;
        private static int shootBonusNum = 0;
		/// <summary>
		/// Trial state. It is set to 1 when a trial run starts, and Init moves it to 2 when that
		/// run's result screen opens. The recover methods act only on 2, so the character is
		/// restored after the trial run, not before it.
		/// </summary>
		public static int isTryUseBlackCat = 0;
        /// <summary>
        /// Cache for M_Double; the property reads the preference again on every access.
        /// </summary>
        private static int m_Double;
        private static Vector3 Ary_Bottom_Pos;
        public static MessageType messageUnlock;
        private static Vector3 tempVec;
        public static bool gameEndGift;
        public static float rankBestUserTime;
        /// <summary>
        /// Double-reward flag stored under the preference key "u-d", where 1 means rewards are
        /// doubled. The setter stores only the value 1 and ignores any other value, so this
        /// property can switch the flag on but not off.
        /// </summary>
        public static int M_Double
        {

            get
            {
                m_Double = Perfs_FENRATRA.GetInt("u-d");
                return m_Double;
            }
            set
            {
                m_Double = Perfs_FENRATRA.GetInt("u-d");
                if (value == 1)
                {


                    // Skips the write when the stored value is already 1.
                    if (m_Double == value)
                    {
                        return;
                    }
                    m_Double = value;
                    Perfs_FENRATRA.SetInt("u-d", m_Double);
                }

            }
        }
        /// <summary>
        /// The p_win passed to the last calcResult; E_Click_Next goes straight to the next run when
        /// it is true.
        /// </summary>
        private static bool currentWin = false;
        //=============================================
        // Basic Operation
        //=============================================
        public static void Init(bool p_win)
        {
            m_DelayQuery = 0;

            // Shows the panel first; the rest of Init only shows and hides its children.
            UI3D.Result.Show();
            // Ranked runs use the four-part rank headers and other modes use the plain win or fail
            // title. UIRank, called further down, can replace the ranked header chosen here.
            if (p_win)
            {
                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank)
                {
                    HideRankFaileHead();
                    ShowRankWinHead();
                }
                else
                {
                    ShowWinParticle();
                    UI3D.Result.Img.Title_Fail.Hide();
                }
            }
            else
            {
                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank)
                {
                    HideRankWinHead();
                    ShowRankFaileHead();
                }
                else
                {
                    UI3D.Result.Img.Title_Win.Hide();
                }
            }
            // A fresh standings holder for this screen. Replies are parsed into it, and
            // E_onData_Result ignores replies once P_Cleanup has cleared it.
            m_RD = new RD_Arena();
            P_Init_Ranking();
           
            // Sets the retry cost label and the x2 labels beside the double button; later steps
            // decide whether they are visible.
            UI3D.Result.Num.Cost.setValue("10");

            UI3D.Result.Num.Multi.setValue("x2");
            UI3D.Result.Num.Multi_Enabled.setValue("x2");
            UI3D.Result.Num.RaiderCoinNum.Hide();
            // A trial run started by TryUseBlackCat or TryUseBlackCat2 has now ended, so it is
            // marked 2 and the next P_Cleanup restores the previous character.
            if (isTryUseBlackCat == 1)
            {
                isTryUseBlackCat = 2;
                
            }
            HideShootView();
            UI3D.Result.Img.font_chaseFail.Hide();

            UI3D.Result.Img.hitProb.Hide();
            UI3D.Result.Img.fontCollect.Show();
            // Bottom slots are 0 back, 1 play again, 2 next, 3 back and 4 play again for ranked,
            // chase and raid. Every button shares E_Check, which returns false while an overlay or
            // a network request is active.
            UI3D.Result.Btn.Ary_Bottom[0].E_Click = E_Click_Back;
            UI3D.Result.Btn.Ary_Bottom[1].E_Click = E_Click_Again;
            UI3D.Result.Btn.Ary_Bottom[2].SeType = QUALARA.UICore.SE_Type.DefaultDone;
            UI3D.Result.Btn.Ary_Bottom[2].E_Click = E_Click_Next;
            UI3D.Result.Btn.Ary_Bottom[3].E_Click = E_Click_Back;
            UI3D.Result.Btn.Ary_Bottom[4].E_Click = E_Click_AgainShoot;
            UI3D.Result.Btn.Ary_Bottom[0].E_Check = E_Check;
            UI3D.Result.Btn.Ary_Bottom[1].E_Check = E_Check;
            UI3D.Result.Btn.Ary_Bottom[2].E_Check = E_Check;
            UI3D.Result.Btn.Ary_Bottom[3].E_Check = E_Check;
            UI3D.Result.Btn.Ary_Bottom[4].E_Check = E_Check;
            UI3D.Result.Btn.Left.E_Click = E_Click_Left;
            UI3D.Result.Btn.Right.E_Click = E_Click_Right;
            UI3D.Result.Btn.Left.E_Check=E_Check;
            UI3D.Result.Btn.Right.E_Check = E_Check;
            // The disabled double button's check returns false in every case.
            UI3D.Result.Btn.Left_Enabled.E_Check = (p_tgt) => { return false; };

            UI3D.Result.Btn.Ary_Bottom[2].Show();

            // Slots 3 and 4 belong to ranked mode here; the chase and raid branch below shows them
            // again.
            if (Game_FENRATRA.GameMode != Game_FENRATRA.PlayMode.Rank)
            {
                UI3D.Result.Btn.Ary_Bottom[3].Hide();
                UI3D.Result.Btn.Ary_Bottom[4].Hide();
            }
            // Once the double reward is bought, the active double button is swapped for its
            // disabled look.
            if (M_Double == 1)
            {
                UI3D.Result.Btn.Left.Hide();
                UI3D.Result.Btn.Left_Enabled.Show();
            }
            else
            {
                UI3D.Result.Btn.Left.Show();
                UI3D.Result.Btn.Left_Enabled.Hide();
            }
            UI3D.Result.Img.fbghitProb.Hide();


            
            // Hides the next button when nothing follows this run: no next arena in free play, or
            // neither a next stage nor a next chapter in story mode.
            switch (Game_FENRATRA.GameType)
            {
                case Game_FENRATRA.PlayType.Free:
                    if (UIEV_Quick.isValidArean(UIEV_Quick.getArena() + 1))
                    {

                    }
                    else
                    {
                        UI3D.Result.Btn.Ary_Bottom[2].Hide();

                    }
                    break;
                case Game_FENRATRA.PlayType.Story:

                    if (Stage_FENRATRA.isValidStage(Stage_FENRATRA.SelectedStage + 1))
                    {

                    }
                    else if (Stage_FENRATRA.isValidChapter(Stage_FENRATRA.SelectedChapter + 1))
                    {

                    }
                    else
                    {
                        UI3D.Result.Btn.Ary_Bottom[2].Hide();

                    }
                    break;
            }


            // P_Init_Number must run before InitShowStarFx, because InitShowStarFx copies the star
            // visibility that P_Init_Number has just set.
            P_Init_Number();
            InitShowStarFx();

            // Hides the in-game HUD under the result panel.
            UI3D.Game.Hide();
            
            if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
            {
                if (p_win)
                {
                    PlayerData_FENRATRA.IntArySL UnlockStageInCurrt = Player_FENRATRA.me.Data.getIA_UnlockStage(Stage_FENRATRA.SelectedChapter);
                    // A stored 0 means this stage was not cleared before. Writing 1 here makes the
                    // unlock messages below fire only on the first clear.
                    if (UnlockStageInCurrt.Get(Stage_FENRATRA.SelectedStage) == 0)
                    {
                        UnlockStageInCurrt.Set(Stage_FENRATRA.SelectedStage, 1);
                        // When mUnLockBool is 1 the unlock messages are skipped, though the stage
                        // is still marked as cleared.
                        if (UIEV_Unlock.mUnLockBool != 1
                            )
                        {
                            messageUnlock = MessageType.WinUnlock;
                            // Clearing certain stages of chapters 1 and 2 queues a challenge
                            // message and opens a ranked opponent. Stage 2 of chapter 1 instead
                            // opens the chase unlock screen and records that raids are open.
                            if (Stage_FENRATRA.SelectedChapter == 1)
                            {

                                switch (Stage_FENRATRA.SelectedStage)
                                {
                                    case 0: MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.ChallengeReady_A02));
                                        Rank_FENRATRA.mChiLock = true;
                                        break;

                                    case 1: MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.ChallengeReady_A04));
                                        Rank_FENRATRA.mMouLock = true;
                                        break;
                                    case 2: UIEV_UnlockChase.Init(false);
                                        Raiders_FENRATRA.RecordOpen();
                                        break;
                                }
                            }
                            if (Stage_FENRATRA.SelectedChapter == 2)
                            {
                                switch (Stage_FENRATRA.SelectedStage)
                                {

                                    case 0: MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.ChallengeReady_A05));
                                        Rank_FENRATRA.mEmeLock = true;
                                        break;
                                    case 1: MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.ChallengeReady_A03));
                                        Rank_FENRATRA.mWesLock = true;
                                        break;
                                }
                            }

                            // True on the last stage of a chapter: for a chapter with 5 stages,
                            // that is stage index 4. Chapters 2 and 3 then queue a chase message.
                            if (Stage_FENRATRA.SelectedStage + 1 == PlayerRecord_FENRATRA.Chapter_getStageCount(Stage_FENRATRA.SelectedChapter))
                            {
                                switch (Stage_FENRATRA.SelectedChapter)
                                {
                                    case 1: break;
                                    case 2: MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.ChaseReady_2)); break;
                                    case 3: MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.ChaseReady_3)); break;
                                }
                            }
                            // Runs the message queue only if something was added. Its finish
                            // callback opens the chase unlock for chapter 1, stage 1.
                            if (MessageS_FENRATRA.Peek() != null)
                            {
                                UIEV_FX.ShowMask();
                                MessageS_FENRATRA.Run_inGame((p_cnt) =>
                                {
                                    if (Stage_FENRATRA.SelectedChapter == 1
                                     && Stage_FENRATRA.SelectedStage == 1
                                    )
                                    {
                                        UIEV_UnlockChase.Init(true);
                                        UIEV_Main.mSuccess13 = UIEV_Main.Success13.UnLock;
                                    }

                                });
                            }
                        }
                    }
                }
            }

            ShootEndCameras.RecoverCamera();
            UI3D.Result.Img.font_bonus_gold.Hide();
            UI3D.Result.Num.RaiderCoinNum.Hide();

            // UIRank runs after the win/fail headers above, so in ranked mode its time comparison
            // decides which header stays visible.
            UIRank();

            // Chase and raid share one layout: hit rate, boss best time, item reward, jade and
            // retry buttons. The raid part further down hides the chase-only pieces and shows
            // coins instead.
            if ((Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot || Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Raiders)
                )
            {
                if (Game_FENRATRA.GameMode != Game_FENRATRA.PlayMode.Rank)
                {


                    UI3D.Result.Img.font_bonus_gold.Hide();
                    UI3D.Result.Num.RaiderCoinNum.Hide();

                UI3D.Result.Btn.Ary_Bottom[3].Show();
                UI3D.Result.Btn.Ary_Bottom[4].Show();


                UI3D.Result.Img.rankLeft.Hide();
                UI3D.Result.Img.rankRight.Hide();
                
                UI3D.Result.Img.collect.Hide();
                UI3D.Result.Img.bonus.Hide();
                UI3D.Result.Img.hitProb.Show();
                UI3D.Result.Img.fontCollect.Hide();
                UI3D.Result.Btn.Right.Hide();
                UI3D.Result.Btn.Left.Hide();
                UI3D.Result.Btn.Left_Enabled.Hide();
                UI3D.Result.Img.medal.Hide();
                UI3D.Result.Num.Rank.Hide();
                
                // hitProb already has two decimals, so for example 87.65 becomes "87.65%".
                UI3D.Result.Num.Collect.setValue(hitProb + "%");
                // Shows the stored best time of the boss just fought, which calcResult may have
                // just lowered.
                switch (Shoot_FENRATRA.playType)
                {
                    case Shoot_FENRATRA.PlayType.OneEar :
                        UI3D.Result.Num.Record.setValue(String_QUALARA.Format_MS(Shoot_FENRATRA.mOneBestTime));
                        break;
                    case Shoot_FENRATRA.PlayType.BearBoos:
                        UI3D.Result.Num.Record.setValue(String_QUALARA.Format_MS(Shoot_FENRATRA.mBearBestTime));
                        break;
                    case Shoot_FENRATRA.PlayType.ApeDoctor:
                        UI3D.Result.Num.Record.setValue(String_QUALARA.Format_MS(Shoot_FENRATRA.mApeBestTime));
                        break;
                }
                



                // Hides back, again and next, leaving slots 3 and 4 as the only exits.
                for (int i = 0; i < 3; i++)
                {
                    UI3D.Result.Btn.Ary_Bottom[i].Hide();
                }

                // Shows only the icon of the item kind won. After a loss BonusType keeps its
                // previous value while shootBonusNum is 0.
                ShowShootBonusItems((int)BonusType);
                UI3D.Result.Num.ShootItemNum.setValue("x" + shootBonusNum);

                // A three-star chase win credits 10 jade right here, when the screen is built,
                // rather than in P_Cleanup.
                if (shootStarNum == 3)
                {
                    UI3D.Result.Img.shootJade.Show();
                    UI3D.Result.Num.ShootJadeNum.Show();
                    UI3D.Result.Num.ShootJadeNum.setValue("10");
                    Player_FENRATRA.me.Data.Jade += 10;
                }
                else
                {
                    UI3D.Result.Img.shootJade.Hide();
                    UI3D.Result.Num.ShootJadeNum.Hide();
                }

                // Earned stars are shown and their empty frames hidden; on a loss shootStarNum is
                // 0 and nothing changes.
                for (int i = 0; i < shootStarNum; i++)
                {
                    UI3D.Result.Img.Ary_Star[i].Show();
                    UI3D.Result.Img.Ary_StarBG[i].Hide();
                }
                // A lost chase hides every child of the panel, then shows only the fail text and
                // the two retry/back buttons.
                if (!p_win)
                {
                    UI3D.Result.dispAllChilren(false);
                    UI3D.Result.Img.font_chaseFail.Show();
                    UI3D.Result.Btn.Ary_Bottom[3].Show();
                    UI3D.Result.Btn.Ary_Bottom[4].Show();
                }
                else
                {
                    UI3D.Result.Img.font_chaseFail.Hide();
                    for (int i = 0; i < shootStarNum; i++)
                    {
                        switch (shootBonustype[i])
                        {
                            case ShootBonusType.Boost:
                                break;
                            case ShootBonusType.Missile:
                                break;
                            case ShootBonusType.Stealth:
                                break;
                            case ShootBonusType.Shield:
                                break;
                            default:
                                break;
                        }
                        
                    }

                    switch (shootStarNum)
                    {
                        case 1:
                            for (int i = 0; i < shootStarNum; i++)
                            {
                                switch (shootBonustype[i])
                                {
                                    case ShootBonusType.Boost:
                                        break;
                                    case ShootBonusType.Missile:
                                        break;
                                    case ShootBonusType.Stealth:
                                        break;
                                    case ShootBonusType.Shield:
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                    }
                    
                }
                // Each boss has its own play counter (0, 1, 2). Once the count reaches playTimes,
                // the free "again" image is hidden so the retry shows its diamond cost; before
                // that, the cost is hidden.
                switch (Shoot_FENRATRA.playType)
                {
                    case Shoot_FENRATRA.PlayType.OneEar: if (Shoot_FENRATRA.GetPlayShootTimes(0) >= Shoot_FENRATRA.playTimes)
                        {
                            UI3D.Result.Img.Again.Hide();
                           
                        }
                        else
                        {
                            UI3D.Result.Img.Diamond.Hide();
                            UI3D.Result.Num.Cost.Hide();
                        }
                        break;
                    case Shoot_FENRATRA.PlayType.BearBoos: if (Shoot_FENRATRA.GetPlayShootTimes(1) >= Shoot_FENRATRA.playTimes)
                        {
                            UI3D.Result.Img.Again.Hide();

                        }
                        else
                        {
                            UI3D.Result.Img.Diamond.Hide();
                            UI3D.Result.Num.Cost.Hide();
                        }
                        break;
                    case Shoot_FENRATRA.PlayType.ApeDoctor: if (Shoot_FENRATRA.GetPlayShootTimes(2) >= Shoot_FENRATRA.playTimes)
                        {
                            UI3D.Result.Img.Again.Hide();

                        }
                        else
                        {
                            UI3D.Result.Img.Diamond.Hide();
                            UI3D.Result.Num.Cost.Hide();
                        }
                        break;
                }
                // Raids reuse the chase layout but replace hit rate, record and time with the coin
                // total computed in calcResult.
                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Raiders)
                {
                    UI3D.Result.Img.fbg_separator.Hide();
                    UI3D.Result.Num.ShootItemNum.Hide();
                    UI3D.Result.Img.hitProb.Hide();
                    UI3D.Result.Num.Collect.Hide();
                    UI3D.Result.Img.font_record.Hide();
                    UI3D.Result.Num.Record.Hide();
                    UI3D.Result.Img.font_elapsed.Hide();
                    UI3D.Result.Num.Elapsed.Hide();
                    UI3D.Result.Img.fbg_1.Hide();
                    UI3D.Result.Img.fbg_2.Hide();
                    
                    UI3D.Result.Img.font_bonus_gold.Show();
                    UI3D.Result.Num.RaiderCoinNum.Show();

                    UI3D.Result.Num.RaiderCoinNum.setValue(raidersCoinNum);
                    HideShootBonusItem();
                    // When the map's diamond retry is enabled, the cost is shown in place of the
                    // free "again" image.
                    if (Raiders_FENRATRA.GetDiamondEnable((int)Raiders_FENRATRA.mapType))
                    {
                        UI3D.Result.Img.Again.Hide();
                        UI3D.Result.Img.Diamond.Show();
                        UI3D.Result.Num.Cost.Show();
                    }
                    else
                    {
                        UI3D.Result.Img.Diamond.Hide();
                        UI3D.Result.Num.Cost.Hide();
                        UI3D.Result.Img.Again.Show();
                    }
                }
                }
            }
            else
            {
                // Normal races hide every retry element. Ranked mode sends the standings query,
                // whose reply fills the rank labels that UIRank set to placeholders.
                HideShootView();
                UI3D.Result.Img.font_chaseFail.Hide();
                if (Game_FENRATRA.GameMode != Game_FENRATRA.PlayMode.Rank)
                {
                    UI3D.Result.Img.Diamond.Hide();
                    UI3D.Result.Num.Cost.Hide();
                    UI3D.Result.Img.Challenge.Hide();
                    UI3D.Result.Img.Again.Hide();
                    UI3D.Result.Btn.Ary_Bottom[3].Hide();
                    UI3D.Result.Btn.Ary_Bottom[4].Hide();
                }
                else
                {
                    P_Request();
                }
            }

            UI3D.Result.Img.fbghitProb.Hide();
            // On a win, the static star images are replaced by an animated effect object placed
            // where the middle star sits, under the same parent.
            if (p_win)
            {
                Transform i = UI3D.Result.Img.Ary_Star[1].TF;
                m_GO_Stars = UICore.LoadAB_FX_UI("stars", i.renderer);
                m_GO_Stars.transform.parent = i.parent;
                m_GO_Stars.transform.localPosition = i.localPosition;
                m_GO_Stars.transform.localScale = Vector3.one;
                m_TFary_Stars = new Transform[3];
                // Each child star_1 to star_3 is visible only if the matching UI star was, and the
                // UI star is then hidden. InitShowStarFx has already copied the earlier
                // visibility, so ShowStarFx still knows which stars were earned.
                for (int j = 0; j < m_TFary_Stars.Length; j++)
                {
                    m_TFary_Stars[j] = m_GO_Stars.transform.FindChild("star_" + (j + 1));

                    m_TFary_Stars[j].renderer.enabled = UI3D.Result.Img.Ary_Star[j].Disp;
                    UI3D.Result.Img.Ary_Star[j].Disp = false;
                }
                    
            }

        }

        /// <summary>
        /// Hides the three top-rank character marks; P_applyRecord shows them again for entries
        /// that have a photo.
        /// </summary>
        private static void P_Init_Ranking()
        {

            for (int i = 0; i < UI3D.Result.Img.Ary_Rank_Mark.Length; i++)
            {
                UI3D.Result.Img.Ary_Rank_Mark[i].Hide();
            }
        }
        /// <summary>
        /// Outside ranked mode, hides every ranking widget. In ranked mode, hides the normal result
        /// widgets, sets placeholders for the server values and compares this run's time with the
        /// best kept in rankBestUserTime.
        /// </summary>
        private static void UIRank()
        {
            if (Game_FENRATRA.GameMode != Game_FENRATRA.PlayMode.Rank)
            {
                UI3D.Result.Img.RankFailFont.Hide();
                UI3D.Result.Img.RankCurrentRank.Hide();
                UI3D.Result.Num.RankCurrent.Hide();

                for (int i = 0; i < 3; i++)
                {
                    UI3D.Result.Img.RankFirstTreenNo[i].Hide();
                    UI3D.Result.Img.RankFirstTreenBG[i].Hide();
                    UI3D.Result.Img.Ary_Rank_Mark[i].Hide();
                    UI3D.Result.Num.ServerFirstRank[i].Hide();
                    UI3D.Result.Img.ranSeps[i].Hide();
                }
                HideRankWinHead();
                HideRankFaileHead();
            }
            else
            {
                UI3D.Result.Img.Font_Rank_Left.Hide();
                UI3D.Result.Img.Font_Rank_Right.Hide();
                UI3D.Result.Num.Rank.Hide();
                UI3D.Result.Btn.Left.Hide();
                UI3D.Result.Btn.Left_Enabled.Hide();
                UI3D.Result.Btn.Right.Hide();
                UI3D.Result.Img.fbg_separator.Hide();
                UI3D.Result.Img.fbg_3.Hide();
                UI3D.Result.Img.fontCollect.Hide();
                UI3D.Result.Img.collect.Hide();
                UI3D.Result.Num.Collect.Hide();
                UI3D.Result.Img.bonus.Hide();
                UI3D.Result.Img.medal.Hide();
                UI3D.Result.Num.ShootItemNum.Hide();
                UI3D.Result.Num.ShootJadeNum.Hide();
                HideNormalHead();
                HideAllStar();
                ShowRankingBtn();
                UI3D.Result.Num.Record.setValue("--:--:--");
                UI3D.Result.Num.RankCurrent.setValue("-----");
                UI3D.Result.Num.ServerFirstRank[0].setValue("-----");
                UI3D.Result.Num.ServerFirstRank[1].setValue("-----");
                UI3D.Result.Num.ServerFirstRank[2].setValue("-----");

                // Times are compared in whole milliseconds, so 62.345 seconds becomes 62345. A
                // time equal to or slower than the best shows the fail header; a faster one
                // becomes the new best and shows the win header with the wing effect.
                if (rankBestUserTime != 0) 
                {
                    if ((int)(Game_FENRATRA.Time_GameUsed * 1000) >= rankBestUserTime)
                    {
                        ShowRankFaileHead();
                        HideRankWinHead();
                        UI3D.Result.Img.Title_Win.Hide();
                    }
                    else
                    {
                        ShowWinParticle();
                        rankBestUserTime = (int)(Game_FENRATRA.Time_GameUsed * 1000);
                        HideRankFaileHead();
                        ShowRankWinHead();
                        UI3D.Result.Img.Title_Fail.Hide();
                    }
                }
                else
                {
                    // A best of 0 means none is stored yet, so the first ranked run counts as a
                    // win and sets the best.
                    rankBestUserTime = (int)(Game_FENRATRA.Time_GameUsed * 1000);
                    HideRankFaileHead();
                    ShowRankWinHead();
                    UI3D.Result.Img.Title_Fail.Hide();
                }
            }
        }

        /// <summary>
        /// Ranked exits are slots 3 and 4. With no attempts left the retry shows its diamond cost;
        /// otherwise it shows the free "again" image.
        /// </summary>
        private static void ShowRankingBtn()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        UI3D.Result.Btn.Ary_Bottom[i].Hide();
                    }

                    UI3D.Result.Btn.Ary_Bottom[3].Show();
                    UI3D.Result.Btn.Ary_Bottom[4].Show();
                    if (Rank_FENRATRA.CurrentLeftTimes <= 0)
                    {
                        UI3D.Result.Num.Cost.Show();
                        UI3D.Result.Img.Diamond.Show();
                        UI3D.Result.Img.Again.Hide();
                    }
                    else
                    {
                        UI3D.Result.Num.Cost.Hide();
                        UI3D.Result.Img.Diamond.Hide();
                        UI3D.Result.Img.Again.Show();
                    }
                    UI3D.Result.Img.Challenge.Show();

                }
        private static void HideAllStar()
        {
            for (int i = 0; i < 3; i++)
            {
                UI3D.Result.Img.Ary_Star[i].Hide();
                UI3D.Result.Img.Ary_StarBG[i].Hide();
            }
        }
        /// <summary>
        /// Hides the four parts of the plain win and fail titles so only the rank headers can
        /// appear.
        /// </summary>
        private static void HideNormalHead()
        {
            for (int i = 0; i < 4; i++)
            {
                UI3D.Result.Img.Title_WinFont[i].Hide();
                UI3D.Result.Img.Title_FailFont[i].Hide();
            }

        }
        /// <summary>
        /// Each rank header is built from four images.
        /// </summary>
        private static void ShowRankWinHead()
        {
            for (int i = 0; i < 4; i++)
            {
                UI3D.Result.Img.RankHeadWin[i].Show();


            }
        }
        private static void HideRankWinHead()
        {
            for (int i = 0; i < 4; i++)
            {
                UI3D.Result.Img.RankHeadWin[i].Hide();
            }
        }
        private static void ShowRankFaileHead()
        {
            for (int i = 0; i < 4; i++)
            {
                UI3D.Result.Img.RankHeadFaile[i].Show();
            }
        }
        private static void HideRankFaileHead()
        {
            for (int i = 0; i < 4; i++)
            {
                UI3D.Result.Img.RankHeadFaile[i].Hide();
            }

        }
        /// <summary>
        /// Plays the two wing effects around the win title, finding the effect root on first use.
        /// Both wings use the left-wing effect: i = 0 sits 130 units left of the title
        /// (Vector3.left points to negative x) and i = 1 sits 130 units right. ResetParticle turns
        /// the second wing around.
        /// </summary>
        private static void ShowWinParticle()
        {
            if (m_TF_Container == null)
            {
                m_TF_Container = GO_QUALARA.Find("/" + GOName);
            }
            SoundMgr_FENRATRA.playSE("winwing", false);
            for (int i = 0; i < 2; i++)
            {
                fxWing = FX_Mgr.playFX(null, fx_wingL, m_TF_Container, UI3D.Result.Img.Title_Win.TF.transform.position + (i == 0 ? 1 : -1) * Vector3.left * FxWingHalfSpace);
                ResetParticle(fxWing, i == 0 ? true : false);
            }
        }
        /// <summary>
        /// Scales the particle size with screen width: 480 pixels gives 480 × 10 − 2700 = 2100, and
        /// 1080 gives 8100. The right wing is turned by setting its local y angle to 90 before it
        /// plays.
        /// </summary>
        private static void ResetParticle(Transform tfParent, bool isLeft)
        {
            ParticleSystem particle = tfParent.GetComponentInChildren<ParticleSystem>();
            particle.startSize = (Screen.width * 10) - 2700;
            if (!isLeft)
            {
                Vector3 temp = particle.transform.localEulerAngles;
                temp.y = 90;
                particle.transform.localEulerAngles = temp;
            }
			
            particle.Play();
        }

        /// <summary>
        /// Starts the star sequence: records the current realtime, starts at star 0 and copies
        /// which stars are visible. It must run after the stars' visibility is final for this run.
        /// </summary>
        private static void InitShowStarFx()
        {
            if (m_TF_Container == null)
            {
                m_TF_Container = GO_QUALARA.Find("/" + GOName);
            }
            currentTimes = Time.realtimeSinceStartup;
            starIndex = 0;
            isActivity = true;
            starState = null;
            starState = new bool[3];
            for (int i = 0; i < starState.Length; i++)
            {
                starState[i] = UI3D.Result.Img.Ary_Star[i].Disp;
            }
        }
        /// <summary>
        /// Handles one star each time TimeSpace has passed, measured in real time so a zero time
        /// scale does not stop it. With three stars the steps land about 0.2, 0.4 and 0.6 seconds
        /// after InitShowStarFx. An earned star gets an effect and a sound, and isActivity drops on
        /// the third step so later frames skip this method.
        /// </summary>
        private static void ShowStarFx()
        {
            if (Time.realtimeSinceStartup > currentTimes + TimeSpace)
            {
                if (starIndex == 2)
                {
                    isActivity = false;
                }
                if (starState[starIndex])
                {
                    FX_Mgr.playFX(null, fx_star, m_TF_Container, UI3D.Result.Img.Ary_Star[starIndex].TF.transform.position);
                    SoundMgr_FENRATRA.playSE("resulstar", false);
                }
                starIndex++;
                currentTimes = Time.realtimeSinceStartup;
            }
        }
        /// <summary>
        /// Meant to be called every frame; it does work only while the star sequence is active.
        /// </summary>
        public static void Framemove()
        {

            if (!isActivity)
            {
                return;
            }
            ShowStarFx();
        }
        /// <summary>
        /// Works in ranked mode only: spins the sync icon and drives the pending HTTP request. The
        /// four callbacks hide the sync icon, send the query again, end the fade and leave the
        /// screen, and return 10 or 1 to the request handler.
        /// </summary>
        public static void Framemove_Net()
        {
            if (Game_FENRATRA.GameMode != Game_FENRATRA.PlayMode.Rank)
            {
                return;
            }
            UIEV_Game.RotateNetSync();


            if (Game_FENRATRA.Http.Framemove(() =>
                    {
                        UI3D.Game.Img.NetSync.Hide();
                    },
                                  () =>
                    {
                        P_Request();
                    },
                                  () =>
                    {
                        UIEV_FX.Fade_End();
                        E_Click_Back(null);
                    },
                                       () =>
                                       {
                                           // Returns 10 only before the delayed retry, when the
                                           // server gives the player no rank yet and this run's
                                           // time is below the admission line's time; otherwise it
                                           // returns 1.
                                           if (m_DelayQuery == 0
                                            && m_RD.User.Rank == 0
                                            && Game_FENRATRA.Time_GameUsed < m_RD.AdmLine.Time)
                                           {
                                               return 10f;
                                           }
                                           return 1f;
                                       }
                                   ))
            {
                Debug.LogWarning("my rank: " + m_RD.User.Rank + ", my time: " + Game_FENRATRA.Time_GameUsed + ", adm-line time: " + m_RD.AdmLine.Time);
                // The same condition gets one retry. The flag is set so the retry cannot repeat,
                // and a timeout dialog offers to send P_Request again or to go back.
                if (m_DelayQuery == 0
                 && m_RD.User.Rank == 0
                 && Game_FENRATRA.Time_GameUsed < m_RD.AdmLine.Time)
                {
                    m_DelayQuery = 1;
                    UI3D.Game.Img.NetSync.Hide();
                    UIEV_MessageNet.Timeout(true, () =>
                    {
                        P_Request();
                    }, () =>
                    {
                        UIEV_FX.Fade_End();
                        E_Click_Back(null);
                    });
                }
                else
                {
                    UIEV_FX.Fade_End();
                    UI3D.Game.Img.NetSync.Hide();
                }
            }
        }
        
        private static void HideFShootView()
        {
        }
        /// <summary>
        /// Hides the four item icons and the jade icon, skipping any icon slot that is null.
        /// </summary>
        private static void HideShootView()
        {
            for (int i = 0; i < 4; i++)
            {
                if (UI3D.Result.Img.shootBonus[i] != null)
                {
                    UI3D.Result.Img.shootBonus[i].Hide();
                }

            }
            UI3D.Result.Img.shootJade.Hide();
        }
        /// <summary>
        /// Hides the same four icons as HideShootView but without the null check; used for raids.
        /// </summary>
        private static void HideShootBonusItem()
        {
            for (int i = 0; i < 4; i++)
            {
                UI3D.Result.Img.shootBonus[i].Hide();
            }
        }


        /// <summary>
        /// Shows the single icon at slot index - 1 and hides the rest. Missile (2) shows slot 1,
        /// while Unknown (0) gives -1 and hides all four.
        /// </summary>
        private static void ShowShootBonusItems(int index)
        {
            int setIndex = index - 1;
            for (int i = 0; i < 4; i++)
            {
                if (i != setIndex)
                {
                    UI3D.Result.Img.shootBonus[i].Hide();
                }
                else
                {
                    UI3D.Result.Img.shootBonus[i].Show();
                }
            }
        }

        /// <summary>
        /// Clears the chase item reward before each scoring; the array is created once and reused.
        /// </summary>
        private static void InitShootBonusData()
        {
            shootBonusNum = 0;
            if (shootBonustype == null)
            {
                shootBonustype = new ShootBonusType[3];
            }
            for (int i = 0; i < shootBonustype.Length; i++)
            {
                shootBonustype[i] = ShootBonusType.Unknown;
            }
        }
        /// <summary>
        /// Starts a trial run with character 6 when the chase or raid flow is at its Dialog step.
        /// It moves the step to TryUse, saves the current character, selects 6 and reloads the
        /// current mode.
        /// </summary>
        public static void TryUseBlackCat2(bool isRaider)
        {
            if (isRaider)
            {
               
                if (UIEV_Deposer.GetFirstCompletePushSuper == UIEV_Deposer.PushSuperStep.Dialog)
                {
                    UIEV_Deposer.GetFirstCompletePushSuper = UIEV_Deposer.PushSuperStep.TryUse;
                    isTryUseBlackCat = 1;
                    oldChara = Player_FENRATRA.me.Data.Selected;
                    Player_FENRATRA.me.Data.Selected = 6;
                    E_Click_AgainShoot(null);
                }
            }
            else
            {
                if (UIEV_Chase.GetFirstCompletePushSuper == UIEV_Chase.PushSuperStep.Dialog)
                {
                    UIEV_Chase.GetFirstCompletePushSuper = UIEV_Chase.PushSuperStep.TryUse;
                    isTryUseBlackCat = 1;
                    oldChara = Player_FENRATRA.me.Data.Selected;
                    Player_FENRATRA.me.Data.Selected = 6;
                    E_Click_AgainShoot(null);
                }
            }
        }
        /// <summary>
        /// After a trial run (state 2) that reached the PushGiftSuper step, closes the step as Over
        /// and gives back the saved character, unless character 6 has become usable.
        /// </summary>
        public static void RecoverTryUseChara2()
        {
            switch (Game_FENRATRA.GameMode)
            {
                case Game_FENRATRA.PlayMode.Raiders:
                    if (UIEV_Deposer.GetFirstCompletePushSuper == UIEV_Deposer.PushSuperStep.PushGiftSuper && isTryUseBlackCat == 2)
                    {
                        UIEV_Deposer.GetFirstCompletePushSuper = UIEV_Deposer.PushSuperStep.Over;
                        if (!Player_FENRATRA.me.Role[6].Usable)
                        {
                            Player_FENRATRA.me.Data.Selected = oldChara;
                        }
                    }
                    break;
                case Game_FENRATRA.PlayMode.Shoot:
                     if (UIEV_Chase.GetFirstCompletePushSuper == UIEV_Chase.PushSuperStep.PushGiftSuper && isTryUseBlackCat == 2)
                    {
                        UIEV_Chase.GetFirstCompletePushSuper = UIEV_Chase.PushSuperStep.Over;
                        if (!Player_FENRATRA.me.Role[6].Usable)
                        {
                            Player_FENRATRA.me.Data.Selected = oldChara;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Starts a tutorial trial. The lead step chooses character 3 or 6, moves to its Using
        /// step, saves the current character and replays the run through E_Click_Again.
        /// </summary>
        public static void TryUseBlackCat()
        {
            if (UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.BlackCatTryUse)
            {
                isTryUseBlackCat = 1;
                UIEV_Lead.mLeadTur = UIEV_Lead.LeadTur.BlackCatUsing;
                oldChara = Player_FENRATRA.me.Data.Selected;
                Player_FENRATRA.me.Data.Selected = 3;
                E_Click_Again(null);
            }
            else if (UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.BlackCat2TryUse)
            { 
                isTryUseBlackCat = 1;
				UIEV_Lead.mLeadTur = UIEV_Lead.LeadTur.BlackCat2Using;
                oldChara = Player_FENRATRA.me.Data.Selected;
                Player_FENRATRA.me.Data.Selected = 6;
                E_Click_Again(null);
            }
        }
        /// <summary>
        /// Ends a tutorial trial once its run is over (state 2): sets the lead step to Over, clears
        /// the special flag and restores the saved character.
        /// </summary>
        public static void RecoverTryUseChara()
        {
            if (UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.BlackCatUsing || UIEV_Lead.mLeadTurSpecial)
            {
                if (isTryUseBlackCat == 2)
                {
                    UIEV_Lead.mLeadTur = UIEV_Lead.LeadTur.Over;
                   
                    UIEV_Lead.mLeadTurSpecial = false;
                    Player_FENRATRA.me.Data.Selected = oldChara;
                
                }
            }
            else if (UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.BlackCat2Using || UIEV_Lead.mLeadTurSpecial)
            {
                if (isTryUseBlackCat == 2)
                {
                    UIEV_Lead.mLeadTur = UIEV_Lead.LeadTur.Over;
                   
                    UIEV_Lead.mLeadTurSpecial = false;
                    Player_FENRATRA.me.Data.Selected = oldChara;
                 
                }
            }
        }
        //=============================================
        // Number
        //=============================================
        public static void calcResult(bool p_win)
        {
            int Story_ID = 0;
            int Arena = -1;
            Record_FENRATRA record;
            float hitrateRd = 0;
            float elapsedRd = 0;
            hitProb = 0f;
            shootStarNum = 0;
            shootMedal = 0;
            breakBestRecord = false;
            // Clears the chase item reward first so that a loss grants no items in
            // CleanupShootBonus.
            InitShootBonusData();
            currentWin = p_win;
            raidersStarNum = 0;
            raidersCoinNum = 0;
            raidersExtraCoinNum = 0;
            
            m_Bonus_Stage = 0;
            if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
            {
                Value_Story_FENRATRA.StoryData story;
                UIEV_Story.getStoryData(out story);
                // Story records are keyed by the story number; free play uses Mode * 10 + Arena
                // below.
                Story_ID = story.No;
                Arena = story.Arena;
                
                // Time attack truncates the elapsed time to whole seconds and compares with <.
                // With limits 60, 80 and 100, a time of 59.9 counts as 59 and gets 3 stars, 60.0
                // gets 2, and 100.0 gets none.
                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.TimeAttack)
                {
                    if ((int)Game_FENRATRA.Time_GameUsed < story.Limit_1st)
                    {
                        m_Bonus_Stage = story.Bonus_1st;
                        m_Rating = 3;
                    }
                    else if ((int)Game_FENRATRA.Time_GameUsed < story.Limit_2st)
                    {
                        m_Bonus_Stage = story.Bonus_2st;
                        m_Rating = 2;
                    }
                    else if ((int)Game_FENRATRA.Time_GameUsed < story.Limit_3st)
                    {
                        m_Bonus_Stage = story.Bonus_3st;
                        m_Rating = 1;
                    }
                }
                else
                {
                    // Other modes compare the finishing place with <=. With Limit_1st 1 and
                    // Limit_2st 3, first place gets 3 stars and third place gets 2.
                    if (m_RankTemp <= story.Limit_1st)
                    {
                        m_Bonus_Stage = story.Bonus_1st;
                        m_Rating = 3;
                    }
                    else if (m_RankTemp <= story.Limit_2st)
                    {
                        m_Bonus_Stage = story.Bonus_2st;
                        m_Rating = 2;
                    }
                    else if (m_RankTemp <= story.Limit_3st)
                    {
                        m_Bonus_Stage = story.Bonus_3st;
                        m_Rating = 1;
                    }
                }
            }
            else if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Free)
            {
                Value_Free_FENRATRA.FreeData Free;
                Free = Value_FENRATRA.Free.getData((int)Game_FENRATRA.GameMode, UIEV_Quick.getArena());
                // For example, mode 2 and arena 3 give record id 23.
                Story_ID = Free.Mode * 10 + Free.Arena;
                Arena = Free.Arena;
                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.TimeAttack)
                {
                    if ((int)Game_FENRATRA.Time_GameUsed < Free.Limit_1st)
                    {
                        m_Rating = 3;
                    }
                    else if ((int)Game_FENRATRA.Time_GameUsed < Free.Limit_2st)
                    {
                        m_Rating = 2;
                    }
                    else if ((int)Game_FENRATRA.Time_GameUsed < Free.Limit_3st)
                    {
                        m_Rating = 1;
                    }
                }
                else if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot)
                {
                    // A chase win starts at one star, and hit rate and time can each add one. Hit
                    // rate is the AI's hit count divided by the player's shots, cut to two
                    // decimals: 0.87654 gives 8765, then 87.65.
                    if (p_win)
                    {
                        int useTime = 15;
                        shootStarNum = 1;
                        hitrateRd = (float)Shoot_FENRATRA.AIShootedTimes / (float)Shoot_FENRATRA.PlayerShootTimes;
                        hitProb = (int)(hitrateRd * 10000);
                        hitProb = hitProb / 100;
                        elapsedRd = Shoot_FENRATRA.PlayerTakeTime;
                        switch (Shoot_FENRATRA.playType)
                        {
                            case Shoot_FENRATRA.PlayType.OneEar:
                                // Each boss gives a base medal count (1, 2, 3) and item count (3,
                                // 4, 5). The best time is updated only outside the trial steps,
                                // and a stored 0 means no best yet.
                                shootMedal++;
                                shootBonusNum += 3;
                                useTime = Shoot_FENRATRA.useTimelevel02_one;
                                Debug.Log(UIEV_Chase.GetFirstCompletePushSuper);
                                if (UIEV_Chase.GetFirstCompletePushSuper != UIEV_Chase.PushSuperStep.TryUse && UIEV_Chase.GetFirstCompletePushSuper != UIEV_Chase.PushSuperStep.PushGiftSuper)
                                {
                                    if (elapsedRd < Shoot_FENRATRA.mOneBestTime || Shoot_FENRATRA.mOneBestTime == 0)
                                    {
                                        breakBestRecord = true;
                                        Shoot_FENRATRA.mOneBestTime = elapsedRd;
                                    }
                                }

                                break;
                            case Shoot_FENRATRA.PlayType.BearBoos:
                                shootMedal += 2;
                                shootBonusNum += 4;
                                useTime = Shoot_FENRATRA.useTimelevel02_bear;
                                if (UIEV_Chase.GetFirstCompletePushSuper != UIEV_Chase.PushSuperStep.TryUse && UIEV_Chase.GetFirstCompletePushSuper != UIEV_Chase.PushSuperStep.PushGiftSuper)
                                {
                                    if (elapsedRd < Shoot_FENRATRA.mBearBestTime || Shoot_FENRATRA.mBearBestTime == 0)
                                    {
                                        breakBestRecord = true;
                                        Shoot_FENRATRA.mBearBestTime = elapsedRd;
                                    }
                                }
                                break;
                            case Shoot_FENRATRA.PlayType.ApeDoctor:
                                shootMedal += 3;
                                shootBonusNum += 5;
                                useTime = Shoot_FENRATRA.useTimelevel02_ape;
                                if (UIEV_Chase.GetFirstCompletePushSuper != UIEV_Chase.PushSuperStep.TryUse && UIEV_Chase.GetFirstCompletePushSuper != UIEV_Chase.PushSuperStep.PushGiftSuper)
                                {
                                    if (elapsedRd < Shoot_FENRATRA.mApeBestTime || Shoot_FENRATRA.mApeBestTime == 0)
                                    {
                                        breakBestRecord = true;
                                        Shoot_FENRATRA.mApeBestTime = elapsedRd;
                                    }
                                }
                                break;
                        }
                        // Up to two extra medals for hit rate and time. Stars use separate
                        // thresholds, so a run meeting both star thresholds has 3 stars.
                        if (hitrateRd >= Shoot_FENRATRA.hitslevel02)
                        {
                            shootMedal++;
                        }
                        if (elapsedRd <= Shoot_FENRATRA.useTimelevel02)
                        {
                            shootMedal++;
                        }
                        if (hitrateRd >= Shoot_FENRATRA.hitslevel01)
                        {
                            shootStarNum++;
                        }
                        if (elapsedRd <= Shoot_FENRATRA.useTimelevel03)
                        {
                            shootStarNum++;
                        }
                        // Two stars replace the boss item count with 6, and three stars with 10;
                        // one star keeps the base count.
                        switch (shootStarNum)
                        {
                            case 2:
                                shootBonusNum = 6;
                                break;
                            case 3:
                                shootBonusNum = 10;
                                break;
                            default:
                                break;
                        }
                        // Draws one item kind for the reward and one per earned star.
                        BonusType = RandomBonusType();

                        for (int i = 0; i < shootStarNum; i++)
                        {
                            shootBonustype[i] = RandomBonusType();
                        }
                    }
                    else
                    {
                        // The zero check keeps hitProb at 0 when the AI landed no hits; the
                        // elapsed time is still stored.
                        if (Shoot_FENRATRA.AIShootedTimes != 0)
                        {
                            hitrateRd = (float)Shoot_FENRATRA.AIShootedTimes / (float)Shoot_FENRATRA.PlayerShootTimes;
                            hitProb = (int)(hitrateRd * 10000);
                            hitProb = hitProb / 100;
                        }
                        else
                        {
                            hitProb = 0;
                        }
                        elapsedRd = Shoot_FENRATRA.PlayerTakeTime;
                        shootMedal = shootMedal;
                    }
                }
                else if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Raiders)
                {
                    // Raid coins are credited here, which is why P_Cleanup skips the gold payout
                    // for raids. For example, 120 coins with a multiplier of 1.15 gives (int)138,
                    // doubled to 276 when M_Double is 1. The star thresholds are passed in the
                    // order 3rd, 2nd, 1st.
                    if (p_win)
                    {
                        raidersStarNum = Raiders_FENRATRA.GetStarNums(Free.Limit_3st, Free.Limit_2st, Free.Limit_1st);
                        raidersCoinNum = (int)(Raiders_FENRATRA.talkCoinsNums * GetProMultiple()) * ((M_Double == 1) ? 2 : 1);
                        Player_FENRATRA.me.Data.Gold += raidersCoinNum;
                        raidersExtraCoinNum = raidersCoinNum * 100;
                        m_Rating = 1;
                    }
                }
                else
                {
                    // The remaining free modes rate by finishing place like story mode, but
                    // without a stage bonus.
                    if (m_RankTemp <= Free.Limit_1st)
                    {
                        m_Rating = 3;
                    }
                    else if (m_RankTemp <= Free.Limit_2st)
                    {
                        m_Rating = 2;
                    }
                    else if (m_RankTemp <= Free.Limit_3st)
                    {
                        m_Rating = 1;
                    }
                }
            }

            // Only wins touch the saved record. Add may return null, and then nothing is saved.
            if (p_win)
            {
                record = Player_FENRATRA.me.Record.Add(Story_ID);
                if (record != null)
                {
                    record.Rating = m_Rating;
                    // A stored best time of 0 is treated as unset; otherwise the lower time is
                    // kept. m_BestTime keeps the result for the Record label.
                    if (record.BestTime == 0)
                    {
                        record.BestTime = Game_FENRATRA.Time_GameUsed;
                    }
                    else
                    {
                        record.BestTime = Mathf.Min(record.BestTime, Game_FENRATRA.Time_GameUsed);
                    }
                    m_BestTime = record.BestTime;

                    // Story records remember the chapter and stage; free records remember the
                    // arena.
                    if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
                    {
                        record.Story_Chapter = Stage_FENRATRA.SelectedChapter;
                        record.Story_Stage = Stage_FENRATRA.SelectedStage;
                    }
                    else if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Free)
                    {
                        record.Arena = Arena;
                    }
                    record.GameMode = Game_FENRATRA.GameMode;
                    record.GameType = Game_FENRATRA.GameType;
                    record.Win = 1;

                    Player_FENRATRA.me.Record.Save();
                }
            }
        }
        /// <summary>
        /// Random.Range with int bounds excludes the upper bound, so the result is 1 to 4 (Boost to
        /// Shield) and never Unknown or Count.
        /// </summary>
        private static ShootBonusType RandomBonusType()
        {
            ShootBonusType result = ShootBonusType.Unknown;
            int rate = UnityEngine.Random.Range(1, 5);
            result = (ShootBonusType)rate;
            return result;
        }


    
        /// <summary>
        /// Sets the star row and the number labels. All three stars start visible on a win and
        /// hidden on a loss. Then each earned star has its empty frame hidden and each missed star
        /// is hidden itself, so 2 stars hide frames 0 and 1 and star 2. When no limit is met, all
        /// stars are hidden and the frames stay.
        /// </summary>
        private static void P_Init_Number()
        {
            int i;
            string tempTime = "-- : -- : --";

            for (i = 0; i < UI3D.Result.Img.Ary_Star.Length; i++)
            {
                UI3D.Result.Img.Ary_Star[i].Disp = Game_FENRATRA.isWin;
            }

            if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
            {
                Value_Story_FENRATRA.StoryData story;
                UIEV_Story.getStoryData(out story);

                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.TimeAttack)
                {
                    if ((int)Game_FENRATRA.Time_GameUsed < story.Limit_1st)
                    {
                        UI3D.Result.Img.Ary_StarBG[0].Hide();
                        UI3D.Result.Img.Ary_StarBG[1].Hide();
                        UI3D.Result.Img.Ary_StarBG[2].Hide();
                    }
                    else if ((int)Game_FENRATRA.Time_GameUsed < story.Limit_2st)
                    {
                        UI3D.Result.Img.Ary_StarBG[0].Hide();
                        UI3D.Result.Img.Ary_StarBG[1].Hide();
                        UI3D.Result.Img.Ary_Star[2].Hide();
                    }
                    else if ((int)Game_FENRATRA.Time_GameUsed < story.Limit_3st)
                    {
                        UI3D.Result.Img.Ary_StarBG[0].Hide();
                        UI3D.Result.Img.Ary_Star[1].Hide();
                        UI3D.Result.Img.Ary_Star[2].Hide();
                    }
                    else
                    {
                        for (i = 0; i < UI3D.Result.Img.Ary_Star.Length; i++)
                        {
                            UI3D.Result.Img.Ary_Star[i].Hide();
                        }
                    }
                }
                else
                {
                    if (m_RankTemp <= story.Limit_1st)
                    {
                        UI3D.Result.Img.Ary_StarBG[0].Hide();
                        UI3D.Result.Img.Ary_StarBG[1].Hide();
                        UI3D.Result.Img.Ary_StarBG[2].Hide();
                    }
                    else if (m_RankTemp <= story.Limit_2st)
                    {
                        UI3D.Result.Img.Ary_StarBG[0].Hide();
                        UI3D.Result.Img.Ary_StarBG[1].Hide();
                        UI3D.Result.Img.Ary_Star[2].Hide();
                    }
                    else if (m_RankTemp <= story.Limit_3st)
                    {
                        UI3D.Result.Img.Ary_StarBG[0].Hide();
                        UI3D.Result.Img.Ary_Star[1].Hide();
                        UI3D.Result.Img.Ary_Star[2].Hide();
                    }
                    else
                    {
                        for (i = 0; i < UI3D.Result.Img.Ary_Star.Length; i++)
                        {
                            UI3D.Result.Img.Ary_Star[i].Hide();
                        }
                    }
                }
            }
            else if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Free)
            {
                Value_Free_FENRATRA.FreeData Free;
                Free = Value_FENRATRA.Free.getData((int)Game_FENRATRA.GameMode, UIEV_Quick.getArena());
                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.TimeAttack)
                {
                    if ((int)Game_FENRATRA.Time_GameUsed < Free.Limit_1st)
                    {
                        UI3D.Result.Img.Ary_StarBG[0].Hide();
                        UI3D.Result.Img.Ary_StarBG[1].Hide();
                        UI3D.Result.Img.Ary_StarBG[2].Hide();
                    }
                    else if ((int)Game_FENRATRA.Time_GameUsed < Free.Limit_2st)
                    {
                        UI3D.Result.Img.Ary_StarBG[0].Hide();
                        UI3D.Result.Img.Ary_StarBG[1].Hide();
                        UI3D.Result.Img.Ary_Star[2].Hide();
                    }
                    else if ((int)Game_FENRATRA.Time_GameUsed < Free.Limit_3st)
                    {
                        UI3D.Result.Img.Ary_StarBG[0].Hide();
                        UI3D.Result.Img.Ary_Star[1].Hide();
                        UI3D.Result.Img.Ary_Star[2].Hide();
                    }
                    else
                    {
                        for (i = 0; i < UI3D.Result.Img.Ary_Star.Length; i++)
                        {
                            UI3D.Result.Img.Ary_Star[i].Hide();
                        }
                    }
                }

                // This chain runs for every free mode, time attack included, after the block
                // above. Raids use the star count calcResult stored; other modes use the finishing
                // place.
                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Raiders)
                {
                    switch (raidersStarNum)
                    {
                        case 0:
                            UI3D.Result.Img.Ary_Star[0].Hide();
                            UI3D.Result.Img.Ary_Star[1].Hide();
                            UI3D.Result.Img.Ary_Star[2].Hide();
                            break;
                        case 1:
                            UI3D.Result.Img.Ary_StarBG[0].Hide();
                            UI3D.Result.Img.Ary_Star[1].Hide();
                            UI3D.Result.Img.Ary_Star[2].Hide();
                            break;
                        case 2:
                            UI3D.Result.Img.Ary_StarBG[0].Hide();
                            UI3D.Result.Img.Ary_StarBG[1].Hide();
                            UI3D.Result.Img.Ary_Star[2].Hide();
                            break;
                        case 3:
                            UI3D.Result.Img.Ary_StarBG[0].Hide();
                            UI3D.Result.Img.Ary_StarBG[1].Hide();
                            UI3D.Result.Img.Ary_StarBG[2].Hide();
                            break;
                    }
                }
                else if (m_RankTemp <= Free.Limit_1st)
                {
                    UI3D.Result.Img.Ary_StarBG[0].Hide();
                    UI3D.Result.Img.Ary_StarBG[1].Hide();
                    UI3D.Result.Img.Ary_StarBG[2].Hide();
                }
                else if (m_RankTemp <= Free.Limit_2st)
                {
                    UI3D.Result.Img.Ary_StarBG[0].Hide();
                    UI3D.Result.Img.Ary_StarBG[1].Hide();
                    UI3D.Result.Img.Ary_Star[2].Hide();
                }
                else if (m_RankTemp <= Free.Limit_3st)
                {
                    UI3D.Result.Img.Ary_StarBG[0].Hide();
                    UI3D.Result.Img.Ary_Star[1].Hide();
                    UI3D.Result.Img.Ary_Star[2].Hide();
                }
                else
                {
                    for (i = 0; i < UI3D.Result.Img.Ary_Star.Length; i++)
                    {
                        UI3D.Result.Img.Ary_Star[i].Hide();
                    }
                }
            }

            // Fills the labels: stage bonus, collected gold with the character bonus, elapsed
            // time, place, best time, and the medal count (x0 unless rated 3). For collected gold,
            // 200 gold × 1.1 gives 220, shown as 440 when doubled. These labels only display
            // values; P_Cleanup does the paying.
            tempTime = String_QUALARA.Format_MS(m_BestTime);
            UI3D.Result.Num.ShootItemNum.setValue((m_Bonus_Stage * ((M_Double == 1) ? 2 : 1)));
            UI3D.Result.Num.Collect.setValue((int)(Player_FENRATRA.me.Data.GoldInGame * GetProMultiple()) * ((M_Double == 1) ? 2 : 1));
            UI3D.Result.Num.Elapsed.setValue(String_QUALARA.Format_MS(Game_FENRATRA.Time_GameUsed));
            UI3D.Result.Num.Rank.setValue(m_RankTemp);
            UI3D.Result.Num.Record.setValue(tempTime);
            UI3D.Result.Num.ShootJadeNum.setValue(m_Rating==3 ? ((M_Double == 1) ? "x2" : "x1" ) : "x0");
        }
        //=============================================
        // Basic Event
        //=============================================
        private static bool E_Check(UICore.Clickable p_tgt)
        {
            if (UIEV_Unlock.isActive
                || UIEV_Lead.isShow
                || gameEndGift
                || UIEV_UnlockChase.isActive
                || UIEV_PEU.isActive
                )
            {
                return false;
            }
            if (UIEV_Purch2X.isActive)
            {
                return false;
            }

            if (Game_FENRATRA.Http != null
             && Game_FENRATRA.Http.isConnecting)
            {
                return false;
            }
            if (UIEV_MessageNet.isActive)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Pays out through P_Cleanup, then picks where the main flow returns. Story goes to the
        /// stage list and other types go to the quick menu. Chase, raid and ranked runs go to their
        /// own entry steps instead, and their GameMode is reset to Unknown.
        /// </summary>
        public static void E_Click_Back(UICore.Clickable p_tgt)
        {
            P_Cleanup();
            SoundMgr_FENRATRA.StopSE();
            if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot)
            {
                Shoot_FENRATRA.RecoveryChara();
            }
            if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
            {
                Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Stage_Enter;
            }
            else
            {
                Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Quick_Enter;
                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot)
                {
                    Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Unknown;
                    Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Chase_Enter;
                }
                else if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Raiders)
                {
                    Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Unknown;
                    Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Deposer_Enter;
                }
                else if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank)
                {
                    Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Unknown;
                    Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Rank_Enter;
                }

            }
        }
        /// <summary>
        /// Reloads the current chase, raid or ranked run directly, without P_Cleanup; other modes
        /// do nothing.
        /// </summary>
        static void E_Click_AgainShoot(UICore.Clickable p_tgt)
        {
            if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot)
            {
                Shoot_FENRATRA.ReLoad(true);
            }
            else if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Raiders)
            {
                Raiders_FENRATRA.ReLoad(true);
            }
            else if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank)
            {
                Rank_FENRATRA.ReLoad(true);
            }
        }
        /// <summary>
        /// Raids and chases share the same follow-up after buying a retry.
        /// </summary>
        public static void BuyRaiderAgainCallBack()
        {
            BuyShootAgainCallBack();
        }
        /// <summary>
        /// Pays out and sets the main step to Onlyme for the bought retry.
        /// </summary>
        public static void BuyShootAgainCallBack()
        {
            P_Cleanup();
            Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Onlyme;
            SoundMgr_FENRATRA.StopSE();
        }
		
		  /// <summary>
		  /// Pays out, then sets the main step to Onlyme, the same as the bought retry.
		  /// </summary>
		  private static void E_Click_Again(UICore.Clickable p_tgt)
        {
            P_Cleanup();
            Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Onlyme;
            SoundMgr_FENRATRA.StopSE();

        }
        /// <summary>
        /// After a win, the next stage or arena opens at once. After a loss, it opens only if the
        /// unlock flag is 1 or the next one is already unlocked. Otherwise the unlock dialog is
        /// shown, and cleanup and E_Next run only if it reports success. Other game types do
        /// nothing.
        /// </summary>
        private static void E_Click_Next(UICore.Clickable p_tgt)
        {
            if (currentWin)
            {
                P_Cleanup();
                E_Next();
            }
            else
            {
                bool temp;
                if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
                {
                    if (UIEV_Unlock.mUnLockBool == 1)
                    {
                        temp = true;
                    }
                    else
                    {
                        temp = Player_FENRATRA.me.Record.Stage_isNextUnlocked(Stage_FENRATRA.SelectedChapter, Stage_FENRATRA.SelectedStage);
                    }
                }
                else if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Free)
                {
                    if (UIEV_Unlock.mUnLockBool == 1)
                    {
                        temp = true;
                    }
                    else
                    {
                        temp = Player_FENRATRA.me.Record.Free_isUnlocked((int)Game_FENRATRA.GameMode, UIEV_Quick.getArena() + 1);
                    }
                }
                else
                {
                    return;
                }
                if (temp)
                {
                    P_Cleanup();
                    E_Next();
                }
                else
                {
                    // E_End_Once is set before Init so that the dialog's result reaches this
                    // handler.
                    UIEV_Unlock.E_End_Once = p_ok =>
                    {
                        if (!p_ok)
                        {
                            return;
                        }
                        P_Cleanup();
                        E_Next();
                    };
                    UIEV_Unlock.Init(true);
                }
            }
        }
        /// <summary>
        /// Chooses the next main step and moves the selection. Free play moves to the next arena if
        /// it exists. Story moves to the next stage, or goes to the story entry when only a next
        /// chapter exists.
        /// </summary>
        public static void E_Next()
        {
            switch (Game_FENRATRA.GameType)
            {
                case Game_FENRATRA.PlayType.Free:
                    Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Quick_Enter;
                    // The arena moves only if the next one exists; otherwise the quick menu
                    // reopens on the same arena.
                    if (UIEV_Quick.isValidArean(UIEV_Quick.getArena() + 1))
                    {
                        UIEV_Quick.setArena(UIEV_Quick.getArena() + 1);
                    }
                    break;
                case Game_FENRATRA.PlayType.Story:
                    Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Stage_Enter;
                    if (Stage_FENRATRA.isValidStage(Stage_FENRATRA.SelectedStage + 1))
                    {
                       
                        Stage_FENRATRA.SelectedStage++;

                    }
                    else if (Stage_FENRATRA.isValidChapter(Stage_FENRATRA.SelectedChapter + 1))
                    {
                        // Only the step changes here; the selected chapter and stage stay as they
                        // were.
                        Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Story_Enter;
                    }

                    break;
            }
            SoundMgr_FENRATRA.StopSE();
        }
        /// <summary>
        /// Opens the double-reward purchase. A cancelled dialog does nothing, and is360 chooses the
        /// payment path.
        /// </summary>
        private static void E_Click_Left(UICore.Clickable p_tgt)
        {
           
                UIEV_Purch2X.Run(4, (p_ok,p_cnt, is360) =>
                {
                    if (!p_ok)
                    {
                        return;
                    }
                    if (is360)
                    {
                        P_Buy360();
                    }
                    else
                    {
                        P_Buy();
                    }



                });
                
        }
        /// <summary>
        /// Marks the pending double purchase as coming from this screen (Win) before starting the
        /// payment through AndroidStatic.
        /// </summary>
        private static void P_Buy360()
        {
            AndroidStatic.doubleResult = AndroidStatic.DoubleResult.Win;
            AndroidStatic.AndroidPay360("9");
        }
        private static void P_Buy()
        {
            AndroidStatic.doubleResult = AndroidStatic.DoubleResult.Win;
            AndroidStatic.AndroidPay("9");
        }
        /// <summary>
        /// Called after a double purchase, and M_Double is set to 1 on both branches. A successful
        /// purchase also doubles the stage bonus label and updates the medal label. The double
        /// button is then disabled, the gold label doubled, and the Double message queued and run.
        /// </summary>
        public static void DoubleCallback(bool p_win)
        {
            if (p_win)
            {
                M_Double = 1;
                UI3D.Result.Num.ShootItemNum.setValue((m_Bonus_Stage * 2));
                UI3D.Result.Num.ShootJadeNum.setValue(m_Rating==3 ?( (M_Double == 1) ? "x2" : "x1") : "x0");
            }
            else
            {
                M_Double = 1;
            }
            UI3D.Result.Btn.Left.Hide();
            UI3D.Result.Btn.Left_Enabled.Show();
            UI3D.Result.Num.Collect.setValue((int)(Player_FENRATRA.me.Data.GoldInGame * GetProMultiple()) * 2);
            MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Double));
            MessageS_FENRATRA.Run_inGame();
        }
        public static void DoubleFailedCallback(bool p_win)
        {
        }
        /// <summary>
        /// Pays out and goes to the lottery screen, which returns to the main menu afterwards.
        /// GameMode is set to Shoot after the chase character is recovered.
        /// </summary>
        private static void E_Click_Right(UICore.Clickable p_tgt)
        {
            P_Cleanup();
            SoundMgr_FENRATRA.StopSE();
            UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Unknown;
            Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Lottery_Enter;
            UIEV_Lottery.Step_Back = Main_FENRATRA.MainStep.Main_Enter;

            if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot)
            {
                Shoot_FENRATRA.RecoveryChara();
            }

            Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Shoot;
        }
        /// <summary>
        /// Turns the character's gold percent into a factor: 15 percent gives (100 + 15) / 100 =
        /// 1.15, and 0 gives 1.
        /// </summary>
        private static float GetProMultiple()
        {
            float result = 0;
            float _points = 100f + GetProGold();
            result = _points / 100;
            return result;
        }
        /// <summary>
        /// Reads the gold percent of the selected character from the car table, at the level
        /// Role.getLevel(4) returns. The dictionary lookup throws KeyNotFoundException if the
        /// design name is missing.
        /// </summary>
        private static float GetProGold()
        {

            string designName;
            float Gold_Per_tempReturn = 0f;
            int currentChar = Player_FENRATRA.me.Data.Selected;
            Value_Car_FENRATRA.LevelData data_0;
            Role_FENRATRA Role;


            designName = Chara_FENRATRA.getName_Design(currentChar);

            Value_Car_FENRATRA.CarData car2 = Value_FENRATRA.Car.Dict_Data[designName];

            Role = Player_FENRATRA.me.Role[currentChar];

            data_0 = car2.getLevelData(Role.getLevel(4));
            Gold_Per_tempReturn = data_0.Gold_Percent;

            return Gold_Per_tempReturn;
        }
        /// <summary>
        /// Pays out through P_Cleanup and quits the application.
        /// </summary>
        private static void E_Click_Bottom(UICore.Clickable p_tgt)
        {
            P_Cleanup();
            Application.Quit();
        }
        /// <summary>
        /// Pays out like P_Cleanup, with three differences: it credits gold in every mode, raids
        /// included; it restores only the tutorial trial character; and it leaves m_RD,
        /// m_DelayQuery and the game step unchanged.
        /// </summary>
        public static void TutorialUpGrade()
        {
            if (null != m_GO_Stars)
            {
                GO_QUALARA.Destroy(m_GO_Stars);
                m_GO_Stars = null;
            }

            m_TFary_Stars = null;
            SoundMgr_FENRATRA.StopSE("fireWork");
		RecoverTryUseChara();

            Player_FENRATRA.me.Data.Gold += ((int)(Player_FENRATRA.me.Data.GoldInGame * GetProMultiple()) + m_Bonus_Stage) * ((M_Double == 1) ? 2 : 1);
            Player_FENRATRA.me.Data.CollectBonus_Gold += Player_FENRATRA.me.Data.GoldInGame * ((M_Double == 1) ? 2 : 1);
            Player_FENRATRA.me.Data.CollectBonus_Gold_Mission += Player_FENRATRA.me.Data.GoldInGame * ((M_Double == 1) ? 2 : 1);
            Player_FENRATRA.me.Data.GoldInGame = 0;
            if (m_Rating == 3)
            {
                Player_FENRATRA.me.Data.Medal += ((M_Double == 1) ? 2 : 1);
            }
            m_Rating = 0;
            CleanupShootBonus();
            UI3D.Result.Hide();
        }
        /// <summary>
        /// Ends the result screen and pays the run out. Gold is ((int)(GoldInGame × multiplier) +
        /// stage bonus) × 2 if doubled, so 200 gold at 1.15 with a bonus of 50 gives (230 + 50) × 2
        /// = 560. Raids skip this payout because calcResult already paid their coins.
        /// </summary>
        private static void P_Cleanup()
        {
            m_DelayQuery = 0;

            if (null != m_GO_Stars)
            {
                GO_QUALARA.Destroy(m_GO_Stars);
                m_GO_Stars = null;
            }

            m_TFary_Stars = null;
            m_RD = null;

            SoundMgr_FENRATRA.StopSE("fireWork");
			RecoverTryUseChara();
            RecoverTryUseChara2();
            if (Game_FENRATRA.GameMode != Game_FENRATRA.PlayMode.Raiders)
            {
                Player_FENRATRA.me.Data.Gold += ((int)(Player_FENRATRA.me.Data.GoldInGame * GetProMultiple()) + m_Bonus_Stage) * ((M_Double == 1) ? 2 : 1);
            }
            Player_FENRATRA.me.Data.CollectBonus_Gold += Player_FENRATRA.me.Data.GoldInGame * ((M_Double == 1) ? 2 : 1);
            Player_FENRATRA.me.Data.CollectBonus_Gold_Mission += Player_FENRATRA.me.Data.GoldInGame * ((M_Double == 1) ? 2 : 1);
            // Zeroing GoldInGame here, and m_Rating below, stops a second call from paying the
            // same gold and medal again.
            Player_FENRATRA.me.Data.GoldInGame = 0;
            if (m_Rating == 3)
            {
                Player_FENRATRA.me.Data.Medal += ((M_Double == 1) ? 2 : 1);
            }
            m_Rating = 0;
            CleanupShootBonus();
            UI3D.Result.Hide();
            // The game step moves to End once payout and cleanup are done.
            Game_FENRATRA.Step = Game_FENRATRA.GameStep.End;

        }
        /// <summary>
        /// Adds the chase item reward to the stock of its kind. After a loss shootBonusNum is 0, so
        /// nothing is added whatever BonusType holds.
        /// </summary>
        private static void CleanupShootBonus()
        {
            if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot)
            {
                switch (BonusType)
                {
                    case ShootBonusType.Boost:
                        Player_FENRATRA.me.Boost.Count += shootBonusNum;
                        break;
                    case ShootBonusType.Missile:
                        Player_FENRATRA.me.Missile.Count += shootBonusNum;
                        break;
                    case ShootBonusType.Stealth:
                        Player_FENRATRA.me.Stealth.Count += shootBonusNum;
                        break;
                    case ShootBonusType.Shield:
                        Player_FENRATRA.me.Shield.Count += shootBonusNum;
                        break;
                }
            }
        }
        //=============================================
        // Net
        //=============================================
        public static void beginRequest()
        {
            P_Request();
        }
        /// <summary>
        /// Sends the "rank_result" query with E_onData_Result as its handler, and shows the mask
        /// and sync icon that Framemove_Net's callbacks hide again.
        /// </summary>
        private static void P_Request()
        {
            Game_FENRATRA.Http.Query(E_onData_Result,
                                "rank_result");

            UIEV_FX.ShowMask();
            UI3D.Game.Img.NetSync.Show();
        }
        /// <summary>
        /// End(false) is called before any check, so every early return still ends the request;
        /// End(true) follows only after the reply body has been handed to the parser. A reply
        /// arriving after P_Cleanup (m_RD is null) is ignored, and a null reply is logged as a
        /// network error.
        /// </summary>
        private static void E_onData_Result(object p_data, object p_from, List<QUALARA_Resource> p_res)
        {
            Game_FENRATRA.Http.End(false);
            if (m_RD == null)
            {
                return;
            }
            if (p_data == null)
            {
                P_Error();
                return;
            }

            WWW www = (WWW)p_data;
            string xml = www.text;
            P_ParseXml(xml);
            
            Game_FENRATRA.Http.End(true);
        }
        /// <summary>
        /// Parses the reply. Any parse exception is logged and leaves the node null, which is then
        /// reported as a network error. Parsed records fill m_RD, and P_applyRecord shows them.
        /// </summary>
        private static void P_ParseXml(string p_val)
        {
            XmlReader_QUALARA xr;
            iXmlNode_QUALARA xn = null;

            xr = new XmlReader_QUALARA();
            try
            {
                string tempVal;
                byte[] tempData = Encoding.ASCII.GetBytes(p_val);

                // The text is converted with the ASCII encoder, which turns characters outside
                // ASCII into '?'. Three leading '?' bytes are dropped before parsing, and the rest
                // is rebuilt from the ASCII bytes, so any later non-ASCII characters also arrive
                // as '?'.
                if (tempData.Length > 3 && tempData[0] == '?' && tempData[1] == '?' && tempData[2] == '?')
                {
                    byte[] tempData2 = new byte[tempData.Length - 3];

                    for (int i = 0; i < tempData2.Length; i++)
                    {
                        tempData2[i] = tempData[i + 3];
                    }

                    tempVal = Encoding.ASCII.GetString(tempData2);
                }
                else
                {
                    tempVal = p_val;
                }

                xn = xr.Parse(tempVal);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
            if (xn == null)
            {
                P_Error();
                return;
            }

            xn.traversalChildren(P_Parse_Result);
            P_applyRecord();
        }
        /// <summary>
        /// Each "r" child becomes one RD_Player, and its type picks the slot: 1 the player, 2 the
        /// admission line, 3 the top list at index Rank - 1, so rank 1 goes to Ary_Top[0]. Other
        /// names and types are skipped.
        /// </summary>
        private static bool P_Parse_Result(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
        {
            switch (p_name)
            {
                case "r":
                    {
                        RD_Player rd = new RD_Player();
                        p_xn.traversalChildren(P_Parse_Record, rd);
                        switch (rd.Type)
                        {
                            case 1: m_RD.User = rd; break;
                            case 2: m_RD.AdmLine = rd; break;
                            case 3: m_RD.Ary_Top[rd.Rank - 1] = rd; break;
                        }

                    }		
                    break;
            }
            return true;
        }
        /// <summary>
        /// Fills the RD_Player passed as user data: "k" sets rank, "s" time, "p" photo and "t"
        /// type, each read as an int.
        /// </summary>
        private static bool P_Parse_Record(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
        {
            RD_Player rd = (RD_Player)p_ud;

            switch (p_name)
            {
                case "k":
                    rd.Rank = Xml_QUALARA.parseText_Int(p_xn);
                    break;
                case "s":
                    rd.Time = Xml_QUALARA.parseText_Int(p_xn);
                    break;
                case "p":
                    rd.Photo = Xml_QUALARA.parseText_Int(p_xn);
                    break;
                case "t":
                    rd.Type = Xml_QUALARA.parseText_Int(p_xn);
                    break;
            }
            return true;
        }
        private static void P_Error()
        {
            Debug.Log("Net Error.");
        }
        /// <summary>
        /// Shows the player's rank only when it is from 1 to 9999, otherwise the rank-fail text;
        /// times come from P_formatMS. For each of the top three, a photo above 0 picks a character
        /// mark: 7 is first changed to 4, then 1 is subtracted, so 7 gives character 3 and 2 gives
        /// character 1.
        /// </summary>
        private static void P_applyRecord()
        {
            if (m_RD.User.Rank > 0 && m_RD.User.Rank < 10000)
            {
                UI3D.Result.Num.RankCurrent.setValue(m_RD.User.Rank);
                UI3D.Result.Num.RankCurrent.Show();
                UI3D.Result.Img.RankFailFont.Hide();
            }
            else
            {
                UI3D.Result.Num.RankCurrent.Hide();
                UI3D.Result.Img.RankFailFont.Show();
            }

            UI3D.Result.Num.Record.setValue(P_formatMS(m_RD.User.Time));

            for (int i = 0; i < 3; i++)
            {
                if (m_RD.Ary_Top[i].Photo > 0)
                {
                    int tempI = m_RD.Ary_Top[i].Photo;
                    if (tempI == 7)
                    {
                        tempI = 4;
                    }
                    tempI--;

                    string designName = Chara_FENRATRA.getName_Design(tempI);
                    
                    UICore.changeUV(UI3D.Result.Img.Ary_Rank_Mark[i], null, "game_mark_" + designName, false, true);
                    UI3D.Result.Img.Ary_Rank_Mark[i].Show();
                }
                else
                {
                    UI3D.Result.Img.Ary_Rank_Mark[i].Hide();
                }

                UI3D.Result.Num.ServerFirstRank[i].setValue(P_formatMS(m_RD.Ary_Top[i].Time));
            }
        }
        /// <summary>
        /// Server times are integer milliseconds, so 62345 becomes 62.345 seconds before
        /// formatting; 0 or less shows the placeholder.
        /// </summary>
        private static string P_formatMS(int p_val)
        {
            if (p_val > 0)
            {
                return String_QUALARA.Format_MS((float)p_val / 1000);
            }
            else
            {
                return "--:--:--";
            }
        }

    }

}
