namespace FENRATRA
{
	// One line of the ranking server's answer (<r><a/><k/><s/><p/><t/></r>).
	public class RD_Player
	{
		public int Arena;	// 1..5
		public int Rank;
		/// <summary>
		/// Whole milliseconds: 65432 is 65.432 s.
		/// </summary>
		public int Time;	// ms
		public int Photo;	// character + 1, 0 = none
		public int Type;	// 1 the user, 2 the 10000th line, 3 a top rank
	}
}
