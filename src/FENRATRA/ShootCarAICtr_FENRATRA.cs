using UnityEngine;

namespace FENRATRA
{
	// The boss's driver in the chase (Shoot mode), with the boss's config Shoot_FENRATRA.GameAI:
	// it keeps between disMin and disMax metres ahead of the user (raceAdd km/h faster when closer, slower when
	// further), and changes lane every laneFre seconds. intResult: 0 running, 1 the user won, 2 he lost.
	// MaskMiddleGameBegin: the chase's rule page is closed (UIEV_RuleC), the count down may start.
	public class ShootCarAICtr_FENRATRA : MonoBehaviour
	{
		public static int intResult;
		public static bool MaskMiddleGameBegin;

		private static readonly float[] Ary_Lane = { -0.3f, 0f, 0.3f };

		private CarMove_FENRATRA m_CM;
		private Shoot_FENRATRA.ShootAI m_AI;
		private float m_Time_Lane;
		private float m_Lane;

		void Start()
		{
			m_CM = GetComponent<CarMove_FENRATRA>();
			m_AI = Shoot_FENRATRA.GameAI;
			// Starts from the car's current lane, so it does not jump at the start.
			m_Lane = m_CM.Horizon;
			intResult = 0;
		}

		void OnDestroy()
		{
			MaskMiddleGameBegin = false;
		}

		void Update()
		{
			if (Game_FENRATRA.State != GameState_FENRATRA.Match || 0 != intResult || null == CarMove_FENRATRA.User || null == m_AI)
			{
				return;
			}
			CarMove_FENRATRA user = CarMove_FENRATRA.User;
			float ahead = m_CM.MP_Car.Distance_All - user.MP_Car.Distance_All;
			// Aims at the user's own top speed, raceAdd more when under disMin ahead (being behind
			// counts) and raceAdd less when past disMax. /3.6 turns km/h into m/s: 36 gives 10.
			float top = user.Speed_Basic.Top;
			if (ahead < m_AI.disMin)
			{
				top += m_AI.raceAdd / 3.6f;
			}
			else if (ahead > m_AI.disMax)
			{
				top -= m_AI.raceAdd / 3.6f;
			}
			m_CM.Speed_Basic.Top = top;
			// Never accelerates worse than the user.
			m_CM.Speed_Basic.Acceler = Mathf.Max(m_CM.Speed_Basic.Acceler, user.Speed_Basic.Acceler);

			m_Time_Lane += Time.deltaTime;
			// laneFre of 0 or less never changes lane.
			if (m_AI.laneFre > 0 && m_Time_Lane >= m_AI.laneFre)
			{
				m_Time_Lane = 0;
				m_Lane = Ary_Lane[Random.Range(0, Ary_Lane.Length)];
			}
			// Moves at most 0.5 per second toward the lane: 0 to 0.3 takes 0.6 s.
			m_CM.Horizon = m_CM.Horizon + Mathf.Clamp(m_Lane - m_CM.Horizon, -(0.5f * Time.deltaTime), 0.5f * Time.deltaTime);
		}
	}
}
