using System.Collections.Generic;
using UnityEngine;

namespace Sys
{
	// Scene set-up: Construct walks the loaded scene and starts its main.
	public static class Env
	{
		public delegate object D_Construct(Transform p_tf);

		// Names of the scene objects still setting themselves up: Add when one is created, Remove when its Start ran.
		public static class Initializer
		{
			private static List<string> m_List = new List<string>();

			public static void Reset()
			{
				m_List.Clear();
			}

			public static void Add(string p_name)
			{
				m_List.Add(p_name);
			}

			public static void Remove(string p_name)
			{
				m_List.Remove(p_name);
			}
		}

		// The layers the project uses (Unity's built-in ones and the project's own, from 8 up).
		public static class Layer
		{
			public const int TransparentFX = 1;
			public const int IgnoreRaycast = 2;
			public const int UI = 5;
			public const int Comm_1 = 8;
			public const int Comm_2 = 9;
			public const int GRT = 10;
			public const int RoleUI = 11;
		}

		// Hands every transform of the scene to p_cb (each root, then its children, depth first), then makes p_main the scene's main.
		public static void Construct(iMain p_main, D_Construct p_cb)
		{
			Object[] ary = Object.FindObjectsOfType(typeof(Transform));
			for (int i = 0; i < ary.Length; i++)
			{
				Transform tf = (Transform)ary[i];
				if (null == tf.parent)
				{
					P_Walk(tf, p_cb);
				}
			}
			MonoBase.Main = p_main;
			p_main.Init();
		}

		private static void P_Walk(Transform p_tf, D_Construct p_cb)
		{
			p_cb(p_tf);
			for (int i = 0; i < p_tf.childCount; i++)
			{
				P_Walk(p_tf.GetChild(i), p_cb);
			}
		}
	}
}
