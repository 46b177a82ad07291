using static QUALARA.UICore;
using FUI;
using UnityEngine;

namespace FENRATRA {
	//购买钻石事件
	public class UIEV_BuyD {
		const int SPACE = 3;
		
		public static D_End E_End_Once;
		
		static int m_Need;
		static int m_Price;
        static int m_PriceIndex;
		
		static bool m_InGame;

		#region 生命
		public static bool isActive {
			get { return  E_End_Once != null; }
		}

		public static void Init(int p_val, bool p_game) {
			if (p_game) {
				UI3D.BuyD = UI3D.BuyD_inGame;
			}
			else {
				UI3D.BuyD = UI3D.BuyD_inMain;
			}
			
			m_InGame = p_game;
			
			UI3D.BuyD.Show();
			
			m_Need = p_val;
			m_PriceIndex = P_calcMinPay();
			switch (m_PriceIndex)
			{
			case 0:
				m_Price = 6;
				break;

			case 1:
				m_Price = 10;
				break;

			case 2:
				m_Price = 20;
				break;

			case 3:
				m_Price = 30;
				break;
			}
			
            UI3D.BuyD.Num.Jade.setValue(AndroidStatic.getRecharge_Diamond(m_PriceIndex));
            UI3D.BuyD.Num.Lack.setValue(p_val);
            UI3D.BuyD.Num.Price.setValue(m_Price);
					
			UI3D.BuyD.Btn.Buy.SeType = SE_Type.DefaultDone;
			UI3D.BuyD.Btn.Buy.E_Click = E_Click_Buy;
			UI3D.BuyD.Btn.Close.E_Click = E_Click_Close;
			
			UIEV_FX.Fade_Fixed(0.5f);
			
			if (m_InGame) {
				Time.timeScale = 0;
			}

			m_grade = 0;
			UI3D.BuyD.Btn.Pay_360.Hide();
		}

		static int m_grade = 0;
		private static void E_Click_Buy360(Clickable p_tgt)
		{
            m_grade = P_calcMinPay();
            AndroidStatic.diamondBuyType = AndroidStatic.BuyType.Short;
            AndroidStatic.AndroidPay360((m_grade + 3).ToString());
        }	
		private static void E_Click_Buy(Clickable p_tgt) {
			P_Buy();
		}
		#endregion
		
		#region 购买逻辑
		static void P_Buy() {
#if UNITY_IPHONE
			P_Buy_iOS();
#else
			P_Buy_Android();
#endif
		}
		
		static void P_Buy_iOS() {
			if (E_End_Once != null) {
				E_End_Once(true, 0);
				E_End_Once = null;
			}
			
			P_Cleanup();
		}
		
		static void P_Buy_Android() {
            m_grade = P_calcMinPay();
            AndroidStatic.diamondBuyType = AndroidStatic.BuyType.Short;
            AndroidStatic.AndroidPay((m_grade + 3).ToString());
        }

        public static void ShortDCallback()
        {
            P_testPay();
            E_PayEnd(true);
            P_Cleanup();
        }

        public static void ShortDFailedCallback()
        {
            P_Cleanup();
        }

        static void P_testPay() {
			int grade = P_calcMinPay();
            int tmp = AndroidStatic.getRecharge_Diamond(grade);
			if (Player_FENRATRA.me.Data.getFCD_Jade(grade) == 0) {
				Player_FENRATRA.me.Data.setFCD_Jade(grade, 1);
				tmp *= 2;
			}

            Player_FENRATRA.me.Data.Jade += tmp;
        }
		
		//计算最低档次
		static int P_calcMinPay() {
			int i, ret = 0;
			int cnt = AndroidStatic.getRechargeCount_Diamond();
			for (i = 0; i < cnt; i++) {
				int v = AndroidStatic.getRecharge_Diamond(i);
				if (Player_FENRATRA.me.Data.getFCD_Jade(i) == 0) {
					v *= 2;
				}
				if (m_Need <= v) {
                    Debug_FENRATRA.Log("最小充值档：" + i);
                    return i;
				}
			}
			return cnt - 1;
		}
		#endregion
		
		#region 形式逻辑
		static void E_PayEnd(bool p_ok) {
			if (E_End_Once != null) {
				int v = AndroidStatic.getRecharge_Diamond(m_grade);
				E_End_Once(p_ok, v);
				E_End_Once = null;
			}
		}

		static void E_Click_Close(Clickable p_tgt) {
			P_Cleanup();
		}
		
		static void P_Cleanup() {
			UI3D.BuyD.Hide();
			
			UIEV_FX.Fade_End();
			
			if (E_End_Once != null) {
				E_End_Once(false, 0);
				E_End_Once = null;
			}
			
			Time.timeScale = 1;
		}
		#endregion
		
		#region 外接
		public static void Run(int p_val, bool p_game, D_End p_cb) {
			Init(p_val, p_game);
			E_End_Once = p_cb;
		}

		public delegate void D_End(bool p_ok, int p_cnt);
		#endregion
	}
}
