/*
 * Holds a touch's ID and position, storing y flipped against Screen.height: on a screen 800 high,
 * a y of 100 is stored as 700.
 */
using UnityEngine;

namespace QUALARA{

public class Touch_QUALARA
{
    public Touch_QUALARA(int p_id)
    {
        m_ID = p_id;
    }

    public int ID
    {
        get{ return m_ID; }
        set{ m_ID = value; }
    }

    public Vector2 xy{ get{ return m_XY; }}
    public int X{ get{ return (int)(m_XY.x); }}
    public int Y{ get{ return (int)(m_XY.y); }}

    public void setPosition(float p_x, float p_y)
    {
        m_XY.x = p_x;
        m_XY.y = Screen.height - p_y;
    }
    
    private int m_ID;
    private Vector2 m_XY = new Vector2();
    public int m_Y;
}

}
