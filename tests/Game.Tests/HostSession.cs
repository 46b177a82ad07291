using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;

namespace Game.Tests
{
	// Runs the host (README's run command) as a user types it, with a save of its own.
	public abstract class HostSession : IDisposable
	{
		/// <summary>
		/// Each test object has a save file of its own, which Dispose deletes.
		/// </summary>
		protected readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "fenratra-" + Guid.NewGuid().ToString("N") + ".prefs");

		// the folder the host runs in (it finds its data in the first src/Assets above it), the test's own when null
		protected string m_WorkDir;

		// the http_proxy the host's requests go through (the ranking server's stand-in), none when null
		protected string m_Proxy;

		public virtual void Dispose()
		{
			File.Delete(m_Prefs);
		}

		// a new player: title, tutorial skipped, up to the daily sign-in
		protected static readonly string[] ToSignIn = { "frames 90", "click pag_title/btn_touch", "click pag_tutorial/btn_skip", "frames 60" };

		// then signed in, with the first character hired, on the main screen
		protected static readonly string[] ToHired = With(ToSignIn, "click pag_sign/btn31h_next", "frames 150",
			"click pag_main/btn31_upgrade", "click pag_employ/btn31h_buy", "frames 60");

		// story, chapter 1, stage 1 (a speed race against three slow cars), its plot read, the rule page closed
		protected static readonly string[] ToStory = With(ToHired, "click pag_main/btn_story", "click pag_story/btn_card_1",
			"click pag_stage/btn31h_next", "click pag_item/btn31h_next", "frames 30", "tap 960 540", "frames 100",
			"click pag_rule-s/btn31h_confirm");

		// the quick race's mode p_mode on arena 1 (no opponents in a time attack), its rule page closed
		protected static string[] ToQuick(int p_mode, string p_rule)
		{
			return With(ToHired, "click pag_main/btn31h_4", "click pag_quick/btn_mode_" + p_mode, "click pag_quick/btn31h_next",
				"click pag_item/btn31h_next", "frames 100", "screen", "mark0", "click pag_rule-" + p_rule + "/btn31h_confirm");
		}

		// race time (s) from the HUD's mm:ss:cc
		protected static float Seconds(string p_shown)
		{
			string[] t = p_shown.Split(':');
			// "01:23:45" gives 60 + 23 + 0.45 = 83.45 s.
			return int.Parse(t[0]) * 60 + int.Parse(t[1]) + int.Parse(t[2]) / 100f;
		}

		// runs the host with these commands and returns what it printed
		protected string Run(params string[] p_cmds)
		{
			ProcessStartInfo psi = new ProcessStartInfo("dotnet");
			// The host is the one built next to the tests, run through dotnet.
			psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
			psi.ArgumentList.Add("--prefs");
			psi.ArgumentList.Add(m_Prefs);
			if (null != m_WorkDir)
			{
				psi.WorkingDirectory = m_WorkDir;
			}
			// Both spellings are removed so that a proxy set for the test run never reaches the
			// host; only m_Proxy is passed on.
			psi.Environment.Remove("http_proxy");
			psi.Environment.Remove("HTTP_PROXY");
			if (null != m_Proxy)
			{
				psi.Environment["http_proxy"] = m_Proxy;
			}
			psi.RedirectStandardInput = true;
			psi.RedirectStandardOutput = true;
			psi.UseShellExecute = false;
			using (Process p = Process.Start(psi))
			{
				foreach (string cmd in p_cmds)
				{
					p.StandardInput.WriteLine(cmd);
				}
				// Closing stdin ends the host's command list.
				p.StandardInput.Close();
				// The output is read to its end before WaitForExit, so a full pipe cannot stall
				// the host before it exits.
				string ret = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return ret;
			}
		}

		// runs the session in this process, in a load context of its own (the game's statics start anew, as in a new
		// process), then returns what p_look, a static method of the test's class, sees in the scene (of a type the tests share)
		protected object RunHere(string p_look, params string[] p_cmds)
		{
			// The context is collectible (base(true)), so Unload can drop the game's assemblies
			// together with their statics.
			FreshContext alc = new FreshContext();
			try
			{
				// The test assembly is loaded again inside the fresh context, so P_Session binds
				// to the freshly loaded host and game.
				Assembly tests = alc.LoadFromAssemblyPath(GetType().Assembly.Location);
				const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
				tests.GetType(typeof(HostSession).FullName).GetMethod(nameof(P_Session), flags).Invoke(null, new object[] { m_Prefs, p_cmds });
				// The result must be of a type from an assembly left to the default context; a
				// type from this reloaded test assembly would not match the caller's.
				return tests.GetType(GetType().FullName).GetMethod(p_look, flags).Invoke(null, null);
			}
			finally
			{
				alc.Unload();
			}
		}

		// the host's Main on these commands, what it prints dropped
		private static void P_Session(string p_prefs, string[] p_cmds)
		{
			TextReader keep_in = Console.In;
			TextWriter keep_out = Console.Out;
			// The commands become stdin lines; the reader ends after the last one, as closing
			// stdin does in Run.
			Console.SetIn(new StringReader(string.Join("\n", p_cmds)));
			Console.SetOut(TextWriter.Null);
			try
			{
				Player.Program.Main(new[] { "--prefs", p_prefs });
			}
			finally
			{
				Console.SetIn(keep_in);
				Console.SetOut(keep_out);
			}
		}

		// the game, the engine stand-in and the host loaded anew; the rest shared with the tests
		private class FreshContext : AssemblyLoadContext
		{
			public FreshContext() : base(true)
			{
			}

			protected override Assembly Load(AssemblyName p_name)
			{
				// Returning null hands the name to the default context, so every other assembly
				// stays shared with the tests.
				if ("host" != p_name.Name && "Assembly-CSharp" != p_name.Name && "UnityEngine" != p_name.Name)
				{
					return null;
				}
				return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, p_name.Name + ".dll"));
			}
		}

		protected static string[] With(string[] p_a, params string[] p_b)
		{
			string[] ret = new string[p_a.Length + p_b.Length];
			p_a.CopyTo(ret, 0);
			p_b.CopyTo(ret, p_a.Length);
			return ret;
		}

		// what was printed between the unknown commands p_from (null: the start) and p_to, markers typed into the session
		protected static string Between(string p_text, string p_from, string p_to)
		{
			// Both markers are found by their first occurrence; the text starts at p_from's own
			// line and stops just before p_to's.
			int from = null == p_from ? 0 : p_text.IndexOf("unknown command: " + p_from);
			int to = p_text.IndexOf("unknown command: " + p_to);
			return p_text.Substring(from, to - from);
		}

		// the last value that `screen` showed for a number
		protected static string Shown(string p_text, string p_number)
		{
			// The leading space and the = keep a name from matching inside a longer one; the value
			// runs to the next space or newline, and null means it was never shown.
			MatchCollection m = Regex.Matches(p_text, " " + p_number + "=([^ \n]*)");
			return m.Count == 0 ? null : m[m.Count - 1].Groups[1].Value;
		}
	}
}
