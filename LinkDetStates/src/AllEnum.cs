/// <summary>
/// Enums shared by the menus.
/// </summary>
public static class AllEnum
{
    /// <summary>
    /// Currency an activity costs, numbered as Protocol.ENMPAYTYPE.
    /// </summary>
    public enum ActivityItemType
    {
        TROPHY = (int)Protocol.ENMPAYTYPE.ENMPAYTYPE_TROPHY,
    }
}
