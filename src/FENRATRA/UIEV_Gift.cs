/*
 * Holds static shared state: an end callback that takes a success flag, and an integer Current.
 */
#define ANDROID
#define ANDROID_WM


using UnityEngine;

using QUALARA;
using QUALARA.ScreenHandler;
using QUALARA.Graphic2D;
using QUALARA.UIParticle;
using QUALARA.UIParticle.UIMagic;
using static QUALARA.UICore;

namespace FENRATRA
{
	public class UIEV_Gift
	{
		//==============================
		// Flag
		//==============================
		public delegate void D_End (bool p_ok);
		public static D_End E_End_Once;
		/// <summary>
		/// Active exactly while E_End_Once is non-null; assigning null to it ends the active state.
		/// </summary>
		public static bool isActive { get { return null == E_End_Once ? false : true; } }

		#region Player Data
		public static int Current;
		#endregion
	}
}
