using UnityEngine;
using QUALARA;

namespace FENRATRA
{
	// An item box on the track (<random v h radius/>, see Bonus_FENRATRA). Once taken, it is gone until the user's next lap.
	public class Bonus_Random_FENRATRA : MonoBehaviour
	{
		public float	Radius;
		public int		ValidInRound;	// first lap in which it can be taken

		/// <summary>
		/// Bonus_RandomMgr_FENRATRA.Init must run first: Instance is used without a null check.
		/// Attributes that are missing or unparsable read as 0.
		/// </summary>
		public static void Load(iXmlNode_QUALARA p_xn)
		{
			Transform tf = Bonus_FENRATRA.New(Bonus_FENRATRA.Name_Random, Bonus_FENRATRA.parseAttr(p_xn, "v") * Bonus_FENRATRA.RingLength, Bonus_FENRATRA.parseAttr(p_xn, "h"));
			Bonus_Random_FENRATRA one = tf.gameObject.AddComponent<Bonus_Random_FENRATRA>();
			one.Radius = Bonus_FENRATRA.parseAttr(p_xn, "radius");
			Bonus_RandomMgr_FENRATRA.Instance.List.Add(one);
		}

		void Update()
		{
			Bonus_FENRATRA.Spin(transform);
			// A box built on the empty fallback GameObject has no renderer.
			if (null != renderer && null != CarMove_FENRATRA.User)
			{
				// Only hides the model; the box shows once the user's lap reaches ValidInRound.
				renderer.enabled = CarMove_FENRATRA.User.Round >= ValidInRound;
			}
		}
	}
}
