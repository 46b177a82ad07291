using UnityEngine;
using static QUALARA.UICore;

namespace FENRATRA{
	// The About screen (opened from the settings): the game's name and version. Back returns to the settings.
	public class UIEV_About {
		public static void Init() {
			GRT_UI_FENRATRA.Overlay("setup_1", "about_2", false);
			UI3D.About.Show();
			UI3D.About.Img.SubName_Default.Show();
			UI3D.About.Img.SubName_Spring.Hide();
			UI3D.About.Num.Version.setValue(AndroidStatic.VersionCode);
		}

		private static void P_Cleanup() {
			UI3D.About.Hide();
		}

		public static void Back() {
			P_Cleanup();
			// Hide the About screen before switching the step, so it is gone when the settings
			// screen is entered again.
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Setup_Enter;
		}

		public static void To_Setup() {
			P_Cleanup();
		}
	}
}
