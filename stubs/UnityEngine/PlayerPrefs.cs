// Stand-in for UnityEngine.PlayerPrefs (Unity 4): strings, ints and floats by key, in memory; when
// Host.PrefsPath names a file they are read from it and every change is written to it. The file is plain
// text, one key a line: "s|i|f <TAB> key <TAB> value", with \\, \t, \n and \r escaped in key and value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> m_Values = new Dictionary<string, object>();
		private static string m_LoadedPath;

		public static string GetString(string p_key)
		{
			return GetString(p_key, string.Empty);
		}

		public static string GetString(string p_key, string p_defaultValue)
		{
			object v = P_Get(p_key);
			return v is string ? (string)v : p_defaultValue;
		}

		public static int GetInt(string p_key)
		{
			return GetInt(p_key, 0);
		}

		public static int GetInt(string p_key, int p_defaultValue)
		{
			object v = P_Get(p_key);
			return v is int ? (int)v : p_defaultValue;
		}

		public static float GetFloat(string p_key)
		{
			return GetFloat(p_key, 0f);
		}

		public static float GetFloat(string p_key, float p_defaultValue)
		{
			object v = P_Get(p_key);
			return v is float ? (float)v : p_defaultValue;
		}

		public static void SetString(string p_key, string p_value)
		{
			P_Set(p_key, p_value);
		}

		public static void SetInt(string p_key, int p_value)
		{
			P_Set(p_key, p_value);
		}

		public static void SetFloat(string p_key, float p_value)
		{
			P_Set(p_key, p_value);
		}

		public static bool HasKey(string p_key)
		{
			return P_Get(p_key) != null;
		}

		public static void DeleteKey(string p_key)
		{
			P_Load();
			m_Values.Remove(p_key);
			Save();
		}

		public static void DeleteAll()
		{
			P_Load();
			m_Values.Clear();
			Save();
		}

		public static void Save()
		{
			P_Load();
			if (m_LoadedPath == null)
			{
				return;
			}
			List<string> keys = new List<string>(m_Values.Keys);
			keys.Sort(StringComparer.Ordinal);
			StringBuilder sb = new StringBuilder();
			foreach (string key in keys)
			{
				object v = m_Values[key];
				string type = v is int ? "i" : v is float ? "f" : "s";
				string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(P_Escape(key)).Append('\t').Append(P_Escape(text)).Append('\n');
			}
			File.WriteAllText(m_LoadedPath, sb.ToString());
		}

		internal static void P_Reset()
		{
			m_Values.Clear();
			m_LoadedPath = null;
		}

		private static object P_Get(string p_key)
		{
			P_Load();
			object v;
			return m_Values.TryGetValue(p_key, out v) ? v : null;
		}

		private static void P_Set(string p_key, object p_value)
		{
			P_Load();
			m_Values[p_key] = p_value;
			// Unity holds set values in memory until Save is called or the application quits. Here
			// each Set, DeleteKey and DeleteAll rewrites the whole file at once whenever a path is
			// set.
			Save();
		}

		// (Re)reads the file when Host.PrefsPath has changed since the last access.
		private static void P_Load()
		{
			if (Host.PrefsPath == m_LoadedPath)
			{
				return;
			}
			// Whenever Host.PrefsPath changes, every value held so far is dropped, including those
			// set while the path was null, and only the new file's contents remain. Unity's
			// PlayerPrefs has no such switch of store.
			m_LoadedPath = Host.PrefsPath;
			m_Values.Clear();
			if (m_LoadedPath == null || !File.Exists(m_LoadedPath))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(m_LoadedPath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
				{
					continue;
				}
				string key = P_Unescape(parts[1]);
				string text = P_Unescape(parts[2]);
				switch (parts[0])
				{
					case "i": m_Values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
					case "f": m_Values[key] = float.Parse(text, CultureInfo.InvariantCulture); break;
					default: m_Values[key] = text; break;
				}
			}
		}

		private static string P_Escape(string p_text)
		{
			return p_text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string P_Unescape(string p_text)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < p_text.Length; i++)
			{
				char c = p_text[i];
				if (c == '\\' && i + 1 < p_text.Length)
				{
					i++;
					c = p_text[i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
