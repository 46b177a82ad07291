/*
 * Drives the item shop shown before a run. Init wires the buy, upgrade and next buttons, shows
 * prices and counts, loads the selected character, and compares its point value with the
 * recommended value for the current story or free stage. A point value below the recommendation
 * makes a timer swap the current-point label between its own material and a red copy. Buying
 * charges gold (through UIEV_BuyG when gold runs short) and adds ten units of an item. Next sends
 * an analytics event and moves to Plot_Enter. P_Cleanup stops the timer, restores the material and
 * hides the screen.
 */
#define ANDROID
#define ANDROID_WM

using System;
using System.Collections.Generic;

using UnityEngine;

using QUALARA;
using QUALARA.ScreenHandler;
using QUALARA.Graphic2D;
using QUALARA.UIAnimation;
using QUALARA.UIParticle;
using QUALARA.UIParticle.UIMagic;
using static QUALARA.UICore;

namespace FENRATRA
{
	public class UIEV_Item
	{
		//==============================
		// Flag
		//==============================
		public static Main_FENRATRA.MainStep Step_Back { get; set; }
		/// <summary>
		/// Set to Time.realtimeSinceStartup when Next is pressed during the tutorial.
		/// </summary>
		public static float Time_Press_Next
		{
			get;
			set;
		}
		/// <summary>
		/// Holds the backup and red materials while the warning blinks; m_Index (0 or 1) selects
		/// which one is shown.
		/// </summary>
		static UnityEngine.Material[] m_Ary_Mtrl = new UnityEngine.Material[ 2 ];
		static UnityEngine.Material m_Mtrl_Backup;
		static UnityEngine.Material m_Mtrl_Red;
		static int m_Index;

		/// <summary>
		/// One-shot flag: when true, Init hides Upgrade and clears the flag.
		/// </summary>
		public static  bool mainToItem;


		/// <summary>
		/// These four values build the analytics text: "StoryMode,chapter-level" from tdChapter and
		/// tdLevel, or "FreeMode,type-level" from tdFreeType and tdFreeLevel.
		/// </summary>
		public static  int		tdChapter;		
		public static  int		tdLevel;			
		public static  int		tdFreeType;
		public static  int		tdFreeLevel;	
	

