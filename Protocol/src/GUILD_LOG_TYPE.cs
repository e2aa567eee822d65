namespace Protocol
{
/// <summary>Kind of a guild log (GuildLog.bLogType); the weekly-rank log carries a rank, not player uids.</summary>
public enum GUILD_LOG_TYPE
{
	GUILD_LOG_WEEKLYRANK = 5,
}
}
