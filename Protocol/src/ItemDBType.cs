namespace Protocol
{
/// <summary>Protocol enum ItemDBType.</summary>
public enum ItemDBType
{
	ID_PERIOD_MOVE_ITEM = 0,
	ITEM_TYPE_TIMELIMIT_VEHICLE = 1,
	ST_TIME_BUY_VEHICLE = 2,
}
}
