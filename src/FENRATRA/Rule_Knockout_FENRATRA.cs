using System.Collections.Generic;
using UnityEngine;

namespace FENRATRA
{
	// Knockout race: each time the knockout clock (Rule_Knockout_Timer_FENRATRA) runs out, the last car still
	// in the race is out. The race is over when the user is out or is the only car left.
	public class Rule_Knockout_FENRATRA
	{
		private static List<Car_FENRATRA> m_List_In = new List<Car_FENRATRA>();
		private static bool m_Prepared;
		private static bool m_UserOut;

		// Starts the knockouts with every car of the race.
		public static void Prepare()
		{
			m_List_In.Clear();
			m_List_In.AddRange(Car_FENRATRA.Ary_Cars);
			// Empty car slots are dropped, so the distance comparison never meets null.
			m_List_In.RemoveAll(delegate(Car_FENRATRA p_car) { return null == p_car; });
			m_UserOut = false;
			m_Prepared = true;
		}

		// Knocks out the last car when the clock has run out; true when the race is over.
		public static bool Check()
		{
			if (!m_Prepared)
			{
				return false;
			}
			// At most one knockout per call, even if several limits have passed, and none once one
			// car is left.
			if (Time.time - Game_FENRATRA.Time_GameBegin >= Rule_Knockout_Timer_FENRATRA.Time_Limit && m_List_In.Count > 1)
			{
				P_KnockoutLast();
				Rule_Knockout_Timer_FENRATRA.Next();
			}
			return m_UserOut || m_List_In.Count <= 1;
		}

		public static void Term()
		{
			m_List_In.Clear();
			m_Prepared = false;
			m_UserOut = false;
		}

		private static void P_KnockoutLast()
		{
			// Called only with two or more cars. On equal distances the earlier car in the list is
			// the one out.
			Car_FENRATRA last = m_List_In[0];
			for (int i = 1; i < m_List_In.Count; i++)
			{
				if (m_List_In[i].CM.MP_Car.Distance_All < last.CM.MP_Car.Distance_All)
				{
					last = m_List_In[i];
				}
			}
			m_List_In.Remove(last);
			Debug_FENRATRA.Log("Knockout: car " + last.CM.CarNumber);
			if (last.CM == CarMove_FENRATRA.User)
			{
				m_UserOut = true;
				// The user's car stays active; Check then reports the race over.
				return;
			}
			// An AI that is out leaves the track: it stops, and no collision test sees it any more.
			last.CM.Impact.Invincible = float.MaxValue;
			last.gameObject.SetActive(false);
		}
	}
}
