using System.IO;
using FENRATRA;
using QUALARA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The menu's jobs from the program's start: the host builds the Main scene, runs frames and
	// clicks by name, as a user types it (README's run command).
	public class MenuTests : HostSession
	{
		[Fact]
		public void ANewAccountGetsTheConfiguredGoldDiamondsAndItems()
		{
			Run("frames 90");
			string save = File.ReadAllText(m_Prefs);
			Assert.Contains("<u_a_c>1</u_a_c>", save);
			Assert.Contains("<u_d_g>100000</u_d_g>", save);
			Assert.Contains("<u_d_d>20</u_d_d>", save);
			Assert.Contains("<u_d_i_b>3</u_d_i_b>", save);
			Assert.Contains("<u_d_i_m>3</u_d_i_m>", save);
			Assert.Contains("<u_d_i_s>2</u_d_i_s>", save);
			Assert.Contains("<u_d_i_t>3</u_d_i_t>", save);
		}

		[Fact]
		public void TheTitleTouchGoesOnToTheTutorial()
		{
			string text = Run("frames 90", "screen", "mark1", "click pag_title/btn_touch", "screen", "mark2");
			Assert.Contains("pag_title: btn_touch", text.Substring(0, text.IndexOf("mark1")));
			string after = text.Substring(text.IndexOf("mark1"));
			Assert.DoesNotContain("pag_title:", after);
			Assert.Contains("pag_tutorial: btn_skip", after);
		}

		[Fact]
		public void TheFirstRunTutorialLeadsThroughHireStoryStageAndItemsToTheRace()
		{
			string text = Run("frames 90", "click pag_title/btn_touch", "click pag_main/btn31_upgrade",
				"click pag_employ/btn31h_buy", "frames 30", "click pag_main/btn_story", "click pag_story/btn_card_1",
				"click pag_stage/btn31h_next", "click pag_item/btn31h_next", "frames 120");
			Assert.Contains("Jump(game)", text);
			Assert.Contains("LoadLevel(Game)", text);
			// the scripted hire took place before the story could be opened
			Assert.True(text.IndexOf("EmployChara") < text.IndexOf("Arrow(story)"));
			Assert.True(text.IndexOf("EmployChara") > 0);
			// the first arrow, placed as the main page first opens, stands over the upgrade button that the step waits for
			File.Delete(m_Prefs);
			float[] arrow = (float[])RunHere(nameof(ArrowToUpgrade), "frames 90", "click pag_title/btn_touch");
			Assert.InRange(arrow[0], -1f, 1f);
			Assert.InRange(arrow[1], 0f, 150f);
		}

		// from the upgrade button's centre to the tutorial's arrow on the screen: x, y
		static float[] ArrowToUpgrade()
		{
			Vector3 d = UICore.Cam_UI.WorldToScreenPoint(UI3D.Tutorial.Img.Arrow.TF.position) - Player.Program.Centre(UI3D.Main.Btn.Upgrade.TF);
			return new[] { d.x, d.y };
		}

		[Fact]
		public void TheTutorialSkipEndsItAndOpensTheDailySignIn()
		{
			string text = Run(With(ToSignIn, "screen"));
			Assert.Contains("Skip()", text);
			Assert.Contains("pag_sign: btn31h_next", text);
		}

		[Fact]
		public void TheDailyBonusIsGivenOnceADayAndTheMainScreenShowsGoldAndDiamonds()
		{
			string first = Run(With(ToSignIn, "click pag_sign/btn31h_next", "frames 150", "screen"));
			Assert.Contains("number_gold=150000 number_jade=20", first);
			Assert.Contains("pag_main:", first);
			// a second start the same day reads the save back and gives nothing more
			string second = Run("frames 90", "click pag_title/btn_touch", "frames 90", "screen");
			Assert.DoesNotContain("pag_sign:", second);
			Assert.Contains("number_gold=150000 number_jade=20", second);
			Assert.Contains("pag_main:", second);
		}

		[Fact]
		public void BackAndEscapeAndTheExitDialog()
		{
			string text = Run(With(ToSignIn, "click pag_sign/btn31h_next", "frames 150",
				"click pag_topbar/btn_setup", "screen", "mark1",
				"click pag_topbar/btn_exit", "screen", "mark2",
				"key Escape", "frames 10", "screen", "mark3",
				"click pag_quit/btn31h_no", "screen", "mark4",
				"key Escape", "frames 10", "click pag_quit/btn31h_yes", "frames 30", "mark5"));
			int m1 = text.IndexOf("mark1"), m2 = text.IndexOf("mark2"), m3 = text.IndexOf("mark3"), m4 = text.IndexOf("mark4");
			Assert.Contains("pag_setup:", text.Substring(0, m1));
			Assert.DoesNotContain("pag_setup:", text.Substring(m1, m2 - m1));
			Assert.Contains("pag_main:", text.Substring(m1, m2 - m1));
			Assert.Contains("pag_quit: btn31h_no btn31h_yes", text.Substring(m2, m3 - m2));
			Assert.DoesNotContain("pag_quit:", text.Substring(m3, m4 - m3));
			Assert.Contains("pag_main:", text.Substring(m3, m4 - m3));
			// Yes quits: the host reads no further command
			Assert.DoesNotContain("mark5", text);
		}
	}
}
