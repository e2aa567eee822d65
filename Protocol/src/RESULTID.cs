namespace Protocol
{
/// <summary>Protocol enum RESULTID: result ids (PromptInfo.wID), numbered from 401; 0 is the success id (the success row of LocalConfig/TipsFormat), so no error code takes it.</summary>
public enum RESULTID
{
	RESULTID_REQUEST_INVALID_TOKEN = 401,
}
}
