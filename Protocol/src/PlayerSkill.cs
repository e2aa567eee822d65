namespace Protocol
{
/// <summary>Protocol enum PlayerSkill.</summary>
public enum PlayerSkill
{
	/// <summary>
	/// Values are explicit; renumbering changes what an existing number means.
	/// </summary>
	PLAYER_SKILL_ADDME_ACCEL = 0,
	PLAYER_SKILL_ADDME_ORGLIFE = 1,
	PLAYER_SKILL_ADDME_REDUCEDMG = 2,
	PLAYER_SKILL_ADDME_ROADSPACE = 3,
}
}
