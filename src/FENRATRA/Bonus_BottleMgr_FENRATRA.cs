/*
 * Keeps the stage's boost bottles in one shared instance; Bonus_Bottle_FENRATRA.Load appends each
 * one, so Init must run before any Load.
 */
using System.Collections.Generic;
using QUALARA;

namespace FENRATRA
{
	// The boost bottles of the stage.
	public class Bonus_BottleMgr_FENRATRA
	{
		public static Bonus_BottleMgr_FENRATRA Instance;

		public List<Bonus_Bottle_FENRATRA> List = new List<Bonus_Bottle_FENRATRA>();

		public static void Init()
		{
			Instance = new Bonus_BottleMgr_FENRATRA();
		}

		public static void Cleanup()
		{
			if (null == Instance)
			{
				return;
			}
			for (int i = 0; i < Instance.List.Count; i++)
			{
				if (null != Instance.List[i])
				{
					GO_QUALARA.Destroy(Instance.List[i].gameObject);
				}
			}
			// Instance stays set here, so bottles loaded afterwards still find a list.
			Instance.List.Clear();
		}
	}
}
