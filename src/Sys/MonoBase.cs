using UnityEngine;

namespace Sys
{
	// Base of the scene classes: holds the scene's main (set by Env.Construct) and the scene's cameras.
	public class MonoBase : MonoBehaviour
	{
		public class Cameras
		{
			public Camera Main;
		}

		public static iMain Main { get; set; }
		public static Cameras Cam { get; set; }
	}
}
