namespace Protocol
{
/// <summary>Protocol enum SC_ERROR_CODE: result ids (PromptInfo.wID), numbered from 601; 0 is the success id (the success row of LocalConfig/TipsFormat), so no error code takes it.</summary>
public enum SC_ERROR_CODE
{
	ERR_GEM_BAG_NOT_ENOUGH_CAP = 601,
	ERR_LOTTERY_STALE = 602,
	ERR_WG_PAY_LOGIN_EXPIRY = 603,
	SQR_NOT_NOBLEVIP = 604,
}
}
