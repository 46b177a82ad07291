using UnityEngine;

namespace FENRATRA
{
	// A car's stealth item: on for car/stealth seconds (config) once enabled; the car then passes through
	// the others and dashes on each touch (CarCollision_FENRATRA).
	public class CarStealth_FENRATRA
	{
		private CarMove_FENRATRA m_CM;
		private CarParam_FENRATRA m_Param;
		private bool m_Enable;
		private float m_Time;

		public bool Enable
		{
			get { return m_Enable; }
			set
			{
				m_Enable = value;
				if (value)
				{
					// Enabling again while already on restarts the full time.
					m_Time = m_Param.Stealth_Time;
				}
			}
		}

		public void Init(CarMove_FENRATRA p_cm, CarParam_FENRATRA p_param)
		{
			m_CM = p_cm;
			m_Param = p_param;
		}

		public void Framemove()
		{
			if (!m_Enable)
			{
				return;
			}
			// The time runs down only while the item is enabled.
			m_Time -= Time.deltaTime;
			if (m_Time <= 0)
			{
				m_Enable = false;
			}
		}
	}
}
