// Stand-in for UnityEngine.Mesh (Unity 4): stores the vertex data; getters return copies as Unity does,
// an unset channel reads as an empty array. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		Vector2[] m_UV1 = new Vector2[0];
		Vector2[] m_UV2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
		Bounds m_Bounds;

		public Mesh()
		{
		}

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = P_Copy(value); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_Normals.Clone(); }
			// Normals, uv and colors keep an array of any length in this stub. Unity logs an error
			// and rejects such an array when its length differs from the vertex count.
			set { m_Normals = P_Copy(value); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_UV.Clone(); }
			set { m_UV = P_Copy(value); }
		}

		// Unity 4: uv1 and uv2 are the same second UV channel.
		public Vector2[] uv1
		{
			get { return (Vector2[])m_UV1.Clone(); }
			set { m_UV1 = P_Copy(value); }
		}

		public Vector2[] uv2
		{
			get { return uv1; }
			set { uv1 = value; }
		}

		public Color[] colors
		{
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = P_Copy(value); }
		}

		public Color32[] colors32
		{
			get
			{
				Color32[] ret = new Color32[m_Colors.Length];
				for (int i = 0; i < ret.Length; i++)
				{
					ret[i] = m_Colors[i];
				}
				return ret;
			}
			set
			{
				Color[] c = new Color[value == null ? 0 : value.Length];
				for (int i = 0; i < c.Length; i++)
				{
					c[i] = value[i];
				}
				m_Colors = c;
			}
		}

		// All sub-meshes' triangles one after another; setting makes one sub-mesh.
		public int[] triangles
		{
			get
			{
				List<int> all = new List<int>();
				foreach (int[] t in m_SubMeshes)
				{
					all.AddRange(t);
				}
				return all.ToArray();
			}
			// Setting triangles stores the indices as given and leaves bounds unchanged until
			// RecalculateBounds is called. Unity instead logs an error for an index past the
			// vertex array, and it recalculates bounds when triangles are assigned.
			set
			{
				m_SubMeshes = new List<int[]> { P_Copy(value) };
			}
		}

		public int subMeshCount
		{
			get { return m_SubMeshes.Count; }
			set
			{
				while (m_SubMeshes.Count < value)
				{
					m_SubMeshes.Add(new int[0]);
				}
				if (m_SubMeshes.Count > value)
				{
					m_SubMeshes.RemoveRange(value, m_SubMeshes.Count - value);
				}
			}
		}

		public Bounds bounds
		{
			get { return m_Bounds; }
			set { m_Bounds = value; }
		}

		public void SetTriangles(int[] p_triangles, int p_submesh)
		{
			if (p_submesh < 0 || p_submesh >= m_SubMeshes.Count)
			{
				Debug.LogError("Failed setting triangles. Submesh index is out of bounds.");
				return;
			}
			m_SubMeshes[p_submesh] = P_Copy(p_triangles);
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_UV = new Vector2[0];
			m_UV1 = new Vector2[0];
			m_Colors = new Color[0];
			m_SubMeshes = new List<int[]> { new int[0] };
			m_Bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			for (int i = 1; i < m_Vertices.Length; i++)
			{
				b.Encapsulate(m_Vertices[i]);
			}
			m_Bounds = b;
		}

		// Each vertex: the normalized sum of the face normals (area weighted) of its triangles.
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			int[] tri = triangles;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 a = m_Vertices[tri[i]];
				Vector3 face = Vector3.Cross(m_Vertices[tri[i + 1]] - a, m_Vertices[tri[i + 2]] - a);
				n[tri[i]] += face;
				n[tri[i + 1]] += face;
				n[tri[i + 2]] += face;
			}
			for (int i = 0; i < n.Length; i++)
			{
				n[i] = n[i].normalized;
			}
			m_Normals = n;
		}

		// mergeSubMeshes and useMatrices as Unity's defaults (true): one sub-mesh, vertices moved by each transform.
		public void CombineMeshes(CombineInstance[] p_combine)
		{
			List<Vector3> vtx = new List<Vector3>();
			List<Vector3> nrm = new List<Vector3>();
			List<Vector2> uv = new List<Vector2>();
			List<Vector2> uv1 = new List<Vector2>();
			List<Color> clr = new List<Color>();
			List<int> tri = new List<int>();
			bool hasNrm = false, hasUV = false, hasUV1 = false, hasClr = false;
			foreach (CombineInstance ci in p_combine)
			{
				if (ci.mesh == null)
				{
					continue;
				}
				hasNrm |= ci.mesh.m_Normals.Length > 0;
				hasUV |= ci.mesh.m_UV.Length > 0;
				hasUV1 |= ci.mesh.m_UV1.Length > 0;
				hasClr |= ci.mesh.m_Colors.Length > 0;
			}
			foreach (CombineInstance ci in p_combine)
			{
				Mesh m = ci.mesh;
				if (m == null)
				{
					continue;
				}
				int ofs = vtx.Count;
				int count = m.m_Vertices.Length;
				for (int i = 0; i < count; i++)
				{
					vtx.Add(ci.transform.MultiplyPoint3x4(m.m_Vertices[i]));
					if (hasNrm)
					{
						nrm.Add(i < m.m_Normals.Length ? ci.transform.MultiplyVector(m.m_Normals[i]).normalized : Vector3.zero);
					}
					if (hasUV)
					{
						uv.Add(i < m.m_UV.Length ? m.m_UV[i] : Vector2.zero);
					}
					if (hasUV1)
					{
						uv1.Add(i < m.m_UV1.Length ? m.m_UV1[i] : Vector2.zero);
					}
					if (hasClr)
					{
						clr.Add(i < m.m_Colors.Length ? m.m_Colors[i] : Color.white);
					}
				}
				if (ci.subMeshIndex >= 0 && ci.subMeshIndex < m.m_SubMeshes.Count)
				{
					foreach (int t in m.m_SubMeshes[ci.subMeshIndex])
					{
						tri.Add(t + ofs);
					}
				}
			}
			m_Vertices = vtx.ToArray();
			m_Normals = nrm.ToArray();
			m_UV = uv.ToArray();
			m_UV1 = uv1.ToArray();
			m_Colors = clr.ToArray();
			m_SubMeshes = new List<int[]> { tri.ToArray() };
			RecalculateBounds();
		}

		// The copy that MeshFilter.mesh makes of a shared mesh.
		internal Mesh P_Clone()
		{
			Mesh m = new Mesh();
			m.m_Vertices = m_Vertices;
			m.m_Normals = m_Normals;
			m.m_UV = m_UV;
			m.m_UV1 = m_UV1;
			m.m_Colors = m_Colors;
			m.m_SubMeshes = new List<int[]>(m_SubMeshes);
			m.m_Bounds = m_Bounds;
			return m;
		}

		static T[] P_Copy<T>(T[] p_ary)
		{
			return p_ary == null ? new T[0] : (T[])p_ary.Clone();
		}
	}
}
