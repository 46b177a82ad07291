using UnityEngine;

namespace FENRATRA
{
	// A texture kept for loading pictures into again and again (T2D_QUALARA.Load_fromResources_inPkg(path, t2d)).
	public class T2D_FENRATRA
	{
		// p_t2d, or a new texture when there is none yet (or it was destroyed)
		public static Texture2D Take(Texture2D p_t2d)
		{
			if (null == p_t2d)
			{
				p_t2d = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			}
			// The argument is passed by value, so callers must store the result to reuse it.
			return p_t2d;
		}
	}
}
