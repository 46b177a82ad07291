/*
 * Loads textures stored as packed archives inside TextAsset resources. Each asset's bytes are
 * unpacked with PackageFile_QUALARA, the entry named after the path's file name plus .png or .jpg
 * is decoded into a Texture2D, and the asset is then unloaded. Synchronous loads run the whole
 * chain at once. AsyncLoad_fromResources_inPkg starts a ResourceRequest that Framemove must poll
 * each frame to finish through the same P_postLoad step. Paths are lower-cased first, and a static
 * cache keyed by that path keeps results only for paths containing fenratra/ui/main or
 * fenratra/ui/game.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace QUALARA{
public class T2D_QUALARA
{
	public T2D_QUALARA()
	{
	}

	private static Dictionary<string, Texture2D> m_Dict_TC = new Dictionary<string, Texture2D>();
    private static Dictionary<ResourceRequest, LoadParam> m_Dict_RR = new Dictionary<ResourceRequest, LoadParam>();
    private static List<ResourceRequest> m_List_Remove = new List<ResourceRequest>();

    /// <summary>
    /// Finished requests are gathered and removed after the loop, since removing from m_Dict_RR
    /// while enumerating it would throw. The texture that P_postLoad returns is not kept here; a
    /// later load finds it only if it was cached.
    /// </summary>
    public static void Framemove()
    {
        TextAsset ta;
        foreach(KeyValuePair<ResourceRequest, LoadParam> kv in m_Dict_RR)
        {
            if(kv.Key.isDone)
            {
                ta = (TextAsset)(kv.Key.asset);
                P_postLoad(ta, kv.Value);
                m_List_Remove.Add(kv.Key);
            }
        }

        for(int i = 0; i < m_List_Remove.Count; i++)
        {
            m_Dict_RR.Remove(m_List_Remove[i]);
        }
    }

	/// <summary>
	/// Only empties the cache; the textures themselves are not destroyed.
	/// </summary>
	public static void Clear()
	{
		m_Dict_TC.Clear();
	}

	public static Texture2D Load_fromResources_inPkg(string p_path, Texture2D p_t2d)
	{
		return P_Load(p_path, false, p_t2d);
	}

	public static Texture2D Load_fromResources_inPkg(string p_path)
	{
		return P_Load(p_path, false, null);
	}

	public static Texture2D LoadMipmap_fromResources_inPkg(string p_path)
	{
		return P_Load(p_path, true, null);
	}

    /// <summary>
    /// Does nothing when the path is already cached or already has a pending request, so this
    /// method starts at most one request per path.
    /// </summary>
    public static void AsyncLoad_fromResources_inPkg(string p_path)
    {
        string path = p_path.ToLower();

        Texture2D t2d;
        
		//檢查
		if(P_checkHit(path, out t2d))
        {
            return;
        }

        if(P_checkLoading(path))
        {
            return;
        }
        
        LoadParam lp;
        
        ResourceRequest rr;

        lp = new LoadParam();
        lp.Path = path;
        lp.Mipmap = false;
        rr = Resources.LoadAsync<TextAsset>(path);
        m_Dict_RR.Add(rr, lp);
    }

    private static bool P_checkLoading(string p_path)
    {
        //檢查
        foreach(KeyValuePair<ResourceRequest, LoadParam> kv in m_Dict_RR)
        {
            if(p_path == kv.Value.Path)
            {
                return true; 
            }
        }

        return false;
    }
    
    /// <summary>
    /// A cached texture that Unity has destroyed compares equal to null, so its entry is dropped
    /// and the caller sees a miss.
    /// </summary>
    private static bool P_checkHit(string p_path, out Texture2D p_t2d)
    {
        //檢查
		if(m_Dict_TC.ContainsKey(p_path))
		{
			p_t2d = m_Dict_TC[p_path];
			if(null != p_t2d)
			{
		        return true;
			}
			else
			{
				m_Dict_TC.Remove(p_path);
			}
		}

        p_t2d = null;
        return false;
    }

	/// <summary>
	/// An exception from Resources.Load is logged and leaves ta null, which P_postLoad then reports
	/// as a failed load.
	/// </summary>
	private static Texture2D P_Load(string p_path, bool p_mipmap, Texture2D p_t2d)
	{
        string path;
        Texture2D t2d;
		TextAsset ta = null;

		path = p_path.ToLower();
		
		//檢查
		if(P_checkHit(path, out t2d))
        {
            return t2d;
        }

		try
		{
			ta = Resources.Load<TextAsset>(path);
		}
		catch(Exception ex)
		{
			Debug.LogException(ex);
		}

        LoadParam lp;
        lp = new LoadParam();
        lp.Path = path;
        lp.Mipmap = p_mipmap;
        lp.T2D = p_t2d;

        return P_postLoad(ta, lp);
    }

    private static Texture2D P_postLoad(TextAsset p_ta, LoadParam p_param)
    {
        Texture2D t2d;
        string fn;
        bool b2hit = false;

		if(null == p_ta)
		{
			Debug.LogError("Resources.Load<TextAsset>(" + p_param.Path + ") failed.");
			return null;
		}

        //檢查
		if(P_checkHit(p_param.Path, out t2d))
        {
            Resources.UnloadAsset(p_ta);
            p_ta = null;
            return t2d;
        }

		PackageFile_QUALARA pf = new PackageFile_QUALARA(string.Empty);

		if(!pf.unpack(p_ta.bytes))
		{
			Debug.LogError("unpack(" + p_param.Path + ") failed.");
			Resources.UnloadAsset(p_ta);
			return null;
		}

		// For fenratra/ui/main/btn, the archive is searched for btn.png and then btn.jpg.
		fn = System.IO.Path.GetFileName(p_param.Path);
        
        byte[] buf = pf.extractToMemory(fn + ".png");
        if(null == buf)
        {
            buf = pf.extractToMemory(fn + ".jpg");
        }

        if(null == buf)
        {
			Debug.LogError("extractToMemory(" + fn + ") failed: " + p_param.Path);
			Resources.UnloadAsset(p_ta);
			return null;
		}

        // A caller-supplied texture is filled in place; otherwise a 2x2 placeholder is created,
        // which LoadImage resizes. The mipmap flag affects only the new texture.
        if(null == p_param.T2D)
        {
		    t2d = new Texture2D(2, 2, TextureFormat.ARGB32, p_param.Mipmap);
        }
        else
        {
            t2d = p_param.T2D;
            p_param.T2D = null;
        }

		// When decoding fails, the error is logged but the texture is still returned and may still
		// be cached.
		if(!t2d.LoadImage(buf))
		{
			Debug.LogError("Texture2D.LoadImage(" + fn + ") failed.");
		}

		Resources.UnloadAsset(p_ta);
		p_ta = null;

        if(p_param.Path.IndexOf("fenratra/ui/main", System.StringComparison.OrdinalIgnoreCase) != -1)
            b2hit = true;

        if(p_param.Path.IndexOf("fenratra/ui/game", System.StringComparison.OrdinalIgnoreCase) != -1)
            b2hit = true;

		if(b2hit)
		{
			m_Dict_TC.Add(p_param.Path, t2d);
		}

		return t2d;
    }

    public static void Free()
    {
    }

    public struct LoadParam
    {
        public string Path;
        public bool Mipmap;
        public Texture2D T2D;
    }

	public static void Dump()
	{
		Debug.Log("Begin dump T2D...");
		foreach(KeyValuePair<string, Texture2D> kv in m_Dict_TC)
		{
			Debug.Log(kv.Key + ": " + kv.Value.width + "," + kv.Value.height);
		}
		Debug.Log("End dump T2D.");
	}
}

}
