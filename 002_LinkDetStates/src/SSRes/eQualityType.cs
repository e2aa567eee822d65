namespace SSRes
{
    public enum eQualityType
    {
    }
}
