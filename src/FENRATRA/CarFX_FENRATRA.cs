using UnityEngine;

namespace FENRATRA
{
	// The user car's effects placed along the lap: Check gets the distance run in the current lap.
	// No distance-triggered effect is given in the data, so it only keeps the car and the distance.
	public class CarFX_FENRATRA
	{
		private Transform m_TF;
		private float m_Distance;

		/// <summary>
		/// CarMove_FENRATRA calls Init only for the user car, from Start.
		/// </summary>
		public void Init(Transform p_tf)
		{
			m_TF = p_tf;
			m_Distance = 0;
		}

		public void Check(float p_dist)
		{
			m_Distance = p_dist;
		}
	}
}
