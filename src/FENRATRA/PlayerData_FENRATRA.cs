/*
 * Holds the player's currencies, play and win counters, item statistics, login counters and unlock
 * or receipt flags, and writes most of them to Perfs_FENRATRA under short string keys as soon as
 * they are assigned. Each scalar property wraps a private backing field; its setter stores the new
 * value, then calls SetInt or SetString. Properties ending in _Mission add
 * UIEV_Mission.CurrentDate to their key, so each date gets its own stored value. Gold and Jade
 * switch to unsaved tutorial fields while Tutorial_FENRATRA.isTutorial is true, and they also push
 * the new value to the top bar. Flag arrays use the nested IntArySL, which is built lazily on
 * first access and saved again as comma-separated text on every Set; nothing here reads back from
 * Perfs_FENRATRA.
 */
using UnityEngine;

namespace FENRATRA
{
	/// <summary>
	/// Storage keys are fixed strings, so any two instances write to the same stored values while
	/// keeping separate in-memory copies. The auto-properties (Jade_Tutorial, Gold_Tutorial,
	/// Gold_Percent and the Present_ values) live only in memory and are never saved.
	/// </summary>
	public class PlayerData_FENRATRA
	{
		/// <summary>
		/// エリアチュートリアルで使用するジュエル
		/// </summary>
		public int Jade_Tutorial {get;set;}
		
		/// <summary>
		/// エリアチュートリアルで使用するゴールド
		/// </summary>
		public int Gold_Tutorial {get;set;}
		
		/// <summary>
		/// 獲得するゴールドの係数
		/// </summary>
		public int Gold_Percent {get;set;}
		
		/// <summary>
		/// ゴールドボーナスで追加された獲得ゴールド
		/// </summary>
		private int m_CollectBonus_Gold = 0;
		/// <summary>
		/// Stored under "u_d_c_g"; the _Mission twin below uses the same prefix followed by the
		/// current date, so both values sit side by side in storage.
		/// </summary>
		public int CollectBonus_Gold{
			get { return m_CollectBonus_Gold; }
			set { m_CollectBonus_Gold = value;
				Perfs_FENRATRA.SetInt("u_d_c_g", m_CollectBonus_Gold);
			}
		}
		
		/// <summary>
		/// ミッションで使用されるゴールドボーナスで追加された獲得ゴールド
		/// </summary>
		private int m_CollectBonus_Gold_Mission = 0;
		/// <summary>
		/// The key is built from CurrentDate on every set, not once. If the field holds 300 and the
		/// date then changes, setting 350 writes 350 under the new date's key, and the field
		/// carries the old day's total forward.
		/// </summary>
		public int CollectBonus_Gold_Mission{
			get { return m_CollectBonus_Gold_Mission; }
			set { m_CollectBonus_Gold_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_c_g"+UIEV_Mission.CurrentDate, m_CollectBonus_Gold_Mission);
			}
		}
		
		/// <summary>
		/// ランダムで使用されるボーナスで追加された獲得ゴールド
		/// </summary>
		private int m_CollectBonus_Random = 0;
		public int CollectBonus_Random{
			get { return m_CollectBonus_Random; }
			set { m_CollectBonus_Random = value;
				Perfs_FENRATRA.SetInt("u_d_c_r", m_CollectBonus_Random);
			}
		}
		
		/// <summary>
		/// フォーチューンホイールで獲得したジュエル
		/// </summary>
		private int m_FCD_Jade_1 = 0;
		/// <summary>
		/// The four FCD_Jade slots each persist under their own key; callers usually reach them by
		/// zero-based index through getFCD_Jade and setFCD_Jade.
		/// </summary>
		public int FCD_Jade_1{
			get { return m_FCD_Jade_1; }
			set { m_FCD_Jade_1 = value;
				Perfs_FENRATRA.SetInt("u_d_fcd_d1", m_FCD_Jade_1);
			}
		}
		private int m_FCD_Jade_2 = 0;
		public int FCD_Jade_2{
			get { return m_FCD_Jade_2; }
			set { m_FCD_Jade_2 = value;
				Perfs_FENRATRA.SetInt("u_d_fcd_d2", m_FCD_Jade_2);
			}
		}
		private int m_FCD_Jade_3 = 0;
		public int FCD_Jade_3{
			get { return m_FCD_Jade_3; }
			set { m_FCD_Jade_3 = value;
				Perfs_FENRATRA.SetInt("u_d_fcd_d3", m_FCD_Jade_3);
			}
		}
		private int m_FCD_Jade_4 = 0;
		public int FCD_Jade_4{
			get { return m_FCD_Jade_4; }
			set { m_FCD_Jade_4 = value;
				Perfs_FENRATRA.SetInt("u_d_fcd_d4", m_FCD_Jade_4);
			}
		}
		
