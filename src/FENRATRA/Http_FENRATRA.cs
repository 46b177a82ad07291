#region ##### Info #####
//=======================================================
// Date     :   2015/06/04
// Purpose  :   
// Memo     :   
//=======================================================
#endregion

using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
    /// <summary>
    /// Builds ranking requests as GET URLs on a fixed host: commit a score, query one arena, or
    /// query every arena. Each request is handed to a QUALARA_HttpMgr and tracked by a small state
    /// machine. Each request records its start time and enters Wait; the caller reports the outcome
    /// through End. Framemove must be called every frame: it pumps the HTTP manager, fires the
    /// timeout callbacks, and returns true once a success has been held for a minimum time, then
    /// resets to Unknown. Cleanup drops the manager and resets the state.
    /// </summary>
    public class Http_FENRATRA
    {
        #region PathServer
        public const string Host = "http://toplist.example";
        public const string MethodDir = "/rank/";   
        #endregion

        #region Const Value
        /// <summary>
        /// Net_Time_Min is the default number of seconds a success is held before Framemove reports
        /// it. Net_Time_Max is the number of seconds after which a request in Wait or Fail triggers
        /// the timeout handling.
        /// </summary>
        public const float Net_Time_Min = 1.0f;
        public const float Net_Time_Max = 10.0f;
        #endregion

        #region Private Data
        QUALARA_HttpMgr m_HttpMgr;
        float m_Time_Begin = 0;
        NetState m_NetState = NetState.Unknown;
        bool m_inGame;
        #endregion


        #region Function
        public Http_FENRATRA(bool p_game , string p_name)
        {
            m_inGame = p_game ;
            m_HttpMgr = new QUALARA_HttpMgr(p_name);
        }

        /// <summary>
        /// Stays true from the start of a request until Framemove finishes a success or Cleanup
        /// runs. A failed or timed-out request stays in Fail, so it also keeps this true.
        /// </summary>
        public bool isConnecting
        {
            get { return m_NetState !=NetState.Unknown ;}
        }

        public void Commit(SL_Delegate_Loader p_cb, string p_name)
        {
            // The score is the game time in milliseconds, truncated: 12.3456 s is sent as 12345.
            // The photo is the selected index plus one, so selection 0 is sent as 1.
            string _url = Host + MethodDir + "commit.php?id=" + AndroidStatic.PhoneNumberID +
                    "&arena=" + Arena_FENRATRA.Current +
                    "&score=" + ((int)(Game_FENRATRA.Time_GameUsed * 1000.0f)) +
                    "&photo=" + (Player_FENRATRA.me.Data.Selected + 1);
            m_HttpMgr.Load(_url, null, p_cb, new List<QUALARA_Resource> {new QUALARA_Resource(null, null, null, p_name)});
            P_Begin();
            Debug.LogWarning("Commit: " + _url);
        }

        public void Query(SL_Delegate_Loader p_cb, string p_name)
        {
            string _url = Host + MethodDir + "query.php?id=" + AndroidStatic.PhoneNumberID + "&arena=" + Arena_FENRATRA.Current;
            m_HttpMgr.Load(_url, null, p_cb, new List<QUALARA_Resource> { new QUALARA_Resource(null, null, null, p_name) });
            P_Begin();
            Debug.LogWarning("Query: " + _url);
        }


        public void QueryAll(SL_Delegate_Loader p_cb, string p_name)
        {
            string _url = Host + MethodDir + "query_all.php?id=" + AndroidStatic.PhoneNumberID;
            m_HttpMgr.Load(_url, null, p_cb, new List<QUALARA_Resource> { new QUALARA_Resource(null, null, null, p_name) });
            P_Begin();
            Debug.LogWarning("QueryAll: " + _url);
        }

        void P_Begin()
        {
            // Real time is used, so the timeout still advances while Time.timeScale is 0.
            m_Time_Begin = Time.realtimeSinceStartup;
            m_NetState = NetState.Wait;
        }
        public void End(bool p_succ)
        {
            m_NetState = p_succ ? NetState.Succ : NetState.Fail;
        }

        public void Cleanup()
        {
            m_HttpMgr = null;
            m_NetState = NetState.Unknown;
        }

        public bool Framemove(UIEV_MessageNet.D_End p_timeout, UIEV_MessageNet.D_End p_retry, UIEV_MessageNet.D_End p_cancel, D_CheckWait p_check = null)
        {
            bool _done = false;
            if (m_HttpMgr != null)
            {
                m_HttpMgr.Framemove();
            }

            switch (m_NetState)
            {
                case NetState.Wait:
                case NetState.Fail:
                    // Setting m_Time_Begin to 0 marks the timeout as handled, so the timeout
                    // callbacks fire only once per request. Fail is timed like Wait, so a failure
                    // reaches the caller only after Net_Time_Max has passed.
                    if (m_Time_Begin != 0 && (Time.realtimeSinceStartup - m_Time_Begin) > Net_Time_Max)
                    {
                        p_timeout();
                        UIEV_MessageNet.Timeout(m_inGame, p_retry,p_cancel);
                        m_Time_Begin = 0;
                    }
                    break;
                case NetState.Succ:
                    if (m_Time_Begin != 0)
                    {
                        // p_check lets the caller choose the minimum hold time. Example with the
                        // default: a request begins at 100.0 and succeeds, and Framemove returns
                        // true on the first frame after 101.0.
                        float _time = null != p_check ? p_check() : Net_Time_Min;
                        if ((Time.realtimeSinceStartup - m_Time_Begin) > _time)
                        {
                            _done = true;
                            m_Time_Begin = 0;
                            m_NetState = NetState.Unknown;
                        }
                    }
                    else
                    {
                        // A success with no recorded start time just returns to Unknown without
                        // reporting done.
                        m_NetState = NetState.Unknown;
                    }

                    break;
            }

            return _done;
        }
        #endregion
    }
}
