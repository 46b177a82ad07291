/*
 * Maps a chapter number from column 0 to the integer bonus in column 1, keeping each entry in
 * Dict_Data and at its row position in Ary_Data. A repeated chapter is logged and the later row
 * dropped.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	public class Value_StoryClear_FENRATRA
	{
		private BonusData[] m_Ary_Data;
		private Dictionary<int, BonusData> m_Dict_Data = new Dictionary<int, BonusData>();

		public Value_StoryClear_FENRATRA()
		{
		}

		public Dictionary<int, BonusData> Dict_Data
		{
			get { return m_Dict_Data; }
		}

		public BonusData[] Ary_Data
		{
			get { return m_Ary_Data; }
		}

		public void Parse(Value_RAW_FENRATRA p_val)
		{
			// Ary_Data has one entry per row. A dropped duplicate leaves its index as a default
			// BonusData with Chapter and Bonus 0.
			m_Ary_Data = new BonusData[p_val.AA_Value.Length];

			int key;
			BonusData data;

			for (int i = 0; i < p_val.AA_Value.Length; i++)
				{
					int.TryParse(p_val.AA_Value[i][0], out key);

					if (m_Dict_Data.ContainsKey(key))
						Debug_FENRATRA.Log("duplicate story #" + key);
					else
						{
							data = new BonusData();
							this.P_Parse(ref data, p_val.AA_Value[i]);
							m_Dict_Data.Add(key, data);
							m_Ary_Data[i] = data;
						}
				}
		}

		/// <summary>
		/// Chapter is parsed from the same column as the dictionary key; a cell that fails to parse
		/// gives 0.
		/// </summary>
		private void P_Parse(ref BonusData p_val, string[] p_aa)
		{
			int ary_i = 0;

			//--------
			int.TryParse(p_aa[ary_i], out p_val.Chapter);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Bonus);
			ary_i++;
		}

		//================================================================

		public static Value_StoryClear_FENRATRA Load(Value_RAW_FENRATRA p_val)
		{
			Value_StoryClear_FENRATRA data = new Value_StoryClear_FENRATRA();

			data.Parse(p_val);
			return data;
		}

		//================================================================

		public struct BonusData
		{
			public int Chapter;
			public int Bonus;
		}
	}
}
