using System.Collections.Generic;
using System.Text;
using QUALARA;
using System.Globalization;

namespace FENRATRA
{
	// The traffic (obstacle cars) of the stage, read from FENRATRA/Config/Common/NPC/<id>; Car_FENRATRA.loadData builds it:
	//	<npc>
	//		<p lane="0.25" lr="-0.2" model="1"/>	lane: place on the ring, fraction 0..1 of its length; lr: lateral place,
	//							-0.5..0.5 of the road width; model: npc00<model>, 1..GameCfg npc/config/model-max
	//	</npc>
	// No file, or a game mode that GameCfg npc/config/mode leaves out: no traffic.
	public class NpcMgr_FENRATRA
	{
		public class NpcData
		{
			public float	Lane;
			public float	LR;
			public int		Model;
		}

		public static NpcData[] Ary_Data = new NpcData[0];

		public static void loadConfig(string p_id)
		{
			List<NpcData> list = new List<NpcData>();
			// Cleared first, so a left-out mode or a missing file leaves no traffic from the stage
			// before.
			Ary_Data = list.ToArray();

			int mode = (int)Game_FENRATRA.GameMode;
			// A mode past the end of Ary_Mode counts as left out.
			if (mode < 0 || mode >= GameCfg_FENRATRA.Npc.Config.Ary_Mode.Length || !GameCfg_FENRATRA.Npc.Config.Ary_Mode[mode])
			{
				return;
			}

			StringBuilder sb = String_QUALARA.Load_FromResources("FENRATRA/Config/Common/NPC/" + p_id);
			if (null == sb)
			{
				return;
			}
			iXmlNode_QUALARA xn = new XmlReader_QUALARA().Parse(sb).children();
			for (int i = 0; i < xn.length(); i++)
			{
				iXmlNode_QUALARA c = xn.eq(i);
				NpcData nd = new NpcData();
				// Invariant culture, so "0.25" parses the same under any device locale. A missing
				// or bad attribute leaves 0.
				float.TryParse(c.attr("lane"), NumberStyles.Float, CultureInfo.InvariantCulture, out nd.Lane);
				float.TryParse(c.attr("lr"), NumberStyles.Float, CultureInfo.InvariantCulture, out nd.LR);
				int.TryParse(c.attr("model"), out nd.Model);
				list.Add(nd);
			}
			Ary_Data = list.ToArray();
			Debug_FENRATRA.Log("npc " + p_id + ": " + Ary_Data.Length);
		}
	}
}
