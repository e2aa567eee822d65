namespace Protocol
{
/// <summary>How an item award is held (ItemValueInfo.bItemType): counted items, counted dice, reward containers.</summary>
public enum EM_ItemContainerType
{
	ITEM_CONTAINER_ITEM = 0,
	ITEM_CONTAINER_DIE = 1,
	ITEM_CONTAINER_RWD = 2,
}
}
