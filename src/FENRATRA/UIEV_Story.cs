/*
 * Builds the chapter page card by card: for chapter i+1 it reads the unlock state, the number of
 * stages in the story sheet, the player's progress and the clear bonus, pays that bonus once when
 * all stages are won, and sets the card's images and numbers. Bonus messages queued during the
 * loop run together afterwards, with the gold display refreshed first. A click on a locked card
 * shows that chapter's need message; on an open card it selects the chapter and its furthest
 * unlocked stage and moves to the stage step. getStoryData is the lookup the stage page uses for
 * the selected stage.
 */
using UnityEngine;
using static QUALARA.UICore;

namespace FENRATRA{
	// The story mode's chapters: card N is chapter N (1..4), open once the previous chapter's versus race is won.
	// Each card shows the stages won, the clear bonus (sheet story_clear), which is given once when all its
	// stages are won. A card goes on to the chapter's stages.
	public class UIEV_Story {
		public static void Init() {
			GRT_UI_FENRATRA.Overlay("select_1", "chapter_2", false);
			Game_FENRATRA.GameType = Game_FENRATRA.PlayType.Story;

			PlayerRecord_FENRATRA v_rec = Player_FENRATRA.me.Record;
			for (int i = 0; i < UI3D.Page_Story.Count_Card; i++) {
				int v_chapter = i + 1;
				// Chapter_isUnlocked takes the card index, the other lookups take the chapter
				// number.
				bool v_unlocked = v_rec.Chapter_isUnlocked(i);
				int v_cnt = Value_FENRATRA.Story.calcStageCount(v_chapter);
				int v_prg = v_rec.Chapter_getProgress(v_chapter);
				// A chapter with no rows in the sheet never counts as cleared, even at progress
				// 0/0.
				bool v_cleared = 0 < v_cnt && v_prg >= v_cnt;
				int v_bonus = 0;
				// Without a story_clear row the bonus is 0, both paid and shown.
				if (Value_FENRATRA.StoryClear.Dict_Data.ContainsKey(v_chapter)) {
					v_bonus = Value_FENRATRA.StoryClear.Dict_Data[v_chapter].Bonus;
				}

				// Clear bonus.
				if (v_cleared && 0 >= Player_FENRATRA.me.Data.IA_ChapterClearBonus.Get(v_chapter)) {
					// The flag is set in the same step as the gold is added, so entering the page
					// again does not pay twice.
					Player_FENRATRA.me.Data.IA_ChapterClearBonus.Set(v_chapter, 1);
					Player_FENRATRA.me.Data.Gold += v_bonus;
					Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Obtain, new object[] { MessageBonusType_FENRATRA.Gold, v_bonus }));
				}

				UI3D.Story.Img.Ary_Lock[i].Disp = !v_unlocked;
				UI3D.Story.Img.Ary_Flash[i].Disp = v_unlocked && !v_cleared;
				UI3D.Story.Img.Ary_Cleared[i].Disp = v_cleared;
				// Read after the flag may have been set above, so a bonus paid on this visit shows
				// as received at once.
				UI3D.Story.Img.Ary_Received[i].Disp = 0 < Player_FENRATRA.me.Data.IA_ChapterClearBonus.Get(v_chapter);
				UI3D.Story.Num.Ary_Prgs[i].setValue(v_prg + "/" + v_cnt);
				UI3D.Story.Num.Ary_Bonus[i].setValue(v_bonus);
				UI3D.Story.Img.AryFontGold[i].Show();
				UI3D.Story.Num.Ary_Medal[i].Hide();
				UI3D.Story.Img.AryFontMedal[i].Hide();

				UI3D.Story.Btn.Ary_Card[i].E_Click = E_Click_Card;
			}
			if (null != Message_FENRATRA.Peek()) {
				Player_FENRATRA.updateGoldAndJade();
				Message_FENRATRA.Run(null);
			}
		}

		// The data of the selected stage.
		public static bool getStoryData(out Value_Story_FENRATRA.StoryData p_val) {
			// The key is SelectedChapter * 10 + SelectedStage, e.g. chapter 3, stage index 1 reads
			// row 31; returns false when the sheet has no such row.
			return Value_FENRATRA.Story.Dict_Data.TryGetValue(Stage_FENRATRA.SelectedChapter * 10 + Stage_FENRATRA.SelectedStage, out p_val);
		}

		private static void E_Click_Card(Clickable p_tgt) {
			int v_idx = p_tgt.Index;
			if (!Player_FENRATRA.me.Record.Chapter_isUnlocked(v_idx)) {
				// The need messages follow each other in the enum, so card 2 shows NeedChapter1 +
				// 2.
				MessageS_FENRATRA.Add(new MessageData_FENRATRA((MessageDescrip_FENRATRA)((int)MessageDescrip_FENRATRA.NeedChapter1 + v_idx)));
				MessageS_FENRATRA.Run(null);
				return;
			}
			int v_chapter = v_idx + 1;
			int v_max = Player_FENRATRA.me.Record.Stage_getMaxUnlocked(v_chapter);
			Stage_FENRATRA.SelectedChapter = v_chapter;
			// Starts on the last unlocked stage: a max of 3 selects stage index 2, and 0 falls
			// back to stage 0.
			Stage_FENRATRA.SelectedStage = 0 < v_max ? v_max - 1 : 0;
			P_Cleanup();
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Stage_Enter;
		}

		private static void P_Cleanup() {
			UI3D.Story.Hide();
			for (int i = 0; i < UI3D.Page_Story.Count_Card; i++) {
				UI3D.Story.Btn.Ary_Card[i].E_Click = null;
			}
		}

		public static void Back() {
			P_Cleanup();
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Main_Enter;
		}

		public static void To_Chara() {
			P_Cleanup();
			UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Story_Enter;
		}

		public static void To_Diamond() {
			P_Cleanup();
			UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Story_Enter;
		}

		public static void To_Gold() {
			P_Cleanup();
			UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Story_Enter;
		}

		public static void To_Setup() {
			P_Cleanup();
			UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Story_Enter;
		}
	}
}
