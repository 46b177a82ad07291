// Stand-in for UnityEngine.Light (Unity 4): its settings are kept; nothing is lit.
using System;

namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		[SerializeField]
		LightType m_Type = LightType.Point;
		[SerializeField]
		Color m_Color = Color.white;
		[SerializeField]
		float m_Intensity = 1f;
		[SerializeField]
		int m_CullingMask = -1;

		public Light()
		{
		}

		public LightType type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public float intensity
		{
			get { return m_Intensity; }
			set { m_Intensity = value; }
		}

		public int cullingMask
		{
			get { return m_CullingMask; }
			set { m_CullingMask = value; }
		}
	}
}
