/*
 * Builds a scrollable list of tiered achievements, with one row for each entry of
 * Value_FENRATRA.Achieve.Ary_Data, and lets the player claim tier rewards. Init must run first: it
 * moves the shared template widgets under the first record, clones that record once per
 * achievement, and hangs each row's numbers and images on its clone. It then fills each row
 * through P_Setup and moves claimable rows upward with P_SetTop. Progress comes from
 * P_getTermValue and P_determineLevel, compared with the player's stored count of received tiers.
 * Touch handlers scroll a shared container, and each navigation method calls P_Cleanup, which
 * returns borrowed elements to the Achieve root and unregisters the handlers.
 */
using QUALARA;
using static QUALARA.UICore;
using FUI;
using UnityEngine;

namespace FENRATRA
{
	public class UIEV_Achieve
	{
		#region 常量
		/// <summary>
		/// Clones are named with this prefix plus their achievement index, e.g. "record_3".
		/// </summary>
		public const string Prefix_Record = "record_";
		/// <summary>
		/// Preferences key under which mGetedAchievenum stores the total number of claimed tiers.
		/// </summary>
		private const string GetedAchievenumKey = "GetedAchievenumsKey";
		#endregion

		#region 局部变量
		/// <summary>
		/// True while a drag that began inside the dialog bound is in progress; E_Moved ignores
		/// moves otherwise.
		/// </summary>
		private static bool m_Down = false;
		/// <summary>
		/// Screen Y of the last touch event, used to turn each move into a delta.
		/// </summary>
		private static int m_Last_Y = 0;
		/// <summary>
		/// Current scroll offset, kept between 0 and GameCfg_FENRATRA.Scroll.Achieve.Max and
		/// written straight into the container's local Y.
		/// </summary>
		private static int m_Scroll_Cur = 0;

		private static Transform m_TF_Container;
		private static GameObject m_GO_Complete = null;
		/// <summary>
		/// Row clones indexed by achievement index, not by on-screen slot, since P_SetTop may swap
		/// their positions.
		/// </summary>
		private static Transform[] m_TF_Record = null;

		private static Button[] m_Ary_Btn_Done = null;
		private static Button[] m_Ary_Btn_Receive = null;

		//记录位置
		private static Vector3 m_Pos_Bonus;
		/// <summary>
		/// Local positions of element 0 of each per-row array, saved in Init before rows are built
		/// so P_Cleanup can put every element of that kind back there.
		/// </summary>
		private static Vector3 m_Pos_Prgs_Level;
		private static Vector3 m_Pos_Prgs_Term;
		private static Vector3 m_Pos_Descrip;
		private static Vector3 m_Pos_Name;
		/// <summary>
		/// Unlike the others, one position is saved for each of the 14 Ary_Term elements, and
		/// P_Cleanup restores them one by one.
		/// </summary>
		private static Vector3[] m_Pos_Term;
		private static int getedAchievenum;
		/// <summary>
		/// Threshold shown per row, indexed as [achievement index][received tiers, capped at 4], so
		/// the achievement list must not exceed 14 entries.
		/// </summary>
		private static int[][] m_AA_Term = new int[14][]
		{
			new int[5] { 8, 20, 35, 80, 150 },		//Collect_Win
			new int[5] { 8, 20, 35, 80, 150 },		//Collect_SpeedRace
			new int[5] { 8, 20, 35, 80, 150 },		//Collect_Knockout
			new int[5] { 8, 20, 35, 80, 150 },		//Collect_TimeAttack
			new int[5] { 10000, 50000, 150000, 300000, 500000 },		//Collect_CarCoin
			new int[5] { 250000, 500000, 1000000, 2000000, 4000000 },	//Collect_CarCost
			new int[5] { 35, 80, 150, 350, 800 }, //Collect_DiamondPay
			new int[5] { 2, 3, 4, 5, 6 },		//Collect_UnlockCount
			new int[5] { 1, 2, 3, 4, 5 },		//Collect_SkillyFull
			new int[5] { 8, 20, 50, 100, 200 },	//Collect_BonusRandom
			new int[5] { 8, 20, 35, 80, 150 },	//Collect_Booster
			new int[5] { 8, 20, 35, 80, 150 },  //Collect_Magnetic
			new int[5] { 8, 20, 35, 80, 150 },	//Collect_Missle
			new int[5] { 8, 20, 35, 80, 150 },  //Collect_Shield
		};
		#endregion

