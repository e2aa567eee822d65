namespace Protocol
{
/// <summary>Protocol enum AddPowerEventID.</summary>
public enum AddPowerEventID
{
	/// <summary>
	/// Explicit values keep each member's number fixed if members are reordered.
	/// </summary>
	EVENT_DIE = 0,
	EVENT_GETCOIN = 1,
	GAS_AND_ENERGY_EVENT_ID_SUPPLY_ENERGY_IN_REVIVE = 2,
}
}
