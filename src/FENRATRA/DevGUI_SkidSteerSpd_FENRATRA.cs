namespace FENRATRA
{
	// The yaw rate (degrees/s) of a drift, before the slope's part.
	public class DevGUI_SkidSteerSpd_FENRATRA
	{
		/// <summary>
		/// Only the start value; the overlay shows it as "skid".
		/// </summary>
		public static float Value = 30f;
	}
}
