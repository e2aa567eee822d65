namespace SSRes
{
    public enum AWARDTYPE
    {
    }
}
