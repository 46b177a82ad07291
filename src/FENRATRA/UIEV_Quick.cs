/*
 * Runs the quick-play menu, where the player picks one of three race modes and, per mode, one of
 * five arenas, previews its goal, best record and stars, then moves on to the item screen. Init
 * binds the click handlers, fixes the mode, then refreshes the lock flags before the preview,
 * which reads them. Framemove keeps the arrows bobbing around positions captured in Init. Next
 * either goes straight on or, for a locked arena, opens the unlock dialog first. A second class
 * runs a quit confirmation that either returns to a stored step or closes the application.
 */
using UnityEngine;
using QUALARA;

namespace FENRATRA
{
	public class UIEV_Quick {
		// arrow postion value
		static private Vector3 leftPos;
		static private Vector3 rightPos;

		/// <summary>
		/// Selected arena index (0 to 4) kept separately for each mode, indexed by the mode's
		/// integer value, so switching modes restores that mode's last choice.
		/// </summary>
		static int[]	m_Ary_Arena = new int[8];
		/// <summary>
		/// Lock flag per arena index. Only indexes 1 to 4 are written in P_updateBtnState, so index
		/// 0 stays false and the first arena is never locked.
		/// </summary>
		static bool[]	m_Ary_Lock = new bool[5];
		/// <summary>
		/// Preview texture, reused by each reload and destroyed in P_Cleanup.
		/// </summary>
		static Texture2D m_T2D_Arena = null;

        static public int getArena()
        {
            return m_Ary_Arena[(int)Game_FENRATRA.GameMode];
        }

        static public void setArena(int p_val)
        {
            m_Ary_Arena[(int)Game_FENRATRA.GameMode] = p_val;
        }

        /// <summary>
        /// Checks only the upper bound: any value below 5, negatives included, returns true.
        /// </summary>
        static public bool isValidArean(int p_val)
        {
            if (p_val >= 5) return false;
            return true;
        }

		static public void Init(){
			GRT_UI_FENRATRA.Overlay("select_1", "quick_2", false);

			if(UI3D.Title.Btn.Touch.SeType != UICore.SE_Type.None){
				UI3D.Title.Btn.Touch.SeType = UICore.SE_Type.None;
			}
			
			// The left and right arrow handlers are not cleared by P_Cleanup and stay bound after
			// the screen is left.
			UI3D.Quick.Btn.SpeedRace.E_Click = E_Click_SpeedRace;
			UI3D.Quick.Btn.TimeAttack.E_Click = E_Click_TimeAttack;
			UI3D.Quick.Btn.Knockout.E_Click = E_Click_Knockout;
			UI3D.Quick.Btn.LeftArrow.E_Click = E_Click_LeftArrow;
			UI3D.Quick.Btn.RightArrow.E_Click = E_Click_RightArrow;
			UI3D.Quick.Btn.Next.E_Click = E_Click_Next;

			UI3D.Quick.Btn.SpeedRace.E_Check = E_Check;
			UI3D.Quick.Btn.TimeAttack.E_Check = E_Check;
			UI3D.Quick.Btn.Knockout.E_Check = E_Check;
			UI3D.Quick.Btn.LeftArrow.E_Check = E_Check;
			UI3D.Quick.Btn.RightArrow.E_Check = E_Check;
			UI3D.Quick.Btn.Next.E_Check = E_Check;
			
			// Any mode other than the three handled here falls back to SpeedRace, so the arena and
			// lock lookups below use a quick-play mode.
			switch(Game_FENRATRA.GameMode){
			case Game_FENRATRA.PlayMode.SpeedRace:
			case Game_FENRATRA.PlayMode.TimeAttack:
			case Game_FENRATRA.PlayMode.Knockout:
				break;
			default:
				Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.SpeedRace;
				break;
			}

			Game_FENRATRA.GameType = Game_FENRATRA.PlayType.Free;
			// Shows or hides the arrows for the stored arena within the range 0 to 5.
			UICore.dispArrow(UI3D.Quick.Btn.LeftArrow, UI3D.Quick.Btn.RightArrow, m_Ary_Arena[(int)Game_FENRATRA.GameMode], 0, 5);
			// Must run before P_Update_Preview, which reads m_Ary_Lock to show the lock image.
			P_updateBtnState();
			P_Update_Preview();
			Main_FENRATRA.arrowPage = Main_FENRATRA.PageArrow.Quick;
			
			// Base positions for the arrow animation. Framemove offsets from these, so Init must
			// run first.
			leftPos = UI3D.Quick.Btn.LeftArrow.TF.position;
			rightPos = UI3D.Quick.Btn.RightArrow.TF.position;
		}
		
