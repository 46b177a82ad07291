using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	// A car's shield item: on for car/shield seconds (config) once enabled; a shielded car is not hit by missiles.
	public class CarShield_FENRATRA
	{
		// The shields of the race's cars (emptied when the race ends).
		private static List<CarShield_FENRATRA> m_List = new List<CarShield_FENRATRA>();

		private Transform m_TF;
		private CarParam_FENRATRA m_Param;
		private bool m_isUser;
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
					// Enabling again while already on restarts the full time. Disabling keeps the
					// time left, and the next enable overwrites it.
					m_Time = m_Param.Shield_Time;
				}
			}
		}

		public void Init(Transform p_tf, CarParam_FENRATRA p_param, bool p_isUser)
		{
			m_TF = p_tf;
			m_Param = p_param;
			m_isUser = p_isUser;
			// Each Init call adds the shield to the static list, so calling it twice lists the
			// shield twice.
			m_List.Add(this);
		}

		public void Framemove()
		{
			if (!m_Enable)
			{
				return;
			}
			m_Time -= Time.deltaTime;
			if (m_Time <= 0)
			{
				m_Enable = false;
			}
		}

		public static void Cleanup()
		{
			for (int i = 0; i < m_List.Count; i++)
			{
				// Every listed shield is switched off before the list is cleared.
				m_List[i].m_Enable = false;
				m_List[i].m_TF = null;
			}
			m_List.Clear();
		}
	}
}
