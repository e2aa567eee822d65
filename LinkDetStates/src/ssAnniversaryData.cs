using UnityEngine;
using Protocol;

/// <summary>
/// Static cache of the anniversary mileage event: the game info from the server (checkpoints,
/// teams, mileages) and the checkpoint award claims. The info is fetched again at most once a
/// minute; within that time the cached info is shown.
/// </summary>
public class ssAnniversaryData
{
    const float RequestInterval = 60f;

    public static CSResGetAnniversaryGameInfoPara gameInfoPara = null;
    public static float LastRequestTime = -RequestInterval;

    public static void ReqGetAnniversaryGameInfo()
    {
        if (gameInfoPara != null && Time.realtimeSinceStartup - LastRequestTime < RequestInterval)
        {
            ShowMenu();
            return;
        }
        LastRequestTime = Time.realtimeSinceStartup;
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETANNIVERSARYGAMEINFO);
        Network.Instance.SendCSMsg(ref msg, ResGetAnniversaryGameInfo);
        MenuLoading.Create(string.Empty);
    }

    static void ResGetAnniversaryGameInfo(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != 0)
        {
            LastRequestTime = -RequestInterval;
            Network.Instance.DefaultErrorHandler(true);
            return;
        }
        CSResGetAnniversaryGameInfoPara res = msg.stMsgPara.stResGetAnniversaryGameInfoPara;
        if (!ssUtil.IsSuccessfulResponse(res.stResultInfo))
        {
            LastRequestTime = -RequestInterval;
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(res.stResultInfo));
            return;
        }
        gameInfoPara = res;
        ShowMenu();
    }

    static void ShowMenu()
    {
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_ANNIVERSARY)
        {
            MenuComponent<MenuAnniversary>.Refresh();
        }
        else if (ViewGarage.Instance != null)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_ANNIVERSARY);
        }
    }

    /// <summary>Claims the award of a checkpoint (its dwID); -1 claims the final team award.</summary>
    public static void ReqGetAnniversaryGameAward(int checkPointID)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETANNIVERSARYGAMEAWARD);
        msg.stMsgPara.stReqGetAnniversaryGameAwardPara.iCheckPointID = checkPointID;
        Network.Instance.SendCSMsg(ref msg, ResGetAnniversaryGameAward);
        MenuLoading.Create(string.Empty);
    }

    static void ResGetAnniversaryGameAward(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != 0)
        {
            Network.Instance.DefaultErrorHandler(true);
            return;
        }
        CSResGetAnniversaryGameAwardPara res = msg.stMsgPara.stResGetAnniversaryGameAwardPara;
        if (!ssUtil.IsSuccessfulResponse(res.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(res.stResultInfo));
            return;
        }
        for (int i = 0; i < res.bAwardNum; ++i)
        {
            ssMailData.AddAwardToMe(res.astAwardInfo[i]);
        }
        // Status 1 means claimable; once claimed the checkpoint no longer offers its award.
        if (gameInfoPara != null && res.iCheckPointID >= 0 && res.iCheckPointID < gameInfoPara.dwCheckPointNum)
        {
            gameInfoPara.astCheckPointInfo[res.iCheckPointID].bAwardStatus = 2;
        }
        if (MenuAnniversaryAward.m_Instance != null)
        {
            MenuAnniversaryAward.m_Instance.Close();
        }
        MenuComponent<MenuTopNav>.Refresh();
        MenuComponent<MenuAnniversary>.Refresh();
    }

    /// <summary>
    /// Distance from the start to the city: checkpoint mileages are per leg, so city n lies at the
    /// sum of the first n legs (city 0 is the start).
    /// </summary>
    public static uint GetCityDistance(int cityIndex)
    {
        if (gameInfoPara == null)
        {
            return 0;
        }
        uint distance = 0;
        for (int i = 0; i < cityIndex && i < gameInfoPara.dwCheckPointNum; ++i)
        {
            distance += gameInfoPara.astCheckPointInfo[i].dwMileage;
        }
        return distance;
    }
}
