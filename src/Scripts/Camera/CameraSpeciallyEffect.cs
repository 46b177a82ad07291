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

		// The tutorial asked for a missile at the user.
		private bool m_TutorialShootUser;

		public static CameraSpeciallyEffect GetInstance()
		{
			return m_Instance;
		}

		public void StartTutorialShootUser()
		{
			m_TutorialShootUser = true;
		}

		void Awake()
		{
			m_Instance = this;
		}

		void OnDestroy()
		{
			if (this == m_Instance)
			{
				m_Instance = null;
			}
		}
	}
}
