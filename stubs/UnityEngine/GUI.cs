// Stand-in for UnityEngine's immediate-mode GUI (Unity 4): inert. Nothing is drawn and nothing is
// clicked headless: buttons return false, toggles return the value passed in, and a text area the
// value passed in, or the text typed (TypeText, by the host and tests: stand-in only) into the text area
// drawn next.
using System;

namespace UnityEngine
{
	public static class GUI
	{
		static string s_Typed;

		// The text the user types into the text area on the screen.
		public static void TypeText(string p_text)
		{
			s_Typed = p_text;
		}

		public static bool Button(Rect p_position, string p_text)
		{
			// This returns false wherever it is called, while Unity throws when GUI functions are
			// called outside OnGUI.
			return false;
		}

		public static string TextArea(Rect p_position, string p_text, GUIStyle p_style)
		{
			if (s_Typed != null)
			{
				p_text = s_Typed;
				s_Typed = null;
			}
			return p_text;
		}
	}

	public static class GUILayout
	{
		public static bool Button(string p_text, params GUILayoutOption[] p_options)
		{
			return false;
		}

		public static bool Toggle(bool p_value, string p_text, params GUILayoutOption[] p_options)
		{
			return p_value;
		}

		public static GUILayoutOption Width(float p_width)
		{
			return new GUILayoutOption();
		}
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}

	public class GUIStyle
	{
		GUIStyleState m_Normal = new GUIStyleState();

		public GUIStyle()
		{
		}

		public int fontSize { get; set; }

		public GUIStyleState normal
		{
			get { return m_Normal; }
			set { m_Normal = value; }
		}
	}

	public class GUIStyleState
	{
		public GUIStyleState()
		{
		}

		public Color textColor { get; set; }
	}
}
