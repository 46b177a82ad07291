//========================
// 教程
//------------------------

using System;
using System.Collections.Generic;

using UnityEngine;

using QUALARA;
using static QUALARA.UICore;

using FUI;
using System.Globalization;

namespace FENRATRA
{
	/// <summary>
	/// Runs the tutorial as a script. Load reads an array of TutorialScript_FENRATRA steps, Init
	/// points m_Index at the first one, and Framemove runs steps in order through P_Exec. Each step
	/// handler returns true to move on or false to be retried on a later frame. The remaining
	/// public members expose the current step to other UI code, or place the pointing arrow
	/// directly from outside the script.
	/// </summary>
	public class Tutorial_FENRATRA
	{
		/// <summary>
		/// Backup record made by P_HL before it swaps a UI element's material for a no-mask
		/// highlight material. P_Exec_Button_Restore uses it to put the original material back,
		/// preferring the shared material when one was saved.
		/// </summary>
		public class HL_FB
		{
			public Material Mtrl_NoMask;
			
			public Material Mtrl_Backup;
			public Material Mtrl_Backup_Shared;
			
			public FUI_Base FB_Backup;
			
		}
		
		
		/// <summary>
		/// Position of the running step in m_Ary_TS. Load sets it to -1 and Init sets it to 0, and
		/// every accessor treats an index outside the array as "no step". P_Exec moves it forward
		/// by one; SkipTutorial and Dbg_BackFromGame jump it directly.
		/// </summary>
		private static int m_Index;
		/// <summary>
		/// Set and cleared by CanSkip steps; while true, SkipTutorial leaves m_Index unchanged.
		/// </summary>
		public static bool m_CannotSkip;
		/// <summary>
		/// Arrow direction in degrees (0, 45, 90, 135, 180, 225, 270, 315), set by Arrow_Dir steps
		/// or Arrow_Dir(int). It chooses which side of the target the arrow sits on and which axis
		/// the arrow bobs along.
		/// </summary>
		private static int m_ArrowDir;
		/// <summary>
		/// Resting arrow position worked out by P_Exec_Arrow or RuleReset; P_Update_Arrow adds the
		/// bobbing offset to it every call.
		/// </summary>
		private static Vector3 m_ArrowPos;
		
		/// <summary>
		/// Real time (Time.realtimeSinceStartup) at which the current step began, reset each time
		/// P_Exec advances. Delays, fades, scrolls and touch or press checks all measure from it,
		/// so they keep running while Time.timeScale is 0.
		/// </summary>
		private static float m_Time_Begin;
		/// <summary>
		/// Seconds parsed from the current step's value and cached by P_Parse_TimeLimit. P_Exec
		/// resets it to 0 on every advance so the next step's value is parsed.
		/// </summary>
		private static float m_Time_Limit;
		/// <summary>
		/// Real time of the most recent touch, written by the handler registered in Reset. A step
		/// counts a touch only when this is later than m_Time_Begin.
		/// </summary>
		private static float m_Time_Touch;
		/// <summary>
		/// Game-time checkpoint for BP_Elapsed steps. It starts at 0 and is moved forward each time
		/// one of those steps completes, so consecutive BP_Elapsed steps measure from the previous
		/// one.
		/// </summary>
		private static float m_Time_CP;
		/// <summary>
		/// Width given to the background quad by P_AdjustQuad (texture width times 2).
		/// P_Exec_Scroll uses it to work out how far the background can slide.
		/// </summary>
		private static float m_TexWidth;
		
		/// <summary>
		/// While true, Framemove swings the two Operate images; it is set and cleared by Image_Show
		/// and Image_Hide steps with value "operate".
		/// </summary>
		private static bool m_Rotate_Operate;
		
		/// <summary>
		/// The image shown by the last Photo step. It is hidden before the next one is shown, so at
		/// most one image from this group stays visible.
		/// </summary>
		private static Image m_Last_Photo;
		private static Image m_Last_Prologue;
		private static Image m_Last_Serif;
		private static Image m_Last_Tip_Item;
		
		/// <summary>
		/// The loaded script, in order. It is null until Load runs; most accessors read its Length
		/// without a null check, so Load must come first.
		/// </summary>
		private static TutorialScript_FENRATRA[] m_Ary_TS;
		
		/// <summary>
		/// Highlight backups keyed by name, such as "boost" or "boost_icon". A key is added once
		/// and never removed, so P_HL skips any later highlight that uses the same key.
		/// </summary>
		private static Dictionary<string, HL_FB> m_Dict_HL_Btn = 
			new Dictionary<string, HL_FB>();

		//=========================================
		
		private static Shader m_Shad_NoMask;
		
		//=========================================
		public static bool isTutorial{get; set;} // 是否是教程模式
		/// <summary>
		/// Flag read by BP_End steps; it is set outside this class.
		/// </summary>
		public static Boolean RaceEnd{get; set;}
		/// <summary>
		/// Set by P_Exec_BP_Elapsed when the timed race segment runs out; BP_BeforeEnd steps wait
		/// for it.
		/// </summary>
		public static bool RaceBCBeforeEnd{get; set;}
		/// <summary>
		/// Set by P_Exec_BP_BeforeEnd after it hides the item buttons.
		/// </summary>
		public static bool RaceTurtorialEnd{get; set;}
		/// <summary>
		/// Set by Unlock steps and never cleared here.
		/// </summary>
		public static Boolean Unlocked{get; set;}
		/// <summary>
		/// Looks up the shader by name on first use and caches it. Every highlight material made by
		/// P_HL uses this one shader.
		/// </summary>
		public static Shader Shad_NoMask
		{
			get
			{
				if(null == m_Shad_NoMask)
				{
					m_Shad_NoMask = Shader.Find("QUALARA/UI2D_3");
				}
				
				return m_Shad_NoMask;
			}
		}
		//=========================================

		//-----------------------------------------
		public enum TutorialType{
			Unknow,
			LeadTur,
			CharaTur,
			Count,
		}
		
		/// <summary>
		/// Set to 1 by FxBlack steps; the code that reads it is elsewhere.
		/// </summary>
		public static int loadMain = 0;
		// true 在fading中
		public static bool fadeBool = false;
		/// <summary>
		/// Runs once: after the first call m_Ary_TS is non-null and later calls return at once.
		/// m_Index is left at -1, so nothing runs until Init is called.
		/// </summary>
		public static void Load()
		{
			if(null != m_Ary_TS)
			{
				return;
			}
			
			m_Ary_TS = TutorialScript_FENRATRA.Load();   //第一步加载文本
			
			m_Index = -1;
		}
		
		/// <summary>
		/// Starts the script from its first step and re-enables skipping. It must come after Load,
		/// because P_Exec returns early while m_Ary_TS is null.
		/// </summary>
		public static void Init()
		{
			m_Index = 0;
			m_CannotSkip = false;
		}
		
		/// <summary>
		/// Registers a high-priority touch-began handler. The handler always records the touch time
		/// that Touch and Delay steps compare with m_Time_Begin. It returns true unless the current
		/// step is a Touch step; what that result means is decided by Input_QUALARA.
		/// </summary>
		public static void Reset()
		{
		
			Input_QUALARA.registerTouch_Began_HighPriority
			(
				delegate(Touch_QUALARA p_val){
					m_Time_Touch = Time.realtimeSinceStartup;
					return false == isWaitTouch;
				}
			);
		}
		
		/// <summary>
		/// Per-frame entry point. It first runs script steps, then drives looping UI animations
		/// that depend only on the current time.
		/// </summary>
		public static void Framemove()
		{
			// Keeps executing steps until one reports it is still waiting. A run of instant steps
			// (Show, Hide, Gold, Jump and so on) therefore finishes in a single frame, and each
			// blocking step is checked once per frame. The loop stops when the index runs off the
			// end, because P_Exec then returns false.
			while(P_Exec())
			{
			}
			
			if(m_Rotate_Operate)
			{
				// Swings the two Operate images between -20 and +20 degrees on a sine of real
				// time, so the motion continues while a Pause step has set timeScale to 0.
				float rnd = Mathf.Sin(Time.realtimeSinceStartup);
				rnd *= 20.0f;
				UI3D.Tutorial.Img.Operate.TF.eulerAngles = new Vector3(0, 0, rnd);
				UI3D.Tutorial.Img.Operate2.TF.eulerAngles = new Vector3(0, 0, rnd);
			}
			
			if(UI3D.Select.Btn.Left.Disp)
			{
				// Rocks the left select button by ±10 degrees. It uses Time.time, so it freezes
				// while timeScale is 0.
				float prg = Mathf.Sin(Time.time);
				UI3D.Select.Btn.Left.TF.localEulerAngles = new Vector3(0, 0, prg * 10);
			}
			
			if(UI3D.Select.Img.Arrow_Left.Disp)
			{
				// Scales the left and right arrows in opposite phase between 0.90 and 1.00. When
				// prg is 1, the left arrow is 1.00 and the right arrow is 0.90.
				float prg = Mathf.Sin(Time.time * 2);
				
				float scale = 0.95f + prg * 0.05f;
				UI3D.Select.Img.Arrow_Left.TF.localScale = new Vector3(scale, scale, 1.0f);
				
				scale = 0.95f + prg * -0.05f;
				UI3D.Select.Img.Arrow_Right.TF.localScale = new Vector3(scale, scale, 1.0f);
			}
			
			// 新手引导0.2秒教程按钮的变化
			Timer_QUALARA.Interval("tutorial_page",0.2f,delegate(Timer_QUALARA.TimerData p_val){
				// Timer callback: it returns quietly if the tutorial UI or its dialog or page
				// image has not been built yet.
				if(null == UI3D.Tutorial)
				{
					return;
				}
				
				if(null == UI3D.Tutorial.Img.Dialog)
				{
					return;
				}
				
				if(null == UI3D.Tutorial.Img.Page)
				{
					return;
				}
				
				// Flipping Disp on each tick makes the page indicator blink while the dialog is
				// up. Any other time it is forced off, so it never stays visible without the
				// dialog.
				if(true == UI3D.Tutorial.Img.Dialog.Disp )
				{
					UI3D.Tutorial.Img.Page.Disp = !UI3D.Tutorial.Img.Page.Disp;
				}
                else
					UI3D.Tutorial.Img.Page.Disp = false;
			},null);
		}
		
		/// <summary>
		/// Moves m_Index to the first Wait step whose value is "startup", the step that waits for
		/// Main_FENRATRA to reach Tutorial_Enter. If there is no such step the index is left
		/// unchanged. Load must already have run.
		/// </summary>
		public static void Dbg_BackFromGame()
		{
			for(int ii = 0; ii < m_Ary_TS.Length; ii++)
			{
				if(TutorialScriptType.Wait == m_Ary_TS[ii].Type &&
				   "startup" == m_Ary_TS[ii].Value)
				{
					m_Index = ii;
					break;
				}
			}
		}
		//=========================================
		public static bool isWaitTouch
		{
			// True only while the current step is a Touch step. The touch handler in Reset uses
			// this to decide what to return.
			get
			{
				if(0 > m_Index || m_Index >= m_Ary_TS.Length)
				{
					return false;
				}
				
				if(TutorialScriptType.Touch == m_Ary_TS[m_Index].Type)
				{
					return true;
				}
				
				return false;
			}
		}
		
