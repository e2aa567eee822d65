namespace Protocol
{
/// <summary>Protocol enum GAME_ERROR_CODE: result ids (PromptInfo.wID), numbered from 301; 0 is the success id (the success row of LocalConfig/TipsFormat), so no error code takes it.</summary>
public enum GAME_ERROR_CODE
{
	ECODE_EXTEND_GEMBAGSIZE = 301,
	ECODE_MONACCLOGINAWARD_DIFMONTHAND = 302,
	ECODE_MONACCLOGINAWARD_RAWARDED = 303,
}
}