		/// <summary>
		/// Maps index 0 to 3 onto FCD_Jade_1 to FCD_Jade_4. Any other index, such as -1 or 4,
		/// returns 0, which is the same value an unassigned slot gives.
		/// </summary>
		public int getFCD_Jade(int p_idx)
		{
			switch(p_idx)
			{
			case 0: return FCD_Jade_1;
			case 1: return FCD_Jade_2;
			case 2: return FCD_Jade_3;
			case 3: return FCD_Jade_4;
			}
			return 0;
		}
		/// <summary>
		/// Same index mapping as getFCD_Jade. An out-of-range index changes nothing and writes
		/// nothing to storage.
		/// </summary>
		public void setFCD_Jade(int p_idx, int v_val)
		{
			switch(p_idx)
			{
			case 0: FCD_Jade_1 = v_val; break;
			case 1: FCD_Jade_2 = v_val; break;
			case 2: FCD_Jade_3 = v_val; break;
			case 3: FCD_Jade_4 = v_val; break;
			}
		}
		
		/// <summary>
		/// フォーチューンホイールで獲得したゴールド
		/// </summary>
		private int m_FCD_Gold_1 = 0;
		public int FCD_Gold_1{
			get { return m_FCD_Gold_1; }
			set { m_FCD_Gold_1 = value;
				Perfs_FENRATRA.SetInt("u_d_fcd_g1", m_FCD_Gold_1);
			}
		}
		private int m_FCD_Gold_2 = 0;
		public int FCD_Gold_2{
			get { return m_FCD_Gold_2; }
			set { m_FCD_Gold_2 = value;
				Perfs_FENRATRA.SetInt("u_d_fcd_g2", m_FCD_Gold_2);
			}
		}
		private int m_FCD_Gold_3 = 0;
		public int FCD_Gold_3{
			get { return m_FCD_Gold_3; }
			set { m_FCD_Gold_3 = value;
				Perfs_FENRATRA.SetInt("u_d_fcd_g3", m_FCD_Gold_3);
			}
		}
		/// <summary>
		/// Gold has only three slots, so index 3 returns 0 here even though getFCD_Jade(3) reads a
		/// real slot.
		/// </summary>
		public int getFCD_Gold(int p_idx)
		{
			switch(p_idx)
			{
			case 0: return FCD_Gold_1;
			case 1: return FCD_Gold_2;
			case 2: return FCD_Gold_3;
			}
			return 0;
		}
		/// <summary>
		/// Indices outside 0 to 2, including 3, are ignored without any write.
		/// </summary>
		public void setFCD_Gold(int p_idx, int v_val)
		{
			switch(p_idx)
			{
			case 0: FCD_Gold_1 = v_val; break;
			case 1: FCD_Gold_2 = v_val; break;
			case 2: FCD_Gold_3 = v_val; break;
			}
		}
		
		/// <summary>
		/// ログインなどで獲得したゴールド
		/// </summary>
		private int m_Gold = 0;
		/// <summary>
		/// While the tutorial runs, reads and writes go to Gold_Tutorial, which is never saved.
		/// Tutorial gains and spending therefore leave m_Gold and the stored "u_d_g" value
		/// untouched; once isTutorial turns false, the getter returns m_Gold again.
		/// </summary>
		public int Gold{
			get {
				if (Tutorial_FENRATRA.isTutorial)
				{
					return Gold_Tutorial;
				}
				
				return m_Gold;
			}
			set {
				if (Tutorial_FENRATRA.isTutorial)
				{
					Gold_Tutorial = value;
				}
				else
				{
					m_Gold = value;
					Perfs_FENRATRA.SetInt("u_d_g", m_Gold);
				}
				
				// The same value reaches the top bar in both modes, so the counter shows the
				// tutorial balance during the tutorial. Both null checks let the setter run when
				// no top bar or gold counter exists.
				if (UI3D.Topbar != null && UI3D.Topbar.Num.Gold != null)
				{
					UI3D.Topbar.Num.Gold.setValue(value);
				}
			}
		}
		
		/// <summary>
		/// プレゼントで獲得したゴールド
		/// </summary>
		public int Present_Gold {get;set;}
		
		/// <summary>
		/// プレゼントで獲得したメダル
		/// </summary>
		public int Present_Medal {get;set;}
		
		/// <summary>
		/// プレゼントで購入したアイテム
		/// </summary>
		public int Present_Item {get;set;}
		
		/// <summary>
		/// ゲーム中に稼いだゴールド
		/// </summary>
		private int m_GoldInGame;
		/// <summary>
		/// Not saved; the value only lives in memory and is shown on UI3D.Game's gold counter.
		/// </summary>
		public int GoldInGame {
			get { return m_GoldInGame; }
			set { m_GoldInGame = value;
				if (UI3D.Topbar != null && UI3D.Game.Num.Gold != null)
				{
					UI3D.Game.Num.Gold.setValue(value);
				}
			}
		}
		
