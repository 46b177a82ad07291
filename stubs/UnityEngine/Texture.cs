// Stand-in for UnityEngine.Texture (Unity 4): a size and a name; no pixels are kept.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		protected Texture()
		{
		}

		public virtual int width
		{
			get { return m_Width; }
		}

		public virtual int height
		{
			get { return m_Height; }
		}
	}
}
