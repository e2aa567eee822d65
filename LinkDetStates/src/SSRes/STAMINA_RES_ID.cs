namespace SSRes
{
    /// <summary>
    /// Item id of the stamina resource.
    /// </summary>
    public enum STAMINA_RES_ID
    {
        STAMINA_RES_SMALL = 10000303,
    }
}
