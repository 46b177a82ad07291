/*
 * Stores AI car lineups for free-mode races in a jagged array indexed by mode (0–7) and arena slot
 * (0–4). Parse fills slots in row order, wrapping the slot counter every five rows, and stops at
 * the first row whose mode is 8 or more. getData logs and returns a default value for a mode or
 * arena index out of range.
 */
using UnityEngine;
using System.Globalization;

namespace FENRATRA
{
	public class Value_FreeAI_FENRATRA
	{
		public const int Count_Mode = 8;
		public const int Count_Arena = 5;

		private FreeAiData[][] m_Ary_Data = new FreeAiData[Count_Mode][];

		public Value_FreeAI_FENRATRA()
		{
		}

		public FreeAiData getData(int p_mode, int p_arena)
		{
			if (p_mode < 0 || p_mode >= m_Ary_Data.Length)
				{
					Debug_FENRATRA.LogError("[Free]invalid Mode: " + p_mode);
					return default(FreeAiData);
				}

			FreeAiData[] ary;

			ary = m_Ary_Data[p_mode];

			if (p_arena < 0 || p_arena >= ary.Length)
				{
					Debug_FENRATRA.LogError("[Free]invalid Arena: " + p_arena);
					return default(FreeAiData);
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
					// The slot comes from row order, not from the Arena column, and a_cnt resets
					// only every five rows, not when the mode changes. Rows must therefore come in
					// groups of five per mode. Example: rows 0–4 with mode 0 fill slots 0–4, and
					// row 5 with mode 1 goes to slot 0.
					if (mode >= Count_Mode)
						break;

					if (a_cnt >= Count_Arena)
						a_cnt = 0;
					if (m_Ary_Data[mode] == null)
						m_Ary_Data[mode] = new FreeAiData[Count_Arena];

					m_Ary_Data[mode][a_cnt] = default(FreeAiData);
					P_Parse(ref m_Ary_Data[mode][a_cnt], p_val.AA_Value[i]);

					a_cnt++;
				}
		}

		/// <summary>
		/// Columns 0–1 are No and Arena, and columns 2–16 hold five slot triples of model, AI type
		/// and BackAcceler. Count is the number of slots whose model is non-empty.
		/// </summary>
		private void P_Parse(ref FreeAiData p_val, string[] p_aa)
		{
			int ary_i = 0;

			//--------
			int.TryParse(p_aa[ary_i], out p_val.No);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Arena);
			ary_i++;

			//--------
			p_val.Ary_Data = new Value_FENRATRA.AiCarData[FreeAiData.SlotCount];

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

			p_val.Count = 0;
			for (int i = 0; i < p_val.Ary_Data.Length; i++)
				{
					model = p_val.Ary_Data[i].Model;
					if (model != null && model.Length > 0)
						p_val.Count++;
				}
		}

		// static

		public static Value_FreeAI_FENRATRA Load(Value_RAW_FENRATRA p_val)
		{
			Value_FreeAI_FENRATRA data = new Value_FreeAI_FENRATRA();

			data.Parse(p_val);
			return data;
		}

		public struct FreeAiData
		{
			public const int SlotCount = 5;
			public int No;
			public int Arena;
			public Value_FENRATRA.AiCarData[] Ary_Data;
			public int Count;
		}
	}
}
