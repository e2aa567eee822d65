namespace Protocol
{
/// <summary>Protocol enum ENMSTATIONLOGICTYPE.</summary>
public enum ENMSTATIONLOGICTYPE
{
	/// <summary>
	/// Fast burn is 0, the value an unset logic type holds.
	/// </summary>
	ENMSTATIONLOGICTYPE_FAST_BURN = 0,
	GET_GEM = 1,
	NITRO = 2,
}
}
