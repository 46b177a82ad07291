namespace FENRATRA
{
	// The distance (m) from the user beyond which a car shows its combined (low detail) model.
	public class DevGUI_CarCombined_FENRATRA
	{
		/// <summary>
		/// With 30 m, a car 31 m from the user shows its combined model.
		/// </summary>
		public static float Value = 30f;
	}
}
