using UnityEngine;

namespace FENRATRA
{
	// The text style of the race's debug overlay (DevGUI_FENRATRA): white, sized to the screen's height.
	public class Font_FENRATRA
	{
		public static GUIStyle Style { get; private set; }

		public static void Load()
		{
			Style = new GUIStyle();
			// At least 12 px; a screen 1080 px high gives 1080 / 40 = 27.
			Style.fontSize = Mathf.Max(12, Screen.height / 40);
			Style.normal.textColor = Color.white;
		}
	}
}
