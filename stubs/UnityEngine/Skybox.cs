// Stand-in for UnityEngine.Skybox (Unity 4): keeps its material; nothing is drawn.
using System;

namespace UnityEngine
{
	public sealed class Skybox : Behaviour
	{
		[SerializeField]
		Material m_Material;

		public Skybox()
		{
		}

		public Material material
		{
			get { return m_Material; }
			set { m_Material = value; }
		}
	}
}
