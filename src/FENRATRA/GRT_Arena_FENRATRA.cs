using	UnityEngine;
using	QUALARA;

namespace FENRATRA {

// The arena's background CG: Init draws the arena's picture (FENRATRA/UI/image2/arena/NN) through the GRT camera
// into a RenderTexture, End reads it back into T2D, which the arena's materials use (Arena_FENRATRA).
public class GRT_Arena_FENRATRA {
	private		const int				SIZE = 512;

	static		RenderTexture			m_RT;
	static		GameObject				m_GO;

	public static	Texture2D			T2D { get; private set; }

	public static void Init( int p_arena)
	{
		// No depth buffer: only one flat quad is drawn.
		m_RT = new RenderTexture( SIZE, SIZE, 0, RenderTextureFormat.ARGB32);

		GRT.Attach();
		GRT.Cam.targetTexture = m_RT;
		// Half of SIZE. The SIZE-unit quad then fills the 512 x 512 texture exactly (256 above and
		// 256 below the centre).
		GRT.Cam.orthographicSize = SIZE / 2;
		GRT.Cam.clearFlags = CameraClearFlags.Color;

		m_GO = GameObject.CreatePrimitive( PrimitiveType.Quad);
		m_GO.name = "GRT_Arena";
		m_GO.layer = Sys.Env.Layer.GRT;
		m_GO.transform.localScale = new Vector3( SIZE, SIZE, 1.0f);
		Material		mtrl = new Material( Shader.Find("Unlit/Texture"));
		// D2 pads the arena number, so arena 3 loads ".../arena/03".
		mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg( "FENRATRA/UI/image2/arena/" + p_arena.ToString("D2"));
		m_GO.renderer.material = mtrl;

		// Drawn once here; End must run afterwards to keep the picture.
		GRT.Cam.Render();
	}

	public static void End()
	{
		// The previous arena's texture is destroyed before it is replaced.
		if ( null != T2D) {
			GO_QUALARA.Destroy( T2D);
		}
		// Read back before m_RT is destroyed below, since m_RT is the source.
		T2D = Graphic_QUALARA.RT_2_Texture2D( m_RT);

		// Detached before m_RT is destroyed, so the camera never targets a destroyed texture.
		GRT.Cam.targetTexture = null;
		m_GO.renderer.material = null;
		GO_QUALARA.Destroy( m_GO);
		m_GO = null;
		GO_QUALARA.Destroy( m_RT);
		m_RT = null;
	}
} // class GRT_Arena_FENRATRA

}
