namespace Protocol
{
/// <summary>Protocol enum SC_ERROR_CODE.</summary>
public enum SC_ERROR_CODE
{
	ERR_GEM_BAG_NOT_ENOUGH_CAP = 0,
	ERR_LOTTERY_STALE = 1,
	ERR_WG_PAY_LOGIN_EXPIRY = 2,
	SQR_NOT_NOBLEVIP = 3,
}
}
