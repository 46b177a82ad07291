using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace QUALARA
{
	// Text helpers: text and bytes from Resources and files, comma-separated lists, time formats.
	public class String_QUALARA
	{
		// p_path is a file path relative to the Unity project folder (the folder that holds Assets), e.g. "layout/main.txt";
		// its text is appended to p_sb.
		public static bool Load(string p_path, StringBuilder p_sb)
		{
			// Application.dataPath is the Assets folder in the editor, so ".." climbs to the
			// folder that holds it before p_path is added.
			string path = Path.Combine(Application.dataPath, "..", p_path);
			if (!File.Exists(path))
			{
				return false;
			}
			p_sb.Append(File.ReadAllText(path));
			return true;
		}

		// The text of the TextAsset at p_path (Resources path without extension); null if there is none.
		public static StringBuilder Load_FromResources(string p_path)
		{
			TextAsset ta = Resources.Load<TextAsset>(p_path);
			if (null == ta)
			{
				return null;
			}
			return new StringBuilder(ta.text);
		}

		// Appends the text of the TextAsset at p_path to p_sb; false if there is none.
		public static bool Load_FromResources(string p_path, StringBuilder p_sb)
		{
			TextAsset ta = Resources.Load<TextAsset>(p_path);
			if (null == ta)
			{
				return false;
			}
			p_sb.Append(ta.text);
			return true;
		}

		// The bytes of the TextAsset at p_path; null if there is none.
		public static byte[] LoadRaw_FromResources(string p_path)
		{
			TextAsset ta = Resources.Load<TextAsset>(p_path);
			if (null == ta)
			{
				return null;
			}
			return ta.bytes;
		}

		// "a, b,c" -> {"a", "b", "c"}: split at commas, blanks around each item trimmed; null or blank text gives an empty array.
		public static string[] toArray(string p_val)
		{
			// Blank means whitespace only; " , " is not blank and gives {"", ""}.
			if (null == p_val || 0 == p_val.Trim().Length)
			{
				return new string[0];
			}
			// Empty items are kept: "a,,b" gives three items, the middle one "".
			string[] ary = p_val.Split(',');
			for (int i = 0; i < ary.Length; i++)
			{
				ary[i] = ary[i].Trim();
			}
			return ary;
		}

		// toArray, each item read as an int (0 where it is not one).
		public static int[] toArray_Int(string p_val)
		{
			string[] ary = toArray(p_val);
			int[] ret = new int[ary.Length];
			for (int i = 0; i < ary.Length; i++)
			{
				// Invariant culture keeps parsing independent of the device locale. A failed parse
				// leaves 0, so "1.5" becomes 0 here.
				int.TryParse(ary[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out ret[i]);
			}
			return ret;
		}

		// toArray, each item read as a float (0 where it is not one).
		public static float[] toArray_Float(string p_val)
		{
			string[] ary = toArray(p_val);
			float[] ret = new float[ary.Length];
			for (int i = 0; i < ary.Length; i++)
			{
				float.TryParse(ary[i], NumberStyles.Float, CultureInfo.InvariantCulture, out ret[i]);
			}
			return ret;
		}

		// Seconds as "mm:ss:cc" (minutes, seconds, hundredths), e.g. 83.456 -> "01:23:45".
		public static string Format_MS(float p_sec)
		{
			// Truncates to whole hundredths. Minutes are not capped, so 3600 s gives "60:00:00".
			int cs = (int)(p_sec * 100f);
			return string.Format("{0:D2}:{1:D2}:{2:D2}", cs / 6000, cs / 100 % 60, cs % 100);
		}

		// Seconds as "hh:mm:ss", e.g. 3725 -> "01:02:05".
		public static string Format_Sec(float p_sec)
		{
			int s = (int)p_sec;
			// Hours are not wrapped at 24 and D2 only pads, so 360000 s gives "100:00:00".
			return string.Format("{0:D2}:{1:D2}:{2:D2}", s / 3600, s / 60 % 60, s % 60);
		}
	}
}
