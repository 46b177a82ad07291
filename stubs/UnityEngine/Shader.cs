// Stand-in for UnityEngine.Shader (Unity 4): only a name. Shader.Find never returns null: it gives the
// one Shader of that name (made on first use), as if every shader the project names were in the build.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		Shader()
		{
		}

		public static Shader Find(string p_name)
		{
			Shader sh;
			if (!s_Shaders.TryGetValue(p_name, out sh) || sh == null)
			{
				sh = new Shader();
				sh.name = p_name;
				s_Shaders[p_name] = sh;
			}
			return sh;
		}
	}
}
