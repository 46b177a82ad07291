using System.Collections.Generic;
using UnityEngine;

// HTTP requests through WWW: Load starts one, Framemove (once a frame) hands each finished one to its callback.
public class QUALARA_HttpMgr
{
    private class Request
    {
        public WWW Www;
        public object From;
        public SL_Delegate_Loader CB;
        public List<QUALARA_Resource> Res;
    }

    private string m_Name;
    private List<Request> m_List = new List<Request>();

    public QUALARA_HttpMgr(string p_name)
    {
        m_Name = p_name;
    }

    public void Load(string p_url, object p_from, SL_Delegate_Loader p_cb, List<QUALARA_Resource> p_res)
    {
        Request req = new Request();
        req.Www = new WWW(p_url);
        req.From = p_from;
        req.CB = p_cb;
        req.Res = p_res;
        m_List.Add(req);
    }

    // The callback gets the WWW, or null when the request failed.
    public void Framemove()
    {
        // i advances only past unfinished requests. RemoveAt shifts the next request into slot i.
        for (int i = 0; i < m_List.Count; )
        {
            Request req = m_List[i];
            if (!req.Www.isDone)
            {
                i++;
                continue;
            }
            m_List.RemoveAt(i);
            WWW www = req.Www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning(m_Name + ": " + www.error);
                www = null;
            }
            // The request is removed before its callback runs. A Load made inside the callback is
            // appended and checked later in this same pass.
            req.CB(www, req.From, req.Res);
        }
    }
}
