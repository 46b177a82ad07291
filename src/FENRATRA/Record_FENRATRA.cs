/*
 * Plain data holder for one play result whose public fields are read and written directly. Each
 * field has a matching short XN_ name constant, and nothing in this class links a field to its
 * constant.
 */
namespace FENRATRA
{
	public class Record_FENRATRA
	{
		/////////////////////////////////////
		//	Node Name
		/////////////////////////////////////
		public const string XN_ID = "id";
		public const string XN_Arena = "are";
		public const string XN_Chara = "cha";
		public const string XN_BestTime = "b-t";
		public const string XN_Rating = "rat";
		public const string XN_GameType = "g-t";
		public const string XN_GameMode = "g-m";
		public const string XN_Win = "win";
		public const string XN_StoryChapter = "s_c";
		public const string XN_StoryStage = "s_s";

		public int ID;
		public int Arena;
		public string Chara;
		public float BestTime;
		public int Rating;
		/// <summary>
		/// GameType and GameMode use enums nested in Game_FENRATRA.
		/// </summary>
		public Game_FENRATRA.PlayType GameType;
		public Game_FENRATRA.PlayMode GameMode;
		public int Win;
		public int Story_Chapter;
		public int Story_Stage;
	}
}
