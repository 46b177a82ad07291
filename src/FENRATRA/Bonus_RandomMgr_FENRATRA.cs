/*
 * Keeps the stage's item boxes in one shared instance; Bonus_Random_FENRATRA.Load appends each
 * one, so Init must run before any Load.
 */
using System.Collections.Generic;
using QUALARA;

namespace FENRATRA
{
	// The item boxes of the stage.
	public class Bonus_RandomMgr_FENRATRA
	{
		public static Bonus_RandomMgr_FENRATRA Instance;

		public List<Bonus_Random_FENRATRA> List = new List<Bonus_Random_FENRATRA>();

		public static void Init()
		{
			Instance = new Bonus_RandomMgr_FENRATRA();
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
			// Instance stays set here, so boxes loaded afterwards still find a list.
			Instance.List.Clear();
		}
	}
}
