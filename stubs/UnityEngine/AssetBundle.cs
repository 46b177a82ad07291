// Stand-in for UnityEngine.AssetBundle (Unity 4): the bundle's main asset is a blank placeholder GameObject
// kept out of the scene (a template to Instantiate). A placeholder bundle's bytes may list, one a line, the
// paths of the nodes the code looks up ("star_1", "body/light_01"): then the root and each node is a blank quad.
using System;
using System.Text;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		GameObject m_Main;
		string[] m_Nodes;

		AssetBundle()
		{
		}

		public static AssetBundle CreateFromMemoryImmediate(byte[] p_binary)
		{
			AssetBundle ab = new AssetBundle();
			ab.m_Nodes = Encoding.UTF8.GetString(p_binary).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			return ab;
		}

		static void P_Quad(GameObject p_go)
		{
			Mesh mesh = new Mesh();
			mesh.vertices = new[] { new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, -0.5f, 0) };
			mesh.uv = new[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) };
			mesh.triangles = new[] { 0, 1, 2, 0, 2, 3 };
			p_go.AddComponent<MeshFilter>().sharedMesh = mesh;
			p_go.AddComponent<MeshRenderer>();
		}

		public Object mainAsset
		{
			get
			{
				if (m_Main == null)
				{
					m_Main = new GameObject("mainAsset");
					m_Main.P_MakeAsset();
					if (m_Nodes.Length > 0)
					{
						P_Quad(m_Main);
					}
					foreach (string path in m_Nodes)
					{
						Transform parent = m_Main.transform;
						foreach (string name in path.Trim().Split('/'))
						{
							Transform tf = parent.Find(name);
							if (tf == null)
							{
								tf = new GameObject(name).transform;
								tf.parent = parent;
								P_Quad(tf.gameObject);
							}
							parent = tf;
						}
					}
				}
				return m_Main;
			}
		}

		// true: the assets loaded from the bundle are destroyed too.
		public void Unload(bool p_unloadAllLoadedObjects)
		{
			if (p_unloadAllLoadedObjects && m_Main != null)
			{
				DestroyImmediate(m_Main);
			}
			m_Main = null;
		}
	}
}
