/*
 * Shows a gold-purchase dialog for a gold shortfall, picks the smallest recharge tier that covers
 * it, and starts an Android payment for that tier. Run shows the panel, Init fills prices and
 * wires buttons, then the caller's callback is stored. Every path that invokes E_End_Once nulls
 * it, so the callback fires at most once. A successful payment credits gold and reports true;
 * closing or a failed payment reports false with zero.
 */
using UnityEngine;
using static QUALARA.UICore;

namespace FENRATRA
{
	public class UIEV_BuyG
	{
		const int SPACE = 0;

		public delegate void			D_End(bool p_ok, int p_cnt);
		public static UIEV_BuyG.D_End	E_End_Once;
		private static int				m_Need;
		private static int				m_grade;
		private static int				m_Price;
		private static int				m_PriceIndex;

		public static bool isActive { get { return (null != E_End_Once); } }

		public static void		Init(int p_val)
		{
			m_Need = p_val;

			UI3D.BuyG.Img.Exchange_1.Hide();
			UI3D.BuyG.Img.Exchange_2.Hide();

			m_PriceIndex = P_calcMinPay();
			switch (m_PriceIndex) {
			case 0:
				m_Price = 6;				
				break;
			case 1:    
				m_Price = 12;				
				break;
			case 2:   
				m_Price = 20;			
				break;
			}

			UI3D.BuyG.Img.Header_iOS.Hide();
			UI3D.BuyG.Img.Descrip_iOS.Hide();

			UI3D.BuyG.Num.Diamond.Hide();
			UI3D.BuyG.Num.Gold.setValue(AndroidStatic.getRecharge_Gold (m_PriceIndex));
			UI3D.BuyG.Num.Price.setValue(m_Price);

			UI3D.BuyG.Num.Lack.setValue(p_val);

			UI3D.BuyG.Btn.Buy.SeType	= QUALARA.UICore.SE_Type.DefaultDone;
			UI3D.BuyG.Btn.Buy.E_Click	= E_Click_Buy;

			UI3D.BuyG.Btn.Close.E_Click = E_Click_Close;

			UIEV_FX.Fade_Fixed(0.5f);
			m_grade = 0;
			UI3D.BuyG.Btn.Pay_360.Hide();
		}
		
		static void		E_Click_Buy360(Clickable p_tgt)
		{
			m_grade = P_calcMinPay();
			AndroidStatic.goldBuyType = AndroidStatic.BuyType.Short;
			AndroidStatic.AndroidPay360(m_grade+"");
		}

		static void		E_Click_Buy(Clickable p_tgt)
		{
			P_Buy();
		}

		static void		P_Exchange()
		{
			if(E_End_Once != null){
				E_End_Once(true, 0);
				E_End_Once = null;
			}
			P_Cleanup();
		}

		static void		P_Buy()
		{
			m_grade = P_calcMinPay();
			AndroidStatic.goldBuyType = AndroidStatic.BuyType.Short;
			AndroidStatic.AndroidPay(m_grade+"");
		}

		public static void		ShortGCallback()
		{
			P_testPay();
			E_PayEnd(true);
			P_Cleanup();
		}

		public static void		ShortGFailedCallback()
		{
			P_Cleanup();
		}

		/// <summary>
		/// Setting the flag to 1 makes later purchases of this tier stop doubling, both here and in
		/// P_calcMinPay.
		/// </summary>
		static void		P_testPay()
		{
			int v_min = P_calcMinPay();
			int v_gold = AndroidStatic.getRecharge_Gold (v_min);
			if (Player_FENRATRA.me.Data.getFCD_Gold (v_min) == 0) {
				Player_FENRATRA.me.Data.setFCD_Gold (v_min, 1);
				v_gold *= 2;
			}
			Player_FENRATRA.me.Data.Gold += v_gold;
		}
		
		/// <summary>
		/// Walks tiers in order, doubling a tier's gold while its first-purchase flag is 0, and
		/// returns the first tier covering m_Need. For example, with a need of 150, tier 0 giving
		/// 60 (already bought) and tier 1 giving 100 (unbought, so 200), it returns 1. If no tier
		/// covers the need, it returns the last index.
		/// </summary>
		static int		P_calcMinPay()
		{
			int v_reVal = 0;
			int v_cnt = AndroidStatic.getRechargeCount_Gold();
			for (v_reVal = 0; v_reVal < v_cnt; v_reVal++) {
				int v_gold = AndroidStatic.getRecharge_Gold (v_reVal);
				if(Player_FENRATRA.me.Data.getFCD_Gold (v_reVal) == 0){
					v_gold *= 2;
				}
				if (m_Need <= v_gold){
					Debug_FENRATRA.Log ("最小充值档："+v_reVal);
					return v_reVal;
				}
			}
			return v_cnt - 1;
		}
		
		/// <summary>
		/// The amount reported is the tier's base gold, not the doubled amount credited.
		/// </summary>
		static void		E_PayEnd(bool p_ok)
		{
			if(E_End_Once != null){
				int gold = AndroidStatic.getRecharge_Gold (m_grade);
				E_End_Once(p_ok, gold);
				E_End_Once = null;
			}
		}

		static void		E_Click_Close(Clickable p_tgt)
		{
			P_Cleanup();
		}

		/// <summary>
		/// Reports false only if no earlier report already cleared the callback.
		/// </summary>
		static void		P_Cleanup()
		{
			UI3D.BuyG.Hide();
			UIEV_FX.Fade_End();
			if(E_End_Once != null){
				E_End_Once(false, 0);
				E_End_Once = null;
			}
		}

		public static void		Run(int p_val, D_End p_cb)
		{
			UI3D.BuyG.Show();
			Init(p_val);
			E_End_Once = p_cb;
		}
	}
}
