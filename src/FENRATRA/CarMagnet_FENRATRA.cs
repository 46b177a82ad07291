using UnityEngine;

namespace FENRATRA
{
	// A car's coin magnet: on for the user while the selected character pulls coins
	// (CarCollision_FENRATRA.MagnetCoinEnable); it widens the coin pick radius.
	public class CarMagnet_FENRATRA
	{
		private CarMove_FENRATRA m_CM;
		private CarParam_FENRATRA m_Param;

		public bool Enable { get; private set; }

		public void Init(CarMove_FENRATRA p_cm, CarParam_FENRATRA p_param)
		{
			m_CM = p_cm;
			m_Param = p_param;
		}

		public void Framemove()
		{
			// Recomputed every physics frame. Without Init, m_CM is null and Enable stays false.
			Enable = (null != m_CM && m_CM.isUser && CarCollision_FENRATRA.MagnetCoinEnable);
		}
	}
}
