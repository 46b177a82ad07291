using UnityEngine;

namespace FENRATRA
{
	// An effect played once and kept: it switches its object off when done (Life s after it was switched on),
	// and FX_Mgr.replayFX switches it on again.
	public class FX_AutoDeactive : MonoBehaviour
	{
		private const float Life = 1f;

		private float m_Time;

		private void OnEnable()
		{
			// Reset on every enable, so an effect switched off and on again by replayFX runs its
			// whole Life again.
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
