/*
 * Holds a UI root's pages in an indexed list, plus a texture table keyed by name. Pages come
 * either from an existing /UI scene hierarchy, where each child transform supplies a Page_QUALARA,
 * or from XML text. In the XML case the old UI object is destroyed, a new one is made, each page
 * element is loaded, and dimensions are computed against the screen size. Calls such as
 * calcDimension, Create_Quad and setLayer then pass through to every page in list order.
 */
using QUALARA;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace TORLENEX{

public class UI_QUALARA : MonoBehaviour
{
    public const string GOName = "UI";
    public const string ResPath = "FENRATRA/Texture/UI/";

    public static float Z_Step = 0.1f;
    private Transform m_TF;
    private IndexedList_QUALARA<Page_QUALARA> m_IL = new IndexedList_QUALARA<Page_QUALARA>();
    private Dictionary<string, Texture2D> m_Dict_T2D = new Dictionary<string, Texture2D>();
    /// <summary>
    /// Builds a fresh array on each read, so changes to the array do not affect the page list.
    /// </summary>
    public Page_QUALARA[] Children{
        get{
            Page_QUALARA[] a = new Page_QUALARA[m_IL.Count];
            for(int i = 0; i < m_IL.Count; i++){
                a[i] = m_IL[i];
            }
            return a;
        }
    }

    public Texture2D T2D_Find(string p_key)
    {
        if(m_Dict_T2D.ContainsKey(p_key))
        {
            return m_Dict_T2D[p_key];
        }
        return null;
    }

    /// <summary>
    /// An existing key is left untouched and false is returned.
    /// </summary>
    public bool T2D_Add(string p_key, Texture2D p_val)
    {
        if(m_Dict_T2D.ContainsKey(p_key))
        {
            return false;
        }
        m_Dict_T2D.Add(p_key, p_val);
        return true;
    }

    /// <summary>
    /// Loads from ResPath plus the name but stores under the bare name; a missing texture and a
    /// name already present both give false.
    /// </summary>
    public bool T2D_Load(string p_name)
    {
        Texture2D t2d = Resources.Load<Texture2D>(ResPath + p_name);
        if(null == t2d)
        {
            return false;
        }
        return T2D_Add(p_name, t2d);
    }

    public void T2D_Clear()
    {
        m_Dict_T2D.Clear();
    }

    public static UI_QUALARA Load()
    {
        Transform go = GO_QUALARA.Find("/UI");
        UI_QUALARA ui = go.GetComponent<UI_QUALARA>();
        ui.Load(go);
        return ui;
    }

    public void Load(Transform p_tf)
    {
        foreach(Transform t in p_tf)
        {
            Page_QUALARA page = t.GetComponent<Page_QUALARA>();
            page.Load(t);
            m_IL.Add(t.name, page);
        }
    }

    /// <summary>
    /// The returned names and p_ary are parallel: entry i of each describes the same child node.
    /// </summary>
    public static string[] Load(iXmlNode_QUALARA p_xn, out iXmlNode_QUALARA[] p_ary)
    {
        iXmlNode_QUALARA xnc = p_xn.children();
        int N = xnc.length();
        
        string[] ret = new string[N];
        p_ary = new iXmlNode_QUALARA[N];
        for(int i = 0; i < N; i++)
        {
            iXmlNode_QUALARA xn = xnc.eq(i);
            p_ary[i] = xn;
            ret[i] = xn.name();
        }
        return ret;
    }

    public static UI_QUALARA Load(StringBuilder p_sb, Transform p_parent)
    {
        GO_QUALARA.Destroy(GOName);
        Transform go = GO_QUALARA.New(GOName, p_parent);
        UI_QUALARA ret = go.gameObject.AddComponent<UI_QUALARA>();
        ret.P_Load(p_sb, go);
        ret.calcDimension();
        return ret;
    }

    /// <summary>
    /// Only page elements become pages, and a page that Page_QUALARA.Load returns as null is
    /// skipped; other element names are logged as warnings.
    /// </summary>
    private void P_Load(StringBuilder p_sb, Transform p_parent)
    {
        m_TF = p_parent;

        iXmlNode_QUALARA[] ary;
        string[] nary = Load(new XmlReader_QUALARA().Parse(p_sb), out ary);
        for(int i = 0; i < ary.Length; i++)
        {
            iXmlNode_QUALARA xn = ary[i];
            switch(nary[i])
            {
                case "page":
                    Page_QUALARA p = Page_QUALARA.Load(xn, m_TF, this);
                    if(null != p)
                    {
                        m_IL.Add(p.ID, p);
                    }
                    break;
                default:
                    Debug.LogWarning("Unknown XmlNode: " + nary[i]);
                    break;
            }
        }
    }

    /// <summary>
    /// Every page is measured against the whole screen from origin (0,0) at a fixed DPI of 100.
    /// </summary>
    public void calcDimension()
    {
        CalcDim cd = new CalcDim();
        cd.DPI = 100f;
        cd.X = 0f;
        cd.Y = 0f;
        cd.Width = Screen.width;
        cd.Height = Screen.height;
        for(int i = 0; i < m_IL.Count; i++)
        {
            m_IL[i].calcDimension(cd);
        }
    }

    /// <summary>
    /// Each page gets z 0 and its own transform as parent.
    /// </summary>
    public void Create_Quad(int p_x, int p_y)
    {
        for(int i = 0; i < m_IL.Count; i++)
        {
            m_IL[i].Create_Quad(p_x, p_y, 0f, m_IL[i].transform);
        }
    }

    public void setLayer(int p_val)
    {
        for(int i = 0; i < m_IL.Count; i++)
        {
            m_IL[i].setLayer(p_val);
        }
    }
}

}
