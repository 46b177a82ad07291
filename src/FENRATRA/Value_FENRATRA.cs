/*
 * Keeps the game's parsed value tables in static fields and fills them from resource files under
 * FENRATRA/Value/IN/. Load walks m_Ary_Sheet. For each sheet it reads the bytes through
 * QUALARA.String_QUALARA.LoadRaw_FromResources, splits them into a Value_RAW_FENRATRA, and hands
 * that to the matching table class's Load. A sheet that fails to load is logged and skipped, so
 * its static field keeps its previous value, null before any load. The static getters return
 * whatever Load last stored, so Load has to run before they are read.
 */
using UnityEngine;

namespace FENRATRA
{
	public class Value_FENRATRA : MonoBehaviour
	{
		// input file ext
		public const string Ext = "";

		// resource dir
		public const string ResDir_Value = "FENRATRA/Value/";
		public const string ResDir_Input = ResDir_Value + "IN/";

		//---------------
		public const string Sheet_Achieve = "achieve";
		public const string Sheet_AiType = "ai_type";
		public const string Sheet_Car = "car";
		public const string Sheet_Free = "free";
		public const string Sheet_FreeAI = "free_ai";
		public const string Sheet_Mission = "mission";
		public const string Sheet_Story = "story";
		public const string Sheet_StoryAI = "story_ai";
		public const string Sheet_StoryClear = "story_clear";
		public const string Sheet_Ver = "ver";

		//---------------
		public const string ErrMsg_LoadFile = "读取文件错误：";

		static private Value_Achieve_FENRATRA m_Achieve;
		static private Value_AiType_FENRATRA m_AiType;
		static private Value_Car_FENRATRA m_Car;
		static private Value_Free_FENRATRA m_Free;
		static private Value_FreeAI_FENRATRA m_FreeAI;
		static private Value_Mission_FENRATRA m_Mission;
		static private Value_Story_FENRATRA m_Story;
		static private Value_StoryAI_FENRATRA m_StoryAI;
		static private Value_StoryClear_FENRATRA m_StoryClear;
		/// <summary>
		/// The position of each name here is bound to a case index in Load's switch: 0 achieve, 1
		/// ai_type, through 8 story_clear. Inserting or reordering names would send tables to the
		/// wrong parser. The ver sheet at index 9 is read and split but matches no case, so it is
		/// not stored.
		/// </summary>
		static private string[] m_Ary_Sheet =
		{
			Sheet_Achieve,
			Sheet_AiType,
			Sheet_Car,
			Sheet_Free,
			Sheet_FreeAI,
			Sheet_Mission,
			Sheet_Story,
			Sheet_StoryAI,
			Sheet_StoryClear,
			Sheet_Ver
		};

		// static function

		static public Value_Achieve_FENRATRA Achieve
		{
			get { return m_Achieve; }
		}
		static public Value_AiType_FENRATRA AiType
		{
			get { return m_AiType; }
		}
		static public Value_Car_FENRATRA Car
		{
			get { return m_Car; }
		}
		static public Value_Free_FENRATRA Free
		{
			get { return m_Free; }
		}
		static public Value_FreeAI_FENRATRA FreeAI
		{
			get { return m_FreeAI; }
		}
		static public Value_Mission_FENRATRA Mission
		{
			get { return m_Mission; }
		}
		static public Value_Story_FENRATRA Story
		{
			get { return m_Story; }
		}
		static public Value_StoryAI_FENRATRA StoryAI
		{
			get { return m_StoryAI; }
		}
		static public Value_StoryClear_FENRATRA StoryClear
		{
			get { return m_StoryClear; }
		}

		static public void Load()
		{
			int i;
			Value_RAW_FENRATRA raw;

			for (i = 0; i < m_Ary_Sheet.Length; i++)
				{
					raw = P_Load_Raw(m_Ary_Sheet[i]);
					if (raw == null)
						{
							Debug_FENRATRA.LogError("load " + m_Ary_Sheet[i] + " failed.");
							continue;
						}

					// The switch keys on the loop index rather than the sheet name, which is why
					// m_Ary_Sheet's order matters.
					switch (i)
						{
							case 0:
								m_Achieve = Value_Achieve_FENRATRA.Load(raw);
								break;
							case 1:
								m_AiType = Value_AiType_FENRATRA.Load(raw);
								break;
							case 2:
								m_Car = Value_Car_FENRATRA.Load(raw);
								break;
							case 3:
								m_Free = Value_Free_FENRATRA.Load(raw);
								break;
							case 4:
								m_FreeAI = Value_FreeAI_FENRATRA.Load(raw);
								break;
							case 5:
								m_Mission = Value_Mission_FENRATRA.Load(raw);
								break;
							case 6:
								m_Story = Value_Story_FENRATRA.Load(raw);
								break;
							case 7:
								m_StoryAI = Value_StoryAI_FENRATRA.Load(raw);
								break;
							case 8:
								m_StoryClear = Value_StoryClear_FENRATRA.Load(raw);
								break;
						}
				}
		}

		// private

		static private void P_Load_Story()
		{
		}

		static private Value_RAW_FENRATRA P_Load_Raw(string p_name)
		{
			byte[] buf = P_Load_Table(p_name);
			if (buf == null) return null;

			Value_RAW_FENRATRA raw;

			raw = Value_RAW_FENRATRA.Load(buf);
			return raw;
		}

		/// <summary>
		/// The path is ResDir_Input plus the sheet name plus Ext; for the car sheet it starts with
		/// FENRATRA/Value/IN/car.
		/// </summary>
		static private byte[] P_Load_Table(string p_name)
		{
			string path = ResDir_Input + p_name + Ext;

			byte[] buf = QUALARA.String_QUALARA.LoadRaw_FromResources(path);
			// A null buffer is reported through P_Dialog_Error and returned as null, which makes
			// Load log the sheet and move on.
			if (buf == null)
				{
					P_Dialog_Error(ErrMsg_LoadFile + path);
					return null;
				}
			return buf;
		}

		static private void P_Dialog_Error(string p_text)
		{
		}

		//================================================================
		public class AiCarData
		{
			public string Model;
			public string AiType;
			public float BackAcceler;
		}
	}
}
