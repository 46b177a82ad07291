/*
 * Scales UI pages by the ratio of DPI to the base value 100 and moves each layout to the screen
 * edge its alignment names. The shared m_Scale links the two steps, so Relocate depends on the
 * scale left by the last Resize.
 */
using UnityEngine;

namespace TORLENEX{

public class UI_Adapt
{
    public const int DPI_Gen = 100;
    public static int DPI;
    
    public UI_Adapt()
    {
    }

    private static float m_Scale = 1f;

    public static void Resize(UI_QUALARA p_ui)
    {
        foreach(Transform t in p_ui.transform)
        {
            Resize(t.GetComponent<Page_QUALARA>());
        }
    }

	public static void Resize(Page_QUALARA p_page)
	{
        // An unset DPI becomes 200, giving a scale of 2; at exactly 100 nothing changes and
        // m_Scale keeps its previous value.
        if(0 == DPI)
        {
            DPI = 200;
        }

		if(DPI == DPI_Gen)
		{
			return;
		}

		m_Scale = (float)DPI / DPI_Gen;
		p_page.transform.localScale = new Vector3(m_Scale, m_Scale, 1f);
	}

	public static void Relocate(UI_QUALARA p_ui)
	{
        foreach(Page_QUALARA page in p_ui.Children)
		{
			Relocate(page);
		}
	}
	
    public static void Relocate(Page_QUALARA p_page)
    {
        foreach(Layout_QUALARA layout in p_page.Children)
        {
            Relocate(layout);
        }
    }


    /// <summary>
    /// Screen half-sizes are divided by the scale, while layout half-sizes are multiplied by it.
    /// Example: a 1280 by 720 screen at scale 2 gives x 320 and y 180; a 200-wide layout gives w
    /// 200, so _TR places it at x 120, y 180. Alignments not listed leave the layout where it is.
    /// </summary>
    public static void Relocate(Layout_QUALARA p_layout)
    {
        Vector3 v3 = p_layout.transform.localPosition;
        float x = Screen.width/2/m_Scale;
        float y = Screen.height/2/m_Scale;
        float w = p_layout.Width/2f*m_Scale;
        float h = p_layout.Height/2f*m_Scale;
        switch(p_layout.XA_Align)
        {
            case XA_Label._T:
                v3.y = y;
                break;
            case XA_Label._TR:
                v3.x = x - w;
                v3.y = y;
                break;
            case XA_Label._R:
                v3.x = x - w;
                break;
            case XA_Label._BR:
                v3.x = x - w;
                v3.y = -y + h;
                break;
            case XA_Label._B:
                v3.y = -y + h;
                break;
            case XA_Label._BL:
                v3.x = -x;
                v3.y = -y + h;
                break;
            case XA_Label._L:
                v3.x = -x;
                break;
            case XA_Label._TL:
                v3.x = -x;
                v3.y = y;
                break;
            default:
                return;
        }
        p_layout.transform.localPosition = v3;
    }
}

}
