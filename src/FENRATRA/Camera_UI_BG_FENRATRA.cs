using UnityEngine;
using Sys;

namespace FENRATRA
{
    public class Camera_UI_BG_FENRATRA : MonoBase
    {
        public const string Name = "Camera_UI_BG";

        // Use this for initialization
        void Start()
        {
            Env.Initializer.Remove( Name );
            // Half the screen height makes one world unit one pixel.
            GetComponent<Camera>().orthographicSize = Screen.height * 0.5f;
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
