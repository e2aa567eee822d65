namespace SSRes
{
    /// <summary>
    /// Numbering starts at 1, so zero matches no named car type.
    /// </summary>
    public enum DRITF_CAR_TYPE
    {
        DRITF_CAR_TYPE_ALL = 1,
        DRITF_CAR_TYPE_CART = 2,
        DRITF_CAR_TYPE_DRIFT = 3,
        DRITF_CAR_TYPE_STEADY = 4,
    }
}
