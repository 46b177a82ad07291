using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	// The skid mark of one wheel: from Begin on, each frame adds the wheel's contact point with the ground
	// (the wheel's centre lowered by its radius) once the wheel has moved by its radius. The last Max points are kept.
	public class SkidTrail_FENRATRA
	{
		private const int Max = 64;

		private Transform m_TF;
		private float m_Radius;
		private List<Vector3> m_List = new List<Vector3>();

		public void Begin(Transform p_tf, float p_radius)
		{
			m_TF = p_tf;
			m_Radius = p_radius;
			m_List.Clear();
		}

		public void Framemove()
		{
			if (null == m_TF)
			{
				return;
			}
			Vector3 pos = m_TF.position - Vector3.up * m_Radius;
			// A point closer than the radius to the last one is skipped. With radius 0.3, points
			// are at least 0.3 apart.
			if (m_List.Count > 0 && (pos - m_List[m_List.Count - 1]).magnitude < m_Radius)
			{
				return;
			}
			m_List.Add(pos);
			// The oldest point is dropped, so the trail never holds more than Max points.
			if (m_List.Count > Max)
			{
				m_List.RemoveAt(0);
			}
		}
	}
}
