using System.Collections.Generic;
using UnityEngine;
using QUALARA;

namespace FENRATRA
{
	// The coin rows of the stage. Made by the first <coin v h count radius/> of the bonus file (see Bonus_FENRATRA);
	// null while the stage has none.
	public class Bonus_CoinMgr_FENRATRA
	{
		public static Bonus_CoinMgr_FENRATRA Instance;

		public Bonus_CoinGroup_FENRATRA[] Ary_Group = new Bonus_CoinGroup_FENRATRA[0];
		public Bonus_CoinGroup_FENRATRA[] Ary_Cloned = new Bonus_CoinGroup_FENRATRA[0];	// no bonus file clones rows

		// Adds a row of count coins, the first at v, the next GameCfg bonus/coin/space further along the route.
		public static void Load(iXmlNode_QUALARA p_xn)
		{
			if (null == Instance)
			{
				Instance = new Bonus_CoinMgr_FENRATRA();
			}
			float dist = Bonus_FENRATRA.parseAttr(p_xn, "v") * Bonus_FENRATRA.RingLength;
			float hori = Bonus_FENRATRA.parseAttr(p_xn, "h");
			// A count of 0 gives an empty row whose Center stays at zero.
			int count = (int)Bonus_FENRATRA.parseAttr(p_xn, "count");
			// Truncated to whole units, so a radius of 1.5 becomes 1.
			int radius = (int)Bonus_FENRATRA.parseAttr(p_xn, "radius");

			Bonus_CoinGroup_FENRATRA grp = new Bonus_CoinGroup_FENRATRA();
			grp.Ary_Coin = new Bonus_Coin_FENRATRA[count];
			for (int i = 0; i < count; i++)
			{
				// E.g. v 0.1 on a 2000 m ring gives dist 200; with a space of 3 the coins stand at
				// 200, 203 and 206.
				Transform tf = Bonus_FENRATRA.New(CarCollision_FENRATRA.coinName, dist + i * GameCfg_FENRATRA.Bonus.Coin.Space, hori);
				// Each coin starts i*Angle degrees further round, so the coins of a row spin out
				// of step.
				tf.Rotate(0, i * GameCfg_FENRATRA.Bonus.Coin.Angle, 0);
				Bonus_Coin_FENRATRA one = tf.gameObject.AddComponent<Bonus_Coin_FENRATRA>();
				one.Radius = radius;
				one.Home = tf.position;
				grp.Ary_Coin[i] = one;
				grp.Center += tf.position;
			}
			// Avoids dividing by zero for an empty row.
			if (count > 0)
			{
				grp.Center /= count;
			}
			float reach = 0;
			for (int i = 0; i < count; i++)
			{
				reach = Mathf.Max(reach, (grp.Ary_Coin[i].Home - grp.Center).magnitude);
			}
			// E.g. farthest coin 4.2 from Center and radius 1: Ceiling gives 5, so Radius is 6.
			grp.Radius = (int)System.Math.Ceiling(reach) + radius;

			List<Bonus_CoinGroup_FENRATRA> list = new List<Bonus_CoinGroup_FENRATRA>(Instance.Ary_Group);
			list.Add(grp);
			Instance.Ary_Group = list.ToArray();
		}

		public static void Cleanup()
		{
			if (null == Instance)
			{
				return;
			}
			P_Destroy(Instance.Ary_Group);
			P_Destroy(Instance.Ary_Cloned);
			// Unlike the bottle and box managers, Instance is dropped, so the next first row
			// creates a fresh one.
			Instance = null;
		}

		private static void P_Destroy(Bonus_CoinGroup_FENRATRA[] p_ary)
		{
			for (int i = 0; i < p_ary.Length; i++)
			{
				for (int j = 0; j < p_ary[i].Ary_Coin.Length; j++)
				{
					if (null != p_ary[i].Ary_Coin[j])
					{
						GO_QUALARA.Destroy(p_ary[i].Ary_Coin[j].gameObject);
					}
				}
			}
		}
	}
}
