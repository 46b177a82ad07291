/*
 * Builds achievement records from a comma-split table in which each row carries one level. A row
 * with a new nonzero ID opens a new achievement. Parse walks the rows in order and threads two
 * things through P_Parse: the current achievement and one shared level list. When an achievement
 * closes, its collected levels are copied into its Ary_Data and the list is cleared. Achievements
 * are kept by ID in Dict_Data and in first-seen order in Ary_Data.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	public class Value_Achieve_FENRATRA
	{
		private AchieveData[] m_Ary_Data;
		private Dictionary<int, AchieveData> m_Dict_Data = new Dictionary<int, AchieveData>();

		public Value_Achieve_FENRATRA()
		{
		}

		public Dictionary<int, AchieveData> Dict_Data
		{
			get { return m_Dict_Data; }
		}

		public AchieveData[] Ary_Data
		{
			get { return m_Ary_Data; }
		}

		public void Parse(Value_RAW_FENRATRA p_val)
		{
			int i;
			AchieveData achieve = null;
			List<AchieveData> list_main = new List<AchieveData>();
			List<LevelData> list_sub = new List<LevelData>();

			for (i = 0; i < p_val.AA_Value.Length; i++)
				{
					achieve = P_Parse(p_val.AA_Value[i], achieve, list_sub, list_main);
				}

			// After the loop, the last achievement's levels exist only in list_sub, so they are
			// attached here. This needs at least one data row, because achieve is null otherwise.
			achieve.Ary_Data = list_sub.ToArray();
			m_Ary_Data = list_main.ToArray();
		}

		//================================================================

		public static Value_Achieve_FENRATRA Load(Value_RAW_FENRATRA p_val)
		{
			Value_Achieve_FENRATRA data = new Value_Achieve_FENRATRA();

			data.Parse(p_val);
			return data;
		}

		/// <summary>
		/// Column 0 is the achievement ID, columns 1–2 are Name and TermType, and columns 3–8 are
		/// the level fields. A blank or non-numeric ID parses to 0. Such a row skips columns 1–2
		/// and keeps p_last, so it adds one more level to the current achievement.
		/// </summary>
		private AchieveData P_Parse(string[] p_aa, AchieveData p_last, List<LevelData> p_list, List<AchieveData> p_list_ach)
		{
			AchieveData ach = p_last;
			int ary_i = 0, val_id = 0;

			//--------
			int.TryParse(p_aa[ary_i], out val_id);
			ary_i++;

			if (val_id != 0)
				{
					// A known ID reuses the stored achievement and skips its name and term columns
					// without flushing p_list.
					if (m_Dict_Data.ContainsKey(val_id))
						{
							ach = m_Dict_Data[val_id];
							ary_i++;
							ary_i++;
						}
					else
						{
							// A new ID closes the previous achievement by moving the pending
							// levels into it before the new one starts collecting.
							if (p_last != null)
								{
									p_last.Ary_Data = p_list.ToArray();
									p_list.Clear();
								}

							ach = new AchieveData();
							ach.ID = val_id;
							ach.Name = p_aa[ary_i]; ary_i++;
							int.TryParse(p_aa[ary_i], out ach.TermType); ary_i++;
							m_Dict_Data.Add(val_id, ach);
							p_list_ach.Add(ach);
						}
				}
			else
				{
					ary_i++;
					ary_i++;
				}

			//--------
			LevelData level;

			level = new LevelData();
			int.TryParse(p_aa[ary_i], out level.Level); ary_i++;
			level.Descrip = p_aa[ary_i]; ary_i++;
			int.TryParse(p_aa[ary_i], out level.Difficult); ary_i++;
			int.TryParse(p_aa[ary_i], out level.TermCount); ary_i++;
			int.TryParse(p_aa[ary_i], out level.BonusType); ary_i++;
			int.TryParse(p_aa[ary_i], out level.BonusCount); ary_i++;

			p_list.Add(level);

			return ach;
		}

		//================================================================
		public class AchieveData
		{
			public int ID;
			public string Name;
			public int TermType;
			//---------
			public LevelData[] Ary_Data;

			public AchieveData()
			{
			}

			/// <summary>
			/// An index outside Ary_Data returns a default LevelData with zero numbers and a null
			/// Descrip.
			/// </summary>
			public LevelData getLevelData(int p_idx)
			{
				if (p_idx < 0 || p_idx >= this.Ary_Data.Length)
					return default(LevelData);
				else
					return this.Ary_Data[p_idx];
			}
		}
		//================================================================
		public struct LevelData
		{
			public int Level;
			public string Descrip;
			public int Difficult;
			public int TermCount;
			public int BonusType;
			public int BonusCount;
		}
	}
}
