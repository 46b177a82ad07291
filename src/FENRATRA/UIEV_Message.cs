/*
 * Shows a queue of reward messages on a 3D UI panel, one at a time, and applies each message's
 * unlocks to the player when it closes. Init picks the in-game or main-menu panel, then the
 * caller's delegates drive the queue: E_First returns the current message and E_Remove drops it. A
 * close comes from a touch after the minimum display time or from the auto-close timer. It goes
 * through P_Close to P_Cleanup, which applies the closed message's data and removes it. Then it
 * either shows the next message or hides the panel, fires E_End_Once and starts the
 * MessageS_FENRATRA queue if that holds anything.
 */
using UnityEngine;
using QUALARA;
using FENRATRA;

namespace FENRATRA
{
  public class UIEV_Message
  {
    public delegate MessageData_FENRATRA D_First();
    public delegate void D_Remove();
    public delegate void D_End(int p_cnt);//p_cnt不知道干嘛用的

    /// <summary>
    /// Static, so it is shared by every instance; P_Cleanup passes it on to MessageS_FENRATRA.Begin
    /// so the next queue gets the same in-game flag given to Init.
    /// </summary>
    static bool m_InGame = false;
    public D_First     E_First      {set;get;}
    public D_Remove    E_Remove     {set;get;}
    /// <summary>
    /// Fires at most once per assignment: P_Cleanup calls it with 0 and then sets it to null, so a
    /// caller must assign it again for each run of messages.
    /// </summary>
    public D_End       E_End_Once   {set;get;}//一轮消息刚刚结束，

    //start
    public void Init(bool p_game, D_First p_first, D_Remove p_remove)
    {
      m_InGame = p_game;
      if(p_game)  UI3D.Message = UI3D.Message_inGame;
      else        UI3D.Message = UI3D.Message_inMain;
      UI3D.Message.Show();

      E_First     = p_first;
      E_Remove    = p_remove;

      // With no source there is nothing to show, so the normal cleanup path runs at once; that
      // path still calls E_Remove.
      if(E_First == null)
      {
        P_Cleanup();
        return;
      }

      // Stays registered for the whole run and is only unregistered in P_Cleanup once the queue is
      // empty.
      QUALARA.Input_QUALARA.registerTouch_Began_HighPriority(P_Touch);
      // Showing the first message records the display time that P_Touch measures against, before
      // the auto-close timeout is started.
      P_Disp(E_First());
      //register auto close
      QUALARA.Timer_QUALARA.Timeout("message_autoclose", GameCfg_FENRATRA.Message.AutoCloseTime, 
                              p_val=> {P_Close();} , null);
    }

    /// <summary>
    /// Order matters: the bonuses of the message still at the head are applied before E_Remove
    /// drops it, so E_First must still return the closing message here, and the later E_First calls
    /// then see the next message, if any.
    /// </summary>
    void P_Cleanup()
    {
      //for quitGame
      GO_QUALARA.Destroy(m_T2D_Desc);
      // The description textures are static, so they are destroyed and cleared on every close;
      // P_Disp takes fresh ones for the next message.
      m_T2D_Desc = null;
      GO_QUALARA.Destroy(m_T2D_DescEx);
      m_T2D_DescEx = null;

      P_Data( E_First != null ? E_First() : null );
      E_Remove();

      if(E_First == null || E_First() == null)//没剩下东西，终结，不管还有几个message
      {
        UI3D.Message.Hide();
        QUALARA.Input_QUALARA.unregisterTouch_Began(P_Touch);
        if(E_End_Once != null)
        {
          E_End_Once(0);
          E_End_Once = null;
        }
        //start next
        if(MessageS_FENRATRA.Peek() != null)
        {
          // Only once this queue is exhausted does the MessageS_FENRATRA queue begin.
          MessageS_FENRATRA.Begin(m_InGame);
        }
      }
      else//display next message
      {
        // P_Disp resets the display time, so the touch lockout restarts for this next message.
        P_Disp(E_First());
      }
      //cancel timer in any case
      QUALARA.Timer_QUALARA.Remove("message_autoclose");
    }

