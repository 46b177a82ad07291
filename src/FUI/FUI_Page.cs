using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using QUALARA;

namespace FUI
{
	// One page of a layout: the GameObject "pag_<id>" under "UI_<scene>" and its elements.
	// In the layout a page is
	//   <page>
	//     <name>pag_main</name>         required: the GameObject name, which UICore.Page finds as "pag_" + ID
	//     <canvas>1920,1080</canvas>    optional: the canvas the positions refer to (absent: 1920,1080)
	//     <queue>1</queue>              optional: the material queue 1..3 of elements that give none (absent: 1)
	//     <btn>...</btn> <img>...</img> every other child is an element: its tag picks the FUI_Base class
	//   </page>                         whose XnTag it is; nesting only through an element's <host>.
	// Built by FUI_Mgr.Parse (Create), or found again by FUI_Mgr.Attach on an existing tree (Attach).
	// The elements stand at their places once created (CreateQuad); their meshes are built on the page's first show (CreateMesh, loadT2D).
	public class FUI_Page : MonoBehaviour
	{
		public int Canvas_W;
		public int Canvas_H;
		public int Queue;

		private Dictionary<string, Texture2D> m_Dict_T2D = new Dictionary<string, Texture2D>();

		/// <summary>
		/// Built on the first lookup and shared by every page. If two subclasses declare the same
		/// XnTag, the one met last in the assembly wins.
		/// </summary>
		private static Dictionary<string, Type> m_Dict_Type = null;

		public string Name { get { return name; } }

		public bool Disp
		{
			set
			{
				foreach (FUI_Base fb in P_Elements())
				{
					fb.Disp = value;
				}
			}
		}

		public static FUI_Page Create(iXmlNode_QUALARA p_xn, FUI_Mgr p_mgr)
		{
			// A page without a name gets no GameObject at all, and the caller receives null.
			string v_name = p_xn.children("name").text();
			if (string.IsNullOrEmpty(v_name))
			{
				Debug.LogError("page without <name>");
				return null;
			}
			Transform tf = GO_QUALARA.New(v_name, p_mgr.transform);
			FUI_Page page = tf.gameObject.AddComponent<FUI_Page>();
			// Anything but exactly two numbers falls back to 1920x1080, for example an absent tag,
			// "1920" or "1920,1080,1".
			int[] canvas = String_QUALARA.toArray_Int(p_xn.children("canvas").text());
			if (2 == canvas.Length)
			{
				page.Canvas_W = canvas[0];
				page.Canvas_H = canvas[1];
			}
			else
			{
				page.Canvas_W = 1920;
				page.Canvas_H = 1080;
			}
			// A missing or non-numeric <queue> gives 1.
			if (!int.TryParse(p_xn.children("queue").text(), out page.Queue))
			{
				page.Queue = 1;
			}

			List<FUI_Base> list = new List<FUI_Base>();
			iXmlNode_QUALARA childs = p_xn.children();
			for (int i = 0; i < childs.length(); ++i)
			{
				iXmlNode_QUALARA xn = childs.eq(i);
				string tag = xn.name();
				// These three tags describe the page itself, not an element.
				if ("name" == tag || "canvas" == tag || "queue" == tag)
				{
					continue;
				}
				Type type = P_findType(tag);
				if (null == type)
				{
					Debug.LogWarning("Unknown XmlNode: " + tag + " in " + v_name);
					continue;
				}
				FUI_Base fb = FUI_Base.Create(type, xn, tf, p_mgr);
				fb.Page = page;
				fb.parseInfo(xn);
				list.Add(fb);
			}
			// Hosts are looked up only after every element exists, so an element may name a host
			// that comes later in the layout. With duplicate names, the first element of that name
			// is the host.
			foreach (FUI_Base fb in list)
			{
				if (string.IsNullOrEmpty(fb.XNT_Host))
				{
					continue;
				}
				FUI_Base host = list.Find(delegate(FUI_Base p_fb) { return p_fb.Name == fb.XNT_Host; });
				if (null == host)
				{
					Debug.LogError("host " + fb.XNT_Host + " not found: " + fb.Name);
					continue;
				}
				fb.Host = host;
			}
			return page;
		}

