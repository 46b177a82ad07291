using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	// Pickups, items, the offers in a race, the chase and the raiders, from the program's start.
	public class ItemTests : HostSession
	{
		// story, chapter 1: stage 1 (speed race) and stage 2 (versus) won, the result of stage 2 on the screen
		static readonly string[] ToStage2Won = With(ToStory, "frames 1100", "frames 120", "click pag_result/btn31h_3", "frames 150",
			"click pag_stage/btn31h_next", "click pag_item/btn31h_next", "frames 30", "tap 960 540", "frames 10", "tap 960 540",
			"frames 10", "tap 960 540", "frames 100", "click pag_rule-v/btn31h_confirm", "frames 1200");

		// back on the main screen, then the chase (opened by stage 2) and its first-time plot of four pages
		static string[] ToChasePage(string[] p_from)
		{
			return With(p_from, "click pag_unlock-chase/btn31h_yes", "click pag_result/btn31h_1", "frames 150",
				"click pag_topbar/btn_exit", "click pag_topbar/btn_exit", "click pag_main/btn31h_3", "frames 30", "tap 960 540",
				"frames 10", "tap 960 540", "frames 10", "tap 960 540", "frames 10", "tap 960 540", "frames 30");
		}

		static int[] Numbers(string p_text, string p_number)
		{
			// Gives every value shown for the number, in order; only the leading digits count, so
			// 3/3 reads as 3.
			return Regex.Matches(p_text, " " + p_number + "=([0-9]+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		}

		[Fact]
		public void CoinsBottlesAndBoxesArePickedUpOnTheWay()
		{
			string text = Run(With(ToQuick(1, "s"), "frames 250", "screen", "mark1", "frames 130", "screen", "mark2", "frames 40",
				"screen", "mark3", "frames 200", "screen", "mark4", "click pag_game/btn21_temp", "frames 5", "screen", "mark5"));
			// the first row of five coins, 10 each
			Assert.Equal("50", Shown(Between(text, "mark0", "mark1"), "number_gold"));
			// the item box rolled the temporary item (its icon on the button)
			string box = Between(text, "mark1", "mark2");
			// Groups[1] is empty when no icon matched, so the next line checks that a roll was
			// made.
			string temp = Regex.Match(box, " (icon_(boost|missile|shield|stealth)) ").Groups[1].Value;
			Assert.NotEqual("", temp);
			Assert.Equal("187", Shown(box, "number_speed"));
			// the bottle on the road boosts the car
			Assert.Equal("250", Shown(Between(text, "mark2", "mark3"), "number_speed"));
			// the temporary item is used by its button and gone; the item counts stay
			Assert.Contains(" " + temp + " ", Between(text, "mark3", "mark4"));
			string used = Between(text, "mark4", "mark5");
			Assert.DoesNotContain(" " + temp + " ", used);
			foreach (string number in new[] { "number_item_1", "number_item_2", "number_item_3", "number_item_4" })
			{
				Assert.Equal("3", Shown(used, number));
			}
		}

		[Fact]
		public void TheItemsAreUsedAndKeptAndTheSupplySellsTenForDiamondsButNotOnCredit()
		{
			string text = Run(With(ToQuick(1, "s"), "frames 160", "click pag_game/btn21_item_4", "frames 60", "click pag_game/btn21_item_4",
				"frames 60", "click pag_game/btn21_item_4", "frames 60", "click pag_game/btn21_item_4", "frames 10", "screen", "mark1",
				"click pag_supply/btn31h_buy", "frames 30", "click pag_game/btn21_item_3", "click pag_game/btn21_item_1", "screen", "mark2",
				"click pag_game/btn21_item_2", "frames 31", "click pag_game/btn21_item_2", "frames 31", "click pag_game/btn21_item_2",
				"frames 31", "click pag_game/btn21_item_2", "frames 10", "click pag_supply/btn31h_buy", "frames 10", "screen", "mark3",
				"click pag_buyd/btn31h_buy", "frames 60", "screen", "mark4"));
			// no boost left: the supply dialog, for 10 at 10 of the player's 20 diamonds
			Assert.Contains("pag_supply: btn31h_buy btn_close btn_360 number_diamond=20", Between(text, "mark0", "mark1"));
			string bought = Between(text, "mark1", "mark2");
			Assert.Equal("9", Shown(bought, "number_item_4"));
			// One press each of items 3 and 1 takes them from 3 to 2.
			Assert.Equal("2", Shown(bought, "number_item_3"));
			Assert.Equal("2", Shown(bought, "number_item_1"));
			// 10 missiles cost 20: with 10 diamonds left the top-up opens, and billing answers unpaid
			Assert.Contains("pag_buyd:", Between(text, "mark2", "mark3"));
			string unpaid = Between(text, "mark3", "mark4");
			Assert.Contains("PayCallbackFailed", unpaid);
			Assert.Equal("0", Shown(unpaid, "number_item_2"));
			// The save must hold what the screen showed: 10 of the 20 diamonds left, and item
			// counts of 9, 0, 2 and 2.
			string save = File.ReadAllText(m_Prefs);
			foreach (string kept in new[] { "<u_d_d>10</u_d_d>", "<u_d_i_b>9</u_d_i_b>", "<u_d_i_m>0</u_d_i_m>", "<u_d_i_s>2</u_d_i_s>", "<u_d_i_t>2</u_d_i_t>" })
			{
				Assert.Contains(kept, save);
			}
		}

		[Fact]
		public void AMissileStopsTheCarAheadLongEnoughToPassIt()
		{
			string[] cmds = With(ToQuick(1, "s"), "frames 760", "screen", "mark1", "click pag_game/btn21_item_2");
			// Twelve screens six frames apart after the missile, so the rank is sampled over the
			// next 72 frames.
			for (int i = 0; i < 12; i++)
			{
				cmds = With(cmds, "frames 6", "screen");
			}
			string text = Run(With(cmds, "mark2"));
			// Rank 2 before the shot; after it, one of three missiles is used and at least one
			// sample shows rank 1.
			Assert.Equal("2", Shown(Between(text, "mark0", "mark1"), "number_rank"));
			string after = Between(text, "mark1", "mark2");
			Assert.Equal("2", Shown(after, "number_item_2"));
			Assert.Contains(1, Numbers(after, "number_rank"));
		}

		[Fact]
		public void WithAnItemUsedUpTheGiftBeforeTheCountdownIsOfferedAndUnpaidTheRaceGoesOn()
		{
			string text = Run(With(ToQuick(1, "s"), "frames 160", "click pag_game/btn21_item_4", "frames 60", "click pag_game/btn21_item_4",
				"frames 60", "click pag_game/btn21_item_4", "frames 1200", "click pag_result/btn31h_2", "frames 100",
				"click pag_rule-s/btn31h_confirm", "frames 30", "screen", "mark1", "click pag_pe-i/btn31h_buy", "frames 210", "screen", "mark2"));
			Assert.Contains("pag_pe-i: btn31h_buy btn_close", Between(text, "mark0", "mark1"));
			string after = Between(text, "mark1", "mark2");
			// The offer's billing call, GamePay(13), fails; the offer closes and the race clock
			// keeps running.
			Assert.Contains("GamePay(13)", after);
			Assert.Contains("PayCallbackFailed:13", after);
			Assert.DoesNotContain("pag_pe-i:", after);
			Assert.Equal("0", Shown(after, "number_item_4"));
			Assert.True(Seconds(Shown(after, "number_time")) > 0);
		}

		[Fact]
		public void TheChaseIsWonByShootingTheBossDownAndLostWhenTheTimeRunsOut()
		{
			string[] cmds = With(ToChasePage(ToStage2Won), "screen", "mark1", "click pag_chase/btn31h_next", "frames 100",
				"screen", "mark_rule", "click pag_rule-c/btn31h_confirm", "frames 100", "screen", "mark2");
			for (int i = 0; i < 12; i++)
			{
				cmds = With(cmds, "click pag_game/btn21_temp", "frames 6");
			}
			// the last chance: the same shots from 10 s later
			cmds = With(cmds, "frames 150", "screen", "mark3", "click pag_result/btn31h_5", "frames 100",
				"click pag_rule-c/btn31h_confirm", "frames 2000", "screen", "mark4", "click pag_pe-u/btn_close",
				"click pag_result/btn31h_4", "frames 150", "screen", "mark5", "click pag_chase/btn31h_next", "frames 100",
				"click pag_rule-c/btn31h_confirm", "frames 400");
			for (int i = 0; i < 12; i++)
			{
				cmds = With(cmds, "click pag_game/btn21_temp", "frames 6");
			}
			string text = Run(With(cmds, "frames 150", "screen", "mark6"));
			// Three chances on the first visit; after two runs the page shows 1/3.
			Assert.Contains("number_chance=3/3", Between(text, null, "mark1"));
			// the clock counts down from the time that it showed before the start
			float start = Seconds(Shown(Between(text, "mark1", "mark_rule"), "number_time"));
			// 100 frames after the confirm, the clock is 1 to 10 s below where it started.
			Assert.InRange(Seconds(Shown(Between(text, "mark_rule", "mark2"), "number_time")), start - 10, start - 1);
			// five hits take the boss's energy: a win, rated, with a prize and the time as the best one
			string won = Between(text, "mark2", "mark3");
			Assert.Contains(" fbg21_win ", won);
			// rated 2 by the hit rate (prize x6, no 10 diamonds): two stars shown
			Assert.Contains(" star_1 star_2\n", won);
			Assert.Equal("x6", Shown(won, "number_item"));
			string best = Shown(won, "number_record");
			// The first win's time becomes the record.
			Assert.Equal(Shown(won, "number_elapsed"), best);
			// again without a shot: lost when the time runs out; the offer closed, back to the chase page
			string lost = Between(text, "mark3", "mark4");
			Assert.Contains(" font_chase-fail", lost);
			Assert.Contains("pag_pe-u:", lost);
			string back = Between(text, "mark4", "mark5");
			Assert.Contains("number_chance=1/3", back);
			Assert.Equal(best, Shown(back, "number_record"));
			// a slower win keeps the best time
			string slower = Between(text, "mark5", "mark6");
			Assert.Contains(" fbg21_win ", slower);
			// Here the shooting starts 400 frames in rather than 100, so this win is slower and
			// the record stays.
			Assert.True(Seconds(Shown(slower, "number_elapsed")) > Seconds(best));
			Assert.Equal(best, Shown(slower, "number_record"));
		}

		[Fact]
		public void TheRaidersMapsOpenAfterTheStoryAndTheCoinsGrabbedInTheTimeArePaid()
		{
			string[] toDeposer = With(ToChasePage(With(ToStage2Won, "click pag_unlock-chase/btn31h_yes", "click pag_result/btn31h_3",
				"frames 150", "click pag_stage/btn31h_next", "click pag_item/btn31h_next", "frames 30", "tap 960 540", "frames 10",
				"tap 960 540", "frames 100", "click pag_rule-t/btn31h_confirm", "frames 1200")), "click pag_topbar/btn_exit",
				"frames 30", "click pag_main/btn31h_2", "frames 30");
			string text = Run(With(toDeposer, "screen", "mark1", "click pag_deposer/dlg33_btn1", "frames 100", "click pag_rule-d/btn31h_confirm",
				"frames 600", "screen", "mark2", "frames 1500", "screen", "mark_end", "frames 200", "screen", "mark3", "tap 960 540", "frames 100", "click pag_rule-d/btn31h_confirm",
				"frames 2300", "screen", "mark4", "click pag_pe-u/btn_close", "click pag_result/btn31h_4", "frames 150", "screen", "mark5"));
			// stage 3 of chapter 1 opened the raiders today: maps 1 and 2 now, two free tries each; 3 to 5 on the days after
			string page = Between(text, null, "mark1");
			Assert.Contains("number_remain_1=2 number_remain_2=2", page);
			Assert.Contains(" icon_lock_3 icon_lock_4 icon_lock_5 ", page);
			// The raiders' opening is written to the save.
			Assert.Contains("<raidersopentime>", File.ReadAllText(m_Prefs));
			// 65 s to grab coins, counted down
			string race = Between(text, "mark1", "mark2");
			// After 600 frames of the 65 s, between 40 and 60 s remain.
			Assert.InRange(Seconds(Shown(race, "number_time")), 40, 60);
			Assert.True(int.Parse(Shown(race, "number_gold")) > 0);
			// the time out is the end, and a win that pays the gold counted in the race
			string result = Between(text, "mark_end", "mark3");
			Assert.Contains(" fbg21_win ", result);
			int coins = int.Parse(Shown(result, "number_coin"));
			Assert.True(coins > 0);
			// The coins paid equal the gold shown on the race's last screen.
			Assert.Equal(Shown(Between(text, "mark2", "mark_end"), "number_gold"), coins.ToString());
			// on the first day a touch tries the super black cat on the same map (the second free try):
			// faster, and its coin magnet pulls the coins in
			string trial = Between(text, "mark3", "mark4");
			Assert.Contains("ReRaiderMode,Forest", trial);
			int magnet = int.Parse(Shown(trial, "number_coin"));
			// The trial grabs more than twice the first run's coins.
			Assert.True(magnet > 2 * coins);
			// rated by the coins grabbed: the trial's grab earns more stars than the first
			Assert.InRange(Regex.Matches(result, " star_[123]").Count, 1, Regex.Matches(trial, " star_[123]").Count - 1);
			// both grabs paid in gold; no free try left on map 1: the next costs diamonds
			string back = Between(text, "mark4", "mark5");
			Assert.Contains("number_diamond_1=10", back);
			Assert.DoesNotContain("number_remain_1=", back);
			// Gold after both runs equals the page's gold before them plus both grabs.
			Assert.Equal(int.Parse(Shown(page, "number_gold")) + coins + magnet, int.Parse(Shown(back, "number_gold")));
		}
	}
}
