namespace Protocol
{
/// <summary>Protocol enum GUILD_PERMISSION_TYPE.</summary>
public enum GUILD_PERMISSION_TYPE
{
	GUILD_PERMI_TYPE_COMMEMBER = 0,
}
}
