using UnityEngine;
using static QUALARA.UICore;

namespace FENRATRA{
	// What the rule pages of the race (UIEV_RuleC/D/K/R/S/T/V, one a mode) share. A rule page opens when the race
	// has faded in (Game_FENRATRA at Game_Tip_Rule) and its OK button closes it; the race then goes on to the item
	// check and the count down. In the chase (Shoot) the race goes on from Game_Tip_Rule to its count down
	// (ShootCarAICtr_FENRATRA.MaskMiddleGameBegin, set by UIEV_RuleC).
	public class UIEV_Rule {
		public static void Open(UI3D.Page_Rule p_page, Clickable.Delegate.D_Touch p_ok) {
			p_page.Show();
			p_page.Btn.OK.E_Click = p_ok;
		}

		public static void Close(UI3D.Page_Rule p_page) {
			p_page.Hide();
			// In the chase the step is left alone; the chase's count down starts from
			// ShootCarAICtr_FENRATRA.MaskMiddleGameBegin instead.
			if (Game_FENRATRA.GameMode != Game_FENRATRA.PlayMode.Shoot) {
				Game_FENRATRA.Step = Game_FENRATRA.GameStep.Game_CheckItem;
			}
		}

		// The target picture blinks at UI_Cfg.PointWarning.Interval while the page is open.
		public static void Blink(UI3D.Page_Rule p_page) {
			float interval = QUALARA.UI_Cfg.PointWarning.Interval;
			// A zero or negative interval would divide by zero, so the picture keeps its last
			// state.
			if (interval <= 0f) {
				return;
			}
			// Shown for one interval, hidden for the next: with 0.5, 1.2s gives 2 (shown) and 1.6s
			// gives 3 (hidden).
			p_page.Img.Target.Disp = 0 == (int)(Time.realtimeSinceStartup / interval) % 2;
		}
	}
}
