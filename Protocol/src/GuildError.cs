namespace Protocol
{
/// <summary>Guild result ids (PromptInfo.wID).</summary>
public enum GuildError
{
	GUILD_ERROR_KICOUT = 10302,
}
}
