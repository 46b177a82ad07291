// Stand-in for UnityEngine.Matrix4x4 (Unity 4): a 4x4 float matrix, column vectors, mRowColumn fields,
// [row, column] and [index = row + column * 4] indexers, as Unity has it.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Matrix4x4, this stub declares no == or != operators, so comparing two
	/// matrices with == does not compile and Equals falls back to the default field-by-field struct
	/// comparison. Unity members such as zero, transpose, GetColumn, GetRow, Ortho and Perspective
	/// are absent as well.
	/// </summary>
	public struct Matrix4x4
	{
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		public float this[int p_row, int p_column]
		{
			get { return this[p_row + p_column * 4]; }
			set { this[p_row + p_column * 4] = value; }
		}

		public float this[int p_index]
		{
			get
			{
				switch (p_index)
				{
					case 0: return m00;
					case 1: return m10;
					case 2: return m20;
					case 3: return m30;
					case 4: return m01;
					case 5: return m11;
					case 6: return m21;
					case 7: return m31;
					case 8: return m02;
					case 9: return m12;
					case 10: return m22;
					case 11: return m32;
					case 12: return m03;
					case 13: return m13;
					case 14: return m23;
					case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (p_index)
				{
					case 0: m00 = value; break;
					case 1: m10 = value; break;
					case 2: m20 = value; break;
					case 3: m30 = value; break;
					case 4: m01 = value; break;
					case 5: m11 = value; break;
					case 6: m21 = value; break;
					case 7: m31 = value; break;
					case 8: m02 = value; break;
					case 9: m12 = value; break;
					case 10: m22 = value; break;
					case 11: m32 = value; break;
					case 12: m03 = value; break;
					case 13: m13 = value; break;
					case 14: m23 = value; break;
					case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m22 = 1f;
				m.m33 = 1f;
				return m;
			}
		}

		// Translation * Rotation * Scale.
		public static Matrix4x4 TRS(Vector3 p_pos, Quaternion p_q, Vector3 p_s)
		{
			Vector3 cx = p_q * new Vector3(p_s.x, 0f, 0f);
			Vector3 cy = p_q * new Vector3(0f, p_s.y, 0f);
			Vector3 cz = p_q * new Vector3(0f, 0f, p_s.z);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = cx.x; m.m10 = cx.y; m.m20 = cx.z;
			m.m01 = cy.x; m.m11 = cy.y; m.m21 = cy.z;
			m.m02 = cz.x; m.m12 = cz.y; m.m22 = cz.z;
			m.m03 = p_pos.x; m.m13 = p_pos.y; m.m23 = p_pos.z;
			m.m33 = 1f;
			return m;
		}

		public static Matrix4x4 operator *(Matrix4x4 p_lhs, Matrix4x4 p_rhs)
		{
			Matrix4x4 m = new Matrix4x4();
			for (int r = 0; r < 4; r++)
			{
				for (int c = 0; c < 4; c++)
				{
					m[r, c] = p_lhs[r, 0] * p_rhs[0, c] + p_lhs[r, 1] * p_rhs[1, c] + p_lhs[r, 2] * p_rhs[2, c] + p_lhs[r, 3] * p_rhs[3, c];
				}
			}
			return m;
		}

		public static Vector4 operator *(Matrix4x4 p_lhs, Vector4 p_v)
		{
			return new Vector4(
				p_lhs.m00 * p_v.x + p_lhs.m01 * p_v.y + p_lhs.m02 * p_v.z + p_lhs.m03 * p_v.w,
				p_lhs.m10 * p_v.x + p_lhs.m11 * p_v.y + p_lhs.m12 * p_v.z + p_lhs.m13 * p_v.w,
				p_lhs.m20 * p_v.x + p_lhs.m21 * p_v.y + p_lhs.m22 * p_v.z + p_lhs.m23 * p_v.w,
				p_lhs.m30 * p_v.x + p_lhs.m31 * p_v.y + p_lhs.m32 * p_v.z + p_lhs.m33 * p_v.w);
		}

		// With the perspective divide.
		public Vector3 MultiplyPoint(Vector3 p_v)
		{
			Vector4 r = this * new Vector4(p_v.x, p_v.y, p_v.z, 1f);
			float w = 1f / r.w;
			return new Vector3(r.x * w, r.y * w, r.z * w);
		}

		public Vector3 MultiplyPoint3x4(Vector3 p_v)
		{
			return new Vector3(
				m00 * p_v.x + m01 * p_v.y + m02 * p_v.z + m03,
				m10 * p_v.x + m11 * p_v.y + m12 * p_v.z + m13,
				m20 * p_v.x + m21 * p_v.y + m22 * p_v.z + m23);
		}

		public Vector3 MultiplyVector(Vector3 p_v)
		{
			return new Vector3(
				m00 * p_v.x + m01 * p_v.y + m02 * p_v.z,
				m10 * p_v.x + m11 * p_v.y + m12 * p_v.z,
				m20 * p_v.x + m21 * p_v.y + m22 * p_v.z);
		}

		// General inverse (cofactors); the zero matrix when singular, as Unity returns.
		public Matrix4x4 inverse
		{
			get
			{
				double[] a = new double[16];
				for (int i = 0; i < 16; i++)
				{
					a[i] = this[i / 4, i % 4];
				}
				double[] inv = new double[16];
				inv[0] = a[5] * a[10] * a[15] - a[5] * a[11] * a[14] - a[9] * a[6] * a[15] + a[9] * a[7] * a[14] + a[13] * a[6] * a[11] - a[13] * a[7] * a[10];
				inv[4] = -a[4] * a[10] * a[15] + a[4] * a[11] * a[14] + a[8] * a[6] * a[15] - a[8] * a[7] * a[14] - a[12] * a[6] * a[11] + a[12] * a[7] * a[10];
				inv[8] = a[4] * a[9] * a[15] - a[4] * a[11] * a[13] - a[8] * a[5] * a[15] + a[8] * a[7] * a[13] + a[12] * a[5] * a[11] - a[12] * a[7] * a[9];
				inv[12] = -a[4] * a[9] * a[14] + a[4] * a[10] * a[13] + a[8] * a[5] * a[14] - a[8] * a[6] * a[13] - a[12] * a[5] * a[10] + a[12] * a[6] * a[9];
				inv[1] = -a[1] * a[10] * a[15] + a[1] * a[11] * a[14] + a[9] * a[2] * a[15] - a[9] * a[3] * a[14] - a[13] * a[2] * a[11] + a[13] * a[3] * a[10];
				inv[5] = a[0] * a[10] * a[15] - a[0] * a[11] * a[14] - a[8] * a[2] * a[15] + a[8] * a[3] * a[14] + a[12] * a[2] * a[11] - a[12] * a[3] * a[10];
				inv[9] = -a[0] * a[9] * a[15] + a[0] * a[11] * a[13] + a[8] * a[1] * a[15] - a[8] * a[3] * a[13] - a[12] * a[1] * a[11] + a[12] * a[3] * a[9];
				inv[13] = a[0] * a[9] * a[14] - a[0] * a[10] * a[13] - a[8] * a[1] * a[14] + a[8] * a[2] * a[13] + a[12] * a[1] * a[10] - a[12] * a[2] * a[9];
				inv[2] = a[1] * a[6] * a[15] - a[1] * a[7] * a[14] - a[5] * a[2] * a[15] + a[5] * a[3] * a[14] + a[13] * a[2] * a[7] - a[13] * a[3] * a[6];
				inv[6] = -a[0] * a[6] * a[15] + a[0] * a[7] * a[14] + a[4] * a[2] * a[15] - a[4] * a[3] * a[14] - a[12] * a[2] * a[7] + a[12] * a[3] * a[6];
				inv[10] = a[0] * a[5] * a[15] - a[0] * a[7] * a[13] - a[4] * a[1] * a[15] + a[4] * a[3] * a[13] + a[12] * a[1] * a[7] - a[12] * a[3] * a[5];
				inv[14] = -a[0] * a[5] * a[14] + a[0] * a[6] * a[13] + a[4] * a[1] * a[14] - a[4] * a[2] * a[13] - a[12] * a[1] * a[6] + a[12] * a[2] * a[5];
				inv[3] = -a[1] * a[6] * a[11] + a[1] * a[7] * a[10] + a[5] * a[2] * a[11] - a[5] * a[3] * a[10] - a[9] * a[2] * a[7] + a[9] * a[3] * a[6];
				inv[7] = a[0] * a[6] * a[11] - a[0] * a[7] * a[10] - a[4] * a[2] * a[11] + a[4] * a[3] * a[10] + a[8] * a[2] * a[7] - a[8] * a[3] * a[6];
				inv[11] = -a[0] * a[5] * a[11] + a[0] * a[7] * a[9] + a[4] * a[1] * a[11] - a[4] * a[3] * a[9] - a[8] * a[1] * a[7] + a[8] * a[3] * a[5];
				inv[15] = a[0] * a[5] * a[10] - a[0] * a[6] * a[9] - a[4] * a[1] * a[10] + a[4] * a[2] * a[9] + a[8] * a[1] * a[6] - a[8] * a[2] * a[5];
				double det = a[0] * inv[0] + a[1] * inv[4] + a[2] * inv[8] + a[3] * inv[12];
				Matrix4x4 m = new Matrix4x4();
				if (det == 0.0)
				{
					return m;
				}
				det = 1.0 / det;
				for (int i = 0; i < 16; i++)
				{
					m[i / 4, i % 4] = (float)(inv[i] * det);
				}
				return m;
			}
		}

		public override string ToString()
		{
			System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
			return string.Format(ci, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n", m00, m01, m02, m03)
				+ string.Format(ci, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n", m10, m11, m12, m13)
				+ string.Format(ci, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n", m20, m21, m22, m23)
				+ string.Format(ci, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n", m30, m31, m32, m33);
		}
	}
}
