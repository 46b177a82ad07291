// Stand-in for UnityEngine.Quaternion (Unity 4): rotations with Unity's conventions
// (degrees; Euler applies z, then x, then y; eulerAngles in 0..360).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Quaternion also has Slerp, Lerp, LookRotation, FromToRotation, Angle, RotateTowards
	/// and an index accessor, none of which this stub declares, so code that calls them does not
	/// compile against it.
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float p_x, float p_y, float p_z, float p_w)
		{
			x = p_x;
			y = p_y;
			z = p_z;
			w = p_w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get { return P_ToEuler(this); }
			set { this = Euler(value); }
		}

		public static Quaternion Euler(float p_x, float p_y, float p_z)
		{
			return AngleAxis(p_y, Vector3.up) * AngleAxis(p_x, Vector3.right) * AngleAxis(p_z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 p_euler)
		{
			return Euler(p_euler.x, p_euler.y, p_euler.z);
		}

		public static Quaternion AngleAxis(float p_angle, Vector3 p_axis)
		{
			Vector3 n = p_axis.normalized;
			double half = p_angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion p_q)
		{
			return new Quaternion(-p_q.x, -p_q.y, -p_q.z, p_q.w);
		}

		public static float Dot(Quaternion p_a, Quaternion p_b)
		{
			return p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z + p_a.w * p_b.w;
		}

		public static Quaternion operator *(Quaternion p_lhs, Quaternion p_rhs)
		{
			return new Quaternion(
				p_lhs.w * p_rhs.x + p_lhs.x * p_rhs.w + p_lhs.y * p_rhs.z - p_lhs.z * p_rhs.y,
				p_lhs.w * p_rhs.y + p_lhs.y * p_rhs.w + p_lhs.z * p_rhs.x - p_lhs.x * p_rhs.z,
				p_lhs.w * p_rhs.z + p_lhs.z * p_rhs.w + p_lhs.x * p_rhs.y - p_lhs.y * p_rhs.x,
				p_lhs.w * p_rhs.w - p_lhs.x * p_rhs.x - p_lhs.y * p_rhs.y - p_lhs.z * p_rhs.z);
		}

		// Rotates the point: the rotation matrix of the quaternion applied to it.
		public static Vector3 operator *(Quaternion p_q, Vector3 p_p)
		{
			float xx = p_q.x * p_q.x, yy = p_q.y * p_q.y, zz = p_q.z * p_q.z;
			float xy = p_q.x * p_q.y, xz = p_q.x * p_q.z, yz = p_q.y * p_q.z;
			float wx = p_q.w * p_q.x, wy = p_q.w * p_q.y, wz = p_q.w * p_q.z;
			return new Vector3(
				(1f - 2f * (yy + zz)) * p_p.x + 2f * (xy - wz) * p_p.y + 2f * (xz + wy) * p_p.z,
				2f * (xy + wz) * p_p.x + (1f - 2f * (xx + zz)) * p_p.y + 2f * (yz - wx) * p_p.z,
				2f * (xz - wy) * p_p.x + 2f * (yz + wx) * p_p.y + (1f - 2f * (xx + yy)) * p_p.z);
		}

		// Unity: equal when the dot product is above 0.999999.
		public static bool operator ==(Quaternion p_lhs, Quaternion p_rhs)
		{
			return Dot(p_lhs, p_rhs) > 0.999999f;
		}

		public static bool operator !=(Quaternion p_lhs, Quaternion p_rhs)
		{
			return !(p_lhs == p_rhs);
		}

		public override bool Equals(object p_other)
		{
			if (!(p_other is Quaternion))
			{
				return false;
			}
			Quaternion q = (Quaternion)p_other;
			return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}

		// Rotation matrix R = Ry * Rx * Rz: m12 = -sin(x), m02/m22 give y, m10/m11 give z.
		static Vector3 P_ToEuler(Quaternion p_q)
		{
			double qx = p_q.x, qy = p_q.y, qz = p_q.z, qw = p_q.w;
			double n = qx * qx + qy * qy + qz * qz + qw * qw;
			double s = n > 0.0 ? 2.0 / n : 0.0;
			double m00 = 1.0 - s * (qy * qy + qz * qz);
			double m01 = s * (qx * qy - qw * qz);
			double m02 = s * (qx * qz + qw * qy);
			double m10 = s * (qx * qy + qw * qz);
			double m11 = 1.0 - s * (qx * qx + qz * qz);
			double m12 = s * (qy * qz - qw * qx);
			double m22 = 1.0 - s * (qx * qx + qy * qy);
			double ex, ey, ez;
			if (m12 < -0.9999999)
			{
				ex = Math.PI * 0.5;
				ey = Math.Atan2(m01, m00);
				ez = 0.0;
			}
			else if (m12 > 0.9999999)
			{
				ex = -Math.PI * 0.5;
				ey = Math.Atan2(-m01, m00);
				ez = 0.0;
			}
			else
			{
				ex = Math.Asin(-m12);
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			}
			return new Vector3(P_Deg360(ex), P_Deg360(ey), P_Deg360(ez));
		}

		static float P_Deg360(double p_rad)
		{
			double d = p_rad * (180.0 / Math.PI);
			d = d % 360.0;
			if (d < 0.0)
			{
				d += 360.0;
			}
			float f = (float)d;
			return f >= 360f ? 0f : f;
		}
	}
}
