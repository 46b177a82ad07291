using UnityEngine;

namespace FENRATRA
{
	// A car's own parameters, handed by CarMove_FENRATRA to its parts (shield, stealth, magnet, skid, impact).
	// The times are the ones of the config (game: car/shield, car/stealth).
	public class CarParam_FENRATRA
	{
		/// <summary>
		/// Read from the config on each get; a shield takes the value only when it is enabled.
		/// </summary>
		public float Shield_Time
		{
			get { return GameCfg_FENRATRA.Car.Shield; }
		}

		public float Stealth_Time
		{
			get { return GameCfg_FENRATRA.Car.Stealth; }
		}
	}
}
