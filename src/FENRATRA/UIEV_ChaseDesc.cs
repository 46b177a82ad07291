/*
 * Shows the chase description overlay unless it is already visible. Any tap closes it, and cleanup
 * clears UIEV_Chase.showDes and removes the touch handler.
 */
using UnityEngine;
using FENRATRA;
using QUALARA;
using static QUALARA.UICore;

namespace FENRATRA{
	public class UIEV_ChaseDesc {
		public static void Init()
		{
			if( UI3D.ChaseDesc.Disp == true )
			{
				return;
			}
			UI3D.ChaseDesc.Show();
			Input_QUALARA.registerTouch_Began_HighPriority( E_Began );
		}

		private static bool E_Began(Touch_QUALARA p_val)
		{
			P_Cleanup();
			return ( false );
		}

		public static void Cleanup()
		{
			P_Cleanup();
		}

		private static void P_Cleanup()
		{
			UIEV_Chase.showDes = false;
			UI3D.ChaseDesc.Hide();
			Input_QUALARA.unregisterTouch_Began( E_Began );
		}
	}
}
