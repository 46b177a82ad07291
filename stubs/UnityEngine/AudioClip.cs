// Stand-in for UnityEngine.AudioClip (Unity 4): a name and a length in seconds; no sound is decoded
// beyond a WAV header's length (0 for anything else).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float m_Length;

		AudioClip()
		{
		}

		public float length
		{
			get { return m_Length; }
		}

		// For Resources: a clip from a sound file's bytes. Length from a RIFF/WAVE header ("fmt " byte rate,
		// "data" size); a 0-length placeholder when nothing decodes.
		internal static AudioClip FromBytes(string p_name, byte[] p_data)
		{
			AudioClip clip = new AudioClip();
			clip.name = p_name;
			if (p_data != null && p_data.Length >= 12 && P_Tag(p_data, 0) == "RIFF" && P_Tag(p_data, 8) == "WAVE")
			{
				int byteRate = 0;
				int pos = 12;
				while (pos + 8 <= p_data.Length)
				{
					string id = P_Tag(p_data, pos);
					int size = BitConverter.ToInt32(p_data, pos + 4);
					if (id == "fmt " && pos + 16 <= p_data.Length)
					{
						byteRate = BitConverter.ToInt32(p_data, pos + 16);
					}
					else if (id == "data" && byteRate > 0)
					{
						clip.m_Length = (float)size / byteRate;
						break;
					}
					pos += 8 + size + (size & 1);
				}
			}
			return clip;
		}

		static string P_Tag(byte[] p_data, int p_ofs)
		{
			return System.Text.Encoding.ASCII.GetString(p_data, p_ofs, 4);
		}
	}
}
