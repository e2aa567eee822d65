namespace Protocol
{
/// <summary>Protocol enum EAWARD_DRAW_TYPE.</summary>
public enum EAWARD_DRAW_TYPE
{
	AWARD_DRAW_TYPE_ONCE = 0,
}
}