		//==============================
		// Method
		//==============================
		public static void Init ()
		{
			GRT_UI_FENRATRA.Overlay( "item", false );

			// Captures the label's original material only when none is held; P_Cleanup nulls it,
			// so each entry reads it again.
			if( null == m_Mtrl_Backup )
				m_Mtrl_Backup = UI3D.Item.Num.Current.Fui.getMtrl();

			//--------------------
			// Upgrade
			//--------------------
			UI3D.Item.Btn.Upgrade.E_Click			= E_Click_LevelUp;


			//--------------------
			// Next
			//--------------------
			UI3D.Item.Btn.Next.SeType 		= SE_Type.DefaultDone;
			UI3D.Item.Btn.Next.E_Click = E_Click_Start;

			//--------------------
			// Buy
			//--------------------
			int i;
			// Index is set here because E_Check, E_Click_Buy and updateCount all rely on button
			// slot i matching item slot i.
			for( i = 0; i < UI3D.Item.Btn.Buy.Length; ++i )
			{
				UI3D.Item.Btn.Buy[ i ].Index	= i;
				UI3D.Item.Btn.Buy[ i ].E_Click	= E_Click_Buy;

				UI3D.Item.Btn.Buy[ i ].E_Check	= E_Check;
			}
			UI3D.Item.Btn.Upgrade.E_Check	= E_Check;
			UI3D.Item.Btn.Next.E_Check = E_Check_Next;
			
			//--------------------
			// Price
			//--------------------
			for( i = 0; i < UI3D.Item.Num.Ary_Price.Length; ++i )
				UI3D.Item.Num.Ary_Price[ i ].setValue( Items_FENRATRA.getPrice( i ) );
			
			UI3D.Item.Num.Current.setValue( 0 );
			//--------------------

			bool dispOK;
			// Entered from Main_Enter, the labels, Next and Upgrade start hidden, and
			// E_Click_Start also refuses to start from there.
			if( Step_Back == Main_FENRATRA.MainStep.Main_Enter ) dispOK = false;
			else dispOK = true;

			UI3D.Item.Fnt.Current	.Disp =
				UI3D.Item.Fnt.Recommand	.Disp =
				UI3D.Item.Img.fbgRecommand.Disp =
				UI3D.Item.Fnt.Next_1	.Disp =
				UI3D.Item.Fnt.Next_2	.Disp =
					dispOK;

			if( null != UI3D.Item.Fnt.Upgrade ) UI3D.Item.Fnt.Upgrade.Disp = dispOK;
			
			UI3D.Item.Img.Current		.Disp =
				dispOK;

			if( null != UI3D.Item.Img.Recommand ) UI3D.Item.Img.Recommand.Disp = dispOK;

			UI3D.Item.Num.Current .Disp =
				UI3D.Item.Num.Recommand .Disp = 
					dispOK;

			UI3D.Item.Btn.Next.Disp =
				dispOK;

			UI3D.Item.Btn.Upgrade.Disp = dispOK;
			
			// From here Upgrade's visibility depends only on whether the character is at full
			// level, not on dispOK.
			UI3D.Item.Btn.Upgrade.Disp = !UIEV_Chara.P_isCharaFullLevel();


			if (mainToItem) {
				mainToItem = false;
				UI3D.Item.Btn.Upgrade.Disp = mainToItem;
			}

			// The character must load before P_Update_Recommand, which looks up its car data by
			// Chara_FENRATRA.Name_Design.
			Chara_FENRATRA.Load( Player_FENRATRA.me.Data.Selected );
			
			SoundMgr_FENRATRA.MainCharaInit();

			//--------------------
			// 計算道具數量
			//--------------------			
			updateCount();

			P_Update_Recommand();
		}
		//----------------------------------------------------------------------
		static bool E_Check( Clickable p_tgt )
		{
			// Outside the tutorial, clicks are blocked only while UIEV_BuyG or UIEV_BuyD is
			// active. In the tutorial, only the target with Index 0 passes, and only while
			// isWaitBuyItem is set.
			if( !Tutorial_FENRATRA.isTutorial )
			{
				if( UIEV_BuyG.isActive )
					return false;
				if( UIEV_BuyD.isActive )
					return false;

				return true;
			}

			if( p_tgt.Index == 0 && Tutorial_FENRATRA.isWaitBuyItem )
				return true;

			return false;
		}
		static bool E_Check_Next( Clickable p_tgt)
		{
			// In the tutorial, Next is blocked only while isWaitTouch is set.
			if( !Tutorial_FENRATRA.isTutorial )
			{
				if( UIEV_BuyG.isActive )
					return false;
				if( UIEV_BuyD.isActive )
					return false;

				return true;
			}

			if( Tutorial_FENRATRA.isWaitTouch )
				return false;

			return true;
		}
		//----------------------------------------------------------------------
		static void P_Update_Recommand ()
		{
			//--------------------
			// Point
			//--------------------
			Value_Car_FENRATRA.CarData carData = Value_FENRATRA.Car.Dict_Data[ Chara_FENRATRA.Name_Design ];

			Role_FENRATRA role			= Player_FENRATRA.me.Role[ Player_FENRATRA.me.Data.Selected ];

			int currentPoint		= Value_Car_FENRATRA.calcPoint( carData, role );
			UI3D.Item.Num.Current.setValue( currentPoint );

			int gmPoint;

			// Unknown type gives 0. Story reads the chosen story's Recommand, or 0 when no story
			// data is found. Every other type reads the free-mode table by GameMode and arena.
			switch( Game_FENRATRA.GameType )
			{
			case Game_FENRATRA.PlayType.Unknown : gmPoint = 0; break;
			case Game_FENRATRA.PlayType.Story :
				{
					Value_Story_FENRATRA.StoryData story;
					if( UIEV_Story.getStoryData( out story ) ) gmPoint = story.Recommand;
					else gmPoint = 0;
				}
				break;
			default : gmPoint = Value_FENRATRA.Free.getData( ( int )Game_FENRATRA.GameMode, UIEV_Quick.getArena() ).Recommand; break;
			}

			//--------------------
			// Display
			//--------------------
			if( 0 == gmPoint ) UI3D.Item.Num.Recommand.Hide();
			else
			{
				if( UI3D.Item.Num.Recommand.Disp ) UI3D.Item.Num.Recommand.Show();

				UI3D.Item.Num.Recommand.setValue( gmPoint );
			}

			//--------------------
			// Warn
			//--------------------
			if( currentPoint < gmPoint )
			{
				if( null == m_Mtrl_Red )
				{
					// The red material is built once and reuses the backup's texture tinted red,
					// so m_Mtrl_Backup must already be set by Init.
					m_Mtrl_Red = new UnityEngine.Material( UnityEngine.Shader.Find( "QUALARA/UI2D_C" ) );
					m_Mtrl_Red.mainTexture	= m_Mtrl_Backup.mainTexture;
					m_Mtrl_Red.SetColor( "_Color", UnityEngine.Color.red );
				}

				m_Ary_Mtrl[ 0 ]	= m_Mtrl_Backup;
				m_Ary_Mtrl[ 1 ]	= m_Mtrl_Red;

				// Each tick flips m_Index between 0 and 1. The "item_warning" timer runs until
				// P_Cleanup removes it.
				Timer_QUALARA.Interval( "item_warning", UI_Cfg.PointWarning.Interval, ( Timer_QUALARA.TimerData p_val ) =>
				{
					if( 0 == m_Index ) m_Index = 1; else m_Index = 0;
					UI3D.Item.Num.Current.Fui.setMtrl( m_Ary_Mtrl[ m_Index ] );
				} );
			}
			else UI3D.Item.Num.Current.Fui.setMtrl( m_Mtrl_Backup );
		}
		//----------------------------------------------------------------------
		static void E_Click_Buy( Clickable p_tgt )
		{
			int v_idx				= p_tgt.Index;

			int iPrice = Items_FENRATRA.getPrice( v_idx );
			// Example: price 300 with 120 gold asks UIEV_BuyG for the 180 shortfall, and P_Buy
			// runs only if that succeeds.
			if( Player_FENRATRA.me.Data.Gold >= iPrice ) P_Buy( v_idx );
			else
			{
				UIEV_BuyG.Run( iPrice - Player_FENRATRA.me.Data.Gold, ( bool p_ok, int p_cnt ) =>
				{
					if ( !p_ok )
						return;
					
					P_Buy( v_idx );
				} );
			}
		}
		//----------------------------------------------------------------------
		static void P_Buy_iOS( int p_need, int p_idx )
		{
			if( p_need < Player_FENRATRA.me.Data.Gold )
				P_Buy( p_idx );
			else
			{
				int iDifference	= p_need - Player_FENRATRA.me.Data.Gold, iNeedJade;
				iNeedJade		= iDifference / 10000;
				if( Player_FENRATRA.me.Data.Jade < iNeedJade )
				{
					UIEV_BuyD.Run( iNeedJade - Player_FENRATRA.me.Data.Jade, false, ( bool p_ok, int p_cnt ) =>
					{
						if ( !p_ok )
							return;

						P_Cleanup();

						UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Item_Enter;

						Main_FENRATRA.Step		= Main_FENRATRA.MainStep.Diamond_Enter;
					} );
				}
				else
				{
					Player_FENRATRA.me.Data.Jade	-= iNeedJade;
					Player_FENRATRA.me.Data.Gold	+= iDifference;

					P_Buy( p_idx );
				}
			}
		}
		//----------------------------------------------------------------------
		static void P_Buy( int p_idx )
		{
			int v_cost;

			// Buy
			Item_FENRATRA v_tgt			= Player_FENRATRA.me[ p_idx ];

			// Each purchase adds 10, capped at 99. Example: count 89 becomes 99 and is allowed;
			// count 90 would reach 100, so the TooMuch message shows and nothing is charged.
			if( 99 < v_tgt.Count + 10 )
			{
				Message_FENRATRA.Add( new MessageData_FENRATRA( MessageDescrip_FENRATRA.TooMuch ) );
				Message_FENRATRA.Run( ( int p_cnt ) =>
				                {
				});
				return;
			}

			// Gold is deducted and added to both spend totals before the count changes.
			v_cost = Items_FENRATRA.getPrice( p_idx );
			Player_FENRATRA.me.Data.Gold -= v_cost;
			Player_FENRATRA.me.Data.GoldSpend += v_cost;
			Player_FENRATRA.me.Data.GoldSpend_Mission += v_cost;

			// From here v_cost holds the pack size of 10, not the price.
			v_cost = 10;
			v_tgt.Count				+= v_cost;
			updateCount( p_idx );

			// Feedback
			MessageData_FENRATRA v_msg;
			// Each type's purchase counter rises by 1, while its mission counter and the message
			// amount rise by 10. An unlisted type returns with no message; the gold and count
			// changes above remain.
			switch( v_tgt.Type )
			{
			case ItemType_FENRATRA.Boost :	
				Player_FENRATRA.me.Data.ItemBuy_Boost++;
				Player_FENRATRA.me.Data.ItemBuy_Boost_Mission += v_cost;
				v_msg = new MessageData_FENRATRA( MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Boost, v_cost );
				break;
			case ItemType_FENRATRA.Missile :
				Player_FENRATRA.me.Data.ItemBuy_Missile++;
				Player_FENRATRA.me.Data.ItemBuy_Missile_Mission += v_cost;
				v_msg = new MessageData_FENRATRA( MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Missile, v_cost );
				break;
			case ItemType_FENRATRA.Shield :
				Player_FENRATRA.me.Data.ItemBuy_Shield++;
				Player_FENRATRA.me.Data.ItemBuy_Shield_Mission += v_cost;
				v_msg = new MessageData_FENRATRA( MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Shield, v_cost );
				break;
			case ItemType_FENRATRA.Stealth :
				Player_FENRATRA.me.Data.ItemBuy_Stealth++;
				Player_FENRATRA.me.Data.ItemBuy_Stealth_Mission += v_cost;
				v_msg = new MessageData_FENRATRA( MessageDescrip_FENRATRA.Buy, MessageBonusType_FENRATRA.Stealth, v_cost );
				break;
			default : return;
			}
			
			Message_FENRATRA.Add( v_msg );
			Message_FENRATRA.Begin();
		}
		//----------------------------------------------------------------------
		static void E_Click_Start( Clickable p_tgt )
		{
			// Does nothing when entered from Main_Enter.
			if( Main_FENRATRA.MainStep.Main_Enter == Step_Back )
				return;

			P_Cleanup();

			// The analytics event is sent before the step change; any type other than Story or
			// Free sends none.
			switch( Game_FENRATRA.GameType )
			{
			case Game_FENRATRA.PlayType.Story : StoryTD();	break;
			case Game_FENRATRA.PlayType.Free : FreeTD();	break;
			}



			// The tutorial records when Next was pressed and advances one tutorial step.
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Plot_Enter;
			// Tutorial
			if( Tutorial_FENRATRA.isTutorial )
			{
				Time_Press_Next = UnityEngine.Time.realtimeSinceStartup;
				Tutorial_FENRATRA.Framemove();
			}
		}

