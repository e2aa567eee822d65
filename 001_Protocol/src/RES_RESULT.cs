namespace Protocol
{
/// <summary>Protocol enum RES_RESULT.</summary>
public enum RES_RESULT
{
	RES_RESULT_SWEEP_ENG_NO_ENOUGH = 0,
}
}
