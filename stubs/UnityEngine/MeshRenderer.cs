// Stand-in for UnityEngine.MeshRenderer (Unity 4): a Renderer; nothing is drawn.
using System;

namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
		public MeshRenderer()
		{
		}
	}
}
