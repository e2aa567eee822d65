namespace Protocol
{
/// <summary>Protocol enum ENMPAYTYPE (bPayType). Trophy is 1 and gold 2, as the emergency-gas buttons send them by
/// number; none is below both (MenuGetPoint). Every other spelling of a trophy or gold payment is written as that
/// member and shares its number (ssItemData prices only ENMPAYTYPE_GOLD and ENMPAYTYPE_TROPHY). Each number's own member
/// comes first, so that is the name it prints as (ssItemData's text keys).</summary>
public enum ENMPAYTYPE
{
	ENMPAYTYPE_NONE = 0,
	ENMPAYTYPE_TROPHY = 1,
	ENMPAYTYPE_CHARGECARD = ENMPAYTYPE_TROPHY,
	ENMPAYTYPE_DIAMOND = ENMPAYTYPE_TROPHY,
	ENMPAYTYPE_TRIPHY = ENMPAYTYPE_TROPHY,
	ENMPAY_TROPHY = ENMPAYTYPE_TROPHY,
	ENM_PAYTYPE_TICKET = ENMPAYTYPE_TROPHY,
	ENM_PAYTYPE_TROPHY = ENMPAYTYPE_TROPHY,
	PAYTYPE_TROPHY = ENMPAYTYPE_TROPHY,
	PAY_TROPHY = ENMPAYTYPE_TROPHY,
	ENMPAYTYPE_GOLD = 2,
	ENMPAY_GOLD = ENMPAYTYPE_GOLD,
	ENM_PAYTYPE_DALIY_START = ENMPAYTYPE_GOLD,
	ENM_PAYTYPE_GOLD = ENMPAYTYPE_GOLD,
	PAYTYPE_DIAMOND = ENMPAYTYPE_GOLD,
	PAYTYPE_GOLD = ENMPAYTYPE_GOLD,
	PAY_GOLD = ENMPAYTYPE_GOLD,
	ENMPAYTYPE_RMB = 4,
}
}
