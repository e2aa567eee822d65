namespace Protocol
{
/// <summary>Answer to a guild join request (CSReqAgreeJoinGuild.bResult).</summary>
public enum GuildAgreeFlag
{
	REFUSEJOINGUILD = 0,
	AGREEJOINGUILD = 1,
}
}
