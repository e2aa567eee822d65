namespace SSRes
{
    /// <summary>
    /// Thing kinds (Thing.chType) under the names the item data uses.
    /// </summary>
    public enum ENMTHINGTYPE
    {
        ThingTire = (int)THINGTYPE.THINGTYPE_TIRE,
    }
}
