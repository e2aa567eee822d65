namespace Protocol
{
/// <summary>Protocol enum REFIT_TYPE.</summary>
public enum REFIT_TYPE
{
	/// <summary>
	/// Values are sent as numbers, so keep 0 to 5 fixed.
	/// </summary>
	REFIT_EMISSIONS = 0,
	REFIT_ENGINE = 1,
	REFIT_SHELL = 2,
	REFIT_TYPE_HANDLE = 3,
	REFIT_TYPE_NITRO = 4,
	REFIT_TYPE_SPEED = 5,
}
}
