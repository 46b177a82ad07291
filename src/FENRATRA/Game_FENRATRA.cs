/*
 * Runs one race session as a per-frame step machine. Framemove calls P_Step, which moves the
 * static Step through these phases: UI setup, loading, fade-in, rule tip, optional gift,
 * countdown, racing, goal, result and cleanup. Framemove then ticks the HUD, rule and result
 * systems. Mode, type, state and timing are public statics shared with the rest of the game.
 * endGame starts the finish by locking the car, and after a delay P_ToResult moves to Game_Goal.
 * In Rank mode the result is also committed over Http, and the reply is parsed into CommitResult.
 * Cleanup resets the statics through P_CleanStatic and loads a level.
 */
using UnityEngine;
using System.Collections.Generic;

using QUALARA;
using Sys;

namespace FENRATRA
{
    /// <summary>
    /// Plugs into the host through the Init, Framemove and OnGUI overrides. Only m_Stage and
    /// ruleIndex belong to the instance; everything else is static and outlives it until
    /// P_CleanStatic or the cleanup steps reset it.
    /// </summary>
    public class Game_FENRATRA : iMain
    {
        /// <summary>
        /// Set to Loading by the Loading step, to Match when the countdown ends, and back to
        /// Unknown in Game_Cleanup. updateTime only measures elapsed time while this is Match.
        /// </summary>
        private static GameState_FENRATRA m_State;

        private static PlayType m_GameType;
        private static PlayMode m_PlayMode;

        /// <summary>
        /// The step P_Step acts on each frame. Unknown triggers full setup, so setting it back to
        /// Unknown makes the next Framemove rebuild the session from scratch.
        /// </summary>
        private static GameStep m_Step;

        private Stage_FENRATRA m_Stage;

        /// <summary>
        /// -1 means no rank commit has been started, and the Game_Goal step then finishes at once.
        /// P_Request sets -2 while the request is in flight, and P_Parse_State overwrites it with
        /// the value of the reply's "c" node.
        /// </summary>
        public static int CommitResult = -1;

        public static PlayType GameType
        {
            get { return m_GameType; }
            set { m_GameType = value; }
        }
        public static PlayMode GameMode
        {
            get { return m_PlayMode; }
            set { m_PlayMode = value; }
        }

        public static GameState_FENRATRA State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        public static GameStep Step
        {
            get { return m_Step; }
            set { m_Step = value; }
        }

        /// <summary>
        /// Stamped with Time.time when the countdown reaches GO; updateTime subtracts it to get the
        /// elapsed race time.
        /// </summary>
        public static float Time_GameBegin { get; set; }
        /// <summary>
        /// In Rank mode P_ToResult compares this against a per-selection minimum to reject scores
        /// that are too fast.
        /// </summary>
        public static float Time_GameUsed { get; set; }

        public static bool isWin { get; set; }

        private static bool m_isEnd;
        /// <summary>
        /// Set by endGame and cleared only by P_CleanStatic, so endGame runs its finish logic once
        /// per race however often it is called.
        /// </summary>
        public static bool isEnd
        {
            get { return m_isEnd; }
        }

        public static int Count_Car { get; set; }

        public static Camera Cam_Game { get; set; }

        /// <summary>
        /// Texture slot reused by loadTip for the tip image; P_CleanStatic destroys it.
        /// </summary>
        private static Texture2D m_T2D_Tip;

        /// <summary>
        /// Chosen per mode when the fade-in finishes; Framemove uses it to tick the matching rule
        /// UI. Values 0, 1, 6 and 7 tick nothing.
        /// </summary>
        private int ruleIndex = 0;

        /// <summary>
        /// Created by endGame only in Rank mode, then used by P_Request, E_onData and the Game_Goal
        /// step; P_CleanStatic cleans it up and nulls it.
        /// </summary>
        private static Http_FENRATRA m_Http;
        public static Http_FENRATRA Http { get { return m_Http; } }

        /// <summary>
        /// P_Load_Stage handles only Story and Free; any other value logs an error and loads no
        /// stage.
        /// </summary>
        public enum PlayType
        {
            Unknown,
            Story,
            Free,
            Count,
        }
        /// <summary>
        /// The Loading step builds the tip texture name from the integer value of this enum plus
        /// "1", so SpeedRace gives "11" and Knockout "31". Reordering members changes which tip is
        /// loaded, and P_Counter_PlayTimes relies on the same numbering.
        /// </summary>
        public enum PlayMode
        {
            Unknown,
            SpeedRace,
            TimeAttack,
            Knockout,
            Versus,
            Shoot,
            Raiders,
            Rank,

            Count,
        }
        /// <summary>
        /// Steps with an empty case in P_Step (Game_Load, Game_Gift, Game_Idle) and steps with no
        /// case at all only change when Step is assigned elsewhere, for example by a timer
        /// callback, a dialog callback or endGame's delayed P_ToResult.
        /// </summary>
        public enum GameStep
        {
            Unknown,
            Debug,

            GRT_UI,
            GRT_UI_Gift,
            GRT_UI_Game,

            GRT_Arena,
            GRT_Arena_End,

            Loading,

            Game_Enter,
            Game_Load,
            Game_FadeIn,

            Game_CheckItem,
            Game_Gift,

            Game_Tip_Rule,
            Game_Tip_Type,

            Game_CD3,
            Game_CD2,
            Game_CD1,
            Game_GO,

            Game_Idle,
            Game_Goal,

            Game_Cleanup,
            Game_Cleanup_Debug,

            End,

            Exit_Enter,
            Exit_Idle,
            Win_Enter,
            Win_Idle,
            Fail_Enter,
            Fail_Idle,

            Lead_Idle,

