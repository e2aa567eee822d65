/*
 * Shows the world-PVP matchmaking screen: the player's racer, car and portrait on the left, the
 * match costs, and the rival on the right once one is found. RebuildWidget hides the bottom bars
 * and rival panel and starts two timers. After 5 seconds ShowCancel drops the loading overlay and
 * shows the cancel bar; after 60 seconds MatchTimeOut opens a retry popup through EnableRetry.
 * RefreshRivalInfo, OnCancel, EnableRetry and OnDisable stop the timers, and OnRetry restarts them
 * and asks to join the same match again.
 */
using Protocol;
using UnityEngine;

public class WorldPVPMatch : MenuComponent<WorldPVPMatch>
{
    public UILabel m_Name1;
    public UISprite m_Racer;
    public UISprite m_Car;
    public UISprite m_CarClass;
    public UILabel m_CarName;
    public UITexture m_Head;

    public UILabel m_Name2;
    public UISprite m_Racer2;
    public UISprite m_Car2;
    public UISprite m_CarClass2;
    public UILabel m_CarName2;
    public UITexture m_Head2;

    public GameObject m_Gold;
    public GameObject m_Diamond;

    public UILabel m_Cost1;
    public UILabel m_Cost2;

    public GameObject m_Bottom;
    public GameObject m_BottomRetry;
    public GameObject m_Right;
    public GameObject m_Right2;

    void ShowCancel()
    {
        MenuLoading.ReleaseObject();
        m_Bottom.SetActiveRecursively(true);
    }

    void MatchTimeOut()
    {
        EnableRetry();
    }
	
    public override void RebuildWidget()
    {
        m_Bottom.SetActiveRecursively(false);
        m_BottomRetry.SetActiveRecursively(false);
        m_Right.SetActiveRecursively(false);

        // Invoke finds methods by name, so renaming ShowCancel or MatchTimeOut means changing
        // these strings and every CancelInvoke string too.
        Invoke("ShowCancel", 5.0f);
        Invoke("MatchTimeOut", 60.0f);

        // The nickname is shortened with a limit of 6 for display.
        m_Name1.text = ssUtil.ShortName(ssPlayerInfo.NickName, 6);
        ssNetTextureMgr.Instance.GetPortraitByID(ssPlayerInfo.ID, ref m_Head, true);
        uint racerid = ssPlayerInfo.CurRacerID;
        // When the random-item ID is 36, the racer shown comes from iRandItemPara1 instead of the
        // current racer; ID 35 does the same for the car below.
        if (ssPlayerInfo.m_SelfPlayerBaseInfo.dwRandItemID != 0 &&
            ssPlayerInfo.m_SelfPlayerBaseInfo.dwRandItemID == 36)
        {
            racerid = (uint)ssPlayerInfo.m_SelfPlayerBaseInfo.iRandItemPara1;
        }
        m_Racer.spriteName = "QuickRacer" + racerid.ToString();
        
        uint carid = ssPlayerInfo.CurVehicleID;
        if (ssPlayerInfo.m_SelfPlayerBaseInfo.dwRandItemID != 0 &&
            ssPlayerInfo.m_SelfPlayerBaseInfo.dwRandItemID == 35)
        {
            carid = (uint)ssPlayerInfo.m_SelfPlayerBaseInfo.iRandItemPara1;
        }
        m_Car.spriteName = carid.ToString();
        m_Car.MakePixelPerfect();
        // The class sprite is FriendClass, plus R for racers or T for trucks, then the rate, e.g.
        // FriendClassT2 for a truck of rate 2.
        sbyte vehicleRate = ssGame.Instance.m_PlayerProfile.m_VehicleData[carid].chRate;
        VEHICLE_TYPE type = (VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[carid].bVehicleType;
        string sF = "FriendClass" + vehicleRate;
        if (type == VEHICLE_TYPE.VT_RACER)
        {
            sF = "FriendClassR" + vehicleRate;
        }
        else if (type == VEHICLE_TYPE.VT_TRUCK)
        {
            sF = "FriendClassT" + vehicleRate;
        }
        m_CarClass.spriteName = sF;
        m_CarName.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[carid].szName);

        // Award 0 is shown as gold when it has any gold, hiding the diamond icon; otherwise its
        // trophy count is shown and the gold icon hidden. Award 1's item value always fills the
        // second cost.
        if (ssWorldPVPData.m_CurrentWorldPVPMatch.astAwardInfo[0].stContent.dwGoldNum > 0)
        {
            m_Cost1.text = ssWorldPVPData.m_CurrentWorldPVPMatch.astAwardInfo[0].stContent.dwGoldNum.ToString();
            m_Diamond.SetActiveRecursively(false);
        }
        else
        {
            m_Cost1.text = ssWorldPVPData.m_CurrentWorldPVPMatch.astAwardInfo[0].stContent.dwTrophyNum.ToString();
            m_Gold.SetActiveRecursively(false);
        }
        m_Cost2.text = ssWorldPVPData.m_CurrentWorldPVPMatch.astAwardInfo[1].stContent.stItemValue.iItemValue.ToString();
    }

