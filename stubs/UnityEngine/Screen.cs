// Stand-in for UnityEngine.Screen (Unity 4): the size of the screen the game draws on; 1920x1080 unless
// SetResolution changes it.
namespace UnityEngine
{
	public static class Screen
	{
		private static int m_Width = 1920;
		private static int m_Height = 1080;

		public static int width { get { return m_Width; } }
		public static int height { get { return m_Height; } }

		// What a phone of that size reports.
		public static float dpi { get { return 320f; } }

		public static void SetResolution(int p_width, int p_height, bool p_fullscreen)
		{
			m_Width = p_width;
			m_Height = p_height;
		}

		internal static void P_Reset()
		{
			m_Width = 1920;
			m_Height = 1080;
		}
	}
}
