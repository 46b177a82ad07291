/*
 * Holds free-mode race settings in a grid of mode (0–7) by arena slot (0–4), filled from table
 * rows. Parse puts rows into slots by order, wrapping every five rows, and stops at the first mode
 * of 8 or more. getData reads a cell and returns a default FreeData with a log for indexes out of
 * range. Current is a plain settable property for a selected FreeData; nothing here sets it.
 */
using UnityEngine;
using System.Globalization;

namespace FENRATRA
{
	public class Value_Free_FENRATRA
	{
		public const int Count_Mode = 8;
		public const int Count_Arena = 5;

		private FreeData[][] m_Ary_Data = new FreeData[Count_Mode][];

		public Value_Free_FENRATRA()
		{
		}

		public FreeData Current
		{
			get;
			set;
		}

		/// <summary>
		/// The mode is checked against the eight-entry outer array and the arena against the length
		/// of that mode's array before indexing.
		/// </summary>
		public FreeData getData(int p_mode, int p_arena)
		{
			int mode;

			mode = p_mode;

			if (mode < 0 || mode >= m_Ary_Data.Length)
				{
					Debug_FENRATRA.LogError("[Free]invalid Mode: " + mode);
					return default(FreeData);
				}

			FreeData[] ary;

			ary = m_Ary_Data[mode];

			if (p_arena < 0 || p_arena >= ary.Length)
				{
					Debug_FENRATRA.LogError("[Free]invalid Arena: " + p_arena);
					return default(FreeData);
				}

			return ary[p_arena];
		}

		public void Parse(Value_RAW_FENRATRA p_val)
		{
			int a_cnt = 0;
			int mode = 0;

			for (int i = 0; i < p_val.AA_Value.Length; i++)
				{
					int.TryParse(p_val.AA_Value[i][0], out mode);
					if (mode >= Count_Mode)
						break;

					// The slot index is a_cnt, reset only after five rows, so rows must come in
					// groups of five per mode in arena order. The Arena column does not choose the
					// slot.
					if (a_cnt >= Count_Arena)
						a_cnt = 0;
					if (m_Ary_Data[mode] == null)
						m_Ary_Data[mode] = new FreeData[Count_Arena];

					m_Ary_Data[mode][a_cnt] = default(FreeData);
					P_Parse(ref m_Ary_Data[mode][a_cnt], p_val.AA_Value[i]);

					a_cnt++;
				}
		}

		/// <summary>
		/// Column layout: 0 Mode, 1 Arena, 2 StartPoint, 3 Bonus, 4 Round, 5 Obstacle, 6 Descrip.
		/// Columns 7–11 are Min, Limit_3st, Limit_2st, Limit_1st and Recommand, and columns 12–16
		/// are the five attack ratios. Numeric cells that fail to parse become 0.
		/// </summary>
		private void P_Parse(ref FreeData p_val, string[] p_aa)
		{
			int ary_i = 0;

			//--------
			int.TryParse(p_aa[ary_i], out p_val.Mode);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Arena);
			ary_i++;
			p_val.StartPoint = p_aa[ary_i];
			ary_i++;
			p_val.Bonus = p_aa[ary_i];
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Round);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Obstacle);
			ary_i++;
			p_val.Descrip = p_aa[ary_i];
			ary_i++;
			//-------
			int.TryParse(p_aa[ary_i], out p_val.Min);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Limit_3st);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Limit_2st);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Limit_1st);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Recommand);
			ary_i++;
			//-------
			float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out p_val.AtkRatio_1);
			ary_i++;
			float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out p_val.AtkRatio_2);
			ary_i++;
			float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out p_val.AtkRatio_3);
			ary_i++;
			float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out p_val.AtkRatio_4);
			ary_i++;
			float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out p_val.AtkRatio_5);
			ary_i++;
			//--
			p_val.Ary_AtkRatio = new float[6];
			p_val.Ary_AtkRatio[0] = p_val.AtkRatio_1;
			p_val.Ary_AtkRatio[1] = p_val.AtkRatio_2;
			p_val.Ary_AtkRatio[2] = p_val.AtkRatio_3;
			p_val.Ary_AtkRatio[3] = p_val.AtkRatio_4;
			p_val.Ary_AtkRatio[4] = p_val.AtkRatio_5;
			p_val.Ary_AtkRatio[5] = 0f;
		}

		//================================================================

		public static Value_Free_FENRATRA Load(Value_RAW_FENRATRA p_val)
		{
			Value_Free_FENRATRA data = new Value_Free_FENRATRA();

			data.Parse(p_val);
			return data;
		}

		//================================================================

		public struct FreeData
		{
			public int Mode;
			public int Arena;
			public string StartPoint;
			public string Bonus;
			public int Round;
			public int Obstacle;
			public string Descrip;
			public int Min;
			public int Limit_3st;
			public int Limit_2st;
			public int Limit_1st;
			public int Recommand;
			public float AtkRatio_1;
			public float AtkRatio_2;
			public float AtkRatio_3;
			public float AtkRatio_4;
			public float AtkRatio_5;
			public float[] Ary_AtkRatio;
		}
	}
}
