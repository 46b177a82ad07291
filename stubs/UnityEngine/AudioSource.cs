// Stand-in for UnityEngine.AudioSource (Unity 4, with the UnPause of later versions that the effects' resume
// calls): no sound is played, but isPlaying follows Play, Pause, UnPause and Stop, and ends after the clip's
// length (on Time.realtimeSinceStartup) unless it loops.
using System;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[SerializeField]
		AudioClip m_Clip;
		[SerializeField]
		bool m_Loop;
		[SerializeField]
		float m_Volume = 1f;
		[SerializeField]
		float m_Pitch = 1f;
		[SerializeField]
		bool m_PlayOnAwake = true;
		[SerializeField]
		bool m_Mute;
		bool m_Playing;
		bool m_Paused;
		float m_Start;
		float m_PausedAt;

		public AudioSource()
		{
		}

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public bool loop
		{
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public float pitch
		{
			get { return m_Pitch; }
			set { m_Pitch = value; }
		}

		public bool playOnAwake
		{
			get { return m_PlayOnAwake; }
			set { m_PlayOnAwake = value; }
		}

		public bool mute
		{
			get { return m_Mute; }
			set { m_Mute = value; }
		}

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Clip == null)
				{
					return false;
				}
				if (m_Loop)
				{
					return true;
				}
				return Time.realtimeSinceStartup - m_Start <= m_Clip.length;
			}
		}

		// From the start, or on from where Pause left it.
		public void Play()
		{
			if (m_Paused)
			{
				m_Start = Time.realtimeSinceStartup - m_PausedAt;
			}
			else
			{
				m_Start = Time.realtimeSinceStartup;
			}
			m_Paused = false;
			m_Playing = true;
		}

		public void Pause()
		{
			if (isPlaying)
			{
				m_PausedAt = Time.realtimeSinceStartup - m_Start;
				m_Paused = true;
			}
			m_Playing = false;
		}

		// On from where Pause left it; a source not paused stays as it is.
		public void UnPause()
		{
			if (m_Paused)
			{
				Play();
			}
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which plays the clip once over this source.
		/// </summary>
		public void PlayOneShot(AudioClip p_clip)
		{
		}
	}
}
