namespace FENRATRA
{
	// The screen effects of the race (their prefab "/FX_Screen" is loaded by Game_FENRATRA before Attach): the speed
	// lines (normal driving, boost, and the kinds 1..6: speed levels 1..4, dash 5, drift dash 6) and the win effect.
	// Nothing is drawn: it keeps what is shown.
	public class FX_Screen
	{
		// The kind of speed lines shown, 0 for none.
		private static int m_SpeedLine;

		public static bool Disp_SpeedLine_Normal { get; set; }
		public static bool Disp_SpeedLine_Advanced { get; set; }
		public static bool Disp_Win { get; set; }

		public static void Attach()
		{
			// Only the kind and Disp_Win are reset; Disp_SpeedLine_Normal and
			// Disp_SpeedLine_Advanced keep their last value.
			m_SpeedLine = 0;
			Disp_Win = false;
		}

		public static void Disp_SpeedLine(int p_type)
		{
			// Stored as given; p_type is not checked against the kinds 1..6.
			m_SpeedLine = p_type;
		}

		public static void Dis_SpeedLine_Disappear()
		{
			m_SpeedLine = 0;
		}
	}
}