		/// <summary>
		/// Example: tdChapter 2 and tdLevel 5 send "StoryMode,2-5" under the event key
		/// "storylevel". FreeTD uses the same key, so a free run with type 3 and level 1 sends
		/// "FreeMode,3-1".
		/// </summary>
		static void  StoryTD()
		{
			string  tdName;
			string  tdEvent= tdChapter+ "-" ;
		
			tdEvent += tdLevel+ string.Empty;
		    tdName = "StoryMode,"  ;
		    tdName += tdEvent;
		
		    AndroidStatic.TalkingDataEventValue ( "storylevel",tdName);
		}

		static void  FreeTD()
		{
			string  tdName;
			string  tdEvent = tdFreeType + "-";
		
			tdEvent += tdFreeLevel+ string.Empty;
		    tdName = "FreeMode,"  ;
		    tdName += tdEvent;
		    AndroidStatic.TalkingDataEventValue ( "storylevel", tdName );
		}


		//----------------------------------------------------------------------
		static void E_Click_LevelUp( Clickable p_tgt )
		{
			// Leaves for Main_Enter and sets CharaDetail.itemMain so the main screen can tell it
			// was opened from here.
			P_Cleanup();
			
			Main_FENRATRA.Step 					= Main_FENRATRA.MainStep.Main_Enter;

			UIEV_Main.CharaDetail.itemMain		= true;
		}

