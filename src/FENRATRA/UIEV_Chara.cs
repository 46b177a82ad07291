/*
 * Drives the character-selection screen: it shows one character at a time, lets the player page
 * through characters, upgrade five stats with gold, buy locked characters with gold or jade, or
 * pay to max out every stat. Init wires the button handlers and works out the displayed index
 * m_Current, then P_Update_Role redraws the screen from the character's design data and its owned
 * role. Upgrade prices found while redrawing are kept in levelPrice and read back by the upgrade
 * click, so a redraw must come before any upgrade. Leaving goes through P_Cleanup; the To_ methods
 * also save m_Current so the next Init can restore it.
 */
using System.Collections.Generic;
using QUALARA;
using Clickable = QUALARA.UICore.Clickable;
using static GRT;
using UnityEngine;

namespace FENRATRA
{
	public class UIEV_Chara
	{

		/// <summary>
		/// Gold cost of the next level for each of the five stats (speed, accel, boost, skill,
		/// gold), indexed like the upgrade buttons. P_Update_Role sets an entry only when that stat
		/// can still be upgraded, which is also the only case in which its upgrade button is shown.
		/// </summary>
		static float[] levelPrice = new float[5];
		/// <summary>
		/// Main step that Back switches to. The caller has to set it before entering this screen.
		/// </summary>
		public static Main_FENRATRA.MainStep Step_Back{ get;set;}

		#region initial
		/// <summary>
		/// Sets up the screen each time it is entered. The displayed index comes from the value
		/// saved by SaveTempCurrent when returning from a sub-screen. Otherwise it comes from the
		/// player's selected character, and -1 (nothing selected) falls back to 0. The character
		/// model is reloaded only when the index changed or was restored.
		/// </summary>
		public static void Init()
		{
			GRT_UI_FENRATRA.Overlay("chara" , true);

			UI3D.Chara.Img.dlg2_2.Hide();
			UI3D.Chara.Num.Point.Hide();
			UI3D.Chara.Img.Percent_Gold_Now.Hide();
			UI3D.Chara.Img.Percent_Skill_Now.Hide();
			UI3D.Chara.Img.Second_Skill_Now.Hide();
			SoundMgr_FENRATRA.MainCharaInit();
			Chara_FENRATRA.Play("chara_select" , false);


			bool v_first = false;
			if (mRecovery) 
			{
				// A saved index is used only once: mRecovery is cleared so later entries follow
				// the player's selection again.
				m_Current = mCurrentTemp;
				v_first = true;
				mRecovery = false;
				// Characters 0 and 2 use a different locator scale from the others, so the model
				// stage is resized to match the restored character.
				if(m_Current == 0 || m_Current == 2)
				{
					GO_QUALARA.Find("/Role_UI/Locator").localScale = SoundMgr_FENRATRA.locatorPigScanl;
				}
				else
				{
					GO_QUALARA.Find("/Role_UI/Locator").localScale = SoundMgr_FENRATRA.locatorNorScanl;
				}

			} 
			else
			{
				if(m_Current != Player_FENRATRA.me.Data.Selected)
				{
					m_Current = Player_FENRATRA.me.Data.Selected;
					v_first = true;
				}

				if(m_Current==-1)
				{
					v_first = true;
					m_Current =0;
				}
			}
			if (v_first) 
			{
				Chara_FENRATRA.Load (m_Current);
			}

			UI3D.Chara.Btn.Next.Show();

			// The lock button shares the Next handlers, so clicking a locked character goes
			// through E_Click_Next and from there to the purchase flow.
			UI3D.Chara.Btn.Lock.E_Check = E_Check_Next;
			UI3D.Chara.Btn.Lock.E_Click = E_Click_Next;
			UI3D.Chara.Btn.Next.E_Click = E_Click_Next;

			if (UI3D.Chara.Btn.LeftArrow != null) 
			{
				UI3D.Chara.Btn.LeftArrow.E_Click = E_Click_Left;
			}
			if (UI3D.Chara.Btn.RightArrow != null) 
			{
				UI3D.Chara.Btn.RightArrow.E_Click = E_Click_Right;
			}
			UI3D.Chara.Btn.UpgradeAll.E_Click = E_Click_UpgradeAll;


			// Every stat upgrade button shares one handler. E_Click_Upgrade tells them apart by
			// the clicked button's Index.
			for (int v_i = 0; v_i < UI3D.Chara.Btn.Ary_Upgrade.Length; v_i++) 
			{
				UI3D.Chara.Btn.Ary_Upgrade[v_i].E_Check = E_Check_Upgrade;
				UI3D.Chara.Btn.Ary_Upgrade[v_i].E_Click = E_Click_Upgrade;
			}

			UI3D.Chara.Btn.Next.E_Check = E_Check_Next;
			if (UI3D.Chara.Btn.LeftArrow != null) 
			{
				UI3D.Chara.Btn.LeftArrow.E_Check = E_Check;
			}
			if (UI3D.Chara.Btn.RightArrow != null) 
			{
				UI3D.Chara.Btn.RightArrow.E_Check = E_Check;
			}
			UI3D.Chara.Btn.UpgradeAll.E_Check = E_Check_UpgradeAll;
			// NextFull is a second entry point into the pay-to-max flow and uses the same checks
			// as UpgradeAll.
			UI3D.Chara.Btn.NextFull.E_Check = E_Check_UpgradeAll;
			UI3D.Chara.Btn.NextFull.E_Click = E_Click_UpgradeAll;

			// Updates arrow visibility for the range 0 to 8 around the current index. This is done
			// before the redraw so the first frame already shows the correct arrows.
			UICore.dispArrow (UI3D.Chara.Btn.LeftArrow, UI3D.Chara.Btn.RightArrow, m_Current, 0, 8);

			P_Update_Role ();

			// Resting positions of the arrows are captured after setup. Framemove moves the arrows
			// around these saved points, so Init must run before Framemove.
			if (UI3D.Chara.Btn.LeftArrow != null) 
			{
				leftPos = UI3D.Chara.Btn.LeftArrow.TF.position;
			}
			if (UI3D.Chara.Btn.RightArrow != null) 
			{
				rightPos = UI3D.Chara.Btn.RightArrow.TF.position;
			}

			Main_FENRATRA.arrowPage = Main_FENRATRA.PageArrow.Chara;
		}


		private static void InitLeadCharagrade()
		{
			if(UIEV_Lead.mLeadTur == UIEV_Lead.LeadTur.CharaUpgrade)
			{

				UIEV_FX.ShowMask();
				Tutorial_FENRATRA.TurShowArrow(Tutorial_FENRATRA.TutorialType.CharaTur,315,"LCharaUpgrade");
			}

		}

