/*
 * Static helpers over Unity Vector3 values: a compass-style heading measured around the vertical
 * axis (0 to 360, or wrapped to -180..180), inclusive box containment, exact comparison of three
 * vector pairs, wrapping of an angle in degrees, and rotation of a point within the XZ or XY
 * plane. The two-point overloads turn the pair into the direction from source to destination and
 * defer to the single-vector form.
 */
using UnityEngine;

namespace QUALARA
{
    public class Vector_QUALARA
    {
        #region Vector
        // determinate the signed angle (-180~180) based on stdz
        public static float Angle_Z_PI(Vector3 p_src, Vector3 p_dest)
        {
            return Angle_Z_PI(p_dest - p_src);
        }
        /// <summary>
        /// Wraps the heading from Angle_Z into -180..180: 270 becomes -90, and a straight-forward
        /// vector (Angle_Z gives 360) becomes 0.
        /// </summary>
        public static float Angle_Z_PI(Vector3 p_val)
        {
            float ret = Angle_Z(p_val) % 360f;
            if (ret > 180f) {
                ret -= 360f;
            }
            return ret;
        }
        // North
        public static float Angle_Z(Vector3 p_src, Vector3 p_dest)
        {
            return Angle_Z(p_dest - p_src);
        }
        /// <summary>
        /// Vector3.Angle is unsigned (0..180), so the sign of x decides the half: (1,0,0) gives 90,
        /// (-1,0,0) gives 360 - 90 = 270, and (0,0,1) falls to the else branch and gives 360.
        /// </summary>
        public static float Angle_Z(Vector3 p_val)
        {
            float ret = 0f;
            // Dropping the height makes the heading depend only on the horizontal direction.
            p_val.y = 0f;
            if (p_val.x > 0f) {
                ret = Vector3.Angle(Vector3.forward, p_val);
            } else {
                ret = 360f - Vector3.Angle(Vector3.forward, p_val);
            }
            if (ret > 360f) {
                return ret % 360f;
            }
            return ret;
        }
        
        /// <summary>
        /// Both the min and max faces count as inside, since only strict comparisons reject a
        /// point.
        /// </summary>
        public static bool Contains_Bound(Vector3 p_tgt, Bounds p_bound)
        {
            if (p_tgt.x < p_bound.min.x) return false;
            if (p_tgt.y < p_bound.min.y) return false;
            if (p_tgt.z < p_bound.min.z) return false;
            if (p_tgt.x > p_bound.max.x) return false;
            if (p_tgt.y > p_bound.max.y) return false;
            if (p_tgt.z > p_bound.max.z) return false;
            return true;
        }

        /// <summary>
        /// Uses exact float equality with no tolerance, so values that differ by rounding compare
        /// unequal.
        /// </summary>
        public static bool Compare(Vector3 p_src1, Vector3 p_src2, Vector3 p_src3,
            Vector3 p_dest1, Vector3 p_dest2, Vector3 p_dest3)
        {
            if (p_src1.x != p_dest1.x) return false;
            if (p_src1.y != p_dest1.y) return false;
            if (p_src1.z != p_dest1.z) return false;
            if (p_src2.x != p_dest2.x) return false;
            if (p_src2.y != p_dest2.y) return false;
            if (p_src2.z != p_dest2.z) return false;
            if (p_src3.x != p_dest3.x) return false;
            if (p_src3.y != p_dest3.y) return false;
            if (p_src3.z != p_dest3.z) return false;
            return true;
        }
        public static float Angle_PI(float p_val)
        {
            float ret;
            // C# % keeps the sign of the dividend, so 540 becomes 180 (not above 180, kept) and
            // -270 stays -270 until the branch below turns it into 90.
            ret = p_val % 360f;
            if (ret > 180f) {
                ret -= 360f;
            }
            else if (ret < -180f) {
                ret = 360f + ret;
            }
            return ret;
        }
        #endregion
       

        #region Transform
        /// <summary>
        /// Rotates around the Y axis by degrees and discards the Y component; for example (1,0,0)
        /// at 90 gives x = 0, z = -1.
        /// </summary>
        public static Vector3 Rotate_Y(Vector3 p_pos, float p_angle)
        {
            float   x,
                    z;
            x = Mathf.Cos(p_angle * Mathf.Deg2Rad) * p_pos.x + Mathf.Sin(p_angle * Mathf.Deg2Rad) * p_pos.z;
            z = -Mathf.Sin(p_angle * Mathf.Deg2Rad) * p_pos.x + Mathf.Cos(p_angle * Mathf.Deg2Rad) * p_pos.z;
            return new Vector3(x, 0f, z);
        }
        /// <summary>
        /// Same rotation carried out in the XY plane; the Z component of the result is always 0.
        /// </summary>
        public static Vector3 Rotate_Z(Vector3 p_pos, float p_angle)
        {
            float   x,
                    y;
            x = Mathf.Cos(p_angle * Mathf.Deg2Rad) * p_pos.x + Mathf.Sin(p_angle * Mathf.Deg2Rad) * p_pos.y;
            y = -Mathf.Sin(p_angle * Mathf.Deg2Rad) * p_pos.x + Mathf.Cos(p_angle * Mathf.Deg2Rad) * p_pos.y;
            return new Vector3(x, y, 0f);
        }
        #endregion
    }
}
