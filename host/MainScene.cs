using System.Linq;
using FENRATRA;
using FUI;
using QUALARA;
using UnityEngine;

namespace Player
{
	// What the Main scene holds, built as the editor did before it saved the scene:
	// the objects the code finds by name, the UI tree from the layout, and the scene's start class.
	public static class MainScene
	{
		public static void Register()
		{
			UnityEngine.Host.RegisterScene("Main", Build);
		}

		public static void Build()
		{
			GameObject cam = new GameObject("Camera_UI");
			cam.AddComponent<Camera>();
			GameObject role = new GameObject("Role_UI");
			new GameObject("Locator").transform.parent = role.transform;
			new GameObject("Cameras");
			new GameObject("PayCallbackObj").AddComponent<PayCallbackObj>();
			UICore.Create("main", "main", FUI_Mgr.IDary_Main, null,
				FUI_Mgr.IDary_Main.Select(id => FUI_Mgr.loadTS(id, 2048, 2048)).ToArray(), null);
			new GameObject("Scene_Main").AddComponent<Scene_Main_FENRATRA>();
		}
	}
}