		/// <summary>
		/// Set by P_checkComplete when any achievement has an unclaimed tier; cleared at the start
		/// of each checkComplete run.
		/// </summary>
		public static bool Dirty { get; set; }

        /// <summary>
        /// Reads the stored value on every get and writes it on every set, so ++ persists at once;
        /// the static field only mirrors the last value.
        /// </summary>
        public static int mGetedAchievenum
        {
            get
            {
                getedAchievenum = Perfs_FENRATRA.GetInt(GetedAchievenumKey);
                return getedAchievenum;
            }
            set
            {
                getedAchievenum = value;
                Perfs_FENRATRA.SetInt(GetedAchievenumKey, getedAchievenum);
            }
        }


        //! 记录当前进入成就界面前一个界面的状态，当进入成就界面后重置
        public static bool isEnterAchieve { get; set; }

		//表示是否正在播放动画
        public static bool isPlaying
		{
			get {
                // False when there is no completion object or it has no animation; otherwise
                // reports whether that animation is running.
                if (null == m_GO_Complete)
                {
                    return false;
                }
                if (null == m_GO_Complete.animation)
                {
                    return false;
                }
				return m_GO_Complete.animation.isPlaying;
			}
		}

		#region 构造
		public static void Init() {
			// P_SetTop counts rows already moved to the top in add, so the count must start from
			// zero each time the list is rebuilt.
			add = 0;
			
			
			//外接UI
			GRT_UI_FENRATRA.Overlay(UI3D.Achieve.ID, true);
			
			//关联事件
			Input_QUALARA.registerTouch_Began(E_Began);
			Input_QUALARA.registerTouch_Ended(E_Ended);
			Input_QUALARA.registerTouch_Moved(E_Moved);
			
			//滚动列表
			m_Scroll_Cur = 0;
			int last_height;
			// Row pitch in world units, taken from the Y gap between the first and second template
			// records and truncated to int; e.g. 412.0 and 292.0 give 120.
			last_height = (int)(UI3D.Achieve.Img.Record_1nd.TF.position.y - UI3D.Achieve.Img.Record_2nd.TF.position.y); 
			UI3D.Achieve.Img.Record_2nd.Hide();

			//先复制第一个成就记录
			Transform t, pl;
			GameObject clone;
            Transform record_1nd = UI3D.Achieve.Img.Record_1nd.TF;
            Vector3 pos_record_1nd = record_1nd.position;
            record_1nd.name = Prefix_Record + 0;
			// Moving the shared buttons, stars, icons and frames under the template first means
			// each Instantiate below copies them into every row.
			P_changeParent(record_1nd);
			record_1nd.gameObject.SetActive(true);

			//初始化容器
			m_TF_Container = UI3D.Achieve.TF.FindChild("ScrollContainer");
			// Reuses an existing ScrollContainer child or creates one, so scrolling moves all rows
			// together.
			if (null == m_TF_Container) {
				m_TF_Container = GO_QUALARA.New("ScrollContainer", UI3D.Achieve.TF);
			}
			m_TF_Container.localScale = Vector3.one;
			
			//按钮数组
			m_Ary_Btn_Done = new Button[Value_FENRATRA.Achieve.Ary_Data.Length];
			m_Ary_Btn_Receive = new Button[Value_FENRATRA.Achieve.Ary_Data.Length];

			//记录位置
			m_Pos_Bonus = UI3D.Achieve.Num.Ary_Bonus[0].TF.localPosition;
			m_Pos_Prgs_Level = UI3D.Achieve.Num.Ary_Prgs_Level[0].TF.localPosition;
			m_Pos_Prgs_Term = UI3D.Achieve.Num.Ary_Prgs_Term[0].TF.localPosition;
			m_Pos_Descrip = UI3D.Achieve.Img.Ary_Descrip[0].TF.localPosition;
			m_Pos_Name = UI3D.Achieve.Img.Ary_Name[0].TF.localPosition;
			m_Pos_Term = new Vector3[14];
			Vector3 v;
			// Reads exactly 14 Ary_Term elements, matching the rows of m_AA_Term.
			for(int i = 0; i < 14; i++){
				m_Pos_Term[i] = UI3D.Achieve.Num.Ary_Term[i].TF.localPosition;
			}
			
			//克隆记录
			m_TF_Record = new Transform[Value_FENRATRA.Achieve.Ary_Data.Length];
			for (int i = 0; i < Value_FENRATRA.Achieve.Ary_Data.Length; i++) {
				// Each clone starts at the current row position; pos_record_1nd drops by one row
				// height per iteration, so row i sits i row heights below the template.
				clone = (GameObject)GameObject.Instantiate(record_1nd.gameObject);
				t = clone.transform;
				m_TF_Record[i] = t;
				t.name = Prefix_Record + i;
				t.position = pos_record_1nd;
				t.parent = m_TF_Container;
				t.localScale = record_1nd.localScale;
				
				//克隆FUI部分
				pl = UI3D.Achieve.Num.Ary_Bonus[i].TF;
				// Assigning Transform.parent keeps the world position, so the element would stay
				// on the template row; lowering it by i row heights divided by Scale.y moves it
				// down with its clone. Example: height 120, i = 2 and Scale.y 2 give a local drop
				// of 120.
				pl.parent = t;
				v = pl.localPosition;
				v.y -= last_height * i / Scale.y;
				pl.localPosition = v;
				
				pl = UI3D.Achieve.Num.Ary_Prgs_Level[i].TF;
				pl.parent = t;
				v = pl.localPosition;
				v.y -= last_height * i / Scale.y;
				pl.localPosition = v;

				pl = UI3D.Achieve.Num.Ary_Prgs_Term[i].TF;
				pl.parent = t;
				v = pl.localPosition;
				v.y -= last_height * i / Scale.y;
				pl.localPosition = v;

				pl = UI3D.Achieve.Img.Ary_Descrip[i].TF;
				pl.parent = t;
				v = pl.localPosition;
				v.y -= last_height * i / Scale.y;
				pl.localPosition = v;

				pl = UI3D.Achieve.Img.Ary_Name[i].TF;
				pl.parent = t;
				v = pl.localPosition;
				v.y -= last_height * i / Scale.y;
				pl.localPosition = v;

				pl = UI3D.Achieve.Num.Ary_Term[i].TF;
				pl.parent = t;
				v = pl.localPosition;
				v.y -= last_height * i / Scale.y;
				pl.localPosition = v;
				
				pos_record_1nd.y -= last_height;
				
				//按钮
				Button btn = UI3D.Achieve.LinkButton("btn31_receive", t);
				btn.Fui.Bind(UI3D.Achieve.Btn.Receive.Fui.Mgr);
				m_Ary_Btn_Receive[i] = btn;
				btn.TF.name = "btn31_recv_" + i;
				btn.Index = i;
				btn.E_Click = E_Click_Receive;
				
				btn = UI3D.Achieve.LinkButton("btn31_done", t);
				btn.Fui.Bind(UI3D.Achieve.Btn.Done.Fui.Mgr);
				m_Ary_Btn_Done[i] = btn;
				btn.TF.name = "btn31_done_" + i;
				btn.Index = i;
				// The done button gets no click handler and a check that returns false for every
				// target.
				btn.E_Check = (Clickable p_tgt) => { return false; };
				
				//初始化
				P_Setup(i, t);
                //交换排序
                P_SetTop(i, t);
			}
			//初始化
			P_Update_Prgs();

			//隐藏原件
			record_1nd.gameObject.SetActive(false);
        }
        #endregion
		
