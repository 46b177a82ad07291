/*
 * Shows a queue of description-only messages, one at a time, on the in-game or main-menu MessageS
 * panel. It uses the same delegate protocol as UIEV_Message: E_First gives the current message and
 * E_Remove drops it. A touch after MinDispTime or the auto-close timer closes the message through
 * P_Close and P_Cleanup. It applies no bonus data, starts no further queue, and removes its timer
 * only once the queue is empty.
 */
using UnityEngine;
using QUALARA;
using FENRATRA;

namespace FENRATRA
{
  public class UIEV_MessageS
  {
    public delegate MessageData_FENRATRA D_First();
    public delegate void D_Remove();
    public delegate void D_End(int p_cnt);//p_cnt不知道干嘛用的

    public D_First     E_First     {set;get;}
    public D_Remove    E_Remove    {set;get;}
    public D_End       E_End_Once  {set;get;}//一轮消息刚刚结束，
    public D_End       E_EndTip_Once {set;get;}//除了对话web外，一轮消息刚刚结束，

    bool m_Tip;

    //start
    public void Init(bool p_game, D_First p_first, D_Remove p_remove)
    {
      if(p_game) UI3D.MessageS = UI3D.MessageS_inGame;
      else       UI3D.MessageS = UI3D.MessageS_inMain;
      UI3D.MessageS.Show();

      E_First     = p_first;
      E_Remove    = p_remove;
      
      if(E_First == null)
      {
        P_Cleanup();
        return;
      }

      QUALARA.Input_QUALARA.registerTouch_Began_HighPriority(P_Touch);
      P_Disp(E_First());

      //register auto close
      QUALARA.Timer_QUALARA.Interval("message-s_autoclose", GameCfg_FENRATRA.Message.AutoCloseTime,
                             p_val=> {P_Close();} , null);
    }

    void P_Cleanup()
    {
      //for quitGame
      GO_QUALARA.Destroy(m_T2D_Desc);
      m_T2D_Desc = null;

      // Null-checked here, so Init with no delegates just runs down to hiding the panel.
      if(E_Remove != null) E_Remove();

      if(E_First == null || E_First() == null)//没剩下东西，终结，不管还有几个message
      {
        UI3D.MessageS.Hide();
        QUALARA.Input_QUALARA.unregisterTouch_Began(P_Touch);
        if(E_End_Once != null)
        {
          E_End_Once(0);
          E_End_Once = null;
        }
        // The timer is only removed when nothing is left; while messages remain it keeps running
        // for the next one.
        QUALARA.Timer_QUALARA.Remove("message-s_autoclose");
      }
      else//display next message
      {
        P_Disp(E_First());
      }

    }

    //touch event 
    float m_Time_Begin = 0;
    bool P_Touch(QUALARA.Touch_QUALARA p_val)
    {
      if(Time.time - m_Time_Begin < GameCfg_FENRATRA.Message.MinDispTime)return false;
      P_Close();
      return false;
    }

    //close event (touch or auto)
    void P_Close()
    {
      //win黑遮罩撤信号
      if(UIEV_Result.messageUnlock == UIEV_Result.MessageType.WinUnlock)
      {
        UIEV_FX.HideMask();
        UIEV_Result.messageUnlock = UIEV_Result.MessageType.UnKown;
      }
      //关闭当前
      P_Cleanup();
    }

    static Texture2D m_T2D_Desc;
    /// <summary>
    /// Only the single description image is used; its texture path ends in the Descrip value as two
    /// digits.
    /// </summary>
    void P_Disp(MessageData_FENRATRA p_data)
    {
      //show now, record time
      m_Time_Begin = Time.time;

      UI3D.MessageS.Img.Descrip.Hide();

      //descrip font
      {
        string p_str = "FENRATRA/UI/font2/message-descrip/"+((int)p_data.Descrip).ToString("D2");
        var p_mtrl = UI3D.MessageS.Img.Descrip.Fui.getMtrl();
        UI3D.MessageS.Img.Descrip.Show();
        m_T2D_Desc = T2D_FENRATRA.Take(m_T2D_Desc);
        p_mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(p_str, m_T2D_Desc);
      }
    }
  }
}
