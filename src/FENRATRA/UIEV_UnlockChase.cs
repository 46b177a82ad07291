using static QUALARA.UICore;

namespace FENRATRA{
	// The notice, over the result of a story race, that a mode is now open: the chase (p_chase) or the raiders.
	// Either button closes it.
	public class UIEV_UnlockChase {
		/// <summary>
		/// Lets other screens see that the notice is up.
		/// </summary>
		public static bool isActive { get; private set; }

		public static void Init(bool p_chase) {
			isActive = true;
			UI3D.UnlockChase.Show();
			// Exactly one of the two texts is shown.
			UI3D.UnlockChase.Img.Font_Chase.Disp = p_chase;
			UI3D.UnlockChase.Img.Font_Deposer.Disp = !p_chase;
			UI3D.UnlockChase.Btn.Yes.E_Click = E_Click_Close;
			UI3D.UnlockChase.Btn.No.E_Click = E_Click_Close;
		}

		private static void E_Click_Close(Clickable p_tgt) {
			isActive = false;
			UI3D.UnlockChase.Hide();
		}
	}
}
