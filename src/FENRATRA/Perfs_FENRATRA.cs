/*
 * Keeps the player's saved values in three static dictionaries, one each for floats, ints and
 * strings. It persists all three together as one XML string in the PlayerPrefs entry named by
 * ItemName. Getters call Load, which runs P_Load at most once, and return 0 or an empty string for
 * unknown keys. Every setter updates its dictionary and then calls P_Save, which rebuilds the
 * whole XML and stores it immediately. P_Load parses the stored text and routes the float, int and
 * string groups to one loader per type; the Key_ constants name the keys.
 */
using UnityEngine; using System.IO; using System.Collections; using System.Collections.Generic; using System.Text;using PropertyData;using CWF.DataDefine;
using QUALARA;
namespace FENRATRA
{
	public class Perfs_FENRATRA
	{ 
		/// <summary>
		/// Name of the single PlayerPrefs string entry that holds the whole save XML.
		/// </summary>
		public const string ItemName = "dummy";
		
		/// <summary>
		/// Keys are matched separately for each value type, and P_Save also writes each key as an
		/// XML element name.
		/// </summary>
		public const string Key_User_Account_Created 					= "u_a_c";
		 
		// MissionTime. 
		public const string Key_User_MissionTime 					= "u_m-t";
		
		// 已选关卡数据
		public const string Key_User_Data_Selected    				= "u_d_s";
		// 已解锁的免费关卡数据
		public const string Key_User_Data_Unlock_Free				= "u_d_u_f";
		// 已解锁的故事关卡数据 
		public const string Key_User_Data_Unlock_Story				= "u_d_u_s";
		
		// 已获胜的总次数
		public const string Key_User_Data_Win						= "u_d_w";
		public const string Key_User_Data_Win_SpeedRace				= "u_d_w_s";
		public const string Key_User_Data_Win_TimeAttack			= "u_d_w_t";
		public const string Key_User_Data_Win_Knockout				= "u_d_w_k";
		
		// 已收集的总金币数
		public const string Key_User_Data_Collect_Gold				= "u_d_c_g";
		// 已收集的总圆点
		public const string Key_User_Data_Collect_Random			= "u_d_c_r";
		
		public const string Key_User_Data_Diamond    				= "u_d_d"; 

		/// <summary>
		/// There is one key per gold tier 1 to 3 and per jade tier 1 to 4; the jade keys use the
		/// letter d, as Key_User_Data_Diamond does.
		/// </summary>
		public const string Key_User_Data_FirstChargeDouble_Gold_1     = "u_d_fcd_g1"; 
		public const string Key_User_Data_FirstChargeDouble_Gold_2     = "u_d_fcd_g2"; 
		public const string Key_User_Data_FirstChargeDouble_Gold_3     = "u_d_fcd_g3"; 
		public const string Key_User_Data_FirstChargeDouble_Jade_1     = "u_d_fcd_d1"; 
		public const string Key_User_Data_FirstChargeDouble_Jade_2     = "u_d_fcd_d2"; 
		public const string Key_User_Data_FirstChargeDouble_Jade_3     = "u_d_fcd_d3"; 
		public const string Key_User_Data_FirstChargeDouble_Jade_4     = "u_d_fcd_d4"; 
		
		public const string Key_User_Data_Gold     					= "u_d_g"; 
		public const string Key_User_Data_GoldSpend 		   		= "u_d_g-s"; 
		
		/// <summary>
		/// Across the ItemBuy, ItemCost, ItemUsed and Item key groups, the suffixes b, m, s and t
		/// go with Boost, Missile, Shield and Stealth.
		/// </summary>
		public const string Key_User_Data_ItemBuy_Boost				= "u_d_i-b_b";
		public const string Key_User_Data_ItemBuy_Missile			= "u_d_i-b_m";
		public const string Key_User_Data_ItemBuy_Shield			= "u_d_i-b_s";
		public const string Key_User_Data_ItemBuy_Stealth			= "u_d_i-b_t";

		public const string Key_User_Data_ItemCost_Boost			= "u_d_i-c_b";
		public const string Key_User_Data_ItemCost_Missile			= "u_d_i-c_m";
		public const string Key_User_Data_ItemCost_Shield			= "u_d_i-c_s";
		public const string Key_User_Data_ItemCost_Stealth			= "u_d_i-c_t";
		
