namespace SSRes
{
    public enum ENMAWARDCONTENTTYPE
    {
    }
}
