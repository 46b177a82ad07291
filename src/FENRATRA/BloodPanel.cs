using UnityEngine;

namespace FENRATRA
{
	// The hit splash that the tutorial puts in front of the race camera. Nothing is drawn.
	public class BloodPanel : MonoBehaviour
	{
	}
}
