/*
 * Holds the player's vehicles in one static dictionary keyed by a mapped ID, which
 * ssVehicleInfo.MappingID derives from a vehicle ID and its rate, and sends the enhance, upgrade
 * and special-refit requests for them. Refit snapshots from the server overwrite each vehicle's
 * levels, power and gem slots, and re-key an entry when its rate changes its mapped ID. The
 * request methods check local currency first and show a charge popup instead of sending when it
 * falls short. Their response handlers release the loading overlay, apply the server's values and
 * refresh the menus, or pass outdated-file errors to CheckVehicleParamFileUpdate.
 */
using UnityEngine;

using Protocol;

using System.Collections.Generic;
public class ssVehicleData
{
    /// <summary>
    /// Keyed by mapped ID; requests send each entry's NativeID rather than its key.
    /// </summary>
    public static Dictionary<uint, ssVehicleInfo> m_VehicleList = new Dictionary<uint, ssVehicleInfo>();

    /// <summary>
    /// Only vehicles already keyed under their raw ID are touched, and other entries in the array
    /// are skipped.
    /// </summary>
    public static void SetVehicleRefitInfo(VehicleRefitArray vehicleArray)
    {
        for (int index = 0; index < vehicleArray.wVehicleRefitNum; ++index)
        {
            VehicleRefit refitInfo = vehicleArray.astVehicleRefit[index];
            uint originalID = refitInfo.dwVehicleID;
            if (m_VehicleList.ContainsKey(originalID))
            {
                // When the rate maps the raw ID elsewhere, a fresh entry is stored under the
                // mapped key and the raw key is removed, so the vehicle is not left under both
                // keys. Any entry already under the mapped key is replaced.
                uint mappingID = ssVehicleInfo.MappingID(originalID, refitInfo.bRate);
                if (mappingID != originalID)
                {
                    m_VehicleList[mappingID] = new ssVehicleInfo(mappingID, originalID);
                    m_VehicleList.Remove(originalID);
                }
                m_VehicleList[mappingID].EnhanceLvl[(int)REFIT_TYPE.REFIT_TYPE_SPEED].Value = refitInfo.szComponentLevel[(int)REFIT_TYPE.REFIT_TYPE_SPEED];
                m_VehicleList[mappingID].EnhanceLvl[(int)REFIT_TYPE.REFIT_TYPE_HANDLE].Value = refitInfo.szComponentLevel[(int)REFIT_TYPE.REFIT_TYPE_HANDLE];
                m_VehicleList[mappingID].EnhanceLvl[(int)REFIT_TYPE.REFIT_TYPE_NITRO].Value = refitInfo.szComponentLevel[(int)REFIT_TYPE.REFIT_TYPE_NITRO];
                m_VehicleList[mappingID].dwPowerStartTime = refitInfo.dwPowerStartTime;
                m_VehicleList[mappingID].bPowerLvl = refitInfo.bPowerLvl;
                m_VehicleList[mappingID].bRefitLevel = refitInfo.bRefitLevel;
                m_VehicleList[mappingID].m_gemsNotchTurnOnFlag = refitInfo.dwTurnOnFlag;
                // Gem instance slots 0 to 3 hold the crystal, agate, diamond and pearl IDs, in
                // that order.
                m_VehicleList[mappingID].m_gemsInstanceIDs[0] = refitInfo.ullCrystalID;
                m_VehicleList[mappingID].m_gemsInstanceIDs[1] = refitInfo.ullAgateID;
                m_VehicleList[mappingID].m_gemsInstanceIDs[2] = refitInfo.ullDiamondID;
                m_VehicleList[mappingID].m_gemsInstanceIDs[3] = refitInfo.ullPearlID;
            }
        }
    }

