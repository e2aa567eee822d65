namespace Protocol
{
/// <summary>Protocol enum SSAckResult.</summary>
public enum SSAckResult
{
	ACKRES_DELETE_DRIFTCAR_FAIL = 0,
	ACKRES_DRIFTCAR_ADD_EXP_FAIL = 1,
	ACKRES_DRIFTCAR_INST_CNT_NOT_SAME = 2,
}
}
