namespace Protocol
{
/// <summary>Kind of a gift mail's item award (ItemValueInfo.bItemType); a car matches THING_TIME_HAVE_VIHICLE_NUM_TYPE.</summary>
public enum GIFT_ITEM_TYPE
{
	GIFT_ITEM_CAR = (int)THING_TIMEHAVE_TYPE.THING_TIME_HAVE_VIHICLE_NUM_TYPE,
}
}
