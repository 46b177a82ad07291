using UnityEngine;

namespace FENRATRA
{
	// The effect of a pickup or a hit on a car: switched off when done, as FX_AutoDeactive does,
	// so that CarCollision_FENRATRA finds it idle and plays it again (FX_Mgr.replayFX).
	public class FX_Bonus : FX_AutoDeactive
	{
	}
}
