// Stand-in for UnityEngine.GameObject (Unity 4): components by type or base type, active flags that drive
// the MonoBehaviour life cycle, layer, Find over the active scene objects, CreatePrimitive, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Components live in a list whose first entry is the Transform, each new object is handed to
	/// Host as a scene root, and SetActive with P_RefreshActive run the MonoBehaviour enable and
	/// disable calls down the hierarchy, while SendMessage finds its receivers by reflection and
	/// calls them through Host.
	/// </summary>
	public sealed class GameObject : Object
	{
		private List<Component> m_Components = new List<Component>();
		private Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_KeepOnLoad;
		// A clone under construction (Instantiate) and a prefab loaded by Resources are never active.
		internal bool m_Building;
		internal bool m_Asset;
		// activeInHierarchy as the life cycle last saw it.
		internal bool m_WasActive;
		// Being destroyed (its OnDisable/OnDestroy are running).
		internal bool m_Dying;

		/// <summary>
		/// This stub keeps layer as a plain field that accepts any int; Unity allows only layers 0
		/// to 31 and logs an error for any other value.
		/// </summary>
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string p_name)
		{
			name = p_name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Host.P_AddRoot(this);
			m_WasActive = true;
		}

		public Transform transform { get { return m_Transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_Building || m_Asset || m_Destroyed)
				{
					return false;
				}
				Transform parent = m_Transform.parent;
				return (object)parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool p_value)
		{
			if (m_ActiveSelf == p_value)
			{
				return;
			}
			m_ActiveSelf = p_value;
			P_RefreshActive();
		}

		// Runs Awake/OnEnable or OnDisable where activeInHierarchy changed, in this object and below.
		internal void P_RefreshActive()
		{
			bool active = activeInHierarchy;
			if (active != m_WasActive)
			{
				m_WasActive = active;
				foreach (Component c in m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed)
					{
						continue;
					}
					if (active)
					{
						if (!m_WasActive)
						{
							break;
						}
						mb.P_Activate();
					}
					else
					{
						Host.P_StopCoroutines(mb);
						mb.P_Deactivate();
					}
				}
			}
			for (int i = 0; i < m_Transform.childCount; i++)
			{
				m_Transform.GetChild(i).gameObject.P_RefreshActive();
			}
		}

		internal List<Component> P_Components()
		{
			return m_Components;
		}

		internal void P_RemoveComponent(Component p_comp)
		{
			m_Components.Remove(p_comp);
		}

		// A prefab template: kept out of the scene, its scripts never run.
		internal void P_MakeAsset()
		{
			Host.P_RemoveRoot(this);
			m_Asset = true;
			m_WasActive = false;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Unity refuses a second Transform, MeshFilter or Renderer on one GameObject (returns null).
		public Component AddComponent(Type p_type)
		{
			if (typeof(Transform).IsAssignableFrom(p_type))
			{
				return null;
			}
			if ((typeof(MeshFilter).IsAssignableFrom(p_type) && GetComponent<MeshFilter>() != null)
				|| (typeof(Renderer).IsAssignableFrom(p_type) && GetComponent<Renderer>() != null))
			{
				return null;
			}
			Component comp = (Component)Activator.CreateInstance(p_type, true);
			comp.m_GameObject = this;
			m_Components.Add(comp);
			MonoBehaviour mb = comp as MonoBehaviour;
			if ((object)mb != null)
			{
				Host.P_AddBehaviour(mb);
				if (m_WasActive)
				{
					mb.P_Activate();
				}
			}
			return comp;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type p_type)
		{
			foreach (Component c in m_Components)
			{
				if (p_type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			P_Collect(list);
			return list.ToArray();
		}

		private void P_Collect<T>(List<T> p_list)
		{
			foreach (Component c in m_Components)
			{
				if (c is T)
				{
					p_list.Add((T)(object)c);
				}
			}
		}

		// Unity 4: this object and its descendants, active ones only.
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool p_includeInactive)
		{
			List<T> list = new List<T>();
			P_CollectInChildren(list, p_includeInactive);
			return list.ToArray();
		}

		private void P_CollectInChildren<T>(List<T> p_list, bool p_includeInactive)
		{
			if (!p_includeInactive && !activeInHierarchy)
			{
				return;
			}
			P_Collect(p_list);
			for (int i = 0; i < m_Transform.childCount; i++)
			{
				m_Transform.GetChild(i).gameObject.P_CollectInChildren(p_list, p_includeInactive);
			}
		}

		public void SendMessage(string p_methodName)
		{
			SendMessage(p_methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string p_methodName, object p_value)
		{
			SendMessage(p_methodName, p_value, SendMessageOptions.RequireReceiver);
		}

		// Calls the method of that name (any access) on every MonoBehaviour of this active GameObject.
		public void SendMessage(string p_methodName, object p_value, SendMessageOptions p_options)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed)
				{
					continue;
				}
				MethodInfo m = P_FindReceiver(mb.GetType(), p_methodName, p_value);
				if (m == null)
				{
					continue;
				}
				received = true;
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { p_value };
				Host.P_Invoke(mb, m, args);
			}
			if (!received && p_options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + p_methodName + " has no receiver!");
			}
		}

		private static MethodInfo P_FindReceiver(Type p_type, string p_name, object p_value)
		{
			for (Type t = p_type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != p_name)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0)
					{
						return m;
					}
					if (ps.Length == 1 && (p_value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(p_value)))
					{
						return m;
					}
				}
			}
			return null;
		}

		// A name finds any active object of that name; "a/b" a b whose parent is an a; "/a/b" starts at a root.
		public static GameObject Find(string p_name)
		{
			bool fromRoot = p_name.StartsWith("/");
			string[] path = (fromRoot ? p_name.Substring(1) : p_name).Split('/');
			foreach (GameObject root in Host.Roots)
			{
				GameObject found = P_Find(root, path, fromRoot);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static GameObject P_Find(GameObject p_go, string[] p_path, bool p_fromRoot)
		{
			if (!p_go.activeInHierarchy)
			{
				return null;
			}
			if (p_go.name == p_path[0])
			{
				Transform tf = p_go.transform;
				for (int i = 1; i < p_path.Length && tf != null; i++)
				{
					tf = tf.Find(p_path[i]);
				}
				if (tf != null && tf.gameObject.activeInHierarchy)
				{
					return tf.gameObject;
				}
			}
			if (p_fromRoot)
			{
				return null;
			}
			Transform me = p_go.transform;
			for (int i = 0; i < me.childCount; i++)
			{
				GameObject found = P_Find(me.GetChild(i).gameObject, p_path, false);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		// Unity's built-in quad: 1x1 in the XY plane facing -Z, with a MeshFilter, a MeshRenderer and a MeshCollider.
		public static GameObject CreatePrimitive(PrimitiveType p_type)
		{
			// Only a Quad can be built here; for Cube, Sphere, Capsule, Cylinder or Plane this
			// stub throws NotSupportedException, while Unity creates each of them.
			if (p_type != PrimitiveType.Quad)
			{
				throw new NotSupportedException("CreatePrimitive(" + p_type + ") is not in the stand-in.");
			}
			GameObject go = new GameObject("Quad");
			Mesh mesh = new Mesh();
			mesh.name = "Quad";
			mesh.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
			mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
			mesh.triangles = new int[] { 0, 3, 1, 3, 0, 2 };
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>();
			go.AddComponent<MeshCollider>();
			return go;
		}
	}
}
