using UnityEngine;

namespace FENRATRA
{
	// Curve-entry marker (/Curves/Enter/<name>): a car crossing it slows down toward 100 km/h.
	// Vertical: place on the ring, as a fraction 0..1 of its length (like a start point's Vertical); Speed: the marker's speed value.
	public class Curve_Enter_FENRATRA : MonoBehaviour
	{
		public float Vertical;
		public float Speed;

		// Distance of the marker from the ring's start; set by Apply().
		public float Distance;

		// Puts the marker on the route's center line at Vertical.
		public void Apply()
		{
			RouteData_FENRATRA rd = Route_FENRATRA.DefaultData;
			// E.g. a Vertical of 0.25 on a 2000 m ring gives 500 m.
			Distance = Vertical * rd.Sampled.RingLength;
			// The route must already be loaded. An offset of 0 puts the marker on the center line.
			transform.position = rd.Sampled.getPosition_byDistance(Distance, 0, rd.Config.RoadWidth);
		}
	}
}
