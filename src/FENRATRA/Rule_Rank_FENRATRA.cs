namespace FENRATRA
{
	// Race ranks: the cars (Car_FENRATRA.Ary_Cars) ordered by the distance they have run, 1 = first.
	public class Rule_Rank_FENRATRA
	{
		private static int[] m_Ary_Rank;	// rank by car number

		// The user's rank.
		public static int User;

		// Ranks the cars again (every frame of the race, until it ends).
		public static void Framemove()
		{
			Car_FENRATRA[] cars = Car_FENRATRA.Ary_Cars;
			if (null == cars || Game_FENRATRA.isEnd)
			{
				return;
			}
			if (null == m_Ary_Rank || m_Ary_Rank.Length != cars.Length)
			{
				// Rebuilt when the car count changes; empty slots are not ranked.
				m_Ary_Rank = new int[cars.Length];
			}
			for (int i = 0; i < cars.Length; i++)
			{
				if (null == cars[i])
				{
					continue;
				}
				float dist = cars[i].CM.MP_Car.Distance_All;
				int rank = 1;
				for (int j = 0; j < cars.Length; j++)
				{
					if (j == i || null == cars[j])
					{
						continue;
					}
					float other = cars[j].CM.MP_Car.Distance_All;
					// Equal distances rank the lower index first, so ranks stay distinct:
					// distances 50, 80, 50 give 2, 1, 3.
					if (other > dist || (other == dist && j < i))
					{
						rank++;
					}
				}
				// Indexed by position in Ary_Cars, which getRank takes as the car number.
				m_Ary_Rank[i] = rank;
				if (cars[i].CM == CarMove_FENRATRA.User)
				{
					User = rank;
				}
			}
		}

		// The user's rank changed: shows it.
		public static void Update()
		{
			UI3D.Game.Num.Rank.setValue(User);
		}

		// Rank of the car p_carNumber (0 before the first ranking).
		public static int getRank(int p_carNumber)
		{
			if (null == m_Ary_Rank || p_carNumber < 0 || p_carNumber >= m_Ary_Rank.Length)
			{
				return 0;
			}
			return m_Ary_Rank[p_carNumber];
		}

		public static void Reset()
		{
			m_Ary_Rank = null;
			User = 0;
		}
	}
}
