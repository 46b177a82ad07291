// Stand-in for UnityEngine.Vector3 (Unity 4): a plain struct with Unity's operators and formulas.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public const float kEpsilon = 1e-05f;

		public float x;
		public float y;
		public float z;

		public Vector3(float p_x, float p_y, float p_z)
		{
			x = p_x;
			y = p_y;
			z = p_z;
		}

		public Vector3(float p_x, float p_y)
		{
			x = p_x;
			y = p_y;
			z = 0f;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { return Normalize(this); } }

		public static Vector3 Normalize(Vector3 p_value)
		{
			float mag = p_value.magnitude;
			if (mag > kEpsilon)
			{
				return p_value / mag;
			}
			return zero;
		}

		public static float Dot(Vector3 p_lhs, Vector3 p_rhs)
		{
			return p_lhs.x * p_rhs.x + p_lhs.y * p_rhs.y + p_lhs.z * p_rhs.z;
		}

		public static Vector3 Cross(Vector3 p_lhs, Vector3 p_rhs)
		{
			return new Vector3(p_lhs.y * p_rhs.z - p_lhs.z * p_rhs.y, p_lhs.z * p_rhs.x - p_lhs.x * p_rhs.z, p_lhs.x * p_rhs.y - p_lhs.y * p_rhs.x);
		}

		// Unity 4: the angle in degrees between the two directions, 0..180.
		public static float Angle(Vector3 p_from, Vector3 p_to)
		{
			return Mathf.Acos(Mathf.Clamp(Dot(p_from.normalized, p_to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector3 Lerp(Vector3 p_from, Vector3 p_to, float p_t)
		{
			p_t = Mathf.Clamp01(p_t);
			return new Vector3(p_from.x + (p_to.x - p_from.x) * p_t, p_from.y + (p_to.y - p_from.y) * p_t, p_from.z + (p_to.z - p_from.z) * p_t);
		}

		public static Vector3 operator +(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z); }
		public static Vector3 operator -(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z); }
		public static Vector3 operator -(Vector3 p_a) { return new Vector3(-p_a.x, -p_a.y, -p_a.z); }
		public static Vector3 operator *(Vector3 p_a, float p_d) { return new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d); }
		public static Vector3 operator *(float p_d, Vector3 p_a) { return new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d); }
		public static Vector3 operator /(Vector3 p_a, float p_d) { return new Vector3(p_a.x / p_d, p_a.y / p_d, p_a.z / p_d); }

		// Unity: equal when closer than 1e-5.
		public static bool operator ==(Vector3 p_lhs, Vector3 p_rhs)
		{
			return (p_lhs - p_rhs).sqrMagnitude < kEpsilon * kEpsilon;
		}

		public static bool operator !=(Vector3 p_lhs, Vector3 p_rhs)
		{
			return !(p_lhs == p_rhs);
		}

		public override bool Equals(object p_other)
		{
			if (!(p_other is Vector3))
			{
				return false;
			}
			Vector3 v = (Vector3)p_other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}
}
