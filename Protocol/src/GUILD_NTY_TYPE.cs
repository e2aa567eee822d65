namespace Protocol
{
/// <summary>Kind of a guild notification (GuildNtyMsg.bNtyType).</summary>
public enum GUILD_NTY_TYPE
{
	GUILD_NTY_CHAT = 1,
}
}
