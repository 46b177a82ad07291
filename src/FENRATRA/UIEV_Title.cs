/*
 * Drives the title screen. Init wires the full-screen touch button and starts a half-second timer
 * that blinks the touch prompt. Every way into the game, whether touch, account, guest or the
 * login callback, funnels into ClickIn. ClickIn tears the title down and moves Main_FENRATRA.Step
 * to the tutorial or the main menu, depending on Tutorial_FENRATRA.isTutorial.
 */
using UnityEngine;

using FENRATRA;
using QUALARA;
using static QUALARA.UICore;

namespace FENRATRA{
	public class UIEV_Title{
		public const string TimerID_Title = "title";
		

		public static void Init(){
			UI3D.Title.Btn.Account_Center.Hide();
			UI3D.Title.Btn.Account = UI3D.Title.Btn.Account_Left;
			UI3D.Title.Btn.Touch.SeType = SE_Type.DefaultDone;
			UI3D.Title.Btn.Touch.E_Click = E_Click;
			UI3D.Title.Btn.Touch.TF.localPosition = new Vector3( 0, 0, 1001 );

			Timer_QUALARA.Interval( TimerID_Title, 0.5f, E_Timer, true );
			UI3D.Title.Btn.Account.Hide();
			UI3D.Title.Btn.Guest.Hide();
			UI3D.Title.Img.BG_Spring.Hide();
			UI3D.Title.Img.Logo_Spring.Hide();
		
		}
		static void E_Click( Clickable p_tgt ){
			ClickIn();
		}
		static void E_Click_Account( Clickable p_tgt ){
			E_Click( null );		// 新規でもログインのようへ
		}
		static void E_Click_Guest( Clickable p_tgt ){
			ClickIn();
		}

		// ログイン成功したら呼ばれて
		public static void LogInSuccessCallBack(){
			ClickIn();		// ゲストと同じ
		}

		static void ClickIn(){
			P_Cleanup();
			AndroidStatic.TalkingDataEventClick("clickbegingame");
			UI3D.Title.Btn.Touch.Hide();
			if( UI3D.Tutorial != null ) {
				if( UI3D.Tutorial.Btn.Skip != null )	UI3D.Tutorial.Btn.Skip.Show();
			}

			if( Tutorial_FENRATRA.isTutorial )
				Main_FENRATRA.Step = Main_FENRATRA.MainStep.Tutorial_Enter;
			else	Main_FENRATRA.Step = Main_FENRATRA.MainStep.Main_Enter;
		}
		
		static void E_Timer( Timer_QUALARA.TimerData p_val ){
			// UD carries the blink state between ticks and must hold a boxed bool, because the
			// cast unboxes it. Each tick flips the state, so the prompt alternates between shown
			// and hidden every 0.5 s.
			bool bShow = (bool)p_val.UD;	
			bShow = !bShow;
			if( bShow )		UI3D.Title.Fnt.Touch.Show();
			else			UI3D.Title.Fnt.Touch.Hide();
			p_val.UD = bShow;
		}

		static void P_Cleanup(){
			// The timer is removed first so that E_Timer cannot show the prompt again after it is
			// hidden here.
			Timer_QUALARA.Remove( TimerID_Title );
			UI3D.Title.Fnt.Touch.Hide();
			UI3D.Title.Hide();
			UI3D.Title.FreeIndividual();
			UI3D.Title.Btn.Touch.E_Click=null;
		}
	}
}
