namespace Protocol
{
/// <summary>Protocol enum IR_ITEM_TYPE (an item race prop, CSReqMulUsePropPara.bPropID). No item is 0 and the five props a car can
/// hold are 1 to 5, as irStatMgr numbers its prop slots; 3 is the wrench, whose reply irItemRaceInfo skips by number; the
/// rest follow the order of the held-item bits in ssVehicle.irGetSyncInfo (missile, mine, shield, nitro), the roadblock
/// last. The item race screens, the NPC item AI, irItemRaceManager's damage table and irStatMgr spell them their own way;
/// a spelling used for the same prop (or for no prop) is written as that member, listed after it, and shares its number.
/// The turtle the damage table and irStatMgr name, and the NPC's shell, keep their own, past IR_ITEM_MAX.</summary>
public enum IR_ITEM_TYPE
{
	IR_ITEM_NONE = 0,
	IRIT_INVALID = IR_ITEM_NONE,
	IR_ITEM_EMPTY = IR_ITEM_NONE,
	IR_ITEM_TYPE_INVALID = IR_ITEM_NONE,
	IR_ITEM_TYPE_NONE = IR_ITEM_NONE,
	IR_PLAYER_ITEM_NONE = IR_ITEM_NONE,
	IR_ITEM_TYPE_MISSILE = 1,
	IR_ITEM_MISSILE = IR_ITEM_TYPE_MISSILE,
	IR_ITEM_MISSILES = IR_ITEM_TYPE_MISSILE,
	IR_ITEM_TYPE_MISSLE = IR_ITEM_TYPE_MISSILE,
	IR_PLAYER_ITEM_NPCMISSILE = IR_ITEM_TYPE_MISSILE,
	IR_ITEM_TYPE_MINE = 2,
	IR_ITEM_MINE = IR_ITEM_TYPE_MINE,
	IR_ITEM_TYPE_SHIELD = 3,
	IR_ITEM_TYPE_WRENCH = IR_ITEM_TYPE_SHIELD,
	IR_ITEM_TYPE_RESTORE = IR_ITEM_TYPE_SHIELD,
	IR_ITEM_TYPE_NITRO = 4,
	IR_ITEM_TYPE_SPEEDUP = IR_ITEM_TYPE_NITRO,
	IR_PLAYER_ITEM_NITROID = IR_ITEM_TYPE_NITRO,
	IR_ITEM_TYPE_ROADBLOCK = 5,
	IR_PLAYER_ITEM_ROADBLOCK2 = IR_ITEM_TYPE_ROADBLOCK,
	IR_ITEM_TYPE_THROW = IR_ITEM_TYPE_ROADBLOCK,
	IR_ITEM_OTHERCONTROL = IR_ITEM_TYPE_ROADBLOCK,
	IR_ITEM_MAX = 6,
	IR_ITEM_DEFENSE = 7,
	IR_PLAYER_ITEM_CAILIN = IR_ITEM_DEFENSE,
	IR_ITEM_TYPE_SHELL = 8,
}
}
