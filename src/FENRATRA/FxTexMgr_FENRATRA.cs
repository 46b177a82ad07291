namespace FENRATRA {

// The textures of the effects. The effects (FX_Mgr) bring their own with their prefabs, so nothing is kept here
// and the end of a race has nothing to free.
public class FxTexMgr_FENRATRA {
	/// <summary>
	/// Does nothing, so it may be called at the end of any race.
	/// </summary>
	public static void Cleanup()
	{
	}
} // class FxTexMgr_FENRATRA

}
