/*
 * Each test resets the host, then P_WithData writes a small data folder (one TS sheet, the digit
 * glyphs, one colour and a one-page layout) to a temp directory and points Host.DataRoot at it for
 * the test's run. P_Build sets up the UI as the main scene does, TestUI installing the one
 * TestPage and Pump stepping input and pages each frame, and P_Touch drives a tap through Input.
 * The assertions check numbers that follow from the sheet's and layout's pixel rects: mesh sizes,
 * world positions, UVs and clicks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FENRATRA;
using FUI;
using QUALARA;
using UnityEngine;
using Xunit;

// The FUI pages at work: a layout built with UICore.Create, attached, linked, shown and clicked.
public class UiTests
{
	// The sheet comm_1 sits at (1024,0) in the 2048x2048 atlas.
	private const string TS_Comm_1 =
		"<ts>\n" +
		"  <image><path>comm_1</path><dimension>1024,1024</dimension><texture>2048,2048</texture><position>1024,0</position></image>\n" +
		"  <area><name>common_bg</name><file>common_bg.png</file><position>0,0</position><dimension>64,64</dimension><margin>1,2,3,4</margin></area>\n" +
		"  <area><name>common_btn</name><position>64,0</position><dimension>240,120</dimension></area>\n" +
		"  <area><name>common_font_ok</name><position>64,120</position><dimension>100,40</dimension></area>\n" +
		"  <area><name>sp-21-go_l</name><position>0,200</position><dimension>40,100</dimension></area>\n" +
		"  <area><name>sp-21-go_r</name><position>40,200</position><dimension>40,100</dimension></area>\n" +
		"  <area><name>sp-31-bar_l</name><position>0,300</position><dimension>10,20</dimension></area>\n" +
		"  <area><name>sp-31-bar_c</name><position>10,300</position><dimension>10,20</dimension></area>\n" +
		"  <area><name>sp-31-bar_r</name><position>20,300</position><dimension>10,20</dimension></area>\n" +
		"  <area><name>common_digit</name><position>0,400</position><dimension>200,60</dimension></area>\n" +
		"</ts>\n";

	/// <summary>
	/// One 1920x1080 page with queue 2 and one element of each tag under test; sp-21-go and
	/// sp-31-bar name no area themselves, and their meshes below have two and three pieces,
	/// matching the sheet's _l, _r and _l, _c, _r areas.
	/// </summary>
	private const string Layout_Main =
		"<layout>\n" +
		"  <page>\n" +
		"    <name>pag_test</name>\n" +
		"    <canvas>1920,1080</canvas>\n" +
		"    <queue>2</queue>\n" +
		"    <img><name>img_bg</name><texture>common_bg</texture><position>0,0</position><dimension>1920,1080</dimension></img>\n" +
		"    <btn><name>btn_ok</name><texture>common_btn</texture><font>common_font_ok</font>" +
		"<position>100,860</position><dimension>240,120</dimension></btn>\n" +
		"    <btn21><name>btn21_go</name><texture>sp-21-go</texture><position>600,860</position><dimension>200,100</dimension></btn21>\n" +
		"    <img31><name>img31_bar</name><texture>sp-31-bar</texture><position>100,100</position><dimension>400,20</dimension></img31>\n" +
		"    <img31h><name>img31h_bar</name><texture>sp-31-bar</texture><position>100,200</position><dimension>400,20</dimension></img31h>\n" +
		"    <number><name>number_gold</name><position>1500,40</position><dimension>300,60</dimension>" +
		"<align_h>right</align_h><color>default</color><digit>6</digit></number>\n" +
		"  </page>\n" +
		"</layout>\n";

	// Glyphs of colour a: 20 wide, side by side, in the top 30 px of common_digit.
	private static string P_DigitFlex()
	{
		// Glyph i sits at x = 20 * i, so digit 3 spans 60..80 of common_digit; with that area at
		// (0,400) in the sheet at (1024,0), glyph 1's left u is (1024 + 0 + 20) / 2048 =
		// 1044/2048.
		string v_ret = "<digit>\n";
		for (int i = 0; i <= 9; i++)
		{
			v_ret += "  <area><name>font_a_" + i + "</name><position>" + (20 * i) + ",0</position><dimension>20,30</dimension></area>\n";
		}
		return v_ret + "</digit>\n";
	}

	// The page the tests link, in a UICore of their own.
	private class TestPage : UICore.Page
	{
		public UICore.Button Ok;
		public UICore.Button Go;
		public UICore.Image Bg;
		public UICore.Image Bar;
		public UICore.Image BarH;
		public UICore.Number Gold;

		public override string ID { get { return "test"; } }

		public override void Init()
		{
			base.Init();
			Ok = LinkButton("btn_ok");
			Go = LinkButton("btn21_go");
			Bg = LinkImage("img_bg");
			Bar = LinkImage("img31_bar");
			BarH = LinkImage("img31h_bar");
			Gold = LinkNumber("number_gold");
		}
	}

	private class TestUI : UICore
	{
		/// <summary>
		/// Derives from UICore only to set m_PageAry_Main to the single test page. E_Disp is
		/// assigned, not added to, so it replaces any earlier handler: showing a page makes it the
		/// active one, hiding one leaves the active page as it was.
		/// </summary>
		public static void Install(UICore.Page p_page)
		{
			m_PageAry_Main = new UICore.Page[] { p_page };
			UICore.Page.E_Disp = delegate(bool p_val, UICore.Page p_page2, string p_id, ref UICore.Page p_active)
			{
				if (p_val)
				{
					p_active = p_page2;
				}
			};
		}
	}

	// What the scene class does every frame: input, then the pages (buttons' press animation and clicks).
	private class Pump : MonoBehaviour
	{
		void Update()
		{
			Input_QUALARA.Framemove();
			UICore.P_Framemove_Main();
		}
	}

	// Runs p_test with a data folder of its own: Resources (TS, digits, colours) and layout/main.txt.
	private static void P_WithData(System.Action p_test)
	{
		// DataRoot becomes root/Assets, so layout/main.txt sits one level above it, next to
		// Assets.
		string root = Path.Combine(Path.GetTempPath(), "f4-" + System.Guid.NewGuid().ToString("N"));
		string data = Path.Combine(root, "Assets");
		string keep = Host.DataRoot;
		Dictionary<string, string> files = new Dictionary<string, string>
		{
			{ "Assets/Resources/fenratra/ui/ts/comm_1.xml", TS_Comm_1 },
			{ "Assets/Resources/FENRATRA/ui/layout/digit_flex.xml", P_DigitFlex() },
			{ "Assets/Resources/FENRATRA/ui/layout/color.xml", "<color><c><name>default</name><index>0</index></c></color>" },
			{ "layout/main.txt", Layout_Main },
		};
		try
		{
			foreach (KeyValuePair<string, string> kv in files)
			{
				string path = Path.Combine(root, kv.Key);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, kv.Value);
			}
			Host.DataRoot = data;
			p_test();
		}
		finally
		{
			// Runs even when an assertion in p_test throws, so a failing test leaves neither its
			// data root nor its folder to the next one.
			Host.DataRoot = keep;
			Directory.Delete(root, true);
		}
	}

	// Create, then what Main_FENRATRA does: digits, camera, attach, init; the test page shown.
	private static TestPage P_Build()
	{
		// Loads every sheet of FUI_Mgr.IDary_Main at 2048x2048; an id with no file in the temp
		// folder gives an empty map, as the comm_2 check in
		// TextureStatementGivesTheSheetAndItsAreas shows, rather than failing.
		UICore.Create("main", "main", FUI_Mgr.IDary_Main, null,
			FUI_Mgr.IDary_Main.Select(id => FUI_Mgr.loadTS(id, 2048, 2048)).ToArray(), null);
		FUI_Number.Load_Digit();
		FUI_Number.Load_Color2Index();
		// The camera object comes before the Cam_UI assignment below, which reads it through
		// Camera_UI_FENRATRA.Instance.
		GameObject cam = new GameObject("Camera_UI");
		cam.AddComponent<Camera>();
		cam.AddComponent<Camera_UI_FENRATRA>();
		new GameObject("Pump").AddComponent<Pump>();
		// The press animation's settings; after P_Touch's ten frames the button's scale is found
		// back at one.
		UI_Cfg.Button.Scale = 0.9f;
		UI_Cfg.Button.Speed = 10f;
		TestPage page = new TestPage();
		// Install runs first so that m_PageAry_Main holds the test page when Attach_Main and
		// Init_Main run.
		TestUI.Install(page);
		UICore.Cam_UI = Camera_UI_FENRATRA.Instance.camera;
		UICore.Attach_Main(2048, 2048);
		UICore.Init_Main();
		Host.Frames(2);
		page.Show();
		return page;
	}

	// A touch down and up at a canvas point (top-left origin), then frames until the press animation is over.
	private static void P_Touch(float p_x, float p_y)
	{
		// P_Touch takes top-left canvas coordinates; 1080 - p_y turns canvas y 920 into 160 for
		// Input.
		Input.SetMouse(p_x, 1080 - p_y, true);
		Host.Frame();
		Input.SetMouse(p_x, 1080 - p_y, false);
		Host.Frames(10);
	}

	[Fact]
	public void TextureStatementGivesTheSheetAndItsAreas()
	{
		Host.Reset();
		P_WithData(delegate
		{
			FUI_Map map = FUI_Mgr.loadTS("comm_1", 2048, 2048);
			Assert.Equal("comm_1", map.Path);
			// TexX and TexY come from the image's position in the atlas, ImgW from its dimension
			// and TexW from the 2048 passed in.
			Assert.Equal(1024, map.TexX);
			Assert.Equal(0, map.TexY);
			Assert.Equal(1024, map.ImgW);
			Assert.Equal(2048, map.TexW);
			Assert.Equal(new Rect(64, 0, 240, 120), map.Dict["common_btn"].UV.Raw);
			Assert.Equal(9, map.Dict.Count);
			// A sheet with no file gives an empty map.
			Assert.Empty(FUI_Mgr.loadTS("comm_2", 2048, 2048).Dict);
		});
	}

	[Fact]
	public void LayoutBuildsPagesWithElementsOfTheirTags()
	{
		Host.Reset();
		P_WithData(delegate
		{
			TestPage page = P_Build();

			FUI_Page fp = UICore.Mgr.Find("pag_test");
			Assert.NotNull(fp);
			Assert.Equal(1920, fp.Canvas_W);
			Assert.Equal(2, fp.Queue);
			Assert.IsType<FUI_Button>(page.Ok.Fui);
			Assert.IsType<FUI_Button21>(page.Go.Fui);
			Assert.IsType<FUI_Img>(page.Bg.Fui);
			Assert.IsType<FUI_Image31H>(page.BarH.Fui);
			Assert.IsType<FUI_Number>(page.Gold.Fui);

			// the button's mesh: a quad of its size at its place (canvas centre (220,920) -> world (-740,-380))
			Mesh mesh = GO_QUALARA.getMesh(page.Ok.TF);
			Assert.NotNull(mesh);
			Assert.Equal(4, mesh.vertices.Length);
			Assert.Equal(240f, mesh.bounds.size.x);
			Assert.Equal(120f, mesh.bounds.size.y);
			// The canvas centre is the position (100,860) plus half of 240x120, (220,920); world x
			// = 220 - 1920/2 = -740 and y = 1080/2 - 920 = -380, y flipped about the canvas
			// centre.
			Assert.Equal(-740f, page.Ok.TF.position.x);
			Assert.Equal(-380f, page.Ok.TF.position.y);
			Assert.True(page.Ok.Disp);
			// drawn from the atlas with the page's queue
			Assert.Equal(FUI_Base.MtrlType.RT, page.Ok.Fui.XNT_Mtrl);
			Assert.Equal(2, page.Ok.Fui.XNT_Shader);

			// its font sits on it, drawn nearer
			Transform font = page.Ok.TF.Find("common_font_ok");
			Assert.NotNull(font.GetComponent<FUI_Font>());
			Assert.Equal(page.Ok.TF.position.x, font.position.x);
			Assert.Equal(page.Ok.TF.position.y, font.position.y);
			Assert.Equal(-15f, font.position.z);
			Assert.NotNull(GO_QUALARA.getMesh(font));

			// the 2x1 button: two pieces sharing its 200 px
			Mesh mesh21 = GO_QUALARA.getMesh(page.Go.TF);
			Assert.Equal(8, mesh21.vertices.Length);
			Assert.Equal(200f, mesh21.bounds.size.x);
		});
	}

	[Fact]
	public void TouchAtTheButtonCentreEndsInItsClick()
	{
		Host.Reset();
		P_WithData(delegate
		{
			TestPage page = P_Build();
			int ok = 0, go = 0;
			page.Ok.E_Click = delegate(UICore.Clickable p_tgt) { ok++; };
			page.Go.E_Click = delegate(UICore.Clickable p_tgt) { go++; };

			P_Touch(220, 920);
			Assert.Equal(1, ok);
			Assert.Equal(Vector3.one, page.Ok.TF.localScale);

			// btn21_go's centre is (600,860) plus half of 200x100; ok stays at 1, so a touch
			// reaches only the button under it.
			P_Touch(700, 910);
			Assert.Equal(1, go);
			Assert.Equal(1, ok);
		});
	}

	[Fact]
	public void TouchOutsideOrOnAHiddenPageDoesNothing()
	{
		Host.Reset();
		P_WithData(delegate
		{
			TestPage page = P_Build();
			int ok = 0;
			page.Ok.E_Click = delegate(UICore.Clickable p_tgt) { ok++; };

			// A point on img_bg only, then x 99, one pixel left of btn_ok's left edge at 100:
			// neither counts as a click.
			P_Touch(1000, 500);
			P_Touch(99, 920);
			Assert.Equal(0, ok);

			// Hide turns off both the elements' display and their renderers, and a touch where the
			// hidden button was does nothing; Show brings the click back.
			page.Hide();
			Assert.False(page.Ok.Disp);
			Assert.False(page.Bg.Fui.Render.enabled);
			P_Touch(220, 920);
			Assert.Equal(0, ok);

			page.Show();
			P_Touch(220, 920);
			Assert.Equal(1, ok);
		});
	}

	[Fact]
	public void NumberShowsItsDigits()
	{
		Host.Reset();
		P_WithData(delegate
		{
			TestPage page = P_Build();
			page.Gold.setValue(123);

			Mesh mesh = GO_QUALARA.getMesh(page.Gold.TF);
			Vector3[] vtx = mesh.vertices;
			Vector2[] uv = mesh.uv;
			// Six quads of four vertices, one per slot of the element's six digits, whether or not
			// a digit fills the slot.
			Assert.Equal(24, vtx.Length);
			// glyphs 1, 2, 3 of the row: u = (sheet x 1024 + digit x 0 + glyph x) / 2048
			Assert.Equal(1044f / 2048, uv[0].x);
			Assert.Equal(1064f / 2048, uv[2].x);
			Assert.Equal(1064f / 2048, uv[4].x);
			Assert.Equal(1084f / 2048, uv[8].x);
			// right aligned in 300 px (-150..150): three slots of 50, the other three empty
			Assert.Equal(0f, vtx[0].x);
			Assert.Equal(50f, vtx[2].x);
			Assert.Equal(150f, vtx[10].x);
			Assert.Equal(vtx[12].x, vtx[14].x);
			// the row of colour a: 30 px at the top of common_digit (v from 1 - 400/2048 down)
			Assert.Equal(1f - 400f / 2048, uv[0].y);
			Assert.Equal(1f - 430f / 2048, uv[1].y);
		});
	}

	[Fact]
	public void ImageTakesAnotherAreaOfTheAtlas()
	{
		Host.Reset();
		P_WithData(delegate
		{
			TestPage page = P_Build();
			page.Bg.changeUV(null, "common_btn");

			// common_btn: (64,0) 240x120 in the sheet at (1024,0)
			Vector2[] uv = GO_QUALARA.getMesh(page.Bg.TF).uv;
			// u = (1024 + 64) / 2048 at the left and (1024 + 64 + 240) / 2048 at the right; v = 1
			// at the sheet's top row and 1 - 120/2048 at the area's bottom.
			Assert.Equal(new Vector2(1088f / 2048, 1f), uv[0]);
			Assert.Equal(new Vector2(1328f / 2048, 1f - 120f / 2048), uv[2]);
		});
	}

	[Fact]
	public void RenderTextureCameraAndKeptTexture()
	{
		Host.Reset();
		// Attach makes an orthographic camera that sees only the GRT layer and stays disabled
		// until Enabled is set.
		GRT.Attach();
		Camera cam = GRT.Cam;
		Assert.True(cam.orthographic);
		Assert.Equal(1 << Sys.Env.Layer.GRT, cam.cullingMask);
		Assert.False(cam.enabled);
		GRT.Enabled = true;
		Assert.True(cam.enabled);
		GRT.TF_FX.localPosition = new Vector3(0f, 0f, -100f);
		// A second Attach, even after TF_FX has moved, keeps the same camera; only Term drops it,
		// and Attach after Term builds a new one.
		GRT.Attach();
		Assert.Same(cam, GRT.Cam);
		GRT.Term();
		Assert.Null(GRT.Cam);
		GRT.Attach();
		Assert.NotNull(GRT.Cam);
		GRT.Term();

		Texture2D t2d = T2D_FENRATRA.Take(null);
		Assert.NotNull(t2d);
		Assert.Same(t2d, T2D_FENRATRA.Take(t2d));
	}

	[Fact]
	public void SlicedBarResizesFromItsLeftEdgeAndMirrors()
	{
		Host.Reset();
		P_WithData(delegate
		{
			TestPage page = P_Build();
			Mesh mesh = GO_QUALARA.getMesh(page.Bar.TF);
			Assert.Equal(12, mesh.vertices.Length);
			Assert.Equal(400, page.Bar.Fui.Bound.W);
			float left = mesh.bounds.min.x;

			((FUI__Puzzle_31)page.Bar.Fui).Resize(100);
			// Resize(100) keeps the left edge where it was and shrinks the width from 400 to 100.
			Assert.Equal(left, mesh.bounds.min.x);
			Assert.Equal(100f, mesh.bounds.size.x);

			// the mirrored bar begins with the right piece turned over: u from its right edge (1024+30) to its left (1024+20)
			Vector2[] uv = GO_QUALARA.getMesh(page.BarH.TF).uv;
			Assert.Equal(1054f / 2048, uv[0].x);
			Assert.Equal(1044f / 2048, uv[2].x);
			// and the atlas keeps its rect
			FUI_Map map;
			Assert.Equal(new Rect(20, 300, 10, 20), UICore.Mgr.findArea("sp-31-bar_r", out map).UV.Raw);
		});
	}

	[Fact]
	public void PagesAreFoundAgainAfterADetach()
	{
		Host.Reset();
		P_WithData(delegate
		{
			TestPage page = P_Build();
			// Detach and a new attach leave the page hidden; after Show the button still has one
			// MeshFilter, not a second from the new attach, and its click still arrives.
			UICore.Detach_Main();
			UICore.Attach_Main(2048, 2048);
			UICore.Init_Main();
			Assert.False(page.Ok.Disp);
			page.Show();

			Assert.Single(page.Ok.TF.GetComponents<MeshFilter>());
			int ok = 0;
			page.Ok.E_Click = delegate(UICore.Clickable p_tgt) { ok++; };
			P_Touch(220, 920);
			Assert.Equal(1, ok);
		});
	}
}
