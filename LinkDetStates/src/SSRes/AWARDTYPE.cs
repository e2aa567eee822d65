namespace SSRes
{
    /// <summary>
    /// Values start at 1, so 0 matches no award kind.
    /// </summary>
    public enum AWARDTYPE
    {
        ENERGY = 1,
        ENMAWARDTYPE_ITEM = 2,
        MONEY = 3,
        SUPERCARD = 4,
    }
}
