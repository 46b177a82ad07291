// Stand-in for the project's copy of Unity Standard Assets' MobileBloom image effect: inert; Instance is the
// last one awoken (callers also set it).
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
	public static MobileBloom Instance;

	void Awake()
	{
		Instance = this;
	}
}
