/*
 * Holds the PVP configuration that the server sends, as static fields that the rest of the PVP
 * code reads, and answers questions about it. UpdatePvpCfg overwrites everything from one PVPCfg
 * message, including the shop list owned by irPVPShopData. The grade helpers all scan
 * m_PVPGradeList in its stored order, so they depend on the order the server sent.
 * ReqRefreshPVPNum and its response buy more PVP attempts and then ask irPVPPlayerInfo to reload
 * the player's PVP data. IsPVPSystemClosed checks the current server time against the configured
 * daily disable window.
 */
using System;
using Protocol;
using System.Collections.Generic;
using UnityEngine;

public class irPVPConfigData
{
    /// <summary>
    /// Stays false until a non-null PVPCfg has been applied, and nothing in this class resets it.
    /// </summary>
    public static bool m_bHasGotConfig = false;

    public static UInt32 m_dwVersion = 0;

    public static UInt32 m_PVPNumPerDay = 0;

    public static UInt32 m_PVPRefreshNumPerDay = 0;

    /// <summary>
    /// Holds one cost per refresh, in the order received, and has exactly m_PVPRefreshNumPerDay
    /// entries after an update.
    /// </summary>
    public static List<UInt32> m_PVPRefreshCostList = new List<UInt32>();

    /// <summary>
    /// The grade lookups read this list in the received order, which is expected to rise by
    /// dwNeedScore.
    /// </summary>
    public static List<SingleGrade> m_PVPGradeList = new List<SingleGrade>();

    /// <summary>
    /// Seconds into the day, compared against the shifted server time in IsPVPSystemClosed.
    /// </summary>
    public static UInt32 m_DisableBeginTime = 0;

    public static UInt32 m_DisableEndTime = 0;

    public static UInt32 m_MaxGradeScore = 0;

    public static UInt32 m_PVPTypeFlag = 0;

    public static UInt32 m_InitPVPScore = 0;

    public static void UpdatePvpCfg(PVPCfg _cfg)
    {
        if (_cfg != null)
        {
            m_bHasGotConfig = true;
            m_dwVersion = _cfg.dwVersion;
            m_PVPNumPerDay = _cfg.bPVPNumPerDay;
            m_PVPRefreshNumPerDay = _cfg.bPVPNumRefreshNum;
            m_PVPRefreshCostList.Clear();
            // The message arrays may be longer than their count fields, so only the first count
            // entries are copied; the stale lists were cleared first so that a repeated update
            // does not append duplicates.
            for (int i = 0; i < (int)_cfg.bPVPNumRefreshNum; ++i)
            {
                m_PVPRefreshCostList.Add(_cfg.PVPNumRefreshCost[i]);
            }
            m_PVPGradeList.Clear();
            for (int i = 0; i < (int)_cfg.bGradeNum; ++i)
            {
                m_PVPGradeList.Add(_cfg.astGradeCfg[i]);
            }
            irPVPShopData.m_PVPShopCfgList.Clear();
            for (int i = 0; i < (int)_cfg.bPVPShopNum; ++i)
            {
                irPVPShopData.m_PVPShopCfgList.Add(_cfg.astPVPShopCfg[i]);
            }
            m_MaxGradeScore = _cfg.dwMaxGradeScore;
            m_PVPTypeFlag = _cfg.bPVPTypeFlag;
            m_DisableBeginTime = _cfg.dwDisableBeginTime;
            m_DisableEndTime = _cfg.dwDisableEndTime;
            m_InitPVPScore = _cfg.dwInitPVPScore;
            // Re-shows the friend PVP menu only when it exists and is the screen on display, so it
            // picks up the new config.
            if (MenuComponent<MenuFriendIR>.HasInstance && ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_FRIEND_IR)
            {
                MenuComponent<MenuFriendIR>.Instance.Visable(true);
            }
        }
        else
        {
            ssLogger.LogErrorFinalDistribution("pvp cfg is null");
        }
    }

