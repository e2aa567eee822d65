namespace SSRes
{
    /// <summary>
    /// Item id of the luck-point resource.
    /// </summary>
    public enum LUCKTPOINT_RES_ID
    {
        LUCKTPOINT_RES_SMALL = 10000302,
    }
}
