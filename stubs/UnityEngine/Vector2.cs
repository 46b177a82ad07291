// Stand-in for UnityEngine.Vector2 (Unity 4): a plain struct with Unity's operators and conversions.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public const float kEpsilon = 1e-05f;

		public float x;
		public float y;

		public Vector2(float p_x, float p_y)
		{
			x = p_x;
			y = p_y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }

		public static Vector2 operator +(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x + p_b.x, p_a.y + p_b.y); }
		public static Vector2 operator -(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x - p_b.x, p_a.y - p_b.y); }
		public static Vector2 operator -(Vector2 p_a) { return new Vector2(-p_a.x, -p_a.y); }
		public static Vector2 operator *(Vector2 p_a, float p_d) { return new Vector2(p_a.x * p_d, p_a.y * p_d); }
		public static Vector2 operator *(float p_d, Vector2 p_a) { return new Vector2(p_a.x * p_d, p_a.y * p_d); }
		public static Vector2 operator /(Vector2 p_a, float p_d) { return new Vector2(p_a.x / p_d, p_a.y / p_d); }

		public static bool operator ==(Vector2 p_lhs, Vector2 p_rhs)
		{
			return (p_lhs - p_rhs).sqrMagnitude < kEpsilon * kEpsilon;
		}

		public static bool operator !=(Vector2 p_lhs, Vector2 p_rhs)
		{
			return !(p_lhs == p_rhs);
		}

		// Unity: Vector2 <-> Vector3 convert implicitly (z dropped / z = 0).
		public static implicit operator Vector2(Vector3 p_v) { return new Vector2(p_v.x, p_v.y); }
		public static implicit operator Vector3(Vector2 p_v) { return new Vector3(p_v.x, p_v.y, 0f); }

		public override bool Equals(object p_other)
		{
			if (!(p_other is Vector2))
			{
				return false;
			}
			Vector2 v = (Vector2)p_other;
			return x.Equals(v.x) && y.Equals(v.y);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}
}
