/*
 * Holds the character shown in the role selection scene as static state shared by every caller,
 * mapping between design slot numbers and the art asset names and textures behind them. Init finds
 * the scene containers and builds the shared materials; Load(int) swaps the character by
 * destroying the old model, loading a new one from an asset bundle, and assigning materials by
 * node name. Framemove then spins the model, keeps the idle clip running and turns the wheels each
 * frame. Term releases the model, the bundle and the materials, and resets the last-loaded slot so
 * a later Load builds the model again.
 */
using System;
using QUALARA;

namespace FENRATRA {
	public class Chara_FENRATRA : UnityEngine.MonoBehaviour { // Class Chara_FENRATRA
		public const int Count = 8; // 角色数

		private static Car_FENRATRA.CarWheel m_CW = null; // 车轮描述
		private static UnityEngine.AssetBundle m_AB = null; // AB
		private static string m_Animation = null; // 播放动画状态
		/// <summary>
		/// Design names indexed by slot number; getIndex_Design and getName_Design convert between
		/// a name and its slot.
		/// </summary>
		private static string[] m_NameAry_Design = new string[]{"c0000","c0001","c0002","c0003","c0004","c0005","c0006","c0007"}; // 角色名称序列 设计排序
		/// <summary>
		/// Art asset names in design slot order, so slot 0 loads "cha002" and slot 3 loads
		/// "cha001".
		/// </summary>
		private static string[] m_NameAry_Art_DesignOrder = new string[]{"cha002","cha003","cha004","cha001","cha006","cha007","cha005","cha008"}; // 角色设计序号序列 设计排序
		/// <summary>
		/// Maps a slot to a Topbar image index; every entry equals its own index, so the image
		/// shown matches the slot.
		/// </summary>
		private static int[] m_IndexAry_Art = new int[]{0, 1, 2, 3, 4, 5, 6, 7}; // 美术下标序列
		/// <summary>
		/// Per-slot design number used to pick the texture file: toDesign(3) is 0, giving
		/// "character_01".
		/// </summary>
		private static int[] m_IndexAry_Design = new int[]{1, 2, 3, 0, 5, 6, 4, 7}; // 策划下标序列
		/// <summary>
		/// Raw boost values per slot; GetRoleBoostSpeed scales them by 0.7.
		/// </summary>
		private static int[] m_IndexAry_BoostSpeed = new int[]{ // 加成速度
			115, 135, 144, 156, 161, 163, 165, 144
		}; 

		/// <summary>
		/// Slot of the model now shown, or -1; Load(int) skips work when asked for this slot while
		/// TF still exists.
		/// </summary>
		private static int m_LastLoaded = -1; // 上次播放的人物
		
		/// <summary>
		/// Parses the number after the three-character prefix: "cha005" gives 5, "ch" gives -1.
		/// </summary>
		public static int ArtName2ArtOrder(string p_name){ // 获取人物名称下表
			const int c_offset = 3; // cha 3个字符
			int v_fin = -1;
			if(p_name.Length < c_offset){
				return v_fin;
			}
			// TryParse sets v_fin to 0 when the rest is not a number, so "chaX" gives 0, not -1.
			int.TryParse(p_name.Substring(c_offset), out v_fin);

			return v_fin;
		}
		public static string getArtName_DesignOrder(int p_idx){ // 获取人物美术名称 设计顺序
			return m_NameAry_Art_DesignOrder[p_idx];
		}
		public static int toDesign(int p_idx){ // 转换为设计坐标
			return m_IndexAry_Design[p_idx];
		}
		public static float GetRoleBoostSpeed(int p_idx){
			// Slot 0 gives 115 * 0.7 = 80.5.
			return m_IndexAry_BoostSpeed[p_idx] * 0.7f;
		}
		public static UnityEngine.Transform TF_Root{ set; get; } // 角色根目录
		public static UnityEngine.Transform TF_Container{ set; get; } // 角色容器
		public static UnityEngine.Transform TF{ set; get; } // 角色

		public static UnityEngine.Camera Cam_CarRef{ set; get; } // 摄像机 使用此摄像机做参考

