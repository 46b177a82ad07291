namespace FENRATRA
{
	// The lottery's prize level (None while no draw is shown).
	public enum LotteryLevel
	{
		/// <summary>
		/// None is 0, so an unset LotteryLevel field reads as None.
		/// </summary>
		None,
	}
}
