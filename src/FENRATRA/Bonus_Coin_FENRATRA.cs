using UnityEngine;

namespace FENRATRA
{
	// A coin on the track. When the user's (magnet-widened) sphere reaches it, it flies to the car and is taken;
	// it comes back to its place when the user is near it again on a later lap.
	public class Bonus_Coin_FENRATRA : MonoBehaviour
	{
		// Speed (m/s) that a pulled coin gains on the car.
		private const float c_MagnetSpeed = 30.0f;

		// Coins taken at once whose "getCoin" sound is being decided: one sound for them all.
		private static int m_SoundNum;

		public int		Radius;
		public int		ValidInRound;	// first lap in which it can be taken
		public Vector3	Home;			// its place on the track

		private bool m_Pulled;	// flying to the car
		private bool m_Hidden;	// taken

		public static void AddSoundNum()
		{
			m_SoundNum++;
		}

		public static void LessSoundNum()
		{
			// Floors at 0, so a decrement without a matching increment cannot drive the count
			// negative.
			if (m_SoundNum > 0)
			{
				m_SoundNum--;
			}
		}

		public static bool CanSoundEnable()
		{
			// True while at most one coin is counted, so only one "getCoin" sound plays for coins
			// taken together.
			return m_SoundNum <= 1;
		}

		// A coin taken on an earlier lap is back in place once the user may take it again.
		public void CheckRecoverCoin()
		{
			// CarMove_FENRATRA.User must be set here; it is read without a null check.
			if (!m_Hidden || CarMove_FENRATRA.User.Round < ValidInRound)
			{
				return;
			}
			transform.position = Home;
			m_Pulled = false;
			ChanageCoinRendererEnable(true);
		}

		// The magnet reaches the coin: it starts flying to p_move's car.
		public void CheckCalculateMagBegin(CarMove_FENRATRA p_move)
		{
			m_Pulled = true;
		}

		// Moves the pulled coin toward p_move's car; true when it has reached it.
		public bool TranslateCoinMagnet(CarMove_FENRATRA p_move)
		{
			if (!m_Pulled)
			{
				return false;
			}
			Vector3 to = p_move.transform.position;
			// The coin moves 30 m/s faster than the car; e.g. a car at 20 m/s with 0.02 s frames
			// gives 1 m a frame.
			float step = (p_move.Speed + c_MagnetSpeed) * Time.deltaTime;
			// Snaps to the car once within one step, so the coin neither overshoots nor oscillates
			// around it.
			if ((to - transform.position).magnitude <= step)
			{
				transform.position = to;
				m_Pulled = false;
				return true;
			}
			transform.position += (to - transform.position).normalized * step;
			return false;
		}

		public void ChanageCoinRendererEnable(bool p_enable)
		{
			// m_Hidden is set even if there are no renderers, because CheckRecoverCoin reads it.
			m_Hidden = !p_enable;
			Renderer[] ary = GetComponentsInChildren<Renderer>();
			for (int i = 0; i < ary.Length; i++)
			{
				ary[i].enabled = p_enable;
			}
		}

		void Update()
		{
			Bonus_FENRATRA.Spin(transform);
		}
	}
}
