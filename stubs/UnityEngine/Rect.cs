// Stand-in for UnityEngine.Rect (Unity 4): x/y/width/height with Unity's edge rules
// (setting xMin keeps xMax; setting width keeps x; xMax/yMax move the far edge only).
using System;

namespace UnityEngine
{
	public struct Rect
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float p_left, float p_top, float p_width, float p_height)
		{
			m_XMin = p_left;
			m_YMin = p_top;
			m_Width = p_width;
			m_Height = p_height;
		}

		public static Rect MinMaxRect(float p_left, float p_top, float p_right, float p_bottom)
		{
			return new Rect(p_left, p_top, p_right - p_left, p_bottom - p_top);
		}

		public void Set(float p_left, float p_top, float p_width, float p_height)
		{
			m_XMin = p_left;
			m_YMin = p_top;
			m_Width = p_width;
			m_Height = p_height;
		}

		public float x
		{
			get { return m_XMin; }
			set { m_XMin = value; }
		}

		public float y
		{
			get { return m_YMin; }
			set { m_YMin = value; }
		}

		public float width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		public float xMin
		{
			get { return m_XMin; }
			set
			{
				float oldxmax = xMax;
				m_XMin = value;
				m_Width = oldxmax - m_XMin;
			}
		}

		public float yMin
		{
			get { return m_YMin; }
			set
			{
				float oldymax = yMax;
				m_YMin = value;
				m_Height = oldymax - m_YMin;
			}
		}

		public float xMax
		{
			get { return m_Width + m_XMin; }
			set { m_Width = value - m_XMin; }
		}

		public float yMax
		{
			get { return m_Height + m_YMin; }
			set { m_Height = value - m_YMin; }
		}

		public bool Contains(Vector2 p_point)
		{
			return p_point.x >= xMin && p_point.x < xMax && p_point.y >= yMin && p_point.y < yMax;
		}

		public bool Contains(Vector3 p_point)
		{
			return p_point.x >= xMin && p_point.x < xMax && p_point.y >= yMin && p_point.y < yMax;
		}

		public static bool operator ==(Rect p_lhs, Rect p_rhs)
		{
			return p_lhs.x == p_rhs.x && p_lhs.y == p_rhs.y && p_lhs.width == p_rhs.width && p_lhs.height == p_rhs.height;
		}

		public static bool operator !=(Rect p_lhs, Rect p_rhs)
		{
			return !(p_lhs == p_rhs);
		}

		/// <summary>
		/// Equals here goes through ==, so a rect with a NaN field never equals even itself, unlike
		/// Unity, whose Rect.Equals compares each field with float.Equals and so treats NaN as
		/// equal to NaN.
		/// </summary>
		public override bool Equals(object p_other)
		{
			return p_other is Rect && this == (Rect)p_other;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
