/*
 * Maps a story number from column 0 of each row to a lineup of five AI car slots. A repeated
 * number is logged and the later row is skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

namespace FENRATRA
{
	public class Value_StoryAI_FENRATRA
	{
		private Dictionary<int, StoryAiData> m_Dict_Data = new Dictionary<int, StoryAiData>();

		public Value_StoryAI_FENRATRA()
		{
		}

		public Dictionary<int, StoryAiData> Dict_Data
		{
			get { return m_Dict_Data; }
		}

		public void Parse(Value_RAW_FENRATRA p_val)
		{
			int key;
			StoryAiData data;

			for (int i = 0; i < p_val.AA_Value.Length; i++)
				{
					// A blank or non-numeric number parses as 0 and is treated like any other key.
					int.TryParse(p_val.AA_Value[i][0], out key);

					if (m_Dict_Data.ContainsKey(key))
						Debug_FENRATRA.Log("duplicate story #" + key);
					else
						{
							data = new StoryAiData();
							this.P_Parse(ref data, p_val.AA_Value[i]);
							m_Dict_Data.Add(key, data);
						}
				}
		}

		/// <summary>
		/// Column 0 is No, followed by five triples of model, AI type and BackAcceler at columns
		/// 1–15. BackAcceler is read with InvariantCulture.
		/// </summary>
		private void P_Parse(ref StoryAiData p_val, string[] p_aa)
		{
			int ary_i = 0;

			//--------
			int.TryParse(p_aa[ary_i], out p_val.No);
			ary_i++;
			p_val.Ary_Data = new Value_FENRATRA.AiCarData[StoryAiData.SlotCount];

			for (int i = 0; i < p_val.Ary_Data.Length; i++)
				{
					Value_FENRATRA.AiCarData data = new Value_FENRATRA.AiCarData();
					p_val.Ary_Data[i] = data;
					data.Model = p_aa[ary_i];
					ary_i++;
					data.AiType = p_aa[ary_i];
					ary_i++;
					float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out data.BackAcceler);
					ary_i++;
				}

			//--------
			string model;

			// Count is the number of slots with a non-empty model; for example, three filled
			// models and two blank cells give 3.
			p_val.Count = 0;
			for (int i = 0; i < p_val.Ary_Data.Length; i++)
				{
					model = p_val.Ary_Data[i].Model;
					if (model != null && model.Length > 0)
						p_val.Count++;
				}
		}

		//================================================================

		public static Value_StoryAI_FENRATRA Load(Value_RAW_FENRATRA p_val)
		{
			Value_StoryAI_FENRATRA data = new Value_StoryAI_FENRATRA();

			data.Parse(p_val);
			return data;
		}

		//================================================================

		public struct StoryAiData
		{
			public const int SlotCount = 5;
			public int No;
			public Value_FENRATRA.AiCarData[] Ary_Data;
			public int Count;
		}
	}
}
