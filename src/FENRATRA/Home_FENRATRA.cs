/*
 * Builds the home scene and tears it down again, with all state held in static fields. Init loads
 * the home model from an asset bundle, parents it under the character root and gives each renderer
 * a material chosen by its name prefix through P_Load. It then loads the home arena, sets the
 * layers of its nodes by hardware level, and adds a skybox on lower levels. Framemove pulses the
 * bar material's shininess and turns the rotating platform to match the character. Cleanup
 * destroys what Init built and clears TF, so Init can run again.
 */
using QUALARA;
using System;
using System.Collections.Generic;

namespace FENRATRA {
	public class Home_FENRATRA : UnityEngine.MonoBehaviour { // Class Home_FENRATRA
		private const string TexDir = "Texture/home/"; // 贴图目录
		public const string Name_Home = "are000"; // 首页排序
		
		private static UnityEngine.Material m_Mtrl_Default; // 默认材料
		private static UnityEngine.Material m_Mtrl_Top; // 顶部
		private static UnityEngine.Material m_Mtrl_Glass; // 玻璃
		private static UnityEngine.Material m_Mtrl_Ground; // 地面
		private static UnityEngine.Material m_Mtrl_Bar; // 灯
		private static UnityEngine.Material m_Mtrl_Light; // 射线
		private static UnityEngine.Material m_Mtrl_Refl; // 反射
		private static UnityEngine.Material m_Mtrl_Platform; // 光照
		
		private static MirrorReflection m_Script; // 镜面材料
		private static UnityEngine.Camera m_Cam; // 摄像机
		private static UnityEngine.Transform m_TF_Rot; // 模型
		private static UnityEngine.Transform m_TF_Snow; // 雪吧
		
		public static UnityEngine.Transform TF{ set; get; } // Instance
		
