using System.Collections.Generic;
using UnityEngine;

namespace QUALARA{

// Once a frame (Framemove) turns the engine's touches, or without touches the mouse (button 0, finger 0), into
// Touch_QUALARA and hands them to the registered handlers: a touch that begins goes to the high-priority Began handlers,
// then to the other Began handlers; a move to the Moved handlers, a release to the Ended handlers. Each list is called in
// the order of registration; a handler that returns false stops the chain. Handlers may (un)register handlers while they
// are called: an event goes to the list as it was when the event began, less the ones unregistered since. A handler
// registered twice is kept once.
public class Input_QUALARA
{
    /// <summary>
    /// Returning false keeps the event from the handlers after this one.
    /// </summary>
    public delegate bool D_Touch(Touch_QUALARA p_val);

    private static List<D_Touch> m_List_Began_High = new List<D_Touch>();
    private static List<D_Touch> m_List_Began = new List<D_Touch>();
    private static List<D_Touch> m_List_Moved = new List<D_Touch>();
    private static List<D_Touch> m_List_Ended = new List<D_Touch>();
    private static Dictionary<int, Touch_QUALARA> m_Dict_Touch = new Dictionary<int, Touch_QUALARA>();

    public static void registerTouch_Began(D_Touch p_cb){ P_Register(m_List_Began, p_cb); }
    public static void registerTouch_Began_HighPriority(D_Touch p_cb){ P_Register(m_List_Began_High, p_cb); }
    public static void registerTouch_Moved(D_Touch p_cb){ P_Register(m_List_Moved, p_cb); }
    public static void registerTouch_Ended(D_Touch p_cb){ P_Register(m_List_Ended, p_cb); }

    // Removes p_cb from the Began handlers, high-priority ones included.
    public static void unregisterTouch_Began(D_Touch p_cb)
    {
        m_List_Began_High.Remove(p_cb);
        m_List_Began.Remove(p_cb);
    }
    public static void unregisterTouch_Moved(D_Touch p_cb){ m_List_Moved.Remove(p_cb); }
    public static void unregisterTouch_Ended(D_Touch p_cb){ m_List_Ended.Remove(p_cb); }

    // A new level or UI: forget every handler and every finger down.
    public static void E_LoadLevel()
    {
        m_List_Began_High.Clear();
        m_List_Began.Clear();
        m_List_Moved.Clear();
        m_List_Ended.Clear();
        m_Dict_Touch.Clear();
    }

    public static void Framemove()
    {
        // Touches take precedence: in a frame with any touch, the mouse is not read.
        if(Input.touchCount > 0)
        {
            for(int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                // Stationary touches are not dispatched.
                switch(t.phase)
                {
                    case TouchPhase.Began:
                        P_Began(t.fingerId, t.position.x, t.position.y);
                        break;
                    case TouchPhase.Moved:
                        P_Moved(t.fingerId, t.position.x, t.position.y);
                        break;
                    case TouchPhase.Ended:
                    // Canceled ends the finger like a release, so it leaves the table and the
                    // Ended handlers run.
                    case TouchPhase.Canceled:
                        P_Ended(t.fingerId, t.position.x, t.position.y);
                        break;
                }
            }
            return;
        }

        Vector3 pos = Input.mousePosition;
        if(Input.GetMouseButtonDown(0))
        {
            P_Began(0, pos.x, pos.y);
        }
        else if(Input.GetMouseButton(0))
        {
            P_Moved(0, pos.x, pos.y);
        }
        // This is not an else: a press and release in the same frame give Began, then Ended.
        if(Input.GetMouseButtonUp(0))
        {
            P_Ended(0, pos.x, pos.y);
        }
    }

    private static void P_Register(List<D_Touch> p_list, D_Touch p_cb)
    {
        // Delegate equality applies: the same method on the same target counts as already
        // registered.
        if(!p_list.Contains(p_cb))
        {
            p_list.Add(p_cb);
        }
    }

    private static void P_Began(int p_id, float p_x, float p_y)
    {
        Touch_QUALARA tq = new Touch_QUALARA(p_id);
        tq.setPosition(p_x, p_y);
        // A second Began for a finger already down replaces its record, with no Ended for the old
        // one.
        m_Dict_Touch[p_id] = tq;
        // The regular Began handlers run only if every high-priority handler returned true.
        if(P_Dispatch(m_List_Began_High, tq))
        {
            P_Dispatch(m_List_Began, tq);
        }
    }

    // Only for a finger known to be down, and only when it moved.
    private static void P_Moved(int p_id, float p_x, float p_y)
    {
        Touch_QUALARA tq;
        if(!m_Dict_Touch.TryGetValue(p_id, out tq))
            return;
        // A held mouse button reports a move every frame. Comparing positions drops the frames
        // where it did not move.
        Vector2 xy = tq.xy;
        tq.setPosition(p_x, p_y);
        if(xy == tq.xy)
            return;
        P_Dispatch(m_List_Moved, tq);
    }

    private static void P_Ended(int p_id, float p_x, float p_y)
    {
        Touch_QUALARA tq;
        if(!m_Dict_Touch.TryGetValue(p_id, out tq))
            return;
        // The finger is removed before dispatch, so a handler sees it as up, and any later Moved
        // or Ended for it is ignored.
        m_Dict_Touch.Remove(p_id);
        tq.setPosition(p_x, p_y);
        P_Dispatch(m_List_Ended, tq);
    }

    // false when a handler stopped the chain.
    private static bool P_Dispatch(List<D_Touch> p_list, Touch_QUALARA p_val)
    {
        // Indexing p_list directly would skip or repeat handlers when one adds or removes handlers
        // during the call.
        D_Touch[] ary = p_list.ToArray();
        for(int i = 0; i < ary.Length; i++)
        {
            if(!p_list.Contains(ary[i]))
                continue;
            if(!ary[i](p_val))
                return false;
        }
        return true;
    }
}

}
