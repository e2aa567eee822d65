using System.Collections.Generic;
using Protocol;

/// <summary>
/// Grand prix (tournament) state: the open matches, the player's choice, the result mails, and
/// the requests to join, take awards and report cheats.
/// </summary>
public class ssPrixData
{
    /// <summary>
    /// The match the player picked or joined; 0 means none. A match list reply that no longer
    /// contains this id resets it to 0.
    /// </summary>
    public static uint m_CurrentSelectedMatchID;
    /// <summary>
    /// Open matches by match id.
    /// </summary>
    public static Dictionary<uint, MatchDetailInfo> m_MatchList = new Dictionary<uint, MatchDetailInfo>();
    /// <summary>
    /// Match ids in the order the server listed them.
    /// </summary>
    public static List<uint> m_MatchSortList = new List<uint>();
    /// <summary>
    /// Result mails by their version key (ssUtil.MailVersionToLong).
    /// </summary>
    public static Dictionary<ulong, MailInfo> m_MatchHistoryList = new Dictionary<ulong, MailInfo>();

    /// <summary>
    /// Redraws the three prix menus after any change to the match or mail data, so each response
    /// handler ends here on success.
    /// </summary>
    static void RefreshMenus()
    {
        MenuComponent<MenuPrix>.Refresh();
        MenuComponent<MenuPrixDetail>.Refresh();
        MenuComponent<MenuPrixRank>.Refresh();
    }

