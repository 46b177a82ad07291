using UnityEngine;

namespace FENRATRA
{
	// The race camera's effects for missiles (the AI's missile attack, the tutorial's shot at the user).
	// Nothing is drawn: it keeps the requested state.
	public class CameraSpeciallyEffect : MonoBehaviour
	{
		private static CameraSpeciallyEffect m_Instance;

		// The AI may fire missiles.
		public static bool StartAIMissile { get; set; }

		// The camera spins the user's car after a missile hit (CarMove_FENRATRA then leaves the car's turn alone).
		public static bool missiledRotateEnable { get; set; }

		// The AI's missiles held while the race is paused.
		private static bool m_PausedAIMissile;

		// The tutorial asked for a missile at the user.
		private bool m_TutorialShootUser;

		public static CameraSpeciallyEffect GetInstance()
		{
			return m_Instance;
		}

		public static void PauseMissile()
		{
			// Remembers whether missiles were on, so ContinueMissile turns them back on only in
			// that case.
			m_PausedAIMissile = StartAIMissile;
			StartAIMissile = false;
		}

		public static void ContinueMissile()
		{
			if (m_PausedAIMissile)
			{
				StartAIMissile = true;
			}
			// Cleared so that a second ContinueMissile, or one without a PauseMissile, does
			// nothing.
			m_PausedAIMissile = false;
		}

		public void StartTutorialShootUser()
		{
			m_TutorialShootUser = true;
		}

		void Awake()
		{
			// The last instance to wake wins; GetInstance returns null until then.
			m_Instance = this;
		}

		void OnDestroy()
		{
			// Clears only if this is still the registered instance, so destroying an older copy
			// leaves a newer one in place.
			if (this == m_Instance)
			{
				m_Instance = null;
			}
		}
	}
}
