namespace FENRATRA
{
	// The user's top speed (km/h), which CarMove_FENRATRA applies every frame; Car_FENRATRA.loadData sets it from
	// the car sheet (car.txt "speed"; 150 is the first car's).
	public class DevGUI_Speed_FENRATRA
	{
		/// <summary>
		/// Only the start value until the car sheet sets it; shown as "speed".
		/// </summary>
		public static float Value = 150f;
	}
}
