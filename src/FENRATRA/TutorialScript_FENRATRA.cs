/*
 * Builds the tutorial as an ordered array of script commands from an XML resource and, along the
 * way, fills static tuning values. Load reads the resource and walks the root's children with
 * P_Load. "config" children go to per-section handlers that parse text into the static fields of
 * Config. "step" children go to P_Load_Step, which maps each tag name to a TutorialScriptType and
 * appends an entry through P_Add. The result list travels through every traversal as the untyped
 * user-data argument, so P_Add's cast depends on Load having supplied it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using QUALARA;

namespace FENRATRA
{
	/// <summary>
	/// One tutorial command: its position in the loaded sequence, its command type, and the raw
	/// text of its XML element.
	/// </summary>
	public class TutorialScript_FENRATRA
	{
		/// <summary>
		/// Zero-based position assigned by P_Add from the list count. Entries are only ever
		/// appended, so it equals the entry's index in the array Load returns.
		/// </summary>
		protected int m_Index;
		protected TutorialScriptType m_Type;
		/// <summary>
		/// Kept as unparsed text; each command type's consumer decides how to read it.
		/// </summary>
		protected string m_Value;
		
		public TutorialScript_FENRATRA(int p_idx, TutorialScriptType p_type, string p_val)
		{
			m_Index = p_idx;
			m_Type = p_type;
			m_Value = p_val;
		}
		
		public int Index { get { return m_Index; } }
		public TutorialScriptType Type { get { return m_Type; } }
		public string Value { get { return m_Value; } }
		
		/// <summary>
		/// Process-wide static settings written by the P_Load_Config handlers. Fields stay at zero
		/// until a matching tag is loaded, and a later Load overwrites only the tags it contains.
		/// </summary>
		public class Config
		{
			public class Arrow
			{
				public static float Speed;
				public static float Distance;
			}
			
			public class DebugCfg
			{
				public static int Disable;
				public static int ForceON;
			}
			
			public class Mask
			{
				public static float Max;
				public static float Speed_Hide;
				public static float Speed_Show;
			}
			
			public class Touch
			{
				public static int Skip_Scroll;
			}
		}
		//---------------------------------------------
		
		public static TutorialScript_FENRATRA[] Load()
		{
			// Every handler below appends to this one list, so step order in the array follows
			// document order.
			List<TutorialScript_FENRATRA> lsRet = new List<TutorialScript_FENRATRA>();
			// The combined resource path is "FENRATRA/Config/tutorial".
			string path = "FENRATRA/Config/";
			path += "tutorial";
			iXmlNode_QUALARA oXmlNode = new XmlReader_QUALARA().Load_FromResources(path);
			// On a failed load this returns null, not an empty array, so callers must check for
			// null.
			if (oXmlNode == null) {
				Debug_FENRATRA.Log("load tutorial-script failed.");
				return null;
			}
			
			// Each handler returns true for every tag name, including names it ignores.
			oXmlNode.traversalChildren(P_Load, lsRet);
			return lsRet.ToArray();
		}

		//--------------------------------- private --

		private static bool P_Load(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			switch (p_name) {
			case "config": p_xn.traversalChildren(P_Load_Config, p_ud); break;
			// Several "step" elements all append to the same list. Indices therefore run on across
			// them instead of restarting at zero.
			case "step": p_xn.traversalChildren(P_Load_Step, p_ud); break;
			}
			return true;
		}

		private static bool P_Load_Config(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			switch (p_name) {
			case "arrow": p_xn.traversalChildren(P_Load_Config_Arrow, p_ud); break;
			case "debug": p_xn.traversalChildren(P_Load_Config_Debug, p_ud); break;
			case "touch": p_xn.traversalChildren(P_Load_Config_Touch, p_ud); break;
			case "mask": p_xn.traversalChildren(P_Load_Config_Mask, p_ud); break;
			}
			return true;
		}

		private static bool P_Load_Config_Arrow(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			// The text is read before the switch, so it is fetched even for tag names that are
			// then ignored.
			string val = p_xn.text();
			switch (p_name) {
			// The invariant culture makes "1.5" parse the same on any device locale. If parsing
			// fails, TryParse still writes 0 into the static field, replacing any earlier value.
			case "distance": float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out Config.Arrow.Distance); break;
			case "speed": float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out Config.Arrow.Speed); break;
			}
			return true;
		}
		
		private static bool P_Load_Config_Debug(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			string val = p_xn.text();
			switch (p_name) {
			// Unlike the float settings, these use the current-culture overload. Unparsable text
			// still sets the field to 0.
			case "disable": int.TryParse(val, out Config.DebugCfg.Disable); break;
			case "force_on": int.TryParse(val, out Config.DebugCfg.ForceON); break;
			}
			return true;
		}
		
		private static bool P_Load_Config_Mask(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			string val = p_xn.text();
			switch (p_name) {
			case "max": float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out Config.Mask.Max); break;
			case "speed_hide": float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out Config.Mask.Speed_Hide); break;
			case "speed_show": float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out Config.Mask.Speed_Show); break;
			}
			return true;
		}
		
		private static bool P_Load_Config_Touch(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			string val = p_xn.text();
			switch (p_name) {
			// The tag is matched with a hyphen ("skip-scroll"), while the other sections use
			// underscores.
			case "skip-scroll": int.TryParse(val, out Config.Touch.Skip_Scroll); break;
			}
			return true;
		}

		private static bool P_Load_Step(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			string val = p_xn.text();
			switch (p_name) {
			// Tag names are matched case-sensitively and exactly as written here, so each XML tag
			// must use the same spelling.
			case "arrow": P_Add(p_ud, TutorialScriptType.Arrow, val); break; 
			case "arrow_dir": P_Add(p_ud, TutorialScriptType.Arrow_Dir, val); break;
			case "bg": P_Add(p_ud, TutorialScriptType.BG, val); break;
			case "bp_elapsed": P_Add(p_ud, TutorialScriptType.BP_Elapsed, val); break; 
			case "bp_end": P_Add(p_ud, TutorialScriptType.BP_End, val); break; 
			case "bp_bcbeforeend": P_Add(p_ud, TutorialScriptType.BP_BeforeEnd, val); break; 
			case "bcgo": P_Add(p_ud, TutorialScriptType.BP_BCGo, val); break; 
			case "button_hide": P_Add(p_ud, TutorialScriptType.Button_Hide, val); break; 
			case "button_highlight": P_Add(p_ud, TutorialScriptType.Button_Highlight, val); break; 
			case "button_restore": P_Add(p_ud, TutorialScriptType.Button_Restore, val); break; 
			case "button_show": P_Add(p_ud, TutorialScriptType.Button_Show, val); break; 
			case "delay": P_Add(p_ud, TutorialScriptType.Delay, val); break; 
			case "end": P_Add(p_ud, TutorialScriptType.End, val); break; 
			case "fade-in": P_Add(p_ud, TutorialScriptType.FadeIn, val); break; 
			case "fade-out": P_Add(p_ud, TutorialScriptType.FadeOut, val); break; 
			case "gold": P_Add(p_ud, TutorialScriptType.Gold, val); break; 
			case "image_hide": P_Add(p_ud, TutorialScriptType.Image_Hide, val); break; 
			case "image_show": P_Add(p_ud, TutorialScriptType.Image_Show, val); break; 
			case "item-count_boost": P_Add(p_ud, TutorialScriptType.ItemCount_Boost, val); break; 
			case "item-count_missile": P_Add(p_ud, TutorialScriptType.ItemCount_Missile, val); break; 
			case "item-count_shield": P_Add(p_ud, TutorialScriptType.ItemCount_Shield, val); break; 
			case "item-count_stealth": P_Add(p_ud, TutorialScriptType.ItemCount_Stealth, val); break; 
			// The "diamond" tag produces a Jade entry.
			case "diamond": P_Add(p_ud, TutorialScriptType.Jade, val); break; 
			case "jump": P_Add(p_ud, TutorialScriptType.Jump, val); break; 
			case "mask_hide": P_Add(p_ud, TutorialScriptType.Mask_Hide, val); break; 
			case "mask_show": P_Add(p_ud, TutorialScriptType.Mask_Show, val); break; 
			case "mask_showblack": P_Add(p_ud, TutorialScriptType.Mask_ShowBlack, val); break; 
			case "message": P_Add(p_ud, TutorialScriptType.Message, val); break; 
			case "pause": P_Add(p_ud, TutorialScriptType.Pause, val); break; 
			case "photo": P_Add(p_ud, TutorialScriptType.Photo, val); break; 
			case "press": P_Add(p_ud, TutorialScriptType.Press, val); break; 
			case "prologue": P_Add(p_ud, TutorialScriptType.Prologue, val); break; 
			case "resume": P_Add(p_ud, TutorialScriptType.Resume, val); break; 
			case "serif": P_Add(p_ud, TutorialScriptType.Serif, val); break; 
			case "setup_on": P_Add(p_ud, TutorialScriptType.Setup_ON, val); break; 
			case "scroll": P_Add(p_ud, TutorialScriptType.Scroll, val); break;
			case "tip_descrip": P_Add(p_ud, TutorialScriptType.Tip_Descrip, val); break; 
			case "tipBeen_descrip": P_Add(p_ud, TutorialScriptType.TipBeen_Descrip, val); break;
			case "hidetipBeen_descrip": P_Add(p_ud, TutorialScriptType.HideTipBeen_Descrip, val); break;

			// These two tags use camel case, so their XML spelling must match that case exactly.
			case "typeSelect":	P_Add(p_ud,TutorialScriptType.typeSelect,val);break;
			case "waitSelect":	P_Add(p_ud,TutorialScriptType.waitSelect,val);break;

			case "tip_item": P_Add(p_ud, TutorialScriptType.Tip_Item, val); break; 
			case "touch": P_Add(p_ud, TutorialScriptType.Touch, val); break;
			case "shock": P_Add(p_ud, TutorialScriptType.Shock, val); break;
			case "music":P_Add(p_ud, TutorialScriptType.Music, val); break;
			case "shootuser":P_Add(p_ud, TutorialScriptType.ShootUser,val);break;
			case "sedrift":P_Add(p_ud,TutorialScriptType.Drift,val);break;
			case "tutorialNPC":P_Add (p_ud,TutorialScriptType.NPC,val);break;
			case "fxblack":P_Add(p_ud,TutorialScriptType.FxBlack,val);break;
			case "ui_hide": P_Add(p_ud, TutorialScriptType.UI_Hide, val); break; 
			case "ui_show": P_Add(p_ud, TutorialScriptType.UI_Show, val); break; 
			case "unlock": P_Add(p_ud, TutorialScriptType.Unlock, val); break; 
			case "skip": P_Add(p_ud, TutorialScriptType.Skip, val); break; 
			case "canskip": P_Add(p_ud, TutorialScriptType.CanSkip, val); break; 
			case "charaload":P_Add(p_ud,TutorialScriptType.CharaLoad,val);break;
			case "tutrioalBlueCatVoice":P_Add(p_ud,TutorialScriptType.TutroialBlueCatVoice,val);break;
			case "tutrioalBlackCatVoice":P_Add(p_ud,TutorialScriptType.TutroialBlackCatVoice,val);break;
			case "tutrioalPlayuImenu":P_Add(p_ud,TutorialScriptType.PlayuImenu,val);break;
			case "hideskipbtn":P_Add(p_ud,TutorialScriptType.HideSkipBtn,val);break;
			case "wait": P_Add(p_ud, TutorialScriptType.Wait, val); break; 
			// XML comments surface as "#comment" children and are dropped silently. Any other
			// unmatched name logs a warning and is skipped without stopping the load or taking up
			// an index.
			case "#comment": break;
			default: Debug_FENRATRA.LogWarning("unknown TutorialScript: " + p_name); break;
			}
			return true;
		}

		private static void P_Add(object p_ud, TutorialScriptType p_type, string p_val)
		{
			// This cast throws if the user data is not a list of entries. Within this class the
			// data always comes from the list Load creates.
			List<TutorialScript_FENRATRA> lsRet = (List<TutorialScript_FENRATRA>)p_ud;
			// The count is read before adding, so the new entry gets a zero-based index. For
			// example, with two entries already stored, the third gets index 2.
			TutorialScript_FENRATRA oScript = new TutorialScript_FENRATRA(lsRet.Count, p_type, p_val);
			lsRet.Add(oScript);
		}
	}
}
