using	UnityEngine;
using	QUALARA;

namespace FENRATRA {

// The stage of the effects drawn through the GRT camera: an object "FxGRT" on layer GRT, in front of the camera,
// for the race; GRT_FX_FENRATRA draws what is under it.
public class FxGRT_FENRATRA {
	private		const string			GOName = "FxGRT";

	static		Transform				m_TF;

	public static void Init()
	{
		// GRT is attached before GRT.TF_FX is used as the parent.
		GRT.Attach();
		m_TF = GO_QUALARA.New( GOName, GRT.TF_FX);
		// On layer GRT so the GRT camera draws it.
		m_TF.gameObject.layer = Sys.Env.Layer.GRT;
		// 100 units along z under GRT.TF_FX.
		m_TF.localPosition = new Vector3( 0.0f, 0.0f, 100.0f);
	}

	public static void Cleanup()
	{
		if ( null != m_TF) {
			GO_QUALARA.Destroy( m_TF);
		}
		// Cleared even when already null, so Init can run again.
		m_TF = null;
	}
} // class FxGRT_FENRATRA

}
