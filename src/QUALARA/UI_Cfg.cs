using UnityEngine;

namespace QUALARA
{
// The UI's tuning values, read from the game config (GameCfg_FENRATRA, <ui>). The button values have working
// defaults so that a click completes before the config is read.
public static class UI_Cfg
{
	public static class Button
	{
		public static float Scale = 0.9f;
		public static float Speed = 10f;
		/// <summary>
		/// Scale_V3 holds Scale on every axis, so a change to one needs the same change to the
		/// other.
		/// </summary>
		public static Vector3 Scale_V3 = new Vector3(0.9f, 0.9f, 0.9f);
	}

	public static class Switch
	{
		/// <summary>
		/// Switch, Gift, PointWarning and Buy have no defaults and read 0 until the config sets
		/// them.
		/// </summary>
		public static float Speed;
	}

	public static class Gift
	{
		public static float Speed;
	}

	public static class PointWarning
	{
		public static float Interval;
	}

	public static class Buy
	{
		public static class Enlarge
		{
			public static float Speed;
			public static float Limit;
			public static float Wait;
		}

		public static class Shrink
		{
			public static float Speed;
			public static float Limit;
			public static float Wait;
		}
	}
}
}
