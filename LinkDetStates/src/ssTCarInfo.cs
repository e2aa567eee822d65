/*
 * Keeps client-side state for TCar part buying, refits and skill upgrades, sends the matching
 * requests to the server and applies its replies. Each Req method builds a CSMsg through
 * ssProtocolUtility and fills its parameter block. It then sends the message through
 * Network.Instance, with the matching Res method as the callback, and opens a MenuLoading overlay
 * that the Res handler releases. The part buy configuration in m_STTCarPartCfg comes from
 * ReqCarPartCfg and must be loaded before ReqBuyTCarPart sends anything. The buy tier is chosen
 * from that configuration by ssPlayerInfo.TodayTCarPartBuyNum, and replies update gold, trophy,
 * item counts, refit levels and the per-vehicle skill table before refreshing the open menus.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ssTCarInfo
{
    /// <summary>
    /// Skill levels keyed first by vehicle ID, then by skill ID; a vehicle's inner table is created
    /// on its first successful upgrade reply, and later replies overwrite its entries.
    /// </summary>
    public static Dictionary<uint, Dictionary<uint, uint>> m_TCarSkillLevel = new Dictionary<uint, Dictionary<uint, uint>>();
    /// <summary>
    /// Menu that started the latest purchase, kept so ResBuyTCarPart can notify or close it when
    /// the reply arrives; each ReqBuyTCarPart call overwrites it.
    /// </summary>
    private static MenuVehicleParts MenuVehiclePartsInst = null;
    /// <summary>
    /// Set only by ResCarPartCfg; while it is null, buy requests are skipped, the version reads as
    /// 0 and the total buy chance is 0.
    /// </summary>
    public static Protocol.STTCarPartCfg m_STTCarPartCfg = null;

    /// <summary>
    /// Popup callback used after result 0x14ab in ResBuyTCarPart to return the garage to its home
    /// state.
    /// </summary>
    private static void BackToHome()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
    }

    /// <summary>
    /// Picks the tier whose bNO equals today's buy count plus one, so after 2 purchases today the
    /// entry with bNO 3 is returned. Only the first bNum entries are scanned and null entries are
    /// skipped. The result is null when no configuration is loaded or no tier matches, for example
    /// once every tier is used.
    /// </summary>
    public static Protocol.TCarPartOneBuyCfg GetCurrentCarPartBuyCfg()
    {
        if (m_STTCarPartCfg != null)
        {
            for (int i = 0; i < m_STTCarPartCfg.bNum; i++)
            {
                Protocol.TCarPartOneBuyCfg cfg = m_STTCarPartCfg.astTCarPartOneBuyCfg[i];
                if ((cfg != null) && (cfg.bNO == (ssPlayerInfo.TodayTCarPartBuyNum + 1)))
                {
                    return cfg;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Version copied into each buy request; 0 while no configuration is loaded.
    /// </summary>
    public static uint GetCarPartCfgVersion()
    {
        if (m_STTCarPartCfg != null)
        {
            return m_STTCarPartCfg.dwVersion;
        }
        return 0;
    }

    /// <summary>
    /// Adds the noble bonus to the daily base count: with bDailyCanBuyNum 5 and a
    /// bAdditionalDailyBuyTCarPartNum of 2 the result is 7. The bonus is read from astNobleInfo at
    /// level minus one, and only for levels 1 through bLevelNum, so level 0 or a level out of range
    /// adds nothing.
    /// </summary>
    public static int GetTotalBuyChanceNumber()
    {
        Protocol.STTCarPartCfg stCarPartCfg = m_STTCarPartCfg;
        if (stCarPartCfg != null)
        {
            int nobleAdditionalBuyNum = 0;
            if ((ssVipData.m_NobleVipLevel >= 1) && (ssVipData.m_NobleVipLevel <= ssVipData.m_NobleCfg.bLevelNum))
            {
                Protocol.NobleInfo nobleInfo = ssVipData.m_NobleCfg.astNobleInfo[ssVipData.m_NobleVipLevel - 1];
                if (nobleInfo != null)
                {
                    nobleAdditionalBuyNum = nobleInfo.bAdditionalDailyBuyTCarPartNum;
                }
            }
            return (nobleAdditionalBuyNum + stCarPartCfg.bDailyCanBuyNum);
        }
        return 0;
    }

    /// <summary>
    /// Only a successful result overwrites TodayTCarPartBuyNum, which moves the tier that
    /// GetCurrentCarPartBuyCfg selects.
    /// </summary>
    public static void HandleNtyTCarPartBuyNumUpdated(CSMsgResult result, Protocol.CSMsg msg)
    {
        Protocol.CSNtyTCarPartBuyNumUpdatedPara para = msg.stMsgPara.stNtyTCarPartBuyNumUpdatedPara;
        if (result == CSMsgResult.Success)
        {
            ssPlayerInfo.TodayTCarPartBuyNum = (int) para.dwCurTCarPartTodayBuyNum;
        }
    }

    /// <summary>
    /// The menu reference is stored before any check. Nothing is sent and no overlay opens when the
    /// configuration is missing or no tier matches today's count.
    /// </summary>
    public static void ReqBuyTCarPart(MenuVehicleParts menuVehiclePartsInst)
    {
        MenuVehiclePartsInst = menuVehiclePartsInst;
        if (m_STTCarPartCfg != null)
        {
            Protocol.TCarPartOneBuyCfg cfg = GetCurrentCarPartBuyCfg();
            if (cfg != null)
            {
                ssLogger.Log("ReqTCarRefit");
                Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.MSGID_CS_REQ_BUYTCARPART);
                Protocol.CSReqBuyTCarPartPara para = msg.stMsgPara.stCSReqBuyTCarPartPara;
                para.dwVersion = GetCarPartCfgVersion();
                para.dwItemValue = cfg.dwItemValue;
                para.dwConsumeGold = cfg.dwConsumeGold;
                para.dwConsumeTrophy = cfg.dwConsumeTrophy;
                Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResBuyTCarPart), null);
                MenuLoading.Create(string.Empty, new object[0]);
            }
        }
    }

    /// <summary>
    /// Requests the global configuration with flag 262144 and installs the part config in
    /// ResCarPartCfg. ResBuyTCarPart also calls it after result 0x14ab to reload the tiers.
    /// </summary>
    public static void ReqCarPartCfg()
    {
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.MSGID_CS_REQGETGLOBALCFG);
        Protocol.CSReqGetGlobalCfgPara para = msg.stMsgPara.stCSReqGetGlobalCfgPara;
        para.ullFlag = 262144L;
        Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResCarPartCfg), null);
        MenuLoading.Create(string.Empty, new object[0]);
    }

    /// <summary>
    /// Sends nothing unless ssUtil.ConsumeCheck accepts the gold and trophy amounts.
    /// </summary>
    public static void ReqTCarRefit(uint carID, uint dwCurrentLevel, uint dwPaidGold, uint dwPaidTrophy)
    {
        if (ssUtil.ConsumeCheck(dwPaidGold, dwPaidTrophy))
        {
            ssLogger.Log("ReqTCarRefit");
            Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.MSGID_CS_REQ_TCARREFIT);
            Protocol.CSReqTCarRefitPara para = msg.stMsgPara.stCSReqTCarRefitPara;
            para.dwVehicleID = carID;
            para.dwPaidGold = dwPaidGold;
            para.dwPaidTrophy = dwPaidTrophy;
            para.dwCurTCarLvl = dwCurrentLevel;
            Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResTCarRefit), null);
            MenuLoading.Create(string.Empty, new object[0]);
        }
    }

    /// <summary>
    /// The overlay opens before the message is built. The CDN config version is the integer stored
    /// under the BigFile PlayerPrefs key cast to uint, so a missing key sends 0.
    /// </summary>
    public static void ReqTCarSkillUpgrade(uint carID, ushort skillID, uint gold, uint partNum)
    {
        MenuLoading.Create(string.Empty, new object[0]);
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.MSGID_CS_REQ_TCARSKILLUPGRADE);
        Protocol.CSReqTCarSkillUpgradePara para = msg.stMsgPara.stCSReqTCarSkillUpgradePara;
        para.wSkillID = skillID;
        para.dwVehicleID = carID;
        para.dwPaidGold = gold;
        para.dwPaidVehiclePart = partNum;
        para.dwCDNCfgVersion = (uint) PlayerPrefs.GetInt("BigFile");
        Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResTCarSkillUpgrade), null);
    }

    /// <summary>
    /// A transport failure shows the localized result name, a server rejection shows its tip text,
    /// and success applies the new state; the overlay is released last on every path.
    /// </summary>
    public static void ResBuyTCarPart(CSMsgResult result, Protocol.CSMsg msg)
    {
        ssLogger.Log("ResBuyTCarPart");
        if (result == CSMsgResult.Success)
        {
            Protocol.CSResBuyTCarPartPara para = msg.stMsgPara.stCSResBuyTCarPartPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (m_STTCarPartCfg != null)
                {
                    // The tier is looked up before TodayTCarPartBuyNum is overwritten, so the item
                    // value passed to the menu belongs to the tier just bought, not the next one.
                    Protocol.TCarPartOneBuyCfg cfg = GetCurrentCarPartBuyCfg();
                    if (cfg != null)
                    {
                        ssPlayerInfo.Instance.SetItemCount(0x88b8, (int) para.dwItemValue);
                        ssPlayerInfo.TodayTCarPartBuyNum = para.bDailyBuyNum;
                        // Index 0 of the money array feeds gold and index 1 feeds trophy; a
                        // balance is replaced only when that currency was spent.
                        if (para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwUseValue > 0)
                        {
                            ssPlayerInfo.Gold = (int) para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwRemainValue;
                        }
                        if (para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
                        {
                            ssPlayerInfo.Trophy = (int) para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;
                        }
                        if (MenuVehiclePartsInst != null)
                        {
                            MenuVehiclePartsInst.OnResBuyVehiclePart(cfg.dwItemValue, para.bBoostValue);
                        }
                    }
                }
            }
            else if (para.stResultInfo.wID == 0x14ab)
            {
                // For result 0x14ab the purchase menu closes, the configuration is requested
                // again, and OK on the popup returns the garage to its home state.
                if (MenuVehiclePartsInst != null)
                {
                    MenuVehiclePartsInst.OnClose();
                }
                ReqCarPartCfg();
                MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(ssTCarInfo.BackToHome), null, ssUtil.GetTipsString(para.stResultInfo), new object[0]);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo), new object[0]);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get(result.ToString()), new object[0]);
        }
        MenuLoading.ReleaseObject();
    }

    /// <summary>
    /// Releases the overlay first. The stored config is replaced only when the reply succeeds and
    /// bNeedUpdateTCarPartCfg is 1. Any other server reply, including a successful one with a
    /// different flag value, shows the tip popup, and a transport failure goes to the default
    /// network error handler.
    /// </summary>
    public static void ResCarPartCfg(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            Protocol.CSResGetGlobalCfgPara para = msg.stMsgPara.stCSResGetGlobalCfgPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo) && (para.bNeedUpdateTCarPartCfg == 1))
            {
                m_STTCarPartCfg = para.stTCarPartCfg;
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo), new object[0]);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    public static void ResTCarRefit(CSMsgResult result, Protocol.CSMsg msg)
    {
        ssLogger.Log("ResTCarRefit");
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            Protocol.CSResTCarRefitPara para = msg.stMsgPara.stCSResTCarRefitPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                uint carID = para.dwVehicleID;
                ssVehicleInfo VehicleInfo = ssVehicleData.QueryVehicleInfo(carID, false);
                // The refit menu is called before bRefitLevel is overwritten, so it receives the
                // old level and the new one; swapping these steps would pass the new level twice.
                if (MenuComponent<MenuTCarRefit>.HasInstance && (VehicleInfo != null))
                {
                    MenuComponent<MenuTCarRefit>.Instance.OnResTCarRefit(carID, VehicleInfo.bRefitLevel, para.bRefitLv);
                }
                if (VehicleInfo != null)
                {
                    VehicleInfo.bRefitLevel = para.bRefitLv;
                }
                if (para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwUseValue > 0)
                {
                    ssPlayerInfo.Gold = (int) para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwRemainValue;
                }
                if (para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
                {
                    ssPlayerInfo.Trophy = (int) para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;
                }
                MenuComponent<MenuTopNav>.Refresh();
            }
            else if (para.stResultInfo.wID == 0x147f)
            {
                // Result 0x147f offers a relogin through an OK/Cancel popup.
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(ssPlayerInfo.Relogin), null, ssUtil.GetTipsString(para.stResultInfo), new object[0]);
            }
            else if (para.stResultInfo.wID == 0x14a3)
            {
                // Result 0x14a3 shows no popup; it takes the refit level in the reply as current
                // and refreshes the refit menu.
                uint carID = para.dwVehicleID;
                ssVehicleInfo vehicle = ssVehicleData.QueryVehicleInfo(carID, false);
                if (vehicle != null)
                {
                    vehicle.bRefitLevel = para.bRefitLv;
                }
                MenuComponent<MenuTCarRefit>.Refresh();
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo), new object[0]);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get(result.ToString()), new object[0]);
        }
    }

    public static void ResTCarSkillUpgrade(CSMsgResult result, Protocol.CSMsg msg)
    {
        // Released before any popup or UI update, on every path.
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.Success)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get(result.ToString()), new object[0]);
        }
        else
        {
            Protocol.CSResTCarSkillUpgradePara para = msg.stMsgPara.stCSResTCarSkillUpgradePara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // Creates the vehicle's inner table on its first upgrade, so the indexer on the
                // next line always finds it.
                if (!m_TCarSkillLevel.ContainsKey(para.dwVehicleID))
                {
                    m_TCarSkillLevel[para.dwVehicleID] = new Dictionary<uint, uint>();
                }
                m_TCarSkillLevel[para.dwVehicleID][para.wSkillID] = para.bSkillLv;
                // Gold and the count of item 0x88b8 are set from the totals in the reply rather
                // than reduced by the amounts spent.
                ssPlayerInfo.Gold = (int) para.dwCurGold;
                ssItemData.m_ItemList[0x88b8].Count = (int) para.dwCurVehiclePart;
                MenuComponent<MenuSkill>.Instance.ReflashItem(para.wSkillID, true);
                MenuComponent<MenuSkill>.Instance.PlayEffect(para.wSkillID);
                MenuComponent<MenuSkill>.Instance.ReflashPartNum();
                MenuComponent<MenuTopNav>.Refresh();
            }
            else if (para.stResultInfo.wID == 0x14de)
            {
                // Result 0x14de offers a relogin from a single-button popup.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(ssPlayerInfo.Relogin), null, ssUtil.GetTipsString(para.stResultInfo), new object[0]);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo), new object[0]);
            }
        }
    }

    /// <summary>
    /// None has the value 0, and the other members follow in declaration order from 1 to 6.
    /// </summary>
    public enum ENUM_TCAR_REFIT_TYPE
    {
        None,
        MaxSpeed,
        Acclerate,
        Weight,
        Gas,
        EnergySpeed,
        LastTime
    }
}
