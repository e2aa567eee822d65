// Stand-in for the Tencent anti-cheat SDK (TssSdk): takes what the game tells it and checks nothing.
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

    public static void TssSdkInit(uint gameId) { }

    public static void TssSdkSetUserInfoEx(EENTRYID entryId, string appId, string openId, uint worldId, string roleId) { }

    public static void TssSdkSetGameStatus(EGAMESTATUS status) { }

    // The real SDK exchanges its anti-cheat data here each frame; the stand-in has none.
    public static void Update() { }
}
