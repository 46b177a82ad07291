using System.Collections.Generic;
using System.IO;
using System.Text;
using FENRATRA;
using QUALARA;
using UnityEngine;
using Xunit;

// The QUALARA framework classes at work: config XML, value sheets, touch dispatch, timers.
public class FrameworkTests
{
	// Calls Input_QUALARA.Framemove once a frame, as the scene classes do in Update.
	private class InputPump : MonoBehaviour
	{
		void Update()
		{
			Input_QUALARA.Framemove();
		}
	}

	// Runs p_test with a Resources folder of its own holding p_files (Resources path with extension -> text).
	private static void P_WithResources(Dictionary<string, string> p_files, System.Action p_test)
	{
		// Each call gets a folder of its own, so one test never sees another's files.
		string root = Path.Combine(Path.GetTempPath(), "f3-" + System.Guid.NewGuid().ToString("N"));
		// Kept so that the finally puts it back even when p_test throws.
		string keep = Host.DataRoot;
		try
		{
			foreach (KeyValuePair<string, string> kv in p_files)
			{
				string path = Path.Combine(root, "Resources", kv.Key);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, kv.Value);
			}
			Host.DataRoot = root;
			p_test();
		}
		finally
		{
			Host.DataRoot = keep;
			Directory.Delete(root, true);
		}
	}

	// The game config walked as GameCfg_FENRATRA.Load walks it: one D_traversalXmlChildren per level.
	private static int[] m_GiftDisable;

	private static void P_LoadGameCfg()
	{
		// The path has no extension: game.xml in the test's Resources is found as
		// FENRATRA/Config/game.
		iXmlNode_QUALARA xn = new XmlReader_QUALARA().Load_FromResources("FENRATRA/Config/game");
		xn.traversalChildren(new D_traversalXmlChildren(P_Load));
	}

	private static bool P_Load(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
	{
		switch (p_name)
		{
			case "ui": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_UI)); break;
			case "version": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Version)); break;
		}
		// Returning false would stop the walk at this child (see
		// TraversalChildrenStopsWhenTheCallbackSaysFalse), so unknown names are passed over with
		// true.
		return true;
	}

	private static bool P_Load_UI(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
	{
		switch (p_name)
		{
			case "button": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_UI_Button)); break;
			// switch has no loader of its own; its speed child is read directly.
			case "switch": UI_Cfg.Switch.Speed = Xml_QUALARA.parseText_Float(p_xn.children("speed")); break;
		}
		return true;
	}

	private static bool P_Load_UI_Button(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
	{
		switch (p_name)
		{
			// TryParse writes its out field either way, so text that does not parse sets the value
			// to 0.
			case "scale": float.TryParse(p_xn.text(), out UI_Cfg.Button.Scale); break;
			case "speed": float.TryParse(p_xn.text(), out UI_Cfg.Button.Speed); break;
		}
		return true;
	}

	private static bool P_Load_Version(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
	{
		switch (p_name)
		{
			// "3, 5,8" gives {3, 5, 8}: spaces around the commas are dropped.
			case "gift_disable": m_GiftDisable = String_QUALARA.toArray_Int(p_xn.text()); break;
		}
		return true;
	}

	[Fact]
	public void GameConfigIsFoundByPathAndWalkedByTraversalChildren()
	{
		Host.Reset();
		string xml =
			"<game>\n" +
			"  <ui>\n" +
			"    <button><scale>0.8</scale><speed>12</speed></button>\n" +
			"    <switch><speed>0.3</speed></switch>\n" +
			"  </ui>\n" +
			"  <version><gift_disable>3, 5,8</gift_disable></version>\n" +
			"</game>\n";
		// UI_Cfg's values are static and outlive the test, so they are kept here and put back in
		// the finally.
		float scale = UI_Cfg.Button.Scale;
		float speed = UI_Cfg.Button.Speed;
		float switchSpeed = UI_Cfg.Switch.Speed;
		try
		{
			P_WithResources(new Dictionary<string, string> { { "FENRATRA/Config/game.xml", xml } }, P_LoadGameCfg);

			Assert.Equal(0.8f, UI_Cfg.Button.Scale);
			Assert.Equal(12f, UI_Cfg.Button.Speed);
			Assert.Equal(0.3f, UI_Cfg.Switch.Speed);
			Assert.Equal(new int[] { 3, 5, 8 }, m_GiftDisable);
		}
		finally
		{
			UI_Cfg.Button.Scale = scale;
			UI_Cfg.Button.Speed = speed;
			UI_Cfg.Switch.Speed = switchSpeed;
		}
	}

	[Fact]
	public void TraversalChildrenStopsWhenTheCallbackSaysFalse()
	{
		Host.Reset();
		// Parse also takes a StringBuilder.
		iXmlNode_QUALARA root = new XmlReader_QUALARA().Parse(new StringBuilder("<r><a>1</a><b>2</b><c>3</c></r>"));
		List<string> seen = new List<string>();
		root.traversalChildren(delegate(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			((List<string>)p_ud).Add(p_name + "=" + p_xn.parseText_Int());
			// p_ud is the list passed as the third argument; returning false after b means c is
			// never reached.
			return p_name != "b";
		}, seen);

		Assert.Equal(new string[] { "a=1", "b=2" }, seen.ToArray());
	}

	[Fact]
	public void ValueSheetIsReadByTheCommaRule()
	{
		Host.Reset();
		string sheet =
			"Mode,Arena,StartPoint,Bonus,Round\n" +
			"0,2,sp_02,bonus_02,3\n" +
			"1,4,sp_14,bonus_14,2\n";
		byte[] raw = null;
		// Saved as free.bytes and read back by its path without the extension.
		P_WithResources(new Dictionary<string, string> { { "FENRATRA/Value/IN/free.bytes", sheet } }, delegate
		{
			// Value_FENRATRA.P_Load_Table: ResDir_Input + Sheet_Free + Ext
			raw = String_QUALARA.LoadRaw_FromResources("FENRATRA/Value/IN/free");
		});
		Assert.NotNull(raw);

		// The first row gives the names and each later row is one entry, so AA_Value[1][2] is the
		// second row's StartPoint.
		Value_RAW_FENRATRA sheetRaw = Value_RAW_FENRATRA.Load(raw);
		Assert.Equal(new string[] { "Mode", "Arena", "StartPoint", "Bonus", "Round" }, sheetRaw.Ary_Name);
		Assert.Equal(2, sheetRaw.AA_Value.Length);
		Assert.Equal("sp_14", sheetRaw.AA_Value[1][2]);

		Assert.Equal(new int[] { 1, 2, 3 }, String_QUALARA.toArray_Int(" 1, 2,3 "));
		Assert.Equal(new float[] { 0.5f, -2f }, String_QUALARA.toArray_Float("0.5,-2"));
		Assert.Equal(new string[] { "a", "b" }, String_QUALARA.toArray("a, b"));
		Assert.Empty(String_QUALARA.toArray_Int(""));
		// 83.456 s is 1 min, 23 s and 45 hundredths; 3725 s is 1 h, 2 min and 5 s.
		Assert.Equal("01:23:45", String_QUALARA.Format_MS(83.456f));
		Assert.Equal("01:02:05", String_QUALARA.Format_Sec(3725f));
	}

	[Fact]
	public void TouchGoesToHighPriorityHandlersFirstAndStopsAtFalse()
	{
		Host.Reset();
		Input_QUALARA.E_LoadLevel();
		// Host.Frame runs this component's Update, which pumps Input_QUALARA.
		new GameObject("Input").AddComponent<InputPump>();
		List<string> calls = new List<string>();
		Touch_QUALARA began = null;
		Touch_QUALARA ended = null;

		Input_QUALARA.registerTouch_Began(delegate(Touch_QUALARA p_val) { calls.Add("normal-1"); began = p_val; return false; });
		Input_QUALARA.registerTouch_Began(delegate(Touch_QUALARA p_val) { calls.Add("normal-2"); return true; });
		Input_QUALARA.registerTouch_Began_HighPriority(delegate(Touch_QUALARA p_val) { calls.Add("high"); return true; });
		Input_QUALARA.registerTouch_Ended(delegate(Touch_QUALARA p_val) { calls.Add("ended"); ended = p_val; return true; });

		Input.SetMouse(100f, 200f, true);
		Host.Frame();
		// The high-priority handler runs first and the normal ones follow in order of
		// registration; normal-1's false keeps normal-2 from running.
		Assert.Equal(new string[] { "high", "normal-1" }, calls.ToArray());
		Assert.Equal(0, began.ID);
		Assert.Equal(100, began.X);
		// Y counts from the top of the screen, so the mouse's 200 becomes Screen.height - 200.
		Assert.Equal(Screen.height - 200, began.Y);

		// A button held for a second frame starts no new touch.
		Host.Frame();
		Assert.Equal(2, calls.Count);

		// Releasing at (110, 210) reaches the Ended handler with that position.
		Input.SetMouse(110f, 210f, false);
		Host.Frame();
		Assert.Equal(new string[] { "high", "normal-1", "ended" }, calls.ToArray());
		Assert.Equal(110, ended.X);
	}

	[Fact]
	public void HighPriorityHandlerReturningFalseSwallowsTheTouch()
	{
		Host.Reset();
		Input_QUALARA.E_LoadLevel();
		new GameObject("Input").AddComponent<InputPump>();
		int normal = 0;
		int modal = 0;
		Input_QUALARA.D_Touch close = null;
		close = delegate(Touch_QUALARA p_val)
		{
			modal++;
			// It was registered as high priority but is taken off with unregisterTouch_Began, from
			// inside its own dispatch; the second touch shows that this still removes it.
			Input_QUALARA.unregisterTouch_Began(close);
			return false;
		};
		Input_QUALARA.registerTouch_Began(delegate(Touch_QUALARA p_val) { normal++; return true; });
		Input_QUALARA.registerTouch_Began_HighPriority(close);

		Input.SetMouse(10f, 10f, true);
		Host.Frame();
		Input.SetMouse(10f, 10f, false);
		Host.Frame();
		// The first touch ends at the high-priority handler's false, so the normal handler never
		// sees it.
		Assert.Equal(1, modal);
		Assert.Equal(0, normal);

		// With the high-priority handler gone, the next touch reaches the normal one.
		Input.SetMouse(10f, 10f, true);
		Host.Frame();
		Assert.Equal(1, modal);
		Assert.Equal(1, normal);
	}

	[Fact]
	public void TimeoutFiresOnceAfterItsTime()
	{
		Host.Reset();
		Timer_QUALARA.Term();
		int fired = 0;
		Timer_QUALARA.Timeout("f3-test", 1f, delegate(Timer_QUALARA.TimerData p_val) { fired++; });

		// The timeout is checked against real time, so the loops wait on realtimeSinceStartup
		// rather than on a frame count.
		float begin = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - begin < 0.9f)
		{
			Host.Frame();
		}
		Assert.Equal(0, fired);
		while (Time.realtimeSinceStartup - begin < 1.1f)
		{
			Host.Frame();
		}
		Assert.Equal(1, fired);
		// Sixty more frames past its time and it has still fired only once.
		Host.Frames(60);
		Assert.Equal(1, fired);
	}
}
