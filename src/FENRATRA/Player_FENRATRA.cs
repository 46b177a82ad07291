/*
 * Keeps the one player profile in a static instance that Load builds and that me exposes. Load
 * creates the object and runs Init. It may unlock roles for debug. It then either seeds a new
 * account from configured starting values and writes every field to Perfs_FENRATRA, or reads the
 * same keys back into Data, the item counts, Record and Role. The save and load lists use
 * identical keys, so a field added to one list must be added to the other. Counters whose key ends
 * in UIEV_Mission.CurrentDate are kept separately for each date value.
 */
using System;
using UnityEngine;

namespace FENRATRA
{
	/// <summary>
	/// Extends Items_FENRATRA, from which the Boost, Missile, Shield and Stealth members that Load
	/// sets come.
	/// </summary>
	public class Player_FENRATRA : Items_FENRATRA
	{
		/// <summary>
		/// Null until Load runs, and Load replaces it on each call; me, updateGoldAndJade and the
		/// rest of Load all go through it.
		/// </summary>
		private static Player_FENRATRA m_ME	= null;
		/// <summary>
		/// Data, Record and Role are created with the player and owned by it; Record and Role are
		/// filled from storage only when Load takes the returning-account path.
		/// </summary>
		private PlayerData_FENRATRA	m_PD	= new PlayerData_FENRATRA();
		private PlayerRecord_FENRATRA m_Record = new PlayerRecord_FENRATRA();
		private PlayerRole_FENRATRA m_Role	= new PlayerRole_FENRATRA();
		public Player_FENRATRA(){}
		public PlayerData_FENRATRA Data		{ get{ return m_PD; } }
		public PlayerRecord_FENRATRA Record	{ get{ return m_Record; } }
		public PlayerRole_FENRATRA Role		{ get{ return m_Role; } }
		/// <summary>
		/// Skill_Add and Skill_Type are plain settable values; Load neither stores nor restores
		/// them.
		/// </summary>
		public float Skill_Add			{ get; set; }
		public SkillType_FENRATRA Skill_Type	{ get; set; }
		public static Player_FENRATRA me		{ get{ return m_ME; } }
		
