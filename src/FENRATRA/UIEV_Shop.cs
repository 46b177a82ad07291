/*
 * Shows the gift shop page, gives each gift button its pack index and marks the packs already
 * bought. A click is allowed only while no gift offer is active, the pack is unbought and its
 * config entry is not disabled. The click opens that pack's offer page with E_End as its one-shot
 * end callback and remembers the pack in UIEV_Gift.Current. A successful end records the pack as
 * bought in IA_Gift, queues and runs its gift message, and refreshes the bought marks. Exit hides
 * the page and returns to Step_Back.
 */
using UnityEngine;
using static QUALARA.UICore;

namespace FENRATRA{
	// The gift shop (the chest button on the main screen): the 8 gift packs; a pack opens its offer (UIEV_PE*).
	// A bought pack (Data.IA_Gift) or one that the config disables (version/gift-disable) can't be taken again.
	public class UIEV_Shop {
		public static Main_FENRATRA.MainStep Step_Back { get; set; }

		public static void Init() {
			GRT_UI_FENRATRA.Overlay("gift", true);
			UI3D.Shop.Show();

			// Index is how the click and check handlers tell the packs apart; IA_Gift and the
			// Gifts config count packs from 1, so button 0 is pack 1.
			for (int i = 0; i < UI3D.Page_Shop.Count_Gift; i++) {
				UI3D.Shop.Btn.Ary_Bought_Spring[i].Hide();
				UI3D.Shop.Img.Ary_Bought_Spring[i].Hide();
				UI3D.Shop.Btn.Ary_Bought_Normal[i].Index = i;
				UI3D.Shop.Btn.Ary_Bought_Normal[i].E_Click = E_Click_Gift;
				UI3D.Shop.Btn.Ary_Bought_Normal[i].E_Check = E_Check_Gift;
			}
			UI3D.Shop.Img.Expire_Normal.Hide();
			UI3D.Shop.Img.Expire_Spring.Hide();
			UI3D.Shop.Img.Invalid_Spring.Hide();
			UI3D.Shop.Img.Invalid_spring3.Hide();
			// findGiftDisable takes the 1-based pack number, as in E_Check_Gift, so 3 and 7 belong
			// to the buttons at index 2 and 6.
			UI3D.Shop.Img.Invalid3.Disp = GameCfg_FENRATRA.Version.findGiftDisable(3);
			UI3D.Shop.Img.Invalid_Normal.Disp = GameCfg_FENRATRA.Version.findGiftDisable(7);

			UI3D.Shop.Btn.Exit.E_Click = E_Click_Exit;
			P_Update();
		}

		private static void P_Update() {
			for (int i = 0; i < UI3D.Page_Shop.Count_Gift; i++) {
				UI3D.Shop.Img.Ary_Bought_Normal[i].Disp = P_isBought(i);
			}
		}

		private static bool P_isBought(int p_idx) {
			// A value above 0 means bought; E_End stores 1.
			return Player_FENRATRA.me.Data.IA_Gift.Get(p_idx + 1) > 0;
		}

		private static bool E_Check_Gift(Clickable p_tgt) {
			if (UIEV_Main.P_isActive_Gift) return false;
			if (P_isBought(p_tgt.Index)) return false;
			return !GameCfg_FENRATRA.Version.findGiftDisable(p_tgt.Index + 1);
		}

		private static void E_Click_Gift(Clickable p_tgt) {
			int v_idx = p_tgt.Index;
			// Packs 2 and 7 share the PEY offer, which is told which index opened it; PEN and PES
			// also get the index, while the other offers get false and are not shown from here.
			switch (v_idx) {
			case 0:
				UI3D.PEN.Show();
				UIEV_PEN.E_End_Once = E_End;
				UIEV_PEN.Init(v_idx);
				break;
			case 1:
				UIEV_PEC.E_End_Once = E_End;
				UIEV_PEC.Init(false);
				break;
			case 2:
			case 7:
				UI3D.PEY.Show();
				UIEV_PEY.E_End_Once = E_End;
				UIEV_PEY.Init(v_idx);
				break;
			case 3:
				UIEV_PEI.E_End_Once = E_End;
				UIEV_PEI.Init(false);
				break;
			case 4:
				UIEV_PEB.E_End_Once = E_End;
				UIEV_PEB.Init(false);
				break;
			case 5:
				UI3D.PES.Show();
				UIEV_PES.E_End_Once = E_End;
				UIEV_PES.Init(v_idx);
				break;
			case 6:
				UIEV_PEU.E_End_Once = E_End;
				UIEV_PEU.Init(false);
				break;
			}
			// Set after the offer's Init; E_End reads Current to know which pack to mark when the
			// offer ends.
			UIEV_Gift.Current = v_idx;
			AndroidStatic.temp_data = GameCfg_FENRATRA.Gifts.Find(v_idx + 1);
		}

		private static void E_End(bool p_ok) {
			// A failed or closed offer, or a pack with no Gifts entry, leaves the pack unbought.
			if (!p_ok) return;
			MessageData_FENRATRA v_msg = GameCfg_FENRATRA.Gifts.Find(UIEV_Gift.Current + 1);
			if (null == v_msg) return;
			Player_FENRATRA.me.Data.IA_Gift.Set(UIEV_Gift.Current + 1, 1);
			Message_FENRATRA.Add(v_msg);
			Message_FENRATRA.Begin();
			P_Update();
		}

		private static void E_Click_Exit(Clickable p_tgt) {
			Back();
		}

		private static void P_Cleanup() {
			UI3D.Shop.Btn.Exit.E_Click = null;
			UI3D.Shop.Hide();
		}

		public static void Back() {
			P_Cleanup();
			Main_FENRATRA.Step = Step_Back;
		}
	}
}
