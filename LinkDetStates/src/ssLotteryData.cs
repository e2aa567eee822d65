/*
 * Keeps the client's lottery state in static fields and drives three kinds of draw that all send
 * the same draw request message with different parameters. RequestGetLotteryInfo fetches the
 * lottery table, and its response stores the version and, when flagged, the whole table in
 * m_ValidLotteryInfoPara. The Get* lookups and every draw request read from that cache and send
 * m_LotteryVer back. The general and gem draws share the CanDrawLottery latch: it closes before
 * sending and opens first thing in their responses. The drift-world draw parks its choice in dwLP
 * until a popup confirms or cancels it, and locks its menu through dwMenuLottery.isLockLottery
 * instead of the latch.
 */
using UnityEngine;
using System;
using Protocol;

public class ssLotteryData
{
    /// <summary>
    /// Version from the last successful info response; it is sent with every draw request, and
    /// stale-table popups refetch using this value.
    /// </summary>
    public static uint m_LotteryVer = 0;
    /// <summary>
    /// Set at login from player info and overwritten by each general or gem draw response;
    /// RequestGemLottery compares server time with it to decide whether a jewel draw is free.
    /// </summary>
    public static uint m_FreeJewelLotteryTime = 0;
    /// <summary>
    /// Stays null until an info response has bNeedUpdate set; once set it is only replaced, never
    /// cleared, and every Get* lookup returns null while it is null.
    /// </summary>
    public static CSResGetLotteryInfoPara m_ValidLotteryInfoPara = null;
	/// <summary>
	/// True when the last successful info response flagged a VIP discount; only RequestDrawLottery
	/// reads it.
	/// </summary>
	public static bool m_IsVipDisCount = false;
    /// <summary>
    /// Latch shared by the general and gem draws: true means no request of those kinds is waiting
    /// for a reply. The drift-world flow never touches it.
    /// </summary>
    static BoolCrypto CanDrawLottery = new BoolCrypto(true);

    /// <summary>
    /// Null info is ignored; otherwise it pushes the free-draw timers and the free silver count
    /// into dwMenuLottery and marks it initialized.
    /// </summary>
    public static void InitLotteryInfo(PlayerBaseInfo _info)
    {
        if (_info != null)
        {
            m_FreeJewelLotteryTime = _info.dwFreeJewelLotteryTime;
            // The free silver timer only counts while free silver draws remain; with zero left, 0
            // is passed instead.
            uint freeTime = _info.bFreeSilverLotteryLeft > 0 ? _info.dwFreeSilverLotteryTime : 0;
            dwMenuLottery.SetScFreeTime(freeTime);
            dwMenuLottery.SetRdFreeTime(_info.dwFreeRedDiamondLotteryTime);
            dwMenuLottery.SetFreeSilverCoinNum(_info.bFreeSilverLotteryLeft);
            dwMenuLottery.inited = true;
        }
    }

