namespace FENRATRA
{
	// The curve markers of the stage (Stage_FENRATRA.P_Load_Curve), and which one a car crosses in a move.
	// No curve file loaded: no markers, nothing is crossed.
	public class CurveMgr_FENRATRA
	{
		private static Curve_Enter_FENRATRA[]	m_Ary_Enter;
		private static Curve_Exit_FENRATRA[]	m_Ary_Exit;

		public static void setEnter(Curve_Enter_FENRATRA[] p_ary)
		{
			m_Ary_Enter = p_ary;
		}

		public static void setExit(Curve_Exit_FENRATRA[] p_ary)
		{
			m_Ary_Exit = p_ary;
		}

		// The entry marker passed when a car moves from p_from to p_to (distances over all laps), or null.
		public static Curve_Enter_FENRATRA checkEnter(float p_from, float p_to)
		{
			if (null == m_Ary_Enter)
			{
				return null;
			}
			for (int i = 0; i < m_Ary_Enter.Length; i++)
			{
				Curve_Enter_FENRATRA ce = m_Ary_Enter[i];
				// The first marker crossed in array order is returned, so a move past two markers
				// reports only one.
				if (null != ce && P_isCrossed(ce.Distance, p_from, p_to))
				{
					return ce;
				}
			}
			return null;
		}

		// The exit marker passed when a car moves from p_from to p_to (distances over all laps), or null.
		public static Curve_Exit_FENRATRA checkExit(float p_from, float p_to)
		{
			if (null == m_Ary_Exit)
			{
				return null;
			}
			for (int i = 0; i < m_Ary_Exit.Length; i++)
			{
				Curve_Exit_FENRATRA cx = m_Ary_Exit[i];
				if (null != cx && P_isCrossed(cx.Distance, p_from, p_to))
				{
					return cx;
				}
			}
			return null;
		}

		// True when the ring distance p_dist lies in (p_from, p_to], on whatever lap.
		private static bool P_isCrossed(float p_dist, float p_from, float p_to)
		{
			float ring = Route_FENRATRA.DefaultData.Sampled.RingLength;
			// With no ring, or no forward move, nothing is crossed.
			if (ring <= 0 || p_to <= p_from)
			{
				return false;
			}
			// The marker is placed on the lap p_from is on, or on the next lap if it lies at or
			// behind p_from. E.g. with ring 1000, from 1950, to 2100 and marker 20: 1020 <= 1950,
			// so it becomes 2020, which is crossed.
			float d = (int)(p_from / ring) * ring + p_dist;
			if (d <= p_from)
			{
				d += ring;
			}
			return d <= p_to;
		}
	}
}