		public static bool Pause_AutoRotate{ set; get; } // 暂停自动旋转

		
		public static string Name_Design{
			get{
				// A selection of -1 or 8 and above yields an empty string rather than an index
				// error.
				if(Player_FENRATRA.me.Data.Selected < 0 || Player_FENRATRA.me.Data.Selected >= m_NameAry_Design.Length){
					return string.Empty;
				}
				return m_NameAry_Design[Player_FENRATRA.me.Data.Selected];
			}
		} // 获取名字

		public static string getName_Design(int p_val){ // 获取人物名称
			if(p_val < 0 || p_val >= m_NameAry_Design.Length){
				return string.Empty;
			}
			return m_NameAry_Design[p_val];
		}
		/// <summary>
		/// Case-sensitive linear search; null, empty and unknown names all give -1.
		/// </summary>
		public static int getIndex_Design(string p_val){ // 获取人物下标
			if(null == p_val || 0 == p_val.Length){
				return -1;
			}
			for(int i = 0; i < m_NameAry_Design.Length; i++){
				if(p_val == m_NameAry_Design[i]){
					return i;
				}
			}
			return -1;
		}
		public static void Play(string p_name, bool p_reverse = false){ // 播放动画
			// Any exception, for example when TF is null or a clip is missing, is caught and
			// ignored, so m_Animation keeps its old value if the throw comes before it is set.
			try{
				// Idle starts only when nothing is playing, so it never cuts off another clip;
				// Framemove calls this every frame, so idle resumes once that clip ends.
				if("chara_idle" == p_name){
					if(!TF.animation.isPlaying){
						TF.animation.Play("chara_idle"); // 不播放默认动画
						m_Animation = "chara_idle";
					}
				}
				else if(p_name == "chara_select"){
					TF.animation.Play(p_name);
					m_Animation = p_name;
				}
				else if(m_Animation != p_name){
					TF.animation.Play(p_name);
					{
						float v_samp;
						UnityEngine.AnimationState v_aste = TF.animation[p_name];
						// Abs keeps the clip's speed magnitude while letting the sign set the
						// direction: with speed 1 and p_reverse, the speed becomes -1 and playback
						// starts at the end.
						v_samp = UnityEngine.Mathf.Abs(v_aste.speed); // 结合当前速度
						if(p_reverse){
							v_samp = -v_samp;
							v_aste.normalizedTime = 1.0f; // 跳帧到此动画的最后一帧
						}
						else{
							v_aste.normalizedTime = 0.0f;
						}
						v_aste.speed = v_samp;

						m_Animation = p_name; // 设置为当前动画
					}
				}
			}catch(Exception){
			}
		}

		// 全局光
		public static Car_FENRATRA.CarLight m_Light = new Car_FENRATRA.CarLight();

		// 使用特殊材料做光照
		private static UnityEngine.Material m_Mtrl_Car;
		private static UnityEngine.Material m_Mtrl_SpotLight;
		private static UnityEngine.Material m_Mtrl_SpotLight2;

		// 初始化环境
		public static void Init(){
			// Must run first, since TF_Root is read below and must already be found.
			P_checkContainer();
			// Each material is built only when null, so repeated Init calls reuse it until Term
			// clears it.
			if(null == m_Mtrl_Car){
				m_Mtrl_Car = new UnityEngine.Material(UnityEngine.Shader.Find("FENRATRA/Illumin-Diffuse_Add_Rim"));
				m_Mtrl_Car.SetColor("_Color", new UnityEngine.Color32(200, 200, 200, 255));
				m_Mtrl_Car.SetColor("_RimColor", new UnityEngine.Color32(255, 255, 255, 255));
				m_Mtrl_Car.SetFloat("_RimWidth", 0.2f);
			}
			if(null == m_Mtrl_SpotLight){
				m_Mtrl_SpotLight = new UnityEngine.Material(UnityEngine.Shader.Find("FENRATRA/Unlit/Transparent"));
				m_Mtrl_SpotLight.mainTexture = T2D_QUALARA.Load_fromResources_inPkg("FENRATRA/Texture/fx/car/front_light");
			}
			if(null == m_Mtrl_SpotLight2){
				m_Mtrl_SpotLight2 = new UnityEngine.Material(UnityEngine.Shader.Find("FENRATRA/Unlit/Transparent"));
				m_Mtrl_SpotLight2.mainTexture = T2D_QUALARA.Load_fromResources_inPkg("FENRATRA/Texture/fx/car/front_spot");
			}
			Car_FENRATRA.initMtrl();

			TF_Root.localScale = UnityEngine.Vector3.one;
			// Relies on TF already being set; if it is not, Play swallows the error.
			Play("chara_select", false);
		}