		public const string Key_User_Data_ItemUsed_Boost			= "u_d_i-u_b";
		public const string Key_User_Data_ItemUsed_Missile			= "u_d_i-u_m";
		public const string Key_User_Data_ItemUsed_Shield			= "u_d_i-u_s";
		public const string Key_User_Data_ItemUsed_Stealth			= "u_d_i-u_t";
		public const string Key_User_Data_JadeSpend 				= "u_d_d-s";  

		public const string Key_User_Data_LoginTime					= "u_d_l-t";

		public const string Key_User_Data_Medal     				= "u_d_m"; 
		
		// 已经游戏的总次数
		public const string Key_User_Data_PlayTimes					= "u_d_p-t";
		public const string Key_User_Data_PlayTimes_Free			= "u_d_p-t_f";
		public const string Key_User_Data_PlayTimes_SpeedRace		= "u_d_p-t_s";
		public const string Key_User_Data_PlayTimes_TimeAttack		= "u_d_p-t_t";
		public const string Key_User_Data_PlayTimes_Knockout		= "u_d_p-t_k";

		/// 已拥有的道具数据
		public const string Key_User_Item_Boost						= "u_d_i_b";
		public const string Key_User_Item_Missile					= "u_d_i_m";
		public const string Key_User_Item_Shield					= "u_d_i_s";
		public const string Key_User_Item_Stealth					= "u_d_i_t";
		
		// Achieve: Flag-Receive
		public const string Key_User_Achieve_Receive 				= "u_d_a_r"; 
		// Achieve: Flag-Remind
		public const string Key_User_Achieve_Remind 				= "u_d_a_h"; 
		// Mission: Flag-Receive
		public const string Key_User_Mission_Receive 				= "u_d_m_r"; 
		// Mission: Flag-Remind
		public const string Key_User_Mission_Remind 				= "u_d_m_h"; 
		// Mission: Datatime-Refresh
		public const string Key_User_Mission_RefrshTime 			= "u_d_m_rt"; 
		// Mission: Data-Refresh
		public const string Key_User_Mission_RefrshData 			= "u_d_m_rd"; 
		// Reach Gift
		public const string Key_User_Data_GiftReceive 				= "u_d_g-r"; 
		
		public const string Key_User_PayMoney						= "p-m";
		public const string Key_User_HaveBlackCat					= "u-b";
		public const string Key_User_Double							= "u-d";
		
		// Setup: BGM
		public const string Key_User_SetupBGM 						= "s_bgm"; 
		// Setup: SE
		public const string Key_User_SetupSE 						= "s_se"; 
		// Setup: VirlBut
		public const string Key_User_SetupVirlBut 					= "s_i"; 
		// Setup: Vibrate
		public const string Key_User_SetupVibrate 					= "s_v"; 
		
		// 已经购买解锁的数据 
		public const string Key_User_BuyUnlock						= "b-u";
		
		// 已连续登陆多少天
		public const string Key_User_Data_ContinuousLoginDay		= "u_d_c-l-d";
		// 已领取连续登陆奖励的天数
		public const string Key_User_Data_ContinuousLoginReceived	= "u_d_c-l-r";
		// 已连续登录次数奖次领取共同
		public const string Key_User_Data_ContinuousLoginTimes		= "u_d_c-l-t";
		
		// 已领取特殊登陆奖励的次数
		public const string Key_User_Data_SpecialLoginTimes			= "u_d_sp-l-t";
		// 已领取章节通关奖励的章节
		public const string Key_User_Data_ChapterClearBonus			= "u_d_ccb";

		// 已获得解锁物体,用作分回数据
		public const string Key_User_Data_UnlockStage_				= "u_d_uls_";
		// 已获通关的plot关卡
		public const string Key_User_Data_Plot_Stage_				= "u_d_p_s_";
		// 已获取的Role,用作分回数据
		public const string Key_User_Data_Role_Usable				= "u_d_ro_use";
		// 已获置Role的LV, 用作分回数据
		public const string Key_User_Data_Role_Level_				= "u_d_ro_lv_";
		
		
		// 已经玩过教学了
		public const string Key_User_Tutorial_End		 			= "u_t_e";
		
		// 已经玩UI的教学了
		public const string Key_User_Tutorial_Mode_Shoot	 		= "u_t_m_c";
		public const string Key_User_Tutorial_Mode_Knockout	 		= "u_t_m_k";
		public const string Key_User_Tutorial_Mode_Ranking	 		= "u_t_m_r";
		public const string Key_User_Tutorial_Mode_Deposer	 		= "u_t_m_d";
		public const string Key_User_Tutorial_Mode_SpeedAttack 		= "u_t_m_s";
		public const string Key_User_Tutorial_Mode_TimeAttack 		= "u_t_m_t";
		public const string Key_User_Tutorial_Mode_Versus	 		= "u_t_m_v";
		
