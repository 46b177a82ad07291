#region ##### Info #####

//=======================================================
// Date     :   2015/04/13
// Purpose  :   管理游戏中音乐播放的类
// Memo     :   
//=======================================================

#endregion


using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Text;

namespace FENRATRA
{
    /// <summary>
    /// Central sound manager. The static Load parses the "sound_config" XML from Resources into a
    /// "Sound" object with BGM and SE children, registering one BGM_FENRATRA or SE_FENRATRA per
    /// entry by id. Some SE ids also get their own AudioSource. When Unity starts the component,
    /// InitMusic keeps the first instance across scene loads, configures the shared BGM source and
    /// starts the menu music. The static play, pause and stop methods route SE ids to those sources
    /// and check the saved soundBGM and soundSE preferences first. The class also ramps the engine
    /// volume in Update, drives vibration, builds the role-UI camera and scales the character
    /// locator.
    /// </summary>
    public class SoundMgr_FENRATRA : MonoBehaviour
    {

        #region Static Interface
        public static SoundMgr_FENRATRA instance;
        /// <summary>
        /// The shared BGM source, assigned in InitMusic. The soundBGM setter and SkipTutorial use
        /// it directly, so they expect InitMusic to have run.
        /// </summary>
        private static AudioSource bMGSource;

        #endregion

        #region Const Value
        public const string ResDir_Sound = "FENRATRA/Sound/";
        public const string bMGSourceName = "/Sound/BGM";
        public const string sESourceName = "/Sound/SE";
        private const string CamerasName = "/Cameras";

        public const string locatorName = "/Role_UI/Locator";
        #endregion

        #region EventFmod Event

        public const string rootBGM = "event:/BGM/";
        public const string rootSE = "event:/SE/";
        public const string rootVehicles = "event:/Vehicles/";
        public const string basicEngine = "Basic Engine";
        public const string rootTutorial = "event:/TutorialDialog/";
        public const string tutorialBlueCat = "blackCat";
        public const string tutorialBlackCat = "blueCat";

        #endregion

        #region Fmod File Name
        private const string piantou = "piantou";
        private const string uImenu = "uImenu";
        private const string game_Normal = "game_Normal";
        private const string confirm = "confirm";
        private const string cancle = "cancle";
        private const string leftrightswitch = "leftrightswitch";
        private const string itemUpgrade = "itemUpgrade";
        private const string receiveAwards = "receiveAwards";
        private const string secretBox = "secretBox";
        public const string getPrize = "getprize";
        public const string prizeBlackCat = "prizeBlackCat";
        private const string countDownTime = "countDownTime";
        private const string go = "go";
        private const string standBy = "standBy";
        private const string engineSound = "engineSound";
        private const string collision = "collision";
        private const string drift = "drift";
        private const string getCoin = "getCoin";
        private const string getBox = "getBox";
        private const string useItem = "useItem";
        private const string boost = "boost";
        private const string missile = "missile";
        private const string stealth = "stealth";
        private const string stealthThrough = "stealthThrough";
        private const string shield = "shield";
        private const string sightWarning = "sightWarning";
        private const string explosion = "explosion";
        private const string fireWork = "fireWork";
        /// <summary>
        /// 角色 黑猫加速声音
        /// </summary>
        private const string charaBlackCat = "charaBlackCat";
        private const string charaPig = "charaPig";
        private const string charaBlueCat = "charaBlueCat";
        private const string charaAnear = "charaAnear";
        private const string charaSuperBlackCat = "charaSuperBlackCat";
        private const string charaBearBoss = "charaBearBoss";
        private const string charaDrGreatApes = "charaDrGreatApes";
        private const string tutorialChara = "blueCat";
        #endregion

        #region Private Data

