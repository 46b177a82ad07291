using UnityEngine;
using static QUALARA.UICore;

namespace FENRATRA{
	// The daily sign-in screen: the 5 days' rewards (given, today's, to come); the sign button takes today's reward
	// once (Login_Continuous_FENRATRA.Check), shows it, then goes on to the main screen.
	public class UIEV_Sign {
		// The sign-in screen is up (the top bar keeps its back button hidden).
		public static bool isShowSign { get; set; }

		// Today's reward was the character AnEar (no gold).
		public static int mSignAnEar = 0;

		public static void Init() {
			GRT_UI_FENRATRA.Overlay("sign", false);
			UI3D.Sign.Show();

			int v_today = Player_FENRATRA.me.Data.ContinuousLoginTimes;
			// Days count from 1: 7 logins with Max 5 give index 4, the last day; 1 gives index 0;
			// 0 gives -1, so every day shows as to come.
			if (v_today > Login_Continuous_FENRATRA.Max) v_today = Login_Continuous_FENRATRA.Max;
			v_today--;
			for (int i = 0; i < UI3D.Page_Sign.Count_Day; i++) {
				// top: given, center: today, bottom: to come.
				UI3D.Sign.Img.Ary_Top_A[i].Disp = i < v_today;
				UI3D.Sign.Img.Ary_Top_B[i].Disp = i < v_today;
				UI3D.Sign.Img.Ary_Top_C[i].Disp = i < v_today;
				UI3D.Sign.Img.Ary_Center_A[i].Disp = i == v_today;
				UI3D.Sign.Img.Ary_Center_C[i].Disp = i == v_today;
				UI3D.Sign.Img.Ary_Bottom_A[i].Disp = i > v_today;
				UI3D.Sign.Img.Ary_Bottom_C[i].Disp = i > v_today;
				UI3D.Sign.Num.Ary_Gold[i].setValue(GameCfg_FENRATRA.LoginBonus.Continuous.Ary_Bonus_Gold[i]);
				UI3D.Sign.Num.Ary_Item[i].setValue("x" + GameCfg_FENRATRA.LoginBonus.Continuous.Ary_Bonus_Item[i]);
			}

			// Day 2 gives the character AnEar while it is not hired, else gold.
			bool v_anear = !Player_FENRATRA.me.Role[2].Usable;
			UI3D.Sign.Img.MouseDesc_1.Disp = v_anear;
			UI3D.Sign.Img.MouseDesc_2.Disp = v_anear;
			UI3D.Sign.Img.MousePhoto.Disp = v_anear;
			UI3D.Sign.Img.GoldDesc.Disp = !v_anear;
			UI3D.Sign.Img.GoldIcon.Disp = !v_anear;
			// While AnEar is given, day 2's gold number is hidden, as that gold isn't paid.
			UI3D.Sign.Num.Ary_Gold[1].Disp = !v_anear;

			UI3D.Sign.Btn.Sign.SeType = SE_Type.DefaultDone;
			UI3D.Sign.Btn.Sign.E_Click = E_Click_Sign;
		}

		private static void E_Click_Sign(Clickable p_tgt) {
			// Cleared first so that a second tap can't take the reward twice.
			UI3D.Sign.Btn.Sign.E_Click = null;
			bool v_chase;
			bool v_bonus = Login_Continuous_FENRATRA.Check(out v_chase);
			// This marks the current login count as received, whether or not Check gave a reward.
			Player_FENRATRA.me.Data.ContinuousLoginReceived = Player_FENRATRA.me.Data.ContinuousLoginTimes;
			UI3D.Sign.Hide();
			if (v_bonus) {
				// With a reward, the main screen waits until the messages have run.
				Message_FENRATRA.Run(delegate(int p_cnt) { P_End(); });
			} else {
				P_End();
			}
		}

		private static void P_End() {
			isShowSign = false;
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Main_Enter;
		}
	}
}
