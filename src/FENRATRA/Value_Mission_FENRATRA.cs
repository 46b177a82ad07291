/*
 * Loads mission rows keyed by the integer in column 0, keeping them by key in Dict_Data and by row
 * position in Ary_Data. A row whose key repeats is logged and dropped.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	public class Value_Mission_FENRATRA
	{
		private MissionData[] m_Ary_Data;
		private Dictionary<int, MissionData> m_Dict_Data = new Dictionary<int, MissionData>();

		public Value_Mission_FENRATRA()
		{
		}

		public Dictionary<int, MissionData> Dict_Data
		{
			get { return m_Dict_Data; }
		}

		public MissionData[] Ary_Data
		{
			get { return m_Ary_Data; }
		}

		public void Parse(Value_RAW_FENRATRA p_val)
		{
			// Ary_Data is sized to the row count and indexed by row position, not by ID. A dropped
			// duplicate leaves a default MissionData at its index, with ID 0 and a null Descrip.
			m_Ary_Data = new MissionData[p_val.AA_Value.Length];

			int key;
			MissionData data;

			for (int i = 0; i < p_val.AA_Value.Length; i++)
				{
					// A blank or non-numeric key parses as 0, so two such rows collide and the
					// second is dropped.
					int.TryParse(p_val.AA_Value[i][0], out key);
					if (m_Dict_Data.ContainsKey(key))
						Debug_FENRATRA.Log("duplicate mission #" + key);
					else
						{
							data = new MissionData();
							this.P_Parse(ref data, p_val.AA_Value[i]);
							m_Dict_Data.Add(key, data);
							m_Ary_Data[i] = data;
						}
				}
		}

		/// <summary>
		/// Columns 0–7 are ID, Descrip, Difficult, TermType, TermCount, BonusType, BonusCount and
		/// Percent. ID is read from the same column as the dictionary key, so the two match.
		/// </summary>
		private void P_Parse(ref MissionData p_val, string[] p_aa)
		{
			int ary_i = 0;

			//--------
			int.TryParse(p_aa[ary_i], out p_val.ID);
			ary_i++;
			p_val.Descrip = p_aa[ary_i];
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Difficult);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.TermType);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.TermCount);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.BonusType);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.BonusCount);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Percent);
			ary_i++;
		}

		//================================================================

		public static Value_Mission_FENRATRA Load(Value_RAW_FENRATRA p_val)
		{
			Value_Mission_FENRATRA data = new Value_Mission_FENRATRA();

			data.Parse(p_val);
			return data;
		}

		//================================================================
		public struct MissionData
		{
			public int ID;
			public string Descrip;
			public int Difficult;
			public int TermType;
			public int TermCount;
			public int BonusType;
			public int BonusCount;
			public int Percent;
		}
	}
}
