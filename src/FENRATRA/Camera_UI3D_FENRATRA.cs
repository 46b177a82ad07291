/*
 * Sets up a perspective camera that draws a single layer over other cameras; each subclass calls
 * P_Init with its layer index from Start.
 */
using UnityEngine;
using Sys;

namespace FENRATRA
{
    public class Camera_UI3D_FENRATRA : MonoBehaviour
    {
        public Camera Cam { get; set; }

        // Use this for initialization
        protected virtual void Start()
        {
        }

        // Update is called once per frame
        protected virtual void Update()
        {

        }

        protected void P_Init(int p_idx)
        {
            float hw = Screen.width / 2;
            hw *= 1.2f;
            // Example: at 1024x768, aspect is 0.75, so hw goes from 512 to 614.4 to 819.2, and the
            // camera sits farther back.
            float aspect = (float)Screen.width / (float)Screen.height / ( 16.0f / 9.0f );
            hw /= aspect;

            Cam = GetComponent<Camera>();
            Cam.transform.localPosition = new Vector3( 0, 0, -hw );
            Cam.nearClipPlane = hw / 2.0f;
            Cam.farClipPlane = Cam.nearClipPlane + hw;
            Cam.fieldOfView = 50.0f;
            Cam.clearFlags = CameraClearFlags.Depth;
            // An index of 3 gives mask 8, so this camera draws only layer 3.
            Cam.cullingMask = 1 << p_idx;
        }
    }
}
