// Stand-in for UnityEngine.Mathf (Unity 4): the float helpers the project calls, with Unity's formulas.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI * 2f / 360f;
		public const float Rad2Deg = 1f / Deg2Rad;

		public static float Sin(float p_f) { return (float)Math.Sin(p_f); }
		public static float Cos(float p_f) { return (float)Math.Cos(p_f); }
		public static float Tan(float p_f) { return (float)Math.Tan(p_f); }
		public static float Acos(float p_f) { return (float)Math.Acos(p_f); }
		public static float Sqrt(float p_f) { return (float)Math.Sqrt(p_f); }
		public static float Floor(float p_f) { return (float)Math.Floor(p_f); }

		public static float Abs(float p_f) { return Math.Abs(p_f); }
		public static int Abs(int p_value) { return Math.Abs(p_value); }

		public static float Min(float p_a, float p_b) { return p_a < p_b ? p_a : p_b; }
		public static int Min(int p_a, int p_b) { return p_a < p_b ? p_a : p_b; }
		public static float Max(float p_a, float p_b) { return p_a > p_b ? p_a : p_b; }
		public static int Max(int p_a, int p_b) { return p_a > p_b ? p_a : p_b; }

		public static float Clamp(float p_value, float p_min, float p_max)
		{
			if (p_value < p_min)
			{
				p_value = p_min;
			}
			else if (p_value > p_max)
			{
				p_value = p_max;
			}
			return p_value;
		}

		public static int Clamp(int p_value, int p_min, int p_max)
		{
			if (p_value < p_min)
			{
				p_value = p_min;
			}
			else if (p_value > p_max)
			{
				p_value = p_max;
			}
			return p_value;
		}

		public static float Clamp01(float p_value)
		{
			if (p_value < 0f)
			{
				return 0f;
			}
			if (p_value > 1f)
			{
				return 1f;
			}
			return p_value;
		}

		public static float InverseLerp(float p_a, float p_b, float p_value)
		{
			if (p_a != p_b)
			{
				return Clamp01((p_value - p_a) / (p_b - p_a));
			}
			return 0f;
		}

		public static float Repeat(float p_t, float p_length)
		{
			return Clamp(p_t - Floor(p_t / p_length) * p_length, 0f, p_length);
		}
	}
}
