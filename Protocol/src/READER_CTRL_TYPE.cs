namespace Protocol
{
/// <summary>Protocol enum READER_CTRL_TYPE.</summary>
public enum READER_CTRL_TYPE
{
	/// <summary>
	/// These numbers are sent as they are; add new kinds rather than renumber.
	/// </summary>
	READER_ACCEL = 0,
	READER_GAS_CONSUM_SPEED = 1,
	READER_MAXSPEED = 2,
}
}
