namespace Protocol
{
/// <summary>Kind of a gift-package boost (STBoostInfo.bBoostType); a time boost holds between dwBeginDate and dwEndDate.</summary>
public enum ENMBOOST
{
	ENMBOOST_TIME_BOOST = 1,
}
}
