namespace Protocol
{
/// <summary>Protocol enum RacerSkillType.</summary>
public enum RacerSkillType
{
	RST_ADD_ENERGYBOMB_SCORE = 0,
	RST_ADD_EXP = 1,
	RST_ADD_ITEM_EFFECT_TIME = 2,
	RST_ADD_MAGNET_EFFECT_TIME = 3,
	RST_ADD_SCORE = 4,
	RST_ADD_SHOOT_SCORE = 5,
	RST_ADD_SPEEDUP_TIME = 6,
}
}
