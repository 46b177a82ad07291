using UnityEngine;

namespace FENRATRA
{
	// A start point on the track: CspMgr_FENRATRA moves its car start position (CarStartPosition_FENRATRA.StartPoint) to this transform.
	public class StartPoint_FENRATRA : MonoBehaviour
	{
	}
}
