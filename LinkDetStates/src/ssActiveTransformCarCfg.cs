using System.Collections.Generic;
using Protocol;

/// <summary>
/// What it takes to activate each transforming car, as the global config sends it, and the check
/// of the player's garage against it. A condition names zero cars (any owned car will do), one car
/// or several cars, with a least refit level and class; a car meeting one condition is used up for
/// the others of the same activation.
/// </summary>
public static class ssActiveTransformCarCfg
{
    public enum TCarActiveCondMetState
    {
        ZeroCar_OK,
        ZeroCar_Fail,
        OneCar_OK,
        OneCar_Fail_NotHave,
        OneCar_Fail_PeriodCarCannotUse,
        OneCar_Fail_CarUsed,
        OneCar_Fail_RefitLevelLow,
        OneCar_Fail_RateLow,
        MoreCar_OK,
        MoreCar_Fail,
    }

    public static bool m_bConfigReady = false;
    public static uint m_dwVersion = 0;
    private static Dictionary<uint, TCarActiveCfg> m_CfgList = new Dictionary<uint, TCarActiveCfg>();
    // Cars already counted for a condition of the activation being checked.
    private static List<uint> m_CarsUsed = new List<uint>();

    public static void Clear()
    {
        m_bConfigReady = false;
        m_dwVersion = 0;
        m_CfgList.Clear();
        m_CarsUsed.Clear();
    }

    public static void ClearCarsUsedList()
    {
        m_CarsUsed.Clear();
    }

    public static TCarActiveCfg GetTCarActiveCfg(uint carID)
    {
        TCarActiveCfg cfg;
        return m_CfgList.TryGetValue(carID, out cfg) ? cfg : null;
    }

    public static void ReqGetTCarActiveCfg()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_GET_GLOBAL_CFG_REQ);
        CSReqGetGlobalCfgPara para = msg.stMsgPara.stCSReqGetGlobalCfgPara;
        para.ullFlag = 1ul << (int)ENMGETCFGFLAG.ENMGETCFGFLAG_TCAR_ACTIVE;
        para.dwVersionTCarActive = m_dwVersion;
        Network.Instance.SendCSMsg(ref msg, ResGetTCarActiveCfg);
        MenuLoading.Create(string.Empty);
    }

    private static void ResGetTCarActiveCfg(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.Succeeded)
        {
            Network.Instance.DefaultErrorHandler(true);
            return;
        }
        CSResGetGlobalCfgPara para = msg.stMsgPara.stCSResGetGlobalCfgPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            return;
        }
        // Without an update the config kept from the last reply is still current.
        if (para.bNeedUpdateTCarActiveCfg == 1)
        {
            TCarActiveCfgArray cfgs = para.stTCarActiveCfgArray;
            m_dwVersion = cfgs.dwVersion;
            m_CfgList.Clear();
            for (int i = 0; i < cfgs.bNum && i < cfgs.astTCarActiveCfg.Length; i++)
            {
                TCarActiveCfg cfg = cfgs.astTCarActiveCfg[i];
                m_CfgList[cfg.dwTCarID] = cfg;
            }
        }
        m_bConfigReady = true;
        MenuComponent<MenuTCarActive>.Refresh();
    }

    /// <summary>
    /// Whether every condition of the car's activation is met, each by a different car.
    /// </summary>
    public static bool IsTransformCarCanActive(uint carID)
    {
        TCarActiveCfg cfg = GetTCarActiveCfg(carID);
        if (cfg == null)
        {
            return false;
        }
        ClearCarsUsedList();
        bool allMet = true;
        for (int i = 0; i < cfg.bCondNum; i++)
        {
            uint metCar;
            if (!IsOK(IsTCarActiveCondMet(cfg.astTCarActiveCondCfg[i], out metCar)))
            {
                allMet = false;
                break;
            }
        }
        ClearCarsUsedList();
        return allMet;
    }

    private static bool IsOK(TCarActiveCondMetState state)
    {
        return state == TCarActiveCondMetState.ZeroCar_OK || state == TCarActiveCondMetState.OneCar_OK || state == TCarActiveCondMetState.MoreCar_OK;
    }

    /// <summary>
    /// Checks one condition against the garage. carID is the car that meets it (or, for a failed
    /// single-car condition, the car that fell short); a car that meets it is marked used.
    /// </summary>
    public static TCarActiveCondMetState IsTCarActiveCondMet(TCarActiveCondCfg cond, out uint carID)
    {
        carID = 0;
        if (cond.bLimitCarNum == 0)
        {
            foreach (ssVehicleInfo info in ssVehicleData.m_VehicleList.Values)
            {
                if (CheckCar(info.ID, cond) == TCarActiveCondMetState.OneCar_OK)
                {
                    carID = info.ID;
                    m_CarsUsed.Add(carID);
                    return TCarActiveCondMetState.ZeroCar_OK;
                }
            }
            return TCarActiveCondMetState.ZeroCar_Fail;
        }

        if (cond.bLimitCarNum == 1)
        {
            carID = cond.LimitCarIDArray[0];
            TCarActiveCondMetState state = CheckCar(carID, cond);
            if (state == TCarActiveCondMetState.OneCar_OK)
            {
                m_CarsUsed.Add(carID);
            }
            return state;
        }

        for (int i = 0; i < cond.bLimitCarNum && i < cond.LimitCarIDArray.Length; i++)
        {
            uint id = cond.LimitCarIDArray[i];
            if (CheckCar(id, cond) == TCarActiveCondMetState.OneCar_OK)
            {
                carID = id;
                m_CarsUsed.Add(carID);
                return TCarActiveCondMetState.MoreCar_OK;
            }
        }
        return TCarActiveCondMetState.MoreCar_Fail;
    }

    /// <summary>
    /// One car against a condition, reported as a single-car state.
    /// </summary>
    private static TCarActiveCondMetState CheckCar(uint carID, TCarActiveCondCfg cond)
    {
        ssVehicleInfo info = ssVehicleData.QueryVehicleInfo(carID);
        if (info == null)
        {
            return TCarActiveCondMetState.OneCar_Fail_NotHave;
        }
        if (info.m_ValidTime > 0)
        {
            return TCarActiveCondMetState.OneCar_Fail_PeriodCarCannotUse;
        }
        if (m_CarsUsed.Contains(carID))
        {
            return TCarActiveCondMetState.OneCar_Fail_CarUsed;
        }
        if (info.bRefitLevel < cond.bLevel)
        {
            return TCarActiveCondMetState.OneCar_Fail_RefitLevelLow;
        }
        SSRes.VehicleParam param;
        if (ssPlayerProfile.Instance != null && ssPlayerProfile.Instance.m_VehicleData.TryGetValue(carID, out param) && param.chRate < cond.chRate)
        {
            return TCarActiveCondMetState.OneCar_Fail_RateLow;
        }
        return TCarActiveCondMetState.OneCar_OK;
    }

    public static void ReqTCarActive(uint carID)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQTCARACTIVE);
        CSReqTCarActivePara para = msg.stMsgPara.stCSReqTCarActivePara;
        para.dwTCarID = carID;
        Network.Instance.SendCSMsg(ref msg, ResTCarActive);
        MenuLoading.Create(string.Empty);
    }

    private static void ResTCarActive(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.Succeeded)
        {
            Network.Instance.DefaultErrorHandler(true);
            return;
        }
        CSResTCarActivePara para = msg.stMsgPara.stCSResTCarActivePara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            return;
        }
        // The new car and the spent trophies arrive through the item notifications; the menu
        // redraws with them.
        MenuComponent<MenuTCarActive>.Refresh();
    }
}
