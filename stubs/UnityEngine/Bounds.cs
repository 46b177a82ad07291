// Stand-in for UnityEngine.Bounds (Unity 4): an axis-aligned box by centre and extents.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 p_center, Vector3 p_size)
		{
			m_Center = p_center;
			m_Extents = p_size * 0.5f;
		}

		/// <summary>
		/// center, size and extents have no setter in this stub, unlike Unity, where all three can
		/// be set.
		/// </summary>
		public Vector3 center
		{
			get { return m_Center; }
		}

		public Vector3 size
		{
			get { return m_Extents * 2f; }
		}

		public Vector3 extents
		{
			get { return m_Extents; }
		}

		public Vector3 min
		{
			get { return m_Center - m_Extents; }
		}

		public Vector3 max
		{
			get { return m_Center + m_Extents; }
		}

		public void SetMinMax(Vector3 p_min, Vector3 p_max)
		{
			m_Extents = (p_max - p_min) * 0.5f;
			m_Center = p_min + m_Extents;
		}

		public void Encapsulate(Vector3 p_point)
		{
			Vector3 lo = min;
			Vector3 hi = max;
			SetMinMax(new Vector3(Math.Min(lo.x, p_point.x), Math.Min(lo.y, p_point.y), Math.Min(lo.z, p_point.z)),
				new Vector3(Math.Max(hi.x, p_point.x), Math.Max(hi.y, p_point.y), Math.Max(hi.z, p_point.z)));
		}

		public override string ToString()
		{
			return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}
}
