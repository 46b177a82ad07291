// Stand-in for UnityEngine.Vector4 (Unity 4): a plain struct (rows and columns of Matrix4x4).
using System;

namespace UnityEngine
{
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float p_x, float p_y, float p_z, float p_w)
		{
			x = p_x;
			y = p_y;
			z = p_z;
			w = p_w;
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
