using UnityEngine;

namespace FENRATRA
{
    // The tilt steering input of the race scene (Unity's Standard Assets CrossPlatformInput keeps one):
    // the race forgets it when it ends. The steering itself reads Input.acceleration (CarMove_FENRATRA).
    public class TiltInput : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. A second TiltInput overwrites the first, and nothing here clears it.
        /// </summary>
        public static TiltInput Instance { get; set; }

        void Awake()
        {
            Instance = this;
        }
    }
}