		// 无用环境
		public static void Term(){
			// Also used to reset the wheel record before a new Load fills it again.
			m_CW = null;
			if(TF){
				GO_QUALARA.Destroy(TF);
				TF = null;
			}
			TF_Root = null;
			TF_Container = null;
			// Runs after TF is cleared, so P_Unload's own destroy is skipped; it still resets
			// m_LastLoaded and releases the bundle.
			P_Unload();
			if(null != m_Mtrl_Car){
				m_Mtrl_Car.mainTexture = null;
				m_Mtrl_Car = null;
			}
			if(null != m_Mtrl_SpotLight){
				m_Mtrl_SpotLight.mainTexture = null;
				m_Mtrl_SpotLight = null;
			}
			if(null != m_Mtrl_SpotLight2){
				m_Mtrl_SpotLight2.mainTexture = null;
				m_Mtrl_SpotLight2 = null;
			}
		}
		
		private static void P_checkContainer(){ // 检查容器
			// Both lookups run on every Load, so the containers are re-found even after Term
			// cleared them.
			TF_Root = GO_QUALARA.Find("/Role_UI");
			TF_Container = TF_Root.Find("Locator");
		}

		public static void Load(){ // 载入当前选择的人物
			Load(Player_FENRATRA.me.Data.Selected); // 载入人物

			// The overload's Transform result is ignored; the container is then set to a fixed
			// spot in the scene.
			Chara_FENRATRA.TF_Container.localPosition = new UnityEngine.Vector3(-133.2965f, 0.6f, 162.2135f);
		}

