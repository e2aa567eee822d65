namespace Protocol
{
/// <summary>Mail display types; MAX is the number of mail lists (ssMailData.m_MailVersions).</summary>
public enum ENMMAILDISPLAYTYPE
{
	ENMMAILDISPLAYTYPE_MAX = 11,
}
}
