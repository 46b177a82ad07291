using UnityEngine;

namespace FENRATRA
{
	// The effect of a pickup or a hit on a car: it switches its object off when done (Life s after it was switched on),
	// so that CarCollision_FENRATRA finds it idle and plays it again (FX_Mgr.replayFX).
	public class FX_Bonus : MonoBehaviour
	{
		private const float Life = 1f;

		private float m_Time;

		private void OnEnable()
		{
			m_Time = 0f;
		}

		private void Update()
		{
			m_Time += Time.deltaTime;
			if (m_Time >= Life)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
