using UnityEngine;

namespace FENRATRA
{
    public class Camera_UI3D_3_FENRATRA : Camera_UI3D_FENRATRA
    {
        public static Camera_UI3D_FENRATRA Instance { get; set; }

        // Use this for initialization
        protected override void Start()
        {
            // Each subclass has its own static Instance, set only once Start runs.
            Instance = this;
            // Mask 1 << 3, so this camera draws only layer 3.
            P_Init(3);
        }

        // Update is called once per frame
        protected override void Update()
        {

        }
    }
}
