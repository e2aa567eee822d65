namespace Protocol
{
/// <summary>Protocol enum ARGDATATYPE.</summary>
public enum ARGDATATYPE
{
	/// <summary>
	/// Each member has an explicit value, so a new member needs an unused number.
	/// </summary>
	ARGTYPE_FLOAT = 0,
	ARGTYPE_INT = 1,
	ARGTYPE_STRING = 2,
	ARGTYPE_UINT = 3,
}
}
