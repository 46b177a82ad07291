// Stand-in for UnityEngine.Random (Unity 4): a seeded generator, so runs and tests repeat.
// Range(int, int) excludes max; Range(float, float) and value include both ends.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed;
		static System.Random s_Rand = new System.Random(0);

		// Unity 4: setting the seed restarts the sequence.
		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Rand = new System.Random(value);
			}
		}

		public static float value
		{
			get { return (float)(s_Rand.Next(0x1000001) / (double)0x1000000); }
		}

		public static float Range(float p_min, float p_max)
		{
			return p_min + value * (p_max - p_min);
		}

		public static int Range(int p_min, int p_max)
		{
			if (p_min < p_max)
			{
				return p_min + s_Rand.Next(p_max - p_min);
			}
			if (p_min > p_max)
			{
				return p_max + 1 + s_Rand.Next(p_min - p_max);
			}
			return p_min;
		}
	}
}
