namespace Protocol
{
/// <summary>Protocol enum ENMPVPMATCHMAILTYPE.</summary>
public enum ENMPVPMATCHMAILTYPE
{
	/// <summary>
	/// Result is 0. ENMPVPMATCHSTATE_FINISH is defined from it and moves with it.
	/// </summary>
	ENMPVPMATCH_RESULT = 0,
	ENMPVPMATCH_RESULT_OPPONENT = 1,
}
}