            Count
        }
        public override void Framemove()
        {
            // Runs the step logic first, so a transition made this frame is seen by the checks
            // below.
            P_Step();
            if (Tutorial_FENRATRA.isTutorial)
                Tutorial_FENRATRA.Framemove();
            // P_Step turns Unknown into GRT_UI on the same call, so this return is reached only on
            // frames where P_Step itself left Step at Unknown, the cleanup frames. The other
            // systems are then not ticked against torn-down state.
            if (GameStep.Unknown == Step)
                return;
            QUALARA.UICore.Framemove_Game();
            Arena_FENRATRA.Framemove();

            Rule_Rank_FENRATRA.Framemove();

            UIEV_Game.Framemove();
            UIEV_Result.Framemove();
            // Only the SpeedRace, TimeAttack, Versus and Shoot rule screens need a per-frame tick;
            // the other rule indices fall through to nothing.
            switch (ruleIndex)
            {
                case 1: break;
                case 2: UIEV_RuleS.Framemove(); break;
                case 3: UIEV_RuleT.Framemove(); break;
                case 4: UIEV_RuleV.Framemove(); break;
                case 5: UIEV_RuleC.Framemove(); break;
                case 6: break;
                case 7: break;
                default: break;
            }
            updateTime();
        }
        /// <summary>
        /// Builds the on-screen clock each frame. timeLmt is nonzero only in TimeAttack, read from
        /// the Story or Free config. During Match, Knockout and TimeAttack show time remaining; a
        /// TimeAttack limit of 90 with 30.5s elapsed shows 59.5. Rank and the other modes show
        /// elapsed time. Outside Match, the clock shows the limit in TimeAttack, 60 in Shoot, the
        /// Raiders limit in Raiders, and 0 otherwise.
        /// </summary>
        public static void updateTime()
        {
            float _tim = 0f;
            float timeLmt = 0f;
            if (GameMode == PlayMode.TimeAttack)
            {
                if (GameType == PlayType.Story)
                    timeLmt = Value_FENRATRA.Story.Current.Min;
                else if (GameType == PlayType.Free)
                    timeLmt = Value_FENRATRA.Free.Current.Min;
            }
            if (State == GameState_FENRATRA.Match)
            {
                // Elapsed seconds since GO; the mode cases below turn this into what is displayed.
                _tim = Time.time - Time_GameBegin;
                switch (GameMode)
                {
                    case PlayMode.Knockout:
                        _tim = Rule_Knockout_Timer_FENRATRA.Time_Limit - _tim;
                        break;
                    case PlayMode.TimeAttack:
                        _tim = timeLmt - _tim;
                        break;
                    case PlayMode.Shoot:
                        // Once the shoot result is decided (intResult nonzero), the clock freezes
                        // on the last remaining time stored in PlayerUseTime.
                        if (ShootCarAICtr_FENRATRA.intResult != 0)
                        {
                            _tim = Shoot_FENRATRA.PlayerUseTime;
                            break;
                        }
                        else
                        {
                            // Counts down from the shoot time budget; an exact 0 is replaced by
                            // 60. The value is saved each frame so the freeze above shows the last
                            // value.
                            _tim = Shoot_FENRATRA.playercountTime - _tim;
                            if (_tim == 0)
                                _tim = 60;

                            Shoot_FENRATRA.PlayerUseTime = _tim;
                            break;
                        }
                    case PlayMode.Raiders:
                        // Same countdown pattern for Raiders; an exact 0 shows the full limit. The
                        // remaining time is stored in playerUseTime every frame.
                        _tim = Raiders_FENRATRA.CurrentTimeLimit - _tim;
                        if (_tim == 0)
                            _tim = Raiders_FENRATRA.CurrentTimeLimit;
                        Raiders_FENRATRA.playerUseTime = _tim;
                        break;
                    case PlayMode.Rank:
                        // Rank records the map time until its result becomes Over, after which the
                        // stored time stays fixed while the clock keeps running.
                        if (Rank_FENRATRA.resultType != Rank_FENRATRA.ResultType.Over)
                        {
                            Rank_FENRATRA.playerCurrentMapUseTime = _tim;
                        }
                        break;
                    default: break;
                }
            }
            else
            {
                _tim = timeLmt;
                switch (GameMode)
                {
                    case PlayMode.Shoot:
                        if (_tim == 0)
                            _tim = 60;
                        break;
                    case PlayMode.Raiders:
                        if (_tim == 0)
                            _tim = Raiders_FENRATRA.CurrentTimeLimit;
                        break;
                    case PlayMode.Rank:
                        _tim = 0;
                        break;
                    default: break;
                }
            }
            // Clamps overrun countdowns, for example Knockout past its limit, so the display never
            // goes negative.
            if (_tim < 0f)
                _tim = 0f;

            UI3D.Game.Num.Time.setValue(String_QUALARA.Format_MS(_tim));
        }
        /// <summary>
        /// Caches the gameplay camera found at a fixed hierarchy path and loads the skybox under
        /// its "Camera_Sky" child. Arena 1 uses sky variant "02" and every other arena uses "01".
        /// </summary>
        private void P_Init()
        {
            Transform _cam_sky = GO_QUALARA.Find("Cameras/CarCameraRig/Pivot/Camera_Main");
            if (null != _cam_sky)
            {
                Cam_Game = _cam_sky.gameObject.GetComponent<Camera>();
            }

            string _type;
            switch (Arena_FENRATRA.Current)
            {
                case 1: _type = "02"; break;
                default: _type = "01"; break;
            }

            Sky_FENRATRA.Load(_cam_sky.FindChild("Camera_Sky"), _type, "FENRATRA/Skybox");
        }

