using UnityEngine;
using System.Collections.Generic;
using QUALARA;
using System.Globalization;

namespace FENRATRA
{
	// A place on the start grid, an object under /Stage/CarStartPosition named as in the start point file
	// FENRATRA/Config/Common/StartPoint/<id>:
	//   <csp><p name="USR_00" h="0" v="0"/><p name="CSP_01" h="-0.25" v="0.01"/>...</csp>
	// h: across the road (-0.5 left .. 0.5 right); v: along the lap (fraction 0..1 of the ring length).
	// USR_00 is the user's place, CSP_01.. those of the AI cars in their order.
	public class CarStartPosition_FENRATRA : MonoBehaviour
	{
		public class Cfg
		{
			public float Horizontal;
			public float Vertical;
		}

		public Cfg Config = new Cfg();
		public StartPoint_FENRATRA StartPoint;

		public static void Load(iXmlNode_QUALARA p_xn, Dictionary<string, CarStartPosition_FENRATRA> p_dict)
		{
			// All start places hang under this object.
			Transform parent = GO_QUALARA.Find("/Stage/CarStartPosition");
			for (int i = 0; i < p_xn.length(); i++)
			{
				iXmlNode_QUALARA xn = p_xn.eq(i);
				string name = xn.attr("name");
				CarStartPosition_FENRATRA csp = GO_QUALARA.New(name, parent).gameObject.AddComponent<CarStartPosition_FENRATRA>();
				// A failed parse sets 0, so a missing or bad h puts the car at the road's center
				// and a bad v puts it at the ring's start.
				float.TryParse(xn.attr("h"), NumberStyles.Float, CultureInfo.InvariantCulture, out csp.Config.Horizontal);
				float.TryParse(xn.attr("v"), NumberStyles.Float, CultureInfo.InvariantCulture, out csp.Config.Vertical);
				// A repeated name replaces the earlier entry, but both objects are still created.
				p_dict[name] = csp;
			}
		}
	}
}
