/*
 * Loads the story sheet rows into StoryData values, indexed both by their No key and in sheet
 * order. Parse reads each row's columns by position into a fresh struct, keeps the first row for
 * each No and logs later duplicates. calcStageCount counts a chapter's stages from the keys, and
 * Current holds the row chosen for the coming race.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	// Sheet "story" (FENRATRA/Value/IN/story): line 1 is the header, then one row per stage:
	// no, mode, arena, startpoint, bonus, round, obstacle, descrip, min, limit_3st, limit_2st, limit_1st, recommand, bonus_3st, bonus_2st, bonus_1st
	// no = chapter * 10 + stage (chapter 1..4, stage from 0); the columns from mode to recommand are those of the sheet "free".
	public class Value_Story_FENRATRA
	{
		private StoryData[] m_Ary_Data;
		private Dictionary<int, StoryData> m_Dict_Data = new Dictionary<int, StoryData>();

		public Value_Story_FENRATRA()
		{
		}

		public StoryData Current
		{
			get;
			set;
		}

		public Dictionary<int, StoryData> Dict_Data
		{
			get { return m_Dict_Data; }
		}

		public StoryData[] Ary_Data
		{
			get { return m_Ary_Data; }
		}

		public int calcStageCount(int p_chapter)
		{
			int cnt = 0;

			foreach (int key in m_Dict_Data.Keys)
				{
					// Integer division groups keys by tens: keys 20 to 29 count for chapter 2, so
					// a chapter holds at most 10 stages.
					if (key / 10 == p_chapter)
						cnt++;
				}
			return cnt;
		}

		public void Parse(Value_RAW_FENRATRA p_val)
		{
			List<StoryData> list = new List<StoryData>();
			StoryData data;

			for (int i = 0; i < p_val.AA_Value.Length; i++)
				{
					// int.TryParse writes 0 on failure, so a blank or bad number cell becomes 0;
					// the two string columns are taken as they are.
					data = default(StoryData);
					P_Parse(ref data, p_val.AA_Value[i]);

					// The first row with a given No wins; m_Ary_Data holds only the rows that went
					// into the dictionary, in sheet order.
					if (m_Dict_Data.ContainsKey(data.No))
						Debug_FENRATRA.Log("duplicate story #" + data.No);
					else
						{
							m_Dict_Data.Add(data.No, data);
							list.Add(data);
						}
				}
			m_Ary_Data = list.ToArray();
		}

		private void P_Parse(ref StoryData p_val, string[] p_aa)
		{
			int ary_i = 0;

			//--------
			int.TryParse(p_aa[ary_i], out p_val.No);
			ary_i++;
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
			// descrip is skipped, so a row still needs that column for the later ones to line up.
			ary_i++; // descrip
			//-------
			int.TryParse(p_aa[ary_i], out p_val.Min);
			ary_i++;
			// The sheet gives limits and bonuses from 3st to 1st, the reverse of the order
			// UIEV_Stage shows them in.
			int.TryParse(p_aa[ary_i], out p_val.Limit_3st);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Limit_2st);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Limit_1st);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Recommand);
			ary_i++;
			//-------
			int.TryParse(p_aa[ary_i], out p_val.Bonus_3st);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Bonus_2st);
			ary_i++;
			int.TryParse(p_aa[ary_i], out p_val.Bonus_1st);
			ary_i++;
		}

		//================================================================

		public static Value_Story_FENRATRA Load(Value_RAW_FENRATRA p_val)
		{
			Value_Story_FENRATRA data = new Value_Story_FENRATRA();

			data.Parse(p_val);
			return data;
		}

		//================================================================

		public struct StoryData
		{
			public int No;
			public int Mode;
			public int Arena;
			public string StartPoint;
			public string Bonus;
			public int Round;
			public int Obstacle;
			public int Min;
			public int Limit_3st;
			public int Limit_2st;
			public int Limit_1st;
			public int Recommand;
			public int Bonus_3st;
			public int Bonus_2st;
			public int Bonus_1st;
		}
	}
}
