// Stand-in for UnityEngine.MeshFilter (Unity 4): holds the mesh. Reading .mesh the first time makes
// this object's own copy of the shared mesh (named "<name> Instance"), which then is the shared mesh too.
using System;

namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		[SerializeField]
		Mesh m_Mesh;
		Mesh m_Instance;

		public MeshFilter()
		{
		}

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
				{
					return null;
				}
				if (!ReferenceEquals(m_Mesh, m_Instance))
				{
					Mesh inst = m_Mesh.P_Clone();
					inst.name = m_Mesh.name + " Instance";
					m_Instance = inst;
					m_Mesh = inst;
				}
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
				m_Instance = value;
			}
		}
	}
}
