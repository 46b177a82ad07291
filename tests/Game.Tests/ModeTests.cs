using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	// The race's rules and modes from the program's start: story, time attack, knockout, versus, the
	// tutorial's race, opponents, traffic and collisions, as a user types them in the host.
	public class ModeTests : HostSession
	{
		[Fact]
		public void AStoryWinRatesTheStagePaysItsBonusAndOpensTheNextStageAVersusWonByRank()
		{
			string text = Run(With(ToStory, "frames 1100", "screen", "mark1", "frames 120", "click pag_result/btn31h_3", "frames 150",
				"screen", "mark2", "click pag_stage/btn31h_next", "click pag_item/btn31h_next", "frames 30", "tap 960 540", "frames 10",
				"tap 960 540", "frames 10", "tap 960 540", "frames 100", "click pag_rule-v/btn31h_confirm", "frames 1100", "mark3"));
			string result = Between(text, null, "mark1");
			Assert.Contains("Mode: 1, Rank: 1 <= 3: True", result);
			Assert.Contains(" star_1 star_2 star_3", result);
			Assert.Equal("20000", Shown(result, "number_item"));
			// Next: stage 2 is open and chosen; the stage's bonus and the coins were paid
			string next = Between(text, "mark1", "mark2");
			Assert.Equal("2", Shown(next, "number_stage_no"));
			Assert.Equal("120100", Shown(next, "number_gold"));
			// stage 2 is a versus: one opponent, won by finishing first
			Assert.Contains("Mode: 4, Rank: 1 <= 1: True", Between(text, "mark2", "mark3"));
			string save = File.ReadAllText(m_Prefs);
			Assert.Contains("<r_s_10_rat>3</r_s_10_rat>", save);
			Assert.Contains("<u_d_uls_1>1,1,0,0</u_d_uls_1>", save);
		}

		[Fact]
		public void ALostStoryRaceOpensNothing()
		{
			// along the road's edge the whole race: last of four
			string text = Run(With(ToStory, "frames 160", "axis Horizontal 1", "frames 1400", "screen", "mark1"));
			Assert.Contains("Mode: 1, Rank: 4 <= 3: False", text);
			Assert.Contains(" fbg21_fail ", Between(text, null, "mark1"));
			string save = File.ReadAllText(m_Prefs);
			Assert.Contains("<u_d_uls_1>0,0,0,0</u_d_uls_1>", save);
			Assert.DoesNotContain("r_s_10_", save);
			// and counts no win
			Assert.Contains("<u_d_w>0</u_d_w>", save);
		}

		[Fact]
		public void TimeAttackShowsItsLimitIsWonWithinItAndLostWhenItRunsOut()
		{
			string text = Run(With(ToQuick(2, "t"), "frames 1100", "screen", "mark1", "click pag_result/btn31h_2", "frames 100",
				"click pag_rule-t/btn31h_confirm", "frames 160", "axis Horizontal 1", "frames 800", "screen", "mark2", "frames 300", "screen", "mark3"));
			Assert.Equal("00:34:00", Shown(Between(text, null, "mark0"), "number_time"));
			Assert.Matches(new Regex("Mode: 2, Time-Used: 2[0-9] <= 34: True"), Between(text, "mark0", "mark1"));
			// along the edge: the last ten seconds are counted down, then the race is lost with laps left
			string late = Between(text, "mark1", "mark2");
			Assert.NotNull(Shown(late, "number_cd"));
			Assert.Contains(" fbg21_fail ", Between(text, "mark2", "mark3"));
		}

		[Fact]
		public void KnockoutTakesOutTheLastCarAtEachIntervalAndTheUserOutLoses()
		{
			string text = Run(With(ToQuick(3, "k"), "frames 600", "screen", "mark1", "frames 1400", "mark2",
				"click pag_result/btn31h_2", "frames 100", "click pag_rule-k/btn31h_confirm", "frames 160", "axis Horizontal 1",
				"frames 500", "mark3"));
			// 15 s to the first knockout, then 10 s more
			string first = Between(text, "mark0", "mark1");
			Assert.Single(Regex.Matches(first, "Knockout: car"));
			Assert.InRange(Seconds(Shown(first, "number_time")), 0.5f, 10f);
			// the five opponents' race: four knocked out, then the user, second behind the fast car, still within rank 3
			string race = Between(text, "mark0", "mark2");
			Assert.Equal(5, Regex.Matches(race, "Knockout: car").Count);
			Assert.Contains("Knockout: car 5", race);
			Assert.Contains("Mode: 3, Rank: 2 <= 3: True", race);
			// again, along the edge: the user is the first one out, and loses
			string again = Between(text, "mark2", "mark3");
			Assert.Equal("Knockout: car 5", Regex.Match(again, "Knockout: car [0-9]").Value);
			Assert.Contains("Mode: 3, Rank: 6 <= 3: False", again);
		}

		[Fact]
		public void TheTutorialsRaceWaitsForATouchAndAnItemEndsAfterALapAndTheTutorialEnds()
		{
			string text = Run("frames 90", "click pag_title/btn_touch", "click pag_main/btn31_upgrade", "click pag_employ/btn31h_buy",
				"frames 30", "click pag_main/btn_story", "click pag_story/btn_card_1", "click pag_stage/btn31h_next",
				"click pag_item/btn31h_next", "frames 200", "click pag_rule-v/btn31h_confirm", "frames 300", "screen", "mark1",
				"frames 60", "screen", "mark2", "tap 960 540", "frames 100", "screen", "mark3", "frames 60", "screen", "mark4",
				"click pag_game/btn21_item_4", "frames 30", "screen", "mark5", "frames 700", "screen", "mark6");
			// the race stops for the touch: its clock stands still until the tap
			string wait1 = Between(text, null, "mark1"), wait2 = Between(text, "mark1", "mark2");
			Assert.Equal(Shown(wait1, "number_time"), Shown(wait2, "number_time"));
			Assert.Contains("pag_tutorial: font_operate font_temp", wait1);
			// then for the boost, shown with the arrow, until it is used
			string item1 = Between(text, "mark2", "mark3"), item2 = Between(text, "mark3", "mark4");
			Assert.Contains("pag_tutorial: icon21_arrow", item2);
			Assert.Contains(" btn21_item_4 ", item2);
			Assert.Equal(Shown(item1, "number_time"), Shown(item2, "number_time"));
			Assert.Equal("0", Shown(Between(text, "mark4", "mark5"), "number_item_4"));
			// one lap, then back in the menu the tutorial ends and the daily sign-in comes
			string end = Between(text, "mark5", "mark6");
			Assert.Contains("Jump(startup)", end);
			Assert.Contains("End()", end);
			Assert.Contains("pag_sign:", end);
			string save = File.ReadAllText(m_Prefs);
			Assert.Contains("<u_t_e>1</u_t_e>", save);
			// the tutorial's items are its own
			Assert.Contains("<u_d_i_b>3</u_d_i_b>", save);
		}

		[Fact]
		public void TheOpponentsArePassedAsTheHudRankShowsAndTheFastOneFinishesAhead()
		{
			string[] cmds = With(ToQuick(1, "s"), "frames 120");
			for (int i = 0; i < 15; i++)
			{
				cmds = With(cmds, "frames 8", "screen");
			}
			string text = Run(With(cmds, "mark1", "frames 400", "screen", "mark2", "frames 1000", "mark3"));
			// from the back of the grid past the slow cars, the fast one still starting
			int[] ranks = Regex.Matches(Between(text, "mark0", "mark1"), " number_rank=([0-9])").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
			Assert.Equal(6, ranks.Max());
			Assert.Equal(1, ranks.Last());
			Assert.True(ranks.Distinct().Count() > 2);
			// the fast car (160 km/h against the user's 150) passes him and finishes ahead
			Assert.Equal("2", Shown(Between(text, "mark1", "mark2"), "number_rank"));
			Assert.Contains("Mode: 1, Rank: 2 <= 3: True", Between(text, "mark2", "mark3"));
		}

		[Fact]
		public void ACarOrTheTrafficAheadSlowsTheUserAndStealthPassesThrough()
		{
			string[] onCar = With(ToQuick(1, "s"), "frames 150", "axis Horizontal -1");
			string[] onNpc = With(ToQuick(1, "s"), "frames 290");
			string[] stealth = With(ToQuick(1, "s"), "frames 250", "click pag_game/btn21_item_1");
			for (int i = 0; i < 15; i++)
			{
				onCar = With(onCar, "frames 1", "screen");
				onNpc = With(onNpc, "frames 4", "screen");
				stealth = With(stealth, "frames 6", "screen");
			}
			// steered into the car ahead: a front hit, down to 0.4 of the top speed (150 km/h, shown x1.25)
			string car = Run(onCar);
			Assert.Contains("StartShock", car);
			int[] speeds = Regex.Matches(car.Substring(car.IndexOf("mark0")), " number_speed=([0-9]+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
			Assert.InRange(speeds.Min(), 75, 85);
			// the traffic car in the middle lane: down to 0.3 of the top speed (each session a new player)
			File.Delete(m_Prefs);
			string npc = Run(With(onNpc, "mark1", "frames 480", "screen", "mark2"));
			Assert.Contains("StartShock", npc);
			speeds = Regex.Matches(npc.Substring(npc.IndexOf("mark0")), " number_speed=([0-9]+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
			Assert.InRange(speeds.Min(), 56, 70);
			// once hit, it rises, falls back and drives on: not run into again on the next lap
			string lap2 = Between(npc, "mark1", "mark2");
			Assert.Equal("2/3", Shown(lap2, "number_round"));
			Assert.DoesNotContain("StartShock", lap2);
			// with stealth on, the user goes through it at a dash
			File.Delete(m_Prefs);
			string through = Run(stealth);
			Assert.DoesNotContain("StartShock", through);
			speeds = Regex.Matches(through.Substring(through.IndexOf("mark0")), " number_speed=([0-9]+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
			Assert.InRange(speeds.Min(), 187, 400);
			Assert.True(speeds.Max() > 187);
			Assert.Contains("<u_d_i_t>2</u_d_i_t>", File.ReadAllText(m_Prefs));
			// on arena 2 (the free arenas open in the save) an AI car hits the user's car from its right:
			// pushed to the left, it comes back and finishes the race
			File.Delete(m_Prefs);
			Run(ToHired);
			File.WriteAllText(m_Prefs, File.ReadAllText(m_Prefs).Replace("<u_d_u_f>0</u_d_u_f>", "<u_d_u_f>1</u_d_u_f>"));
			string pushed = Run("frames 90", "click pag_title/btn_touch", "frames 60", "click pag_main/btn31h_4", "click pag_quick/btn_arrow_right",
				"click pag_quick/btn31h_next", "click pag_item/btn31h_next", "frames 100", "click pag_rule-s/btn31h_confirm", "frames 200",
				"axis Horizontal 0.5", "frames 40", "axis Horizontal 0", "frames 1500", "screen");
			Assert.Contains("LoadLevel(Game) arena: 2", pushed);
			Assert.Contains("Mode: 1, Rank: ", pushed);
			Assert.Contains("pag_result:", pushed);
		}
	}
}
