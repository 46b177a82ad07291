/*
 * Shows the stage picker for Stage_FENRATRA.SelectedChapter and keeps it in step with
 * SelectedStage: each arrow click moves the stage and calls P_Update, which reads that stage's
 * StoryData through UIEV_Story.getStoryData and redraws the page. Framemove, called each frame,
 * swings the two arrows around the positions captured in Init. Next either proceeds at once or,
 * when the lock image is up, opens UIEV_Unlock and proceeds only on a successful purchase.
 * Proceeding stores the story row, arena and mode for the race and switches to the item step.
 * P_Cleanup runs on every way out and frees the loaded arena texture.
 */
using UnityEngine;
using QUALARA;
using static QUALARA.UICore;

namespace FENRATRA{
	// The stages of the selected chapter (sheet story): the arrows change the stage, the screen shows its arena,
	// mode, target, what each rating needs (limit_*: seconds in time attack, else places) and gives (bonus_*),
	// and the best record. Next goes on to the items before the race; a locked stage offers the unlock.
	public class UIEV_Stage {
		/// <summary>
		/// Rest positions of the arrows, read after P_Update has laid out the page; Framemove
		/// offsets from these, not from the current position, so the swing does not drift.
		/// </summary>
		private static Vector3 m_LeftPos;
		private static Vector3 m_RightPos;
		/// <summary>
		/// The arena preview loaded by P_Update; destroyed in P_Cleanup.
		/// </summary>
		private static Texture2D m_T2D_Arena = null;

		public static void Init() {
			GRT_UI_FENRATRA.Overlay("select_1", "stage_2", false);

			UI3D.Stage.Btn.LeftArrow.E_Click = E_Click_LeftArrow;
			UI3D.Stage.Btn.RightArrow.E_Click = E_Click_RightArrow;
			UI3D.Stage.Btn.Next.E_Click = E_Click_Next;
			UI3D.Stage.Btn.LeftArrow.E_Check = E_Check;
			UI3D.Stage.Btn.RightArrow.E_Check = E_Check;
			UI3D.Stage.Btn.Next.E_Check = E_Check;

			P_Update();
			Main_FENRATRA.arrowPage = Main_FENRATRA.PageArrow.Stage;
			m_LeftPos = UI3D.Stage.Btn.LeftArrow.TF.position;
			m_RightPos = UI3D.Stage.Btn.RightArrow.TF.position;
		}

		// The arrows swing.
		public static void Framemove() {
			if (Tutorial_FENRATRA.isTutorial) { return; }
			// The sine keeps the offset within plus or minus Distance times Scale.y, e.g. Distance
			// 10 with Scale.y 1 moves each arrow up to 10 units; the right arrow takes -ofs and
			// the left +ofs, so they close in and spread apart together.
			float v_ofs = Mathf.Sin(Time.realtimeSinceStartup * TutorialScript_FENRATRA.Config.Arrow.Speed) * UICore.Scale.y * TutorialScript_FENRATRA.Config.Arrow.Distance;
			Vector3 v_right = m_RightPos;
			Vector3 v_left = m_LeftPos;
			v_right.x -= v_ofs;
			v_left.x += v_ofs;
			UI3D.Stage.Btn.RightArrow.TF.position = v_right;
			UI3D.Stage.Btn.LeftArrow.TF.position = v_left;
		}

		private static bool E_Check(Clickable p_tgt) {
			// All three buttons do nothing while the unlock offer is open.
			return !UIEV_Unlock.isActive;
		}

		private static void E_Click_LeftArrow(Clickable p_tgt) {
			// Stage 0 is the first; there is no wrap to the last stage.
			if (0 >= Stage_FENRATRA.SelectedStage) return;
			Stage_FENRATRA.SelectedStage--;
			P_Update();
		}

		private static void E_Click_RightArrow(Clickable p_tgt) {
			// The right arrow stops at the first stage number that isValidStage rejects.
			if (!Stage_FENRATRA.isValidStage(Stage_FENRATRA.SelectedStage + 1)) return;
			Stage_FENRATRA.SelectedStage++;
			P_Update();
		}

		private static void E_Click_Next(Clickable p_tgt) {
			// The lock image doubles as the lock flag: P_Update shows it exactly when the stage is
			// not unlocked.
			if (UI3D.Stage.Img.Lock.Disp) {
				// Closing the offer or a failed purchase leaves the player on this page.
				UIEV_Unlock.E_End_Once = delegate(bool p_ok) {
					if (p_ok) {
						P_Next();
					}
				};
				UIEV_Unlock.Init(false);
			} else {
				P_Next();
			}
		}

		private static void P_Next() {
			Value_Story_FENRATRA.StoryData v_data;
			UIEV_Story.getStoryData(out v_data);
			Value_FENRATRA.Story.Current = v_data;
			Arena_FENRATRA.Current = v_data.Arena;
			Game_FENRATRA.GameType = Game_FENRATRA.PlayType.Story;
			Game_FENRATRA.GameMode = (Game_FENRATRA.PlayMode)v_data.Mode;
			// The item page gets the chapter as is and the stage 1-based, e.g. stage index 2
			// becomes level 3.
			UIEV_Item.tdChapter = Stage_FENRATRA.SelectedChapter;
			UIEV_Item.tdLevel = Stage_FENRATRA.SelectedStage + 1;

			P_Cleanup();
			// The item page's back step returns here.
			UIEV_Item.Step_Back = Main_FENRATRA.MainStep.Stage_Enter;
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Item_Enter;
		}

