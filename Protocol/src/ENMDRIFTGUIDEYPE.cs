namespace Protocol
{
/// <summary>Protocol enum ENMDRIFTGUIDEYPE.</summary>
public enum ENMDRIFTGUIDEYPE
{
	/// <summary>
	/// Guide types 0 to 3 are consecutive, one number per guide.
	/// </summary>
	EDWGUIDE_JUNIOR = 0,
	ENM_DriftGuipeType_PartInterface = 1,
	ENM_GUIDETYPE_WIN_ROUND = 2,
	enmguidetype_newrole = 3,
}
}
