using UnityEngine;
using QUALARA;

// The render-to-texture camera: GRT_UI_FENRATRA composes the UI atlas with it and GRT_NPC_FENRATRA the NPC sheet.
// An orthographic camera on the GameObject "GRT" that sees only layer GRT and is off unless rendering; whoever uses it
// sets its size and target.
public static class GRT
{
	private const string GOName = "GRT";

	private static Camera m_Cam = null;

	public static Camera Cam { get { return m_Cam; } }
	public static Transform TF_FX { get { return m_Cam.transform; } }
	public static bool Enabled { set { m_Cam.enabled = value; } }

	// makes the camera if there is none (or it went with its scene)
	public static void Attach()
	{
		if (null != m_Cam)
		{
			return;
		}
		m_Cam = GO_QUALARA.New(GOName).gameObject.AddComponent<Camera>();
		m_Cam.orthographic = true;
		m_Cam.cullingMask = 1 << Sys.Env.Layer.GRT;
		m_Cam.enabled = false;
	}

	public static void Term()
	{
		if (null != m_Cam)
		{
			GO_QUALARA.Destroy(m_Cam.gameObject);
		}
		m_Cam = null;
	}
}