		public const string Key_User_Data_Present_Gold	 			= "u_d_p_g";
		public const string Key_User_Data_Present_Medal	 			= "u_d_p_m";
		public const string Key_User_Data_Present_Item	 			= "u_d_p_i";

		
		
		/// <summary>
		/// These are three separate stores: the same key set through SetInt and SetFloat becomes
		/// two independent entries, and each getter looks only in its own type's dictionary.
		/// </summary>
		private static Dictionary< string, float > m_Dict_Float = new Dictionary< string, float >(); 
		private static Dictionary< string, int > m_Dict_Int = new Dictionary< string, int >(); 
		private static Dictionary< string, string > m_Dict_String = new Dictionary< string, string >(); 
		/// <summary>
		/// Set before P_Load runs, so loading is tried at most once per process even if parsing
		/// throws.
		/// </summary>
		private static bool m_Loaded; 
		/// <summary>
		/// Set true by every P_Save and reset by Save.
		/// </summary>
		private static bool m_Dirty; 
		private static string m_SaveData; 
		private static Dictionary< string, int > lv; 
		
		public static void Load()  
		{ 
			if( m_Loaded == true ) 
			{
				return; 
			}
			m_Loaded = true;
			P_Load(); 
		} 
		/// <summary>
		/// A missing key gives 0, so an absent key and a stored 0 look the same; Containskey tells
		/// them apart once data is loaded.
		/// </summary>
		public static float GetFloat( string p_key )  
		{  
			float ret_val = 0;
			Load(); 
			if( m_Dict_Float.ContainsKey( p_key ) ) 
			{ 
				ret_val = m_Dict_Float[p_key];
			}
			return ret_val; 
		}  
		public static int GetInt( string p_key )  
		{  
			int ret_val = 0;
			Load(); 
			if( m_Dict_Int.ContainsKey( p_key ) ) 
			{ 
				ret_val = m_Dict_Int[p_key];
			}
			return ret_val; 
		}  
		public static string GetString( string p_key )  
		{ 
			// A missing key gives string.Empty.
			string ret_val = string.Empty;
			Load(); 
			if( m_Dict_String.ContainsKey( p_key ) ) 
			{ 
				ret_val = m_Dict_String[p_key];
			}
			return ret_val; 
		}  
		public static void SetFloat( string p_key, float p_val )  
		{ 
			if( m_Dict_Float.ContainsKey( p_key ) ) 
			{ 
				m_Dict_Float[p_key] = p_val;
			}
			else 
			{  
				m_Dict_Float.Add( p_key, p_val ); 
			} 
			// Every set rewrites the full save, so its cost grows with the total number of keys.
			// If nothing was loaded yet, P_Save's Load runs after this value is added, and the
			// loaders skip keys already present, so the new value is kept over the stored one.
			P_Save();
		}
		public static void SetInt( string p_key, int p_val )  
		{ 
			if( m_Dict_Int.ContainsKey( p_key ) ) 
			{ 
				m_Dict_Int[p_key] = p_val;
			}
			else 
			{  
				m_Dict_Int.Add( p_key, p_val ); 
			} 
			P_Save();
		}
		public static void SetString( string p_key, string p_val )  
		{ 
			if( m_Dict_String.ContainsKey( p_key ) ) 
			{ 
				m_Dict_String[p_key] = p_val;
			}
			else 
			{  
				m_Dict_String.Add( p_key, p_val ); 
			} 
			P_Save();
		} 

		/// <summary>
		/// Containskey the specified p_key.
		/// </summary>
		public static bool Containskey( string p_key )  
		{ 
			if( m_Dict_Float.ContainsKey( p_key ) ) 
			{ 
				return true;
			} 
			if( m_Dict_Int.ContainsKey( p_key ) ) 
			{ 
				return true;
			} 
			if( m_Dict_String.ContainsKey( p_key ) ) 
			{ 
				return true;
			} 
			return false; 
		}
		
