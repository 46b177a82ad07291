/*
 * Runs a prize roulette whose slots are numbered 0 to 7. Init sets the labels, button handlers and
 * idle state. The start buttons pay in medals or jade, opening the buy dialog when jade is short,
 * and P_Start picks the prize slot and a step count. Framemove is called every frame and drives
 * named timers that move the highlight around the ring until the count runs out; P_Result then
 * grants the reward, clones the prize graphics and logs an analytics event. Framemove shows the
 * clones after a short delay, and DistoryHalo removes them and sets lotteryState back to End,
 * which both start checks require.
 */
namespace FENRATRA
{
	using QUALARA;
	using QUALARA.Delegate;
	using static QUALARA.UICore;
	using UnityEngine;

	public class UIEV_Lottery
	{
		/// <summary>
		/// Scene path of the panel root; Init looks it up into mainTran, which becomes the parent
		/// of the prize clones.
		/// </summary>
		static private string mainName = "/UI_main/pag_lottery";

		/// <summary>
		/// Step that Back hands to Main_FENRATRA.Step when the panel closes.
		/// </summary>
		static public Main_FENRATRA.MainStep Step_Back{get;set;}

		/// <summary>
		/// Both start-button checks refuse a click unless this is End, so any other state blocks a
		/// new spin until DistoryHalo or a failed payment sets End again.
		/// </summary>
		static public LotteryState lotteryState = LotteryState.End;
		public enum LotteryState
		{
			UnKnown,
            Start,
            LotteryIng,
			TurnEnd,
			ClickEnd,
            End,
		}
		/// <summary>
		/// -1 means idle; a value of 0 or more is the number of roulette ticks left, and Framemove
		/// only starts timers while it is non-negative.
		/// </summary>
		static int m_RouletteCount = 0;
		static int m_LightState = 0;
		/// <summary>
		/// Index of the lit slot, which is also the prize slot P_Result pays out once the count
		/// reaches -1.
		/// </summary>
		static int m_HL_Cur = 0;
		/// <summary>
		/// Clones built by P_Result (icon, caption, amount); both P_Cleanup and DistoryHalo destroy
		/// them.
		/// </summary>
		static GameObject m_GO_Result = null;
		static GameObject m_GO_Num = null;
		static GameObject m_GO_Num2 = null;
		/// <summary>
		/// Only when this is 1 does M_haveBlackCat read and write the stored "u-b" flag; otherwise
		/// the cat always counts as owned.
		/// </summary>
		public static int isOnBlack2=0;
		/// <summary>
		/// Slot chosen by CalaProbability; Framemove checks it for 6 to pick the black cat sound.
		/// </summary>
		static int prizeIndex=0;

		/// <summary>
		/// Set when slot 6 grants the cat; DistoryHalo then stops the cat sound. Only Init clears
		/// it.
		/// </summary>
		static bool getBlackCat = false;

