using static QUALARA.UICore;

namespace FENRATRA{
	// The rule page of the versus race (see UIEV_Rule).
	public class UIEV_RuleV {
		public static bool isActive { get; private set; }

		public static void Init() {
			isActive = true;
			UIEV_Rule.Open(UI3D.RuleV, E_Click_OK);
		}

		public static void Framemove() {
			// Blinks only between Init and OK; after OK the hidden page keeps its last blink
			// state.
			if (isActive) {
				UIEV_Rule.Blink(UI3D.RuleV);
			}
		}

		private static void E_Click_OK(Clickable p_tgt) {
			isActive = false;
			UIEV_Rule.Close(UI3D.RuleV);
		}
	}
}
