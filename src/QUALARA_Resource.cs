// A resource a QUALARA_HttpMgr request asks for; the callers only name it (the first three arguments are always null).
public class QUALARA_Resource
{
    public string Name;

    /// <summary>
    /// Only p_name is kept; the other arguments are not stored.
    /// </summary>
    public QUALARA_Resource(object p_data, object p_type, object p_ud, string p_name)
    {
        Name = p_name;
    }
}
