using System.Collections.Generic;
using Protocol;

/// <summary>
/// The player's VIP and noble (classic and drift) state as the server sent it, the noble configs,
/// and what a noble level grants.
/// </summary>
public class ssVipData
{
    // Platform VIP flags from the login reply.
    public static bool m_VipQQ;
    public static bool m_VipWo;

    // Monthly VIP.
    public static int m_VipLevel;
    public static int m_VipEndTime;
    /// <summary>
    /// Price share VIPs pay, per mille.
    /// </summary>
    public static int m_VipDiscount;
    public static byte m_VipFreeItemNum;
    public static List<uint> m_VipFreeItemID = new List<uint>();

    // Classic noble.
    public static int m_NobleVipLevel;
    public static uint m_NobleAccSaveValue;
    public static int m_NobleRefreshCDNum;
    public static NobleCfg m_NobleCfg;

    // Drift noble.
    public static uint m_DriftNobleVipLevel;
    public static uint m_DriftNobleAccSaveValue;
    public static DriftNobleCfg m_DriftNobleCfg;

    /// <summary>
    /// QQ VIP (the red badge), from the login flags.
    /// </summary>
    public static bool IsRedVip()
    {
        return m_VipQQ;
    }

    public static void UpdateNobleCfg(NobleCfg cfg)
    {
        m_NobleCfg = cfg;
    }

    public static void UpdateDriftNobleCfg(DriftNobleCfg cfg)
    {
        m_DriftNobleCfg = cfg;
    }

    /// <summary>
    /// Config of classic noble level; null for level 0 or an unknown level.
    /// </summary>
    static NobleInfo GetNobleInfo(int level)
    {
        if (m_NobleCfg == null || level < 1 || level > m_NobleCfg.bLevelNum)
        {
            return null;
        }
        return m_NobleCfg.astNobleInfo[level - 1];
    }

    /// <summary>
    /// Config of drift noble level (the drift table starts at level 0); null when unknown.
    /// </summary>
    public static DriftNobleInfo GetDriftNobleInfo(uint level)
    {
        if (m_DriftNobleCfg == null)
        {
            return null;
        }
        for (int i = 0; i < m_DriftNobleCfg.bLevelNum; ++i)
        {
            DriftNobleInfo info = m_DriftNobleCfg.astDriftNobleInfo[i];
            if (info != null && info.bNobleLevel == level)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Gem lottery price after the noble discount (bJewelLotteryDiscount percent off).
    /// </summary>
    public static uint GetNobleVIPDiscountCost(uint cost)
    {
        NobleInfo info = GetNobleInfo(m_NobleVipLevel);
        if (info == null || info.bJewelLotteryDiscount == 0 || info.bJewelLotteryDiscount >= 100)
        {
            return cost;
        }
        return (uint)((ulong)cost * (ulong)(100 - info.bJewelLotteryDiscount) / 100UL);
    }

    /// <summary>
    /// Extra free plays of a common station the noble level gives.
    /// </summary>
    public static uint GetPlayStationNormalNum()
    {
        NobleInfo info = GetNobleInfo(m_NobleVipLevel);
        return info != null ? info.bStationNormalPlayNum : 0u;
    }

    /// <summary>
    /// Extra free plays of an elite station the noble level gives.
    /// </summary>
    public static uint GetPlayStationEliteNum()
    {
        NobleInfo info = GetNobleInfo(m_NobleVipLevel);
        return info != null ? info.bPlayStationEliteNum : 0u;
    }

    delegate int NobleGrant(NobleInfo info);

    /// <summary>
    /// The lowest noble level above the player's that grants more of something; num gets what it
    /// grants. 0 when no level grants more.
    /// </summary>
    static uint GetVipIDAdded(NobleGrant grant, ref int num)
    {
        if (m_NobleCfg == null)
        {
            return 0;
        }
        NobleInfo current = GetNobleInfo(m_NobleVipLevel);
        int have = current != null ? grant(current) : 0;
        for (int level = m_NobleVipLevel + 1; level <= m_NobleCfg.bLevelNum; ++level)
        {
            NobleInfo info = GetNobleInfo(level);
            if (info != null && grant(info) > have)
            {
                num = grant(info);
                return (uint)level;
            }
        }
        return 0;
    }

    public static uint GetVipID_PlayStationNormalNumAdded(ref int num)
    {
        return GetVipIDAdded(info => info.bStationNormalPlayNum, ref num);
    }

    public static uint GetVipID_PlayStationEliteNumAdded(ref int num)
    {
        return GetVipIDAdded(info => info.bPlayStationEliteNum, ref num);
    }

    public static uint GetVipID_EnergyNumAdded(ref int num)
    {
        return GetVipIDAdded(info => info.bBuyEnergyNum, ref num);
    }

    public static uint GetVipID_StationEliteRefreshCDNumAdded(ref int num)
    {
        return GetVipIDAdded(info => info.bStationEliteRefreshCDNum, ref num);
    }

    delegate bool DriftNobleOpens(DriftNobleInfo info);

    static int GetLowestDriftNobleLevel(DriftNobleOpens opens)
    {
        if (m_DriftNobleCfg == null)
        {
            return 0;
        }
        int lowest = -1;
        for (int i = 0; i < m_DriftNobleCfg.bLevelNum; ++i)
        {
            DriftNobleInfo info = m_DriftNobleCfg.astDriftNobleInfo[i];
            if (info != null && opens(info) && (lowest < 0 || info.bNobleLevel < lowest))
            {
                lowest = info.bNobleLevel;
            }
        }
        return lowest < 0 ? 0 : lowest;
    }

    /// <summary>
    /// Drift noble level from which the ten-times sweep is open.
    /// </summary>
    public static int GetMultiSweepVipLevel()
    {
        return GetLowestDriftNobleLevel(info => info.bOpenDrift10Sweep != 0);
    }

    /// <summary>
    /// Drift noble level from which the one-key pass of special stations is open.
    /// </summary>
    public static int GetSingleSweepVipLevel()
    {
        return GetLowestDriftNobleLevel(info => info.bOpenDrift1KeyPassSpecStation != 0);
    }

    public static void ReqGetNobleLevelInfo()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETNOBLELEVELINFO);
        Network.Instance.SendCSMsg(ref msg, ResGetNobleLevelInfo);
    }

