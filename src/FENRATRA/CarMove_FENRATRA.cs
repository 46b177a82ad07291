/*
 * Drives one race car along a sampled route each frame, for the player, AI opponents and
 * obstacles, and also decides when the player's race ends. FixedUpdate runs P_Framemove, which
 * works in a fixed order. It updates the shield, stealth and magnet, then sums the basic and boost
 * speeds into a distance step and moves the car along the route. It then applies steering, curve
 * tilt, drift and edge bounces to a lateral Horizon in the range -0.5..0.5, and places and rotates
 * the transform. Update ranks the cars, runs the win rules on the player's car, and picks an AI
 * car's display mode by its distance to the player. Static state (Current, User, ActionAnime and
 * the turn slowdown cooldown) is shared by every instance, so the player's car must have isUser
 * set before the other cars read User.
 */
namespace FENRATRA
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using QUALARA;
    using Sys;

    /// <summary>
    /// One instance sits on each car's child object, and its parent transform is the one moved
    /// along the route. The nested Slope, Shadow, Skid and ImpactData classes hold per-car state
    /// that P_Framemove advances in step with the car.
    /// </summary>
    public class CarMove_FENRATRA : MonoBase
    {
		public int aa;

        //切弯子回速的加速度
        public static float turnSpeedRecoverScale = 1.25f;
        //进弯刚需要减速的时间为1.5秒
        const float turnSpeedPCTime = 1.5f;
        //减速的倍率
        private static float turnSpeedDownScale
        {
            get
            {
                // Read from config on every access. It scales both the starting value of the
                // animated speed readout and the speed threshold above which a curve forces a
                // slowdown.
                return GameCfg_FENRATRA.Car.Slope_TurnMinSpeed;
            }
        }
        //非玩家减速时间
        static private int turnSpeedDownTime
        {
            get
            {
                // Cast to int, so a fractional config value is truncated. It is passed as the
                // deceleration argument of the self-steered curve slowdown.
                return (int)GameCfg_FENRATRA.Car.Slope_TurnTime;
            }
        }

        //玩家减速时间
        static private int turnSpeedPlayerDownTime
        {
            get
            {
                // Truncated like turnSpeedDownTime. Used as the deceleration argument when the
                // player is steering while entering a sharp curve.
                return (int)GameCfg_FENRATRA.Car.Slope_PlayerTurnTime;
            }
        }

        public CarSpeed_FENRATRA GetSpeedBoos
        {
            get
            {
                return m_Speed_Boost;
            }
        }

        public static int Interpolate;
        /// <summary>
        /// Holds the last whole second of the time-attack countdown that played a sound, so the
        /// tick plays once per second and not once per frame.
        /// </summary>
        private static int v_int_temp;
        #region 调试相关
        /// <summary>
        /// Setting either flag on the player's car makes P_applyRule end the match at once through
        /// DebugWin, with EndGame_Win deciding the result.
        /// </summary>
        public bool EndGame_Win, EndGame_Fail;
        /// <summary>
        /// While enabled, Speed returns DebugSpeed in place of basic plus boost, and that changes
        /// how far the car moves each frame.
        /// </summary>
        public bool DebugSpeed_Enable;
        public float DebugSpeed;
        public string USR_00;
        public string CSP_01;
        public string CSP_02;
        public string CSP_03;
        public string CSP_04;
        public string BSP_01;
        public string BSP_02;
        public string BSP_03;
        public string BSP_04;
        public string CRV_01;
        public string CRV_02;
        public string CRV_03;
        public string CRV_04;
        public string CRV_05;
        public string CRV_06;
        public string CRV_07;
        public string CRV_08;
        public string CRV_09;
        public string CRV_10;
        public string CRV_11;
        public string CRV_12;
        public string CRV_13;
        public string CRV_14;
        public string CRV_15;
        public string CRV_16;
        /// <summary>
        /// CRV_16 to CRV_20 only receive text on the player's instance. Update on AI cars 0 to 4
        /// writes their distance to the player into them.
        /// </summary>
        public string CRV_17;
        public string CRV_18;
        public string CRV_19;
        public string CRV_20;
        public UnityEngine.Transform TF_FX1
        {
            get { return m_TF_FX1; }
            set { m_TF_FX1 = value; }
        }
        public UnityEngine.Transform TF_FX2
        {
            get { return m_TF_FX2; }
            set { m_TF_FX2 = value; }
        }
        /// <summary>
        /// Wheel transforms spun by rotateWheel and handed to Skid.Begin for skid trails. A null
        /// value only disables the wheel spin.
        /// </summary>
        public Car_FENRATRA.CarWheel CW { get; set; }
        public int Rank { get; set; }
        public int CarNumber
        {
            get { return m_CarNumber; }
            set { m_CarNumber = value; }
        }
        public int Round { get; set; }
        /// <summary>
        /// The sum of both speed channels, in distance units per second. Multiplying by 3.6 gives
        /// the km/h figure shown on the speedometer, so 50 reads as 180.
        /// </summary>
        public float Speed
        {
            get
            {
                if (DebugSpeed_Enable)
                {
                    return DebugSpeed;
                }

                return m_Speed_Basic.Value + m_Speed_Boost.Value;
            }

        }
        /// <summary>
        /// Overwrites only the basic channel. Any active boost still adds on top in Speed.
        /// </summary>
        public void ChangCurrentSpeed(float speed)
        {
            m_Speed_Basic.Value = speed;
        }


        public CarSpeed_FENRATRA Speed_Basic
        {
            get { return m_Speed_Basic; }
        }
        public CarSpeed_FENRATRA Speed_Boost
        {
            get { return m_Speed_Boost; }
        }

        public CarShield_FENRATRA Shield
        {
            get
            {
                return m_Shield;
            }
        }
        public CarStealth_FENRATRA Stealth
        {
            get
            {
                return m_Stealth;
            }
        }
        public CarMagnet_FENRATRA Magnet
        {
            get
            {
                return m_Magnet;
            }
        }
        public ImpactData Impact
        {
            get
            {
                return m_Impact;
            }
        }
        /// <summary>
        /// The lateral position across the road, where 0 is the centre and ±0.5 the edges.
        /// P_Framemove turns it into a sideways offset of up to RoadWidth/2.
        /// </summary>
        public float Horizon
        {
            get
            {
                return m_Horizon;
            }
            set
            {
                m_Horizon = value;
                // Out-of-range assignments are clamped, so += steering can never push past an
                // edge; 0.7 becomes 0.5 and -0.9 becomes -0.5.
                if (m_Horizon > 0.5f)
                {
                    m_Horizon = 0.5f;
                }
                else if (m_Horizon < -0.5f)
                {
                    m_Horizon = -0.5f;
                }
            }
        }
        public RouteData_FENRATRA.MoveParam MP_Car
        {
            get
            {
                return m_MP_Car;
            }
        }
        public CarCollision_FENRATRA CC { get; set; }

        //车尾刹车灯效
        public Car_FENRATRA.CarLight BreakLight { get; set; }

        /// <summary>
        /// Reads and writes through m_MP_Car, so it is null until a route is assigned. Most
        /// movement code returns early while it is null.
        /// </summary>
        public RouteData_FENRATRA RouteData
        {
            get { return m_MP_Car.Route; }
            set { m_MP_Car.Route = value; }
        }
        public CarParam_FENRATRA Param
        {
            get
            {
                return m_Param;
            }
        }
        /// <summary>
        /// Setting true registers this instance as the static User that every other car reads.
        /// Setting false does not clear User.
        /// </summary>
        public bool isUser
        {
            get
            {
                return m_isUser;
            }
            set
            {
                m_isUser = value;
                // Whichever car is set last wins, so only one car should be marked as the player.
                if (value)
                {
                    m_User = this;
                }
                m_MP_Car.isUser = value;
            }
        }
        /// <summary>
        /// Updated at the start of each P_Framemove. It points to the car whose physics step ran
        /// most recently.
        /// </summary>
        public static CarMove_FENRATRA Current
        {
            get
            {
                return m_Current;
            }
        }
        public static CarMove_FENRATRA User
        {
            get
            {
                return m_User;
            }
        }
        /// <summary>
        /// A single animation name shared by all cars. The curve, drift and overtaking animations
        /// only start while it is null.
        /// </summary>
        public static string ActionAnime { get; set; }

        public UnityEngine.Transform TF
        {
            get
            {
                return m_TF;
            }
            set
            {
                m_TF = value;
                //init
                QUALARA.GO_QUALARA.Traversal_TF(value, (p_tf) =>
                  {
                      if (p_tf.name.IndexOf("tail_") != -1)
                      {
                          return true;
                      }
                      return true;
                  });
            }
        }
        public float Angle_Y
        {
            get
            {
                return m_Angle_Y;
            }
        }
        /// <summary>
        /// Keeps the move parameters and the transform in step with the stored yaw. Writing only
        /// m_Angle_Y would be overwritten by the steering step toward m_MP_Car.Angle.
        /// </summary>
        public float SrcAngle_Y
        {
            get
            {
                return m_Angle_Y;
            }
            set
            {
                m_Angle_Y = value;
                m_MP_Car.Angle = value;
                transform.localEulerAngles = new Vector3(0, value, 0);
            }
        }

        /// <summary>
        /// True while the boost channel is enabled. The speed-line effect in P_Framemove is
        /// suppressed while boosting.
        /// </summary>
        public bool isBoost
        {
            get
            {
                return m_Speed_Boost.Enable;
            }
        }
        #endregion

        /// <summary>
        /// Spin speeds in degrees per second for the missile stun spin. 200 is the floor and start
        /// value, 500 the cap. The drift check also reuses 200 as a km/h threshold.
        /// </summary>
        private const float missiledRotateSpeed01 = 200;
        private const float missiledRotateSpeed02 = 500;

        /// <summary>
        /// Spin progress thresholds in degrees: below 100 the speed is steady, between 100 and 260
        /// it accelerates, from 260 on it decelerates, and past 356 the spin ends.
        /// </summary>
        private const float missiledRotateAngle01 = 100;
        private const float missiledRotateAngle02 = 260;
        private const float missiledRotateAngle03 = 356;

        /// <summary>
        /// Per-frame (not per-second) changes to the spin speed during the accelerate and
        /// decelerate phases.
        /// </summary>
        private const int missiledAddSpeed = 30;
        private const int missiledDownSpeed = 20;

        /// <summary>
        /// Speed reads the sum of these two channels. Curves and collisions slow the basic one, and
        /// Boost, Dash and DashSkid drive the boost one.
        /// </summary>
        private CarSpeed_FENRATRA m_Speed_Basic = new CarSpeed_FENRATRA(false, true, false);
        private CarSpeed_FENRATRA m_Speed_Boost = new CarSpeed_FENRATRA(true, false, true);
        private CarParam_FENRATRA m_Param = new CarParam_FENRATRA();
        /// <summary>
        /// The body roll in degrees, used as the Z euler angle. It is driven by steering and
        /// curves, and its sign is compared against the curve angle to start or end drifts.
        /// </summary>
        public Slope m_Slope = new Slope();
        public Shadow m_Shadow = new Shadow();
        private Skid m_Skid = new Skid();
        private ImpactData m_Impact = new ImpactData();
        /// <summary>
        /// The route position shared with the route sampler. Distance holds the per-frame advance,
        /// and Distance_All holds the accumulated distance that lap and percent logic read.
        /// </summary>
        public RouteData_FENRATRA.MoveParam m_MP_Car = new RouteData_FENRATRA.MoveParam();
        private int m_CarNumber = -1;
        /// <summary>
        /// Indices 0 to 2 hold per-placement limits in story mode. In free mode all three hold the
        /// same Min value, and time attack reads index 2 as the time limit.
        /// </summary>
        private int[] m_Rule_Term = new int[3];
        private CarFX_FENRATRA m_FX = new CarFX_FENRATRA();
        private CarShield_FENRATRA m_Shield = new CarShield_FENRATRA();
        private CarStealth_FENRATRA m_Stealth = new CarStealth_FENRATRA();
        private CarMagnet_FENRATRA m_Magnet = new CarMagnet_FENRATRA();
        private static CarMove_FENRATRA m_Current;
        private static CarMove_FENRATRA m_User;
        /// <summary>
        /// Static, and updated on every P_ChangeRoute call, so the tilt input is the change in
        /// accelerometer x since the previous call, not its absolute value.
        /// </summary>
        private static float m_Acceleration_X;
        /// <summary>
        /// The last virtual-button steering value. After release it decays toward zero so the car
        /// keeps drifting sideways briefly.
        /// </summary>
        private static float m_last_h;

        #region v4.0
        //动画
        public bool isOver;
        private string m_CurAnime;
        #endregion

        #region v4.1
        public bool superBlackCatFlyBegin;
        #endregion

        /// <summary>
        /// Start sets it false for the player, and P_ChangeRoute returns 0 until other code enables
        /// it.
        /// </summary>
        public bool canControl;
        /// <summary>
        /// Set true when no drift sound is playing. PlayDriftSE and StopDriftSE toggle it so each
        /// fires once per drift, and the speed-line effect requires it true.
        /// </summary>
        private bool drift;

        #region v5.0
        /// <summary>
        /// While true, the speedometer counts up from a reduced value in place of showing the real
        /// speed, as a visual effect of the curve slowdown.
        /// </summary>
        private bool showSpeedChange;
        private float speedChangeValue;
        private float angreChangeValue;
        #endregion

        #region v5.0
        private static float turnSpeedBeginTime;
        /// <summary>
        /// A static cooldown shared by all cars. After a curve slowdown fires, another cannot start
        /// until turnSpeedPCTime (1.5 s of real time) has passed.
        /// </summary>
        private static bool turnSpeedCan;
        #endregion

        #region 导弹攻击相关
        /// <summary>
        /// Only read on non-player cars. The player's car checks
        /// CameraSpeciallyEffect.missiledRotateEnable in its place.
        /// </summary>
        private bool missiledRotateEnable;
        private Vector3 missiledRotateEulerAngles;
        private float missiledRotateCurrentAngle;
        private float currentRotateSpeed;

        #endregion

        #region 采集处理
        private bool m_isUser;
        private UnityEngine.Transform m_TF;
        private UnityEngine.Vector3 m_V3_Move;
        private float m_Angle_Y;
        private float m_Angle_Skid;
        private int m_RouteNumber;

        //v6.0
        private UnityEngine.Transform m_TF_FX1;
        private UnityEngine.Transform m_TF_FX2;
        #endregion

        #region 曲线行驶相关
        /// <summary>
        /// Seconds left before an idle player car starts drifting back toward the lane centre. It
        /// is reset to the config value whenever steering stops.
        /// </summary>
        private float m_Restore;
        private float m_Horizon;
        /// <summary>
        /// Distance_All at the start position, so getPercent_Total measures only the distance
        /// driven since the start.
        /// </summary>
        private float m_BeginLength;
        /// <summary>
        /// The bounce after hitting a road edge. Dest is the Horizon to end at, Dist is the
        /// remaining gap to it, and Speed is the rate at which that gap is closed. The player has
        /// no control while Dist is nonzero.
        /// </summary>
        private float m_Bounce_Dest;
        private float m_Bounce_Dist;
        private float m_Bounce_Speed;
        #endregion
        #region 障碍特有
        /// <summary>
        /// Obstacles skip collision and steering, take their route, speed and position from config
        /// and Lane/LR on their first physics frame, and are lifted by RisingHeight.
        /// </summary>
        public bool isObstacle = false;
        /// <summary>
        /// Fraction of the ring length where an obstacle is placed; 0.25 on a 2000-unit ring puts
        /// it at 500.
        /// </summary>
        public float Lane;
        /// <summary>
        /// The initial Horizon for an obstacle, in the same -0.5..0.5 range.
        /// </summary>
        public float LR;
        #endregion

        /// <summary>
        /// The steering input from the last curve-animation check. The rotate animation starts only
        /// when both this and the current input are idle.
        /// </summary>
        private float lastInputv_h;

        #region AI才可能用到
        /// <summary>
        /// 用于设置小车的AI参数
        /// </summary>
        public CarAICtr_FENRATRA carAICor;
        public ShootCarAICtr_FENRATRA shootCarAICor;
        #region v3.4
        /// <summary>
        /// Latches once per stretch of being ranked behind the player, so the catch-up Boost is
        /// requested once and not every frame.
        /// </summary>
        private bool aiBehindBoost;

        #endregion

        #endregion

        #region 改变AI时的相关变量
        #endregion
        private static QUALARA.GO_QUALARA.Delegate.D_Node_TF jm;

        /// <summary>
        /// The car's logic lives on a child, so the parent becomes m_TF, the transform that is
        /// positioned along the route.
        /// </summary>
        private void Start()
        {

            if (null != transform.parent)
            {
                m_TF = this.transform.parent;
            }
            // Shield, stealth and magnet are initialised only when a parent exists; a car with no
            // parent keeps them uninitialised.
            if (null != m_TF)
            {
                //init
                m_Shield.Init(transform, m_Param, m_isUser);
                m_Stealth.Init(this, m_Param);
                m_Magnet.Init(this, m_Param);
            }
            // Reset the per-race player state here, because isUser must already be set when Start
            // runs for this branch to be taken.
            if (m_isUser)
            {
                m_FX.Init(transform);
                //v1.9
                m_Speed_Boost.TF_Car = transform;

                //end
                Game_FENRATRA.updateRound();
                //这行是 设置玩家控制按键是否可用
                canControl = false;
                isOver = false;
                superBlackCatFlyBegin = false;

                // Gold collected this race starts from zero on each race start.
                Player_FENRATRA.me.Data.GoldInGame = 0;
                // Reads User, which was set by this instance's isUser setter, so drift starts in
                // the "no drift sound" state.
                User.drift = true;

                Raiders_FENRATRA.AllowPushSuperBlackCat = true;
                ShootEndCameras.DonControlGame = false;

                Raiders_FENRATRA.AllowPushBlackCat = true;

                CheckSuperAddParent();
                // Passes the selected character index so the matching shadow model is found. It
                // must be in 0..7 for Shadow's lookup table.
                m_Shadow.FindShadowTF(User.transform, Player_FENRATRA.me.Data.Selected);
            }
            else if (transform.name.StartsWith("cha00"))
            {
                // AI controllers are only added to cars whose object name starts with "cha00". The
                // shoot mode gets the shooting controller, and other modes get the racing one,
                // unless one is already attached.
                if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot)
                {
                    if (this.shootCarAICor == null)
                    {
                        this.shootCarAICor = base.gameObject.AddComponent<ShootCarAICtr_FENRATRA>();
                    }
                }
                else if (this.carAICor == null)
                {
                    this.carAICor = base.gameObject.AddComponent<CarAICtr_FENRATRA>();
                }
            }

            // Starts the auto-centre countdown at its full length.
            m_Restore = GameCfg_FENRATRA.Car.Restore;
        }

        private void CheckSuperAddParent()
        {
        }

        private void UserSuperBlackCatFly(UnityEngine.Transform tran)
        {
        }

        /// <summary>
        /// Returns race progress as laps driven divided by p_val laps. Ring 1000, start 200,
        /// Distance_All 1700 and p_val 3 give 1500/3000 = 0.5.
        /// </summary>
        public float getPercent_Total(int p_val)
        {
            // Guards the division, so zero laps reports zero progress.
            if (p_val == 0)
            {
                return 0;
            }
            float r = (m_MP_Car.Distance_All - m_BeginLength) / (RouteData.Sampled.RingLength * p_val);
            return r;
        }

        /// <summary>
        /// A normal boost. isNormalBoost set here makes a later Dash leave isDash false. Passing
        /// true also clears isDash before enabling the boost.
        /// </summary>
        public void Boost(bool p_val)
        {
            m_Speed_Boost.isDashSkid = false;
            FX_Screen.Disp_SpeedLine(5);
            m_Speed_Boost.isNormalBoost = true;
            if (p_val)
            {
                m_Speed_Boost.isDash = false;
            }
            P_Boost(p_val);
        }

        /// <summary>
        /// The shared tail of Boost, Dash and DashSkid. True switches the screen to advanced speed
        /// lines, enables the boost channel and plays the player's accelerate animation. False
        /// clears the boost channel.
        /// </summary>
        public void P_Boost(bool p_val)
        {
            if (p_val == true)
            {
                FX_Screen.Disp_SpeedLine_Normal = false;
                FX_Screen.Disp_SpeedLine_Advanced = true;
                m_Speed_Boost.Enable = p_val;
                if (this.isUser)
                {
                    ActionAnime = "chara_accstart";
                    User.playAnimation(ActionAnime);
                }
            }
            else
            {
                FX_Screen.Disp_SpeedLine_Advanced = false;
                m_Speed_Boost.Clear();

            }
        }

        /// <summary>
        /// Per-frame bookkeeping, kept apart from physics: brake lights, ranks and rules for the
        /// player, and rank-based boost and missile targeting for AI cars.
        /// </summary>
        private void Update()
        {
            P_updateDebugValue();
            //车尾刹车灯效逻辑 Update() 代码
            if (this.BreakLight != null)
            {
                this.BreakLight.Framemove(Game_FENRATRA.Cam_Game);

            }

            Car_FENRATRA p_car;
            // An obstacle indexes Ary_Obstacle by CarNumber and only updates its display mode.
            if (isObstacle)
            {
                p_car = Car_FENRATRA.Ary_Obstacle[CarNumber];
                P_calcDispType(p_car);
                return;
            }
            if (m_isUser)
            {
                // Recomputes all ranks only when the player's rank differs from the cached Rank.
                if (Rule_Rank_FENRATRA.User != Rank)
                {
                    Rule_Rank_FENRATRA.Update();
                    Rank = Rule_Rank_FENRATRA.User;
                }
                // Round is kept one below the route's lap count. Rule checks compare it against
                // the required laps, so a race of 3 ends once Round exceeds 3.
                if (m_MP_Car.Round > Round)
                {
                    Round = m_MP_Car.Round - 1;

                    Game_FENRATRA.updateRound();
                }
                // The rules run after rank and round are refreshed, because the race modes compare
                // Rank and Round.
                P_applyRule();

                //执行導彈邏輯
                Missile_FENRATRA.Framemove();
            }
            else
            {
                //v3p4
                Rank = Rule_Rank_FENRATRA.getRank(m_CarNumber);

                // A larger rank number means further back. An AI car behind the player asks for a
                // boost once and lists itself, keyed by its car number as a string, as a missile
                // candidate.
                if (Rank > Rule_Rank_FENRATRA.User)
                {
                    if (!aiBehindBoost)
                    {
                        aiBehindBoost = true;
                        if (UnityEngine.Random.Range(0, 1) == 0)
                        {
                            Boost(true);
                        }
                    }
                    if (!CarAICtr_FENRATRA.aIMissileDic.ContainsKey(CarNumber.ToString()))
                    {
                        CarAICtr_FENRATRA.aIMissileDic.Add(CarNumber.ToString(), this);
                    }
                }
                else
                {
                    // Once level with or ahead of the player, the boost latch resets and the car
                    // is removed from the missile candidates, so falling behind again can trigger
                    // both anew.
                    if (aiBehindBoost)
                    {
                        aiBehindBoost = false;
                    }
                    if (CarAICtr_FENRATRA.aIMissileDic.ContainsKey(CarNumber.ToString()))
                    {
                        CarAICtr_FENRATRA.aIMissileDic.Remove(CarNumber.ToString());
                    }
                }
                //end
                if (null != Car_FENRATRA.Ary_Cars[CarNumber])
                {
                    // Only AI cars with a Car_FENRATRA entry get a display mode and a debug
                    // distance string.
                    p_car = Car_FENRATRA.Ary_Cars[CarNumber];
                    float dist = P_calcDispType(p_car);
                    string str;
                    str = "与 " + transform.parent.name + " 距离: " + dist;

                    // Only car numbers 0 to 4 have debug slots, so other numbers are measured but
                    // not reported.
                    switch (CarNumber)
                    {
                        case 0: m_User.CRV_16 = str; break;
                        case 1: m_User.CRV_17 = str; break;
                        case 2: m_User.CRV_18 = str; break;
                        case 3: m_User.CRV_19 = str; break;
                        case 4: m_User.CRV_20 = str; break;
                    }
                }
            }

        }


        /// <summary>
        /// Chooses between Combined and Origin display for p_car by its world distance to the
        /// player, and returns that distance.
        /// </summary>
        private float P_calcDispType(Car_FENRATRA p_car)
        {

            // The switching distance comes from a dev GUI value, so it can be tuned at runtime.
            float dist = DevGUI_CarCombined_FENRATRA.Value;
            bool b;
            // Measured between the parent transforms, which are the ones placed on the route.
            float jQ = (transform.parent.position - m_User.transform.parent.position).magnitude;

            // Returns 0 before any route is assigned; the distance is computed but not applied.
            if (RouteData == null)
            {
                return 0;
            }
            var route = RouteData.Sampled;
            var r = route.RingLength;
            // Compared within one lap by taking the distance modulo the ring length. A car behind
            // the player in the lap uses a threshold of at most 10, so it switches to Combined
            // much closer.
            if ((m_MP_Car.Distance_All % r) < (m_User.m_MP_Car.Distance_All % r))
            {
                dist = Mathf.Min(10, dist);
            }

            // At or beyond the threshold the car is drawn Combined, and nearer it uses Origin.
            b = jQ >= dist;
            if (b)
            {
                p_car.dispType = Car_FENRATRA.DispType.Combined;
            }
            else
            {
                p_car.dispType = Car_FENRATRA.DispType.Origin;
            }

            return jQ;
        }

        /// <summary>
        /// 加速
        /// </summary>
        public void Dash(bool isBoost = false)
        {
            // isDash is set only when no normal boost is active, so a Dash during Boost keeps its
            // normal-boost state.
            m_Speed_Boost.isDashSkid = false;
            FX_Screen.Disp_SpeedLine(5);
            // After isDash is set, P_Boost enables the boost channel.
            m_Speed_Boost.isDash = !m_Speed_Boost.isNormalBoost;
            P_Boost(true);
        }

        /// <summary>
        /// 甩尾加速
        /// </summary>
        public void DashSkid()
        {
            // The drift-exit boost, started from StopDriftSE. It shows a different speed-line
            // level than Dash and Boost.
            m_Speed_Boost.isDashSkid = true;
            FX_Screen.Disp_SpeedLine(6);
            P_Boost(true);
        }

        /// <summary>
        /// Forces a result. endGame, the result screen and win counting run only if the match has
        /// not already ended.
        /// </summary>
        public void DebugWin(bool p_win)
        {
            Game_FENRATRA.isWin = p_win;

            // The isEnd guard makes repeated calls from the debug flags, which are checked every
            // frame, harmless after the first.
            if (!Game_FENRATRA.isEnd)
            {
                Game_FENRATRA.endGame();

                //timer
                UIEV_Result.calcResult(Game_FENRATRA.isWin);
                //v2.2
                P_Counter_Win();
            }
        }

        /// <summary>
        /// 规则判断判定当前小车 是否胜利
        /// </summary>
        private void P_applyRule()
        {
            // Evaluated every frame on the player's car, and ends the match once the current
            // mode's win or loss condition is met.
            int p_round = 0, p_top = 0;
            // Rules need a route and are skipped when the route config or the skip-menu debug
            // settings disable them.
            if (m_MP_Car == null || m_MP_Car.Route == null)
            {
                return;
            }
            if (0 == m_MP_Car.Route.Config.Debug.Rule)
            {
                return;
            }
            if (GameCfg_FENRATRA.Debug_Cfg.SkipMenu.Enable != 0 && GameCfg_FENRATRA.Debug_Cfg.SkipMenu.Rule == 0)
            {
                return;
            }

            // After the end, only the tutorial keeps updating the elapsed time.
            if (Game_FENRATRA.isEnd)
            {
                if (Tutorial_FENRATRA.isTutorial)
                {
                    Game_FENRATRA.Time_GameUsed = Time.time - Game_FENRATRA.Time_GameBegin;
                }
                return;
            }
            if (EndGame_Win || EndGame_Fail)
            {
                DebugWin(EndGame_Win);
                return;
            }
            // Zero means the race timer has not started, so no rule may fire yet.
            if (Game_FENRATRA.Time_GameBegin == 0)
            {
                return;
            }
            //v3.3
            Game_FENRATRA.Time_GameUsed = Time.time - Game_FENRATRA.Time_GameBegin;
            //end
            if (Tutorial_FENRATRA.isTutorial)
            {
                // The tutorial ends after the first lap with no win or loss evaluation.
                if (Round > 1)
                {
                    Game_FENRATRA.endGame();
                }
                return;
            }

            #region 判断玩家当前是游戏的哪种模式
            // The lap count, qualifying placement, limits and mode come from the current story
            // stage or the free-play setup.
            int Game_Mode = 0;
            if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
            {
                p_round = Value_FENRATRA.Story.Current.Round;
                p_top = Value_FENRATRA.Story.Current.Min;
                m_Rule_Term[0] = Value_FENRATRA.Story.Current.Limit_1st;
                m_Rule_Term[1] = Value_FENRATRA.Story.Current.Limit_2st;
                m_Rule_Term[2] = Value_FENRATRA.Story.Current.Limit_3st;
                Game_Mode = Value_FENRATRA.Story.Current.Mode;
            }
            else
            {
                p_round = Value_FENRATRA.Free.Current.Round;
                p_top = Value_FENRATRA.Free.Current.Min;
                // Free play has a single Min value, which serves as the placement threshold and,
                // in time attack, as the time limit.
                m_Rule_Term[0] = m_Rule_Term[1] = m_Rule_Term[2] = Value_FENRATRA.Free.Current.Min;
                Game_Mode = Value_FENRATRA.Free.Current.Mode;
            }
            #endregion

            switch (Game_Mode)
            {
                //竞速
                case 1:
                case 4:
                    // Race modes 1 and 4 wait until the player has completed more than p_round
                    // laps, then win if Rank is within p_top.
                    if (Round <= p_round)
                    {
                        return;
                    }
                    Game_FENRATRA.isWin = (Rank <= p_top);
                    Debug_FENRATRA.Log("Mode: " + Game_Mode + ", Rank: " + Rank + " <= " + p_top + ": " + Game_FENRATRA.isWin);
                    break;
                //生存
                case 3:
                    // The knockout mode ends only when Rule_Knockout_FENRATRA.Check reports true,
                    // then applies the same placement test.
                    if (!Rule_Knockout_FENRATRA.Check())
                    {
                        return;
                    }
                    Game_FENRATRA.isWin = (Rank <= p_top);
                    Debug_FENRATRA.Log("Mode: " + Game_Mode + ", Rank: " + Rank + " <= " + p_top + ": " + Game_FENRATRA.isWin);
                    break;

                //时间挑战
                case 2:

                    // Time attack while laps remain: the countdown shows only in the last 10
                    // seconds. With limit 90 and 82.4 s used, it shows 7.
                    if (Round <= p_round)
                    {
                        int timeCountdown = (int)(m_Rule_Term[2] - Game_FENRATRA.Time_GameUsed);
                        if (timeCountdown >= 0 && timeCountdown < 10)
                        {
                            // The sound fires only when the displayed second changes.
                            if (v_int_temp != timeCountdown)
                            {
                                v_int_temp = timeCountdown;

                                SoundMgr_FENRATRA.playSE("countDownTime");
                            }

                            UI3D.Game.Num.CD.Show();
                            UI3D.Game.Num.CD.setValue(timeCountdown);
                        }
                        // The player loses once elapsed time reaches the limit with laps
                        // remaining.
                        if (Game_FENRATRA.Time_GameUsed < m_Rule_Term[2])
                        {
                            return;
                        }
                        Game_FENRATRA.isWin = false;
                        UI3D.Game.Num.CD.Hide();
                    }
                    else
                    {
                        UI3D.Game.Num.CD.Hide();
                        // On finishing, the player wins if the truncated time is within the limit,
                        // so 90.9 s passes a 90 s limit.
                        Game_FENRATRA.isWin = (((int)Game_FENRATRA.Time_GameUsed) <= m_Rule_Term[2]);
                        Debug_FENRATRA.Log("Mode: " + Game_Mode + ", Time-Used: " + (int)Game_FENRATRA.Time_GameUsed + " <= " + m_Rule_Term[2] + ": " + Game_FENRATRA.isWin);

                    }
                    break;
                //破坏
                case 6:

                    // The destruction mode wins when Raiders_FENRATRA.CheckResult drops to 0 or
                    // below, and otherwise keeps playing.
                    if (Raiders_FENRATRA.CheckResult() <= 0)
                    {
                        Game_FENRATRA.isWin = true;
                        Shoot_FENRATRA.PlayerUseTime = 0;

                    }
                    else
                    {
                        return;
                    }

                    break;

                //冲刺
                case 7:
                    // The sprint mode always wins once enough laps are done, and marks the result
                    // type Over.
                    if (Round <= p_round)
                    {
                        return;
                    }
                    Rank_FENRATRA.resultType = Rank_FENRATRA.ResultType.Over;
                    Game_FENRATRA.isWin = true;
                    break;
                case 5:
                    // The shoot mode is won when the opponent's energy is gone. Otherwise it ends
                    // only when the player's time runs out, and then it is a loss.
                    if (Shoot_FENRATRA.GameAI.energy <= 0)
                    {
                        Game_FENRATRA.isWin = true;
                        ShootCarAICtr_FENRATRA.intResult = 1;
                    }
                    else if (Shoot_FENRATRA.PlayerUseTime <= 0)
                    {
                        if (Shoot_FENRATRA.GameAI.energy <= 0)
                        {
                            Game_FENRATRA.isWin = true;
                            ShootCarAICtr_FENRATRA.intResult = 1;

                        }
                        else
                        {
                            // On a loss the car is slowed toward 60% of top speed. Passing false
                            // applies the ordinary invincibility time.
                            Game_FENRATRA.isWin = false;
                            ShootCarAICtr_FENRATRA.intResult = 2;
                            //v4.0
                            Slowdown(0.6f * User.Speed_Basic.Top, 1000, false);
                        }
                        // Zeroing the time stops this branch from being taken again on later
                        // frames.
                        Shoot_FENRATRA.PlayerUseTime = 0;
                    }
                    else
                    {
                        return;
                    }
                    break;
                // Unknown modes never end the match from here.
                default:
                    return;
            }

            //timer
            if (!Game_FENRATRA.isEnd)
            {
                // endGame and the result screen run once. Wins are counted only when isWin is
                // true.
                Game_FENRATRA.endGame();

                //timer
                UIEV_Result.calcResult(Game_FENRATRA.isWin);
                //v2.2
                if (Game_FENRATRA.isWin)
                    P_Counter_Win();
            }
        }
        /// <summary>
        /// 统计胜利总数
        /// </summary>
        private void P_Counter_Win()
        {
            // Adds one to the overall and per-mission win counts, and adds to per-mode counts only
            // for modes 1, 2 and 3.
            int game_mode;
            if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
            {
                game_mode = Value_FENRATRA.Story.Current.Mode;
            }
            else
            {
                game_mode = Value_FENRATRA.Free.Current.Mode;
            }
            Player_FENRATRA.me.Data.Win++;
            Player_FENRATRA.me.Data.Win_Mission++;
            switch (game_mode)
            {
                case 1:
                    Player_FENRATRA.me.Data.Win_SpeedRace++;
                    Player_FENRATRA.me.Data.Win_SpeedRace_Mission++;
                    break;
                case 3:
                    Player_FENRATRA.me.Data.Win_Knockout++;
                    Player_FENRATRA.me.Data.Win_Knockout_Mission++;
                    break;
                case 2:
                    Player_FENRATRA.me.Data.Win_TimeAttack++;
                    Player_FENRATRA.me.Data.Win_TimeAttack_Mission++;
                    break;
            }
        }

        /// <summary>
        /// 小车规则判断正确性
        /// </summary>
        private void FixedUpdate()
        {
            // Movement runs in the fixed-timestep callback, while ranks and rules run in Update.
            P_Framemove();
        }

        void OnDrawGizmos()
        {
        }

        private void TurnSlowDown(float p_min, float p_dec)
        {
            // Curve slowdowns leave the invincibility timer untouched, unlike the public Slowdown.
            m_Speed_Basic.Slowdown(p_min, p_dec);
        }

        /// <summary>
        /// Slows the basic channel and grants invincibility. Missile hits use a separate duration
        /// from other hits.
        /// </summary>
        public void Slowdown(float p_min, float p_dec, bool isMissle = false)
        {
            m_Speed_Basic.Slowdown(p_min, p_dec);
            if (!isMissle)
            {
                m_Impact.Invincible = GameCfg_FENRATRA.Car.Invincible;
            }
            else
            {
                m_Impact.Invincible = GameCfg_FENRATRA.Car.MissileInvincible;
            }
        }

        /// <summary>
        /// 设置小车的初始化位置
        /// </summary>
        /// <param name="p_csp"></param>
        public void setStartPosition(CarStartPosition_FENRATRA p_csp)
        {
            // Falls back to Route_FENRATRA.DefaultData when the default route has no data. The
            // start config gives a lateral position and a fraction of the lap.
            RouteData_FENRATRA routedata = null;
            if (null != Route_FENRATRA.Default)
            {
                routedata = Route_FENRATRA.Default.RouteData;
            }
            if (null == routedata)
            {
                routedata = Route_FENRATRA.DefaultData;
            }

            // Goes through the Horizon setter, so out-of-range config values are clamped to ±0.5.
            Horizon = p_csp.Config.Horizontal;
            // Vertical is a fraction of the lap; 0.25 on a 2000-unit ring starts 500 units in.
            m_MP_Car.Distance = p_csp.Config.Vertical * routedata.Sampled.RingLength;
            // Reads m_MP_Car.Route, so a route must already be assigned even though the road width
            // comes from routedata.
            m_MP_Car.Route.Sampled.getPosition_byDistance(m_MP_Car, Horizon, routedata.Config.RoadWidth);
            m_Angle_Y = m_MP_Car.Angle;
            m_TF.localPosition = m_MP_Car.Position + m_MP_Car.Offset;
            transform.eulerAngles = new UnityEngine.Vector3(0, m_Angle_Y, 0);
            // Saved after placement so progress is measured from the grid slot.
            m_BeginLength = m_MP_Car.Distance_All;
        }
        /// <summary>
        /// Advances the car along the route by the pending distance, then reacts to curve entry and
        /// exit markers crossed during this step.
        /// </summary>
        public void P_Move()
        {
            // The position before the move, so curve markers can be tested against the travelled
            // span.
            float src_dist = m_MP_Car.Distance_All;
            m_MP_Car.Route.Sampled.getPosition_byDistance(m_MP_Car);
            Curve_Enter_FENRATRA enter = CurveMgr_FENRATRA.checkEnter(src_dist, m_MP_Car.Distance_All);
            if (null != enter)
            {
                // On entering a curve the basic speed is pulled toward 100 km/h, with a
                // deceleration equal to the current excess over 100 km/h, and set to disable
                // automatically.
                m_Speed_Basic.AutoDisable = true;
                m_Speed_Basic.Slowdown(100 / 3.6f, Speed - 100 / 3.6f);
            }
            Curve_Exit_FENRATRA exit = CurveMgr_FENRATRA.checkExit(src_dist, m_MP_Car.Distance_All);
            if (null != exit)
            {
                // On curve exit normal acceleration is restored.
                m_Speed_Basic.AutoDisable = false;
                m_Speed_Basic.Enable = true;
            }

            #region 分支-playAnimation
            // The player checks track effects at its position within the lap. Each AI car checks
            // whether it has just passed the player.
            if (m_isUser)
            {
                m_FX.Check(m_MP_Car.Distance_All % m_MP_Car.Route.Sampled.RingLength);
            }
            else if (!isObstacle)
            {
                //v3.3
                src_dist %= m_MP_Car.Route.Sampled.RingLength;
                float c_dist = m_MP_Car.Distance_All % m_MP_Car.Route.Sampled.RingLength;
                float p_dist = User.m_MP_Car.Distance_All % m_MP_Car.Route.Sampled.RingLength;
                // The AI car passed the player this step if the player's lap position lies between
                // its old and new positions.
                if (src_dist <= p_dist && c_dist >= p_dist)
                {
                        if (ActionAnime == null)
                        {
                            // The overtake animation shows the side the AI car passes on; a
                            // smaller Horizon than the player's plays the left variant.
                            if (m_Horizon < m_User.Horizon)
                            {
                                ActionAnime = "chara_backleft";
                            }
                            else
                            {
                                ActionAnime = "chara_backright";
                            }
                            User.playAnimation(ActionAnime);
                        }
                }
            }
            #endregion
        }

        /// <summary>
        /// Spins each non-null wheel about its local X by deltaTime × WheelSpeed × p_spd degrees,
        /// so a missing wheel transform is skipped.
        /// </summary>
        public static void rotateWheel(Car_FENRATRA.CarWheel p_cw, float p_spd)
        {
            if (null == p_cw)
            {
                return;
            }
            float angle;
            UnityEngine.Transform[] tfs = { p_cw.TF_Front, p_cw.TF_Rear, p_cw.TF_Left, p_cw.TF_Right };
            // Frame-rate independent: at WheelSpeed 10 and p_spd 20, a 0.02 s frame turns 4
            // degrees.
            angle = UnityEngine.Time.deltaTime * GameCfg_FENRATRA.Car.WheelSpeed * p_spd;
            for (int i = 0; i < tfs.Length; i++)
            {
                UnityEngine.Transform tf = tfs[i];
                if (null == tf)
                {
                    continue;
                }
                tf.Rotate(new UnityEngine.Vector3(angle, 0, 0));
            }
        }
        #region 主要处理，计算小车移动前的度分点

        /// <summary>
        /// The ordered physics step. It runs only during a match, and each stage feeds the next:
        /// speed, position, collision, steering, curve tilt, drift, impact, edge bounce, offset,
        /// then transform.
        /// </summary>
        private void P_Framemove()
        {
            if (Game_FENRATRA.State != GameState_FENRATRA.Match)
            {
                return;
            }
            // Lets code called during this step find the car being processed.
            m_Current = this;
            m_Shield.Framemove();
            m_Stealth.Framemove();
            m_Magnet.Framemove();

            #region 参数调整
            float p_turn = 0;
            float p_src_speed = 0, p_hori, p_skid;
            // For the player, the top basic speed is re-read from a dev GUI value in km/h each
            // step.
            if (m_isUser)
            {
                p_turn = 0.0f;
                //调试
                m_Speed_Basic.Top = DevGUI_Speed_FENRATRA.Value / 3.6f;
            }
            // All cars spin their wheels at the same dev GUI rate, not at their own speed.
            rotateWheel(CW, DevGUI_Wheel_FENRATRA.Value / 3.6f);

            m_Speed_Basic.Framemove();
            m_Speed_Boost.Framemove();
            // The step length for this frame; P_Move consumes it.
            m_MP_Car.Distance = this.Speed * UnityEngine.Time.deltaTime;
            #endregion
            // An obstacle without a route gets its speed, lap position and lane on its first
            // physics frame. It accelerates at its top-speed value.
            if (isObstacle && null == m_MP_Car.Route)
            {
                RouteData_FENRATRA routedata = null;
                if (null != Route_FENRATRA.Default)
                {
                    routedata = Route_FENRATRA.Default.RouteData;
                }
                if (null == routedata)
                {
                    routedata = Route_FENRATRA.DefaultData;
                }
                #region 逻辑判断   生成障碍物
                if (null != routedata)
                {
                    m_Speed_Basic.Top = GameCfg_FENRATRA.Npc.Config.Speed / 3.6f;
                    m_Speed_Basic.Acceler = m_Speed_Basic.Top;
                    //  *************---   生成障碍物
                    m_MP_Car.Distance = routedata.Sampled.RingLength * Lane;
                    // Writes m_Horizon directly, so LR bypasses the setter's clamp.
                    m_Horizon = LR;
                    m_MP_Car.Route = routedata;
                }
                else
                {
                    return;
                }
                #endregion
            }

            // Cars without a route (and obstacles with no default route) do nothing this frame.
            if (null == m_MP_Car.Route)
            {
                return;
            }
            P_Move();
            #region 汽车方向调整
            // p_src_speed holds the route's heading angle here, not a speed. The yaw below steers
            // toward it.
            p_src_speed = m_MP_Car.Angle;

            #region 汽车碰撞
            // Collision checks run for non-obstacles only when the route enables them, and the
            // player also checks bonus pickups.
            if (!isObstacle && null != CC && 0 != m_MP_Car.Route.Config.Debug.Collide)
            {
                CC.Check(this);
                if (m_isUser)
                {
                    CC.Check_Bonus(this);
                }
            }

            #endregion

            #region 赛道调整处理

            //冲撞中不受控制
            if (m_isUser)
            {
                // The player cannot steer while being shoved by an impact (unless config allows
                // it), while bouncing off an edge, or after the match ends.
                bool p_control = true;
                #region 冲撞和阻尼不能控制
                if (0 != m_Impact.ImpactMove && 0 == GameCfg_FENRATRA.Car.ImpactControl)
                {
                    p_control = false;
                }
                if (0 != m_Bounce_Dist)
                {
                    p_control = false;
                }
                if (p_control && !Game_FENRATRA.isEnd)
                {
                    //end
                    p_turn = P_ChangeRoute();
                }
                #endregion
                #region 控制UI 甩尾光特效UI

                // The speed lines are picked from the displayed km/h (basic × 3.6 × 1.25). For 50
                // this gives 225, level 1. From 230 it is level 2, from 250 level 3 and from 300
                // level 4. They show only above 200 km/h, when not drifting and not boosting.
                if (m_Speed_Basic.Value * 1.25f > 200 / 3.6f && User.drift && !User.isBoost)
                {
                    if (m_Speed_Basic.Value * 3.6f * 1.25f < 230)
                    {
                        FX_Screen.Disp_SpeedLine(1);
                    }
                    else if (m_Speed_Basic.Value * 3.6f * 1.25f >= 230 && m_Speed_Basic.Value * 3.6f * 1.25f < 250)
                    {
                        FX_Screen.Disp_SpeedLine(2);
                    }
                    else if (m_Speed_Basic.Value * 3.6f * 1.25f >= 250 && m_Speed_Basic.Value * 3.6f * 1.25f < 300)
                    {
                        FX_Screen.Disp_SpeedLine(3);
                    }
                    else if (m_Speed_Basic.Value * 3.6f * 1.25f >= 300)
                    {
                        FX_Screen.Disp_SpeedLine(4);
                    }

                    // The normal speed-line flag is set only when it is not already true.
                    if (FX_Screen.Disp_SpeedLine_Normal != true)
                    {
                        FX_Screen.Disp_SpeedLine_Normal = true;
                    }

                }
                #endregion
                // The readout climbs 0.8 per physics frame from the reduced start value until it
                // passes the real km/h, then switches back to live speed.
                if (showSpeedChange)
                {

                    if (speedChangeValue <= (int)(Speed * 3.6f))
                    {
                        speedChangeValue += 0.8f;
                    }
                    else
                    {
                        showSpeedChange = false;
                    }
                    // Shown scaled by turnSpeedRecoverScale and padded to three digits with "D3",
                    // so 45 shows as "045".
                    UI3D.Game.Num.Speed.setValue(((int)(speedChangeValue * CarMove_FENRATRA.turnSpeedRecoverScale)).ToString("D3"));
                }
                else
                {
                    UI3D.Game.Num.Speed.setValue(((int)(Speed * 3.6f *CarMove_FENRATRA.turnSpeedRecoverScale)).ToString("D3"));
                }
            }
            #endregion

            #region 弯道的自动旋转

            // The curve flags use 1 as a fresh event and 2 as handled, so each step runs once per
            // curve. Entry sets the tilt direction from whether the curve turns left or right.
            if (m_MP_Car.EnterCurve == 1)
            {
                if (m_MP_Car.Curve.ExitAngle < m_MP_Car.Curve.EnterAngle)
                {
                    m_Slope.Max = GameCfg_FENRATRA.Car.Slope_Maxs[Player_FENRATRA.me.Data.Selected];
                }
                else
                {
                    m_Slope.Max = -GameCfg_FENRATRA.Car.Slope_Maxs[Player_FENRATRA.me.Data.Selected];
                }
                m_Slope.isRoute = true;
                m_MP_Car.ExitCurve = 0;
                m_MP_Car.EnterCurve = 2;
            }

            // Exit stops route tilt and clears the entry and peak flags, ready for the next curve.
            if (m_MP_Car.ExitCurve == 1)
            {
                m_Slope.isRoute = false;
                m_MP_Car.EnterCurve = 0;
                m_MP_Car.PeakCurve = 0;
                m_MP_Car.ExitCurve = 2;
            }
            if (m_MP_Car.PeakCurve == 1)
            {
                m_MP_Car.PeakCurve = 2;
            }

            #endregion

            // Only the player's car rolls with steering and updates its shadow.
            if (m_isUser)
            {
                p_hori = GameCfg_FENRATRA.Car.Slope_Speed * UnityEngine.Time.deltaTime;
                m_Slope.Framemove(p_hori);
                m_Shadow.Framemove();
            }
            // The route angle is shifted by ±360 so the yaw turns the short way. A target of 350
            // with yaw 10 becomes -10, and the yaw then decreases toward it.
            m_Angle_Y %= 360;
            if (p_src_speed - m_Angle_Y > 180)
            {
                p_src_speed -= 360;
            }
            else if (p_src_speed - m_Angle_Y < -180)
            {
                p_src_speed += 360;
            }
            // The yaw moves toward the route heading by at most Steer × deltaTime degrees per step
            // and stops exactly on it.
            p_hori = GameCfg_FENRATRA.Car.Steer * UnityEngine.Time.deltaTime;
            if (m_Angle_Y < p_src_speed)
            {
                m_Angle_Y += p_hori;
                if (m_Angle_Y > p_src_speed)
                {
                    m_Angle_Y = p_src_speed;
                }
            }
            else if (m_Angle_Y > p_src_speed)
            {
                m_Angle_Y -= p_hori;
                if (m_Angle_Y < p_src_speed)
                {
                    m_Angle_Y = p_src_speed;
                }
            }

            #endregion

            //用户车的漂移相关逻辑
            if (m_isUser)
            {

                #region 弯道减速

                // Re-arms the curve slowdown once 1.5 s of real time have passed since the last
                // one.
                if (!turnSpeedCan && UnityEngine.Time.realtimeSinceStartup > (turnSpeedBeginTime + turnSpeedPCTime))
                {
                    turnSpeedCan = true;
                }

                #region 漂移相关
                //环境是否允许漂移
                if (m_MP_Car.Route.Config.Debug.Skid != 0)
                {
                    //计算漂移
                    p_src_speed = m_MP_Car.Route.Sampled.AngleAry_Ave[m_MP_Car.Node];
                    // p_src_speed now holds the averaged route angle at the current node, and
                    // p_skid the angle above which a curve counts as sharp.
                    p_skid = GameCfg_FENRATRA.Car.Slope_TurnAngle;

                    // A sharp curve in either direction triggers the animation, the speedometer
                    // effect and, off cooldown, the slowdown.
                    if (p_src_speed > p_skid || p_src_speed < -p_skid)
                    {
                        //玩家触发动画
                        if (ActionAnime == null)
                        {
                            // The rotate animation plays only when the steering input is idle on
                            // this frame and on the previous check, so a player actively steering
                            // does not get it.
                            if (UIEV_Game.useVirtualButton ?UIEV_Game.InputValue == 0 && lastInputv_h == 0 :Mathf.Abs(CrossPlatformInputManager.GetAxis("Horizontal")) < 0.1f && Mathf.Abs(lastInputv_h) < 0.1f)
                            {
                                if (p_src_speed < -p_skid)
                                {
                                    ActionAnime = "chara_rotateleft";
                                    User.playAnimation(ActionAnime);

                                }
                                else if (p_src_speed > p_skid)
                                {
                                    ActionAnime = "chara_rotateright";
                                    User.playAnimation(ActionAnime);

                                }
                            }
                            else
                            {
                                // Steering during the curve plays the rotate animation backwards
                                // to return to neutral.
                                if ("chara_rotateleft" == ActionAnime)
                                {
                                    ActionAnime = "chara_rotateleft_restore";
                                    User.playAnimation("chara_rotateleft", true);
                                }
                                else if ("chara_rotateright" == ActionAnime)
                                {
                                    ActionAnime = "chara_rotateright_restore";
                                    User.playAnimation("chara_rotateright", true);
                                }
                            }
                            // Remembered for the next frame's idle test.
                            lastInputv_h = UIEV_Game.useVirtualButton ? UIEV_Game.InputValue : CrossPlatformInputManager.GetAxis("Horizontal");
                        }

                        if (!showSpeedChange)
                        {
                            showSpeedChange = true;
                            // The readout starts at the current km/h scaled by turnSpeedDownScale,
                            // then counts back up.
                            speedChangeValue = Speed * 3.6f * turnSpeedDownScale;

                            // The slowdown fires only off cooldown and when the current km/h
                            // exceeds turnSpeedDownScale times top speed.
                            if (turnSpeedCan && ((Speed * 3.6f) > (turnSpeedDownScale * User.Speed_Basic.Top)))
                            {
                                turnSpeedCan = false;
                                turnSpeedBeginTime = UnityEngine.Time.realtimeSinceStartup;
                                // A nonzero p_turn means the player is steering, which gives a
                                // fixed slow to 90% of top speed.
                                if (p_turn != 0)
                                {
                                    TurnSlowDown(0.9f * User.Speed_Basic.Top, turnSpeedPlayerDownTime);
                                }
                                else
                                {
                                    // Without steering, the target drops by a percentage per
                                    // degree of curve, with the angle capped at 15. A ratio config
                                    // of 2 and a 10° curve give 0.2, a target of 80% of top speed.
                                    float ratio = GameCfg_FENRATRA.Car.Slope_SelfTurnSpeedRatio * 0.01f * Mathf.Abs(p_src_speed);
                                    // Curves sharper than 15° are treated as 15° for the ratio.
                                    if (Mathf.Abs(p_src_speed) > 15f)
                                        ratio = GameCfg_FENRATRA.Car.Slope_SelfTurnSpeedRatio * 0.01f * 15;
                                    // A ratio above 0.4 is replaced by 0.39, so the target stays
                                    // above 60% of top speed.
                                    if (ratio > 0.4f)
                                        ratio = 0.39f;
                                    //v3p4
                                    TurnSlowDown((1-ratio) * User.Speed_Basic.Top, Mathf.Clamp(turnSpeedDownTime - GameCfg_FENRATRA.Car.Slope_SelfTurnTime * Mathf.Abs(p_src_speed), 1, turnSpeedDownTime));

                                }
                            }
                        }
                    }
                    else
                    {
                        // Leaving the sharp part stops the readout effect and marks any rotate
                        // animation as restoring.
                        showSpeedChange = false;
                        if ("chara_rotateleft" == ActionAnime)
                        {
                            ActionAnime = "chara_rotateleft_restore";
                        }
                        else if ("chara_rotateright" == ActionAnime)
                        {
                            ActionAnime = "chara_rotateright_restore";
                        }
                    }
                    //弯道偏航角归零
                    if (m_Skid.isSkidding)
                    {
                        // A drift ends when the curve angle falls back past the end threshold, or
                        // when the body roll and curve angle have the same sign again.
                        bool p_ok = false;
                        if (m_Skid.isLeft)
                        {
                            if ((p_src_speed > (-GameCfg_FENRATRA.Skid.End.Term)) || (m_Slope.Now * p_src_speed >= 0))
                            {
                                p_ok = true;
                            }
                        }
                        else
                        {
                            if ((p_src_speed < GameCfg_FENRATRA.Skid.End.Term) || (m_Slope.Now * p_src_speed >= 0))
                            {
                                p_ok = true;
                            }
                        }
                        // Ending the drift stops the sound and may grant a drift boost through
                        // StopDriftSE, then returns the character to the run animation.
                        if (p_ok)
                        {
                            m_Skid.End();
                            StopDriftSE();

                            if ("chara_turnleft" == ActionAnime)
                            {
                                ActionAnime = "chara_turnleft_restore";
                                User.playAnimation("chara_run");
                            }
                            else if ("chara_turnright" == ActionAnime)
                            {
                                ActionAnime = "chara_turnright_restore";
                                User.playAnimation("chara_run");
                            }
                        }
                    }
                    else
                    {
                        // A drift can start from 180 km/h (200 - 20) on curves under 135°.
                        if (Speed * 3.6f >= missiledRotateSpeed01 - 20 && p_src_speed > -135 && p_src_speed < 135)
                        {
                            // The body roll must oppose the curve direction, which happens when
                            // the player steers against the automatic tilt.
                            if (m_Slope.Now * p_src_speed < 0)
                            {
                                if (UnityEngine.Mathf.Abs(m_Slope.Now) > GameCfg_FENRATRA.Skid.Begin.Terms[Player_FENRATRA.me.Data.Selected])
                                {
                                    // The roll, the curve angle and a speed bonus of 1 per 50 km/h
                                    // above 200 must sum past the character's threshold. At 250
                                    // km/h the bonus is +1.
                                    if ((Mathf.Abs(m_Slope.Now) + Mathf.Abs(p_src_speed) + (User.Speed * 3.6f - missiledRotateSpeed01) / 50)
                                        > GameCfg_FENRATRA.Skid.Begin.Slopes[Player_FENRATRA.me.Data.Selected])
                                    {
                                        // Steering input must be nonzero at that moment for the
                                        // drift to start.
                                        if ((UIEV_Game.useVirtualButton ? UIEV_Game.InputValue : CrossPlatformInputManager.GetAxis("Horizontal")) != 0)
                                        {
                                            // The sound starts before Skid.Begin, and the drift
                                            // direction is right when the curve angle is positive.
                                            PlayDriftSE();

                                            //标记玩家正在甩尾，或者甩尾结束
                                            m_Skid.Begin(transform, CW, (p_src_speed > 0));

                                            //玩家触发动画
                                            if (ActionAnime == null)
                                            {
                                                // Only starts a turn animation when no other
                                                // animation is latched.
                                                if (p_src_speed < 0)
                                                {
                                                    ActionAnime = "chara_turnleft";
                                                }
                                                else
                                                {
                                                    ActionAnime = "chara_turnright";
                                                }
                                                User.playAnimation(ActionAnime);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }

                #endregion
                #endregion
            }
            // p_skid now carries the lateral position through drift, impact and bounce, and is
            // written back to m_Horizon at the end.
            p_skid = m_Horizon;
            if (m_MP_Car.Route.Config.Debug.Skid != 0)
            {
                // The drift may push the car sideways, and it also updates the skid yaw added to
                // the transform below.
                p_skid = m_Skid.Framemove(m_Param, p_src_speed, p_skid, Speed);

            }

            //玩家的水平方向
            if (m_MP_Car.Route.Config.Debug.Impact != 0)
            {
                // Impact shoves add to the lateral position, and the same call counts down
                // invincibility and lifts obstacles.
                p_skid = m_Impact.Framemove(m_Param, p_skid, transform);
            }
            // Reaching either edge slows the car toward a config fraction of its speed and starts
            // a bounce back toward the centre.
            if (p_skid <= -0.5f || p_skid >= 0.5f)
            {
                #region 撞车逻辑
                m_Speed_Basic.Slowdown((Mathf.Max(0, 1 - GameCfg_FENRATRA.Collis.Edge.Lowest) * this.Speed), GameCfg_FENRATRA.Collis.Edge.Deceler);
                // The bounce strength grows with top speed relative to Bounce.Top, bounded through
                // ClipMinMax with 0 and 1.
                p_hori = QUALARA.Math_QUALARA.ClipMinMax(Speed_Basic.Top / GameCfg_FENRATRA.Collis.Edge.Bounce.Top, 0, 1);
                // The bounce distance and speed are bounded through ClipMinMax with 0 and 0.5.
                m_Bounce_Dist = QUALARA.Math_QUALARA.ClipMinMax(p_hori * GameCfg_FENRATRA.Collis.Edge.Bounce.Distance + GameCfg_FENRATRA.Collis.Edge.Bounce.Min, 0f, 0.5f);
                m_Bounce_Speed = QUALARA.Math_QUALARA.ClipMinMax(p_hori * GameCfg_FENRATRA.Collis.Edge.Bounce.Speed, 0f, 0.5f);

                // From the right edge the bounce distance is negated so the car returns leftward,
                // and the collision effect plays on the matching side.
                if (p_skid >= 0.5f)
                {
                    m_Bounce_Dist = -m_Bounce_Dist;
                    this.playFX_Collision(new Vector3(0.5f, 0, 0));

                }
                else if (p_skid <= -0.5f)
                {
                    this.playFX_Collision(new Vector3(-0.5f, 0, 0));

                }

                // The collision sound and shake play only for the player before the race is over,
                // and not once the tutorial race has ended.
                if (m_isUser)
                {
                    if ((User.isOver) == false)
                    {
                        if (!(Tutorial_FENRATRA.isTutorial && Tutorial_FENRATRA.RaceTurtorialEnd))
                        {
                            SoundMgr_FENRATRA.PlayShock();
                            SoundMgr_FENRATRA.playSE("collision");
                        }
                    }
                }
                // The landing point; from the right edge at 0.5 with a distance of -0.2 it is 0.3.
                m_Bounce_Dest = p_skid + m_Bounce_Dist;

                // The edge hit resets the body roll.
                m_Slope.Now = 0.0f;
                m_Slope.Max = 0.0f;
                #endregion
            }

            // While a bounce is pending, the remaining distance is reduced by Bounce_Speed ×
            // deltaTime, and p_skid is the landing point minus what remains. The car stays at Dest
            // once the remainder is zero.
            if (0.0f != m_Bounce_Dist)
            {
                p_hori = m_Bounce_Speed * UnityEngine.Time.deltaTime;
                m_Bounce_Dist = QUALARA.Math_QUALARA.ToZero(m_Bounce_Dist, p_hori);
                p_skid = m_Bounce_Dest - m_Bounce_Dist;
            }

            // The frame's final lateral position. Obstacles skip the setter's clamp as elsewhere
            // in this step.
            m_Horizon = p_skid;
            // The sideways offset has a length of RoadWidth × |Horizon| and is turned 90° left or
            // right of the travel direction. A width of 10 and Horizon -0.3 give 3 units to the
            // left.
            UnityEngine.Vector3 v_offset = m_MP_Car.Direction.normalized * m_MP_Car.Route.Config.RoadWidth * Mathf.Abs(Horizon);
            if (Horizon == 0)
            {
                m_MP_Car.Offset = Vector3.zero;
            }
            else if (Horizon < 0)
            {
                m_MP_Car.Offset = QUALARA.Vector_QUALARA.Rotate_Y(v_offset, -90);
            }
            else if (Horizon > 0)
            {
                m_MP_Car.Offset = QUALARA.Vector_QUALARA.Rotate_Y(v_offset, 90);
            }

            #region 漂移系统
            // The body's yaw is the steered angle plus the drift angle, with the roll from Slope
            // as Z.
            p_src_speed = m_Angle_Y;
            Vector3 v_pos = m_MP_Car.Offset;
            // Obstacles face straight along the route and are raised by their rising height.
            if (isObstacle)
            {
                p_src_speed = m_MP_Car.Angle;
                v_pos.y = m_Impact.RisingHeight;
            }
            // While the camera's missile effect runs, the player's rotation is left alone.
            // Non-player cars run their own spin in its place.
            if (isUser)
            {
                if (CameraSpeciallyEffect.missiledRotateEnable == false)
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, p_src_speed + m_Skid.Angle, m_Slope.Now);
                }
            }
            else
            {
                if (missiledRotateEnable == false)
                {
                   
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, p_src_speed + m_Skid.Angle, m_Slope.Now);
                }
                else
                {
                    CarMissileRotation(transform);
                }
            }
            #endregion

            // Places the parent on the route point plus the lateral offset.
            m_TF.localPosition = m_MP_Car.Position + v_pos;
        }

        #endregion
        /// <summary>
        /// Reuses the two collision effect transforms after the first call, so repeated hits replay
        /// them and do not spawn new ones. The effects are attached to the player's transform even
        /// when called on another car.
        /// </summary>
        public void playFX_Collision(Vector3 p_pos)
        {
            if (null != m_TF_FX1)
            {
                FX_Mgr.replayFX(m_TF_FX1, p_pos);
            }
            else
            {
                m_TF_FX1 = FX_Mgr.playFX(typeof(FX_AutoDeactive), "fx_collistion_1",
                       m_User.transform,
                       p_pos
                   );
            }
            if (null != m_TF_FX2)
            {
                FX_Mgr.replayFX(m_TF_FX2, p_pos);
            }
            else
            {
                m_TF_FX2 = FX_Mgr.playFX(typeof(FX_AutoDeactive), "fx_collistionSide_2",
                                     m_User.transform,
                                     p_pos

                   );
            }
        }

        #region 导弹命中,头转圈特效
        /// <summary>
        /// Starts the stun spin. It saves the current local rotation so CarMissileRotation can
        /// restore it exactly when the spin ends.
        /// </summary>
        public void CarMissiled()
        {

            missiledRotateEnable = true;

            FX_Mgr.playFX(typeof(FX_Bonus), "fx_stun", transform, Vector3.zero);

            SoundMgr_FENRATRA.playSE("gamestun");
            missiledRotateEulerAngles = transform.localEulerAngles;
            missiledRotateCurrentAngle = 0;
            currentRotateSpeed = missiledRotateSpeed01;
        }

        /// <summary>
        /// Spins the car about Y for one frame, in three phases set by the degrees turned so far.
        /// Speed is steady below 100, rises by 30 per frame up to 500 until 260, then falls by 20
        /// per frame down to 200.
        /// </summary>
        private void CarMissileRotation(Transform tf)
        {
            Vector3 p_euler = tf.localEulerAngles;
            // On the first frame, at 0 degrees, no phase matches and the 200 set by CarMissiled is
            // used.
            if (missiledRotateCurrentAngle > 0 && missiledRotateCurrentAngle < missiledRotateAngle01)
            {
                currentRotateSpeed = missiledRotateSpeed01;
            }
            else if (missiledRotateCurrentAngle >= missiledRotateAngle01 && missiledRotateCurrentAngle < missiledRotateAngle02)
            {
                currentRotateSpeed += missiledAddSpeed;
                if (currentRotateSpeed > missiledRotateSpeed02)
                {
                    currentRotateSpeed = missiledRotateSpeed02;
                }
            }
            else if (missiledRotateCurrentAngle >= missiledRotateAngle02)
            {
                currentRotateSpeed -= missiledDownSpeed;
                if (currentRotateSpeed < missiledRotateSpeed01)
                {
                    currentRotateSpeed = missiledRotateSpeed01;
                }
                // Past 356 degrees the saved rotation is restored and the spin flag is cleared, so
                // P_Framemove resumes normal orientation next frame.
                if (missiledRotateCurrentAngle > missiledRotateAngle03)
                {
                    missiledRotateEnable = false;
                    tf.localEulerAngles = missiledRotateEulerAngles;
                    return;
                }
            }
            // Spins clockwise seen from above (decreasing Y) and tracks the total turned in
            // positive degrees.
            p_euler.y -= currentRotateSpeed * Time.deltaTime;
            missiledRotateCurrentAngle += currentRotateSpeed * Time.deltaTime;
            tf.localEulerAngles = p_euler;
        }
        #endregion
        #region v1.9   甩尾特效
        /// <summary>
        /// Runs once per drift, only while User.drift is true, and clears the flag. The sound and
        /// speed-line changes are skipped in the tutorial after the race part ends.
        /// </summary>
        private void PlayDriftSE()
        {
            if (User.drift)
            {
                if (User.isOver == false)
                {
                    if (Tutorial_FENRATRA.isTutorial)
                    {
                        if (Tutorial_FENRATRA.RaceTurtorialEnd == false)
                        {
                            SoundMgr_FENRATRA.playSE("drift");
                            FX_Screen.Disp_SpeedLine_Normal = false;
                            FX_Screen.Disp_SpeedLine_Advanced = false;
                            FX_Screen.Dis_SpeedLine_Disappear();
                        }
                    }
                    else
                    {
                        SoundMgr_FENRATRA.playSE("drift");
                        FX_Screen.Disp_SpeedLine_Normal = false;
                        FX_Screen.Disp_SpeedLine_Advanced = false;
                        FX_Screen.Dis_SpeedLine_Disappear();
                    }
                }
                else
                {
                    // After the race is over, a drift start stops the sound in place of playing
                    // it.
                    SoundMgr_FENRATRA.StopSE("drift");
                }
                User.drift = false;
            }
        }
        /// <summary>
        /// The counterpart of PlayDriftSE. It runs only when a drift was started and re-arms the
        /// flag.
        /// </summary>
        private void StopDriftSE()
        {
            if (!User.drift)
            {
                if (User.isOver == false)
                {
                    SoundMgr_FENRATRA.StopSE("drift");
                    // A drift that moved the car sideways more than 0.01 earns a DashSkid boost. A
                    // zero-length drift gets none.
                    if (Mathf.Abs(m_Skid.Distance) > 0.01f)
                    {
                        User.DashSkid();
                    }
                }
                User.drift = true;
            }
        }
        #endregion
        /// <summary>
        /// 受水平翻转比例、颠簸等限制
        /// </summary>
        /// <returns></returns>
        private float P_ChangeRoute()
        {
            // Turns the player's input into a change of Horizon and body roll, and returns the raw
            // input, which P_Framemove uses as p_turn.
            float p_val, p_hori;
            #region 采样手势，键盘移动处理
            // The per-call decay of the remembered virtual-button input. From 0.3 it reaches zero
            // in six calls, snapping once below 0.01.
            float temp = 0.05f;
            bool b_Dir = false;

            // Returns 0 while control is locked, so the curve logic treats the player as not
            // steering.
            if (!User.canControl)
            {
                return 0;
            }
            if (UIEV_Game.useVirtualButton)
            {
                p_val = UIEV_Game.InputValue;
                // A nonzero button input is remembered. When it is released, the remembered value
                // decays and is used as input until it reaches zero.
                if (0 != p_val)
                {
                    m_last_h = p_val;
                    b_Dir = false;
                }
                else if (0 != m_last_h)
                {
                    b_Dir = true;
                    if (m_last_h > 0)
                    {
                        m_last_h -= temp;
                        if (m_last_h < 0.01f)
                        {
                            m_last_h = 0;
                        }
                    }
                    else if (m_last_h < 0)
                    {
                        m_last_h += temp;
                        if (m_last_h > -0.01f)
                        {
                            m_last_h = 0;
                        }
                    }
                }
            }
            else
            {
                p_val = CrossPlatformInputManager.GetAxis("Horizontal");

                // The keyboard or stick axis is combined with the accelerometer tilt change since
                // the last call, scaled by a dev GUI gain.
                DevGUI_CRA_FENRATRA.Result = (Input.acceleration.x - m_Acceleration_X) * DevGUI_CRA_FENRATRA.Value;
                p_val += DevGUI_CRA_FENRATRA.Result;
            }
            m_Acceleration_X = Input.acceleration.x;

            // During button-release decay the decayed value replaces the zero input.
            if (b_Dir)
            {
                p_val = m_last_h;
            }
            #endregion

            #region 采样手势，键盘移动处理

            //键盘，手势移动
            if (p_val > -m_MP_Car.Route.Config.DeadZone && p_val < m_MP_Car.Route.Config.DeadZone)
            {
                // The first idle frame after steering ends tilt control and restarts the
                // auto-centre delay.
                if (m_Slope.isCtrl)
                {
                    m_Slope.isCtrl = false;
                    m_Restore = GameCfg_FENRATRA.Car.Restore;
                    return p_val;
                }

                // Counts down the delay; the car keeps its lane until the delay expires.
                m_Restore -= 1 * UnityEngine.Time.deltaTime;
                if (m_Restore > 0)
                {
                    return p_val;
                }
                if (m_Restore < 0)
                {
                    m_Restore = 0;
                }
                // After the delay, Horizon moves toward the centre at deltaTime × 0.02 per call.
                float p_time = UnityEngine.Time.deltaTime * 0.02f;

                Horizon = Math_QUALARA.ToZero(Horizon, p_time);
            }
            else
            {
                // "v0.18" 按键的力度方向在控制小车
                //v5.1
                m_Slope.Ctrl(p_val, GameCfg_FENRATRA.Car.Slope_Maxs[Player_FENRATRA.me.Data.Selected] / 2);

                // Squaring the input with its sign kept gives finer control near the dead zone:
                // -0.5 becomes -0.25.
                double p_time;
                if (p_val < 0)
                {
                    p_time = p_val * p_val;
                    p_time = -p_time;
                }
                else
                {
                    p_time = p_val * p_val;
                }
                // The keyboard or stick gain is fixed at 0.022, so -0.5 moves Horizon by -0.0055
                // per step. Button input uses a dev GUI gain.
                Horizon += (float)p_time * (UIEV_Game.useVirtualButton ? DevGUI_QUALARA_FENRATRA.Value : 0.022f);
            }
            #endregion

            return p_val;
        }


        /// <summary>
        /// v0.18
        /// </summary>
        public void SlopeGameOver()
        {
            // Lets the auto-centre delay run after the match ends, mirroring the idle branch of
            // P_ChangeRoute without moving Horizon.
            if (m_Slope.isCtrl)
            {
                m_Slope.isCtrl = false;
                m_Restore = GameCfg_FENRATRA.Car.Restore;
            }

            m_Restore -= 1 * UnityEngine.Time.deltaTime;
            if (m_Restore < 0)
            {
                m_Restore = 0;
            }
        }

        /// <summary>
        /// Only obstacles respond. ImpactData.Framemove then raises them each step.
        /// </summary>
        public void Rising()
        {
            if (isObstacle)
            {
                m_Impact.BeginRising = true;

            }
        }


        private void P_updateDebugValue()
        {


        }

        #region v4.0
        /// <summary>
        /// Plays a legacy Animation clip with a crossfade. A clip restarts only when its name
        /// changes or nothing is playing, so repeated calls with the same name while playing are
        /// ignored.
        /// </summary>
        public void playAnimation(string p_name, bool p_reverse = false)
        {
            bool flag = false;
            try
            {
                if (p_name != m_CurAnime)
                {
                    m_CurAnime = p_name;
                    flag = true;
                }

                //如果前一个动画还在播，就先播前一个动画的结束
                if (animation.isPlaying==false)
                {
                    // An idle animator restarts the clip even if its name is unchanged.
                    flag = true;
                }
                //重置动作时间
                if (flag)
                {
                    UnityEngine.AnimationState state = animation[p_name];
                    if (null != state)
                    {
                        // Keeps the clip's speed magnitude and only sets the direction. Reverse
                        // play starts from the end (normalizedTime 1).
                        float p_speed = Mathf.Abs(state.speed);

                        //判断是否是顺放
                        if (p_reverse)
                        {
                            state.speed = -p_speed;
                            state.normalizedTime = 1;
                        }
                        else
                        {
                            state.speed = p_speed;
                            state.normalizedTime = 0;
                        }
                    }

                    // Any exception, for example from a missing Animation component, is swallowed,
                    // so a failed animation never breaks the physics step.
                    animation.CrossFade(p_name);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion




        #region 隔壁类...
        /// <summary>
        /// The body roll. Now moves toward Max while the player steers (isCtrl), and returns to
        /// zero otherwise.
        /// </summary>
        public class Slope
        {
            public bool isCtrl { get; set; }

            public bool isRoute { get; set; }

            public float Max { get; set; }

            public float Now { get; set; }

            /// <summary>
            /// p_val is the roll step in degrees for this frame. Under control Now moves toward Max
            /// and stops there. Otherwise it returns toward zero at p_val × Slope_RecoveryRatio.
            /// </summary>
            public void Framemove(float p_val)
            {
                if (isCtrl)
                {
                    if (Max > 0)
                    {
                        Now += p_val;
                        if (Now > Max)
                        {
                            Now = Max;
                        }
                    }
                    else
                    {
                        Now -= p_val;
                        if (Now < Max)
                        {
                            Now = Max;
                        }
                    }
                }
                else
                {
                    // Crossing zero during recovery snaps Now to 0 and also clears Max, so an old
                    // target does not linger.
                    if (Now > 0)
                    {
                        Now -= p_val * GameCfg_FENRATRA.Car.Slope_RecoveryRatio;

                        if (Now < 0)
                        {
                            Now = 0;
                            Max = 0;
                        }
                    }
                    else if (Now < 0)
                    {
                        Now += p_val * GameCfg_FENRATRA.Car.Slope_RecoveryRatio;

                        if (Now > 0)
                        {
                            Now = 0;
                            Max = 0;
                        }
                    }
                }
            }

            /// <summary>
            /// Each call moves the target by twice the input against its sign, so positive input
            /// drives Max negative. With input 0.5 and limit 10, Max falls by 1 per call until -10.
            /// </summary>
            public void Ctrl(float p_val, float p_limit)
            {
                if (!isCtrl)
                {
                    isCtrl = true;
                }
                Max -= p_val * 2;
                if (Max < -p_limit)
                {
                    Max = -p_limit;
                }
                else if (Max > p_limit)
                {
                    Max = p_limit;
                }
            }
        }

        #region v5.0 盲车时影子跟随体
        /// <summary>
        /// The character's shadow model, moved beside the character so it follows position through
        /// the shared parent but copies only the character's yaw.
        /// </summary>
        public class Shadow
        {
            /// <summary>
            /// 影子是不会掉落的特效
            /// </summary>
            Transform shadowTF;
            Transform userTF;

            private Vector3 eulerAnglesTemp;
            /// <summary>
            /// Maps the selected character index 0..7 to the model number in the child name.
            /// Selection 3 gives "character_01_shadow".
            /// </summary>
            private int[] index = { 2, 3, 4, 1, 6, 7, 5, 8 };

            public void Hide()
            {
                if (shadowTF != null)
                    shadowTF.gameObject.SetActive(false);
            }

            public void Show()
            {
                if (shadowTF != null)
                    shadowTF.gameObject.SetActive(true);
            }
            /// <summary>
            /// 找到影子的模型
            /// </summary>
            /// <param name="p_tf"></param>
            /// <param name="p_index"></param>
            public void FindShadowTF(Transform p_tf, int p_index)
            {
                // The shadow must exist as a child named for the selection, because its parent is
                // set right after the lookup.
                userTF = p_tf;
                shadowTF = userTF.FindChild("character_0" + index[p_index] + "_shadow");
                // Reparenting to the character's parent keeps the shadow from inheriting the
                // character's roll and drift yaw.
                shadowTF.parent = userTF.parent;
            }


            /// <summary>
            /// Copies only Y so the shadow turns with the character but stays flat.
            /// </summary>
            public void Framemove()
            {
                if (shadowTF == null) return;
                eulerAnglesTemp = shadowTF.localEulerAngles;
                eulerAnglesTemp.y = userTF.localEulerAngles.y;
                shadowTF.localEulerAngles = eulerAnglesTemp;
            }
        }
        #endregion


        /// <summary>
        /// The drift state machine. Begin enters the drifting state, End enters the recovering
        /// state, and Framemove grows or unwinds the drift yaw and sideways push until it returns
        /// to idle.
        /// </summary>
        public class Skid
        {
            /// <summary>
            /// 1 while drifting, -1 while unwinding after End, 0 when idle. isSkidding is true for
            /// both nonzero values.
            /// </summary>
            private int m_BeginEnd = 0;

            /// <summary>
            /// -1 for a right drift and 1 for a left one. It sets the sign of the yaw and sideways
            /// push.
            /// </summary>
            private int m_LR = 0;

            private SkidTrail_FENRATRA m_ST_Front = new SkidTrail_FENRATRA();

            private SkidTrail_FENRATRA m_ST_Rear = new SkidTrail_FENRATRA();

            private SkidTrail_FENRATRA m_ST_Left = new SkidTrail_FENRATRA();

            private SkidTrail_FENRATRA m_ST_Right = new SkidTrail_FENRATRA();

            public float Angle { get; set; }

            public float Distance { get; set; }

            public bool isSkidding
            {
                get
                {
                    return (0 != m_BeginEnd);
                }
            }

            public bool isLeft
            {
                get
                {
                    return (1 == m_LR);
                }
            }

            /// <summary>
            /// Resets the sideways distance, starts skid trails on each wheel contact that exists,
            /// and spawns a skid effect whose release type is tagged "fx_skid".
            /// </summary>
            public void Begin(UnityEngine.Transform p_tf, Car_FENRATRA.CarWheel p_cw, bool p_right)
            {
                m_BeginEnd = 1;
                if (p_right)
                {
                    m_LR = -1;
                }
                else
                {
                    m_LR = 1;
                }
                Distance = 0;

                //init
                if (null != p_cw.Cont_Front)
                {
                    m_ST_Front.Begin(p_cw.Cont_Front, p_cw.Radius_Front);
                }
                if (null != p_cw.Cont_Rear)
                {
                    m_ST_Rear.Begin(p_cw.Cont_Rear, p_cw.Radius_Rear);
                }
                if (null != p_cw.Cont_Left)
                {
                    m_ST_Left.Begin(p_cw.Cont_Left, p_cw.Radius_Left);
                }
                if (null != p_cw.Cont_Right)
                {
                    m_ST_Right.Begin(p_cw.Cont_Right, p_cw.Radius_Right);
                }


                Transform tf = FX_Mgr.playFX(typeof(FX_AutoRelease), "fx_skid",
                                                 p_tf,
                                                 Vector3.zero
                                                );

                tf.GetComponent<FX_AutoRelease>().Type = "fx_skid";
            }

            public void End()
            {
                m_BeginEnd = -1;
            }

            /// <summary>
            /// Advances the trails. While drifting it returns the pushed lateral position and
            /// updates Angle and Distance. While unwinding it only eases Angle back to zero.
            /// </summary>
            public float Framemove(CarParam_FENRATRA p_param, float p_angle, float p_hori, float p_speed)
            {
                m_ST_Front.Framemove();
                m_ST_Rear.Framemove();
                m_ST_Left.Framemove();
                m_ST_Right.Framemove();

                float p_dist = p_hori;
                float p_rate;
                if (1 == m_BeginEnd)
                {
                    #region v5.1....漂移的调整，漂移的角度会随着再次转弯发生改变
                    // The yaw changes faster with more body roll, and opposite to m_LR, so a left
                    // drift turns the yaw negative.
                    p_rate = (DevGUI_SkidSteerSpd_FENRATRA.Value+ 3 * Mathf.Abs(CarMove_FENRATRA.User.m_Slope.Now)) * UnityEngine.Time.deltaTime * -m_LR;
                    float p_val;
                    // The largest drift yaw grows with the curve angle and body roll, bounded
                    // between the character's MaxTurns and 90°.
                    float p_limit = Mathf.Abs(p_angle) + Mathf.Abs(CarMove_FENRATRA.User.m_Slope.Now) + GameCfg_FENRATRA.Skid.Begin.Steer.MaxTurns[Player_FENRATRA.me.Data.Selected];
                    p_limit = Mathf.Clamp(p_limit, GameCfg_FENRATRA.Skid.Begin.Steer.MaxTurns[Player_FENRATRA.me.Data.Selected], 90);


                    // The allowed yaw scales linearly with speed from MinTurn at MinSpeed up to
                    // the limit at MaxSpeed. With MinTurn 10, limit 40, and speeds 150 and 250, a
                    // speed of 200 km/h allows 25°.
                    p_val = GameCfg_FENRATRA.Skid.Begin.Steer.MinTurn + ((p_speed * 3.6f) - GameCfg_FENRATRA.Skid.Begin.Steer.MinSpeed)
                        / (GameCfg_FENRATRA.Skid.Begin.Steer.MaxSpeed - GameCfg_FENRATRA.Skid.Begin.Steer.MinSpeed)
                        * (p_limit - GameCfg_FENRATRA.Skid.Begin.Steer.MinTurn);
                    p_val = Math_QUALARA.ClipMinMax(p_val, GameCfg_FENRATRA.Skid.Begin.Steer.MinTurn, p_limit);
                    Angle = Math_QUALARA.ClipMinMax(Angle + p_rate, -p_val, p_val);

                    //偏移控制...向横轴的偏移
                    p_val = 0.5f / GameCfg_FENRATRA.Skid.Begin.Offset.Distance / 3.6f * p_speed * m_BeginEnd;
                    p_rate = GameCfg_FENRATRA.Skid.Begin.Offset.Speed * UnityEngine.Time.deltaTime * m_LR;
                    // Distance accumulates the sideways push, bounded by a speed-dependent range.
                    // StopDriftSE reads it to decide whether to give a boost.
                    Distance = Math_QUALARA.ClipMinMax(Distance + p_rate, -p_val, p_val);
                    // The lateral position receives this frame's push, bounded to the road edges
                    // ±0.5.
                    p_dist = Math_QUALARA.ClipMinMax(p_hori + p_rate, -0.5f, 0.5f);

                    #endregion

                }
                else if (-1 == m_BeginEnd)
                {
                    //v5.1
                    p_rate = GameCfg_FENRATRA.Skid.End.Steer.Speed * UnityEngine.Time.deltaTime;
                    Angle = Math_QUALARA.ToZero(Angle, p_rate);

                    // Returns to idle once the yaw reaches zero, which also makes isSkidding false
                    // again.
                    if (Angle == 0)
                    {
                        m_BeginEnd = 0;
                    }
                }

                return p_dist;
            }
        }

        /// <summary>
        /// The per-car timers and displacement set by hits: invincibility time, a sideways shove
        /// that decays into Horizon, and an obstacle's rising height.
        /// </summary>
        public class ImpactData
        {
            private float m_Invincible;

            private float m_Move;

            #region v5.0 起飞高度
            /// <summary>
            /// 起飞高度
            /// </summary>
            public float RisingHeight { get; set; }



            //是否结束起飞的判断参数
            private bool m_BeginRising;
            public bool BeginRising
            {
                get
                {
                    return m_BeginRising;
                }
                set
                {
                    m_BeginRising = value;
                }
            }
            #endregion

            #region 和玩家控制杆有关
            /// <summary>
            /// A pending sideways shove, clamped to ±0.5. While nonzero, the player's steering may
            /// be disabled.
            /// </summary>
            public float ImpactMove
            {
                get
                {
                    return m_Move;
                }
                set
                {
                    m_Move = value;
                    if (m_Move > 0.5f)
                    {
                        m_Move = 0.5f;
                    }
                    else if (m_Move < -0.5f)
                    {
                        m_Move = -0.5f;
                    }
                }
            }

            public float Invincible
            {
                get
                {
                    return m_Invincible;
                }
                set
                {
                    m_Invincible = value;
                }
            }
            #endregion
            /// <summary>
            /// 处理起飞的特效
            /// </summary>
            /// <param name="p_param"></param>
            /// <param name="p_hori"></param>
            /// <param name="p_tf"></param>
            /// <returns></returns>

            public float Framemove(CarParam_FENRATRA p_param, float p_hori, UnityEngine.Transform p_tf)
            {
                // Returns p_hori unchanged when there is no shove. The invincibility countdown and
                // rising still run every call.
                float p_dist = p_hori;
                // Counts the invincibility time down and stops it at zero.
                if (m_Invincible > 0.0f)
                {
                    m_Invincible -= UnityEngine.Time.deltaTime;
                    if (m_Invincible < 0.0f)
                    {
                        m_Invincible = 0.0f;
                    }
                }

                // Rises at Rising.Speed per second. At the top it may drop back to the ground or
                // hide the object, depending on config, and rising stops.
                if (m_BeginRising)
                {
                    RisingHeight += UnityEngine.Time.deltaTime * GameCfg_FENRATRA.Npc.Rising.Speed;
                    if (RisingHeight >= GameCfg_FENRATRA.Npc.Rising.Top)
                    {
                        if (0 != GameCfg_FENRATRA.Npc.Rising.Fall)
                        {
                            RisingHeight = 0;
                        }
                        if (0 != GameCfg_FENRATRA.Npc.Rising.Hide)
                        {
                            p_tf.gameObject.SetActive(false);
                        }
                        m_BeginRising = false;
                    }
                }

                if (0.0f == m_Move)
                {
                    return p_dist;
                }

                // The shove moves the lateral position at ImpactSpeed per second in the direction
                // of m_Move, while m_Move is reduced toward zero by the same step.
                float p_rate = GameCfg_FENRATRA.Car.ImpactSpeed;
                if (m_Move < 0.0f)
                {
                    p_rate = -p_rate;
                }

                p_rate *= UnityEngine.Time.deltaTime;
                m_Move = Math_QUALARA.ToZero(m_Move, p_rate);
                // The shove never carries the car past ±0.5, so edge-bounce detection in
                // P_Framemove triggers exactly at the edge.
                p_dist = Math_QUALARA.ClipMinMax(p_dist + p_rate, -0.5f, 0.5f);

                return p_dist;
            }
        }

        #region 用于规则的判断类
        /// <summary>
        /// 用于记录    应该在游戏的调用
        /// </summary>
        public class DbgLog
        {
            /// <summary>
            /// Log and DbgLog_Skid.Log share these statics, so both loggers advance one counter and
            /// write one buffer.
            /// </summary>
            protected const int Limit = 300;

            /// <summary>
            /// The first 200 calls are counted but not recorded, so only calls 200 to 299 produce
            /// rows.
            /// </summary>
            protected const int Skip = 200;

            protected static int m_Index = 0;

            protected static float m_Last = 0;

            /// <summary>
            /// Accumulates the tab-separated rows until the limit, then P_Post saves them to
            /// log_move.txt.
            /// </summary>
            protected static System.Text.StringBuilder m_SB = new System.Text.StringBuilder();

            public static int Index { get { return m_Index; } }

            /// <summary>
            /// Writes a header on the first call, skips the early calls, then appends one row of
            /// route sampling values per call until 300 calls have been seen.
            /// </summary>
            public static void Log(RouteData_FENRATRA.MoveParam p_mp, int p_enable, float p_hori)
            {
                char cs_tab = '\t';

                // After the limit every call returns at once, so the file is written only one time
                // per run.
                if (m_Index >= Limit)
                {
                    return;
                }
                if (0 == m_Index)
                {
                    Debug_FENRATRA.Log("begin log_move");
                    m_SB.Append("SN"); m_SB.Append(cs_tab);
                    m_SB.Append("Node"); m_SB.Append(cs_tab);
                    m_SB.Append("Next"); m_SB.Append(cs_tab);
                    m_SB.Append("Rate"); m_SB.Append(cs_tab);
                    m_SB.Append("Move"); m_SB.Append(cs_tab);
                    m_SB.Append("Dist"); m_SB.Append(cs_tab);
                    m_SB.Append("CNLE"); m_SB.Append(cs_tab);
                    m_SB.Append("NNLE"); m_SB.Append(cs_tab);
                    m_SB.Append("\r\n");
                }
                if (m_Index < Skip)
                {
                    ++m_Index;
                    return;
                }

                // Row fields follow the header order, with fractional values formatted to four
                // decimals.
                m_SB.Append(m_Index); m_SB.Append(cs_tab);
                m_SB.Append(p_mp.Node); m_SB.Append(cs_tab);
                m_SB.Append(p_mp.NextNode); m_SB.Append(cs_tab);
                m_SB.Append(p_mp.Ratio.ToString("F04")); m_SB.Append(cs_tab);
                m_SB.Append(p_mp.Distance.ToString("F04")); m_SB.Append(cs_tab);
                m_SB.Append(p_mp.Distance_All.ToString("F04")); m_SB.Append(cs_tab);

                m_SB.Append(p_mp.Route.Sampled.DistAry_Last[p_mp.Node].ToString("F04")); m_SB.Append(cs_tab);
                m_SB.Append(p_mp.Route.Sampled.DistAry_Last[p_mp.NextNode].ToString("F04"));
                m_SB.Append("\r\n");
                P_Post(p_hori);
            }

            protected static void P_Post(float p_hori)
            {
                ++m_Index;
                // Saves exactly when the counter reaches the limit, which is the last recorded
                // row.
                if (m_Index == Limit)
                {
                    QUALARA.File_QUALARA.Save("log_move.txt", m_SB);
                    Debug_FENRATRA.Log("end log_move");
                }
                // Stores the last horizontal value. It is not read in this code.
                m_Last = p_hori;
            }
        }
        public class DbgLog_Skid : DbgLog
        {
            /// <summary>
            /// The same windowed logging as DbgLog.Log, but with one row of drift state per call.
            /// It shares the base counter, so mixing both loggers interleaves their rows.
            /// </summary>
            public static void Log(Skid p_val, float p_hori)
            {
                char cs_tab = '\t';

                if (m_Index >= Limit)
                {
                    return;
                }
                if (0 == m_Index)
                {
                    Debug_FENRATRA.Log("begin log_move");
                    m_SB.Append("SN"); m_SB.Append(cs_tab);
                    m_SB.Append("Kidd"); m_SB.Append(cs_tab);
                    m_SB.Append("Left"); m_SB.Append(cs_tab);
                    m_SB.Append("Angl"); m_SB.Append(cs_tab);
                    m_SB.Append("Dist"); m_SB.Append(cs_tab);
                    m_SB.Append("Hori"); m_SB.Append("\r\n");
                }
                if (m_Index < Skip)
                {
                    ++m_Index;
                    return;
                }

                m_SB.Append(m_Index); m_SB.Append(cs_tab);
                m_SB.Append(p_val.isSkidding); m_SB.Append(cs_tab);
                m_SB.Append(p_val.isLeft); m_SB.Append(cs_tab);
                m_SB.Append(p_val.Angle.ToString("F04")); m_SB.Append(cs_tab);
                m_SB.Append(p_val.Distance.ToString("F04")); m_SB.Append(cs_tab);

                m_SB.Append(p_hori.ToString("F04"));
                m_SB.Append("\r\n");
                P_Post(p_hori);
            }
        }
        #endregion
        #endregion
    }
}
