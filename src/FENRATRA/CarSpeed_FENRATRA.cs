using UnityEngine;

namespace FENRATRA
{
	// One speed of a car (m/s): the basic speed, or the boost speed added on top of it.
	// Basic: while Enable, Value goes toward Top by Acceler each second.
	// Boost: Enable starts a boost of Boost_Time (Dash_Time for isDash, DashSkid_Time for isDashSkid) seconds,
	// Value rises to Top (game: car/boost_add, in km/h, when Top is not set); then Value falls back to 0 within a second.
	// Slowdown(min, dec) pulls Value down to min by dec each second; with AutoDisable the speed is then disabled.
	public class CarSpeed_FENRATRA
	{
		private bool m_isBoost;
		private bool m_Enable;
		private bool m_Slowing;
		private float m_Min;
		private float m_Dec;
		private float m_Time;

		public float Value;
		public float Top;
		public float Acceler;
		public bool AutoDisable;
		public bool isDash;
		public bool isDashSkid;
		public bool isNormalBoost;
		public Transform TF_Car;

		public CarSpeed_FENRATRA(bool p_boost, bool p_enable, bool p_autoDisable)
		{
			m_isBoost = p_boost;
			m_Enable = p_enable;
			AutoDisable = p_autoDisable;
		}

		public bool Enable
		{
			get { return m_Enable; }
			set
			{
				m_Enable = value;
				if (value && m_isBoost)
				{
					if (isDashSkid)
					{
						m_Time = GameCfg_FENRATRA.Car.DashSkid_Time;
					}
					else if (isDash)
					{
						m_Time = GameCfg_FENRATRA.Car.Dash_Time;
					}
					else
					{
						m_Time = GameCfg_FENRATRA.Car.Boost_Time;
					}
				}
			}
		}

		public void Framemove()
		{
			float dt = Time.deltaTime;
			if (m_Slowing)
			{
				// Mathf.Max stops Value from going below min on a long frame.
				Value = Mathf.Max(m_Min, Value - m_Dec * dt);
				if (Value <= m_Min)
				{
					m_Slowing = false;
					if (AutoDisable)
					{
						m_Enable = false;
					}
				}
				// While slowing, acceleration and boost are both paused, and the boost's time does
				// not run down.
				return;
			}
			if (!m_isBoost)
			{
				if (m_Enable)
				{
					// The step is limited to Acceler*dt either way, so Value also falls toward a
					// lowered Top. E.g. Top 30, Value 20, Acceler 5, dt 0.1 gives 20.5.
					Value = Value + Mathf.Clamp(Top - Value, -(Acceler * dt), Acceler * dt);
				}
				return;
			}
			float top = Top;
			// A Top of 0 means unset. E.g. a Boost_Add of 72 km/h gives 20 m/s.
			if (0 == top)
			{
				top = GameCfg_FENRATRA.Car.Boost_Add / 3.6f;
			}
			if (m_Enable)
			{
				Value = top;
				m_Time -= dt;
				// Without AutoDisable the boost stays on after its time, and m_Time keeps going
				// negative.
				if (m_Time <= 0 && AutoDisable)
				{
					m_Enable = false;
					isDash = false;
					isDashSkid = false;
					isNormalBoost = false;
				}
			}
			else
			{
				// Value falls by top per second, so from top it reaches 0 in one second.
				Value = Value + Mathf.Clamp(0 - Value, -(top * dt), top * dt);
			}
		}

		public void Slowdown(float p_min, float p_dec)
		{
			// A speed already at or below min is not slowed, and any earlier min and dec are kept.
			if (Value <= p_min)
			{
				return;
			}
			m_Min = p_min;
			m_Dec = p_dec;
			m_Slowing = true;
		}

		public void Clear()
		{
			Value = 0;
			m_Enable = false;
			m_Slowing = false;
			isDash = false;
			isDashSkid = false;
			isNormalBoost = false;
		}
	}
}
