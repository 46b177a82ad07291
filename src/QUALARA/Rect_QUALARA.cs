/*
 * Wraps a Unity Rect in a mutable class that adds integer edge accessors, point and rect
 * containment tests, relative placement flags, inflation, moves, flips and Point_QUALARA
 * conversions. Every member reads or writes the single m_Rect field, so a change made through any
 * accessor is seen by all the others. Edge setters follow Unity's Rect rules: setting xMin or yMin
 * keeps the opposite edge fixed and changes the size. That is why several methods save the width
 * and height before they move an edge.
 */
using UnityEngine;

namespace QUALARA{

public class Rect_QUALARA
{
    public Rect_QUALARA()
    {
        m_Rect = new Rect(); 
    }

    public Rect_QUALARA(float p_x, float p_y, float p_w, float p_h)
    {
        m_Rect = new Rect(p_x, p_y, p_w, p_h); 
    }

    public Rect_QUALARA(Rect p_val)
    {
        m_Rect = p_val;
    }

    /// <summary>
    /// A null p_pos or p_dim leaves that part at zero. Width is set after xMin on purpose: setting
    /// xMin keeps xMax fixed, so the other order would undo the size.
    /// </summary>
    public Rect_QUALARA(Point_QUALARA p_pos, Point_QUALARA p_dim)
    {
        m_Rect = new Rect();
        if(p_pos != null)
        {
            m_Rect.xMin = p_pos.x;
            m_Rect.yMin = p_pos.y;
        }
        if(p_dim != null)
        {
            m_Rect.width = p_dim.x;
            m_Rect.height = p_dim.y;
        }
    }

    public Rect_QUALARA(Vector2 p_pos, Vector2 p_dim)
    {
        m_Rect = new Rect();
        m_Rect.xMin = p_pos.x;
        m_Rect.yMin = p_pos.y;
        m_Rect.width = p_dim.x;
        m_Rect.height = p_dim.y;
    }

    public Rect Raw
    {
        get{ return m_Rect; }
        set{ m_Rect = value; }
    }

    /// <summary>
    /// Setting xMin first leaves xMax at zero with a negative width, and the following xMax
    /// assignment then corrects the width. For example, (2,3,8,9) gives x 2, width 6, y 3 and
    /// height 6.
    /// </summary>
    public static Rect_QUALARA MinMaxRect(float p_x_min, float p_y_min, float p_x_max, float p_y_max)
    {
        Rect_QUALARA tmp_Rect = new Rect_QUALARA();
        tmp_Rect.xMin = p_x_min;
        tmp_Rect.xMax = p_x_max;
        tmp_Rect.yMin = p_y_min;
        tmp_Rect.yMax = p_y_max;
        return tmp_Rect;
    }

    /// <summary>
    /// Integer views truncate toward zero, so an edge at 2.7 reads as 2 and one at -2.7 reads as
    /// -2.
    /// </summary>
    public int Left { get{ return (int)m_Rect.xMin; } set{ m_Rect.xMin = (float)value; } }
    public int Top { get{ return (int)m_Rect.yMin; } set{ m_Rect.yMin = (float)value; } }
    public int Right { get{ return (int)m_Rect.xMax; } set{ m_Rect.xMax = (float)value; } }
    public int Bottom { get{ return (int)m_Rect.yMax; } set{ m_Rect.yMax = (float)value; } }
    public Point_QUALARA LT { get{ return new Point_QUALARA(m_Rect.xMin, m_Rect.yMin); } }

