namespace SSRes
{
    /// <summary>
    /// Bit index into Commodity.iItemListVisibleTag (ssUtil.CompareItemVisibleTag).
    /// </summary>
    public enum ItemVisibleTag
    {
        CAR = 0,
        HORSE = 1,
    }
}
