namespace Protocol
{
/// <summary>Protocol enum RES_RESULT: result ids (PromptInfo.wID), numbered from 501; 0 is the success id (the success row of LocalConfig/TipsFormat), so no error code takes it.</summary>
public enum RES_RESULT
{
	RES_RESULT_SWEEP_ENG_NO_ENOUGH = 501,
}
}