		#region Tutorial
		/// <summary>
		/// Each tutorial flag is an int under its own key: any nonzero stored value reads true, and
		/// the setter writes 1 or 0. Writes go straight to Perfs_FENRATRA, which
		/// Scene_Main_FENRATRA's Update saves each frame.
		/// </summary>
		public bool Tutorial_Mode_Shoot
		{
			get
			{
				return 0 == Perfs_FENRATRA.GetInt("u_t_m_c") ? false : true;
			}
			set
			{
				Perfs_FENRATRA.SetInt("u_t_m_c", value ? 1 : 0);
			}
		}
		public bool Tutorial_Mode_Knockout
		{
			get
			{
				return 0 == Perfs_FENRATRA.GetInt("u_t_m_k") ? false : true;
			}
			set
			{
				Perfs_FENRATRA.SetInt("u_t_m_k", value ? 1 : 0);
			}
		}
		public bool Tutorial_Mode_Ranking
		{
			get
			{
				return 0 == Perfs_FENRATRA.GetInt("u_t_m_r") ? false : true;
			}
			set
			{
				Perfs_FENRATRA.SetInt("u_t_m_r", value ? 1 : 0);
			}
		}
		public bool Tutorial_Mode_Deposer
		{
			get
			{
				return 0 == Perfs_FENRATRA.GetInt("u_t_m_d") ? false : true;
			}
			set
			{
				Perfs_FENRATRA.SetInt("u_t_m_d", value ? 1 : 0);
			}
		}
		public bool Tutorial_Mode_SpeedAttack
		{
			get
			{
				return 0 == Perfs_FENRATRA.GetInt("u_t_m_s") ? false : true;
			}
			set
			{
				Perfs_FENRATRA.SetInt("u_t_m_s", value ? 1 : 0);
			}
		}
		public bool Tutorial_Mode_TimeAttack
		{
			get
			{
				return 0 == Perfs_FENRATRA.GetInt("u_t_m_t") ? false : true;
			}
			set
			{
				Perfs_FENRATRA.SetInt("u_t_m_t", value ? 1 : 0);
			}
		}
		public bool Tutorial_Mode_Versus
		{
			get
			{
				return 0 == Perfs_FENRATRA.GetInt("u_t_m_v") ? false : true;
			}
			set
			{
				Perfs_FENRATRA.SetInt("u_t_m_v", value ? 1 : 0);
			}
		}
		#endregion
		/// <summary>
		/// Pushes the current Gold and Jade into the top-bar counters and skips either counter that
		/// is null. m_ME is not null-checked, so this must only be called after Load.
		/// </summary>
		public static void updateGoldAndJade()
		{
			if(UI3D.Topbar.Num.Gold != null)
			{
				UI3D.Topbar.Num.Gold.setValue(m_ME.Data.Gold);
			}
			if(UI3D.Topbar.Num.Jade != null)
			{
				UI3D.Topbar.Num.Jade.setValue(m_ME.Data.Jade);
			}
		}
		/// <summary>
		/// Builds a fresh profile. The previous instance is dropped, Init runs before anything is
		/// read or written, and the debug unlock runs before the account branch.
		/// </summary>
		public static void Load()
		{
			m_ME = new Player_FENRATRA();
			m_ME.Init();

			// Runs only when the Master version is 0 and the debug array is present, and only the
			// array's length is used. With a length of 3, roles 0, 1 and 2 become usable, and each
			// assignment fires that role's E_Change_Usable if one is set.
			if(0 == GameCfg_FENRATRA.Version.Master && null != GameCfg_FENRATRA.Debug_Cfg.Ary_Usable)
			{
				for(int i=0;i<GameCfg_FENRATRA.Debug_Cfg.Ary_Usable.Length;++i)
				{
					m_ME.Role[i].Usable = true;
				}
			}
			
			// Each marker counts as set when its stored int is nonzero.
			bool isAccount = !(0 == Perfs_FENRATRA.GetInt("u_a_c"));
			bool isTutorial = !(0 == Perfs_FENRATRA.GetInt("u_t_e"));

			// A nonzero debug Disable forces the tutorial marker on, which leaves the account
			// marker as the only test.
			if(0 != TutorialScript_FENRATRA.Config.DebugCfg.Disable)
			{
				isTutorial = true;
			}
			// Seeds a new account if either marker is unset. With u_a_c at 1, u_t_e at 0 and
			// Disable at 0, an existing account still takes this path and its stored values are
			// overwritten. This path writes u_a_c but not u_t_e.
			if(!isAccount || !isTutorial)
			{
				// Starting Jade comes from the configured Diamond value; the four item counts come
				// from the same NewAccount block.
				m_ME.Data.Gold = GameCfg_FENRATRA.User.NewAccount.Gold;
				m_ME.Data.Jade = GameCfg_FENRATRA.User.NewAccount.Diamond;
				m_ME.Boost.Count = GameCfg_FENRATRA.User.NewAccount.Boost;
				m_ME.Missile.Count = GameCfg_FENRATRA.User.NewAccount.Missile;
				m_ME.Shield.Count = GameCfg_FENRATRA.User.NewAccount.Shield;
				m_ME.Stealth.Count = GameCfg_FENRATRA.User.NewAccount.Stealth;
				
				Perfs_FENRATRA.SetInt("u_a_c",1);
				// From here every Data field is written as it stands after construction, Init and
				// the seeding above, so each key the read path uses has a stored value.
				Perfs_FENRATRA.SetInt("u_d_c_g",m_ME.Data.CollectBonus_Gold);
				// Appending CurrentDate gives a separate key for each date value, so the per-date
				// counters never overwrite the running totals under the bare key.
				Perfs_FENRATRA.SetInt("u_d_c_g" + UIEV_Mission.CurrentDate,m_ME.Data.CollectBonus_Gold_Mission);
				Perfs_FENRATRA.SetInt("u_d_c_r",m_ME.Data.CollectBonus_Random);
				// Jade is stored under u_d_d, and the read path uses the same name for Jade; the
				// two must stay in step.
				Perfs_FENRATRA.SetInt("u_d_d",m_ME.Data.Jade);
				Perfs_FENRATRA.SetInt("u_d_fcd_g1",m_ME.Data.FCD_Gold_1);
				Perfs_FENRATRA.SetInt("u_d_fcd_g2",m_ME.Data.FCD_Gold_2);
				Perfs_FENRATRA.SetInt("u_d_fcd_g3",m_ME.Data.FCD_Gold_3);
				Perfs_FENRATRA.SetInt("u_d_fcd_d1",m_ME.Data.FCD_Jade_1);
				Perfs_FENRATRA.SetInt("u_d_fcd_d2",m_ME.Data.FCD_Jade_2);
				Perfs_FENRATRA.SetInt("u_d_fcd_d3",m_ME.Data.FCD_Jade_3);
				Perfs_FENRATRA.SetInt("u_d_fcd_d4",m_ME.Data.FCD_Jade_4);
				Perfs_FENRATRA.SetInt("u_d_g",m_ME.Data.Gold);
				Perfs_FENRATRA.SetInt("u_d_m",m_ME.Data.Medal);
				Perfs_FENRATRA.SetInt("u_d_p-t",m_ME.Data.PlayTimes);
				Perfs_FENRATRA.SetInt("u_d_p-t" + UIEV_Mission.CurrentDate,m_ME.Data.PlayTimes_Mission);
				Perfs_FENRATRA.SetInt("u_d_p-t_f",m_ME.Data.PlayTimes_Free);
				Perfs_FENRATRA.SetInt("u_d_p-t_f" + UIEV_Mission.CurrentDate,m_ME.Data.PlayTimes_Free_Mission);
				Perfs_FENRATRA.SetInt("u_d_p-t_k",m_ME.Data.PlayTimes_Knockout);
				Perfs_FENRATRA.SetInt("u_d_p-t_k"+ UIEV_Mission.CurrentDate,m_ME.Data.PlayTimes_Knockout_Mission);
				Perfs_FENRATRA.SetInt("u_d_p-t_s",m_ME.Data.PlayTimes_SpeedRace);
				Perfs_FENRATRA.SetInt("u_d_p-t_s" + UIEV_Mission.CurrentDate,m_ME.Data.PlayTimes_SpeedRace_Mission);
				Perfs_FENRATRA.SetInt("u_d_p-t_t",m_ME.Data.PlayTimes_TimeAttack);
				Perfs_FENRATRA.SetInt("u_d_p-t_t" + UIEV_Mission.CurrentDate,m_ME.Data.PlayTimes_TimeAttack_Mission);
				Perfs_FENRATRA.SetInt("u_d_i_b",m_ME.Boost.Count);
				Perfs_FENRATRA.SetInt("u_d_i_m",m_ME.Missile.Count);
				Perfs_FENRATRA.SetInt("u_d_i_s",m_ME.Shield.Count);
				Perfs_FENRATRA.SetInt("u_d_i_t",m_ME.Stealth.Count);
				Perfs_FENRATRA.SetInt("u_d_s",m_ME.Data.Selected);
				Perfs_FENRATRA.SetInt("u_d_u_f",m_ME.Data.Unlock_Free);
				Perfs_FENRATRA.SetInt("u_d_u_s",m_ME.Data.Unlock_Story);
				Perfs_FENRATRA.SetInt("u_d_w",m_ME.Data.Win);
				Perfs_FENRATRA.SetInt("u_d_w" + UIEV_Mission.CurrentDate,m_ME.Data.Win_Mission);
				Perfs_FENRATRA.SetInt("u_d_w_s",m_ME.Data.Win_SpeedRace);
				Perfs_FENRATRA.SetInt("u_d_w_s" + UIEV_Mission.CurrentDate,m_ME.Data.Win_SpeedRace_Mission);
				Perfs_FENRATRA.SetInt("u_d_w_t",m_ME.Data.Win_TimeAttack);
				Perfs_FENRATRA.SetInt("u_d_w_t" + UIEV_Mission.CurrentDate,m_ME.Data.Win_TimeAttack_Mission);
				Perfs_FENRATRA.SetInt("u_d_w_k",m_ME.Data.Win_Knockout);
				Perfs_FENRATRA.SetInt("u_d_w_k" + UIEV_Mission.CurrentDate,m_ME.Data.Win_Knockout_Mission);
				Perfs_FENRATRA.SetInt("u_d_g-s",m_ME.Data.GoldSpend);
				Perfs_FENRATRA.SetInt("u_d_g-s" + UIEV_Mission.CurrentDate,m_ME.Data.GoldSpend_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-b_b",m_ME.Data.ItemBuy_Boost);
				Perfs_FENRATRA.SetInt("u_d_i-b_b" + UIEV_Mission.CurrentDate,m_ME.Data.ItemBuy_Boost_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-b_m",m_ME.Data.ItemBuy_Missile);
				Perfs_FENRATRA.SetInt("u_d_i-b_m" + UIEV_Mission.CurrentDate,m_ME.Data.ItemBuy_Missile_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-b_s",m_ME.Data.ItemBuy_Shield);
				Perfs_FENRATRA.SetInt("u_d_i-b_s" + UIEV_Mission.CurrentDate,m_ME.Data.ItemBuy_Shield_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-b_t",m_ME.Data.ItemBuy_Stealth);
				Perfs_FENRATRA.SetInt("u_d_i-b_t" + UIEV_Mission.CurrentDate,m_ME.Data.ItemBuy_Stealth_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-c_b",m_ME.Data.ItemCost_Boost);
				Perfs_FENRATRA.SetInt("u_d_i-c_b" + UIEV_Mission.CurrentDate,m_ME.Data.ItemCost_Boost_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-c_m",m_ME.Data.ItemCost_Missile);
				Perfs_FENRATRA.SetInt("u_d_i-c_m" + UIEV_Mission.CurrentDate,m_ME.Data.ItemCost_Missile_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-c_s",m_ME.Data.ItemCost_Shield);
				Perfs_FENRATRA.SetInt("u_d_i-c_s" + UIEV_Mission.CurrentDate,m_ME.Data.ItemCost_Shield_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-c_t",m_ME.Data.ItemCost_Stealth);
				Perfs_FENRATRA.SetInt("u_d_i-c_t" + UIEV_Mission.CurrentDate,m_ME.Data.ItemCost_Stealth_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-u_b",m_ME.Data.ItemUsed_Boost);
				Perfs_FENRATRA.SetInt("u_d_i-u_b" + UIEV_Mission.CurrentDate,m_ME.Data.ItemUsed_Boost_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-u_m",m_ME.Data.ItemUsed_Missile);
				Perfs_FENRATRA.SetInt("u_d_i-u_m" + UIEV_Mission.CurrentDate,m_ME.Data.ItemUsed_Missile_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-u_s",m_ME.Data.ItemUsed_Shield);
				Perfs_FENRATRA.SetInt("u_d_i-u_s" + UIEV_Mission.CurrentDate,m_ME.Data.ItemUsed_Shield_Mission);
				Perfs_FENRATRA.SetInt("u_d_i-u_t",m_ME.Data.ItemUsed_Stealth);
				Perfs_FENRATRA.SetInt("u_d_i-u_t" + UIEV_Mission.CurrentDate,m_ME.Data.ItemUsed_Stealth_Mission);
				Perfs_FENRATRA.SetInt("u_d_d-s",m_ME.Data.JadeSpend);
				Perfs_FENRATRA.SetInt("u_d_c-l-d",m_ME.Data.ContinuousLoginDay);
				Perfs_FENRATRA.SetInt("u_d_c-l-r",m_ME.Data.ContinuousLoginReceived);
				Perfs_FENRATRA.SetInt("u_d_c-l-t",m_ME.Data.ContinuousLoginTimes);
				Perfs_FENRATRA.SetInt("u_d_sp-l-t",m_ME.Data.SpecialLoginTimes);
			
				// Each collection object is turned into a string by its Save and rebuilt by its
				// Load under the same key on the read path.
				Perfs_FENRATRA.SetString("u_d_a_r", m_ME.Data.IA_AchieveReceive.Save());
				Perfs_FENRATRA.SetString("u_d_a_h", m_ME.Data.IA_AchieveRemind.Save());
				Perfs_FENRATRA.SetString("u_d_m_r", m_ME.Data.IA_MissionReceive.Save());
				Perfs_FENRATRA.SetString("u_d_m_h", m_ME.Data.IA_MissionRemind.Save());
				Perfs_FENRATRA.SetString("u_d_m_rd", m_ME.Data.IA_MissionRefreshData.Save());
				Perfs_FENRATRA.SetString("u_d_g-r", m_ME.Data.IA_Gift.Save());
				Perfs_FENRATRA.SetString("u_d_ccb", m_ME.Data.IA_ChapterClearBonus.Save());
				// The stage accessors are 1-based: i from 0 to 3 writes keys u_d_uls_1 to
				// u_d_uls_4 from stages 1 to 4.
				for(int i=0;i<4;++i)
				{
					Perfs_FENRATRA.SetString("u_d_uls_" + (i+1), m_ME.Data.getIA_UnlockStage(i+1).Save());
				}
				for(int i=0;i<4;++i)
				{
					Perfs_FENRATRA.SetString("u_d_p_s_" + (i+1), m_ME.Data.getIA_Plot_Stage(i+1).Save());
				}
				// The two time values are longs kept as strings and parsed back with
				// long.TryParse.
				Perfs_FENRATRA.SetString("u_m-t",m_ME.Data.MissionTime.ToString());
				Perfs_FENRATRA.SetString("u_d_l-t",m_ME.Data.LoginTime.ToString());
			}
			else
			{
				// Returning account: each key written by the seeding branch is read back into the
				// same field.
				m_ME.Data.CollectBonus_Gold = Perfs_FENRATRA.GetInt("u_d_c_g");
				m_ME.Data.CollectBonus_Gold_Mission = Perfs_FENRATRA.GetInt("u_d_c_g" + UIEV_Mission.CurrentDate);
				m_ME.Data.CollectBonus_Random = Perfs_FENRATRA.GetInt("u_d_c_r");
				m_ME.Data.Gold = Perfs_FENRATRA.GetInt("u_d_g");
				m_ME.Data.Jade = Perfs_FENRATRA.GetInt("u_d_d");
				m_ME.Data.FCD_Gold_1 = Perfs_FENRATRA.GetInt("u_d_fcd_g1");
				m_ME.Data.FCD_Gold_2 = Perfs_FENRATRA.GetInt("u_d_fcd_g2");
				m_ME.Data.FCD_Gold_3 = Perfs_FENRATRA.GetInt("u_d_fcd_g3");
				m_ME.Data.FCD_Jade_1 = Perfs_FENRATRA.GetInt("u_d_fcd_d1");
				m_ME.Data.FCD_Jade_2 = Perfs_FENRATRA.GetInt("u_d_fcd_d2");
				m_ME.Data.FCD_Jade_3 = Perfs_FENRATRA.GetInt("u_d_fcd_d3");
				m_ME.Data.FCD_Jade_4 = Perfs_FENRATRA.GetInt("u_d_fcd_d4");
				m_ME.Data.Medal = Perfs_FENRATRA.GetInt("u_d_m");
				m_ME.Data.PlayTimes = Perfs_FENRATRA.GetInt("u_d_p-t");
				m_ME.Data.PlayTimes_Mission = Perfs_FENRATRA.GetInt("u_d_p-t" + UIEV_Mission.CurrentDate);
				m_ME.Data.PlayTimes_Free = Perfs_FENRATRA.GetInt("u_d_p-t_f");
				m_ME.Data.PlayTimes_Free_Mission = Perfs_FENRATRA.GetInt("u_d_p-t_f" + UIEV_Mission.CurrentDate);
				m_ME.Data.PlayTimes_Knockout = Perfs_FENRATRA.GetInt("u_d_p-t_k");
				m_ME.Data.PlayTimes_Knockout_Mission = Perfs_FENRATRA.GetInt("u_d_p-t_k" + UIEV_Mission.CurrentDate);
				m_ME.Data.PlayTimes_SpeedRace = Perfs_FENRATRA.GetInt("u_d_p-t_s");
				m_ME.Data.PlayTimes_SpeedRace_Mission = Perfs_FENRATRA.GetInt("u_d_p-t_s" + UIEV_Mission.CurrentDate);
				m_ME.Data.PlayTimes_TimeAttack = Perfs_FENRATRA.GetInt("u_d_p-t_t");
				m_ME.Data.PlayTimes_TimeAttack_Mission = Perfs_FENRATRA.GetInt("u_d_p-t_t" + UIEV_Mission.CurrentDate);
				// Item counts go onto the inherited item members rather than into Data.
				m_ME.Boost.Count = Perfs_FENRATRA.GetInt("u_d_i_b");
				m_ME.Missile.Count = Perfs_FENRATRA.GetInt("u_d_i_m");
				m_ME.Shield.Count = Perfs_FENRATRA.GetInt("u_d_i_s");
				m_ME.Stealth.Count = Perfs_FENRATRA.GetInt("u_d_i_t");
				m_ME.Data.Selected = Perfs_FENRATRA.GetInt("u_d_s");
				m_ME.Data.Unlock_Free = Perfs_FENRATRA.GetInt("u_d_u_f");
				m_ME.Data.Unlock_Story = Perfs_FENRATRA.GetInt("u_d_u_s");
				m_ME.Data.Win = Perfs_FENRATRA.GetInt("u_d_w");
				m_ME.Data.Win_Mission = Perfs_FENRATRA.GetInt("u_d_w" + UIEV_Mission.CurrentDate);
				m_ME.Data.Win_SpeedRace = Perfs_FENRATRA.GetInt("u_d_w_s");
				m_ME.Data.Win_SpeedRace_Mission = Perfs_FENRATRA.GetInt("u_d_w_s" + UIEV_Mission.CurrentDate);
				m_ME.Data.Win_TimeAttack = Perfs_FENRATRA.GetInt("u_d_w_t");
				m_ME.Data.Win_TimeAttack_Mission = Perfs_FENRATRA.GetInt("u_d_w_t" + UIEV_Mission.CurrentDate);
				m_ME.Data.Win_Knockout = Perfs_FENRATRA.GetInt("u_d_w_k");
				m_ME.Data.Win_Knockout_Mission = Perfs_FENRATRA.GetInt("u_d_w_k" + UIEV_Mission.CurrentDate);
				m_ME.Data.GoldSpend = Perfs_FENRATRA.GetInt("u_d_g-s");
				m_ME.Data.GoldSpend_Mission = Perfs_FENRATRA.GetInt("u_d_g-s" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemBuy_Boost = Perfs_FENRATRA.GetInt("u_d_i-b_b");
				m_ME.Data.ItemBuy_Boost_Mission = Perfs_FENRATRA.GetInt("u_d_i-b_b" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemBuy_Missile = Perfs_FENRATRA.GetInt("u_d_i-b_m");
				m_ME.Data.ItemBuy_Missile_Mission = Perfs_FENRATRA.GetInt("u_d_i-b_m" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemBuy_Shield = Perfs_FENRATRA.GetInt("u_d_i-b_s");
				m_ME.Data.ItemBuy_Shield_Mission = Perfs_FENRATRA.GetInt("u_d_i-b_s" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemBuy_Stealth = Perfs_FENRATRA.GetInt("u_d_i-b_t");
				m_ME.Data.ItemBuy_Stealth_Mission = Perfs_FENRATRA.GetInt("u_d_i-b_t" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemCost_Boost = Perfs_FENRATRA.GetInt("u_d_i-c_b");
				m_ME.Data.ItemCost_Boost_Mission = Perfs_FENRATRA.GetInt("u_d_i-c_b" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemCost_Missile = Perfs_FENRATRA.GetInt("u_d_i-c_m");
				m_ME.Data.ItemCost_Missile_Mission = Perfs_FENRATRA.GetInt("u_d_i-c_m" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemCost_Shield = Perfs_FENRATRA.GetInt("u_d_i-c_s");
				m_ME.Data.ItemCost_Shield_Mission = Perfs_FENRATRA.GetInt("u_d_i-c_s" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemCost_Stealth = Perfs_FENRATRA.GetInt("u_d_i-c_t");
				m_ME.Data.ItemCost_Stealth_Mission = Perfs_FENRATRA.GetInt("u_d_i-c_t" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemUsed_Boost = Perfs_FENRATRA.GetInt("u_d_i-u_b");
				m_ME.Data.ItemUsed_Boost_Mission = Perfs_FENRATRA.GetInt("u_d_i-u_b" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemUsed_Missile = Perfs_FENRATRA.GetInt("u_d_i-u_m");
				m_ME.Data.ItemUsed_Missile_Mission = Perfs_FENRATRA.GetInt("u_d_i-u_m" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemUsed_Shield = Perfs_FENRATRA.GetInt("u_d_i-u_s");
				m_ME.Data.ItemUsed_Shield_Mission = Perfs_FENRATRA.GetInt("u_d_i-u_s" + UIEV_Mission.CurrentDate);
				m_ME.Data.ItemUsed_Stealth = Perfs_FENRATRA.GetInt("u_d_i-u_t");
				m_ME.Data.ItemUsed_Stealth_Mission = Perfs_FENRATRA.GetInt("u_d_i-u_t" + UIEV_Mission.CurrentDate);
				m_ME.Data.JadeSpend = Perfs_FENRATRA.GetInt("u_d_d-s");
				m_ME.Data.ContinuousLoginDay = Perfs_FENRATRA.GetInt("u_d_c-l-d");
				m_ME.Data.ContinuousLoginReceived = Perfs_FENRATRA.GetInt("u_d_c-l-r");
				m_ME.Data.ContinuousLoginTimes = Perfs_FENRATRA.GetInt("u_d_c-l-t");
				m_ME.Data.SpecialLoginTimes = Perfs_FENRATRA.GetInt("u_d_sp-l-t");
			
				// A debug skip flag leaves the achievement or mission collections as construction
				// and Init left them, instead of loading the stored strings.
				if(!GameCfg_FENRATRA.Debug_Cfg.Achieve.isSkipLoad)
				{
					m_ME.Data.IA_AchieveReceive.Load(Perfs_FENRATRA.GetString("u_d_a_r"));
					m_ME.Data.IA_AchieveRemind.Load(Perfs_FENRATRA.GetString("u_d_a_h"));
				}
				if(!GameCfg_FENRATRA.Debug_Cfg.Mission.isSkipLoad)
				{
					m_ME.Data.IA_MissionReceive.Load(Perfs_FENRATRA.GetString("u_d_m_r"));
					m_ME.Data.IA_MissionRemind.Load(Perfs_FENRATRA.GetString("u_d_m_h"));
					m_ME.Data.IA_MissionRefreshData.Load(Perfs_FENRATRA.GetString("u_d_m_rd"));
				}
				m_ME.Data.IA_Gift.Load(Perfs_FENRATRA.GetString("u_d_g-r"));
				m_ME.Data.IA_ChapterClearBonus.Load(Perfs_FENRATRA.GetString("u_d_ccb"));
				for(int i=0;i<4;++i)
				{
					m_ME.Data.getIA_UnlockStage(i+1).Load(Perfs_FENRATRA.GetString("u_d_uls_" + (i+1)));
				}
				for(int i=0;i<4;++i)
				{
					m_ME.Data.getIA_Plot_Stage(i+1).Load(Perfs_FENRATRA.GetString("u_d_p_s_" + (i+1)));
				}
				
				// long.TryParse sets ntmp to 0 when the stored string does not parse, so an
				// unreadable time loads as 0 instead of throwing; ntmp is reused for both values.
				long ntmp;
				long.TryParse(Perfs_FENRATRA.GetString("u_m-t"), out ntmp);
				m_ME.Data.MissionTime = ntmp;
				long.TryParse(Perfs_FENRATRA.GetString("u_d_l-t"), out ntmp);
				m_ME.Data.LoginTime = ntmp;

				// These three present values are read here but never written by the seeding
				// branch, so a new account keeps Data's initial values for them.
				m_ME.Data.Present_Gold = Perfs_FENRATRA.GetInt("u_d_p_g");
				m_ME.Data.Present_Medal = Perfs_FENRATRA.GetInt("u_d_p_m");
				m_ME.Data.Present_Item = Perfs_FENRATRA.GetInt("u_d_p_i");
				
				
				// Record and Role load their own stored state last and only on this path; a new
				// account keeps them as constructed.
				m_ME.Record.Load();
				m_ME.Role.Load();
			}
		}
	}
}
