/*
 * Drives the gold purchase screen. Init shows the overlay, hides the diamond icons, writes three
 * fixed prices and x2 labels, hooks the buy buttons, and matches each pack's double-bonus visuals
 * to its player flag. A click maps the button index to a price and hands it to UIEV_PurchG; on
 * success either AndroidPay360 or AndroidPay starts, with the index as a string. The pay callbacks
 * play any queued Msg first, then P_Exit refreshes the double visuals, hides the screen and sets
 * Main_FENRATRA.Step back to Step_Back.
 */
#define ANDROID
#define ANDROID_WM

using System;

using UnityEngine;

using QUALARA;
using QUALARA.Graphic2D;
using QUALARA.UIParticle;
using QUALARA.UIParticle.UIMagic;
using static QUALARA.UICore;

namespace FENRATRA
{
	public class UIEV_Gold
	{
		//==============================
		// Flag
		//==============================
		public static Main_FENRATRA.MainStep Step_Back { get; set; }

		// Messaging
		public static MessageData_FENRATRA Msg;

		//==============================
		// Method
		//==============================
		public static void Init ()
		{
			GRT_UI_FENRATRA.Overlay( "buy", true );

			//--------------------
			// Diamond Icon
			//--------------------
			for (int i = 0; i < UI3D.Gold.Img.Ary_Diamond.Length; i++)
				UI3D.Gold.Img.Ary_Diamond[i].Hide();
			for (int i = 0; i < UI3D.Gold.Num.Ary_Diamond.Length; i++)
				UI3D.Gold.Num.Ary_Diamond[i].Hide();

			UI3D.Gold.Img.Header_iOS.Hide();

			// These labels must stay in step with the switch in P_Click_Buy, which charges 6, 12
			// and 20 for buttons 0, 1 and 2.
			UI3D.Gold.Num.Ary_Price[ 0 ].setValue( 6 );
			UI3D.Gold.Num.Ary_Price[ 1 ].setValue( 12 );
			UI3D.Gold.Num.Ary_Price[ 2 ].setValue( 20 );

			// All three labels start visible; P_Check_Double then hides each one whose FCD_Gold
			// flag is nonzero.
			UI3D.Gold.Num.Multi_1.setValue( "x2" );
			UI3D.Gold.Num.Multi_2.setValue( "x2" );
			UI3D.Gold.Num.Multi_3.setValue( "x2" );

			//--------------------
			// Buy 
			//--------------------
			for( int i = 0; i < UI3D.Gold.Btn.Ary_Buy.Length; ++i )
			{
				// E_Check gates every click, so no buy starts while UIEV_PurchG or UIEV_BuyD
				// reports active.
				UI3D.Gold.Btn.Ary_Buy[ i ].E_Click = E_Click_Buy;
				UI3D.Gold.Btn.Ary_Buy[ i ].E_Check = E_Check;
			}

			//--------------------
			// Check Double
			//--------------------
			P_Check_Double();

			//--------------------
			// VIP
			//--------------------
			if( null != UI3D.Gold.Btn.Vip )
				UI3D.Gold.Btn.Vip.Hide();

		}
		//----------------------------------------------------------------------
		static void P_Check_Double ()
		{
			bool isDouble;

			int index = 0;
			// For button i, a nonzero FCD_Gold_(i+1) sets isDouble, which hides that button's
			// three font images, its Ary_Double row and its multiplier label. A zero flag sets
			// those back to visible, but the font images are never shown again here. Any index
			// past 2 counts as not double.
			for( int i = 0; i < UI3D.Gold.Btn.Ary_Buy.Length; ++i )
			{
				switch( i )
				{
				// Example: FCD_Gold_1 = 5 gives isDouble true, so the three Font_But_01 images are
				// hidden, and Ary_Double[0] and Multi_1 get Disp false below.
				case 0: isDouble = 0 != Player_FENRATRA.me.Data.FCD_Gold_1; if( isDouble ) { index++; for( int j = 0; j < 3; ++j ) UI3D.Gold.Img.Font_But_01[ j ].Hide(); } break;
				case 1: isDouble = 0 != Player_FENRATRA.me.Data.FCD_Gold_2; if( isDouble ) { index++; for( int j = 0; j < 3; ++j ) UI3D.Gold.Img.Font_But_02[ j ].Hide(); } break;
				case 2: isDouble = 0 != Player_FENRATRA.me.Data.FCD_Gold_3; if( isDouble ) { index++; for( int j = 0; j < 3; ++j ) UI3D.Gold.Img.Font_But_03[ j ].Hide(); } break;
				default : isDouble = false; break;
				}

				// Null rows are skipped; each non-null row must hold at least three images.
				if( null != UI3D.Gold.Img.Ary_Double[ i ] )
					for( int j = 0; j < 3; ++j ) UI3D.Gold.Img.Ary_Double[ i ][ j ].Disp = !isDouble;

				switch( i )
				{
					case 0 : UI3D.Gold.Num.Multi_1.Disp = !isDouble; break;
					case 1 : UI3D.Gold.Num.Multi_2.Disp = !isDouble; break;
					case 2 : UI3D.Gold.Num.Multi_3.Disp = !isDouble; break;
				}
			}
		}
		//----------------------------------------------------------------------
		static bool E_Check( Clickable p_tgt )
		{
			if( UIEV_PurchG.isActive )
				return false;
			if( UIEV_BuyD.isActive )
				return false;

			return true;
		}
		//----------------------------------------------------------------------
		static void E_Click_Buy( Clickable p_tgt )
		{
			// The button's Index selects the pack; P_Click_Buy ignores any index outside 0 to 2.
			P_Click_Buy( p_tgt.Index );
		}
		//----------------------------------------------------------------------
		static void P_Click_Exchange( int p_idx )
		{
		}
		//----------------------------------------------------------------------
		public static void P_Callback_Exchange( int p_idx )
		{
		}
		//----------------------------------------------------------------------
		static void P_Click_Buy( int p_idx )
		{
			int iPrice;
			// An unknown index returns before any payment dialog opens.
			switch( p_idx )
			{
			case 0: iPrice = 6; break;
			case 1: iPrice = 12; break;
			case 2: iPrice = 20; break;
			default : return;
			}

			// The recharge id and price go to UIEV_PurchG. Its callback reports success, a count
			// that is not used here, and whether the 360 path applies. Only a successful result
			// starts a platform payment.
			UIEV_PurchG.Run( AndroidStatic.getRecharge_Gold( p_idx ), iPrice, ( bool p_ok, int p_cnt, bool is360 ) =>
			{
				if( !p_ok )
					return;

				if ( is360 ) 
				{
					P_Buy360( p_idx );
				} 
				else 
				{
					P_Buy( p_idx );
				}
			} );
		}
		/// <summary>
		/// Both pay helpers reset goldBuyType to BuyType.Defaute before paying and pass the pack
		/// index as "0", "1" or "2"; any other index does nothing.
		/// </summary>
		static void P_Buy360 ( int p_idx )
		{
			AndroidStatic.goldBuyType = AndroidStatic.BuyType.Defaute;
			switch (p_idx) {
			case 0:
				Debug_FENRATRA.Log( "buy 6" );
				AndroidStatic.AndroidPay360 ( "0" );
				break;

			case 1:
				Debug_FENRATRA.Log( "buy 12" );
				AndroidStatic.AndroidPay360 ( "1" );
				break;

			case 2:
				Debug_FENRATRA.Log( "buy 20" );
				AndroidStatic.AndroidPay360 ( "2" );
				break;

			default:
				break;
			}
		}