		public static void Init()
		{
			GRT_UI_FENRATRA.Overlay("buy", true);
			UI3D.Lottery.Num.Cost_Diamond.setValue("x20");
			UI3D.Lottery.Num.Cost_Medal.setValue("x8");

			// Amount labels go in slot order 0 to 7, the same numbers that m_HL_Cur and the reward
			// switch in P_Result use.
			int i = 0;
			UI3D.Lottery.Num.Ary_Item[i].setValue("x20");	//	金币x20
			++i;
			UI3D.Lottery.Num.Ary_Item[i].setValue("x10");
			++i;
			UI3D.Lottery.Num.Ary_Item[i].setValue("x8");	//	勋章
			++i;
			UI3D.Lottery.Num.Ary_Item[i].setValue("x10");	//	隐身
			++i;
			UI3D.Lottery.Num.Ary_Item[i].setValue("x50");	//	碧玉
			++i;
			UI3D.Lottery.Num.Ary_Item[i].setValue("x10");
			++i;
			UI3D.Lottery.Num.Ary_Item[i].setValue("x1000");
			++i;
			UI3D.Lottery.Num.Ary_Item[i].setValue("x10");
			++i;
			getBlackCat = false;
            UI3D.Lottery.Img.Halo.Hide();

			UI3D.Lottery.Btn.Start_Diamond	.E_Click = E_Click_Diamond_Start;
			UI3D.Lottery.Btn.Start_Diamond	.E_Check = E_Check;
			UI3D.Lottery.Btn.Start_Medal	.E_Click = E_Click_Medal_Start;
			UI3D.Lottery.Btn.Start_Medal	.E_Check = E_Check_Medal;
            // Without the cat, slot 6 shows the character image and hides the gold art, its
            // caption and its amount; with the cat, the character image is hidden.
            if (M_haveBlackCat == 0)
            {
                UI3D.Lottery.Img.Gold2.Hide();
                UI3D.Lottery.Img.Font7.Hide();
                UI3D.Lottery.Num.Ary_Item[6].Hide();
            }
            else
            {
				UI3D.Lottery.Img.Chara.Hide();
            }
			
			// Setting -1 puts the roulette at rest, which the start checks need; every highlight
			// is hidden and P_Update_Light then lights only slot 0.
			m_RouletteCount = -1;
			m_HL_Cur = 0;
			m_LightState = 0;
			for( int i0 = 0; i0 < UI3D.Lottery.Img.Ary_HighLight.Length; ++i0 )
					UI3D.Lottery.Img.Ary_HighLight[i0].Hide();
			P_Update_Light();
			P_Update_Medal();
            iSAdd = false;
            lotteryLevel = LotteryLevel.None;
            waitShow = false;
            space = 0.5f;
            mainTran = GO_QUALARA.Find(mainName);
            lotteryState = LotteryState.End;
		}


		private static bool E_Check( Clickable p_tgt )
		{	//	可抽奖条件
			if(lotteryState!=LotteryState.End)
				return false;
			if( UIEV_BuyD.isActive ) return false;
			if( Tutorial_FENRATRA.isTutorial ) return false;

			// A count of 0 or more means a spin is still running.
			if( m_RouletteCount != -1 ) return false;
			return true;
		}

		private static bool E_Check_Medal( Clickable p_tgt )
		{	//	可抽奖条件
			if (lotteryState != LotteryState.End)
				return false;
			if( UIEV_BuyD.isActive ) return false;
			if( Tutorial_FENRATRA.isTutorial ) return false;

			if( m_RouletteCount != -1 ) return false;
			return true;
		}
		
