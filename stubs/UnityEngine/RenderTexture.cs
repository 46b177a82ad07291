// Stand-in for UnityEngine.RenderTexture (Unity 4): a size and a "created" flag (true until Release);
// nothing is rendered into it.
using System;

namespace UnityEngine
{
	public sealed class RenderTexture : Texture
	{
		bool m_Created = true;

		public RenderTexture(int p_width, int p_height, int p_depth, RenderTextureFormat p_format)
		{
			m_Width = p_width;
			m_Height = p_height;
		}

		public static RenderTexture active { get; set; }

		public bool IsCreated()
		{
			return m_Created;
		}

		public bool Create()
		{
			m_Created = true;
			return true;
		}

		public void Release()
		{
			m_Created = false;
		}
	}
}
