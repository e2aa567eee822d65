namespace Protocol
{
/// <summary>Protocol enum MATCH_AWARD_TYPE.</summary>
public enum MATCH_AWARD_TYPE
{
	MAT_NOT_TAKEN = 0,
}
}
