// Stand-in for UnityEngine.MonoBehaviour (Unity 4): the life cycle messages (Awake, OnEnable, Start, Update,
// FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy) found by reflection, private ones too, and called
// by Host.Frame only for enabled scripts on active GameObjects; coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal enum Message
		{
			Awake,
			OnEnable,
			Start,
			Update,
			FixedUpdate,
			LateUpdate,
			OnGUI,
			OnDisable,
			OnDestroy,
		}

		private static Dictionary<Type, MethodInfo[]> m_MessageCache = new Dictionary<Type, MethodInfo[]>();

		private MethodInfo[] m_Messages;
		internal bool m_Awoken;
		internal bool m_Started;
		// OnEnable was called and OnDisable not yet: the script gets Update and the others.
		internal bool m_Live;

		public Coroutine StartCoroutine(IEnumerator p_routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Host.P_StartCoroutine(this, p_routine);
		}

		public void StopCoroutine(IEnumerator p_routine)
		{
			Host.P_StopCoroutine(this, p_routine, null);
		}

		public void StopCoroutine(Coroutine p_routine)
		{
			Host.P_StopCoroutine(this, null, p_routine);
		}

		public void StopAllCoroutines()
		{
			Host.P_StopCoroutines(this);
		}

		internal override void P_EnabledChanged()
		{
			if ((object)m_GameObject == null || !m_GameObject.m_WasActive || !m_Awoken || m_Destroyed)
			{
				return;
			}
			if (m_Enabled)
			{
				P_Activate();
			}
			else
			{
				P_Deactivate();
			}
		}

		// The GameObject is active in the hierarchy: Awake once, then OnEnable if enabled.
		internal void P_Activate()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				P_Send(Message.Awake);
			}
			if (m_Enabled && !m_Live && !m_Destroyed && m_GameObject.m_WasActive)
			{
				m_Live = true;
				P_Send(Message.OnEnable);
			}
		}

		internal void P_Deactivate()
		{
			if (!m_Live)
			{
				return;
			}
			m_Live = false;
			P_Send(Message.OnDisable);
		}

		internal void P_Start()
		{
			m_Started = true;
			MethodInfo m = P_Method(Message.Start);
			if (m == null)
			{
				return;
			}
			IEnumerator routine = Host.P_Invoke(this, m, null) as IEnumerator;
			if (routine != null && m_Live)
			{
				StartCoroutine(routine);
			}
		}

		internal bool P_Has(Message p_message)
		{
			return P_Method(p_message) != null;
		}

		internal void P_Send(Message p_message)
		{
			MethodInfo m = P_Method(p_message);
			if (m != null)
			{
				Host.P_Invoke(this, m, null);
			}
		}

		private MethodInfo P_Method(Message p_message)
		{
			if (m_Messages == null)
			{
				m_Messages = P_FindMessages(GetType());
			}
			return m_Messages[(int)p_message];
		}

		// The most derived parameterless method of each message name, public or not.
		private static MethodInfo[] P_FindMessages(Type p_type)
		{
			MethodInfo[] found;
			if (m_MessageCache.TryGetValue(p_type, out found))
			{
				return found;
			}
			string[] names = Enum.GetNames(typeof(Message));
			found = new MethodInfo[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				for (Type t = p_type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo m = t.GetMethod(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (m != null)
					{
						found[i] = m;
						break;
					}
				}
			}
			m_MessageCache[p_type] = found;
			return found;
		}
	}
}
