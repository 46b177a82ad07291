using static QUALARA.UICore;

namespace FENRATRA{
	// The rule page of the knockout race (see UIEV_Rule).
	public class UIEV_RuleK {
		public static bool isActive { get; private set; }

		public static void Init() {
			isActive = true;
			UIEV_Rule.Open(UI3D.RuleK, E_Click_OK);
		}

		private static void E_Click_OK(Clickable p_tgt) {
			// Cleared before Close, so isActive is already false when the step moves on.
			isActive = false;
			UIEV_Rule.Close(UI3D.RuleK);
		}
	}
}
