using	UnityEngine;
using	QUALARA;

namespace FENRATRA {

// Draws the effects of FxGRT_FENRATRA through the GRT camera into a texture, once a frame during the race.
public class GRT_FX_FENRATRA {
	private		const int				SIZE = 256;

	static		RenderTexture			m_RT;

	public static void Init()
	{
		GRT.Attach();
		// Unlike the arena's, this one has a 16-bit depth buffer for the effects under FxGRT.
		m_RT = new RenderTexture( SIZE, SIZE, 16, RenderTextureFormat.ARGB32);
	}

	public static void Render()
	{
		// Nothing is drawn before Init or after Term.
		if ( null == m_RT || null == GRT.Cam) {
			return;
		}
		// The camera's own target is put back afterwards, so a target set elsewhere (as
		// GRT_Arena_FENRATRA sets) is kept.
		RenderTexture		rt = GRT.Cam.targetTexture;
		GRT.Cam.targetTexture = m_RT;
		GRT.Cam.Render();
		GRT.Cam.targetTexture = rt;
	}

	public static void Term()
	{
		if ( null != m_RT) {
			GO_QUALARA.Destroy( m_RT);
		}
		m_RT = null;
	}
} // class GRT_FX_FENRATRA

}
