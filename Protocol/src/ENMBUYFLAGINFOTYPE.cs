namespace Protocol
{
/// <summary>Kind of a gift buy flag (STBuyFlagInfo.bType), in the order of the GiftBuyFlagInfo members it selects.</summary>
public enum ENMBUYFLAGINFOTYPE
{
	ENMBUYFLAGINFOTYPE_DISCOUNT = 0,
	ENMBUYFLAGINFOTYPE_LIMIT_DISCOUNT = 1,
}
}
