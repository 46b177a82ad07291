namespace FENRATRA
{
	// Tilt steering: Value is the gain on the change of the device's x acceleration, Result the steering it gave
	// on the last frame (CarMove_FENRATRA writes it).
	public class DevGUI_CRA_FENRATRA
	{
		/// <summary>
		/// The default gain of 1 uses the change in x acceleration as it is.
		/// </summary>
		public static float Value = 1f;
		public static float Result;
	}
}
