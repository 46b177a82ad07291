/*
 * Builds car records from a table in which rows list successive upgrade levels. Rows with a blank
 * ID, or a lowercased ID already seen, belong to the car already in progress. Parse threads the
 * current car and a shared level list through P_Parse and attaches the final car's levels after
 * the loop. It then counts, per car, how many levels raise each stat to set the Max_ fields.
 * calcPoint sums per-level point values up to a role's current levels.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

namespace FENRATRA
{
	public class Value_Car_FENRATRA
	{
		private Dictionary<string, CarData> m_Dict_Data = new Dictionary<string, CarData>();

		public Value_Car_FENRATRA()
		{
		}

		public Dictionary<string, CarData> Dict_Data
		{
			get { return m_Dict_Data; }
		}

		public void Parse(Value_RAW_FENRATRA p_val)
		{
			int i;
			CarData car = null;
			List<LevelData> list = new List<LevelData>();

			for (i = 0; i < p_val.AA_Value.Length; i++)
				{
					car = P_Parse(p_val.AA_Value[i], car, list);
				}

			// The last car's levels exist only in list until this line, so at least one data row
			// is needed for car to be non-null.
			car.Ary_Data = list.ToArray();
			// Each Max_ field starts at 1 for level index 0 and gains one for every later level
			// with a positive value. Example: Speed values 0, 3, 0, 5 at indexes 0–3 give
			// Max_Speed 1 + 2 = 3.
			foreach (KeyValuePair<string, CarData> kv in m_Dict_Data)
				{
					kv.Value.Max_Speed = 1;
					kv.Value.Max_Accel = 1;
					kv.Value.Max_Boost = 1;
					kv.Value.Max_Skill = 1;
					kv.Value.Max_Gold = 1;

					LevelData[] laData = kv.Value.Ary_Data;
					for (i = 1; i < laData.Length; i++)
						{
							if (laData[i].Speed > 0)
								kv.Value.Max_Speed++;

							if (laData[i].Accel > 0)
								kv.Value.Max_Accel++;

							if (laData[i].Boost > 0)
								kv.Value.Max_Boost++;

							if (laData[i].Skill_Price > 0)
								kv.Value.Max_Skill++;

							if (laData[i].Gold_Price > 0)
								kv.Value.Max_Gold++;
						}
				}
		}

		/// <summary>
		/// Column 0 is the ID and columns 1–6 are the car fields (Name, Descrip, SkillType,
		/// SkillUnit, BuyType, BuyPrice). Columns 7–20 are the level fields. IDs are lowercased, so
		/// "CarA" and "cara" are the same car. Only a new ID flushes p_list into p_last and creates
		/// a car. A blank or known ID just skips the six car columns.
		/// </summary>
		private CarData P_Parse(string[] p_aa, CarData p_last, List<LevelData> p_list)
		{
			CarData curr = p_last;
			int ary_i = 0, type;
			string id;

			//--------
			id = p_aa[ary_i];
			ary_i++;
			id = id.ToLower();

			if (id == null || id.Length == 0)
				{
					ary_i++;
					ary_i++;
					ary_i++;
					ary_i++;
					ary_i++;
					ary_i++;
				}
			else
				{
					//--------
					if (m_Dict_Data.ContainsKey(id))
						{
							curr = m_Dict_Data[id];
							ary_i++;
							ary_i++;
							ary_i++;
							ary_i++;
							ary_i++;
							ary_i++;
						}
					else
						{
							if (p_last != null)
								{
									p_last.Ary_Data = p_list.ToArray();
									p_list.Clear();
								}

							curr = new CarData();
							curr.ID = id;
							curr.Name = p_aa[ary_i]; ary_i++;
							curr.Descrip = p_aa[ary_i]; ary_i++;
							// A cell that fails to parse leaves type at 0, which is then cast to
							// SkillType_FENRATRA like any other number.
							try
								{
									int.TryParse(p_aa[ary_i], out type); ary_i++;
									curr.SkillType = (SkillType_FENRATRA)type;
								}
							catch (System.Exception)
								{
									curr.SkillType = SkillType_FENRATRA.Unknown;
								}
							curr.SkillUnit = p_aa[ary_i]; ary_i++;
							int.TryParse(p_aa[ary_i], out curr.BuyType); ary_i++;
							int.TryParse(p_aa[ary_i], out curr.BuyPrice); ary_i++;

							m_Dict_Data.Add(id, curr);
						}
				}

			//--------
			LevelData level;

			level = new LevelData();
			int.TryParse(p_aa[ary_i], out level.Level); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Speed); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Speed_Point); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Speed_Price); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Accel); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Accel_Point); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Accel_Price); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Boost); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Boost_Point); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Boost_Price); ary_i++;
			// Skill_Add is the one float level column, read with InvariantCulture so a dot decimal
			// separator works on any locale.
			float.TryParse(p_aa[ary_i], NumberStyles.Float, CultureInfo.InvariantCulture, out level.Skill_Add); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Skill_Price); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Gold_Percent); ary_i++;
			int.TryParse(p_aa[ary_i], out level.Gold_Price); ary_i++;

			p_list.Add(level);

			return curr;
		}

		//================================================================

		public static Value_Car_FENRATRA Load(Value_RAW_FENRATRA p_val)
		{
			Value_Car_FENRATRA data = new Value_Car_FENRATRA();

			data.Parse(p_val);
			return data;
		}

		// util

		public static int calcPoint(Value_Car_FENRATRA.CarData p_car, Role_FENRATRA p_role)
		{
			int i, result = 0;
			int idx;

			idx = p_role.getLevel(0);
			for (i = 0; i <= idx; i++)
				result += p_car.Ary_Data[i].Speed_Point;

			idx = p_role.getLevel(1);
			for (i = 0; i <= idx; i++)
				result += p_car.Ary_Data[i].Accel_Point;

			idx = p_role.getLevel(2);
			for (i = 0; i <= idx; i++)
				result += p_car.Ary_Data[i].Boost_Point;

			return result;
		}

		//================================================================
		public class CarData
		{
			public string ID;
			public string Name;
			public string Descrip;
			public SkillType_FENRATRA SkillType;
			public string SkillUnit;
			public int BuyType;
			public int BuyPrice;
			//----------------
			public LevelData[] Ary_Data;
			public int Max_Speed;
			public int Max_Accel;
			public int Max_Boost;
			public int Max_Skill;
			public int Max_Gold;

			public CarData()
			{
			}

			/// <summary>
			/// An index outside Ary_Data returns a default LevelData whose fields are all zero.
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
			public int Speed;
			public int Speed_Point;
			public int Speed_Price;
			public int Accel;
			public int Accel_Point;
			public int Accel_Price;
			public int Boost;
			public int Boost_Point;
			public int Boost_Price;
			public float Skill_Add;
			public int Skill_Price;
			public int Gold_Percent;
			public int Gold_Price;
		}
	}
}
