// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset (Unity 4): assets are the files under
// Host.DataRoot + "/Resources", named by their path without extension, matched ignoring case segment by
// segment. .txt/.xml/.bytes/.csv/.json (or no extension) give a TextAsset, .png/.jpg/.jpeg a Texture2D,
// .prefab a prefab GameObject (an empty template named by the file, kept out of the scene), .mat a
// Material (a blank placeholder), .wav/.ogg/.mp3 an AudioClip (length from a WAV header). Anything
// else, or a missing file, gives null. Loaded assets are cached per file, as Unity keeps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private byte[] m_Bytes;

		internal TextAsset(byte[] p_bytes)
		{
			m_Bytes = p_bytes;
		}

		public byte[] bytes { get { return m_Bytes; } }

		// UTF-8 (or UTF-16 with a byte order mark), without the byte order mark.
		public string text
		{
			get
			{
				using (StreamReader sr = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
				{
					return sr.ReadToEnd();
				}
			}
		}

		public override string ToString()
		{
			return text;
		}
	}

	public static class Resources
	{
		private static readonly string[] m_TextExt = { ".txt", ".xml", ".bytes", ".csv", ".json", "" };
		private static readonly string[] m_ImageExt = { ".png", ".jpg", ".jpeg" };
		private static Dictionary<string, Object> m_Cache = new Dictionary<string, Object>();

		public static Object Load(string p_path)
		{
			return Load(p_path, typeof(Object));
		}

		public static T Load<T>(string p_path) where T : Object
		{
			return (T)Load(p_path, typeof(T));
		}

		public static Object Load(string p_path, Type p_type)
		{
			string file = P_Resolve(p_path, p_type);
			if (file == null)
			{
				return null;
			}
			Object asset;
			if (m_Cache.TryGetValue(file, out asset) && asset != null)
			{
				return asset;
			}
			asset = P_Create(file);
			m_Cache[file] = asset;
			return asset;
		}

		// Done at once.
		public static ResourceRequest LoadAsync<T>(string p_path) where T : Object
		{
			ResourceRequest rr = new ResourceRequest();
			rr.m_Asset = Load<T>(p_path);
			return rr;
		}

		// Forgets the asset: the next Load reads the file again.
		public static void UnloadAsset(Object p_asset)
		{
			List<string> files = new List<string>();
			foreach (KeyValuePair<string, Object> kv in m_Cache)
			{
				if ((object)kv.Value == (object)p_asset)
				{
					files.Add(kv.Key);
				}
			}
			foreach (string file in files)
			{
				m_Cache.Remove(file);
			}
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		internal static void P_Reset()
		{
			m_Cache.Clear();
		}

		private static Type P_TypeOf(string p_file)
		{
			string ext = Path.GetExtension(p_file).ToLowerInvariant();
			if (Array.IndexOf(m_TextExt, ext) >= 0)
			{
				return typeof(TextAsset);
			}
			if (Array.IndexOf(m_ImageExt, ext) >= 0)
			{
				return typeof(Texture2D);
			}
			if (ext == ".prefab")
			{
				return typeof(GameObject);
			}
			if (ext == ".mat")
			{
				return typeof(Material);
			}
			if (ext == ".wav" || ext == ".ogg" || ext == ".mp3")
			{
				return typeof(AudioClip);
			}
			return null;
		}

		private static Object P_Create(string p_file)
		{
			string name = Path.GetFileNameWithoutExtension(p_file);
			Type type = P_TypeOf(p_file);
			if (type == typeof(TextAsset))
			{
				TextAsset ta = new TextAsset(File.ReadAllBytes(p_file));
				ta.name = name;
				return ta;
			}
			if (type == typeof(Texture2D))
			{
				Texture2D t2d = new Texture2D(2, 2);
				t2d.LoadImage(File.ReadAllBytes(p_file));
				t2d.name = name;
				return t2d;
			}
			if (type == typeof(Material))
			{
				Material mtrl = new Material(Shader.Find("Diffuse"));
				mtrl.name = name;
				return mtrl;
			}
			if (type == typeof(AudioClip))
			{
				return AudioClip.FromBytes(name, File.ReadAllBytes(p_file));
			}
			GameObject go = new GameObject(name);
			go.P_MakeAsset();
			return go;
		}

		// The file for p_path whose asset is a p_type; directories and the name match ignoring case (an
		// exact match first).
		private static string P_Resolve(string p_path, Type p_type)
		{
			string root = Host.DataRoot;
			if (root == null)
			{
				return null;
			}
			string dir = Path.Combine(root, "Resources");
			string[] parts = p_path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || !Directory.Exists(dir))
			{
				return null;
			}
			for (int i = 0; i < parts.Length - 1; i++)
			{
				dir = P_Pick(Directory.GetDirectories(dir), parts[i], false);
				if (dir == null)
				{
					return null;
				}
			}
			List<string> files = new List<string>();
			foreach (string file in Directory.GetFiles(dir))
			{
				Type t = P_TypeOf(file);
				if (t != null && p_type.IsAssignableFrom(t))
				{
					files.Add(file);
				}
			}
			return P_Pick(files.ToArray(), parts[parts.Length - 1], true);
		}

		private static string P_Pick(string[] p_paths, string p_name, bool p_withoutExtension)
		{
			Array.Sort(p_paths, StringComparer.Ordinal);
			string found = null;
			foreach (string path in p_paths)
			{
				string name = p_withoutExtension ? Path.GetFileNameWithoutExtension(path) : Path.GetFileName(path);
				if (name == p_name)
				{
					return path;
				}
				if (found == null && string.Equals(name, p_name, StringComparison.OrdinalIgnoreCase))
				{
					found = path;
				}
			}
			return found;
		}
	}
}
