// Stand-in for UnityEngine.Rigidbody (Unity 4): its settings are kept; there is no physics.
using System;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		[SerializeField]
		float m_Mass = 1f;
		[SerializeField]
		bool m_UseGravity = true;
		[SerializeField]
		bool m_IsKinematic;
		[SerializeField]
		RigidbodyInterpolation m_Interpolation = RigidbodyInterpolation.None;
		[SerializeField]
		CollisionDetectionMode m_CollisionDetectionMode = CollisionDetectionMode.Discrete;

		public Rigidbody()
		{
		}

		public float mass
		{
			get { return m_Mass; }
			set { m_Mass = value; }
		}

		public bool useGravity
		{
			get { return m_UseGravity; }
			set { m_UseGravity = value; }
		}

		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set { m_IsKinematic = value; }
		}

		public RigidbodyInterpolation interpolation
		{
			get { return m_Interpolation; }
			set { m_Interpolation = value; }
		}

		public CollisionDetectionMode collisionDetectionMode
		{
			get { return m_CollisionDetectionMode; }
			set { m_CollisionDetectionMode = value; }
		}
	}
}
