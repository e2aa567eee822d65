namespace Protocol
{
/// <summary>Protocol enum ENMSTARSCORETYPE.</summary>
public enum ENMSTARSCORETYPE
{
	/// <summary>
	/// Types 0 to 2 are consecutive. An unset type reads as nitro score.
	/// </summary>
	EM_SCORETYPE_NITROSCORE = 0,
	STAR_COMBO = 1,
	STAR_NOS = 2,
}
}
