// Stand-in for UnityEngine.SerializeField: marks a private field that Unity saves and copies on Instantiate.
// The stand-in's own components mark their state with it, so Object.Instantiate copies it.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