		/// <summary>
		/// 使用したゴールド
		/// </summary>
		private int m_GoldSpend = 0;
		/// <summary>
		/// Total gold spent, kept separately from Gold. Lowering Gold does not raise this value;
		/// callers must update both.
		/// </summary>
		public int GoldSpend{
			get { return m_GoldSpend; }
			set { m_GoldSpend = value;
				Perfs_FENRATRA.SetInt("u_d_g-s", m_GoldSpend);
			}
		}
		
		/// <summary>
		/// ミッションで使用された使用したゴールド
		/// </summary>
		private int m_GoldSpend_Mission = 0;
		public int GoldSpend_Mission{
			get { return m_GoldSpend_Mission; }
			set { m_GoldSpend_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_g-s"+UIEV_Mission.CurrentDate, m_GoldSpend_Mission);
			}
		}
		
		/// <summary>
		/// 使用したジュエル
		/// </summary>
		private int m_JadeSpend = 0;
		public int JadeSpend{
			get { return m_JadeSpend; }
			set { m_JadeSpend = value;
				Perfs_FENRATRA.SetInt("u_d_d-s", m_JadeSpend);
			}
		}
		
		/// <summary>
		/// ログインなどで獲得したジュエル
		/// </summary>
		private int m_Jade;
		/// <summary>
		/// Works like Gold: during the tutorial it reads and writes the unsaved Jade_Tutorial,
		/// otherwise m_Jade under "u_d_d", and the top bar jade counter shows whichever value was
		/// set.
		/// </summary>
		public int Jade {
			get {
				if (Tutorial_FENRATRA.isTutorial)
				{
					return Jade_Tutorial;
				}
				
				return m_Jade;
			}
			
			set {
				if (Tutorial_FENRATRA.isTutorial)
				{
					Jade_Tutorial = value;
				}
				else
				{
					m_Jade = value;
					Perfs_FENRATRA.SetInt("u_d_d", m_Jade);
				}
				
				if (UI3D.Topbar != null && UI3D.Topbar.Num.Jade != null)
				{
					UI3D.Topbar.Num.Jade.setValue(value);
				}
			}
		}
		
		/// <summary>
		/// 獲得メダル
		/// </summary>
		private int m_Medal;
		/// <summary>
		/// Unlike Gold and Jade, Medal has no tutorial redirect and no display update; every set is
		/// saved directly.
		/// </summary>
		public int Medal {
			get { return m_Medal; }
			set { m_Medal = value;
				Perfs_FENRATRA.SetInt("u_d_m", m_Medal);
			}
		}
		
		/// <summary>
		/// プレイ回数
		/// </summary>
		private int m_PlayTimes = 0;
		/// <summary>
		/// PlayTimes is the overall count, and the Free, SpeedRace, TimeAttack and Knockout
		/// counters below each have a date-keyed _Mission twin. No setter updates any other, so
		/// raising a mode counter does not raise PlayTimes.
		/// </summary>
		public int PlayTimes{
			get { return m_PlayTimes; }
			set { m_PlayTimes = value;
				Perfs_FENRATRA.SetInt("u_d_p-t", m_PlayTimes);
			}
		}
		
		private int m_PlayTimes_Mission = 0;
		public int PlayTimes_Mission{
			get { return m_PlayTimes_Mission; }
			set { m_PlayTimes_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_p-t"+UIEV_Mission.CurrentDate, m_PlayTimes_Mission);
			}
		}
		
		private int m_PlayTimes_Free = 0;
		public int PlayTimes_Free{
			get { return m_PlayTimes_Free; }
			set { m_PlayTimes_Free = value;
				Perfs_FENRATRA.SetInt("u_d_p-t_f", m_PlayTimes_Free);
			}
		}
		private int m_PlayTimes_Free_Mission = 0;
		public int PlayTimes_Free_Mission{
			get { return m_PlayTimes_Free_Mission; }
			set { m_PlayTimes_Free_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_p-t_f"+UIEV_Mission.CurrentDate, m_PlayTimes_Free_Mission);
			}
		}
		
		private int m_PlayTimes_SpeedRace = 0;
		public int PlayTimes_SpeedRace{
			get { return m_PlayTimes_SpeedRace; }
			set { m_PlayTimes_SpeedRace = value;
				Perfs_FENRATRA.SetInt("u_d_p-t_s", m_PlayTimes_SpeedRace);
			}
		}
		private int m_PlayTimes_SpeedRace_Mission = 0;
		public int PlayTimes_SpeedRace_Mission{
			get { return m_PlayTimes_SpeedRace_Mission; }
			set { m_PlayTimes_SpeedRace_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_p-t_s"+UIEV_Mission.CurrentDate, m_PlayTimes_SpeedRace_Mission);
			}
		}
		
		private int m_PlayTimes_TimeAttack = 0;
		public int PlayTimes_TimeAttack{
			get { return m_PlayTimes_TimeAttack; }
			set { m_PlayTimes_TimeAttack = value;
				Perfs_FENRATRA.SetInt("u_d_p-t_t", m_PlayTimes_TimeAttack);
			}
		}
		private int m_PlayTimes_TimeAttack_Mission = 0;
		public int PlayTimes_TimeAttack_Mission{
			get { return m_PlayTimes_TimeAttack_Mission; }
			set { m_PlayTimes_TimeAttack_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_p-t_t"+UIEV_Mission.CurrentDate, m_PlayTimes_TimeAttack_Mission);
			}
		}
		
