/*
 * Builds and lays out a tree of UI components on Unity GameObjects from parsed XML.
 * Page_QUALARA.Load creates the root, and P_Load stores a node's attributes, runs parseAttr, then
 * maps each child tag to a component type and creates it through the static Load, recursing the
 * same way and registering children in m_IL. calcDimension then passes a CalcDim frame down the
 * tree so each element fills m_Rect and its absolute edges, and Create_Quad walks the tree again,
 * placing top-level layouts against the screen and lowering z per depth. Because Element parseAttr
 * reads its parent's unit and size, a parent must be parsed before its children, which P_Load
 * guarantees, and calcDimension must run before Create_Quad, which reads m_Rect. Load(Transform)
 * instead rebuilds m_IL from GameObjects already in the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using QUALARA;
using System.Globalization;

namespace TORLENEX
{
    public class UINode_QUALARA : MonoBehaviour
    {
        #region Xml
        public const string XnAttr_ID = "id";
        #endregion
        #region Pro
        public string ID { get { return m_ID; } }
        #endregion
        #region Mem
        protected UI_QUALARA m_Root;
        protected UINode_QUALARA m_Parent;
        protected string m_ID;

        /// <summary>
        /// Child elements in creation order, keyed by ID when built from XML or by GameObject name
        /// when rebuilt from a Transform.
        /// </summary>
        protected IndexedList_QUALARA<Element_QUALARA> m_IL = new IndexedList_QUALARA<Element_QUALARA>();

        /// <summary>
        /// Raw attributes of this node's XML element; replaced as a whole in P_Load.
        /// </summary>
        protected Dictionary<string, string> m_Dict_Attr = new Dictionary<string, string>();
        #endregion
        #region Func
        #region Pro_Func
        public virtual string Tag { get { return string.Empty; } }
        public virtual string GOName { get { return string.Empty; } }
        public UI_QUALARA Root { get { return m_Root; } set { m_Root = value; } }
        public virtual Unit Unit { get { return Unit.Unknown; } }
        /// <summary>
        /// Returns a new array each call, so changing it does not affect m_IL.
        /// </summary>
        public Element_QUALARA[] Children
        {
            get
            {
                Element_QUALARA[] als = new Element_QUALARA[m_IL.Count];
                for(int i = 0; i < m_IL.Count; i++) {
                    als[i] = m_IL[i];
                }
                return als;
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds children from existing child Transforms: the base component's Tag selects which
        /// concrete component to register, and each registered child then loads its own children
        /// recursively.
        /// </summary>
        public void Load(Transform p_tf)
        {
            Element_QUALARA c;
            foreach (Transform tfc in p_tf) {
                c = null;
                try {
                    // A child whose lookup throws is skipped, as is one without an Element_QUALARA
                    // or with an unrecognised Tag.
                    c = tfc.GetComponent<Element_QUALARA>();
                } catch (System.Exception) {
                    continue;
                }
                if (null == c) continue;
                switch (c.Tag) {
                    case "button":
                        c = tfc.GetComponent<Button_QUALARA>(); break;
                    case "img":
                        c = tfc.GetComponent<Img_QUALARA>(); break;
                    case "digital":
                        c = tfc.GetComponent<Digital_QUALARA>(); break;
                    case "frame":
                        c = tfc.GetComponent<Layout_Frame_QUALARA>(); break;
                    case "linear_h":
                        c = tfc.GetComponent<Layout_Linear_H_QUALARA>(); break;
                    case "linear_v":
                        c = tfc.GetComponent<Layout_Linear_V_QUALARA>(); break;
                    case "placeholder":
                        c = tfc.GetComponent<PlaceHolder_QUALARA>(); break;
                    default: continue;
                }
                // Registered by GameObject name here, whereas P_Load registers by XML id.
                m_IL.Add(tfc.name, c);

                c.Load(tfc);
            }
        }
        

        #region Static_Func
        /// <summary>
        /// Creates an unnamed child GameObject under the parent, adds p_type to it and loads it
        /// from the XML node; p_type must derive from Element_QUALARA or the cast fails. Root is
        /// set before P_Load so parsing and child creation can see it.
        /// </summary>
        public static Element_QUALARA Load(System.Type p_type, iXmlNode_QUALARA p_xn, UINode_QUALARA p_parent, UI_QUALARA p_root)
        {
            Transform tf = GO_QUALARA.New(string.Empty, p_parent.transform);
            Element_QUALARA c = (Element_QUALARA)tf.gameObject.AddComponent(p_type);
            c.Root = p_root;
            c.P_Load(p_xn, c, p_parent, p_root);
            return c;

        }
        #endregion
        /// <summary>
        /// Parent is stored first because parseAttr overrides consult Parent for inherited unit and
        /// size.
        /// </summary>
        protected void P_Load(iXmlNode_QUALARA p_xn, UINode_QUALARA p_this, UINode_QUALARA p_parent, UI_QUALARA p_root)
        {
            m_Parent = p_parent;
            m_Dict_Attr = p_xn.attr();
            m_ID = p_xn.attr(XnAttr_ID);
            // GameObject names are the type prefix plus the id, e.g. "btn_" + "ok" gives "btn_ok".
            p_this.transform.name = this.GOName + m_ID;
            this.parseAttr();
            
            // Iterate
            iXmlNode_QUALARA[] cans;
            // args[i] is used as the tag of cans[i]; unknown tags are logged and skipped without
            // stopping the loop.
            string[] args = UI_QUALARA.Load(p_xn, out cans);
            System.Type type;
            iXmlNode_QUALARA xnc;
            Element_QUALARA trs;
            for(int i = 0; i < cans.Length; i++) {
                xnc = cans[i];
                switch (args[i]) {
                    case "digital": type = typeof(Digital_QUALARA); break;
                    case "img": type = typeof(Img_QUALARA); break;
                    case "button": type = typeof(Button_QUALARA); break;
                    case "frame": type = typeof(Layout_Frame_QUALARA); break;
                    case "linear_h": type = typeof(Layout_Linear_H_QUALARA); break;
                    case "linear_v": type = typeof(Layout_Linear_V_QUALARA); break;
                    case "placeholder": type = typeof(PlaceHolder_QUALARA); break;
                    default:
                        Debug.LogWarning("Unknown XmlNode: " + args[i]);
                        continue;
                }
                // Recurses: the child's own P_Load creates its children before this loop
                // continues.
                trs = UINode_QUALARA.Load(type, xnc, p_this, p_root);
                m_IL.Add(trs.ID, trs);
            }
        }
        /// <summary>
        /// Resets and rereads the id so that overrides calling base start from the stored
        /// attributes.
        /// </summary>
        public virtual void parseAttr()
        {
            m_ID = string.Empty;
            
            if (m_Dict_Attr.ContainsKey(XnAttr_ID)) {
                m_ID = m_Dict_Attr[XnAttr_ID];
            }
        }
        /// <summary>
        /// Returns whether the key exists; an absent or unparsable value leaves 0, and the result
        /// is copied into p_desc too.
        /// </summary>
        protected bool P_parseAttr_Float(string p_key, ref float p_data, ref float p_desc)
        {
            p_data = 0f;
            string val;

            bool ret = m_Dict_Attr.ContainsKey(p_key);
            if (ret) {
                val = m_Dict_Attr[p_key];
                float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out p_data);
            }
            p_desc = p_data;
            return ret;
        }
        /// <summary>
        /// When the attribute is absent, an Inch element under an Inch parent takes the parent's
        /// size, and a Percent element takes 100, the full parent frame. p_desc was filled before
        /// this, so it still holds 0.
        /// </summary>
        protected bool P_parseAttr_Float(string p_key, ref float p_data, ref float p_desc, Unit p_unit, float p_default)
        {
            bool ret = P_parseAttr_Float(p_key, ref p_data, ref p_desc);
            if(!ret) {
                // data default selection
                if (Unit == Unit.Inch && p_unit == Unit.Inch) {
                    p_data = p_default;
                } else if (Unit == Unit.Percent)  {
                    p_data = 100f;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same contract as the float version, using current-culture integer parsing.
        /// </summary>
        protected bool P_parseAttr_Int(string p_key, ref int p_data, ref int p_desc)
        {
            p_data = 0;

            string val;

            bool ret = m_Dict_Attr.ContainsKey(p_key);
            if (ret) {
                val = m_Dict_Attr[p_key];
                int.TryParse(val, out p_data);
            }
            p_desc = p_data;
            return ret;
        }

        /// <summary>
        /// Applies the layer to this object and recursively to every registered child.
        /// </summary>
        public virtual void setLayer(int p_val)
        {
            this.gameObject.layer = p_val;
            for(int i = 0; i < m_IL.Count; i++) {
                m_IL[i].setLayer(p_val);
            }
        }
        #endregion

    }

    /// <summary>
    /// Base for sized elements: parses unit, width and height, computes m_Rect in calcDimension and
    /// exposes both absolute (Left/Top...) and parent-relative (local...) edges.
    /// </summary>
    public class Element_QUALARA : UINode_QUALARA
    {
        #region Xml
        public const string XnAttr_Unit = "unit";
        public const string XnAttr_Width = "width";
        public const string XnAttr_Height = "height";
        #endregion
        #region Mem
        public float Left;
        public float Right;
        public float Top;
        public float Bottom;

        public float localLeft;
        public float localRight;
        public float localTop;
        public float localBottom;

        public float Width;
        public float Height;


        // Parse
        public Unit XA_Unit;
        public float XA_Width;
        public float XA_Height;

        protected Unit m_Attr_Unit;
        protected Unit m_Attr_localUnit;
        protected float m_Attr_Width;
        protected float m_Attr_Height;

        /// <summary>
        /// Rectangle relative to the parent's frame, produced by P_calcDim_WH and read by layout,
        /// positioning and corner placement.
        /// </summary>
        protected Rect_QUALARA m_Rect = new Rect_QUALARA();
        #endregion

        #region Func
        #region Pro_Func
        /// <summary>
        /// Null when the parent is a Page or absent, so elements directly under a page start the
        /// absolute-position chain.
        /// </summary>
        public Element_QUALARA Parent { get { if (null != m_Parent && m_Parent is Element_QUALARA) return (Element_QUALARA)m_Parent; return null; } }
        public override Unit Unit { get { return m_Attr_Unit; } }
        #endregion
        /// <summary>
        /// Absolute position is the sum of rect minima up the parent chain: a parent at 100 and own
        /// xMin 20 give 120. The Unity Object bool test on Parent also treats a destroyed parent as
        /// absent.
        /// </summary>
        protected virtual float xMin
        {
            get
            {
                float total = 0f;
                if (Parent) {
                    total += Parent.xMin;
                }
                total += m_Rect.xMin;
                return total;
            }
        }
        protected virtual float yMin
        {
            get
            {
                float total = 0f;
                if (Parent) {
                    total += Parent.yMin;
                }
                total += m_Rect.yMin;
                return total;
            }
        }

        #region Mesh_Func
        /// <summary>
        /// Recurses with z lowered by Z_Step per level, each child using its own transform as host,
        /// so depth n ends at p_z - n * Z_Step.
        /// </summary>
        public virtual void Create_Quad(int p_x, int p_y, float p_z, Transform p_parent)
        {
            for (int i = 0; i < m_IL.Count; i++) {
                m_IL[i].Create_Quad(p_x, p_y, p_z - UI_QUALARA.Z_Step, m_IL[i].transform);
            }
        }
        #endregion
        /// <summary>
        /// Unit comes from the "unit" attribute, parsed case-insensitively; on a bad value it is
        /// logged and left Unknown. Without the attribute the unit is inherited from the parent
        /// while m_Attr_localUnit stays Unknown.
        /// </summary>
        public override void parseAttr()
        {
            string val;
            Unit unit = Unit.Unknown;
            float parentW = 0f;
            float parentH = 0f;
            base.parseAttr();
            m_Attr_Unit = Unit.Unknown;
            m_Attr_localUnit = Unit.Unknown;

            if (m_Dict_Attr.ContainsKey(XnAttr_Unit)) {
                val = m_Dict_Attr[XnAttr_Unit];
                try {
                    m_Attr_Unit = (Unit)System.Enum.Parse(typeof(Unit), val, true);
                    m_Attr_localUnit = m_Attr_Unit;
                } catch (System.Exception) {
                    Debug.Log(string.Concat("Parse enum error: ", val, " (Unit)"));
                }
            } else if (null != Parent) {
                // Derive from Parent
                m_Attr_Unit = Parent.m_Attr_Unit;
            }
            this.XA_Unit = m_Attr_Unit;
            
            // Parent unit and size feed the defaults for a missing width or height; with no
            // Element parent the unit is Unknown and the sizes are 0.
            if (null != Parent) {
                unit = Parent.m_Attr_Unit;
                parentW = Parent.m_Attr_Width;
                parentH = Parent.m_Attr_Height;
            }

            P_parseAttr_Float(XnAttr_Width, ref m_Attr_Width, ref XA_Width, unit, parentW);
            P_parseAttr_Float(XnAttr_Height, ref m_Attr_Height, ref XA_Height, unit, parentH);
        }
        /// <summary>
        /// Computes this element's frame, then passes it to every child, so child percentages refer
        /// to this element's size.
        /// </summary>
        public virtual CalcDim calcDimension(CalcDim p_cd)
        {
            CalcDim cdc = P_calcDim_Apply(p_cd);
            for (int i = 0; i < m_IL.Count; i++) {
                m_IL[i].calcDimension(cdc);
            }
            return cdc;
        }
        /// <summary>
        /// Writes absolute edges from the chained xMin/yMin and local edges from m_Rect, then
        /// returns a frame at X = 0, Y = 0 sized to this rect for the children.
        /// </summary>
        protected CalcDim P_calcDim_Apply(CalcDim p_cd)
        {
            float w = m_Rect.width;
            float h = m_Rect.height;
            this.Left = this.xMin;
            this.Right = this.Left + w;
            this.Top = this.yMin;
            this.Bottom = this.Top + h;

            this.localLeft = m_Rect.xMin;
            this.localRight = m_Rect.xMax;
            this.localTop = m_Rect.yMin;
            this.localBottom = m_Rect.yMax;

            this.Width = m_Rect.width;
            this.Height = m_Rect.height;

            CalcDim cdc = p_cd;
            cdc.X = 0f;
            cdc.Y = 0f;
            cdc.Width = m_Rect.width;
            cdc.Height = m_Rect.height;

            return cdc;
        }

        /// <summary>
        /// Margin affects only the vertical axis; xMin is reset to 0 and the rect is then moved by
        /// the incoming frame's X and Y through m_Rect.Offset. Units other than Inch and Percent
        /// leave the size unchanged.
        /// </summary>
        protected void P_calcDim_WH(CalcDim p_cd, float p_marg, float p_w, float p_h)
        {
            m_Rect.xMin = 0f;

            // Inch example: w = 2, h = 1, margin 0.1, DPI 100 give width 200, yMin 10 and height
            // (1 - 0.2) * 100 = 80.
            switch (m_Attr_Unit) {
                case Unit.Inch:
                    m_Rect.width = p_w * p_cd.DPI;
                    float vertiSpacing = p_marg * p_cd.DPI;
                    m_Rect.yMin = vertiSpacing;
                    m_Rect.height = ( p_h - (p_marg * 2) ) * p_cd.DPI;

                    break;
                case Unit.Percent:
                    m_Rect.width = p_w * 0.01f * p_cd.Width;
                    m_Rect.height = p_h * 0.01f * p_cd.Height;

                    vertiSpacing = p_marg * 0.01f * p_cd.Height;
                    m_Rect.yMin = vertiSpacing;
                    // The height set two lines above is replaced here with the margin-adjusted
                    // value: h = 100, margin 5 and a parent height of 600 give yMin 30 and height
                    // 540.
                    m_Rect.height = (p_h - (p_marg * 2)) * 0.01f * p_cd.Height;
                    
                    break;
            }
            m_Rect.Offset(p_cd.X, p_cd.Y);
        }

        #endregion
    }

    public class Page_QUALARA : UINode_QUALARA
    {
        #region Xml
        public const string XnTag = "page";
        #endregion

        #region Func
        #region Pro_Func
        public override string Tag { get { return XnTag; } }
        public override string GOName { get { return "pag_"; } }
        #endregion
        #region Mgt_Func
        #region Static Func
        /// <summary>
        /// A page has no parent node, so its elements' Parent is null.
        /// </summary>
        public static Page_QUALARA Load(iXmlNode_QUALARA p_xn, Transform p_parent, UI_QUALARA p_root)
        {
            Transform tf = GO_QUALARA.New(string.Empty, p_parent);
            Page_QUALARA c = tf.gameObject.AddComponent<Page_QUALARA>();
            c.P_Load(p_xn, c, null, p_root);
            return c;
        }
        #endregion
        /// <summary>
        /// Each child gets the same frame; pages do not stack children.
        /// </summary>
        public void calcDimension(CalcDim p_cd)
        {
            for(int i = 0; i < m_IL.Count; i++) {
                m_IL[i].calcDimension(p_cd);
            }
        }
        public void Create_Quad(int p_x, int p_y, float p_z, Transform p_parent)
        {
            for (int i = 0; i < m_IL.Count; i++) {
                m_IL[i].Create_Quad(p_x, p_y, p_z - UI_QUALARA.Z_Step,
                    m_IL[i].transform);
            }
        }
        public override void parseAttr()
        {
            int hide = 0;
            int refer = 0;
            base.parseAttr();
            // hide
            P_parseAttr_Int("hide", ref hide, ref refer);
            // Any non-zero "hide" deactivates the page's GameObject.
            if (hide != 0) {
                this.gameObject.SetActive(false);
            }
        }
        #endregion
        #endregion

    }

    public class Digital_QUALARA : Element_QUALARA
    {
        #region Xml
        public const string XnTag = "digital";
        #endregion

        #region Func
        #region Pro_Func
        public override string Tag { get { return XnTag; } }
        public override string GOName { get { return "dig_"; } }
        #endregion
        #region Mgt_Func
        /// <summary>
        /// Sized without margin, then handed to the base for edges and children.
        /// </summary>
        public override CalcDim calcDimension(CalcDim p_cd)
        {
            P_calcDim_WH(p_cd, 0f, m_Attr_Width, m_Attr_Height);
            return base.calcDimension(p_cd);
        }
        #endregion
        #endregion

    }

    public class Img_QUALARA : Element_QUALARA
    {
        #region Xml
        public const string XnTag = "img";
        public const string XnAttr_Src = "src";
        #endregion

        #region Mem
        public string XA_Src;

        protected string m_Src;
        #endregion

        #region Func
        #region Pro_Func
        public override string Tag { get { return XnTag; } }
        public override string GOName { get { return "img_"; } }
        #endregion
        #region Mgt_Func
        /// <summary>
        /// Stores "src" only when present; otherwise m_Src keeps its previous value.
        /// </summary>
        public override void parseAttr()
        {
            base.parseAttr();
            // "src": Image Path
            if (m_Dict_Attr.ContainsKey(XnAttr_Src)) {
                m_Src = m_Dict_Attr[XnAttr_Src];
            }
        }

        #region Mesh_Func
        public override CalcDim calcDimension(CalcDim p_cd)
        {
            P_calcDim_WH(p_cd, 0f, m_Attr_Width, m_Attr_Height);
            return base.calcDimension(p_cd);
        }
        
        #endregion
        #endregion
        #endregion
    }

    public class Button_QUALARA : Img_QUALARA
    {
        #region Xml
        public const string XnTag = "button";
        #endregion

        #region Func
        #region Pro_Func
        public override string Tag { get { return XnTag; } }
        public override string GOName { get { return "btn_"; } }
        #endregion
        #region Mgt_Func



        #region Mesh_Func
        /// <summary>
        /// After the children are built, adds four marker objects under the host at the rect
        /// corners, centred on the host origin: width 200 and height 100 give LT (-100,50), RT
        /// (100,50), LB (-100,-50), RB (100,-50).
        /// </summary>
        public override void Create_Quad(int p_x, int p_y, float p_z, Transform p_host)
        {
            base.Create_Quad(p_x, p_y, p_z, p_host);
            float halfW = m_Rect.width / 2f;
            float halfH = m_Rect.height / 2f;
            Transform tfc;
            // LT
            tfc = GO_QUALARA.New("LT", p_host);
            tfc.localPosition = new Vector3(-halfW, halfH, 0f);
            // RT
            tfc = GO_QUALARA.New("RT", p_host);
            tfc.localPosition = new Vector3(m_Rect.width - halfW, halfH, 0f);
            // LB
            tfc = GO_QUALARA.New("LB", p_host);
            tfc.localPosition = new Vector3(-halfW, halfH - m_Rect.height, 0f);
            // RB
            tfc = GO_QUALARA.New("RB", p_host);
            tfc.localPosition = new Vector3(m_Rect.width - halfW, halfH - m_Rect.height, 0f);
        }
        #endregion
        #endregion
        #endregion

    }

    /// <summary>
    /// Layouts add an integer alignment and a margin, and position top-level instances against the
    /// screen in Create_Quad.
    /// </summary>
    public class Layout_QUALARA : Element_QUALARA
    {
        public const string XnAttr_Align = "align";
        public const string XnAttr_Margin = "margin";

        #region Mem
        public int XA_Align;
        public float XA_Margin;

        protected int m_Attr_Align;
        protected float m_Attr_Margin;

        /// <summary>
        /// While true, every top-level layout uses align 360, centring the rect, whatever its align
        /// attribute says.
        /// </summary>
        public static bool Force_Origin = true;
        #endregion

        #region Func
        #region Pro_Func
        public int Align { get { return m_Attr_Align; } }
        #endregion
        #region Mgt_Func
        public override void parseAttr()
        {
            base.parseAttr();
            
            P_parseAttr_Int(XnAttr_Align, ref m_Attr_Align, ref XA_Align);
            P_parseAttr_Float(XnAttr_Margin, ref m_Attr_Margin, ref XA_Margin);
        }

        
        /// <summary>
        /// Starts from the rect's minimum corner; only layouts with no parent or a page parent are
        /// aligned to the screen, and others keep their rect position. The host is positioned
        /// before the children are built.
        /// </summary>
        public override void Create_Quad(int p_x, int p_y, float p_z, Transform p_host)
        {
            // align
            int align;
            // Update: Position of left-bottom
            Vector3 loc = new Vector3(m_Rect.xMin, m_Rect.yMin, p_z);
            float halfScrW;
            float halfScrH;

            // Integer division, so an odd width such as 1081 gives 540.
            halfScrW = Screen.width / 2;
            halfScrH = Screen.height / 2;
            if (null == m_Parent || m_Parent is Page_QUALARA) {
                if (Force_Origin) {
                    align = 360;
                }
                else {
                    align = m_Attr_Align;
                }
                // With y negated afterwards, 0 anchors top-centre of a screen-sized area around
                // the parent origin, and each 45-degree step moves the anchor clockwise (90
                // right-middle, 180 bottom-centre, 270 left-middle); 360 centres the rect, and 315
                // and unknown values anchor top-left.
                switch (align) {
                    case 0:
                        loc.x -= m_Rect.width / 2f;
                        loc.y -= halfScrH;
                        break;
                    case 45:
                        loc.x += halfScrW - m_Rect.width;
                        loc.y -= halfScrH;
                        break;
                    case 90:
                        loc.x += halfScrW - m_Rect.width;
                        loc.y -= m_Rect.height / 2f;
                        break;
                    case 135:
                        loc.x += halfScrW - m_Rect.width;
                        loc.y += halfScrH - m_Rect.height;
                        break;
                    case 180:
                        loc.x -= m_Rect.width / 2f;
                        loc.y += halfScrH - m_Rect.height;
                        break;
                    case 225:
                        loc.x -= halfScrW;
                        loc.y += halfScrH - m_Rect.height;
                        break;
                    case 270:
                        loc.x -= halfScrW;
                        loc.y -= m_Rect.height / 2f;
                        break;
                    case 360:
                        loc.x -= m_Rect.width / 2f;
                        loc.y -= m_Rect.height / 2f;
                        break;
                    case 315:
                    default:
                        loc.x -= halfScrW;
                        loc.y -= halfScrH;
                        break;
                }
            }
            // Rect y grows downward, so it is negated for the Unity local position: yMin 10 with
            // height 300 centred gives -140, written as 140.
            loc.y = -loc.y;
            p_host.localPosition = loc;

            base.Create_Quad(p_x, p_y, p_z, p_host);
        }
        #endregion
        #endregion
    }

    public class Layout_Frame_QUALARA : Layout_QUALARA
    {
        #region Xml
        public const string XnTag = "frame";
        #endregion

        #region Func
        #region Pro_Func
        public override string Tag { get { return XnTag; } }
        public override string GOName { get { return "lfr_"; } }
        #endregion
        #region Mgt_Func
        
        /// <summary>
        /// The only plain layout that passes its margin while sizing itself; children are then
        /// handled by the base.
        /// </summary>
        public override CalcDim calcDimension(CalcDim p_cd)
        {
            P_calcDim_WH(p_cd, m_Attr_Margin, m_Attr_Width, m_Attr_Height);
            return base.calcDimension(p_cd);
        }
        #endregion
        #endregion
    }

    public class Layout_Linear_H_QUALARA : Layout_QUALARA
    {
        #region Xml
        public const string XnTag = "linear_h";
        #endregion

        #region Func
        #region Pro_Func
        public override string Tag { get { return XnTag; } }
        public override string GOName { get { return "llh_"; } }
        #endregion
        #region Mgt_Func
        
        /// <summary>
        /// Lays children side by side: each child gets the frame with X advanced by the widths of
        /// the previous ones, e.g. widths 100 and 50 start at X 0 and 100.
        /// </summary>
        public override CalcDim calcDimension(CalcDim p_cd)
        {
            P_calcDim_WH(p_cd, m_Attr_Margin, m_Attr_Width, m_Attr_Height);
            Element_QUALARA c;
            CalcDim ci, cd = P_calcDim_Apply(p_cd);
            for (int i = 0; i < m_IL.Count; i++) {
                c = m_IL[i];
                ci = c.calcDimension(cd);
                cd.X += ci.Width;
            }
            return cd;
        }
        #endregion
        #endregion
    }
    public class Layout_Linear_V_QUALARA : Layout_QUALARA
    {
        #region Xml
        public const string XnTag = "linear_v";
        #endregion
        #region Func
        #region Pro_Func
        public override string Tag { get { return XnTag; } }
        public override string GOName { get { return "llv_"; } }
        #endregion
        #region Mgt_Func
        
        /// <summary>
        /// Stacks children vertically the same way, advancing Y by each child's returned height.
        /// </summary>
        public override CalcDim calcDimension(CalcDim p_cd)
        {
            P_calcDim_WH(p_cd, m_Attr_Margin, m_Attr_Width, m_Attr_Height);
            
            Element_QUALARA c;
            CalcDim ci, cd = P_calcDim_Apply(p_cd);
            for (int i = 0; i < m_IL.Count; i++) {
                c = m_IL[i];
                ci = c.calcDimension(cd);
                cd.Y += ci.Height;
            }
            return cd;
        }
        #endregion
        #endregion
    }

    public class PlaceHolder_QUALARA : Element_QUALARA
    {
        #region Xml
        public const string XnTag = "placeholder";
        #endregion
        #region Func
        #region Pro_Func
        public override string Tag { get { return XnTag; } }
        public override string GOName { get { return "phr_"; } }
        #endregion
        #region Mgt_Func
        
        /// <summary>
        /// Takes up space without margin; it is used as a gap inside linear layouts.
        /// </summary>
        public override CalcDim calcDimension(CalcDim p_cd)
        {
            P_calcDim_WH(p_cd, 0f, m_Attr_Width, m_Attr_Height);
            return base.calcDimension(p_cd);
        }
        #endregion
        #endregion
    }
}