    /// <summary>
    /// Returns the last grade before the first one whose threshold exceeds score, and null when
    /// score is below the first threshold. With thresholds 0, 100 and 300, a score of 150 gives the
    /// 100 grade.
    /// </summary>
    public static SingleGrade GetPlayerPVPGrade(UInt32 score)
    {
        SingleGrade resultGrade = null;
        for (int i = 0; i < m_PVPGradeList.Count; ++i)
        {
            if (score < m_PVPGradeList[i].dwNeedScore)
            {
                return resultGrade;
            }
            resultGrade = m_PVPGradeList[i];
        }
        return resultGrade;
    }

    /// <summary>
    /// Returns the first grade whose threshold is strictly above score, or null when score meets
    /// every threshold.
    /// </summary>
    public static SingleGrade GetNextPVPGrade(UInt32 score)
    {
        foreach (var g in m_PVPGradeList)
        {
            if (g.dwNeedScore > score)
            {
                return g;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts the grades whose threshold score reaches. With an empty list the count 0 still
    /// satisfies 0 &gt;= 0, so this returns true.
    /// </summary>
    public static bool IsMaxGrade(UInt32 score)
    {
        UInt32 result = 0;
        foreach (var g in m_PVPGradeList)
        {
            if (score >= g.dwNeedScore)
            {
                ++result;
            }
        }
        return result >= m_PVPGradeList.Count;
    }

    /// <summary>
    /// Returns the first grade in list order whose bAttendeeNum is at least playerNum, or null.
    /// </summary>
    public static SingleGrade GetUnlockGrade(UInt32 playerNum)
    {
        foreach (var g in m_PVPGradeList)
        {
            if (g.bAttendeeNum >= playerNum)
            {
                return g;
            }
        }
        return null;
    }

    public static SingleGrade GetPVPGrade(UInt32 gradeID)
    {
        foreach (var g in m_PVPGradeList)
        {
            if (g.bGradeID == gradeID)
            {
                return g;
            }
        }
        return null;
    }

    public static void ReqRefreshPVPNum()
    {
        CSMsg pkgCS = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_REQ_REFRESH_PVPNUM);
        var pkgCSBody = pkgCS.stMsgPara.stCSReqRefreshPVPNum;
        Network.Instance.SendCSMsg(ref pkgCS, ResRefreshPVPNum);
        // The loading overlay is created after the send, and ResRefreshPVPNum removes it on every
        // path.
        MenuLoading.Create(string.Empty);
    }

    private static void ResRefreshPVPNum(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.MsgSuccess)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("irRefreshPVPNumFail"));
            return;
        }
        CSResRefreshPVPNum pkgCSBody = msg.stMsgPara.stCSResRefreshPVPNum;
        if (ssUtil.IsSuccessfulResponse(pkgCSBody.stResultInfo))
        {
            // Entry 1 of the money-use array is read by fixed index. Trophy is overwritten with
            // its remaining value only when some amount was actually spent.
            if (pkgCSBody.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
            {
                ssPlayerInfo.Trophy = (int)pkgCSBody.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;
                if (MenuComponent<MenuTopNav>.HasInstance)
                {
                    MenuComponent<MenuTopNav>.Refresh();
                }
            }
            // Reloads the player's PVP info so the refreshed attempt count reaches the menus.
            irPVPPlayerInfo.ReqGetMultiPVPInfo();
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("irRefreshPVPNumFail"));
        }
    }

    public static bool IsPVPSystemClosed()
    {
        int currSvrTime = ssUtil.GetCurrentServerTime();
        // Adds 28800 seconds (eight hours) and takes the result modulo 86400 to get seconds into
        // the day. For example, server time 57600 gives (57600 + 28800) % 86400 = 0.
        int currTime = (currSvrTime + 28800) % 86400;
        // Both bounds are exclusive, and a window with begin >= end never reports closed.
        if (currTime > m_DisableBeginTime && currTime < m_DisableEndTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
