namespace SSRes
{
    public enum SaleTagType
    {
    }
}