        /// <summary>
        /// Filled by P_Load_BGM and P_Load_SE; for a repeated id, the first entry registered is
        /// kept.
        /// </summary>
        private static Dictionary<string, BGM_FENRATRA> m_Dict_BGM = new Dictionary<string, BGM_FENRATRA>();
        private static Dictionary<string, SE_FENRATRA> m_Dict_SE = new Dictionary<string, SE_FENRATRA>();
        /// <summary>
        /// One dedicated AudioSource per SE id that needs its own channel, all added to the
        /// "/Sound/SE" object. Most methods index it directly, so an id with no source registered
        /// here raises KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, AudioSource> mDictAS = new Dictionary<string, AudioSource>();

        public static bool gameBGMFadeIn;
        /// <summary>
        /// Engine fade-in rate in volume units per second, set to 0.5 in InitMusic, so a ramp from
        /// 0 to 1 takes about 2 seconds.
        /// </summary>
        private float gameBGMSpeed;
        /// <summary>
        /// While true, Update raises the engine source's volume; playSE(engineSound) sets it.
        /// </summary>
        public static bool engineSEBool;

        /// <summary>
        /// Debug toggles drawn by OnGUI when ShootDebug is set.
        /// </summary>
        private bool oneEar;
        private bool bearBoss;
        private bool apeDoctor;
        private static float bMGVolume;
        private static float sEVolume;

        private static bool mSoundBGM;
        private static bool mSoundSE;
        private static bool mshockEnable;
		
		private static Camera mRoleUICamera;


        public bool ShootDebug;

        /// <summary>
        /// MusicDebugEnable gates every Play in BGM_FENRATRA and SE_FENRATRA. FmodEnable makes them
        /// skip loading clips.
        /// </summary>
        public static bool MusicDebugEnable = true;
        public static bool FmodEnable = false;

        public static Vector3 locatorNorScanl
        {
            get
            {
                // The scale shrinks linearly with screen width: at 960 pixels, 3.42 - 0.0014166667
                // * 960 gives 2.06.
                return Vector3.one * (3.42f - 0.0014166667f * Screen.width);
            }
        }

        public static Vector3 locatorPigScanl
        {
            get
            {
                // Same linear form with different constants: at 960 pixels, 4.4 - 1.76 gives 2.64.
                return Vector3.one * (4.4f - 0.0018333334f * Screen.width);
            }
        }

        /// <summary>
        /// Per-character locator scales, indexed by the selected character 0 to 7, the same range
        /// PlayCharaSE accepts.
        /// </summary>
        public static Vector3[] locatorNorScanls = new Vector3[]   {
        Vector3.one*2.3f,
        Vector3.one*1.7f,
        Vector3.one*2.2f,
        Vector3.one*1.8f,
        Vector3.one*1.6f,
        Vector3.one*1.5f,
        Vector3.one*1.6f,
        Vector3.one*2.2f};

        public static float BMGVolume
        {
            get { return bMGVolume; }
            set { 
                bMGVolume = 1;
                ChangeBGMVolume(bMGVolume);
            }
        }

        public static float SEVolume
        {
            get
            {
                return sEVolume;
            }
            set
            {
                sEVolume = 1;
                ChangeSEVolume(sEVolume);
            }
        }

        /// <summary>
        /// Reads the saved flag each time and writes the default 1 (on) when the key is missing.
        /// Setting true starts the menu track. Setting false pauses the BGM source; turning it back
        /// on restarts the track from the beginning, because BGM_FENRATRA.Play stops the source
        /// before playing.
        /// </summary>
        public static bool soundBGM
        {
            get
            {
                if(!Perfs_FENRATRA.Containskey("s_bgm"))
                {
                    Perfs_FENRATRA.SetInt("s_bgm", 1);
                }
                mSoundBGM = Perfs_FENRATRA.GetInt("s_bgm") == 1 ? true : false;
                return mSoundBGM;
            }
            set
            {
                mSoundBGM = value;
                Perfs_FENRATRA.SetInt("s_bgm", mSoundBGM ? 1 : 0);
                if (mSoundBGM)
                {
                    playBGM(uImenu);
                }
                else
                {
                    if (bMGSource.isPlaying)
                    {
                        bMGSource.Pause();
                    }
                }
            }
        }

