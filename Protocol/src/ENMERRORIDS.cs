namespace Protocol
{
/// <summary>Protocol enum ENMERRORIDS: result ids (PromptInfo.wID), numbered from 201; 0 is the success id (the success row of LocalConfig/TipsFormat), so no error code takes it.</summary>
public enum ENMERRORIDS
{
	ENMERRORID_GET_BALANCE_API_FAILED = 201,
	ENMERRORID_PRIVACY_FLAG_NOT_ALLOW_THIS_OPER = 202,
	ENMERRORID_SEND_GIFT_TIMELIMIT = 203,
	ENMERRORID_VEHICLECHANGEPOWERCFG_VERSION_MISMATCH = 204,
}
}
