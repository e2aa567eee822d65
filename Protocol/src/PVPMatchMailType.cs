namespace Protocol
{
/// <summary>Kind of a PVP match mail (PVPMatchMailInfo.bType): the enlarged result is the player's own result.</summary>
public enum PVPMatchMailType
{
	PVPMatchMailType_Enlareresult = (int)ENMPVPMATCHMAILTYPE.ENMPVPMATCH_RESULT,
}
}
