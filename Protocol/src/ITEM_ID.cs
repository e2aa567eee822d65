namespace Protocol
{
/// <summary>Protocol enum ITEM_ID.</summary>
public enum ITEM_ID
{
	ITEM_ID_OXYGEN = 0,
}
}
