namespace SSRes
{
    /// <summary>
    /// Item id of the challenge-trophy resource.
    /// </summary>
    public enum CHALLENGE_TROPHY_RES_ID
    {
        CHALLENGE_TROPHY_SMALL = 10000301,
    }
}
