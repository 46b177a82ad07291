// Stand-in for UnityEngine.Animation (Unity 4, legacy): no clips exist headless, so a state is made on
// first use by name with a clip length of 0. A played state runs on game time (Time.time) at its speed
// from its current time until it passes the clip's end (or 0 when reversed); then isPlaying is false.
// Nothing is animated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();

		public Animation()
		{
		}

		public AnimationState this[string p_name]
		{
			get { return P_State(p_name); }
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States)
				{
					if (s.P_IsPlaying())
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool IsPlaying(string p_name)
		{
			foreach (AnimationState s in m_States)
			{
				if (s.name == p_name)
				{
					return s.P_IsPlaying();
				}
			}
			return false;
		}

		// Stops the other states; a state already playing goes on from where it is.
		public bool Play(string p_name)
		{
			AnimationState state = P_State(p_name);
			foreach (AnimationState s in m_States)
			{
				if (s != state)
				{
					s.P_Stop();
				}
			}
			if (!state.P_IsPlaying())
			{
				state.P_Play();
			}
			return true;
		}

		// No blending headless: the same as Play.
		public void CrossFade(string p_name)
		{
			Play(p_name);
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States)
			{
				s.P_Stop();
			}
		}

		public int GetClipCount()
		{
			return m_States.Count;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(m_States).GetEnumerator();
		}

		AnimationState P_State(string p_name)
		{
			foreach (AnimationState s in m_States)
			{
				if (s.name == p_name)
				{
					return s;
				}
			}
			AnimationState state = new AnimationState(p_name, 0f);
			m_States.Add(state);
			return state;
		}
	}

	public sealed class AnimationState
	{
		string m_Name;
		float m_Length;
		float m_Speed = 1f;
		bool m_Playing;
		float m_Time;
		float m_Clock;

		internal AnimationState(string p_name, float p_length)
		{
			m_Name = p_name;
			m_Length = p_length;
		}

		public string name
		{
			get { return m_Name; }
		}

		public float length
		{
			get { return m_Length; }
		}

		public float time
		{
			get
			{
				P_Update();
				return m_Playing ? m_Time + (Time.time - m_Clock) * m_Speed : m_Time;
			}
			set
			{
				P_Update();
				if (m_Playing)
				{
					m_Clock = Time.time;
				}
				m_Time = value;
			}
		}

		public float normalizedTime
		{
			get { return m_Length > 0f ? time / m_Length : 0f; }
			set { time = value * m_Length; }
		}

		public float speed
		{
			get { return m_Speed; }
			set
			{
				time = time;
				m_Speed = value;
			}
		}

		internal bool P_IsPlaying()
		{
			P_Update();
			return m_Playing;
		}

		internal void P_Play()
		{
			m_Playing = true;
			m_Clock = Time.time;
		}

		internal void P_Stop()
		{
			m_Playing = false;
			m_Time = 0f;
		}

		// Once the time has passed the end (0 when reversed), the state stops and rewinds, as a clip played once does.
		void P_Update()
		{
			if (!m_Playing)
			{
				return;
			}
			float t = m_Time + (Time.time - m_Clock) * m_Speed;
			if (m_Speed >= 0f ? t > m_Length : t < 0f)
			{
				P_Stop();
			}
		}
	}
}
