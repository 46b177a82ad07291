using UnityEngine;
using System.Collections.Generic;
using QUALARA;

namespace FENRATRA
{
	// A car's model: its wheels, its lights and its shared material.
	// Wheels are the model's children named wheel_front, wheel_rear, wheel_left and wheel_right (any case).
	// In the race, one Car_FENRATRA per car on /Stage/Cars/<name> (the root that CarMove_FENRATRA moves),
	// with the model (AB FENRATRA/AB/<platform>chara/<model>, named <model>) under it carrying the CarMove.
	// Ary_Cars: the AI cars 0..n-1 (Value AiCarData order, start places CSP_01..), then the user (USR_00).
	// Collision spheres: the model's SphereCollider children named col_fl, col_fr, col_cl, col_cr, col_rl, col_rr
	// (front/center/rear, left/right); a model without any gets these six (radius 0.6, 1 m aside, 1.2 m apart).
	// Ary_Obstacle: the NPC traffic of NpcMgr_FENRATRA.Ary_Data, on /Stage/Cars/Npc_<i> (model AB
	// FENRATRA/AB/<platform>npc/npc00<model>); any SphereCollider child of its model is an obstacle sphere
	// (a model without any gets one, radius 1.2). CarMove_FENRATRA puts it on the route at its Lane and LR.
	// A car's model without its legacy Animation, or the user's without its shadow character_0<N>_shadow
	// (cha00<N>), gets an empty one.
	public class Car_FENRATRA : MonoBehaviour
	{
		public enum DispType
		{
			Origin,
			Combined,
		}

		private static Car_FENRATRA[] m_Ary_Cars = new Car_FENRATRA[0];
		private static Value_FENRATRA.AiCarData[] m_Ary_ACD = new Value_FENRATRA.AiCarData[0];
		private static Dictionary<string, CarStartPosition_FENRATRA> m_Dict_CSP = new Dictionary<string, CarStartPosition_FENRATRA>();
		/// <summary>
		/// The bundles of every model loaded for the race. They are unloaded only in Term, and
		/// entries may be null.
		/// </summary>
		private static List<AssetBundle> m_List_AB = new List<AssetBundle>();

		public static Car_FENRATRA[] Ary_Cars
		{
			get { return m_Ary_Cars; }
		}

		/// <summary>
		/// This is null from Reset until loadData builds the obstacles.
		/// </summary>
		public static Car_FENRATRA[] Ary_Obstacle { get; set; }

		public static Car_FENRATRA User { get; private set; }

		public static Dictionary<string, CarStartPosition_FENRATRA> Dict_CSP
		{
			get { return m_Dict_CSP; }
		}

		public CarMove_FENRATRA CM { get; set; }
		public CarCollision_FENRATRA CC { get; set; }
		public DispType dispType { get; set; }
		public CarStartPosition_FENRATRA CarStartPosition { get; set; }

		// The AI car's row of the value sheet (null for the user).
		public Value_FENRATRA.AiCarData ACD { get; private set; }
		private static Material m_Mtrl_Body; // shared body material

		// The tutorial's race asked for its extra NPC car.
		private static bool m_ExtraNPC;

		public static void initMtrl()
		{
			if (null == m_Mtrl_Body)
			{
				// Created once and kept across stages, since Reset and Term leave it.
				m_Mtrl_Body = new Material(Shader.Find("FENRATRA/Illumin-Diffuse_Add_Rim"));
			}
		}

