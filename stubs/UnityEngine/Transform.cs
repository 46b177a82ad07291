// Stand-in for UnityEngine.Transform (Unity 4): the parent/child tree in insertion order, Find by name or
// path (inactive children too), local and world position/rotation/scale (world = parent world * TRS(local)),
// parenting that keeps the world position, Rotate.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform m_Parent;
		private List<Transform> m_Children = new List<Transform>();
		private Vector3 m_LocalPosition = Vector3.zero;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.localToWorldMatrix.MultiplyPoint3x4(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// Unity: the scale left in the world matrix once the world rotation is taken out of it.
		public Vector3 lossyScale
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(rotation), Vector3.one) * localToWorldMatrix;
				return new Vector3(m.m00, m.m11, m.m22);
			}
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return (object)m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get { return localToWorldMatrix.inverse; }
		}

		public Vector3 TransformPoint(Vector3 p_position)
		{
			return localToWorldMatrix.MultiplyPoint3x4(p_position);
		}

		public Vector3 InverseTransformPoint(Vector3 p_position)
		{
			return worldToLocalMatrix.MultiplyPoint3x4(p_position);
		}

		public void Rotate(Vector3 p_eulerAngles)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(p_eulerAngles);
		}

		public void Rotate(float p_xAngle, float p_yAngle, float p_zAngle)
		{
			Rotate(new Vector3(p_xAngle, p_yAngle, p_zAngle));
		}

		public void Rotate(Vector3 p_axis, float p_angle)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(p_angle, p_axis);
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p_parent)
		{
			SetParent(p_parent, true);
		}

		public void SetParent(Transform p_parent, bool p_worldPositionStays)
		{
			if ((object)p_parent == (object)m_Parent)
			{
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Matrix4x4 world = localToWorldMatrix;
			if ((object)m_Parent == null)
			{
				Host.P_RemoveRoot(gameObject);
			}
			else
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = p_parent;
			if ((object)p_parent == null)
			{
				Host.P_AddRoot(gameObject);
			}
			else
			{
				p_parent.m_Children.Add(this);
			}
			if (p_worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Matrix4x4 parentW2L = (object)p_parent == null ? Matrix4x4.identity : p_parent.worldToLocalMatrix;
				Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(m_LocalRotation), Vector3.one) * parentW2L * world;
				m_LocalScale = new Vector3(m.m00, m.m11, m.m22);
			}
			gameObject.P_RefreshActive();
		}

		// Unparents without life cycle calls, for an object being destroyed.
		internal void P_Detach()
		{
			if ((object)m_Parent == null)
			{
				Host.P_RemoveRoot(gameObject);
			}
			else
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = null;
		}

		public Transform root
		{
			get { return (object)m_Parent == null ? this : m_Parent.root; }
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int p_index)
		{
			// An index out of range throws List's ArgumentOutOfRangeException here, while Unity
			// throws its own "Transform child out of bounds" exception.
			return m_Children[p_index];
		}

		// A child by name, or a descendant by "a/b" path; inactive ones too.
		public Transform Find(string p_name)
		{
			Transform tf = this;
			foreach (string part in p_name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in tf.m_Children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if ((object)next == null)
				{
					return null;
				}
				tf = next;
			}
			return tf;
		}

		public Transform FindChild(string p_name)
		{
			return Find(p_name);
		}

		// Like Unity's: walks the children by index, so changes during the loop behave as in Unity.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < m_Children.Count; i++)
			{
				yield return m_Children[i];
			}
		}
	}
}
