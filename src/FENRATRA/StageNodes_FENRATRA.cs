/*
 * Snaps stage objects onto their anchor nodes. CspMgr_FENRATRA moves each child of
 * /Stage/CarStartPosition onto its StartPoint. CarMgr_FENRATRA moves each child of /Stage/Cars
 * onto the start-position node named like its CarStartPosition. Calling the CSP update first lets
 * the cars land on the current start points.
 */
using UnityEngine;

namespace FENRATRA
{
    public class CamPos_FENRATRA : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {
            // Refreshed every frame; Unity reports the x angle in the 0 to 360 range, so a slight
            // upward tilt reads as about 350, not -10.
            Position_Y = transform.position.y;

            Angle_X = transform.eulerAngles.x;
        }

        public float Position_Y;
        public float Angle_X;
    }
    public class CarMgr_FENRATRA : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {
        }

        /// <summary>
        /// A child is skipped and keeps its position if it lacks Car_FENRATRA or a
        /// CarStartPosition, or if no node matches that name.
        /// </summary>
        public static void updatePosition_Cars()
        {
            Transform t1, t2;

            t1 = QUALARA.GO_QUALARA.Find("/Stage/Cars");

            Car_FENRATRA c;
            foreach (Transform rs in t1)
            {
                c = rs.GetComponent<Car_FENRATRA>();
                if (null == c)
                {
                    continue;
                }

                if (null == c.CarStartPosition)
                {
                    continue;
                }

                // The target is found by name under /Stage/CarStartPosition, not taken from the
                // reference itself.
                t2 = QUALARA.GO_QUALARA.Find("/Stage/CarStartPosition/" + c.CarStartPosition.name);
                if (null == t2)
                {
                    continue;
                }
                //updata the position of cars follow the positions of CarStartPosition
                rs.transform.position = t2.transform.position;
            }
        }
        [System.Serializable]
        public class CPD
        {
        }
        public CPD m_CPD;
    }
    public class CmtMgr_FENRATRA : MonoBehaviour
    {

        void Start()
        {

        }
        void Update()
        {
        }

        public static void updatePosition_CMT()
        {
        }

        [System.Serializable]
        public class CPD
        {
        }
        public CPD m_CPD;
    }

    public class CspMgr_FENRATRA : MonoBehaviour
    {

        void Start()
        {

        }
        void Update()
        {

        }

        public static void updatePosition_CSP()
        {
            Transform t;

            t = QUALARA.GO_QUALARA.Find("/Stage/CarStartPosition");

            CarStartPosition_FENRATRA csp;
            StartPoint_FENRATRA sp;

            foreach (Transform rs in t)
            {
                // Children without this component or without a StartPoint stay where they are.
                csp = rs.GetComponent<CarStartPosition_FENRATRA>();
                if (null == csp)
                {
                    continue;
                }

                sp = csp.StartPoint;
                if (null == sp)
                {
                    continue;
                }

                //updata the position of CSP follow the positions of StartPoint
                rs.position = sp.transform.position;

            }
        }

        [System.Serializable]
        public class CPD
        {
        }
        public CPD m_CPD;
    }
}
