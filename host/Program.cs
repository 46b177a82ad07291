using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FUI;
using QUALARA;
using UnityEngine;

namespace Player
{
	// Does the Unity player's part: loads the Main scene, runs frames, reads one command a line.
	public static class Program
	{
		public static int Main(string[] p_args)
		{
			for (int i = 0; i + 1 < p_args.Length; i++)
			{
				if (p_args[i] == "--prefs") { UnityEngine.Host.PrefsPath = p_args[i + 1]; }
			}
			MainScene.Register();
			GameScene.Register();
			UnityEngine.Host.LoadScene("Main");
			string line;
			while (!UnityEngine.Host.QuitRequested && (line = Console.ReadLine()) != null)
			{
				string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) { continue; }
				switch (w[0])
				{
					case "frames": UnityEngine.Host.Frames(int.Parse(w[1])); break;
					case "click": Click(w[1]); break;
					case "tap": Tap(P_Float(w[1]), P_Float(w[2])); break;
					case "drag": Drag(P_Float(w[1]), P_Float(w[2]), P_Float(w[3]), P_Float(w[4])); break;
					case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); UnityEngine.Host.Frame(); break;
					case "axis": Input.SetAxis(w[1], P_Float(w[2])); break;
					case "text": GUI.TypeText(line.Trim().Substring(4).Trim()); UnityEngine.Host.Frame(); break;
					case "screen": Console.Write(Screen_Text()); break;
					case "quit": return 0;
					default: Console.WriteLine("unknown command: " + w[0]); break;
				}
			}
			return 0;
		}

		static float P_Float(string p_val)
		{
			return float.Parse(p_val, CultureInfo.InvariantCulture);
		}

		// touch down and up at a screen point (Unity's coordinates: y up), then let the press animation end
		public static void Tap(float p_x, float p_y)
		{
			Input.SetMouse(p_x, p_y, true);
			UnityEngine.Host.Frame();
			Input.SetMouse(p_x, p_y, false);
			UnityEngine.Host.Frames(30);
		}

		// touch down at the first point, moved to the second over 10 frames, released there, then as a tap
		public static void Drag(float p_x1, float p_y1, float p_x2, float p_y2)
		{
			for (int i = 0; i <= 10; i++)
			{
				Input.SetMouse(p_x1 + (p_x2 - p_x1) * i / 10f, p_y1 + (p_y2 - p_y1) * i / 10f, true);
				UnityEngine.Host.Frame();
			}
			Input.SetMouse(p_x2, p_y2, false);
			UnityEngine.Host.Frames(30);
		}

		// NAME is a path under the UI root, e.g. pag_title/btn_touch
		public static bool Click(string p_name)
		{
			Transform tf = P_FindUI(p_name);
			if (null == tf)
			{
				Console.WriteLine("no such element: " + p_name);
				return false;
			}
			Vector3 c = Centre(tf);
			Tap(c.x, c.y);
			return true;
		}

		// NAME is "page/element": the element is searched by name anywhere under the page,
		// since screens re-parent their elements at run time
		static Transform P_FindUI(string p_name)
		{
			string[] parts = p_name.Split('/');
			foreach (GameObject go in UnityEngine.Host.Roots)
			{
				if (!go.name.StartsWith("UI_")) { continue; }
				Transform page = go.transform.Find(parts[0]);
				if (null == page) { continue; }
				if (parts.Length == 1) { return page; }
				foreach (Transform tf in page.GetComponentsInChildren<Transform>(true))
				{
					if (tf.name == parts[parts.Length - 1]) { return tf; }
				}
			}
			return null;
		}

		// the centre of an element on the screen, from its hit-test corners as Clickable uses them
		public static Vector3 Centre(Transform p_tf)
		{
			Camera cam = UICore.Cam_UI;
			Transform lt = p_tf.Find("LT");
			Transform rb = p_tf.Find("RB");
			if (null == lt || null == rb)
			{
				return cam.WorldToScreenPoint(p_tf.position);
			}
			return (cam.WorldToScreenPoint(lt.position) + cam.WorldToScreenPoint(rb.position)) * 0.5f;
		}

		// the visible pages, their visible elements by name, and every number shown
		public static string Screen_Text()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (GameObject root in UnityEngine.Host.Roots.Where(g => g.name.StartsWith("UI_")))
			{
				foreach (Transform page in root.transform)
				{
					List<string> shown = new List<string>();
					foreach (FUI_Base fb in page.GetComponentsInChildren<FUI_Base>(true))
					{
						if (null == fb.Render || !fb.Render.enabled || !fb.gameObject.activeInHierarchy) { continue; }
						FUI_Number num = fb as FUI_Number;
						shown.Add(null == num ? fb.name : fb.name + "=" + Number_Text(num));
					}
					// and what the code puts on a page besides its elements (e.g. the result's rating stars)
					foreach (Renderer r in page.GetComponentsInChildren<Renderer>(true))
					{
						if (!r.enabled || !r.gameObject.activeInHierarchy) { continue; }
						Transform tf = r.transform;
						while (tf != page && null == tf.GetComponent<FUI_Base>()) { tf = tf.parent; }
						if (tf == page) { shown.Add(r.name); }
					}
					if (shown.Count > 0)
					{
						sb.Append(page.name).Append(": ").Append(string.Join(" ", shown)).Append('\n');
					}
				}
			}
			return sb.ToString();
		}

		// the digits a number shows, read back from the glyph areas it uses
		public static string Number_Text(FUI_Number p_num)
		{
			Rect_QUALARA[] uvs = (Rect_QUALARA[])typeof(FUI_Number).GetField("m_Ary_UV", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p_num);
			if (null == uvs || null == FUI_Number.Map) { return ""; }
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (Rect_QUALARA uv in uvs)
			{
				if (null == uv) { continue; }
				string key = FUI_Number.Map.Dict.FirstOrDefault(kv => ReferenceEquals(kv.Value.UV, uv)).Key;
				char g = null == key ? '?' : key[key.Length - 1];
				int at = "mdcps".IndexOf(g);
				sb.Append(at < 0 ? g : "-.:%/"[at]);
			}
			return sb.ToString();
		}
	}
}
