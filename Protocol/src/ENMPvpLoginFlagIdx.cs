namespace Protocol
{
/// <summary>Protocol enum ENMPvpLoginFlagIdx.</summary>
public enum ENMPvpLoginFlagIdx
{
	/// <summary>
	/// PVP login flag indices 0 and 1, kept separate from ENMLoginFlagIdx.
	/// </summary>
	ENM_PVP_LOGIN_FLAG_CRYPTOOL = 0,
	ENM_PVP_LOGIN_FLAG_IDX_CRYPT_MSG = 1,
}
}
