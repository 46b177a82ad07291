// Stand-in for UnityEngine.CombineInstance (Unity 4): one mesh and its matrix for Mesh.CombineMeshes.
using System;

namespace UnityEngine
{
	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}
}