		/// <summary>
		/// in the frame move, change the position of arrow image.
		/// </summary>
		static public void Framemove()
		{
			// Arrows stay still during the tutorial.
			if (Tutorial_FENRATRA.isTutorial) { return; }
			Vector3 newRightP = rightPos;
			Vector3 newLeftP = leftPos;
			
			// change the position of arrows.
			newRightP.x -= Mathf.Sin(Time.realtimeSinceStartup * TutorialScript_FENRATRA.Config.Arrow.Speed) * UICore.Scale.y * TutorialScript_FENRATRA.Config.Arrow.Distance;
			// The left arrow moves by the same sine offset with the opposite sign, so the two
			// arrows swing toward and away from each other.
			newLeftP.x += Mathf.Sin(Time.realtimeSinceStartup * TutorialScript_FENRATRA.Config.Arrow.Speed) * UICore.Scale.y * TutorialScript_FENRATRA.Config.Arrow.Distance;
			
			// set it
			newRightP = Vector_QUALARA.Rotate_Z(newRightP, 0);
			newLeftP = Vector_QUALARA.Rotate_Z(newLeftP, 0);
			// Keeps z at or in front of the arrow's current depth.
			newRightP.z = Mathf.Min(newRightP.z, UI3D.Quick.Btn.RightArrow.TF.position.z);
			newLeftP.z = Mathf.Min(newLeftP.z, UI3D.Quick.Btn.LeftArrow.TF.position.z);
			
			UI3D.Quick.Btn.RightArrow.TF.position = newRightP;
			UI3D.Quick.Btn.LeftArrow.TF.position = newLeftP;
		}

		static private bool E_Check(UICore.Clickable p_tgt){
			// Ignores every click on this screen while the unlock dialog is open.
			if(UIEV_Unlock.isActive){
				return false;
			}
			return true;
		}

		static private void E_Click_SpeedRace(UICore.Clickable p_tgt){
			Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.SpeedRace;
			P_updateBtnState();
			P_Update_Preview();
			
			UICore.dispArrow(UI3D.Quick.Btn.LeftArrow, UI3D.Quick.Btn.RightArrow, m_Ary_Arena[(int)Game_FENRATRA.GameMode], 0, 5);
		}

		static private void E_Click_TimeAttack(UICore.Clickable p_tgt){
			Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.TimeAttack;
			P_updateBtnState();
			P_Update_Preview();
			UICore.dispArrow(UI3D.Quick.Btn.LeftArrow, UI3D.Quick.Btn.RightArrow, m_Ary_Arena[(int)Game_FENRATRA.GameMode], 0, 5);
		}
		
		static private void E_Click_Knockout(UICore.Clickable p_tgt){
			Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Knockout;
			P_updateBtnState();
			P_Update_Preview();
			UICore.dispArrow(UI3D.Quick.Btn.LeftArrow, UI3D.Quick.Btn.RightArrow, m_Ary_Arena[(int)Game_FENRATRA.GameMode], 0, 5);
		}

		static private void E_Click_LeftArrow(UICore.Clickable p_tgt){
			int idx = (int)Game_FENRATRA.GameMode;
			int val = m_Ary_Arena[idx] - 1;
			// The arrows are redrawn with the new value even when it is out of range; the value is
			// stored only when it stays within 0 to 4. Example: at arena 0, left gives -1, the
			// arrows are updated and nothing is stored.
			UICore.dispArrow(UI3D.Quick.Btn.LeftArrow, UI3D.Quick.Btn.RightArrow, val, 0, 5);
			if(val < 0) return;
			m_Ary_Arena[idx] = val;
			P_Update_Preview();
		}
		
