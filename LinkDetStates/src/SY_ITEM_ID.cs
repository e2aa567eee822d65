/// <summary>
/// Ids of the system items the race uses. Using an item activates the buffer of the same number
/// (ssPlayerInfo.UseItem), so each id is its buffer type.
/// </summary>
public enum SY_ITEM_ID
{
    SIID_TURBO = (int)EBufferType.EBT_TURBO,
}
