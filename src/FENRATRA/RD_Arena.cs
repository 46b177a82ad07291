namespace FENRATRA
{
	// The ranking of one arena: the user, the 10000th line and the top 3 (empty lines until the server answers).
	public class RD_Arena
	{
		public const int Count_Top = 3;

		public RD_Player User = new RD_Player();
		public RD_Player AdmLine = new RD_Player();
		/// <summary>
		/// Always Count_Top entries, never null, so lines can be read before the server has
		/// answered.
		/// </summary>
		public RD_Player[] Ary_Top = new RD_Player[Count_Top];

		public RD_Arena()
		{
			for (int i = 0; i < Ary_Top.Length; i++)
			{
				Ary_Top[i] = new RD_Player();
			}
		}
	}
}
