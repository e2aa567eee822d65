using Protocol;

/// <summary>
/// Vehicle fragment exchange: the event config (which car can be exchanged, how many fragments it
/// takes, the trophies returned per fragment when the car changes) and the player's own progress.
/// Both come as VehicleExchangeInfo records: the config from the global config reply, the player's
/// part from the player info.
/// </summary>
public class ssVehicleFragmentData
{
    public static uint m_dwVersion = 0;
    public static VehicleExchangeInfo m_ConfigExchangeInfo = new VehicleExchangeInfo();
    public static VehicleExchangeInfo m_PlayerExchangeInfo = new VehicleExchangeInfo();
    public static uint m_VehicleFragmentGoal = 0;

    public static void Clear()
    {
        m_dwVersion = 0;
        m_ConfigExchangeInfo = new VehicleExchangeInfo();
        m_PlayerExchangeInfo = new VehicleExchangeInfo();
        m_VehicleFragmentGoal = 0;
    }

    public static void UpdateConfig(VehicleExchangeInfo info)
    {
        if (info == null)
        {
            return;
        }
        m_ConfigExchangeInfo = info;
        m_dwVersion = info.dwVersion;
        m_VehicleFragmentGoal = info.dwFragmentGoal;
    }

    public static void UpdatePlayerExchangeInfo(VehicleExchangeInfo info)
    {
        if (info != null)
        {
            m_PlayerExchangeInfo = info;
        }
    }

    /// <summary>The car the event currently offers for fragments; 0 when none.</summary>
    public static uint GetCurrentExchangeVehicle()
    {
        return m_ConfigExchangeInfo.dwVehicleID;
    }

    public static bool IsVehicleExchanged()
    {
        uint cid = GetCurrentExchangeVehicle();
        return cid > 0 && m_PlayerExchangeInfo.dwVehicleID == cid && m_PlayerExchangeInfo.bIsExchanged != 0;
    }

    public static bool IsFragFull()
    {
        return m_VehicleFragmentGoal > 0 && m_PlayerExchangeInfo.dwVehicleFragmentNum >= m_VehicleFragmentGoal;
    }

    /// <summary>
    /// The player collected fragments for a car the event no longer offers; the fragments are
    /// turned into trophies when the notice is closed.
    /// </summary>
    public static bool IsVehicleChanged()
    {
        uint cid = GetCurrentExchangeVehicle();
        return cid > 0 && m_PlayerExchangeInfo.dwVehicleID != 0 && m_PlayerExchangeInfo.dwVehicleID != cid
            && m_PlayerExchangeInfo.dwVehicleFragmentNum > 0;
    }

    public static uint GetReturnTrophy()
    {
        return m_PlayerExchangeInfo.dwVehicleFragmentNum * m_ConfigExchangeInfo.dwReturnTrophyPerFrag;
    }

    public static void ReqExchangeVehicle()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQVEHICLEEXCHANGE);
        msg.stMsgPara.stReqVehicleExchangePara.dwVehicleID = GetCurrentExchangeVehicle();
        Network.Instance.SendCSMsg(ref msg, ResExchangeVehicle);
        MenuLoading.Create(string.Empty);
    }

    static void ResExchangeVehicle(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != 0)
        {
            Network.Instance.DefaultErrorHandler(true);
            return;
        }
        CSResVehicleExchangePara res = msg.stMsgPara.stResVehicleExchangePara;
        if (!ssUtil.IsSuccessfulResponse(res.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(res.stResultInfo));
            return;
        }
        UpdatePlayerExchangeInfo(res.stVehicleExchangeInfo);
        ssMailData.AddAwardToMe(res.stAwardInfo);
        if (Garage.Instance != null)
        {
            Garage.Instance.Refresh();
        }
        MenuComponent<MenuGarage>.Refresh();
        MenuComponent<MenuGarageMod>.Refresh();
        MenuComponent<MenuTopNav>.Refresh();
    }

    /// <summary>Asks the server to turn the fragments of the replaced car into trophies.</summary>
    public static void ReqResetVehicleFrag()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQRESETVEHICLEFRAG);
        msg.stMsgPara.stReqResetVehicleFragPara.dwVehicleID = m_PlayerExchangeInfo.dwVehicleID;
        Network.Instance.SendCSMsg(ref msg, ResResetVehicleFrag);
    }

    static void ResResetVehicleFrag(CSMsgResult result, CSMsg msg)
    {
        if (result != 0)
        {
            Network.Instance.DefaultErrorHandler(false);
            return;
        }
        CSResResetVehicleFragPara res = msg.stMsgPara.stResResetVehicleFragPara;
        if (!ssUtil.IsSuccessfulResponse(res.stResultInfo))
        {
            return;
        }
        UpdatePlayerExchangeInfo(res.stVehicleExchangeInfo);
        ssPlayerInfo.Trophy = (int)res.dwCurTrophy;
        MenuComponent<MenuTopNav>.Refresh();
    }
}
