using System.Collections.Generic;
using Protocol;

/// <summary>
/// World PVP state: the rooms (matches) and their categories, the room chosen, the matching
/// requests and notices, and the result mails.
/// </summary>
public class ssWorldPVPData
{
    public static List<PVPMatchInfo> m_WorldPVPList = new List<PVPMatchInfo>();
    /// <summary>
    /// Room categories in the order the server listed the rooms.
    /// </summary>
    public static List<string> m_WorldPVPCategory = new List<string>();
    public static int m_CurrentWorldPVPIndex;
    public static uint m_CurrentWorldPVPMatchID;
    public static PVPMatchInfo m_CurrentWorldPVPMatch;
    public static PVPMatchVersion m_CurrentMatchVersion = new PVPMatchVersion();
    /// <summary>
    /// Rival of the match found, until the race HUD has shown it.
    /// </summary>
    public static PlayerVisibleBaseInfoForPVPMatch p_info;
    /// <summary>
    /// Result mails by their version key (ssUtil.MailVersionToLong).
    /// </summary>
    public static Dictionary<ulong, MailInfo> m_WorldPVPResultCache = new Dictionary<ulong, MailInfo>();
    /// <summary>
    /// Results of the current room waiting to be shown in the garage.
    /// </summary>
    public static List<MailInfo> m_MatchResultInGarage = new List<MailInfo>();
    /// <summary>
    /// A match has been played since the result mails were last fetched.
    /// </summary>
    public static bool m_NeedReloadPVPResult;

    public static void RequestGetPVPMatchInfo()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETPVPMATCHINFO);
        Network.Instance.SendCSMsg(ref msg, ResponseGetPVPMatchInfo);
    }

    static void ResponseGetPVPMatchInfo(CSMsgResult result, CSMsg msg)
    {
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResGetPVPMatchInfoPara para = msg.stMsgPara.stResGetPVPMatchInfoPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            return;
        }
        m_WorldPVPList.Clear();
        m_WorldPVPCategory.Clear();
        for (int i = 0; i < para.bMatchNum; ++i)
        {
            PVPMatchInfo info = para.astMatchInfo[i];
            m_WorldPVPList.Add(info);
            string category = StringUtility.UTF8BytesToString(ref info.szCategory);
            if (!m_WorldPVPCategory.Contains(category))
            {
                m_WorldPVPCategory.Add(category);
            }
        }
        m_CurrentWorldPVPIndex = 0;
        for (int i = 0; i < m_WorldPVPList.Count; ++i)
        {
            if (m_WorldPVPList[i].dwID == m_CurrentWorldPVPMatchID)
            {
                m_CurrentWorldPVPIndex = i;
                m_CurrentWorldPVPMatch = m_WorldPVPList[i];
            }
        }
        MenuComponent<WorldPVPCtg>.Refresh();
        MenuComponent<WorldPVPRoom>.Refresh();
    }

    /// <summary>
    /// How many players are in world PVP and in the grand prix now.
    /// </summary>
    public static void RequestGetMatchPlayerNumInfo()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETMATCHPLAYERNUMINFO);
        Network.Instance.SendCSMsg(ref msg, ResponseGetMatchPlayerNumInfo);
    }

    static void ResponseGetMatchPlayerNumInfo(CSMsgResult result, CSMsg msg)
    {
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResGetMatchPlayerNumInfoPara para = msg.stMsgPara.stResGetMatchPlayerNumInfoPara;
        if (ssUtil.IsSuccessfulResponse(para.stResultInfo) && MenuComponent<WorldPVP>.HasInstance)
        {
            MenuComponent<WorldPVP>.Instance.RefreshPlayerNum(para.dwPVPPlayerNum, para.dwMatchPlayerNum);
        }
    }

    /// <summary>
    /// Joins the matching of a room; the server answers later with a ready or timeout notice.
    /// </summary>
    public static void RequestReqJoinMatch(uint pvpMatchID)
    {
        m_CurrentWorldPVPMatchID = pvpMatchID;
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQJOINPVPMATCH);
        msg.stMsgPara.stReqJoinPVPMatchPara.dwPVPMatchID = pvpMatchID;
        Network.Instance.SendCSMsg(ref msg, ResponseJoinMatch);
    }

    static void ResponseJoinMatch(CSMsgResult result, CSMsg msg)
    {
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResJoinPVPMatchPara para = msg.stMsgPara.stResJoinPVPMatchPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            if (ViewGarage.Instance != null && ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP_MATCH)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_ROOM);
            }
        }
    }

    public static void RequestReqCancelJoinMatch()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQCANCELJOINPVPMATCH);
        msg.stMsgPara.stReqCancelJoinPVPMatchPara.dwPVPMatchID = m_CurrentWorldPVPMatchID;
        Network.Instance.SendCSMsg(ref msg, ResponseCancelJoinMatch);
    }

    static void ResponseCancelJoinMatch(CSMsgResult result, CSMsg msg)
    {
        if (ViewGarage.Instance != null && ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP_MATCH)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_ROOM);
        }
    }

    /// <summary>
    /// A rival was found: shown on the matching screen, then the race starts.
    /// </summary>
    public static void HandleNtyPVPMatchReady(CSMsgResult result, CSMsg msg)
    {
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSNtyPVPMatchReadyPara para = msg.stMsgPara.stNtyPVPMatchReadyPara;
        p_info = para.stRivalInfo;
        m_CurrentMatchVersion = para.stPVPMatchVersion;
        m_NeedReloadPVPResult = true;
        if (MenuComponent<WorldPVPMatch>.HasInstance)
        {
            MenuComponent<WorldPVPMatch>.Instance.RefreshRivalInfo(p_info);
        }
        ssGameData.m_StartGameMode = ssGameData.StartGameMode.WorldPVP;
        ssGameData.RequestStartGame();
    }

    /// <summary>
    /// No rival within the server's time: the player may retry.
    /// </summary>
    public static void HandleNtyPVPMatchingTimeout(CSMsgResult result, CSMsg msg)
    {
        if (MenuComponent<WorldPVPMatch>.HasInstance)
        {
            MenuComponent<WorldPVPMatch>.Instance.EnableRetry();
        }
    }

    /// <summary>
    /// Fetches the world PVP result mails; ssMailData files them into m_WorldPVPResultCache.
    /// </summary>
    public static void RequestPVPResultMail()
    {
        ssMailData.RequestGetMail(ENMMAILTYPE.PVPWORLDMATCH);
    }
}
