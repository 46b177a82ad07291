/*
 * Reads one XML resource of game tuning values into static fields grouped under nested classes, so
 * other code can read settings such as GameCfg_FENRATRA.Car.Steer with no instance at hand. Load
 * reads the resource and walks its top-level elements. P_Load picks a section handler by element
 * name, and each handler walks that element's children and parses their text into fields,
 * sometimes going one or two levels deeper. Some handlers pass a value down through the
 * traversal's user-data argument: a countdown index, a shoot AI type, a coin magnet type, or a
 * list being filled. All state is static and shared, so Load has to run before any reader. Within
 * a section, XML element order matters where one value is read while parsing another, as in the
 * debug achieve multiplier.
 */
using UnityEngine;
using System.Collections.Generic;
using QUALARA;
using System.Globalization;

namespace FENRATRA
{
    /// <summary>
    /// Acts only as a namespace-like container: every setting it holds is static, so the public
    /// constructor creates an object that carries no data of its own.
    /// </summary>
    public class GameCfg_FENRATRA
    {
		public GameCfg_FENRATRA() {
        }
		
		/// <summary>
		/// Created once in the static initializer; Load fills the fields of this same object in
		/// place rather than replacing it, so references taken from Bonus stay current.
		/// </summary>
		private static BonusCfg m_Bonus = new BonusCfg();
		public static BonusCfg Bonus {
			get {
				return m_Bonus;
			}
		}
		
        /// <summary>
        /// The only section kept as instance objects rather than static fields; its two parts are
        /// created with the object and reached through the static Bonus property.
        /// </summary>
        public class BonusCfg {
			public BonusCfg() {
			}
			
			private CommonCfg m_Common = new CommonCfg();
			public CommonCfg Common {
				get {
					return m_Common;
				}
			}
			
			private CoinCfg m_Coin = new CoinCfg();
			public CoinCfg Coin {
				get {
					return m_Coin;
				}
			}
			
			
			/// <summary>
			/// Filled by P_Load_Bonus_Common: Speed comes from a "speed" element and Y from
			/// "position_y".
			/// </summary>
			public class CommonCfg {
				public float Speed;
				public float Y;
			}
			
			/// <summary>
			/// Filled by P_Load_Bonus_Coin from "angle", "space" and "value" elements; each is read
			/// as an invariant-culture float, or 0 when the text does not parse.
			/// </summary>
			public class CoinCfg {
				public float Angle;
				public float Space;
				public float Value;
			}
		}
        /// <summary>
        /// Entry point for loading. If the resource cannot be read, it logs and returns without
        /// touching any field, so every setting keeps whatever it held before: the language default
        /// on a first load.
        /// </summary>
        public static void Load() {
            // The path is relative to a Resources folder and has no extension, which is the form
            // Unity's resource loading expects.
            iXmlNode_QUALARA xn = new XmlReader_QUALARA().Load_FromResources("FENRATRA/Config/game");
            if (xn == null) {
                Debug_FENRATRA.Log("load game-cfg failed.");
                return;
            }
            // Each top-level child of the root goes to P_Load along with its element name.
            xn.traversalChildren(new D_traversalXmlChildren(P_Load));
        }
		
		/// <summary>
		/// Top-level dispatcher. For most names it only picks a handler, then walks the element's
		/// children with that handler and no user data. "gifts" is handled inline because it has to
		/// build a collection and index it afterwards. Unknown element names return early, so
		/// unrecognised sections are skipped.
		/// </summary>
		private static bool P_Load(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			D_traversalXmlChildren d = null;
			switch (p_name) {
				case "bonus"         : d = P_Load_Bonus; break;
				case "ready"         : d = P_Load_Ready; break;
				case "chara"         : d = P_Load_Chara; break;
				case "chara-disc"    : d = P_Load_CharaDisc; break;
				case "aiattack"  : d = P_Load_AIAttack; break;
				case "npc"           : d = P_Load_Npc; break;
				case "skid"          : d = P_Load_Skid; break;
				case "collision"     : d = P_Load_Collision; break;
				case "car"           : d = P_Load_Car; break;
				// Gifts are collected into a list passed as user data, then published as an array
				// and an id lookup. Both are fully rebuilt on each load, and a repeated "gifts"
				// element replaces the earlier result.
				case "gifts"         :
					List<MessageData_FENRATRA> listGifts = new List<MessageData_FENRATRA>();
					p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Gifts), listGifts);
					Gifts.Ary_Gift = listGifts.ToArray();
					// Dictionary.Add throws when two gifts share an ID, and gifts whose id fails
					// to parse all get ID 0, so at most one of those can be present.
					Gifts.Dict = new Dictionary<int, MessageData_FENRATRA>();
					for (int i = 0; i < listGifts.Count; ++i) {
						Gifts.Dict.Add(listGifts[i].ID, listGifts[i]);
					}
					break;
				case "login-bonus"   : d = P_Load_LoginBonus; break;
				case "lottery"       : d = P_Load_Lottery; break;
				case "message"       : d = P_Load_Messge; break;
				case "missile"       : d = P_Load_Missile; break;
				case "mission"       : d = P_Load_Mission; break;
				case "result"        : d = P_Load_Result; break;
				case "rule"          : d = P_Load_Rule; break;
				case "input"         : d = P_Load_Input; break;
				case "item"          : d = P_Load_Item; break;
				case "debug"         : d = P_Load_Debug; break;
				case "ui"            : d = P_Load_UI; break;
				case "fx"            : d = P_Load_FX; break;
				case "unlock"        : d = P_Load_Unlock; break;
				case "user"          : d = P_Load_User; break;
				case "shootModel"  : d = P_Load_ShootAI; break;
				case "coinMagnet"  : d = P_Load_CoinMagnet; break;
				case "scroll"        : d = P_Load_Scroll; break;
				case "version"       : d = P_Load_Version; break;
				
				// Returning here skips the traversal below, so an unknown section's children are
				// never visited.
				default              : return true;
			}
			