		#region 点击活动
		/// <summary>
		/// Claims one tier per click. Example: thresholds 8, 20, 35, 80, 150 and a value of 25 give
		/// level 2; with 0 tiers received, tier 0 is paid and the count becomes 1, a second click
		/// pays tier 1, and a third returns early.
		/// </summary>
		private static void E_Click_Receive(Clickable p_tgt) {
			int id = 0;
			int level = 0;
			Value_Achieve_FENRATRA.AchieveData data = Value_FENRATRA.Achieve.Ary_Data[p_tgt.Index];
			
			//判断条件达成情况
			id = P_getTermValue(data.TermType);
			level = P_determineLevel(data, id);

			//当前领取位置
			int cur_id = Player_FENRATRA.me.Data.IA_AchieveReceive.Get(p_tgt.Index);
			// Nothing is claimable once the received count has caught up with the level reached.
			if (cur_id >= level) {
				return;
			}
			
			//奖励
			Value_Achieve_FENRATRA.LevelData ld = data.Ary_Data[cur_id];
			cur_id++;
			Player_FENRATRA.me.Data.IA_AchieveReceive.Set(p_tgt.Index, cur_id);
			
			//提示
			switch(ld.BonusType){
			// Bonus type 1 pays gold, 2 pays jade (announced as diamonds) and 3 pays medals; any
			// other type pays nothing, but the tier still counts as received.
			case 1:
				Player_FENRATRA.me.Data.Gold += ld.BonusCount;
                Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Achieve, new object[] { MessageBonusType_FENRATRA.Gold, ld.BonusCount }));
                break;
			case 2:
				Player_FENRATRA.me.Data.Jade += ld.BonusCount;
                Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Achieve, new object[] { MessageBonusType_FENRATRA.Diamond, ld.BonusCount }));
                break;
			case 3:
				Player_FENRATRA.me.Data.Medal += ld.BonusCount;
                Message_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.Achieve, new object[] { MessageBonusType_FENRATRA.Medal, ld.BonusCount }));
                break;
			default:
                break;
			}
			// Only this row is refreshed; its slot in the list is not recomputed.
			P_Setup(p_tgt.Index, m_TF_Record[p_tgt.Index]);
            // The total of claimed tiers goes up by one whatever the bonus type.
            mGetedAchievenum++;
            P_Update_Prgs();

			// Starts showing the queued reward message.
			Message_FENRATRA.Begin();
		}
		#endregion
		
		#region 触摸事件
		private static bool E_Began(Touch_QUALARA p_val) {
			// Computes the dialog bound on first use; touches outside it do not start a drag.
			if (null == UI3D.Achieve.Dlg.Bound) {
				UI3D.Achieve.Dlg.RecalculateBound();
			}
			if (!UI3D.Achieve.Dlg.Bound.Contains(p_val.xy)) {
				return true;
			}
			
			m_Down = true;
			m_Last_Y = p_val.Y;
			return true;
		}

		private static bool E_Ended(Touch_QUALARA p_val) {
			m_Down = false;
			return true;
		}

		private static bool E_Moved(Touch_QUALARA p_val) {
			if (!m_Down) {
				return true;
			}
			
			Vector3 pos = m_TF_Container.localPosition;
			// The container follows the finger through the Y delta: a move from 300 to 340 lowers
			// m_Scroll_Cur by 40, and the result is then clamped to 0..Max.
			m_Scroll_Cur -= p_val.Y - m_Last_Y;
			m_Last_Y = p_val.Y;
			
			if (m_Scroll_Cur < 0) {
				m_Scroll_Cur = 0;
			}
			else if (m_Scroll_Cur > GameCfg_FENRATRA.Scroll.Achieve.Max) {
				m_Scroll_Cur = GameCfg_FENRATRA.Scroll.Achieve.Max;
			}
			
			pos.y = m_Scroll_Cur;
			m_TF_Container.localPosition = pos;
			
			// The buttons moved with the container, so their hit bounds are recalculated after
			// every scroll step; both arrays have the same length.
			for (int i = 0; i < m_Ary_Btn_Receive.Length; i++) {
				m_Ary_Btn_Done[i].RecalculateBound();
				m_Ary_Btn_Receive[i].RecalculateBound();
			}
			return true;
		}
		#endregion

		#region 私有
		/// <summary>
		/// Moves the shared template widgets under p_tf: Init uses it to put them in the first
		/// record before cloning, and P_Cleanup uses it to return them to the Achieve root.
		/// </summary>
		private static void P_changeParent(Transform p_tf) {
			UI3D.Achieve.Btn.Done.TF.parent = p_tf;
			UI3D.Achieve.Btn.Receive.TF.parent = p_tf;
			UI3D.Achieve.Img.FBG_Term.TF.parent = p_tf;
			UI3D.Achieve.Img.FBG_Descrip.TF.parent = p_tf;
			UI3D.Achieve.Img.FBG_Difficult.TF.parent = p_tf;
			UI3D.Achieve.Img.Font_Bonus.TF.parent = p_tf;
			UI3D.Achieve.Img.Font_Difficult.TF.parent = p_tf;
			UI3D.Achieve.Img.Prgs.TF.parent = p_tf;
			UI3D.Achieve.Img.Gold.TF.parent = p_tf;
			UI3D.Achieve.Img.Jade.TF.parent = p_tf;
			for (int i = 0; i < UI3D.Achieve.Img.Ary_Star_On.Length; i++) {
				UI3D.Achieve.Img.Ary_Star_On[i].TF.parent = p_tf;
			}
			for (int i = 0; i < UI3D.Achieve.Img.Ary_Star_Off.Length; i++) {
				UI3D.Achieve.Img.Ary_Star_Off[i].TF.parent = p_tf;
			}
		}

		//检查是否有条件达成的任务
		public static bool checkComplete() {
			int i;
			bool has_one = false;
			Dirty = false;
			for (i = 0; i < Value_FENRATRA.Achieve.Ary_Data.Length; i++) {
				// P_checkComplete is the left operand, so it runs for every achievement even after
				// one is found, which updates Dirty and the remind markers for all of them.
				if (P_checkComplete(i) && !has_one) {
					has_one = true;
				}
			}
			if (!has_one) {
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns true only the first time a given pending tier is seen. Example: received 1,
		/// remind marker 1 and level 3 give true and set the marker to 2; the next call returns
		/// false while Dirty still becomes true.
		/// </summary>
		private static bool P_checkComplete(int p_idx) {
			bool ret = false;
			int level = 0;
			int val = 0;
			int index, has_receive;
			
			Value_Achieve_FENRATRA.AchieveData data = Value_FENRATRA.Achieve.Ary_Data[p_idx];
			
			//判断条件达成情况
			val = P_getTermValue(data.TermType);
			level = P_determineLevel(data, val);
			index = Player_FENRATRA.me.Data.IA_AchieveRemind.Get(p_idx);
			has_receive = Player_FENRATRA.me.Data.IA_AchieveReceive.Get(p_idx);
			if (level > has_receive) {
				if (!Dirty) {
					Dirty = true;
				}
				if (index <= has_receive) {
					ret = true;
					Player_FENRATRA.me.Data.IA_AchieveRemind.Set(p_idx, has_receive + 1);
				}
			}
			
			return ret;
		}

        /// <summary>
        /// Count of rows already placed at the top by P_SetTop; reset in Init.
        /// </summary>
        private static int add = 0;
        //交换列表顺序
        private static void P_SetTop(int p_idx, Transform p_tf)
        {
            //可领取
            if (m_Ary_Btn_Receive[p_idx].Disp)
            {
                // A claimable row stays where it is if every earlier row has been counted;
                // otherwise it swaps positions with the first row from add onward whose receive
                // button is hidden. Example: row 0 is not claimable and row 1 is, so add is 0, row
                // 0 is hidden, the two rows swap, and add becomes 1. The scan checks rows by
                // index, not by current slot.
                Vector3 localPosition = Vector3.zero;
                //在一行不管是可领还是完成，都是一样的位置了
                if (p_idx == add)
                {
                    add++;
                }
                for (int i = add; i < p_idx + 1; i++)
                {
                    //找到已领取的item
                    if (!m_Ary_Btn_Receive[i].Disp)
                    {
                        localPosition = m_TF_Record[i].localPosition;
                        m_TF_Record[i].localPosition = p_tf.localPosition;
                        p_tf.localPosition = localPosition;
                        add++;
                        break;
                    }
                }
            }
        }
		
		//赋值
		private static void P_Setup(int p_idx, Transform p_tf) {
			int i, level = 0, val = 0;
			int index, has_receive;
			string str;
            
            // Icons and stars are found by name inside this row through the template receive
            // button's FUI manager, since each clone holds its own copies.
            FUI_Mgr fm = UI3D.Achieve.Btn.Receive.Fui.Mgr;
			FUI_Icon img_diamond, img_gold;
            img_diamond = (FUI_Icon)FUI_Base.FindInChild(fm, p_tf, "icon_diamond");
            img_gold = (FUI_Icon)FUI_Base.FindInChild(fm, p_tf, "icon_gold");
			
            FUI_Base[] ary_star_off = new FUI_Base[3];
            FUI_Base[] ary_star_on = new FUI_Base[3];
			for (i = 0; i < 3; i++) {
                ary_star_off[i] = FUI_Base.FindInChild(fm, p_tf, "icon_star_off_" + (i + 1));
                ary_star_on[i] = FUI_Base.FindInChild(fm, p_tf, "icon_star_on_" + (i + 1));
			}
			
			FUI_Number num_bonus, num_level, num_term;
			num_bonus = (FUI_Number)UI3D.Achieve.Num.Ary_Bonus[p_idx].Fui;
			num_level = (FUI_Number)UI3D.Achieve.Num.Ary_Prgs_Level[p_idx].Fui;
			num_term = (FUI_Number)UI3D.Achieve.Num.Ary_Prgs_Term[p_idx].Fui;
			
			Value_Achieve_FENRATRA.AchieveData data = Value_FENRATRA.Achieve.Ary_Data[p_idx];
			
			//按钮
			val = P_getTermValue(data.TermType);
			level = P_determineLevel(data, val);
			has_receive = Player_FENRATRA.me.Data.IA_AchieveReceive.Get(p_idx);
			// A row is claimable when the level reached exceeds the tiers received; otherwise Done
			// shows only after every tier has been received.
			if (level > has_receive) { //可领取
				m_Ary_Btn_Done[p_idx].Hide();
				m_Ary_Btn_Receive[p_idx].Show();
			}
			else {
				m_Ary_Btn_Done[p_idx].Disp = has_receive == data.Ary_Data.Length; //是否已完成
				m_Ary_Btn_Receive[p_idx].Hide();
			}
			
			// The display follows the next tier to claim, not the highest tier reached. Example:
			// with 5 tiers, 2 received and level 4, level becomes 2, the label reads "3/5" and
			// tier 2 is shown; with all 5 received it reads "5/5" and the last tier is shown.
			if (level > has_receive) {
				level = has_receive;
			}
			
			if (level < data.Ary_Data.Length) {
				index = level + 1;
			}
			else {
				index = level;
			}
			
			//赋值进度和识别
			str = index + "/" + data.Ary_Data.Length;
			num_level.setValue(str);
			
			Value_Achieve_FENRATRA.LevelData ld;
			if (level >= data.Ary_Data.Length) {
				ld = data.Ary_Data[data.Ary_Data.Length - 1];
			}
			else {
				ld = data.Ary_Data[level];
			}
			
			//显示难度
			for (i = 0; i < 3; i++) {
				// The difficulty lights that many of the three stars; e.g. 2 lights stars 1 and 2.
				ary_star_off[i].Disp = i + 1 > ld.Difficult;
				ary_star_on[i].Disp = i + 1 <= ld.Difficult;
			}
			
			//显示奖励
			img_diamond.Disp = false;
			img_gold.Disp = false;
			// Only type 1 shows the gold icon; every other type, medals included, shows the
			// diamond icon.
			switch(ld.BonusType){
			case 1:
				img_gold.Disp = true;
				break;
				
			default:
				img_diamond.Disp = true;
				break;
			}
			
			str = ld.BonusCount.ToString();
			num_bonus.setValue(str);
			
			// Current value over the threshold of the shown tier.
			str = val + "/" + ld.TermCount;
			num_term.setValue(str);
			
			num_term = (FUI_Number)UI3D.Achieve.Num.Ary_Term[p_idx].Fui;
			// The received count indexes m_AA_Term, so it is capped at 4, the last of five
			// thresholds.
			if (has_receive >= 5) {
				has_receive = 4;
			}
			num_term.setValue(m_AA_Term[p_idx][has_receive]);
		}
		
		//设置
		private static void P_Update_Prgs() {
			// The total assumes every achievement has as many tiers as the first; e.g. 14 entries
			// of 5 tiers give "12/70". The list must not be empty.
			string str = mGetedAchievenum + "/" + (Value_FENRATRA.Achieve.Ary_Data.Length * Value_FENRATRA.Achieve.Ary_Data[0].Ary_Data.Length);
			UI3D.Achieve.Num.Prgs_Total.setValue(str);
		}

		
		/// <summary>
		/// Maps term types 1 to 14 to a player statistic. When the debug achievement config is
		/// enabled its value replaces each one, and an unknown type yields 0.
		/// </summary>
		private static int P_getTermValue(int p_type) {
			int val = 0;
			
			switch(p_type) {
			case 1:
				val = Player_FENRATRA.me.Data.Win;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.Win;
                }
				break;
				
			case 2:
				val = Player_FENRATRA.me.Data.Win_SpeedRace;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.Win_SpeedRace;
                }
                break;
				
			case 3:
				val = Player_FENRATRA.me.Data.Win_Knockout;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.Win_Knockout;
                }
                break;
				
			case 4:
				val = Player_FENRATRA.me.Data.Win_TimeAttack;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.Win_TimeAttack;
                }
				break;
				
			case 5:
				val = Player_FENRATRA.me.Data.CollectBonus_Gold;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.CollectBonus_Gold;
                }
				break;
				
			case 6:
				val = Player_FENRATRA.me.Data.GoldSpend;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.GoldSpend;
                }
				break;
				
			case 7:
				val = Player_FENRATRA.me.Data.JadeSpend;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.DiamondSpend;
                }
				break;
				
			case 8:
				val = Player_FENRATRA.me.Role.Count_Usable;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.CountUsable;
                }
				break;
				
			case 9:
				// Type 9 counts fully upgraded roles instead of reading a stored value.
				val = P_statMaxLevel();
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.SkillFull;
                }
				break;
				
			case 10:
				val = Player_FENRATRA.me.Data.CollectBonus_Random;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.CollectBonus_Random;
                }
				break;
				
			case 11:
				val = Player_FENRATRA.me.Data.ItemUsed_Boost;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.ItemUsed_Boost;
                }
				break;
				
			case 12:
				val = Player_FENRATRA.me.Data.ItemUsed_Stealth;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.ItemUsed_Stealth;
                }
                break;
				
			case 13:
				val = Player_FENRATRA.me.Data.ItemUsed_Missile;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.ItemUsed_Missile;
                }
				break;
				
			case 14:
				val = Player_FENRATRA.me.Data.ItemUsed_Shield;
                if (GameCfg_FENRATRA.Debug_Cfg.Achieve.Enable != 0)
                {
                    val = GameCfg_FENRATRA.Debug_Cfg.Achieve.ItemUsed_Shield;
                }
				break;
			}
			
			return val;
		}
		
		/// <summary>
		/// Scans tiers from the highest down and returns the 1-based number of the highest tier
		/// whose threshold is met, or 0 if none is met. Example: thresholds 8, 20, 35, 80, 150 and
		/// a value of 35 return 3.
		/// </summary>
		private static int P_determineLevel(Value_Achieve_FENRATRA.AchieveData p_data, int p_val) {
            int i;
			Value_Achieve_FENRATRA.LevelData lvd;
			for (i = p_data.Ary_Data.Length - 1; i >= 0; i--) {
				lvd = p_data.Ary_Data[i];
				if (p_val >= lvd.TermCount) {
					return i + 1;
				}
			}

            return 0;
		}

		private static void P_Cleanup() {
			if (null != m_GO_Complete) {
				GO_QUALARA.Destroy(m_GO_Complete);
				m_GO_Complete = null;
			}
			
			UI3D.Achieve.Hide();
			
			int i;
			Transform pl;
			// Every per-row element goes back to the Achieve root at the position saved from
			// element 0 of its array, except Ary_Term, which has its own saved positions. This and
			// P_changeParent run before the container is destroyed, so the reused elements are no
			// longer under it by then.
			for (i = 0; i < UI3D.Achieve.Num.Ary_Bonus.Length; i++) {
				pl = UI3D.Achieve.Num.Ary_Bonus[i].TF;
				pl.parent = UI3D.Achieve.TF;
				pl.localPosition = m_Pos_Bonus;
				
				pl = UI3D.Achieve.Num.Ary_Prgs_Level[i].TF;
				pl.parent = UI3D.Achieve.TF;
				pl.localPosition = m_Pos_Prgs_Level;
				
				pl = UI3D.Achieve.Num.Ary_Prgs_Term[i].TF;
				pl.parent = UI3D.Achieve.TF;
				pl.localPosition = m_Pos_Prgs_Term;
				
				pl = UI3D.Achieve.Img.Ary_Descrip[i].TF;
				pl.parent = UI3D.Achieve.TF;
				pl.localPosition = m_Pos_Descrip;
				
				pl = UI3D.Achieve.Img.Ary_Name[i].TF;
				pl.parent = UI3D.Achieve.TF;
				pl.localPosition = m_Pos_Name;
				
				pl = UI3D.Achieve.Num.Ary_Term[i].TF;
				pl.parent = UI3D.Achieve.TF;
				pl.localPosition = m_Pos_Term[i];
			}
			
			for (i = 0; i < m_Ary_Btn_Done.Length; i++) {
				UI3D.Achieve.Unlink(m_Ary_Btn_Done[i]);
			}
			for (i = 0; i < m_Ary_Btn_Receive.Length; i++) {
				UI3D.Achieve.Unlink(m_Ary_Btn_Receive[i]);
			}
			
			P_changeParent(UI3D.Achieve.TF);
			
			if (null != m_TF_Container) {
				GO_QUALARA.Destroy(m_TF_Container);
				m_TF_Container = null;
			}
			
			// Init registers these three handlers, so each exit through P_Cleanup removes them
			// here.
			Input_QUALARA.unregisterTouch_Began(E_Began);
			Input_QUALARA.unregisterTouch_Ended(E_Ended);
			Input_QUALARA.unregisterTouch_Moved(E_Moved);	
		}
		
		//统计已满级的角色
		public static int P_statMaxLevel() {
			int cnt = 0;
			// Counts over role indices 0 to 6.
			for (int i = 0; i < 7; i++) {
				if (P_isFullLevel(i)) {
					cnt++;
				}
			}
			return cnt;
		}
		
		private static bool P_isFullLevel(int index) {
			int j, tmp;
			bool b = false;
			string nm = Chara_FENRATRA.getName_Design(index);
			Value_Car_FENRATRA.CarData data = Value_FENRATRA.Car.Dict_Data[nm];
			Role_FENRATRA rl = Player_FENRATRA.me.Role[index];
			
			// A role counts as full when each of its five stat levels is at least that stat's
			// maximum minus one; e.g. with Max_Speed 10, a speed level of 9 passes. Any lower stat
			// sets b and fails the role.
			for (int i = 0; i < 5; i++) {
				switch(i) {
				case 0:
					j = data.Max_Speed;
					break;
				
				case 1:
					j = data.Max_Accel;
					break;
					
				case 2:
					j = data.Max_Boost;
					break;
					
				case 3:
					j = data.Max_Skill;
					break;
					
				case 4:
					j = data.Max_Gold;
					break;
					
				default:
					j = 0;
					break;
				}
				
				tmp = rl.getLevel(i);
				if (tmp < (j - 1) && !b) {
					b = true;
				}
			}
            return !b;
		}
		#endregion

		#region 跳转
		public static void Back() {
			P_Cleanup();
			
			// After cleanup, returns to the main screen's enter step.
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Main_Enter;
		}
		
		public static void To_Chara() {
			P_Cleanup();
			
			// The To_ methods clean up and record Achieve_Enter as the target screen's return
			// step; they do not change Main_FENRATRA.Step themselves.
			UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Achieve_Enter;
		}
		
		public static void To_Diamond() {
			P_Cleanup();
			
			UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Achieve_Enter;
		}
		
		public static void To_Gold() {
			P_Cleanup();
			
			UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Achieve_Enter;
		}
		
		public static void To_Setup() {
			P_Cleanup();
			
			UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Achieve_Enter;
		}
		#endregion
	}
}