    /// <summary>
    /// Same copy as SetVehicleRefitInfo for one vehicle, but without the presence check. When the
    /// mapped ID equals the raw ID, the entry must already exist, or the dictionary indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public static void UpdataVehicleRefitInfo(VehicleRefit refitInfo)
    {
        uint originalID = refitInfo.dwVehicleID;
        uint mappingID = ssVehicleInfo.MappingID(originalID, refitInfo.bRate);
        if (mappingID != originalID)
        {
            m_VehicleList[mappingID] = new ssVehicleInfo(mappingID, originalID);
            m_VehicleList.Remove(originalID);
        }
        m_VehicleList[mappingID].EnhanceLvl[(int)REFIT_TYPE.REFIT_TYPE_SPEED].Value = refitInfo.szComponentLevel[(int)REFIT_TYPE.REFIT_TYPE_SPEED];
        m_VehicleList[mappingID].EnhanceLvl[(int)REFIT_TYPE.REFIT_TYPE_HANDLE].Value = refitInfo.szComponentLevel[(int)REFIT_TYPE.REFIT_TYPE_HANDLE];
        m_VehicleList[mappingID].EnhanceLvl[(int)REFIT_TYPE.REFIT_TYPE_NITRO].Value = refitInfo.szComponentLevel[(int)REFIT_TYPE.REFIT_TYPE_NITRO];
        m_VehicleList[mappingID].dwPowerStartTime = refitInfo.dwPowerStartTime;
        m_VehicleList[mappingID].bPowerLvl = refitInfo.bPowerLvl;
        m_VehicleList[mappingID].bRefitLevel = refitInfo.bRefitLevel;
        m_VehicleList[mappingID].m_gemsNotchTurnOnFlag = refitInfo.dwTurnOnFlag;
        m_VehicleList[mappingID].m_gemsInstanceIDs[0] = refitInfo.ullCrystalID;
        m_VehicleList[mappingID].m_gemsInstanceIDs[1] = refitInfo.ullAgateID;
        m_VehicleList[mappingID].m_gemsInstanceIDs[2] = refitInfo.ullDiamondID;
        m_VehicleList[mappingID].m_gemsInstanceIDs[3] = refitInfo.ullPearlID;
    }

    /// <summary>
    /// Returns the existing entry on an exact ID match and creates one only otherwise, so repeated
    /// calls do not reset a vehicle's state.
    /// </summary>
    public static ssVehicleInfo AddVehicle(uint ID, uint NativeID)
    {
        if( null == QueryVehicleInfo(ID))
        {
            m_VehicleList[ID] = new ssVehicleInfo(ID, NativeID);
        }
        return ssVehicleData.m_VehicleList[ID];
    }

    /// <summary>
    /// The rate comes from the player profile's m_VehicleData for each entry's ID. Dictionary
    /// enumeration order is unspecified, so when several vehicles share a rate, any one of them may
    /// be returned.
    /// </summary>
    public static ssVehicleInfo QueryVehicleInfoWithRate(byte rate)
    {
        foreach(ssVehicleInfo iter in ssVehicleData.m_VehicleList.Values)
        {
            if(ssPlayerProfile.Instance.m_VehicleData[iter.ID].chRate == rate)
            {
                return iter;
            }
        }
        return null;
    }

