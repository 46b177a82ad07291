// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (Unity 4, as on an Android phone): the host
// and the tests set the input (SetMouse, SetTouches, PressKey, SetAxis, SetAcceleration: stand-in only),
// and Host.Frame turns it into the state of the frame it starts; Down/Up are edges between frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
	}

	public struct Touch
	{
		private int m_FingerId;
		private Vector2 m_Position;
		private Vector2 m_DeltaPosition;
		private TouchPhase m_Phase;
		private int m_TapCount;

		// Stand-in only: how the host and the tests build a touch.
		public Touch(int p_fingerId, Vector2 p_position, TouchPhase p_phase)
		{
			m_FingerId = p_fingerId;
			m_Position = p_position;
			m_DeltaPosition = Vector2.zero;
			m_Phase = p_phase;
			m_TapCount = 1;
		}

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public Vector2 deltaPosition { get { return m_DeltaPosition; } internal set { m_DeltaPosition = value; } }
		public TouchPhase phase { get { return m_Phase; } internal set { m_Phase = value; } }
		public int tapCount { get { return m_TapCount; } }
	}

	public static class Input
	{
		// Set by the host/tests, read at the start of the next frame.
		private static Vector3 m_SetMousePosition;
		private static bool m_SetMouseDown;
		private static List<KeyCode> m_KeysPressed = new List<KeyCode>();
		private static Touch[] m_TouchesNext;
		// This frame's state.
		private static Touch[] m_Touches = new Touch[0];
		private static Vector3 m_MousePosition;
		private static bool m_Mouse;
		private static bool m_MousePrev;
		private static List<KeyCode> m_Keys = new List<KeyCode>();
		private static List<KeyCode> m_KeysPrev = new List<KeyCode>();
		private static Dictionary<string, float> m_Axes = new Dictionary<string, float>();
		private static Vector3 m_Acceleration;

		// Unity's default: the first touch also acts as mouse button 0.
		public static bool simulateMouseWithTouches = true;

		public static Vector3 mousePosition { get { return m_MousePosition; } }
		public static int touchCount { get { return m_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])m_Touches.Clone(); } }
		public static Vector3 acceleration { get { return m_Acceleration; } }

		public static Touch GetTouch(int p_index)
		{
			return m_Touches[p_index];
		}

		public static bool GetMouseButton(int p_button)
		{
			return p_button == 0 && m_Mouse;
		}

		public static bool GetMouseButtonDown(int p_button)
		{
			return p_button == 0 && m_Mouse && !m_MousePrev;
		}

		public static bool GetMouseButtonUp(int p_button)
		{
			return p_button == 0 && !m_Mouse && m_MousePrev;
		}

		public static bool GetKey(KeyCode p_key)
		{
			return m_Keys.Contains(p_key);
		}

		public static bool GetKeyDown(KeyCode p_key)
		{
			return m_Keys.Contains(p_key) && !m_KeysPrev.Contains(p_key);
		}

		public static bool GetKeyUp(KeyCode p_key)
		{
			return !m_Keys.Contains(p_key) && m_KeysPrev.Contains(p_key);
		}

		// 0 for an axis never set.
		public static float GetAxis(string p_axisName)
		{
			float v;
			return m_Axes.TryGetValue(p_axisName, out v) ? v : 0f;
		}

		// ---- stand-in only: set by the host and the tests ----

		// The mouse (button 0) from the next frame on.
		public static void SetMouse(float p_x, float p_y, bool p_down)
		{
			m_SetMousePosition = new Vector3(p_x, p_y, 0f);
			m_SetMouseDown = p_down;
		}

		// The touches of the next frame. In the frames after, Began/Moved ones stay as Stationary and
		// Ended/Canceled ones go, until the next call. deltaPosition is measured from the same finger's last
		// position.
		public static void SetTouches(params Touch[] p_touches)
		{
			m_TouchesNext = (Touch[])p_touches.Clone();
		}

		// GetKeyDown(p_key) and GetKey(p_key) are true during the next frame only; GetKeyUp in the one after.
		public static void PressKey(KeyCode p_key)
		{
			m_KeysPressed.Add(p_key);
		}

		public static void SetAxis(string p_axisName, float p_value)
		{
			m_Axes[p_axisName] = p_value;
		}

		public static void SetAcceleration(Vector3 p_value)
		{
			m_Acceleration = p_value;
		}

		internal static void P_BeginFrame()
		{
			m_KeysPrev = m_Keys;
			m_Keys = new List<KeyCode>(m_KeysPressed);
			m_KeysPressed.Clear();
			P_NextTouches();
			m_MousePrev = m_Mouse;
			if (simulateMouseWithTouches && m_Touches.Length > 0)
			{
				Touch t = m_Touches[0];
				m_MousePosition = t.position;
				m_Mouse = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
				m_SetMousePosition = m_MousePosition;
			}
			else
			{
				m_MousePosition = m_SetMousePosition;
				m_Mouse = m_SetMouseDown;
			}
		}

		private static void P_NextTouches()
		{
			List<Touch> touches = new List<Touch>();
			if (m_TouchesNext != null)
			{
				foreach (Touch t in m_TouchesNext)
				{
					Touch n = t;
					foreach (Touch old in m_Touches)
					{
						if (old.fingerId == n.fingerId)
						{
							n.deltaPosition = n.position - old.position;
						}
					}
					touches.Add(n);
				}
				m_TouchesNext = null;
			}
			else
			{
				foreach (Touch t in m_Touches)
				{
					if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					{
						continue;
					}
					Touch s = t;
					s.phase = TouchPhase.Stationary;
					s.deltaPosition = Vector2.zero;
					touches.Add(s);
				}
			}
			m_Touches = touches.ToArray();
		}

		internal static void P_Reset()
		{
			m_SetMousePosition = Vector3.zero;
			m_SetMouseDown = false;
			m_KeysPressed.Clear();
			m_Touches = new Touch[0];
			m_TouchesNext = null;
			m_MousePosition = Vector3.zero;
			m_Mouse = false;
			m_MousePrev = false;
			m_Keys = new List<KeyCode>();
			m_KeysPrev = new List<KeyCode>();
			m_Axes.Clear();
			m_Acceleration = Vector3.zero;
			simulateMouseWithTouches = true;
		}
	}
}
