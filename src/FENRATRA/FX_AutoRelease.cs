using UnityEngine;

namespace FENRATRA
{
	// An effect played once and thrown away: its object is destroyed Life s after it started.
	// Type is the effect's name (its prefab under FX_Mgr.Dir).
	public class FX_AutoRelease : MonoBehaviour
	{
		private const float Life = 1f;

		public string Type;

		private float m_Time;

		private void Update()
		{
			// The timer is not reset on enable; it counts only the frames this object is active.
			m_Time += Time.deltaTime;
			if (m_Time >= Life)
			{
				// FX_Mgr still lists this object; a destroyed object compares equal to null in
				// Unity, so Cleanup skips it.
				Destroy(gameObject);
			}
		}
	}
}
