// Stand-in for UnityEngine.Collider and the colliders the project adds (Unity 4): inert, there is no physics.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField]
		bool m_Enabled = true;

		public Collider()
		{
		}

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public class SphereCollider : Collider
	{
		[SerializeField]
		float m_Radius = 0.5f;

		public SphereCollider()
		{
		}

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}
	}

	public class MeshCollider : Collider
	{
		public MeshCollider()
		{
		}
	}
}