    /// <summary>
    /// Fetches the open matches. A successful reply replaces both m_MatchList and m_MatchSortList.
    /// </summary>
    public static void RequestGetMatchInfo()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETMATCHINFO);
        Network.Instance.SendCSMsg(ref msg, ResponseGetMatchInfo);
    }

    static void ResponseGetMatchInfo(CSMsgResult result, CSMsg msg)
    {
        // On a transport error or a failed result the old lists and the selection stay as they
        // were, and no menu is refreshed.
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResGetMatchInfoPara para = msg.stMsgPara.stResGetMatchInfoPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            return;
        }
        // Both collections are cleared before filling, so the reply replaces them. A reply with
        // zero matches empties them.
        m_MatchList.Clear();
        m_MatchSortList.Clear();
        for (int i = 0; i < para.bMatchNum; ++i)
        {
            MatchDetailInfo match = para.astMatchDetailInfo[i];
            uint id = match.stMatchInfo.dwID;
            // A repeated id keeps its first position in the sort list but takes the later entry's
            // details. Example: ids 5, 7, 5 give the order 5, 7, with the second 5's data.
            if (!m_MatchList.ContainsKey(id))
            {
                m_MatchSortList.Add(id);
            }
            m_MatchList[id] = match;
        }
        // A selection that vanished from the new list is dropped, so menus never look up a missing
        // match.
        if (m_CurrentSelectedMatchID != 0 && !m_MatchList.ContainsKey(m_CurrentSelectedMatchID))
        {
            m_CurrentSelectedMatchID = 0;
        }
        RefreshMenus();
    }

    /// <summary>
    /// Fetches the match result mails.
    /// </summary>
    public static void RequestGetMatchHistory()
    {
        ssMailData.RequestGetMail(ENMMAILTYPE.ENMMAILTYPE_MATCH, ResponseGetMatchHistory);
    }

    static void ResponseGetMatchHistory(CSMsgResult result, CSMsg msg)
    {
        // The loading overlay is released before any early return, so it closes even when the
        // reply fails.
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResGetMailPara para = msg.stMsgPara.stResGetMailPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            return;
        }
        // Mails are merged in by key, not replaced, so entries from earlier replies stay. A
        // repeated key overwrites the older mail.
        for (int i = 0; i < para.wNum; ++i)
        {
            MailInfo mail = para.astMailInfo[i];
            m_MatchHistoryList[ssUtil.MailVersionToLong(mail.stHead.stVersion)] = mail;
        }
        RefreshMenus();
    }

    /// <summary>
    /// Joins the match; once the server accepts, the prix race starts.
    /// </summary>
    public static void RequestReqJoinMatch(uint matchID)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQJOINMATCH);
        msg.stMsgPara.stReqJoinMatchPara.dwMatchID = matchID;
        Network.Instance.SendCSMsg(ref msg, ResponseJoinMatch);
        // The overlay is shown after the send and released first thing in ResponseJoinMatch.
        MenuLoading.Create(string.Empty);
    }

    static void ResponseJoinMatch(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResJoinMatchPara para = msg.stMsgPara.stResJoinMatchPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            return;
        }
        // The selection takes the id echoed by the server, not the requested one.
        m_CurrentSelectedMatchID = para.dwMatchID;
        // A successful join goes straight on to starting the game, with the start mode set to Prix
        // first.
        ssGameData.m_StartGameMode = ssGameData.StartGameMode.Prix;
        ssGameData.RequestStartGame();
    }

    /// <summary>
    /// Takes the award of the result mail whose version key is given (as MenuPrix names its rows).
    /// </summary>
    public static void RequestTakeMatchAward(string versionKey)
    {
        ulong key;
        MailInfo mail;
        // A key that does not parse or is not in the history list sends nothing and shows no
        // overlay.
        if (!ulong.TryParse(versionKey, out key) || !m_MatchHistoryList.TryGetValue(key, out mail))
        {
            return;
        }
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQTAKEMATCHAWARD);
        msg.stMsgPara.stReqTakeMatchAwardPara.stMailVersion = mail.stHead.stVersion;
        Network.Instance.SendCSMsg(ref msg, ResponseTakeMatchAward);
        MenuLoading.Create(string.Empty);
    }

    static void ResponseTakeMatchAward(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResTakeMatchAwardPara para = msg.stMsgPara.stResTakeMatchAwardPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            return;
        }
        // Awards from the reply are added before the mail is marked as taken.
        for (int i = 0; i < para.bAwardNum; ++i)
        {
            ssMailData.AddAwardToMe(para.astAwardInfo[i]);
        }
        MailInfo mail;
        // The mail is found by the version echoed in the reply. If it is no longer in the list,
        // only the awards are added.
        if (m_MatchHistoryList.TryGetValue(ssUtil.MailVersionToLong(para.stMailVersion), out mail))
        {
            // 2: the award has been taken.
            mail.stContent.stData.stMatchResultInfo.bAwardStatus = 2;
        }
        RefreshMenus();
    }

    /// <summary>
    /// Reports a rival as cheating: in a prix match (matchID) or a world PVP match (pvpMatchID,
    /// with the rival's car, racer, score and the match version).
    /// </summary>
    public static void RequestReportMatchCheat(uint matchID, uint rivalUID, uint pvpMatchID, uint carID, uint racerID, long score, PVPMatchVersion version)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQREPORTMATCHCHEAT);
        CSReqReportMatchCheatPara para = msg.stMsgPara.stReqReportMatchCheatPara;
        para.dwMatchID = matchID;
        para.dwRivalUID = rivalUID;
        para.dwPVPMatchID = pvpMatchID;
        para.dwCarID = carID;
        para.dwRacerID = racerID;
        // A negative score is sent as 0 rather than cast straight to ulong. Example: -5 becomes 0,
        // and 1200 stays 1200.
        para.ullEnlareRivalScore = (ulong)(score < 0 ? 0 : score);
        // With a null version, the field keeps whatever BuildCSMsg put there.
        if (version != null)
        {
            para.stPVPMatchVersion = version;
        }
        Network.Instance.SendCSMsg(ref msg, ResponseReportMatchCheat);
    }

    static void ResponseReportMatchCheat(CSMsgResult result, CSMsg msg)
    {
        // Nothing is shown on a transport failure. Otherwise the result picks between the
        // localised success text and the server's error tip.
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResReportMatchCheatPara para = msg.stMsgPara.stResReportMatchCheatPara;
        string tip = ssUtil.IsSuccessfulResponse(para.stResultInfo) ? Localization.instance.Get("ReportSuccess") : ssUtil.GetTipsString(para.stResultInfo);
        MenuTip.ShowTip(tip, UIAnchor.Side.Center, UnityEngine.Color.white, UILabel.Effect.Shadow, UnityEngine.Color.black);
    }
}