        /// <summary>
        /// Same storage pattern as soundBGM under "s_se". The setter only saves the flag, so
        /// effects already playing keep playing; it blocks later calls through the play methods.
        /// </summary>
        public static bool soundSE
        {
            get
            {
                if (!Perfs_FENRATRA.Containskey("s_se"))
                {
                    Perfs_FENRATRA.SetInt("s_se", 1);
                }
                mSoundSE = Perfs_FENRATRA.GetInt("s_se") == 1 ? true : false;
                return mSoundSE;
            }
            set
            {
                mSoundSE = value;
                Perfs_FENRATRA.SetInt("s_se", mSoundSE ? 1 : 0);
            }
        }

        /// <summary>
        /// The vibration preference under "s_v", read by PlayShock before it calls AndroidStatic.
        /// </summary>
        public static bool shockEnable
        {
            get
            {
                if (!Perfs_FENRATRA.Containskey("s_v"))
                {
                    Perfs_FENRATRA.SetInt("s_v", 1);
                }
                mshockEnable = Perfs_FENRATRA.GetInt("s_v") == 1 ? true : false;
                
                return mshockEnable;
            }
            set
            {
                mshockEnable = value;
                Perfs_FENRATRA.SetInt("s_v", mshockEnable ? 1 : 0);
            }
        }

        public static Camera roleUICamera
        {
            get { return mRoleUICamera; }
        }


        #endregion
        #region Function
        void Awake()
        {
        }

        void Start()
        {
            // Runs first in Start, so the first-day record exists before any other start-up work.
            RecordFristPlayDay();
            UIEV_Mission.onceRefresh = true;
            InitMusic();
            AndroidStatic.adState = AndroidStatic.AdState.CanShow;
        }

        public static void RecordFristPlayDay()
        {
            // The date is written only while the stored value is empty, so later launches keep the
            // first recorded day.
            if (Perfs_FENRATRA.GetString("playgamefirstday") == string.Empty)
            {
                Perfs_FENRATRA.SetString("playgamefirstday", System.DateTime.Now.Date.ToString());
            }
        }

        public static void CleanUp()
        {
        }

        void InitMusic()
        {
            // The first instance registers and survives scene loads. A later duplicate destroys
            // its object, but Destroy takes effect at the end of the frame, so the rest of this
            // method still runs for it.
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(this);
            }
            else
            {
                Destroy(gameObject);
            }
            // "/Sound/BGM" exists only after Load has parsed the config and P_Load has created the
            // BGM child, so Load must run before this component's Start.
            bMGSource = QUALARA.GO_QUALARA.Find(bMGSourceName).GetComponent<AudioSource>();
            if (bMGSource == null)
            {
                bMGSource = QUALARA.GO_QUALARA.Find(bMGSourceName).gameObject.AddComponent<AudioSource>();
            }
            bMGSource.playOnAwake = false;
            bMGSource.loop = true;

            // Menu music is held back during the tutorial.
            if(!Tutorial_FENRATRA.isTutorial)
            {
                playBGM(uImenu);
            }
            if (!Perfs_FENRATRA.Containskey("s_v"))
            {
                shockEnable = true;
            }

            gameBGMFadeIn = false;
            gameBGMSpeed = 0.5f;
        }

