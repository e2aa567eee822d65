using Protocol;

/// <summary>
/// The star mode now running, from the server's star mode config (fetched as a login task): its
/// scoring method id (sent with a star-mode start), its title and the page describing it.
/// </summary>
public class ssStarModeData
{
    public static uint id = 0;
    public static string title = string.Empty;
    public static string url = string.Empty;

    public static void ReqGetStarModeCfg()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETSTARMODECFG);
        Network.Instance.SendCSMsg(ref msg, ResGetStarModeCfg);
    }

    static void ResGetStarModeCfg(CSMsgResult result, CSMsg msg)
    {
        if (result == 0)
        {
            CSResGetStarModeCfg res = msg.stMsgPara.stResGetStarModeCfg;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                id = res.bScoreMethod;
                title = StringUtility.UTF8BytesToString(ref res.szTitle);
                url = StringUtility.UTF8BytesToString(ref res.szUrl);
                MenuComponent<MenuFriend>.Refresh();
            }
        }
        // A login task: the next one starts whatever the answer was.
        if (ssPlayerInfo.Instance != null)
        {
            ssPlayerInfo.Instance.FinishCurrentTask();
        }
    }
}
