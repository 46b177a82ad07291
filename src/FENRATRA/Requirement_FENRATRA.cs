namespace FENRATRA
{
	// The device class the graphics settings are chosen for (texture sizes, skybox, reflection layers).
	public class Requirement_FENRATRA
	{
		public enum HwLevel
		{
			Low,
			Medium,
			High,
		}

		/// <summary>
		/// Starts at High; the graphics settings follow whatever value it holds.
		/// </summary>
		public static HwLevel Level = HwLevel.High;
	}
}
