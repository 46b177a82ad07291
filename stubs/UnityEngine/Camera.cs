// Stand-in for UnityEngine.Camera (Unity 4): its settings are kept and its projections are computed
// (orthographic or perspective, through the camera's position and rotation; pixels of the target texture,
// else of the screen). Render() draws nothing.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField]
		float m_FieldOfView = 60f;
		[SerializeField]
		bool m_Orthographic;
		[SerializeField]
		float m_OrthographicSize = 5f;
		[SerializeField]
		float m_Aspect = -1f;
		[SerializeField]
		float m_Near = 0.3f;
		[SerializeField]
		float m_Far = 1000f;
		[SerializeField]
		float m_Depth;
		[SerializeField]
		int m_CullingMask = -1;
		[SerializeField]
		CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		[SerializeField]
		Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);
		[SerializeField]
		RenderTexture m_TargetTexture;

		public Camera()
		{
		}

		public float fieldOfView
		{
			get { return m_FieldOfView; }
			set { m_FieldOfView = value; }
		}

		public bool orthographic
		{
			get { return m_Orthographic; }
			set { m_Orthographic = value; }
		}

		public float orthographicSize
		{
			get { return m_OrthographicSize; }
			set { m_OrthographicSize = value; }
		}

		// The target's width / height, unless set.
		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (float)P_PixelWidth() / P_PixelHeight(); }
			set { m_Aspect = value; }
		}

		public float nearClipPlane
		{
			get { return m_Near; }
			set { m_Near = value; }
		}

		public float farClipPlane
		{
			get { return m_Far; }
			set { m_Far = value; }
		}

		public float depth
		{
			get { return m_Depth; }
			set { m_Depth = value; }
		}

		public int cullingMask
		{
			get { return m_CullingMask; }
			set { m_CullingMask = value; }
		}

		public CameraClearFlags clearFlags
		{
			get { return m_ClearFlags; }
			set { m_ClearFlags = value; }
		}

		public Color backgroundColor
		{
			get { return m_BackgroundColor; }
			set { m_BackgroundColor = value; }
		}

		public RenderTexture targetTexture
		{
			get { return m_TargetTexture; }
			set { m_TargetTexture = value; }
		}

		public void Render()
		{
		}

		// Screen pixels (origin bottom left); z is the distance in front of the camera in world units.
		public Vector3 WorldToScreenPoint(Vector3 p_position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p_position - transform.position);
			float halfH = m_Orthographic ? m_OrthographicSize : v.z * Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * aspect;
			return new Vector3((v.x / halfW + 1f) * 0.5f * P_PixelWidth(), (v.y / halfH + 1f) * 0.5f * P_PixelHeight(), v.z);
		}

		// The inverse of WorldToScreenPoint: z of the point is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p_position)
		{
			float halfH = m_Orthographic ? m_OrthographicSize : p_position.z * Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * aspect;
			Vector3 v = new Vector3((p_position.x / P_PixelWidth() * 2f - 1f) * halfW, (p_position.y / P_PixelHeight() * 2f - 1f) * halfH, p_position.z);
			return transform.position + transform.rotation * v;
		}

		int P_PixelWidth()
		{
			return m_TargetTexture != null ? m_TargetTexture.width : Screen.width;
		}

		int P_PixelHeight()
		{
			return m_TargetTexture != null ? m_TargetTexture.height : Screen.height;
		}
	}
}
