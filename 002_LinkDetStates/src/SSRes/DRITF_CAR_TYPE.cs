namespace SSRes
{
    public enum DRITF_CAR_TYPE
    {
    }
}
