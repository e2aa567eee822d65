namespace Protocol
{
/// <summary>Crit of a fire explore-point search (CSResGetFireExplorePointPara.bCritType); 0 is no crit.</summary>
public enum ENMFIRECRITFLAG
{
	ENM_FIRE_CRIT_FLAG_DOUBLE = 1,
	ENM_FIRE_CRIT_FLAG_TRIPLE = 2,
}
}
