namespace Protocol
{
/// <summary>Content of an award (AwardInfo.bContentType); type 2 is the one carrying an item id.</summary>
public enum EAWARD_CONTENT_TYPE
{
	AWARD_CONTENT_TYPE_ITEM = 2,
}
}
