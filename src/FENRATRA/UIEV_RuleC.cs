using static QUALARA.UICore;

namespace FENRATRA{
	// The rule page of the chase (Shoot) race (see UIEV_Rule).
	public class UIEV_RuleC {
		public static bool isActive { get; private set; }

		public static void Init() {
			isActive = true;
			UIEV_Rule.Open(UI3D.RuleC, E_Click_OK);
		}

		public static void Framemove() {
			if (isActive) {
				UIEV_Rule.Blink(UI3D.RuleC);
			}
		}

		private static void E_Click_OK(Clickable p_tgt) {
			isActive = false;
			UIEV_Rule.Close(UI3D.RuleC);
			// Close leaves the step alone in Shoot, so this flag is what lets the chase start its
			// count down.
			ShootCarAICtr_FENRATRA.MaskMiddleGameBegin = true;
		}
	}
}
