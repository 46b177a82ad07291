using System.Linq;
using FENRATRA;
using FUI;
using QUALARA;
using UnityEngine;

namespace Player
{
	// What the Game scene holds, built as the editor did before it saved the scene:
	// the race cameras (the chase camera on Camera_Main), the UI camera, the UI tree from the layout, and the scene's start class.
	public static class GameScene
	{
		public static void Register()
		{
			UnityEngine.Host.RegisterScene("Game", Build);
		}

		public static void Build()
		{
			Transform pivot = GO_QUALARA.New("Pivot", GO_QUALARA.New("CarCameraRig", new GameObject("Cameras").transform));
			GameObject main = new GameObject("Camera_Main");
			main.transform.parent = pivot;
			main.AddComponent<Camera>();
			main.AddComponent<Camera_Game_FENRATRA>();
			GameObject sky = new GameObject("Camera_Sky");
			sky.transform.parent = main.transform;
			sky.AddComponent<Camera>();
			new GameObject("Camera_UI").AddComponent<Camera>();
			UICore.Create("game", "game", FUI_Mgr.IDary_Game, null,
				FUI_Mgr.IDary_Game.Select(id => FUI_Mgr.loadTS(id, 2048, 2048)).ToArray(), null);
			new GameObject("Scene_Game").AddComponent<Scene_Game_FENRATRA>();
		}
	}
}
