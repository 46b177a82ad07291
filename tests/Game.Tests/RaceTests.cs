using System.IO;
using FENRATRA;
using QUALARA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// A free race from the program's start: main screen -> quick race -> speed race, arena 1 -> item shop
	// -> the Game scene, its rule page, countdown, race, result and back, as a user types it in the host.
	public class RaceTests : HostSession
	{
		// a new player signs in, hires the first character and starts the quick race's speed race on arena 1
		static readonly string[] ToRule = With(ToHired, "click pag_main/btn31h_4", "click pag_quick/btn31h_next", "click pag_item/btn31h_next", "frames 100");

		// the rule page closed, then the countdown (5 s) to GO
		static readonly string[] ToMatch = With(ToRule, "click pag_rule-s/btn31h_confirm", "frames 200");

		[Fact]
		public void TheQuickRaceLoadsTheStageAndCountsDownToTheRace()
		{
			string[] cmds = With(ToRule, "screen", "mark1", "click pag_rule-s/btn31h_confirm", "frames 100", "screen", "mark2",
				"frames 100", "screen", "mark3");
			string text = Run(cmds);
			Assert.Contains("LoadLevel(Game)", text);
			Assert.Contains("npc npc_1: 3", text);
			// the user's car and the five AI cars of the sheet are on the grid, nothing moves before GO
			string rule = Between(text, null, "mark1");
			Assert.Contains("pag_rule-s: btn31h_confirm", rule);
			Assert.Equal("6", Shown(rule, "number_rank"));
			Assert.Equal("000", Shown(Between(text, "mark1", "mark2"), "number_speed"));
			Assert.Equal("00:00:00", Shown(Between(text, "mark1", "mark2"), "number_time"));
			string race = Between(text, "mark2", "mark3");
			Assert.NotEqual("000", Shown(race, "number_speed"));
			Assert.True(Seconds(Shown(race, "number_time")) > 0);
			Assert.DoesNotContain("Exception", text);
			// the race camera follows the user's car, its distance behind it
			File.Delete(m_Prefs);
			Assert.InRange((float)RunHere(nameof(CameraToCar), cmds), Camera_Game_FENRATRA.Distance - 0.1f, Camera_Game_FENRATRA.Distance + 0.1f);
		}

		static float CameraToCar()
		{
			return (GO_QUALARA.Find("/Cameras/CarCameraRig/Pivot/Camera_Main").position - CarMove_FENRATRA.User.transform.position).magnitude;
		}

		[Fact]
		public void TheCarSpeedsUpByItselfSteersIntoTheEdgeAndCountsItsLaps()
		{
			string text = Run(With(ToMatch, "frames 60", "screen", "mark1", "axis Horizontal 1", "frames 45", "screen", "mark2",
				"axis Horizontal 0", "frames 600", "screen", "mark3"));
			string before = Between(text, null, "mark1");
			int top = int.Parse(Shown(before, "number_speed"));
			Assert.True(top > 100);
			Assert.Equal("1/3", Shown(before, "number_round"));
			// steered into the edge: it shakes the phone and slows the car
			string edge = Between(text, "mark1", "mark2");
			Assert.Contains("StartShock", edge);
			Assert.True(int.Parse(Shown(edge, "number_speed")) < top);
			Assert.Equal("2/3", Shown(Between(text, "mark2", "mark3"), "number_round"));
		}

		[Fact]
		public void EscapeOrPauseOpensTheExitDialogThatStopsTheRace()
		{
			string text = Run(With(ToMatch, "frames 30", "screen", "mark1", "key Escape", "frames 90", "screen", "mark2",
				"click pag_exit/btn31h_no", "screen", "mark3", "click pag_game/btn_pause", "click pag_exit/btn31h_yes",
				"frames 150", "screen", "mark4"));
			string race = Between(text, null, "mark1");
			foreach (string number in new[] { "number_speed", "number_time", "number_round", "number_rank", "number_gold" })
			{
				Assert.NotNull(Shown(race, number));
			}
			Assert.Contains("pag_exit: btn31h_no btn31h_yes", Between(text, "mark1", "mark2"));
			// 4 s went by, the race's clock ran only for the second after No
			string resumed = Between(text, "mark2", "mark3");
			Assert.DoesNotContain("pag_exit:", resumed);
			float ran = Seconds(Shown(resumed, "number_time")) - Seconds(Shown(race, "number_time"));
			Assert.InRange(ran, 0.5f, 1.5f);
			string back = Between(text, "mark3", "mark4");
			Assert.Contains("pag_quick:", back);
			Assert.DoesNotContain("pag_game:", back);
		}

		[Fact]
		public void TheResultRatesTheRaceAndBackAddsTheGoldAndKeepsTheRecord()
		{
			string text = Run(With(ToMatch, "frames 1400", "screen", "mark1", "click pag_result/btn31h_1", "frames 150", "screen", "mark2"));
			// second behind the fast car of the five: two stars (limits 1, 2 and 3)
			Assert.Contains("Mode: 1, Rank: 2 <= 3: True", text);
			string result = Between(text, null, "mark1");
			Assert.Contains(" star_1 star_2", result);
			Assert.DoesNotContain("star_3", result);
			Assert.Equal("2", Shown(result, "number_rank"));
			Assert.Equal("150", Shown(result, "number_collect"));
			string elapsed = Shown(result, "number_elapsed");
			Assert.InRange(Seconds(elapsed), 30, 60);
			string back = Between(text, "mark1", "mark2");
			Assert.Contains("pag_quick:", back);
			Assert.Equal(elapsed, Shown(back, "number_record"));
			Assert.Equal("100150", Shown(back, "number_gold"));
			string save = File.ReadAllText(m_Prefs);
			Assert.Contains("<u_d_g>100150</u_d_g>", save);
			Assert.Contains("<r_f_11_rat>2</r_f_11_rat>", save);
			Assert.DoesNotContain("Exception", text);
		}

		[Fact]
		public void AgainReplaysTheSameRaceAndNextOpensTheNextArena()
		{
			string text = Run(With(ToMatch, "frames 1400", "click pag_result/btn31h_2", "frames 100", "screen", "mark1",
				"click pag_rule-s/btn31h_confirm", "frames 1600", "click pag_result/btn31h_3", "frames 150", "screen", "mark2"));
			string again = Between(text, null, "mark1");
			Assert.Contains("pag_rule-s: btn31h_confirm", again);
			Assert.Contains("npc npc_1: 3", again);
			Assert.DoesNotContain("pag_quick:", again);
			string next = Between(text, "mark1", "mark2");
			Assert.Contains("pag_quick:", next);
			Assert.Contains(" font_arena_1 ", next);
			Assert.Equal("100300", Shown(next, "number_gold"));
		}

		[Fact]
		public void EverySoundTheRacePlaysIsRegistered()
		{
			UnityEngine.Host.Reset();
			SoundMgr_FENRATRA.Load();
			foreach (string id in new[] { "standBy", "countDownTime", "go", "engineSound", "collision", "getCoin", "getBox", "boost",
				"missile", "shield", "stealth", "stealthThrough", "drift", "boostskid", "gamestun", "sightWarning", "fireWork",
				"winwing", "resulstar", "useItem" })
			{
				Assert.NotNull(GO_QUALARA.Find("/Sound/SE/" + id));
				Assert.NotNull(Resources.Load<AudioClip>(SE_FENRATRA.ResDir_SE + id));
			}
			// and the tutorial's
			foreach (string id in new[] { "uImenu", "game_Normal", "Freegame", "Shootgame", "piantou" })
			{
				Assert.NotNull(GO_QUALARA.Find("/Sound/BGM/" + id));
			}
		}
	}
}