		/// <summary>
		/// True only while the current step is a Wait step with value "buy-item".
		/// </summary>
		public static bool isWaitBuyItem
		{
			get
			{
				if(0 > m_Index || m_Index >= m_Ary_TS.Length)
				{
					return false;
				}
				
				if(TutorialScriptType.Wait == m_Ary_TS[m_Index].Type &&
				   "buy-item" == m_Ary_TS[m_Index].Value)
				{
					return true;
				}
				
				return false;
			}
		}
		
		/// <summary>
		/// True only when the current step is a Press step whose value equals p_name exactly, for
		/// example "boost".
		/// </summary>
		public static bool isWaitUseIterm(string p_name)
		{
			if(0 > m_Index || m_Index >= m_Ary_TS.Length)
			{
				return false;
			}
			
			if(TutorialScriptType.Press != m_Ary_TS[m_Index].Type)
			{
				return false;
			}
			
			if(p_name != m_Ary_TS[m_Index].Value)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Type of the current step, or TutorialScriptType.Unknown when m_Index is outside the
		/// script (before Init, or after the last step).
		/// </summary>
		public static TutorialScriptType Step_Type
		{
			get
			{
				if(0 > m_Index || m_Index >= m_Ary_TS.Length)
				{
					return TutorialScriptType.Unknown;
				}
				
				return m_Ary_TS[m_Index].Type;
			}
		}
		
		/// <summary>
		/// Raw value string of the current step, or null outside the script.
		/// </summary>
		public static string Step_Value
		{
			get
			{
				if(0 > m_Index || m_Index >= m_Ary_TS.Length)
				{
					return null;
				}
				
				return m_Ary_TS[m_Index].Value;
			}
		}
		//=========================================
		private static bool P_Exec()
		{
			// Runs the current step once and reports whether it completed. It returns false with
			// no side effects when no script is loaded or the index is out of range, which ends
			// the loop in Framemove.
			bool isExeced = false;

			if(null == m_Ary_TS)
			{
				return false;
			}
			
			if(0 > m_Index || m_Index >= m_Ary_TS.Length)
			{
				return false;
			}
			
			TutorialScript_FENRATRA ts = m_Ary_TS[m_Index];
			// Sends the step to its handler by type. A type with no case here leaves isExeced
			// false, so the script stays on that step.
			switch(ts.Type)
			{
            	case TutorialScriptType.Arrow:
    				isExeced = P_Exec_Arrow(ts);
    				break;
				case TutorialScriptType.Arrow_Dir:
					isExeced = P_Exec_Arrow_Dir(ts);
    				break;
    			case TutorialScriptType.BG:
    				isExeced = P_Exec_BG(ts);
    				break;
				case TutorialScriptType.BP_Elapsed:
    				isExeced = P_Exec_BP_Elapsed(ts);
    				break;
				case TutorialScriptType.BP_End:
					isExeced = P_Exec_BP_End(ts);
					break;
				case TutorialScriptType.BP_BeforeEnd:
					isExeced = P_Exec_BP_BeforeEnd(ts);
					break;
				case TutorialScriptType.BP_BCGo:
					isExeced = P_Exec_BP_BCGo(ts);
					break;
				case TutorialScriptType.Button_Hide:
					isExeced = P_Exec_Button_Hide(ts);
					break;
    			case TutorialScriptType.Button_Highlight:
    				isExeced = P_Exec_Button_Highlight(ts);
    				break;
    			case TutorialScriptType.Button_Restore:
    				isExeced = P_Exec_Button_Restore(ts);
    				break;
    			case TutorialScriptType.Button_Show:
    				isExeced = P_Exec_Button_Show(ts);
    				break;
    			
    			case TutorialScriptType.Delay:
    				isExeced = P_Exec_Delay(ts);
    				break;
    			case TutorialScriptType.End:
					isExeced = P_Exec_End(ts);
    				break;
					
				case TutorialScriptType.FadeIn:
					isExeced = P_Exec_FadeIn(ts);
					break;
				case TutorialScriptType.FadeOut:
					isExeced = P_Exec_FadeOut(ts);
					break;
				case TutorialScriptType.Gold:
					isExeced = P_Exec_Gold(ts);
					break;
				
				case TutorialScriptType.Image_Hide:
    				isExeced = P_Exec_Image_Hide(ts);
    				break;
    			case TutorialScriptType.Image_Show:
    				isExeced = P_Exec_Image_Show(ts);
    				break;
    				
    			case TutorialScriptType.ItemCount_Boost:
    				isExeced = P_Exec_ItemCount_Boost(ts);
    				break;
    			case TutorialScriptType.ItemCount_Missile:
    				isExeced = P_Exec_ItemCount_Missile(ts);
    				break;
    			case TutorialScriptType.ItemCount_Shield:
    				isExeced = P_Exec_ItemCount_Shield(ts);
    				break;
    			case TutorialScriptType.ItemCount_Stealth:
    				isExeced = P_Exec_ItemCount_Stealth(ts);
    				break;
					
				case TutorialScriptType.Jade:
					isExeced = P_Exec_Jade(ts);
    				break;
				case TutorialScriptType.Jump:
    				isExeced = P_Exec_Jump(ts);
    				break;
    			
    			case TutorialScriptType.Mask_Hide:
    				isExeced = P_Exec_Mask_Hide(ts);
    				break;
    			case TutorialScriptType.Mask_Show:
    				isExeced = P_Exec_Mask_Show(ts);
    				break;
    			case TutorialScriptType.Mask_ShowBlack:
    				isExeced = P_Exec_Mask_ShowBlack(ts);
    				break;
    				
    			case TutorialScriptType.Message:
    				isExeced = P_Exec_Message(ts);
    				break;
					
				case TutorialScriptType.Pause:
					isExeced = P_Exec_Pause(ts);
					break;
				case TutorialScriptType.Photo:
					isExeced = P_Exec_Photo(ts);
					break;
				case TutorialScriptType.Press:
					isExeced = P_Exec_Press(ts);
					break;
				case TutorialScriptType.Prologue:
					isExeced = P_Exec_Prologue(ts);
					break;
    			case TutorialScriptType.Resume:
					isExeced = P_Exec_Resume(ts);
					break;
				case TutorialScriptType.Serif:
					isExeced = P_Exec_Serif(ts);
					break;	
    			case TutorialScriptType.Setup_ON:
					isExeced = P_Exec_Setup_ON(ts);
					break;	
				case TutorialScriptType.Scroll:
					isExeced = P_Exec_Scroll(ts);
					break;
				case TutorialScriptType.Tip_Descrip:
					isExeced = P_Exec_Tip_Descrip(ts);
					break;
				case TutorialScriptType.TipBeen_Descrip:
					isExeced = P_Exec_TipBeen_Descrip(ts);
					break;
				case TutorialScriptType.HideTipBeen_Descrip:
					isExeced = P_Exec_HideTipBeen_Descrip(ts);
					break;
				case TutorialScriptType.typeSelect:
					isExeced = P_Exec_TypSelect(ts);
					break;
				case TutorialScriptType.waitSelect:
					isExeced = P_Exec_WaitSelect(ts);
					break;
				case TutorialScriptType.Tip_Item:
					isExeced = P_Exec_Tip_Item(ts);
					break;
				case TutorialScriptType.Touch:
					isExeced = P_Exec_Touch(ts);
					break;
				case TutorialScriptType.Shock:
					isExeced = P_Exec_Shock(ts);
					break;
				case TutorialScriptType.Music:
					isExeced = P_Exec_Music(ts);
					break;
				case TutorialScriptType.ShootUser:
					isExeced = P_Exec_ShootUser(ts);
					break;
				case TutorialScriptType.Drift:
					isExeced = P_Exec_ControlSEDrift(ts);
					break;
				case TutorialScriptType.NPC:
					isExeced = P_Exec_TutorialNPC(ts);
					break;
				case TutorialScriptType.FxBlack:
					isExeced = P_Exec_FxBlack(ts);
					break;
				case TutorialScriptType.UI_Hide:
					isExeced = P_Exec_UI_Hide(ts);
					break;
				case TutorialScriptType.UI_Show:
					isExeced = P_Exec_UI_Show(ts);
					break;
				case TutorialScriptType.Wait:
					isExeced = P_Exec_Wait(ts);
					break;
				case TutorialScriptType.Unlock:
					isExeced = p_Exec_Unlock(ts);
					break;
				case TutorialScriptType.Skip:
					isExeced = p_Exec_Skip(ts);
					break;
				case TutorialScriptType.CanSkip:
					isExeced = p_Exec_CanSkip(ts);
					break;
				case TutorialScriptType.CharaLoad:
					isExeced = p_Exec_CharaLoad(ts);
					break;
				case TutorialScriptType.TutroialBlueCatVoice:
					isExeced = p_Exec_TutrioalBlueCatVoice(ts);
					break;
				case TutorialScriptType.TutroialBlackCatVoice:
					isExeced = p_Exec_p_Exec_TutrioalBlackCatVoice(ts);
					break;
				case TutorialScriptType.PlayuImenu:
					isExeced = p_Exec_p_Exec_PlayuImenu(ts);
					break;
				case TutorialScriptType.HideSkipBtn:
					isExeced = p_Exec_p_Exec_HideSkipBtn(ts);
					break;
				
				
			}
			
			// On completion: move to the next step, restart the step clock, and clear the time
			// limit and touch time. Clearing m_Time_Limit lets P_Parse_TimeLimit read the next
			// step's value, and clearing m_Time_Touch stops an earlier touch from counting.
			if(true == isExeced)
			{
				m_Index++;
				m_Time_Begin = Time.realtimeSinceStartup;
				m_Time_Limit = 0.0f;
				m_Time_Touch = 0.0f;
				
				Debug_FENRATRA.Log(
					"[" + ts.Index + "]" + ts.Type + "(" + ts.Value + ") end at: " + m_Time_Begin.ToString("G2")
				);
			}
			
			// Refreshes the arrow bob on every call, including calls where the step keeps waiting.
			P_Update_Arrow();
			
			return isExeced;
		}
		/// <summary>
		/// Jumps to the last Skip step in the script (matched by the type's name string); the Skip
		/// handler does nothing and returns true, so the steps after it run next. When no Skip step
		/// exists, end stays 0 and the script restarts from its first step. Nothing happens while
		/// m_CannotSkip is set.
		/// </summary>
		public static void SkipTutorial()
		{
			if(m_CannotSkip)
				return;
			int end = 0;
			for(int i=0;i<m_Ary_TS.Length;i++)
			{
				if(m_Ary_TS[i].Type.ToString() == "Skip")
				{
					end = i;
				}
			}
			
			m_Index = end;
		}
		/// <summary>
		/// Points the arrow at a named UI element. A null or empty value hides the arrow, and an
		/// unknown name logs an error, but both complete the step. The item names also show that
		/// item's button, background and count. The arrow is placed beside the target according to
		/// m_ArrowDir, and the result is stored in m_ArrowPos so P_Update_Arrow can bob around it.
		/// </summary>
		private static bool P_Exec_Arrow(TutorialScript_FENRATRA p_ts)
		{
			Transform tf;
			Image img_arrow = UI3D.Tutorial.Img.Arrow;
			
			Visible vsbl = null;
			switch(p_ts.Value)
			{
				case null:
				case "":
					img_arrow.Hide();
					return true;
					
				case "confirm":
					vsbl = UI3D.Employ.Btn.Buy;
					break;
				case "boost":
    				{
    					int ii = 3;
    					vsbl = UI3D.Game.Btn.Item[ii];
    					UI3D.Game.Btn.Item[ii].Show();
    					UI3D.Game.Img.Ary_Item[ii].Show();
    					UI3D.Game.Num.Ary_Item[0].Show();
    				}
					break;
				case "missile":
					{
    					int ii = 1;
    					vsbl = UI3D.Game.Btn.Item[ii];
    					UI3D.Game.Btn.Item[ii].Show();
    					UI3D.Game.Img.Ary_Item[ii].Show();
    					UI3D.Game.Num.Ary_Item[ii].Show();
    				}
					break;
				case "shield":
    				{
    					int ii = 2;
    					vsbl = UI3D.Game.Btn.Item[ii];
    					UI3D.Game.Btn.Item[ii].Show();
    					UI3D.Game.Img.Ary_Item[ii].Show();
    					UI3D.Game.Num.Ary_Item[ii].Show();
    				}
					break;
				case "stealth":
    				{
    					int ii = 0;
    					vsbl = UI3D.Game.Btn.Item[ii];
    					UI3D.Game.Btn.Item[ii].Show();
    					UI3D.Game.Img.Ary_Item[ii].Show();
    					UI3D.Game.Num.Ary_Item[3].Show();
    				}
					break;
				case "chara":
    				vsbl = UI3D.Main.Fnt.Upgrade_1;
					break;
					
				case "buy":
					vsbl = UI3D.Main.Fnt.Upgrade_1;
					break;
				case "charaperformance":
					vsbl = UI3D.Main.Num.Point_Slash;
					break;
				
				case "story":
					vsbl = UI3D.Main.Btn.Next;
					break;
				
				case "chapter_1":
    				vsbl = UI3D.Story.Btn.Ary_Card[0];
    				break;
    			
    			case "stage_1":
    				vsbl = UI3D.Stage.Btn.Next;
    				break;
    			
				case "begin":
					vsbl = UI3D.Item.Btn.Next;
					break;
				
				case "performance":
					vsbl = UI3D.Item.Img.Current;
					break;
				
				default:
					Debug_FENRATRA.LogError("Arrow(" + p_ts.Value + ") not found");
					return true;
			}
			// Starts from the target's world centre but keeps the arrow's own z so its depth in
			// the UI does not change.
			tf = vsbl.TF;
			
			Vector3 pos = tf.position;
			pos.z = img_arrow.TF.position.z;
			
			// Half-sizes in world units: bound size halved and multiplied by the UI scale.
			float size_h = vsbl.Fui.Bound.width / 2.0f * UICore.Scale.x;
			float size_v = vsbl.Fui.Bound.height / 2.0f * UICore.Scale.y;
			
			img_arrow.Show();
			
			float size_h_arrow = img_arrow.Fui.Bound.width / 2.0f * UICore.Scale.x;
			float size_v_arrow = img_arrow.Fui.Bound.height / 2.0f * UICore.Scale.y;
			
			tf = img_arrow.TF;
			
			// The larger half-size of arrow and target sets the gap, so the two do not overlap
			// whichever is bigger.
			float size_max_horizonal = Mathf.Max(size_h_arrow, size_h);
			float size_max_vertical = Mathf.Max(size_v_arrow, size_v);
			
			// Example for 0: target half-height 40 and arrow half-height 30 move pos.y up by
			// max(30, 40) = 40 and then by 30, giving 70 above the target centre, with the arrow
			// turned 180 degrees. The diagonal cases add only half of the arrow's own size on each
			// axis. A direction with no case here keeps the target's centre and the previous
			// rotation.
			switch(m_ArrowDir)
			{
				case 0:
					pos.y = pos.y + size_max_vertical;
					pos.y = pos.y + size_v_arrow;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
					break;
				
				case 45:
					pos.x = pos.x + size_max_horizonal;
					pos.y = pos.y + size_max_vertical;
					pos.x = pos.x + size_h_arrow / 2.0f;
					pos.y = pos.y + size_v_arrow / 2.0f;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, 135.0f);
					break;
				
				case 90:
					pos.x = pos.x + size_max_horizonal;
					pos.x = pos.x + size_h_arrow;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
					break;
					
				case 135:
					pos.x = pos.x + size_max_horizonal;
					pos.y = pos.y - size_max_vertical;
					pos.x = pos.x + size_h_arrow  / 2.0f;
					pos.y = pos.y - size_v_arrow  / 2.0f;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, 45.0f);
					break;
				
				case 225:
					pos.x = pos.x - size_max_horizonal;
					pos.y = pos.y - size_max_vertical;
					pos.x = pos.x - size_h_arrow  / 2.0f;
					pos.y = pos.y - size_v_arrow  / 2.0f;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, -45.0f);
					break;
				