    /// <summary>
    /// With Approximately set, each key is compared with ssVehicleInfo.IsTheSame and the first hit
    /// is returned; otherwise only an exact key matches. Null means not found.
    /// </summary>
    public static ssVehicleInfo QueryVehicleInfo(uint ID, bool Approximately = false)
    {
        if (Approximately)
        {
            foreach (uint iter in ssVehicleData.m_VehicleList.Keys)
            {
                if (ssVehicleInfo.IsTheSame(ID, iter))
                {
                    return ssVehicleData.m_VehicleList[iter];
                }
            }
        }
        else
        {
            if(ssVehicleData.m_VehicleList.ContainsKey(ID))
            {
                return m_VehicleList[ID];
            }
        }
        return null;
    }
    /// <summary>
    /// Does nothing when the vehicle is unknown or its level for this type has reached
    /// MAX_ENHANCEGOLD_NUM. That bound also keeps the index inside EnhanceGold.
    /// </summary>
    public static void RequestEnhanceVehicle(uint id, REFIT_TYPE type)
    {
        ssVehicleInfo info = QueryVehicleInfo(id);
        if (null != info)
        {
            // The price is EnhanceGold at the current level, so a vehicle at level 2 pays
            // EnhanceGold[2] to reach level 3.
            int index = info.EnhanceLvl[(int)type].Value;
            if (index < SSRes.VehicleParam.MAX_ENHANCEGOLD_NUM)
            {
                var vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(id);
                if (vehicleParam.EnhanceGold[index] <= ssPlayerInfo.Gold)
                {
                    CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_REFITVEHICLE);
                    CSReqRefitVehiclePara msgPara = msg.stMsgPara.stReqRefitVehiclePara;
                    // The server gets the native ID and the local vehicle param file version, so
                    // it can report an outdated file.
                    msgPara.dwVehicleID = info.NativeID;
                    msgPara.bRefitType = (byte)type;
                    msgPara.dwVehicleParamVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.vehicleParam);
                    Network.Instance.SendCSMsg(ref msg, ResponseEnhanceVehicle);
                    MenuLoading.Create(Localization.instance.Get("Refitting"));
                }
                else
                {
                    // Short gold sends nothing and shows an OK/Cancel popup, with OK going to
                    // ChargeGold and the price and current gold as format arguments.
                    object[] okobj = { vehicleParam.EnhanceGold[index], ssPlayerInfo.Gold };
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeGold, null, Localization.instance.Get("NotEnoughGold"), okobj);
                }
            }
        }
    }

    /// <summary>
    /// Always shows a Done popup with the tip text. Only when the prompt carries the given
    /// outdated-file error does OK trigger Relogin and the file get checked and updated first.
    /// </summary>
    public static void CheckVehicleParamFileUpdate(Protocol.PromptInfo promptInfo, ssPlayerProfile.NetTaskType type, ENMCLIENTERRORCODE errcode )
    {
        MenuPopUp.DelegateOKCancelCallBack ok = null;
        if (promptInfo.wID == (int)errcode)
        {
            // need reload text and start vehicle version checking
            ok = ssPlayerInfo.Relogin;
            // get value in args
            Protocol.ArgList argList = promptInfo.stArgs;
            var buffer = string.Empty;
            var dwVersion = (uint)0;
            // The version and the file text are the last two args: with bNum 3, astArgs[1] gives
            // the version and astArgs[2] the text. Fewer than two args leave version 0 and an
            // empty string.
            if (argList.bNum >= 2)
            {
                dwVersion = argList.astArgs[argList.bNum - 2].stValue.dwUintValue;
                buffer = StringUtility.UTF8BytesToString(ref argList.astArgs[argList.bNum - 1].stValue.stStringValue.szValue);
            }

            ssPlayerProfile.CheckFileAndUpdate(type, dwVersion, buffer);
        }
        MenuPopUp.Create(MenuPopUp.eStyle.Done, ok, null, ssUtil.GetTipsString(promptInfo));
    }
    static void ResponseEnhanceVehicle(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if(result == CSMsgResult.Success)
        {
            CSResRefitVehiclePara msgPara = msg.stMsgPara.stResRefitVehiclePara;
            if(ssUtil.IsSuccessfulResponse(msgPara.stResultInfo))
            {
                VehicleIDInfo stOldVehicleID = msg.stMsgPara.stResRefitVehiclePara.stVehicleID;
                // The reply's vehicle ID and rate are mapped to the dictionary key. The entry must
                // exist there, because the result is used without a null check.
                uint dwOldCarID = ssVehicleInfo.MappingID(stOldVehicleID.dwVehicleID, stOldVehicleID.bRate);
                int index	 	= msg.stMsgPara.stResRefitVehiclePara.bRefitType;
                // The level is clamped to 0..4, so a reply level of 6 is stored as 4.
                int enhnceLevel = Mathf.Clamp(msg.stMsgPara.stResRefitVehiclePara.bLevel,0,4);
                ssVehicleInfo info = QueryVehicleInfo(dwOldCarID);
                info.EnhanceLvl[index].Value = enhnceLevel;
                info.m_gemsNotchTurnOnFlag = stOldVehicleID.dwTurnOnFlag;
                
                // Gold is replaced with the server's current value rather than reduced locally.
                ssPlayerInfo.Gold = (int)msg.stMsgPara.stResRefitVehiclePara.dwCurGold;
				MenuComponent<MenuModi>.Refresh();
				MenuComponent<MenuModi>.Instance.PlayEffect(index, enhnceLevel);
                MenuComponent<MenuGarage>.Refresh();
                MenuComponent<MenuTopNav>.Refresh();
                MenuComponent<MenuGarageMod>.Refresh();
            }
            else
            {
                // Any failure, including an outdated vehicle param file, is shown through
                // CheckVehicleParamFileUpdate.
                CheckVehicleParamFileUpdate(msgPara.stResultInfo, ssPlayerProfile.NetTaskType.vehicleParam, ENMCLIENTERRORCODE.ENMERR_CARPARAMISOLD);
            }
        } 
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
    }

    /// <summary>
    /// Sends the upgrade without any currency check, and only when the vehicle and its param are
    /// known and its rate is below RATE_POPULATION. bSendBuyMsg becomes true only when the message
    /// is sent; otherwise it keeps the caller's value.
    /// </summary>
    public static void RequestUpgradeVehicleReal(ref bool bSendBuyMsg, uint ID,ENMPAYTYPE type)
    {
        ssVehicleInfo info = QueryVehicleInfo(ID);
        if( null != info )
        {
            var vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(ID);
            if(vehicleParam == null)
            {
                return;
            }
            if(vehicleParam.chRate < MyProtocol.RATE.RATE_POPULATION)
            {
                CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_UPGRADEVEHICLE);
                CSReqUpgradeVehiclePara msgPara = msg.stMsgPara.stReqUpgradeVehiclePara;
                msgPara.dwVehicleID = info.NativeID;
                msgPara.bPayType = (byte)type;
                msgPara.dwVehicleParamVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.vehicleParam);
                Network.Instance.SendCSMsg(ref msg, ResponseUpgradeVehicle);
                MenuLoading.Create(Localization.instance.Get("Upgrading"));
                bSendBuyMsg = true;
            }
        }
    }
    /// <summary>
    /// Clears bSendBuyMsg first, then checks the price only for gold or trophy payment; other pay
    /// types go straight to RequestUpgradeVehicleReal. A shortfall shows a charge popup and sends
    /// nothing.
    /// </summary>
    public static void RequestUpgradeVehicle(ref bool bSendBuyMsg, uint ID, ENMPAYTYPE type)
    {
        bSendBuyMsg = false;
        ssVehicleInfo info = QueryVehicleInfo(ID);
        if (null != info)
        {
            var vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(ID);
            if (vehicleParam == null)
            {
                return;
            }
 
            if(type == ENMPAYTYPE.ENMPAYTYPE_GOLD &&
                (vehicleParam.iUpgradeGold > ssPlayerInfo.Gold))
            {
				object[] okobj = {vehicleParam.iUpgradeGold,ssPlayerInfo.Gold};
				MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeGold, null, Localization.instance.Get("NotEnoughGold"), okobj);
                return ;
            }
            if (type == ENMPAYTYPE.ENMPAYTYPE_TROPHY &&
                (vehicleParam.iUpgradeTrophy > ssPlayerInfo.Trophy))
            {
                object[] okobj = { vehicleParam.iUpgradeTrophy, ssPlayerInfo.Trophy };
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeTrophy, null, Localization.instance.Get("NotEnoughTrophy"), okobj);
                return ;
            }
            RequestUpgradeVehicleReal(ref bSendBuyMsg, ID, type);
        }
    }

    static void ResponseUpgradeVehicle(CSMsgResult result, CSMsg msg)
    {
		MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResUpgradeVehiclePara msgPara = msg.stMsgPara.stResUpgradeVehiclePara;
            if (ssUtil.IsSuccessfulResponse(msgPara.stResultInfo))
            {
                // Both IDs from the reply are turned into dictionary keys the same way the refit
                // paths key vehicles.
                uint newID = ssVehicleInfo.MappingID(msgPara.stNewVehicleID);
                uint oldID = ssVehicleInfo.MappingID(msgPara.stOldVehicleID);
                // The upgraded vehicle gets a fresh entry under its new key. Gem instance IDs are
                // copied from the old entry before that entry is removed, so the old key must
                // still be present here.
                m_VehicleList[newID] = new ssVehicleInfo(newID,msgPara.stNewVehicleID.dwVehicleID);

                m_VehicleList[newID].m_gemsNotchTurnOnFlag = msgPara.stNewVehicleID.dwTurnOnFlag;
                ssLogger.Log(string.Format("[GemsDebug] : ResponseUpgradeVehicle car(id = {0} TurnOnFlag = {1})", newID, msgPara.stNewVehicleID.dwTurnOnFlag));
                m_VehicleList[newID].m_gemsInstanceIDs[0] = m_VehicleList[oldID].m_gemsInstanceIDs[0];
                m_VehicleList[newID].m_gemsInstanceIDs[1] = m_VehicleList[oldID].m_gemsInstanceIDs[1];
                m_VehicleList[newID].m_gemsInstanceIDs[2] = m_VehicleList[oldID].m_gemsInstanceIDs[2];
                m_VehicleList[newID].m_gemsInstanceIDs[3] = m_VehicleList[oldID].m_gemsInstanceIDs[3];
                m_VehicleList.Remove(oldID);
                
                // Gold is always taken from the reply, and trophies only when some were consumed.
                ssPlayerInfo.Gold = (int)msgPara.dwCurGold;
                if ((uint)msgPara.dwConsumedTrophy > 0)
                {
                    ssPlayerInfo.Trophy = (int)msgPara.dwCurTrophy;
                }
                // The player's current vehicle switches to the new key, since the old key no
                // longer exists.
                ssPlayerInfo.CurVehicleID = newID;
                if ((uint)msgPara.dwConsumedTrophy > 0)
                {
                    ssPlayerInfo.Trophy = (int)msgPara.dwCurTrophy;
                }
                Garage.Instance.ShowUpgradeEffcet();
                
                MenuComponent<MenuModi>.Refresh();
                MenuComponent<MenuGarageMod>.Refresh();
                if (MenuComponent<MenuGarageMod>.HasInstance)
                {
                    // UpgradeDone is called only when the garage mod menu exists, because the
                    // Refresh above does not guarantee an instance.
                    MenuComponent<MenuGarageMod>.Instance.UpgradeDone();
                }
                MenuComponent<MenuTopNav>.Refresh();
            }
            else
            {
                CheckVehicleParamFileUpdate(msgPara.stResultInfo, ssPlayerProfile.NetTaskType.vehicleParam, ENMCLIENTERRORCODE.ENMERR_CARPARAMISOLD);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
    }


    /// <summary>
    /// Set when a special-refit request is sent and cleared first thing in its response handler, so
    /// further requests are ignored while one is pending.
    /// </summary>
    static public bool bRequestintRefitting = false;
    static public void RequestVehicleRefitting(uint dwCarID)
    {
        if (bRequestintRefitting) { return; }
        ssVehicleInfo info = QueryVehicleInfo(dwCarID);
        if (null != info)
        {
            uint dwRefitLevel = info.bRefitLevel;
            uint dwMaxRefitLevel = ssGame.Instance.m_PlayerProfile.GetRCarMaxLevel(dwCarID);
            // Nothing is sent once the refit level reaches the profile's maximum, or when the next
            // level has no info.
            if (dwRefitLevel < dwMaxRefitLevel)
            {
                var vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(dwCarID);
                var nextRefitInfo = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(dwCarID,dwRefitLevel + 1);
                if (null != nextRefitInfo)
                {
                    uint dwUpgradeTrophy = 0;
                    uint dwUpgradeGold = 0;
                    // Each currency is charged only when the next level prices it above zero, and
                    // each charged currency must be affordable. For example, 500 gold and 0
                    // trophies with 800 gold on hand sends dwPaidGod 500 and dwPaidTrophy 0. A
                    // shortfall in either shows a charge popup and returns before sending.
                    if (nextRefitInfo.dwUpgrateGold > 0)
                    {
                        if (nextRefitInfo.dwUpgrateGold <= ssPlayerInfo.Gold)
                        {
                            dwUpgradeGold = nextRefitInfo.dwUpgrateGold;
                        }
                        else
                        {
                            object[] okobj = { nextRefitInfo.dwUpgrateGold, ssPlayerInfo.Gold };
                            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeGold, null, Localization.instance.Get("NotEnoughGold"), okobj);
                            return;
                        }
                    }
                    if (nextRefitInfo.dwUpgrateTrophy > 0)
                    {
                        if(nextRefitInfo.dwUpgrateTrophy <= ssPlayerInfo.Trophy)
                        {
                            dwUpgradeTrophy = nextRefitInfo.dwUpgrateTrophy;
                        }
                        else
                        {
                            object[] okobj = { nextRefitInfo.dwUpgrateTrophy, ssPlayerInfo.Trophy };
                            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeTrophy, null, Localization.instance.Get("NotEnoughTrophy"), okobj);
                            return;
                        }
                    }
                    //do further
                    CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_SPECIALREFIT);
                    CSReqSpecialCarRefitPara msgPara = msg.stMsgPara.stCSReqSpecialCarRefitPara;
                    msgPara.dwVehicleID = info.NativeID;
                    msgPara.dwPaidGod = dwUpgradeGold;
                    msgPara.dwPaidTrophy = dwUpgradeTrophy;
                    // The pending flag is set just before sending, so the early returns above
                    // never leave it set.
                    bRequestintRefitting = true;
                    Network.Instance.SendCSMsg(ref msg, ResponseVehicleRefitting);
                    MenuLoading.Create(Localization.instance.Get("Refitting"));
                }
            }
        }
    }

    static void ResponseVehicleRefitting(CSMsgResult result, CSMsg msg)
    {
        // Cleared before anything else, so any delivered callback, success or failure, lets a new
        // refit be requested.
        bRequestintRefitting = false;
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResSpecialCarRefitPara msgPara = msg.stMsgPara.stCSResSpecialCarRefitPara;
            if(ssUtil.IsSuccessfulResponse(msgPara.stResultInfo))
            {
                // Looked up by the reply's ID as an exact key. An unknown ID skips the level
                // update but still updates currency and menus.
                uint dwCarID = msg.stMsgPara.stCSResSpecialCarRefitPara.dwVehicleID;
                ssVehicleInfo info = QueryVehicleInfo(dwCarID);
                if (null != info)
                {
                    info.bRefitLevel = (byte)msg.stMsgPara.stCSResSpecialCarRefitPara.bRefitLv;
                }
                // Each currency is updated from the reply only when some of it was consumed.
                if (msgPara.dwConsumedGold > 0)
                {
                    ssPlayerInfo.Gold = (int)msgPara.dwCurGold;
                }
                if (msgPara.dwConsumedTrophy > 0)
                {
                    ssPlayerInfo.Trophy = (int)msgPara.dwCurTrophy;
                }

                //show effect
                if (MenuComponent<MenuRefittingMod>.HasInstance)
                {
                    MenuComponent<MenuRefittingMod>.Instance.bUpgradeRefresh = true;
                    // LevelUpIndex is read before Refresh and then passed to the level-up effect.
                    int index = MenuComponent<MenuRefittingMod>.Instance.LevelUpIndex;
                    MenuComponent<MenuRefittingMod>.Refresh();
                    MenuComponent<MenuRefittingMod>.Instance.PlayLevelUpEffect(index);
                }
                if (MenuComponent<MenuGarage>.HasInstance)
                {
                    MenuComponent<MenuGarage>.Refresh();
                }
                MenuComponent<MenuTopNav>.Refresh();
            }
            else
            {
                // Failures are checked against the refit-level file and its outdated error, not
                // the vehicle param file.
                CheckVehicleParamFileUpdate(msgPara.stResultInfo, ssPlayerProfile.NetTaskType.RCarLevel, ENMCLIENTERRORCODE.ENMERR_RCARLEVEL_ISOLD);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
    }


    /// <summary>
    /// Returns the stored ID of the first entry that IsTheSame matches with nativeID; 0 means no
    /// vehicle matched.
    /// </summary>
    public static uint GetActualID(uint nativeID)
    {
        foreach(uint id in ssVehicleData.m_VehicleList.Keys)
        {
            if (ssVehicleInfo.IsTheSame(nativeID, id))
            {
                return m_VehicleList[id].ID;
            }
        }
        return 0;
    }
}
