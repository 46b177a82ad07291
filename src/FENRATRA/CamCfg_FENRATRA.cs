using UnityEngine;

namespace FENRATRA
{
    // The race camera's lens. The default one is Unity's default camera (60 degrees, clip 0.3 .. 1000).
    // Apply leaves a missing camera alone.
    public class CamCfg_FENRATRA
    {
        private float m_FieldOfView = 60.0f;
        private float m_Near = 0.3f;
        private float m_Far = 1000.0f;

        /// <summary>
        /// Returns a new object each call, holding Unity's defaults; nothing is read from a file.
        /// </summary>
        public static CamCfg_FENRATRA Load_Defaut()
        {
            return new CamCfg_FENRATRA();
        }

        public void Apply(Camera p_cam)
        {
            if (null == p_cam)
            {
                return;
            }
            // All three are set together, so a camera changed elsewhere returns to this lens.
            p_cam.fieldOfView = m_FieldOfView;
            p_cam.nearClipPlane = m_Near;
            p_cam.farClipPlane = m_Far;
        }
    }
}
