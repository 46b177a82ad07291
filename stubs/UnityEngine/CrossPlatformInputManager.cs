// Stand-in for Unity Standard Assets' CrossPlatformInputManager (global namespace, as the caller names it):
// the axis is read from UnityEngine.Input.
using UnityEngine;

public static class CrossPlatformInputManager
{
	public static float GetAxis(string p_name)
	{
		return Input.GetAxis(p_name);
	}
}