		static void P_Buy ( int p_idx )
		{
			AndroidStatic.goldBuyType = AndroidStatic.BuyType.Defaute;
			switch (p_idx) {
			case 0:
				Debug_FENRATRA.Log( "buy 6" );
				AndroidStatic.AndroidPay ( "0" );
				break;

			case 1:
				Debug_FENRATRA.Log( "buy 12" );
				AndroidStatic.AndroidPay ( "1" );
				break;

			case 2:
				Debug_FENRATRA.Log( "buy 20" );
				AndroidStatic.AndroidPay ( "2" );
				break;

			default:
				break;
			}
		}
		public static void GoldPayCallback ()
		{
			// A pending Msg is queued and cleared so it shows only once, and P_Exit waits until
			// the message sequence finishes; with no Msg the screen exits at once.
			if( null != Msg )
			{
				Message_FENRATRA.Add( Msg );
				Msg = null;
				Message_FENRATRA.Run( ( int p_cnt ) => { P_Exit(); } );
			}
			else
				P_Exit();
		}
		/// <summary>
		/// A failed payment shows no message and exits directly.
		/// </summary>
		public static void GoldPayFailedCallback ()
		{
			P_Exit();
		}
		//----------------------------------------------------------------------
		static void P_Exit ()
		{
			// Rechecks the double flags so the labels match the current FCD_Gold values, then
			// hides the screen and restores the previous step.
			P_Check_Double();
			P_Cleanup();
			
			Main_FENRATRA.Step = Step_Back;
		}
		//----------------------------------------------------------------------
		static void E_Click_VIP( Clickable p_tgt )
		{
			Debug_FENRATRA.Log( "buy VIP" );
		}
		//----------------------------------------------------------------------
		static void P_Cleanup ()
		{
			UI3D.Gold.Hide();
		}

		//==============================
		// Method ( lead )
		//==============================
		public static void Back ()
		{
			// Unlike P_Exit, Back does not recheck the double flags.
			P_Cleanup();
			
			Main_FENRATRA.Step = Step_Back;
		}
		//----------------------------------------------------------------------
		public static void To_Chara ()
		{
			P_Cleanup();
			
			// These To_ methods only hide the screen and pass this screen's own Step_Back on to
			// the target screen; Main_FENRATRA.Step is left unchanged.
			UIEV_Chara.Step_Back = Step_Back;
		}
		public static void To_Diamond ()
		{
			P_Cleanup();
			
			UIEV_Diamond.Step_Back = Step_Back;
		}
		public static void To_Setup ()
		{
			P_Cleanup();
			
			UIEV_Setup.Step_Back = Step_Back;
		}
	}
}