			// d is non-null on every path that reaches here, because the inline "gifts" case
			// breaks with d still null and every other case assigns it.
			if (d != null) {
				p_xn.traversalChildren(d);
			}
			return true;
		}
	
		/// <summary>
		/// Values from the "version" section. Master is a flag stored as an int, where any non-zero
		/// value counts as set.
		/// </summary>
		public class Version
		{
			public static int Master;
			public static int SpecialLoginBonus;
			public static int[] Ary_GiftDisable;
			
			
			/// <summary>
			/// Example: Master = 2 gives true, Master = 0 gives false.
			/// </summary>
			public static bool isMaster {
				get { return (0 != Master); }
			}
			/// <summary>
			/// Linear scan of the configured list. It needs Ary_GiftDisable to have been set by a
			/// "gift_disable" element, because the array is not created anywhere else.
			/// </summary>
			public static bool findGiftDisable(int p_val) {
				for (int i = 0; i < Ary_GiftDisable.Length; ++i) {
					if (p_val == Ary_GiftDisable[i])
						return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Handles the children of "version". Element names are matched exactly and are
		/// case-sensitive, so the master flag is read only from an element spelled "mater".
		/// </summary>
		private static bool P_Load_Version(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "mater":
					Version.Master = Xml_QUALARA.parseText_Int(p_xn);
					break;
				case "special-login-bonus":
					Version.SpecialLoginBonus = Xml_QUALARA.parseText_Int(p_xn);
					break;
				case "gift_disable":
					// The whole text becomes an int array through the library splitter; see
					// findGiftDisable for how the list is used.
					Version.Ary_GiftDisable = String_QUALARA.toArray_Int(p_xn.text());
					break;
			}
			return true;
		}
		
		/// <summary>
		/// Two independent maximums, each read from a "max" element under "achieve" or "mission"
		/// inside "scroll".
		/// </summary>
		public class Scroll
		{
			public class Achieve
			{
				public static int Max;
			}
			
			public class Mission
			{
				public static int Max;
			}
		}
		
		/// <summary>
		/// int.TryParse writes 0 to the field when the text is not an integer, so a malformed value
		/// resets the maximum instead of keeping an earlier one.
		/// </summary>
		private static bool P_Load_Scroll_Achieve(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "max": int.TryParse(value, out Scroll.Achieve.Max); break;
			}
			return true;
		}
		
		private static bool P_Load_Scroll_Mission(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "max": int.TryParse(value, out Scroll.Mission.Max); break;
			}
			return true;
		}
		
		/// <summary>
		/// Routes "achieve" and "mission" children to their own handlers. Both use the element name
		/// "max", so the parent element is what tells them apart.
		/// </summary>
		private static bool P_Load_Scroll(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "achieve": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Scroll_Achieve)); break;
				case "mission": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Scroll_Mission)); break;
			}
			return true;
		}
		
		
        /// <summary>
        /// Countdown staging for the start of a race. The slots are indexed by P_Load_Ready: 0
        /// "go", 1 to 3 "cd_1" to "cd_3", 4 "tip".
        /// </summary>
        public class Ready
        {
			/// <summary>
			/// The array starts with five null slots. An entry exists only after its element has
			/// been loaded, so readers must expect null for any stage missing from the XML.
			/// </summary>
			public static CountDown[] CD = new CountDown[5];
			
			public class CountDown
			{
				public float Time;
				public int Target;
				/// <summary>
				/// Each countdown owns its own camera settings object, created with the countdown,
				/// so the camera handler can write into it directly.
				/// </summary>
				public Camera_CD Cam = new Camera_CD();
				
				public class Camera_CD
				{
					public float Begin;
					public float End;
					public float Speed;
					public float Height;
					public float Distance;
					public float Angle;
					/// <summary>
					/// These default 8-slot arrays are replaced with whatever length HeightToList
					/// parses from the "height" and "rotates" text, so readers cannot rely on a
					/// length of 8 after loading.
					/// </summary>
					public float[] Heights = new float[8];
					public float[] Rotates = new float[8];
				}
			}
		}

		/// <summary>
		/// Lottery tuning read from the "lottery" section. Each nested class holds one
		/// sub-element's values.
		/// </summary>
		public class Lottery
		{
			public class Cost
			{
				public static int Medal;
				public static int Jade;
			}
			
			public class Halo
			{
				public static float Speed;
			}
			
			public class Icon
			{
				public static float Scale;
			}
			
			public class Roulette
			{
				public static int Min;
				public static int Max;
				public static int Begin;
				public static float Speed;
			}
			
			public class Light
			{
				public static float Speed;
			}
		}
		/// <summary>
		/// Uses this file's int helper, so a non-numeric cost becomes 0. The "diamond" element
		/// fills the field named Jade.
		/// </summary>
		private static bool P_Load_Lottery_Cost(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "diamond": Lottery.Cost.Jade = P_parseText_Int(p_xn); break;
				case "medal": Lottery.Cost.Medal = P_parseText_Int(p_xn); break;
			}
			return true;
		}
		private static bool P_Load_Lottery_Halo(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				// Invariant culture makes "1.5" parse the same way on devices whose locale uses a
				// comma decimal separator.
				case "speed": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out Lottery.Halo.Speed); break;
			}
			return true;
		}
		private static bool P_Load_Lottery_Icon(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "scale": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out Lottery.Icon.Scale); break;
			}
			return true;
		}
		private static bool P_Load_Lottery_Roulette(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				// Unlike the float fields, these integer parses use the current culture's default
				// integer rules.
				case "begin": int.TryParse(value, out Lottery.Roulette.Begin); break;
				case "max" : int.TryParse(value, out Lottery.Roulette.Max); break;
				case "min" : int.TryParse(value, out Lottery.Roulette.Min); break;
				case "speed" : float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out Lottery.Roulette.Speed); break;
			}
			return true;
		}
		private static bool P_Load_Lottery_Light(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				// Uses the library's Xml_QUALARA float parser rather than TryParse, so its
				// behaviour on bad text depends on that library.
				case "speed": Lottery.Light.Speed = Xml_QUALARA.parseText_Float(p_xn); break;
			}
			return true;
		}
		
        /// <summary>
        /// Login reward tables. The Ary_ fields are int arrays parsed from one text value each, and
        /// they stay null until their element is loaded.
        /// </summary>
        public class LoginBonus
        {
			public class Continuous
			{
				public static int[] Ary_Bonus_Gold;
				public static int[] Ary_Bonus_Item;
				public static int DayOfYear;
				public static int Year;
			}
			
			public class Special
			{
				public static int Interval;
				public static int[] Ary_Bonus_Item;
			}
		}
		/// <summary>
		/// Handles the children of "continuous". The array fields are replaced with fresh arrays,
		/// and the scalar fields go through the library's int parser.
		/// </summary>
		private static bool P_Load_LoginBonus_Continuous(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "bonus_gold": LoginBonus.Continuous.Ary_Bonus_Gold = String_QUALARA.toArray_Int(p_xn.text()); break;
				case "bonus_item": LoginBonus.Continuous.Ary_Bonus_Item = String_QUALARA.toArray_Int(p_xn.text()); break;
				case "day_of_year": LoginBonus.Continuous.DayOfYear = Xml_QUALARA.parseText_Int(p_xn); break;
				case "year": LoginBonus.Continuous.Year = Xml_QUALARA.parseText_Int(p_xn); break;
			}
			return true;
		}
		private static bool P_Load_LoginBonus_Special(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "bonus_item": LoginBonus.Special.Ary_Bonus_Item = String_QUALARA.toArray_Int(p_xn.text()); break;
				case "interval": LoginBonus.Special.Interval = Xml_QUALARA.parseText_Int(p_xn); break;
			}
			return true;
		}
		/// <summary>
		/// Routes the two login-bonus groups to their handlers. Both groups contain a "bonus_item"
		/// element, and the parent decides which array receives it.
		/// </summary>
		private static bool P_Load_LoginBonus(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "continuous": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_LoginBonus_Continuous)); break;
				case "special": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_LoginBonus_Special)); break;
			}
			return true;
		}
		
		/// <summary>
		/// Routes the five lottery sub-sections, each to its own handler with no user data.
		/// </summary>
		private static bool P_Load_Lottery(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "cost": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Lottery_Cost)); break;
				case "halo": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Lottery_Halo)); break;
				case "icon": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Lottery_Icon)); break;
				case "light": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Lottery_Light)); break;
				case "roulette": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Lottery_Roulette)); break;
			}
			return true;
		}

        /// <summary>
        /// Starting inventory for a new account, read from "new-account" under "user".
        /// </summary>
        public class User
        {
			public class NewAccount
			{
				public static int Diamond;
				public static int Gold;
				public static int Boost;
				public static int Missile;
				public static int Shield;
				public static int Stealth;
			}
        }
		/// <summary>
		/// Each value goes through int.TryParse, so a missing element leaves the field at its old
		/// value but a malformed one sets it to 0.
		/// </summary>
		private static bool P_Load_User_NewAccount(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "diamond": int.TryParse(value,out User.NewAccount.Diamond);
					break;
				case "gold": int.TryParse(value,out User.NewAccount.Gold);
					break;
				case "boost": int.TryParse(value,out User.NewAccount.Boost);
					break;
				case "missile": int.TryParse(value,out User.NewAccount.Missile);
					break;
				case "shield": int.TryParse(value,out User.NewAccount.Shield);
					break;
				case "stealth": int.TryParse(value,out User.NewAccount.Stealth);
					break;
			}
			return true;
		}
		private static bool P_Load_User(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "new-account": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_User_NewAccount)); break;
			}
			return true;
		}
		/// <summary>
		/// Debug and testing switches. Ary_Usable is set directly from the "usable" element text,
		/// and the nested classes come from their own sub-sections.
		/// </summary>
		public class Debug_Cfg {
			public static int[] Ary_Usable;
			
			public class Achieve
			{
				public static int Enable;
				public static int SkipLoad;
				public static int Multiply;
				public static int Win;
				public static int Win_SpeedRace;
				public static int Win_Knockout;
				public static int Win_TimeAttack;
				public static int CollectBonus_Gold;
				public static int GoldSpend;
				public static int DiamondSpend;
				public static int CountUsable;
				public static int SkillFull;
				public static int CollectBonus_Random;
				public static int ItemUsed_Boost;
				public static int ItemUsed_Stealth;
				public static int ItemUsed_Missile;
				public static int ItemUsed_Shield;
				
				public static bool isEnable {
					get { return (0 != Enable); }
				}
				/// <summary>
				/// Requires both flags: SkipLoad is ignored while Enable is 0. Example: Enable = 0
				/// and SkipLoad = 1 gives false.
				/// </summary>
				public static bool isSkipLoad {
					get {
						if (isEnable)
							return (0 != SkipLoad);
						return false;
					}
				}
			}
			
			/// <summary>
			/// Mission debug targets. Unlike Achieve, the values are stored exactly as written, and
			/// Multiply is kept here without being applied to them while loading.
			/// </summary>
			public class Mission
			{
				public static int Enable;
				public static int SkipLoad;
				public static int Multiply;
				public static int GoldSpend;
				public static int CollectBonus_Gold;
				public static int PlayTimes;
				public static int Win;
				public static int Win_SpeedRace;
				public static int Win_Knockout;
				public static int Win_TimeAttack;
				public static int ItemBuy;
				public static int ItemCost;
				public static int PlayTimes_Free;
				public static int PlayTimes_SpeedRace;
				public static int PlayTimes_Knockout;
				public static int PlayTimes_TimeAttack;
				public static int ItemBuy_Boost;
				public static int ItemBuy_Stealth;
				public static int ItemBuy_Missile;
				public static int ItemBuy_Shield;
				public static int ItemUsed_Boost;
				public static int ItemUsed_Stealth;
				public static int ItemUsed_Missile;
				public static int ItemUsed_Shield;
				public static int AllOther;
				
				public static bool isEnable {
					get { return (0 != Enable); }
				}
				public static bool isSkipLoad {
					get {
						if (isEnable)
							return (0 != SkipLoad);
						return false;
					}
				}
			}
			
			/// <summary>
			/// Preset match choice. Type and Mode keep their enum defaults unless
			/// P_Load_Debug_SkipMenu recognises the text.
			/// </summary>
			public class SkipMenu
			{
				public static int Enable;
				public static Game_FENRATRA.PlayType Type;
				public static Game_FENRATRA.PlayMode Mode;
				public static int Car;
				public static int Arena;
				public static int Rule;
			}
			
			public class FPS
			{
				public static int Disp;
			}
		}
		/// <summary>
		/// Reads one child of a "shootModel" sub-element. p_ud is the boxed type from
		/// P_Load_ShootAI: 0 for the player, 1 to 3 for the three AI records. Player values go to
		/// static fields, and AI values go into the ShootAI object that P_Load_ShootAI created just
		/// before this traversal.
		/// </summary>
		private static bool P_Load_AI(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {               
				// The cast only succeeds when the user data is a boxed int, which P_Load_ShootAI
				// always supplies.
				int type = (int)p_ud;
				Shoot_FENRATRA.ShootAI shootAI = null;
				switch (type)
				{
				case 0: 
					break;
				// Reads the static created by P_Load_ShootAI for this same element, so the target
				// is always the fresh instance and never one from an earlier load.
				case 1: shootAI = Shoot_FENRATRA.oneEar;
					break;
				case 2: shootAI = Shoot_FENRATRA.bearBoos;
					break;
				case 3: shootAI = Shoot_FENRATRA.apeDoctor;
					break;
				}
				string value = p_xn.text(); 
				// A null shootAI means the player branch: type 0 and any type outside 1 to 3 both
				// land here.
				if (shootAI == null)
				{
				switch (p_name)
				{
				case "missilecd": 
					// int.Parse throws a FormatException on non-numeric text, so these two player
					// values must always be valid integers in the XML.
					Shoot_FENRATRA.playerPC = int.Parse(value);
					break;
				case "counttime":
					Shoot_FENRATRA.playercountTime = int.Parse(value);
					break;
				}              
				return true;
				}
				switch (p_name)
				{
				// For AI records "missilecd" is matched but nothing is stored. Each other value
				// uses TryParse, which writes 0 into the AI field when the text does not parse.
				case "missilecd":
				break;
				case "initpos": int.TryParse(value, out shootAI.initPos);
					break;
				case "track": int.TryParse(value, out shootAI.trackIndex);
					break;
				case "energy" : int.TryParse(value, out shootAI.energy);
					break;
				case "min" : int.TryParse(value, out shootAI.disMin);
					break;
				case "max" : int.TryParse(value, out shootAI.disMax);
					break;
				case "lanefre": int.TryParse(value, out shootAI.laneFre);
					break;
				case "raceadd": int.TryParse(value, out shootAI.raceAdd);
					break;
				} 

			return true;
		}

		/// <summary>
		/// Picks which magnet profile the children describe and passes it down as user data.
		/// Unknown child names return before any traversal.
		/// </summary>
		private static bool P_Load_CoinMagnet(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			switch (p_name)
			{
				case "superBlackCat" : p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Magnet), CarCollision_FENRATRA.CoinMagnetType.SuperBlackCat); break;
				case "other" : p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Magnet), CarCollision_FENRATRA.CoinMagnetType.Other); break;
				default:return true;
			}
			return true;                  
		}

		/// <summary>
		/// Writes a pair of int radius fields on CarCollision_FENRATRA chosen by the magnet type.
		/// "grop" sets one pair and "alone" sets the other, and the SuperBlackCat and Other
		/// profiles each have their own fields.
		/// </summary>
		private static bool P_Load_Magnet(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
		{
			CarCollision_FENRATRA.CoinMagnetType type = CarCollision_FENRATRA.CoinMagnetType.Unknow;
			// The boxed enum from P_Load_CoinMagnet is unboxed as its underlying int and converted
			// back. The CLR allows this unboxing for an enum whose underlying type is int.
			type = (CarCollision_FENRATRA.CoinMagnetType)((int)p_ud);
			string value = p_xn.text(); 

			switch (p_name)
			{
				// Profiles other than SuperBlackCat and Other fall through both inner switches
				// without writing anything.
				case "grop" :
					switch(type){
						case CarCollision_FENRATRA.CoinMagnetType.SuperBlackCat :int.TryParse(value, out CarCollision_FENRATRA.coinGropExtraRadius);
							break;
						case CarCollision_FENRATRA.CoinMagnetType.Other :int.TryParse(value, out CarCollision_FENRATRA.othercoinGropExtraRadius);
							break;
					}
					break;
				case "alone" : 
					switch(type){
						case CarCollision_FENRATRA.CoinMagnetType.SuperBlackCat :int.TryParse(value, out CarCollision_FENRATRA.coinsExtraRadius);
							break;
						case CarCollision_FENRATRA.CoinMagnetType.Other :int.TryParse(value, out CarCollision_FENRATRA.othercoinsExtraRadius);
							break;
					}
					break;
			}
			return true;
		}

		/// <summary>
		/// Maps each "shootModel" child to a numeric type, creates a fresh ShootAI for the three AI
		/// entries, and then walks the children with that type. Because the object is created
		/// before the walk, P_Load_AI never sees a null target for types 1 to 3.
		/// </summary>
		private static bool P_Load_ShootAI(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {               
				int type;
				switch (p_name)
				{
				case "player": type = 0;
					break;
				case "anear": type = 1; 
						// A new object replaces any earlier one, so values from a previous load or
						// a repeated element are dropped instead of merged.
						Shoot_FENRATRA.oneEar = new Shoot_FENRATRA.ShootAI();
					break;
				case "bearboos": type = 2;
						Shoot_FENRATRA.bearBoos = new Shoot_FENRATRA.ShootAI();
					break;
				case "apedoctor": 
						Shoot_FENRATRA.apeDoctor = new Shoot_FENRATRA.ShootAI();
						type = 3;
					break;
				default:return true;

				}
			// The int is boxed into p_ud, and P_Load_AI unboxes it back.
			p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_AI), type);
			return true;
		}

		/// <summary>
		/// Two int values read from "free" and "story" under "unlock". A malformed value becomes 0.
		/// </summary>
		public class Unlock
		{
			public static int Story;
			public static int Free;
		}
		private static bool P_Load_Unlock(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "free": int.TryParse(value, out Unlock.Free); break;
				case "story": int.TryParse(value, out Unlock.Story); break;
			}
			return true;
		}
		
		
		/// <summary>
		/// Screen-fade tuning read from "fade" under "fx".
		/// </summary>
		public class FX			
		{
			public class Fade
			{
				public static float Max;
				public static float Speed;
			}
		}
		/// <summary>
		/// Both values are invariant-culture floats. If the text fails to parse, the field becomes
		/// 0.
		/// </summary>
		private static bool P_Load_FX_Fade(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "max": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out FX.Fade.Max); break;
				case "speed": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out FX.Fade.Speed); break;
			}
			return true;
		}
		private static bool P_Load_FX(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "fade": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_FX_Fade)); break;
			}
			return true;
		}
		
		/// <summary>
		/// UI_Cfg itself is not declared in this class, and this handler and the ones below only
		/// assign its static fields.
		/// </summary>
		private static bool P_Load_UI_Switch(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "speed": UI_Cfg.Switch.Speed = Xml_QUALARA.parseText_Float(p_xn); break;
			}
			return true;
		}
		private static bool P_Load_UI_PointWarning(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "interval": UI_Cfg.PointWarning.Interval = Xml_QUALARA.parseText_Float(p_xn); break;
			}
			return true;
		}
		private static bool P_Load_UI_Gift(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "speed": UI_Cfg.Gift.Speed = Xml_QUALARA.parseText_Float(p_xn); break;
			}
			return true;
		}
		/// <summary>
		/// Handles the "enlarge" children under "buy". It mirrors the shrink handler below, which
		/// has the same three keys: speed, limit and wait.
		/// </summary>
		private static bool P_Load_UI_Buy_Enarge(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "speed": UI_Cfg.Buy.Enlarge.Speed = Xml_QUALARA.parseText_Float(p_xn); break;
				case "limit": UI_Cfg.Buy.Enlarge.Limit = Xml_QUALARA.parseText_Float(p_xn); break;
				case "wait": UI_Cfg.Buy.Enlarge.Wait = Xml_QUALARA.parseText_Float(p_xn); break;
			}
			return true;
		}
		private static bool P_Load_UI_Buy_Shrink(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "speed": UI_Cfg.Buy.Shrink.Speed = Xml_QUALARA.parseText_Float(p_xn); break;
				case "limit": UI_Cfg.Buy.Shrink.Limit = Xml_QUALARA.parseText_Float(p_xn); break;
				case "wait": UI_Cfg.Buy.Shrink.Wait = Xml_QUALARA.parseText_Float(p_xn); break;
			}
			return true;
		}
		private static bool P_Load_UI_Buy(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "enlarge": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_UI_Buy_Enarge)); break;
				case "shrink": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_UI_Buy_Shrink)); break;
			}
			return true;
		}
		/// <summary>
		/// For "scale", it also builds a uniform Vector3 from the same number, so readers can use
		/// either form. Example: scale 1.2 gives Scale_V3 (1.2, 1.2, 1.2).
		/// </summary>
		private static bool P_Load_UI_Button(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "scale":
					float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out UI_Cfg.Button.Scale);
					// This is recomputed only when "scale" is read. A later change to Scale made
					// from code outside this handler leaves Scale_V3 stale.
					UI_Cfg.Button.Scale_V3 = new Vector3(UI_Cfg.Button.Scale ,UI_Cfg.Button.Scale , UI_Cfg.Button.Scale);
					break;
				case "speed":
					float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out UI_Cfg.Button.Speed );
					break;
			}
			return true;
		}
		/// <summary>
		/// Routes the five UI sub-sections. Each handler writes into UI_Cfg.
		/// </summary>
		private static bool P_Load_UI(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "switch": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_UI_Switch)); break;
				case "gift": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_UI_Gift)); break;
				case "point-warning": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_UI_PointWarning)); break;
				case "buy": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_UI_Buy)); break;
				case "button": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_UI_Button)); break;
			}
			return true;
		}
		
		/// <summary>
		/// Achieve debug counts are multiplied while loading. The multiplier is read from fields
		/// that earlier sibling elements may already have set, so "enable" and "multiply" must come
		/// before the counts in the XML for scaling to apply.
		/// </summary>
		private static bool P_Load_Debug_Achieve(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			int multiply = 1;
			string value = p_xn.text();
			// Example: enable 1, multiply 10, then win 3 gives Win = 30. If "win" came before
			// "enable", it would be stored as 3. If enable is set but "multiply" is absent,
			// Multiply is still 0 and every later count becomes 0.
			if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
				multiply = GameCfg_FENRATRA.Debug_Cfg.Achieve.Multiply;
			// Parsed for every child, including "enable" and "skip-load", which read value through
			// TryParse instead.
			int m = Xml_QUALARA.parseText_Int(p_xn);
			switch (p_name) {
				case "enable":
					int.TryParse(value,out Debug_Cfg.Achieve.Enable);
					break;
				case "skip-load":
					int.TryParse(value,out Debug_Cfg.Achieve.SkipLoad);
					break;
				case "multiply":
					// The stored multiplier is raw: it is never multiplied by itself.
					Debug_Cfg.Achieve.Multiply = m;
					break;
				case "win":
					Debug_Cfg.Achieve.Win = m * multiply;
					break;
				case "win_speed-race":
					Debug_Cfg.Achieve.Win_SpeedRace = m * multiply;
					break;
				case "win_knockout":
					Debug_Cfg.Achieve.Win_Knockout = m * multiply;
					break;
				case "win_time-attack":
					Debug_Cfg.Achieve.Win_TimeAttack = m * multiply;
					break;
				case "collect-bonus_gold":
					Debug_Cfg.Achieve.CollectBonus_Gold = m * multiply;
					break;
				case "gold-spend":
					Debug_Cfg.Achieve.GoldSpend = m * multiply;
					break;
				case "diamond-spend":
					Debug_Cfg.Achieve.DiamondSpend = m * multiply;
					break;
				case "count-usable":
					Debug_Cfg.Achieve.CountUsable = m * multiply;
					break;
				case "skill-full":
					Debug_Cfg.Achieve.SkillFull = m * multiply;
					break;
				case "collect-bonus_random":
					Debug_Cfg.Achieve.CollectBonus_Random = m * multiply;
					break;
				case "item-used_boost":
					Debug_Cfg.Achieve.ItemUsed_Boost = m * multiply;
					break;
				case "item-used_stealth":
					Debug_Cfg.Achieve.ItemUsed_Stealth = m * multiply;
					break;
				case "item-used_missile":
					Debug_Cfg.Achieve.ItemUsed_Missile = m * multiply;
					break;
				case "item-used_shield":
					Debug_Cfg.Achieve.ItemUsed_Shield = m * multiply;
					break;
			}
			return true;
		}
		/// <summary>
		/// Every mission debug value is stored raw, and Multiply is only recorded. The element
		/// names mirror Debug_Cfg.Mission field for field.
		/// </summary>
		private static bool P_Load_Debug_Mission(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "enable":
					int.TryParse(value,out Debug_Cfg.Mission.Enable);
					break;
				case "skip-load":
					int.TryParse(value,out Debug_Cfg.Mission.SkipLoad);
					break;
				// Uses the library int parser, unlike the TryParse calls around it.
				case "multiply":
					Debug_Cfg.Mission.Multiply = Xml_QUALARA.parseText_Int(p_xn);
					break;
				case "gold-spend":
					int.TryParse(value,out Debug_Cfg.Mission.GoldSpend);
					break;
				case "collect-bonus_gold":
					int.TryParse(value,out Debug_Cfg.Mission.CollectBonus_Gold);
					break;
				case "play-times":
					int.TryParse(value,out Debug_Cfg.Mission.PlayTimes);
					break;
				case "win":
					int.TryParse(value,out Debug_Cfg.Mission.Win);
					break;
				case "win_speed-race":
					int.TryParse(value,out Debug_Cfg.Mission.Win_SpeedRace);
					break;
				case "win_knockout":
					int.TryParse(value,out Debug_Cfg.Mission.Win_Knockout);
					break;
				case "win_time-attack":
					int.TryParse(value,out Debug_Cfg.Mission.Win_TimeAttack);
					break;
				case "item-buy":
					int.TryParse(value,out Debug_Cfg.Mission.ItemBuy);
					break;
				case "item-cost":
					int.TryParse(value,out Debug_Cfg.Mission.ItemCost);
					break;
				case "play-times_free":
					int.TryParse(value,out Debug_Cfg.Mission.PlayTimes_Free);
					break;
				case "play-times_speed-race":
					int.TryParse(value,out Debug_Cfg.Mission.PlayTimes_SpeedRace);
					break;
				case "play-times_time-attack":
					int.TryParse(value,out Debug_Cfg.Mission.PlayTimes_TimeAttack);
					break;
				case "play-times_knockout":
					int.TryParse(value,out Debug_Cfg.Mission.PlayTimes_Knockout);
					break;
				case "item-buy_boost":
					int.TryParse(value,out Debug_Cfg.Mission.ItemBuy_Boost);
					break;
				case "item-buy_stealth":
					int.TryParse(value,out Debug_Cfg.Mission.ItemBuy_Stealth);
					break;
				case "item-buy_missile":
					int.TryParse(value,out Debug_Cfg.Mission.ItemBuy_Missile);
					break;
				case "item-buy_shield":
					int.TryParse(value,out Debug_Cfg.Mission.ItemBuy_Shield);
					break;
				case "item-used_boost":
					int.TryParse(value,out Debug_Cfg.Mission.ItemUsed_Boost);
					break;
				case "item-used_stealth":
					int.TryParse(value,out Debug_Cfg.Mission.ItemUsed_Stealth);
					break;
				case "item-used_missile":
					int.TryParse(value,out Debug_Cfg.Mission.ItemUsed_Missile);
					break;
				case "item-used_shield":
					int.TryParse(value,out Debug_Cfg.Mission.ItemUsed_Shield);
					break;
				case "all-other":
					int.TryParse(value,out Debug_Cfg.Mission.AllOther);
					break;
			}
			return true;
		}
		/// <summary>
		/// Reads the preset used to jump past the menus. "car", "arena" and "rule" are plain
		/// integers.
		/// </summary>
		private static bool P_Load_Debug_SkipMenu(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "enable":
					int.TryParse(value,out Debug_Cfg.SkipMenu.Enable);
					break;
				case "type":
					// Only "free" is recognised. Any other text leaves Type unchanged, and the
					// same holds for Mode, where only "time-attack" is recognised.
					switch (value) {
						case "free":
							Debug_Cfg.SkipMenu.Type = Game_FENRATRA.PlayType.Free;
							break;
					}
					break;
				case "mode":
					switch (value) {
						case "time-attack":
							Debug_Cfg.SkipMenu.Mode = Game_FENRATRA.PlayMode.TimeAttack;
							break;
					}
					break;
				case "car":
					int.TryParse(value,out Debug_Cfg.SkipMenu.Car);
					break;
				case "arena":
					int.TryParse(value,out Debug_Cfg.SkipMenu.Arena);
					break;
				case "rule":
					int.TryParse(value,out Debug_Cfg.SkipMenu.Rule);
					break;
			}
			return true;
		}
		private static bool P_Load_Debug_FPS(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "disp":
					int.TryParse(value,out Debug_Cfg.FPS.Disp);
					break;
			}
			return true;
		}
		/// <summary>
		/// Routes the debug sub-sections. "usable" is a leaf, and its text becomes
		/// Debug_Cfg.Ary_Usable in one step.
		/// </summary>
		private static bool P_Load_Debug(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "achieve": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Debug_Achieve)); break;
				case "mission": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Debug_Mission)); break;
				case "fps": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Debug_FPS)); break;
				case "skip-menu": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Debug_SkipMenu)); break;
				case "usable": Debug_Cfg.Ary_Usable = String_QUALARA.toArray_Int(p_xn.text()); break;
			}
			return true;
		}
		
		/// <summary>
		/// DefaultType is stored by P_Load_Input, which also drives a game-side flag from it. The
		/// VirtualButton speed comes from a nested element.
		/// </summary>
		public class Input_Cfg
		{
			public static int DefaultType;
			
			public class VirtualButton
			{
				public static float Speed;
			}
		}
		/// <summary>
		/// Handles the children of "virtual-button". Only "speed" is read, as an invariant-culture
		/// float.
		/// </summary>
		private static bool P_Load_Input_VirtualButton(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "speed":
					float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out GameCfg_FENRATRA.Input_Cfg.VirtualButton.Speed);
					break;
			}
			return true;
		}
		
		/// <summary>
		/// Per-item values read from "value" under "item". Each is an int parsed by the library
		/// helper.
		/// </summary>
		public class Item_Cfg {
			public class Value
			{
				public static int Boost;
				public static int Missile;
				public static int Shield;
				public static int Stealth;
			}
		}
		private static bool P_Load_Item_Value(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "boost" : Item_Cfg.Value.Boost = Xml_QUALARA.parseText_Int(p_xn); break;
				case "missile" : Item_Cfg.Value.Missile = Xml_QUALARA.parseText_Int(p_xn); break;
				case "shield": Item_Cfg.Value.Shield = Xml_QUALARA.parseText_Int(p_xn); break;
				case "stealth" : Item_Cfg.Value.Stealth = Xml_QUALARA.parseText_Int(p_xn); break;
			}
			return true;
		}
		private static bool P_Load_Item(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "value" : p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Item_Value)); break;
			}
			return true;
		}

		/// <summary>
		/// Handles the "input" section. "default-type" both stores the number and updates
		/// UIEV_Game.useVirtualButton at load time, so the XML order of sections does not affect
		/// it.
		/// </summary>
		private static bool P_Load_Input(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "default-type":
					int.TryParse(p_xn.text(),out Input_Cfg.DefaultType);
					// The flag is true when the configured default differs from
					// UIEV_Setup.mUseVirtualBut. Example: mUseVirtualBut 1 and default-type 0
					// gives true.
					UIEV_Game.useVirtualButton = (UIEV_Setup.mUseVirtualBut != Input_Cfg.DefaultType);
					break;
				case "virtual-button": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Input_VirtualButton)); break;
			}
			return true;
		}

		
		/// <summary>
		/// Match rule timings: the knockout stage times plus a delay for back acceleration.
		/// </summary>
		public class Rule
		{
			public class Knockout
			{
				/// <summary>
				/// Six fixed slots filled by "time_0" to "time_5". A missing element leaves its
				/// slot at 0, and there is no element for any index beyond 5.
				/// </summary>
				public static float[] Ary_Time = new float[6];
				public static float ShowLast;
				public static float TipTime;
			}
			
			public class BackAccel
			{
				public static float Delay;
			}
		}
		private static bool P_Load_Rule_BackAccel(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "delay": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Rule.BackAccel.Delay); break;
			}
			return true;
		}
		/// <summary>
		/// Each "time_N" writes straight into array slot N. The "tip-limit" element fills TipTime.
		/// </summary>
		private static bool P_Load_Rule_Knockout(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "time_0": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Rule.Knockout.Ary_Time[0]); break;
				case "time_1": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Rule.Knockout.Ary_Time[1]); break;
				case "time_2": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Rule.Knockout.Ary_Time[2]); break;
				case "time_3": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Rule.Knockout.Ary_Time[3]); break;
				case "time_4": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Rule.Knockout.Ary_Time[4]); break;
				case "time_5": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Rule.Knockout.Ary_Time[5]); break;
				case "show-last": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Rule.Knockout.ShowLast); break;
				case "tip-limit": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Rule.Knockout.TipTime); break;
			}
			return true;
		}
        private static bool P_Load_Rule(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "knockout": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Rule_Knockout)); break;
				case "back-accel": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Rule_BackAccel)); break;
			}
			return true;
		}
		
        /// <summary>
        /// Delays for the result screen, read from "win" and "fail" under "result". Each pair is a
        /// begin delay and an end delay.
        /// </summary>
        public class Result
        {
			public class Win
			{
				public static float Delay_Begin;
				public static float Delay_End;
			}
			
			public class Fail
			{
				public static float Delay_Begin;
				public static float Delay_End;
			}
		}
		/// <summary>
		/// Handles the children of "win" and writes the Win delays. The fail handler below does the
		/// same for Fail.
		/// </summary>
		private static bool P_Load_Result_Win(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "delay_begin": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Result.Win.Delay_Begin); break;
				case "delay_end": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Result.Win.Delay_End); break;
			}
			return true;
		}
		private static bool P_Load_Result_Fail(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "delay_begin": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Result.Fail.Delay_Begin); break;
				case "delay_end": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Result.Fail.Delay_End); break;
			}
			return true;
		}
        private static bool P_Load_Result(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "win": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Result_Win)); break;
				case "fail": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Result_Fail)); break;
			}
			return true;
		}
		
        /// <summary>
        /// Message timings read from the "message" section by P_Load_Messge.
        /// </summary>
        public class Message
        {
			public static float MinDispTime;
			public static float AutoCloseTime;
		}
		private static bool P_Load_Messge(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
				case "min-disp-time": Message.MinDispTime = Xml_QUALARA.parseText_Float(p_xn); break;
				case "auto-close-time": Message.AutoCloseTime = Xml_QUALARA.parseText_Float(p_xn); break;
			}
			return true;
		}
		
        /// <summary>
        /// Missile tuning read from the "missile" section. Each field is an invariant-culture
        /// float, or 0 when the text does not parse.
        /// </summary>
        public class Missile
        {
			public static float Speed;
			public static float Life;
			public static float CD;
		}
		private static bool P_Load_Missile(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "speed": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Missile.Speed); break;
				case "life": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Missile.Life); break;
				case "cd": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Missile.CD); break;
			}
			return true;
		}

		/// <summary>
		/// One refresh interval, read from "refresh-time" under "mission".
		/// </summary>
		public class Mission
		{
			public static float RefreshTime;
		}
		private static bool P_Load_Mission(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "refresh-time": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Mission.RefreshTime); break;
			}
			return true;
		}
		
		/// <summary>
		/// Filled by the inline "gifts" case in P_Load. The array keeps XML order, and Dict indexes
		/// the same objects by ID.
		/// </summary>
		public class Gifts
		{
			public static MessageData_FENRATRA[] Ary_Gift;
			public static Dictionary<int, MessageData_FENRATRA> Dict;
			
			/// <summary>
			/// Returns null for unknown ids. Dict is null until a "gifts" section has been loaded,
			/// so calling Find before that throws.
			/// </summary>
			public static MessageData_FENRATRA Find(int p_id) {
				if (Dict.ContainsKey(p_id))
					return Dict[p_id];
				return null;
			}
		}
		
		/// <summary>
		/// Car handling values read from the flat "car" section. Most are floats, while the
		/// wheel-static and unusable lists are string arrays.
		/// </summary>
		public class Car
		{
			public static float Boost_Add;
			public static float Boost_Time;
			public static float Dash_Time;
			public static float DashSkid_Time;
			public static float Invincible;
			public static float MissileInvincible;
			public static float Restore;
			public static float Shield;
			public static float Slope_Max;
            /// <summary>
            /// Filled from the "slope_max" element. The scalar Slope_Max is not set by this loader.
            /// </summary>
            public static float[] Slope_Maxs;
			public static float Slope_RecoveryRatio;
            public static float Slope_TurnMinSpeed;
			public static float Slope_TurnTime;
			public static float Slope_PlayerTurnTime;
			public static float Slope_SelfTurnTime;          
			public static float Slope_SelfTurnSpeedRatio;
			public static float Slope_TurnAngle;
			public static float Slope_Speed;
			public static float Speed_Lowest;
			public static float Stealth;
			public static float Steer;
			public static float WheelSpeed;
			public static float Speed_UI;
			public static string[] Ary_WheelStatic;
			public static string[] Ary_Unusable;
			public static int ImpactControl;
			public static float ImpactDist;
			public static float ImpactSpeed;
			public static int Skid;
			
		}
		/// <summary>
		/// Handles the children of "car". Each element name maps to one field here, except
		/// "blackcatIsOn", which writes a flag on UIEV_Lottery.
		/// </summary>
		private static bool P_Load_Car(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			string value = p_xn.text();
			switch (p_name) {
				case "boost_add": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Boost_Add); break;
				case "boost_time": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Boost_Time); break;
				case "dash_time": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Dash_Time); break;
				case "dashskid_time": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.DashSkid_Time); break;
				case "invincible": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Invincible); break;
				case "missileinvincible": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.MissileInvincible); break;
				case "restore": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Restore); break;
				case "shield": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Shield); break;
				// The "slope_max" text is split into a float array. Its length follows the text,
				// and the array stays null if the element is missing.
				case "slope_max": Car.Slope_Maxs = String_QUALARA.toArray_Float(value); break;
				// The element name is spelled "slope_recoveyration", and the XML must use that
				// exact spelling.
				case "slope_recoveyration": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Slope_RecoveryRatio); break;
				case "slope_turnminspeed": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Slope_TurnMinSpeed); break;
				case "slope_turntime": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Slope_TurnTime); break;
				case "slope_playerturntime": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Slope_PlayerTurnTime); break;
				case "slope_selfturntime": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Slope_SelfTurnTime); break;
				case "slope_selfturnspeedratio": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Slope_SelfTurnSpeedRatio); break;
				case "slope_turnangle": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Slope_TurnAngle); break;
				case "slope_speed": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Slope_Speed); break;
				case "speed_lowest": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Speed_Lowest); break;
				case "stealth": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Stealth); break;
				case "steer": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Steer); break;
				// These three values use the library parsers instead of TryParse.
				case "impact-control": Car.ImpactControl = Xml_QUALARA.parseText_Int(p_xn); break;
				case "impact-dist": Car.ImpactDist = Xml_QUALARA.parseText_Float(p_xn); break;
				case "impact-speed": Car.ImpactSpeed = Xml_QUALARA.parseText_Float(p_xn); break;
				case "skid": int.TryParse(value,out Car.Skid); break;
				case "wheel_speed": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.WheelSpeed); break;
				case "speed_ui": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,out Car.Speed_UI); break;
				// Comma-style lists are split by the library's String_QUALARA.toArray into string
				// arrays.
				case "wheel_static": Car.Ary_WheelStatic = String_QUALARA.toArray(value); break;
				case "unusable": Car.Ary_Unusable = String_QUALARA.toArray(value); break;
				case "blackcatIsOn": int.TryParse(value,out UIEV_Lottery.isOnBlack2); break;
			}
			return true;
		}
		/// <summary>
		/// Character positions keyed by element name, filled by P_Load_Chara. The dictionary lives
		/// for the whole run and is never cleared, so the first position loaded for an id stays
		/// even if Load runs again.
		/// </summary>
		public class Chara
		{
			
			private static Dictionary<string, Vector3> m_Dict_Position = new Dictionary<string, Vector3>();
			/// <summary>
			/// Duplicate ids are ignored rather than overwritten, so the first occurrence in the
			/// XML wins.
			/// </summary>
			public static void Add(string p_id, Vector3 p_pos) {
				if (m_Dict_Position.ContainsKey(p_id))
					return;
				
				m_Dict_Position.Add(p_id, p_pos);
			}
			/// <summary>
			/// Follows the TryGetValue pattern: it returns false with Vector3.zero when the id is
			/// unknown, and true with the stored position otherwise.
			/// </summary>
			public static bool Apply(string p_id, out Vector3 p_pos) {
				if (!m_Dict_Position.ContainsKey(p_id)) {
					p_pos = Vector3.zero;
					return false;
				}
				p_pos = m_Dict_Position[p_id];
				return true;
			}
		}
        /// <summary>
        /// The same store and lookup rules as Chara, filled by P_Load_CharaDisc. Its positions have
        /// z = 0 because only two numbers are read.
        /// </summary>
        public class CharaDisc
		{
			
			private static Dictionary<string, Vector3> m_Dict_Position = new Dictionary<string, Vector3>();
			public static void Add(string p_id, Vector3 p_pos) {
				if (m_Dict_Position.ContainsKey(p_id))
					return;
				
				m_Dict_Position.Add(p_id, p_pos);
			}
			public static bool Apply(string p_id, out Vector3 p_pos) {
				if (!m_Dict_Position.ContainsKey(p_id)) {
					p_pos = Vector3.zero;
					return false;
				}
				p_pos = m_Dict_Position[p_id];
				return true;
			}
		}
		/// <summary>
		/// Edge collision tuning. Bounce.Top is stored already divided by 3.6 when loaded.
		/// </summary>
		public class Collis
		{
			public class Edge
			{
				public static float Deceler;
				public static float Lowest;
				public class Bounce
				{
					public static float Distance;
					public static float Min;
					public static float Speed;
					public static float Top;
				}
			}
		}

		/// <summary>
		/// NPC settings from the "npc" section. Ary_Mode has eight flags that are rebuilt as a
		/// whole from the "mode" list.
		/// </summary>
		public class Npc
		{
			public class Config
			{
				public static int AI_Hit;
				public static bool[] Ary_Mode = new bool[8];
				public static int Model_Min;
				public static int Model_Max;
				public static float Speed;
			}
			public class Generate
			{
				public static float Evade;
				public static float Avoid;
			}
			public class Rising
			{
				public static int Fall;
				public static int Hide;
				public static float Speed;
				public static float Top;
			}
		}

		/// <summary>
		/// Skid tuning. The array fields (Terms, Slopes, MaxTurns) are what the loader fills, and
		/// the scalar Term and Slope under Begin and MaxTurn under Steer are not assigned here.
		/// </summary>
		public class Skid
		{
			
			public class Begin
			{
				public static float Term;
				public static float[] Terms;
				public static float Slope;
				public static float[] Slopes;
				public class Steer
				{
					public static float MinTurn;
					public static float MinSpeed;
					public static float MaxTurn;
					public static float[] MaxTurns;
					public static float MaxSpeed;
					public static float Speed;
				}
				public class Offset
				{
					public static float Distance;
					public static float Speed;
				}
			}
			
			public class End
			{
				public static float Term;
				public class Steer
				{
					public static float Speed;
				}
			}
		}
		/// <summary>
		/// Maps each stage name to its slot in Ready.CD, creates a new CountDown there, and walks
		/// its children with the slot index as user data. The new object must exist before the
		/// walk, because the child handlers index straight into Ready.CD.
		/// </summary>
		private static bool P_Load_Ready(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			int index;
			switch (p_name) {
				case "tip": index = 4; break;
				case "cd_3": index = 3; break;
				case "cd_2": index = 2; break;
				case "cd_1": index = 1; break;
				case "go": index = 0; break;
				default: return true;
			}
			// Replaces any earlier entry, so a stage listed twice keeps only the values from its
			// last element.
			Ready.CD[index] = new Ready.CountDown();
			p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Ready_Countdown), index);
			return true;
		}
        /// <summary>
        /// Parses a float list from the node text. The array allocated first is discarded, so the
        /// result's length is whatever the text holds, and it is used for both "height" and
        /// "rotates".
        /// </summary>
        private static float[] HeightToList(iXmlNode_QUALARA p_xn){
            var v = new float[8];
            v = String_QUALARA.toArray_Float(p_xn.text());
            return v;
        }
		/// <summary>
		/// p_ud is the same slot index P_Load_Ready used, so these writes land in the camera of the
		/// CountDown created for that stage.
		/// </summary>
		private static bool P_Load_Ready_Countdown_Camera(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			int type = (int)p_ud;
			Ready.CountDown countDown = Ready.CD[type];

			switch (p_name) {
				case "begin": countDown.Cam.Begin = Xml_QUALARA.parseText_Float(p_xn); break;
				case "end": countDown.Cam.End = Xml_QUALARA.parseText_Float(p_xn); break;
				case "speed": countDown.Cam.Speed = Xml_QUALARA.parseText_Float(p_xn); break;
				// "height" fills the Heights array. The single Height field is not written by this
				// loader.
				case "height": countDown.Cam.Heights = HeightToList(p_xn); break;
				case "rotates": countDown.Cam.Rotates = HeightToList(p_xn); break;
				case "distance": countDown.Cam.Distance = Xml_QUALARA.parseText_Float(p_xn); break;
				case "angle": countDown.Cam.Angle = Xml_QUALARA.parseText_Float(p_xn); break;
			}
			return true;
		}
		/// <summary>
		/// Handles the children of one stage: "time", "target" and the nested "camera" block, which
		/// gets the stage index passed on.
		/// </summary>
		private static bool P_Load_Ready_Countdown(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			int type = (int)p_ud;
			Ready.CountDown countDown = Ready.CD[type];
			
			switch (p_name) {
				case "time":
					countDown.Time = Xml_QUALARA.parseText_Float(p_xn);
					break;
                case "target":
					int.TryParse(p_xn.text(), out countDown.Target);
                    break;
				case "camera":
					p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Ready_Countdown_Camera), type);
					break;
			}
			return true;
		}
        /// <summary>
        /// p_ud is the bonus list of the gift currently being parsed. Each "bonus" child adds one
        /// entry holding a count from its text and a type from its "type" attribute.
        /// </summary>
        private static bool P_Load_Gifts_Gift(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
            List<MessageBonus_FENRATRA> listBonus = (List<MessageBonus_FENRATRA>)p_ud;

            switch (p_name) {
                case "bonus" :
                    MessageBonus_FENRATRA bonus = new MessageBonus_FENRATRA();
                    bonus.Count = Xml_QUALARA.parseText_Int(p_xn);
                    // Enum.Parse with ignoreCase true accepts "gold" or "GOLD" for a member named
                    // Gold. An unknown name throws an ArgumentException and stops the load.
                    bonus.Type = (MessageBonusType_FENRATRA)System.Enum.Parse(typeof(MessageBonusType_FENRATRA), p_xn.attr("type"), true);
                    listBonus.Add(bonus);
                    break;
            }
            return true;
        }
        /// <summary>
        /// Called once per child of "gifts" with the shared gift list. A fresh bonus list is made
        /// on every call, so each gift gets its own array.
        /// </summary>
        private static bool P_Load_Gifts(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
            List<MessageData_FENRATRA> listGift = (List<MessageData_FENRATRA>)p_ud;
            List<MessageBonus_FENRATRA> listBonus = new List<MessageBonus_FENRATRA>();

            switch (p_name) {
                case "gift" :
                    MessageData_FENRATRA gift = new MessageData_FENRATRA();
                    // A non-numeric or missing id becomes 0.
                    int.TryParse(p_xn.attr("id"),out gift.ID);
                    gift.Tip = p_xn.attr_Int("tip");

                    string strDescrip = p_xn.attr("descrip");
                    int valDescrip;
                    int.TryParse(strDescrip, out valDescrip);
                    // The descrip attribute is read as an integer and cast straight to the enum
                    // without a range check. Unparseable text gives value 0.
                    gift.Descrip = (MessageDescrip_FENRATRA)valDescrip;
                    
                    // The gift is added before its bonuses are read. The same object then gets
                    // Ary_Bonus below, so the list entry ends up complete.
                    listGift.Add(gift);

                    // The gift's own list is passed down as user data, and P_Load_Gifts_Gift
                    // appends to it.
                    p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Gifts_Gift), listBonus);
                    gift.Ary_Bonus = listBonus.ToArray();
                    break;
            }
            return true;
        }
		/// <summary>
		/// Routes the three NPC sub-sections, each to its own handler with no user data.
		/// </summary>
		private static bool P_Load_Npc(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "config": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Npc_Config)); break;
			case "generate": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Npc_Generate)); break;
			case "rising": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Npc_Rising)); break;
			}
			return true;
		}
		
		/// <summary>
		/// "mode" turns a list of indexes into the eight Ary_Mode flags. The other keys are scalars
		/// parsed by this file's helpers.
		/// </summary>
		private static bool P_Load_Npc_Config(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "ai-hit": Npc.Config.AI_Hit = P_parseText_Int(p_xn);break;
			case "mode":
				int i, val;
				int[] ary = String_QUALARA.toArray_Int(p_xn.text());
				// Every flag is cleared first, so only the indexes in the latest "mode" element
				// are enabled.
				for (i = 0; i < Npc.Config.Ary_Mode.Length; ++i) {
					Npc.Config.Ary_Mode[i] = false;
				}
				// Out-of-range indexes are skipped. Example: a list of 0, 3 and 9 enables flags 0
				// and 3 and ignores 9, because only indexes 0 to 7 exist.
				for (i = 0; i < ary.Length; ++i) {
					val = ary[i];
					if (val < 0 || val >= Npc.Config.Ary_Mode.Length)
						continue;
					Npc.Config.Ary_Mode[val] = true;
				}
				break;
			case "model-min": Npc.Config.Model_Min = P_parseText_Int(p_xn);break;
			case "model-max": Npc.Config.Model_Max = P_parseText_Int(p_xn);break;
			case "speed": Npc.Config.Speed = P_parseText_Float(p_xn);break;
			}
            return true;
        }

        private static bool P_Load_Npc_Generate(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "avoid": Npc.Generate.Avoid = P_parseText_Float(p_xn);break;
			case "evade": Npc.Generate.Evade = P_parseText_Float(p_xn);break;
			}
            return true;
        }

		private static bool P_Load_Npc_Rising(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "fall": Npc.Rising.Fall = P_parseText_Int(p_xn);break;
			case "hide": Npc.Rising.Hide = P_parseText_Int(p_xn);break;
			case "speed": Npc.Rising.Speed = P_parseText_Float(p_xn);break;
			case "top": Npc.Rising.Top = P_parseText_Float(p_xn);break;
			}
            return true;
        }
        /// <summary>
        /// "bounce" nests one level deeper, and the other keys are floats stored directly.
        /// </summary>
        private static bool P_Load_Collision_Edge(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "deceler": Collis.Edge.Deceler = P_parseText_Float(p_xn);break;
			case "lowest": Collis.Edge.Lowest = P_parseText_Float(p_xn);break;
			case "bounce": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Collision_Edge_Bounce)); break;
			}
            return true;
        }
        private static bool P_Load_Collision_Edge_Bounce(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "distance": Collis.Edge.Bounce.Distance = P_parseText_Float(p_xn);break;
			case "min": Collis.Edge.Bounce.Min = P_parseText_Float(p_xn);break;
			case "speed": Collis.Edge.Bounce.Speed = P_parseText_Float(p_xn);break;
			// The configured number is divided by 3.6 before it is stored. Example: 36 in the XML
			// gives Top = 10.
			case "top": Collis.Edge.Bounce.Top = P_parseText_Float(p_xn) / 3.6f;break;
			}
            return true;
        }
		private static bool P_Load_Collision(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
                case "edge": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Collision_Edge)); break;
			}
			return true;
		}
		/// <summary>
		/// Handles the children of "steer" under "begin". "max_turn" is a list parsed into
		/// MaxTurns, and the other keys are single floats.
		/// </summary>
		private static bool P_Load_Skid_Begin_Steer(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "min_turn": Skid.Begin.Steer.MinTurn = P_parseText_Float(p_xn);break;
			case "min_speed": Skid.Begin.Steer.MinSpeed = P_parseText_Float(p_xn);break;
            case "max_turn": Skid.Begin.Steer.MaxTurns = String_QUALARA.toArray_Float(p_xn.text());break;
			case "max_speed": Skid.Begin.Steer.MaxSpeed = P_parseText_Float(p_xn);break;
			case "speed": Skid.Begin.Steer.Speed = P_parseText_Float(p_xn);break;
			}
			return true;
		}

		private static bool P_Load_Skid_Begin_Offset(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "distance": Skid.Begin.Offset.Distance = P_parseText_Float(p_xn);break;
			case "speed": Skid.Begin.Offset.Speed = P_parseText_Float(p_xn);break;
            }
            return true;
        }

		/// <summary>
		/// "term" and "slope" are parsed as lists into the array fields. "steer" and "offset" nest
		/// further.
		/// </summary>
		private static bool P_Load_Skid_Begin(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "term": Skid.Begin.Terms = String_QUALARA.toArray_Float(p_xn.text());break;
            case "slope": Skid.Begin.Slopes = String_QUALARA.toArray_Float(p_xn.text());break;
			case "steer": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Skid_Begin_Steer)); break;
			case "offset": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Skid_Begin_Offset)); break;
			}
			return true;
		}

		private static bool P_Load_Skid_End_Steer(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "speed": Skid.End.Steer.Speed = P_parseText_Float(p_xn);break;
			}
			return true;
		}

		/// <summary>
		/// End values: one float "term" and a nested "steer" block that has only a speed.
		/// </summary>
		private static bool P_Load_Skid_End(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "term": Skid.End.Term = P_parseText_Float(p_xn);break;
			case "steer": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Skid_End_Steer)); break;
			}
			return true;
		}

        /// <summary>
        /// Splits the skid section into its begin and end halves.
        /// </summary>
        private static bool P_Load_Skid(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "begin": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Skid_Begin)); break;
			case "end": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Skid_End)); break;
			}
            return true;
        }

        /// <summary>
        /// Each child of "chara" is named by a character id and holds at least three numbers.
        /// Shorter lists are ignored, and numbers past the third are dropped.
        /// </summary>
        private static bool P_Load_Chara(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
            float[] v = String_QUALARA.toArray_Float(p_xn.text());
            if (v.Length < 3) return true;

            Vector3 pos = new Vector3(v[0], v[1], v[2]);
            GameCfg_FENRATRA.Chara.Add(p_name, pos);
            return true;
        }
        /// <summary>
        /// Same as P_Load_Chara but with two numbers, which produce a Vector3 with z = 0.
        /// </summary>
        private static bool P_Load_CharaDisc(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
            float[] v = String_QUALARA.toArray_Float(p_xn.text());
            if (v.Length < 2) return true;

            Vector3 pos = new Vector3(v[0], v[1]);
            GameCfg_FENRATRA.CharaDisc.Add(p_name, pos);
            return true;
        }        
        /// <summary>
        /// Each child of "aiattack" holds at least five floats, and shorter lists are skipped
        /// entirely. Names starting with "race" fill aIModel01Dic, and all other names fill
        /// aIModel02Dic. Keys are 1-based positions: the first number goes under key 1.
        /// </summary>
        private static bool P_Load_AIAttack(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
            float[] v = String_QUALARA.toArray_Float(p_xn.text());
            if (v.Length < 5) return true;
            if(p_name.StartsWith("race"))
            {
                for(int i = 0; i < v.Length;i++)
                    {  
                        // Existing keys are kept. If two "race" elements exist, the first supplies
                        // keys 1 to 5, and a longer second list can only add keys beyond that.
                        if(!CarAICtr_FENRATRA.aIModel01Dic.ContainsKey(i+1)){
                            CarAICtr_FENRATRA.aIModel01Dic.Add(i+1,v[i]);
                        }
                    }
            }else{
                for(int j = 0; j < v.Length;j++)
                {
                    if(!CarAICtr_FENRATRA.aIModel02Dic.ContainsKey(j+1)){
                            CarAICtr_FENRATRA.aIModel02Dic.Add(j+1,v[j]);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Fills the Bonus instance's Common and Coin objects through their handlers.
        /// </summary>
        private static bool P_Load_Bonus(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "common": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Bonus_Common)); break;
			case "coin": p_xn.traversalChildren(new D_traversalXmlChildren(P_Load_Bonus_Coin)); break;
			}
			return true;
        }
		
        /// <summary>
        /// "position_y" is stored in Common.Y.
        /// </summary>
        private static bool P_Load_Bonus_Common(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "speed": Bonus.Common.Speed = P_parseText_Float(p_xn);break;
			case "position_y": Bonus.Common.Y = P_parseText_Float(p_xn);break;
            }
            return true;
        }
        /// <summary>
        /// Handles the "coin" children, each read as a float through this file's helper.
        /// </summary>
        private static bool P_Load_Bonus_Coin(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			switch (p_name) {
			case "angle": Bonus.Coin.Angle = P_parseText_Float(p_xn);break;
			case "space": Bonus.Coin.Space = P_parseText_Float(p_xn);break;            
			case "value": Bonus.Coin.Value = P_parseText_Float(p_xn);break;            
            }
            return true;
        }

        /// <summary>
        /// Returns 0 for missing or non-numeric text. Invariant culture means "0.5" parses the same
        /// way on every device locale.
        /// </summary>
        private static float P_parseText_Float(iXmlNode_QUALARA p_xn) {
            float val = 0;
            float.TryParse(p_xn.text(), NumberStyles.Float, CultureInfo.InvariantCulture, out val);
            return val;
        }
        /// <summary>
        /// Returns 0 when the text is not an integer. Unlike the float helper, it parses with the
        /// current culture's default integer rules.
        /// </summary>
        private static int P_parseText_Int(iXmlNode_QUALARA p_xn) {
            int val = 0;
            int.TryParse(p_xn.text(), out val);
            return val;
        }
    }
}
