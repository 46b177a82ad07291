using UnityEngine;

namespace FENRATRA
{
    // The race's chase camera: each frame it stands Distance metres behind the followed car (CarMove, else the
    // user's car), raised to look down on it by Angle_X degrees, and looks the way the car goes.
    public class Camera_Game_FENRATRA : MonoBehaviour
    {
        public static Camera_Game_FENRATRA Instance { get; set; }
        public static float Distance = 10.0f;
        public static float Angle_X = 25.0f;

        public CarMove_FENRATRA CarMove { get; set; }

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (this == Instance)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Runs in LateUpdate, after the cars' Update has moved them, so the camera does not trail
        /// a frame behind.
        /// </summary>
        void LateUpdate()
        {
            UpdateCamera();
        }

        public void UpdateCamera()
        {
            CarMove_FENRATRA cm = CarMove;
            if (null == cm)
            {
                cm = CarMove_FENRATRA.User;
            }
            if (null == cm)
            {
                return;
            }
            Transform tf = cm.transform;
            // Only the car's yaw is used, so the car's pitch and roll never tilt the camera.
            Quaternion rot = Quaternion.Euler(Angle_X, tf.eulerAngles.y, 0);
            // E.g. with Distance 10 and Angle_X 25 the camera sits about 4.2 above and 9.1 behind
            // the car.
            transform.position = tf.position - rot * Vector3.forward * Distance;
            transform.rotation = rot;
        }
    }
}