				case 270:
					pos.x = pos.x - size_max_horizonal;
					pos.x = pos.x - size_v_arrow;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, -90.0f);
					break;

				case 315:
					pos.x = pos.x - size_max_horizonal;
					pos.y = pos.y + size_max_vertical;
					pos.x = pos.x - size_h_arrow  / 2.0f;
					pos.y = pos.y + size_v_arrow  / 2.0f;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, -135.0f);
					break;
			}
			
			m_ArrowPos = pos;
			tf.position = pos;
			
			return true;
		}
		
		/// <summary>
		/// Sets m_ArrowDir from the step value. A value that does not parse makes TryParse write 0,
		/// so the arrow goes to the 0-degree side. This step always completes.
		/// </summary>
		private static bool P_Exec_Arrow_Dir(TutorialScript_FENRATRA p_ts)
		{
			try
			{
				int.TryParse(p_ts.Value, out m_ArrowDir);
			}
			catch(Exception)
			{
			}
			
			return true;
		}
		
		/// <summary>
		/// Loads the background texture from the tutorial bg resource folder plus the step value.
		/// It then widens the background quad to fit that texture, returns it to its original
		/// position and shows it, which prepares it for Scroll steps.
		/// </summary>
		private static bool P_Exec_BG(TutorialScript_FENRATRA p_ts)
		{
			//not use textrue/tutorial/  becase tutorial using wrap mode=repeat
            Material mtrl = UI3D.Tutorial.Img.BG.Fui.Mtrl;
			string name_tex;
			name_tex = "FENRATRA/UI/image2/tutorial/bg/";
			name_tex += p_ts.Value;
			Debug_FENRATRA.Log("load tutorial-bg: "+name_tex);
            mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(name_tex) as Texture;

			P_AdjustQuad(UI3D.Tutorial.Img.BG.Fui);
			UI3D.Tutorial.Img.BG.TF.localPosition = UIEV_Tutorial.OrgPos_BG;
			
			UI3D.Tutorial.Img.BG.Show();
			
			return true;
		}
		/// <summary>
		/// Waits until more game time than the step's limit has passed since the last checkpoint.
		/// Then it moves the checkpoint, raises RaceBCBeforeEnd and stops sound effects. It uses
		/// game time, not real time, so pausing stops this clock.
		/// </summary>
		private static bool P_Exec_BP_Elapsed(TutorialScript_FENRATRA p_ts)
		{
			P_Parse_TimeLimit(p_ts.Value);
			if(Game_FENRATRA.Time_GameUsed - m_Time_CP > m_Time_Limit)
			{
				m_Time_CP = Game_FENRATRA.Time_GameUsed;
				RaceBCBeforeEnd = true;
				SoundMgr_FENRATRA.StopSE();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Waits for RaceBCBeforeEnd, then hides the four item buttons (indices 0 to 3) and the
		/// temporary item button, and marks the tutorial race as finished.
		/// </summary>
		private static bool P_Exec_BP_BeforeEnd(TutorialScript_FENRATRA p_ts)
		{
			if(RaceBCBeforeEnd==true)
			{
				for(int ii = 0; ii < 4; ii++)
				{
				    UI3D.Game.Btn.Item[ii].Hide();
				}
				UI3D.Game.Btn.TempItem.Hide();
				RaceTurtorialEnd = true;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Creates a child object under the main camera at a fixed local offset, tilt and 1000x
		/// scale, and adds a BloodPanel component to it. Each run of this step creates one more
		/// such object.
		/// </summary>
		private static bool P_Exec_BP_BCGo(TutorialScript_FENRATRA p_ts)
		{
			Transform Camera_Father = GO_QUALARA.Find("/Cameras/CarCameraRig/Pivot/Camera_Main");
			Transform Bloodtf = GO_QUALARA.New("Panel",Camera_Father);
			Bloodtf.localPosition = new Vector3(-6.119988f,-2.157914f,0.3594223f);
			Bloodtf.localEulerAngles = new Vector3(300.1f,0.0f,0.0f);
			Bloodtf.localScale = Vector3.one * 1000.0f;
			Bloodtf.gameObject.AddComponent<BloodPanel>();
			return true;
		}
		/// <summary>
		/// Holds the script until RaceEnd has been set elsewhere.
		/// </summary>
		private static bool P_Exec_BP_End(TutorialScript_FENRATRA p_ts)
		{
			if(RaceEnd)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Hides the button named by the value; other values do nothing, and the step always
		/// completes.
		/// </summary>
		private static bool P_Exec_Button_Hide(TutorialScript_FENRATRA p_ts)
		{
			switch(p_ts.Value)
			{
    			case "pause":
    				UI3D.Game.Btn.Pause.Hide();
    				break;
				case "buy":
					UI3D.Chara.Btn.Next.Hide();
					break;
    		}
			
			return true;
		}

		/// <summary>
		/// Highlights a button by swapping its material, plus any icon, label, background or count
		/// that belongs with it. Each extra element gets its own key (value plus "_icon", "_font"
		/// and so on) so it can keep its own backup. A value with no button, such as "performance",
		/// highlights only its extra elements. Unknown values still complete the step.
		/// </summary>
		private static bool P_Exec_Button_Highlight(TutorialScript_FENRATRA p_ts)
		{
    			Button btn = null;
    			switch(p_ts.Value)
    			{
    				case "boost":
    					btn = UI3D.Game.Btn.Item[3];
						P_HL(p_ts.Value + "_icon", UI3D.Game.Img.Ary_Icon[3]);
						P_HL(p_ts.Value + "_font", UI3D.Game.Img.Ary_Font[3]);
						P_HL(p_ts.Value + "_fbg", UI3D.Game.Img.Ary_Item[3]);
						P_HL(p_ts.Value + "_num", UI3D.Game.Num.Ary_Item[0]);
    					break;
    				case "missile":
    					btn = UI3D.Game.Btn.Item[1];
						P_HL(p_ts.Value + "_icon", UI3D.Game.Img.Ary_Icon[1]);
						P_HL(p_ts.Value + "_font", UI3D.Game.Img.Ary_Font[1]);
						P_HL(p_ts.Value + "_fbg", UI3D.Game.Img.Ary_Item[1]);
						P_HL(p_ts.Value + "_num", UI3D.Game.Num.Ary_Item[1]);
    					break;
    				case "shield":
    					btn = UI3D.Game.Btn.Item[2];
						P_HL(p_ts.Value + "_icon", UI3D.Game.Img.Ary_Icon[2]);
						P_HL(p_ts.Value + "_font", UI3D.Game.Img.Ary_Font[2]);
						P_HL(p_ts.Value + "_fbg", UI3D.Game.Img.Ary_Item[2]);
						P_HL(p_ts.Value + "_num", UI3D.Game.Num.Ary_Item[2]);
    					break;
    				case "stealth":
    					btn = UI3D.Game.Btn.Item[0];
						P_HL(p_ts.Value + "_icon", UI3D.Game.Img.Ary_Icon[0]);
						P_HL(p_ts.Value + "_font", UI3D.Game.Img.Ary_Font[0]);
						P_HL(p_ts.Value + "_fbg", UI3D.Game.Img.Ary_Item[0]);
						P_HL(p_ts.Value + "_num", UI3D.Game.Num.Ary_Item[3]);
    					break;
    				case "chara":
    					btn = UI3D.Main.Btn.Chara;
    					break;
					case "buy":
						btn = UI3D.Chara.Btn.Next;
						P_HL(p_ts.Value + "_font", UI3D.Chara.Img.Buy_1);
						P_HL(p_ts.Value + "_font", UI3D.Chara.Img.Buy_2);
						break;
    				case "story":
    					btn = UI3D.Main.Btn.Next;
    					break;
					case "chapter_1":
						btn = UI3D.Story.Btn.Ary_Card[0];
						foreach(Image item in UI3D.Story.Img.AryChapter1)
						{
							P_HL(p_ts.Value + "_font", item);
						}
						break;
    				case "stage_1":
    					btn = UI3D.Stage.Btn.Next;
						P_HL(p_ts.Value + "_font", UI3D.Stage.Img.Next);
    					break;
					case "begin":
						btn = UI3D.Item.Btn.Next;
						P_HL(p_ts.Value + "_font", UI3D.Item.Fnt.Next_1);
						P_HL(p_ts.Value + "_font", UI3D.Item.Fnt.Next_2);
						break;
					case "performance":
						P_HL(p_ts.Value + "_font", UI3D.Item.Fnt.Current);
						P_HL(p_ts.Value + "_img", UI3D.Item.Img.Current);
						P_HL(p_ts.Value + "_num", UI3D.Item.Num.Current);
						break;
					
					case "gravity":
						btn = UI3D.Game.Btn.Gravity;
    					break;
					case "touch":
						btn = UI3D.Game.Btn.Touch;
    					break;
									
					case "tempitem":
						btn = UI3D.Game.Btn.TempItem;
						P_HL(p_ts.Value + "_icon", UI3D.Game.Img.Temp);
    					break;
    				default:
    					break;
    			}
				if(null == btn)
				{
					return true;
				}
				
				// The button itself is stored under the bare value, which is the only key a later
				// Button_Restore with the same value restores.
				P_HL(p_ts.Value, btn);
    			
			return true;
		}
		
		/// <summary>
		/// Puts back the material saved under exactly this key. The suffixed extra elements
		/// ("_icon", "_font" and so on) are not touched. Empty or unknown keys complete with no
		/// effect. The entry is left in m_Dict_HL_Btn.
		/// </summary>
		private static bool P_Exec_Button_Restore(TutorialScript_FENRATRA p_ts)
		{
			if(null == p_ts.Value || 0 == p_ts.Value.Length)
			{
				return true;
			}
			
			if(false == m_Dict_HL_Btn.ContainsKey(p_ts.Value))
			{
				return true;
			}
			
			HL_FB hlbtn = m_Dict_HL_Btn[p_ts.Value];
			// Whichever material P_HL found set is restored: the shared material when one existed,
			// otherwise the instance material.
			if(null != hlbtn.FB_Backup)
			{
				if(null != hlbtn.Mtrl_Backup_Shared)
				{
					hlbtn.FB_Backup.Mtrl_Shared = hlbtn.Mtrl_Backup_Shared;
				}
				else
				{
					hlbtn.FB_Backup.Mtrl = hlbtn.Mtrl_Backup;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Shows the button named by the value; only "pause" is handled, and the step always
		/// completes.
		/// </summary>
		private static bool P_Exec_Button_Show(TutorialScript_FENRATRA p_ts)
		{
			switch(p_ts.Value)
			{
    			case "pause":
    				UI3D.Game.Btn.Pause.Show();
    				break;
    		}
			
			return true;
		}
		
		/// <summary>
		/// Waits the given number of real seconds; for example, "2" waits 2 seconds. When
		/// Config.Touch.Skip_Scroll is non-zero, a touch made after the step started ends it early.
		/// A value that parses to 0 completes on the first call.
		/// </summary>
		private static bool P_Exec_Delay(TutorialScript_FENRATRA p_ts)
		{
			P_Parse_TimeLimit(p_ts.Value);
			
			if(0 != TutorialScript_FENRATRA.Config.Touch.Skip_Scroll)
			{
				if(m_Time_Touch > m_Time_Begin)
					return true;
			}
			
			if(Time.realtimeSinceStartup - m_Time_Begin > m_Time_Limit)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Runs End and completes; later steps in the script still run afterwards.
		/// </summary>
		private static bool P_Exec_End(TutorialScript_FENRATRA p_ts)
		{
			End();
			return true;
		}

		/// <summary>
		/// Leaves tutorial mode, stores two integer preferences (a completion flag and the selected
		/// character), and reports a completion event through AndroidStatic.
		/// </summary>
		public static void End()
		{
			isTutorial = false;
			Perfs_FENRATRA.SetInt("u_t_e", 1);
			AndroidStatic.TalkingDataEventClick("completedturorial");
			Perfs_FENRATRA.SetInt("u_d_s", Player_FENRATRA.me.Data.Selected);
		}
		/// <summary>
		/// Fades in over the parsed number of seconds. The value "0" makes it instant, and any
		/// other value that parses to 0 (for example "0.0") falls back to
		/// GameCfg_FENRATRA.FX.Fade.Speed. Progress is elapsed time divided by that duration,
		/// clamped to 0..1; with 0.5 s and 0.25 s elapsed it is 0.5. The step completes when
		/// UIEV_FX.Fade_Direct returns true.
		/// </summary>
		private static bool P_Exec_FadeIn(TutorialScript_FENRATRA p_ts)
		{
			float prg;

			float sec = 0.0f;
			if("0" != p_ts.Value)
			{
				P_Parse_TimeLimit(p_ts.Value);
				sec = m_Time_Limit;
				if(0.0f == sec)
				{
					sec = GameCfg_FENRATRA.FX.Fade.Speed;
				}
			}
			
			if(0.0f >= sec)
			{
				prg = 1.0f;
			}
			else
			{
				prg = (Time.realtimeSinceStartup - m_Time_Begin) / sec;
				prg = Math_QUALARA.ClipMinMax(prg, 0.0f, 1.0f);
			}
			
			if(UIEV_FX.Fade_Direct(prg, true))
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Same timing rules as P_Exec_FadeIn, but calls Fade_Direct in the opposite direction
		/// (false).
		/// </summary>
		private static bool P_Exec_FadeOut(TutorialScript_FENRATRA p_ts)
		{
			float prg;

			float sec = 0.0f;
			if("0" != p_ts.Value)
			{
				P_Parse_TimeLimit(p_ts.Value);
				sec = m_Time_Limit;
				if(0.0f == sec)
				{
					sec = GameCfg_FENRATRA.FX.Fade.Speed;
				}
			}
			
			if(0.0f >= sec)
			{
				prg = 1.0f;
			}
			else
			{
				prg = (Time.realtimeSinceStartup - m_Time_Begin) / sec;
				prg = Math_QUALARA.ClipMinMax(prg, 0.0f, 1.0f);
			}
			
			if(UIEV_FX.Fade_Direct(prg, false))
			{
				return true;
			}
			
			return false;
		}
		/// <summary>
		/// Sets the player's gold outright to the value; text that does not parse sets it to 0.
		/// </summary>
		private static bool P_Exec_Gold(TutorialScript_FENRATRA p_ts)
		{
			int val;
			int.TryParse(p_ts.Value, out val);
			
			Player_FENRATRA.me.Data.Gold = val;
			
			return true;
		}
		
		/// <summary>
		/// Only "operate" is handled: it hides both Operate images and stops the swing animation in
		/// Framemove.
		/// </summary>
		private static bool P_Exec_Image_Hide(TutorialScript_FENRATRA p_ts)
		{
			switch(p_ts.Value)
			{
				case "operate":
					UI3D.Tutorial.Img.Operate.Hide();
					UI3D.Tutorial.Img.Operate2.Hide();
					m_Rotate_Operate = false;
					break;
			}
			return true;
		}
		
		private static bool P_Exec_Image_Show(TutorialScript_FENRATRA p_ts)
		{
			switch(p_ts.Value)
			{
    			case "operate":
    				UI3D.Tutorial.Img.Operate.Show();
					UI3D.Tutorial.Img.Operate2.Show();
					m_Rotate_Operate = true;
    				break;
    		}
			
			return true;
		}
		
		/// <summary>
		/// Sets the boost count to the value (0 if it does not parse) and refreshes the in-game
		/// counter when it exists. The three handlers that follow do the same for missile, shield
		/// and stealth.
		/// </summary>
		private static bool P_Exec_ItemCount_Boost(TutorialScript_FENRATRA p_ts)
		{
			int count_boost;
			int.TryParse(p_ts.Value, out count_boost);
			Player_FENRATRA.me.Boost.Count = count_boost;
			if(null != UI3D.Game.Num.Boost)
			{
				UI3D.Game.Num.Boost.setValue(Player_FENRATRA.me.Boost.Count);
			}
			
			return true;
		}
		
		private static bool P_Exec_ItemCount_Missile(TutorialScript_FENRATRA p_ts)
		{
			int count_missile;
			int.TryParse(p_ts.Value, out count_missile);
			Player_FENRATRA.me.Missile.Count = count_missile;
			if(null != UI3D.Game.Num.Missile)
			{
				UI3D.Game.Num.Missile.setValue(Player_FENRATRA.me.Missile.Count);
			}
			
			return true;
		}
		
		private static bool P_Exec_ItemCount_Shield(TutorialScript_FENRATRA p_ts)
		{
			int count_shield;
			int.TryParse(p_ts.Value, out count_shield);
			Player_FENRATRA.me.Shield.Count = count_shield;
			if(null != UI3D.Game.Num.Shield)
			{
				UI3D.Game.Num.Shield.setValue(Player_FENRATRA.me.Shield.Count);
			}
			
			return true;
		}
		
		private static bool P_Exec_ItemCount_Stealth(TutorialScript_FENRATRA p_ts)
		{
			int count_stealth;
			int.TryParse(p_ts.Value, out count_stealth);
			Player_FENRATRA.me.Stealth.Count = count_stealth;
			if(null != UI3D.Game.Num.Stealth)
			{
				UI3D.Game.Num.Stealth.setValue(Player_FENRATRA.me.Stealth.Count);
			}
			
			return true;
		}
		
		/// <summary>
		/// Sets the player's jade outright to the value; text that does not parse sets it to 0.
		/// </summary>
		private static bool P_Exec_Jade(TutorialScript_FENRATRA p_ts)
		{
			int val;
			int.TryParse(p_ts.Value, out val);
			
			Player_FENRATRA.me.Data.Jade = val;
			
			return true;
		}
		/// <summary>
		/// Moves the game between scenes. "game" sets up a versus free-play race on the arena from
		/// UIEV_Quick, selects character 3 and enters the game. "startup" ends the game and sends
		/// the flow back to Tutorial_Enter, which the Wait "startup" step then sees. "main" enters
		/// the main menu. Every value completes the step.
		/// </summary>
		private static bool P_Exec_Jump(TutorialScript_FENRATRA p_ts)
		{
			switch(p_ts.Value)
			{
				case "game":
					Game_FENRATRA.GameMode = Game_FENRATRA.PlayMode.Versus;
					Game_FENRATRA.GameType = Game_FENRATRA.PlayType.Free;
					Value_Free_FENRATRA.FreeData free = Value_FENRATRA.Free.getData((int)Game_FENRATRA.GameMode,UIEV_Quick.getArena());
					Value_FENRATRA.Free.Current = free;
					Arena_FENRATRA.Current = free.Arena;
					Player_FENRATRA.me.Data.Selected=3;
					Main_FENRATRA.Step = Main_FENRATRA.MainStep.Game_Enter;
					
                    UIEV_FX.Fade_Fix();
				    break;
				case "startup":
					Player_FENRATRA.me.Data.GoldInGame = 0;
    				Game_FENRATRA.Step = Game_FENRATRA.GameStep.End;
    				Main_FENRATRA.Next_BackFromGame = Main_FENRATRA.MainStep.Tutorial_Enter;
    				
    				SoundMgr_FENRATRA.StopSE();
    				break;
    				
    			case "main":
					Main_FENRATRA.Step = Main_FENRATRA.MainStep.Main_Enter;
    				break;
    		}
			
			return true;
		}
		
		/// <summary>
		/// Fades the mask away. While it runs, fadeBool stays true so Touch and Wait steps hold.
		/// _ColorAdj goes from Config.Mask.Max down to 0 as progress goes from 0 to 1; for example,
		/// Max 0.6 at progress 0.5 gives 0.3. The end test compares progress with exactly 1.0,
		/// which depends on the clamp returning 1.0 once the duration has passed. At the end the
		/// mask is hidden and fadeBool is cleared.
		/// </summary>
		private static bool P_Exec_Mask_Hide(TutorialScript_FENRATRA p_ts)
		{
			float prg;

			float sec = 0.0f;
			//used fade in and fade out
			if(!fadeBool)
			{
				fadeBool = true;	
			}
			
			if("0" != p_ts.Value)
			{
				P_Parse_TimeLimit(p_ts.Value);
				sec = m_Time_Limit;
				if(0.0f == sec)
				{
					sec = TutorialScript_FENRATRA.Config.Mask.Speed_Hide;
				}
			}
			
			if(0.0f >= sec)
			{
				prg = 1.0f;
			}
			else
			{
				prg = (Time.realtimeSinceStartup - m_Time_Begin) / sec;
				prg = Math_QUALARA.ClipMinMax(prg, 0.0f, 1.0f);
			}
			
			float val_colorAdj = -prg * TutorialScript_FENRATRA.Config.Mask.Max + TutorialScript_FENRATRA.Config.Mask.Max;
			UI3D.FX.Img.Mask.Fui.Mtrl.SetFloat("_ColorAdj", val_colorAdj);
			if(1.0f == prg)
			{
				UI3D.FX.Img.Mask.Fui.Disp = false;
				fadeBool = false;
				return true;
			}
			else
			{
				UI3D.FX.Img.Mask.Fui.Disp = true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Brings the mask in with _ColorAdj rising to 1 rather than to Config.Mask.Max. It does
		/// not touch fadeBool and leaves the mask displayed when done.
		/// </summary>
		private static bool P_Exec_Mask_ShowBlack(TutorialScript_FENRATRA p_ts)
		{
			float prg;

			float sec = 0.0f;
			if("0" != p_ts.Value)
			{
				P_Parse_TimeLimit(p_ts.Value);
				sec = m_Time_Limit;
				if(0.0f == sec)
				{
					sec = TutorialScript_FENRATRA.Config.Mask.Speed_Show;
				}
			}
			
			if(0.0f >= sec)
			{
				prg = 1.0f;
			}
			else
			{
				prg = (Time.realtimeSinceStartup - m_Time_Begin) / sec;
				prg = Math_QUALARA.ClipMinMax(prg, 0.0f, 1.0f);
			}
			
			float val_colorAdj = prg * 1f;
			
			UI3D.FX.Img.Mask.Fui.Mtrl.SetFloat("_ColorAdj", val_colorAdj);
			if(1.0f == prg)
			{
				return true;
			}
			else
			{
				UI3D.FX.Img.Mask.Fui.Disp = true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Brings the mask in with _ColorAdj rising from 0 to Config.Mask.Max. fadeBool is set for
		/// the whole fade and cleared when progress reaches 1. The mask stays displayed afterwards
		/// until a Mask_Hide step removes it.
		/// </summary>
		private static bool P_Exec_Mask_Show(TutorialScript_FENRATRA p_ts)
		{
			float prg;

			float sec = 0.0f;
			fadeBool = true;
			if("0" != p_ts.Value)
			{
				P_Parse_TimeLimit(p_ts.Value);
				sec = m_Time_Limit;
				if(0.0f == sec)
				{
					sec = TutorialScript_FENRATRA.Config.Mask.Speed_Show;
				}
			}
			
			if(0.0f >= sec)
			{
				prg = 1.0f;
			}
			else
			{
				prg = (Time.realtimeSinceStartup - m_Time_Begin) / sec;
				prg = Math_QUALARA.ClipMinMax(prg, 0.0f, 1.0f);
			}
			
			float val_colorAdj = prg * TutorialScript_FENRATRA.Config.Mask.Max;
			
			UI3D.FX.Img.Mask.Fui.Mtrl.SetFloat("_ColorAdj", val_colorAdj);
			if(1.0f == prg)
			{
				fadeBool = false;
				return true;
			}
			else
			{
				UI3D.FX.Img.Mask.Fui.Disp = true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Queues an Obtain message listing the four current item counts as alternating type and
		/// count pairs, then runs the message display. A later Wait "obtain-item" step holds until
		/// the queue is empty.
		/// </summary>
		private static bool P_Exec_Message(TutorialScript_FENRATRA p_ts)
		{
            Message_FENRATRA.Add(
                new MessageData_FENRATRA(
                    MessageDescrip_FENRATRA.Obtain, 
					new object[] {
                        MessageBonusType_FENRATRA.Boost, Player_FENRATRA.me.Boost.Count,
                        MessageBonusType_FENRATRA.Missile, Player_FENRATRA.me.Missile.Count,
                        MessageBonusType_FENRATRA.Shield, Player_FENRATRA.me.Shield.Count,
                        MessageBonusType_FENRATRA.Stealth, Player_FENRATRA.me.Stealth.Count
                    }
				)
			);
			Message_FENRATRA.Run(null, false);
			return true;
		}
		
		/// <summary>
		/// Stops game time. Step timing uses real time, so delays, fades and touches still advance;
		/// only BP_Elapsed, which uses game time, stalls until Resume.
		/// </summary>
		private static bool P_Exec_Pause(TutorialScript_FENRATRA p_ts)
		{	
			Time.timeScale = 0.0f;
			
			return true;
		}
		
		/// <summary>
		/// Shows the photo whose name ends with the value and hides the one shown before. A value
		/// that matches nothing leaves no photo visible.
		/// </summary>
		private static bool P_Exec_Photo(TutorialScript_FENRATRA p_ts)
		{
			Image img = Find_Photo(p_ts.Value);
			if(null != m_Last_Photo)
			{
				m_Last_Photo.Hide();
			}
			m_Last_Photo = img;
			
			if(null != img)
			{
				img.Show();
			}
			
			return true;
		}
		
		/// <summary>
		/// Waits until the named item button is pressed after this step began, then plays the
		/// engine sound and completes. Unknown values never complete.
		/// </summary>
		private static bool P_Exec_Press(TutorialScript_FENRATRA p_ts)
		{
			switch(p_ts.Value)
			{
				case "boost":
					if(UIEV_Game.Time_Press_Boost > m_Time_Begin)
					{
						SoundMgr_FENRATRA.playSE("engineSound", true);
						return true;
					}
					break;
				case "missile":
					if(UIEV_Game.Time_Press_Missile > m_Time_Begin)
					{
						SoundMgr_FENRATRA.playSE("engineSound", true);
						return true;
					}
					break;
				case "shield":
					if(UIEV_Game.Time_Press_Shield > m_Time_Begin)
					{
						SoundMgr_FENRATRA.playSE("engineSound", true);
						return true;
					}
					break;
				case "stealth":
					if(UIEV_Game.Time_Press_Stealth > m_Time_Begin)
					{
						SoundMgr_FENRATRA.playSE("engineSound", true);
						return true;
					}
					break;
			}
			return false;
		}
		
		/// <summary>
		/// Shows the prologue image whose name ends with the value and hides the previous one; no
		/// match leaves none shown.
		/// </summary>
		private static bool P_Exec_Prologue(TutorialScript_FENRATRA p_ts)
		{
			Image img = Find_Prologue(p_ts.Value);
			if(null != m_Last_Prologue)
			{
				m_Last_Prologue.Hide();
			}
			m_Last_Prologue = img;
			
			if(null != img)
			{
				img.Show();
			}
			return true;
		}
		private static bool P_Exec_Resume(TutorialScript_FENRATRA p_ts)
		{	
			Time.timeScale = 1.0f;
			
			return true;
		}
		
		/// <summary>
		/// Swaps the line image and shows the dialog frame with it. When no image matches, the
		/// dialog is hidden, which also stops the page blink in Framemove.
		/// </summary>
		private static bool P_Exec_Serif(TutorialScript_FENRATRA p_ts)
		{
			Image img = Find_Serif(p_ts.Value);
			if(null != m_Last_Serif)
			{
				m_Last_Serif.Hide();
			}
			m_Last_Serif = img;
			
			if(null != img)
			{
				img.Show();
				UI3D.Tutorial.Img.Dialog.Show();
			}
			else
			{
				UI3D.Tutorial.Img.Dialog.Hide();
			}
			
			return true;
		}	

		/// <summary>
		/// Only "control" is handled, by switching setup option 2 on.
		/// </summary>
		private static bool P_Exec_Setup_ON(TutorialScript_FENRATRA p_ts)
		{
			switch(p_ts.Value)
			{
    			case "control":
					UIEV_Setup.switchON(2);
    				break;
    		}
			
			return true;
		}
		
		/// <summary>
		/// Slides the widened background left over the parsed number of seconds. Its x goes from 0
		/// to -(m_TexWidth - OrgW_BG); for example, with m_TexWidth 1024 and OrgW_BG 640 it ends at
		/// -384. A limit of 0 jumps straight to the end. With Skip_Scroll set, a touch after the
		/// step began also jumps to the end.
		/// </summary>
		private static bool P_Exec_Scroll(TutorialScript_FENRATRA p_ts)
		{
			P_Parse_TimeLimit(p_ts.Value);
			
			float prg;
			if(0.0f == m_Time_Limit)
			{
				prg = 1.0f;
			}
			else
			{
				prg = (Time.realtimeSinceStartup - m_Time_Begin) / m_Time_Limit;
			}
			
			if(prg > 1.0f)
			{
				prg = 1.0f;
			}
			else if(0 != TutorialScript_FENRATRA.Config.Touch.Skip_Scroll &&
			   m_Time_Touch > m_Time_Begin)
			{
				prg = 1.0f;
			}
			
			Vector3 pos = UI3D.Tutorial.Img.BG.TF.localPosition;
			pos.x = -prg * (m_TexWidth - UIEV_Tutorial.OrgW_BG);
			UI3D.Tutorial.Img.BG.TF.localPosition = pos;
			
			if(prg < 1.0f)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		
		/// <summary>
		/// Shows the item tip for the value (see Find_Tip_Item) and hides the previous one.
		/// </summary>
		private static bool P_Exec_Tip_Item(TutorialScript_FENRATRA p_ts)
		{
			Image img = Find_Tip_Item(p_ts.Value);
			if(null != m_Last_Tip_Item)
			{
				m_Last_Tip_Item.Hide();
			}
			m_Last_Tip_Item = img;
			
			if(null != img)
			{
				img.Show();
			}
			
			return true;
		}
		
		/// <summary>
		/// Holds until UIEV_Select stops reporting that it is waiting.
		/// </summary>
		private static bool P_Exec_WaitSelect(TutorialScript_FENRATRA p_ts){
			if(UIEV_Select.isWait){
				return false;
				}
			return true;
		}
		
		private static bool P_Exec_TypSelect(TutorialScript_FENRATRA p_ts){
			UIEV_Select.Init();
			return true;
		}
		
		private static bool P_Exec_HideTipBeen_Descrip(TutorialScript_FENRATRA p_ts)
		{
            UI3D.Tutorial.Img.Tip_TempItem.Disp = false;
			UI3D.Tutorial.Img.Tip_Operate.Disp = false;
            return true;
		}
        
		private static bool P_Exec_TipBeen_Descrip(TutorialScript_FENRATRA p_ts)
		{
			UI3D.Tutorial.Img.Tip_TempItem.Disp = true;
			UI3D.Tutorial.Img.Tip_Operate.Disp = true;
            return true;
		}
		
		/// <summary>
		/// A null or non-empty value shows all three tip images; only an empty string hides them.
		/// </summary>
		private static bool P_Exec_Tip_Descrip(TutorialScript_FENRATRA p_ts)
		{
			bool disp;
			
			if(null == p_ts.Value || 0 < p_ts.Value.Length)
			{
				disp = true;
			}
			else
			{
				disp = false;
			}
			
			UI3D.Tutorial.Img.Tip_Control.Disp = disp;
            UI3D.Tutorial.Img.Tip_TempItem.Disp = disp;
			UI3D.Tutorial.Img.Tip_Operate.Disp = disp;
			
			return true;
		}
		
		private static void Touch(string values)
		{
			P_Parse_TimeLimit(values);
		}
		
		/// <summary>
		/// Holds while a mask fade is running. Otherwise it completes on a touch made after the
		/// step began. With a limit of 0 it waits for a touch with no timeout; with a limit such as
		/// "3" it also completes by itself after 3 real seconds.
		/// </summary>
		private static bool P_Exec_Touch(TutorialScript_FENRATRA p_ts)
		{
			if(fadeBool)
			{
				return false;
			}
			P_Parse_TimeLimit(p_ts.Value);
			if(m_Time_Touch > m_Time_Begin)
			{
				return true;
			}
			
			if(0.0f == m_Time_Limit)
			{
				return false;
			}
			
			if(Time.realtimeSinceStartup - m_Time_Begin >= m_Time_Limit)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// "0" starts vibration through AndroidStatic.PlayShock(1) and "1" stops it; other values
		/// do nothing.
		/// </summary>
		private static bool P_Exec_Shock(TutorialScript_FENRATRA p_ts)
		{
			if(p_ts.Value == "0")
			{
				AndroidStatic.PlayShock(1);
			}
			else if(p_ts.Value == "1")
			{
				AndroidStatic.StopShock();
			}
			return true;
		}
		
		private static bool P_Exec_Music(TutorialScript_FENRATRA p_ts)
		{
			if(p_ts.Value == "0")
			{
				SoundMgr_FENRATRA.playBGM("piantou");
			}
			
			return true;
		}
		
		/// <summary>
		/// "0" starts the shoot-user camera effect when a CameraSpeciallyEffect instance exists.
		/// The step completes in every case.
		/// </summary>
		private static bool P_Exec_ShootUser(TutorialScript_FENRATRA p_ts)
		{
			
			if(p_ts.Value == "0")
			{
				if((UnityEngine.Object)CameraSpeciallyEffect.GetInstance() != (UnityEngine.Object)null)
				{
					CameraSpeciallyEffect.GetInstance().StartTutorialShootUser();
				}
				else
				{
					return true;
				}
			}
			return true;
		}
		
		/// <summary>
		/// "0" pauses the drift sound and "1" plays it.
		/// </summary>
		private static bool P_Exec_ControlSEDrift(TutorialScript_FENRATRA p_ts)
		{
			if(p_ts.Value == "0")
			{
				SoundMgr_FENRATRA.PauseSE("drift");
			} else if(p_ts.Value == "1")
			{
				SoundMgr_FENRATRA.playSE("drift", false);
			}
			return true;
		}
		
		private static bool P_Exec_TutorialNPC(TutorialScript_FENRATRA p_ts)
		{
			if(p_ts.Value == "0")
			{
				Car_FENRATRA.loadExtraNPC();
			}
			
			return true;
		}
		
		/// <summary>
		/// Only sets loadMain to 1 for code outside this class to act on; it completes at once.
		/// </summary>
		private static bool P_Exec_FxBlack(TutorialScript_FENRATRA p_ts)
		{
			
			// 释放和加载
		     loadMain = 1;
			
			return true;
		}
		
		/// <summary>
		/// Hides a UI group. Any value not listed returns false, so the script stays on this step.
		/// </summary>
		private static bool P_Exec_UI_Hide(TutorialScript_FENRATRA p_ts)
		{
			switch(p_ts.Value)
			{
				case "main":
					UI3D.Main.Hide();
					return true;
				
				case "chara":
					UI3D.Chara.Hide();
					return true;
				
				case "chara_detail":
    				if(null != UI3D.Chara.Img.Dlg)
    				{
    					UI3D.Chara.Img.Dlg.Hide();
    				}
    				for(int ii = 0; ii < UI3D.Chara.Img.Ary_Descrip.Length; ii++)
    				{
						UI3D.Chara.Img.Ary_Descrip[ii].Hide();
    				}
					return true;
				
				default:
					return false;
			}
		}
		
		/// <summary>
		/// Shows a UI group; "chara" also re-initialises the character screen. Unlisted values hold
		/// the script here.
		/// </summary>
		private static bool P_Exec_UI_Show(TutorialScript_FENRATRA p_ts)
		{
			switch(p_ts.Value)
			{
				case "main":
					if(null != UI3D.Main)
					{
						UI3D.Main.Show();
					}
					return true;
				
				case "chara":
					UI3D.Chara.Show();
					
					UIEV_Chara.Init();
					return true;
					
				default:
					return false;
			}
		}
		
		private static bool p_Exec_Unlock(TutorialScript_FENRATRA p_ts){
			Unlocked = true;
			return true;
		}
		
		/// <summary>
		/// Loads the character whose id is the value. int.Parse throws on non-numeric text.
		/// </summary>
		private static bool p_Exec_CharaLoad(TutorialScript_FENRATRA p_ts){
			Chara_FENRATRA.Load(int.Parse(p_ts.Value));
			return true;
		}
		
		/// <summary>
		/// "0" blocks SkipTutorial and "1" allows it again; other values leave the setting
		/// unchanged.
		/// </summary>
		private static bool p_Exec_CanSkip(TutorialScript_FENRATRA p_ts){
			if(p_ts.Value == "0"){
				m_CannotSkip = true;
				}
			else if(p_ts.Value == "1")
				m_CannotSkip = false;
			return true;
		}
		
		private static bool p_Exec_TutrioalBlueCatVoice(TutorialScript_FENRATRA p_ts){
			SoundMgr_FENRATRA.PlayTutorialSE("blackCat");
			return true;
		}
		
		private static bool p_Exec_p_Exec_TutrioalBlackCatVoice(TutorialScript_FENRATRA p_ts){
			SoundMgr_FENRATRA.PlayTutorialSE("blueCat");
			return true;
		}
		
		private static bool p_Exec_p_Exec_PlayuImenu(TutorialScript_FENRATRA p_ts){
			SoundMgr_FENRATRA.playBGM("uImenu");
			return true;
		}
		
		private static bool p_Exec_p_Exec_HideSkipBtn(TutorialScript_FENRATRA p_ts){
			UI3D.Tutorial.Btn.Skip.Hide();
			return true;
		}
		
		/// <summary>
		/// Marker step with no action. SkipTutorial jumps to the last one of these, and the script
		/// continues from there.
		/// </summary>
		private static bool p_Exec_Skip(TutorialScript_FENRATRA p_ts){
			
			return true;
		}
		/// <summary>
		/// Holds until an outside condition named by the value is true, and never completes while a
		/// mask fade has fadeBool set. Values with no case here never complete. "begin" counts only
		/// a Next press made after this step started.
		/// </summary>
		private static bool P_Exec_Wait(TutorialScript_FENRATRA p_ts)
		{
			//oldlead的立绘会跟新lead重叠
			if(fadeBool)
			{
				return false;	
			}
			switch(p_ts.Value)
			{
    			case "confirm":
    				if(false == UIEV_Employ.isActive)
    				{
    					return true;
    				}
    				break;
					
				// Completes as soon as the game has passed the Unknown and Game_Load steps.
				case "game":
    				switch(Game_FENRATRA.Step)
    				{
    					case Game_FENRATRA.GameStep.Unknown:
    					case Game_FENRATRA.GameStep.Game_Load:
    						return false;
    					
    					default:
    						return true;
    				}
    			
    			case "startup":
					if(Main_FENRATRA.Step == Main_FENRATRA.MainStep.Tutorial_Enter)
    				{
    					return true;
    				}
    				break;
    			
    			case "main":
    				if(Main_FENRATRA.MainStep.Main_Enter == Main_FENRATRA.Step)
    				{
    					return true;
    				}
    				break;
				
				case "chara":
					if(UIEV_Main.isTurPigUsed)
					{
						return true;
					}
					break;
					
				case "buy":
					if(UIEV_Main.isTurPigUsed)
					{
						return true;
					}
					break;
    			
				case "story":
					if(Main_FENRATRA.MainStep.Story_Idle == Main_FENRATRA.Step)
					{
						return true;
					}
					break;
				
				case "stage":
					if(Main_FENRATRA.MainStep.Stage_Idle == Main_FENRATRA.Step)
					{
						return true;
					}
					break;
				
				case "item":
					if(Main_FENRATRA.MainStep.Item_Idle == Main_FENRATRA.Step)
					{
						return true;
					}
					
					break;
					
				case "begin":
					if(UIEV_Item.Time_Press_Next > m_Time_Begin)
					{
						return true;
					}
					break;
					
				
    			case "obtain-item":
    				if(null == Message_FENRATRA.Peek())
    				{
    					return true;
    				}
    				break;
    		}
			
			return false;
		}
		
		
		/// <summary>
		/// Returns the first photo whose name ends with p_name, or null for a null or empty name.
		/// Because matching is by suffix, "2" also matches a name ending in "12" if that image
		/// comes first.
		/// </summary>
		private static Image Find_Photo(string p_name)
		{
			if(null == p_name || 0 == p_name.Length)
			{
				return null;
			}
			
			Image img;
			string name;
			for(int ii = 0; ii < UI3D.Tutorial.Img.Ary_Photo.Length; ii++)
			{
				img = UI3D.Tutorial.Img.Ary_Photo[ii];
				if(img.Name.Length < p_name.Length)
				{
					continue;
				}
				
				name = img.Name.Substring(img.Name.Length - p_name.Length, p_name.Length);
				if(name == p_name)
				{
                    return img;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Same suffix match as Find_Photo, over the prologue images.
		/// </summary>
		private static Image Find_Prologue(string p_name)
		{
			if(null == p_name || 0 == p_name.Length)
			{
				return null;
			}
			
			
			string name;
			foreach(Image img in UI3D.Tutorial.Img.Ary_Prologue)
			{
				if(img.Name.Length < p_name.Length)
				{
					continue;
				}
				
				name = img.Name.Substring(img.Name.Length - p_name.Length, p_name.Length);
				if(name == p_name)
				{
					return img;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Converts a 1-based number into the two-digit suffix of a line image: "3" becomes 2 and
		/// then "02". Zero and text that does not parse both give "00", and so does "1". The
		/// image's last two characters must equal that string.
		/// </summary>
		private static Image Find_Serif(string p_name)
		{
			if(null == p_name || 0 == p_name.Length)
			{
				return null;
			}
			
			int val;
			int.TryParse(p_name, out val);
			if(0 < val)
			{
				val--;
			}
			String val_str = val.ToString("D2");
			
			Image img;
			string name;
			for(int ii = 0; ii < UI3D.Tutorial.Img.Ary_Serif.Length; ii++)
			{
				img = UI3D.Tutorial.Img.Ary_Serif[ii];
				if(img.Name.Length < p_name.Length)
				{
					continue;
				}
				
				
				name = img.Name.Substring(img.Name.Length - val_str.Length, val_str.Length);
				
				if(name == val_str)
				{
					return img;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Like Find_Serif but formatted with at least one digit: "3" becomes "2" and "11" becomes
		/// "10". The suffix compared has the same length as the formatted number.
		/// </summary>
		private static Image Find_Tip_Item(string p_name)
		{
			if(null == p_name || 0 == p_name.Length)
			{
				return null;
			}
			
			int val;
			int.TryParse(p_name, out val);
			if(0 < val)
			{
				val--;
			}
			String val_str = val.ToString("D1");
			
			Image img;
			string name;
			for(int ii = 0; ii < UI3D.Tutorial.Img.Ary_Item.Length; ii++)
			{
				img = UI3D.Tutorial.Img.Ary_Item[ii];
				if(img.Name.Length < p_name.Length)
				{
					continue;
				}
				
				
				name = img.Name.Substring(img.Name.Length - val_str.Length, val_str.Length);
				
				if(name == val_str)
				{
					return img;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Maps a tip name to one of the three tip images, returning null for any other name.
		/// </summary>
		private static Image Find_Tip_Descrip(string p_name)
		{
			switch(p_name)
			{
				case "control":
					return UI3D.Tutorial.Img.Tip_Control;
                    
				case "tempitem":
    				return UI3D.Tutorial.Img.Tip_TempItem;
					
				case "operate":
    				return UI3D.Tutorial.Img.Tip_Operate;
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Stretches the quad horizontally to fit the texture. Every vertex right of the mean x is
		/// moved to min x + m_TexWidth. For example, x values -100, -100, 100 and 100 with a
		/// 512-wide texture give m_TexWidth 1024, and the right edge moves to 924. It does nothing
		/// when the element, its material or its texture is missing, and in that case m_TexWidth
		/// keeps its old value.
		/// </summary>
		private static void P_AdjustQuad(FUI_Base p_fui)
		{
			if
			(
				null == p_fui ||
				null == p_fui.Mtrl ||
				null == p_fui.Mtrl.mainTexture
			)
			{
				return;
			}
			
			m_TexWidth = p_fui.Mtrl.mainTexture.width * 2;
			
			int ii;
			var vtx_org = p_fui.Vtx_Origin;
			float size_v = 0.0f, size_h = Single.MaxValue;
			for(ii = 0; ii < vtx_org.Length; ii++)
			{
				// Despite their names, size_v gathers the mean x and size_h the minimum x of the
				// vertices.
				size_v += vtx_org[ii].x / vtx_org.Length;
				size_h = Mathf.Min(size_h, vtx_org[ii].x);
			}
			for(ii = 0; ii < vtx_org.Length; ii++)
			{
				if(vtx_org[ii].x > size_v)
				{
					vtx_org[ii].x = size_h + m_TexWidth;
				}
			}
			p_fui.Vtx_New = vtx_org;
		}
		
		/// <summary>
		/// Parses seconds with the invariant culture, so "1.5" always means one and a half. Parsing
		/// only happens while the cached limit is 0, so a step reads its value once. A value that
		/// parses to 0 (or fails to parse) is parsed again on every call.
		/// </summary>
		private static void P_Parse_TimeLimit(string p_val)
		{
			if(0.0f == m_Time_Limit)
			{
				float.TryParse(p_val, NumberStyles.Float, CultureInfo.InvariantCulture, out m_Time_Limit);
			}
		}
		
		/// <summary>
		/// Element overload: it ignores null and passes on to the FUI overload.
		/// </summary>
		private static void P_HL(string p_name, Element p_tgt)
		{
			if(null == p_tgt)
			{
				return;
			}
			
			P_HL(p_name, p_tgt.Fui);
		}
		
		/// <summary>
		/// Saves the element's current material under p_name, then gives it a new material using
		/// the no-mask shader and the same texture. A null target, or a name already in the
		/// dictionary, does nothing, so a second element under the same key keeps its material.
		/// </summary>
		private static void P_HL(string p_name, FUI_Base p_tgt)
		{
			if(null == p_tgt)
			{
				return;
			}
			
			if(m_Dict_HL_Btn.ContainsKey(p_name))
			{
				return;
			}
			
			HL_FB hlbtn = new HL_FB();
			
			Texture tex = null;
			
			hlbtn.FB_Backup = p_tgt;
			// A shared material takes priority: if one exists, the instance material is not saved
			// and Button_Restore puts the shared one back.
			hlbtn.Mtrl_Backup_Shared = p_tgt.Mtrl_Shared;
			if(null == hlbtn.Mtrl_Backup_Shared)
			{
				hlbtn.Mtrl_Backup = p_tgt.Mtrl;
			}
			else
			{
				tex = hlbtn.Mtrl_Backup_Shared.mainTexture;
			}
			
			if(null != hlbtn.Mtrl_Backup)
			{
				tex = hlbtn.Mtrl_Backup.mainTexture;
			}
			
			p_tgt.Mtrl = new Material(Shad_NoMask);
			p_tgt.Mtrl.mainTexture = tex;
			
			
			m_Dict_HL_Btn.Add(p_name, hlbtn);
		}

        /// <summary>
        /// 设置方向头运动轨迹
        /// </summary>
		public static void RuleGame()
		{
			// Public hook for updating the arrow bob from outside the script loop, for example
			// when the arrow was placed by one of the methods below.
			P_Update_Arrow();
		}
		/// <summary>
		///  显示教程箭头
		/// </summary>
		/// <param name="turType">教程类型</param>
		/// <param name="mDir">方向类型</param>
		/// <param name="type">执行的指向按钮</param>
		public static void TurShowArrow( Tutorial_FENRATRA.TutorialType turType , int mDir , string type)
		{
			// Chooses which tutorial UI set owns the arrow. The Unknow and Count types leave
			// UI3D.Tutorial as it was. The arrow is then shown, the direction is stored, and
			// RuleReset places it next to the target.
			switch(turType)
				{
					case Tutorial_FENRATRA.TutorialType.LeadTur:
						UI3D.Tutorial = UI3D.Tutorial_inGame;
						break;
					case Tutorial_FENRATRA.TutorialType.CharaTur:
						UI3D.Tutorial = UI3D.Tutorial_inMain;
						break; 
				}
				if(UI3D.Tutorial.Img.Arrow != null)
				{
					UI3D.Tutorial.Img.Arrow.Show();

				}
				Arrow_Dir(mDir);
				RuleReset(type);
		}
		      
        /// <summary>
        /// 显示总统的引导
        /// </summary>
		public static void LeadTurShowArrow( int mDir , string type)
		{

			// Same as TurShowArrow with LeadTur: it always uses the in-game tutorial UI.
			UI3D.Tutorial = UI3D.Tutorial_inGame;
			
			if(UI3D.Tutorial.Img.Arrow != null)
			{
				UI3D.Tutorial.Img.Arrow.Show();
			}
			
			Arrow_Dir(mDir);
			RuleReset(type);
		}
		/// <summary>
		/// 显示射击者的引导
		/// </summary>
		/// <param name="mDir"></param>
		/// <param name="type"></param>
		public static void ShootTurShowArrow( int mDir , string type)
		{

			// Same as TurShowArrow with CharaTur: it always uses the in-main tutorial UI.
			UI3D.Tutorial = UI3D.Tutorial_inMain;
			
			if(UI3D.Tutorial.Img.Arrow != null)
			{
				UI3D.Tutorial.Img.Arrow.Show();
			}
			
			Arrow_Dir(mDir);
			RuleReset(type);
		}
		/// <summary>
		///  藏獒规格箭头指向(已经构建废弃)
		/// </summary>
		/// <param name="mDir"></param>
		/// <param name="type"></param>
		public static void RuleShowArrow( int mDir , string type)
		{

			UI3D.Tutorial = UI3D.Tutorial_inGame;
			
			if(UI3D.Tutorial.Img.Arrow != null)
			{
				UI3D.Tutorial.Img.Arrow.Show();
			}
			
			Arrow_Dir(mDir);
			RuleReset(type);
		}

		/// <summary>
		/// Places the arrow next to a named target, outside the script. It covers the same names as
		/// P_Exec_Arrow plus the rule and menu targets. Null or empty hides the arrow, and unknown
		/// names return with the arrow unchanged. Unlike P_Exec_Arrow, it handles 180 (below the
		/// target) and uses a smaller gap.
		/// </summary>
		public static void RuleReset(string type)
		{
			Transform tf;
			Image img_arrow = UI3D.Tutorial.Img.Arrow;
			
			// 如果箭头信息丢失,在3d游戏时发生.
			if(null == img_arrow.TF.GetComponent<Renderer>())
			{
				// Rebuilds the arrow's mesh when its object has no Renderer, so the arrow can be
				// positioned and shown again.
				img_arrow.Fui.CreateMesh();
			}
			
			Visible vsbl = null;
			switch(type)
			{
				case null:
				case "":
					img_arrow.Hide();
					vsbl = null;
					break;

				case "ruleT":
					vsbl = UI3D.RuleT.Img.Target;
					break;
				case "ruleS":
					vsbl = UI3D.RuleS.Img.Target;
					break;
				case "ruleK":
					vsbl = UI3D.RuleK.Img.Target;
					break;
				case "ruleV":
					vsbl = UI3D.RuleV.Img.Target;
					break;
				case "ruleC":
					vsbl = UI3D.RuleC.Img.Target;
					break;
				//引导射击者
				case "ShootTur":
					vsbl = UI3D.Main.Img.Lock_Chase;
					break;
				//引导沉没者
				case "RaidersTur":
					vsbl = UI3D.Main.Img.Lock_Deposer;
					break;
				//引导出征
				case "LeadTur":
    				vsbl = UI3D.Lead.Btn.Upgrade;
					break;
				case "LCharaUpgrade":
					vsbl = UI3D.Chara.Btn.Ary_Upgrade[0];
					break;
				case "confirm":
					vsbl = UI3D.Employ.Btn.Buy;
					break;
				case "boost":
    				{
    					int ii = 3;
    					vsbl = UI3D.Game.Btn.Item[ii];
    					UI3D.Game.Btn.Item[ii].Show();
    					UI3D.Game.Img.Ary_Item[ii].Show();
    					UI3D.Game.Num.Ary_Item[0].Show();
    				}
					break;
				case "missile":
					{
    					int ii = 1;
    					vsbl = UI3D.Game.Btn.Item[ii];
    					UI3D.Game.Btn.Item[ii].Show();
    					UI3D.Game.Img.Ary_Item[ii].Show();
    					UI3D.Game.Num.Ary_Item[ii].Show();
    				}
					break;
				case "shield":
    				{
    					int ii = 2;
    					vsbl = UI3D.Game.Btn.Item[ii];
    					UI3D.Game.Btn.Item[ii].Show();
    					UI3D.Game.Img.Ary_Item[ii].Show();
    					UI3D.Game.Num.Ary_Item[ii].Show();
    				}
					break;
				case "stealth":
    				{
    					int ii = 0;
    					vsbl = UI3D.Game.Btn.Item[ii];
    					UI3D.Game.Btn.Item[ii].Show();
    					UI3D.Game.Img.Ary_Item[ii].Show();
    					UI3D.Game.Num.Ary_Item[3].Show();
    				}
					break;
				case "chara":
    				vsbl = UI3D.Main.Btn.Chara;
					break;
					
				case "buy":
					vsbl = UI3D.Chara.Btn.Next;
					break;
				case "story":
					vsbl = UI3D.Main.Btn.Next;
					break;
				
				case "chapter_1":
    				vsbl = UI3D.Story.Btn.Ary_Card[0];
    				break;
    			
    			case "stage_1":
    				vsbl = UI3D.Stage.Btn.Next;
    				break;
    			
				case "begin":
					vsbl = UI3D.Item.Btn.Next;
					break;
				
				case "performance":
					vsbl = UI3D.Item.Img.Current;
					break;
				
				default:
					return;
			}
			if(null == vsbl)
			{
				return;
			}
			if(null == vsbl.Fui || null == vsbl.Fui.Bound)
			{
				Debug_FENRATRA.LogError("btn not found: "+type);
			}
			tf = vsbl.TF;
			
			Vector3 pos = tf.position;
			pos.z = img_arrow.TF.position.z;
			
			float size_h = vsbl.Fui.Bound.width / 2.0f * UICore.Scale.x;
			float size_v = vsbl.Fui.Bound.height / 2.0f * UICore.Scale.y;
			
			img_arrow.Show();
			
			float size_h_arrow = img_arrow.Fui.Bound.width / 2.0f * UICore.Scale.x;
			float size_v_arrow = img_arrow.Fui.Bound.height / 2.0f * UICore.Scale.y;
			
			tf = img_arrow.TF;

			float  size_max_horizonal= Mathf.Max(size_h_arrow, size_h);
			float  size_max_vertical = Mathf.Max(size_v_arrow, size_v);
			//使得按钮和箭头之间的距离变的小一点
			size_max_horizonal = (size_h_arrow + size_h)/2;
			size_max_vertical = (size_v_arrow + size_v)/2;
			switch(m_ArrowDir)
			{
				case 0:
					pos.y = pos.y + size_max_vertical;
					pos.y = pos.y + size_v_arrow;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
					break;
				case 180:
					pos.y = pos.y - size_max_vertical;
					pos.y = pos.y - size_v_arrow;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
					break;
				
				case 45:
					pos.x = pos.x + size_max_horizonal;
					pos.y = pos.y + size_max_vertical;
					pos.x = pos.x + size_h_arrow / 2.0f;
					pos.y = pos.y + size_v_arrow / 2.0f;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, 135.0f);
					break;
				
				case 90:
					pos.x = pos.x + size_max_horizonal;
					pos.x = pos.x + size_h_arrow;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
					break;
					
				case 135:
					pos.x = pos.x + size_max_horizonal;
					pos.y = pos.y - size_max_vertical;
					pos.x = pos.x + size_h_arrow  / 2.0f;
					pos.y = pos.y - size_v_arrow  / 2.0f;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, 45.0f);
					break;
				
				case 225:
					pos.x = pos.x - size_max_horizonal;
					pos.y = pos.y - size_max_vertical;
					pos.x = pos.x - size_h_arrow  / 2.0f;
					pos.y = pos.y - size_v_arrow  / 2.0f;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, -45.0f);
					break;
				
				case 270:
					pos.x = pos.x - size_max_horizonal;
					pos.x = pos.x - size_v_arrow;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, -90.0f);
					break;
					
				case 315:
					pos.x = pos.x - size_max_horizonal;
					pos.y = pos.y + size_max_vertical;
					pos.x = pos.x - size_h_arrow  / 2.0f;
					pos.y = pos.y + size_v_arrow  / 2.0f;
					tf.localEulerAngles = new Vector3(0.0f, 0.0f, -135.0f);
					break;
			}
			
			m_ArrowPos = pos;
			tf.position = pos;
		}
		/// <summary>
		/// 指向箭头隐藏
		/// </summary>
		public static void RuleHideArrow()
		{	if(UI3D.Tutorial != null)
			{
				UI3D.Tutorial.Img.Arrow.Hide();
			}
		}

		/// <summary>
		/// Stores the direction that the next arrow placement and every later bob will use.
		/// </summary>
		private static void Arrow_Dir(int mArrowDir)
		{
			m_ArrowDir = mArrowDir;
		}
		/// <summary>
		/// 动态指向箭头变化
		/// </summary>
		private static void P_Update_Arrow()
		{
			if(null == UI3D.Tutorial)
			{
				return;
			}
			
			if(null == UI3D.Tutorial.Img.Arrow)
			{
				return;
			}
			
			if(null == UI3D.Tutorial.Img.Arrow.TF)
			{
				return;
			}
			
			Vector3 pos_plus;
			
			pos_plus = Vector3.zero;
			pos_plus.y -= Mathf.Sin(Time.realtimeSinceStartup *
				TutorialScript_FENRATRA.Config.Arrow.Speed) * UICore.Scale.y *
				TutorialScript_FENRATRA.Config.Arrow.Distance;
			
			pos_plus = Vector_QUALARA.Rotate_Z(pos_plus, m_ArrowDir) + m_ArrowPos;
			
			// Keeps the smaller of the computed z and the arrow's current z, so the bob never
			// pushes the arrow to a larger z.
			pos_plus.z = Mathf.Min(pos_plus.z, UI3D.Tutorial.Img.Arrow.TF.position.z);
			
			UI3D.Tutorial.Img.Arrow.TF.position = pos_plus;
		}
	}
}
