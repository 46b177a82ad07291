// Stand-in for UnityEngine.Color (Unity 4): RGBA floats 0..1 and Unity's named colours.
using System;

namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float p_r, float p_g, float p_b, float p_a)
		{
			r = p_r;
			g = p_g;
			b = p_b;
			a = p_a;
		}

		public Color(float p_r, float p_g, float p_b)
		{
			r = p_r;
			g = p_g;
			b = p_b;
			a = 1f;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

		/// <summary>
		/// Compares each channel exactly in this stub, unlike Unity, whose == compares as Vector4
		/// does and lets tiny float differences count as equal.
		/// </summary>
		public static bool operator ==(Color p_lhs, Color p_rhs)
		{
			return p_lhs.r == p_rhs.r && p_lhs.g == p_rhs.g && p_lhs.b == p_rhs.b && p_lhs.a == p_rhs.a;
		}

		public static bool operator !=(Color p_lhs, Color p_rhs)
		{
			return !(p_lhs == p_rhs);
		}

		public override bool Equals(object p_other)
		{
			return p_other is Color && this == (Color)p_other;
		}

		public override int GetHashCode()
		{
			return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}
}