    static void ResGetNobleLevelInfo(CSMsgResult result, CSMsg msg)
    {
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResGetNobleLevelInfoPara para = msg.stMsgPara.stCSResGetNobleLevelInfoPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            return;
        }
        int oldNoble = m_NobleVipLevel;
        uint oldDriftNoble = m_DriftNobleVipLevel;
        m_NobleVipLevel = para.bNobleLevel;
        m_NobleAccSaveValue = para.dwNobleAccSaveValue;
        m_DriftNobleVipLevel = para.bDriftNobleLevel;
        m_DriftNobleAccSaveValue = para.dwDriftNobleAccSaveValue;
        if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
        {
            ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.bNobleLevel = para.bNobleLevel;
            ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.bDriftNobleLevel = para.bDriftNobleLevel;
            ssPlayerInfo.m_SelfPlayerBaseInfo.dwNobleAccSaveValue = para.dwNobleAccSaveValue;
            ssPlayerInfo.m_SelfPlayerBaseInfo.dwDriftNobleAccSaveValue = para.dwDriftNobleAccSaveValue;
        }
        if (m_NobleVipLevel > oldNoble)
        {
            MenuNobleLevelUp.Create();
        }
        if (m_DriftNobleVipLevel > oldDriftNoble)
        {
            DriftNobleInfo info = GetDriftNobleInfo(m_DriftNobleVipLevel);
            if (info != null)
            {
                dwMenuNobleLevelUp.Create(info);
            }
        }
        MenuComponent<dwMenuVIP>.Refresh();
        MenuComponent<MenuTopNav>.Refresh();
        MenuComponent<dwMenuTopNav>.Refresh();
    }

    /// <summary>
    /// Spends one of the noble's elite station cool-down refreshes.
    /// </summary>
    public static void ReqNobleRefreshStationCD()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQNOBLEREFRESHSTATIONCD);
        Network.Instance.SendCSMsg(ref msg, ResNobleRefreshStationCD);
        MenuLoading.Create(string.Empty);
    }

    static void ResNobleRefreshStationCD(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResNobleRefreshStationCDPara para = msg.stMsgPara.stCSResNobleRefreshStationCDPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            return;
        }
        m_NobleRefreshCDNum = para.bNobleRefreshCDNum;
        if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
        {
            ssPlayerInfo.m_SelfPlayerBaseInfo.bNobleRefreshCDNum = para.bNobleRefreshCDNum;
            ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo = para.stEStationInfo;
        }
        if (MenuSelectEliteLevel.IsEnabled)
        {
            MenuSelectEliteLevel.Instance.Visable(true);
        }
    }
}