		static private void E_Click_RightArrow(UICore.Clickable p_tgt){
			int idx = (int)Game_FENRATRA.GameMode;
			int val = m_Ary_Arena[idx] + 1;
			UICore.dispArrow(UI3D.Quick.Btn.LeftArrow, UI3D.Quick.Btn.RightArrow, val, 0, 5);
			if(val >= 5) return;
			m_Ary_Arena[idx] = val;
			P_Update_Preview();
		}

		static private void E_Click_Next(UICore.Clickable p_tgt){
			int lv = m_Ary_Arena[(int)Game_FENRATRA.GameMode];
			// The arena index doubles as the lock index.
			if(m_Ary_Lock[lv]){
				// One-shot callback: a declined dialog leaves the player on this screen.
				UIEV_Unlock.E_End_Once = delegate(bool p_ok){
					if(!p_ok){
						return;
					}
					P_Unlock_Android();
				};
				UIEV_Unlock.Init(false);
			}else{
				P_Next();
			}
		}

		static private void P_Unlock_Android(){

			P_Next();
		}

		static private void P_Unlock_iOS(){
			// Price of 1000000 gold. With enough gold it is paid directly, the one-shot callback
			// is cleared and the unlock is confirmed.
			if(Player_FENRATRA.me.Data.Gold >= 1000000){
				Player_FENRATRA.me.Data.Gold -= 1000000;
				UIEV_Unlock.E_End_Once = null;
				UIEV_Unlock.UnlockCallback();
				P_Next();
				return;
			}

			// Short of gold, a purchase dialog opens for the shortfall; on success the rest is
			// covered by exchange.
			int lack = 1000000 - Player_FENRATRA.me.Data.Gold;
			UIEV_BuyG.Run(lack, delegate(bool p_ok, int p_cnt) {
				if(!p_ok){
					return;
				}
				P_Exchange(1000000);
			});
		}

		static private void P_Exchange(int p_price){
			int lack = p_price - Player_FENRATRA.me.Data.Gold, jade;
			// Jade needed at 10000 gold each, by integer division. Example: gold 970000 and price
			// 1000000 give a lack of 30000 and a jade cost of 3.
			jade = lack / 10000;
			if(Player_FENRATRA.me.Data.Jade < jade){
				// Too little jade: the buy dialog is asked for the missing amount. If it succeeds,
				// the diamond screen opens and retries this exchange when it closes successfully.
				UIEV_BuyD.Run(jade - Player_FENRATRA.me.Data.Jade, false, delegate(bool p_ok, int p_cnt) {
					if(!p_ok){
						return;
					}
					UIEV_Diamond.E_End_Once = delegate(bool p_ok2) {
						if(p_ok2){
							P_Exchange(p_price);
						}
					};

					P_Cleanup();// 画面を削除しないと、新しい呼出で戻れなかった

					UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Quick_Enter;
					Main_FENRATRA.Step = Main_FENRATRA.MainStep.Diamond_Enter;
				});
			}else{
				Player_FENRATRA.me.Data.Jade -= jade;
				// Fills gold up to p_price, then takes 1000000; with p_price 1000000 gold ends at
				// 0.
				Player_FENRATRA.me.Data.Gold += lack;

				Player_FENRATRA.me.Data.Gold -= 1000000;
				UIEV_Unlock.UnlockCallback();
				P_Next();
			}
		}

		static private void P_Next(){
			int mode = (int)Game_FENRATRA.GameMode;
			Value_Free_FENRATRA.FreeData da = Value_FENRATRA.Free.getData(mode, m_Ary_Arena[mode]);
			UIEV_Item.tdFreeType = mode;
			// The item screen gets a 1-based level: arena index 2 becomes level 3.
			UIEV_Item.tdFreeLevel = m_Ary_Arena[mode] + 1;
			
			Value_FENRATRA.Free.Current = da;
			// The screen is torn down and the main step switched only after the selection is
			// stored.
			Arena_FENRATRA.Current = da.Arena;

			P_Cleanup();
			UIEV_Item.Step_Back = Main_FENRATRA.MainStep.Quick_Enter;
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Item_Enter;
        }