        // 这个函数没有设计为可重入
        private void P_Step()
        {
            // Each case runs once per frame while Step holds it. Cases that assign Step hand over
            // to the next case on a later frame, not in the same call.
            switch (m_Step)
            {
                // First frame of a session: camera, UI core (attached at 2048×2048), the loading
                // screen and the first two GRT UI phases. The remaining GRT UI phases are split
                // across the following frames; each one ends the previous phase and starts the
                // next.
                case GameStep.Unknown:
                    P_Init();

                    QUALARA.UICore.Cam_UI = Camera_UI_FENRATRA.Instance.camera;

                    QUALARA.UICore.Attach_Game(2048, 2048);
                    QUALARA.UICore.Init_Game();

                    UI3D.Loading_inGame.Show();

                    GRT_UI_FENRATRA.Init_Game_0();
                    GRT_UI_FENRATRA.Init_Game_1();
                    Step = GameStep.GRT_UI; break;
                case GameStep.GRT_UI:
                    GRT_UI_FENRATRA.End_Game_1();
                    GRT_UI_FENRATRA.Init_Game_2();
                    GRT_UI_FENRATRA.Init_Game_3();
                    Step = GameStep.GRT_UI_Gift; break;
                case GameStep.GRT_UI_Gift:
                    GRT_UI_FENRATRA.End_Game_3();
                    GRT_UI_FENRATRA.Init_Game_4();
                    Step = GameStep.GRT_UI_Game; break;
                case GameStep.GRT_UI_Game:
                    GRT_UI_FENRATRA.End_Game_4();
                    Step = GameStep.Loading; break;
                // Builds the arena resources for Arena_FENRATRA.Current. The next frame ends them
                // and joins the normal Loading step.
                case GameStep.GRT_Arena:
                    GRT_Arena_FENRATRA.Init(Arena_FENRATRA.Current);
                    Step = GameStep.GRT_Arena_End; break;
                case GameStep.GRT_Arena_End:
                    GRT_Arena_FENRATRA.End();
                    Step = GameStep.Loading; break;

                // All of the scene setup runs in this single frame. Step is set to Game_Load
                // first, and that case does nothing, so the session waits there until Step is
                // changed elsewhere.
                case GameStep.Loading:
                    Bonus_FENRATRA.Init();
                    Bonus_BottleMgr_FENRATRA.Init();
                    Bonus_RandomMgr_FENRATRA.Init();

                    Step = GameStep.Game_Load;
                    GO_QUALARA.Load_fromPrefab("FENRATRA/Prefab/FX/", "FX_Screen");
                    FX_Screen.Attach();
                    FX_Screen.Disp_SpeedLine_Advanced = false;
                    FX_Screen.Disp_SpeedLine_Normal = false;
                    FX_Screen.Dis_SpeedLine_Disappear();

                    // Builds the Stage object before the FX and HUD init below.
                    P_Load_Stage();

                    FxGRT_FENRATRA.Init();
                    GRT_FX_FENRATRA.Init();

                    State = GameState_FENRATRA.Loading;

                    UI3D.Game.Show();
                    UIEV_Game.Init();

                    UIEV_FX.Init(true);
                    UIEV_FX.Fade_Fix();

                    if (Tutorial_FENRATRA.isTutorial)
                    {
                        Tutorial_FENRATRA.Reset();
                        UIEV_Tutorial.Init(true);
                    }

                    // The knockout timer is reset per session so it does not carry over from a
                    // previous race.
                    if (GameMode == PlayMode.Knockout)
                    {
                        Rule_Knockout_Timer_FENRATRA.Reset();
                    }

                    Material _mtrl;
                    string strTip = null;
                    _mtrl = UI3D.Game.Img.Tip.Fui.getMtrl();
                    // The tutorial always uses tip "01". Otherwise the name is the mode number
                    // followed by "1", so TimeAttack (2) loads "21".
                    if (Tutorial_FENRATRA.isTutorial)
                    {
                        strTip = "01";
                    }
                    else
                        strTip = ((int)GameMode) + "1";
                    // Shoot and Rank never show a tip image, although the material was fetched
                    // above.
                    if (null != strTip && GameMode != PlayMode.Shoot && GameMode != PlayMode.Rank)
                    {
                        _mtrl.mainTexture = loadTip(strTip);
                        UI3D.Game.Img.Tip.Show();
                    }

                    // Starts the pre-race pose; the second switch at the end of P_Step keeps
                    // replaying it through the countdown steps.
                    CarMove_FENRATRA.User.playAnimation( "chara_start");

                    UIEV_FX.Fade_Begin();
                    UI3D.Loading_inGame.Hide();
                    UI3D.Loading_inGame.FreeIndividual();
                    break;

                case GameStep.Game_Load:
                    break;
                // Polls the fade every frame until it reports done, then moves to the rule tip and
                // starts the rule screen for the current mode. Each mode's ruleIndex decides what
                // Framemove ticks afterwards.
                case GameStep.Game_FadeIn:
                    if (UIEV_FX.Fade_In())
                    {
                        Step = GameStep.Game_Tip_Rule;
                        switch (GameMode)
                        {
                            case PlayMode.Knockout:
                                ruleIndex = 1;
                                UIEV_RuleK.Init();
                                break;
                            case PlayMode.SpeedRace:
                                ruleIndex = 2;
                                UIEV_RuleS.Init();
                                break;
                            case PlayMode.TimeAttack:
                                ruleIndex = 3;
                                UIEV_RuleT.Init();
                                break;
                            case PlayMode.Versus:
                                ruleIndex = 4;
                                UIEV_RuleV.Init();
                                break;
                            case PlayMode.Shoot:
                                ruleIndex = 5;
                                UIEV_RuleC.Init();
                                break;
                            case PlayMode.Raiders:
                                ruleIndex = 6;
                                UIEV_RuleD.Init();
                                break;
                            case PlayMode.Rank:
                                ruleIndex = 7;
                                UIEV_RuleR.Init();
                                break;
                            default: ruleIndex = 0; break;
                        }
                    }
                    break;

                // If any of the four items is at zero, the session offers gift 3 (config entry 4)
                // and parks in Game_Gift; E_End_Gift03 resumes the countdown at Game_Tip_Type.
                // With all four items stocked it goes straight to Game_Tip_Type.
                case GameStep.Game_CheckItem:
                    if (Player_FENRATRA.me.Boost.Count == 0 ||
                        Player_FENRATRA.me.Missile.Count == 0 ||
                        Player_FENRATRA.me.Shield.Count == 0 ||
                        Player_FENRATRA.me.Stealth.Count == 0)
                    {
                        Step = GameStep.Game_Gift;
                        UIEV_Gift.Current = 3;
                        UIEV_Game.gameBeginGift = true;
                        AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);
                        UIEV_PEI.E_End_Once = E_End_Gift03;
                        UIEV_PEI.Init(true);
                    }
                    else
                        Step = GameStep.Game_Tip_Type;
                    break;

                case GameStep.Game_Gift:
                    break;

                // Only Shoot leaves this step here. Once MaskMiddleGameBegin is set it jumps
                // straight to Game_CD1, skipping Game_Tip_Type and the 3 and 2 counts. Other modes
                // wait for Step to be changed elsewhere.
                case GameStep.Game_Tip_Rule:
                    if (GameMode == PlayMode.Shoot)
                    {
                        if (ShootCarAICtr_FENRATRA.MaskMiddleGameBegin)
                            Step = GameStep.Game_CD1;
                    }
                    break;

                // The countdown chain uses the Ready.CD entries in descending order: index 4 here,
                // then 3, 2 and 1 for the counts and 0 for GO. Each callback advances Step to the
                // next count. The timer is requested again every frame the step lasts, under a
                // fixed name.
                case GameStep.Game_Tip_Type:
                    Timer_QUALARA.Timeout(
                        GameStep.Game_Tip_Type.ToString(),
                        GameCfg_FENRATRA.Ready.CD[4].Time,
                        delegate(Timer_QUALARA.TimerData p_val)
                        {
                            Step = GameStep.Game_CD3;
                            // The ceremony is created here and reused by the next two counts; it
                            // is destroyed at GO.
                            Ceremony_FENRATRA.Instance = Ceremony_FENRATRA.Create();
                            Ceremony_FENRATRA.Instance.Begin(3);
                            SoundMgr_FENRATRA.playSE("countDownTime", false);
                            UI3D.Game.Tex.Ary_Ready[2].Show();
                        }, null
                    );
                    break;

                case GameStep.Game_CD3:
                    
                    // Unlike Game_Tip_Type, this timer is named after the step it leads to
                    // (Game_CD2), and the next two steps follow that pattern.
                    Timer_QUALARA.Timeout(
                        GameStep.Game_CD2.ToString(),
                        GameCfg_FENRATRA.Ready.CD[3].Time,
                        delegate(Timer_QUALARA.TimerData p_val)
                        {
                            UI3D.Game.Tex.Ary_Ready[2].Hide();
                            UI3D.Game.Tex.Ary_Ready[1].Show();
                            Step = GameStep.Game_CD2;
                            Ceremony_FENRATRA.Instance.Begin(2);
                            SoundMgr_FENRATRA.playSE("countDownTime", false);
                        }, null
                    );
                    break;
                case GameStep.Game_CD2:
                    Timer_QUALARA.Timeout(
                        GameStep.Game_CD1.ToString(),
                        GameCfg_FENRATRA.Ready.CD[2].Time,
                        delegate(Timer_QUALARA.TimerData p_val)
                        {
                            UI3D.Game.Tex.Ary_Ready[1].Hide();
                            UI3D.Game.Tex.Ary_Ready[0].Show();
                            Step = GameStep.Game_CD1;
                            Ceremony_FENRATRA.Instance.Begin(1);
                            SoundMgr_FENRATRA.playSE("countDownTime", false);
                        }, null
                    );
                    break;
                case GameStep.Game_CD1:
                    // The race starts when this timer fires. Control is enabled, State becomes
                    // Match and Time_GameBegin is stamped, so updateTime starts measuring from
                    // here.
                    Timer_QUALARA.Timeout(
                        GameStep.Game_GO.ToString(),
                        GameCfg_FENRATRA.Ready.CD[1].Time,
                        delegate(Timer_QUALARA.TimerData p_val)
                        {
                            if (UI3D.Game.Img.Tip != null) {
                                UI3D.Game.Img.Tip.Hide();
                            }
                            UI3D.Game.Tex.Ary_Ready[0].Hide();
                            // Shoot starts silently, without the GO image or the "go" sound.
                            if (GameMode != PlayMode.Shoot)
                            {
                                UI3D.Game.Img.GO.Show();

                            }

                            CarMove_FENRATRA.User.canControl = true;

                            State = GameState_FENRATRA.Match;
                            Time_GameBegin = Time.time;

                            // Shoot reaches this step from Game_Tip_Rule without passing
                            // Game_Tip_Type, where the ceremony is created; hence the null check.
                            if (Ceremony_FENRATRA.Instance != null)
                                Ceremony_FENRATRA.Instance.Destory();

                            Step = GameStep.Game_GO;
                            if (GameMode != PlayMode.Shoot)
                            {
                                SoundMgr_FENRATRA.playSE("go", false);
                            }

                            Shoot_FENRATRA.gameGo = true;
                            CarMove_FENRATRA.User.superBlackCatFlyBegin = true;

                            SoundMgr_FENRATRA.playSE("engineSound", true);

                            // Play counters are bumped once per race, at the moment it actually
                            // starts.
                            P_Counter_PlayTimes();
                        }, null
                    );
                    break;
                case GameStep.Game_GO:
                    // After the GO display time, Knockout starts its elimination logic, the GO
                    // image is hidden and pausing is allowed again.
                    Timer_QUALARA.Timeout(
                        GameStep.Game_Idle.ToString(),
                        GameCfg_FENRATRA.Ready.CD[0].Time,
                        delegate(Timer_QUALARA.TimerData p_val)
                        {
                            
                            if (GameMode == PlayMode.Knockout)
                            {
                                Rule_Knockout_FENRATRA.Prepare();
                            }

                            Step = GameStep.Game_Idle;
                            UI3D.Game.Img.GO.Hide();
                            UIEV_Game.gamePauseDelay = true;
                        }, null
                    );
                    break;

                // The race is running. It leaves this step through endGame, whose delayed
                // P_ToResult sets Game_Goal.
                case GameStep.Game_Idle:
                    break;

                // Waits until the win or fail clip started by P_ToResult has finished, then
                // switches to the run loop and schedules the result screen.
                case GameStep.Game_Goal:
                    {
                        if (CarMove_FENRATRA.User.animation.isPlaying)
                            break;
                        CarMove_FENRATRA.User.playAnimation("chara_run");

                        if (GameMode == PlayMode.Rank)
                        {
                            // With no commit started, the result proceeds at once. Otherwise
                            // m_Http is polled each frame with three callbacks, the second of
                            // which resends the commit through P_Request. When the poll returns
                            // true, the fade and sync icon are cleared and the result proceeds.
                            if (CommitResult == -1)
                                P_GameGoal();
                            else if (
                                m_Http.Framemove(
                                    delegate { UI3D.Game.Img.NetSync.Hide(); },
                                    delegate { P_Request(); },

                                    delegate { UIEV_FX.Fade_End(); P_GameGoal(); }
                                )
                            )
                            {
                                UIEV_FX.Fade_End();
                                UI3D.Game.Img.NetSync.Hide();
                                P_GameGoal();
                            }
                        }
                        else
                            P_GameGoal();
                    }
                    break;

                // Hides the player shadow and starts the fade that Game_Cleanup waits on.
                case GameStep.End:
                    CarMove_FENRATRA.User.m_Shadow.Hide();
                    UIEV_FX.Fade_Begin();
                    Step = GameStep.Game_Cleanup;
                    break;

                // 这里的清理过程不需要加载过程。
                // 如果需要，请自被调用直到返回T。
                // debug版（编辑器内专用接口），需要强制清除，以免Main_FENRATRA.Step又卡住了。
                case GameStep.Game_Cleanup:
                    // Teardown waits for the fade-out to finish. State and Step are reset before
                    // anything else, so the next Framemove returns early instead of ticking
                    // released systems.
                    if (UIEV_FX.Fade_Out())
                    {
                        State = GameState_FENRATRA.Unknown; Step = GameStep.Unknown;
                        QUALARA.UICore.Detach_Game();
                        
                        P_CleanStatic();

                        GRT_Car_FENRATRA.E_endAdjustUV();
                        GRT_NPC_FENRATRA.E_endAdjustUV();
                        // Onlyme reloads the current scene and keeps the GRT car, NPC and UI
                        // resources. Any other target goes to "Main" and terminates them.
                        if (Main_FENRATRA.Next_BackFromGame == Main_FENRATRA.MainStep.Onlyme)
                        {
                            UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
                        }
                        else
                        {
                            UnityEngine.Application.LoadLevel("Main");
                            GRT_Car_FENRATRA.Term();
                            GRT_NPC_FENRATRA.Term();
                            GRT_UI_FENRATRA.Cleanup();
                        }
                    }
                    break;
                case GameStep.Game_Cleanup_Debug:
                    // Tears down immediately without a fade and puts the main flow into its Debug
                    // step.
                    Step = GameStep.Unknown;
                    QUALARA.UICore.Detach_Game();
                    P_CleanStatic();
                    UnityEngine.Application.LoadLevel("Main");
                    Main_FENRATRA.Step = Main_FENRATRA.MainStep.Debug;
                    break;

                // Opens the exit dialog; Escape in Exit_Idle answers it with No.
                case GameStep.Exit_Enter:
                    Step = GameStep.Exit_Idle;
                    UI3D.Exit.Show();
                    UIEV_Exit.Init();
                    break;
                case GameStep.Win_Enter:
                    Step = GameStep.Win_Idle;
                    // The Init argument selects the win or fail layout; Fail_Enter passes false.
                    UIEV_Result.Init(true);

                    // 开启黑猫扔桶后打开界面
                    // 比赛失败赛场活着也开启
                    if (GameMode != PlayMode.Shoot && GameMode != PlayMode.Raiders)
                    {
                        // The black-cat offer is considered only while the lead tutorial is in
                        // BlackCatUsing or BlackCat2Using and the unlock-chase screen is closed.
                        // blackPackagePush makes it fire at most once until that flag is cleared.
                        bool blackCatMapOK = false;
                        if (UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.BlackCatUsing ||
                            UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.BlackCat2Using)
                        {
                            blackCatMapOK = true;
                        }
                        if (UIEV_UnlockChase.isActive)
                        {
                            blackCatMapOK = false;
                        }

                        if (blackCatMapOK && !UIEV_Result.blackPackagePush)
                        {
                            UIEV_Result.blackPackagePush = true;
                            // If CheckPlayGameDay(1) passes and role 6 is not yet usable, the
                            // session pushes the super cat pack (gift 6). Otherwise it offers gift
                            // 4 through the PEB dialog, and E_End_Gift handles the answer.
                            if (UIEV_Deposer.CheckPlayGameDay(1) && !Player_FENRATRA.me.Role[6].Usable)
                            {
                                Debug.Log("推送最强黑猫包");
                                PushSuperCat();
                            }
                            else
                            {
                                UIEV_Result.gameEndGift = true;
                                UIEV_Gift.Current = 4;
                                AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);
                                UIEV_PEB.E_End_Once = E_End_Gift;
                                UIEV_PEB.Init(true);
                            }
                        }
                    }
                    else
                    {
                        //秒杀赛事和掠夺赛事如果胜利推销6号黑猫
                        CheckShootRaiderSuper();
                    }
                    break;
                case GameStep.Fail_Enter:
                    Step = GameStep.Fail_Idle;
                    UIEV_Result.Init(false);
                    if (GameMode != PlayMode.Shoot && GameMode != PlayMode.Raiders)
                    {
                        // Starts as true; any of the three checks below can turn it off.
                        bool isshow = true;
                        //b:有3，4，6，5号黑猫不显示引导最强黑猫包
                        if (Player_FENRATRA.me.Role[3].Usable || Player_FENRATRA.me.Role[4].Usable
                            || Player_FENRATRA.me.Role[5].Usable || Player_FENRATRA.me.Role[6].Usable)
                        {
                            isshow = false;
                        }

                        //d：没有购买过3，4，5
                        if (Player_FENRATRA.me.Data.IA_Gift.Get(5) != 0)
                        {
                            isshow = false;
                        }

                        //f:不是最强黑猫体验赛
                        if (UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.Unknow ||
                            UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.BlackCatTryUse ||
                            UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.BlackCat2TryUse)
                        {
                            isshow = false;
                        }

                        if (isshow)
                        {
                            // The push happens once; on later failures with the flag already set,
                            // the lead screen is shown instead.
                            if (!UIEV_Result.blackPackagePush)
                            {
                                UIEV_Result.blackPackagePush = true;
                                if (UIEV_Deposer.CheckPlayGameDay(1))
                                {
                                    Debug.Log("推送最强黑猫包");
                                    PushSuperCat();
                                }
                                else
                                {
                                    UIEV_Result.gameEndGift = true;
                                    UIEV_Gift.Current = 4;
                                    AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);
                                    UIEV_PEB.E_End_Once = E_End_Gift;
                                    UIEV_PEB.Init(true);
                                }
                            }
                            else
                            {
                                Step = GameStep.Lead_Idle;
                            }
                        }
                        else
                        {
                            Step = GameStep.Lead_Idle;
                        }
                    }
                    else
                    {
                        //秒杀赛事和掠夺赛事失败推销6号黑猫
                        CheckShootRaiderSuper();
                    }
                    // Checked in the same frame as the assignments above. The lead screen only
                    // opens when the fail branch chose Lead_Idle. A Rank failure that pushed a
                    // gift, or a Shoot or Raiders failure, starts the rank result request instead.
                    if (Step == GameStep.Lead_Idle)
                    {
                        UI3D.Lead.Show();
                        UIEV_Lead.Init();
                        UI3D.Lead.Raise(-23);
                    }
                    else if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank)
                    {
                        UIEV_Result.beginRequest();
                    }
                    break;
            }
            // Runs every frame whatever the step, after the step logic.
            GRT_FX_FENRATRA.Render();

            // Drives the character animation once the current clip has finished. Goal and Exit are
            // skipped so the win or fail clip and the dialog pose are not overridden. The
            // countdown steps loop chara_start.
            switch (m_Step)
            {
                case GameStep.Game_Goal:
                case GameStep.Exit_Enter:
                case GameStep.Exit_Idle:
                    break;
                case GameStep.Game_Tip_Type:
                case GameStep.Game_CD3:
                case GameStep.Game_CD2:
                case GameStep.Game_CD1:
                    if(null!=CarMove_FENRATRA.User && !CarMove_FENRATRA.User.animation.isPlaying)
                        CarMove_FENRATRA.User.playAnimation("chara_start");
                    break;
                default:
                    // ActionAnime picks the next clip. Back, restore and accstop clips clear it,
                    // so chara_run follows. accstart chains into accloop, which repeats while
                    // boosting and then becomes accstop. Turn and rotate clips set actionDone, so
                    // nothing is replayed. Example: boost → accstart ends → accloop repeats →
                    // boost stops → accstop → run.
                    if (null != CarMove_FENRATRA.User && !CarMove_FENRATRA.User.animation.isPlaying)
                    {
                        bool actionDone = false;
                        switch (CarMove_FENRATRA.ActionAnime)
                        {
                            case "chara_backleft":
                            case "chara_backright":
                            case "chara_accstop":
                            case "chara_turnleft_restore":
                            case "chara_turnright_restore":
                            case "chara_rotateleft_restore":
                            case "chara_rotateright_restore":
                                CarMove_FENRATRA.ActionAnime = null;
                                break;
                            case "chara_accstart":
                                CarMove_FENRATRA.ActionAnime = "chara_accloop";
                                break;
                            case "chara_accloop":
                                if (!CarMove_FENRATRA.User.isBoost)
                                {
                                    CarMove_FENRATRA.ActionAnime = "chara_accstop";
                                }
                                break;
                            case "chara_rotateleft":
                            case "chara_rotateright":
                            case "chara_turnleft":
                            case "chara_turnright":
                                actionDone = true;
                                break;
                        }
                        switch (CarMove_FENRATRA.ActionAnime)
                        {
                            case null: CarMove_FENRATRA.User.playAnimation("chara_run"); break;
                            default:
                                if(actionDone)break;
                                CarMove_FENRATRA.User.playAnimation(CarMove_FENRATRA.ActionAnime); break;
                        }
                    }
                    break;
                case GameStep.Win_Idle:
                case GameStep.Fail_Idle:
                    // Both result screens poll their network work every frame.
                    UIEV_Result.Framemove_Net();
                    break;
            }

            #region PCGUI
            //pc控制主界面按钮
            if (Input.GetKeyDown(KeyCode.Escape) && !Tutorial_FENRATRA.isTutorial)
            {
                //射击赛在未进行检查、暂停菜单打开、他车撞击时候不允许退出
                if ((GameMode == PlayMode.Shoot && Shoot_FENRATRA.gameGo == false) ||
                    CarMove_FENRATRA.User.isOver || UIEV_Supply.isActive ||
                    UIEV_BuyD.isActive || UIEV_BuyG.isActive)
                {
                    return;
                }
                else
                {
                    // Escape pauses during the race or answers No in the exit dialog; in every
                    // other step it does nothing.
                    switch (m_Step)
                    {
                        case GameStep.Game_Idle:
                            UIEV_Game.E_Click_Pause(null);
                            break;
                        case GameStep.Exit_Idle:
                            UIEV_Exit.E_Click_No(null);
                            break;
                        default: break;
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Runs only when CheckPlayGameDay(1) passes and role 6 is not usable. Each mode walks its
        /// own PushSuperStep: Unknow becomes Dialog and shows the try-use lead, and a later call
        /// that finds TryUse becomes PushGiftSuper and pushes the pack. Each stage therefore fires
        /// once. Shoot uses a play-count limit of 3 for the current shoot type and Raiders a limit
        /// of 2 for the map; a count of 2 in Shoot still opens the dialog.
        /// </summary>
        private void CheckShootRaiderSuper()
        {
            //秒杀赛事和掠夺赛事如果胜利推销6号黑猫
            if (UIEV_Deposer.CheckPlayGameDay(1) && !Player_FENRATRA.me.Role[6].Usable)
            {
                switch (GameMode)
                {
                    case PlayMode.Shoot:
                        if (Shoot_FENRATRA.GetPlayShootTimes((int)Shoot_FENRATRA.playType - 1) < 3 &&
                        UIEV_Chase.GetFirstCompletePushSuper == UIEV_Chase.PushSuperStep.Unknow)
                        {
                            UIEV_Chase.GetFirstCompletePushSuper = UIEV_Chase.PushSuperStep.Dialog;
                            ShowShootRaiderSuperLead(false);
                        }

                        if (UIEV_Chase.GetFirstCompletePushSuper == UIEV_Chase.PushSuperStep.TryUse)
                        {
                            UIEV_Chase.GetFirstCompletePushSuper = UIEV_Chase.PushSuperStep.PushGiftSuper;
                            Debug.Log("推最强黑猫包");
                            PushSuperCat();
                        }
                        break;
                    case PlayMode.Raiders:
                        if (Raiders_FENRATRA.GetPlayRaidersTimes((int)Raiders_FENRATRA.mapType) < 2 &&
                            UIEV_Deposer.GetFirstCompletePushSuper == UIEV_Deposer.PushSuperStep.Unknow)
                        {
                            UIEV_Deposer.GetFirstCompletePushSuper = UIEV_Deposer.PushSuperStep.Dialog;
                            ShowShootRaiderSuperLead(true);
                        }

                        if (UIEV_Deposer.GetFirstCompletePushSuper == UIEV_Deposer.PushSuperStep.TryUse)
                        {
                            UIEV_Deposer.GetFirstCompletePushSuper = UIEV_Deposer.PushSuperStep.PushGiftSuper;
                            Debug.Log("推最强黑猫包");
                            PushSuperCat();
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Opens the lead screen in its try-use form, raised by the same -23 as the fail path's
        /// lead screen.
        /// </summary>
        private static void ShowShootRaiderSuperLead(bool isRaider)
        {
            UI3D.Lead.Show();
            UIEV_Lead.ShowTryUse(isRaider);
            UI3D.Lead.Raise(-23);
        }

        /// <summary>
        /// Delays the result screen by the configured win or fail end delay. A tutorial race only
        /// flags RaceEnd and shows no result. Otherwise the win FX is cleared before the win
        /// screen, and sound effects are disabled either way.
        /// </summary>
        private static void P_GameGoal()
        {
            Timer_QUALARA.Timeout("game_result",
                isWin ?
                    GameCfg_FENRATRA.Result.Win.Delay_End :
                    GameCfg_FENRATRA.Result.Fail.Delay_End,
                delegate(Timer_QUALARA.TimerData p_data)
                {
                    if (Tutorial_FENRATRA.isTutorial)
                    {
                        Tutorial_FENRATRA.RaceEnd = true;
                        return;
                    }

                    if (isWin)
                    {
                        FX_Screen.Disp_Win = false;
                        UIEV_Game.Win();
                    }
                    else
                    {
                        UIEV_Game.Fail();
                    }
                    SoundMgr_FENRATRA.DisableSE();
                }, null
            );

        }

        public override void Init()
        {
            Font_FENRATRA.Load();
        }
        public override void OnGUI()
        {
            DevGUI_FENRATRA.OnGUI_Game();
        }
        /// <summary>
        /// Answer to the pre-race gift dialog. A decline or a missing config entry resumes the
        /// countdown at once. On accept, the gift index (Current + 1) is marked in IA_Gift and its
        /// message is queued. The session stays in Game_Gift until the message run finishes, then
        /// refreshes item counts and resumes.
        /// </summary>
        private void E_End_Gift03(bool p_ok)
        {
            if (!p_ok)
            {
                Step = GameStep.Game_Tip_Type;
                UIEV_Game.gameBeginGift = false;
                return;
            }
            MessageData_FENRATRA _msg = GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);
            if (null == _msg)
            {
                Step = GameStep.Game_Tip_Type;
                UIEV_Game.gameBeginGift = false;
                return;
            }
            Player_FENRATRA.me.Data.IA_Gift.Set(UIEV_Gift.Current + 1, 1);
            Message_FENRATRA.Add(_msg);
            Message_FENRATRA.Run(
                delegate(int p_cnt)
                {
                    UIEV_Game.updateCount();
                    UIEV_Game.gameBeginGift = false;
                    Step = GameStep.Game_Tip_Type;
                }
            , true);
        }
        /// <summary>
        /// Sets gameEndGift, registers the answer handler, opens the PEU dialog and selects gift 6,
        /// so config entry 7 is staged in temp_data.
        /// </summary>
        private void PushSuperCat()
        {
            UIEV_Result.gameEndGift = true;
            UIEV_PEU.E_End_Once = E_End_GiftSuper;
            UIEV_PEU.Init(true);
            UIEV_Gift.Current = 6;
            AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);
        }
        /// <summary>
        /// Handles the PEU answer. gameEndGift is cleared on decline, on a missing config entry, or
        /// after the queued message finishes, and the accepted gift is recorded in IA_Gift first.
        /// </summary>
        private void E_End_GiftSuper(bool p_ok)
        {
            if (!p_ok)
            {
                UIEV_Result.gameEndGift = false;
                return;
            }
            MessageData_FENRATRA _msg = GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);
            if (null == _msg)
            {
                UIEV_Result.gameEndGift = false;
                return;
            }
            Player_FENRATRA.me.Data.IA_Gift.Set(UIEV_Gift.Current + 1, 1);

            Message_FENRATRA.Add(_msg);
            Message_FENRATRA.Run(
                delegate(int p_cnt)
                {
                    UIEV_Result.gameEndGift = false;
                }
            , true);
        }
        /// <summary>
        /// Same pattern for the PEB gift. With Current at 4 it records IA_Gift 5, which Fail_Enter
        /// checks to stop offering it again.
        /// </summary>
        private void E_End_Gift(bool p_ok)
        {
            if (!p_ok)
            {
                UIEV_Result.gameEndGift = false;
                return;
            }
            MessageData_FENRATRA _msg = GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);
            if (null == _msg)
            {
                UIEV_Result.gameEndGift = false;
                return;
            }
            Player_FENRATRA.me.Data.IA_Gift.Set(UIEV_Gift.Current + 1, 1);
            Message_FENRATRA.Add(_msg);
            Message_FENRATRA.Run(
                delegate(int p_cnt)
                {
                    UIEV_Result.gameEndGift = false;
                }
            , true);
        }
        /// <summary>
        /// The old "/Stage" object is destroyed first, so repeated loads never leave two stages. A
        /// fresh Stage object then loads the Story or Free layout.
        /// </summary>
        private void P_Load_Stage()
        {
            GO_QUALARA.Destroy("/Stage");

            GameObject _main= new GameObject("Stage");
            m_Stage = _main.AddComponent<Stage_FENRATRA>();

            switch (m_GameType)
            {
                case PlayType.Story:
                    m_Stage.Load_Story();
                    break;
                case PlayType.Free:
                    m_Stage.Load_Free();
                    break;
                default:
                    Debug_FENRATRA.LogError("Unknown mode: " + m_GameType);
                    break;
            }
        }

        #region 黑豹子秒杀赛事通过检查记录
        /// <summary>
        /// 检查记录
        /// </summary>
        public static bool CheckBreakBestRecord()
        {
            // A strictly lower PlayerTakeTime counts as a record, so matching the best time does
            // not. Any play type not listed returns false.
            bool isNewRecord = false;
            switch (Shoot_FENRATRA.playType)
            {
                case Shoot_FENRATRA.PlayType.OneEar:
                    if (Shoot_FENRATRA.PlayerTakeTime < Shoot_FENRATRA.mOneBestTime)
                        isNewRecord = true;
                    break;
                case Shoot_FENRATRA.PlayType.BearBoos://发条熊
                    if (Shoot_FENRATRA.PlayerTakeTime < Shoot_FENRATRA.mBearBestTime)
                        isNewRecord = true;
                    break;
                case Shoot_FENRATRA.PlayType.ApeDoctor://机械猿
                    if (Shoot_FENRATRA.PlayerTakeTime < Shoot_FENRATRA.mApeBestTime)
                        isNewRecord = true;
                    break;
            }
            return isNewRecord;
        }

        #endregion

        /// <summary>
        /// Finishes the race once; later calls return at once until P_CleanStatic clears m_isEnd.
        /// It shows the mode's win or fail image, freezes the player and schedules P_ToResult after
        /// the configured begin delay. Rank mode also creates the Http client used by P_Request.
        /// </summary>
        public static void endGame()
        {
            if (m_isEnd)
            {
                return;
            }
            if(GameMode==PlayMode.Rank)
                m_Http = new Http_FENRATRA(true, "Http_Game");

            m_isEnd = true;

            float delayTime_Ball;
            if (isWin)
            {
                delayTime_Ball = GameCfg_FENRATRA.Result.Win.Delay_Begin;
                if (!Tutorial_FENRATRA.isTutorial && UI3D.Game.Img.Win != null)
                {
                    // A Shoot win that beats the record opens the chase bonus instead of the win
                    // image. Raiders shows nothing here, and Rank shows its own result image.
                    if (GameMode == PlayMode.Shoot)
                    {
                        if (CheckBreakBestRecord())
                        {
                            //破纪录
                            // 挑战奖励
                            UIEV_ChaseBonus.Init(false, null);
                        }
                        else
                        {
                            UI3D.Game.Img.Win.Show();
                        }
                    }
                    else if (GameMode == PlayMode.Raiders)
                    {
                    }
                    else if (GameMode == PlayMode.Rank)
                    {
                        if(UI3D.Game.Img.RankResult != null)
                            UI3D.Game.Img.RankResult.Show();
                    }
                    else
                        UI3D.Game.Img.Win.Show();

                }
            }
            else
            {
                delayTime_Ball = GameCfg_FENRATRA.Result.Fail.Delay_Begin;
                // A Shoot failure shows no image. Rank uses its result image, and the other modes
                // show the fail image.
                if (!Tutorial_FENRATRA.isTutorial && UI3D.Game.Img.Fail != null && GameMode != PlayMode.Shoot)
                {
                    if (GameMode == PlayMode.Rank)
                    {
                        if (UI3D.Game.Img.RankResult != null)
                            UI3D.Game.Img.RankResult.Show();
                    }
                    else
                        UI3D.Game.Img.Fail.Show();
                } 
            }
            // Input and race-only effects are stopped in the same call, so nothing moves or plays
            // during the result delay.
            CarMove_FENRATRA.User.isOver = true;
            CarMove_FENRATRA.User.canControl = false;
            UIEV_Game.gamePauseDelay = false;
            Shoot_FENRATRA.gameGo = false;
            SoundMgr_FENRATRA.engineSEBool = false;
            CameraSpeciallyEffect.StartAIMissile = false;
            SoundMgr_FENRATRA.StopSE("drift");
            // The player's rank is captured now, before the result screen reads it.
            UIEV_Result.m_RankTemp = Car_FENRATRA.User.CM.Rank;
            Shoot_FENRATRA.ShootEndCreatCam();

            Timer_QUALARA.Timeout("result_delay_begin", delayTime_Ball,
                delegate(Timer_QUALARA.TimerData p_val)
                {
                    P_ToResult();
                }, 0
            );
        }
        /// <summary>
        /// In Rank mode the score is checked first. If Time_GameUsed is below the entry for the
        /// selected ranking slot (with slot 1 and 48s, 48 &lt; 50), an invalid-score message runs
        /// and its end acts as Back. In that case Game_Goal is never set. A valid Rank score sends
        /// the commit and then continues like the other modes into the win or fail clip and
        /// Game_Goal.
        /// </summary>
        private static void P_ToResult()
        {
            if (GameMode == PlayMode.Rank)
            {
                float[] _time_limit = new float[] { 55f, 50f, 55f, 81f, 80f };
                int _arena = Arena_FENRATRA.Current - 1;
                if (Time_GameUsed < _time_limit[UIEV_Ranking.mCurrentSeleted])
                {
                    //现在是低于限时无效
                    MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.InvalidScore));

                    if(MessageS_FENRATRA.Peek()!=null)
                    {
                        UIEV_FX.ShowMask();
                        MessageS_FENRATRA.Run_inGame(delegate(int p_cnt)
                        {
                            UIEV_Result.E_Click_Back(null);
                        });
                    }

                    return;
                }
                P_Request();
            }

            if (isWin)
            {
                FX_Screen.Disp_Win = true;
                CarMove_FENRATRA.User.animation.Play("chara_win");
                SoundMgr_FENRATRA.playSE("fireWork", false);
            }
            else
            {
                CarMove_FENRATRA.User.animation.Play("chara_fail");
            }
            Step = GameStep.Game_Goal;
        }
        private static void P_Request()
        {
            // Does nothing outside Rank, which also stops the Game_Goal retry callback from
            // committing in other modes.
            if (GameMode != PlayMode.Rank) return;
            // -2 marks the commit as in flight, so the Game_Goal step keeps polling m_Http until
            // it reports done.
            CommitResult = -2;
            m_Http.Commit(E_onData, "rank_commit");
            UI3D.Game.Img.NetSync.Show();
        }
        /// <summary>
        /// Response handler for the rank commit. End(false) is called on every reply; a null
        /// payload goes to P_Error. Otherwise the text is parsed, setting CommitResult, before
        /// End(true).
        /// </summary>
        private static void E_onData(object p_data, object p_from, List<QUALARA_Resource> p_res)
        {
            m_Http.End(false);
            if (p_data == null)
            {
                P_Error();
            }
            else
            {
                WWW www = (WWW)p_data;
                P_ParseXml(www.text);

                m_Http.End(true);
            }
        }
        private static void P_Error()
        {
        }
        /// <summary>
        /// ASCII encoding turns every non-ASCII character into '?' (63). Input longer than three
        /// bytes that starts with three of them has those bytes stripped; the rest is rebuilt from
        /// the ASCII bytes, so any non-ASCII character in it also comes through as '?'. Parse
        /// exceptions are logged and leave _doc null, which routes to P_Error.
        /// </summary>
        private static void P_ParseXml(string p_val)
        {
            XmlReader_QUALARA _reader;
            iXmlNode_QUALARA _doc = null;
            _reader = new XmlReader_QUALARA();
            try
            {
                string _text;
                byte[] _text_bytes = System.Text.Encoding.ASCII.GetBytes(p_val);
                if (_text_bytes.Length > 3 &&
                    _text_bytes[0] == 63 &&
                    _text_bytes[1] == 63 &&
                    _text_bytes[2] == 63
                )
                {
                    byte[] _bytes = new byte[_text_bytes.Length - 3];

                    for (int i = 0; i < _bytes.Length; i++)
                    {
                        _bytes[i] = _text_bytes[i + 3];
                    }
                    _text = System.Text.Encoding.ASCII.GetString(_bytes);
                }
                else
                    _text = p_val;

                _doc = _reader.Parse(_text);
            }
            catch (System.Exception _e)
            {
                Debug.LogException(_e);
            }
            if (_doc == null)
            {
                P_Error();
                return;
            }
            _doc.traversalChildren(P_Parse_State, null);
        }
        /// <summary>
        /// Visitor for the reply's child nodes. Only a node named "c" is used, and its integer
        /// value becomes CommitResult; every node returns true.
        /// </summary>
        private static bool P_Parse_State(
    iXmlNode_QUALARA p_xn,
    string p_name,
    object p_ud)
        {
            switch (p_name)
            {
                case "c":
                    CommitResult = Xml_QUALARA.parseText_Int(p_xn);
                    break;
            }

            return true;
        }


        /// <summary>
        /// Resets the per-race statics and releases the race systems. Both cleanup steps call it
        /// after setting Step to Unknown and before loading the next level.
        /// </summary>
        public void P_CleanStatic()
        {
            m_isEnd = false;
            isWin = false;
            Time_GameBegin = 0f;
            Time_GameUsed = 0f;

            Cam_Game = null;
            UI3D.Tutorial = null;

            if (null != m_T2D_Tip)
            {
                GO_QUALARA.Destroy(m_T2D_Tip);
                m_T2D_Tip = null;
            }

            Bonus_BottleMgr_FENRATRA.Cleanup();
            Bonus_RandomMgr_FENRATRA.Cleanup();
            Bonus_CoinMgr_FENRATRA.Cleanup();

            Rule_Rank_FENRATRA.Reset();
            Rule_Knockout_FENRATRA.Term();
            Timer_QUALARA.Term();

            TiltInput.Instance = null;

            FX_Screen.Disp_SpeedLine_Advanced = false;
            FX_Screen.Disp_SpeedLine_Normal = false;
            FX_Screen.Dis_SpeedLine_Disappear();

            Arena_FENRATRA.Unload();

            Car_FENRATRA.Term();

            CarShield_FENRATRA.Cleanup();

            UIEV_Game.Cleanup();

            GRT_FX_FENRATRA.Term();

            GRT.Term();
            Bonus_FENRATRA.Term();
            FxGRT_FENRATRA.Cleanup();

            FxTexMgr_FENRATRA.Cleanup();

            Sky_FENRATRA.Cleanup();

            FX_Mgr.Cleanup();

            Missile_FENRATRA.Cleanup();

            if (null != m_Http)
            {
                m_Http.Cleanup();
                m_Http = null;
            }

            UIEV_Diamond.Cleanup();
        }
        /// <summary>
        /// Shows "round/total" from the Story or Free config. A car round of 0 shows as 1 and
        /// rounds past the total are capped: with 3 rounds and Round 4, it shows "3/3". Knockout
        /// shows no round count.
        /// </summary>
        public static void updateRound()
        {
            int total_round;

            if (GameType == PlayType.Story)
                total_round = Value_FENRATRA.Story.Current.Round;
            else
                total_round = Value_FENRATRA.Free.Current.Round;

            int _round = CarMove_FENRATRA.User.Round;
            if (0==_round) _round = 1;

            if (_round > total_round) _round = total_round;
            if (GameMode == PlayMode.Knockout) return;

            UI3D.Game.Num.Round.setValue(_round + "/" + total_round);
        }
        /// <summary>
        /// Bumps the player's play counters once per race. Free races also bump the free counters.
        /// Mode ids 1, 2 and 3, which match the PlayMode values of SpeedRace, TimeAttack and
        /// Knockout, bump their own counters too; other modes only count toward the totals.
        /// </summary>
        private void P_Counter_PlayTimes()
        {
            int _mode;
            if (GameType == PlayType.Story)
                _mode = Value_FENRATRA.Story.Current.Mode;
            else
            {
                _mode = Value_FENRATRA.Free.Current.Mode;
                Player_FENRATRA.me.Data.PlayTimes_Free++;
                Player_FENRATRA.me.Data.PlayTimes_Free_Mission++;
            }
            Player_FENRATRA.me.Data.PlayTimes++;
            Player_FENRATRA.me.Data.PlayTimes_Mission++;

            switch (_mode)
            {
                case 1:
                    Player_FENRATRA.me.Data.PlayTimes_SpeedRace++;
                    Player_FENRATRA.me.Data.PlayTimes_SpeedRace_Mission++;
                    break;
                case 3:
                    Player_FENRATRA.me.Data.PlayTimes_Knockout++;
                    Player_FENRATRA.me.Data.PlayTimes_Knockout_Mission++;
                    break;
                case 2:
                    Player_FENRATRA.me.Data.PlayTimes_TimeAttack++;
                    Player_FENRATRA.me.Data.PlayTimes_TimeAttack_Mission++;
                    break;
            }
        }
        /// <summary>
        /// Keeps the result of T2D_FENRATRA.Take in m_T2D_Tip and passes it to the resource loader
        /// as the target for the named game-tip image. The loaded texture is returned, and
        /// P_CleanStatic destroys m_T2D_Tip.
        /// </summary>
        public static Texture2D  loadTip(string p_name)
        {
            m_T2D_Tip = T2D_FENRATRA.Take(m_T2D_Tip);

            Texture2D _tex = T2D_QUALARA.Load_fromResources_inPkg(
                "FENRATRA/UI/font2/game-tip/" + p_name, m_T2D_Tip);

            return _tex;
        }
    }
}