		/// <summary>
		/// Click check for the page arrows. It blocks them during the tutorial and while any of the
		/// buy-diamond, buy-gold, employ or full-upgrade dialogs is open.
		/// </summary>
		static bool E_Check(Clickable p_tgt) 
		{
			if (!Tutorial_FENRATRA.isTutorial) 
			{
				if (UIEV_BuyD.isActive) 
				{
					return false;
				}
				if (UIEV_BuyG.isActive) 
				{
					return false;
				}
				if (UIEV_Employ.isActive) 
				{
					return false;
				}
				if(UIEV_Full.isActive)
				{
					return false;
				}
				return true;
			} 
			else 
			{
				return false;
			}
		}

		/// <summary>
		/// Same dialog checks as E_Check outside the tutorial. During the tutorial, Next and Lock
		/// stay clickable unless the tutorial is waiting for a touch or the employ dialog is open.
		/// </summary>
		static bool E_Check_Next(Clickable p_tgt) 
		{
			if (!Tutorial_FENRATRA.isTutorial) 
			{
				if (UIEV_BuyD.isActive) 
				{
					return false;
				}
				if (UIEV_BuyG.isActive) 
				{
					return false;
				}
				if (UIEV_Employ.isActive) 
				{
					return false;
				}
				if(UIEV_Full.isActive)
				{
					return false;
				}
				return true;
			} 
			else 
			{
				if (Tutorial_FENRATRA.isWaitTouch) 
				{
					return false;
				}

				if(UIEV_Employ.isActive)
				{
					return false;
				}

				return true;			
			}
		}

