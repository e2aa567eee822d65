// Stand-in for the Tencent anti-cheat SDK (TssSdk): keeps what the game tells it, checks nothing.
public static class TssSdk
{
    public enum EENTRYID
    {
        TSS_ENTRYID_QQ = 1,
        TSS_ENTRYID_MM = 2,
    }

    public enum EGAMESTATUS
    {
        EGAMES_FRONTEND = 1,
        EGAMES_BACKGROUND = 2,
    }

    static uint sGameId;
    static EGAMESTATUS sGameStatus = EGAMESTATUS.EGAMES_FRONTEND;
    static string sOpenId = string.Empty;

    public static void TssSdkInit(uint gameId)
    {
        sGameId = gameId;
    }

    public static void TssSdkSetUserInfoEx(EENTRYID entryId, string appId, string openId, uint worldId, string roleId)
    {
        sOpenId = openId ?? string.Empty;
    }

    public static void TssSdkSetGameStatus(EGAMESTATUS status)
    {
        sGameStatus = status;
    }

    // The real SDK exchanges its anti-cheat data here each frame; the stand-in has none.
    public static void Update() { }
}
