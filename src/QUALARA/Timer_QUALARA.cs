/*
 * Runs named one-shot and repeating callbacks from the Update of a single Timer_QUALARA component,
 * which is created on a new "Timer" GameObject the first time Timeout or Interval is called.
 * Timers live in static storage: a list that Update walks in order, and a dictionary keyed by ID
 * that rejects duplicates. Elapsed time comes from Time.realtimeSinceStartup, so changing the time
 * scale does not slow or stop the timers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QUALARA{
public class Timer_QUALARA : MonoBehaviour{
    public static Timer_QUALARA Instance{get; set;}
    public class TimerData{
        public string ID;
        public float Timer;
        public float Begin;
        public D_Timeout CB;
        public object UD;
        public bool Once;
    }

    public delegate void D_Timeout(TimerData p_data);
    private static Dictionary<string, TimerData> m_Dict_Timer = new Dictionary<string,TimerData>();
    private static List<TimerData> m_List_Timer = new List<TimerData>();
    private static List<string> m_List_Delete = new List<string>();

    /// <summary>
    /// A repeating timer re-arms from the frame it fired, not from its due time. With period 2
    /// begun at 10, it fires on the first frame at or after 12, say 12.03, and then waits until
    /// 14.03 or later. One-shot timers leave the dictionary at once but leave the list only after
    /// the loop, so the indices stay valid while it runs.
    /// </summary>
    private void Update(){
        if(null == Instance)
            return;

        float now = Time.realtimeSinceStartup;
        int i;
        for(i = 0; i < m_List_Timer.Count; i++){
            TimerData td = m_List_Timer[i];
            if(now - td.Begin < td.Timer)
                continue;
            td.CB(td);
            td.Begin = now;
            if(td.Once){
                td.CB = null;
                td.UD = null;
                m_List_Delete.Add(td.ID);
                m_Dict_Timer.Remove(td.ID);
            }
        }

        if(m_List_Delete.Count > 0){
            string id;
            for(i = 0; i < m_List_Delete.Count; i++){
                id = m_List_Delete[i];
                for(int j = 0; j < m_List_Timer.Count; j++){
                    if(id == m_List_Timer[j].ID){
                        m_List_Timer.RemoveAt(j);
                        break;
                    }
                }
            }
            m_List_Delete.Clear();
        }
    }

    public static void Timeout(string p_id, float p_time, D_Timeout p_cb, object p_ud = null){
        P_Timeout(p_id, p_time, p_cb, p_ud, true);
    }

    public static void Interval(string p_id, float p_time, D_Timeout p_cb, object p_ud = null){
        P_Timeout(p_id, p_time, p_cb, p_ud, false);
    }

    private static void P_Timeout(string p_id, float p_time, D_Timeout p_cb, object p_ud, bool p_once){
        if(null == Instance){
            Transform go = GO_QUALARA.New("Timer", null);
            Instance = go.gameObject.AddComponent<Timer_QUALARA>();
        }
        
        // A second registration with an ID still in use is ignored, and the existing timer keeps
        // its period and callback.
        if(m_Dict_Timer.ContainsKey(p_id))
            return;

        TimerData td = new TimerData();
        td.Begin = Time.realtimeSinceStartup;
        td.Timer = p_time;
        td.ID = p_id;
        td.CB = p_cb;
        td.Once = p_once;
        td.UD = p_ud;
        m_List_Timer.Add(td);
        m_Dict_Timer.Add(td.ID, td);
    }

    public static void Remove(string p_id){
        m_Dict_Timer.Remove(p_id);
        for(int i = 0; i < m_List_Timer.Count; i++){
            if(p_id != m_List_Timer[i].ID)
                continue;
            m_List_Timer.RemoveAt(i);
            break;
        }
    }

    public static void Term(){
        if(null != Instance)
            Destroy(Instance.gameObject);
        Instance = null;
        m_Dict_Timer.Clear();
        m_List_Timer.Clear();
        m_List_Delete.Clear();
    }
}
}