    public static void RequestGetLotteryInfo(uint iLotteryVer)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_QRY_GET_LOTTERY_INFO);
        CSReqGetLotteryInfoPara para = msg.stMsgPara.stReqGetLotteryInfoPara;
        para.dwVersion = iLotteryVer;

        Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResponseGetLotteryInfo));

        // The loading overlay shown here is released by ResponseGetLotteryInfo on every outcome.
        MenuLoading.Create(string.Empty);
    }

	// create the data to display
    public static void ResponseGetLotteryInfo(CSMsgResult result, CSMsg msg)
    {
        // Released before the result check, so the overlay also closes on network failure.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Succeeded)
        {
            CSResGetLotteryInfoPara para = msg.stMsgPara.stResGetLotteryInfoPara;

            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // The version is stored on every successful reply, even when no new table comes
                // with it.
                m_LotteryVer = para.dwCurVersion;
				m_IsVipDisCount = para.bIsVipDisCount > 0 ? true : false;

                // The cache is replaced only when the reply is flagged; otherwise the previous
                // table, possibly still null, is kept.
                if (para.bNeedUpdate > 0)
                {
                    m_ValidLotteryInfoPara = para;
                }

                // Both the lottery menu and the VIP menu read this data, so both are refreshed.
                MenuComponent<MenuLottery>.Refresh();
				MenuComponent<MenuBuyVIPMod>.Refresh();
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    #region for float data copy
    /// <summary>
    /// Copies an award entry field by field; a new ItemValueInfo is allocated only when the source
    /// has one.
    /// </summary>
    static void _CopyAwardInfo(ref AwardInfo dest, ref AwardInfo src)
    {
        dest.bContentType = src.bContentType;

        AwardContent destContent = dest.stContent;
        AwardContent srcContent = src.stContent;
        destContent.dwTireNum = srcContent.dwTireNum;
        destContent.dwGoldNum = srcContent.dwGoldNum;
        destContent.dwExpNum = srcContent.dwExpNum;
        destContent.dwTrophyNum = srcContent.dwTrophyNum;

        ItemValueInfo srcItemVal = srcContent.stItemValue;
        if (srcItemVal != null)
        {
            destContent.stItemValue = new ItemValueInfo();
            ItemValueInfo destItemVal = destContent.stItemValue;
            destItemVal.dwItemID = srcItemVal.dwItemID;
            destItemVal.bItemType = srcItemVal.bItemType;
            destItemVal.iItemValue = srcItemVal.iItemValue;
        }
    }

    /// <summary>
    /// Copies only the first bDisplayAwardNum display awards and bDrawInfoNum draw infos, so the
    /// destination arrays must be at least that long. The title bytes are block-copied using the
    /// source length.
    /// </summary>
    static void _CopyLotteryInfo(ref LotteryInfo dest, ref LotteryInfo src)
    {
        dest.bType = src.bType;
        dest.bIsOpen = src.bIsOpen;
        dest.bDisplayAwardNum = src.bDisplayAwardNum;
        for (int i = 0; i < src.bDisplayAwardNum; i++)
        {
            _CopyAwardInfo(ref dest.astDisplayAwardInfo[i], ref src.astDisplayAwardInfo[i]);
        }

        dest.bDrawInfoNum = src.bDrawInfoNum;
        for (int i = 0; i < src.bDrawInfoNum; i++)
        {
            LotteryDrawInfo destDrwInfo = dest.astDrawInfo[i];
            LotteryDrawInfo srcDrwInfo = src.astDrawInfo[i];

            destDrwInfo.bDrawNum = srcDrwInfo.bDrawNum;
            destDrwInfo.dwConsumeTrophy = srcDrwInfo.dwConsumeTrophy;
            destDrwInfo.dwConsumeGold = srcDrwInfo.dwConsumeGold;
            destDrwInfo.dwConsumeLuckPoint = srcDrwInfo.dwConsumeLuckPoint;
        }

        Buffer.BlockCopy(src.szTitle, 0, dest.szTitle, 0, src.szTitle.Length);
    }

    /// <summary>
    /// Copies the header fields and then the first bLotteryInfoNum lottery entries, one by one.
    /// </summary>
    static void _CopyLotteryInfoPara(ref CSResGetLotteryInfoPara dest, ref CSResGetLotteryInfoPara src)
    {
       
        dest.dwCurVersion = src.dwCurVersion;
        dest.bIsOpen = src.bIsOpen;
        dest.bNeedUpdate = src.bNeedUpdate;

        dest.bLotteryInfoNum = src.bLotteryInfoNum;
        for (int i = 0; i < src.bLotteryInfoNum; i++)
        {
            _CopyLotteryInfo(ref dest.astLotteryInfo[i], ref src.astLotteryInfo[i]);
        }
    }
    #endregion
    /// <summary>
    /// Ignored while the latch is closed. Sends the costs from drawInfo, discounted only when the
    /// player has a VIP level and the last info response enabled the VIP discount.
    /// </summary>
    public static void RequestDrawLottery(byte bDrawType, LotteryDrawInfo drawInfo)
    {
        if(CanDrawLottery.Value)
        {
            CanDrawLottery.Value = false;
            CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_REQ_DRAW_LOTTERY);
            CSReqDrawLotteryPara para = msg.stMsgPara.stReqDrawLotteryPara;

            para.dwVersion = m_LotteryVer;
            para.bType = bDrawType;
            para.stDrawInfo.bDrawNum = drawInfo.bDrawNum;

            para.bVipLevel = (byte)ssVipData.m_VipLevel;
            if (ssVipData.m_VipLevel > 0 && m_IsVipDisCount)
            {
                // m_VipDiscount is per mille: a cost of 200 with a discount of 800 gives
                // 200*800/1000 = 160, and the uint cast truncates any fraction.
                para.stDrawInfo.dwConsumeTrophy = (uint)((float)drawInfo.dwConsumeTrophy * ssVipData.m_VipDiscount / 1000);
                para.stDrawInfo.dwConsumeGold = (uint)((float)drawInfo.dwConsumeGold * ssVipData.m_VipDiscount / 1000);
            }
            else
            {
                para.stDrawInfo.dwConsumeTrophy = drawInfo.dwConsumeTrophy;
                para.stDrawInfo.dwConsumeGold = drawInfo.dwConsumeGold;
            }
            // Luck points are never discounted in this flow.
            para.stDrawInfo.dwConsumeLuckPoint = drawInfo.dwConsumeLuckPoint;
            Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResponseDrawLottery));

            MenuLoading.Create(string.Empty);
        }
    }
    
    public static void ResponseDrawLottery(CSMsgResult result, CSMsg msg)
    {
        // Reopened before the result is checked, so network failures and server errors also allow
        // another draw.
        CanDrawLottery.Value = true;
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Succeeded)
        {
            CSResDrawLotteryPara para = msg.stMsgPara.stResDrawLotteryPara;

            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // Each menu that is open gets the same result.
                if (MenuComponent<MenuLottery>.HasInstance)
                {
                    MenuComponent<MenuLottery>.Instance.ShowResAwardItems(para);
                }
				if (MenuComponent<MenuBuyVIPMod>.HasInstance)
				{
					MenuComponent<MenuBuyVIPMod>.Instance.ShowResAwardItems(para);
				}
                // Each awarded entry is handed to mail data one at a time.
                for (int i = 0; i < para.bAwardNum; ++i)
                {
                    AwardInfo award = para.astAwardInfo[i];
                    ssMailData.AddAwardToMe(award);
                }

                m_FreeJewelLotteryTime = para.dwFreeJewelLotteryLeftTime;

                // Gold and luck points are always overwritten from the reply; trophies are
                // overwritten only when the draw spent some.
                ssPlayerInfo.Gold = (int)para.dwCurGold;
                if (para.dwConsumeTrophy > 0)
                {
                    ssPlayerInfo.Trophy = (int)para.dwCurTrophy;
                }
                ssPlayerInfo.Point = (int)para.dwCurLuckPoint;
                MenuComponent<MenuTopNav>.Refresh();
            }
            else if (para.stResultInfo.wID == (int)SC_ERROR_CODE.SQR_NOT_NOBLEVIP)
            {
                // The server reports the player is not a noble VIP, so the local level and end
                // time are cleared; later requests then send VIP level 0.
                ssVipData.m_VipLevel = 0;
                ssVipData.m_VipEndTime = 0;
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            }
			else if(para.stResultInfo.wID == (int)SC_ERROR_CODE.ERR_LOTTERY_STALE)
			{
                if (MenuComponent<MenuLottery>.HasInstance)
                {
                    // The Yes/No popup targets the open menu's GameObject with the "OkUpdate"
                    // message name; if both menus are open, each gets its own popup.
                    MenuPopUp.Create(MenuPopUp.eStyle.YesNo, MenuComponent<MenuLottery>.Instance.gameObject, "OkUpdate", string.Empty, "您的抽奖信息已过期，点击确定重新拉取");
                }

                if (MenuComponent<MenuBuyVIPMod>.HasInstance)
				{
					MenuPopUp.Create(MenuPopUp.eStyle.YesNo, MenuComponent<MenuBuyVIPMod>.Instance.gameObject, "OkUpdate", string.Empty, "您的抽奖信息已过期，点击确定重新拉取");
				}
			}
			else if (para.stResultInfo.wID == (int)SC_ERROR_CODE.ERR_WG_PAY_LOGIN_EXPIRY)
			{
				// An expired pay login shows a popup aimed at the game object with the
				// "RefreshToken" message.
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssGame.Instance.gameObject, "RefreshToken"
                    , null, Localization.instance.Get("WGPayLoginExpiry"));
			}
			else if(para.stResultInfo.wID == (int)SC_ERROR_CODE.ERR_GEM_BAG_NOT_ENOUGH_CAP)
			{
				// A full gem bag hands the formatted tip for the error ID to the gem manager's
				// bag-extension prompt.
				GemsDataManager.Instance.ExtendGemsBag(ssPlayerProfile.Instance.GetTipFormat(para.stResultInfo.wID));
			}
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
		    }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    /// <summary>
    /// Scans the jewel entries in a straight line; if several share the type, the last match wins.
    /// Returns null when nothing is cached or nothing matches.
    /// </summary>
    public static LotteryInfo GetLotteryInfo(ENMLottery_Type type)
    {
        LotteryInfo info = null;
        if (m_ValidLotteryInfoPara == null)
        {
            return info;
        }
        for (int i = 0; i < m_ValidLotteryInfoPara.bJewelLotteryInfoNum; ++i)
        {
            if (m_ValidLotteryInfoPara.astJewelLotteryInfo[i].bType == (byte)type)
            {
                info = m_ValidLotteryInfoPara.astJewelLotteryInfo[i];
            }
        }
        return info;
    }

    /// <summary>
    /// Same scan as GetLotteryInfo, but returns the first draw info of the last matching jewel
    /// entry.
    /// </summary>
    public static LotteryDrawInfo GetLotteryDrawInfo(ENMLottery_Type type)
    {
        LotteryDrawInfo info = null;
        if (m_ValidLotteryInfoPara != null)
        {
            for (int i = 0; i < m_ValidLotteryInfoPara.bJewelLotteryInfoNum; ++i)
            {
                if (m_ValidLotteryInfoPara.astJewelLotteryInfo[i].bType == (byte)type)
                {
                    info = m_ValidLotteryInfoPara.astJewelLotteryInfo[i].astDrawInfo[0];
                }
            }
        }
        return info;
    }

    /// <summary>
    /// Scans the drift entries instead of the jewel entries; the last match wins, and the result is
    /// null when nothing is cached.
    /// </summary>
    public static LotteryInfo GetDwLotteryInfo(ENMLottery_Type type)
    {
        LotteryInfo info = null;
        if (m_ValidLotteryInfoPara == null)
        {
            return info;
        }
        for (int i = 0; i < m_ValidLotteryInfoPara.bDriftLotteryInfoNum; ++i)
        {
            if (m_ValidLotteryInfoPara.astDriftLotteryInfo[i].bType == (byte)type)
            {
                info = m_ValidLotteryInfoPara.astDriftLotteryInfo[i];
            }
        }
        return info;
    }
    #region new gem lottery
    /// <summary>
    /// Nothing is sent while the latch is closed or when no draw info exists for the type. In that
    /// case the latch stays open. This always asks for a single draw, and each cost goes through
    /// the noble-VIP discount.
    /// </summary>
    public static void RequestGemLottery(ENMLottery_Type type)
    {
        if (CanDrawLottery.Value)
        {
            LotteryDrawInfo drawInfo = GetLotteryDrawInfo(type);
            if(drawInfo != null)
            {
                CanDrawLottery.Value = false;
                CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_REQ_DRAW_LOTTERY);
                CSReqDrawLotteryPara para = msg.stMsgPara.stReqDrawLotteryPara;

                para.dwVersion = m_LotteryVer;
                para.bType = (byte)type;
                para.stDrawInfo.bDrawNum = 1;

                para.bVipLevel = (byte)ssVipData.m_VipLevel;
                para.stDrawInfo.dwConsumeTrophy = ssVipData.GetNobleVIPDiscountCost(drawInfo.dwConsumeTrophy);
                para.stDrawInfo.dwConsumeGold = ssVipData.GetNobleVIPDiscountCost(drawInfo.dwConsumeGold);
                para.stDrawInfo.dwConsumeLuckPoint = ssVipData.GetNobleVIPDiscountCost(drawInfo.dwConsumeLuckPoint);
                

                // Only jewel draws can be free, once server time passes m_FreeJewelLotteryTime.
                // For example, time 1000 against 900 sends 1, and every other type sends 0.
                if ((int)ssUtil.GetCurrentServerTime() > m_FreeJewelLotteryTime && type == ENMLottery_Type.ELT_JEWEL)
                {
                    para.bIsFreeJewelLottery = 1;
                }
                else
                {
                    para.bIsFreeJewelLottery = 0;
                }

                Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResponseGemLottery));

                MenuLoading.Create(string.Empty);
            }
        }
    }

    public static void ResponseGemLottery(CSMsgResult result, CSMsg msg)
    {
        CanDrawLottery.Value = true;
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Succeeded)
        {
            CSResDrawLotteryPara para = msg.stMsgPara.stResDrawLotteryPara;

            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (MenuComponent<MenuGemLottery>.HasInstance)
                {
                    // Exactly one award shows the single result; any other count, including zero,
                    // shows the ten-draw view.
                    if (para.bAwardNum == 1)
                    {
                        MenuComponent<MenuGemLottery>.Instance.ShowResultOne(para);
                    }
                    else
                    {
                        MenuComponent<MenuGemLottery>.Instance.ShowResultTen(para);
                    }
                }

                // Only the first extra item is added, and only when the reply carries extra info.
                if (para.bHasExtraLotteryInfo == 1)
                {
                    if (para.stExtraJewelLotteryInfo.bExtraItemNum > 0)
                    {
                        ssMailData.AddThing(para.stExtraJewelLotteryInfo.astExtraItem[0].stContent.stItemValue);
                    }
                }

                GemsDataManager.Instance.InitResourceData();
                
                // The cache is non-null here because RequestGemLottery only sends after finding
                // draw info in it, and nothing resets it to null.
                m_ValidLotteryInfoPara.bNeedBoostNum = para.bNeedBoostNum;
                m_FreeJewelLotteryTime = para.dwFreeJewelLotteryLeftTime;

                // Gold and luck points are always overwritten from the reply; trophies are
                // overwritten only when some were spent.
                ssPlayerInfo.Gold = (int)para.dwCurGold;
                if (para.dwConsumeTrophy > 0)
                {
                    ssPlayerInfo.Trophy = (int)para.dwCurTrophy;
                }
                ssPlayerInfo.Point = (int)para.dwCurLuckPoint;
                MenuComponent<MenuTopNav>.Refresh();
            }
			else if (para.stResultInfo.wID == (int)SC_ERROR_CODE.SQR_NOT_NOBLEVIP)
			{
				ssVipData.m_VipLevel = 0;
				ssVipData.m_VipEndTime = 0;
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
			}
            else if (para.stResultInfo.wID == (int)SC_ERROR_CODE.ERR_LOTTERY_STALE)
            {
                if (MenuComponent<MenuGemLottery>.HasInstance)
                {
                    // The Yes callback, RefreshStaleLotteryInfo, refetches the table using the
                    // current version.
                    MenuPopUp.Create(MenuPopUp.eStyle.YesNo, RefreshStaleLotteryInfo, null, "您的抽奖信息已过期，点击确定重新拉取");
                }
            }
            else if (para.stResultInfo.wID == (int)SC_ERROR_CODE.ERR_WG_PAY_LOGIN_EXPIRY)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssGame.Instance.gameObject, "RefreshToken"
                    , null, Localization.instance.Get("WGPayLoginExpiry"));
            }
			else if(para.stResultInfo.wID == (int)SC_ERROR_CODE.ERR_GEM_BAG_NOT_ENOUGH_CAP)
			{
				GemsDataManager.Instance.ExtendGemsBag(ssPlayerProfile.Instance.GetTipFormat(para.stResultInfo.wID));
				// Both this error and the generic error path put the gem menu back to its Normal
				// state and refresh it.
				MenuComponent<MenuGemLottery>.Instance.m_State = MenuGemLottery.State.Normal;
				MenuComponent<MenuGemLottery>.Refresh();
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
				MenuComponent<MenuGemLottery>.Instance.m_State = MenuGemLottery.State.Normal;
				MenuComponent<MenuGemLottery>.Refresh();
			}
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
    #endregion

    #region new dw lottery
    /// <summary>
    /// A pending drift-world draw, captured by RequestDwLottery and used by RealDwLottery. It holds
    /// the chosen type, the amounts actually charged in each currency, the currency mode and the
    /// table entry.
    /// </summary>
    class DwLotteryParams
    {
        public ENMLottery_Type type;
        public int realSilverCoin;
        public int realRedDiamond;
        public int realTrophy;
        public ENM_LOTTERY_CONSUMEVALUE consumeValue;
        public LotteryInfo lotteryInfo;
    }
    /// <summary>
    /// Only one pending draw exists at a time: a new request overwrites it, and confirming or
    /// cancelling clears it.
    /// </summary>
    static DwLotteryParams dwLP;

    /// <summary>
    /// Returns true once the draw is payable and dwLP is stored, even if a full-bag popup then
    /// stops it. Returns false for an out-of-range type, an unsupported currency mode, a missing
    /// table entry or too little money.
    /// </summary>
    public static bool RequestDwLottery(ENMLottery_Type type, ENM_LOTTERY_CONSUMEVALUE consumeValue)
    {
        // The range check relies on the enum order running from ELD_DW_ADV_WHEEL to ELD_DW_RD_EXP.
        if (type >= ENMLottery_Type.ELD_DW_ADV_WHEEL && type <= ENMLottery_Type.ELD_DW_RD_EXP)
        {
            if (consumeValue == ENM_LOTTERY_CONSUMEVALUE.TLT_SILVER || consumeValue == ENM_LOTTERY_CONSUMEVALUE.TLT_RDTROPHY || consumeValue == ENM_LOTTERY_CONSUMEVALUE.TLT_TROPHY)
            {
                LotteryInfo lotteryInfo = GetDwLotteryInfo(type);
                if (lotteryInfo != null)
                {
                    LotteryDrawInfo drawInfo = lotteryInfo.stLotteryDrawInfo;
                    // dwDiscount is per mille: 1000 silver at a discount of 850 gives
                    // FloorToInt(1000*850*0.001) = 850.
                    int silverCoin = Mathf.FloorToInt(drawInfo.dwConsumeSilver * lotteryInfo.dwDiscount * 0.001f);
                    int redDiamond = Mathf.FloorToInt(drawInfo.dwConsumeRedDiamond * lotteryInfo.dwDiscount * 0.001f);
                    int realSilverCoin = 0;
                    int realRedDiamond = 0;
                    int realTrophy = 0;
                    string conformMsg = string.Empty;
                    bool canPay = false;
                    if (consumeValue == ENM_LOTTERY_CONSUMEVALUE.TLT_SILVER)
                    {
                        // The ADV types are priced in silver and need the full discounted amount
                        // on hand; the other types in range are priced in red diamonds.
                        if (type == ENMLottery_Type.ELD_DW_ADV_WHEEL || type == ENMLottery_Type.ELD_DW_ADV_EXP)
                        {
                            if (ssPlayerInfo.dwSilverCoin >= silverCoin)
                            {
                                canPay = true;
                                realSilverCoin = silverCoin;
                            }
                        }
                        else
                        {
                            // The red-diamond price is split between red trophy and trophy. All
                            // three listed outcomes count as payable, and the mixed and
                            // trophy-only ones also build a confirmation text that shows the split
                            // amounts.
                            ssItemData.RedTrophyPay pay = ssItemData.dwNumRedTrophyAndTrophy(redDiamond, out realRedDiamond, out realTrophy);
                            canPay = pay == ssItemData.RedTrophyPay.EnoughRedTrophy
                                    || pay == ssItemData.RedTrophyPay.RedTrophyAndTrophy
                                    || pay == ssItemData.RedTrophyPay.AllTrophy;

                            if (pay == ssItemData.RedTrophyPay.RedTrophyAndTrophy)
                            {
                                conformMsg = Localization.instance.Get("dwBuyThingByRedTrophyandTrophy");
                                conformMsg = string.Format(conformMsg, realRedDiamond, realTrophy);
                            }
                            else if (pay == ssItemData.RedTrophyPay.AllTrophy)
                            {
                                conformMsg = Localization.instance.Get("dwBuyThingByAllTrophy");
                                conformMsg = string.Format(conformMsg, realTrophy);
                            }
                        }
                    }
                    else
                    {
                        // The trophy-based modes skip the balance check here and leave every
                        // charged amount at 0.
                        canPay = true;
                    }

                    if (canPay)
                    {
                        dwLP = new DwLotteryParams();
                        dwLP.type = type;
                        dwLP.realSilverCoin = realSilverCoin;
                        dwLP.realRedDiamond = realRedDiamond;
                        dwLP.realTrophy = realTrophy;
                        dwLP.consumeValue = consumeValue;
                        dwLP.lotteryInfo = lotteryInfo;

                        // A full item bag or a full garage blocks the draw with a Done popup whose
                        // callback clears dwLP. Otherwise a non-empty confirmation text needs OK
                        // first, and an empty one sends at once.
                        if (ssBagCapacityMgr.IsDriftWorldItemBagFull())
                        {
                            MenuPopUp.Create(MenuPopUp.eStyle.Done, CancelDwLottery, null, Localization.instance.Get("dwLotteryBagFull"));
                        }
                        else if (ssBagCapacityMgr.IsDriftCarBagFull())
                        {
                            MenuPopUp.Create(MenuPopUp.eStyle.Done, CancelDwLottery, null, Localization.instance.Get("dwLotteryGarageFull"));
                        }
                        else if (conformMsg != string.Empty)
                        {
                            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, RealDwLottery, CancelDwLottery, conformMsg);
                        }
                        else
                        {
                            RealDwLottery();
                        }
                        return true;
                    }
                }

            }
        }
        return false;
    }

    /// <summary>
    /// Sends the pending draw and clears dwLP on both paths, so a second confirm only clears the
    /// menu lock. It locks the drift menu and remembers the table entry until ResponseDwLottery.
    /// </summary>
    static void RealDwLottery()
    {
        if (dwLP != null)
        {
            CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_REQ_DRAW_LOTTERY);
            CSReqDrawLotteryPara para = msg.stMsgPara.stReqDrawLotteryPara;

            para.dwVersion = m_LotteryVer;
            para.bType = (byte)dwLP.type;
            para.bVipLevel = (byte)ssVipData.m_VipLevel;
            para.stDrawInfo.bDrawNum = 1;// 想策划要求
            para.stDrawInfo.dwConsumeSilver = (uint)dwLP.realSilverCoin;
            para.stDrawInfo.dwConsumeRedDiamond = (uint)dwLP.realRedDiamond;
            para.stDrawInfo.dwConsumeTrophy = (uint)dwLP.realTrophy;
            // In this flow the free-jewel field carries the currency mode as a byte.
            para.bIsFreeJewelLottery = (byte)dwLP.consumeValue;

            // in case of that user use this to by bag&car capacity;
            para.dwClientTotalRedDiamond = (uint)ssPlayerInfo.dwRedTrophy;

            dwMenuLottery.LastLotteryInfo = dwLP.lotteryInfo;
            dwMenuLottery.isLockLottery = true;
            Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResponseDwLottery));

            // This localized loading overlay is released at the start of ResponseDwLottery.
            MenuLoading.Create(Localization.instance.Get("dwLotteryBuying"));
        }
        else
        {
            dwMenuLottery.isLockLottery = false;
        }
        dwLP = null;
    }

    static void CancelDwLottery()
    {
        dwLP = null;
    }

    /// <summary>
    /// Yes callback for the stale-table popups; it refetches with the current version.
    /// </summary>
    static void RefreshStaleLotteryInfo()
    {
        RequestGetLotteryInfo(m_LotteryVer);
    }

    /// <summary>
    /// Never touches CanDrawLottery. It clears LastLotteryInfo at the end of every path, and
    /// releases isLockLottery on each failure path and on success when the menu is closed.
    /// </summary>
    public static void ResponseDwLottery(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Succeeded)
        {
            CSResDrawLotteryPara para = msg.stMsgPara.stResDrawLotteryPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // reset left time
                dwMenuLottery.SetFreeSilverCoinNum(para.bTodayFreeLotteryLeft);
                uint scfreeTime = para.dwFreeSilverLotteryLeftTime;
                // The free silver timer is zeroed once no free draws remain today, the same rule
                // InitLotteryInfo applies.
                if (para.bTodayFreeLotteryLeft <= 0)
                {
                    scfreeTime = 0;
                }
                dwMenuLottery.CacheFreeLeftTime(scfreeTime, para.dwFreeTrophyLotteryLeftTime);


                if (MenuComponent<dwMenuLottery>.HasInstance)
                {
                    // The widget is rebuilt before the result is shown, and only the first
                    // activity extra item, if any, goes to the result view.
                    MenuComponent<dwMenuLottery>.Instance.RebuildWidget();

                    // show item
                    AwardInfo extraItem = null;
                    if (para.stExtraJewelLotteryInfo.bActivityExtraItemNum > 0)
                    {
                        extraItem = para.stExtraJewelLotteryInfo.astActivityExtraItem[0];
                    }
                    MenuComponent<dwMenuLottery>.Instance.ShowResult(para.bAwardNum, para.astAwardInfo, extraItem, para.wDriftCtrAward);
                }
                else
                {
                    dwMenuLottery.isLockLottery = false;
                }

                // add award to my mail
                ssMailData.AddAwardsToMe(para.bAwardNum, para.astAwardInfo);

                // Extra awards and activity-extra awards are added to mail as well, in that order.
                if (para.bHasExtraLotteryInfo > 0)
                {
                    ssMailData.AddAwardsToMe(para.stExtraJewelLotteryInfo.bExtraItemNum, para.stExtraJewelLotteryInfo.astExtraItem);
                    ssMailData.AddAwardsToMe(para.stExtraJewelLotteryInfo.bActivityExtraItemNum, para.stExtraJewelLotteryInfo.astActivityExtraItem);
                }

                // Each balance is overwritten only when the draw spent that currency.
                if (para.dwConsumeSilver > 0)
                {
                    ssPlayerInfo.dwSilverCoin = (int)para.dwCurSilver;
                }
                if (para.dwConsumeRedDiamond > 0)
                {
                    ssPlayerInfo.dwRedTrophy = (int)para.dwCurRedDiamond;
                }
                if (para.dwConsumeTrophy > 0)
                {
                    ssPlayerInfo.Trophy = (int)para.dwCurTrophy;
                }

                MenuComponent<dwMenuTopNav>.Refresh();
            }
            else if (para.stResultInfo.wID == (int)SC_ERROR_CODE.ERR_LOTTERY_STALE)
            {
                if (MenuComponent<dwMenuLottery>.HasInstance)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.YesNo, RefreshStaleLotteryInfo, null, "您的抽奖信息已过期，点击确定重新拉取");
                }
                dwMenuLottery.isLockLottery = false;
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
                dwMenuLottery.isLockLottery = false;
            }
        }
        else
        {
            dwMenuLottery.isLockLottery = false;
            Network.Instance.DefaultErrorHandler(true);
        }
        dwMenuLottery.LastLotteryInfo = null;
    }
    #endregion
}
