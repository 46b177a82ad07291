/*
 * Runs a modal supply window that sells the single item type set in ItemType for Jade. Init shows
 * the matching item image, pauses the game with Time.timeScale 0 and parks the AI missile flag in
 * tempMissiled. Both the Buy and Close handlers write that flag back, and P_Cleanup unpauses the
 * game. Buy pays straight from Jade when the balance covers the price; otherwise it opens
 * UIEV_BuyD for the shortfall and buys only if that reports success. E_End_Once is a one-shot
 * result callback that P_Buy fires and then clears.
 */
using UnityEngine;

using FENRATRA;

namespace FENRATRA{
	public class UIEV_Supply{
		public delegate void D_End(bool p_ok);
		/// <summary>
		/// Set by the caller before Init. P_Buy invokes it once with the purchase result and resets
		/// it to null, and P_Buy does nothing at all while it is null.
		/// </summary>
		public static D_End E_End_Once;
		public static ItemType_FENRATRA ItemType;
		/// <summary>
		/// Holds CameraSpeciallyEffect.StartAIMissile while the window is open, so the flag is off
		/// during the pause and is written back as true on Buy or Close.
		/// </summary>
		static bool tempMissiled = false;
	
		static UIEV_BuyD.D_End ih;
		public static bool isActive = false;	// 異常復帰用
		
		public static void Init(){
			isActive = true;
			UI3D.Supply.Num.Jade.setValue( Player_FENRATRA.me.Data.Jade );

			UI3D.Supply.Btn.Buy.E_Click = E_Click_Buy;			
			UI3D.Supply.Btn.Close.E_Click = E_Click_Close;

			// Slots are indexed by the ItemType_FENRATRA value. Every image is hidden first, and
			// this loop shows only the slot equal to ItemType, and only when that type is None or
			// Missile.
			for( int i = 0 ; i < UI3D.Supply.Img.Ary_Item.Length ; i++ ){
				QUALARA.UICore.Image img = UI3D.Supply.Img.Ary_Item[i];
				img.Hide();
				if( ItemType == ItemType_FENRATRA.None || ItemType == ItemType_FENRATRA.Missile ){
					if( ItemType == (ItemType_FENRATRA)i )
						img.Show();	// 片方の表示
				}
			}
			if( ItemType == ItemType_FENRATRA.Stealth ){
				UI3D.Supply.Img.Ary_Item[(int)ItemType_FENRATRA.Stealth].Show();			// 念のため「ステルス」画像表示
			}
			else if( ItemType == ItemType_FENRATRA.Shield ){
				UI3D.Supply.Img.Ary_Item[(int)ItemType_FENRATRA.Shield].Show();			// 念のため「シールド」画像表示
			}
			UIEV_FX.Fade_Fixed( 0.5f );
			// Keeps the game paused until P_Cleanup sets the scale back to 1.
			Time.timeScale = 0;

			if( CameraSpeciallyEffect.StartAIMissile ){
				tempMissiled = true;
				CameraSpeciallyEffect.StartAIMissile = false;
			}
		}

		static void E_Click_Buy( QUALARA.UICore.Clickable p_tgt ){
			// Cleanup runs before the purchase, so the window is already closed and time has
			// resumed when the BuyD dialog opens.
			P_Cleanup();
			if( tempMissiled ){
				CameraSpeciallyEffect.StartAIMissile = tempMissiled;
				tempMissiled = false;
			}
			int CostTotal;
			if( P_checkMoney( out CostTotal ) )		P_Buy();
			else	UIEV_BuyD.Run( CostTotal - Player_FENRATRA.me.Data.Jade, true, delegate( bool p_ok, int p_cnt ) {
					if( !p_ok ){
						SoundMgr_FENRATRA.playSE("cancle");	return;
					}
					P_Buy();
				} );
		}

		static void E_Click_Close( QUALARA.UICore.Clickable p_tgt ){
			if( tempMissiled ){
				CameraSpeciallyEffect.StartAIMissile = tempMissiled;
				tempMissiled = false;
			}

			P_Cleanup();
		}	

		/// 所持ｼﾞｬｲﾙで購入できるかどうか
		static bool P_checkMoney( out int p_val ){
			// An item type without a case returns false with p_val left at 0.
			p_val = 0;
			switch( ItemType ){
			case ItemType_FENRATRA.Boost:   	 p_val = GameCfg_FENRATRA.Item_Cfg.Value.Boost;   	break;
			case ItemType_FENRATRA.Missile: 	 p_val = GameCfg_FENRATRA.Item_Cfg.Value.Missile;   	break;
			case ItemType_FENRATRA.Shield:  	 p_val = GameCfg_FENRATRA.Item_Cfg.Value.Shield;  	break;
			case ItemType_FENRATRA.Stealth: 	 p_val = GameCfg_FENRATRA.Item_Cfg.Value.Stealth; 	break;
			default: return false;
			}
			if( Player_FENRATRA.me.Data.Jade >= p_val )	return true;
			return false;
		}
		
		static void P_Buy(){
			int CostTotal;
			bool bOk = false;
			// When the balance is short, bOk stays false and the callback still fires, with false.
			if( null != E_End_Once ){
				if( P_checkMoney( out CostTotal ) ){
					switch( ItemType ){
					case ItemType_FENRATRA.Boost:
						Player_FENRATRA.me.Data.Jade -= GameCfg_FENRATRA.Item_Cfg.Value.Boost;
						Player_FENRATRA.me.Data.JadeSpend += GameCfg_FENRATRA.Item_Cfg.Value.Boost;
						// Each purchase adds 10 units and charges the configured price once.
						// JadeSpend accumulates the total paid.
						Player_FENRATRA.me.Boost.Count += 10;
						bOk = Player_FENRATRA.me.Boost.Count > 0;
						break;
						
					case ItemType_FENRATRA.Missile:
						Player_FENRATRA.me.Data.Jade -= GameCfg_FENRATRA.Item_Cfg.Value.Missile;
						Player_FENRATRA.me.Data.JadeSpend += GameCfg_FENRATRA.Item_Cfg.Value.Missile;
						Player_FENRATRA.me.Missile.Count += 10;
						bOk = Player_FENRATRA.me.Missile.Count > 0;
						break;
						
					case ItemType_FENRATRA.Shield:
						Player_FENRATRA.me.Data.Jade -= GameCfg_FENRATRA.Item_Cfg.Value.Shield;
						Player_FENRATRA.me.Data.JadeSpend += GameCfg_FENRATRA.Item_Cfg.Value.Shield;
						Player_FENRATRA.me.Shield.Count += 10;
						bOk = Player_FENRATRA.me.Shield.Count > 0;
						break;
						
					case ItemType_FENRATRA.Stealth:
						Player_FENRATRA.me.Data.Jade -= GameCfg_FENRATRA.Item_Cfg.Value.Stealth;
						Player_FENRATRA.me.Data.JadeSpend += GameCfg_FENRATRA.Item_Cfg.Value.Stealth;
						Player_FENRATRA.me.Stealth.Count += 10;
						bOk = Player_FENRATRA.me.Stealth.Count > 0;
						break;
					}
				}
				E_End_Once( bOk );
				E_End_Once = null;
			}
		}

		static void P_Cleanup(){
			isActive = false;

			UI3D.Supply.Hide();

			UIEV_FX.Fade_End();
			Time.timeScale = 1;
		}
	}
}
