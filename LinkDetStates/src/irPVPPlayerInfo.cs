/*
 * Caches the player's own PVP data, such as skills, shop state and record, and derives skill
 * ownership, equip position and collection state from it. ReqGetMultiPVPInfo fetches the data; its
 * response replaces m_SelfMultiPVPInfo and the shop info list, updates the ticket count, and
 * refreshes the open PVP menus. A failed fetch is retried once through a shared flag. The skill
 * state also reads the grade table in irPVPConfigData and the skill parameters in irPVPSkillData.
 */
using System;
using Protocol;

public class irPVPPlayerInfo
{
    /// <summary>
    /// Stays null until the first successful fetch, and every lookup returns null or 0 until then.
    /// </summary>
    public static MultiPVPInfo m_SelfMultiPVPInfo;

    public static UInt32 m_SkillSlotType;

    public static MultiPVPRecord m_SelfMultiPVPRecord = null;

    /// <summary>
    /// Is true while a retry is in flight, and is cleared on success or after the second failure.
    /// </summary>
    private static bool m_MultiPVPInfoRetried = false;

    /// <summary>
    /// Scans only the first bPVPSkillNum entries and returns the first whose ID matches, or null.
    /// </summary>
    public static PVPSkillInfo GetPlayerSkillInfo(UInt32 skillID)
    {
        if (m_SelfMultiPVPInfo != null)
        {
            for (UInt32 i = 0; i < m_SelfMultiPVPInfo.bPVPSkillNum; i++)
            {
                if (m_SelfMultiPVPInfo.astPVPSkillInfo[i].dwID == skillID)
                {
                    return m_SelfMultiPVPInfo.astPVPSkillInfo[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A level of 0 doubles as "not owned", which HasGotTheSkill relies on.
    /// </summary>
    public static UInt32 GetPlayerSkillLevel(UInt32 skillID)
    {
        PVPSkillInfo _info = GetPlayerSkillInfo(skillID);
        if (_info != null)
        {
            return _info.bLevel;
        }
        return 0;
    }

    public static bool HasGotTheSkill(UInt32 skillID)
    {
        return (GetPlayerSkillLevel(skillID) != 0);
    }

    public static UInt32 GetPlayerSkillFragNum(UInt32 skillID)
    {
        PVPSkillInfo _info = GetPlayerSkillInfo(skillID);
        if (_info != null)
        {
            return _info.dwFragNum;
        }
        return 0;
    }

    /// <summary>
    /// dwPos packs vehicle ID * 1000 + slot; for example, 12003 gives vehicle 12, slot 3. The out
    /// values are written whenever the skill exists, but the method returns true only when the
    /// vehicle part is non-zero, that is, when the skill is equipped.
    /// </summary>
    public static bool GetSkillEquipedPos(UInt32 skillID, ref UInt32 VehicleActualID, ref UInt32 VehicleSkillSlot)
    {
        PVPSkillInfo _info = GetPlayerSkillInfo(skillID);
        if (_info != null)
        {
            UInt32 vehicleID = _info.dwPos / 1000;
            VehicleActualID = ssVehicleData.GetActualID(vehicleID);
            VehicleSkillSlot = _info.dwPos % 1000;
            if (vehicleID > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Does the reverse lookup, from a vehicle and slot to the skill on it. The vehicle IDs are
    /// matched through ssVehicleInfo.IsTheSame rather than by equality, and the slot must match
    /// exactly.
    /// </summary>
    public static PVPSkillInfo GetPlayerSkillInfo(UInt32 VehicleActualID, UInt32 VehicleSkillSlot)
    {
        if (m_SelfMultiPVPInfo != null)
        {
            for (UInt32 i = 0; i < m_SelfMultiPVPInfo.bPVPSkillNum; i++)
            {
                UInt32 curVehicleID = m_SelfMultiPVPInfo.astPVPSkillInfo[i].dwPos / 1000;
                UInt32 curVehicleSkillSlot = m_SelfMultiPVPInfo.astPVPSkillInfo[i].dwPos % 1000;
                if (ssVehicleInfo.IsTheSame(VehicleActualID, curVehicleID) && VehicleSkillSlot == curVehicleSkillSlot)
                {
                    return m_SelfMultiPVPInfo.astPVPSkillInfo[i];
                }
            }
        }
        return null;
    }

    public static bool IsVehicleSlotWithSkill(UInt32 VehicleActualID, UInt32 VehicleSkillSlot)
    {
        PVPSkillInfo _info = GetPlayerSkillInfo(VehicleActualID, VehicleSkillSlot);
        return (null != _info);
    }

    public static UInt32 GetSkillIDOnSlot(UInt32 VehicleActualID, UInt32 VehicleSkillSlot)
    {
        PVPSkillInfo _info = GetPlayerSkillInfo(VehicleActualID, VehicleSkillSlot);
        if (_info != null)
        {
            return _info.dwID;
        }
        return 0;
    }


    public enum SkillState : int
    {
        STATE_NULL,
        NEED_UNLOCK,
        NEED_COMPOSE,
        CAN_COMPOSE,
        HAS_GOT,
    }

    /// <summary>
    /// The checks run in order: owned; then, given a record and skill parameters, grade too low to
    /// unlock; then enough fragments to compose; otherwise not enough. A null grade skips the
    /// unlock check. With no record or no parameters the result is STATE_NULL.
    /// </summary>
    public static SkillState GetSkillState(UInt32 skillID)
    {
        if (HasGotTheSkill(skillID))
        {
            return SkillState.HAS_GOT;
        }
        if (m_SelfMultiPVPRecord != null)
        {
            var _grade = irPVPConfigData.GetPlayerPVPGrade(m_SelfMultiPVPRecord.dwCurrPVPScore);
            var _skillParam = irPVPSkillData.GetPVPSkillParam(skillID);
            UInt32 fragNum = GetPlayerSkillFragNum(skillID);
            if (_skillParam != null)
            {
                if (_grade != null && _grade.bGradeID < _skillParam.bUnlockLv)
                {
                    return SkillState.NEED_UNLOCK;
                }
                if (fragNum >= _skillParam.bFragNum)
                {
                    return SkillState.CAN_COMPOSE;
                }
                if (fragNum < _skillParam.bFragNum)
                {
                    return SkillState.NEED_COMPOSE;
                }
            }
        }
        return SkillState.STATE_NULL;
    }


    public static void ReqGetMultiPVPInfo()
    {
        CSMsg pkgCS = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_REQ_MULTI_PVP_INFO);
        CSReqGetMultiPVPInfo pkgCSBody = pkgCS.stMsgPara.stCSReqGetMultiPVPInfo;
        Network.Instance.SendCSMsg(ref pkgCS, ResGetMultiPVPInfo);
        MenuLoading.Create(string.Empty);
    }

    private static void ResGetMultiPVPInfo(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        // A failure is retried once, immediately, and the retry shows the loading overlay again.
        if (result != CSMsgResult.MsgSuccess)
        {
            RetryGetMultiPVPInfoOnce();
            return;
        }
        CSResGetMultiPVPInfo pkgCSBody = msg.stMsgPara.stCSResGetMultiPVPInfo;
        if (ssUtil.IsSuccessfulResponse(pkgCSBody.stResultInfo))
        {
            // A success clears the flag so that a later failure gets its own retry.
            m_MultiPVPInfoRetried = false;
            m_SelfMultiPVPInfo = pkgCSBody.stMultiPVPInfo;
            // The shop info list is rebuilt from the counted entries, so stale entries are
            // dropped.
            irPVPShopData.m_PVPShopInfoList.Clear();
            for (int i = 0; i < pkgCSBody.stMultiPVPInfo.bPVPShopNum; ++i)
            {
                irPVPShopData.m_PVPShopInfoList.Add(pkgCSBody.stMultiPVPInfo.astPVPShopInfo[i]);
            }
            ssPlayerInfo.PVPTicket = (int)pkgCSBody.dwPVPTicket;
            irPVPShopData.m_NeedRefreshData = false;
            if (MenuComponent<irMenuSkillInfo>.HasInstance)
            {
                MenuComponent<irMenuSkillInfo>.Instance.RefreshSkillInfo();
            }
            if (MenuComponent<irMenuPVPShop>.HasInstance)
            {
                MenuComponent<irMenuPVPShop>.Refresh();
            }
            if (MenuComponent<MenuFriendIR>.HasInstance)
            {
                MenuComponent<MenuFriendIR>.Refresh();
            }
            if (MenuComponent<irMenuSkillList>.HasInstance)
            {
                MenuComponent<irMenuSkillList>.Refresh();
            }
        }
        else
        {
            RetryGetMultiPVPInfoOnce();
        }
    }

    private static void RetryGetMultiPVPInfoOnce()
    {
        // On the second consecutive failure this gives up and clears the flag, so the next request
        // starts fresh.
        if (m_MultiPVPInfoRetried)
        {
            m_MultiPVPInfoRetried = false;
            return;
        }
        m_MultiPVPInfoRetried = true;
        ReqGetMultiPVPInfo();
    }
}
