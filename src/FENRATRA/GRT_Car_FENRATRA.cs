namespace FENRATRA {

// The cars' counterpart of GRT_NPC_FENRATRA (a shared sheet the models' UVs are moved onto). The race's cars keep
// their own textures, so no car sheet is made: there are no adjusted meshes to forget and no sheet to free.
public class GRT_Car_FENRATRA {
	/// <summary>
	/// Both do nothing, as there is no car sheet.
	/// </summary>
	public static void E_endAdjustUV()
	{
	}

	public static void Term()
	{
	}
} // class GRT_Car_FENRATRA

}
