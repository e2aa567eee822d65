namespace SSRes
{
    /// <summary>
    /// How an item is consumed (ItemParam.iConsumeType): a passive item is used by itself at the race start.
    /// </summary>
    public enum ENMITEMCONSUMETYPE
    {
        ENMITEMCONSUMETYPE_PASSIVE = 1,
    }
}