		public static void Init(){ // 初始化
			List<UnityEngine.Transform> v_list = new List<UnityEngine.Transform>(); // 灯光列表
			// 状态检查
			if(null != TF){
				return;
			}
			m_Cam = SoundMgr_FENRATRA.roleUICamera;
			m_Cam.transform.localPosition = new UnityEngine.Vector3(-130.1477f, 2.289416f, 171.9703f);
			m_Cam.transform.localEulerAngles = new UnityEngine.Vector3(358.8408f, 182.5539f, 0.2836734f);
			// 加载模型
			string v_path = "FENRATRA/AB/" + Path_QUALARA.PlatformDir + "home/home";
			UnityEngine.AssetBundle v_ab = null;
			UnityEngine.GameObject v_go = GO_QUALARA.LoadAB_fromResources(v_path, ref v_ab);
			TF = v_go.transform;

			TF.parent = Chara_FENRATRA.TF_Root;
			TF.localPosition = new UnityEngine.Vector3(-133.0347f, 0.6f, 162.6011f);
			TF.localEulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
			// Unload(false) frees the bundle but keeps the instantiated model, and
			// UnloadUnusedAssets then frees loaded assets that nothing references any more.
			v_ab.Unload(false);
			v_ab = null;
			UnityEngine.Resources.UnloadUnusedAssets();
			// 配置材料
			v_path = "FENRATRA/Texture/home/" + "";

			UnityEngine.Shader v_shader = UnityEngine.Shader.Find("Unlit/Texture");
			m_Mtrl_Default = new UnityEngine.Material(v_shader);
			m_Mtrl_Top = new UnityEngine.Material(v_shader);
			m_Mtrl_Glass = new UnityEngine.Material(UnityEngine.Shader.Find("FENRATRA/Unlit/Transparent"));
			m_Mtrl_Ground = new UnityEngine.Material(v_shader);
			m_Mtrl_Bar = new UnityEngine.Material(UnityEngine.Shader.Find("Specular"));
			m_Mtrl_Light = new UnityEngine.Material(UnityEngine.Shader.Find("FENRATRA/Unlit/Transparent"));
			m_Mtrl_Refl = new UnityEngine.Material(UnityEngine.Shader.Find("FENRATRA/MirrorReflection"));

			m_Mtrl_Light.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(v_path + "light-01");
			
			switch(Requirement_FENRATRA.Level){
			case Requirement_FENRATRA.HwLevel.Low: break;
			case Requirement_FENRATRA.HwLevel.Medium: break;
			case Requirement_FENRATRA.HwLevel.High: break;
			}
			// 换基板材料
			m_Mtrl_Platform = new UnityEngine.Material(UnityEngine.Shader.Find("Specular"));
			m_Mtrl_Platform.SetColor("_Color", new UnityEngine.Color32(255, 255, 255, 255));
			m_Mtrl_Platform.SetColor("_SpecColor", new UnityEngine.Color32(255, 255, 255, 255));
			m_Mtrl_Platform.SetFloat("_Shininess", 0.04f); // 越小越锐利
			m_Mtrl_Platform.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(v_path + "dipan");

			m_Mtrl_Refl = new UnityEngine.Material(UnityEngine.Shader.Find("FENRATRA/Unlit/Texture"));
			m_Mtrl_Refl.mainTexture = m_Mtrl_Platform.mainTexture;

			// 装配材料
			GO_QUALARA.Traversal_TF(TF, P_Load, v_list);
			// 灯光跟随底座旋转
			for(int i = 0; i < v_list.Count; i++){
				v_list[i].parent = m_TF_Rot;
			}
			// 加载场景
			Arena_FENRATRA.Current = 0;
			Arena_FENRATRA.Cam = m_Cam;
			UnityEngine.Transform v_tf = Arena_FENRATRA.Load(Name_Home);
			GO_QUALARA.Traversal_TF(v_tf, 
			                    delegate(UnityEngine.Transform p_tf){
				// The first underscore-separated token picks the category. For example,
				// "Combined_Road_2" becomes ["combined","road","2"], so the outer case is
				// "combined" and the inner case is "road".
				string[] v_ary = p_tf.name.ToLower().Split('_');
				if(0 == v_ary.Length){
					return true;
				}
				switch(v_ary[0]){
				case "plant":
				case "near":
					p_tf.gameObject.SetActive(false);
					break;
				case "far":
					if((int)Requirement_FENRATRA.Level >= (int)Requirement_FENRATRA.HwLevel.High){
						p_tf.gameObject.layer = Sys.Env.Layer.Comm_1;
					}
					break;
				case "water":
					break;
				case "glass":
					// Names in the "glass" and "combined" categories need a second token, because
					// v_ary[1] is read without a length check.
					if("01" == v_ary[1]){
						p_tf.localPosition = new UnityEngine.Vector3(0f, 18.36888f, 0f);
					}
					if((int)Requirement_FENRATRA.Level >= (int)Requirement_FENRATRA.HwLevel.High){
						p_tf.gameObject.layer = Sys.Env.Layer.Comm_1;
					}
					break;
				case "combined":
					switch(v_ary[1]){
					case "ground":
					case "road":
						// Ground and road use a strict greater-than, so they move to Comm_1 only
						// above High. Far, glass and building nodes move at High or above.
						if((int)Requirement_FENRATRA.Level > (int)Requirement_FENRATRA.HwLevel.High){
							p_tf.gameObject.layer = Sys.Env.Layer.Comm_1;
						}
						break;
					case "building":
						if((int)Requirement_FENRATRA.Level >= (int)Requirement_FENRATRA.HwLevel.High){
							p_tf.gameObject.layer = Sys.Env.Layer.Comm_1;
						}
						break;
					}
					break;
				}
				return true;
			}
			);
			// 天空盒
			if((int)Requirement_FENRATRA.Level <= (int)Requirement_FENRATRA.HwLevel.Medium){
				v_tf = Sky_FENRATRA.Load(null, "01", "FENRATRA/Skybox_Home");
				if(null != v_tf){
					v_tf.localScale = new UnityEngine.Vector3(3000f, 3000f, 3000f);
				}
			}
		}
		private static bool P_Load(UnityEngine.Transform p_tf, object p_ud){ // 加载
			List<UnityEngine.Transform> v_ret = (List<UnityEngine.Transform>)p_ud;
			UnityEngine.Material v_mtrl = null;
			// A node without a renderer is left unchanged.
			if(!p_tf.renderer){
				return true;
			}
			string v_name = p_tf.name.ToLower();
			// The lower-cased name is cut to at most three characters, so "Light_02" gives "lig".
			// A two-letter name stays whole, so the "bg" case matches only a node named exactly
			// "bg".
			string v_str = v_name.Substring(0, UnityEngine.Mathf.Min(v_name.Length, 3));
			switch(v_str){
			case "bg":
				// 删除背景
				p_tf.gameObject.SetActive(false);
				break;
			case "top":
			case "bea":
				v_mtrl = m_Mtrl_Top;
				break;
			case "gla":
				v_mtrl = m_Mtrl_Glass;
				p_tf.gameObject.SetActive(false);
				break;
			case "bac":
				v_mtrl = m_Mtrl_Ground;
				break;
			case "vis":
				v_mtrl = m_Mtrl_Bar;
				break;
			case "lam":
				v_mtrl = m_Mtrl_Light;
				p_tf.localPosition = new UnityEngine.Vector3(-3.812508f, 0f, 0f);
				break;
			case "lih":
			case "lig":
				v_mtrl = m_Mtrl_Light;
				// Only "lih" and "lig" nodes go into the list that Init later reparents. "lam"
				// nodes get the light material but stay where they are.
				v_ret.Add(p_tf);
				break;
			case "cla":
				// Only the exact name "class1" becomes the rotating node and gets the reflection
				// material. Other "cla" names, such as "class2", get the platform material.
				if("class1" == v_name){
					m_TF_Rot = p_tf;
					v_mtrl = m_Mtrl_Refl;
				}
				else{
					v_mtrl = m_Mtrl_Platform;
				}
				break;
			default:
				// 默认材料
				v_mtrl = m_Mtrl_Default;
				break;
			}
			p_tf.renderer.sharedMaterial = v_mtrl;
			return true;
		}
		public static void Framemove(){ // 每帧刷新
			if(null != m_Mtrl_Bar){
				// Sin gives values from -1 to 1, which this maps to 0 to 1. Because time is
				// doubled, one full cycle takes π seconds. At time 0 the value is 0.5.
				float v_val = (UnityEngine.Mathf.Sin(UnityEngine.Time.time * 2f) + 1f) / 2f;
				m_Mtrl_Bar.SetFloat("_Shininess", v_val);
			}
			// Copying the character's local rotation turns the platform and every light parented
			// to it.
			if(null != m_TF_Rot && null != Chara_FENRATRA.TF){
				m_TF_Rot.localEulerAngles = Chara_FENRATRA.TF.localEulerAngles;
			}
		}
		public static void Cleanup(){ // 清除
			m_Cam = null;
			// 删掉天空盒
			if((int)Requirement_FENRATRA.Level <= (int)Requirement_FENRATRA.HwLevel.Medium){
				Sky_FENRATRA.Cleanup();
			}
			if(null != TF){
				// TF is set back to null so the guard at the top of Init lets a later Init reload
				// the scene.
				GO_QUALARA.Destroy(TF);
				TF = null;
			}
			// 删除材料和贴图
			if(null != m_Mtrl_Top){
				m_Mtrl_Top.mainTexture = null;
				m_Mtrl_Top = null;
			}
			if(null != m_Mtrl_Glass){
				m_Mtrl_Glass.mainTexture = null;
				m_Mtrl_Glass = null;
			}
			if(null != m_Mtrl_Ground){
				m_Mtrl_Ground.mainTexture = null;
				m_Mtrl_Ground = null;
			}
			if(null != m_Mtrl_Bar){
				m_Mtrl_Bar.mainTexture = null;
				m_Mtrl_Bar = null;
			}
			if(null != m_Mtrl_Light){
				m_Mtrl_Light.mainTexture = null;
				m_Mtrl_Light = null;
			}
			if(null != m_Mtrl_Refl){
				m_Mtrl_Refl.mainTexture = null;
				m_Mtrl_Refl = null;
			}
			if(null != m_Mtrl_Platform){
				m_Mtrl_Platform.mainTexture = null;
				m_Mtrl_Platform = null;
			}
			if(null != m_TF_Snow){
				GO_QUALARA.Destroy(m_TF_Snow);
				m_TF_Snow = null;
			}
		}
	} // Class Home_FENRATRA end
} // namespace FENRATRA end
