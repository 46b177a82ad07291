/*
 * Scene component: Awake resets the environment initializer and constructs it around a new
 * Main_FENRATRA, attaching Camera_UI_FENRATRA to any transform named Camera_UI. Each Update steps
 * input, then Main if present, then saves Perfs_FENRATRA.
 */
using UnityEngine;
using Sys;
using QUALARA;

namespace FENRATRA
{
	public class Scene_Main_FENRATRA : Sys.MonoBase
	{
		void Awake()
		{
			Sys.Env.Initializer.Reset();
			Sys.Env.Construct(new Main_FENRATRA(),delegate(Transform p_tf)
			{
				switch(p_tf.name)
				{
					case "Camera_UI":
					{
						Sys.Env.Initializer.Add("Camera_UI");
						p_tf.gameObject.AddComponent<Camera_UI_FENRATRA>();
						break;
					}
				}
				// The callback returns null for every transform, matched or not.
				return null;
			});
		}
		
		void Start ()
		{
			Application.runInBackground = true;
			Application.targetFrameRate = 60;
			Input.simulateMouseWithTouches = true;
		}
		
		void Update()
		{
			Input_QUALARA.Framemove();
			if(Main != null)
			{
				Main.Framemove();
			}
			Perfs_FENRATRA.Save();
		}
		void OnGUI()
		{
			if(Main != null)
			{
				Main.OnGUI();
			}
		}
	}	
}
