namespace Protocol
{
/// <summary>Protocol enum AWARD_REWARD_TYPE.</summary>
public enum AWARD_REWARD_TYPE
{
	ENMAWARD_REWARD_TYPE_THING = 0,
}
}
