/*
 * Maps each AI type ID, taken from column 0 of every row, to the Top, Acceler and Boost values in
 * columns 1–3. A row whose ID already appeared is logged and skipped, so the first row for an ID
 * wins.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

namespace FENRATRA
{
	public class Value_AiType_FENRATRA
	{
		private Dictionary<string, AiTypeData> m_Dict_Data = new Dictionary<string, AiTypeData>();

		public Value_AiType_FENRATRA()
		{
		}

		public Dictionary<string, AiTypeData> Dict_Data
		{
			get { return m_Dict_Data; }
		}

		public void Parse(Value_RAW_FENRATRA p_val)
		{
			int i;
			string val;
			AiTypeData data;

			for (i = 0; i < p_val.AA_Value.Length; i++)
				{
					val = p_val.AA_Value[i][0];

					if (m_Dict_Data.ContainsKey(val))
						Debug_FENRATRA.Log("duplicate story #" + val);
					else
						{
							data = new AiTypeData();
							// AiTypeData is a struct, so P_Parse fills it through ref; without
							// ref, the values would be written to a copy and lost.
							this.P_Parse(ref data, p_val.AA_Value[i]);
							m_Dict_Data.Add(val, data);
						}
				}
		}

		private void P_Parse(ref AiTypeData p_val, string[] p_aa)
		{
			int ary_i = 0;

			//--------
			p_val.ID = p_aa[ary_i];
			ary_i++;
			// InvariantCulture makes a value such as 1.5 parse with a dot on any device locale. A
			// cell that fails to parse leaves the field at 0.
			float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out p_val.Top); ary_i++;
			float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out p_val.Acceler); ary_i++;
			float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out p_val.Boost); ary_i++;
		}

		//================================================================

		public static Value_AiType_FENRATRA Load(Value_RAW_FENRATRA p_val)
		{
			Value_AiType_FENRATRA data = new Value_AiType_FENRATRA();

			data.Parse(p_val);
			return data;
		}

		//================================================================
		public struct AiTypeData
		{
			public string ID;
			public float Top;
			public float Acceler;
			public float Boost;
		}
	}
}
