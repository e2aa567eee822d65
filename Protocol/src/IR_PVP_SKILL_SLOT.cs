namespace Protocol
{
/// <summary>Protocol enum IR_PVP_SKILL_SLOT.</summary>
public enum IR_PVP_SKILL_SLOT
{
	/// <summary>
	/// An unset field of this type reads as PVP_SLOT_ATTACK, because enums default to 0.
	/// </summary>
	PVP_SLOT_ATTACK = 0,
	PVP_SLOT_COMMON = 1,
	PVP_SLOT_DEFENSE = 2,
	PVP_SLOT_SPECIAL = 3,
	PVP_SLOT_SPEED = 4,
}
}