    public float x { get { return m_Rect.x; } }
    public int X { get{ return (int)m_Rect.x; } }
    public Vector2 xy { get{ return new Vector2(m_Rect.x, m_Rect.y); } set{ m_Rect.x = value.x; m_Rect.y = value.y; } }
    public Point_QUALARA XY { get{ return (Point_QUALARA)(new Vector2(m_Rect.x, m_Rect.y)); } set{ m_Rect.x = (float)(value.X); m_Rect.y = (float)(value.Y); } }
    public float xMax { get { return m_Rect.xMax; } set { m_Rect.xMax = value; } }
    public float xMin { get { return m_Rect.xMin; } set { m_Rect.xMin = value; } }
    public float y { get { return m_Rect.y; } }
    public int Y { get{ return (int)m_Rect.y; } }
    public float yMin { get{ return m_Rect.yMin; } set{ m_Rect.yMin = value; } }
    public float yMax { get{ return m_Rect.yMax; } set{ m_Rect.yMax = value; } }
    public float width { get{ return m_Rect.width; } set{ m_Rect.width = value; } }
    public Vector2 wh { get { return new Vector2(m_Rect.width, m_Rect.height); } set{ m_Rect.width = value.x; m_Rect.height = value.y; } }
    public Point_QUALARA WH { get{ return new Point_QUALARA(m_Rect.width, m_Rect.height); } set{ m_Rect.width = value.x; m_Rect.height = value.y; } }
    public int W { get{ return (int)m_Rect.width; } set{ m_Rect.width = (float)value; } }

    public float height { get{ return m_Rect.height; } set{ m_Rect.height = value; } }
    public int H { get{ return (int)m_Rect.height; } set{ m_Rect.height = (float)value; } }

    public bool Contains(Vector2 p_val) { return P_Contains(p_val.x, p_val.y, false); }
    public bool Contains_IncludeBound(Vector2 p_val) { return P_Contains(p_val.x, p_val.y, true); }

    public bool Contains(Point_QUALARA p_val) { return P_Contains(p_val.X, p_val.Y, false); }
    public bool Contains_IncludeBound(Point_QUALARA p_val) { return P_Contains(p_val.X, p_val.Y, true); }

    public bool Contains(int p_x, int p_y) { return P_Contains(p_x, p_y, false); }
    public bool Contains_IncludeBound(int p_x, int p_y) { return P_Contains(p_x, p_y, true); }

    public bool Contains(float p_x, float p_y) { return P_Contains(p_x, p_y, false); }
    public bool Contains_IncludeBound(float p_x, float p_y) { return P_Contains(p_x, p_y, true); }

    /// <summary>
    /// Left and top edges always count as inside; right and bottom edges count only when p_bound is
    /// true. For (0,0,10,10), the point (10,5) gives false without bound and true with it.
    /// </summary>
    public bool P_Contains(float p_x, float p_y, bool p_bound)
    {
        if ( p_x < xMin || p_y < yMin)
        {
            return false;
        }

        if ( p_bound )
        {
            if ( p_x > xMax || p_y > yMax)
            {
                return false;
            }
        }
        else
        {
            if ( p_x >= xMax || p_y >= yMax)
            {
                return false;
            }
        }
        return true;
	}

    public bool Contains(Rect p_rect)
    {
        return P_Contains_IncludeBound(p_rect, false);
    }