		/// <summary>
		/// Rebuilds the whole save from all three dictionaries on each call. The result is a save
		/// root with float, int and string groups, each holding one element per key whose text is
		/// the value. For example, SetInt with Key_User_Data_Gold and 50 yields an element u_d_g
		/// with text 50 in the int group.
		/// </summary>
		private static void P_Save()  
		{ 
			Load(); 
			iXmlWriter_QUALARA sv = new XmlWriter_QUALARA( "save" );
			iXmlWriter_QUALARA cat = new XmlWriter_QUALARA( "float",  sv  );
			foreach( var map in m_Dict_Float )  
			{ 
				iXmlWriter_QUALARA pt = new XmlWriter_QUALARA( map.Key,  cat );
				// Numbers become text by string concatenation and are read back with TryParse in
				// P_Load_Float and P_Load_Int.
				pt.text( map.Value + string.Empty );
			} 
			cat = new XmlWriter_QUALARA( "int",  sv  );
			foreach( var map in m_Dict_Int )
			{
				iXmlWriter_QUALARA pt = new XmlWriter_QUALARA( map.Key,  cat );
				pt.text( map.Value + string.Empty );
			} 
			cat = new XmlWriter_QUALARA( "string",  sv  );
			foreach( var map in m_Dict_String )
			{
				iXmlWriter_QUALARA pt = new XmlWriter_QUALARA( map.Key,  cat );
				pt.text( map.Value );
			} 
			m_SaveData = sv.ToString();
			// PlayerPrefs keeps this in memory until Unity writes prefs out, on PlayerPrefs.Save
			// or a normal quit; no code here calls PlayerPrefs.Save.
			PlayerPrefs.SetString( ItemName, m_SaveData );
			m_Dirty = true;
			return;
		}  
		/// <summary>
		/// Only clears m_Dirty; P_Save has already handed the data to PlayerPrefs.
		/// </summary>
		public static void Save() 
		{ 
			if( m_Dirty == false ) 
			{ 
				return; 
			} 
			m_Dirty = false;
		}
		
		private static void P_Load()  
		{ 
			string filedata = PlayerPrefs.GetString( ItemName ); 
			// PlayerPrefs.GetString returns an empty string for an absent key, so on a first run
			// the dictionaries stay empty and every getter returns its default.
			if( filedata == null || filedata.Length <= 0 ) 
			{ 
				return;
			} 
			iXmlNode_QUALARA XmlNode_QUALARA_ = (new XmlReader_QUALARA()).Parse( filedata ); 
			// Each top-level child goes to the P_Load overload below, which dispatches on the
			// element name.
			XmlNode_QUALARA_.traversalChildren( P_Load, null );
		} 
		private static bool P_Load( iXmlNode_QUALARA p_xn, string p_name, object p_ud )  
		{  
			// Groups other than float, int and string are ignored, and the method returns true in
			// every case.
			switch( p_name ) 
			{ 
			case "float": 
				p_xn.traversalChildren( P_Load_Float, null );
				break; 
			case "int": 
				p_xn.traversalChildren( P_Load_Int, null );
				break; 
			case "string": 
				p_xn.traversalChildren( P_Load_String, null );
				break; 
			} 
			return true; 
		}
		private static bool P_Load_Float( iXmlNode_QUALARA p_xn, string p_name, object p_ud )  
		{ 
			// An entry already in memory wins, both over a duplicate element in the XML and over a
			// value set before the first load.
			if( m_Dict_Float.ContainsKey( p_name ) == true ) 
			{ 
				return true; 
			} 
			float item;
			// A failed parse leaves item at 0 and the key is still added, so text such as abc
			// loads as 0.
			float.TryParse( p_xn.text(), out item );
			m_Dict_Float.Add( p_name, item );
			return true; 
		}
		private static bool P_Load_Int( iXmlNode_QUALARA p_xn, string p_name, object p_ud )  
		{ 
			if( m_Dict_Int.ContainsKey( p_name ) == true ) 
			{ 
				return true; 
			} 
			int item;
			// As with floats, unparsable text or a value beyond int range loads as 0.
			int.TryParse( p_xn.text(), out item );
			m_Dict_Int.Add( p_name, item );
			return true; 
		}
		private static bool P_Load_String( iXmlNode_QUALARA p_xn, string p_name, object p_ud )  
		{ 
			if( m_Dict_String.ContainsKey( p_name ) == true ) 
			{ 
				return true; 
			} 
			// Strings are kept exactly as the node text returns them, with no parsing.
			string item = p_xn.text(); 
			m_Dict_String.Add( p_name, item );
			return true; 
		}
	}
}