		/// <summary>
		/// Returns the new model, or null when p_val is -1 or that slot is already loaded and TF is
		/// alive.
		/// </summary>
		public static UnityEngine.Transform Load(int p_val){ // 载入人物
			if(-1 == p_val){
				return null;
			}
			if(m_LastLoaded == p_val && null != TF){
				return null;
			}
			// Recorded before loading, so a later failure still marks this slot as loaded.
			m_LastLoaded = p_val;
			if(null != m_Mtrl_Car){
				// Cleared here and set again only when a node with "traffic" as its second name
				// part is found.
				m_Mtrl_Car.mainTexture = null;
			}
			P_checkContainer(); // 检查文件夹

			// 卸载老人物
			if(TF){
				GO_QUALARA.Destroy(TF);
				TF = null;
			}
			if(null != m_AB){
				// Unload(true) also frees objects loaded from the old bundle, so the old model
				// must be destroyed first.
				m_AB.Unload(true);
				m_AB = null;
			}

			// Parent scales are saved and forced to one so the new model is placed and sized
			// unscaled, then restored below.
			UnityEngine.Vector3 v_sperent = TF_Root.localScale;
			UnityEngine.Vector3 v_scontainer = TF_Container.localScale;
			TF_Root.localScale = UnityEngine.Vector3.one;
			TF_Container.localScale = UnityEngine.Vector3.one;

			// Fresh wheel record that initWheel fills for each node during the traversal.
			m_CW = new Car_FENRATRA.CarWheel();
			// 加载新人物
			string v_path = "FENRATRA/AB/" + Path_QUALARA.PlatformDir + "chara/" + m_NameAry_Art_DesignOrder[p_val];
			UnityEngine.GameObject v_go = GO_QUALARA.LoadAB_fromResources(v_path, ref m_AB);
			TF = v_go.transform;
			// 创建公用材质
			UnityEngine.Material v_mtrl = new UnityEngine.Material(UnityEngine.Shader.Find("Unlit/Texture"));
			// Slot 0 maps through toDesign to 1, so the path ends in "character_02".
			v_path = "FENRATRA/chara/Texture/character_0" + (toDesign(p_val) + 1);
			v_mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(v_path);
			// 镜片材质
			UnityEngine.Material v_mtrl_semi = new UnityEngine.Material(UnityEngine.Shader.Find("FENRATRA/Chara_Goggle"));
			// The goggle shader reuses the body texture instead of loading its own.
			v_mtrl_semi.mainTexture = v_mtrl.mainTexture;
			// 设置
			TF.parent = TF_Container;
			TF.localPosition = UnityEngine.Vector3.zero;
			TF.localScale = UnityEngine.Vector3.one;
			// Starts yawed 350 degrees; Framemove turns it from there.
			TF.localEulerAngles = new UnityEngine.Vector3(0f, 350f, 0f);
			// 遍历
			GO_QUALARA.Traversal_TF(TF, 
			                    delegate(UnityEngine.Transform p_tf){
				p_tf.gameObject.layer = Sys.Env.Layer.RoleUI;
				Car_FENRATRA.initWheel(p_tf, m_CW); // 记录轮子初始坐标
				// Node names are lowercased and split on '_' to choose how each renderer is set
				// up.
				string[] v_ary = p_tf.name.ToLower().Split('_');
				UnityEngine.Renderer v_renderer = null;
				// A three-part name whose third part starts with "light" gets the front-light
				// material, and one whose third part is "spot" gets the spot material.
				if(3 == v_ary.Length && (0 == v_ary[2].IndexOf("light") || "spot" == v_ary[2])){
					v_renderer = p_tf.renderer;
					if(null == v_renderer){	return true; }
					if(0 == v_ary[2].IndexOf("light")){ // 全局光
						v_renderer.sharedMaterial = m_Mtrl_SpotLight;
					}
					else if("spot" == v_ary[2]){ // UFO聚光
						v_renderer.sharedMaterial = m_Mtrl_SpotLight2;
					}
				}
				else if(v_ary.Length >= 2 && "traffic" == v_ary[1]){ // 爆炸
					v_renderer = p_tf.renderer;
					if(null == v_renderer){	return true; }
					if(null != v_mtrl){
						m_Mtrl_Car.mainTexture = v_mtrl.mainTexture;
					}
					v_renderer.sharedMaterial = m_Mtrl_Car;
				}
				else if("light" == v_ary[0]){ // 车灯
					m_Light.Init(p_tf);
				}
				else if("shadow" == v_ary[0]){ // 影子
					// Only a bare "shadow" node is hidden; longer shadow names are left as they
					// are.
					if(1 == v_ary.Length){
						v_renderer = p_tf.renderer;
						if(null != v_renderer){
							v_renderer.enabled = false;
						}
					}
				}
				else if("character" == v_ary[0]){ // 人物
					v_renderer = p_tf.renderer;
					if(null != v_renderer){
						// Goggle nodes get their own material instance through renderer.material;
						// other character parts share m_Mtrl_Car, and "_shadow" parts are hidden
						// as well.
						if("semi" == v_ary[1]){
							v_renderer.material = v_mtrl_semi;
						}
						else{
							if(3 == v_ary.Length && "shadow" == v_ary[2]){
								v_renderer.enabled = false;
							}
							v_renderer.sharedMaterial = m_Mtrl_Car;
						}
					}
				}
				return true;
			}
			);
			// Runs after the traversal so the wheel record is complete before fixed positions are
			// set by model name.
			Car_FENRATRA.checkWheelStatic(TF.name, m_CW); //静态车型为轮子设定固定坐标
			
			TF_Root.localScale = v_sperent;
			TF_Container.localScale = v_scontainer;
			if(null != UICore.Page.Active){
				// Refreshes the model's placement for whichever page is open.
				UI3D.updateRolePosition(UICore.Page.Active.TF);
			}
			return TF;
		}

