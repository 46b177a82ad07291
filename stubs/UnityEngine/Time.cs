// Stand-in for UnityEngine.Time (Unity 4): a game clock advanced only by Host.Frame (never the wall clock),
// so runs repeat. time/deltaTime follow timeScale; realtimeSinceStartup does not.
namespace UnityEngine
{
	public static class Time
	{
		private static double m_Time;
		private static double m_FixedTime;
		private static double m_Realtime;
		private static float m_DeltaTime;
		private static bool m_InFixed;
		private static int m_FrameCount;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		// Inside FixedUpdate these are the fixed step's, as in Unity.
		public static float time { get { return (float)(m_InFixed ? m_FixedTime : m_Time); } }
		public static float deltaTime { get { return m_InFixed ? fixedDeltaTime : m_DeltaTime; } }

		public static float realtimeSinceStartup { get { return (float)m_Realtime; } }
		public static int frameCount { get { return m_FrameCount; } }

		internal static void P_Advance(float p_frameTime)
		{
			m_FrameCount++;
			m_DeltaTime = p_frameTime * timeScale;
			m_Time += m_DeltaTime;
			m_Realtime += p_frameTime;
		}

		// One more FixedUpdate step while the fixed clock is behind the game clock.
		internal static bool P_StepFixed()
		{
			if (fixedDeltaTime > 0f && m_FixedTime + fixedDeltaTime <= m_Time)
			{
				m_FixedTime += fixedDeltaTime;
				m_InFixed = true;
				return true;
			}
			m_InFixed = false;
			return false;
		}

		internal static void P_Reset()
		{
			m_Time = 0;
			m_FixedTime = 0;
			m_Realtime = 0;
			m_DeltaTime = 0f;
			m_InFixed = false;
			m_FrameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