    /// <summary>
    /// Returns true only when p_rect lies wholly within this rect, by intersecting the two and
    /// checking that the intersection's edges equal p_rect's. With p_bound, this rect's right and
    /// bottom edges are widened by one. Example: this (0,0,10,10) and p_rect with x edges 2..8
    /// gives x1 2 and x2 8, so true; x edges 2..12 give x2 10, below 12, so false. A p_rect of zero
    /// width or height fails the x1 &gt;= x2 test.
    /// </summary>
    private bool P_Contains_IncludeBound(Rect p_rect, bool p_bound)
    {
        float x1 = Mathf.Max(m_Rect.xMin, p_rect.xMin);
        float y1 = Mathf.Max(m_Rect.yMin, p_rect.yMin);
        float x2;
        if (p_bound)
        {
            x2 = Mathf.Min(m_Rect.xMax + 1f, p_rect.xMax);
        }
        else
        {
            x2 = Mathf.Min(m_Rect.xMax, p_rect.xMax);
        }
        float y2;
        if (p_bound)
        {
            y2 = Mathf.Min(m_Rect.yMax + 1f, p_rect.yMax);
        }
        else
        {
            y2 = Mathf.Min(m_Rect.yMax, p_rect.yMax);
        }

        if (x1 >= x2 || x1 > p_rect.xMin || x2 < p_rect.xMax)
        {
            return false;
        }

        if (y1 >= y2 || y1 > p_rect.yMin || y2 < p_rect.yMax)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Bit flags combined by Locate; Overlay (zero) means no flag was set on either axis.
    /// </summary>
    public class Location
    {
        public const uint Overlay = 0;
        public const uint Top = 1 << 1;
        public const uint Right = 1 << 2;
        public const uint Bottom = 1 << 3;
        public const uint Left = 1 << 4;
    }

    /// <summary>
    /// Left is set when this rect ends at or before p_rect's left edge, and Right when it starts at
    /// or after p_rect's right edge; Top and Bottom work the same way on y. Flags from both axes
    /// combine, so a rect wholly above-left gives Left | Top (16 | 2 = 18). Touching edges count as
    /// apart.
    /// </summary>
    public uint Locate(Rect p_rect)
    {
        uint ret = Location.Overlay;
        if(m_Rect.xMax <= p_rect.xMin)
        {
            ret |= Location.Left;
        }
        else if(m_Rect.xMin >= p_rect.xMax)
        {
            ret |= Location.Right;
        }
        if(m_Rect.yMax <= p_rect.yMin)
        {
            ret |= Location.Top;
        }
        else if(m_Rect.yMin >= p_rect.yMax)
        {
            ret |= Location.Bottom;
        }
        return ret;
    }

    public void Inflate(int p_val)
    {
        m_Rect.xMin -= p_val;
        m_Rect.yMin -= p_val;
        m_Rect.xMax += p_val;
        m_Rect.yMax += p_val;
    }

    /// <summary>
    /// Each edge moves outward by the matching field of p_val, so its four fields act as per-side
    /// margins, not as a rectangle.
    /// </summary>
    public void Inflate(Rect p_val)
    {
        m_Rect.xMin -= p_val.xMin;
        m_Rect.yMin -= p_val.yMin;
        m_Rect.xMax += p_val.xMax;
        m_Rect.yMax += p_val.yMax;
    }

    public void Inflate(Rect_QUALARA p_val)
    {
        m_Rect.xMin -= p_val.xMin;
        m_Rect.yMin -= p_val.yMin;
        m_Rect.xMax += p_val.xMax;
        m_Rect.yMax += p_val.yMax;
    }

    public void moveTo(Vector2 p_val)
    {
        moveTo(p_val.x, p_val.y);
    }

    public void moveTo(Point_QUALARA p_val)
    {
        moveTo((float)(p_val.X), (float)(p_val.Y));
    }

    /// <summary>
    /// The size is saved first because setting xMin or yMin alone would keep the far edge and
    /// change the size. Example: (0,0,10,5) moved to (3,4) becomes x 3, y 4, still 10 by 5.
    /// </summary>
    public void moveTo(float p_x, float p_y)
    {
        float tmp_W = m_Rect.width;
        float tmp_H = m_Rect.height;
        m_Rect.xMin =  p_x;
        m_Rect.xMax =  m_Rect.xMin + tmp_W;
        m_Rect.yMin =  p_y;
        m_Rect.yMax =  m_Rect.yMin + tmp_H;
    }

    public void moveTo_X(float p_x)
    {
        float tmp_W = m_Rect.width;
        m_Rect.xMin =  p_x;
        m_Rect.xMax =  m_Rect.xMin + tmp_W;
    }

    public void moveTo_Y(float p_y)
    {
        float tmp_H = m_Rect.height;
        m_Rect.yMin =  p_y;
        m_Rect.yMax =  m_Rect.yMin + tmp_H;
    }

    public void Offset(float p_x, float p_y)
    {
        m_Rect.xMin += p_x;
        m_Rect.xMax += p_x;
        m_Rect.yMin += p_y;
        m_Rect.yMax += p_y;
    }

    public void offsetX(float p_x)
    {
        m_Rect.xMin += p_x;
        m_Rect.xMax += p_x;
    }
    
    public void offsetY(float p_y)
    {
        m_Rect.yMin += p_y;
        m_Rect.yMax += p_y;
    }

    /// <summary>
    /// Resizes to p_x by p_y while keeping the top-left corner in place.
    /// </summary>
    public void Adjust(float p_x, float p_y)
    {
        m_Rect.xMax = m_Rect.xMin + p_x;
        m_Rect.yMax = m_Rect.yMin + p_y;
    }

    public static implicit operator Rect_QUALARA(Rect p_val)
    {
        return new Rect_QUALARA(p_val);
    }

    /// <summary>
    /// The true and false operators let a Rect_QUALARA be tested directly in a condition, where it
    /// counts as true when it is not null.
    /// </summary>
    public static bool operator true(Rect_QUALARA p_val)
    {
        return null != p_val;
    }

    public static bool operator false(Rect_QUALARA p_val)
    {
        return null == p_val;
    }

    public static Rect_QUALARA operator +(Rect_QUALARA p_val)
    {
        Rect_QUALARA tmp_Ret = p_val;
        return tmp_Ret;
    }

    /// <summary>
    /// Negates each edge, so for (0,0,10,10) the result has xMin 0, xMax -10 and a width of -10.
    /// </summary>
    public static Rect_QUALARA operator -(Rect_QUALARA p_val)
    {
        Rect_QUALARA tmp_Ret = new Rect_QUALARA();
        tmp_Ret.xMin = -p_val.xMin;
        tmp_Ret.yMin = -p_val.yMin;
        tmp_Ret.xMax = -p_val.xMax;
        tmp_Ret.yMax = -p_val.yMax;
        return tmp_Ret;
    }

    /// <summary>
    /// Prepares the rect for accumulation with Bound: because the mins start huge and the maxes
    /// very negative, the first Bound takes the other rect's edges exactly. For example, Bound with
    /// x edges 1..4 then gives x edges 1..4.
    /// </summary>
    public void Invalid()
    {
        m_Rect.xMin = float.MaxValue;
        m_Rect.yMin = float.MaxValue;
        m_Rect.xMax = float.MinValue;
        m_Rect.yMax = float.MinValue;
    }

    /// <summary>
    /// Grows this rect to the union of itself and p_rect by taking the smaller min and the larger
    /// max on each axis.
    /// </summary>
    public void Bound(Rect p_rect)
    {
        m_Rect.xMin = Mathf.Min(m_Rect.xMin, p_rect.xMin);
        m_Rect.yMin = Mathf.Min(m_Rect.yMin, p_rect.yMin);
        m_Rect.xMax = Mathf.Max(m_Rect.xMax, p_rect.xMax);
        m_Rect.yMax = Mathf.Max(m_Rect.yMax, p_rect.yMax);
    }

    public void Set(float p_x, float p_y, float p_w, float p_h)
    {
        m_Rect.Set(p_x, p_y, p_w, p_h);
    }

    /// <summary>
    /// Swapping the edges leaves a negative width: x edges 0..10 become xMin 10, xMax 0 and width
    /// -10.
    /// </summary>
    public void flipH()
    {
        float w = xMin;
        xMin = xMax;
        xMax = w;
    }

    public void flipV()
    {
        float w = yMin;
        yMin = yMax;
        yMax = w;
    }

    public void flipHV()
    {
        flipH();
        flipV();
    }

    public string ToString_MinMax()
    {
        return m_Rect.xMin + "," + m_Rect.yMin + "," + m_Rect.xMax + "," + m_Rect.yMax;
    }

    public string ToString_XYWH()
    {
        return m_Rect.xMin + "," + m_Rect.yMin + "," + m_Rect.width + "," + m_Rect.height;
    }

    private Rect m_Rect;
}

}
