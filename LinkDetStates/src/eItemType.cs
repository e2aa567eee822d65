/// <summary>
/// Item ids (keys of ssItemData.m_ItemList) of the items counted by kind.
/// </summary>
public enum eItemType : uint
{
    VEHICLE_PART = 0x88b8,
}
