using UnityEngine;

namespace QUALARA{

// A point (or a width/height pair): float x, y, and their whole-number views X, Y.
public class Point_QUALARA
{
    public Point_QUALARA(float p_x, float p_y)
    {
        x = p_x;
        y = p_y;
    }

    public float x;
    public float y;

    /// <summary>
    /// X and Y truncate toward zero: x 2.9 gives X 2, and x -1.7 gives X -1.
    /// </summary>
    public int X { get{ return (int)x; } set{ x = (float)value; } }
    public int Y { get{ return (int)y; } set{ y = (float)value; } }

    public static explicit operator Point_QUALARA(Vector2 p_val)
    {
        return new Point_QUALARA(p_val.x, p_val.y);
    }
}

}