		public static void Framemove(UnityEngine.Camera p_cam){ // 每帧刷新
			// The light is updated even when no model exists.
			m_Light.Framemove(p_cam);
			if(null == TF){
				return;
			}
			if(!TF.gameObject.activeSelf){
				return;
			}
			if(!Pause_AutoRotate){
				UnityEngine.Vector3 v_ea = TF.localEulerAngles;
				// Turns 20 degrees per second, independent of frame rate.
				v_ea.y += UnityEngine.Time.deltaTime * 20f;
				TF.localEulerAngles = v_ea;
			}
			Play("chara_idle", false);
			// Wheels turn at the UI car speed divided by 3.6.
			CarMove_FENRATRA.rotateWheel(m_CW, GameCfg_FENRATRA.Car.Speed_UI / 3.6f);
		}
		public static void Hide(){ // 隐藏
			if(null != TF){
				TF.gameObject.SetActive(false);
			}
		}
		public static void Update_Topbar_UnLock(){ // 更新TopBar状态
			if(null == UI3D.Topbar || null == UI3D.Topbar.Img.Ary_Name || !UI3D.Topbar.T2DLoaded){
				return;
			}
			int v_idx;
			for(int i = 0; i < UI3D.Topbar.Img.Ary_Name.Length; i++){
				// Picks the Topbar entry for the current main-screen slot; -1 matches no index, so
				// every entry is hidden.
				if(-1 == UIEV_Main.GetCurrent){
					v_idx = -1;
				}
				else{
					v_idx = m_IndexAry_Art[UIEV_Main.GetCurrent];
				}
				// While shooting, the slot saved under "beforeShootChara" wins over the current
				// one.
				if(UIEV_Chase.isShoot){
					v_idx = m_IndexAry_Art[Perfs_FENRATRA.GetInt("beforeShootChara")];//射击时的人物用之前的
				}
				if(null != UI3D.Topbar.Img.Ary_Name[i]){
					// Exactly the entry at v_idx is shown; all others are hidden.
					UI3D.Topbar.Img.Ary_Name[i].Disp = i == v_idx;
				}
				if(null != UI3D.Topbar.Img.Ary_Photo[i]){
					UI3D.Topbar.Img.Ary_Photo[i].Disp = i == v_idx;
				}
			}
		}
		/// <summary>
		/// Same as Update_Topbar_UnLock, but it follows the player's saved selection rather than
		/// the main screen's current slot.
		/// </summary>
		public static void Update_Topbar(){ // 更新TopBar状态
			if(null == UI3D.Topbar || null == UI3D.Topbar.Img.Ary_Name || !UI3D.Topbar.T2DLoaded){
				return;
			}
			int v_idx;
			for(int i = 0; i < UI3D.Topbar.Img.Ary_Name.Length; i++){
				if(-1 == Player_FENRATRA.me.Data.Selected){
					v_idx = -1;
				}
				else{
					v_idx = m_IndexAry_Art[Player_FENRATRA.me.Data.Selected];
				}
				if(UIEV_Chase.isShoot){
					v_idx = m_IndexAry_Art[Perfs_FENRATRA.GetInt("beforeShootChara")];//射击时的人物用之前的
				}
				if(null != UI3D.Topbar.Img.Ary_Name[i]){
					UI3D.Topbar.Img.Ary_Name[i].Disp = i == v_idx;
				}
				if(null != UI3D.Topbar.Img.Ary_Photo[i]){
					UI3D.Topbar.Img.Ary_Photo[i].Disp = i == v_idx;
				}
			}
		}
		private static void P_Unload(){ // 卸载
			m_LastLoaded = -1; // 避免不Load的状态下文件不卸载

			// The light is released even when no bundle is loaded.
			m_Light.Term();
		
			if(null == m_AB){
				return;
			}
			if(null != TF){
				GO_QUALARA.Destroy(TF);
				TF = null;
			}
			// Unload(false) keeps loaded assets alive, and UnloadUnusedAssets then frees whatever
			// nothing still references.
			m_AB.Unload(false);
			m_AB = null;
			UnityEngine.Resources.UnloadUnusedAssets();
		}
	} // Class Chara_FENRATRA end
} // namespace FENRATRA end
