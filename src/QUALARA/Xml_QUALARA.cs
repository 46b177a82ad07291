/*
 * Static helpers that read a node's text or an attribute as bool, int or float. TryParse leaves
 * false or 0 on failure, and that default is returned. The validate variants set p_valid to
 * whether the source string was non-empty, not whether it parsed: "abc" gives 0 with p_valid true.
 */
using UnityEngine;
using System.Globalization;

namespace QUALARA 
{
	public class Xml_QUALARA 
	{
		public Xml_QUALARA()
		{
		}
		private static string P_getText(iXmlNode_QUALARA p_xn, out bool p_valid)
		{
			string _text = p_xn.text();
			if (_text == null || _text.Length == 0) { p_valid = false; }
			else { p_valid = true; }
			return _text;
		}
		private static string P_getAttr(iXmlNode_QUALARA p_xn, string p_name, out bool p_valid)
		{
			string _text = p_xn.attr(p_name);
			if (_text == null || _text.Length == 0) { p_valid = false; }
			else { p_valid = true; }
			return _text;
		}
		
		public static bool parseText_Bool(iXmlNode_QUALARA p_xn)
		{
			bool _val;
			// Accepts "true" or "false" in any letter case.
			bool.TryParse(p_xn.text(), out _val);
			return _val;
		}
		
		public static int parseText_Int(iXmlNode_QUALARA p_xn)
		{
			int _val;
			int.TryParse(p_xn.text(), out _val);
			return _val;
		}
		
		public static float parseText_Float(iXmlNode_QUALARA p_xn)
		{
			float _val;
			// Invariant culture with thousands allowed, so "1,234.5" gives 1234.5 on any locale.
			float.TryParse(p_xn.text(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _val);
			return _val;
		}
		
		public static float validateParseText_Float(iXmlNode_QUALARA p_xn, out bool p_valid)
		{
			float _val;
			float.TryParse(P_getText(p_xn, out p_valid), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _val);
			return _val;
		}
		
		public static float validateParseAttr_Float(iXmlNode_QUALARA p_xn, string p_name, out bool p_valid)
		{
			float _val;
			float.TryParse(P_getAttr(p_xn, p_name, out p_valid), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _val);
			return _val;
		}
	}
}
