namespace FENRATRA
{
	// Phase of the race (Game_FENRATRA.State): cars move only in Match.
	public enum GameState_FENRATRA
	{
		Unknown,
		Loading,
		Ready,
		/// <summary>
		/// Set only when the final countdown timer fires; updateTime counts race time only here.
		/// </summary>
		Match,
	}
}