		private static void E_Click_Medal_Start( Clickable p_tgt )
		{
			// The state leaves End before the medal check, so a second click is refused while the
			// shortage message shows; the message callback restores End.
			lotteryState = LotteryState.Start;
			if( Player_FENRATRA.me.Data.Medal >= GameCfg_FENRATRA.Lottery.Cost.Medal )
			{
				Player_FENRATRA.me.Data.Medal -= GameCfg_FENRATRA.Lottery.Cost.Medal;
				P_Update_Medal();

				P_Start();
			}
			else
			{
				MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.MedalLow));
				MessageS_FENRATRA.Run((int p_cnt) =>
                {
                    lotteryState = LotteryState.End;
                });
			}
		}

		
		private static void E_Click_Diamond_Start( Clickable p_tgt )
		{	
            lotteryState = LotteryState.Start;
            E_End_UseDiamond();
		}

		/// <summary>
		/// Pays with medals when enough are held; otherwise it falls back to the jade path.
		/// </summary>
		private static void E_Click_Start( Clickable p_tgt )
		{
			if( Player_FENRATRA.me.Data.Medal >= GameCfg_FENRATRA.Lottery.Cost.Medal )
			{
				Player_FENRATRA.me.Data.Medal -= GameCfg_FENRATRA.Lottery.Cost.Medal;
				P_Update_Medal();

				P_Start();
			}
			else
			{	//	*o2o* 勋章不足 - 扣除 x 钻石 - 开始抽奖
				E_End_UseDiamond();
			}
		}

		private static void E_End_UseDiamond()
		{
			if( Player_FENRATRA.me.Data.Jade >= GameCfg_FENRATRA.Lottery.Cost.Jade )
			{
				Player_FENRATRA.me.Data.Jade -= GameCfg_FENRATRA.Lottery.Cost.Jade;
				Player_FENRATRA.me.Data.JadeSpend += GameCfg_FENRATRA.Lottery.Cost.Jade;
				
				P_Start();
			}
			else
			{
				// Asks the buy dialog for only the shortfall: a cost of 20 with 5 held requests
				// 15. On success the full cost is then deducted from the new balance.
				UIEV_BuyD.Run((GameCfg_FENRATRA.Lottery.Cost.Jade - Player_FENRATRA.me.Data.Jade), false, (bool p_ok, int p_cnt) =>
				{
					//	o4t1o 购买后 - 扣除钻石 - 开始抽奖
					if (!p_ok)
					{
						SoundMgr_FENRATRA.playSE("cancle");
                        lotteryState = LotteryState.End;
						return;
					}
					Player_FENRATRA.me.Data.Jade -= GameCfg_FENRATRA.Lottery.Cost.Jade;
					Player_FENRATRA.me.Data.JadeSpend += GameCfg_FENRATRA.Lottery.Cost.Jade;

					P_Start();
				});
			}
		}


		/// <summary>
		/// The state changes to LotteryIng before the count is set, so the start checks stay closed
		/// through the whole spin.
		/// </summary>
		private static void P_Start()
		{
            lotteryState = LotteryState.LotteryIng;
			int index = CalaProbability();
			prizeIndex = index;
			m_RouletteCount = CalaRouletteCount(m_HL_Cur, index);
		}

		private static int CalaProbability()
		{
			// The slot 6 draw comes first; when it wins, the stored "p-m" counter resets to 0 so
			// the chance builds up again from nothing.
			if (GetPro(M_money))
			{
				Perfs_FENRATRA.SetInt("p-m",0);
				return 6;
			}

            // Random.Range with ints excludes 100, so pro is 0 to 99 and each band below is a
            // percentage: slots 1, 3, 7 and 5 get 20 each, 0 and 2 get 6 each, 4 gets 3, and the
            // last 5 go to slot 1 without the cat or slot 3 with it. Slot 6 comes only from
            // GetPro.
            int pro = UnityEngine.Random.Range(0, 100);

            if (pro < 20)
            { return 1; }
            else if (pro >= 20 && pro < 40)
            { return 3; }
            else if (pro >= 40 && pro < 60)            //  导弹概率100概率的20%
            { return 7; }
            else if (pro >= 60 && pro < 80)
            { return 5; }
            else if (pro >= 80 && pro < 86)           //  大金币 100概率的6%
            { return 0; }
            else if (pro >= 86 && pro < 92)
            { return 2; }
            else if (pro >= 92 && pro < 95)
            { return 4; }
            else if (M_haveBlackCat == 0)
            { return 1; }
            else
            {
                return 3;
            }
        }

        private static int CalaRouletteCount(int begin, int target)
		{
			// Each tick advances the highlight once, and a count of N gives N+1 ticks. Adding 31
			// or 39 makes the travel 32 + diff or 40 + diff, both multiples of 8 away from diff.
			// From 5 to 2: -3 + 39 = 36, so 37 ticks and (5 + 37) mod 8 = 2. The stop lands on
			// target when the ring has eight highlights.
			int roulette = target - begin;
			if(roulette<0)
			{
				roulette += 31+8;
			}
			else
			{
				roulette += 31;
			}

			return roulette;
		}

		private static bool GetPro( int money)
		{
            // Below 100 the slot 6 draw never wins. From 100 up the chance is money/6 percent: 300
            // gives 50, and 600 or more always wins because the roll never reaches 100.
            if(money<100){
            	return false;
			}
            else
			{
				var pro=money/6;
				if (UnityEngine.Random.Range(0, 100) < pro)
				{
					return true;
				}
			}
            return false;
        }

        /// <summary>
        /// Returns true with probability pro taken as a fraction: 0.25 passes when the roll is
        /// below 25.
        /// </summary>
        private bool CalculationProbability(float pro)
		{
			if( UnityEngine.Random.Range(0, 100) < pro*100 )
				return true;	
			return false;
		}

		/// <summary>
		/// Stops any spin and removes the prize clones, then hides the panel and unhooks the
		/// diamond button before the panel is left.
		/// </summary>
		private static void P_Cleanup()
		{
			//	^.^ 删除所有创建的临时对象
			m_RouletteCount = -1;

			if( null != m_GO_Result )
			{
				GO_QUALARA.Destroy(m_GO_Result);
				m_GO_Result = null;
			}
			if( null != m_GO_Num )
			{
				GO_QUALARA.Destroy(m_GO_Num);
				m_GO_Num = null;
			}
			if( null != m_GO_Num2 )
			{
				GO_QUALARA.Destroy(m_GO_Num2);
				m_GO_Num2 = null;
			}
			UI3D.Lottery			.Hide();
			UI3D.Lottery.Btn.Start_Diamond	.E_Click = null;
		}

        /// <summary>
        /// The setter adds to the stored value rather than replacing it, so M_money = 10 raises
        /// "p-m" by 10; CalaProbability resets it with SetInt directly.
        /// </summary>
        static public int M_money
        {
            get
            {
				money=Perfs_FENRATRA.GetInt("p-m");
                return money;
            }
            set
            {
				money=Perfs_FENRATRA.GetInt("p-m");
				money += value;
                Perfs_FENRATRA.SetInt("p-m", money);
            }
        }
        /// <summary>
        /// Returns the stored "u-b" flag (0 means not owned) only when isOnBlack2 is 1, and 1
        /// otherwise; the setter writes only in the former case.
        /// </summary>
        static public int M_haveBlackCat
        {
            get
            {
                if (isOnBlack2 == 1)
                {
					haveBlackCat=Perfs_FENRATRA.GetInt("u-b");
                    return haveBlackCat;
                }else return 1;
				
            }
            set
            {
                if (isOnBlack2 == 1)
                {
					haveBlackCat =value ;
                    Perfs_FENRATRA.SetInt("u-b", haveBlackCat);//有没有 0没有
                }
            }
        }

		public static void	Framemove()
		{
			//	/o/o/ 光晕旋转
			UI3D.Lottery.Img.Halo.TF.Rotate( Vector3.forward, Time.deltaTime * GameCfg_FENRATRA.Lottery.Halo.Speed );

            //******补动画
            if (waitShow)
            {
                // The reveal waits space seconds (0.5 from Init) after P_Result, using real time
                // so a paused timescale does not hold it back.
                if (Time.realtimeSinceStartup > waitShowTempTime + space)
                {
                    if (getBlackCat)
                    {
                        if (prizeIndex == 6)
                        {
                            SoundMgr_FENRATRA.PlayPrizeBlackCat();
                        }else{
							SoundMgr_FENRATRA.playSE("getprize");
                        }
                    }
                    else
                    {
                        SoundMgr_FENRATRA.playSE("getprize");
                    }
                    
					// The clones were created inactive; revealing them moves the state to TurnEnd,
					// and DistoryHalo later ends the turn.
					if (!m_GO_Result.activeInHierarchy)
                    {
                        m_GO_Result.SetActive(true);
						if(m_GO_Num!=null) m_GO_Num.SetActive(true);
						if(m_GO_Num2!=null) m_GO_Num2.SetActive(true);
						lotteryState = LotteryState.TurnEnd;
                    }
                    UI3D.Lottery.Img.Halo.Show();
                    waitShow = false;
                }
            }

            // While the roulette is idle, iSAdd is cleared so the next spin begins in its speed-up
            // phase.
            if ( m_RouletteCount < 0 )
			{	
				iSAdd=false;
				return;
			}

			//	@.@ 开启一个滚动效果的计时器
			Timer_QUALARA.Timeout( "lottery_roulette",
				GameCfg_FENRATRA.Lottery.Roulette.Speed,
				delegate(Timer_QUALARA.TimerData p_val)
				{
					// When the count reaches -1 the result is scheduled one more interval later,
					// and Framemove stops starting new ticks.
					if( m_RouletteCount >= 0 ) m_RouletteCount--;
					if( m_RouletteCount == -1 )
					{
						Timer_QUALARA.Timeout(	"lottery_result",
											GameCfg_FENRATRA.Lottery.Roulette.Speed,
											P_Result );
					}

					m_HL_Cur += 1;

					// The interval shrinks by 0.03 per tick until it drops below 0.02, then grows
					// by 0.002 per tick up to 0.2, so the roulette speeds up and then slows. The
					// value lives in the shared config, so the next spin starts from wherever this
					// one stopped.
					if (!iSAdd)
					{
						GameCfg_FENRATRA.Lottery.Roulette.Speed -= 0.03f;
					}
					else
					{
						GameCfg_FENRATRA.Lottery.Roulette.Speed += 0.002f;
					}

					if (GameCfg_FENRATRA.Lottery.Roulette.Speed < 0.02f)
					{
						iSAdd = true;
					}

					if (GameCfg_FENRATRA.Lottery.Roulette.Speed > 0.2f)
					{
						GameCfg_FENRATRA.Lottery.Roulette.Speed = 0.2f;
					}

					SoundMgr_FENRATRA.playSE("secretBox");

					if( m_HL_Cur >= UI3D.Lottery.Img.Ary_HighLight.Length )
						m_HL_Cur = 0;

					P_Update_Light();
				});


			//	@.@ 开启一个闪烁效果的计时器
			Timer_QUALARA.Timeout(	"lottery_light",
								GameCfg_FENRATRA.Lottery.Light.Speed,
								delegate(Timer_QUALARA.TimerData p_val)
								{	if(m_RouletteCount<0) return;
									// Cycles the light phase 1, 2, 1, 2 while a spin runs.
									m_LightState = m_LightState+1>2? 1:m_LightState+1;
								});
		}


		private static void P_Result( Timer_QUALARA.TimerData p_val )
		{
            string tdValue = "Lottery,";

            //	@.@ 播放获得的奖励效果
            Image icon = UI3D.Lottery.Img.Ary_Icon[m_HL_Cur];
            Image font = UI3D.Lottery.Img.Ary_Font[m_HL_Cur];
			Number num = UI3D.Lottery.Num.Ary_Item[m_HL_Cur];
            // For slot 6, an owner of the cat sees the gold art as the prize; a non-owner sees the
            // character icon with no caption, because this spin grants the cat.
            if (m_HL_Cur == 6)
            {
				
                if (M_haveBlackCat == 1)
                {
                    icon = UI3D.Lottery.Img.Gold2;

                }
                else
                {
					font = null;
                }

            }
            if (icon != null)
            {
                m_GO_Result = UnityEngine.Object.Instantiate(icon.TF.gameObject) as GameObject;
                if (m_GO_Result == null)
                {
                    return;
                }
                m_GO_Result.transform.parent = mainTran;
                // Each clone is placed under mainTran at a fixed offset and double scale, and
                // starts inactive until Framemove reveals it.
                m_GO_Result.transform.localPosition = 300.0f * Vector3.left + 18f * Vector3.back;
                m_GO_Result.transform.localScale = 2f * Vector3.one;
                m_GO_Result.SetActive(false);
                if (font != null)
                {
                    m_GO_Num = UnityEngine.Object.Instantiate(font.TF.gameObject) as GameObject;
                    if (font == null)
                    {
                        return;
                    }
                    m_GO_Num.transform.parent = mainTran;
                    m_GO_Num.transform.localPosition = 20.0f * Vector3.back;
                    m_GO_Num.transform.localScale = 2f * Vector3.one;
                    m_GO_Num.SetActive(false);
                }
                else
                {
                    m_GO_Num = null;
                }
                if (num != null)
                {
                    m_GO_Num2 = UnityEngine.Object.Instantiate(num.TF.gameObject) as GameObject;
                    if (num == null)
                    {
                        return;
                    }
                    m_GO_Num2.transform.parent = mainTran;
                    m_GO_Num2.transform.localPosition = 20.0f * Vector3.back + (m_HL_Cur == 6 ? 220 : 150) * Vector3.left;
                    m_GO_Num2.transform.localScale = 2f * Vector3.one;
                    m_GO_Num2.SetActive(false);
                }
                else
                {
                    m_GO_Num2 = null;
                }
            }

			Debug_FENRATRA.Log(m_HL_Cur);
			// Pays out the slot under the highlight and appends a tag for the analytics event,
			// giving for example "Lottery,boost-10". On slot 6 the first win unlocks the cat;
			// after that it pays gold.
			switch(m_HL_Cur){
				case 0:Player_FENRATRA.me.Data.Gold+=200000;tdValue+="gold-200000"; break;
				case 1:Player_FENRATRA.me.Boost.Count+=10; tdValue+="boost-10"; break;
				case 2:Player_FENRATRA.me.Data.Medal+=8;P_Update_Medal();tdValue+="medal-8"; break;
				case 3:Player_FENRATRA.me.Stealth.Count+=10; tdValue+="stealth-10"; break;
				case 4:Player_FENRATRA.me.Data.Jade+=50; tdValue+="jade-50"; break;
				case 5:Player_FENRATRA.me.Shield.Count+=10; tdValue+="shield-10"; break;
				case 6:
					if(M_haveBlackCat==0)
					{
						getBlackCat = true;
						M_haveBlackCat = 1;
						Player_FENRATRA.me.Role[6].Usable=true;
						UI3D.Lottery.Img.Chara.Hide();
						UI3D.Lottery.Img.Gold2.Show();
						UI3D.Lottery.Img.Font7.Show();
						UI3D.Lottery.Num.Ary_Item[6].Show();
						tdValue+="superBlackCat-1"; 
					}else{
						Player_FENRATRA.me.Data.Gold+=10000000;
						tdValue+="gold-10000000";
					}
					break;
				case 7:Player_FENRATRA.me.Missile.Count+=10; tdValue += "missile-10"; break;
			}

			AndroidStatic.TalkingDataEventValue("lotteryreward",tdValue);

			// Records the time for Framemove's delayed reveal.
			waitShowTempTime = Time.realtimeSinceStartup;
            waitShow = true;
        }

        /// <summary>
        /// Ends the shown result: stops the cat sound if it was won, keeps the gold art in place
        /// once the cat is owned, destroys the clones and sets the state to End so a new spin can
        /// start.
        /// </summary>
        public static void DistoryHalo()
        {
            if (getBlackCat)
            {
                SoundMgr_FENRATRA.StopPrizeBlackCat();
            }
            if (M_haveBlackCat == 1)
            {
                UI3D.Lottery.Img.Chara.Hide();
                UI3D.Lottery.Img.Gold2.Show();
                UI3D.Lottery.Img.Font7.Show();
            }
            if (m_GO_Result != null)
            {
                UnityEngine.Object.Destroy(m_GO_Result);
                m_GO_Result = null;
            }
            if (m_GO_Num != null)
            {
                UnityEngine.Object.Destroy(m_GO_Num);
                m_GO_Num = null;
            }
			if (m_GO_Num2 != null)
			{
				UnityEngine.Object.Destroy(m_GO_Num2);
				m_GO_Num2 = null;
			}
            UI3D.Lottery.Img.Halo.Hide();
            lotteryState = LotteryState.End;

        }

		/// <summary>
		/// Lights the current slot and turns off the one before it, wrapping from 0 to the last
		/// index.
		/// </summary>
		private static void P_Update_Light()
		{
			UI3D.Lottery.Img.Ary_HighLight[ m_HL_Cur ].Show();
			if( 0 == m_HL_Cur )
				UI3D.Lottery.Img.Ary_HighLight[ UI3D.Lottery.Img.Ary_HighLight.Length - 1 ].Hide();
			else
				UI3D.Lottery.Img.Ary_HighLight[ m_HL_Cur - 1 ].Hide();
		}

		private static void P_Update_Medal()
		{
			UI3D.Lottery.Num.Medal.setValue( Player_FENRATRA.me.Data.Medal );
		}

		public static void	Back()
		{
			P_Cleanup();

			Main_FENRATRA.Step = Step_Back;
		}

		/// <summary>
		/// Each To_ method clears the panel and points the target screen's return step at this
		/// panel.
		/// </summary>
		public static void	To_Chara()
		{
			P_Cleanup();

			UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Lottery_Enter;
		}

		public static void	To_Diamond()
		{
			P_Cleanup();

			UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Lottery_Enter;
		}

		public static void	To_Gold()
		{
			P_Cleanup();

			UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Lottery_Enter;
		}

		public static void	To_Setup()
		{
			P_Cleanup();

			UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Lottery_Enter;
		}

        private static int money;

        private static int haveBlackCat;
        public static int isShow = 0;
        private static bool waitShow = false;
        private static float waitShowTempTime;
        /// <summary>
        /// Delay in seconds between P_Result and the reveal in Framemove.
        /// </summary>
        private static float space = 0.5f;
		public static LotteryLevel lotteryLevel = LotteryLevel.None;



        private static Transform mainTran;
        /// <summary>
        /// True once the roulette interval has reached its minimum and is slowing again; reset
        /// whenever the roulette is idle.
        /// </summary>
        private static bool iSAdd;
        public static bool lotterying;
    }
}
