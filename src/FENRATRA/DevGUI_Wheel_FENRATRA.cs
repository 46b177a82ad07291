namespace FENRATRA
{
	// The speed (km/h) at which CarMove_FENRATRA turns the cars' wheels.
	public class DevGUI_Wheel_FENRATRA
	{
		/// <summary>
		/// Only the start value; the overlay shows it as "wheel".
		/// </summary>
		public static float Value = 150f;
	}
}
