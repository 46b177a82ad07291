/*
 * Passes each message straight to Unity's Debug at the matching level, with no prefix or
 * filtering.
 */
using UnityEngine;

namespace FENRATRA
{
	// The game's log: Unity's console.
	public class Debug_FENRATRA
	{
		public static void Log(object p_msg)
		{
			Debug.Log(p_msg);
		}

		/// <summary>
		/// Car_FENRATRA calls this when a car's start place is not found.
		/// </summary>
		public static void LogWarning(object p_msg)
		{
			Debug.LogWarning(p_msg);
		}

		public static void LogError(object p_msg)
		{
			Debug.LogError(p_msg);
		}
	}
}
