// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity 4): the link to the GameObject,
// GetComponent* by type or base type, the Unity 4 shortcuts (renderer, camera, ...), SendMessage, enabled.
using System;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public Collider collider { get { return m_GameObject.GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return m_GameObject.GetComponent<Rigidbody>(); } }

		/// <summary>
		/// The cast makes this a reference test that bypasses any == overload; with no GameObject
		/// the name falls back to the Object base, while in Unity a component's name is always its
		/// GameObject's.
		/// </summary>
		internal override string P_GetName()
		{
			if ((object)m_GameObject == null)
			{
				return base.P_GetName();
			}
			return m_GameObject.name;
		}

		internal override void P_SetName(string p_name)
		{
			if ((object)m_GameObject == null)
			{
				base.P_SetName(p_name);
				return;
			}
			m_GameObject.name = p_name;
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type p_type)
		{
			return m_GameObject.GetComponent(p_type);
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool p_includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(p_includeInactive);
		}

		public void SendMessage(string p_methodName)
		{
			m_GameObject.SendMessage(p_methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string p_methodName, object p_value)
		{
			m_GameObject.SendMessage(p_methodName, p_value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string p_methodName, object p_value, SendMessageOptions p_options)
		{
			m_GameObject.SendMessage(p_methodName, p_value, p_options);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				P_EnabledChanged();
			}
		}

		internal virtual void P_EnabledChanged()
		{
		}
	}
}
