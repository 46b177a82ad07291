// Stand-in only (not a Unity type): what the Unity player does around the scripts. The host program and the
// tests drive the engine through it: where the data is, the log sink, the scenes that LoadLevel can build,
// and the frame loop (time, input, life cycle messages, coroutines, end-of-frame destroys and level loads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		private struct PendingDestroy
		{
			public Object Obj;
			public float Time;
		}

		private static string m_DataRoot;
		private static List<GameObject> m_Roots = new List<GameObject>();
		private static List<MonoBehaviour> m_Behaviours = new List<MonoBehaviour>();
		private static List<Coroutine> m_Coroutines = new List<Coroutine>();
		private static List<PendingDestroy> m_Destroys = new List<PendingDestroy>();
		private static Dictionary<string, Action> m_Scenes = new Dictionary<string, Action>();
		internal static string m_PendingLevel;

		// The Unity project's Assets folder (Resources are under it); by default the first src/Assets found
		// walking up from the current directory, then from the program's directory.
		public static string DataRoot
		{
			get
			{
				if (m_DataRoot == null)
				{
					m_DataRoot = P_FindDataRoot(Directory.GetCurrentDirectory()) ?? P_FindDataRoot(AppContext.BaseDirectory);
				}
				return m_DataRoot;
			}
			set { m_DataRoot = value; }
		}

		// The PlayerPrefs file; null keeps them in memory only.
		public static string PrefsPath;

		// Where Debug.Log* lines go.
		public static Action<string> Log = Console.WriteLine;

		// Game seconds (unscaled) that one Frame() lasts.
		public static float FrameTime = 1f / 30f;

		// Set by Application.Quit().
		public static bool QuitRequested;

		// The scene's root objects (not the prefabs loaded by Resources).
		public static IEnumerable<GameObject> Roots
		{
			get { return m_Roots.ToArray(); }
		}

		public static void RegisterScene(string p_name, Action p_build)
		{
			m_Scenes[p_name] = p_build;
		}

		// Loads a scene now, as Application.LoadLevel does at the end of the frame: destroys every root object
		// not kept by DontDestroyOnLoad, sets Application.loadedLevelName, then builds the scene.
		public static void LoadScene(string p_name)
		{
			Action build;
			if (!m_Scenes.TryGetValue(p_name, out build))
			{
				Debug.LogError("Level '" + p_name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in m_Roots.ToArray())
			{
				if (!root.m_KeepOnLoad)
				{
					P_DestroyNow(root);
				}
			}
			Application.m_LoadedLevelName = p_name;
			build();
		}

		// One frame: time, this frame's input (last frame's one-frame input gone), Start, FixedUpdate, Update,
		// coroutines, LateUpdate, OnGUI, end-of-frame coroutines, destroys and level load.
		public static void Frame()
		{
			Time.P_Advance(FrameTime);
			Input.P_BeginFrame();
			m_Behaviours.RemoveAll(P_IsDestroyed);
			foreach (MonoBehaviour mb in m_Behaviours.ToArray())
			{
				if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
				{
					mb.P_Start();
				}
			}
			while (Time.P_StepFixed())
			{
				P_SendAll(MonoBehaviour.Message.FixedUpdate);
			}
			P_SendAll(MonoBehaviour.Message.Update);
			P_RunCoroutines(false);
			P_SendAll(MonoBehaviour.Message.LateUpdate);
			P_SendAll(MonoBehaviour.Message.OnGUI);
			P_RunCoroutines(true);
			P_RunDestroys();
			if (m_PendingLevel != null)
			{
				string level = m_PendingLevel;
				m_PendingLevel = null;
				LoadScene(level);
			}
		}

		public static void Frames(int p_count)
		{
			for (int i = 0; i < p_count; i++)
			{
				Frame();
			}
		}

		// For tests: every object gone at once (no OnDisable/OnDestroy), no scenes, Resources cache emptied,
		// time at 0, input cleared, Screen 1920x1080, PlayerPrefs empty and in memory.
		public static void Reset()
		{
			foreach (GameObject root in m_Roots)
			{
				P_MarkDestroyed(root);
			}
			m_Roots.Clear();
			m_Behaviours.Clear();
			m_Coroutines.Clear();
			m_Destroys.Clear();
			m_Scenes.Clear();
			m_PendingLevel = null;
			QuitRequested = false;
			Resources.P_Reset();
			Time.P_Reset();
			Input.P_Reset();
			Screen.P_Reset();
			Application.P_Reset();
			PrefsPath = null;
			PlayerPrefs.P_Reset();
			Random.seed = 0;
		}

		private static string P_FindDataRoot(string p_dir)
		{
			for (DirectoryInfo dir = new DirectoryInfo(p_dir); dir != null; dir = dir.Parent)
			{
				string path = Path.Combine(dir.FullName, "src", "Assets");
				if (Directory.Exists(path))
				{
					return path;
				}
			}
			return null;
		}

		private static bool P_IsDestroyed(MonoBehaviour p_mb)
		{
			return p_mb.m_Destroyed;
		}

		private static void P_SendAll(MonoBehaviour.Message p_message)
		{
			foreach (MonoBehaviour mb in m_Behaviours.ToArray())
			{
				if (!mb.m_Live || mb.m_Destroyed)
				{
					continue;
				}
				if (!mb.m_Started)
				{
					mb.P_Start();
					if (!mb.m_Live || mb.m_Destroyed)
					{
						continue;
					}
				}
				mb.P_Send(p_message);
			}
		}

		// Calls a script's method as Unity does: an exception is logged and the frame goes on.
		internal static object P_Invoke(object p_target, MethodInfo p_method, object[] p_args)
		{
			try
			{
				return p_method.Invoke(p_target, BindingFlags.DoNotWrapExceptions, null, p_args, null);
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
				return null;
			}
		}

		internal static void P_AddRoot(GameObject p_go)
		{
			m_Roots.Add(p_go);
		}

		internal static void P_RemoveRoot(GameObject p_go)
		{
			m_Roots.Remove(p_go);
		}

		internal static void P_AddBehaviour(MonoBehaviour p_mb)
		{
			m_Behaviours.Add(p_mb);
		}

		// ---- coroutines ----

		internal static Coroutine P_StartCoroutine(MonoBehaviour p_owner, System.Collections.IEnumerator p_routine)
		{
			Coroutine co = new Coroutine(p_owner, p_routine);
			m_Coroutines.Add(co);
			co.P_Step();
			return co;
		}

		internal static void P_StopCoroutine(MonoBehaviour p_owner, System.Collections.IEnumerator p_routine, Coroutine p_co)
		{
			foreach (Coroutine co in m_Coroutines)
			{
				if ((object)co.m_Owner == (object)p_owner && ((p_routine != null && co.m_Routine == p_routine) || co == p_co))
				{
					co.m_Stopped = true;
				}
			}
		}

		internal static void P_StopCoroutines(MonoBehaviour p_owner)
		{
			foreach (Coroutine co in m_Coroutines)
			{
				if ((object)co.m_Owner == (object)p_owner)
				{
					co.m_Stopped = true;
				}
			}
		}

		private static void P_RunCoroutines(bool p_endOfFrame)
		{
			foreach (Coroutine co in m_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Stopped)
				{
					continue;
				}
				if (co.m_Owner.m_Destroyed)
				{
					co.m_Stopped = true;
					continue;
				}
				if (co.P_Ready(p_endOfFrame))
				{
					co.P_Step();
				}
			}
			m_Coroutines.RemoveAll(P_IsOver);
		}

		// A coroutine that waits on one that just ended goes on at once.
		internal static void P_ResumeWaiters(Coroutine p_done)
		{
			foreach (Coroutine co in m_Coroutines.ToArray())
			{
				if (!co.m_Done && !co.m_Stopped && co.m_Wait == p_done)
				{
					co.P_Step();
				}
			}
		}

		private static bool P_IsOver(Coroutine p_co)
		{
			return p_co.m_Done || p_co.m_Stopped;
		}

		// ---- destroying ----

		internal static void P_QueueDestroy(Object p_obj, float p_delay)
		{
			PendingDestroy pd = new PendingDestroy();
			pd.Obj = p_obj;
			pd.Time = Time.time + p_delay;
			m_Destroys.Add(pd);
		}

		private static void P_RunDestroys()
		{
			while (true)
			{
				List<Object> due = new List<Object>();
				for (int i = m_Destroys.Count - 1; i >= 0; i--)
				{
					if (m_Destroys[i].Time <= Time.time)
					{
						due.Insert(0, m_Destroys[i].Obj);
						m_Destroys.RemoveAt(i);
					}
				}
				if (due.Count == 0)
				{
					return;
				}
				foreach (Object obj in due)
				{
					P_DestroyNow(obj);
				}
			}
		}

		internal static void P_DestroyNow(Object p_obj)
		{
			if (p_obj.m_Destroyed)
			{
				return;
			}
			GameObject go = p_obj as GameObject;
			if ((object)go != null)
			{
				P_DestroyGameObject(go);
				return;
			}
			Component comp = p_obj as Component;
			if ((object)comp != null && (object)comp.m_GameObject != null)
			{
				if (comp is Transform)
				{
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if ((object)mb != null)
				{
					P_StopCoroutines(mb);
					mb.P_Deactivate();
					if (mb.m_Awoken)
					{
						mb.P_Send(MonoBehaviour.Message.OnDestroy);
					}
				}
				comp.m_GameObject.P_RemoveComponent(comp);
			}
			p_obj.m_Destroyed = true;
		}

		// OnDisable on every live script of the tree, then OnDestroy on every awoken one, then all is gone.
		private static void P_DestroyGameObject(GameObject p_go)
		{
			if (p_go.m_Dying)
			{
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			P_CollectTree(p_go, tree);
			foreach (GameObject go in tree)
			{
				go.m_Dying = true;
			}
			foreach (GameObject go in tree)
			{
				go.m_WasActive = false;
				foreach (Component c in go.P_Components().ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null)
					{
						P_StopCoroutines(mb);
						mb.P_Deactivate();
					}
				}
			}
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.P_Components().ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && mb.m_Awoken && !mb.m_Destroyed)
					{
						mb.P_Send(MonoBehaviour.Message.OnDestroy);
					}
				}
			}
			p_go.transform.P_Detach();
			P_MarkDestroyed(p_go);
		}

		private static void P_CollectTree(GameObject p_go, List<GameObject> p_tree)
		{
			p_tree.Add(p_go);
			Transform tf = p_go.transform;
			for (int i = 0; i < tf.childCount; i++)
			{
				P_CollectTree(tf.GetChild(i).gameObject, p_tree);
			}
		}

		private static void P_MarkDestroyed(GameObject p_go)
		{
			p_go.m_Destroyed = true;
			p_go.m_WasActive = false;
			foreach (Component c in p_go.P_Components())
			{
				c.m_Destroyed = true;
			}
			Transform tf = p_go.transform;
			for (int i = 0; i < tf.childCount; i++)
			{
				P_MarkDestroyed(tf.GetChild(i).gameObject);
			}
		}
	}
}
