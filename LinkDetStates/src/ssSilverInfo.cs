using Protocol;

/// <summary>
/// Silver coin exchange of the drift world: the server's exchange config (silver per exchange,
/// cost and daily count, paid with red diamonds or with gold) and the exchange request.
/// </summary>
public class ssSilverInfo
{
    /// <summary>
    /// The byte value is sent as bExchangeType and compared against the response's type. ByTrophy
    /// is paid with red diamonds and trophies.
    /// </summary>
    public enum ExchangeType : byte
    {
        ByTrophy = 0,
        ByGold = 1,
    }

    /// <summary>
    /// Null until the server config arrives. The getters then return 0, so the left count is 0 and
    /// a request only shows the no-times tip.
    /// </summary>
    public static ExchangeSilverCoinCfg m_ExchangeSilverCoinCfg = null;

    public static int GetMaxExchangeNum(ExchangeType type)
    {
        if (m_ExchangeSilverCoinCfg == null)
        {
            return 0;
        }
        return type == ExchangeType.ByGold ? m_ExchangeSilverCoinCfg.bGoldExchangeMaxNum : m_ExchangeSilverCoinCfg.bTrophyExchangeMaxNum;
    }

    public static int GetTodayExchangeNum(ExchangeType type)
    {
        // The ByTrophy count is kept in TodaySilverBuyNum.
        return type == ExchangeType.ByGold ? ssPlayerInfo.TodaySilverExchangeNumByGold : ssPlayerInfo.TodaySilverBuyNum;
    }

    public static int GetLeftExchangeNum(ExchangeType type)
    {
        // Clamped so a daily count above the max gives 0, not a negative number. For example, max
        // 3 and today 5 gives 0.
        return System.Math.Max(0, GetMaxExchangeNum(type) - GetTodayExchangeNum(type));
    }

    public static uint GetCost(ExchangeType type)
    {
        if (m_ExchangeSilverCoinCfg == null)
        {
            return 0;
        }
        return type == ExchangeType.ByGold ? m_ExchangeSilverCoinCfg.dwGoldCost : m_ExchangeSilverCoinCfg.dwTrophyCost;
    }

    public static uint GetSilverGain(ExchangeType type)
    {
        if (m_ExchangeSilverCoinCfg == null)
        {
            return 0;
        }
        return type == ExchangeType.ByGold ? m_ExchangeSilverCoinCfg.dwSilverByGold : m_ExchangeSilverCoinCfg.dwSilverByTrophy;
    }

    /// <summary>False (with a tip) when today's exchanges are used up or the player cannot pay.</summary>
    public static bool RequestExchangeSilverCoin(ExchangeType type)
    {
        if (GetLeftExchangeNum(type) <= 0)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwSilverExchangeNoTimes"));
            return false;
        }
        if (type == ExchangeType.ByGold)
        {
            // This path shows no tip of its own when the gold is short.
            if (!ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_GOLD, (int)GetCost(type)))
            {
                return false;
            }
        }
        else
        {
            // Red diamonds are spent first and trophies cover the rest.
            int red, trophy;
            // Only AllShort blocks the request. Any other result goes on to the server.
            if (ssItemData.dwNumRedTrophyAndTrophy((int)GetCost(type), out red, out trophy) == ssItemData.RedTrophyPay.AllShort)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwCommonNotEnoughRedDiamond"));
                return false;
            }
        }
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQEXCHANGESILVERCOIN);
        msg.stMsgPara.stCSReqExchangeSilverCoinPara.bExchangeType = (byte)type;
        Network.Instance.SendCSMsg(ref msg, ResponseExchangeSilverCoin);
        // The loading view stays up until the response handler releases it.
        MenuLoading.Create(string.Empty);
        return true;
    }

    static void ResponseExchangeSilverCoin(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != 0)
        {
            Network.Instance.DefaultErrorHandler(true);
            return;
        }
        CSResExchangeSilverCoinPara res = msg.stMsgPara.stCSResExchangeSilverCoinPara;
        if (!ssUtil.IsSuccessfulResponse(res.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(res.stResultInfo));
            return;
        }
        // The server's totals replace the local balances instead of adding the gain.
        ssPlayerInfo.dwSilverCoin = (int)res.dwCurSilver;
        ssPlayerInfo.Gold = (int)res.dwCurGold;
        ssPlayerInfo.Trophy = (int)res.dwCurTrophy;
        ssPlayerInfo.dwRedTrophy = (int)res.dwCurRedDiamond;
        // The response's own exchange type picks which daily counter is updated.
        if (res.bExchangeType == (byte)ExchangeType.ByGold)
        {
            ssPlayerInfo.TodaySilverExchangeNumByGold = res.bTodayExchangeNum;
        }
        else
        {
            ssPlayerInfo.TodaySilverBuyNum = res.bTodayExchangeNum;
        }
        MenuComponent<dwMenuSilverExchange>.Refresh();
        MenuComponent<dwMenuTopNav>.Refresh();
    }
}
