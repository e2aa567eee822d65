namespace Protocol
{
/// <summary>Protocol enum ENM_GAME_GOLD_TYPE.</summary>
public enum ENM_GAME_GOLD_TYPE
{
	/// <summary>
	/// STACK10 and STACK20 are types 2 and 3, not coin counts.
	/// </summary>
	ENM_GAME_GOLD_MAGNET = 0,
	ENM_GAME_GOLD_SINGLE = 1,
	ENM_GAME_GOLD_STACK10 = 2,
	ENM_GAME_GOLD_STACK20 = 3,
}
}
