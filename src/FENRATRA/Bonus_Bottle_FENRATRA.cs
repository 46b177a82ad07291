using UnityEngine;
using QUALARA;

namespace FENRATRA
{
	// A boost bottle on the track (<bottle v h radius/>, see Bonus_FENRATRA). Once taken, it is gone until the user's next lap.
	public class Bonus_Bottle_FENRATRA : MonoBehaviour
	{
		public float	Radius;
		public int		ValidInRound;	// first lap in which it can be taken

		/// <summary>
		/// Bonus_BottleMgr_FENRATRA.Init must run first: Instance is used without a null check.
		/// Attributes that are missing or unparsable read as 0.
		/// </summary>
		public static void Load(iXmlNode_QUALARA p_xn)
		{
			Transform tf = Bonus_FENRATRA.New(Bonus_FENRATRA.Name_Bottle, Bonus_FENRATRA.parseAttr(p_xn, "v") * Bonus_FENRATRA.RingLength, Bonus_FENRATRA.parseAttr(p_xn, "h"));
			Bonus_Bottle_FENRATRA one = tf.gameObject.AddComponent<Bonus_Bottle_FENRATRA>();
			one.Radius = Bonus_FENRATRA.parseAttr(p_xn, "radius");
			Bonus_BottleMgr_FENRATRA.Instance.List.Add(one);
		}

		void Update()
		{
			Bonus_FENRATRA.Spin(transform);
			// A bottle built on the empty fallback GameObject has no renderer.
			if (null != renderer && null != CarMove_FENRATRA.User)
			{
				// Only hides the model; the bottle shows once the user's lap reaches ValidInRound.
				renderer.enabled = CarMove_FENRATRA.User.Round >= ValidInRound;
			}
		}
	}
}
