using UnityEngine;

namespace QUALARA
{
	// GameObject helpers: create, find, destroy, walk a transform tree, quad UVs, loading from Resources.
	public class GO_QUALARA
	{
		public class Delegate
		{
			// Called for each transform of a walk; false stops the whole walk.
			public delegate bool D_Node_TF(Transform p_tf);
			public delegate bool D_Node_TF_UD(Transform p_tf, object p_ud);
		}

		// A new GameObject under p_parent (or at the root), at the parent's origin, unrotated, unscaled.
		public static Transform New(string p_name, Transform p_parent = null)
		{
			Transform tf = new GameObject(p_name).transform;
			if (null != p_parent)
			{
				// The parent is set before the local values, so they apply relative to the parent
				// rather than the world.
				tf.parent = p_parent;
			}
			tf.localPosition = Vector3.zero;
			tf.localRotation = Quaternion.identity;
			tf.localScale = Vector3.one;
			return tf;
		}

		// GameObject.Find: a name, a path "a/b" or a root path "/a/b" (active objects only); null if absent.
		public static Transform Find(string p_path)
		{
			GameObject go = GameObject.Find(p_path);
			if (null == go)
			{
				return null;
			}
			return go.transform;
		}

		public static GameObject Find_GO(string p_path)
		{
			return GameObject.Find(p_path);
		}

		// Destroys the object found at p_path at once: the callers create a new one under the same name right after.
		public static void Destroy(string p_path)
		{
			GameObject go = GameObject.Find(p_path);
			if (null != go)
			{
				Object.DestroyImmediate(go);
			}
		}

		// Destroys the GameObject of p_tf.
		public static void Destroy(Transform p_tf)
		{
			if (null != p_tf)
			{
				// Object.Destroy waits until the end of the frame, so the object can still be
				// found this frame.
				Object.Destroy(p_tf.gameObject);
			}
		}

		// Destroys a GameObject, a component, a material, a texture...; null is ignored.
		public static void Destroy(Object p_obj)
		{
			if (null != p_obj)
			{
				Object.Destroy(p_obj);
			}
		}

		// Destroys at once the children of the object found at p_path, and gives that object (null if absent).
		public static Transform destroyChildren(string p_path)
		{
			Transform tf = Find(p_path);
			destroyChildren(tf);
			return tf;
		}

		public static void destroyChildren(Transform p_tf)
		{
			if (null == p_tf)
			{
				return;
			}
			// Going from the last child backward keeps the remaining indices valid as children
			// disappear.
			for (int i = p_tf.childCount - 1; i >= 0; i--)
			{
				Object.DestroyImmediate(p_tf.GetChild(i).gameObject);
			}
		}

		// The mesh of p_tf's MeshFilter (its own instance); null if it has none.
		public static Mesh getMesh(Transform p_tf)
		{
			if (null == p_tf)
			{
				return null;
			}
			MeshFilter mf = p_tf.GetComponent<MeshFilter>();
			if (null == mf)
			{
				return null;
			}
			return mf.mesh;
		}

		// Sets the UVs of a 4-vertex quad: u from p_u0 (left) to p_u1 (right), v from p_v0 (bottom) to p_v1 (top).
		// p_u3d: the vertices are in Geometry_QUALARA's order (LT, LB, RB, RT); else in the imported quads' order (LT, RT, RB, LB).
		public static void setQuadUV(Mesh p_mesh, float p_u0, float p_u1, float p_v0, float p_v1, bool p_u3d)
		{
			if (null == p_mesh)
			{
				return;
			}
			Vector2[] uv = new Vector2[4];
			if (p_u3d)
			{
				uv[0] = new Vector2(p_u0, p_v1);
				uv[1] = new Vector2(p_u0, p_v0);
				uv[2] = new Vector2(p_u1, p_v0);
				uv[3] = new Vector2(p_u1, p_v1);
			}
			else
			{
				uv[0] = new Vector2(p_u0, p_v1);
				uv[1] = new Vector2(p_u1, p_v1);
				uv[2] = new Vector2(p_u1, p_v0);
				uv[3] = new Vector2(p_u0, p_v0);
			}
			p_mesh.uv = uv;
		}

		// Calls p_cb for p_root and every transform below it (depth first, parents before children) until p_cb gives false.
		public static void Traversal_TF(Transform p_root, Delegate.D_Node_TF p_cb)
		{
			P_Traversal(p_root, p_cb);
		}

		public static void Traversal_TF(Transform p_root, Delegate.D_Node_TF_UD p_cb, object p_ud)
		{
			// The user data is captured by the lambda, so both overloads share one walk.
			P_Traversal(p_root, delegate(Transform p_tf) { return p_cb(p_tf, p_ud); });
		}

		private static bool P_Traversal(Transform p_tf, Delegate.D_Node_TF p_cb)
		{
			if (null == p_tf)
			{
				// A null node counts as an empty subtree, not as a stop.
				return true;
			}
			if (!p_cb(p_tf))
			{
				return false;
			}
			for (int i = 0; i < p_tf.childCount; i++)
			{
				if (!P_Traversal(p_tf.GetChild(i), p_cb))
				{
					return false;
				}
			}
			return true;
		}

		// An instance of the main object of the asset bundle kept in Resources at p_path (a TextAsset of the bundle's bytes);
		// p_ab gets the bundle, which the caller unloads. (The engine stand-in's bundle is a blank placeholder.)
		public static GameObject LoadAB_fromResources(string p_path, ref AssetBundle p_ab)
		{
			TextAsset ta = Resources.Load<TextAsset>(p_path);
			// A missing TextAsset gives the bundle empty bytes instead of null bytes.
			p_ab = AssetBundle.CreateFromMemoryImmediate(null == ta ? new byte[0] : ta.bytes);
			return (GameObject)Object.Instantiate(p_ab.mainAsset);
		}

		// An instance of the prefab p_dir + p_name from Resources, named p_name (an empty GameObject if the prefab is missing).
		public static void Load_fromPrefab(string p_dir, string p_name)
		{
			GameObject prefab = Resources.Load<GameObject>(p_dir + p_name);
			GameObject go = null == prefab ? new GameObject() : (GameObject)Object.Instantiate(prefab);
			// Named after Instantiate, which would otherwise add "(Clone)".
			go.name = p_name;
		}
	}
}
