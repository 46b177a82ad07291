using UnityEngine;
using Sys;

namespace FENRATRA
{
    // The UI camera (the scene's "Camera_UI"): orthographic, one unit a screen pixel, sees layer UI.
    public class Camera_UI_FENRATRA : MonoBase
    {
        public const string Name = "Camera_UI";

        public static Camera_UI_FENRATRA Instance { get; set; }

        void Awake()
        {
            Instance = this;
            Camera cam = GetComponent<Camera>();
            cam.orthographic = true;
            // Half the screen height makes one unit one pixel; a 1080 px screen gives a size of
            // 540.
            cam.orthographicSize = Screen.height * 0.5f;
            cam.cullingMask = 1 << Env.Layer.UI;
        }

        void Start()
        {
            // Start runs only after every object's Awake, so the name is removed once setup is
            // done.
            Env.Initializer.Remove( Name );
        }
    }
}
