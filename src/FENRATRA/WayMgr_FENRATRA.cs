using UnityEngine;

namespace FENRATRA
{
	// Marks /Stage/Routes, the holder of the stage's routes (Route_CenterRing).
	public class WayMgr_FENRATRA : MonoBehaviour
	{
	}
}