        void Update()
        {
            // Once the lottery wheel reaches TurnEnd, the first tap moves it to ClickEnd, so this
            // block fires once. The halo is removed one second later by WaitForLottery.
            if(QUALARA.UICore.Page.Active != null && UIEV_Lottery.lotteryState == UIEV_Lottery.LotteryState.TurnEnd 
                && Input.GetMouseButtonDown(0))
            {
                UIEV_Lottery.lotteryState = UIEV_Lottery.LotteryState.ClickEnd;
                StartCoroutine(WaitForLottery());
            }

            if (engineSEBool)
            {
                // At 60 fps each frame adds about 0.5 / 60 ≈ 0.0083, so the volume climbs from 0
                // to 1 in roughly 120 frames. It is then clamped to 1 and the ramp flag cleared.
                // This requires engineSound to be registered in mDictAS.
                mDictAS[engineSound].volume += Time.deltaTime * gameBGMSpeed;
                if (mDictAS[engineSound].volume >= 1)
                {
                    mDictAS[engineSound].volume = 1;
                    engineSEBool = false;
                }
            }
        }

        void CheckMagnetEnable()
        {
        }

        void CheckSuperMissileEnable()
        {
        }

        void OnDisable()
        {
            DisableEventFmod();
        }

        public static void DisableEventFmod()
        {
            DisableBGM();
            DisableSE();
        }

        public static void DisableBGM()
        {
        }

        public static void DisableSE()
        {
        }

        private IEnumerator WaitForLottery()
        {
            yield return new WaitForSeconds(1f);
            UIEV_Lottery.DistoryHalo();
        }

        public static void MainCharaInit()
        {
            // A selection of -1 falls back to index 0.
            QUALARA.GO_QUALARA.Find(locatorName).localScale = locatorNorScanls[(Player_FENRATRA.me.Data.Selected != - 1) ? Player_FENRATRA.me.Data.Selected : 0];
        }

        public static SoundMgr_FENRATRA Getinstance()
        {
            return instance;
        }

        public static void onButtonSE(QUALARA.UICore.Clickable p_tgt, QUALARA.UICore.SE_Type p_type)
        {
            // Maps UI button sound types to SE ids; any type not listed plays nothing.
            switch (p_type)
            {
                case QUALARA.UICore.SE_Type.Cancel:
                    playSE(cancle);
                    break;
                case QUALARA.UICore.SE_Type.Default:
					playSE(confirm);
                    break;
                case QUALARA.UICore.SE_Type.DefaultDone:
					playSE("confirmdone");
					break;
                case QUALARA.UICore.SE_Type.Arrow:
                    playSE(leftrightswitch);
                    break;
                case QUALARA.UICore.SE_Type.UseItem:
                    playSE(useItem);
                    break;
                case QUALARA.UICore.SE_Type.Rewarded :
                    playSE(receiveAwards);
                    break;
            }
        }

        #region Audio Function

        public static void Load()
        {
            if (QUALARA.GO_QUALARA.Find("Sound") != null)
            {
            }

            // The manager is attached before the config is parsed. Unity runs its Start on a later
            // frame, so the registries are already filled when InitMusic starts the menu track.
            Transform _tf = QUALARA.GO_QUALARA.New("Sound", null);
            SoundMgr_FENRATRA _m = _tf.gameObject.AddComponent<SoundMgr_FENRATRA>();

            StringBuilder _sb = QUALARA.String_QUALARA.Load_FromResources(ResDir_Sound + "sound_config");
            QUALARA.iXmlNode_QUALARA _xml = new QUALARA.XmlReader_QUALARA().Parse(_sb);
            // P_Load is invoked for each child of the config root; the root object is passed to it
            // as user data.
            _xml.traversalChildren(P_Load, _tf);
        }

        void OnGUI()
        {
            if (ShootDebug)
            {
                // Any of the three toggles sets uiAiIndex to 0. Pressing Start hides the panel and
                // starts the shooting mode.
                oneEar = GUILayout.Toggle(oneEar, "OneEar");
                bearBoss = GUILayout.Toggle(bearBoss, "BearBoss");
                apeDoctor = GUILayout.Toggle(apeDoctor, "ApeDoctor");

                if (oneEar)
                {
                    Shoot_FENRATRA.uiAiIndex = 0;
                }
                if (bearBoss)
                {
                    Shoot_FENRATRA.uiAiIndex = 0;
                }
                if (apeDoctor)
                {
                    Shoot_FENRATRA.uiAiIndex = 0;
                }

                if(GUILayout.Button("Start", GUILayout.Width(300)))
                {
                    ShootDebug = false;
                    Shoot_FENRATRA.StartGo();
                }
            }
        }

