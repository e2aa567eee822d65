namespace Protocol
{
/// <summary>Protocol enum SSAckResult: result ids (PromptInfo.wID), numbered from 701; 0 is the success id (the success row of LocalConfig/TipsFormat), so no error code takes it.</summary>
public enum SSAckResult
{
	ACKRES_DELETE_DRIFTCAR_FAIL = 701,
	ACKRES_DRIFTCAR_ADD_EXP_FAIL = 702,
	ACKRES_DRIFTCAR_INST_CNT_NOT_SAME = 703,
}
}
