using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	// Effects: a copy of the prefab FENRATRA/Prefab/FX/<name> under a parent (a bare particle system of that name
	// when the prefab is missing: an effect only shows), with an optional behaviour added.
	public class FX_Mgr
	{
		public const string Dir = "FENRATRA/Prefab/FX/";

		// The level-up effect on the main screen's character, and its place under /Role_UI/Locator.
		public static string LevelUpName = "fx_levelup";
		public static Vector3 fx_levelupMain = Vector3.zero;

		// Every effect played, for Cleanup.
		private static List<Transform> m_List = new List<Transform>();

		public static Transform playFX(System.Type p_type, string p_name, Transform p_parent, Vector3 p_pos)
		{
			GameObject prefab = Resources.Load<GameObject>(Dir + p_name);
			// Without a prefab, a bare object with a particle system stands in, so callers always
			// get a Transform back.
			GameObject go = null != prefab ? Object.Instantiate<GameObject>(prefab) : new GameObject();
			if (null == prefab)
			{
				go.AddComponent<ParticleSystem>();
			}
			go.name = p_name;
			// With no behaviour added, the effect stays until Cleanup or until its parent is
			// destroyed.
			if (null != p_type)
			{
				go.AddComponent(p_type);
			}
			Transform tf = go.transform;
			// The parent is set before localPosition, so p_pos is relative to p_parent, or world
			// space when p_parent is null.
			tf.parent = p_parent;
			tf.localPosition = p_pos;
			m_List.Add(tf);
			return tf;
		}

		// Plays a kept effect again at p_pos.
		public static void replayFX(Transform p_tf, Vector3 p_pos)
		{
			p_tf.localPosition = p_pos;
			// Off then on, even when already active, so OnEnable runs and the FX_AutoDeactive
			// timer restarts.
			p_tf.gameObject.SetActive(false);
			p_tf.gameObject.SetActive(true);
		}

		// Destroys the effects still there (end of a race).
		public static void Cleanup()
		{
			for (int i = 0; i < m_List.Count; i++)
			{
				if (null != m_List[i])
				{
					Object.Destroy(m_List[i].gameObject);
				}
			}
			// The list is emptied even for entries already destroyed, so the next race starts with
			// none.
			m_List.Clear();
		}
	}
}
