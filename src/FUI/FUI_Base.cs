/*
 * Builds UI elements as components on GameObjects, using XML node data held in the public XNT_
 * fields and texture areas looked up through an FUI_Mgr. A typical element is added by Create,
 * filled by parseInfo, and has its texture and optional font child resolved by makeSub. CreateQuad
 * then picks a material and stores the quad geometry in the CQ_ fields, and CreateMesh turns those
 * fields into a renderer and mesh before recursing into child components. Attach and Bind walk the
 * transform tree and register each child component with its parent through Host, which fills the
 * parent's child dictionary. Shelter and flash resources are static and shared by every instance,
 * and the static string helpers convert rect and int arrays to and from text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using QUALARA;

namespace FUI
{
	/// <summary>
	/// Base component for every UI element: it holds the parsed node data, the resolved texture
	/// area, the mesh arrays and the parent/child links used by the layout and material code below.
	/// </summary>
	public class FUI_Base : MonoBehaviour
	{

		/*
		===============================================================================
		XNT Node Mapping
		===============================================================================
		*/
		public string XNT_Name;
		/// <summary>
		/// Raw values copied from the XML node by parseInfo; m_Texture and m_Name hold the same
		/// text for use at runtime.
		/// </summary>
		public string XNT_Texture;
		public string XNT_Font;
		public string XNT_Host;
		public string XNT_Queue;

		/// <summary>
		/// Index of the default atlas layer (0..34) where makeSub found the texture; used to pick
		/// per-layer materials.
		/// </summary>
		public int XNT_TD;
		/// <summary>
		/// Set by makeSub to its p_name argument when the texture is found in the extended atlas;
		/// loadT2D appends it to the resource path and CreateQuad uses it to choose the extended
		/// material.
		/// </summary>
		public string XNT_TDEX;
		/// <summary>
		/// Render queue number (1..3) stored by CreateQuad; P_takeMtrl builds the shader name
		/// "QUALARA/UI2D_" plus this value.
		/// </summary>
		public int XNT_Shader;
		/// <summary>
		/// Material kind chosen by CreateQuad or P_applyFlash, then read by P_takeMtrl to decide
		/// how the material is created or shared.
		/// </summary>
		public MtrlType XNT_Mtrl;

		/// <summary>
		/// Parsed as integers by CreateQuad; any nonzero value swaps the min and max of the UV rect
		/// on that axis.
		/// </summary>
		public string XNT_UVmir_H = null;
		public string XNT_UVmir_V = null;

		protected string m_Name;
		protected string m_Texture;
		/// <summary>
		/// Starts as the position/dimension rect from parseInfo and is replaced in P_Attach by the
		/// min/max extent of the mesh vertices.
		/// </summary>
		protected Rect_QUALARA m_Bound = null;
		/// <summary>
		/// Set through the Host property; CreateQuad reparents this transform under the host and
		/// lays the quad out relative to the host's bound.
		/// </summary>
		protected FUI_Base m_Host = null;
		/// <summary>
		/// Optional font sub-element built by makeSub; Disp and CreateQuad forward to it.
		/// </summary>
		protected FUI_Base m_Font = null;
		/// <summary>
		/// Keyed by GameObject name, so two children with the same name cannot both be registered.
		/// </summary>
		protected Dictionary<string, FUI_Base> m_Children = new Dictionary<string, FUI_Base>();
		protected FUI_Area m_Area_Texture = null;
		/// <summary>
		/// Output of the manager's area lookups; its TexX/TexY are added to the area UV, and its
		/// TexW/TexH override the texture size in the quad math.
		/// </summary>
		protected FUI_Map m_Map = null;
		protected Renderer m_Rend = null;
		protected FUI_Mgr m_Mgr = null;
		protected Mesh m_Mesh = null;
		/// <summary>
		/// The mesh's original arrays captured in P_Attach; the _New arrays start as copies and are
		/// pushed back to the mesh by the setters below.
		/// </summary>
		protected Vector2[] m_UV_Origin;
		protected Vector2[] m_UV_New;
		protected Vector3[] m_Vtx_Origin;
		protected Vector3[] m_Vtx_New;

		/*
		===============================================================================
		Runtime Info
		===============================================================================
		*/
		public FUI_Mgr Mgr { get { return m_Mgr; } }
		/// <summary>
		/// Describes one generated copy for Clone: the copy is named Prefix + (Begin + 1), and
		/// Index scales the horizontal offset.
		/// </summary>
		public class CloneInfo
		{
			public string ID = null;
			public FUI_Button Target = null;
			public int Count;
			public string Prefix = null;
			public int Begin;
			public int Index;
		}
		public CloneInfo CloneData { get; set; }
		public string Name { get { return m_Name; } }
		public FUI_Base Parent { get; set; }
		public FUI_Page Page { get; set; }
		public Renderer Render { get { return m_Rend; } }
		public virtual Rect_QUALARA Bound { get { return m_Bound; } }
		/// <summary>
		/// P_Attach forces the transform's z to this value; subclasses override it to set their
		/// depth.
		/// </summary>
		public virtual float DefaultZ { get { return 0f; } }
		public virtual string GOName { get { return string.Empty; } }
		/// <summary>
		/// One shelter material shared across all instances, created lazily by P_takeMtrl or
		/// CreateQuad.
		/// </summary>
		private static Material m_Mtrl_Shelter = null;
		/// <summary>
		/// Flash texture loaded once on first use by P_takeMtrl and then reused by every flash
		/// material.
		/// </summary>
		private static Texture2D m_T2D_Flash = null;

		public Vector2[] UV_Origin { get { return m_UV_Origin; } }
		public Vector2[] UV_New
		{
			get { return m_UV_New; }
			set
			{
				// The array is cloned so that later edits to the caller's array do not change the
				// stored copy, and it is written straight to the mesh; m_Mesh must already be
				// fetched by P_Attach.
				m_UV_New = (Vector2[])value.Clone();
				m_Mesh.uv = m_UV_New;
			}
		}
		public Vector3[] Vtx_Origin { get { return m_Vtx_Origin; } }
		public Vector3[] Vtx_New
		{
			get { return m_Vtx_New; }
			set
			{
				m_Vtx_New = (Vector3[])value.Clone();
				m_Mesh.vertices = m_Vtx_New;
			}
		}

        /// <summary>
        /// Write-only switch that shows or hides the renderer, then repeats the call on the font
        /// element and on every registered child, so a whole subtree follows the call.
        /// </summary>
        public bool Disp
        {
            set
            {
                if (null != m_Rend)
                {
                    m_Rend.enabled = value;
                }
                if (null != m_Font)
                {
                    m_Font.Disp = value;
                }
                foreach (var kvp in m_Children)
                {
                    kvp.Value.Disp = value;
                }
            }
        }
		public FUI_Base Font { get{ return m_Font; } }
		/// <summary>
		/// Uses Renderer.material, which in Unity gives this renderer its own material instance;
		/// Mtrl_Shared below works on the shared asset instead. Both return null or do nothing when
		/// no renderer is cached.
		/// </summary>
		public Material Mtrl
		{
			get
			{
				if (null == m_Rend)
				{
					return null;
				}
				return m_Rend.material;
			}
			set
			{
				if (null == m_Rend)
				{
					return;
				}
				m_Rend.material = value;
			}
		}
		public Material Mtrl_Shared
		{
			get
			{
				if (null == m_Rend)
				{
					return null;
				}
				return m_Rend.sharedMaterial;
			}
			set
			{
				if (null == m_Rend)
				{
					return;
				}
				m_Rend.sharedMaterial = value;
			}
		}
		/// <summary>
		/// Setting a non-null host also adds this element to the host's child dictionary under its
		/// GameObject name. Assigning null only clears the reference and removes nothing from the
		/// old host.
		/// </summary>
		public FUI_Base Host
		{
			get { return m_Host; }
			set
			{
				m_Host = value;
				if (null != value)
				{
					value.Child_Add(this);
				}
			}
		}
	
		public Material getMtrl()
		{
			Material mtrl = Mtrl_Shared;
			if (null == mtrl)
			{
				return mtrl;
			}
			mtrl = Mtrl;
			return mtrl;
		}
		public void setMtrl(Material p_mtrl)
		{
			if (null == Mtrl_Shared)
			{
				Mtrl = p_mtrl;
			}
			else
			{
				Mtrl_Shared = p_mtrl;
			}
		}
		/// <summary>
		/// Starts asynchronous loads for the two textures under "fenratra/ui/" so they are ready
		/// before elements use them.
		/// </summary>
		public static void Preload()
		{
			string path;
			string[] aryTD = new string[] { "main1", "main2" };
			for (int i = 0; i < aryTD.Length; i++)
			{
				path = "fenratra/ui/" + aryTD[i];
				T2D_QUALARA.AsyncLoad_fromResources_inPkg(path);
			}
		}
		/// <summary>
		/// Makes a new GameObject under p_parent with a component of p_type. It copies the target's
		/// bound and shifts it by the gap between this element and the target, multiplied by Index
		/// + 1. Example: this Left 300, target Left 100, Index 1 gives (300 − 100) × 2 = 400.
		/// </summary>
		public FUI_Base Clone(Type p_type, CloneInfo p_ci, Transform p_parent, FUI_Mgr p_root)
		{
			Transform tf = GO_QUALARA.New(p_ci.Prefix + (p_ci.Begin + 1), p_parent);
			FUI_Base fb = (FUI_Base)tf.gameObject.AddComponent(p_type);
			fb.m_Mgr = p_root;
			fb.m_Name = tf.name;
			fb.m_Bound = (Rect_QUALARA)p_ci.Target.m_Bound.Raw;
			int diff = m_Bound.Left - p_ci.Target.m_Bound.Left;
			diff = diff * (p_ci.Index + 1);
			fb.m_Bound.offsetX(diff);
			return fb;
		}
		/// <summary>
		/// The XML node is not read here; the GameObject stays unnamed until parseInfo sets
		/// transform.name.
		/// </summary>
		public static FUI_Base Create(Type p_type, iXmlNode_QUALARA p_xn, Transform p_parent, FUI_Mgr p_root)
		{
			Transform tf = GO_QUALARA.New(string.Empty, p_parent);
			FUI_Base fb = (FUI_Base)tf.gameObject.AddComponent(p_type);
			fb.m_Mgr = p_root;
			return fb;
		}
		/// <summary>
		/// A null child is ignored, and a duplicate name is logged and leaves the first
		/// registration in place.
		/// </summary>
		public void Child_Add(FUI_Base p_val)
		{
			if (null == p_val)
			{
				return;
			}
			if (m_Children.ContainsKey(p_val.name))
			{
				Debug.LogError("child already exist: " + p_val.name);
				return;
			}
			m_Children.Add(p_val.name, p_val);
		}
		/// <summary>
		/// A null name returns null without logging; an unknown name is logged as an error and also
		/// returns null.
		/// </summary>
		public FUI_Base Child_Find(string p_name)
		{
			if (p_name == null)
			{
				return null;
			}
			if (!m_Children.ContainsKey(p_name))
			{
				Debug.LogError("child not found: " + p_name);
				return null;
			}
			return m_Children[p_name];
		}
		/// <summary>
		/// Reads each expected child node of p_xn into the matching XNT_ field. The name is also
		/// given to the transform and m_Name, and the texture also goes to m_Texture.
		/// </summary>
		public virtual void parseInfo(iXmlNode_QUALARA p_xn)
		{
			string tmp;
			iXmlNode_QUALARA xn = p_xn.children("name");
			tmp = xn.text();
			XNT_Name = tmp;
			transform.name = tmp;
			m_Name = tmp;
			xn = p_xn.children("texture");
			tmp = xn.text();
			XNT_Texture = tmp;
			m_Texture = tmp;
			xn = p_xn.children("font");
			tmp = xn.text();
			XNT_Font = tmp;
			xn = p_xn.children("host");
			tmp = xn.text();
			XNT_Host = tmp;
			xn = p_xn.children("uvmir_h");
			tmp = xn.text();
			XNT_UVmir_H = tmp;
			xn = p_xn.children("uvmir_v");
			tmp = xn.text();
			XNT_UVmir_V = tmp;
			xn = p_xn.children("queue");
			tmp = xn.text();
			XNT_Queue = tmp;

			xn = p_xn.children("position");
			tmp = xn.text();
			float[] aryF = String_QUALARA.toArray_Float(tmp);
			// A value count other than two is only logged with the element name; the code then
			// reads the first two values anyway.
			if (aryF.Length != 2)
			{
				Debug.LogError("String_QUALARA.toArray_Float(" + tmp + ") mismatch: " + XNT_Name);
			}
			Vector2 v2_min = new Vector2(aryF[0], aryF[1]);
			xn = p_xn.children("dimension");
			tmp = xn.text();
			aryF = String_QUALARA.toArray_Float(tmp);
			if (aryF.Length != 2)
			{
				Debug.LogError("String_QUALARA.toArray_Float(" + tmp + ") mismatch: " + XNT_Name);
			}
			Vector2 v2_max = new Vector2(aryF[0], aryF[1]);
			m_Bound = new Rect_QUALARA(v2_min, v2_max);
		}
		/// <summary>
		/// Drops cached references and clears the child dictionary; the GameObject and this
		/// component are not destroyed here.
		/// </summary>
		public void Destroy()
		{
			m_Bound = null;
			m_Font = null;
			m_Children.Clear();
			m_Area_Texture = null;
			m_Mgr = null;
			m_Rend = null;
			Parent = null;
		}
		/// <summary>
		/// Stores the manager and recurses into the child components so the whole subtree shares
		/// it.
		/// </summary>
		public virtual void Attach(FUI_Mgr p_mgr)
		{
			m_Mgr = p_mgr;
			P_Attach_Sub();
		}
		protected void P_Attach_Sub()
		{
			FUI_Base fb;
			// Children named "LT" or "RB" are skipped, as is any child without a FUI_Base. Because
			// Host registers each child by name, attaching the same tree twice logs "child already
			// exist" for every child.
			foreach (Transform tf in transform)
			{
				switch (tf.name)
				{
					case "LT":
					case "RB":
						break;
					default:
						fb = null;
						try
						{
							fb = tf.GetComponent<FUI_Base>();
						}
						catch (Exception)
						{
						}
						if (null == fb)
						{
							continue;
						}
						fb.Host = this;
						fb.Attach(m_Mgr);
						break;
				}
			}
		}
		/// <summary>
		/// Same walk as Attach, but the Renderer is cached first, so Disp and the material
		/// properties work afterwards.
		/// </summary>
		public virtual void Bind(FUI_Mgr p_mgr)
		{
			m_Mgr = p_mgr;
			try
			{
				m_Rend = transform.GetComponent<Renderer>();
			}
			catch (Exception)
			{
			}
			P_Bind_Sub();
		}
		protected void P_Bind_Sub()
		{
			FUI_Base fb;
			foreach (Transform tf in transform)
			{
				switch (tf.name)
				{
					case "LT":
					case "RB":
						break;
					default:
						fb = null;
						try
						{
							fb = tf.GetComponent<FUI_Base>();
						}
						catch (Exception)
						{
						}
						if (null == fb)
						{
							continue;
						}
						fb.Host = this;
						fb.Bind(m_Mgr);
						break;
				}
			}
		}
		/// <summary>
		/// Runs after the mesh exists (CreateMesh calls it). It pins z to DefaultZ, keeps the
		/// original and working copies of UV and vertex arrays, and recomputes m_Bound from the
		/// vertices. Example: vertices at (−50,−20) and (50,20) give xMin −50, xMax 50, yMin −20,
		/// yMax 20.
		/// </summary>
		protected virtual void P_Attach(FUI_Mgr p_mgr = null)
		{
			if (null != p_mgr)
			{
				m_Mgr = p_mgr;
			}
			//-------------------------------------
			// refine Z/W
			//-------------------------------------
			Vector3 pos = transform.position;
			pos.z = DefaultZ;
			transform.position = pos;
			//-------------------------------------
			// fetch mesh
			//-------------------------------------
			m_Mesh = GO_QUALARA.getMesh(transform);
			if (null != m_Mesh)
			{
				m_UV_Origin = m_Mesh.uv;
				m_UV_New = (Vector2[])m_UV_Origin.Clone();
				m_Vtx_Origin = m_Mesh.vertices;
				m_Vtx_New = (Vector3[])m_Vtx_Origin.Clone();
				m_Bound = new Rect_QUALARA();
				// Starting at MaxValue/MinValue lets the first vertex replace both ends of each
				// axis.
				m_Bound.xMin = m_Bound.yMin = float.MaxValue;
				m_Bound.xMax = m_Bound.yMax = float.MinValue;
				for (int i = 0; i < m_Vtx_Origin.Length; i++)
				{
					m_Bound.xMin = Mathf.Min(m_Bound.xMin, m_Vtx_Origin[i].x);
					m_Bound.yMin = Mathf.Min(m_Bound.yMin, m_Vtx_Origin[i].y);
					m_Bound.xMax = Mathf.Max(m_Bound.xMax, m_Vtx_Origin[i].x);
					m_Bound.yMax = Mathf.Max(m_Bound.yMax, m_Vtx_Origin[i].y);
				}
			}
			else
			{
				Debug.Log("mesh null: " + this.name);
			}

			// Flash types need their second UV channel written once the mesh is in place.
			P_applyFlash();
		}
		/// <summary>
		/// Resolves where this element's texture lives: first the default atlas layers, then the
		/// extended atlas, then a Resources path built from the name. After that it optionally
		/// builds the font sub-element named by XNT_Font.
		/// </summary>
		public void makeSub(string p_name)
		{
			int li;
			string tname;
			FUI_Area area = null;
			//-----------------------------
			// AtlasChief Area Finding
			//-----------------------------
			if (m_Texture != null && m_Texture.Length != 0)
			{
				// The underscore-separated parts are kept for the Resources fallback, where the
				// first part selects the folder and the rest become the path.
				string[] aryName = m_Texture.Split('_');
				//-------------------------------------
				// 보정 ( _c, _lt )
				//-------------------------------------
				tname = m_Texture;
				// Only the default-layer lookup uses the suffixed name; the extended lookup below
				// uses m_Texture unchanged. Order matters: "sp-31..." is tested before "sp-3", so
				// it gets "_c", and "sp-2..." gets "_l".
				if (m_Texture.IndexOf("sp-13") == 0 || m_Texture.IndexOf("sp-31") == 0)
				{
					tname += "_c";
				}
				else if (m_Texture.IndexOf("dlg-33") == 0 || m_Texture.IndexOf("sp-3") == 0)
				{
					tname += "_lt";
				}
				else if (m_Texture.IndexOf("sp-2") == 0)
				{
					tname += "_l";
				}
				//-------------------------------------
				// 기본 TD 안에 있는지? (0..35)
				//-------------------------------------
				for (li = 0; li < 35; li++)
				{
					area = m_Mgr.findArea_Default(li, tname, out m_Map);
					if (null != area)
					{
						XNT_TD = li;
						break;
					}
				}
				//-------------------------------------
				// 확장 TD 안에 있는지? (Inventory)
				//-------------------------------------
				if (null == area)
				{
					area = m_Mgr.findArea_Ex(m_Texture, out m_Map);
					if (null != area)
					{
						XNT_TDEX = p_name;
					}
				}
				//-------------------------------------
				// 없으면 Resources 인지? ( _c, _lt 경우 fail )
				//-------------------------------------
				if (null == area)
				{
					// The area built here gets its UV from the element's own bound, and the name
					// parts are kept so that CreateQuad can build the file path and load the
					// texture.
					bool isResources = ("resources" == aryName[0]);
					bool isResfont = ("res-font" == aryName[0]);
					if (aryName.Length > 0 && (isResources || isResfont))
					{
						area = new FUI_Area();
						area.isResources = true;
						area.Name = m_Name;
						area.UV = (Rect_QUALARA)m_Bound.Raw;
						area.Ary_Name = aryName;
						m_Area_Texture = area;
					}
					else if (m_Texture.IndexOf("dlg-77") != 0 && m_Texture.IndexOf("dlg-33") != 0 && m_Texture.IndexOf("sp-") != 0)
					{
						Debug.LogError("Texture: " + m_Texture + " not found: " + this.name);
					}
				}
				else
				{
					m_Area_Texture = area;
					Point_QUALARA xy = area.UV.XY;
					if (null != m_Map)
					{
						xy.X += m_Map.TexX;
						xy.Y += m_Map.TexY;
					}
				}
			}
			//-----------------------------
			// Font
			//-----------------------------
			if (XNT_Font == null || XNT_Font.Length == 0)
			{
				return;
			}
			//-----------------------------
			// AtlasChief's Area Find
			//-----------------------------
			for (li = 0; li < 35; li++)
			{
				area = m_Mgr.findArea_Default(li, XNT_Font, out m_Map);
				if (area != null)
				{
					break;
				}
			}
			if (null == area)
			{
				area = m_Mgr.findArea_Ex(XNT_Font, out m_Map);
			}
			if (null == area)
			{
				Debug.LogError("Font: " + XNT_Font + " not found.");
				return;
			}
			//-----------------------------
			string[] names = XNT_Font.Split('_');
			if (names.Length < 2)
			{
				return;
			}
			//-----------------------------
			Type t;
			switch (names[1])
			{
				case "bg":
					t = typeof(FUI_BG);
					break;
				case "bg2":
					t = typeof(FUI_BG2);
					break;
				case "img":
					t = typeof(FUI_Img);
					break;
				case "img31":
					t = typeof(FUI_Image31);
					break;
				case "img31hv":
					t = typeof(FUI_Image31HV);
					break;
				case "font":
					t = typeof(FUI_Font);
					break;
				case "mask":
					t = typeof(FUI_Mask);
					break;
				case "number":
					t = typeof(FUI_Number);
					break;
				case "shelter":
					t = typeof(FUI_Shelter);
					break;
				default:
					return;
			}
			//-----------------------------
			FUI_Base fb;
			// The font child shares this element's bound object and takes XNT_Font as its texture.
			// The new component has no XNT_Font of its own, so the recursive makeSub only resolves
			// its texture area and stops.
			Transform tf = GO_QUALARA.New(XNT_Font, this.transform);
			fb = (FUI_Base)tf.gameObject.AddComponent(t);
			fb.m_Mgr = m_Mgr;
			fb.m_Bound = m_Bound;
			fb.m_Texture = XNT_Font;
			fb.Parent = this;
			//-----------------------------
			fb.makeSub(p_name);
			m_Font = fb;
		}
		//---------------------------------------------
		// Garbage Collection
		//---------------------------------------------
		public virtual void Cleanup()
		{
			if (null != m_Area_Texture)
			{
				if (null != m_Area_Texture.Mtrl && null != m_Area_Texture.Mtrl.mainTexture)
				{
					m_Area_Texture.Mtrl.mainTexture = null;
				}
			}
			if (null != m_Rend)
			{
				if (null != m_Rend.sharedMaterial)
				{
					m_Rend.sharedMaterial.mainTexture = null;
				}
				else if (null != m_Rend.material)
				{
					m_Rend.material.mainTexture = null;
				}
				if (null != m_Rend.sharedMaterial)
				{
					m_Rend.sharedMaterial = null;
				}
			}
		}
		/// <summary>
		/// Builds or fetches the material for XNT_Mtrl. Shelter materials are cached statically,
		/// Shared_Ex per shader in the manager, and Shared_Default and RT per (layer, shader) in
		/// the manager. Flash, Unknown and Indiv get a new material on every call. Null is returned
		/// only on the Unknown/Indiv/default path when XNT_Shader is not 1 to 3.
		/// </summary>
		public Material P_takeMtrl(Texture2D p_t2d = null)
		{
			Shader shParent;
			Material mtrl;
			switch (XNT_Shader)
			{
				case 1:
				case 2:
				case 3:
					shParent = Shader.Find("QUALARA/UI2D_" + XNT_Shader);
					break;
				default:
					shParent = null;
					break;
			}
			switch (XNT_Mtrl)
			{
				case MtrlType.Flash:
					switch (XNT_Shader)
					{
						case 3:
							mtrl = new Material(Shader.Find("QUALARA/Flash_3"));
							break;
						default:
							mtrl = new Material(Shader.Find("QUALARA/Flash_1"));
							break;
					}
					if (null == m_T2D_Flash)
					{
						m_T2D_Flash = T2D_QUALARA.Load_fromResources_inPkg("FENRATRA/UI/image2/main/flash");
					}
					mtrl.SetTexture("_FlashTex", m_T2D_Flash);
					// Scales the flash texture horizontally by height/width; a 256×64 texture
					// gives a scale of 0.25 on x.
					mtrl.SetTextureScale("_FlashTex", new Vector2((float)m_T2D_Flash.height / m_T2D_Flash.width, 1f));
					// With no texture supplied, the flash material falls back to the shared render
					// texture.
					if (null == p_t2d && null == mtrl.mainTexture)
					{
						mtrl.mainTexture = FUI_Map.RT;
					}
					break;
				case MtrlType.Shelter:
					mtrl = m_Mtrl_Shelter;
					if (null == mtrl)
					{
						mtrl = new Material(Shader.Find("QUALARA/Shelter"));
						m_Mtrl_Shelter = mtrl;
					}
					break;
				case MtrlType.Shelter_RT:
					mtrl = FUI_Shelter13V.Mtrl_Shelter_RT;
					if (null == mtrl)
					{
						mtrl = new Material(Shader.Find("QUALARA/Shelter"));
						FUI_Shelter13V.Mtrl_Shelter_RT = mtrl;
						mtrl.mainTexture = FUI_Map.RT;
					}
					break;
				case MtrlType.Shared_Ex:
					mtrl = m_Mgr.getSharedMtrl_Ex(XNT_Shader);
					if (null == mtrl)
					{
						mtrl = new Material(shParent);
						m_Mgr.setSharedMtrl_Ex(XNT_Shader, mtrl);
					}
					break;
				case MtrlType.Shared_Default:
				case MtrlType.RT:
					mtrl = m_Mgr.getSharedMtrl_Default(XNT_TD, XNT_Shader);
					if (null == mtrl)
					{
						mtrl = new Material(shParent);
						m_Mgr.setSharedMtrl_Default(XNT_TD, XNT_Shader, mtrl);
					}
					// Shared default materials are always pointed at the render texture, even when
					// they come from the cache.
					mtrl.mainTexture = FUI_Map.RT;
					break;
				case MtrlType.Unknown:
				case MtrlType.Indiv:
				default:
					if (null == shParent)
					{
						return null;
					}
					mtrl = new Material(shParent);
					break;
			}
			return mtrl;
		}
		public delegate string D_TextureName(string p_name);
		/// <summary>
		/// Finds the texture for this element's renderer and applies a material. The name can be
		/// remapped by p_cb, and p_dict serves as a cache keyed by that name. On a miss the path
		/// comes from XNT_TDEX or, for "resources_a_b", becomes "fenratra/ui/image2/a/b". Other
		/// prefixes get no path, so no texture is loaded.
		/// </summary>
		public void loadT2D(bool p_game, Dictionary<string, Texture2D> p_dict = null, D_TextureName p_cb = null)
		{
			string path;
			Material mtrl;
			Texture2D t2d = null;
			if (null == m_Rend)
			{
				return;
			}
			string texture;
			if (null != p_cb)
			{
				texture = p_cb(XNT_Texture);
			}
			else
			{
				texture = XNT_Texture;
			}
			string[] aryName = texture.Split('_');
			if (aryName.Length == 0)
			{
				return;
			}
			if (texture != null && texture.Length != 0 && null != p_dict && p_dict.ContainsKey(texture))
			{
				t2d = p_dict[texture];
			}
			else
			{
				t2d = null;
				path = "fenratra/ui/";
				//------------------------
				// resources folder
				//------------------------
				if (null != XNT_TDEX && XNT_TDEX.Length > 0)
				{
					path += XNT_TDEX;
				}
				else
				{
					switch (aryName[0])
					{
						case "resources":
							path += "image2/" + string.Join("/", aryName, 1, aryName.Length - 1);
							break;
						case "res-font":
							path += "font2/" + string.Join("/", aryName, 1, aryName.Length - 1);
							break;
						default:
							// for mockup
							if (p_game)
							{
								path = null;
							}
							else
							{
								path = null;
							}
							break;
					}
				}
				if (null == t2d && null != path)
				{
					t2d = T2D_QUALARA.Load_fromResources_inPkg(path);
					// Stores the result even when the load returned null. The ContainsKey test
					// above sends later requests for the same name to this entry, so Add is not
					// repeated for a name.
					if (texture != null && texture.Length != 0 && null != p_dict)
					{
						p_dict.Add(texture, t2d);
					}
				}
			}
			mtrl = P_takeMtrl(t2d);
			if (null == mtrl)
			{
				return;
			}
			// A material that already has a main texture, such as the render-texture shared ones,
			// keeps it; only empty materials receive the loaded texture.
			if (null == mtrl.mainTexture)
			{
				mtrl.mainTexture = t2d;
			}
			m_Rend.sharedMaterial = mtrl;
		}
		/// <summary>
		/// Chooses the material and UV rect and computes the quad layout into the CQ_ fields (no
		/// mesh is built here). It then parents the object under the host, sets the layer, hides
		/// the renderer and builds the font quad. The queue comes from XNT_Queue, then Page.Queue,
		/// and ends up as 1 when both are 0.
		/// </summary>
		public virtual void CreateQuad(float p_z)
		{
			Material mtrl;
			Vector3 vec3;
            Rect rectuv;
			string path;
			Texture2D t2d;
			Type typ_me;

			int queue;
			// A null or non-numeric XNT_Queue leaves queue at 0, which triggers the fallbacks.
			int.TryParse(XNT_Queue, out queue);
			if (queue == 0)
			{
				queue = Page.Queue;
				if (queue == 0)
				{
					queue = 1;
				}
			}
			typ_me = this.GetType();
			// Exact type comparison, so only FUI_Shelter itself takes this branch, not its
			// subclasses.
			if (typeof(FUI_Shelter) == typ_me)
			{
				if (null == m_Mtrl_Shelter)
				{
					m_Mtrl_Shelter = new Material(Shader.Find("QUALARA/Shelter"));
				}
				mtrl = m_Mtrl_Shelter;
				rectuv = new Rect(0f, 0f, 0f, 0f);
				XNT_Mtrl = MtrlType.Shelter;
			}
			else if (m_Area_Texture == null)
			{
				mtrl = new Material(Shader.Find("QUALARA/UI2D_" + queue));
				rectuv = new Rect(0f, 0f, 1f, 1f);
				XNT_Mtrl = MtrlType.Unknown;
			}
            else if (m_Area_Texture.isResources)
            {
                // The material is created once per area and reused. For example, Ary_Name
                // ["res-font","big"] loads "fenratra/ui/font2/big". The UV rect is in pixels of
                // the whole texture, or 0..1 when the file was not found.
                if (null == m_Area_Texture.Mtrl)
                {
                    path = "fenratra/ui/";
                    if ("res-font" == m_Area_Texture.Ary_Name[0])
                    {
                        path += "font";
                    }
                    else
                    {
                        path += "image";
                    }
                    path += "2";
                    path = path + "/" + string.Join("/", m_Area_Texture.Ary_Name, 1, m_Area_Texture.Ary_Name.Length - 1);
                    m_Area_Texture.Mtrl = new Material(Shader.Find("QUALARA/UI2D_" + queue));
                    m_Area_Texture.Mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg(path);
                    if (null == m_Area_Texture.Mtrl.mainTexture)
                    {
                        Debug.Log("file not found: " + path);
                    }
                }
                mtrl = m_Area_Texture.Mtrl;
                t2d = (Texture2D)mtrl.mainTexture;
                rectuv = null == t2d ? new Rect(0f, 0f, 1f, 1f) : new Rect(0f, 0f, t2d.width, t2d.height);
                XNT_Mtrl = MtrlType.Indiv;
            }
            else
            {
                // Atlas elements use manager-owned materials per layer and queue, or the extended
                // materials when XNT_TDEX is set; the queue is reassigned by these calls.
                if (null == XNT_TDEX || XNT_TDEX.Length == 0)
                {
                    mtrl = P_getMtrl(XNT_TD, out queue);
                    if (null == mtrl)
                    {
                        mtrl = P_getMtrl(XNT_TD, out queue);
                    }
                }
                else
                {
                    mtrl = P_getMtrl2(out queue);
                }
                if (queue == 0)
                {
                    queue = 1;
                }
                XNT_Mtrl = MtrlType.RT;
				// The area UV is in map-local coordinates and is shifted by the map's offset in
				// the shared texture.
				rectuv = (Rect)m_Area_Texture.UV.Raw;
				rectuv.x += m_Map.TexX;
				rectuv.y += m_Map.TexY;
			}
			// Recorded so that P_takeMtrl, called later from CreateMesh, picks the same shader
			// queue.
			XNT_Shader = queue;

			Dbg_makeInfo_Parent();
			int mir_u, mir_v;
			int.TryParse(XNT_UVmir_H, out mir_u);
			int.TryParse(XNT_UVmir_V, out mir_v);
			// Missing canvas sizes default to 1920×1080. The host's bound is passed so that the
			// offset can be computed relative to the host.
			vec3 = P_createQuad_Simple(
				new MeshCreation()
				{
					GO = gameObject,
					Canvas_W = (Page.Canvas_W == 0 ? 1920 : Page.Canvas_W),
					Canvas_H = (Page.Canvas_H == 0 ? 1080 : Page.Canvas_H),
					Map = m_Map, Z = p_z, Bound = m_Bound, Bound_Host = null == m_Host ? null : m_Host.m_Bound,
					Mirror_U = mir_u, Mirror_V = mir_v, Mtrl = mtrl, UV = (Rect_QUALARA)rectuv
				}
			);
			P_applyFlash();

			if (null != m_Host)
			{
				// With a host, vec3 is (0,0,z) and the offset from the host centre is already
				// built into CQ_Geo, so the transform sits at the host's origin.
				transform.parent = m_Host.transform;
				transform.localPosition = vec3;
			}

			gameObject.layer = m_Mgr.Layer;
			// Renderers start hidden; setting Disp to true shows them.
			m_Rend = transform.GetComponent<Renderer>();
			if (null != m_Rend)
			{
				m_Rend.enabled = false;
			}
			Dbg_makeInfo_Bound();

			if (null != m_Font)
			{
				m_Font.CreateQuad(0f);
				// The font quad is placed at the parent's origin, 0.1 lower on z than p_z.
				m_Font.transform.localPosition = new Vector3(0f, 0f, p_z - 0.1f);
			}
		}
		/// <summary>
		/// Must run after CreateQuad has filled the CQ_ fields and set XNT_Mtrl and XNT_Shader. It
		/// builds the quad from them, assigns the material, lets P_Attach capture the mesh arrays
		/// and bound, and then repeats for each child component.
		/// </summary>
		public virtual void CreateMesh()
		{
			Geometry_QUALARA geo;
			Material mtrl = P_takeMtrl(null);
			geo = Geometry_QUALARA.Create_Quad(CQ_Geo, 0f, Color.white, CQ_UV, CQ_TD.x, CQ_TD.y, Vector2.zero);
			m_Rend = Geometry_QUALARA.Generate(geo, this.gameObject, mtrl, CQ_Pos);
			if (null != m_Rend)
			{
				m_Rend.sharedMaterial = mtrl;
			}
			P_Attach();
			CreateMesh_Sub();
		}
		/// <summary>
		/// Unlike the Attach and Bind walks, children named "LT" or "RB" are not skipped here.
		/// </summary>
		protected void CreateMesh_Sub()
		{
			FUI_Base fb;
			foreach (Transform tf in transform)
			{
				fb = tf.GetComponent<FUI_Base>();
				if (null == fb)
				{
					continue;
				}
				fb.CreateMesh();
			}
		}
		/// <summary>
		/// Public, Unity-serializable fields, so the quad layout computed by CreateQuad is stored
		/// with the object and read back by CreateMesh.
		/// </summary>
		public string CQ_Quad = null;
		public string CQ_Resize_W = null;
		public string CQ_Resize_H = null;
		public Rect CQ_Geo = new Rect();
		public Rect CQ_UV = new Rect();
		public Vector2 CQ_TD = Vector2.zero;
		public Vector3 CQ_Pos = Vector3.zero;

		/// <summary>
		/// Parameter bundle passed to the quad layout helpers.
		/// </summary>
		public class MeshCreation
		{
			public int Canvas_W;
			public int Canvas_H;

			public int Mirror_U;
			public int Mirror_V;
			public float Z;
			public GameObject GO;
			public Material Mtrl;
			public Rect_QUALARA Bound;
			public Rect_QUALARA Bound_Host;
			public Rect_QUALARA UV;
			public FUI_Map Map;
			public int Align;
			public int Color;
			public int Digit;
			public Rect_QUALARA[][] AA_Quad;
			public int[][] AA_Resize_W;
			public int[][] AA_Resize_H;
		}
		/// <summary>
		/// Centres the quad on its own origin, x = −W/2 and y = −H/2 with integer division. Without
		/// a host the transform is placed at the element's min corner plus that half size, minus
		/// half the canvas. Example: canvas 1920×1080, W 300, H 100, xMin 100, yMin 200 gives
		/// geometry (−150,−50,300,100) and position (150+100−960, 50+200−540) = (−710,−290).
		/// </summary>
		private static Vector3 P_createQuad_Simple(MeshCreation p_mc)
		{
			int half_bw, half_bh;
			int half_tw, half_th;
			int tw, th;
			half_bw = p_mc.Canvas_W / 2;
			half_bh = p_mc.Canvas_H / 2;
			half_tw = p_mc.Bound.W / 2;
			half_th = p_mc.Bound.H / 2;
			int x = -half_tw;
			int y = -half_th;
			Vector3 vec3;
			if (null != p_mc.Bound_Host)
			{
				// With a host, the centre-to-centre offset goes into the geometry instead.
				// Example: element Left 100, W 300 and host Left 0, W 1920 give x = −150 + (250 −
				// 960) = −860.
				x += (p_mc.Bound.Left + p_mc.Bound.W / 2) - (p_mc.Bound_Host.Left + p_mc.Bound_Host.W / 2);
				y += (p_mc.Bound.Top + p_mc.Bound.H / 2) - (p_mc.Bound_Host.Top + p_mc.Bound_Host.H / 2);
				vec3 = new Vector3(0f, 0f, p_mc.Z);
			}
			else
			{
				vec3 = new Vector3((-x + p_mc.Bound.xMin) - (half_bw), (-y + p_mc.Bound.yMin) - (half_bh), p_mc.Z);
			}
			if (null == p_mc.Mtrl)
			{
				tw = 1;
			}
			if (null == p_mc.Mtrl || null == p_mc.Mtrl.mainTexture)
			{
				tw = th = 1;
			}
			else
			{
				tw = p_mc.Mtrl.mainTexture.width;
				th = p_mc.Mtrl.mainTexture.height;
			}
			// Nonzero map sizes take priority over the material texture size, since UVs are
			// measured against the whole map.
			if (p_mc.Map != null)
			{
				if (p_mc.Map.TexW != 0)
				{
					tw = p_mc.Map.TexW;
				}
				if (p_mc.Map.TexH != 0)
				{
					th = p_mc.Map.TexH;
				}
			}
			// Swapping min and max flips the texture on that axis without changing the geometry.
			Rect rectuv = (Rect)p_mc.UV.Raw;
			if (p_mc.Mirror_U != 0)
			{
				rectuv.xMin = p_mc.UV.xMax;
				rectuv.xMax = p_mc.UV.xMin;
			}
			if (p_mc.Mirror_V != 0)
			{
				rectuv.yMin = p_mc.UV.yMax;
				rectuv.yMax = p_mc.UV.yMin;
			}

			// Writes the results into the FUI_Base on p_mc.GO, which is the element calling
			// CreateQuad.
			FUI_Base fb = p_mc.GO.GetComponent<FUI_Base>();
			fb.CQ_Geo = new Rect(x, y, p_mc.Bound.W, p_mc.Bound.H);
			fb.CQ_UV = rectuv;
			fb.CQ_TD = new Vector2(tw, th);
			fb.CQ_Pos = vec3;
			return vec3;
		}
		/// <summary>
		/// Same layout math as P_createQuad_Simple, but the geometry origin and texture size go
		/// back through out parameters instead of into CQ_ fields.
		/// </summary>
		protected static Vector3 P_createQuad_Multi(MeshCreation p_mc, out int p_x, out int p_y, out int p_w, out int p_h)
		{
			int half_bw, half_bh;
			int half_tw, half_th;
			half_bw = p_mc.Canvas_W / 2;
			half_bh = p_mc.Canvas_H / 2;
			half_tw = p_mc.Bound.W / 2;
			half_th = p_mc.Bound.H / 2;
			int x = -half_tw;
			int y = -half_th;
			Vector3 vec3;
			if (null != p_mc.Bound_Host)
			{
				x += (p_mc.Bound.Left + p_mc.Bound.W / 2) - (p_mc.Bound_Host.Left + p_mc.Bound_Host.W / 2);
				y += (p_mc.Bound.Top + p_mc.Bound.H / 2) - (p_mc.Bound_Host.Top + p_mc.Bound_Host.H / 2);
				vec3 = new Vector3(0f, 0f, p_mc.Z);
			}
			else
			{
				vec3 = new Vector3((-x + p_mc.Bound.xMin) - (half_bw), (-y + p_mc.Bound.yMin) - (half_bh), p_mc.Z);
			}
			if (null == p_mc.Mtrl)
			{
				p_w = 1;
			}
			if (null == p_mc.Mtrl || null == p_mc.Mtrl.mainTexture)
			{
				p_w = p_h = 1;
			}
			else
			{
				p_w = p_mc.Mtrl.mainTexture.width;
				p_h = p_mc.Mtrl.mainTexture.height;
			}
			if (p_mc.Map != null)
			{
				if (p_mc.Map.TexW != 0)
				{
					p_w = p_mc.Map.TexW;
				}
				if (p_mc.Map.TexH != 0)
				{
					p_h = p_mc.Map.TexH;
				}
			}
			p_x = x;
			p_y = y;
			return vec3;
		}
		/// <summary>
		/// Encodes rects as "x,y,w,h" separated by '#', truncating to int, and writes null entries
		/// as "n,u,l,l". Example: two rects give "0,0,10,20#5,5,1,1".
		/// </summary>
		protected static string P_RectAry2String(Rect_QUALARA[] p_aa)
		{
			string res = string.Empty;
			if (p_aa == null)
			{
				return res;
			}
			for (int i = 0; i < p_aa.Length; i++)
			{
				if (i > 0)
				{
					res += "#";
				}
				if (p_aa[i] == null)
				{
					res += "n,u,l,l";
					continue;
				}
				Rect rect = p_aa[i].Raw;
				res += (int)rect.xMin + "," + (int)rect.yMin + "," + (int)rect.width + "," + (int)rect.height;
			}
			return res;
		}
		/// <summary>
		/// Reverses P_RectAry2String. Fields that fail to parse become 0, xMax and yMax are rebuilt
		/// as min plus size, and each entry must have at least four comma parts.
		/// </summary>
		protected static Rect_QUALARA[] P_String2RectAry(string p_in)
		{
			if (p_in == null || p_in.Length == 0)
			{
				return null;
			}
			int x;
			Rect_QUALARA rc;
			string[] aa = p_in.Split('#');
			Rect_QUALARA[] res = new Rect_QUALARA[aa.Length];
			for (int i = 0; i < aa.Length; i++)
			{
				string[] axywh = aa[i].Split(',');
				if ("n" == axywh[0] && "u" == axywh[1] && "l" == axywh[2] && "l" == axywh[3])
				{
					rc = null;
					res[i] = rc;
					continue;
				}
				rc = new Rect_QUALARA();
				int.TryParse(axywh[0], out x);
				rc.xMin = x;
				int.TryParse(axywh[1], out x);
				rc.yMin = x;
				int.TryParse(axywh[2], out x);
				rc.xMax = rc.xMin + x;
				int.TryParse(axywh[3], out x);
				rc.yMax = rc.yMin + x;
				res[i] = rc;
			}
			return res;
		}
		/// <summary>
		/// Joins the rows with ';'. A null array returns null here, while an empty inner row
		/// encodes as "" and decodes back to null in P_String2RectAry.
		/// </summary>
		protected static string P_RectAA2String(Rect_QUALARA[][] p_aa)
		{
			string res = string.Empty;
			if (p_aa == null)
			{
				return null;
			}
			for (int i = 0; i < p_aa.Length; i++)
			{
				if (i > 0)
				{
					res += ";";
				}
				res += P_RectAry2String(p_aa[i]);
			}
			return res;
		}
		protected static Rect_QUALARA[][] P_String2RectAA(string p_in)
		{
			if (p_in == null || p_in.Length == 0)
			{
				return null;
			}
			string[] aa = p_in.Split(';');
			Rect_QUALARA[][] res = new Rect_QUALARA[aa.Length][];
			for (int i = 0; i < aa.Length; i++)
			{
				res[i] = P_String2RectAry(aa[i]);
			}
			return res;
		}
		/// <summary>
		/// Example: [3,−1,7] gives "3,−1,7".
		/// </summary>
		protected static string P_IntAry2String(int[] p_ary)
		{
			string res = string.Empty;
			for (int i = 0; i < p_ary.Length; i++)
			{
				if (res.Length != 0)
				{
					res += ",";
				}
				res += p_ary[i];
			}
			return res;
		}
		/// <summary>
		/// Unparsable parts become 0; an empty string gives one element, [0].
		/// </summary>
		protected static int[] P_String2IntAry(string p_in)
		{
			int[] res;
			string[] aa = p_in.Split(',');
			res = new int[aa.Length];
			for (int i = 0; i < aa.Length; i++)
			{
				int.TryParse(aa[i], out res[i]);
			}
			return res;
		}
		protected static string P_IntAA2String(int[][] p_ary)
		{
			string res = string.Empty;
			for (int i = 0; i < p_ary.Length; i++)
			{
				if (i != 0)
				{
					res += ";";
				}
				res += P_IntAry2String(p_ary[i]);
			}
			return res;
		}
		/// <summary>
		/// Rows are separated by ';' and each row is parsed by P_String2IntAry.
		/// </summary>
		protected static int[][] P_String2IntAA(string p_in)
		{
			int[][] res;
			string[] aa = p_in.Split(';');
			res = new int[aa.Length][];
			for (int i = 0; i < aa.Length; i++)
			{
				res[i] = P_String2IntAry(aa[i]);
			}
			return res;
		}
		/// <summary>
		/// Explicit values make some names share numbers: Dialog2 equals Dialog (2), Uframe2 equals
		/// DialogSub (3), and counting then continues from UframeAcs = 4.
		/// </summary>
		public enum DefZ : int
		{
			Unknown = 0,
			Uframe,
			Dialog,
			DialogSub,
			Dialog2 = 2,
			Uframe2 = 3,
			UframeAcs,
			DialogAcs,
			Img,
			Button,
			Switch,
			Title,
			Title2,
			TitleAcs,
			FontBG,
			BtnFx,
			FontBG2,
			Font,
			Text,
			Number,
			Icon,
			IconSub,
			Flash,
			Shelter,
			Mask,
			MAX
		}
		/// <summary>
		/// Read by P_takeMtrl to choose how a material is created, cached or shared.
		/// </summary>
		public enum MtrlType
		{
			Unknown,
			Indiv,
			Shelter,
			Shelter_RT,
			Shared_Default,
			Shared_Ex,
			Flash,
			RT
		}
		/// <summary>
		/// Writes the second UV channel for the flash types, matched by exact type: 1 segment for
		/// FUI_Flash and 3 for FUI_Flash31 and FUI_Flash31H. Each segment gets four corners of one
		/// horizontal strip. Example with 3 segments: the middle strip runs from u 0.333 to 0.667
		/// and v 1 to 0. Unity expects the array length, cnt × 4, to match the mesh's vertex count.
		/// </summary>
		protected virtual void P_applyFlash()
		{
			int cnt = 0;
			Type t_me = this.GetType();
			if (typeof(FUI_Flash) == t_me)
			{
				cnt = 1;
			}
			if (typeof(FUI_Flash31) == t_me)
			{
				cnt = 3;
			}
			if (typeof(FUI_Flash31H) == t_me)
			{
				cnt = 3;
			}
			if (cnt == 0)
			{
				return;
			}
			XNT_Mtrl = MtrlType.Flash;
			Vector2[] ary = new Vector2[cnt * 4];
			for (int i = 0; i < cnt; i++)
			{
				float seg = 1f / cnt;
				Rect rect = new Rect(i * seg, 0, seg, 1);
				ary[i * 4] = new Vector2(rect.xMin, 1f - rect.yMin);
				ary[i * 4 + 1] = new Vector2(rect.xMin, 1f - rect.yMax);
				ary[i * 4 + 2] = new Vector2(rect.xMax, 1f - rect.yMax);
				ary[i * 4 + 3] = new Vector2(rect.xMax, 1f - rect.yMin);
			}
			Mesh mesh = GO_QUALARA.getMesh(transform);
			if (null == mesh)
			{
				return;
			}
			mesh.uv1 = ary;
		}
		protected void Dbg_makeInfo_Parent()
		{
		}
		protected void Dbg_makeInfo_Bound()
		{
			float minx = float.MaxValue;
			float maxx = float.MinValue;
			float miny = float.MaxValue;
			float maxy = float.MinValue;
			Mesh mesh = GO_QUALARA.getMesh(transform);
			if (null == mesh)
			{
				return;
			}
			for (int i = 0; i < mesh.vertices.Length; i++)
			{
				minx = Mathf.Min(minx, mesh.vertices[i].x);
				maxx = Mathf.Max(maxx, mesh.vertices[i].x);
				miny = Mathf.Min(miny, mesh.vertices[i].y);
				maxy = Mathf.Max(maxy, mesh.vertices[i].y);
			}
		}
		/// <summary>
		/// Resolves each row of names. The layer and map returned are the ones left by the last
		/// row's lookup.
		/// </summary>
		public Rect_QUALARA[][] getBound(string p_type, string[][] p_ary, out int p_layer, out FUI_Map p_map)
		{
			p_layer = 0;
			p_map = null;
			Rect_QUALARA[][] res = new Rect_QUALARA[p_ary.Length][];
			for (int i = 0; i < p_ary.Length; i++)
			{
				res[i] = P_getBound(p_type, p_ary[i], out p_layer, out p_map);
			}
			return res;
		}
		/// <summary>
		/// Looks up "type_name" for each entry across layers 0 to 34 and stores the area UV. Null
		/// entries stay null, and a name found on no layer is logged and also stays null.
		/// </summary>
		protected Rect_QUALARA[] P_getBound(string p_type, string[] p_ary, out int p_layer, out FUI_Map p_map)
		{
			string tfname;
			Rect_QUALARA[] res = new Rect_QUALARA[p_ary.Length];
			FUI_Area fua = null;
			p_layer = 0;
			p_map = null;
			for (int i = 0; i < p_ary.Length; i++)
			{
				if (p_ary[i] == null)
				{
					continue;
				}
				tfname = p_type + "_" + p_ary[i];
				for (int layer = 0; layer < 35; layer++)
				{
					fua = m_Mgr.findArea_Default(layer, tfname, out p_map);
					if (null != fua)
					{
						p_layer = layer;
						break;
					}
				}
				if (null == fua)
				{
					Debug.LogError(tfname + " not found: " + this.name);
				}
				else
				{
					res[i] = fua.UV;
				}
			}
			return res;
		}
		/// <summary>
		/// Nine parts of a 3×3 frame in row-major order, from the top-left to the bottom-right
		/// corner.
		/// </summary>
		protected Rect_QUALARA[] getBound_3x3(string p_type, out int p_layer)
		{
			FUI_Map fm;
			string[] aryBuff = new string[] { "lt", "top", "rt", "left", "center", "right", "lb", "bottom", "rb" };
			return P_getBound(p_type, aryBuff, out p_layer, out fm);
		}
		/// <summary>
		/// Three rows of one part each (t, c, b); getBound_31 and getBound_21 below give one row of
		/// three or two parts.
		/// </summary>
		protected Rect_QUALARA[][] getBound_13(string p_type, out int p_layer, out FUI_Map p_map)
		{
			string[][] aryBuff = new string[][]{
				new string[] { "t" },
				new string[] { "c" },
				new string[] { "b" }
			};
			return getBound(p_type, aryBuff, out p_layer, out p_map);
		}
		protected Rect_QUALARA[][] getBound_31(string p_type, out int p_layer, out FUI_Map p_map)
		{
			string[][] aryBuff = new string[][]{
				new string[] { "l", "c", "r" }
			};
			return getBound(p_type, aryBuff, out p_layer, out p_map);
		}
		protected Rect_QUALARA[][] getBound_21(string p_type, out int p_layer, out FUI_Map p_map)
		{
			string[][] aryBuff = new string[][]{
				new string[] { "l", "r" }
			};
			return getBound(p_type, aryBuff, out p_layer, out p_map);
		}
		protected Rect_QUALARA[][] getBound_dlg33(string p_type, out int p_layer, out FUI_Map p_map)
		{
			string[][] aryBuff = new string[][]{
				new string[] { "lt", "top", "rt" },
				new string[] { "left", "center", "right" },
				new string[] { "lb", "bottom", "rb" }
			};
			return getBound(p_type, aryBuff, out p_layer, out p_map);
		}
		/// <summary>
		/// A 7×7 grid where only the border pieces and one centre piece are named; null cells are
		/// skipped and stay null in the result.
		/// </summary>
		protected Rect_QUALARA[][] getBound_dlg77(string p_type, out int p_layer, out FUI_Map p_map)
		{
			string[][] aryBuff = new string[][]{
				new string[] { "lt", "lt-h-flex", "lt-h-fix", "top", "rt-h-fix", "rt-h-flex", "rt" },
				new string[] { "lt-v-flex", "center", null, null, null, null, "rt-v-flex" },
				new string[] { "lt-v-fix", null, null, null, null, null, "rt-v-fix" },
				new string[] { "left", null, null, null, null, null, "right" },
				new string[] { "lb-v-fix", null, null, null, null, null, "rb-v-fix" },
				new string[] { "lb-v-flex", null, null, null, null, null, "rb-v-flex" },
				new string[] { "lb", "lb-h-flex", "lb-h-fix", "bottom", "rb-h-fix", "rb-h-flex", "rb" }
			};
			return getBound(p_type, aryBuff, out p_layer, out p_map);
		}
		/// <summary>
		/// Finds a child by name, then binds its whole subtree to the manager; returns null when
		/// the transform, child or component is missing.
		/// </summary>
		public static FUI_Base FindInChild(FUI_Mgr p_mgr, Transform p_tf, string p_name)
		{
			FUI_Base fb = null;
			if (null == p_tf)
			{
				return null;
			}
			Transform tf = p_tf.FindChild(p_name);
			if (null == tf)
			{
				return null;
			}
			try
			{
				fb = tf.GetComponent<FUI_Base>();
			}
			catch (Exception)
			{
			}
			if (null == fb)
			{
				return null;
			}
			fb.Bind(p_mgr);
			return fb;
		}
		/// <summary>
		/// Unlike CreateQuad, a zero queue is not changed to 1 here; the switch below still falls
		/// back to the queue-1 material.
		/// </summary>
		protected Material P_getMtrl(int p_layer, out int p_queue)
		{
			int.TryParse(XNT_Queue, out p_queue);
			if (p_queue == 0)
			{
				p_queue = Page.Queue;
			}
			return P_getMtrl(p_layer, p_queue);
		}
		protected Material P_getMtrl(int p_layer, int p_queue)
		{
			Material mtrl;
			switch (p_queue)
			{
				case 2:
					mtrl = m_Mgr.getResMtrl_Default_2(p_layer);
					break;
				case 3:
					mtrl = m_Mgr.getResMtrl_Default_3(p_layer);
					break;
				case 1:
				default:
					mtrl = m_Mgr.getResMtrl_Default_1(p_layer);
					break;
			}
			return mtrl;
		}
		protected Material P_getMtrl2(out int p_queue)
		{
			int.TryParse(XNT_Queue, out p_queue);
			if (p_queue == 0)
			{
				p_queue = Page.Queue;
			}
			return P_getMtrl2(p_queue);
		}
		/// <summary>
		/// Extended atlas materials owned by the manager, one per queue; any queue other than 2 or
		/// 3 gets the queue-1 material.
		/// </summary>
		protected Material P_getMtrl2(int p_queue)
		{
			Material mtrl;
			switch (p_queue)
			{
				case 2:
					mtrl = m_Mgr.Mtrl_Ex_2;
					break;
				case 3:
					mtrl = m_Mgr.Mtrl_Ex_3;
					break;
				case 1:
				default:
					mtrl = m_Mgr.Mtrl_Ex_1;
					break;
			}
			return mtrl;
		}
	}
}
