// Stand-in for UnityEngine.Debug (Unity 4): each message goes to Host.Log as one line, warnings and errors
// marked "Warning: " / "Error: " as Unity's console marks them; an exception as its type, message and stack.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		// Drawing is inert.
		public static void DrawLine(Vector3 p_start, Vector3 p_end, Color p_color)
		{
		}

		public static void Log(object p_message)
		{
			Host.Log(P_Text(p_message));
		}

		public static void LogWarning(object p_message)
		{
			Host.Log("Warning: " + P_Text(p_message));
		}

		public static void LogError(object p_message)
		{
			Host.Log("Error: " + P_Text(p_message));
		}

		public static void LogException(Exception p_exception)
		{
			string line = "Error: " + p_exception.GetType().Name + ": " + p_exception.Message;
			if (p_exception.StackTrace != null)
			{
				line += Environment.NewLine + p_exception.StackTrace;
			}
			Host.Log(line);
		}

		private static string P_Text(object p_message)
		{
			return p_message == null ? "Null" : p_message.ToString();
		}
	}
}
