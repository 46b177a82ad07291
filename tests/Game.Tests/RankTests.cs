/*
 * Each test runs against a RankServer that the constructor starts, with m_Proxy pointed at its
 * port and two other players' arena 1 scores already committed, so every ranking the host fetches
 * begins with the same two entries. The tests reach the ranking page through ToRanking and then
 * read the host's text between marks. One test points m_Proxy at a closed port, and one edits a
 * copy of the game data under m_WorkDir. Dispose stops the server and deletes that copy.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
	// The ranking screen and the rank race against the ranking server's stand-in (stubs/RankServer),
	// the host's requests going through it as their proxy.
	public class RankTests : HostSession
	{
		/// <summary>
		/// Its port is read back through Port after Start rather than fixed, and the server is
		/// stopped again in Dispose.
		/// </summary>
		readonly RankServer m_Server = new RankServer(0);

		public RankTests()
		{
			m_Server.Start();
			m_Proxy = "http://127.0.0.1:" + m_Server.Port;
			// two other players' best times on arena 1 (the first ranking page)
			using (HttpClient http = new HttpClient())
			{
				// Wait blocks until each commit is answered, so both scores are stored before a
				// test's first request; 65000 later shows as 01:05:00 in rank 1 and 70000 as
				// 01:10:00 in rank 2, the lower score ranking higher.
				http.GetStringAsync(m_Proxy + "/rank/commit.php?id=other1&arena=1&score=70000&photo=3").Wait();
				http.GetStringAsync(m_Proxy + "/rank/commit.php?id=other2&arena=1&score=65000&photo=5").Wait();
			}
		}

		public override void Dispose()
		{
			m_Server.Stop();
			// In this class only the floor test sets m_WorkDir, so after the other tests it is
			// null and nothing is deleted.
			if (null != m_WorkDir)
			{
				Directory.Delete(m_WorkDir, true);
			}
			base.Dispose();
		}

		/// <summary>
		/// Copies a directory tree depth first; File.Copy does not overwrite, so every target must
		/// be new, which the GUID-named work folder ensures.
		/// </summary>
		static void P_Copy(string p_from, string p_to)
		{
			Directory.CreateDirectory(p_to);
			foreach (string file in Directory.GetFiles(p_from))
			{
				File.Copy(file, Path.Combine(p_to, Path.GetFileName(file)));
			}
			foreach (string dir in Directory.GetDirectories(p_from))
			{
				P_Copy(dir, Path.Combine(p_to, Path.GetFileName(dir)));
			}
		}

		/// <summary>
		/// The ranking page's screen falls before mark1, so each test reads that page as the text
		/// up to mark1 and its own later steps after it.
		/// </summary>
		static readonly string[] ToRanking = With(ToHired, "click pag_main/btn31h_1", "frames 90", "screen", "mark1");

		[Fact]
		public void TheRankingScreenShowsTheServersTimes()
		{
			string page = Between(Run(ToRanking), null, "mark1");
			Assert.Equal("01:05:00", Shown(page, "number_rank_1"));
			Assert.Equal("01:10:00", Shown(page, "number_rank_2"));
			Assert.Equal("--:--:--", Shown(page, "number_rank_3"));
			// the user has no time there yet: not ranked
			Assert.Equal("--:--:--", Shown(page, "number_record"));
			Assert.Contains(" font_fail ", page);
			Assert.Equal("5", Shown(page, "number_remain"));
		}

		[Fact]
		public void WithoutTheServerTheNetDialogRetriesAndCancels()
		{
			// Port 0 lets the OS pick a free port; stopping the listener at once leaves a port on
			// which the host's requests are refused.
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			m_Proxy = "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();
			string text = Run(With(ToRanking, "frames 300", "screen", "mark2", "click pag_message-net/btn31h_retry", "frames 320",
				"screen", "mark3", "click pag_message-net/btn31h_cancel", "frames 60", "screen", "mark4"));
			Assert.Contains("Connection refused", Between(text, null, "mark1"));
			Assert.Contains("pag_message-net: btn31h_retry btn31h_cancel", Between(text, "mark1", "mark2"));
			string retried = Between(text, "mark2", "mark3");
			// Retry sends the query again, which fails the same way and brings the dialog back.
			Assert.Contains("QueryAll:", retried);
			Assert.Contains("pag_message-net:", retried);
			string cancelled = Between(text, "mark3", "mark4");
			Assert.DoesNotContain("pag_ranking:", cancelled);
			Assert.Contains("pag_main:", cancelled);
		}

		[Fact]
		public void TheRankRaceCommitsItsTimeAndTheResultShowsItsRankAndTheTopThree()
		{
			string text = Run(With(ToRanking, "click pag_ranking/btn31h_next", "frames 100", "click pag_rule-r/btn31h_confirm",
				"frames 2200", "screen", "mark2", "click pag_result/btn31h_4", "frames 150", "screen", "mark3"));
			Assert.Contains("commit.php?id=0a1b2c3d4e5f60718293a4b5c6d7e8f9&arena=1&score=", text);
			// five laps at 150 km/h: first, ahead of the two other players
			string result = Between(text, "mark1", "mark2");
			string mine = Shown(result, "number_elapsed");
			Assert.InRange(Seconds(mine), 56, 70);
			Assert.Equal("1", Shown(result, "number_cur-rank"));
			Assert.Equal(mine, Shown(result, "number_ranktime_1"));
			Assert.Equal("01:05:00", Shown(result, "number_ranktime_2"));
			Assert.Equal("01:10:00", Shown(result, "number_ranktime_3"));
			// the server kept it: the ranking screen shows the user's time and rank; one try of the day used
			string back = Between(text, "mark2", "mark3");
			Assert.Equal(mine, Shown(back, "number_record"));
			Assert.Equal("1", Shown(back, "number_cur-rank"));
			Assert.Equal("4", Shown(back, "number_remain"));
			// Asked of the server directly, not through the host, so this checks what the server
			// stored for the user's id on arena 1.
			Assert.Contains("<t>1</t><k>1</k>", m_Server.Answer("/rank/query.php", new Dictionary<string, string> {
				{ "id", "0a1b2c3d4e5f60718293a4b5c6d7e8f9" }, { "arena", "1" } }));
		}

		[Fact]
		public void ARankTimeUnderTheFloorIsRefusedWithItsMessage()
		{
			// the game's data with a rank race of two laps on arena 1: about 27 s, under the floor of 55 s
			string src = Path.GetFullPath(Path.Combine(UnityEngine.Host.DataRoot, ".."));
			// A fresh GUID-named folder under the temp path; its src folder mirrors the folder
			// above Host.DataRoot, with Assets/Resources and layout copied in.
			m_WorkDir = Path.Combine(Path.GetTempPath(), "fenratra-" + System.Guid.NewGuid().ToString("N"));
			P_Copy(Path.Combine(src, "Assets", "Resources"), Path.Combine(m_WorkDir, "src", "Assets", "Resources"));
			P_Copy(Path.Combine(src, "layout"), Path.Combine(m_WorkDir, "src", "layout"));
			string free = Path.Combine(m_WorkDir, "src", "Assets", "Resources", "FENRATRA", "Value", "IN", "free.txt");
			// string.Replace leaves the file unchanged if the row's text is not found, so an
			// edited free.txt would leave the race at five laps and the test would fail on its
			// assertions rather than here.
			File.WriteAllText(free, File.ReadAllText(free).Replace("7,1,are001,are001,5,", "7,1,are001,are001,2,"));
			string text = Run(With(ToRanking, "click pag_ranking/btn31h_next", "frames 100", "click pag_rule-r/btn31h_confirm",
				"frames 1000", "screen", "mark2", "frames 200", "screen", "mark3"));
			Assert.Contains("pag_message-s: font_descrip", Between(text, "mark1", "mark2"));
			Assert.DoesNotContain("commit.php", text);
			// back on the ranking screen, still unranked
			string back = Between(text, "mark2", "mark3");
			Assert.Contains("pag_ranking:", back);
			Assert.Contains(" font_fail ", back);
			Assert.DoesNotContain("<t>1</t>", m_Server.Answer("/rank/query.php", new Dictionary<string, string> {
				{ "id", "0a1b2c3d4e5f60718293a4b5c6d7e8f9" }, { "arena", "1" } }));
		}
	}
}
