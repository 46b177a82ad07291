namespace FENRATRA
{
	// Knockout clock: the race time (seconds since GO) of the next knockout.
	// The gaps between knockouts are GameCfg rule/knockout/time_0..time_5 (the last one repeats).
	public class Rule_Knockout_Timer_FENRATRA
	{
		private static int m_Index;

		public static float Time_Limit;

		public static void Reset()
		{
			m_Index = 0;
			// Ary_Time needs at least one entry.
			Time_Limit = GameCfg_FENRATRA.Rule.Knockout.Ary_Time[0];
		}

		// A car was knocked out: the clock runs to the next knockout.
		public static void Next()
		{
			float[] ary = GameCfg_FENRATRA.Rule.Knockout.Ary_Time;
			if (m_Index < ary.Length - 1)
			{
				m_Index++;
			}
			// Gaps add up: times 60, 30 give knockouts at 60, 90, 120 and so on.
			Time_Limit += ary[m_Index];
		}
	}
}
