using UnityEngine;

namespace FENRATRA
{
	// The stage's route (on /Stage/Routes/Route_CenterRing): its RouteData, made by RouteData_FENRATRA.Load_Ref.
	public class Route_FENRATRA : MonoBehaviour
	{
		public static Route_FENRATRA		Default;
		public static RouteData_FENRATRA	DefaultData;

		public RouteData_FENRATRA RouteData;

		// Debug lines to draw (route file <debug><line>): the spline points, the sampled center, left and right edges.
		private Vector3[][] m_Ary_Line;

		public void Init(Curve_FENRATRA p_curve)
		{
			RouteData = new RouteData_FENRATRA(p_curve);
		}

		// Takes the debug lines that the route's config turns on (after Sampling); Update draws them.
		public void Apply_Line3D()
		{
			RouteData_FENRATRA.Cfg_Debug_Line cfg = RouteData.Config.Debug.Line;
			// Holds the arrays themselves, so call again after Sampling or setPoints replaces
			// them. Null entries are skipped by Update.
			m_Ary_Line = new Vector3[][]
			{
				0 != cfg.Spline ? RouteData.Spline.Ary_Point : null,
				0 != cfg.Center ? RouteData.Sampled.Ary_Vertex : null,
				0 != cfg.Left ? RouteData.Sampled.Ary_Vertex_Left : null,
				0 != cfg.Right ? RouteData.Sampled.Ary_Vertex_Right : null,
			};
		}

		void Update()
		{
			if (null == m_Ary_Line)
			{
				return;
			}
			for (int i = 0; i < m_Ary_Line.Length; i++)
			{
				Vector3[] ary = m_Ary_Line[i];
				if (null == ary)
				{
					continue;
				}
				// Drawn as open lines; only Spline.Ary_Point repeats its first point, so only it
				// closes.
				for (int j = 1; j < ary.Length; j++)
				{
					Debug.DrawLine(ary[j - 1], ary[j], Color.yellow);
				}
			}
		}
	}
}
