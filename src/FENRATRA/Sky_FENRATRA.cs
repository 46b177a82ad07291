using UnityEngine;
using QUALARA;

namespace FENRATRA
{
	// The sky box model: a copy of the prefab <dir>/<id> (null when there is none), one at a time.
	public class Sky_FENRATRA
	{
		private static Transform m_TF;

		public static Transform Load(Transform p_parent, string p_id, string p_dir)
		{
			// Cleans up first, so a missing prefab also leaves no sky at all.
			Cleanup();
			GameObject prefab = Resources.Load<GameObject>(p_dir + "/" + p_id);
			if (null == prefab)
			{
				return null;
			}
			// The copy is kept so that the next Load or Cleanup destroys it.
			m_TF = Object.Instantiate<GameObject>(prefab).transform;
			m_TF.parent = p_parent;
			return m_TF;
		}

		public static void Cleanup()
		{
			if (null != m_TF)
			{
				GO_QUALARA.Destroy(m_TF.gameObject);
				m_TF = null;
			}
		}
	}
}
