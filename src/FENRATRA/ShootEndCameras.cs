namespace FENRATRA
{
	// The end of a chase: from the boss's end (Shoot_FENRATRA.ShootEndCreatCam) until the result screen
	// gives the camera back, the race takes no input.
	public class ShootEndCameras
	{
		public static bool DonControlGame { get; set; }

		/// <summary>
		/// Gives the input back to the race. ShootEndCreatCam is what takes it.
		/// </summary>
		public static void RecoverCamera()
		{
			DonControlGame = false;
		}
	}
}