    void OnPVPList()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_LIST);
    }

    void OnRetry()
    {
        m_Bottom.SetActiveRecursively(false);
        // A retry shows the cancel bar after 3 seconds instead of 5.
        Invoke("ShowCancel", 3.0f);
        Invoke("MatchTimeOut", 60.0f);
        ssWorldPVPData.RequestReqJoinMatch(ssWorldPVPData.m_CurrentWorldPVPMatchID);
    }

    void OnCancel()
    {
        // Sends the cancel request and stops both timers, so no timeout popup follows.
        ssWorldPVPData.RequestReqCancelJoinMatch();
        CancelInvoke("ShowCancel");
        CancelInvoke("MatchTimeOut");
    }

    public void RefreshRivalInfo(PlayerVisibleBaseInfoForPVPMatch info)
    {
        // Stops the timers before filling the right panel, so a late timeout cannot raise a retry
        // popup over a found match.
        CancelInvoke("ShowCancel");
        CancelInvoke("MatchTimeOut");
        m_Right.SetActiveRecursively(true);
        m_Right2.SetActiveRecursively(false);

        m_Name2.text = ssUtil.ShortName(ref info.szName, 6);
        string szPortraitURL = StringUtility.UTF8BytesToString(ref info.szPlayerPotraitURL);
        ssNetTextureMgr.Instance.GetPortraitByUrl(szPortraitURL, info.dwUID, ref m_Head2, false);
        m_Racer2.spriteName = "QuickRacer" + info.dwRacerID.ToString();
        m_Car2.spriteName = info.dwCarID.ToString();
        m_Car2.MakePixelPerfect();
        sbyte vehicleRate = ssGame.Instance.m_PlayerProfile.m_VehicleData[info.dwCarID].chRate;
        VEHICLE_TYPE type = (VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[info.dwCarID].bVehicleType;
        string sF = "FriendClass" + vehicleRate;
        if (type == VEHICLE_TYPE.VT_RACER)
        {
            sF = "FriendClassR" + vehicleRate;
        }
        else if (type == VEHICLE_TYPE.VT_TRUCK)
        {
            sF = "FriendClassT" + vehicleRate;
        }
        m_CarClass2.spriteName = sF;
        m_CarName2.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[info.dwCarID].szName);

        m_Bottom.SetActiveRecursively(false);
        m_BottomRetry.SetActiveRecursively(false);
        CancelInvoke("MatchTimeOut");
    }

    public void EnableRetry()
    {
        m_Bottom.SetActiveRecursively(false);
        CancelInvoke("ShowCancel");
        CancelInvoke("MatchTimeOut");
        // Yes runs OnRetry and No runs OnCancel.
        MenuPopUp.Create(MenuPopUp.eStyle.YesNo, OnRetry, OnCancel, Localization.instance.Get("WorldPVPMatchTimeOut"));
    }

    void OnDisable()
    {
        // Timers are cancelled when the component is disabled, so they cannot fire while the
        // screen is hidden.
        CancelInvoke("ShowCancel");
        CancelInvoke("MatchTimeOut");
    }
}
