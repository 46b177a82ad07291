using UnityEngine;

namespace FENRATRA
{
	// A row of coins (<coin/> of the bonus file): the sphere around them (Center, Radius) is tested first.
	public class Bonus_CoinGroup_FENRATRA
	{
		public Vector3				Center;
		/// <summary>
		/// Whole units: the farthest coin's distance from Center, rounded up, plus the coins'
		/// pick-up radius.
		/// </summary>
		public int					Radius;
		public Bonus_Coin_FENRATRA[]	Ary_Coin;
	}
}