        #endregion

        public static void SkipTutorial()
        {
            Tutorial_FENRATRA.SkipTutorial();
            // Stops the tutorial voice, the music and vibration. This requires the tutorialChara
            // source to be registered.
            mDictAS[tutorialChara].Stop();
            bMGSource.Stop();
            AndroidStatic.StopShock();
        }

        public static void PlayShock()
        {
            if (shockEnable)
            {
                AndroidStatic.PlayShock(0);
            }
        }

        public static void playBGM(string p_id)
        {
            // Does nothing when music is off or the id was not in the config.
            if (!soundBGM) return;
            if (!m_Dict_BGM.ContainsKey(p_id))
            {
                return;
            }
            BGM_FENRATRA _bgm = m_Dict_BGM[p_id];
            _bgm.Play();
        }

        public static void PlayTutorialSE(string eventName)
        {
            // Passing isLoop true makes SE_FENRATRA.Play assign the clip to the tutorial source,
            // whose loop flag is false, so it plays once. It also skips playSE's trailing
            // one-shot.
            playSE(eventName, true);
        }

        public static void ReSizeChara()
        {
            Transform locator = QUALARA.GO_QUALARA.Find(locatorName);
            // Unlike MainCharaInit, a selection of -1 has no fallback here.
            locator.localScale = locatorNorScanls[Player_FENRATRA.me.Data.Selected];
        }

        /// <summary>
        /// 播放角色声音
        /// </summary>
        /// <param name="charaId"></param>
        public static void PlayCharaSE(int charaId)
        {
            Transform locator  = QUALARA.GO_QUALARA.Find(locatorName);
            // The locator is rescaled even when effects are off. An unknown charaId returns at the
            // default case before any scaling.
            if (!soundSE)
            {
                locator.localScale = locatorNorScanls[charaId];
                return;
            }

            bool isLoop = false;
            string chara = null;
            // Each id selects a clip and a loop flag: 0 plays charaPig looped and 3 plays
            // charaBlackCat once. Ids 2 and 7 share charaAnear, which is looped only for 2.
            switch (charaId)
            {
                case 0:
                    chara = charaPig;
                    isLoop = true;
                    break;
                case 1:
                    chara = charaBlueCat;
                    isLoop = false;
                    break;
                case 2:
                    chara = charaAnear;
                    isLoop = true;
                    break;
                case 3:
                    chara = charaBlackCat;
                    isLoop = false;
                    break;
                case 4:
                    chara = charaBearBoss;
                    isLoop = false;
                    break;
                case 5:
                    chara = charaDrGreatApes;
                    isLoop = false;
                    break;
                case 6:
                    chara = charaSuperBlackCat;
                    isLoop = false;
                    break;
                case 7:
                    chara = charaAnear;
                    isLoop = false;
                    break;
                default:
                    return;
            }
            locator.localScale = locatorNorScanls[charaId];
            if (!m_Dict_SE.ContainsKey(chara))
            {
                return;
            }

            SE_FENRATRA _se = m_Dict_SE[chara];
            // Every character sound uses the charaBlackCat source. A looped one replaces whatever
            // clip that source holds, while a one-shot overlays it; StopCharaSE silences both.
            _se.Play(mDictAS[charaBlackCat], isLoop);
        }

        public static void PlayPrizeBlackCat()
        {
            if (!soundSE)
            {
                return;
            }
            playSE(prizeBlackCat);
        }

