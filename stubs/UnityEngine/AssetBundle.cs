// Stand-in for UnityEngine.AssetBundle (Unity 4): nothing is read from the bytes; the bundle's main asset
// is a blank placeholder GameObject kept out of the scene (a template to Instantiate).
using System;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		GameObject m_Main;

		AssetBundle()
		{
		}

		public static AssetBundle CreateFromMemoryImmediate(byte[] p_binary)
		{
			return new AssetBundle();
		}

		public Object mainAsset
		{
			get
			{
				if (m_Main == null)
				{
					m_Main = new GameObject("mainAsset");
					m_Main.P_MakeAsset();
				}
				return m_Main;
			}
		}

		// true: the assets loaded from the bundle are destroyed too.
		public void Unload(bool p_unloadAllLoadedObjects)
		{
			if (p_unloadAllLoadedObjects && m_Main != null)
			{
				DestroyImmediate(m_Main);
			}
			m_Main = null;
		}
	}
}
