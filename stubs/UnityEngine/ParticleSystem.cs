// Stand-in for UnityEngine.ParticleSystem (Unity 4): inert, no particles are made.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		[SerializeField]
		float m_StartSize = 1f;

		public ParticleSystem()
		{
		}

		public float startSize
		{
			get { return m_StartSize; }
			set { m_StartSize = value; }
		}

		public void Play()
		{
		}

		public void Stop()
		{
		}
	}
}