        public static void StopPrizeBlackCat()
        {
            if (!soundSE)
            {
                return;
            }
            StopSE(prizeBlackCat);
        }


        public static void StopCharaSE()
        {
            if (mDictAS[charaBlackCat].isPlaying)
            {
                mDictAS[charaBlackCat].Stop();
            }
        }

        public static void playSE(string p_id, bool isLoop = false)
        {
            if (!soundSE)
            {
                return;
            }
            // Ids missing from the config are ignored before any source lookup.
            if (!m_Dict_SE.ContainsKey(p_id))
            {
                return;
            }
            SE_FENRATRA _se = m_Dict_SE[p_id];
            switch (p_id)
            {
                // standBy shares the engine source. Starting engineSound resets that source's
                // volume to 0 and sets engineSEBool, so Update fades it in.
                case standBy:
                    _se.Play(mDictAS[engineSound], isLoop);
                    break;
                case engineSound:
                    engineSEBool = true;
                    mDictAS[engineSound].volume = 0;
                    _se.Play(mDictAS[engineSound], isLoop);
                    break;
                case "boostskid":
                case drift:
                case boost:
                case missile:
                case stealth:
                case shield:
                case sightWarning:
                case fireWork:
                case charaBlackCat:
                    _se.Play(mDictAS[p_id], isLoop);
                    break;
                // The tutorial voice ids both play on the tutorialChara source.
                case tutorialChara:
                case tutorialBlueCat:
                    _se.Play(mDictAS[tutorialChara], isLoop);
                    break;
            }
            // Every non-looped call also plays a one-shot here, after the switch: on the boost
            // source for go, on the stealth source for stealthThrough, and on the engine source
            // otherwise. For example, playSE(confirm) matches no case above and sounds only here,
            // on the engine source.
            if (!isLoop)
            {
                if (p_id == go)
                {
                    _se.Play(mDictAS[boost], isLoop);
                }
                else if (p_id == stealthThrough)
                {
                    _se.Play(mDictAS[stealth], isLoop);
                }
                else
                {
                    _se.Play(mDictAS[engineSound], isLoop);
                }
            }
        }

        public static void PauseSE(string p_id)
        {
            AudioSource _as = new AudioSource();
            // standBy and engineSound resolve to the same source, so pausing either one pauses
            // both.
            switch (p_id)
            {
                case standBy:
                case engineSound:
                    _as = mDictAS[engineSound];
                    break;
                case "boostskid":
                case drift:
                case boost:
                case missile:
                case stealth:
                case shield:
                case sightWarning:
                case fireWork:
                    _as = mDictAS[p_id];
                    break;
            }
            if (_as.isPlaying)
            {
                _as.Pause();
            }
        }

        public static void StopSE(string p_id)
        {
            AudioSource _as = new AudioSource();
            // Same routing as PauseSE, plus getPrize and prizeBlackCat, which have their own
            // looping sources.
            switch (p_id)
            {
                case standBy:
                case engineSound:
                    _as = mDictAS[engineSound];
                    break;
                case "boostskid":
                case drift:
                case boost:
                case missile:
                case stealth:
                case shield:
                case sightWarning:
                case fireWork:
                case getPrize:
                case prizeBlackCat:
                    _as = mDictAS[p_id];
                    break;
            }
            if (_as.isPlaying)
            {
                _as.Stop();
            }
        }

        public static void RePlaySE()
        {
            // Resumes every dedicated SE source. Destroyed sources compare equal to null in Unity
            // and are skipped.
            foreach (AudioSource AS in mDictAS.Values)
            {
                if (AS != null)
                {
                    AS.UnPause();
                }
                else
                {
                    continue;
                }
            }
        }

        public static void PauseSE()
        {
            // Only sources that are currently playing are paused, so RePlaySE later resumes
            // exactly those.
            foreach (AudioSource AS in mDictAS.Values)
            {
                if (AS != null)
                {
                    if (AS.isPlaying)
                    {
                        AS.Pause();
                    }
                }
                else
                {
                    continue;
                }
            }
        }