		private int m_PlayTimes_Knockout = 0;
		public int PlayTimes_Knockout{
			get { return m_PlayTimes_Knockout; }
			set { m_PlayTimes_Knockout = value;
				Perfs_FENRATRA.SetInt("u_d_p-t_k", m_PlayTimes_Knockout);
			}
		}
		private int m_PlayTimes_Knockout_Mission = 0;
		public int PlayTimes_Knockout_Mission{
			get { return m_PlayTimes_Knockout_Mission; }
			set { m_PlayTimes_Knockout_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_p-t_k"+UIEV_Mission.CurrentDate, m_PlayTimes_Knockout_Mission);
			}
		}
		
		/// <summary>
		/// 選択キャラ
		/// </summary>
		private int m_Selected = -1;
		/// <summary>
		/// Starts at -1. The in-memory value always changes, but the save to "u_d_s" and the top
		/// bar refresh happen only when UIEV_Chase.isShoot is false, no BlackCat lead step is
		/// active, and neither push-super step is TryUse or PushGiftSuper. Until a later set passes
		/// every check, Selected and the stored value can differ.
		/// </summary>
		public int Selected {
			get { return m_Selected; }
			set { m_Selected = value;
				//アシストの有り無しでも使っているため、使用してきた場合は、保存しない。
				if (!UIEV_Chase.isShoot)
				{
					if (UIEV_Lead.mLeadTur != UIEV_Lead.LeadTur.BlackCatUsing
					    && UIEV_Lead.mLeadTur != UIEV_Lead.LeadTur.BlackCat2Using)
					{
						//プッシュタイムで選択キャラが変動するためここでは入れないようにしておく
						if (UIEV_Deposer.GetFirstCompletePushSuper != UIEV_Deposer.PushSuperStep.TryUse
						    && UIEV_Deposer.GetFirstCompletePushSuper != UIEV_Deposer.PushSuperStep.PushGiftSuper
						    && UIEV_Chase.GetFirstCompletePushSuper != UIEV_Chase.PushSuperStep.TryUse
						    && UIEV_Chase.GetFirstCompletePushSuper != UIEV_Chase.PushSuperStep.PushGiftSuper)
						{
							// Update_Topbar runs only after the save, so the top bar follows the
							// stored choice and not a temporary one.
							Perfs_FENRATRA.SetInt("u_d_s", m_Selected);
							
							//Topbarの更新
							Chara_FENRATRA.Update_Topbar();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// 連続ログイン現在日
		/// </summary>
		private int m_ContinuousLoginDay;
		/// <summary>
		/// The three continuous-login counters are saved independently with no range checks;
		/// keeping them consistent with each other is up to the caller.
		/// </summary>
		public int ContinuousLoginDay {
			get { return m_ContinuousLoginDay; }
			set { m_ContinuousLoginDay = value;
				Perfs_FENRATRA.SetInt("u_d_c-l-d", m_ContinuousLoginDay);
			}
		}
		
		/// <summary>
		/// 連続ログイン受取数
		/// </summary>
		private int m_ContinuousLoginReceived;
		public int ContinuousLoginReceived {
			get { return m_ContinuousLoginReceived; }
			set { m_ContinuousLoginReceived = value;
				Perfs_FENRATRA.SetInt("u_d_c-l-r", m_ContinuousLoginReceived);
			}
		}
		
		/// <summary>
		/// 連続ログイン日数
		/// </summary>
		private int m_ContinuousLoginTimes;
		public int ContinuousLoginTimes {
			get { return m_ContinuousLoginTimes; }
			set { m_ContinuousLoginTimes = value;
				Perfs_FENRATRA.SetInt("u_d_c-l-t", m_ContinuousLoginTimes);
			}
		}
		
		/// <summary>
		/// SP報酬受取数
		/// </summary>
		private int m_SpecialLoginTimes;
		/// <summary>
		/// Count of special rewards received, saved under its own key and not tied to the
		/// continuous-login counters.
		/// </summary>
		public int SpecialLoginTimes {
			get { return m_SpecialLoginTimes; }
			set { m_SpecialLoginTimes = value;
				Perfs_FENRATRA.SetInt("u_d_sp-l-t", m_SpecialLoginTimes);
			}
		}
		
		/// <summary>
		/// 解除しているフリーモード段階
		/// </summary>
		private int m_Unlock_Free;
		/// <summary>
		/// Free-mode and story unlock stages are plain integers; the setters accept any value,
		/// including lower ones, and save it as given.
		/// </summary>
		public int Unlock_Free {
			get { return m_Unlock_Free; }
			set { m_Unlock_Free = value;
				Perfs_FENRATRA.SetInt("u_d_u_f", m_Unlock_Free);
			}
		}
		
		/// <summary>
		/// 解除しているストーリー段階
		/// </summary>
		private int m_Unlock_Story;
		public int Unlock_Story {
			get { return m_Unlock_Story; }
			set { m_Unlock_Story = value;
				Perfs_FENRATRA.SetInt("u_d_u_s", m_Unlock_Story);
			}
		}
		
		/// <summary>
		/// チャプタークリアボーナスの受領済み
		/// </summary>
		private IntArySL m_IA_ChapterClearBonus;
		/// <summary>
		/// Built on first access with one slot per entry in Value_FENRATRA.Story.Ary_Data at that
		/// moment. The offset flag is true, so indices are one-based: Get(1) reads slot 0.
		/// </summary>
		public IntArySL IA_ChapterClearBonus{
			get {
				if (m_IA_ChapterClearBonus == null)
				{
					m_IA_ChapterClearBonus = new IntArySL(true, Value_FENRATRA.Story.Ary_Data.Length, "u_d_ccb");
				}
				return m_IA_ChapterClearBonus;
			}
		}
		
		/// <summary>
		/// 勝利数
		/// </summary>
		private int m_Win;
		/// <summary>
		/// Each assignment saves the value and then refreshes the top bar. Of the win counters,
		/// only Win and Win_Mission trigger this refresh.
		/// </summary>
		public int Win {
			get { return m_Win; }
			set { m_Win = value;
				Perfs_FENRATRA.SetInt("u_d_w", m_Win);
				//Topbarの更新
				//追加故障注意
				Chara_FENRATRA.Update_Topbar();
			}
		}
		
		private int m_Win_Mission = 0;
		public int Win_Mission{
			get { return m_Win_Mission; }
			set { m_Win_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_w"+UIEV_Mission.CurrentDate, m_Win_Mission);
				//追加故障注意
				Chara_FENRATRA.Update_Topbar();
			}
		}
		
		/// <summary>
		/// The per-mode win counters and their date-keyed twins only save; they trigger no display
		/// refresh and do not add to Win.
		/// </summary>
		private int m_Win_SpeedRace = 0;
		public int Win_SpeedRace{
			get { return m_Win_SpeedRace; }
			set { m_Win_SpeedRace = value;
				Perfs_FENRATRA.SetInt("u_d_w_s", m_Win_SpeedRace);
			}
		}
		private int m_Win_SpeedRace_Mission = 0;
		public int Win_SpeedRace_Mission{
			get { return m_Win_SpeedRace_Mission; }
			set { m_Win_SpeedRace_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_w_s"+UIEV_Mission.CurrentDate, m_Win_SpeedRace_Mission);
			}
		}
		
		private int m_Win_TimeAttack = 0;
		public int Win_TimeAttack{
			get { return m_Win_TimeAttack; }
			set { m_Win_TimeAttack = value;
				Perfs_FENRATRA.SetInt("u_d_w_t", m_Win_TimeAttack);
			}
		}
		private int m_Win_TimeAttack_Mission = 0;
		public int Win_TimeAttack_Mission{
			get { return m_Win_TimeAttack_Mission; }
			set { m_Win_TimeAttack_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_w_t"+UIEV_Mission.CurrentDate, m_Win_TimeAttack_Mission);
			}
		}
		
		private int m_Win_Knockout = 0;
		public int Win_Knockout{
			get { return m_Win_Knockout; }
			set { m_Win_Knockout = value;
				Perfs_FENRATRA.SetInt("u_d_w_k", m_Win_Knockout);
			}
		}
		private int m_Win_Knockout_Mission = 0;
		public int Win_Knockout_Mission{
			get { return m_Win_Knockout_Mission; }
			set { m_Win_Knockout_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_w_k"+UIEV_Mission.CurrentDate, m_Win_Knockout_Mission);
			}
		}
		
		/// <summary>
		/// 使用したミッションアイテム
		/// </summary>
		private int m_ItemBuy_Boost = 0;
		/// <summary>
		/// The item statistics come in three groups (Buy, Cost, Used) for four items (Boost,
		/// Shield, Missile, Stealth), and each has a date-keyed _Mission twin, giving 24
		/// properties. Each one only saves its own value.
		/// </summary>
		public int ItemBuy_Boost{
			get { return m_ItemBuy_Boost; }
			set { m_ItemBuy_Boost = value;
				Perfs_FENRATRA.SetInt("u_d_i-b_b", m_ItemBuy_Boost);
			}
		}
		
		/// <summary>
		/// 使用したミッションアイテム
		/// </summary>
		private int m_ItemBuy_Shield = 0;
		public int ItemBuy_Shield{
			get { return m_ItemBuy_Shield; }
			set { m_ItemBuy_Shield = value;
				Perfs_FENRATRA.SetInt("u_d_i-b_s", m_ItemBuy_Shield);
			}
		}
		
		/// <summary>
		/// 使用したミッションアイテム
		/// </summary>
		private int m_ItemBuy_Missile = 0;
		public int ItemBuy_Missile{
			get { return m_ItemBuy_Missile; }
			set { m_ItemBuy_Missile = value;
				Perfs_FENRATRA.SetInt("u_d_i-b_m", m_ItemBuy_Missile);
			}
		}
		
		/// <summary>
		/// 使用したミッションアイテム
		/// </summary>
		private int m_ItemBuy_Stealth = 0;
		public int ItemBuy_Stealth{
			get { return m_ItemBuy_Stealth; }
			set { m_ItemBuy_Stealth = value;
				Perfs_FENRATRA.SetInt("u_d_i-b_t", m_ItemBuy_Stealth);
			}
		}
		
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemBuy_Boost_Mission = 0;
		public int ItemBuy_Boost_Mission{
			get { return m_ItemBuy_Boost_Mission; }
			set { m_ItemBuy_Boost_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-b_b"+UIEV_Mission.CurrentDate, m_ItemBuy_Boost_Mission);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemBuy_Shield_Mission = 0;
		public int ItemBuy_Shield_Mission{
			get { return m_ItemBuy_Shield_Mission; }
			set { m_ItemBuy_Shield_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-b_s"+UIEV_Mission.CurrentDate, m_ItemBuy_Shield_Mission);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemBuy_Missile_Mission = 0;
		public int ItemBuy_Missile_Mission{
			get { return m_ItemBuy_Missile_Mission; }
			set { m_ItemBuy_Missile_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-b_m"+UIEV_Mission.CurrentDate, m_ItemBuy_Missile_Mission);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemBuy_Stealth_Mission = 0;
		public int ItemBuy_Stealth_Mission{
			get { return m_ItemBuy_Stealth_Mission; }
			set { m_ItemBuy_Stealth_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-b_t"+UIEV_Mission.CurrentDate, m_ItemBuy_Stealth_Mission);
			}
		}
		
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemCost_Boost = 0;
		/// <summary>
		/// Cost counters are separate from GoldSpend and JadeSpend; recording an item cost here
		/// does not change those totals.
		/// </summary>
		public int ItemCost_Boost{
			get { return m_ItemCost_Boost; }
			set { m_ItemCost_Boost = value;
				Perfs_FENRATRA.SetInt("u_d_i-c_b", m_ItemCost_Boost);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemCost_Shield = 0;
		public int ItemCost_Shield{
			get { return m_ItemCost_Shield; }
			set { m_ItemCost_Shield = value;
				Perfs_FENRATRA.SetInt("u_d_i-c_s", m_ItemCost_Shield);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemCost_Missile = 0;
		public int ItemCost_Missile{
			get { return m_ItemCost_Missile; }
			set { m_ItemCost_Missile = value;
				Perfs_FENRATRA.SetInt("u_d_i-c_m", m_ItemCost_Missile);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemCost_Stealth = 0;
		public int ItemCost_Stealth{
			get { return m_ItemCost_Stealth; }
			set { m_ItemCost_Stealth = value;
				Perfs_FENRATRA.SetInt("u_d_i-c_t", m_ItemCost_Stealth);
			}
		}
		
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemCost_Boost_Mission = 0;
		public int ItemCost_Boost_Mission{
			get { return m_ItemCost_Boost_Mission; }
			set { m_ItemCost_Boost_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-c_b"+UIEV_Mission.CurrentDate, m_ItemCost_Boost_Mission);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemCost_Shield_Mission = 0;
		public int ItemCost_Shield_Mission{
			get { return m_ItemCost_Shield_Mission; }
			set { m_ItemCost_Shield_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-c_s"+UIEV_Mission.CurrentDate, m_ItemCost_Shield_Mission);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemCost_Missile_Mission = 0;
		public int ItemCost_Missile_Mission{
			get { return m_ItemCost_Missile_Mission; }
			set { m_ItemCost_Missile_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-c_m"+UIEV_Mission.CurrentDate, m_ItemCost_Missile_Mission);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemCost_Stealth_Mission = 0;
		public int ItemCost_Stealth_Mission{
			get { return m_ItemCost_Stealth_Mission; }
			set { m_ItemCost_Stealth_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-c_t"+UIEV_Mission.CurrentDate, m_ItemCost_Stealth_Mission);
			}
		}
		
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemUsed_Boost = 0;
		/// <summary>
		/// Used counters are independent of the Buy counters, so the two can diverge if callers
		/// update only one.
		/// </summary>
		public int ItemUsed_Boost{
			get { return m_ItemUsed_Boost; }
			set { m_ItemUsed_Boost = value;
				Perfs_FENRATRA.SetInt("u_d_i-u_b", m_ItemUsed_Boost);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemUsed_Shield = 0;
		public int ItemUsed_Shield{
			get { return m_ItemUsed_Shield; }
			set { m_ItemUsed_Shield = value;
				Perfs_FENRATRA.SetInt("u_d_i-u_s", m_ItemUsed_Shield);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemUsed_Missile = 0;
		public int ItemUsed_Missile{
			get { return m_ItemUsed_Missile; }
			set { m_ItemUsed_Missile = value;
				Perfs_FENRATRA.SetInt("u_d_i-u_m", m_ItemUsed_Missile);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemUsed_Stealth = 0;
		public int ItemUsed_Stealth{
			get { return m_ItemUsed_Stealth; }
			set { m_ItemUsed_Stealth = value;
				Perfs_FENRATRA.SetInt("u_d_i-u_t", m_ItemUsed_Stealth);
			}
		}
		
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemUsed_Boost_Mission = 0;
		public int ItemUsed_Boost_Mission{
			get { return m_ItemUsed_Boost_Mission; }
			set { m_ItemUsed_Boost_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-u_b"+UIEV_Mission.CurrentDate, m_ItemUsed_Boost_Mission);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemUsed_Shield_Mission = 0;
		public int ItemUsed_Shield_Mission{
			get { return m_ItemUsed_Shield_Mission; }
			set { m_ItemUsed_Shield_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-u_s"+UIEV_Mission.CurrentDate, m_ItemUsed_Shield_Mission);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemUsed_Missile_Mission = 0;
		public int ItemUsed_Missile_Mission{
			get { return m_ItemUsed_Missile_Mission; }
			set { m_ItemUsed_Missile_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-u_m"+UIEV_Mission.CurrentDate, m_ItemUsed_Missile_Mission);
			}
		}
		
		/// <summary>
		/// 複利用したミッションアイテム
		/// </summary>
		private int m_ItemUsed_Stealth_Mission = 0;
		public int ItemUsed_Stealth_Mission{
			get { return m_ItemUsed_Stealth_Mission; }
			set { m_ItemUsed_Stealth_Mission = value;
				Perfs_FENRATRA.SetInt("u_d_i-u_t"+UIEV_Mission.CurrentDate, m_ItemUsed_Stealth_Mission);
			}
		}
		
		/// <summary>
		/// Holds four lazily built arrays for p_idx 1 to 4; any other p_idx returns null, so
		/// callers must check. For example, p_idx 2 uses slot 1, has calcStageCount(2) entries, is
		/// saved under "u_d_uls_2", and takes zero-based indices because the offset flag is false.
		/// </summary>
		private IntArySL[] m_Ary_UnlockStage = new IntArySL[4];
		public IntArySL getIA_UnlockStage(int p_idx)
		{
			int n = p_idx - 1;
			if (n < 0 || n >= m_Ary_UnlockStage.Length)
			{
				return null;
			}
			
			if (m_Ary_UnlockStage[n] == null)
			{
				m_Ary_UnlockStage[n] = new IntArySL(false, Value_FENRATRA.Story.calcStageCount(p_idx), "u_d_uls_"+p_idx);
			}
			return m_Ary_UnlockStage[n];
		}
		
		/// <summary>
		/// Same pattern as getIA_UnlockStage, with keys starting "u_d_p_s_"; valid p_idx is 1 to 4,
		/// and anything else returns null.
		/// </summary>
		private IntArySL[] m_Ary_Plot_Stage = new IntArySL[4];
		public IntArySL getIA_Plot_Stage(int p_idx)
		{
			int n = p_idx - 1;
			if (n < 0 || n >= m_Ary_Plot_Stage.Length)
			{
				return null;
			}
			
			if (m_Ary_Plot_Stage[n] == null)
			{
				m_Ary_Plot_Stage[n] = new IntArySL(false, Value_FENRATRA.Story.calcStageCount(p_idx), "u_d_p_s_"+p_idx);
			}
			return m_Ary_Plot_Stage[n];
		}
		
		/// <summary>
		/// One zero-based slot per mission definition, sized from Mission.Ary_Data.Length at first
		/// access.
		/// </summary>
		private IntArySL m_IA_MissionReceive;
		public IntArySL IA_MissionReceive{
			get {
				if (m_IA_MissionReceive == null)
				{
					m_IA_MissionReceive = new IntArySL(false, Value_FENRATRA.Mission.Ary_Data.Length, "u_d_m_r");
				}
				return m_IA_MissionReceive;
			}
		}
		
		private IntArySL m_IA_MissionRemind;
		public IntArySL IA_MissionRemind{
			get {
				if (m_IA_MissionRemind == null)
				{
					m_IA_MissionRemind = new IntArySL(false, Value_FENRATRA.Mission.Ary_Data.Length, "u_d_m_h");
				}
				return m_IA_MissionRemind;
			}
		}
		
		/// <summary>
		/// Fixed at five zero-based slots regardless of how many missions exist; Set(5) and higher
		/// are ignored.
		/// </summary>
		private IntArySL m_IA_MissionRefreshData;
		public IntArySL IA_MissionRefreshData{
			get {
				if (m_IA_MissionRefreshData == null)
				{
					m_IA_MissionRefreshData = new IntArySL(false, 5, "u_d_m_rd");
				}
				return m_IA_MissionRefreshData;
			}
		}
		
		/// <summary>
		/// Seven slots with the offset flag on, so valid indices run from 1 to 7: Get(1) reads slot
		/// 0, and Get(0) or Get(8) returns -1.
		/// </summary>
		private IntArySL m_IA_Gift;
		public IntArySL IA_Gift{
			get {
				if (m_IA_Gift == null)
				{
					m_IA_Gift = new IntArySL(true, 7, "u_d_g-r");
				}
				return m_IA_Gift;
			}
		}
		
		
		/// <summary>
		/// One zero-based slot per achievement, sized from Achieve.Ary_Data.Length at first access.
		/// </summary>
		private IntArySL m_IA_AchieveReceive;
		public IntArySL IA_AchieveReceive{
			get {
				if (m_IA_AchieveReceive == null)
				{
					m_IA_AchieveReceive = new IntArySL(false, Value_FENRATRA.Achieve.Ary_Data.Length, "u_d_a_r");
				}
				return m_IA_AchieveReceive;
			}
		}
		
		private IntArySL m_IA_AchieveRemind;
		public IntArySL IA_AchieveRemind{
			get {
				if (m_IA_AchieveRemind == null)
				{
					m_IA_AchieveRemind = new IntArySL(false, Value_FENRATRA.Achieve.Ary_Data.Length, "u_d_a_h");
				}
				return m_IA_AchieveRemind;
			}
		}
		
		/// <summary>
		/// The long is saved as its decimal text through SetString; for example, 1234567890123
		/// becomes "1234567890123". Its key lacks the "u_d_" prefix the other keys share.
		/// </summary>
		private long m_MissionTime = 0;
		public long MissionTime{
			get { return m_MissionTime; }
			set { m_MissionTime = value;
				Perfs_FENRATRA.SetString("u_m-t", m_MissionTime.ToString());
			}
		}
		
		/// <summary>
		/// Also saved as decimal text, under "u_d_l-t".
		/// </summary>
		private long m_LoginTime = 0;
		public long LoginTime{
			get { return m_LoginTime; }
			set { m_LoginTime = value;
				Perfs_FENRATRA.SetString("u_d_l-t", m_LoginTime.ToString());
			}
		}
		
		/// <summary>
		/// A fixed-length int array tied to one storage key. With the offset flag set, Get and Set
		/// treat index 1 as the first slot, while Load and Save always work on raw slots from 0.
		/// </summary>
		public class IntArySL
		{
			private bool m_Offset;
			private string m_Key;
			private int[] m_Ary;
			
			public IntArySL(bool p_ofs, int p_cnt, string p_key)
			{
				m_Key = p_key;
				m_Offset = p_ofs;
				m_Ary = new int[p_cnt];
			}
			
			/// <summary>
			/// Counts nonzero entries; for {1,0,2} the result is 2. Negative values count too.
			/// </summary>
			public int calcCount()
			{
				int n = 0;
				if (m_Ary == null)
					return 0;
				
				for (int i = 0; i < m_Ary.Length; i++)
				{
					if (m_Ary[i] != 0)
					{
						n++;
					}
				}
				return n;
			}
			
			/// <summary>
			/// Returns -1 for an out-of-range index, which a caller can tell apart from real data
			/// only if stored values are never -1. With the offset on and length 7, Get(7) reads
			/// slot 6 and Get(8) returns -1.
			/// </summary>
			public int Get(int p_idx)
			{
				int n = p_idx;
				if (m_Offset) n--;
				if (n < 0 || n >= m_Ary.Length) return -1;
				return m_Ary[n];
			}
			
			/// <summary>
			/// An out-of-range index returns before anything is written. Otherwise the whole array
			/// is serialized and saved on every call, so setting many entries in a loop repeats the
			/// full save each time.
			/// </summary>
			public void Set(int p_idx, int p_val)
			{
				int n = p_idx;
				if (m_Offset) n--;
				if (n < 0 || n >= m_Ary.Length) return;
				m_Ary[n] = p_val;
				Perfs_FENRATRA.SetString(m_Key, Save());
			}
			
			/// <summary>
			/// Copies only the overlapping prefix: stored values beyond the array length are
			/// dropped, and slots with no stored value keep their current contents. Nothing is
			/// written back to storage here.
			/// </summary>
			public void Load(string p_val)
			{
				int[] aryVal = QUALARA.String_QUALARA.toArray_Int(p_val);
				for(int i = 0; i < m_Ary.Length; i++)
				{
					if (i >= aryVal.Length) break;
					m_Ary[i] = aryVal[i];
				}
			}
			
			/// <summary>
			/// Joins all slots with commas, so {3,0,5} becomes "3,0,5"; a zero-length array gives
			/// an empty string.
			/// </summary>
			public string Save()
			{
				string str = string.Empty;
				for(int i = 0; i < m_Ary.Length; i++)
				{
					if (str.Length > 0)
						str += ",";
					str += m_Ary[i];
				}
				return str;
			}
		}
	}
}
