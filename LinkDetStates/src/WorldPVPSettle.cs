/*
 * Shows the outcome of a world PVP match from a match mail by comparing my score with the rival's
 * and filling either the winner or loser panel with names, scores, portraits and award counts.
 * When the static flag m_ShowResultInGarage is set, each time the menu becomes visible
 * AfterVisible takes the first queued garage result, shows it, credits its attached awards,
 * requests deletion of the mail, drops it from the result cache and dequeues it. OnDone and OnHome
 * then either cycle visibility to show the next queued result or leave for the PVP list. Outside
 * that mode, they unpause the game and load the garage scene.
 */
using UnityEngine;
using Protocol;

public class WorldPVPSettle : MenuComponent<WorldPVPSettle>
{
    public GameObject m_Wait;
    public GameObject m_Winner;
    public GameObject m_Loser;

    public GameObject[] m_WinRacer;
    public UILabel m_WinName1;
    public UILabel m_WinName2;
    public UILabel m_WinScore1;
    public UILabel m_WinScore2;
    public UITexture m_WinHead1;
    public UITexture m_WinHead2;
    public UILabel m_WinAward1;
    public UILabel m_WinAward2;

    public GameObject[] m_LoseRacer;
    public UILabel m_LoseName1;
    public UILabel m_LoseName2;
    public UILabel m_LoseScore1;
    public UILabel m_LoseScore2;
    public UITexture m_LoseHead1;
    public UITexture m_LoseHead2;
    public UILabel m_LoseAward1;
    public UILabel m_LoseAward2;

    public GameObject m_Gold;
    public GameObject m_Diamond;

    /// <summary>
    /// Set by ShowPVPResult so that OnReport can later read the rival's fields, so a report needs a
    /// result to have been shown first.
    /// </summary>
    private MailInfo resultInfo;
    /// <summary>
    /// Static, so the mode is shared by every instance and must be set before the menu becomes
    /// visible.
    /// </summary>
    public static bool m_ShowResultInGarage = false;

    protected override void AfterVisible()
    {
        // In garage mode the queue must hold at least one result, because element 0 is read
        // without checking the count.
        if (m_ShowResultInGarage)
        {
            ShowPVPResult(ssWorldPVPData.m_MatchResultInGarage[0]);
            for (int i = 0; i < ssWorldPVPData.m_MatchResultInGarage[0].stContent.bAttachAwardNum; i++ )
            {
                ssMailData.AddAwardToMe(ssWorldPVPData.m_MatchResultInGarage[0].stContent.astAttachAward[i]);
            }

            ssMailData.RequestSimpleDelMail(ssWorldPVPData.m_MatchResultInGarage[0].stHead.stVersion, ENMMAILTYPE.ENMMAILTYPE_PVP_MATCH);
            // The cache is keyed by the mail version converted to a long, so the entry is removed
            // alongside the mail deletion request.
            ssWorldPVPData.m_WorldPVPResultCache.Remove(ssUtil.MailVersionToLong(ssWorldPVPData.m_MatchResultInGarage[0].stHead.stVersion));

            // Dequeued last, because every step above indexes element 0; removing it earlier would
            // make them act on the next result.
            ssWorldPVPData.m_MatchResultInGarage.RemoveAt(0);
        }
    }

    public override void RebuildWidget()
    {	
		// Both panels start hidden, so ShowPVPResult only has to activate the one that applies.
		m_Winner.SetActiveRecursively(false);
		m_Loser.SetActiveRecursively(false);
    }