		// the element class of a layout tag: the FUI_Base subclass whose own XnTag it is
		private static Type P_findType(string p_tag)
		{
			if (null == m_Dict_Type)
			{
				m_Dict_Type = new Dictionary<string, Type>();
				foreach (Type t in typeof(FUI_Base).Assembly.GetTypes())
				{
					if (!t.IsSubclassOf(typeof(FUI_Base)))
					{
						continue;
					}
					// DeclaredOnly: a subclass that only inherits XnTag is not registered, so a
					// tag maps to the class that declares it.
					FieldInfo fi = t.GetField("XnTag", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
					if (null != fi)
					{
						m_Dict_Type[(string)fi.GetValue(null)] = t;
					}
				}
			}
			Type v_ret;
			m_Dict_Type.TryGetValue(p_tag, out v_ret);
			return v_ret;
		}

		public void Attach(FUI_Mgr p_mgr)
		{
			// Page is set on every element, hosted ones and fonts too, before the direct children
			// attach.
			foreach (FUI_Base fb in P_Elements())
			{
				fb.Page = this;
			}
			foreach (FUI_Base fb in P_Children())
			{
				fb.Attach(p_mgr);
			}
		}

		public void makeSub(string p_name)
		{
			foreach (FUI_Base fb in P_Children())
			{
				fb.makeSub(p_name);
			}
		}

		public void CreateQuad()
		{
			// makeSub's font sub-elements know neither their page nor their host
			foreach (FUI_Base fb in P_Elements())
			{
				// This runs before any CreateQuad, because the pieces read Page.Canvas_W/H and
				// m_Host.Bound.
				fb.Page = this;
				if (null == fb.Host && null != fb.Parent)
				{
					fb.Host = fb.Parent;
				}
			}
			// Only the direct children; each one creates its own font (P_postCreate).
			foreach (FUI_Base fb in P_Children())
			{
				fb.CreateQuad(fb.DefaultZ);
			}
			// each element stands at its layout place from now on, where its mesh puts it on the first show (Geometry_QUALARA.Generate)
			foreach (FUI_Base fb in P_Elements())
			{
				// Layout y grows downward, Unity y upward, hence the sign.
				fb.transform.localPosition = new Vector3(fb.CQ_Pos.x, -fb.CQ_Pos.y, fb.CQ_Pos.z);
			}
		}

		public void CreateMesh()
		{
			foreach (FUI_Base fb in P_Children())
			{
				fb.CreateMesh();
			}
		}

		public void loadT2D(bool p_game, FUI_Base.D_TextureName p_cb)
		{
			foreach (FUI_Base fb in P_Elements())
			{
				// Unity saved the null strings of font sub-elements as ""
				if (null == fb.XNT_Texture)
				{
					fb.XNT_Texture = string.Empty;
				}
				// Every element, so hosted ones and fonts load into the same m_Dict_T2D.
				fb.loadT2D(p_game, m_Dict_T2D, p_cb);
			}
		}

		// forgets the individually loaded textures and the meshes: the next show builds them again
		public void FreeIndividual()
		{
			foreach (KeyValuePair<string, Texture2D> kv in m_Dict_T2D)
			{
				GO_QUALARA.Destroy(kv.Value);
			}
			m_Dict_T2D.Clear();
			foreach (FUI_Base fb in P_Elements())
			{
				MeshFilter mf = fb.GetComponent<MeshFilter>();
				if (null != mf)
				{
					// DestroyImmediate, because Geometry_QUALARA.Generate adds a new MeshFilter
					// and MeshRenderer on the next show. A deferred destroy would still leave the
					// old ones on the GameObject.
					UnityEngine.Object.DestroyImmediate(mf);
				}
				MeshRenderer mr = fb.GetComponent<MeshRenderer>();
				if (null != mr)
				{
					UnityEngine.Object.DestroyImmediate(mr);
				}
			}
		}

		public void Cleanup()
		{
			foreach (FUI_Base fb in P_Elements())
			{
				fb.Cleanup();
			}
		}

		// the tree stays (FUI_Mgr.Attach finds it again); textures and meshes go, the next show builds them again
		public void Destroy()
		{
			foreach (FUI_Base fb in P_Elements())
			{
				fb.Destroy();
			}
			FreeIndividual();
		}

		public void Adapt(int p_w, int p_h)
		{
			// For example, a 1920x1080 canvas on a 1280x720 screen scales by 0.667 on both axes.
			transform.localScale = new Vector3((float)Screen.width / p_w, (float)Screen.height / p_h, 1f);
		}

		// the page's own elements (hosted ones and fonts are below them)
		private List<FUI_Base> P_Children()
		{
			List<FUI_Base> list = new List<FUI_Base>();
			// Enumerating a Transform yields only its direct children.
			foreach (Transform tf in transform)
			{
				FUI_Base fb = tf.GetComponent<FUI_Base>();
				if (null != fb)
				{
					list.Add(fb);
				}
			}
			return list;
		}

		// every element below the page
		private List<FUI_Base> P_Elements()
		{
			List<FUI_Base> list = new List<FUI_Base>();
			GO_QUALARA.Traversal_TF(transform, delegate(Transform p_tf)
			{
				FUI_Base fb = p_tf.GetComponent<FUI_Base>();
				if (null != fb)
				{
					list.Add(fb);
				}
				// Always true: the walk never stops early.
				return true;
			});
			return list;
		}
	}
}