    //touch event 
    float m_Time_Begin = 0;
    /// <summary>
    /// Touches within MinDispTime seconds of the last P_Disp are ignored, e.g. with MinDispTime 0.5
    /// a touch 0.3 s after display does nothing; it returns false in both cases.
    /// </summary>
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
        // Resetting messageUnlock to UnKown means only the first message close after a win hides
        // the mask.
        UIEV_FX.HideMask();
        UIEV_Result.messageUnlock = UIEV_Result.MessageType.UnKown;
      }
      //关闭当前
      P_Cleanup();
    }

    //update game data by message
    void P_Data(MessageData_FENRATRA p_data)
    {
      // Null data, as on an empty queue, changes nothing. C0000 to C0007 make the Role at the same
      // index usable, Story and Free each set both Unlock_Free and Unlock_Story to 1, and other
      // types are left for display only.
      if(p_data == null) return;
      //bonus data
      for(int i=0; i<p_data.Ary_Bonus.Length; i++)
      {
        var bns = p_data.Ary_Bonus[i];
        if(bns == null)continue;
        switch(bns.Type)
        {
          case MessageBonusType_FENRATRA.C0000: Player_FENRATRA.me.Role[0].Usable = true; break;
          case MessageBonusType_FENRATRA.C0001: Player_FENRATRA.me.Role[1].Usable = true; break;
          case MessageBonusType_FENRATRA.C0002: Player_FENRATRA.me.Role[2].Usable = true; break;
          case MessageBonusType_FENRATRA.C0003: Player_FENRATRA.me.Role[3].Usable = true; break;
          case MessageBonusType_FENRATRA.C0004: Player_FENRATRA.me.Role[4].Usable = true; break;
          case MessageBonusType_FENRATRA.C0005: Player_FENRATRA.me.Role[5].Usable = true; break;
          case MessageBonusType_FENRATRA.C0006: Player_FENRATRA.me.Role[6].Usable = true; break;
          case MessageBonusType_FENRATRA.C0007: Player_FENRATRA.me.Role[7].Usable = true; break;
          case MessageBonusType_FENRATRA.Story:
          case MessageBonusType_FENRATRA.Free: Player_FENRATRA.me.Data.Unlock_Free = 1; Player_FENRATRA.me.Data.Unlock_Story = 1; break;
        }
      }
    }

    /// <summary>
    /// Static and shared by every instance: one texture for the main description and one for the
    /// extra line, passed through T2D_FENRATRA.Take before each load and destroyed in P_Cleanup.
    /// </summary>
    static Texture2D m_T2D_Desc;
    static Texture2D m_T2D_DescEx;
    /// <summary>
    /// Every slot is hidden first so nothing from the previous message remains; slot i in every
    /// slot array belongs to the bonus at index i of Ary_Bonus.
    /// </summary>
    void P_Disp(MessageData_FENRATRA p_data)
    {
      //show now, record time
      m_Time_Begin = Time.time;

      //hide all first
      for(int i=0; i<UI3D.Message.Img.Ary_Name_S.Length; ++i)
      {
        UI3D.Message.Img.Ary_Name_S[i].Hide();
        UI3D.Message.Num.Ary_Count[i].Hide();
      }
      for(int i=0; i<UI3D.Message.Img.Ary_Name_M.Length; ++i)
      {
        UI3D.Message.Img.Ary_Name_M[i].Hide();
      }
      for(int i=0; i<UI3D.Message.Img.AA_Icon.Length; ++i)
      {
        for(int j=0; j<UI3D.Message.Img.AA_Icon[i].Length; ++j)
        {
          UI3D.Message.Img.AA_Icon[i][j].Hide();
        }
      }
      UI3D.Message.Img.Descrip.Hide();
      UI3D.Message.Img.Descrip_Extra.Hide();
      UI3D.Message.Img.Descrip_Unlock.Hide();

      //for row_limit
      if(p_data.Descrip == MessageDescrip_FENRATRA.TooMuch)
      {
        // TooMuch replaces the whole body: no description or bonus slots are shown for it.
        UI3D.Message.Img.TooMuch.Show();
        return;
      }
      else
      {
        if(UI3D.Message.Img.TooMuch != null) UI3D.Message.Img.TooMuch.Hide();
      }

      //descrip font
      {
        // The path ends in the description value as two digits, e.g. a value of 7 gives
        // .../message-descrip/07.
        string p_str = "FENRATRA/UI/font2/message-descrip/"+((int)p_data.Descrip).ToString("D2");
        UnityEngine.Material p_mtrl;
        // Obtain_Unlock uses the separate unlock image; every other value uses the plain Descrip
        // image, and both load into m_T2D_Desc.
        if(p_data.Descrip == MessageDescrip_FENRATRA.Obtain_Unlock)
        {
          p_mtrl = UI3D.Message.Img.Descrip_Unlock.Fui.getMtrl();
          UI3D.Message.Img.Descrip_Unlock.Show();
        }
        else
        {
          p_mtrl = UI3D.Message.Img.Descrip.Fui.getMtrl();
          UI3D.Message.Img.Descrip.Show();
        }
        m_T2D_Desc = T2D_FENRATRA.Take(m_T2D_Desc);
        p_mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(p_str, m_T2D_Desc);     
      }
      //descrip extra font
      if(p_data.Extra != MessageDescrip_FENRATRA.Empty)
      {
        string p_str = "FENRATRA/UI/font2/message-descrip/"+((int)p_data.Extra).ToString("D2");
        var p_mtrl = UI3D.Message.Img.Descrip_Extra.Fui.getMtrl();
        m_T2D_DescEx = T2D_FENRATRA.Take(m_T2D_DescEx);
        p_mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(p_str, m_T2D_DescEx);     
        UI3D.Message.Img.Descrip_Extra.Show();
      }

      //show now
      for(int i=0; i<p_data.Ary_Bonus.Length; ++i)
      {
        var bns = p_data.Ary_Bonus[i];
        if(bns == null)
        {
          continue;
        }

        switch(bns.Type)
        {
          // Resource bonuses get an icon from AA_Icon: the row is the slot index and the column is
          // the type value minus one, e.g. type value 3 in slot 1 shows AA_Icon[1][2]; the
          // continue below skips the second switch.
          case MessageBonusType_FENRATRA.Gold:          
          case MessageBonusType_FENRATRA.Diamond:          
          case MessageBonusType_FENRATRA.Boost:
          case MessageBonusType_FENRATRA.Missile:
          case MessageBonusType_FENRATRA.Stealth:
          case MessageBonusType_FENRATRA.Shield:
          case MessageBonusType_FENRATRA.Medal:          
            if(i>UI3D.Message.Img.AA_Icon.Length) break;
            else
            {
              int indexX = i;
              int indexY = (int)bns.Type - 1;
              var _ico = UI3D.Message.Img.AA_Icon[indexX][indexY];
              UnityEngine.Debug.Log("["+indexX+"] show: " + _ico.Name);
              _ico.Show();

              string _str;
              // Only Gold and Diamond show a bare number; the others get an x prefix, e.g. 3
              // missiles show x3 while 500 gold shows 500.
              bool p_special = (bns.Type != MessageBonusType_FENRATRA.Gold) && (bns.Type != MessageBonusType_FENRATRA.Diamond);
              if(p_special)
                _str = "x";
              else
                _str = "";

              //for all bonuus:
              _str += bns.Count;
              var _num = UI3D.Message.Num.Ary_Count[i];
              _num.setValue(_str);
              _num.Show();
              continue;
            }
          default:
            break;
        }
        switch(bns.Type)
        {
          // Role unlocks, Story and Free show only the medium name image with an item texture, and
          // no count.
          case MessageBonusType_FENRATRA.C0000:
          case MessageBonusType_FENRATRA.C0001:
          case MessageBonusType_FENRATRA.C0002:
          case MessageBonusType_FENRATRA.C0003:
          case MessageBonusType_FENRATRA.C0004:
          case MessageBonusType_FENRATRA.C0005:
          case MessageBonusType_FENRATRA.C0006:
          case MessageBonusType_FENRATRA.C0007:
          case MessageBonusType_FENRATRA.Story:
          case MessageBonusType_FENRATRA.Free :
            {
              var _img = UI3D.Message.Img.Ary_Name_M[i];
              _img.Show();

              string _str = "FENRATRA/UI/font2/message-item/"+((int)bns.Type).ToString("D2");
              var _mtrl = _img.Fui.getMtrl();
              _mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(_str);     
            }
            break;
          // Any other type shows its count and the small name image in slot i; the item path uses
          // the type value as two digits, as the description does.
          default:
            {
              //total count
              var _num = UI3D.Message.Num.Ary_Count[i];
              _num.setValue(bns.Count);
              _num.Show();

              var _img = UI3D.Message.Img.Ary_Name_S[i];
              _img.Show();

              string _str = "FENRATRA/UI/font2/message-item/"+((int)bns.Type).ToString("D2");
              var _mtrl = _img.Fui.getMtrl();
              _mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(_str);     
            }
            break; 
        }              
      }
    }
  }
}