		private static void P_Update() {
			int v_chapter = Stage_FENRATRA.SelectedChapter;
			int v_stage = Stage_FENRATRA.SelectedStage;
			Value_Story_FENRATRA.StoryData v_data;
			UIEV_Story.getStoryData(out v_data);

			UICore.dispArrow(UI3D.Stage.Btn.LeftArrow, UI3D.Stage.Btn.RightArrow, v_stage, 0, Value_FENRATRA.Story.calcStageCount(v_chapter));

			// The arena number is padded to two digits, e.g. arena 5 loads the path ending in
			// arena/05; the previous texture is passed to the loader along with the path.
			m_T2D_Arena = T2D_QUALARA.Load_fromResources_inPkg("FENRATRA/UI/image2/arena/" + v_data.Arena.ToString("D2"), m_T2D_Arena);
			UI3D.Stage.Img.Preview.Fui.Mtrl.mainTexture = m_T2D_Arena;

			for (int i = 0; i < UI3D.Stage.Img.Ary_ChapterName.Length; i++) {
				// Chapters count from 1 and the image array from 0, so chapter 2 shows image 1;
				// the mode images below follow the same rule.
				UI3D.Stage.Img.Ary_ChapterName[i].Disp = i == v_chapter - 1;
			}
			for (int i = 0; i < UI3D.Stage.Img.Ary_Mode.Length; i++) {
				UI3D.Stage.Img.Ary_Mode[i].Disp = i == v_data.Mode - 1;
			}
			UI3D.Stage.Num.StageNo.setValue(v_stage + 1);
			UI3D.Stage.Num.Medal.setValue(Player_FENRATRA.me.Data.Medal);

			// Target: a time in time attack, else a place (min 1: first, else top 3).
			bool v_timed = (int)Game_FENRATRA.PlayMode.TimeAttack == v_data.Mode;
			UI3D.Stage.Img.Term_1st.Disp = !v_timed && 1 == v_data.Min;
			UI3D.Stage.Img.Term_3st.Disp = !v_timed && 1 != v_data.Min;
			UI3D.Stage.Img.Term_Time.Disp = v_timed;
			UI3D.Stage.Num.Term_Time.Disp = v_timed;
			// Set even when hidden, reading Min as a time.
			UI3D.Stage.Num.Term_Time.setValue(String_QUALARA.Format_MS(v_data.Min));

			// The 3 ratings: the time or the place they need, and their gold.
			int[] v_bonus = { v_data.Bonus_1st, v_data.Bonus_2st, v_data.Bonus_3st };
			// Both arrays run from the top rating down, so index 0 pairs Limit_1st with Bonus_1st;
			// in time attack the limit shows as a time, otherwise as a place where only the
			// matching Rank1, Rank2 or Rank3 image shows.
			int[] v_limit = { v_data.Limit_1st, v_data.Limit_2st, v_data.Limit_3st };
			for (int i = 0; i < UI3D.Page_Stage.Count_Rank; i++) {
				UI3D.Stage.Num.Ary_Time[i].Disp = v_timed;
				UI3D.Stage.Num.Ary_Time[i].setValue(String_QUALARA.Format_MS(v_limit[i]));
				UI3D.Stage.Img.Ary_Rank[i].Disp = !v_timed;
				UI3D.Stage.Img.Ary_Rank1[i].Disp = !v_timed && 1 == v_limit[i];
				UI3D.Stage.Img.Ary_Rank2[i].Disp = !v_timed && 2 == v_limit[i];
				UI3D.Stage.Img.Ary_Rank3[i].Disp = !v_timed && 3 == v_limit[i];
				UI3D.Stage.Num.Ary_Rank[i].setValue(v_bonus[i]);
			}

			// Record.
			int v_rating = 0;
			string v_time = "--:--:--";
			// Records use the story sheet key, chapter * 10 + stage index: chapter 2, stage index
			// 3 is 23.
			Record_FENRATRA v_rec = Player_FENRATRA.me.Record.Find(v_chapter * 10 + v_stage);
			if (null != v_rec) {
				v_rating = v_rec.Rating;
				// With no record, or a best time of 0, the placeholder text stays.
				if (0 < v_rec.BestTime) {
					v_time = String_QUALARA.Format_MS(v_rec.BestTime);
				}
			}
			UI3D.Stage.Num.Record.setValue(v_time);
			for (int i = 0; i < UI3D.Stage.Img.Ary_Star_On.Length; i++) {
				// A rating of 2 lights stars 0 and 1 and turns the rest off.
				UI3D.Stage.Img.Ary_Star_On[i].Disp = v_rating > i;
				UI3D.Stage.Img.Ary_Star_Off[i].Disp = v_rating <= i;
			}

			UI3D.Stage.Img.Lock.Disp = !Player_FENRATRA.me.Record.Stage_isUnlocked(v_chapter, v_stage);
		}

		private static void P_Cleanup() {
			// The material lets go of the texture before it is destroyed, and the field is reset
			// so the next P_Update starts loading from null.
			UI3D.Stage.Img.Preview.Fui.Mtrl.mainTexture = null;
			GO_QUALARA.Destroy(m_T2D_Arena);
			m_T2D_Arena = null;

			Main_FENRATRA.arrowPage = Main_FENRATRA.PageArrow.Unkown;
			UI3D.Stage.Hide();
			UI3D.Stage.Btn.Next.E_Click = null;
		}

		public static void Back() {
			P_Cleanup();
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Story_Enter;
		}

		public static void To_Chara() {
			// The To_* methods only clean up and record this page as the target's back step; they
			// don't change Main_FENRATRA.Step themselves.
			P_Cleanup();
			UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Stage_Enter;
		}

		public static void To_Diamond() {
			P_Cleanup();
			UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Stage_Enter;
		}

		public static void To_Gold() {
			P_Cleanup();
			UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Stage_Enter;
		}

		public static void To_Setup() {
			P_Cleanup();
			UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Stage_Enter;
		}
	}
}
