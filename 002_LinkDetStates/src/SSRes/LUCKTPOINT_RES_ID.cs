namespace SSRes
{
    public enum LUCKTPOINT_RES_ID
    {
    }
}
