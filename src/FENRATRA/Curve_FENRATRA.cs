using System.Collections.Generic;

namespace FENRATRA
{
	// Curve metadata of a route: per named curve, the sampled nodes (and angles) where it enters, peaks and exits.
	public class Curve_FENRATRA
	{
		public class CurveData_FENRATRA
		{
			public string	Name;
			/// <summary>
			/// Enter, Exit and Peak are indices of the route's sampled nodes. Each angle belongs to
			/// its node.
			/// </summary>
			public int		Enter;
			public int		Exit;
			public int		Peak;
			public float	EnterAngle;
			public float	ExitAngle;
			public float	PeakAngle;
		}

		// The curves of the current route (Stage sets its Length to the route's vertex count).
		public static Curve_FENRATRA Default = new Curve_FENRATRA();

		public int Length;
		public Dictionary<string, CurveData_FENRATRA> Dict = new Dictionary<string, CurveData_FENRATRA>();
	}
}
