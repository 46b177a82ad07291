/*
 * Shows a network-timeout dialog with retry and cancel buttons on the in-game or main-menu panel,
 * keeping isActive true while it is up.
 */
using UnityEngine;
using QUALARA;
using FENRATRA;

namespace FENRATRA
{
  public class UIEV_MessageNet
  {
    public delegate void D_End();

    public static bool isActive = false;

    //start
    static void P_Init(bool p_game)
    {
      isActive = true;
      if(p_game)  UI3D.MessageNet = UI3D.MessageNet_inGame;
      else        UI3D.MessageNet = UI3D.MessageNet_inMain;
      UI3D.MessageNet.Show();
    }

    //error:timeout
    public static void Timeout(bool p_game, D_End p_retry, D_End p_cancel)
    {
      P_Init(p_game);

      //internal
      UI3D.MessageNet.Img.Timeout.Show();
      UI3D.MessageNet.Btn.Retry.Show();

      //register event after show
      UI3D.MessageNet.Btn.Retry.E_Click = (QUALARA.UICore.Clickable p_tgt)=>{ P_Cleanup(); p_retry();   };
      UI3D.MessageNet.Btn.Cancel.E_Click = (QUALARA.UICore.Clickable p_tgt)=>{ P_Cleanup(); p_cancel(); };
    }

    static void P_Cleanup()
    {
      UI3D.MessageNet.Hide();
      isActive = false;
    }
  }
}
