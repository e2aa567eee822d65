namespace SSRes
{
    public enum STAMINA_RES_ID
    {
    }
}
