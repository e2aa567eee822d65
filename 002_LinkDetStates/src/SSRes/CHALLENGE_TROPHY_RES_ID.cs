namespace SSRes
{
    public enum CHALLENGE_TROPHY_RES_ID
    {
    }
}
