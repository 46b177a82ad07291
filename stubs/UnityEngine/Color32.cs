// Stand-in for UnityEngine.Color32 (Unity 4): RGBA bytes, converting to and from Color as Unity does.
using System;

namespace UnityEngine
{
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte p_r, byte p_g, byte p_b, byte p_a)
		{
			r = p_r;
			g = p_g;
			b = p_b;
			a = p_a;
		}

		// Unity 4: each channel clamped to 0..1, times 255, truncated.
		public static implicit operator Color32(Color p_c)
		{
			return new Color32((byte)(Mathf.Clamp01(p_c.r) * 255f), (byte)(Mathf.Clamp01(p_c.g) * 255f), (byte)(Mathf.Clamp01(p_c.b) * 255f), (byte)(Mathf.Clamp01(p_c.a) * 255f));
		}

		public static implicit operator Color(Color32 p_c)
		{
			return new Color(p_c.r / 255f, p_c.g / 255f, p_c.b / 255f, p_c.a / 255f);
		}

		public override string ToString()
		{
			return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}
}