		public static void initWheel(Transform p_tf, CarWheel p_cw)
		{
			// The name is lower-cased, so it matches in any case. Cont_ is set to the same
			// transform as TF_.
			switch (p_tf.name.ToLower())
			{
			case "wheel_front": p_cw.TF_Front = p_cw.Cont_Front = p_tf; break;
			case "wheel_rear": p_cw.TF_Rear = p_cw.Cont_Rear = p_tf; break;
			case "wheel_left": p_cw.TF_Left = p_cw.Cont_Left = p_tf; break;
			case "wheel_right": p_cw.TF_Right = p_cw.Cont_Right = p_tf; break;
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
				// This is a prefix match with case ignored: an entry matches every model whose
				// name starts with it. Only the TF_ transforms are cleared, and Cont_ stays for
				// ground contact.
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

		// A new stage: no cars yet.
		public static void Reset()
		{
			m_Ary_Cars = new Car_FENRATRA[0];
			Ary_Obstacle = null;
			User = null;
			m_Dict_CSP.Clear();
			// Missile entries of the previous race's AI cars are dropped here.
			CarAICtr_FENRATRA.aIMissileDic.Clear();
		}

		// The race is over (its cars run until the level is unloaded; the next stage's Reset drops them).
		public static void Term()
		{
			m_Ary_ACD = new Value_FENRATRA.AiCarData[0];
			m_ExtraNPC = false;
			for (int i = 0; i < m_List_AB.Count; i++)
			{
				if (null != m_List_AB[i])
				{
					// false keeps the objects already made from the bundle; only the bundle itself
					// is freed.
					m_List_AB[i].Unload(false);
				}
			}
			m_List_AB.Clear();
		}

		// The AI cars of the stage.
		public static void loadConfig(Value_FENRATRA.AiCarData[] p_ary)
		{
			// A null array becomes an empty one, and loadData then builds only the user's car.
			m_Ary_ACD = (null == p_ary) ? new Value_FENRATRA.AiCarData[0] : p_ary;
		}

		// Builds the AI cars and the user's car on their start places (after the route, the start places and the arena).
		public static void loadData(Stage_FENRATRA p_stage)
		{
			initMtrl();
			Transform parent = GO_QUALARA.Find("/Stage/Cars");
			int num = m_Ary_ACD.Length;
			// There is one slot more than the AI cars, because the user goes last at index num.
			m_Ary_Cars = new Car_FENRATRA[num + 1];
			for (int i = 0; i < num; i++)
			{
				Value_FENRATRA.AiCarData acd = m_Ary_ACD[i];
				// Car names count from Car_00, while their start places count from CSP_01.
				Car_FENRATRA car = P_Create(parent, "Car_" + i.ToString("D2"), acd.Model, i, false, "CSP_" + (i + 1).ToString("D2"));
				car.ACD = acd;
				Value_AiType_FENRATRA.AiTypeData atd;
				// A car with no AiType, or one missing from the sheet, keeps CarMove's default
				// speeds.
				if (null != acd.AiType && Value_FENRATRA.AiType.Dict_Data.TryGetValue(acd.AiType, out atd))
				{
					// Sheet values are in km/h, and /3.6 gives m/s. E.g. 180 km/h gives 50 m/s.
					car.CM.Speed_Basic.Top = atd.Top / 3.6f;
					car.CM.Speed_Basic.Acceler = atd.Acceler / 3.6f;
					car.CM.Speed_Boost.Top = atd.Boost / 3.6f;
				}
				m_Ary_Cars[i] = car;
			}
			int sel = Player_FENRATRA.me.Data.Selected;
			User = P_Create(parent, "Car_User", Chara_FENRATRA.getArtName_DesignOrder(sel), num, true, "USR_00");
			m_Ary_Cars[num] = User;
			// This must come after User is set, because P_loadUserSpeed writes through User.CM.
			P_loadUserSpeed(sel);

			NpcMgr_FENRATRA.NpcData[] ary_nd = NpcMgr_FENRATRA.Ary_Data;
			Ary_Obstacle = new Car_FENRATRA[ary_nd.Length];
			for (int i = 0; i < ary_nd.Length; i++)
			{
				Ary_Obstacle[i] = P_CreateObstacle(parent, i, ary_nd[i]);
			}
		}

		private static Car_FENRATRA P_CreateObstacle(Transform p_parent, int p_number, NpcMgr_FENRATRA.NpcData p_nd)
		{
			Transform root = GO_QUALARA.New("Npc_" + p_number.ToString("D2"), p_parent);
			Car_FENRATRA car = root.gameObject.AddComponent<Car_FENRATRA>();
			string name = "npc00" + p_nd.Model;
			Transform model = P_loadModel(root, "npc/" + name, name);

			CarCollision_FENRATRA cc = new CarCollision_FENRATRA();
			cc.TF = root;
			bool has_col = false;
			GO_QUALARA.Traversal_TF(model, delegate(Transform p_tf)
			{
				if (null != p_tf.GetComponent<SphereCollider>())
				{
					cc.Add_Obstacle(p_tf);
					has_col = true;
				}
				return true;
			});
			if (!has_col)
			{
				Transform tf = GO_QUALARA.New("col", model);
				tf.localPosition = new Vector3(0, 0.5f, 0);
				tf.gameObject.AddComponent<SphereCollider>().radius = 1.2f;
				cc.Add_Obstacle(tf);
			}

			CarMove_FENRATRA cm = model.gameObject.AddComponent<CarMove_FENRATRA>();
			cm.isObstacle = true;
			cm.Lane = p_nd.Lane;
			cm.LR = p_nd.LR;
			cm.CarNumber = p_number;
			cm.CC = cc;
			cm.TF = root;
			car.CM = cm;
			car.CC = cc;
			return car;
		}

		// The model p_path (under FENRATRA/AB/<platform>) named p_name, at the root.
		private static Transform P_loadModel(Transform p_root, string p_path, string p_name)
		{
			AssetBundle ab = null;
			// The bundle comes back through ref. A null one is still listed, and Term skips it.
			GameObject go = GO_QUALARA.LoadAB_fromResources("FENRATRA/AB/" + Path_QUALARA.PlatformDir + p_path, ref ab);
			m_List_AB.Add(ab);
			Transform model = go.transform;
			model.name = p_name;
			model.parent = p_root;
			model.localPosition = Vector3.zero;
			model.localRotation = Quaternion.identity;
			return model;
		}

		// The user's speeds from the car sheet, at the levels of his character (speed, accel, boost; km/h).
		private static void P_loadUserSpeed(int p_sel)
		{
			Value_Car_FENRATRA.CarData data;
			// A character missing from the car sheet keeps all its default speeds.
			if (!Value_FENRATRA.Car.Dict_Data.TryGetValue(Chara_FENRATRA.getName_Design(p_sel), out data))
			{
				return;
			}
			Role_FENRATRA role = Player_FENRATRA.me.Role[p_sel];
			// Levels 0, 1 and 2 of the role pick the speed, accel and boost rows. A value of 0 or
			// less keeps the current speed.
			Value_Car_FENRATRA.LevelData ld = data.getLevelData(role.getLevel(0));
			if (ld.Speed > 0)
			{
				// The top speed goes to the DevGUI value as it is, with no km/h conversion.
				DevGUI_Speed_FENRATRA.Value = ld.Speed;
			}
			ld = data.getLevelData(role.getLevel(1));
			if (ld.Accel > 0)
			{
				User.CM.Speed_Basic.Acceler = ld.Accel / 3.6f;
			}
			ld = data.getLevelData(role.getLevel(2));
			if (ld.Boost > 0)
			{
				User.CM.Speed_Boost.Top = ld.Boost / 3.6f;
			}
		}

		private static Car_FENRATRA P_Create(Transform p_parent, string p_name, string p_model, int p_number, bool p_isUser, string p_csp)
		{
			Transform root = GO_QUALARA.New(p_name, p_parent);
			Car_FENRATRA car = root.gameObject.AddComponent<Car_FENRATRA>();

			Transform model = P_loadModel(root, "chara/" + p_model, p_model);

			CarWheel cw = new CarWheel();
			CarLight light = new CarLight();
			CarCollision_FENRATRA cc = new CarCollision_FENRATRA();
			cc.TF = root;
			bool has_col = false;
			GO_QUALARA.Traversal_TF(model, delegate(Transform p_tf)
			{
				initWheel(p_tf, cw);
				string name = p_tf.name.ToLower();
				// Any transform whose lower-cased name starts with light is a light sprite.
				if (0 == name.IndexOf("light"))
				{
					light.Init(p_tf);
				}
				// A SphereCollider under any other name is not a collision sphere and does not
				// count for has_col.
				if (null != p_tf.GetComponent<SphereCollider>() && P_addCollision(cc, name, p_tf))
				{
					has_col = true;
				}
				return true;
			});
			// The fallback runs only when no col_ sphere is found. A model with some but not all
			// six keeps just the ones it has.
			if (!has_col)
			{
				string[] names = { "col_fl", "col_fr", "col_cl", "col_cr", "col_rl", "col_rr" };
				for (int i = 0; i < names.Length; i++)
				{
					Transform tf = GO_QUALARA.New(names[i], model);
					// Even i goes left (x -1) and odd i goes right (x 1). z is 1.2, 0 and -1.2 for
					// the front, center and rear. E.g. col_rr, i=5, sits at (1, 0.5, -1.2).
					tf.localPosition = new Vector3((0 == i % 2) ? -1.0f : 1.0f, 0.5f, 1.2f - 1.2f * (i / 2));
					tf.gameObject.AddComponent<SphereCollider>().radius = 0.6f;
					P_addCollision(cc, names[i], tf);
				}
			}
			// This must come after the traversal, because it clears the wheel transforms that
			// initWheel set.
			checkWheelStatic(model.name, cw);
			if (null == model.animation)
			{
				model.gameObject.AddComponent<Animation>();
			}
			// The last character of the model name gives the shadow's number: a model ending in 3
			// gives character_03_shadow. An empty model name throws here.
			string shadow = "character_0" + p_model.Substring(p_model.Length - 1) + "_shadow";
			if (p_isUser && null == model.FindChild(shadow))
			{
				GO_QUALARA.New(shadow, model);
			}

			CarMove_FENRATRA cm = model.gameObject.AddComponent<CarMove_FENRATRA>();
			cm.isUser = p_isUser;
			cm.CarNumber = p_number;
			cm.CW = cw;
			cm.BreakLight = light;
			cm.CC = cc;
			cm.RouteData = (null != Route_FENRATRA.Default) ? Route_FENRATRA.Default.RouteData : Route_FENRATRA.DefaultData;
			cm.TF = root;
			car.CM = cm;
			car.CC = cc;

			CarStartPosition_FENRATRA csp;
			// The start places must be in Dict_CSP before this runs. A missing one is only logged,
			// and the car gets no start place.
			if (m_Dict_CSP.TryGetValue(p_csp, out csp))
			{
				car.CarStartPosition = csp;
				cm.setStartPosition(csp);
			}
			else
			{
				Debug_FENRATRA.LogWarning("start place not found: " + p_csp);
			}
			return car;
		}

		private static bool P_addCollision(CarCollision_FENRATRA p_cc, string p_name, Transform p_tf)
		{
			switch (p_name)
			{
			// Only these exact names count, and the caller passes the name lower-cased.
			case "col_fl": p_cc.Add_Front_L(p_tf); return true;
			case "col_fr": p_cc.Add_Front_R(p_tf); return true;
			case "col_cl": p_cc.Add_Center_L(p_tf); return true;
			case "col_cr": p_cc.Add_Center_R(p_tf); return true;
			case "col_rl": p_cc.Add_Rear_L(p_tf); return true;
			case "col_rr": p_cc.Add_Rear_R(p_tf); return true;
			}
			return false;
		}

		// The wheels (turned by their speed) and their contact with the ground for the skid marks
		// (the wheel; the radius is 0 until a model gives one).
		public class CarWheel
		{
			public Transform TF_Front;
			public Transform TF_Rear;
			public Transform TF_Left;
			public Transform TF_Right;
			public Transform Cont_Front;
			public Transform Cont_Rear;
			public Transform Cont_Left;
			public Transform Cont_Right;
			public float Radius_Front;
			public float Radius_Rear;
			public float Radius_Left;
			public float Radius_Right;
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
						// Null entries, such as destroyed sprites, are skipped.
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