    public void ShowPVPResult(MailInfo info)
    {
        resultInfo = info;

        m_Wait.SetActiveRecursively(false);

        // Scores arrive unsigned and are cast to long for the comparison and display.
        long myScore = (long)info.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.ullEnlareMyScore;
        long rivalScore = (long)info.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.ullEnlareRivalScore;

        // A tie goes to the loser branch: 500 against 500 shows the loser panel.
        if (myScore > rivalScore)
        {
            m_Winner.SetActiveRecursively(true);
            m_WinScore1.text = myScore.ToString();
            m_WinScore2.text = rivalScore.ToString();
            m_WinName1.text = ssPlayerInfo.NickName;
            m_WinName2.text = StringUtility.UTF8BytesToString(ref info.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.stRivalInfo.szName);

            ssNetTextureMgr.Instance.GetPortraitByID((uint)ssPlayerInfo.ID, ref m_WinHead1);
            string imgUrl = StringUtility.UTF8BytesToString(ref info.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.stRivalInfo.szPlayerPotraitURL);
            ssNetTextureMgr.Instance.GetPortraitByUrl(imgUrl, info.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.stRivalInfo.dwUID, ref m_WinHead2, false);

            int originalCount = 0;
            // The winner panel reads two attachments, indexes 0 and 1; only their counts are
            // displayed and the returned name is discarded.
            string originalName = ssUtil.GetAwardNameAndCount(info.stContent.astAttachAward[0], out originalCount);
            m_WinAward1.text = originalCount.ToString();
            // An attachment of content type 1 keeps the gold icon and hides the diamond, while any
            // other type hides the gold.
            if(info.stContent.astAttachAward[0].bContentType == 1)
                m_Diamond.SetActiveRecursively(false);
            else
                m_Gold.SetActiveRecursively(false);

            originalName = ssUtil.GetAwardNameAndCount(info.stContent.astAttachAward[1], out originalCount);
            m_WinAward2.text = originalCount.ToString();

            // Racer objects are matched by name against the current racer ID as a string, and
            // every non-matching one is deactivated, leaving only the player's racer visible.
            for (int i = 0; i < m_WinRacer.Length; i++)
            {
                if (m_WinRacer[i].name != ssPlayerInfo.CurRacerID.ToString())
                    m_WinRacer[i].SetActiveRecursively(false);
            }
        }
        else
        {
            m_Loser.SetActiveRecursively(true);
            m_LoseScore1.text = myScore.ToString();
            m_LoseScore2.text = rivalScore.ToString();
            m_LoseName1.text = ssPlayerInfo.NickName;
            m_LoseName2.text = StringUtility.UTF8BytesToString(ref info.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.stRivalInfo.szName);

            ssNetTextureMgr.Instance.GetPortraitByID((uint)ssPlayerInfo.ID, ref m_LoseHead1);
            string imgUrl = StringUtility.UTF8BytesToString(ref info.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.stRivalInfo.szPlayerPotraitURL);
            ssNetTextureMgr.Instance.GetPortraitByUrl(imgUrl, info.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.stRivalInfo.dwUID, ref m_LoseHead2, false);

            int originalCount = 0;
            // The loser panel shows the count of the first attachment only.
            string originalName = ssUtil.GetAwardNameAndCount(info.stContent.astAttachAward[0], out originalCount);
            m_LoseAward1.text = originalCount.ToString();

            for (int i = 0; i < m_LoseRacer.Length; i++)
            {
                if (m_LoseRacer[i].name != ssPlayerInfo.CurRacerID.ToString())
                    m_LoseRacer[i].SetActiveRecursively(false);
            }
        }
    }

    void OnPVPList()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_LIST);
    }

    void OnShare()
    {

    }

    void OnDone()
    {
        if (m_ShowResultInGarage)
        {
            if (ssWorldPVPData.m_MatchResultInGarage.Count > 0)
            {
                // Hiding and showing again re-runs AfterVisible, which displays and consumes the
                // next queued result.
                Visable(false);
                Visable(true);
            }
            else
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_LIST);
        }
        else
        {
            // Unpauses the game and sets the state to HOME before loading, so the garage scene
            // opens on its home view.
            ssGame.Instance.SetPause(false);
            ViewGarage.m_CurrentUIState = ViewGarage.UIState.HOME;
            ssSceneLoader.LoadGarageScene();
        }
    }

    void OnReport()
    {
        // Sends the rival's UID, car, racer and score from the shown result, together with the
        // current match ID and version held in ssWorldPVPData.
        ssPrixData.RequestReportMatchCheat(0, resultInfo.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.stRivalInfo.dwUID, ssWorldPVPData.m_CurrentWorldPVPMatchID, resultInfo.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.stRivalInfo.dwCarID, resultInfo.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.stRivalInfo.dwRacerID, (long)resultInfo.stContent.stData.stPVPMatchMailInfo.stInfo.stMatchResultInfo.ullEnlareRivalScore, ssWorldPVPData.m_CurrentMatchVersion);
    }

    void OnHome()
    {
        // Behaves identically to OnDone.
        if (m_ShowResultInGarage)
        {
            if (ssWorldPVPData.m_MatchResultInGarage.Count > 0)
            {
                Visable(false);
                Visable(true);
            }
            else
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_LIST);
        }
        else
        {
            ssGame.Instance.SetPause(false);
            ViewGarage.m_CurrentUIState = ViewGarage.UIState.HOME;
            ssSceneLoader.LoadGarageScene();
        }
    }
}
