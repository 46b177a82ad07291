using UnityEngine;

namespace FENRATRA
{
    public class Camera_UI3D_4_FENRATRA : Camera_UI3D_FENRATRA
    {
        public static Camera_UI3D_FENRATRA Instance { get; set; }

        // Use this for initialization
        protected override void Start()
        {
            // Each subclass has its own static Instance, set only once Start runs.
            Instance = this;
            // Mask 1 << 4, so this camera draws only layer 4.
            P_Init(4);
        }

        // Update is called once per frame
        protected override void Update()
        {

        }
    }
}