		static private void P_updateBtnState(){
			// Images are null-checked because they may be absent; buttons are assumed present.
			if(UI3D.Quick.Img.Knockout != null){
				UI3D.Quick.Img.Knockout.Show();
			}
			if(UI3D.Quick.Img.SpeedRace != null){
				UI3D.Quick.Img.SpeedRace.Show();
			}
			if(UI3D.Quick.Img.TimeAttack != null){
				UI3D.Quick.Img.TimeAttack.Show();
			}

			UI3D.Quick.Btn.Knockout.Show();
			UI3D.Quick.Btn.SpeedRace.Show();
			UI3D.Quick.Btn.TimeAttack.Show();

			if(UI3D.Quick.Img.Selected_Knockout != null){
				UI3D.Quick.Img.Selected_Knockout.Hide();
			}
			if(UI3D.Quick.Img.Selected_SpeedRace != null){
				UI3D.Quick.Img.Selected_SpeedRace.Hide();
			}
			if(UI3D.Quick.Img.Selected_TimeAttack != null){
				UI3D.Quick.Img.Selected_TimeAttack.Hide();
			}
			
			UI3D.Quick.Btn.Selected_Knockout.Hide();
			UI3D.Quick.Btn.Selected_SpeedRace.Hide();
			UI3D.Quick.Btn.Selected_TimeAttack.Hide();
			
			switch(Game_FENRATRA.GameMode){
			case Game_FENRATRA.PlayMode.Knockout:
				if(UI3D.Quick.Img.Knockout != null){
					UI3D.Quick.Img.Knockout.Hide();
				}
				UI3D.Quick.Btn.Knockout.Hide();
				
				if(UI3D.Quick.Img.Selected_Knockout != null){
					UI3D.Quick.Img.Selected_Knockout.Show();
				}
				UI3D.Quick.Btn.Selected_Knockout.Show();
				break;
			case Game_FENRATRA.PlayMode.SpeedRace:
				if(UI3D.Quick.Img.SpeedRace != null){
					UI3D.Quick.Img.SpeedRace.Hide();
				}
				UI3D.Quick.Btn.SpeedRace.Hide();
				
				if(UI3D.Quick.Img.Selected_SpeedRace != null){
					UI3D.Quick.Img.Selected_SpeedRace.Show();
				}
				UI3D.Quick.Btn.Selected_SpeedRace.Show();
				break;
			case Game_FENRATRA.PlayMode.TimeAttack:
				if(UI3D.Quick.Img.TimeAttack != null){
					UI3D.Quick.Img.TimeAttack.Hide();
				}
				UI3D.Quick.Btn.TimeAttack.Hide();
				
				if(UI3D.Quick.Img.Selected_TimeAttack != null){
					UI3D.Quick.Img.Selected_TimeAttack.Show();
				}
				UI3D.Quick.Btn.Selected_TimeAttack.Show();
				break;
			}

			for(int i = 1; i < m_Ary_Lock.Length; ++i){
				if(GameCfg_FENRATRA.Unlock.Free == 0){
					// Locked when the player has no record under mode*10+i. Example: mode 2, index
					// 3 looks up record 23. A non-zero player unlock flag overrides this, and a
					// non-zero config flag unlocks every arena.
					m_Ary_Lock[i] = null == Player_FENRATRA.me.Record.Find((int)Game_FENRATRA.GameMode * 10 + i);
					if(Player_FENRATRA.me.Data.Unlock_Free != 0){
						m_Ary_Lock[i] = false;
					}
				}else{
					m_Ary_Lock[i] = false;
				}
			}
		}
		
		static private void P_Cleanup(){
			UI3D.Quick.Img.Arena.Fui.Mtrl.mainTexture = null;
			// Releases the loaded preview texture so the next Init loads a fresh one.
			GO_QUALARA.Destroy(m_T2D_Arena);
			m_T2D_Arena = null;
			
			Main_FENRATRA.arrowPage = Main_FENRATRA.PageArrow.Unkown;

			UI3D.Quick.Hide();
			UI3D.Quick.Btn.SpeedRace.E_Click = null;
			UI3D.Quick.Btn.TimeAttack.E_Click = null;
			UI3D.Quick.Btn.Knockout.E_Click = null;
			UI3D.Quick.Btn.Next.E_Click = null;
		}
		
		static public void Back(){
			P_Cleanup();
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Main_Enter;
		}
		/// <summary>
		/// These exits tear down the screen and set the return step only; the caller switches the
		/// main step.
		/// </summary>
		static public void To_Chara(){
			P_Cleanup();
			UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Quick_Enter;
		}

