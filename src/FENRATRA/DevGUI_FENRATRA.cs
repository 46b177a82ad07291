using UnityEngine;

namespace FENRATRA
{
	// The race's debug overlay: the frame rate and the tuning values, shown when the config asks for it
	// (game.xml debug/fps/disp != 0).
	public class DevGUI_FENRATRA
	{
		public static void OnGUI_Game()
		{
			if (0 == GameCfg_FENRATRA.Debug_Cfg.FPS.Disp)
			{
				return;
			}
			// deltaTime is 0 while Time.timeScale is 0; the overlay then shows fps 0 instead of
			// dividing by zero.
			float fps = Time.deltaTime > 0f ? 1f / Time.deltaTime : 0f;
			GUI.TextArea(new Rect(0, 0, 320, 100),
				"fps " + fps.ToString("F1") +
				"\nspeed " + DevGUI_Speed_FENRATRA.Value + " wheel " + DevGUI_Wheel_FENRATRA.Value +
				"\ntilt " + DevGUI_CRA_FENRATRA.Value + " (" + DevGUI_CRA_FENRATRA.Result.ToString("F3") + ")" +
				"\nlod " + DevGUI_CarCombined_FENRATRA.Value + " skid " + DevGUI_SkidSteerSpd_FENRATRA.Value,
				Font_FENRATRA.Style);
		}
	}
}
