namespace Protocol
{
/// <summary>Protocol enum DriftCarSkillID.</summary>
public enum DriftCarSkillID
{
	/// <summary>
	/// Values are explicit; changing one alters the meaning of any stored number.
	/// </summary>
	DWSI_ACCELERATION = 0,
	DWSI_DRIFTGATHERGAS = 1,
	DWSI_DRIFTSPEED = 2,
	DWSI_GASACCELER = 3,
	DWSI_GASCONSUME = 4,
	DWSI_JETACCELERATION = 5,
	DWSI_RECOVERY = 6,
	DWSI_SPEED_MAX = 7,
}
}
