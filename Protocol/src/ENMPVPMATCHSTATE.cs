namespace Protocol
{
/// <summary>State of a PVP match as told by its mail (PVPMatchMailInfo.bType): a finished match sends the player's own result.</summary>
public enum ENMPVPMATCHSTATE
{
	ENMPVPMATCHSTATE_FINISH = (int)ENMPVPMATCHMAILTYPE.ENMPVPMATCH_RESULT,
}
}
