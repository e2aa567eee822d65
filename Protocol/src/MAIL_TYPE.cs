namespace Protocol
{
/// <summary>Protocol enum MAIL_TYPE: MailContent.bType as MenuFriend, MenuMail and dwMenuMail spell it. The same field is
/// read as an ENMMAILTYPE elsewhere, so each spelling of a type ENMMAILTYPE names is that type's number: the drift
/// world mails dwMenuMail lists and dwItemMail shows (ENMMAIL9), system, guild and gift mails. Greeting and shop
/// mails, which no ENMMAILTYPE names, take numbers past ENMMAILTYPE's.</summary>
public enum MAIL_TYPE
{
	EMT_GIFT = ENMMAILTYPE.ENMMAILTYPE_GIFT,
	EMT_GREETING = 18,
	EMT_GUILD_MSG = ENMMAILTYPE.ENMMAILTYPE_GUILD,
	EMT_SHOP_BUY = 19,
	EMT_SYSTEM = ENMMAILTYPE.ENMMAILTYPE_SYS,
	ENMMAIL9 = ENMMAILTYPE.ENMMAILTYPE_DRIFTWORLD,
}
}
