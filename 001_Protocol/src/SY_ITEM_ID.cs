namespace Protocol
{
/// <summary>Protocol enum SY_ITEM_ID.</summary>
public enum SY_ITEM_ID
{
	SIID_TURBO = 0,
}
}
