namespace Protocol
{
/// <summary>Protocol enum MAIL_TYPE.</summary>
public enum MAIL_TYPE
{
	EMT_GIFT = 0,
	EMT_GREETING = 1,
	EMT_GUILD_MSG = 2,
	EMT_SHOP_BUY = 3,
	EMT_SYSTEM = 4,
	ENMMAIL9 = 5,
}
}
