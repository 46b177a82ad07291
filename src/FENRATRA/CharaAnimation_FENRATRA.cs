/*
 * Collects the character animation clip names as string constants, for callers to pass wherever a
 * clip is named.
 */
using UnityEngine;

namespace FENRATRA
{
	public class CharaAnimation_FENRATRA
	{
		public const string AccStart = "chara_accstart";
		public const string AccLoop = "chara_accloop";
		public const string AccStop = "chara_accstop";
		public const string Attack = "chara_attack";
		public const string BackLeft = "chara_backleft";
		public const string BackRight = "chara_backright";
		public const string Fail = "chara_fail";
		public const string RotateLeft = "chara_rotateleft";
		public const string RotateRight = "chara_rotateright";
		/// <summary>
		/// Each left and right turn or rotate has a base clip plus a _Restore clip and a _Hold
		/// clip, so all three names must exist for each direction.
		/// </summary>
		public const string RotateLeft_Restore = "chara_rotateleft_restore";
		public const string RotateRight_Restore = "chara_rotateright_restore";
		public const string RotateLeft_Hold = "chara_rotateleft_hold";
		public const string RotateRight_Hold = "chara_rotateright_hold";
		public const string Select = "chara_select";
		public const string Run = "chara_run";
		/// <summary>
		/// The member is named Standby, but its value is the idle clip name.
		/// </summary>
		public const string Standby = "chara_idle";
		public const string Start = "chara_start";
		public const string TurnLeft = "chara_turnleft";
		public const string TurnRight = "chara_turnright";
		public const string TurnLeft_Restore = "chara_turnleft_restore";
		public const string TurnRight_Restore = "chara_turnright_restore";
		public const string TurnLeft_Hold = "chara_turnleft_hold";
		public const string TurnRight_Hold = "chara_turnright_hold";
		/// <summary>
		/// These two end in "_l" and "_r", not in the full left and right words used by the other
		/// constants.
		/// </summary>
		public const string TurnRoundLeft = "chara_turnround_l";
		public const string TurnRoundRight = "chara_turnround_r";
		public const string UnderAttack = "chara_underattack";
		public const string Win = "chara_win";
	}
}
