namespace QUALARA{

/// <summary>
/// PlatformDir ends with '/', so a bundle name can be appended to it directly.
/// </summary>
public class Path_QUALARA
{
    // The folder of the asset bundles built for the target platform (under Resources "FENRATRA/AB/").
    public const string PlatformDir = "android/";
}

}
