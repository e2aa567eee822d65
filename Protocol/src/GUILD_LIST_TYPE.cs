namespace Protocol
{
/// <summary>Protocol enum GUILD_LIST_TYPE.</summary>
public enum GUILD_LIST_TYPE
{
	/// <summary>
	/// GLT_RECOMMEND (0) and GUILD_LIST_RECOMMEND (1) are different values, not aliases.
	/// </summary>
	GLT_RECOMMEND = 0,
	GUILD_LIST_RECOMMEND = 1,
	GUILD_LIST_TYPE_MEMBER = 2,
	GUILD_LIST_WORLD = 3,
}
}
