/*
 * Caches the server's gift package configuration and runs the purchase flow for one gift at a
 * time. ReqGetGiftPackageCfg sends the stored version, and its callback rebuilds
 * m_GiftPackageCfgList keyed by gift ID. Every lookup goes through GetGiftPackageCfg, so an
 * unknown gift reads as not buyable, priced at zero or not visible. A purchase runs ConfirmBuyGift
 * (records m_BuyGiftPackageID and opens a popup), then BuyGift and ReqBuyGiftPackage (which read
 * that ID), then ResBuyGiftPackage (applies awards, balances and purchase counts). All state is
 * static, and Clear resets it.
 */
using System.IO;
using System.Collections.Generic;

using UnityEngine;
using SSRes;
using Protocol;


public class ssGiftPackageCfg
{
    /// <summary>
    /// Config version sent with each config request and each purchase. It is 0 after Clear and
    /// after a quota-used-out or not-visible purchase error.
    /// </summary>
    public static uint m_dwVersion = 0;
    /// <summary>
    /// Gift configs keyed by dwGiftID. Each successful update response replaces the whole
    /// dictionary.
    /// </summary>
    public static Dictionary<uint, STOneGiftPackageCfg> m_GiftPackageCfgList = new Dictionary<uint, STOneGiftPackageCfg>(); 
    /// <summary>
    /// Set true only by a successful response that carried an update. Only Clear sets it back to
    /// false.
    /// </summary>
    public static bool m_bConfigReady = false;
    /// <summary>
    /// Per-gift purchase counts (dwTotalNum, dwDailyNum), compared with the config limits by
    /// IsLimitNumUsedOut. AddLimitNumItem fills it from outside, and UpdateLimitNumItem raises it
    /// after each successful purchase.
    /// </summary>
    public static Dictionary<uint, GiftInfo> m_LimitGiftInfoList = new Dictionary<uint, GiftInfo>();
    /// <summary>
    /// Gift being bought. ConfirmBuyGift sets it, and BuyGift, ReqBuyGiftPackage and IsBestItem
    /// read it later, so it must be set before the confirm popup calls back.
    /// </summary>
    public static uint m_BuyGiftPackageID = 0;
    
    /// <summary>
    /// Last successful purchase response. It is replaced on each success and left unchanged by
    /// failures.
    /// </summary>
    public static CSResBuyGiftPackagePara m_BuyResult = null;
   

