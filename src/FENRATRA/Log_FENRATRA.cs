using UnityEngine;

namespace FENRATRA
{
	// The scene loader's log: Unity's console.
	public class Log_FENRATRA
	{
		/// <summary>
		/// Static, so callers need no instance; the message goes to Debug.Log unchanged.
		/// </summary>
		public static void Log(string p_msg)
		{
			Debug.Log(p_msg);
		}
	}
}
