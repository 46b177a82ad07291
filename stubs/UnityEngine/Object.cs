// Stand-in for UnityEngine.Object (Unity 4): names, instance ids, Unity's "fake null" for destroyed
// objects, Destroy at the end of the frame, DontDestroyOnLoad and Instantiate's copy of a GameObject tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		private static int m_NextID;

		private string m_Name = string.Empty;
		private int m_InstanceID;
		internal bool m_Destroyed;

		public Object()
		{
			m_InstanceID = ++m_NextID;
		}

		public string name
		{
			get { return P_GetName(); }
			set { P_SetName(value); }
		}

		internal virtual string P_GetName()
		{
			return m_Name;
		}

		internal virtual void P_SetName(string p_name)
		{
			m_Name = p_name;
		}

		public int GetInstanceID()
		{
			return m_InstanceID;
		}

		public override string ToString()
		{
			if (m_Destroyed)
			{
				return "null";
			}
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object p_other)
		{
			Object other = p_other as Object;
			if (other == null && p_other != null)
			{
				return false;
			}
			return P_Compare(this, other);
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		// Unity: an object compares equal to null once it is destroyed; two live objects compare by identity.
		private static bool P_Compare(Object p_lhs, Object p_rhs)
		{
			bool lhsNull = (object)p_lhs == null;
			bool rhsNull = (object)p_rhs == null;
			if (lhsNull && rhsNull)
			{
				return true;
			}
			if (rhsNull)
			{
				return p_lhs.m_Destroyed;
			}
			if (lhsNull)
			{
				return p_rhs.m_Destroyed;
			}
			return (object)p_lhs == (object)p_rhs;
		}

		public static bool operator ==(Object p_lhs, Object p_rhs)
		{
			return P_Compare(p_lhs, p_rhs);
		}

		public static bool operator !=(Object p_lhs, Object p_rhs)
		{
			return !P_Compare(p_lhs, p_rhs);
		}

		public static implicit operator bool(Object p_obj)
		{
			return !P_Compare(p_obj, null);
		}

		public static void Destroy(Object p_obj)
		{
			Destroy(p_obj, 0f);
		}

		// At the end of the frame (or p_t seconds of game time later), as Unity does.
		public static void Destroy(Object p_obj, float p_t)
		{
			if (p_obj == null)
			{
				return;
			}
			Host.P_QueueDestroy(p_obj, p_t);
		}

		public static void DestroyImmediate(Object p_obj)
		{
			if (p_obj == null)
			{
				return;
			}
			Host.P_DestroyNow(p_obj);
		}

		// Keeps the root GameObject of p_obj when a level is loaded.
		public static void DontDestroyOnLoad(Object p_obj)
		{
			GameObject go = p_obj as GameObject;
			Component comp = p_obj as Component;
			if (comp != null)
			{
				go = comp.gameObject;
			}
			if (go == null)
			{
				return;
			}
			go.transform.root.gameObject.m_KeepOnLoad = true;
		}

		// Every loaded component of the type (or the GameObjects) on active objects, as Unity does.
		public static Object[] FindObjectsOfType(Type p_type)
		{
			List<Object> ret = new List<Object>();
			foreach (GameObject root in Host.Roots)
			{
				if (!root.activeSelf) { continue; }
				if (p_type == typeof(GameObject))
				{
					foreach (Transform tf in root.GetComponentsInChildren<Transform>(false)) { ret.Add(tf.gameObject); }
				}
				else
				{
					foreach (Component c in root.GetComponentsInChildren<Component>(false))
					{
						if (p_type.IsInstanceOfType(c)) { ret.Add(c); }
					}
				}
			}
			return ret.ToArray();
		}

		public static T Instantiate<T>(T p_original) where T : Object
		{
			return (T)Instantiate((Object)p_original);
		}

		public static Object Instantiate(Object p_original)
		{
			if (p_original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = p_original as GameObject;
			if (go != null)
			{
				return P_CloneTree(go);
			}
			Material mtrl = p_original as Material;
			if (mtrl != null)
			{
				Material copy = new Material(mtrl);
				copy.name = mtrl.name + "(Clone)";
				return copy;
			}
			throw new NotSupportedException("Instantiate of a " + p_original.GetType().Name + " is not in the stand-in.");
		}

		// ---- Instantiate(GameObject): Unity's copy of a tree ----
		// New GameObjects and components; the clone's root is a scene root named "<name>(Clone)" with the
		// original's local position/rotation/scale. Every component (the game's scripts and the stand-in's
		// engine components alike) gets its public and [SerializeField] fields copied as Unity serializes
		// them (arrays, List<T> and [Serializable] classes as new copies); its other fields keep their
		// initialisers. References to objects inside the copied tree point to the copies. Awake/OnEnable run
		// once the whole tree is copied.
		private static GameObject P_CloneTree(GameObject p_src)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> srcComps = new List<Component>();
			GameObject root = P_CloneObjects(p_src, null, map, srcComps);
			root.name = p_src.name + "(Clone)";
			for (int i = 0; i < srcComps.Count; i++)
			{
				P_CopyFields(srcComps[i], (Component)map[srcComps[i]], map);
			}
			root.m_Building = false;
			root.P_RefreshActive();
			return root;
		}

		private static GameObject P_CloneObjects(GameObject p_src, Transform p_parent, Dictionary<Object, Object> p_map, List<Component> p_srcComps)
		{
			GameObject go = new GameObject(p_src.name);
			if ((object)p_parent == null)
			{
				go.m_Building = true;
				go.P_RefreshActive();
			}
			else
			{
				go.transform.SetParent(p_parent, false);
			}
			p_map[p_src] = go;
			go.layer = p_src.layer;
			go.isStatic = p_src.isStatic;
			go.m_ActiveSelf = p_src.m_ActiveSelf;
			Transform srcTF = p_src.transform;
			Transform tf = go.transform;
			tf.localPosition = srcTF.localPosition;
			tf.localRotation = srcTF.localRotation;
			tf.localScale = srcTF.localScale;
			p_map[srcTF] = tf;
			foreach (Component c in p_src.P_Components())
			{
				if (c is Transform)
				{
					continue;
				}
				p_map[c] = go.AddComponent(c.GetType());
				p_srcComps.Add(c);
			}
			for (int i = 0; i < srcTF.childCount; i++)
			{
				P_CloneObjects(srcTF.GetChild(i).gameObject, tf, p_map, p_srcComps);
			}
			return go;
		}

		private static void P_CopyFields(Component p_src, Component p_dst, Dictionary<Object, Object> p_map)
		{
			Behaviour srcBehaviour = p_src as Behaviour;
			if ((object)srcBehaviour != null)
			{
				((Behaviour)p_dst).m_Enabled = srcBehaviour.m_Enabled;
			}
			for (Type t = p_src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (P_IsSerializedField(f) && P_IsSerializable(f.FieldType, 0))
					{
						f.SetValue(p_dst, P_CopyValue(f.GetValue(p_src), p_map, 0));
					}
				}
			}
		}

		private static object P_Remap(object p_value, Dictionary<Object, Object> p_map)
		{
			Object obj = p_value as Object;
			Object copy;
			if ((object)obj != null && p_map.TryGetValue(obj, out copy))
			{
				return copy;
			}
			return p_value;
		}

		private static bool P_IsSerializedField(FieldInfo p_f)
		{
			if (p_f.IsInitOnly || p_f.IsLiteral || p_f.IsDefined(typeof(NonSerializedAttribute), false))
			{
				return false;
			}
			if (p_f.IsPublic)
			{
				return true;
			}
			return p_f.IsDefined(typeof(SerializeField), false);
		}

		// Unity's serialization rules: primitives, enums, strings, engine objects and structs, one-dimensional
		// arrays and List<T> of those, and the game's own [Serializable] classes and structs.
		private static bool P_IsSerializable(Type p_t, int p_depth)
		{
			if (p_depth > 7)
			{
				return false;
			}
			if (p_t.IsPrimitive || p_t.IsEnum || p_t == typeof(string) || typeof(Object).IsAssignableFrom(p_t))
			{
				return true;
			}
			if (p_t.IsValueType && p_t.Assembly == typeof(Object).Assembly)
			{
				return true;
			}
			Type elem = null;
			if (p_t.IsArray && p_t.GetArrayRank() == 1)
			{
				elem = p_t.GetElementType();
			}
			else if (p_t.IsGenericType && p_t.GetGenericTypeDefinition() == typeof(List<>))
			{
				elem = p_t.GetGenericArguments()[0];
			}
			if (elem != null)
			{
				if (elem.IsArray || (elem.IsGenericType && elem.GetGenericTypeDefinition() == typeof(List<>)))
				{
					return false;
				}
				return P_IsSerializable(elem, p_depth + 1);
			}
			if (p_t.IsAbstract || p_t.IsGenericType || p_t.IsInterface || typeof(Delegate).IsAssignableFrom(p_t))
			{
				return false;
			}
			return p_t.IsDefined(typeof(SerializableAttribute), false) && p_t.Assembly != typeof(object).Assembly && p_t.Assembly != typeof(Object).Assembly;
		}

		private static object P_CopyValue(object p_value, Dictionary<Object, Object> p_map, int p_depth)
		{
			if (p_value == null)
			{
				return null;
			}
			if (p_value is Object)
			{
				return P_Remap(p_value, p_map);
			}
			Type t = p_value.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.IsValueType && t.Assembly == typeof(Object).Assembly))
			{
				return p_value;
			}
			Array ary = p_value as Array;
			if (ary != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), ary.Length);
				for (int i = 0; i < ary.Length; i++)
				{
					copy.SetValue(P_CopyValue(ary.GetValue(i), p_map, p_depth + 1), i);
				}
				return copy;
			}
			IList list = p_value as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list)
				{
					copy.Add(P_CopyValue(item, p_map, p_depth + 1));
				}
				return copy;
			}
			object obj = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
			{
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!P_IsSerializedField(f) || !P_IsSerializable(f.FieldType, p_depth + 1))
					{
						continue;
					}
					f.SetValue(obj, P_CopyValue(f.GetValue(p_value), p_map, p_depth + 1));
				}
			}
			return obj;
		}
	}
}
