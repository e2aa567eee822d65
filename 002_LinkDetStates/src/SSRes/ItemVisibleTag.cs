namespace SSRes
{
    public enum ItemVisibleTag
    {
    }
}
