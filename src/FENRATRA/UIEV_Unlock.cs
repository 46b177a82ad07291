/*
 * Shows the purchase page, in its in-game or main-screen variant, and starts the billing request
 * on Buy. The billing side answers through UnlockCallback or UnlockFailedCallback; success stores
 * the purchase in the prefs and unlocks free and story play. Every way out goes through P_End,
 * which hides the page and ends the fade if the page is still up, then fires the caller's
 * E_End_Once once.
 */
using UnityEngine;
using static QUALARA.UICore;

namespace FENRATRA{
	// The "unlock everything" offer (pay code UnlockAll): buying it unlocks every arena, stage and mode for good.
	// The billing answers through UnlockCallback / UnlockFailedCallback; E_End_Once then gets the result.
	public class UIEV_Unlock {
		public delegate void D_End(bool p_ok);
		/// <summary>
		/// A caller sets this before Init; while it is set, isActive is true, which UIEV_Stage uses
		/// to block its buttons.
		/// </summary>
		public static D_End E_End_Once = null;

		public static bool isActive {
			get { return null != E_End_Once; }
		}

		// 1: everything is unlocked.
		public static int mUnLockBool {
			get { return Perfs_FENRATRA.GetInt(Perfs_FENRATRA.Key_User_BuyUnlock); }
		}

		public static void Init(bool p_game) {
			if (p_game) {
				UI3D.Unlock = UI3D.Unlock_inGame;
			} else {
				UI3D.Unlock = UI3D.Unlock_inMain;
			}
			UI3D.Unlock.Show();
			UI3D.Unlock.Img.Descrip_Android.Show();
			UI3D.Unlock.Img.Descrip_iOS.Hide();
			UI3D.Unlock.Btn.Pay_360.Hide();
			UI3D.Unlock.Btn.Buy.SeType = SE_Type.DefaultDone;
			UI3D.Unlock.Btn.Buy.E_Click = E_Click_Buy;
			UI3D.Unlock.Btn.Close.E_Click = E_Click_Close;
			UIEV_FX.Fade_Fixed(0.5f);
		}

		private static void E_Click_Buy(Clickable p_tgt) {
			AndroidStatic.AndroidPay(((int)AdBuyInfo_FENRATRA.PayCode.UnlockAll).ToString());
		}

		private static void E_Click_Close(Clickable p_tgt) {
			P_End(false);
		}

		public static void UnlockCallback() {
			Perfs_FENRATRA.SetInt(Perfs_FENRATRA.Key_User_BuyUnlock, 1);
			Player_FENRATRA.me.Data.Unlock_Free = 1;
			Player_FENRATRA.me.Data.Unlock_Story = 1;
			P_End(true);
		}

		public static void UnlockFailedCallback() {
			P_End(false);
		}

		private static void P_End(bool p_ok) {
			if (null != UI3D.Unlock && UI3D.Unlock.Disp) {
				UI3D.Unlock.Hide();
				UIEV_FX.Fade_End();
			}
			if (null != E_End_Once) {
				// Cleared before the call, so a callback that sets a new one keeps it.
				D_End v_cb = E_End_Once;
				E_End_Once = null;
				v_cb(p_ok);
			}
		}
	}
}
