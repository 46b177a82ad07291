using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	// A car's model: its wheels, its lights and its shared material.
	// Wheels are the model's children named wheel_front, wheel_rear, wheel_left and wheel_right (any case).
	public class Car_FENRATRA : MonoBehaviour
	{
		private static Material m_Mtrl_Body; // shared body material

		// The tutorial's race asked for its extra NPC car.
		private static bool m_ExtraNPC;

		public static void initMtrl()
		{
			if (null == m_Mtrl_Body)
			{
				m_Mtrl_Body = new Material(Shader.Find("FENRATRA/Illumin-Diffuse_Add_Rim"));
			}
		}

		public static void initWheel(Transform p_tf, CarWheel p_cw)
		{
			switch (p_tf.name.ToLower())
			{
			case "wheel_front": p_cw.TF_Front = p_tf; break;
			case "wheel_rear": p_cw.TF_Rear = p_tf; break;
			case "wheel_left": p_cw.TF_Left = p_tf; break;
			case "wheel_right": p_cw.TF_Right = p_tf; break;
			}
		}

		// Models listed in the config (car/wheel_static) keep their wheels still.
		public static void checkWheelStatic(string p_name, CarWheel p_cw)
		{
			string[] ary = GameCfg_FENRATRA.Car.Ary_WheelStatic;
			if (null == ary)
			{
				return;
			}
			string name = p_name.ToLower();
			for (int i = 0; i < ary.Length; i++)
			{
				if (0 == name.IndexOf(ary[i].ToLower()))
				{
					p_cw.TF_Front = null;
					p_cw.TF_Rear = null;
					p_cw.TF_Left = null;
					p_cw.TF_Right = null;
					return;
				}
			}
		}

		public static void loadExtraNPC()
		{
			m_ExtraNPC = true;
		}

		public class CarWheel
		{
			public Transform TF_Front;
			public Transform TF_Rear;
			public Transform TF_Left;
			public Transform TF_Right;
		}

		// Light sprites (head lights) turned to the camera.
		public class CarLight
		{
			private List<Transform> m_List = new List<Transform>();

			public void Init(Transform p_tf)
			{
				m_List.Add(p_tf);
			}

			public void Framemove(Camera p_cam)
			{
				for (int i = 0; i < m_List.Count; i++)
				{
					if (null != m_List[i])
					{
						m_List[i].rotation = p_cam.transform.rotation;
					}
				}
			}

			public void Term()
			{
				m_List.Clear();
			}
		}
	}
}