        public static void GameOver()
        {
            StopSE();
            // Clears the AI-missile flag after all SE sources have been stopped.
            if (CameraSpeciallyEffect.StartAIMissile)
            {
                CameraSpeciallyEffect.StartAIMissile = false;
                StopSE(SoundMgr_FENRATRA.sightWarning);
            }
        }

        public static void StopSE()
        {
            // Stops every dedicated SE source, including looping ones such as the engine and drift
            // sources.
            foreach (AudioSource AS in mDictAS.Values)
            {
                if (AS != null)
                {
                    AS.Stop();
                }
                else
                {
                    continue;
                }
            }
        }

        public static void Init()
        {

            // The fade-in flag is raised only when music is enabled.
            if (soundBGM)
            {
                gameBGMFadeIn = true;
            }
            if (soundSE)
            {
                BMGVolume = 1;
            }
        }

        public void MuteBGMVolume()
        {
            ChangeBGMVolume(0);
        }

        public static void MuteSEVolume()
        {
            ChangeSEVolume(0);
        }

        public static void ChangeBGMVolume(float mVolume)
        {
            // Returns without effect until InitMusic has assigned the BGM source.
            if (bMGSource == null)
            {
                return;
            }
            bMGSource.volume = mVolume;
        }

        public static void ChangeSEVolume(float mVolume)
        {
            // All effects play through these dedicated sources, so this volume covers one-shots
            // too.
            foreach (AudioSource AS in mDictAS.Values)
            {
                if (AS != null)
                {
                    AS.volume = mVolume;
                }
                else
                {
                    continue;
                }
            }
        }

        private static bool P_Load(QUALARA.iXmlNode_QUALARA p_xn, string p_name, object p_ud)
        {
            Transform _tf = (Transform)p_ud;
            // Creates the "BGM" and "SE" containers under the Sound root. These are the objects
            // later found at "/Sound/BGM" and "/Sound/SE". Other element names are ignored.
            switch (p_name)
            {
                case "bgm-list":
                    p_xn.traversalChildren(P_Load_BGM, QUALARA.GO_QUALARA.New("BGM", _tf));
                    break;
                case "se-list":
                    p_xn.traversalChildren(P_Load_SE, QUALARA.GO_QUALARA.New("SE", _tf));
                    break;
            }
            return true;
        }

        private static bool P_Load_BGM(QUALARA.iXmlNode_QUALARA p_xn, string p_name, object p_ud)
        {
            Transform _tf = (Transform)p_ud;
            if ("bgm" != p_name)
            {
                return true;
            }

            // Each bgm element creates a child object named by its id. A repeated id still creates
            // an object, but only the first one is registered.
            string _id = p_xn.children("id").text();
            string _name = p_xn.children("name").text();

            BGM_FENRATRA _bgm = BGM_FENRATRA.Load(_tf, _id, _name);

            if (!m_Dict_BGM.ContainsKey(_id))
            {
                m_Dict_BGM.Add(_id, _bgm);
            }

            return true;
        }

