// Stand-in for UnityEngine.Application (Unity 4): LoadLevel through the scenes the host registered
// (Host.RegisterScene), done at the end of the frame; Quit sets Host.QuitRequested; the rest is stored.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android = 11,
	}

	public static class Application
	{
		internal static string m_LoadedLevelName = string.Empty;

		public static bool runInBackground;
		public static int targetFrameRate = -1;

		public static string loadedLevelName { get { return m_LoadedLevelName; } }

		// The stand-in plays the game as the Android build does.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static string dataPath { get { return Host.DataRoot; } }

		// At the end of this frame: see Host.LoadScene.
		public static void LoadLevel(string p_name)
		{
			Host.m_PendingLevel = p_name;
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
		}

		internal static void P_Reset()
		{
			m_LoadedLevelName = string.Empty;
			runInBackground = false;
			targetFrameRate = -1;
		}
	}
}