		static public void To_Diamond(){
			P_Cleanup();
			UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Quick_Enter;
		}
		static public void To_Gold(){
			P_Cleanup();
			UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Quick_Enter;
		}
		static public void To_Setup(){
			P_Cleanup();
			UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Quick_Enter;
		}

		static private void P_Update_Preview(){
			int idx = (int)Game_FENRATRA.GameMode;
			Value_Free_FENRATRA.FreeData da = Value_FENRATRA.Free.getData(idx, m_Ary_Arena[idx]);
			
			//.. Image
			m_T2D_Arena = T2D_QUALARA.Load_fromResources_inPkg("FENRATRA/UI/image2/arena/" + da.Arena.ToString("D2"), m_T2D_Arena);
			UI3D.Quick.Img.Arena.Fui.Mtrl.mainTexture = m_T2D_Arena;

			for(int i = 0; i < UI3D.Quick.Img.Ary_ArenaName.Length; ++i){
				if(UI3D.Quick.Img.Ary_ArenaName[i] != null){
					// Arena names are 1-based: name slot i shows only when da.Arena equals i+1.
					UI3D.Quick.Img.Ary_ArenaName[i].Disp = da.Arena == i+1;
				}
			}

			// A value of 3 means a ranking goal; any other value is shown as a time limit.
			if(da.Min == 3){
				UI3D.Quick.Img.Term_Rank.Show();
				UI3D.Quick.Img.Term_Time.Hide();
				UI3D.Quick.Num.Term_Time.Hide();
			}else{
				UI3D.Quick.Img.Term_Rank.Hide();
				UI3D.Quick.Img.Term_Time.Show();
				UI3D.Quick.Num.Term_Time.Show();
				// Whole value divided by 60 and remainder, with zero seconds: 150 becomes
				// "02:30:00".
				UI3D.Quick.Num.Term_Time.setValue((da.Min/60).ToString("D2") + ":" + (da.Min%60).ToString("D2") + ":00");
			}

			for(int i = 0; i < UI3D.Quick.Img.Ary_Star_Off.Length; ++i){
				UI3D.Quick.Img.Ary_Star_Off[i].Show();
				UI3D.Quick.Img.Ary_Star_On[i].Hide();
			}
			
			string rTime;
			int rRating;
			Record_FENRATRA rec = Player_FENRATRA.me.Record.Find(da.Mode*10 + da.Arena);
			// Shown when there is no record or no positive best time.
			rTime = "--:--:--";
			if(null != rec){
				rRating = rec.Rating;
				if(rec.BestTime > 0){
					rTime = String_QUALARA.Format_MS(rec.BestTime);
				}
			}else{
				rRating = 0;
			}
			UI3D.Quick.Num.Record.setValue(rTime);
			
			// All stars were reset to off above; this loop turns on the first rRating stars, which
			// must not exceed the star count.
			for(int i = 0; i < rRating; ++i){
				UI3D.Quick.Img.Ary_Star_Off[i].Disp = rRating <= i;
				UI3D.Quick.Img.Ary_Star_On[i].Disp = rRating > i;
			}

			// Lock image uses the 1-based arena number minus one as the lock index.
			UI3D.Quick.Img.Lock.Disp = m_Ary_Lock[da.Arena-1];
		}
	}

	public class UIEV_Quit {
		//.. class property
		static public Main_FENRATRA.MainStep	Step_Back{ get; set; }

		//.. class method
		static public void Init(){
			UI3D.Quit.Btn.No.E_Click = E_Click_No;
			UI3D.Quit.Btn.Yes.E_Click = E_Click_Yes;
			
			// The quit dialog appears with the top bar and main menu hidden.
			UI3D.Topbar.Hide();
			UI3D.Main.Hide();
		}

        static public void E_Click_No(UICore.Clickable p_tgt)
		{
			P_Cleanup();
			// Returns to whatever step the caller stored in Step_Back before opening the dialog.
			Main_FENRATRA.Step = Step_Back;
		}
		
		static private void E_Click_Yes(UICore.Clickable p_tgt){
			P_Cleanup();
			Application.Quit();
		}

		//.. local method
		static private void P_Cleanup(){
			UI3D.Quit.Hide();
		}
	}
}