		/// <summary>
		/// Pay-to-max is offered only outside the tutorial, with no dialog open, and only while at
		/// least one stat of the displayed character is below its top level.
		/// </summary>
		static bool E_Check_UpgradeAll(Clickable p_tgt) 
		{
			if (UIEV_BuyD.isActive) 
			{
				return false;
			}
			if (UIEV_BuyG.isActive) 
			{
				return false;
			}
			if (UIEV_Employ.isActive) 
			{
				return false;
			}
			if(UIEV_Full.isActive)
			{
				return false;
			}
			if(Tutorial_FENRATRA.isTutorial)
			{
				return false;
			}

			if(P_isFullLevel())
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reports whether the player's selected character, not the displayed one, has every stat
		/// at its top level (Max - 1). Each stat level is compared with its Max from the design
		/// data. For example, with Max_Speed 5, speed counts as full at level 4. Any stat below its
		/// top level makes the result false.
		/// </summary>
		public static bool P_isCharaFullLevel()
		{
			int v_max;
			int v_level;
			bool v_hasNew = false;

			int v_current = Player_FENRATRA.me.Data.Selected;
			
			string v_name = Chara_FENRATRA.getName_Design(v_current);
			
			Value_Car_FENRATRA.CarData v_data = Value_FENRATRA.Car.Dict_Data[v_name];
			
			
			Role_FENRATRA v_role = Player_FENRATRA.me.Role[v_current];
			
			// The loop index picks the stat in the fixed order speed, accel, boost, skill, gold,
			// which matches getLevel and the UI arrays.
			for(int v_idx = 0; v_idx < 5; v_idx++)
			{
				
				switch (v_idx) 
				{
				case 0:
					v_max = v_data.Max_Speed;
					break;
				case 1:
					v_max = v_data.Max_Accel;
					break;
				case 2:
					v_max = v_data.Max_Boost;
					break;
				case 3:
					v_max = v_data.Max_Skill;
					break;
				case 4:
					v_max = v_data.Max_Gold;
					break;
				default:
					v_max = 0;
					break;
				}
				v_level = v_role.getLevel (v_idx) ;

				if(v_level < v_max - 1 && !v_hasNew)
				{
					v_hasNew = true;
				}

			}


			return !v_hasNew;
		}

		/// <summary>
		/// Same test as P_isCharaFullLevel, but for the character currently displayed (m_Current).
		/// </summary>
		private static bool P_isFullLevel()
		{

			int v_max;
			int v_level;
			bool v_hasNew = false;
			
			string v_name = Chara_FENRATRA.getName_Design(m_Current);
			
			Value_Car_FENRATRA.CarData v_data = Value_FENRATRA.Car.Dict_Data[v_name];
			
			
			Role_FENRATRA v_role = Player_FENRATRA.me.Role[m_Current];
			
			for(int v_idx = 0; v_idx < 5; v_idx++)
			{
				
				switch (v_idx) 
				{
				case 0:
					v_max = v_data.Max_Speed;
					break;
				case 1:
					v_max = v_data.Max_Accel;
					break;
				case 2:
					v_max = v_data.Max_Boost;
					break;
				case 3:
					v_max = v_data.Max_Skill;
					break;
				case 4:
					v_max = v_data.Max_Gold;
					break;
				default:
					v_max = 0;
					break;
				}
				v_level = v_role.getLevel (v_idx) ;
				
				if(v_level < v_max - 1 && !v_hasNew)
				{
					v_hasNew = true;
				}
				
			}
			
			
			return !v_hasNew;		
		}



		/// <summary>
		/// Moves both arrows back and forth each frame along x, in opposite directions, by sin(time
		/// * Speed) * Scale.y * Distance from their saved positions. For example, with Distance 10
		/// and Scale.y 1, each arrow swings up to 10 units each way. It does nothing during the
		/// tutorial.
		/// </summary>
		public static void Framemove()
		{
			if(Tutorial_FENRATRA.isTutorial)
			{
				return;
			}

			Vector3 v_rPos = rightPos;
			Vector3 v_lPos = leftPos;
			
			v_rPos.x -= Mathf.Sin (Time.realtimeSinceStartup * TutorialScript_FENRATRA.Config.Arrow.Speed) * QUALARA.UICore.Scale.y * TutorialScript_FENRATRA.Config.Arrow.Distance;
			v_lPos.x += Mathf.Sin (Time.realtimeSinceStartup * TutorialScript_FENRATRA.Config.Arrow.Speed) * QUALARA.UICore.Scale.y * TutorialScript_FENRATRA.Config.Arrow.Distance;
			
			// The offset positions pass through Vector_QUALARA.Rotate_Z with angle 0 before being
			// applied.
			v_rPos = Vector_QUALARA.Rotate_Z(v_rPos,0);
			v_lPos = Vector_QUALARA.Rotate_Z(v_lPos,0);
			if (UI3D.Chara.Btn.RightArrow != null) 
			{
				// z is clamped to the arrow's current z, so the oscillation never pushes an arrow
				// behind where it now sits.
				v_rPos.z = Mathf.Min (v_rPos.z, UI3D.Chara.Btn.RightArrow.TF.position.z);
			}
			if (UI3D.Chara.Btn.LeftArrow != null) 
			{
				v_lPos.z = Mathf.Min (v_lPos.z, UI3D.Chara.Btn.LeftArrow.TF.position.z);
			}

			if (UI3D.Chara.Btn.RightArrow != null) 
			{
				UI3D.Chara.Btn.RightArrow.TF.position = v_rPos;
			}
			if (UI3D.Chara.Btn.LeftArrow != null) 
			{
				UI3D.Chara.Btn.LeftArrow.TF.position = v_lPos;
			}

		}


		#endregion

		/// <summary>
		/// The two extra description images are shown only for character 6.
		/// </summary>
		static void P_Update_SuperRoleDes(int index)
		{
			if(index==6)
			{
				UI3D.Chara.Img.Ary_SuperRoleDes[0].Show();
				UI3D.Chara.Img.Ary_SuperRoleDes[1].Show();
			}
			else
			{
				UI3D.Chara.Img.Ary_SuperRoleDes[0].Hide();
				UI3D.Chara.Img.Ary_SuperRoleDes[1].Hide();
			}
		}


		/// <summary>
		/// Maps the character index to a star rating. Indices 0 to 3 give 1 to 4 stars, 4 gives 4,
		/// and 5 and 6 give 5. Any other index keeps 0, so no stars are shown.
		/// </summary>
		static void P_Update_Star(int index)
		{
			int initStarCount=0;
			switch(index)
			{
				case 0:
				initStarCount=1;
					break;
				case 1:
				initStarCount=2;
					break;
				case 2:
				initStarCount=3;
					break;
				case 3:
				initStarCount=4;
					break;
				case 4:
				initStarCount=4;
					break;
				case 5:
				initStarCount=5;
					break;
				case 6:
				initStarCount=5;
					break;
			}

			ShowStar(initStarCount);
		}

		/// <summary>
		/// Shows the first num of the five star images and hides the rest. A num above 5 shows all
		/// five.
		/// </summary>
		static void ShowStar(int num)
		{
			for(int i=0;i<5;i++)
			{
				if(i<num)
				{
					UI3D.Chara.Img.RoleStar[i].Show();
				}
				else
				{
						UI3D.Chara.Img.RoleStar[i].Hide();
				}
			}
		}



		#region feedback

		
		/// <summary>
		/// Redraws the whole panel for m_Current. It first hides every optional element, then shows
		/// the owned or locked set, then fills each stat row. Hiding first matters because the same
		/// widgets are reused for every character, and leftovers from the previous character would
		/// otherwise stay visible.
		/// </summary>
		static void P_Update_Role() 
		{
			int v_idx;
			int v_level;
			int v_max = 0;

			string v_name = Chara_FENRATRA.getName_Design(m_Current);

			Value_Car_FENRATRA.CarData v_data = Value_FENRATRA.Car.Dict_Data[v_name];


			Value_Car_FENRATRA.LevelData v_levelData;
			Role_FENRATRA v_role = Player_FENRATRA.me.Role[m_Current];

			P_Update_SuperRoleDes(m_Current);
			P_Update_Star(m_Current);

			UI3D.Chara.Btn.Lock.Hide ();
			UI3D.Chara.Img.Day2Present.Hide ();
			UI3D.Chara.Img.NotForSale.Hide ();
			UI3D.Chara.Img.UnlockChase.Hide ();
			UI3D.Chara.Img.Buy_1.Hide ();
			UI3D.Chara.Img.Buy_2.Hide ();
			UI3D.Chara.Img.Select_1.Hide ();
			UI3D.Chara.Img.Select_2.Hide ();
			if (UI3D.Chara.Img.Using != null) 
			{
				UI3D.Chara.Img.Using.Hide ();
			}
			if (UI3D.Chara.Img.Lottery != null) 
			{
				UI3D.Chara.Img.Lottery.Hide ();
			}

			float v_price;
			// Owned characters show their stats' point value from calcPoint instead of a purchase
			// price. The Using, Select or Buy label is chosen by whether the character is the
			// selected one or the tutorial is running.
			if (v_role.Usable) 
			{
				UI3D.Chara.Img.Current.Show ();
				UI3D.Chara.Img.Price_Gold.Hide();
				UI3D.Chara.Img.Price_Diamond.Hide();

				if(P_isFullLevel())
				{
					UI3D.Chara.Btn.NextFull.Hide();
				}
				else
				{
					UI3D.Chara.Btn.NextFull.Show();
				}


				if (Player_FENRATRA.me.Data.Selected == m_Current ) 
				{
					UI3D.Chara.Img.Using.Show();
					UI3D.Chara.Img.Buy_1.Hide();
					UI3D.Chara.Img.Buy_2.Hide();
					UI3D.Chara.Img.Select_1.Hide();
					UI3D.Chara.Img.Select_2.Hide();
					UI3D.Chara.Img.Lottery_1.Hide();
					UI3D.Chara.Img.Lottery_2.Hide();
				}				
				else if(Tutorial_FENRATRA.isTutorial)
				{
					UI3D.Chara.Img.Using.Hide();
					UI3D.Chara.Img.Select_1.Hide();
					UI3D.Chara.Img.Select_2.Hide();
					UI3D.Chara.Img.Lottery_1.Hide();
					UI3D.Chara.Img.Lottery_2.Hide();
					UI3D.Chara.Img.Buy_1.Show();
					UI3D.Chara.Img.Buy_2.Show();
				}
				else
				{
					UI3D.Chara.Img.Using.Hide();
					UI3D.Chara.Img.Buy_1.Hide();
					UI3D.Chara.Img.Buy_2.Hide();
					UI3D.Chara.Img.Lottery_1.Hide();
					UI3D.Chara.Img.Lottery_2.Hide();
					UI3D.Chara.Img.Select_1.Show();
					UI3D.Chara.Img.Select_2.Show();
				}

				v_price = Value_Car_FENRATRA.calcPoint (v_data,v_role);

				UI3D.Chara.Num.Price.setValue (v_price);

			} 
			else 
			{
				UI3D.Chara.Img.Current.Hide ();
				UI3D.Chara.Num.Price.Show();
				UI3D.Chara.Btn.NextFull.Hide();

				// Locked characters show their purchase price with a gold icon for buy type 1, or
				// a diamond icon for types 2 and 4. Other buy types leave both icons in their
				// previous state.
				switch(v_data.BuyType)
				{
				case 1:
					UI3D.Chara.Img.Price_Gold.Show();
					UI3D.Chara.Img.Price_Diamond.Hide();
					break;
				case 2:
				case 4:
					UI3D.Chara.Img.Price_Gold.Hide();
					UI3D.Chara.Img.Price_Diamond.Show();
					break;
				}

				UI3D.Chara.Num.Price.setValue (v_data.BuyPrice);

				UI3D.Chara.Btn.Lock.Show();

				// Character 6 cannot be bought directly. It shows the not-for-sale and lottery
				// labels instead of the buy labels.
				if(m_Current == 6)
				{
					if (UI3D.Chara.Img.Lottery != null) 
					{
						UI3D.Chara.Img.Lottery.Show ();
					}
					UI3D.Chara.Img.NotForSale.Show();
					UI3D.Chara.Img.Lottery_1.Show();
					UI3D.Chara.Img.Lottery_2.Show();
				}
				else
				{
					if(m_Current == 2)
					{
						UI3D.Chara.Img.Day2Present.Show();
					}
					if(m_Current == 3)
					{
						UI3D.Chara.Img.UnlockChase.Show();
					}
					UI3D.Chara.Img.Buy_1.Show();
					UI3D.Chara.Img.Buy_2.Show();
					UI3D.Chara.Img.Lottery_1.Hide();
					UI3D.Chara.Img.Lottery_2.Hide();
				}

			}


			// Only the name and description matching m_Current are shown, out of the 8 entries.
			for (v_idx = 0; v_idx < 8; v_idx++) 
			{
				UI3D.Chara.Img.Ary_Name [v_idx].Disp = v_idx == m_Current;
				UI3D.Chara.Img.Ary_Descrip [v_idx].Disp = v_idx == m_Current;
			}

			for (v_idx = 0; v_idx < 5; v_idx++) 
			{
				UI3D.Chara.Btn.Ary_Upgrade [v_idx].Hide ();
				UI3D.Chara.Btn.Ary_Full [v_idx].Hide ();



				UI3D.Chara.Img.Ary_Full [v_idx].Hide ();
				UI3D.Chara.Img.Ary_Upgrade_Font_1 [v_idx].Hide ();
				UI3D.Chara.Img.Ary_Upgrade_Font_2 [v_idx].Hide ();
				UI3D.Chara.Img.Ary_Upgrade_Img [v_idx].Hide ();
				UI3D.Chara.Num.Ary_Upgrade [v_idx].Hide ();

			}
			for (v_idx = 0; v_idx < 5; v_idx++) 
			{
				// A skill icon is shown when its 1-based position equals SkillType. For example,
				// SkillType 3 shows Ary_Skill[2].
				UI3D.Chara.Img.Ary_Skill [v_idx].Disp = v_idx+1 == (int)v_data.SkillType;
			}

			float v_num;
			for (v_idx = 0; v_idx < 5; v_idx++) 
			{
				v_level = v_role.getLevel (v_idx);

				switch (v_idx) 
				{
				case 0:
					v_max = v_data.Max_Speed;
					break;
				case 1:
					v_max = v_data.Max_Accel;
					break;
				case 2:
					v_max = v_data.Max_Boost;
					break;
				case 3:
					v_max = v_data.Max_Skill;
					break;
				case 4:
					v_max = v_data.Max_Gold;
					break;
				default:
					v_max = 0;
					break;
				}

				// A stat is maxed when level + 1 reaches its Max. For example, with Max_Speed 5,
				// level 4 gives 5 >= 5, so the row shows Full and only the current value. At level
				// 3 the row shows current, next value and the upgrade price.
				if (v_level+1 >= v_max) 
				{
					UI3D.Chara.Btn.Ary_Full [v_idx].Show ();
					UI3D.Chara.Img.Ary_Full [v_idx].Show ();
					UI3D.Chara.Num.Ary_Param_New [v_idx].Hide ();

					v_levelData = v_data.getLevelData (v_level);
					switch (v_idx) 
					{
					case 0:
						v_price = v_levelData.Speed;
						break;
					case 1:
						v_price = v_levelData.Accel;
						break;
					case 2:
						v_price = v_levelData.Boost;
						break;
					case 3:
						v_price = v_levelData.Skill_Add;

						UI3D.Chara.Img.Second.Hide();
						UI3D.Chara.Img.Percent_Skill.Hide();

						if("%" == v_data.SkillUnit)
						{
							UI3D.Chara.Img.Percent_Skill_Now.Show();
						}
						else if("s" == v_data.SkillUnit)
						{
							UI3D.Chara.Img.Second_Skill_Now.Show();
						}
						break;
					case 4:
						v_price = v_levelData.Gold_Percent;
						UI3D.Chara.Img.Percent_Gold.Hide();
						UI3D.Chara.Img.Percent_Gold_Now.Show();
						break;
					default:
						v_price = 0;
						break;
					}


					if(v_idx == 0)
					{
						// Speed is displayed scaled by turnSpeedRecoverScale. The other stats are
						// displayed as stored.
						UI3D.Chara.Num.Ary_Param_Old [v_idx].setValue (v_price * CarMove_FENRATRA.turnSpeedRecoverScale);
					}
					else
					{
						UI3D.Chara.Num.Ary_Param_Old [v_idx].setValue (v_price);
					}

				} 
				else 
				{
					UI3D.Chara.Btn.Ary_Upgrade [v_idx].Show ();
					UI3D.Chara.Img.Ary_Upgrade_Font_1 [v_idx].Show ();
					UI3D.Chara.Img.Ary_Upgrade_Font_2 [v_idx].Show ();
					UI3D.Chara.Img.Ary_Upgrade_Img [v_idx].Show ();
					UI3D.Chara.Num.Ary_Upgrade [v_idx].Show ();
					UI3D.Chara.Num.Ary_Param_New [v_idx].Show ();

					v_levelData = v_data.getLevelData (v_level);

					switch (v_idx) 
					{
					case 0:
						v_price = v_levelData.Speed;
						break;
					case 1:
						v_price = v_levelData.Accel;
						break;
					case 2:
						v_price = v_levelData.Boost;
						break;
					case 3:
						v_price = v_levelData.Skill_Add;
						if("%" == v_data.SkillUnit)
						{
							UI3D.Chara.Img.Percent_Skill.Show();
							UI3D.Chara.Img.Percent_Skill_Now.Show();
							UI3D.Chara.Img.Second.Hide();
							UI3D.Chara.Img.Second_Skill_Now.Hide();
						}
						else if("s" == v_data.SkillUnit)
						{
							UI3D.Chara.Img.Percent_Skill.Hide();
							UI3D.Chara.Img.Percent_Skill_Now.Hide();
							UI3D.Chara.Img.Second.Show();
							UI3D.Chara.Img.Second_Skill_Now.Show();
						}
						break;
					case 4:
						v_price = v_levelData.Gold_Percent;
						UI3D.Chara.Img.Percent_Gold.Show();
						UI3D.Chara.Img.Percent_Gold_Now.Show();
						break;
					default:
						v_price = 0;
						break;
					}


					if(v_idx == 0)
					{
						UI3D.Chara.Num.Ary_Param_Old [v_idx].setValue (v_price * CarMove_FENRATRA.turnSpeedRecoverScale);
					}
					else
					{
						UI3D.Chara.Num.Ary_Param_Old [v_idx].setValue (v_price);
					}

					// Reads the next level's data to show the upgraded value and the cost of
					// reaching it.
					v_level = v_role.getLevel (v_idx) + 1;

					v_levelData = v_data.getLevelData (v_level);
					switch (v_idx) 
					{
					case 0:
						v_price = v_levelData.Speed;
						break;
					case 1:
						v_price = v_levelData.Accel;
						break;
					case 2:
						v_price = v_levelData.Boost;
						break;
					case 3:
						v_price = v_levelData.Skill_Add;
						break;
					case 4:
						v_price = v_levelData.Gold_Percent;
						break;
					default:
						v_price = 0;
						break;
					}

					if(v_idx == 0)
					{
						UI3D.Chara.Num.Ary_Param_New [v_idx].setValue (v_price * CarMove_FENRATRA.turnSpeedRecoverScale);
					}
					else
					{
						UI3D.Chara.Num.Ary_Param_New [v_idx].setValue (v_price);
					}


					// The next level's price is both displayed and stored in levelPrice, where
					// E_Click_Upgrade and P_Upgrade read it back.
					switch (v_idx) 
					{
					case 0:
						v_price = v_levelData.Speed_Price;
						levelPrice[0] = v_price;
						break;
					case 1:
						v_price = v_levelData.Accel_Price;
						levelPrice[1] = v_price;
						break;
					case 2:
						v_price = v_levelData.Boost_Price;
						levelPrice[2] = v_price;
						break;
					case 3:
						v_price = v_levelData.Skill_Price;
						levelPrice[3] = v_price;
						break;
					case 4:
						v_price = v_levelData.Gold_Price;
						levelPrice[4] = v_price;
						break;
					default:
						v_price = 0;
						break;
					}
					UI3D.Chara.Num.Ary_Upgrade [v_idx].setValue (v_price);
				}
			}
		}
		
		static void CheckFull()
		{
			if(!Player_FENRATRA.me.Role[m_Current].Usable)
			{
				return;
			}

			UI3D.Chara.Btn.NextFull.Show();

		}

		/// <summary>
		/// The arrows are updated for the new index before the bounds check. For example, from
		/// index 0, a left click computes -1 and returns without changing the character.
		/// </summary>
		static void E_Click_Left (Clickable p_tgt) 
		{
			int v_newIndex = m_Current - 1;
			UICore.dispArrow (UI3D.Chara.Btn.LeftArrow, UI3D.Chara.Btn.RightArrow, v_newIndex, 0, 8);
			if (v_newIndex < 0) 
			{
				return;
			}

			SoundMgr_FENRATRA.PlayCharaSE(v_newIndex);
			m_Current = v_newIndex;
			Chara_FENRATRA.Load (m_Current);
			Chara_FENRATRA.Play("chara_select" , false);
			P_Update_Role ();

		}
		
		/// <summary>
		/// Mirror of E_Click_Left. An index of 8 or more is rejected after the arrow display is
		/// updated.
		/// </summary>
		static void E_Click_Right (Clickable p_tgt) 
		{
			int v_newIndex = m_Current + 1;
			UICore.dispArrow (UI3D.Chara.Btn.LeftArrow, UI3D.Chara.Btn.RightArrow, v_newIndex, 0, 8);
			if (v_newIndex >= 8) 
			{
				return;
			}


			SoundMgr_FENRATRA.PlayCharaSE(v_newIndex);
			m_Current = v_newIndex;
			Chara_FENRATRA.Load (m_Current);
			Chara_FENRATRA.Play("chara_select" , false);
			P_Update_Role ();
		}

		/// <summary>
		/// Opens the full-upgrade dialog and, when it is confirmed, starts an Android payment
		/// through AndroidPay360 or AndroidPay depending on the dialog's flag. No levels change
		/// here. The upgrade is applied only when UpgradeAllCallback is invoked.
		/// </summary>
		static void E_Click_UpgradeAll(Clickable p_tgt)
		{
			UI3D.Full.Show ();
			UIEV_Full.Init ();
			UIEV_Full.E_End_Once = (p_ok, is360) =>
			{
				if (!p_ok) 
				{
					return;
				}


				if(is360)
				{
					AndroidStatic.AndroidPay360("7");
				}
				else
				{
					AndroidStatic.AndroidPay("7");
				}
			};
		}

		/// <summary>
		/// Applies the pay-to-max result to the displayed character and plays the level-up effect.
		/// </summary>
		public static void UpgradeAllCallback()
		{
			P_UpgradeAll ();
			P_playFX ();
		}

		public static void UpgradeAllFailedCallback()
		{
			UIEV_Full.FullFailed();
		}

		/// <summary>
		/// Sets every stat with a positive Max to its top level, Max - 1. For example, Max_Boost 6
		/// sets boost to level 5. A Max of 0 leaves that stat untouched. The panel is redrawn
		/// afterwards so levelPrice and the Full rows match the new levels.
		/// </summary>
		static void P_UpgradeAll()
		{
			int v_max;
			string v_name = Chara_FENRATRA.getName_Design(m_Current);
			
			Value_Car_FENRATRA.CarData v_data = Value_FENRATRA.Car.Dict_Data[v_name];
			Role_FENRATRA v_role = Player_FENRATRA.me.Role[m_Current];

			for (int v_i = 0; v_i < 5; v_i++) 
			{

				switch (v_i) 
				{
				case 0:
					v_max = v_data.Max_Speed;
					break;
				case 1:
					v_max = v_data.Max_Accel;
					break;
				case 2:
					v_max = v_data.Max_Boost;
					break;
				case 3:
					v_max = v_data.Max_Skill;
					break;
				case 4:
					v_max = v_data.Max_Gold;
					break;
				default:
					v_max = 0;
					break;
				}
				if (v_max > 0) 
				{
					v_role.setLevel(v_i, v_max-1);
				}


			}
			
			P_Update_Role ();
		}

		/// <summary>
		/// Stat upgrades are blocked during the tutorial and for characters the player does not
		/// own.
		/// </summary>
		static bool E_Check_Upgrade (Clickable p_tgt) 
		{
			if(Tutorial_FENRATRA.isTutorial)
			{
				return false;
			}
			
			if (!Player_FENRATRA.me.Role [m_Current].Usable) 
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Reads the cached price for the clicked stat, truncated to int. If gold is short, it
		/// opens the gold shop for only the shortfall. For example, 300 gold against a price of 500
		/// requests 200. A successful purchase then retries through P_Upgrade, which checks the
		/// balance again.
		/// </summary>
		static void E_Click_Upgrade (Clickable p_tgt) 
		{
			int v_idx = p_tgt.Index;
			int v_price = (int)levelPrice[v_idx];


			if(Player_FENRATRA.me.Data.Gold >= v_price)
			{
				P_Upgrade(v_idx);
				return;
			}
			else
			{
				UIEV_BuyG.Run(v_price - Player_FENRATRA.me.Data.Gold , (p_ok, p_cnt) => {
					if(!p_ok)
					{
						return;
					}
					P_Upgrade(v_idx);
				});	

			}
		}
		
		/// <summary>
		/// Raises one stat by a level and charges its cached price. It does nothing when gold is
		/// still short. It also does nothing when the next level's value for that stat is 0, which
		/// is read here as no further level, so nothing is charged.
		/// </summary>
		static void P_Upgrade (int p_idx) 
		{
			int v_price = (int)levelPrice[p_idx];
			
			if (Player_FENRATRA.me.Data.Gold < v_price) 
			{
				return;
			}
			
			string v_name = Chara_FENRATRA.getName_Design(m_Current);
			
			Value_Car_FENRATRA.CarData v_data = Value_FENRATRA.Car.Dict_Data[v_name];
			Value_Car_FENRATRA.LevelData v_ld;
			Role_FENRATRA v_role = Player_FENRATRA.me.Role[m_Current];
			int v_level = v_role.getLevel(p_idx);
			v_level ++;
			
			v_ld = v_data.getLevelData (v_level);
			switch (p_idx) 
			{
			case 0:
				if(v_ld.Speed == 0)
				{
					return;
				}
				
				break;
			case 1:
				if(v_ld.Accel == 0)
				{
					return;
				}
				
				
				break;
			case 2:
				if(v_ld.Boost == 0)
				{
					return;
				}
				
				
				break;
			case 3:
				if(v_ld.Skill_Add == 0f)
				{
					return;
				}
				
				
				break;
			case 4:
				if(v_ld.Gold_Percent == 0)
				{
					return;
				}
				
				break;
			}
			// Gold is deducted and counted in both spend totals before the level is set. The
			// redraw that follows refreshes levelPrice for the next level.
			Player_FENRATRA.me.Data.Gold    -= v_price;
			Player_FENRATRA.me.Data.GoldSpend          += v_price;
			Player_FENRATRA.me.Data.GoldSpend_Mission	+= v_price;
			P_playFX();
			v_role.setLevel(p_idx,v_level);
			P_Update_Role ();
		}
		
		
		/// <summary>
		/// For an owned character outside the tutorial, this selects it, leaves the screen and logs
		/// the use. Otherwise it goes to the purchase flow. During the tutorial, this happens even
		/// for owned characters.
		/// </summary>
		static void E_Click_Next (Clickable p_tgt) 
		{
			Role_FENRATRA v_role = Player_FENRATRA.me.Role [m_Current];
			
			if (v_role.Usable && !Tutorial_FENRATRA.isTutorial) 
			{
				if(Player_FENRATRA.me.Data.Selected != m_Current)
				{
					Player_FENRATRA.me.Data.Selected = m_Current;
				}
				Back ();
				TDChara(true,m_Current);
			} 
			else 
			{
				P_Buy (v_role);
			}
		}

		/// <summary>
		/// Builds the analytics label as "UseChara," or "EmployChara," followed by the character's
		/// name, for example "EmployChara,BlackCat" for index 3. An index outside 0 to 6 sends the
		/// prefix alone. The event is sent under the key "usechara".
		/// </summary>
		static void TDChara(bool isUse , int charaIndex)
		{
			string v_name = "UseChara,";
			if(isUse)
			{
				v_name = "UseChara,";
			}
			else
			{
				v_name = "EmployChara,";
			}

			switch(charaIndex)
			{
				case 0:
				v_name+="Pig";
					break;
				case 1:
				v_name+="BlueCat";
					break;
				case 2:
				v_name+="AnEar";
					break;
				case 3:
				v_name+="BlackCat";
					break;
				case 4:
				v_name+="BearBoos";
					break;
				case 5:
				v_name+="ApeDoctor";
					break;
				case 6:
				v_name+="SuperBlackCat";
					break;


			}

			AndroidStatic.TalkingDataEventValue("usechara",v_name);
		}
		
		/// <summary>
		/// Starts the purchase of the displayed character according to its design BuyType: 1 for
		/// gold, 2 for jade, 3 refused, and 4 routed to the lottery screen. Names in the unusable
		/// list, and names with no design data, only play the cancel sound.
		/// </summary>
		static void P_Buy (Role_FENRATRA p_role) 
		{
			string v_name = Chara_FENRATRA.getName_Design(m_Current);

			// 特殊角色跳過解鎖步驟
			if(GameCfg_FENRATRA.Car.Ary_Unusable!=null)
			{
				for (int v_i = 0; v_i < GameCfg_FENRATRA.Car.Ary_Unusable.Length; v_i++) 
				{
					if(v_name == GameCfg_FENRATRA.Car.Ary_Unusable[v_i])
					{
						SoundMgr_FENRATRA.playSE("cancle" , false);
						return;
					}
				}
			}


			if (!Value_FENRATRA.Car.Dict_Data.ContainsKey(v_name)) 
			{
				SoundMgr_FENRATRA.playSE("cancle" , false);
				return;
			}
			Value_Car_FENRATRA.CarData v_car = Value_FENRATRA.Car.Dict_Data [v_name];
			int v_old;
			int v_extra;
			// v_old and v_extra are shared by the nested callbacks below and are set just before
			// the shop opens.
			switch (v_car.BuyType) 
			{
			case 1:
				// Gold purchase: confirm in the employ dialog, then buy at once if gold suffices.
				// Otherwise the gold shop is opened for the shortfall and the purchase is
				// completed after the shop's messages have been shown.
				UIEV_Employ.Run (false, v_car.BuyPrice, m_Current, (p_yes) => {
					if (!p_yes) 
					{
						return;
					}
					if (Player_FENRATRA.me.Data.Gold < v_car.BuyPrice) 
					{
						v_old=Player_FENRATRA.me.Data.Gold;
						UIEV_BuyG.Run (v_car.BuyPrice - Player_FENRATRA.me.Data.Gold , (p_ok, p_cnt) => {
							if (!p_ok) 
							{
								SoundMgr_FENRATRA.playSE("cancle" , false);
								return;
							}
							

							// For these three pack sizes, the first purchase after its flag is
							// checked is announced with a bonus entry and the flag is set to 1.
							// Later purchases get a plain entry. Pack sizes not listed here add no
							// entry in this switch.
							switch(p_cnt)
							{
								case 650000:
								if(AndroidStatic.GetGold01==0)
								{
									Player_FENRATRA.me.Data.FCD_Gold_1=1;
									Message_FENRATRA.Add (new MessageData_FENRATRA (1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, MessageBonusType_FENRATRA.Gold, 650000, MessageBonusType_FENRATRA.Gold, 650000));
								}
								else
								{
									Message_FENRATRA.Add (new MessageData_FENRATRA ( MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Gold, 650000));
								}
									break;
								case 1400000:
								if(Player_FENRATRA.me.Data.FCD_Gold_2==0)
								{
									Player_FENRATRA.me.Data.FCD_Gold_2=1;
									Message_FENRATRA.Add (new MessageData_FENRATRA (1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, MessageBonusType_FENRATRA.Gold, 1400000, MessageBonusType_FENRATRA.Gold, 1400000));
								}
								else
								{
									Message_FENRATRA.Add (new MessageData_FENRATRA ( MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Gold, 1400000));
								}
								
									break;
								case 2400000:
								if(Player_FENRATRA.me.Data.FCD_Gold_3==0)
								{
									Player_FENRATRA.me.Data.FCD_Gold_3=1;
									Message_FENRATRA.Add (new MessageData_FENRATRA (1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, MessageBonusType_FENRATRA.Gold, 2400000, MessageBonusType_FENRATRA.Gold, 2400000));
								}
								else
								{
									Message_FENRATRA.Add (new MessageData_FENRATRA ( MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Gold, 2400000));
								}
								break;
							}
							// Gold gained beyond the purchased count is reported as an extra. For
							// example, old 100, p_cnt 1000 and a new balance of 1300 give an extra
							// of 200.
							v_extra = Player_FENRATRA.me.Data.Gold - v_old - p_cnt;
							if (v_extra > 0) 
							{
								Message_FENRATRA.Add (new MessageData_FENRATRA (1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, MessageBonusType_FENRATRA.Gold, p_cnt, MessageBonusType_FENRATRA.Gold, v_extra));
							} 
							else 
							{
								Message_FENRATRA.Add (new MessageData_FENRATRA ( MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Gold, p_cnt));
							}
							Message_FENRATRA.Run ((p_cnt2) => {
								
								// The balance is checked again after the messages. If it is still
								// below the price, the whole purchase flow restarts through P_Buy.
								if (Player_FENRATRA.me.Data.Gold >= v_car.BuyPrice) 
								{
									Player_FENRATRA.me.Data.Gold			-= v_car.BuyPrice;
									Player_FENRATRA.me.Data.GoldSpend		+= v_car.BuyPrice;
									Player_FENRATRA.me.Data.GoldSpend_Mission	+= v_car.BuyPrice;
									p_role.Usable = true;
									Player_FENRATRA.me.Data.Selected = m_Current;

									Message2_FENRATRA.Add (new MessageData_FENRATRA ( MessageDescrip_FENRATRA.Employ, (MessageBonusType_FENRATRA)(8 + m_Current), 1));
									Message2_FENRATRA.Run ((p_cnt3) => {
										TDChara(false,m_Current);
										// Gold purchases end through P_Back_unlockChase, which may
										// queue extra messages before leaving.
										P_Back_unlockChase();
									});
								} 
								else 
								{
									P_Buy (p_role);
								}
							}, false);
						});
						return;
					}
					Player_FENRATRA.me.Data.Gold			-= v_car.BuyPrice;
					Player_FENRATRA.me.Data.GoldSpend		+= v_car.BuyPrice;
					Player_FENRATRA.me.Data.GoldSpend_Mission	+= v_car.BuyPrice;
					p_role.Usable = true;
					Player_FENRATRA.me.Data.Selected = m_Current;
					TDChara(false,m_Current);
					P_Back_unlockChase();
				});
				break;
			case 2:
				// Jade purchase: same shape as the gold branch, using the diamond shop and the
				// jade balance and spend total. It leaves directly through Back with no extra
				// messages.
				UIEV_Employ.Run (true, v_car.BuyPrice, m_Current, (p_yes) => {
					if (!p_yes) 
					{
						return;
					}
					if (Player_FENRATRA.me.Data.Jade < v_car.BuyPrice) 
					{
						v_old=Player_FENRATRA.me.Data.Jade;
						UIEV_BuyD.Run (v_car.BuyPrice - Player_FENRATRA.me.Data.Jade ,false, (p_ok, p_cnt) => {
							if (!p_ok) 
							{
								SoundMgr_FENRATRA.playSE("cancle" , false);
								return;
							}

							v_extra = Player_FENRATRA.me.Data.Jade - v_old - p_cnt;
							if (v_extra > 0) 
							{
								Message_FENRATRA.Add (new MessageData_FENRATRA (1, MessageDescrip_FENRATRA.Buy, MessageDescrip_FENRATRA.Obtain_Extra, MessageBonusType_FENRATRA.Diamond, p_cnt, MessageBonusType_FENRATRA.Diamond, v_extra));
							} 
							else 
							{
								Message_FENRATRA.Add (new MessageData_FENRATRA ( MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Diamond, p_cnt));
							}
							Message_FENRATRA.Run ((p_cnt2) => {
								if (Player_FENRATRA.me.Data.Jade >= v_car.BuyPrice) 
								{
									Player_FENRATRA.me.Data.Jade		-= v_car.BuyPrice;
									Player_FENRATRA.me.Data.JadeSpend	+= v_car.BuyPrice;
									p_role.Usable = true;
									Player_FENRATRA.me.Data.Selected = m_Current;
									Message2_FENRATRA.Add (new MessageData_FENRATRA ( MessageDescrip_FENRATRA.Employ, (MessageBonusType_FENRATRA)(8 + m_Current), 1));
									Message2_FENRATRA.Run ((p_cnt3) => {
										TDChara(false,m_Current);
										Back ();
									});

								} 
								else 
								{
									P_Buy (p_role);
								}
							}, false);
						});
						return;
					}
					Player_FENRATRA.me.Data.Jade			-= v_car.BuyPrice;
					Player_FENRATRA.me.Data.JadeSpend		+= v_car.BuyPrice;
					p_role.Usable = true;
					Player_FENRATRA.me.Data.Selected = m_Current;
					TDChara(false,m_Current);
					Back ();
				});
				break;
			case 3:
				SoundMgr_FENRATRA.playSE("cancle" , false);
				return;
			case 4:
				// If the debug list of usable characters contains 6, character 6 is marked owned
				// before the screen switches to the lottery. The lottery's return step is set to
				// this screen so closing it comes back here.
				if(GameCfg_FENRATRA.Debug_Cfg.Ary_Usable != null)
				{
					for(int v_i = 0;v_i < GameCfg_FENRATRA.Debug_Cfg.Ary_Usable.Length ; v_i ++)
					{
						int v_avalable = GameCfg_FENRATRA.Debug_Cfg.Ary_Usable[v_i];

						if(v_avalable == 6)
						{
							Player_FENRATRA.me.Role[v_avalable].Usable = true;
							break;
						}
					}
				}

				P_Cleanup ();
				UIEV_Lottery.Step_Back = Main_FENRATRA.MainStep.Chara_Enter;
				Main_FENRATRA.Step = Main_FENRATRA.MainStep.Lottery_Enter;
				break;
			}
		}


		#endregion

		#region other

		/// <summary>
		/// The level-up effect currently on screen. It is kept so that a fast second upgrade
		/// replaces it instead of stacking another copy.
		/// </summary>
		static Transform tranFX;
		/// <summary>
		/// Plays the upgrade sound and win animation, then spawns the level-up effect at twice
		/// scale, destroyed after 2 seconds. A previous effect still alive is destroyed first. Once
		/// Unity has destroyed the object, the field compares equal to null and the first branch is
		/// taken again.
		/// </summary>
		private static void P_playFX()
		{
			SoundMgr_FENRATRA.playSE("itemUpgrade" , false);
			Chara_FENRATRA.Play("chara_win" , false);

			if(tranFX == null)
			{
				tranFX = FX_Mgr.playFX(null , FX_Mgr.LevelUpName , GO_QUALARA.Find("/Role_UI/Locator"), FX_Mgr.fx_levelupMain);
				tranFX.localScale = Vector3.one * 2;
				GameObject.Destroy(tranFX.gameObject, 2);
			}
			else
			{
				GameObject.Destroy(tranFX.gameObject);
				tranFX = null;
				tranFX = FX_Mgr.playFX(null , FX_Mgr.LevelUpName, GO_QUALARA.Find("/Role_UI/Locator"), FX_Mgr.fx_levelupMain);
				tranFX.localScale = Vector3.one * 2;
				GameObject.Destroy(tranFX.gameObject, 2);
			}
		}

		/// <summary>
		/// After character 3 is bought, this queues one message for each of chapters 1 to 3 not yet
		/// reached and leaves once they have been shown. For example, if the highest unlocked
		/// chapter is 2, the list is [ChaseReady_3, ChaseReady_2]. The reverse loop queues
		/// ChaseReady_2 then ChaseReady_3. Any other character leaves at once.
		/// </summary>
		static void P_Back_unlockChase()
		{

			if(m_Current == 3)
			{
				List<MessageDescrip_FENRATRA> v_aryDesc = new List<MessageDescrip_FENRATRA>();	
				UIEV_Main.mHaveBlackCat = 1;
				int maxUnlock = Player_FENRATRA.me.Record.Chapter_getMaxUnlocked();

				if(maxUnlock < 4)
				{
					v_aryDesc.Add(MessageDescrip_FENRATRA.ChaseReady_3);
				}
				if(maxUnlock < 3)
				{
					v_aryDesc.Add(MessageDescrip_FENRATRA.ChaseReady_2);
				}
				if(maxUnlock < 2)
				{
					v_aryDesc.Add(MessageDescrip_FENRATRA.ChaseReady_1);
				}
				for (int i = 0; i < v_aryDesc.Count; i++)
				{
					MessageS_FENRATRA.Add (new MessageData_FENRATRA (v_aryDesc[v_aryDesc.Count - i - 1]));
				}
				
				MessageS_FENRATRA.Run ((p_cnt) => 
				{
					Back();
				});
			}else
			{
				Back();
			}

		}


		/// <summary>
		/// Shared teardown for every exit: resets the arrow page, hides the screen, detaches Next's
		/// click handler and stops the character sound.
		/// </summary>
		private static void P_Cleanup () 
		{
			Main_FENRATRA.arrowPage = Main_FENRATRA.PageArrow.Unkown;
			UI3D.Chara.Hide ();
			UI3D.Chara.Btn.Next.E_Click = null;
			SoundMgr_FENRATRA.StopCharaSE();

		}
		
		/// <summary>
		/// Leaves to whatever step Step_Back holds.
		/// </summary>
		public static void Back () 
		{
			P_Cleanup ();
			Main_FENRATRA.Step = Step_Back;
		}
		
		/// <summary>
		/// Tears the screen down and records this screen as the diamond screen's return step. The
		/// displayed index is saved so the next Init shows the same character instead of the
		/// selected one. The main step itself is not changed here.
		/// </summary>
		public static void To_Diamond()
		{
			P_Cleanup ();
			SaveTempCurrent();
			UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Chara_Enter;
		}
		
		/// <summary>
		/// Same as To_Diamond, but sets the gold screen's return step.
		/// </summary>
		public static void To_Gold()
		{
			P_Cleanup ();
			SaveTempCurrent();
			UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Chara_Enter;
		}

		/// <summary>
		/// Same as To_Diamond, but sets the setup screen's return step.
		/// </summary>
		public static void To_Setup()
		{
			P_Cleanup ();
			SaveTempCurrent();
			UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Chara_Enter;
		}

		#endregion
		#region recover back
		/// <summary>
		/// The displayed index saved by SaveTempCurrent. Init reads it only while mRecovery is set,
		/// then clears the flag.
		/// </summary>
		static int mCurrentTemp;
		static bool mRecovery = false;
		private static void SaveTempCurrent()
		{
			mCurrentTemp = m_Current;
			mRecovery = true;
		}
		#endregion
       /// <summary>
       /// Index of the character being displayed, from 0 to 7. It can differ from the player's
       /// selected character until that character is confirmed with Next or bought.
       /// </summary>
       public static int m_Current;

		/// <summary>
		/// Resting arrow positions captured in Init. Framemove oscillates the arrows around them.
		/// </summary>
		static Vector3 leftPos;
		static Vector3 rightPos;



		static UIEV_Full.D_End es;
		static UIEV_MessageS.D_End et;



	}
}
