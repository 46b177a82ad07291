using System.Collections.Generic;

// Called by QUALARA_HttpMgr when a request ends: p_data is the finished WWW (null when the request failed),
// p_from what the request was given as its origin, p_res the resources it asked for.
public delegate void SL_Delegate_Loader(object p_data, object p_from, List<QUALARA_Resource> p_res);
