namespace Protocol
{
/// <summary>Protocol enum ENMLoginFlagIdx.</summary>
public enum ENMLoginFlagIdx
{
	/// <summary>
	/// These are bit indices 0 to 11, each naming one login flag.
	/// </summary>
	ENMLoginFlagIdx_AnniversaryEnable = 0,
	ENMLoginFlagIdx_CanShareSNS = 1,
	ENMLoginFlagIdx_CryptProtocol = 2,
	ENMLoginFlagIdx_ShowSwitchPlatformTip = 3,
	ENMLoginFlagIdx_Tutorial = 4,
	ENMLoginFlagIdx_VipQQ = 5,
	ENMLoginFlagIdx_VipWo = 6,
	ENM_LOGINFLAG_PHONE_GUID = 7,
	/// <summary>
	/// PCT_1K to PCT_8K take consecutive bits 8 to 11.
	/// </summary>
	ENM_LOGIN_RES_FLAG_PCT_1K = 8,
	ENM_LOGIN_RES_FLAG_PCT_2K = 9,
	ENM_LOGIN_RES_FLAG_PCT_4K = 10,
	ENM_LOGIN_RES_FLAG_PCT_8K = 11,
}
}