		//==============================
		// Method ( lead )
		//==============================
		static void P_Cleanup ()
		{
			// The timer must stop and the original material must be restored before the references
			// are cleared below. Otherwise the timer would keep swapping materials on a hidden
			// label.
			Timer_QUALARA.Remove( "item_warning" );
			UI3D.Item.Num.Current.Fui.setMtrl( m_Mtrl_Backup );
			
			UI3D.Item.Hide();

			// Only the Upgrade and Next handlers are cleared; Init assigns every handler again on
			// the next entry.
			UI3D.Item.Btn.Upgrade.E_Click = null;
			UI3D.Item.Btn.Next.E_Click = null;

			// Clearing both makes the next Init capture a fresh backup and P_Update_Recommand
			// build a new red material.
			m_Mtrl_Backup = null;
			m_Mtrl_Red = null;
		}
		//----------------------------------------------------------------------
		public static void Back ()
		{
			P_Cleanup();
			
			Main_FENRATRA.Step					= Step_Back;
		}
		//----------------------------------------------------------------------
		public static void updateCount_Jet ()
		{
			// The Jet label shows the Boost item's count.
			UI3D.Item.Num.Jet.setValue( Player_FENRATRA.me.Boost.Count );
		}
		//----------------------------------------------------------------------
		public static void updateCount_Missile ()
		{
			UI3D.Item.Num.Missile.setValue( Player_FENRATRA.me.Missile.Count );
		}
		//----------------------------------------------------------------------
		public static void updateCount_Shield ()
		{
			UI3D.Item.Num.Shield.setValue( Player_FENRATRA.me.Shield.Count );
		}
		//----------------------------------------------------------------------
		public static void updateCount_Stealth ()
		{
			UI3D.Item.Num.Stealth.setValue( Player_FENRATRA.me.Stealth.Count );
		}
		//----------------------------------------------------------------------
		public static void updateCount ( int p_index )
		{
			// The label slot and the item index into Player_FENRATRA.me must match.
			UI3D.Item.Num.Ary_Item[ p_index ].setValue( Player_FENRATRA.me[ p_index ].Count );
		}
		public static void updateCount ()
		{
			for (int i = 0; i < UI3D.Item.Num.Ary_Item.Length; i++) {
				updateCount( i );
			}
		}
		//----------------------------------------------------------------------
		public static void To_Chara ()
		{
			P_Cleanup();
			
			// These To_ methods point the target screen's Step_Back at Item_Enter so it returns
			// here; Main_FENRATRA.Step is left unchanged.
			UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Item_Enter;
		}
		//----------------------------------------------------------------------
		public static void To_Diamond ()
		{
			P_Cleanup();
			
			UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Item_Enter;
		}
		//----------------------------------------------------------------------
		public static void To_Gold ()
		{
			P_Cleanup();
			
			UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Item_Enter;
		}
		//----------------------------------------------------------------------
		public static void To_Setup ()
		{
			P_Cleanup();
			
			UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Item_Enter;
		}
	}
}
