/*
 * Detects overlaps between a car's sphere colliders and other cars, obstacles and pickups, then
 * applies the results. Each car registers child transforms through the Add_* methods. These sort
 * them into front, center and rear zones per side and grow one bounding radius. Check compares
 * bounding spheres first and only then pairs zone lists, so each hit slows or pushes a car through
 * the matching P_hit* routine. Check_Bonus tests the same colliders against coins, bottles and
 * random boxes with one reusable probe entry, locking each collected item until the next round.
 * Obtain effects are pooled in the playing and stopped lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FENRATRA;

namespace FENRATRA
{
    public class CarCollision_FENRATRA
    {
        public enum MagnetType
        {
            Unknow,
            SuperBlackCat,
            Other,
            Count
        }

        public static bool magnetCoinEnable = true;

        /// <summary>
        /// True only when the static flag is on and the selected character maps to SuperBlackCat;
        /// with the flag on but another character it is false.
        /// </summary>
        public static bool MagnetCoinEnable
        {
            get
            {
                return magnetCoinEnable && Get_Type == MagnetType.SuperBlackCat;
            }
        }

        private static int GetCharaCurrent
        {
            get
            {
                return Player_FENRATRA.me.Data.Selected;
            }
        }


        public enum CoinMagnetType
        {
            Unknow,
            SuperBlackCat,
            Other,
            Count
        }

        /// <summary>
        /// Maps the player's selected character to a magnet type: a selection of 6 gives
        /// SuperBlackCat, every other value gives Other, so Unknow and Count are never returned
        /// here.
        /// </summary>
        public static MagnetType Get_Type
        {
            get
            {
                if (GetCharaCurrent == 6)
                {
                    return MagnetType.SuperBlackCat;
                }
                return MagnetType.Other;
            }
        }
        public const string coinName = "item_coin";
        /// <summary>
        /// Extra reach added to the probe radius in the coin checks when magnetCoinEnable is set.
        /// The coin* pair is used with a SuperBlackCat character or an active magnet; the
        /// othercoin* pair is used otherwise. The Grop fields apply to whole groups and the plain
        /// ones to single coins.
        /// </summary>
        public static int coinGropExtraRadius;
        public static int coinsExtraRadius;
        public static int othercoinGropExtraRadius;
        public static int othercoinsExtraRadius;

        /// <summary>
        /// One collision sphere: a transform plus a radius, tagged with its side and its
        /// front/center/rear zone. When TF is null the distance tests use Center instead, which is
        /// how coin groups are probed.
        /// </summary>
        public class Cols
        {
            public int LR;              // -1:L, 1:R
            public int FCR;             // 1:Front, 0:Center, -1:Rear
            public float Radius;
            public Transform TF;
            public Vector3 Center;
            /// <summary>
            /// If the transform has no SphereCollider, the failed read is swallowed and Radius
            /// stays 0. Such an entry then overlaps only when the other sphere's radius exceeds the
            /// distance between them.
            /// </summary>
            public Cols(int p_lr, int p_fcr, Transform p_tf)
            {
                LR = p_lr;
                FCR = p_fcr;
                TF = p_tf;
                if (null == p_tf) return;
                try
                {
                    SphereCollider v_col = p_tf.GetComponent<SphereCollider>();
                    Radius = v_col.radius;
                }
                catch (Exception)
                {
                }
            }
            Renderer m_Rend;
            /// <summary>
            /// Reads false and ignores writes while no renderer is attached. Setting it is
            /// therefore harmless for entries without one.
            /// </summary>
            public bool Disp
            {
                get 
                {
                    if (null == m_Rend) return false;
                    return m_Rend.enabled;
                }
                set 
                {
                    if (null != m_Rend) m_Rend.enabled = value;
                }
            }
        }

        private Transform m_TF;
        private float m_Radius;
        private Transform m_TF_Hit, m_TF_FX1, m_TF_FX2;
        /// <summary>
        /// Each car Add_* call puts the entry in m_List_All and in one of the six zone lists below.
        /// Detailed car checks pair only zone lists, while obstacle and bonus checks use
        /// m_List_All.
        /// </summary>
        private List<Cols> m_List_All = new List<Cols>();
        private List<Cols> m_List_F_L = new List<Cols>();
        private List<Cols> m_List_F_R = new List<Cols>();
        private List<Cols> m_List_C_L = new List<Cols>();
        private List<Cols> m_List_C_R = new List<Cols>();
        private List<Cols> m_List_R_L = new List<Cols>();
        private List<Cols> m_List_R_R = new List<Cols>();
        /// <summary>
        /// Pool of obtain effects: P_findFX takes reusable objects from these lists, and every
        /// collection appends the effect it played to m_List_Playing.
        /// </summary>
        private List<GameObject> m_List_Playing = new List<GameObject>();   // Bonus obtaining effect list.
        private List<GameObject> m_List_Stopped = new List<GameObject>();   // Bonus obtaining effect list.

        public Transform TF
        {
            get { return m_TF; }
            set { m_TF = value; }
        }

        public float Radius
        {
            get { return m_Radius; }
        }

        public List<Cols> List_All
        {
            get { return m_List_All; }
        }

        /// <summary>
        /// Filled by Check each frame: Hit_All marks cars whose bounding spheres overlapped, and
        /// List_HitAll collects the other cars that passed the bound test against this one.
        /// </summary>
        public DebugInfo DbgInfo = new DebugInfo();
        public class DebugInfo
        {
            public bool Hit_All;
            public List<CarCollision_FENRATRA> List_HitAll = new List<CarCollision_FENRATRA>();
            public void Clear()
            {
                List_HitAll.Clear();
                Hit_All = false;
            }
        }

        ////////////////////////////////////////////////////////////////////////



        public void Reset()
        {
        }

        /// <summary>
        /// Disables the transform's SphereCollider, so overlaps are found only by the distance
        /// tests in this class. The bounding radius is then grown to cover this sphere. Example: a
        /// transform at (0,0,2) with collider radius 0.5 gives 2.5, and m_Radius becomes 2.5 if it
        /// was smaller. The transform must have a SphereCollider, since the collider is used
        /// without a null check.
        /// </summary>
        public void Recalc(Transform p_tf)
        {
            SphereCollider v_col = p_tf.GetComponent<SphereCollider>();
            v_col.enabled = false;
            m_Radius = Mathf.Max(m_Radius, p_tf.position.magnitude + v_col.radius);
        }

        public void Add_Front_L(Transform p_tf)
        {
            Cols v_cols = new Cols(-1, 1, p_tf);
            m_List_All.Add(v_cols);
            m_List_F_L.Add(v_cols);
            Recalc(p_tf);
        }

        public void Add_Front_R(Transform p_tf)
        {
            Cols v_cols = new Cols(1, 1, p_tf);
            m_List_All.Add(v_cols);
            m_List_F_R.Add(v_cols);
            Recalc(p_tf);
        }

        public void Add_Center_L(Transform p_tf)
        {
            Cols v_cols = new Cols(-1, 0, p_tf);
            m_List_All.Add(v_cols);
            m_List_C_L.Add(v_cols);
            Recalc(p_tf);
        }

        public void Add_Center_R(Transform p_tf)
        {
            Cols v_cols = new Cols(1, 0, p_tf);
            m_List_All.Add(v_cols);
            m_List_C_R.Add(v_cols);
            Recalc(p_tf);
        }

        public void Add_Rear_L(Transform p_tf)
        {
            Cols v_cols = new Cols(-1, -1, p_tf);
            m_List_All.Add(v_cols);
            m_List_R_L.Add(v_cols);
            Recalc(p_tf);
        }

        public void Add_Rear_R(Transform p_tf)
        {
            Cols v_cols = new Cols(1, -1, p_tf);
            m_List_All.Add(v_cols);
            m_List_R_R.Add(v_cols);
            Recalc(p_tf);
        }

        /// <summary>
        /// Unlike the other Add methods, a missile entry joins only m_List_All and does not call
        /// Recalc. Its collider stays enabled and it does not enlarge m_Radius.
        /// </summary>
        public void Add_Missile(Transform p_tf)
        {
            Cols v_cols = new Cols(0, 0, p_tf);
            m_List_All.Add(v_cols);
        }

        public void Add_Obstacle(Transform p_tf)
        {
            Cols v_cols = new Cols(0, 0, p_tf);
            m_List_All.Add(v_cols);
            Recalc(p_tf);
        }

        /// <summary>
        /// Broad test between two cars using each one's root position and the bounding radius built
        /// up by Recalc.
        /// </summary>
        private static bool P_Check_Bound(CarCollision_FENRATRA p_src, CarCollision_FENRATRA p_dest)
        {
            return P_Check_TF(p_src.m_TF.position, p_src.Radius, p_dest.m_TF.position, p_dest.Radius);
        }

        /// <summary>
        /// Pairs opposite zones of the two cars: center-left against center-right, front against
        /// the other's rear on the mirrored side, and rear against front. Each pair hit applies the
        /// matching response to both cars. The collision effect plays at most once per call, and
        /// only when one of the two cars is the user. Every source entry's Disp is cleared first so
        /// only the zones hit in this call end up marked. The result is false in every path.
        /// </summary>
        private static bool P_Check_Detail(CarMove_FENRATRA p_CarMove, CarCollision_FENRATRA p_src, int p_idx_desc, CarCollision_FENRATRA p_dest)
        {
            Cols v_cols1, v_cols2;
            Car_FENRATRA v_car;
            CarMove_FENRATRA v_move1, v_move2;
            bool v_isDisp = false;
            v_car = Car_FENRATRA.Ary_Cars[p_CarMove.CarNumber];
            if (null == v_car) return false;
            v_move1 = v_car.CM;
            v_car = Car_FENRATRA.Ary_Cars[p_idx_desc];
            if (null == v_car) return false;
            v_move2 = v_car.CM;

            for (int i = 0; i < p_src.m_List_All.Count; i++)
                p_src.m_List_All[i].Disp = false;

            if (P_Check_List(p_src.m_List_C_L, p_dest.m_List_C_R, out v_cols1, out v_cols2))
            {
                P_hitCenter(v_move1, v_cols1);
                P_hitCenter(v_move2, v_cols2);
                if (!v_isDisp) if (v_move2.isUser || v_move1.isUser) { P_playFX(v_cols1, v_cols2); v_isDisp = true;}
            }
            if (P_Check_List(p_src.m_List_C_R, p_dest.m_List_C_L, out v_cols1, out v_cols2))
            {
                P_hitCenter(v_move1, v_cols1);
                P_hitCenter(v_move2, v_cols2);
                if (!v_isDisp) if (v_move2.isUser || v_move1.isUser) { P_playFX(v_cols1, v_cols2); v_isDisp = true; }
            }
            if (P_Check_List(p_src.m_List_F_L, p_dest.m_List_R_R, out v_cols1, out v_cols2))
            {
                P_hitFront(v_move1, v_cols1);
                P_hitRear(v_move2, v_cols2);
                if (!v_isDisp) if (v_move2.isUser || v_move1.isUser) { P_playFX(v_cols1, v_cols2); v_isDisp = true; }
            }
            if (P_Check_List(p_src.m_List_F_R, p_dest.m_List_R_L, out v_cols1, out v_cols2))
            {
                P_hitFront(v_move1, v_cols1);
                P_hitRear(v_move2, v_cols2);
                if (!v_isDisp) if (v_move2.isUser || v_move1.isUser) { P_playFX(v_cols1, v_cols2); v_isDisp = true; }
            }
            if (P_Check_List(p_src.m_List_R_L, p_dest.m_List_F_R, out v_cols1, out v_cols2))
            {
                P_hitRear(v_move1, v_cols1);
                P_hitFront(v_move2, v_cols2);
                if (!v_isDisp) if (v_move2.isUser || v_move1.isUser) { P_playFX(v_cols1, v_cols2); v_isDisp = true; }
            }
            if (P_Check_List(p_src.m_List_R_R, p_dest.m_List_F_L, out v_cols1, out v_cols2))
            {
                P_hitRear(v_move1, v_cols1);
                P_hitFront(v_move2, v_cols2);
                if (!v_isDisp) if (v_move2.isUser || v_move1.isUser) { P_playFX(v_cols1, v_cols2); v_isDisp = true; }
            }

            return false;
        }

        /// <summary>
        /// Needs at least one of the two entries to carry a transform. The effect is then played on
        /// the user car, and skipped while the user is in stealth.
        /// </summary>
        private static void P_playFX(Cols p_src, Cols p_dest)
        {
            Transform v_tf = null;
            if (null != p_src) v_tf = p_src.TF;
            if (null == v_tf && null != p_dest) v_tf = p_dest.TF;
            if (null == v_tf) return;
            if (!CarMove_FENRATRA.User.Stealth.Enable)
                CarMove_FENRATRA.User.playFX_Collision(Vector3.zero);

        }

        /// <summary>
        /// Applies an obstacle hit to the source car when any of its colliders overlaps any of the
        /// obstacle's colliders. Non-user cars skip obstacles entirely when the NPC AI_Hit setting
        /// is 0. The obstacle's own mover rises on a hit unless the user is in stealth.
        /// </summary>
        private static bool P_Check_Obstacle(int p_idx_src, CarCollision_FENRATRA p_src, int p_idx_desc, CarCollision_FENRATRA p_dest)
        {
            Cols v_cols1, v_cols2;
            Car_FENRATRA v_car = Car_FENRATRA.Ary_Cars[p_idx_src];
            if (null == v_car) return false;
            CarMove_FENRATRA v_move = v_car.CM;
            v_car = Car_FENRATRA.Ary_Obstacle[p_idx_desc];
            CarMove_FENRATRA v_mover = v_car.CM;

            if (GameCfg_FENRATRA.Npc.Config.AI_Hit == 0 && !v_move.isUser) return false;

            for (int i = 0; i < p_src.m_List_All.Count; i++)
                p_src.m_List_All[i].Disp = false;

            if (P_Check_List(p_src.m_List_All, p_dest.m_List_All, out v_cols1, out v_cols2))
            {

                P_hitObstacle(v_move, v_cols1);
                if (!CarMove_FENRATRA.User.Stealth.Enable && v_mover != null) v_mover.Rising();
                if (v_move.isUser) P_playFX(v_cols1, v_cols2);
            }
            return false;
        }

        //===============================================

        private static bool P_Check_Stealth(CarMove_FENRATRA p_move)
        {
            if (p_move.isUser && p_move.Stealth.Enable)
            {
                p_move.Dash(p_move.isBoost);
                return true;
            }
            return false;
        }

        //===============================================

        private static void P_hitFront(CarMove_FENRATRA p_move, Cols p_cols)
        {
            p_cols.Disp = true;
            if (P_Check_Stealth(p_move)) return;
            float v_slow = 0.4f * p_move.Speed_Basic.Top;
            p_move.Slowdown(v_slow, 400f, false);
            if (p_move.isUser)
            {
                if (!CarMove_FENRATRA.User.Stealth.Enable && !CarMove_FENRATRA.User.isOver)
                {
                    if (!(Tutorial_FENRATRA.isTutorial && Tutorial_FENRATRA.RaceTurtorialEnd))
                    {
                        SoundMgr_FENRATRA.playSE("collision", false);
                        SoundMgr_FENRATRA.PlayShock();
                        if (!CarMove_FENRATRA.User.isBoost) FX_Screen.Dis_SpeedLine_Disappear();
                    }
                }
            }
        }

        /// <summary>
        /// Being hit from behind costs the most: 0.8 of top speed, so a top of 100 gives 80.
        /// </summary>
        private static void P_hitRear(CarMove_FENRATRA p_move, Cols p_cols)
        {
            p_cols.Disp = true;
            if (P_Check_Stealth(p_move)) return;
            float v_slow = 0.8f * p_move.Speed_Basic.Top;
            p_move.Slowdown(v_slow, 400f, false);
            if (p_move.isUser)
            {
                if (!CarMove_FENRATRA.User.Stealth.Enable && !CarMove_FENRATRA.User.isOver)
                {
                    if (!(Tutorial_FENRATRA.isTutorial && Tutorial_FENRATRA.RaceTurtorialEnd))
                    {
                        SoundMgr_FENRATRA.playSE("collision", false);
                        SoundMgr_FENRATRA.PlayShock();
                        if (!CarMove_FENRATRA.User.isBoost) FX_Screen.Dis_SpeedLine_Disappear();
                    }
                }
            }
        }

        /// <summary>
        /// Obstacle hits cost the least, 0.3 of top speed. Disp is marked before the stealth test,
        /// so the zone shows as hit even when stealth cancels the slowdown.
        /// </summary>
        private static void P_hitObstacle(CarMove_FENRATRA p_move, Cols p_cols)
        {
            p_cols.Disp = true;
            if (P_Check_Stealth(p_move)) return;
            float v_slow = 0.3f * p_move.Speed_Basic.Top;
            p_move.Slowdown(v_slow, 400f, false);
            if (p_move.isUser)
            {
                if (!CarMove_FENRATRA.User.Stealth.Enable && !CarMove_FENRATRA.User.isOver)
                {
                    if (!(Tutorial_FENRATRA.isTutorial && Tutorial_FENRATRA.RaceTurtorialEnd))
                    {
                        SoundMgr_FENRATRA.playSE("collision", false);
                        SoundMgr_FENRATRA.PlayShock();
                        if (!CarMove_FENRATRA.User.isBoost) FX_Screen.Dis_SpeedLine_Disappear();
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the car sideways away from the hit side: a left-side entry (LR -1) gets
        /// +ImpactDist and a right-side one gets -ImpactDist. Entries with LR 0 return before any
        /// slowdown. Otherwise the car loses 0.6 of top speed.
        /// </summary>
        private static void P_hitCenter(CarMove_FENRATRA p_move, Cols p_cols)
        {
            p_cols.Disp = true;
            if (P_Check_Stealth(p_move)) return;
            if (p_cols.LR == -1) p_move.Impact.ImpactMove = +GameCfg_FENRATRA.Car.ImpactDist;
            else if (p_cols.LR == 1) p_move.Impact.ImpactMove = -GameCfg_FENRATRA.Car.ImpactDist;
            else return;
            float v_slow = 0.6f * p_move.Speed_Basic.Top;
            p_move.Slowdown(v_slow, 400f, false);
            if (p_move.isUser)
            {
                if (!CarMove_FENRATRA.User.Stealth.Enable && !CarMove_FENRATRA.User.isOver)
                {
                    if (!(Tutorial_FENRATRA.isTutorial && Tutorial_FENRATRA.RaceTurtorialEnd))
                    {
                        SoundMgr_FENRATRA.playSE("collision", false);
                        SoundMgr_FENRATRA.PlayShock();
                        if (!CarMove_FENRATRA.User.isBoost) FX_Screen.Dis_SpeedLine_Disappear();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first overlapping pair, scanning each destination entry against every source
        /// entry in turn. Entries without a transform are placed at their Center. With either list
        /// empty, it returns false and both outputs are null.
        /// </summary>
        public static bool P_Check_List(List<Cols> p_src, List<Cols> p_dest, out Cols p_cols_src, out Cols p_cols_dest)
        {
            p_cols_src = null;
            p_cols_dest = null;
            for (int j = 0; j < p_dest.Count; j++)
            {
                for (int i = 0; i < p_src.Count; i++)
                {
                    Cols v_cols1 = p_src[i];
                    Cols v_cols2 = p_dest[j];
                    if (P_Check_TF(null == v_cols1.TF ? v_cols1.Center : v_cols1.TF.position, v_cols1.Radius, null == v_cols2.TF ? v_cols2.Center : v_cols2.TF.position, v_cols2.Radius))
                    {
                        p_cols_src = v_cols1;
                        p_cols_dest = v_cols2;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Spheres overlap only when the distance between centers is strictly less than the summed
        /// radii. Example: centers 3 apart with radii 1 and 2 just touch and return false.
        /// </summary>
        private static bool P_Check_TF(Vector3 p_pos_src, float p_rad_src, Vector3 p_pos_dest, float p_rad_dest)
        {
            Vector3 v_pd = p_pos_dest - p_pos_src;
            float v_ra = (p_rad_dest + p_rad_src);
            if (v_pd.magnitude < v_ra) return true;
            return false;
        }

        /// <summary>
        /// Runs the collision pass for one car; nothing is checked while that car is invincible or
        /// its number is outside Ary_Cars. Every other present, non-invincible car passes the
        /// bounding test before the zone check. Obstacles follow and are only bound-tested when an
        /// obstacle array exists.
        /// </summary>
        public void Check(CarMove_FENRATRA p_move)
        {
            if (p_move.Impact.Invincible != 0) return;
            if (p_move.CarNumber < 0 || p_move.CarNumber >= Car_FENRATRA.Ary_Cars.Length) return;
            Car_FENRATRA v_target = Car_FENRATRA.Ary_Cars[p_move.CarNumber];
            if (null == v_target) return;
            CarCollision_FENRATRA v_cc_target = v_target.CC;
            // The car's own debug info is reset each pass, so it reflects only this frame's
            // overlaps.
            v_cc_target.DbgInfo.Clear();

            CarCollision_FENRATRA v_cc = null;
            for (int i = 0; i < Car_FENRATRA.Ary_Cars.Length; i++)
            {
                if (p_move.CarNumber == i) continue;
                v_target = Car_FENRATRA.Ary_Cars[i];
                if (null == v_target) continue;
                if (v_target.CM.Impact.Invincible != 0) continue;    //Player invincible
                v_cc = v_target.CC;
                if (!P_Check_Bound(v_cc_target, v_cc)) continue;

                v_cc.DbgInfo.Hit_All = true;
                DbgInfo.Hit_All = true;
                DbgInfo.List_HitAll.Add(v_cc);

                if (!P_Check_Detail(p_move, v_cc_target, i, v_cc)) continue;
            }

            if (null != Car_FENRATRA.Ary_Obstacle)
            {
                for (int i = 0; i < Car_FENRATRA.Ary_Obstacle.Length; i++)
                {
                    v_target = Car_FENRATRA.Ary_Obstacle[i];
                    v_cc = v_target.CC;
                    if (P_Check_Bound(v_cc_target, v_cc))
                    {
                        if (!P_Check_Obstacle(p_move.CarNumber, v_cc_target, i, v_cc)) continue;
                    }
                }
            }
        }

        /// <summary>
        /// Uses one probe entry with no transform as the only member of a one-element list. Each
        /// bonus routine overwrites its radius and position before testing it against this car's
        /// colliders. Coins are checked first, then bottles, then random boxes.
        /// </summary>
        public void Check_Bonus(CarMove_FENRATRA p_move)
        {
            List<Cols> v_list = new List<Cols>();
            Cols v_user = new Cols(0, 0, null);
            v_list.Add(v_user);

            P_Check_Bonus_Coin(v_list, p_move);
            P_Check_Bonus_Bottle(v_list, p_move);
            P_Check_Bonus_Random(v_list, p_move);
        }

        /// <summary>
        /// Picks up at most one bottle per call, ending at the first one touched. Pickup restarts
        /// the boost: an active boost is ended before a new one starts. ValidInRound set to Round +
        /// 1 hides the bottle until the car's round count moves on. Example: taken in round 2,
        /// skipped until Round reaches 3.
        /// </summary>
        private void P_Check_Bonus_Bottle(List<Cols> p_list, CarMove_FENRATRA p_move)
        {
            GameObject v_go;
            Transform v_tf;
            Cols v_cols = p_list[0];

            for (int i = 0; i < Bonus_BottleMgr_FENRATRA.Instance.List.Count; i++)
            {
                Bonus_Bottle_FENRATRA v_one = Bonus_BottleMgr_FENRATRA.Instance.List[i];
                if (p_move.Round < v_one.ValidInRound) continue;
                v_cols.Radius = v_one.Radius;
                v_cols.TF = v_one.transform;
                Cols v_cols1, v_cols2;
                if (!P_Check_List(m_List_All, p_list, out v_cols1, out v_cols2)) continue;
                // Reuses a finished effect when one exists, replaying it in place; otherwise a new
                // effect is played on the bottle's transform.
                v_go = P_findFX();
                if (null != v_go)
                {
                    v_tf = v_go.transform;
                    FX_Mgr.replayFX(v_tf, Vector3.zero);
                }
                else
                {
                    v_tf = FX_Mgr.playFX(typeof(FX_Bonus), "fx_bonus_obtain", v_one.transform, Vector3.zero);
                }
                m_List_Playing.Add(v_tf.gameObject);

                if (p_move.isBoost) p_move.Boost(false);
                p_move.Boost(true);
                v_one.ValidInRound = p_move.Round + 1;
                break;
            }
        }

        /// <summary>
        /// Find an inactive game object.
        /// </summary>
        /// <returns></returns>
        private GameObject P_findFX()
        {
            GameObject v_go;
            if (m_List_Stopped.Count > 0)
            {
                v_go = m_List_Stopped[0];
                m_List_Stopped.RemoveAt(0);
                return v_go;
            }
            for (int i = 0; i < m_List_Playing.Count; i++)
            {
                if (!m_List_Playing[i].activeSelf)
                {
                    v_go = m_List_Playing[i];
                    m_List_Playing.RemoveAt(i);
                    return v_go;
                }
            }
            return null;
        }

        /// <summary>
        /// Same flow as the bottle check, for random item boxes. Nothing is collected in the
        /// tutorial until it is unlocked. A pickup notifies the game UI and increments the player's
        /// random-bonus count. The pickup sound follows the same over and tutorial gates as the hit
        /// sounds.
        /// </summary>
        void P_Check_Bonus_Random(List<Cols> p_list, CarMove_FENRATRA p_move)
        {
            if (Tutorial_FENRATRA.isTutorial && !Tutorial_FENRATRA.Unlocked) return;
            GameObject v_go;
            Transform v_tf;
            Cols v_cols = p_list[0];

            for (int i = 0; i < Bonus_RandomMgr_FENRATRA.Instance.List.Count; i++)
            {
                Bonus_Random_FENRATRA v_one = Bonus_RandomMgr_FENRATRA.Instance.List[i];
                if (p_move.Round < v_one.ValidInRound) continue;
                
                v_cols.Radius = v_one.Radius;
                v_cols.TF = v_one.transform;
                Cols v_cols1, v_cols2;
                if (!P_Check_List(m_List_All, p_list, out v_cols1, out v_cols2)) continue;

                v_go = P_findFX();
                if (null != v_go)
                {
                    v_tf = v_go.transform;
                    FX_Mgr.replayFX(v_tf, Vector3.zero);
                }
                else
                {
                    v_tf = FX_Mgr.playFX(typeof(FX_Bonus), "fx_bonus_obtain", v_one.transform, Vector3.zero);
                }
                m_List_Playing.Add(v_tf.gameObject);

                UIEV_Game.obtainItem();
                if (!CarMove_FENRATRA.User.isOver)
                {
                    if (!(Tutorial_FENRATRA.isTutorial && Tutorial_FENRATRA.RaceTurtorialEnd))
                        SoundMgr_FENRATRA.playSE("getBox", false);
                }
                ++Player_FENRATRA.me.Data.CollectBonus_Random;

                v_one.ValidInRound = p_move.Round + 1;
                break;
            }
        }

        /// <summary>
        /// Checks both the main coin groups and the cloned groups; a missing coin manager skips all
        /// coin checks.
        /// </summary>
        void P_Check_Bonus_Coin(List<Cols> p_list, CarMove_FENRATRA p_move)
        {
            // Check collision between the player and the coin.
            if (null == Bonus_CoinMgr_FENRATRA.Instance) return;
            P_Check_Bonus_Coin(p_list, p_move, Bonus_CoinMgr_FENRATRA.Instance.Ary_Group);
            P_Check_Bonus_Coin(p_list, p_move, Bonus_CoinMgr_FENRATRA.Instance.Ary_Cloned);
        }

        /// <summary>
        /// Group-level test: the probe is a sphere at the group's Center. Its radius is the group
        /// radius plus an extra reach, and only groups it overlaps go on to per-coin checks.
        /// Example: group radius 2, coinGropExtraRadius 5, othercoinGropExtraRadius 1 gives 7 for
        /// SuperBlackCat or an active magnet, 3 otherwise, and 2 with magnetCoinEnable off.
        /// </summary>
        void P_Check_Bonus_Coin(List<Cols> p_list, CarMove_FENRATRA p_move, Bonus_CoinGroup_FENRATRA[] p_ary)
        {
            Cols v_user, v_cols1, v_cols2;
            Bonus_CoinGroup_FENRATRA v_grp;
            int extraRad = othercoinGropExtraRadius;
            if (p_move.Magnet.Enable) extraRad = coinGropExtraRadius;

            if (null == p_ary) return;
            v_user = p_list[0];
            for (int i = 0; i < p_ary.Length; i++)
            {
                v_grp = p_ary[i];
                v_user.Radius = v_grp.Radius + ((magnetCoinEnable) ? ((Get_Type == MagnetType.SuperBlackCat) ? coinGropExtraRadius : extraRad) : 0);
                v_user.Center = v_grp.Center;
                v_user.TF = null;
                if (!P_Check_List(m_List_All, p_list, out v_cols1, out v_cols2)) continue;
                P_Check_Bonus_Coin(v_grp, p_list, p_move);
            }
        }

        // Check collision between the user and each coin of the group.
        void P_Check_Bonus_Coin(Bonus_CoinGroup_FENRATRA p_grp, List<Cols> p_list, CarMove_FENRATRA p_move)
        {
            Bonus_Coin_FENRATRA v_one;
            Cols v_user, v_cols1, v_cols2;
            
            int extraRad = othercoinsExtraRadius;
            if (p_move.Magnet.Enable) extraRad = coinsExtraRadius;
            v_user = p_list[0];

            for (int i = 0; i < p_grp.Ary_Coin.Length; i++)
            {
                v_one = p_grp.Ary_Coin[i];
                if (magnetCoinEnable)  v_one.CheckRecoverCoin();
                if (p_move.Round < v_one.ValidInRound) continue;
                v_user.Radius =  v_one.Radius+((magnetCoinEnable) ? ((Get_Type == MagnetType.SuperBlackCat) ? coinsExtraRadius : extraRad) : 0);
                v_user.TF = v_one.transform;
                if (!P_Check_List(m_List_All, p_list, out v_cols1, out v_cols2)) continue;
                if (magnetCoinEnable) MagnetGetCoin(v_one, p_move);
                else GetCoin(v_one, p_move);
            }
        }

        /// <summary>
        /// In magnet mode an overlapping coin is first moved toward the car. It is collected only
        /// once TranslateCoinMagnet reports true, and it bumps the sound counter before GetCoin
        /// lowers it again.
        /// </summary>
        void MagnetGetCoin(Bonus_Coin_FENRATRA p_coin, CarMove_FENRATRA p_move)
        {
            p_coin.CheckCalculateMagBegin(p_move);
            if (p_coin.TranslateCoinMagnet(p_move))
            {
                Bonus_Coin_FENRATRA.AddSoundNum();
                GetCoin(p_coin, p_move);
            }
        }

        /// <summary>
        /// Hides the coin in magnet mode and locks it until the next round, then plays the obtain
        /// effect. A newly created effect is placed on the car's transform. Gold, and the Raiders
        /// coin tally in that mode, grow by the configured coin value only while the race is not
        /// over. The sound also depends on CanSoundEnable and the tutorial gate.
        /// </summary>
        void GetCoin(Bonus_Coin_FENRATRA p_coin, CarMove_FENRATRA p_move)
        {
            if (magnetCoinEnable) p_coin.ChanageCoinRendererEnable(false);
            p_coin.ValidInRound = p_move.Round + 1;

            GameObject v_go = P_findFX();
            Transform v_tf;
            if (null != v_go)
            {
                v_tf = v_go.transform;
                FX_Mgr.replayFX(v_tf, Vector3.zero);
            }
            else
            {
                v_tf = FX_Mgr.playFX(typeof(FX_Bonus), "fx_bonus_obtain", p_move.transform, Vector3.zero);
            }
            m_List_Playing.Add(v_tf.gameObject);

            if (!CarMove_FENRATRA.User.isOver)
            {
                Player_FENRATRA.me.Data.GoldInGame += (int)GameCfg_FENRATRA.Bonus.Coin.Value;
            }
            if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Raiders && !CarMove_FENRATRA.User.isOver)
            {
                Raiders_FENRATRA.talkCoinsNums += (int)GameCfg_FENRATRA.Bonus.Coin.Value;
            }
            if (Bonus_Coin_FENRATRA.CanSoundEnable())
            {
                if (!(Tutorial_FENRATRA.isTutorial && Tutorial_FENRATRA.RaceTurtorialEnd))
                {
                    if(!CarMove_FENRATRA.User.isOver) SoundMgr_FENRATRA.playSE("getCoin", false);
                }
            }
            Bonus_Coin_FENRATRA.LessSoundNum();
        }

    }
}