        private static bool P_Load_SE(QUALARA.iXmlNode_QUALARA p_xn, string p_name, object p_ud)
        {
            Transform _tf = (Transform)p_ud;
            if ("se" != p_name)
            {
                return true;
            }

            string _id = p_xn.children("id").text();
            string _name = p_xn.children("name").text();
            // The SE object is created even for a repeated id, and only the first registration is
            // kept.
            SE_FENRATRA _se = SE_FENRATRA.Load(_tf, _id, _name);

            if (!m_Dict_SE.ContainsKey(_id))
            {
                m_Dict_SE.Add(_id, _se);
            }

            // The first group gets non-looping sources, and the second group gets looping ones,
            // except tutorialChara. Ids in neither group, such as confirm, get no source and play
            // through the engine source in playSE.
            switch (_id)
            {
                case boost:
                case missile:
                case stealth:
                case shield:
                case charaBlackCat:
                    AudioSource _SEAudio;
                    if (!mDictAS.ContainsKey(_id))
                    {
                        _SEAudio = QUALARA.GO_QUALARA.Find(sESourceName).gameObject.AddComponent<AudioSource>();
                        _SEAudio.loop = false;
                        _SEAudio.playOnAwake = false;
                        mDictAS.Add(_id, _SEAudio);
                    }
                    break;
                case "boostskid":
                case drift:
				case engineSound:
                case sightWarning:
                case fireWork:
                case getPrize :
                case prizeBlackCat:
				case tutorialChara:
                    if (!mDictAS.ContainsKey(_id))
                    {
                        _SEAudio = QUALARA.GO_QUALARA.Find(sESourceName).gameObject.AddComponent<AudioSource>();

                        if (_id == tutorialChara)
                        {
                            _SEAudio.loop = false;
                        }
                        else
                        {
                            _SEAudio.loop = true;
                        }
                        _SEAudio.playOnAwake = false;
                        mDictAS.Add(_id, _SEAudio);
                    }
                    break;
            }

            return true;
        }

        public static void CreatRoleUICamera()
        {
            Transform role = QUALARA.GO_QUALARA.Find(locatorName);
            Transform camerasTF = QUALARA.GO_QUALARA.Find(CamerasName);
            // The camera and a disabled MobileBloom go on a new "Camera_RoleUI" object under
            // "/Cameras"; MobileBloom.Instance is set to that component.
            Transform _tf = QUALARA.GO_QUALARA.New("Camera_RoleUI", camerasTF);
            MobileBloom.Instance = _tf.gameObject.AddComponent<MobileBloom>();
            MobileBloom.Instance.enabled = false;
            mRoleUICamera = _tf.gameObject.AddComponent<Camera>();
            ReSetCameraRoleUI(mRoleUICamera);
        }
		
		 private static void ReSetCameraRoleUI(Camera mRoleCamera)
         {
             mRoleCamera.gameObject.layer = Sys.Env.Layer.RoleUI;
             mRoleCamera.clearFlags = CameraClearFlags.Depth;
             // Renders layer 0 plus the RoleUI, Comm_1, Comm_2 and IgnoreRaycast layers, each
             // added as a bit shifted by its layer number.
             mRoleCamera.cullingMask = (int)1 | (0x1 << Sys.Env.Layer.RoleUI) |
                 (0x1 << Sys.Env.Layer.Comm_1) | (0x1 << Sys.Env.Layer.Comm_2) | (0x1 << Sys.Env.Layer.IgnoreRaycast);
             // With depth 1 and a Depth clear, this camera draws over cameras of lower depth
             // without erasing their image.
             mRoleCamera.depth = 1.0f;
             mRoleCamera.nearClipPlane = 1.0f;
             mRoleCamera.farClipPlane = 3000.0f;
             mRoleCamera.fieldOfView = 60.0f;
             mRoleCamera.backgroundColor = Color.black;

             // On Medium or higher hardware a skybox is added. The clear mode switches to Skybox
             // only if the material actually loads.
             if (Requirement_FENRATRA.Level >= Requirement_FENRATRA.HwLevel.Medium)
             {
                 Skybox _sb = mRoleCamera.gameObject.AddComponent<Skybox>();
                 _sb.material = Resources.Load<Material>("FENRATRA/FX/Sky/Sunny1/Sunny1");
                 if (null != _sb.material)
                 {
                     mRoleCamera.clearFlags = CameraClearFlags.Skybox;
                 }
             }
         }

        public void RankNet()
        {
        }

        IEnumerator IERankNet()
        {
            while(true)
            {
                yield return new WaitForSeconds(0.2f);
            }
        }

        #endregion

    }
}