    /// <summary>
    /// Resets every cached value, so the next config request sends version 0.
    /// </summary>
    public static void Clear()
    {
        m_dwVersion = 0;
        m_GiftPackageCfgList.Clear();
        m_bConfigReady = false;
        m_LimitGiftInfoList.Clear();
        m_BuyGiftPackageID = 0;
        m_BuyResult = null;
    }
    /// <summary>
    /// Requests only the gift package part of the global config by setting the
    /// ENMGETCFGFLAG_GIFT_PACKAGE bit in ullFlag; for example, an enum value of 3 gives a flag of
    /// 8. The loading overlay opened below is released by the response callback.
    /// </summary>
    public static void ReqGetGiftPackageCfg()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_GET_GLOBAL_CFG_REQ);

        CSReqGetGlobalCfgPara para = msg.stMsgPara.stCSReqGetGlobalCfgPara;
        para.ullFlag = (ulong)(1<<(int)ENMGETCFGFLAG.ENMGETCFGFLAG_GIFT_PACKAGE);
        para.dwVersionGiftPackage = m_dwVersion;

        Network.Instance.SendCSMsg(ref msg, ResGetGiftPackageCfg);
        MenuLoading.Create(string.Empty);

    }
    /// <summary>
    /// Releases the loading overlay first, so it closes on every outcome.
    /// </summary>
    private static void ResGetGiftPackageCfg(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.None)
        {
            CSResGetGlobalCfgPara para = msg.stMsgPara.stCSResGetGlobalCfgPara;

            // The list is rebuilt only when the request succeeded and bNeedUpdateGiftPackageInfo
            // is 1. Any other outcome, including a success whose flag is not 1, shows the failure
            // popup, whose button calls ReqGetGiftPackageCfg again.
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo) && para.bNeedUpdateGiftPackageInfo == 1)
            {
                m_bConfigReady = true;
                m_dwVersion = para.stGiftPackageInfo.dwVersion;
                // Clearing before the loop drops gifts that are absent from the new list.
                // Dictionary.Add throws if the response repeats a dwGiftID.
                m_GiftPackageCfgList.Clear();

                // Only the first bGiftPackageNum array entries are read.
                for (int i = 0; i < (int)para.stGiftPackageInfo.bGiftPackageNum; i++)
                {
                    m_GiftPackageCfgList.Add(para.stGiftPackageInfo.astGiftPackageCfgArray[i].dwGiftID, para.stGiftPackageInfo.astGiftPackageCfgArray[i]);
                }

                // Refreshes the VIP shop menu only when it is open.
                if (MenuComponent<MenuBuyVIPMod>.HasInstance)
                {
                    MenuComponent<MenuBuyVIPMod>.Refresh();
                }

            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ReqGetGiftPackageCfg, null, Localization.instance.Get("ReqGetGiftPackageCfgFail"));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, ReqGetGiftPackageCfg, null, Localization.instance.Get("ReqGetGiftPackageCfgFail"));
        }
    }

    //检查是否可以购买
    private static bool CanGiftBuy(uint giftPackageID)
    {
        // Returns false for an unknown gift, or when an item award matches one of three ownership
        // checks: an owned racer, an owned car for which CarNeedRepace returns false, or an owned
        // non-car vehicle in m_VehicleList. Otherwise it returns true. Other award types, and
        // items with no Thing record, never block.
        STOneGiftPackageCfg giftPackageCfg = GetGiftPackageCfg(giftPackageID);
        if (giftPackageCfg != null)
        {
            for (uint i = 0; i < (uint)giftPackageCfg.stGiftInfo.bItemNum; i++)
            {
                AwardInfo awardInfo = giftPackageCfg.stGiftInfo.astItemArray[i];

                // Only ENMAWARDTYPE_ITEM awards are checked, and null entries are skipped.
                if (awardInfo != null && awardInfo.bContentType == (byte)AWARDTYPE.ENMAWARDTYPE_ITEM)
                {
                    uint itemID = awardInfo.stContent.stItemValue.dwItemID;
                    SSRes.Thing thingInfo = ssPlayerProfile.Instance.GetThing(itemID);
                    
                    if (thingInfo != null)
                    {
                        THINGTYPE thingType = (THINGTYPE)thingInfo.chType;

                        if (thingType == THINGTYPE.ENMTHINGTYPE_RACER && ssPlayerInfo.Instance.QueryRacerInfo(itemID) != null)
                        {
                            //如果是角色 且有存在 
                            return false;
                        }
                        else if (thingType == THINGTYPE.ENMTHINGTYPE_VEHICLE)
                        {
                            //是载具 
                            //判断是否存在该 载具
                            uint vehicleID = ssVehicleInfo.GetActualVehicleID(awardInfo.stContent.stItemValue);
                            SSRes.VehicleParam vehicleParm = null;

                            // The lookup uses the ID mapped by GetActualVehicleID, which can
                            // differ from itemID. A vehicle missing from m_VehicleData never
                            // blocks the purchase.
                            if(ssGame.Instance.m_PlayerProfile.m_VehicleData.TryGetValue(vehicleID, out vehicleParm))
                            {
                                VEHICLE_TYPE vehicleType = (VEHICLE_TYPE)vehicleParm.bVehicleType;

                                if (vehicleType == VEHICLE_TYPE.VEHICLE_TYPE_CAR)
                                { 
                                    //如果是赛车 判断改造等级
                                    ssVehicleInfo vehicleInfo = ssVehicleData.QueryVehicleInfo(vehicleID, true);

                                    // Passes the owned car's refit level and the award's
                                    // iExtraPara2, cast to a byte. A null vehicleInfo does not
                                    // block; a false result from CarNeedRepace does.
                                    if (vehicleInfo != null && (ssMailData.CarNeedRepace(vehicleInfo.ID, vehicleID, vehicleInfo.bRefitLevel, (byte)awardInfo.stContent.stItemValue.iExtraPara2) == false))
                                    {
                                        return false;
                                    }
                                }
                                else if (ssVehicleData.m_VehicleList.ContainsKey(vehicleID))
                                {
                                    //部品
                                    return false;
                                }
                            }                       
                        }                        
                    }
                }
            }
            return true;
        }
        return false;
    }

    public static void ConfirmBuyGift(uint giftPackageID)
    {
        // The ID is stored before any popup opens, because the popup callbacks read
        // m_BuyGiftPackageID instead of taking a parameter.
        m_BuyGiftPackageID = giftPackageID;

        if (!CanGiftBuy(giftPackageID))
        { 
            // When CanGiftBuy fails, this popup's OK still calls BuyGift, so the player can
            // confirm the purchase anyway.
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,BuyGift,null,Localization.instance.Get("CannotBuyGift"));
            return;
        }
        uint originalPrice = 0;
        float discountPrice = 0;
        GiftPayType payType = GiftPayType.GiftPayType_Invalid;
        float fDiscount = 1f;

        // Only payType and discountPrice are used here. The popup shows the discounted price with
        // "F0", so 49.6 appears as "50".
        GetGiftCost(m_BuyGiftPackageID, out originalPrice, out discountPrice, out payType, out fDiscount);

        // With GiftPayType_Invalid no branch matches, no popup opens and nothing more happens.
        if (payType == GiftPayType.GiftPayType_Gold)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyGift, null, string.Format(Localization.instance.Get("BuyGift_PayGold"), discountPrice.ToString("F0")));
        }
        else if (payType == GiftPayType.GiftPayType_Trophy)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyGift, null, string.Format(Localization.instance.Get("BuyGift_PayTrophy"), discountPrice.ToString("F0")));
        }
        else if (payType == GiftPayType.GiftPayType_LuckyPoint)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyGift, null, string.Format(Localization.instance.Get("BuyGift_PayLuckyPoint"), discountPrice.ToString("F0")));
        }

    }
        
    /// <summary>
    /// Recomputes the cost when the player confirms rather than reusing the popup's numbers, so a
    /// limited discount that has expired meanwhile no longer applies.
    /// </summary>
    private static void BuyGift()
    {
        uint originalPrice = 0;
        float discountPrice = 0;
        GiftPayType payType = GiftPayType.GiftPayType_Invalid;
        float fDiscount = 1f;
        
        GetGiftCost(m_BuyGiftPackageID, out originalPrice, out discountPrice, out payType, out fDiscount);

        // && binds tighter than ||, so each pay type is paired with its own balance check. The
        // (int) cast drops the fraction, so 49.6 is checked as 49. If no pair holds, no request is
        // sent.
        if (payType == GiftPayType.GiftPayType_Gold && ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_GOLD, (int)discountPrice)
            || payType == GiftPayType.GiftPayType_Trophy && ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_TROPHY, (int)discountPrice)
            || payType == GiftPayType.GiftPayType_LuckyPoint && ssItemData.CanAffordPointCost((int)discountPrice))
        {
            ReqBuyGiftPackage(originalPrice, discountPrice, payType);
        }            

    }

    /// <summary>
    /// Currency of a gift as chosen by GetGiftCost. Invalid means no price field is above zero.
    /// </summary>
    public enum GiftPayType
    {
        GiftPayType_Invalid,
        GiftPayType_Gold,
        GiftPayType_Trophy,
        GiftPayType_LuckyPoint
    }

    /// <summary>The gift's control type (stControlInfo.bType), as the protocol's ENMCONTROLTYPE.</summary>
    public enum GiftLimitType
    {
        GIFT_LIMIT_DAILY_NUM = (int)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_DAILY,
        GIFT_LIMIT_TIME = (int)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_TIME,
        GIFT_LIMIT_TOTAL_NUM = (int)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_TOTAL,
        GIFT_LIMIT_SECONDS = (int)ENMCONTROLTYPE.ENMCONTROLTYPE_SECKILL,
    }

    /// <summary>
    /// A buy flag's type (STBuyFlagInfo.bType), in the order of the GiftBuyFlagInfo members it
    /// selects: bDiscount, stLimitDiscount, stRetAwardInfo.
    /// </summary>
    public enum GiftBuyFlagType
    {
        GIFT_BUYFLAG_DISCOUNT = 0,
        GIFT_BUYFLAG_LIMIT_DISCOUNT = 1,
        GIFT_BUYFLAG_RETURNSAWARD = 2,
    }

    public static void ReqBuyGiftPackage(uint originalPrice, float discountPrice, GiftPayType payType)
    {
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_BUY_GIFT_PACKAGE_REQ);

        CSReqBuyGiftPackagePara para = msg.stMsgPara.stReqBuyGiftPackagePara;

        // All three price fields are zeroed, then only the one for payType is filled. The uint
        // cast truncates discountPrice, so 49.6 is sent as 49.
        para.dwGiftListVersion = m_dwVersion;
        para.dwGiftID = m_BuyGiftPackageID;
        para.dwGoldPrice = 0;
        para.dwThrophyPrice = 0;
        para.dwLuckPointPrice = 0;

        if (payType == GiftPayType.GiftPayType_Gold)
        {
            para.dwGoldPrice = (uint)discountPrice;
        }
        else if (payType == GiftPayType.GiftPayType_Trophy)
        {
            para.dwThrophyPrice = (uint)discountPrice;
        }
        else if (payType == GiftPayType.GiftPayType_LuckyPoint)
        {
            para.dwLuckPointPrice = (uint)discountPrice;
        }

        Network.Instance.SendCSMsg(ref msg, ResBuyGiftPackage);

        MenuLoading.Create(string.Empty);
        
    }
    /// <summary>
    /// Like the config callback, releases the overlay before handling any outcome.
    /// </summary>
    private static void ResBuyGiftPackage(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.None)
        {
            CSResBuyGiftPackagePara para = msg.stMsgPara.stResBuyGiftPackagePara;

            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                m_BuyResult = para;
                STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(para.dwGiftID);

                //检查是否需要更新限量礼包数量
                if (giftCfg != null)
                {
                    // Only total- and daily-limited gifts have their local count raised. The VIP
                    // menu then refreshes if the limit is now reached.
                    if (giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_TOTAL
                        || giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_DAILY)
                    {                        
                        UpdateLimitNumItem(para.dwGiftID);

                        if (IsLimitNumUsedOut(para.dwGiftID) && MenuComponent<MenuBuyVIPMod>.HasInstance)
                        {
                            MenuComponent<MenuBuyVIPMod>.Refresh();
                        }

                        if (IsLimitNumUsedOut(para.dwGiftID) && MenuComponent<MenuBuyVIPMod>.HasInstance)
                        {
                            MenuComponent<MenuBuyVIPMod>.Refresh();
                        }
                    }
                }

                // Awards from the response are added before balances and screens are updated.
                ssMailData.AddAwardsToMe(para.bAwardInfoNum, para.astAwardInfoArray);

                // astMoneyUseInfo is read by index: 0 gold, 1 trophy, 2 lucky point. A balance is
                // overwritten with its remaining value only when that currency was actually spent.
                if (para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwUseValue > 0)
                {
                    ssPlayerInfo.Gold = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwRemainValue;
                }

                if (para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
                {
                    ssPlayerInfo.Trophy = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;
                }

                if (para.stMoneyUseInfoArray.astMoneyUseInfo[2].dwUseValue > 0)
                {
                    ssPlayerInfo.Point = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[2].dwRemainValue;
                }
                
                //显示购买结果界面
                if(MenuComponent<MenuTopNav>.HasInstance)
                {
                    MenuComponent<MenuTopNav>.Refresh();
                }
                // Records the current garage state before switching, so the result screen has a
                // state to return to.
                MenuBuyGiftResult.m_BackTo = ViewGarage.m_CurrentUIState;
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_BUY_GIFT_RESULT);
            }
            else if (para.stResultInfo.wID == 5173)
            {
                // Result 5173 opens the gem bag extension flow with the TipsFormat_5188 text
                // instead of a plain popup.
                GemsDataManager.Instance.ExtendGemsBag(Localization.instance.Get("TipsFormat_5188"));
             
            }
            else if (para.stResultInfo.wID == (ushort)ENMTIPSID.ENMTIPSID_GIFT_PACKAGE_QUOTA_USED_OUT
                || para.stResultInfo.wID == (ushort)ENMTIPSID.ENMTIPSID_GIFT_PACKAGE_NOT_IN_VISIBLE_TIME)
            {
                // Resetting the version to 0 makes the config request sent by this popup's button
                // carry version 0.
                m_dwVersion = 0;
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ReqGetGiftPackageCfg, null, ssUtil.GetTipsString(para.stResultInfo));
            }
            else
            {                
                // Other server errors show the server's tip text, with no retry.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo));
            }
        }
        else
        {
            // A transport failure shows a generic failure popup, with no retry.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("ReqBuyGiftPackageFail"));
        }
    }
    
    /// <summary>
    /// The price comes from the first of gold, trophy or lucky point whose unit price is above 0,
    /// multiplied by bPackageNum, and all applicable discount flags multiply together. Example:
    /// gold price 100, bPackageNum 2, a DISCOUNT flag of 80 and a valid LIMIT_DISCOUNT of 50 give
    /// originalPrice 200, fDiscount 0.4 and discountPrice 80. An unknown gift returns 0, 0, Invalid
    /// and 1.
    /// </summary>
    public static void GetGiftCost(uint giftID, out uint originalPrice, out float discountPrice, out GiftPayType payType, out float fDiscount)
    {
        originalPrice = 0;
        discountPrice = 0;
        payType = GiftPayType.GiftPayType_Invalid;
        fDiscount = 1f;
        STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(giftID);

        if (giftCfg != null)
        {
            //判断使用的是元宝还是 奖牌 还是幸运值
            if (giftCfg.stGiftInfo.dwGoldPrice > 0)
            {
                originalPrice = giftCfg.stGiftInfo.dwGoldPrice * (uint)giftCfg.stGiftInfo.bPackageNum;
                payType = GiftPayType.GiftPayType_Gold;
            }
            else if (giftCfg.stGiftInfo.dwTrophyPrice > 0)
            {
                originalPrice = giftCfg.stGiftInfo.dwTrophyPrice * (uint)giftCfg.stGiftInfo.bPackageNum;
                payType = GiftPayType.GiftPayType_Trophy;
            }
            else if (giftCfg.stGiftInfo.dwLuckPointPrice > 0)
            {
                originalPrice = giftCfg.stGiftInfo.dwLuckPointPrice * (uint)giftCfg.stGiftInfo.bPackageNum;
                payType = GiftPayType.GiftPayType_LuckyPoint;
            }

                        
            // Only the first bBuyFlagNum flags are read. Flags of any other type, such as return
            // awards, leave the price unchanged.
            for (uint i = 0; i < giftCfg.stGiftInfo.bBuyFlagNum; i++)
            {
                STBuyFlagInfo buyFlagInfo = giftCfg.stGiftInfo.astBuyFlagInfo[i];
                if (buyFlagInfo != null)
                {
                    if (buyFlagInfo.bType == (byte)ENMBUYFLAGINFOTYPE.ENMBUYFLAGINFOTYPE_DISCOUNT)
                    {
                        // bDiscount is a percentage, so 80 means paying 80%; a value of 0 brings
                        // the price to 0.
                        fDiscount = (fDiscount * buyFlagInfo.stGiftBuyFlagInfo.bDiscount) / 100f;
                    }
                    else if (buyFlagInfo.bType == (byte)ENMBUYFLAGINFOTYPE.ENMBUYFLAGINFOTYPE_LIMIT_DISCOUNT)
                    {
                        // A limited discount applies only while IsDiscountValidated holds for its
                        // window.
                        if (IsDiscountValidated(buyFlagInfo.stGiftBuyFlagInfo.stLimitDiscount.stLimitTime))
                        {
                            fDiscount = (fDiscount * buyFlagInfo.stGiftBuyFlagInfo.stLimitDiscount.bDiscount) / 100f;
                        }
                    }
                }
            }


            discountPrice = originalPrice * fDiscount;
        }

        
    }

    /// <summary>
    /// Both bounds are exclusive, so at exactly dwBeginDate or dwEndDate the discount is off.
    /// </summary>
    private static bool IsDiscountValidated(STDateAndTime time)
    {
        int currTime = ssUtil.GetCurrentServerTime();
        return currTime > time.dwBeginDate && currTime < time.dwEndDate;
    }

    /// <summary>
    /// Returns null for an unknown ID, and every caller here checks for null.
    /// </summary>
    public static STOneGiftPackageCfg GetGiftPackageCfg(uint giftID)
    {
        if (m_GiftPackageCfgList.ContainsKey(giftID))
        {
            return m_GiftPackageCfgList[giftID];
        }
        return null;
    }
    /// <summary>
    /// 检查礼包是否可以显示
    /// </summary>
    public static bool IsGiftValidated(uint giftID)
    {
        // Time-limited and seckill gifts are visible only strictly inside their window. Total- and
        // daily-limited gifts are always visible here, even when used out. Any other control type,
        // or an unknown gift, returns false.
        int currTime = ssUtil.GetCurrentServerTime();
        STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(giftID);

        if (giftCfg != null)
        {
            if (giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_TIME)
            {
                if (currTime > giftCfg.stControlInfo.stGiftVisibleInfo.stLimitTimeDateAndTime.dwBeginDate &&
                    currTime < giftCfg.stControlInfo.stGiftVisibleInfo.stLimitTimeDateAndTime.dwEndDate)
                {
                    return true;
                }
            }
            else if (giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_SECKILL)
            {
                if (currTime > giftCfg.stControlInfo.stGiftVisibleInfo.stSecKillDateAndTime.dwBeginDate &&
                    currTime < giftCfg.stControlInfo.stGiftVisibleInfo.stSecKillDateAndTime.dwEndDate)
                {
                    return true;
                }
            }
            else if(giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_TOTAL ||
                    giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_DAILY)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Raises the local count by one after a purchase, capped at the config limit: with a limit of
    /// 3, a count of 3 stays 3. A gift with no entry gets a new one, with 1 for its control type's
    /// count and 0 for the other.
    /// </summary>
    private static void UpdateLimitNumItem(uint giftID)
    {
        STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(giftID);
        if (giftCfg != null)
        {
            if (m_LimitGiftInfoList.ContainsKey(giftID))
            {
                if (giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_TOTAL
                    && m_LimitGiftInfoList[giftID].dwTotalNum < (giftCfg.stControlInfo.stGiftVisibleInfo.bLimitTotalNum))
                {
                    m_LimitGiftInfoList[giftID].dwTotalNum += 1;
                }
                else if (giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_DAILY
                    && m_LimitGiftInfoList[giftID].dwDailyNum < (giftCfg.stControlInfo.stGiftVisibleInfo.bLimitDailyNum))
                {
                    m_LimitGiftInfoList[giftID].dwDailyNum += 1;
                }
            }
            else
            {
                GiftInfo giftInfo = new GiftInfo();
                if (giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_TOTAL)
                {
                    giftInfo.dwTotalNum = 1;
                }
                else if (giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_DAILY)
                {
                    giftInfo.dwDailyNum = 1;
                }
                m_LimitGiftInfoList.Add(giftID, giftInfo);
            }
        }
    }

    /// <summary>
    /// Inserts or replaces the entry keyed by giftInfo.dwGiftID. A later call for the same gift
    /// overwrites earlier counts, including those raised by UpdateLimitNumItem.
    /// </summary>
    public static void AddLimitNumItem(GiftInfo giftInfo)
    {
        if (m_LimitGiftInfoList.ContainsKey(giftInfo.dwGiftID))
        {
            m_LimitGiftInfoList[giftInfo.dwGiftID] = giftInfo;
        }
        else
        {
            m_LimitGiftInfoList.Add(giftInfo.dwGiftID, giftInfo);
        }
    }

    /// <summary>
    /// True when the used count has reached the limit, e.g. a limit of 3 with 3 used. False when
    /// the gift has no count entry, is unknown, or is neither total- nor daily-limited. A limit of
    /// 0 with an entry present reads as used out.
    /// </summary>
    public static bool IsLimitNumUsedOut(uint giftID)
    {
        if (m_LimitGiftInfoList.ContainsKey(giftID))
        {
            STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(giftID);
            if (giftCfg != null)
            {
                if (giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_TOTAL)
                {
                    return giftCfg.stControlInfo.stGiftVisibleInfo.bLimitTotalNum <= m_LimitGiftInfoList[giftID].dwTotalNum;
                }
                else if (giftCfg.stControlInfo.bType == (byte)ENMCONTROLTYPE.ENMCONTROLTYPE_LIMITED_DAILY)
                {
                    return giftCfg.stControlInfo.stGiftVisibleInfo.bLimitDailyNum <= m_LimitGiftInfoList[giftID].dwDailyNum;
                }
            }

        }
        return false;
    
    }
    
    /// <summary>
    /// An unknown gift reads as normal quality.
    /// </summary>
    public static ENMGIFTQUALITYFLAG GetGiftPackageQuality(uint giftID)
    {
        STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(giftID);
        if (giftCfg != null)
        {
            return (ENMGIFTQUALITYFLAG)giftCfg.bGiftQuality;
        }
        return ENMGIFTQUALITYFLAG.ENMGIFTQUALITYFLAG_NORMAL;
    }

    /// <summary>
    /// This and the three getters below return 0 when the gift has no count entry or no config.
    /// </summary>
    public static uint GetTotalNumUsed(uint giftID)
    {
        if (m_LimitGiftInfoList.ContainsKey(giftID))
        {
            return m_LimitGiftInfoList[giftID].dwTotalNum;
        }
        return 0;
    }
    public static uint GetLimitTotalNum(uint giftID)
    {
        STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(giftID);
        if (giftCfg != null)
        {
            return giftCfg.stControlInfo.stGiftVisibleInfo.bLimitTotalNum;
        }
        
        return 0;
    }
    public static uint GetDailyNumUsed(uint giftID)
    {
        if (m_LimitGiftInfoList.ContainsKey(giftID))
        {
            return m_LimitGiftInfoList[giftID].dwDailyNum;
        }
        return 0;
    }

    public static uint GetLimitDailyNum(uint giftID)
    {
        STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(giftID);
        if (giftCfg != null)
        {
            return giftCfg.stControlInfo.stGiftVisibleInfo.bLimitDailyNum;
        }
        return 0;
    }

    /// <summary>
    /// Only ENMBOOST_TIME_BOOST boosts are checked, with exclusive bounds. Every other boost type
    /// returns false.
    /// </summary>
    public static bool IsBoostValidated(uint giftID)
    {
        STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(giftID);
        if (giftCfg != null)
        {
            if (giftCfg.stGiftInfo.stBoostInfo.bBoostType == (byte)ENMBOOST.ENMBOOST_TIME_BOOST)
            {
                int currTime = ssUtil.GetCurrentServerTime();
                return currTime > giftCfg.stGiftInfo.stBoostInfo.dwBeginDate &&
                    currTime < giftCfg.stGiftInfo.stBoostInfo.dwEndDate;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks the gift last set by ConfirmBuyGift rather than a gift passed in. It scans the first
    /// 15 CtrlAwardItem entries and skips zero entries.
    /// </summary>
    public static bool IsBestItem(uint itemID)
    {
        STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(m_BuyGiftPackageID);
        if (giftCfg != null)
        {
            for (int i = 0; i < 15; i++)
            {
                if (giftCfg.stGiftInfo.CtrlAwardItem[i] > 0 && giftCfg.stGiftInfo.CtrlAwardItem[i] == itemID)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks the fixed items, then the random items, and returns true at the first award for which
    /// CheckBagStateByAwardWithTip returns true. Later awards are not checked.
    /// </summary>
    public static bool IsPackageAwardItemFull(uint giftID)
    {
        STOneGiftPackageCfg giftCfg = GetGiftPackageCfg(giftID);
        if (giftCfg != null)
        {
            for (int i = 0; i < (int)giftCfg.stGiftInfo.bItemNum; ++i)
            {
                if (ssBagCapacityMgr.CheckBagStateByAwardWithTip(giftCfg.stGiftInfo.astItemArray[i]))
                    return true;
            }

            for (int i = 0; i < (int)giftCfg.stGiftInfo.bRandomItemNum; ++i)
            {
                if (ssBagCapacityMgr.CheckBagStateByAwardWithTip(giftCfg.stGiftInfo.astRandomItemArray[i]))
                    return true;
            }
        }
        return false;
    }
}
