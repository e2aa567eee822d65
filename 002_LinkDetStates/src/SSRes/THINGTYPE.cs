namespace SSRes
{
    public enum THINGTYPE
    {
    }
}
