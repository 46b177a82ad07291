using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	// A missile: it runs along the route (its own MoveParam) from the car that fired it, at the shooter's speed
	// plus missile/speed (config, km/h), for p_life seconds. Without a MissileType it steers toward the nearest
	// car ahead; with one (PartialSpace) Count missiles fly straight, Space apart around Horizon.
	// A car reached (same place on the route, within HitHorizon across it) is hit unless its shield is on:
	// it spins (CarMissiled) and slows down. In the chase, a hit on the boss takes one energy.
	// Create refuses (null) within missile/cd seconds of the same shooter's last shot.
	public class Missile_FENRATRA
	{
		public enum ArrayType
		{
			PartialSpace,
		}

		public class MissileType
		{
			public ArrayType Array;
			public float Horizon;
			public float Space;
			public int Count;

			public MissileType(ArrayType p_array, float p_horizon, float p_space, int p_count)
			{
				Array = p_array;
				Horizon = p_horizon;
				Space = p_space;
				Count = p_count;
			}
		}

		private const float HitDistance = 2.0f;
		private const float HitHorizon = 0.1f;
		private const float SteerSpeed = 1.0f;

		private static List<Missile_FENRATRA> m_List = new List<Missile_FENRATRA>();
		private static Dictionary<Transform, float> m_Dict_Last = new Dictionary<Transform, float>(); // last shot of each shooter

		private RouteData_FENRATRA.MoveParam m_MP = new RouteData_FENRATRA.MoveParam();
		private CarMove_FENRATRA m_Shooter;
		private float m_Horizon;
		private float m_Life;
		private float m_Speed;
		private bool m_Drop;
		private bool m_Steer;

		public static Missile_FENRATRA Create(RouteData_FENRATRA.MoveParam p_src, Transform p_tf, float p_horizon, float p_life, bool p_drop, MissileType p_type)
		{
			if (null == p_src || null == p_src.Route)
			{
				return null;
			}
			float last;
			if (m_Dict_Last.TryGetValue(p_tf, out last) && Time.time - last < GameCfg_FENRATRA.Missile.CD)
			{
				return null;
			}
			// The time is stored before any missile is made, so a whole volley counts as one shot
			// for the cooldown. A Count of 0 still records the time, plays the sound and returns
			// null.
			m_Dict_Last[p_tf] = Time.time;
			CarMove_FENRATRA shooter = p_tf.GetComponent<CarMove_FENRATRA>();
			if (null == p_type)
			{
				return P_Add(p_src, shooter, p_horizon, p_life, p_drop, true);
			}
			Missile_FENRATRA first = null;
			// The volley is centred on Horizon. For example, Horizon 0, Space 0.2 and Count 3 give
			// begin -0.2 and missiles at -0.2, 0 and 0.2.
			float begin = p_type.Horizon - p_type.Space * (p_type.Count - 1) / 2;
			for (int i = 0; i < p_type.Count; i++)
			{
				Missile_FENRATRA one = P_Add(p_src, shooter, begin + p_type.Space * i, p_life, p_drop, false);
				if (null == first)
				{
					first = one;
				}
			}
			// One sound per volley. A single steering missile plays its sound in P_Add instead.
			SoundMgr_FENRATRA.playSE("missile");
			return first;
		}

		private static Missile_FENRATRA P_Add(RouteData_FENRATRA.MoveParam p_src, CarMove_FENRATRA p_shooter, float p_horizon, float p_life, bool p_drop, bool p_steer)
		{
			Missile_FENRATRA one = new Missile_FENRATRA();
			RouteData_FENRATRA.MoveParam mp = one.m_MP;
			mp.Route = p_src.Route;
			mp.Node = p_src.Node;
			mp.NextNode = p_src.NextNode;
			mp.LastNode = p_src.LastNode;
			mp.Ratio = p_src.Ratio;
			mp.Distance_All = p_src.Distance_All;
			mp.Position = p_src.Position;
			mp.Angle = p_src.Angle;
			mp.Round = p_src.Round;
			one.m_Shooter = p_shooter;
			// Lateral place as a fraction of the road width. Volley members past an edge are piled
			// on that edge.
			one.m_Horizon = Mathf.Clamp(p_horizon, -0.5f, 0.5f);
			one.m_Life = p_life;
			one.m_Drop = p_drop;
			one.m_Steer = p_steer;
			// km/h to per-second units, for example 180 / 3.6 = 50, before the shooter's speed is
			// added.
			one.m_Speed = GameCfg_FENRATRA.Missile.Speed / 3.6f;
			if (null != p_shooter)
			{
				one.m_Speed += p_shooter.Speed;
			}
			m_List.Add(one);
			if (p_steer)
			{
				SoundMgr_FENRATRA.playSE("missile");
			}
			return one;
		}

		public static void Framemove()
		{
			// Walks backwards so that RemoveAt does not skip the next missile.
			for (int i = m_List.Count - 1; i >= 0; i--)
			{
				if (!m_List[i].P_Framemove())
				{
					m_List.RemoveAt(i);
				}
			}
		}

		public static void Cleanup()
		{
			m_List.Clear();
			m_Dict_Last.Clear();
		}

		// false when the missile is over (life out or hit).
		private bool P_Framemove()
		{
			float dt = Time.deltaTime;
			m_Life -= dt;
			if (m_Life <= 0)
			{
				return false;
			}
			// A paused frame (dt 0) keeps the missile alive without moving it or testing hits.
			if (dt <= 0)
			{
				return true;
			}
			// Distances before and after this frame's move bound the hit window, so a fast missile
			// cannot pass a car between two frames.
			float from = m_MP.Distance_All;
			m_MP.Distance = m_Speed * dt;
			m_MP.Route.Sampled.getPosition_byDistance(m_MP, m_Horizon, m_MP.Route.Config.RoadWidth);
			float to = m_MP.Distance_All;

			Car_FENRATRA[] cars = Car_FENRATRA.Ary_Cars;
			if (null == cars)
			{
				return true;
			}
			CarMove_FENRATRA target = null;
			float best = float.MaxValue;
			for (int i = 0; i < cars.Length; i++)
			{
				if (null == cars[i] || null == cars[i].CM || cars[i].CM == m_Shooter)
				{
					continue;
				}
				CarMove_FENRATRA cm = cars[i].CM;
				float dist = cm.MP_Car.Distance_All;
				// For example, from 100 and to 103 hit any car between 98 and 105 that is within
				// HitHorizon across the road.
				if (dist >= from - HitDistance && dist <= to + HitDistance && Mathf.Abs(cm.Horizon - m_Horizon) <= HitHorizon)
				{
					P_Hit(cm);
					return false;
				}
				// Only cars ahead of the new place can become the steering target; the nearest one
				// wins.
				if (dist > to && dist - to < best)
				{
					best = dist - to;
					target = cm;
				}
			}
			if (m_Steer && null != target)
			{
				// Turns at most SteerSpeed * dt across per frame; at 60 fps that is 1/60 of the
				// road width.
				m_Horizon = m_Horizon + Mathf.Clamp(target.Horizon - m_Horizon, -(SteerSpeed * dt), SteerSpeed * dt);
			}
			return true;
		}

		private void P_Hit(CarMove_FENRATRA p_cm)
		{
			// A shielded car takes no effect, but the missile still ends, because P_Framemove
			// returns false after P_Hit.
			if (p_cm.Shield.Enable)
			{
				return;
			}
			p_cm.CarMissiled();
			p_cm.Slowdown(p_cm.Speed_Basic.Top * 0.5f, p_cm.Speed_Basic.Top, true);
			if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Shoot && !p_cm.isUser)
			{
				Shoot_FENRATRA.GameAI.energy--;
				Shoot_FENRATRA.AIShootedTimes++;
			}
		}
	}
}
