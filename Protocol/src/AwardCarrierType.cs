namespace Protocol
{
/// <summary>Content of a shop award (AwardInfo.bContentType); a PVP skill comes as an item id, like AWARD_CONTENT_TYPE_ITEM.</summary>
public enum AwardCarrierType
{
	TYPE_PVPSKILL = (int)EAWARD_CONTENT_TYPE.AWARD_CONTENT_TYPE_ITEM,
}
}
