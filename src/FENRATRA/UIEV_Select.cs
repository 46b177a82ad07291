using UnityEngine;
using static QUALARA.UICore;

namespace FENRATRA{
	// The tutorial's choice of the race control: left tilts the phone, right uses the virtual buttons.
	public class UIEV_Select {
		// The tutorial waits for the choice.
		public static bool isWait { get; private set; }

		public static void Init() {
			isWait = true;
			UI3D.Select.Show();
			UI3D.Select.Btn.Left.E_Click = E_Click_Left;
			UI3D.Select.Btn.Right.E_Click = E_Click_Right;
		}

		private static void E_Click_Left(Clickable p_tgt) {
			P_End(0);
		}

		private static void E_Click_Right(Clickable p_tgt) {
			P_End(1);
		}

		private static void P_End(int p_virtual) {
			// Left stores 0 (tilt) and right stores 1 (virtual buttons); the setter also saves it
			// and sets UIEV_Game.useVirtualButton.
			UIEV_Setup.mUseVirtualBut = p_virtual;
			// The handlers are dropped so that a second tap can't store the choice again.
			UI3D.Select.Btn.Left.E_Click = null;
			UI3D.Select.Btn.Right.E_Click = null;
			UI3D.Select.Hide();
			isWait = false;
		}
	}
}
