using UnityEngine;
using System.Collections.Generic;

namespace FENRATRA
{
	// The AI driver of a car. The config fills the attack ratios of its two AI models (race*, other), by slot.
	// Speed: the car's basic speed (set from its ai_type by Car_FENRATRA) gets its BackAcceler (km/h) while
	// it has been behind the user for rule/back-accel/delay seconds.
	// Attack: a car behind the user (CarMove puts it in aIMissileDic) fires at him every missile/cd seconds
	// with the ratio (0..1) of its slot (race modes: aIModel01Dic, others: aIModel02Dic); one attack at a time
	// (CameraSpeciallyEffect.StartAIMissile, on for missile/life seconds, with the "sightWarning" sound).
	public class CarAICtr_FENRATRA : MonoBehaviour
	{
		public static Dictionary<int, float> aIModel01Dic = new Dictionary<int, float>();
		public static Dictionary<int, float> aIModel02Dic = new Dictionary<int, float>();
		public static Dictionary<string, CarMove_FENRATRA> aIMissileDic = new Dictionary<string, CarMove_FENRATRA>();

		/// <summary>
		/// Static, so shared by every AI car: whichever car fired the running attack, any car's
		/// P_Attack can end it after missile/life seconds.
		/// </summary>
		private static float m_Time_Attack;

		private CarMove_FENRATRA m_CM;
		private float m_Top;
		private float m_BackAcceler;
		private float m_Time_Behind;
		private float m_Time_Shot;

		void Start()
		{
			m_CM = GetComponent<CarMove_FENRATRA>();
			m_Top = m_CM.Speed_Basic.Top;
			Car_FENRATRA car = Car_FENRATRA.Ary_Cars[m_CM.CarNumber];
			if (null != car && null != car.ACD)
			{
				// Converts km/h to the m/s of Speed_Basic.Top, e.g. 36 km/h adds 10. It stays 0
				// when the car or its ACD is missing.
				m_BackAcceler = car.ACD.BackAcceler / 3.6f;
			}
		}

		void OnDestroy()
		{
			if (null != m_CM)
			{
				aIMissileDic.Remove(m_CM.CarNumber.ToString());
			}
		}

		void Update()
		{
			if (Game_FENRATRA.State != GameState_FENRATRA.Match || Game_FENRATRA.isEnd || null == CarMove_FENRATRA.User)
			{
				return;
			}
			P_Speed();
			P_Attack();
		}

		private void P_Speed()
		{
			// A larger rank is further back. Any frame level with or ahead of the user restarts
			// the timer.
			if (m_CM.Rank > Rule_Rank_FENRATRA.User)
			{
				m_Time_Behind += Time.deltaTime;
			}
			else
			{
				m_Time_Behind = 0;
			}
			if (m_Time_Behind > GameCfg_FENRATRA.Rule.BackAccel.Delay)
			{
				m_CM.Speed_Basic.Top = m_Top + m_BackAcceler;
			}
			else
			{
				m_CM.Speed_Basic.Top = m_Top;
			}
		}

		private void P_Attack()
		{
			if (CameraSpeciallyEffect.StartAIMissile)
			{
				if (Time.time - m_Time_Attack > GameCfg_FENRATRA.Missile.Life)
				{
					CameraSpeciallyEffect.StartAIMissile = false;
					SoundMgr_FENRATRA.StopSE("sightWarning");
				}
				return;
			}
			if (!aIMissileDic.ContainsKey(m_CM.CarNumber.ToString()))
			{
				return;
			}
			if (Time.time - m_Time_Shot < GameCfg_FENRATRA.Missile.CD)
			{
				return;
			}
			// The cooldown restarts on every try, even when the ratio roll below fails.
			m_Time_Shot = Time.time;
			Dictionary<int, float> dic = aIModel02Dic;
			switch (Game_FENRATRA.GameMode)
			{
			case Game_FENRATRA.PlayMode.SpeedRace:
			case Game_FENRATRA.PlayMode.Versus:
				dic = aIModel01Dic;
				break;
			}
			float ratio;
			// Slot keys are car number + 1, so car 0 reads slot 1. With no slot the car never
			// attacks. A ratio of 0.25 fires about one try in four.
			if (!dic.TryGetValue(m_CM.CarNumber + 1, out ratio) || Random.value >= ratio)
			{
				return;
			}
			if (null == Missile_FENRATRA.Create(m_CM.MP_Car, transform, m_CM.Horizon, GameCfg_FENRATRA.Missile.Life, false, null))
			{
				return;
			}
			m_Time_Attack = Time.time;
			CameraSpeciallyEffect.StartAIMissile = true;
			SoundMgr_FENRATRA.playSE("sightWarning");
		}
	}
}
