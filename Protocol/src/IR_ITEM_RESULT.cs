namespace Protocol
{
/// <summary>Protocol enum IR_ITEM_RESULT: how an item race hit ended (CSReqMulPropEffect, the NPC hit replies). ssVehicle.irApplyDamage
/// reports a hit under one spelling (attacked, shield, ghost, damage cooldown, monster truck); irItemRaceManager and
/// irStatMgr read the same outcome under another (success, defended or missed by shield, skill, invincibility, vehicle).
/// Each is written as that member and shares its number.</summary>
public enum IR_ITEM_RESULT
{
	IR_ITEM_RESULT_SUCCESS = 0,
	IR_ITEM_RESULT_ATTACKED = IR_ITEM_RESULT_SUCCESS,
	IR_ITEM_RESULT_DEFENDED = 1,
	IR_ITEM_RESULT_MISSEDBYSHIELD = IR_ITEM_RESULT_DEFENDED,
	IR_ITEM_RESULT_SHIELD = IR_ITEM_RESULT_DEFENDED,
	IR_ITEM_RESULT_MISSEDBYSKILL = 2,
	IR_ITEM_RESULT_GHOST = IR_ITEM_RESULT_MISSEDBYSKILL,
	IR_ITEM_RESULT_MISSEDBYINVINCIBLE = 3,
	IR_ITEM_RESULT_PROTECTED = IR_ITEM_RESULT_MISSEDBYINVINCIBLE,
	IR_ITEM_RESULT_MISSEDBYVCOUNT = 4,
	IR_ITEM_RESULT_MONSTER_TRUCK = IR_ITEM_RESULT_MISSEDBYVCOUNT,
}
}
