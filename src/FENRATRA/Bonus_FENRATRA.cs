using UnityEngine;
using QUALARA;
using System.Globalization;

namespace FENRATRA
{
	// Shared parts of the bonuses on the track (coins, boost bottles, item boxes): their models and placement.
	// A stage's bonus file FENRATRA/Config/Common/Bonus/[Raiders/|Rank/]<id> (Stage_FENRATRA.P_Load_Bonus):
	//	<bonus>
	//		<coin v="0.1" h="0" count="5" radius="1"/>	a row of count coins, GameCfg bonus/coin/space apart along the route
	//		<bottle v="0.3" h="0.2" radius="1.5"/>		a boost bottle
	//		<random v="0.5" h="-0.2" radius="1.5"/>	an item box
	//	</bonus>
	// v: place on the ring, fraction 0..1 of its length; h: lateral place, -0.5..0.5 of the road width;
	// radius: pick-up radius in world units. Items float GameCfg bonus/common/position_y above the road
	// and turn GameCfg bonus/common/speed degrees a second.
	public class Bonus_FENRATRA
	{
		public const string Dir_Prefab = "FENRATRA/Prefab/Bonus/";
		public const string Name_Bottle = "item_bottle";
		public const string Name_Random = "item_random";

		private static GameObject m_Prefab_Coin;
		private static GameObject m_Prefab_Bottle;
		private static GameObject m_Prefab_Random;

		public static void Init()
		{
			// Resources.Load gives null for a missing prefab; New then builds an empty GameObject.
			m_Prefab_Coin = Resources.Load<GameObject>(Dir_Prefab + CarCollision_FENRATRA.coinName);
			m_Prefab_Bottle = Resources.Load<GameObject>(Dir_Prefab + Name_Bottle);
			m_Prefab_Random = Resources.Load<GameObject>(Dir_Prefab + Name_Random);
		}

		public static void Term()
		{
			m_Prefab_Coin = null;
			m_Prefab_Bottle = null;
			m_Prefab_Random = null;
		}

		// A new coin, bottle or box model (p_name is one of coinName, Name_Bottle, Name_Random) under /Stage/Bonus,
		// at ring distance p_dist and lateral place p_hori.
		public static Transform New(string p_name, float p_dist, float p_hori)
		{
			// Any name other than the coin or bottle name gets the item box model.
			GameObject prefab = m_Prefab_Random;
			if (p_name == CarCollision_FENRATRA.coinName)
			{
				prefab = m_Prefab_Coin;
			}
			else if (p_name == Name_Bottle)
			{
				prefab = m_Prefab_Bottle;
			}
			GameObject go = null == prefab ? new GameObject() : (GameObject)Object.Instantiate(prefab);
			go.name = p_name;

			// /Stage/Bonus is created on first use and reused afterwards.
			Transform root = GO_QUALARA.Find("/Stage/Bonus");
			if (null == root)
			{
				root = GO_QUALARA.New("Bonus", GO_QUALARA.Find("/Stage"));
			}
			Transform tf = go.transform;
			tf.parent = root;

			RouteData_FENRATRA rd = Route_FENRATRA.DefaultData;
			float angle;
			// This call only gets the heading angle; its position is discarded because the next
			// call adds the lateral offset.
			rd.Sampled.getPosition_byDistance(p_dist, out angle);
			tf.position = rd.Sampled.getPosition_byDistance(p_dist, p_hori, rd.Config.RoadWidth) + Vector3.up * GameCfg_FENRATRA.Bonus.Common.Y;
			// Only yaw is used, so models stay upright on slopes.
			tf.eulerAngles = new Vector3(0, angle, 0);
			return tf;
		}

		// Ring length of the current route.
		public static float RingLength
		{
			// Read from DefaultData on every call; e.g. v 0.25 on a 2000 m ring gives 500.
			get { return Route_FENRATRA.DefaultData.Sampled.RingLength; }
		}

		public static float parseAttr(iXmlNode_QUALARA p_xn, string p_name)
		{
			float val;
			// Invariant culture makes "0.5" parse the same where the locale uses a decimal comma.
			// Text that does not parse yields 0.
			float.TryParse(p_xn.attr(p_name), NumberStyles.Float, CultureInfo.InvariantCulture, out val);
			return val;
		}

		// Turns a bonus model as GameCfg bonus/common/speed says.
		public static void Spin(Transform p_tf)
		{
			// Scaled by deltaTime, so the spin does not depend on frame rate; e.g. a speed of 90
			// gives a quarter turn a second.
			p_tf.Rotate(0, GameCfg_FENRATRA.Bonus.Common.Speed * Time.deltaTime, 0);
		}
	}
}
