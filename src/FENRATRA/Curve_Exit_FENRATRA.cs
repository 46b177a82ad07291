using UnityEngine;

namespace FENRATRA
{
	// Curve-exit marker (/Curves/Exit/<name>): a car crossing it may speed up again.
	// Vertical: place on the ring, as a fraction 0..1 of its length.
	public class Curve_Exit_FENRATRA : MonoBehaviour
	{
		public float Vertical;

		// Distance of the marker from the ring's start; set by Apply().
		public float Distance;

		// Puts the marker on the route's center line at Vertical.
		public void Apply()
		{
			RouteData_FENRATRA rd = Route_FENRATRA.DefaultData;
			// E.g. a Vertical of 0.5 on a 2000 m ring gives 1000 m.
			Distance = Vertical * rd.Sampled.RingLength;
			transform.position = rd.Sampled.getPosition_byDistance(Distance, 0, rd.Config.RoadWidth);
		}
	}
}
