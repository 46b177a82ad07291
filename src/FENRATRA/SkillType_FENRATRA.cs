namespace FENRATRA
{
	// A car's skill: the sheet "car" gives it as an int (skilltype; 1..5 are the skills).
	public enum SkillType_FENRATRA
	{
		/// <summary>
		/// The sheet's int maps to these names in declaration order, starting from 0.
		/// </summary>
		Unknown,
		ItemNoCost,
		MissileLifeTime,
	}
}
