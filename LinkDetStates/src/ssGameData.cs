using Protocol;
using SSRes;

using System.Collections.Generic;
using UnityEngine;

public class ssGameData
{
    /// <summary>
    /// Stone skills from the last successful start response, keyed by wStoneSkillID. InitGemSkills
    /// rebuilds the table, so when an ID repeats only the last entry with that ID is kept.
    /// </summary>
    public static Dictionary<ushort, StoneSkill> m_GemSkills = new Dictionary<ushort, StoneSkill>();
    /// <summary>
    /// Checkpoint values copied from JewelStoneCheckPoint on each successful start. The list is
    /// cleared before it is filled, so entries from an earlier run do not carry over.
    /// </summary>
    public static List<int> m_GemBoxCheckPoint = new List<int>();
    /// <summary>
    /// Checkpoint values copied from VehicleFragCheckPoint on each successful start. Like
    /// m_GemBoxCheckPoint, it is cleared before it is filled.
    /// </summary>
    public static List<int> m_VehicleFragCheckPoint = new List<int>();

    /// <summary>
    /// StartGame sets this flag, and ResetStartGameFlag, OnGameSceneLoadingComplete and the failure
    /// paths of ResponseStartGame clear it. While it is true, RequestStartGame returns without
    /// doing anything, so a second request cannot be sent during the round trip.
    /// </summary>
    public static bool m_IsStartGame = false;
    public static int AutoTestCount = 0;
    /// <summary>
    /// Level config chosen by LoadDriftWorldScene from the per-language config file. Every call
    /// first resets it to null, so it stays null when the file, the parsed array or the chosen
    /// entry is missing.
    /// </summary>
    public static DriftModeLevelSpecialsCfg m_DriftModeLevelCfg = null;

	/// <summary>
	/// End-game response stored by ResponseEndGame before EndGame runs, either directly or from a
	/// popup callback. EndGame reads it from here instead of taking a parameter. A successful start
	/// clears it so that a previous run's result does not linger.
	/// </summary>
	public static CSResEndGamePara m_SingleEndGameResult;

	/// <summary>
	/// Largest value the 32-bit dwScore field can hold. RequestEndGame clamps to it: a score of
	/// 5,000,000,000 goes out as 4,294,967,295 in dwScore, while ullNewFinalScore carries the full
	/// value.
	/// </summary>
	public const long MAX_ENDGAME_SCORE = (long)System.UInt32.MaxValue;

    /// <summary>
    /// Chooses which match fields StartGame fills. Normal sends the race mode with both match IDs
    /// set to 0, Prix sends the selected prix match ID, and WorldPVP sends the world PVP match ID;
    /// the last two send game mode 0. Outside Normal, station starts skip the play-count and energy
    /// checks in RequestStartGame.
    /// </summary>
    public static StartGameMode m_StartGameMode = StartGameMode.Normal;

    public enum StartGameMode
    {
        Normal,
        Prix,
        WorldPVP,
    }

    /// <summary>
    /// Clears the table before filling it, so skills from an earlier start never remain. Only the
    /// first bStoneSkillNum entries of astStoneSkill are read; later array slots are ignored.
    /// </summary>
    public static void InitGemSkills(JewelStoneSkillInfo gemsSkill)
    {
        m_GemSkills.Clear();
        for (int i = 0; i < gemsSkill.bStoneSkillNum; i++)
        {
            m_GemSkills[gemsSkill.astStoneSkill[i].wStoneSkillID] = gemsSkill.astStoneSkill[i];
        }
    }

    /// <summary>
    /// Maps the exact value 10000000 to 0 and returns every other value unchanged: 10000000 gives 0
    /// and 9999999 gives 9999999. RequestEndGame passes several min-type statistics through this
    /// mapping before it sends them.
    /// </summary>
    static int GameDataStaticMgrGetRealMinValue(int value)
    {
        if (value == 10000000)
        {
            return 0;
        }
        return value;
    }

    /// <summary>
    /// Same mapping as the int overload, for unsigned values. The compiler picks this overload or
    /// the int one from the argument's type at each call in RequestEndGame.
    /// </summary>
    static uint GameDataStaticMgrGetRealMinValue(uint value)
    {
        if (value == 10000000u)
        {
            return 0;
        }
        return value;
    }

    /// <summary>
    /// In-place forms of the same mapping. RequestEndGame passes array elements by ref, so the
    /// stored element itself is rewritten rather than a copy.
    /// </summary>
    static void GameDataStaticMgrGetRealMinValue(ref int value)
    {
        if (value == 10000000)
        {
            value = 0;
        }
    }
    
    static void GameDataStaticMgrGetRealMinValue(ref uint value)
    {
        if (value == 10000000u)
        {
            value = 0;
        }
    }

    /// <summary>
    /// StartGame schedules this method by name through CoroutineManager.Invoke, so the string there
    /// must keep matching this method's name.
    /// </summary>
    public static void ResetStartGameFlag()
    {
        m_IsStartGame = false;
    }

    /// <summary>
    /// OK callback of the prompt shown when a start fails with a hollowString message. It sends the
    /// start again, which works because ResponseStartGame has already cleared m_IsStartGame.
    /// </summary>
    static void RestartGame()
    {
        RequestStartGame();
    }

    /// <summary>
    /// Entry point for a start; it returns at once while m_IsStartGame is set. A station race in
    /// Normal start mode goes through the common or elite check chosen by level type, and a level
    /// type that is neither starts nothing. A station race in Prix or WorldPVP mode starts
    /// directly. Every other race mode needs at least one tire; without one, an OK/Cancel popup
    /// offers ssPlayerInfo.ChargeHeart.
    /// </summary>
    public static void RequestStartGame()
    {
        if (m_IsStartGame)
            return;

        if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_STATION)
        {
            if (m_StartGameMode == StartGameMode.Normal)
            {
                if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_COMMON)
                {
                    if (CanCommonStationGameStart())
                    {
                        StartGame();
                    }
                }
                else if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE)
                {
                    if (CanEliteStationGameStart())
                    {
                        StartGame();
                    }
                }
            }
            else
            {
                StartGame();
            }
        }
        else if (ssPlayerInfo.Tire > 0)
        {
            StartGame();
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeHeart, null, Localization.instance.Get("NotEnoughTire"));
        }
    }

    /// <summary>
    /// Returns true only when a level data object and the selected level's config both exist, at
    /// least one free play is left, and the energy cost for the selected level and rate does not
    /// exceed current energy. Every false case except a missing object or config shows a prompt: a
    /// VIP offer when VIP adds plays and the VIP tag is open, a notice that free plays are used up,
    /// or the energy purchase flow.
    /// </summary>
    public static bool CanCommonStationGameStart()
    {
        ssBaseLevelData obj = LevelDataFactory.Instance().GetLevelDataObj();
        if (obj != null)
        {
            SingleStationCfg cfg = obj.GetLevelCfg(obj.m_SelectedLevelID);
            if (cfg != null)
            {
                // Zero or negative free plays ends the check here. The popup only informs the
                // player or redirects them; this branch never sends the start itself.
                if (obj.GetLeftFreePlayNum(obj.m_SelectedLevelID) <= 0)
                {
                    int vip = 0;
                    uint num = ssVipData.GetVipID_PlayStationNormalNumAdded(ref vip);
                    if (num > 0 && !ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_VIP))
                    {
                        string str = string.Format(Localization.instance.Get("NormalLevel_PlayStationNormalNum"), num, vip);
                        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyVIP_PlayStationNormalNum, null, str);
                    }
                    else
                    {
                        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("CommonLevel_FreePlayNumFull"));
                    }
                    return false;
                }
                else
                {
                    // Equal cost and energy is allowed: cost 6 with energy 6 passes, while cost 7
                    // with energy 6 opens the energy purchase and returns false.
                    if (obj.GetEnergyCost(obj.m_SelectedLevelID, obj.m_SelectedRateID) > ssPlayerInfo.Energy)
                    {
                        ssItemData.BuyEnergyBeforeStartGame();
                        return false;
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Ticket cost of the next extra elite play. CanEliteStationGameStart writes it and reads it in
    /// its own branches for the message text and the purchase shortfall.
    /// </summary>
    private static int stationTicketNeed = 0;

    /// <summary>
    /// Elite counterpart of CanCommonStationGameStart, with an extra cap on paid plays and a ticket
    /// cost for each extra play. It returns true only when free plays remain and energy covers the
    /// cost. The ticket path never returns true here; after the player confirms, the start goes
    /// through StartGameWithStationTicket instead.
    /// </summary>
    static bool CanEliteStationGameStart()
    {
        ssBaseLevelData obj = LevelDataFactory.Instance().GetLevelDataObj();
        if (obj != null)
        {
            SingleStationCfg cfg = obj.GetLevelCfg(obj.m_SelectedLevelID);
            if (cfg != null)
            {
                // Once the extra plays already used reach cfg.bExtraPlayNum, no more paid plays
                // are offered, even if tickets are available. This cap is checked before the
                // free-play count.
                if (ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.astStaionInfo[obj.m_SelectedLevelID].bExtraPlayNum >= cfg.bExtraPlayNum)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("EliteLevel_ExtraPlayNumFull"));
                    return false;
                }
                else if (obj.GetLeftFreePlayNum(obj.m_SelectedLevelID) <= 0)
                {
                    // The cost is indexed by the number of extra plays used so far: with 2 used,
                    // szExtraCost[2] is the price of the third extra play.
                    stationTicketNeed = (int)cfg.szExtraCost[ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.astStaionInfo[obj.m_SelectedLevelID].bExtraPlayNum];
                    int vip = 0;
                    uint num = ssVipData.GetVipID_PlayStationEliteNumAdded(ref vip);
                    // The order of the branches matters. The not-for-sale notice is checked first,
                    // then enough tickets leads to a confirmation, then the VIP offer, and only
                    // otherwise the ticket purchase.
                    if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[10000011], SSRes.SaleTagType.SaleTag_NoLimit) && ssPlayerInfo.StationTicket < stationTicketNeed)
                    {
                        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("TicketNotSale"));
                    }
                    else if (ssPlayerInfo.StationTicket >= stationTicketNeed)
                    {
                        string strContent = string.Format(Localization.instance.Get("EliteLevel_FreePlayNumFull"), stationTicketNeed);
                        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, StartGameWithStationTicket, null, strContent);
                    }
                    else if (num > 0 && !ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_VIP))
                    {
                        string str = string.Format(Localization.instance.Get("EliteLevel_PlayStationEliteNum"), num, vip);
                        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyVIP_PlayStationEliteNum, null, str);
                    }
                    else
                    {
                        // Buys only the shortfall: a need of 5 with 2 tickets held asks for 3.
                        // This branch is reached only when the tickets held are below the need, so
                        // the amount is always positive.
                        ssItemData.BuyStationTicket(stationTicketNeed - ssPlayerInfo.StationTicket);
                    }

                    return false;
                }
                else
                {
                    if(obj.GetEnergyCost(obj.m_SelectedLevelID, obj.m_SelectedRateID) > ssPlayerInfo.Energy)
                    {
                        ssItemData.BuyEnergyBeforeStartGame();
                        return false;
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// OK callback of the normal VIP offer. It stores the current garage state in
    /// MenuTopNav.m_StateFrom, then switches the garage to the VIP purchase state.
    /// </summary>
    static void BuyVIP_PlayStationNormalNum()
    {
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);

        int vipLevel = 0;
        uint remainNum = ssVipData.GetVipID_PlayStationNormalNumAdded(ref vipLevel);
    }

    /// <summary>
    /// Elite counterpart of BuyVIP_PlayStationNormalNum, with the same state switch.
    /// </summary>
    static void BuyVIP_PlayStationEliteNum()
    {
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);

        int vipLevel = 0;
        uint remainNum = ssVipData.GetVipID_PlayStationEliteNumAdded(ref vipLevel);
    }

    /// <summary>
    /// Runs after the ticket confirmation, possibly some time after CanEliteStationGameStart, so
    /// energy is checked again here. With no level data object the check is skipped and the start
    /// goes ahead.
    /// </summary>
    static void StartGameWithStationTicket()
    {
        ssBaseLevelData obj = LevelDataFactory.Instance().GetLevelDataObj();
        if (obj != null && obj.GetEnergyCost(obj.m_SelectedLevelID, obj.m_SelectedRateID) > ssPlayerInfo.Energy)
        {
            ssItemData.BuyEnergyBeforeStartGame();
        }
        else
        {
            StartGame();
        }
    }

    /// <summary>
    /// Builds and sends the start request. The race mode is rewritten before the item list and the
    /// game mode are filled, so both use the final mode. ResponseStartGame releases the loading
    /// screen shown at the end when the start fails.
    /// </summary>
    static void StartGame()
    {
        m_IsStartGame = true;
        // Timed fallback: the flag is cleared 20 seconds later even if neither the response nor
        // the scene load has cleared it. The method is named by a string, so renaming
        // ResetStartGameFlag means changing this string too.
        CoroutineManager.Invoke(typeof(ssGameData), "ResetStartGameFlag", 20.0f);

        // ConsumeCount tracks item use during the run. It starts from 0 here; RequestEndGame
        // reports items whose count is above 0, and RequestQuitGame adds it back to Count.
        foreach (ssItemInfo iteminfo in ssItemData.m_ItemList.Values)
        {
            iteminfo.ConsumeCount = 0;
        }

        // Stores the player's own ID, name, portrait, car and racer in the PVP info before the
        // request is built.
        ssPvpData.m_PvpInfo.m_SelfID = ssPlayerInfo.ID;
        ssPvpData.m_PvpInfo.m_SelfName = ssPlayerInfo.NickName;
        ssPvpData.m_PvpInfo.m_SelfURL = StringUtility.UTF8BytesToString(ref ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.szPlayerPotraitURL);
        ssPvpData.m_PvpInfo.m_SelfCarID = ssPlayerInfo.CurVehicleID;
        ssPvpData.m_PvpInfo.m_SelfRacerID = ssPlayerInfo.CurRacerID;

        CSMsg packet = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_CS_REQ_STARTGAME);
        CSReqStartGamePara req = packet.stMsgPara.stReqStartGamePara;
        // Client time in whole seconds since 1970, taken from ssUtil.
        req.dwClientTime = (uint)ssUtil.GetNowSecondsSinc1970();

        req.bVipLevel = (byte)ssVipData.m_VipLevel;

        // The request carries the vehicle's NativeID, not the list key CurVehicleID. The current
        // vehicle has to be present in m_VehicleList at this point.
        req.dwVehicleID = ssVehicleData.m_VehicleList[ssPlayerInfo.CurVehicleID].NativeID;

        req.dwRacerID = ssPlayerInfo.CurRacerID;

        // The seed is cast to 16 bits. ResponseStartGame resets StartGameRandSeed to 0 once the
        // start succeeds.
        req.wSequence = (ushort)ssPlayerInfo.StartGameRandSeed;
        req.dwFriendIDofRelay = ssFriendRelayInfo.dwCurrentBindFriendUID;

        // A weapon is sent only in DF and station races, and only while an Arsenal instance
        // exists; otherwise bWeaponNum stays as built.
        if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_DF || ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_STATION)
        {
            if (null != Arsenal.Instance)
            {
                req.bWeaponNum = 1;
                req.WeaponIDArray[0] = ssPlayerInfo.CurWeaponID;
            }
        }

        if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_STATION)
        {
            // Only Normal station starts carry a station ID, rate and config version; Prix and
            // WorldPVP station starts leave those fields as built. Level type COMMON sends station
            // type 0, ELITE sends 1, and any other type leaves the field untouched.
            if (m_StartGameMode == StartGameMode.Normal)
            {
                ssBaseLevelData obj = LevelDataFactory.Instance().GetLevelDataObj();

                req.wStartStationID = (ushort)obj.m_SelectedLevelID;
                req.bStartRateID = (byte)obj.m_SelectedRateID;
                req.dwStationCfgVersion = obj.m_dwVersion;
                if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_COMMON)
                {
                    req.bStationType = 0;
                }
                else if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE)
                {
                    req.bStationType = 1;
                }
            }
        }

        // Star races send the ID of the selected star scoring method.
        if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_STAR)
        {
            req.bStarScoreMethod = (byte)ssStarModeData.id;
        }

        // Each relay entry is written at the same index as in the selected list. A vehicle in the
        // player's own list sends its NativeID, an assist car sends its own ID, and a vehicle that
        // is neither leaves dwVehicleID as built.
        if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_RELAY)
        {
            req.bHasRelayReqStartGameInfo = 1;
            req.stRelayReqStartGameInfo.bRelayVehicleNum = (byte)ssVehicleRelayData.GetVehicleSelectedNum();
            List<uint> selectdVehicleIDList = new List<uint>();
            ssVehicleRelayData.GetCarIDSelected(ref selectdVehicleIDList);
            for (int i = 0; i < selectdVehicleIDList.Count; i++)
            {
                uint vehicleID = selectdVehicleIDList[i];
                if (ssVehicleData.m_VehicleList.ContainsKey(vehicleID) == true)
                {
                    req.stRelayReqStartGameInfo.astRelayVehicleInfoArray[i].dwVehicleID = ssVehicleData.m_VehicleList[vehicleID].NativeID;
                }
                else if (ssVehicleRelayData.IsAssistCar(vehicleID) == true)
                {
                    req.stRelayReqStartGameInfo.astRelayVehicleInfoArray[i].dwVehicleID = vehicleID;
                }
                // The leader flag is set for every entry, whichever ID branch was taken above.
                if (ssVehicleRelayData.IsLeaderCar(vehicleID) == true)
                {
                    req.stRelayReqStartGameInfo.astRelayVehicleInfoArray[i].bIsMaterVehicle = (byte)1;
                }
                else
                {
                    req.stRelayReqStartGameInfo.astRelayVehicleInfoArray[i].bIsMaterVehicle = (byte)0;
                }
            }

            req.stRelayReqStartGameInfo.bTeamSkillNum = (byte)ssVehicleRelayData.m_selectedSkillList.Count;
            // The loop bound is the count byte just written, so the number of skill IDs written
            // matches the count sent.
            for (int i = 0; i < req.stRelayReqStartGameInfo.bTeamSkillNum; ++i)
            {
                req.stRelayReqStartGameInfo.szSkillIDArray[i]=(byte)ssVehicleRelayData.m_selectedSkillList[i];
            }
        }

        // Mode rewrite, in Normal start mode only. NORMAL first becomes COMBO when the new single
        // race tag is open. NORMAL, COMBO or THEME_TRACK is then resolved again: THEME_TRACK if
        // the saved ThemeTrackModeSelect preference picks the theme and its tag is open, else
        // COMBO if that tag is open, else NORMAL. The result is written back to
        // ssPlayerInfo.m_RaceMode, where it stays for later starts and for WaitSubTireAnim.
        if (m_StartGameMode == StartGameMode.Normal)
        {
            if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_NORMAL)
            {
                if (!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_NEWSINGLERACEMODE))
                {
                    ssPlayerInfo.m_RaceMode = GameMode.GAMEMODE_COMBO;
                }
            }
            if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_NORMAL || ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_COMBO || ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_THEME_TRACK)
            {
                ThemeModeSelect.SelectCurMode curMode = (ThemeModeSelect.SelectCurMode)PlayerPrefs.GetInt("ThemeTrackModeSelect", 0);
                if (curMode == ThemeModeSelect.SelectCurMode.SelectCurMode_Theme && !ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_THEME_TRACK))
                {
                    ssPlayerInfo.m_RaceMode = GameMode.GAMEMODE_THEME_TRACK;
                }
                else if (!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_NEWSINGLERACEMODE))
                {
                    ssPlayerInfo.m_RaceMode = GameMode.GAMEMODE_COMBO;
                }
                else
                {
                    ssPlayerInfo.m_RaceMode = GameMode.GAMEMODE_NORMAL;
                }
                // Marks the request as coming from a guild raid challenge, only for the modes
                // resolved above.
                if (MenuMotorcadeRaid.isChallengeInRaid)
                {
                    req.bIsFromGuild = 1;
                }
            }
        }

        // Lists each item ticked in MenuShop.m_Checked that exists in the item list with a nonzero
        // count, in dictionary order. Item 41 is left out in DF, station, star, relay and theme
        // track races. Because the mode was rewritten above, a NORMAL start that became
        // THEME_TRACK also skips it. checktmp is both the next free slot and the final count.
        int checktmp = 0;
        foreach (KeyValuePair<uint, bool> pair in MenuShop.m_Checked)
        {
            if (ssItemData.m_ItemList.ContainsKey(pair.Key))
            {
                if (pair.Value == true)
                {
                    if (ssItemData.m_ItemList[pair.Key].Count != 0)
                    {
                        if (pair.Key == 41 && (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_DF || ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_STATION || ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_STAR || ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_RELAY || ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_THEME_TRACK))
                        {
                            continue;
                        }
                        req.UseItemID[checktmp] = pair.Key;
                        checktmp = checktmp + 1;
                    }
                }
            }
        }

        // Set after the loop, so it equals the number of items actually placed in UseItemID.
        req.bUseItemNum = (byte)checktmp;

        // The three start modes are exclusive. Only Normal sends the race mode; Prix and WorldPVP
        // each send only their own match ID, with the other ID set to 0.
        switch (m_StartGameMode)
        {
            case StartGameMode.Normal:
                req.bGameMode = (byte)ssPlayerInfo.m_RaceMode;
                req.dwMatchID = 0;
                req.dwPVPMatchID = 0;
                break;
            case StartGameMode.Prix:
                req.bGameMode = 0;
                req.dwMatchID = ssPrixData.m_CurrentSelectedMatchID;
                req.dwPVPMatchID = 0;
                break;
            case StartGameMode.WorldPVP:
                req.bGameMode = 0;
                req.dwMatchID = 0;
                req.dwPVPMatchID = ssWorldPVPData.m_CurrentWorldPVPMatchID;
                break;
        }

        // Both friend challenge modes send the opponent's ID, taken from the PVP info.
        if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_FRIEND_CHALLENGE || ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_SEND_A_CHALLENGE)
        {
            req.dwChallengeFriendUID = ssPvpData.m_PvpInfo.m_OthorID;
        }

        // Versions of three config files, read through ssPlayerProfile.GetFileVersion.
        req.dwDFModeEventVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.FlightModeEvent);
        req.dwStationBaseFormationVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.StationBaseFormation);
        req.dwStationFormationVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.StationFormation);
            
        // ResponseStartGame receives the result; nothing after this line waits for it.
        Network.Instance.SendCSMsg(ref packet, ResponseStartGame);

        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// Maps the game mode in the response to the world's mode. COMBO becomes COMBO_OIL, STATION and
    /// STAR both become STATION, and BOSS, RELAY, ITEM_RACE and THEME_TRACK map to modes of the
    /// same name. Any other value, DF included, falls back to NORMAL.
    /// </summary>
    public static void SetCommonStartPara(CSResStartGamePara para)
    {
        if (para.bGameMode == (byte)GameMode.GAMEMODE_COMBO)
        {
            ssGameWorld.gameMode = ssGameWorld.GameMode.GAMEMODE_COMBO_OIL;
        }
        else if (para.bGameMode == (byte)GameMode.GAMEMODE_BOSS)
        {
            ssGameWorld.gameMode = ssGameWorld.GameMode.GAMEMODE_BOSS;
        }
        else if (para.bGameMode == (byte)GameMode.GAMEMODE_STATION || para.bGameMode == (byte)GameMode.GAMEMODE_STAR)
        {
            ssGameWorld.gameMode = ssGameWorld.GameMode.GAMEMODE_STATION;
        }
        else if (para.bGameMode == (byte)GameMode.GAMEMODE_RELAY)
        {
            ssGameWorld.gameMode = ssGameWorld.GameMode.GAMEMODE_RELAY;
        }
        else if (para.bGameMode == (byte)GameMode.GAMEMODE_ITEM_RACE)
        {
            ssGameWorld.gameMode = ssGameWorld.GameMode.GAMEMODE_ITEM_RACE;
        }
        else if (para.bGameMode == (byte)GameMode.GAMEMODE_THEME_TRACK)
        {
            ssGameWorld.gameMode = ssGameWorld.GameMode.GAMEMODE_THEME_TRACK;
        }
        else
        {
            ssGameWorld.gameMode = ssGameWorld.GameMode.GAMEMODE_NORMAL;
        }
    }

    /// <summary>
    /// Handles the start response. A transport failure or a failed result both release the loading
    /// screen and clear m_IsStartGame, so another start is possible. Only success schedules
    /// WaitSubTireAnim, which loads the race scene. The game mode, tire count, item counts and
    /// relay gold are applied before the result code is checked, so they change even when the start
    /// is refused.
    /// </summary>
    static void ResponseStartGame(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.CS_MSG_OK)
        {
            CSResStartGamePara res = msg.stMsgPara.stResStartGamePara;

            SetCommonStartPara(res);

            // Records when the tire count dropped. The response is compared with the local count
            // before that count is overwritten below: 5 local and 4 returned stores the time,
            // while 5 and 5 does not.
            if ((long)res.dwCurTireNum < ssPlayerInfo.Tire)
            {
                ssHeartData.lastRealTireTime = Time.realtimeSinceStartup;
            }

            ssPlayerInfo.Tire = (int)res.dwCurTireNum;
            ssPlayerInfo.m_SelfPlayerBaseInfo.dwTire = res.dwCurTireNum;

            for (int i = 0; i < res.bChangedGameItemNum; ++i)
            {
                GameItemChangeInfo iteminfo = res.astGameItemChangeInfo[i];
                if (ssItemData.m_ItemList.ContainsKey(iteminfo.dwItemID) == true)
                {
                    // Count becomes current plus used: 3 current and 1 used gives 4. Only items
                    // already in the local list are updated; unknown IDs are skipped.
                    ssItemData.m_ItemList[iteminfo.dwItemID].Count = (int)iteminfo.dwCurNum + (int)iteminfo.dwUsedNum;
                }
            }
            // A bound relay friend costs wRelayGoldConsume gold, which is subtracted from the
            // local total right away.
            if (ssFriendRelayInfo.dwCurrentBindFriendUID > 0)
            {
                ssPlayerInfo.Gold = ssPlayerInfo.Gold - ssFriendRelayInfo.wRelayGoldConsume;
            }

            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                // These four timers stop for the race. RequestEndGame and RequestQuitGame restart
                // the tire, energy and physical point timers.
                ssHeartData.StopRefillTireTiming();

                ssEnergyData.StopRefillEnergyTiming();

                dwPhysicalPointDate.StopRefillPhysicalPointTiming();

                dwSkillPointData.StopRefillSkillPointTiming();

                ssPlayerInfo.Instance.m_LastPassPlayerID = 0;

                ssPlayerInfo.StartGameRandSeed = 0;
                // Saves the current vehicle and racer IDs before the values from the response
                // replace them below.
                ssPlayerInfo.SaveNotInGameVehicleAndRacerID();
                ssPlayerInfo.CurRacerID = res.stStartGameData.stRacerInfo.dwID;

                ssRacerInfo.CurRacerInfo = res.stStartGameData.stRacerInfo;

                ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwCurRacerID = res.stStartGameData.stRacerInfo.dwID;

                ssPlayerInfo.Instance.RemoteVehiclePhyParam = res.stStartGameData.stVehicleParam;

                ssPlayerInfo.Instance.StartGameDataParam = res.stStartGameData;

                // CurVehicleID and the base info both take the vehicle ID from the returned
                // vehicle parameters, not from the ID that was sent.
                ssPlayerInfo.CurVehicleID = ssPlayerInfo.Instance.RemoteVehiclePhyParam.dwVehicleID;
                ssPlayerInfo.m_SelfPlayerBaseInfo.stCurCar.dwVehicleID = ssPlayerInfo.Instance.RemoteVehiclePhyParam.dwVehicleID;

                // The ratio arrives in thousandths: 1500 becomes 1.5.
                ssPlayerInfo.Instance.BuyInGameRatio = ((float)res.stStartGameData.wBuyInGameRatio) * 0.001f;
                ssPlayerInfo.Instance.FirstBuyGasTrophyPrice = res.stStartGameData.dwEmergencyGasTrophyPrice;
                ssPlayerInfo.Instance.FirstBuyGasGoldPrice = res.stStartGameData.dwEmergencyGasGoldPrice;

                ssNetTextureMgr.Instance.ReleaseAllTextures();

                MenuComponent<MenuTopNav>.Refresh();
                // The heart animation on the quick start menu runs only outside WorldPVP, station
                // and star races.
                if (m_StartGameMode != StartGameMode.WorldPVP && ssPlayerInfo.m_RaceMode != GameMode.GAMEMODE_STATION && ssPlayerInfo.m_RaceMode != GameMode.GAMEMODE_STAR)
                {
                    MenuComponent<MenuQuickStart>.Refresh();
                    MenuComponent<MenuQuickStart>.Instance.FlyHeartToStartButton();
                }

                // The scene load is delayed by 1.3 seconds through a call by name, so
                // WaitSubTireAnim has to keep this name.
                CoroutineManager.Invoke(typeof(ssGameData), "WaitSubTireAnim", 1.3f);

                // Drops the previous run's end result, so EndGame cannot pick it up for this run.
                m_SingleEndGameResult = null;

                ssPlayerInfo.Instance.m_bRandItemActed = false;

                // The skill buffer is cleared before the returned vehicle skills are added, so
                // only the skills from this start remain.
                VehicleSkillBuffer.Clear();
                if (res.stStartGameData.bVehicleSkillNum > 0)
                {
                    for (byte i = 0; i < res.stStartGameData.bVehicleSkillNum; ++i)
                    {
                        VehicleSkillBuffer.SetSkill(res.stStartGameData.astVehicleSkill[i]);
                    }
                }

                InitGemSkills(res.stStartGameData.stJewelStoneSkillInfo);
                m_GemBoxCheckPoint.Clear();
                for (int i = 0; i < res.stStartGameData.bJewelStoneBoxNum; ++i)
                {
                    m_GemBoxCheckPoint.Add((int)res.stStartGameData.JewelStoneCheckPoint[i]);
                }
                m_VehicleFragCheckPoint.Clear();
                for (int i = 0; i < res.stStartGameData.bVehicleFragBoxNum; ++i)
                {
                    m_VehicleFragCheckPoint.Add((int)res.stStartGameData.VehicleFragCheckPoint[i]);
                }

                // Boss configs, relay state and award levels are reset from the same start data.
                // AwardLevelMgr receives the stage info as active only when bHasAwardStageInfo is
                // above 0.
                ssPlayerProfile.Instance.ReplaceAllBossCfgInStartGame(res.stStartGameData);
                RelayModeManager.Initialize();
                AwardLevelMgr.InitAwardLevel(
                    res.stStartGameData.bHasAwardStageInfo > 0,
                    res.stStartGameData.stAwardStageInfo
                );

                // Both special states are cleared at the start of every successful run;
                // RequestQuitGame clears them as well.
                ssPlayerVehicle.InNormalBossMode = false;
                ssPlayerVehicle.InRockFallMode = false;
            }
            else
            {
                // Message for the restart prompt. It stays empty unless result 5111 or 5173 fills
                // it, and an empty value selects the plain notice below.
                string hollowString = string.Empty;
                if (res.stResultInfo.wID == 5084)
                {
                    // For result 5084, the opponent's point-info privacy flag is set in the friend
                    // list, the sorted list is rebuilt and the friend menu is refreshed. The
                    // opponent's ID is used as the key into m_FriendList.
                    ssPlayerInfo.SetPrivacyFlag(ref ssFriendData.m_FriendList[ssPvpData.m_PvpInfo.m_OthorID].szPrivacyFlag, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAGIDX_POINTINFO, true);
                    ssFriendData.RebuildSortedFriendList();
                    MenuComponent<MenuFriend>.Refresh();
                }
                else if (res.stResultInfo.wID == 5091)
                {
                    // For result 5091, the local VIP level and VIP end time are set to zero.
                    ssVipData.m_VipLevel=0;
                    ssVipData.m_VipEndTime=0;
                }
                else if (res.stResultInfo.wID == 5098)
                {
                    uint curVehicleID = ssPlayerInfo.CurVehicleID;
                    // Only slot 0 of this array is ever used. It takes the first key of the
                    // vehicle list other than the vehicle being removed.
                    uint[] VehicleIDArray = new uint[ssVehicleData.m_VehicleList.Count];
                    foreach (var item in ssVehicleData.m_VehicleList.Keys)
                    {
                        if (item == curVehicleID)
                            continue;
                        VehicleIDArray[0] = item;
                        break;
                    }
                    // When the current vehicle is the only one in the list, no other key is found
                    // and CurVehicleID becomes 0 before that vehicle is removed.
                    ssPlayerInfo.CurVehicleID = VehicleIDArray[0];
                    ssVehicleData.m_VehicleList.Remove(curVehicleID);
                    if (MenuComponent<MenuGarage>.HasInstance)
                    {
                        MenuComponent<MenuGarage>.Refresh();
                    }
                    if (Garage.Instance != null)
                    {
                        Garage.Instance.Refresh();
                    }
                }
                else if (res.stResultInfo.wID == 5099)
                {
                    // For result 5099, the current racer is removed and the racer is set to ID
                    // 20001. The racer menus are then refreshed if they exist.
                    uint curRacerID = ssPlayerInfo.CurRacerID;
                    ssPlayerInfo.CurRacerID = 20001;
                    ssPlayerInfo.m_RacerList.Remove(curRacerID);
                    if (MenuComponent<MenuQuickStart>.HasInstance)
                    {
                        MenuComponent<MenuQuickStart>.Refresh();
                    }
                    if (MenuComponent<MenuRacer>.HasInstance)
                    {
                        MenuComponent<MenuRacer>.Refresh();
                    }
                }
                else if (res.stResultInfo.wID == 5111)
                {
                    // For result 5111, the new single race tag is opened when the response mode is
                    // COMBO and closed otherwise. The chosen message leads to the restart prompt,
                    // so a retry uses the updated tag in StartGame's mode rewrite.
                    ENMCLIENTTAGCLOSETTYPE tag = 0;
                    bool closed = false;
                    if (res.bGameMode == (byte)GameMode.GAMEMODE_COMBO)
                    {
                        tag = ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_NEWSINGLERACEMODE;
                        closed = false;
                        hollowString = Localization.instance.Get("EnableComboMode");
                    }
                    else
                    {
                        tag = ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_NEWSINGLERACEMODE;
                        closed = true;
                        hollowString = Localization.instance.Get("DisableComboMode");
                    }

                    ssUtil.SetClostTag(tag, closed);

                    MenuComponent<MenuQuickStart>.Refresh();
                }
                else if (res.stResultInfo.wID == 5173)
                {
                    hollowString = ssUtil.GetTipsString(res.stResultInfo);
                }

                // These result IDs force a notice whose confirmation calls ssPlayerInfo.Relogin,
                // and they take priority over any hollowString set above.
                if (res.stResultInfo.wID == 5154 || res.stResultInfo.wID == 5160 || res.stResultInfo.wID == 5161 || res.stResultInfo.wID == 5162 || res.stResultInfo.wID == 5201 ||
                    res.stResultInfo.wID == 5209 || res.stResultInfo.wID == 5210 || res.stResultInfo.wID == 5211 )
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, ssPlayerInfo.Relogin, null, ssUtil.GetTipsString(res.stResultInfo));
                }
                else if (string.IsNullOrEmpty(hollowString) == true)
                {
				    MenuPopUp.Create(MenuPopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, ssUtil.GetTipsString(res.stResultInfo));
                }
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, RestartGame, null, hollowString);
                }
                // Cleared after the popup is created, so RestartGame from the prompt can send a
                // new request.
                ResetStartGameFlag();
                MenuLoading.ReleaseObject();
            }
        }
        else
        {
            // Transport failure: the default handler runs with true here, while ResponseEndGame
            // passes false for its own transport failures.
            MenuLoading.ReleaseObject();
            Network.Instance.DefaultErrorHandler(true);
            ResetStartGameFlag();
        }
    }

    /// <summary>
    /// Called when the race scene has loaded, and clears m_IsStartGame without waiting for the
    /// timed reset. A Normal station race on a level whose rate record is below 1 and whose
    /// wDialogID2 is nonzero shows that dialog first, then continues with KeepGoing when the dialog
    /// ends. Every other case continues right away.
    /// </summary>
    private static void OnGameSceneLoadingComplete()
    {
        ssLogger.Log("OnGameSceneLoadingComplete");

        m_IsStartGame = false;

        ssBaseLevelData obj = LevelDataFactory.Instance().GetLevelDataObj();
        SingleStationCfg cfg = null;
        if (obj != null)
        {
            cfg = obj.GetLevelCfg(obj.m_SelectedLevelID);
        }
        if (obj != null && cfg != null && m_StartGameMode == StartGameMode.Normal && obj.GetRateRecord(obj.m_SelectedLevelID) < 1 && ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_STATION && cfg.wDialogID2 != 0)
        {
            MenuTalks.Instance.onFinished = KeepGoing;
            MenuTalks.Instance.ShowTalks(cfg.wDialogID2);
        }
        else
        {
            KeepGoing();
        }
    }

    /// <summary>
    /// Sets the game time scale back to 1 unless the game is paused, so a pause that is active when
    /// this runs keeps time stopped.
    /// </summary>
    private static void KeepGoing()
    {
        if (!ssGame.Paused)
        {
            ssUtil.SetGameTimeScale(1.0f);
        }
    }

    /// <summary>
    /// Custom loading step for every scene that WaitSubTireAnim loads. It returns the world's
    /// preloading enumerator for the scene loader to run.
    /// </summary>
    static System.Collections.IEnumerator OnGameSceneCustomLoading()
    {
        ssLogger.Log("OnGameSceneCustomLoading");
        return ssGameWorld.PreLoading();
    }

    /// <summary>
    /// Drift world loading step. It loads the drift sound list synchronously, prepares the
    /// play-once sound types and starts the drift background music, then yields once.
    /// </summary>
    static System.Collections.IEnumerator OnGameSceneCustomLoadingDriftMode()
    {
        ssLogger.Log("OnGameSceneCustomLoadingDriftMode");
        ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundListDrift");
        ssAudioManager.Instance.InitPlayOnlyOnceSoundType();
        ssAudioManager.PlayBGM(BGStatus.BGS_GAME_DriftWorld_Begin, true);
        yield return null;
    }

    /// <summary>
    /// Picks the scene from the race mode as rewritten in StartGame. Station and star share the
    /// station scene; DF, relay, item race and theme track each have their own; normal, combo and
    /// every other mode use the regular game scene. All of them finish in
    /// OnGameSceneLoadingComplete.
    /// </summary>
    public static void WaitSubTireAnim()
    {
        ssLogger.Log("WaitSubTireAnim");
        switch (ssPlayerInfo.m_RaceMode)
        {
            case GameMode.GAMEMODE_DF:
                ssSceneLoader.LoadSpecialGameScene(ESceneType.ST_DFGame, OnGameSceneLoadingComplete, OnGameSceneCustomLoading);
                break;
            case GameMode.GAMEMODE_STATION:
            case GameMode.GAMEMODE_STAR:
                ssSceneLoader.LoadSpecialGameScene(ESceneType.ST_Station, OnGameSceneLoadingComplete, OnGameSceneCustomLoading);
                break;
            case GameMode.GAMEMODE_RELAY:
                ssSceneLoader.LoadSpecialGameScene(ESceneType.ST_Relay, OnGameSceneLoadingComplete, OnGameSceneCustomLoading);
                break;
            case GameMode.GAMEMODE_ITEM_RACE:
                ssSceneLoader.LoadSpecialGameScene(ESceneType.ST_ItemRace, OnGameSceneLoadingComplete, OnGameSceneCustomLoading);
                break;
            case GameMode.GAMEMODE_THEME_TRACK:
                ssSceneLoader.LoadSpecialGameScene(ESceneType.ST_ThemeTrack, OnGameSceneLoadingComplete, OnGameSceneCustomLoading);
                break;
            default:
                ssSceneLoader.LoadGameScene(OnGameSceneLoadingComplete, OnGameSceneCustomLoading);
                break;
        }
    }

    /// <summary>
    /// Loads the drift world only when drift start data exists. The config array is read from the
    /// folder of the current language, and the track ID selects the entry; an ID outside the array
    /// falls back to entry 0, so with 12 configs, ID 15 uses cfgs[0]. The scene loads only when the
    /// chosen entry is not null. A missing file is logged, but a null parse result is not.
    /// </summary>
    public static void LoadDriftWorldScene()
    {
        m_DriftModeLevelCfg = null;
        if (dwNetWorkManager.DriftGameDataParam != null)
        {
            byte[] buffDrift = Utility.ReadFile("Config/" + Localization.instance.currentLanguage, "DriftModeLevelSpecialsCfg.bytes");
            if (buffDrift != null)
            {
                DriftModeLevelSpecialsCfg[] cfgs = ResourceManager.GetTDRData<DriftModeLevelSpecialsCfg>(buffDrift);
                if (cfgs != null)
                {
                    int trackLevelID = 0;
                    Logger.DebugLog("dwRacingTrackID=" + dwNetWorkManager.DriftGameDataParam.dwRacingTrackID);
                    if (dwNetWorkManager.DriftGameDataParam.dwRacingTrackID < cfgs.Length)
                        trackLevelID = (int)dwNetWorkManager.DriftGameDataParam.dwRacingTrackID;
                    m_DriftModeLevelCfg = cfgs[trackLevelID];
                    if (m_DriftModeLevelCfg != null)
                    {
                        ssSceneLoader.LoadSpecialGameScene(ESceneType.ST_DriftWorld, OnGameSceneLoadingComplete, OnGameSceneCustomLoadingDriftMode);
                    }
                }
            }
            else
            {
                Logger.DebugLog("can't find LocalConfig/DriftModeLevelSpecialsCfg file.");
            }
        }
    }

    /// <summary>
    /// Fills and sends the end request with the run's statistics. When NoCrack is false it returns
    /// before anything is sent: the tutorial flags are already cleared, the refill timers stay
    /// stopped and no loading screen is shown. DoRetry calls this method again when the end
    /// response fails at transport level, and the whole request is rebuilt.
    /// </summary>
    public static void RequestEndGame(CLIENTENDGAMEREASON reason = CLIENTENDGAMEREASON.CLIENTENDGAMEREASON_COMPLETED)
    {
        ssGame.bTutorial = false;
        ssGame.bTutorialShowTip = false;

        CSMsg packet = null;
        if (ssPlayerInfo.Instance.NoCrack)
        {
            packet = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_CS_REQ_ENDGAME);
        }
        else
        {
            return;
        }
        CSReqEndGamePara req = packet.stMsgPara.stReqEndGamePara;

        // Stops all buffers before any statistic is read.
        ssBufferMgr.Instance.StopAll();
        req.bEndGameReason = (byte)reason;
        req.bHasEndGameData = 1;
        req.bGainJewelStoneBoxNum = (byte)GameDataStaticMgr.GemBoxCount;
        req.bGainVehicleFragBoxNum = (byte)GameDataStaticMgr.VehicleFragCount;
        EndGameData gameData = req.stEndGameData;
        GameDataStaticMgr gameStat = GameDataStaticMgr.Instance;
        {
            // Item effect entries are written in the dictionary's enumeration order. The count is
            // taken from the same dictionary first, so it matches the number of entries copied.
            int k = 0;
            gameData.bItemEffectInfoNum = (byte)gameStat.astItemEffectInfo.Count;
            foreach (var pair in gameStat.astItemEffectInfo)
            {
                gameData.astItemEffectInfo[k++] = pair.Value;
            }
        }
        gameData.wAccHijackTruckTime = (ushort)gameStat.wAccHijackTruckTime;
        gameData.wMaxHijackTruckTime = gameStat.wMaxHijackTruckTime;
        gameData.wDefeatFriendNum = gameStat.wDefeatFriendNum;
        // Clamped copy for the 32-bit field. A score of 10 goes out as 10 in both fields; above
        // 4,294,967,295 only dwScore is clamped.
        gameData.dwScore = (uint)(GameDataStaticMgr.Score > MAX_ENDGAME_SCORE ? MAX_ENDGAME_SCORE : GameDataStaticMgr.Score);
        gameData.ullNewFinalScore = (ulong)GameDataStaticMgr.Score;
        gameData.bPassedCheckPointNum = (byte)gameStat.m_CheckPointStatData.Count;
        int totalCoin = GameDataStaticMgr.TotalCoinCount;
        gameData.dwTotalCoinCount = (uint)totalCoin;
        {
            // Each checkpoint is copied and given fixed array lengths of 15, 35 and 4.
            // GetEndGameCheckSum sums exactly that many ChaCounts, ScoreType and PickGoldNum
            // entries.
            int i = 0;
            for (; i < gameData.bPassedCheckPointNum; i++)
            {
                gameData.astCheckPointStatData[i] = gameStat.m_CheckPointStatData[i];
                gameData.astCheckPointStatData[i].bChaCountsLen = 15;
                gameData.astCheckPointStatData[i].bScoreTypeLen = 35;
                gameData.astCheckPointStatData[i].bPickGoldNumLen = 4;

                // In combo energy mode, the min value of every add and consume power event goes
                // through the ref mapping, so an exact 10000000 is sent as 0. The event arrays are
                // reached through the checkpoint, and C# arrays are reference types, so the change
                // lands in the stored events themselves.
                if (ssGameWorld.EnableComboEnergyMode)
                {
                    {
                        CheckPointStatData checkPoint = gameData.astCheckPointStatData[i];
                        for (int j = 0; j < checkPoint.dwAddPowerNum; j++)
                        {
                            GameDataStaticMgrGetRealMinValue(ref checkPoint.astAddPowerEventCount[j].dwAddPowerMinValue);
                        }

                        for (int j = 0; j < checkPoint.dwConsumePowerNum; j++)
                        {
                            GameDataStaticMgrGetRealMinValue(ref checkPoint.astConsumePowerEventCount[j].dwConsumePowerMinValue);
                        }
                    }
                }
            }
            // dwLastPassedFriendUID comes from the friend that GetScoreRank returns for this
            // score; when it returns no friend, 0 is sent.
            PlayerVisibleBaseInfoForFriendList lastPassedFriend = null;
            ssFriendData.GetScoreRank((uint)GameDataStaticMgr.Score, out lastPassedFriend);
            if (lastPassedFriend == null)
            {
                gameData.dwLastPassedFriendUID = 0;
            }
            else
            {
                gameData.dwLastPassedFriendUID = lastPassedFriend.dwUID;
            }
        }
        // Add-gas events are copied by index, up to the count taken from the list.
        gameData.bAddGasEventNum = (byte)gameStat.astGameAddGasEvent.Count;
        {
            int i = 0;
            for (; i < gameData.bAddGasEventNum; i++)
            {
                gameData.astGameAddGasEvent[i] = gameStat.astGameAddGasEvent[i];
            }
        }

        // Relay races clear the relay start data; other races save the vehicle parameters into
        // StartGameDataParam. This step and the special game config save below both happen before
        // StartGameDataParam is copied into the end data.
        if (ssGameWorld.Instance.IsInRelayMode)
        {
            RelayModeManager.ClearStartGameData();
        }
        else
        {
            ssPlayerVehicle.Instance.SaveVehicleParam(ref ssPlayerInfo.Instance.StartGameDataParam.stVehicleParam);
        }

        if (ssPlayerInfo.Instance.StartGameDataParam.bHasSpecialGameInfo == 1)
        {
            ssPickupItemManager.Instance.SaveSpecialGameCfg(ref ssPlayerInfo.Instance.StartGameDataParam.stSpecialGameInfo);
        }

        // The start data from ResponseStartGame goes back with the end data, including the
        // bHasAwardStageInfo flag read below.
        gameData.stStartGameData = ssPlayerInfo.Instance.StartGameDataParam;
        gameData.wMaxComboChaCount = (ushort)GameDataStaticMgr.MaxComboChaCount;
        gameData.wCollisionCount = (ushort)GameDataStaticMgr.CollisionCount;
        gameData.wJumpCarCount = (ushort)GameDataStaticMgr.JumpCount;
        gameData.bDriftCount = GameDataStaticMgr.Instance.bDriftCount;
        gameData.wDriftMilage = (ushort)GameDataStaticMgr.TotalDriftLength;
        gameData.dwDestroyedCarNum = (uint)GameDataStaticMgr.DestroyedCarNum;
        gameData.dwEndCountDownRealTime = (uint)GameDataStaticMgr.RealCountDownEndTime;
        gameData.dwEndCountDownTime = (uint)GameDataStaticMgr.CountDownEndTime;
        
        gameData.iSecSR_MaxRange = GameDataStaticMgr.iSecSR_MaxRange;
        // Converts seconds to milliseconds: 3.2 becomes 3200.
        gameData.dwRockModeMaxTimeOnce = (uint)(1000f*GameDataStaticMgr.MaxSingleRockTime);
        gameData.dwRockModeMinDistance = (uint)GameDataStaticMgrGetRealMinValue(GameDataStaticMgr.RockModeMinDistance);
        gameData.wRockModeMaxDodgeCountOnce = (ushort)GameDataStaticMgr.RockModeMaxDodgeCountOnce;
        gameData.wRockModeMaxHitCountOnce = (ushort)GameDataStaticMgr.RockModeMaxHitCountOnce;
        gameData.dwFlyModeMaxTimeOnce = (uint)gameStat.m_FlyModeMaxTimeOnce.Value;
        gameData.dwFlyModeMaxMilageOnce = (uint)gameStat.m_FlyModeMaxMilageOnce.Value;
        gameData.dwFlyModeMinMilageOnce = (uint)GameDataStaticMgrGetRealMinValue(gameStat.m_FlyModeMinMilageOnce.Value);
        gameData.dwFlyModeMaxGoldOnce = (uint)gameStat.m_FlyModeMaxGoldOnce.Value;
        gameData.dwFlyModeMaxScoreOnce = (uint)gameStat.m_FlyModeMaxScoreOnce.Value;
        gameData.dwTotalAddPowerNum = (uint)GameDataStaticMgr.TotalAddPower;
        gameData.dwTotalConsumePowerNum = (uint)GameDataStaticMgr.TotalConsumeEnergy;
        gameData.dwTotalLargerTime = (uint)GameDataStaticMgr.TotalLargerTransBufferTime;
        gameData.dwTotalOilFreeTime = (uint)GameDataStaticMgr.TotalFreeOilBufferTime;
        gameData.bRCarDeadBoostNum = (byte)GameDataStaticMgr.RCarDeadBoostNum;
        gameData.wRCarDeadBoostTime = (ushort)GameDataStaticMgr.RCarDeadBoostTime;
        gameData.bRCarTriStation = (byte)GameDataStaticMgr.RCarTrigerStation;
        gameData.stGameRelayInfo.dwMaxMilage = (uint)GameDataStaticMgr.friendRelayMilage.Value;
        gameData.stGameRelayInfo.dwBeginTime = (uint)GameDataStaticMgr.friendRelayBeginTime.Value;
        gameData.stGameRelayInfo.dwEndTime = (uint)GameDataStaticMgr.friendRelayEndTime.Value;
        gameData.stGameRelayInfo.dwMaxSpeed = (uint)GameDataStaticMgr.friendRelayMaxSpeed.Value;
        
        // Client time is set again at send time, in the same form as in the start request.
        req.dwClientTime = (uint)ssUtil.GetNowSecondsSinc1970();

        // bUsedGameItemNum serves as both the write index and the count: each item with a
        // ConsumeCount above 0 takes the next slot and raises it by one.
        req.bUsedGameItemNum = (byte)0;
        foreach (var item in ssItemData.m_ItemList.Values)
        {
            if (item.ConsumeCount > 0)
            {
                GameItemUseInfo tempInfo = req.astGameItemUseInfo[req.bUsedGameItemNum++];
                tempInfo.dwItemID = item.ID;
                tempInfo.wUsedNum = (ushort)item.ConsumeCount;
            }
        }
        
        gameData.dwRCarAngrySkillTriggerNum = (uint)GameDataStaticMgr.RCarAngryShieldCount;
        gameData.dwRCarAngrySkillMaxBufferTime = (uint)GameDataStaticMgr.RCarAngryShieldMaxTime;
        gameData.dwRCarAngrySkillBufferComboNum = (uint)GameDataStaticMgr.RCarAngryShieldMaxComboCount;
        gameData.dwRCarAngrySkillTotalBufferTime = (uint)GameDataStaticMgr.RCarAngryShieldAccumTime;
        gameData.dwRCarAngrySkillTotalComboNum = (uint)GameDataStaticMgr.RCarAngryShieldTotalComboCount;

        gameData.dwRCarComboCritTriggerTimes = (uint)GameDataStaticMgr.RCarComboScoreCritCount;

        gameData.dwRCarAsBigBoostTriggerTime = (uint)GameDataStaticMgr.RCarBigBoostSpecialCount;
        gameData.dwRCarAsBigBoostTotalBuffTime = (uint)GameDataStaticMgr.RCarBigBoostSpecialAccumTime;
        gameData.dwRCarAsBigBoostMaxBuffTime = (uint)GameDataStaticMgr.RCarBigBoostSpecialMaxTime;
        gameData.dwRCarAsBigBoostMinBuffTime = (uint)GameDataStaticMgr.RCarBigBoostSpecialMinTime;
        gameData.dwRCarAsBigBoostOriginalScore = (uint)GameDataStaticMgr.RCarBigBoostSpecialOriginalScore;
        gameData.dwRCarAsBigBoostDestroyScore = (uint)GameDataStaticMgr.RCarBigBoostSpecialDamageScore;
        gameData.dwRCarAsBigBoostDestroyTotalCarNum = (uint)GameDataStaticMgr.RCarBigBoostSpecialNo2DestroyCarNum;

        // Each of the three special skill blocks sets its presence byte to 1 and fills its
        // statistics, or sets the byte to 0 and leaves the statistics as built.
        if (GameDataStaticMgr.RCarHasCrazyPass)
        {
            gameData.bRCarHasCrazyPassingSkill = (byte)1;
            gameData.stRCarCrazyPassingSkill.dwRCarCrazyPassingEnergyPointNum = (uint)GameDataStaticMgr.RCarCrazyPassTotalEnergy;
            gameData.stRCarCrazyPassingSkill.dwRCarCrazyPassingMaxBuffTime = (uint)GameDataStaticMgr.RCarCrazyPassMaxTime;
            gameData.stRCarCrazyPassingSkill.dwRCarCrazyPassingTotalBuffTime = (uint)GameDataStaticMgr.RCarCrazyPassAccumTime;
            gameData.stRCarCrazyPassingSkill.dwRCarCrazyPassingTriggerTimes = (uint)GameDataStaticMgr.RCarCrazuPassCount;
        }
        else
        {
            gameData.bRCarHasCrazyPassingSkill = (byte)0;
        }
        if (GameDataStaticMgr.RCarHasAccEnergy)
        {
            gameData.bRCarHasAccEnergySkill = (byte)1;
            gameData.stRCarAccEnergySkill.dwRCarAccEnergyTriggerTimes = (uint)GameDataStaticMgr.RCarAccEnergyCount;
            gameData.stRCarAccEnergySkill.dwRCarAccEnergyMaxBuffTime = (uint)GameDataStaticMgr.RCarAccEnergyMaxTime;
            gameData.stRCarAccEnergySkill.dwRCarAccEnergyTotalBuffTime = (uint)GameDataStaticMgr.RCarAccEnergyAccumTime;
        }
        else
        {
            gameData.bRCarHasAccEnergySkill = (byte)0;
        }
        if (GameDataStaticMgr.RCarHasNpcToPanny)
        {
            gameData.bRCarHasNpcToPennySkill = (byte)1;
            gameData.stRCarNpcToPennySkill.dwRCarNpcToPennyMaxBuffTime = (uint)GameDataStaticMgr.RCarNpcToPannyMaxTime;
            gameData.stRCarNpcToPennySkill.dwRCarNpcToPennyTotalBuffTime = (uint)GameDataStaticMgr.RCarNpcToPannyAccumTime;
            gameData.stRCarNpcToPennySkill.dwRCarNpcToPennyTriggerTimes = (uint)GameDataStaticMgr.RCarNpcToPannyNum;
            gameData.stRCarNpcToPennySkill.dwRCarNpcToPennyPickGoldNum = (uint)GameDataStaticMgr.RCarNpcToPannyMaxPannyNum;
            gameData.stRCarNpcToPennySkill.dwRCarNpcToPennyTotalComboNum = (uint)GameDataStaticMgr.RCarNpcToPannyComboNum;
        }
        else
        {
            gameData.bRCarHasNpcToPennySkill = (byte)0;
        }

        gameData.iRaceLeftCount = GameDataStaticMgr.iRaceLeftCount;
        gameData.iRaceRightCount = GameDataStaticMgr.iRaceRightCount;
        gameData.iRaceJumpCount = GameDataStaticMgr.totalJumpCount;
        gameData.iJumpUpTotalTime = (int)GameDataStaticMgr.fJumpUpTotalTime;
        gameData.iSpeedDebuffMax = GameDataStaticMgr.iSpeedDebuffMax;
        gameData.iSpeedDebuffMin = GameDataStaticMgrGetRealMinValue(GameDataStaticMgr.iSpeedDebuffMin);
        gameData.iRaceSpeedUpMax = GameDataStaticMgr.iRaceSpeedUpMax;
        gameData.iRaceFCMin = GameDataStaticMgrGetRealMinValue(GameDataStaticMgr.iRaceFCMin);
        gameData.iSecSR_MinRange = GameDataStaticMgrGetRealMinValue(GameDataStaticMgr.iSecSR_MinRange);
        gameData.iSecSR_Score = (int)GameDataStaticMgr.iSecSR_Score;
        gameData.iSecSR_Count1 = GameDataStaticMgr.iSecSR_Count1;
        gameData.iSecSR_Count2 = GameDataStaticMgr.iSecSR_Count2;
        gameData.iSecBOSS_MinRange = GameDataStaticMgrGetRealMinValue(GameDataStaticMgr.iSecBOSS_MinRange);
        gameData.iSecBOSS_MaxRange = GameDataStaticMgr.iSecBOSS_MaxRange;
        gameData.iSecBOSS_Count1 = GameDataStaticMgr.iSecBOSS_Count1;
        gameData.iSecBOSS_Count2 = GameDataStaticMgr.iSecBOSS_Count2;
        gameData.dwTotalHelicopterTime = (uint)GameDataStaticMgr.fTotalHelicopterTime;
        gameData.dwTotalNoConsumeTime = (uint)GameDataStaticMgr.fTotalNormalZeroGasConsumeTime;
        // Both float times are truncated to whole numbers before they are added: 12.7 and 3 give
        // 15.
        gameData.dwTotalNoConsumeTimeEx = (uint)GameDataStaticMgr.fTotalSpecialZeroGasConsumeTime + (uint)GameDataStaticMgr.ghostRiderTime.Value;
        // The distance is scaled by 1000 and truncated: 2.5 becomes 2500.
        gameData.dwMaxChaDistance = (uint)(GameDataStaticMgr.MaxComboDistance * 1000);
        gameData.dwTriggerChaCount = (uint)GameDataStaticMgr.RealComboCount;
        // At most 20 speed samples are sent: with 35 recorded, the first 20 are copied.
        gameData.bSpeedSampleNum = (byte)Mathf.Min((byte)gameStat.astSpeedSamples.Count, 20);
        {
            int i = 0;
            for (; i < gameData.bSpeedSampleNum; i++)
            {
                gameData.szSpeedSample[i] = gameStat.astSpeedSamples[i];
            }
        }
        // The scene ID and the boss chest count are set on the request itself, not on the end
        // data.
        req.bSceneID = (byte)GameDataStaticMgr.bSceneID;
        req.bHasTreasureBox = (byte)GameDataStaticMgr.iBossChestNum;
        gameData.wBossSkillsAttackCount = (ushort)GameDataStaticMgr.iBossAttackCount;
        gameData.dwBossSkillsAttackMin = (uint)GameDataStaticMgr.iBossAttackValueMin;
        gameData.dwBossSkillsAttackMax = (uint)GameDataStaticMgr.iBossAttackValueMax;
        gameData.wBossSkillsAttackCDMax = (ushort)GameDataStaticMgr.iBossAttackDeltaMax;

        gameData.wUserNormalAttackCount = (ushort)GameDataStaticMgr.iPlayerAttackCount;
        gameData.dwUserNormalAttackMin = (uint)GameDataStaticMgr.iPlayerAttackValueMin;
        gameData.dwUserNormalAttackMax = (uint)GameDataStaticMgr.iPlayerAttackValueMax;
        gameData.wUserNormalAttackCDMin = (ushort)GameDataStaticMgr.iPlayerAttackDeltaMin;
        gameData.wUserNormalAttackCDMax = (ushort)GameDataStaticMgr.iPlayerAttackDeltaMax;
        gameData.wHPLossMax = (ushort)GameDataStaticMgr.fPlayerHpLossMax;
        gameData.wHPLossMin = (ushort)GameDataStaticMgr.fPlayerHpLossMin;

        gameData.iHijackTruckCount1 = (ushort)GameDataStaticMgr.DestroyedCarNumInTruckMaxOnce;
        gameData.iHijackTruckCount2 = (ushort)GameDataStaticMgr.DestroyedCarNumInTruck;

        gameData.dwRCarGasBufferAddScore = (uint)GameDataStaticMgr.LowGasAddScoreBufferAddScore.Value;

        gameData.dwStarComboMaxComboTime = (uint)GameDataStaticMgr.MaxComboChaCountTime;

        gameData.dwGhostFirstTime = (uint)GameDataStaticMgr.GhostFirstTime.Value;

        gameData.dwFrontCollisionIntervalMax = (uint)GameDataStaticMgr.FrontCollisionIntervalMax.Value;
        gameData.dwTotalFrontCollisionCount = (uint)GameDataStaticMgr.FrontCollisionCount.Value;

        // Front collision times are copied up to the list's count. That count is also sent as
        // dwFrontCollisionNum and added by the checksum.
        gameData.dwFrontCollisionNum = (uint)GameDataStaticMgr.FrontCollisionTimeInfo.Count;
        for (int i = 0; i < gameData.dwFrontCollisionNum; ++i)
        {
            gameData.FrontCollisionTimeInfo[i] = GameDataStaticMgr.FrontCollisionTimeInfo[i];
        }

        // Station races send one parameter for each value below ENMCONDPARAMTYPE_MAX, read from
        // the station mode manager, plus the gem and nitro counts. Other races send only the flag
        // set to 0.
        if (ssGameWorld.Instance.IsInStationMode)
        {
            gameData.bHasStationStat = (byte)1;
            gameData.stStationStat.bParamNum = (byte)ENMCONDPARAMTYPE.ENMCONDPARAMTYPE_MAX;
            for (int i = 0; i < (int)ENMCONDPARAMTYPE.ENMCONDPARAMTYPE_MAX; ++i)
            {
                gameData.stStationStat.StationParam[i] = (uint)ssGameWorld.Instance.StationModeMgr.GetStationData((ENMCONDPARAMTYPE)i);
            }
            gameData.stStationStat.wPickGemNum = (ushort)GameDataStaticMgr.TotalRedRubyNum.Value;
            gameData.stStationStat.wDropGemNum = (ushort)GameDataStaticMgr.LoseRedRubyNumInStation.Value;
            gameData.stStationStat.wDropN2ONum = (ushort)GameDataStaticMgr.LoseNo2NumInStation.Value;
        }
        else
        {
            gameData.bHasStationStat = (byte)0;
        }

        // Relay races and combo levels send the per-vehicle relay statistics and the combo totals;
        // other races send a vehicle count of 0.
        if (ssGameWorld.Instance.IsInRelayMode || ssGameWorld.EnableComboLevel)
        {
            gameData.bRMVehicleStatNum = (byte)RelayModeManager.VehicleDataInfoList.Count;

            for (int i = 0; i < gameData.bRMVehicleStatNum; ++i)
            {
                gameData.astRMVehicleStatInfo[i] = RelayModeManager.VehicleDataInfoList[i];
            }

            gameData.dwTotalPerfectComboNum = (uint)RelayModeManager.TotalPerfectComboNum.Value;
            gameData.dwTotalGreatComboNum = (uint)RelayModeManager.TotalGreatComboNum.Value;
            gameData.dwTotalGoodComboNum = (uint)RelayModeManager.TotalGoodComboNum.Value;
            gameData.dwTotalCrashNum = (uint)RelayModeManager.TotalEnoughGasCrashNum.Value;
            gameData.dwTotalConsumeGasByCrash = (uint)RelayModeManager.TotalConsumeGasByCrash.Value;
            gameData.dwMaxConPerfectComboNum = (uint)RelayModeManager.MaxConPerfectComboNum.Value;
        }
        else
        {
            gameData.bRMVehicleStatNum = (byte)0;
        }

        // Each dictionary key is sent as the drop count and its value as the trigger times, in
        // enumeration order. When the dictionary is empty, bStarNitroStatNum is left as built.
        if (GameDataStaticMgr.No2LostInfo.Count > 0)
        {
            gameData.bStarNitroStatNum = (byte)GameDataStaticMgr.No2LostInfo.Count;
            int i = 0;
            foreach (var key in GameDataStaticMgr.No2LostInfo.Keys)
            {
                gameData.astStarNitroStatInfo[i].bDropNitroNum = (byte)key;
                gameData.astStarNitroStatInfo[i].wTriggerTimes = (ushort)GameDataStaticMgr.No2LostInfo[key].Value;
                i++;
            }
        }

        gameData.wTotalPickupNitroNum = (ushort)GameDataStaticMgr.TotalPickUpNo2Num.Value;

        gameData.wTotalGenNitroNum = (ushort)GameDataStaticMgr.TotalGenerateNo2Num.Value;

        gameData.dwTotalGoldNumNeedRCarAddition = (uint)GameDataStaticMgr.TotalGoldNumNeedRCarAddition;

        gameData.dwTotalScoreRCarAddition = (uint)GameDataStaticMgr.TotalScoreRCarAddition;

        // The racer fills its own fields through FillAntiAddonData and adds the minimum cooldown
        // of its random skill. The war god combo maximum is sent only while that skill exists.
        if (null != ssRacer.Instance)
        {
            ssRacer.Instance.FillAntiAddonData(ref gameData);
            gameData.dwRacerRandomSkillMinCDTime = (uint)ssRacer.Instance.RacerRandomSkillMinCDTime.Value;

            if (null != ssRacer.Instance.SkillWarGodAngry)
            {
                gameData.dwCathycomboMax = (uint)ssRacer.Instance.SkillWarGodAngry.dwMaxCombo;
            }
        }
        
        // Award stage statistics are sent only when the start data carried stage info and stages
        // were recorded. At most 40 are sent: with 55 recorded stages, the first 40 go out.
        if (gameData.stStartGameData.bHasAwardStageInfo > 0 && AwardLevelMgr.listStageInfo.Count > 0)
        {
            AwardLevelMgr.SaveAwardStageStatInfo(ref gameData.stStartGameData.stAwardStageInfo);
            int TempAwardStageNum = AwardLevelMgr.listStageInfo.Count;
            if (TempAwardStageNum > 40)
            {
                TempAwardStageNum = 40;
            }
            gameData.bAwardStageStatNum = (byte)TempAwardStageNum;
            for (int i = 0; i < gameData.bAwardStageStatNum && i < 40; i++)
            {
                gameData.astAwardStageStatInfo[i] = AwardLevelMgr.listStageInfo[i];
            }
            if (AwardLevelMgr.bNeedSetGuideInSever)
            {
                ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.AwardLevelGuide, true);
            }
        }
        gameData.dwAwardStageJumpNum = (uint)AwardLevelMgr.AwardStageJumpNum.Value;

        // Theme track counters come from the track manager's theme manager. They are sent only in
        // theme track mode, and only when both managers exist.
        if (ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode && ssTrackManager.Instance)
        {
            ssThemeTrackManager themeTrackManager = ssTrackManager.Instance.themeTrackManager;
            if (themeTrackManager != null)
            {
                gameData.wTTIceCreamCarGenNum = (ushort)themeTrackManager.IceCreamCarGenNum.Value;
                gameData.wTTIceCreamCarComboNum = (ushort)themeTrackManager.IceCreamCarComboNum.Value;
                gameData.wTTIceCreamCarThrowMaxNum = (ushort)themeTrackManager.IceCreamCarThrowMaxNum.Value;
                gameData.wTTIceCreamCarThrowTotalNum = (ushort)themeTrackManager.IceCreamCarThrowTotalNum.Value;
                gameData.dwTTPickupIceCreamNum = (uint)themeTrackManager.PickedIceCreamNum.Value;
                gameData.wTTHotAirBalloonGenNum = (ushort)themeTrackManager.HotAirBalloonGenNum.Value;
                gameData.wTTHABThrowBigCoinMaxNum = (ushort)themeTrackManager.HABThrowBigCoinMaxNum.Value;
                gameData.wTTHABTotalBigCoinNum = (ushort)themeTrackManager.HABTotalBigCoinNum.Value;
                gameData.wTTStatueGenNum = (ushort)themeTrackManager.StatueGenNum.Value;
                gameData.wTTTrainGenNum = (ushort)themeTrackManager.TrainGenNum.Value;
                gameData.wTTPlaneGenNum = (ushort)themeTrackManager.PlaneGenNum.Value;
                gameData.wTTCorsairGenNum = (ushort)themeTrackManager.CorsairGenNum.Value;
                gameData.dwTTCorsairBulletGenNum = (uint)themeTrackManager.CorsairBulletGenNum.Value;
                gameData.dwTTCorsairBulletHitNum = (uint)themeTrackManager.CorsairBulletHitNum.Value;
            }
        }

        // Transform energy data is filled only when that mode is enabled, and only then is
        // bHasTCarStatInfo set to 1.
        if (ssGameWorld.EnableTransformEnergy)
        {
            gameData.bHasTCarStatInfo = 1;
            GameDataStaticMgr.FillTransformEnergyData(ref gameData.stTCarStatInfo);
            GameDataStaticMgr.FillTCarSkillData(ref gameData.stTCarStatInfo); // Note: order can't change

        }

        GameDataStaticMgr.FillGemData(ref gameData); // Note: order can't change
        
        ssLogger.LogWarning(req.stEndGameData.stStartGameData.stVehicleParam.dwEmergentGasTenThosandRatio.ToString());
        // The checksum is the last field written and is stored in the packet's end data, so every
        // field it reads must already hold its final value.
        packet.stMsgPara.stReqEndGamePara.stEndGameData.dwChecksum = GetEndGameCheckSum(packet.stMsgPara.stReqEndGamePara.stEndGameData);

        Network.Instance.SendCSMsg(ref packet, ResponseEndGame);

        // The three refill timers stopped by a successful start restart as soon as the request is
        // sent, without waiting for the response.
        ssHeartData.StartRefillTireTiming();

        ssEnergyData.StartRefillEnergyTiming();

        dwPhysicalPointDate.StartRefillPhysicalPointTiming();
        
        ssPlayerInfo auxInfo = ssPlayerInfo.Instance;
        // If the start data named a random item, it is cleared from the player once the run ends.
        if (auxInfo.StartGameDataParam.dwRandItemID > 0)
        {
            auxInfo.ClearPlayerRandItem();
        }

		// ForceCreate is set only around this one Create call and reset right after it.
		MenuLoading.ForceCreate = true;
        MenuLoading.Create(Localization.instance.Get("Settlement"));
		MenuLoading.ForceCreate = false;
    }

    /// <summary>
    /// Adds the run's end data into one 32-bit value, starting from dwGameRandSeq in the start
    /// data. Counts are added along with list entries, and each loop runs over the count stored in
    /// the data itself. The sum wraps around past 4,294,967,295 under C#'s default unchecked
    /// arithmetic. For example, a seed of 100 with dwScore 50 and every other field 0 gives 150.
    /// Since it is a plain sum, the order of additions does not change the result, but adding or
    /// removing a field does.
    /// </summary>
    public static uint GetEndGameCheckSum(EndGameData stEndGameData)
    {
        uint checkSum = ssPlayerInfo.Instance.StartGameDataParam.dwGameRandSeq;
        checkSum += (uint)stEndGameData.bItemEffectInfoNum;
        for (int i = 0; i < stEndGameData.bItemEffectInfoNum; ++i)
        {
            checkSum += stEndGameData.astItemEffectInfo[i].dwItemID;
            checkSum += stEndGameData.astItemEffectInfo[i].wTriggerCount;
            checkSum += stEndGameData.astItemEffectInfo[i].dwMaxTime;
            checkSum += stEndGameData.astItemEffectInfo[i].dwTotalTime;
            checkSum += stEndGameData.astItemEffectInfo[i].dwAccStatValue;
            checkSum += stEndGameData.astItemEffectInfo[i].dwMaxStatValueOneTime;
            checkSum += stEndGameData.astItemEffectInfo[i].dwMaxStatValueOneTime2;
            checkSum += stEndGameData.astItemEffectInfo[i].dwMinStatValueOneTime2;
        }
        checkSum += (uint)stEndGameData.wAccHijackTruckTime;
        checkSum += (uint)stEndGameData.wMaxHijackTruckTime;
        checkSum += (uint)stEndGameData.wDefeatFriendNum;
        checkSum += (uint)stEndGameData.dwScore;
        checkSum += (uint)stEndGameData.dwTotalCoinCount;
        checkSum += (uint)stEndGameData.bPassedCheckPointNum;
        checkSum += stEndGameData.dwLastPassedFriendUID;
        // For each checkpoint, the scalar fields are added first, then every variable-length list
        // by its own count, then the boss, minion, bonus and collision car blocks.
        for (int i = 0; i < stEndGameData.bPassedCheckPointNum; ++i)
        {
            CheckPointStatData stCheckPointStatData = stEndGameData.astCheckPointStatData[i];
            checkSum += stCheckPointStatData.dwEndTime;
            checkSum += (uint)stCheckPointStatData.bChaCountsLen;
            for (int j = 0; j < stCheckPointStatData.bChaCountsLen; ++j)
            {
                checkSum += stCheckPointStatData.ChaCounts[j];
            }
            checkSum += (uint)stCheckPointStatData.dwMileage;
            checkSum += (uint)stCheckPointStatData.wMaxSpeedRecord;
            checkSum += (uint)stCheckPointStatData.wGenerateItemNum;
            checkSum += (uint)stCheckPointStatData.bItemPickInfoNum;
            for (int j = 0; j < stCheckPointStatData.bItemPickInfoNum; ++j)
            {
                ItemPickInfo itemPickInfo = stCheckPointStatData.astItemPickInfo[j];
                checkSum += (uint)itemPickInfo.dwItemID;
                checkSum += (uint)itemPickInfo.wPickNum;
            }
            checkSum += (uint)stCheckPointStatData.wPassedCarNumNear;
            checkSum += (uint)stCheckPointStatData.wPassedCarNumFar;
            checkSum += (uint)stCheckPointStatData.wSpecialStatusPassedCarNum;
            // Pick Gold Num
            checkSum += stCheckPointStatData.bPickGoldNumLen;
            for (int j = 0; j < stCheckPointStatData.bPickGoldNumLen; ++j)
            {
                checkSum += stCheckPointStatData.PickGoldNum[j];
            }
            checkSum += stCheckPointStatData.bAwardStageCount;
            checkSum += (uint)stCheckPointStatData.wAwardStageMilage;
            checkSum += stCheckPointStatData.bHelicopterNum;
            checkSum += stCheckPointStatData.bDestroyedHelicopterNum;
            checkSum += stCheckPointStatData.bPerfectDodgeNum;
            checkSum += stCheckPointStatData.bNPCCarNum;
            checkSum += stCheckPointStatData.bDefeatNPCCarNum;
            checkSum += stCheckPointStatData.bGenerateTruckNum;
            checkSum += stCheckPointStatData.bHijackTruckNum;
            checkSum += stCheckPointStatData.bScoreTypeLen;
            for (int j = 0; j < stCheckPointStatData.bScoreTypeLen; ++j)
            {
                checkSum += stCheckPointStatData.ScoreType[j];
            }

            checkSum += (uint)stCheckPointStatData.wCollectRubyNum;
            checkSum += stCheckPointStatData.dwPastRealTime;
            checkSum += (uint)stCheckPointStatData.wCollisionCount;
            checkSum += (uint)stCheckPointStatData.dwHelicopterTime;
            checkSum += stCheckPointStatData.dwAwardStageTime;
            checkSum += (uint)stCheckPointStatData.wDriftMilage;
            checkSum += (uint)stCheckPointStatData.wPassedFriendNum;
            checkSum += (uint)stCheckPointStatData.dwPauseRealTime;
            checkSum += stCheckPointStatData.bRockModeCount;
            checkSum += stCheckPointStatData.dwRockModeTime;
            checkSum += stCheckPointStatData.dwRockModeMilage;
            checkSum += stCheckPointStatData.wTotalRockNum;
            checkSum += stCheckPointStatData.wHitRockNum;
            checkSum += stCheckPointStatData.wDodgeRockNum;

            checkSum += stCheckPointStatData.bFlyModeCount;
            checkSum += stCheckPointStatData.dwFlyModeTime;
            checkSum += (uint)stCheckPointStatData.dwFlyModeMilage;
            checkSum += (uint)stCheckPointStatData.wFlyModePickGoldNum;
            checkSum += (uint)stCheckPointStatData.wFlyModePickRubyNum;
            checkSum += (uint)stCheckPointStatData.wTotalCarCount;
            checkSum += (uint)stCheckPointStatData.dwMaxComboInterval;
            checkSum += (uint)stCheckPointStatData.wLargeComboIntervalCount;

            checkSum += stCheckPointStatData.dwAddPowerNum;
            checkSum += stCheckPointStatData.dwConsumePowerNum;

            checkSum += (uint)stCheckPointStatData.wStageBeginGas;
            checkSum += (uint)stCheckPointStatData.wBeginBossGas;
            checkSum += (uint)stCheckPointStatData.wWonBossGas;

            checkSum += (uint)stCheckPointStatData.bPlayerWeaponNum;
            checkSum += (uint)stCheckPointStatData.wUseNuclearBoomNum;
            checkSum += (uint)stCheckPointStatData.wBossRefuelGas;
            checkSum += (uint)stCheckPointStatData.dwBossMinionBeginTime;
            checkSum += (uint)stCheckPointStatData.dwBossStageBeginTime;
            checkSum += (uint)stCheckPointStatData.dwDefeatBossTime;
            checkSum += (uint)stCheckPointStatData.bHasMotorRleayState;

            checkSum += stCheckPointStatData.wJewelComboAddGoldNum;
            checkSum += stCheckPointStatData.wJewelDoubleGoldTriggerNum;
            checkSum += (uint)stCheckPointStatData.dwFrontCollisionCount;

            checkSum += stCheckPointStatData.bRelayChaStatLen;
            checkSum += (uint)stCheckPointStatData.dwRCarCPExtraComboScore;
            checkSum += (uint)stCheckPointStatData.iCPRaceLeftCount;
            checkSum += (uint)stCheckPointStatData.iCPRaceRightCount;
            checkSum += (uint)stCheckPointStatData.iCPRaceJumpCount;
            // In combo energy mode, the min values in these events were already mapped by
            // RequestEndGame, so an original 10000000 adds 0 here.
            for (int j = 0; j < stCheckPointStatData.dwAddPowerNum; ++j)
            {
                AddPowerEventCount addPowerEventCount = stCheckPointStatData.astAddPowerEventCount[j];

                checkSum += (uint)addPowerEventCount.dwAddPowerEventNum;
                checkSum += (uint)addPowerEventCount.dwAddPowerValue;
                checkSum += (uint)addPowerEventCount.dwAddPowerMaxValue;
                checkSum += (uint)addPowerEventCount.dwAddPowerMinValue;
            }

            for (int j = 0; j < stCheckPointStatData.dwConsumePowerNum; ++j)
            {
                ConsumePowerEventCount consumePowerEventCount = stCheckPointStatData.astConsumePowerEventCount[j];
                checkSum += (uint)consumePowerEventCount.dwConsumePowerEventNum;
                checkSum += (uint)consumePowerEventCount.dwConsumePowerValue;
                checkSum += (uint)consumePowerEventCount.dwConsumePowerMaxValue;
                checkSum += (uint)consumePowerEventCount.dwConsumePowerMinValue;
            }

            checkSum += (uint)stCheckPointStatData.bBossWeaponNum;
            for (int j = 0; j < stCheckPointStatData.bBossWeaponNum; ++j)
            {
                BossDamageStatistics itemPickInfo = stCheckPointStatData.astBossDamageStatistics[j];
                checkSum += (uint)itemPickInfo.wWeaponID;
                checkSum += (uint)itemPickInfo.dwStaticValue;
                checkSum += (uint)itemPickInfo.dwDamageValue;
            }

            BossBaseStatistics stBossStatInfo = stCheckPointStatData.stBossBaseStatistics;
            checkSum += stBossStatInfo.dwBossID;
            checkSum += stBossStatInfo.dwDistance;
            checkSum += stBossStatInfo.dwMapEventIndex;
            checkSum += stBossStatInfo.dwTotalBossInjury;
            checkSum += stBossStatInfo.dwTotalPlayerInjury;
            checkSum += stBossStatInfo.dwTotalBossTime;
            checkSum += (uint)stBossStatInfo.wUseNuclearBoomNum;
            checkSum += (uint)stBossStatInfo.bHasWonBoss;
            checkSum += stBossStatInfo.wWonRefuelGas;
            checkSum += (uint)stBossStatInfo.bHasCrazyRushState;
            checkSum += stBossStatInfo.dwBossEventTotalAddGasValue;
            checkSum += stBossStatInfo.bAssessValue;
            checkSum += stBossStatInfo.dwBattleMissileItemDamage;
            checkSum += stBossStatInfo.dwBossAppearHp;
            checkSum += stBossStatInfo.dwMaxOneJumpOverTime;
            checkSum += stBossStatInfo.dwAccJumpOverTime;

            BossMinionInfo stBossMinion = stBossStatInfo.stBossMinionInfo;
            checkSum += (uint)stBossMinion.wKillNum;
            checkSum += stBossMinion.dwMinionTotalDamage;
            checkSum += (uint)stBossMinion.dwMaxPerMinionDamage;
            checkSum += (uint)stBossMinion.dwPlayerHittedNum;
            checkSum += (uint)stBossMinion.dwPlayerTotalDamage;
            checkSum += (uint)stBossMinion.dwMinPerPlayerDamage;
            checkSum += (uint)stBossMinion.wGenerateMinionNum;

            BonusAccInfo stBonus = stBossStatInfo.stBonusAcc;
            checkSum += stBonus.dwBonusID;
            checkSum += stBonus.dwBonusGenNum;
            checkSum += stBonus.dwDropItemPickNum;
            checkSum += stBonus.dwEachDropItemMaxScore;
            checkSum += stBonus.dwDropItemTotalScore;

            for (int j = 0; j < stCheckPointStatData.bPlayerWeaponNum; ++j)
            {
                PlayerDamageStatistics itemPickInfo = stCheckPointStatData.astPlayerDamageStatistics[j];
                checkSum += (uint)itemPickInfo.wWeaponID;
                checkSum += (uint)itemPickInfo.dwStaticValue;
                checkSum += (uint)itemPickInfo.dwDamageValue;
            }

            // collision car info
            CollisionCarStatistics stCollCarInfo = stCheckPointStatData.stCollisionCarStatistics;
            checkSum += stCollCarInfo.dwCollisionCarNum;
            checkSum += stCollCarInfo.dwTotalDamange;
            for (int j = 0; j < stCollCarInfo.dwCollisionCarNum; ++j)
            {
                SpecialCollisionCarInfo collCarInfo = stCollCarInfo.astSpecialCollisionCarInfo[j];
                checkSum += collCarInfo.dwSpecialCollCarID;
                checkSum += collCarInfo.dwTotalGenNum;
                checkSum += collCarInfo.dwTotalHitNum;
                checkSum += collCarInfo.dwValidHitNum;
                checkSum += collCarInfo.dwInvalidHitNum;
                checkSum += collCarInfo.dwEachHitMinDamange;
                checkSum += collCarInfo.dwTotalHitDamange;
            }

            for (int j = 0; j < stCheckPointStatData.bPlayerWeaponNum; ++j)
            {
                RelayChaStatInfo chaStatInfo = stCheckPointStatData.astRelayChaStatInfoArray[j];
                checkSum += (uint)chaStatInfo.bGoodChaNum;
                checkSum += (uint)chaStatInfo.bGreatChaNum;
                checkSum += (uint)chaStatInfo.bPerfectChaNum;
            }
        }
        checkSum += (uint)stEndGameData.bAddGasEventNum;
        for (int i = 0; i < stEndGameData.bAddGasEventNum; ++i)
        {
            GameAddGasEvent addGasEvent = stEndGameData.astGameAddGasEvent[i];
            checkSum += (uint)addGasEvent.dwEventID;
            checkSum += (uint)addGasEvent.dwGameTime;
            checkSum += (uint)addGasEvent.wAddOilValue;
        }

        checkSum += stEndGameData.wMaxComboChaCount;
        checkSum += stEndGameData.wCollisionCount;
        checkSum += (uint)stEndGameData.wJumpCarCount;

        checkSum += (uint)stEndGameData.bDriftCount;
        checkSum += (uint)stEndGameData.wDriftMilage;

        checkSum += (uint)stEndGameData.dwDestroyedCarNum;

        checkSum += stEndGameData.dwEndCountDownTime;
        checkSum += stEndGameData.dwEndCountDownRealTime;

        checkSum += (uint)stEndGameData.iRaceLeftCount;
        checkSum += (uint)stEndGameData.iRaceRightCount;
        checkSum += (uint)stEndGameData.iRaceJumpCount;
        checkSum += (uint)stEndGameData.iJumpUpMax;
        checkSum += (uint)stEndGameData.iSpeedDebuffMax;
        checkSum += (uint)stEndGameData.iSpeedDebuffMin;
        checkSum += (uint)stEndGameData.iRaceSpeedUpMax;
        checkSum += (uint)stEndGameData.iRaceSpeedUpTime;
        checkSum += (uint)stEndGameData.iJumpUpTotalTime;
        checkSum += (uint)stEndGameData.iRaceFCMin;
        checkSum += (uint)stEndGameData.iSecSR_MinRange;
        checkSum += (uint)stEndGameData.iSecSR_MaxRange;
        checkSum += (uint)stEndGameData.iSecSR_Score;
        checkSum += (uint)stEndGameData.iSecSR_Count1;
        checkSum += (uint)stEndGameData.iSecSR_Count2;
        checkSum += (uint)stEndGameData.iSecBOSS_MinRange;
        checkSum += (uint)stEndGameData.iSecBOSS_MaxRange;
        checkSum += (uint)stEndGameData.iSecBOSS_Count1;
        checkSum += (uint)stEndGameData.iSecBOSS_Count2;
        
        checkSum += (uint)stEndGameData.dwTotalHelicopterTime;
        // Fields that RequestEndGame does not assign directly, such as these award stage times,
        // add whatever value the end data already holds.
        checkSum += stEndGameData.dwTotalAwardStageTime;
        checkSum += stEndGameData.dwMinAwardStageInterval;
        checkSum += (uint)stEndGameData.dwTotalNoConsumeTime;
        checkSum += (uint)stEndGameData.dwTotalNoConsumeTimeEx;
        checkSum += (uint)stEndGameData.dwRockModeMinDistance;
        checkSum += stEndGameData.dwRockModeMaxTimeOnce;
        checkSum += (uint)stEndGameData.wRockModeMaxScoreOnce;
        checkSum += (uint)stEndGameData.wRockModeMaxDodgeCountOnce;
        checkSum += (uint)stEndGameData.wRockModeMaxHitCountOnce;   

        checkSum += stEndGameData.dwFlyModeMaxTimeOnce;
        checkSum += (uint)stEndGameData.dwFlyModeMaxMilageOnce;
        checkSum += (uint)stEndGameData.dwFlyModeMinMilageOnce;
        checkSum += (uint)stEndGameData.dwFlyModeMaxGoldOnce;
        checkSum += (uint)stEndGameData.dwFlyModeMaxScoreOnce;

        checkSum += (uint)stEndGameData.dwTotalAddPowerNum;
        checkSum += (uint)stEndGameData.dwTotalConsumePowerNum;
        checkSum += (uint)stEndGameData.dwTotalLargerTime;
        checkSum += (uint)stEndGameData.dwTotalOilFreeTime;

        checkSum += stEndGameData.dwMaxChaDistance;
        checkSum += stEndGameData.dwTriggerChaCount;
        checkSum += (uint)stEndGameData.bRCarDeadBoostNum;
        checkSum += (uint)stEndGameData.wRCarDeadBoostTime;
        checkSum += (uint)stEndGameData.bRCarTriStation;
        checkSum += stEndGameData.bSpeedSampleNum;
        for (int i = 0; i < stEndGameData.bSpeedSampleNum; ++i)
        {
            checkSum += stEndGameData.szSpeedSample[i];
        }

        GameRelayInfo stGameRelayInfo = stEndGameData.stGameRelayInfo;
        checkSum += stGameRelayInfo.dwMaxMilage;
        checkSum += stGameRelayInfo.dwBeginTime;
        checkSum += stGameRelayInfo.dwEndTime;
        checkSum += stGameRelayInfo.dwMaxSpeed;

        checkSum += (uint)stEndGameData.dwUserNormalAttackMax;
        checkSum += (uint)stEndGameData.dwUserNormalAttackMin;
        checkSum += (uint)stEndGameData.wUserNormalAttackCDMin;
        checkSum += (uint)stEndGameData.wUserNormalAttackCDMax;
        checkSum += (uint)stEndGameData.wUserNormalAttackCount;
        checkSum += (uint)stEndGameData.dwBossSkillsAttackMax;
        checkSum += (uint)stEndGameData.dwBossSkillsAttackMin;
        checkSum += (uint)stEndGameData.wBossSkillsAttackCDMax;
        checkSum += (uint)stEndGameData.wBossSkillsAttackCount;
        checkSum += (uint)stEndGameData.wHPLossMax;
        checkSum += (uint)stEndGameData.wHPLossMin;

        checkSum += (uint)stEndGameData.bHasStationStat;
        // The station parameters are added only when bHasStationStat is above 0; the flag itself
        // is added in every case.
        if (stEndGameData.bHasStationStat > 0)
        {
            StationStat stStationStat = stEndGameData.stStationStat;
            checkSum += stStationStat.bParamNum;
            for (int i = 0; i < stStationStat.bParamNum; ++i)
            {
                checkSum += stStationStat.StationParam[i];
            }
            checkSum += (uint)stStationStat.wPickGemNum;
            checkSum += (uint)stStationStat.wDropGemNum;
            checkSum += (uint)stStationStat.wDropN2ONum;
        }

        checkSum += (uint)stEndGameData.bRacerSkillStatNum;
        for (int i = 0; i < stEndGameData.bRacerSkillStatNum; ++i)
        {
            RacerSkillStatInfo racerSkillStat = stEndGameData.astRacerSkillStatInfo[i];
            checkSum += (uint)racerSkillStat.dwSkillID;
            checkSum += (uint)racerSkillStat.dwSkillBeginTime;
            checkSum += (uint)racerSkillStat.dwSkillEndTime;
            checkSum += (uint)racerSkillStat.dwStatPara1;
            checkSum += (uint)racerSkillStat.dwStatPara2;
            checkSum += (uint)racerSkillStat.dwStatPara3;
        }
        checkSum += (uint)stEndGameData.iHijackTruckCount1;
        checkSum += (uint)stEndGameData.iHijackTruckCount2;

        checkSum += (uint)stEndGameData.bStoneSkillStatNum;
        for (int i = 0; i < stEndGameData.bStoneSkillStatNum; ++i)
        {
            StoneSkillStatInfo gemStat = stEndGameData.astStoneSkillStat[i];
            checkSum += gemStat.wSkillID;
            checkSum += gemStat.dwStatPara1;
            checkSum += gemStat.dwStatPara2;
        }

        checkSum += (uint)stEndGameData.dwRCarGasBufferAddScore;

        checkSum += stEndGameData.dwStarComboMaxComboTime;

        checkSum += stEndGameData.dwRacerRandomSkillMinCDTime;

        checkSum += (uint)stEndGameData.bStarNitroStatNum;
        for (int i = 0; i < stEndGameData.bStarNitroStatNum; ++i)
        {
            StarNitroStatInfo starNitroStatInfoOne = stEndGameData.astStarNitroStatInfo[i];
            checkSum += (uint)starNitroStatInfoOne.bDropNitroNum;
            checkSum += (uint)starNitroStatInfoOne.wTriggerTimes;
        }

        checkSum += (uint)stEndGameData.wTotalPickupNitroNum;
        checkSum += (uint)stEndGameData.wTotalGenNitroNum;

        checkSum += (uint)stEndGameData.bRMVehicleStatNum;
        // Each relay vehicle entry adds its scalar fields, then its own item effect entries,
        // counted by bRMItemEffectInfoNum.
        for (int i = 0; i < stEndGameData.bRMVehicleStatNum; i++)
        {
            RelayModeVehicleStatInfo vechileSatceDataRelay = stEndGameData.astRMVehicleStatInfo[i];
            checkSum += vechileSatceDataRelay.dwVehicleID;
            checkSum += vechileSatceDataRelay.dwScore;
            checkSum += vechileSatceDataRelay.bEndCheckpoint;
            checkSum += vechileSatceDataRelay.dwMileage;
            checkSum += (uint)vechileSatceDataRelay.bRMItemEffectInfoNum;
            checkSum += vechileSatceDataRelay.dwEndTime;
            for (int j = 0; j < vechileSatceDataRelay.bRMItemEffectInfoNum; ++j)
            {
                checkSum += vechileSatceDataRelay.astRMItemEffectInfo[j].dwItemID;
                checkSum += vechileSatceDataRelay.astRMItemEffectInfo[j].wTriggerCount;
                checkSum += vechileSatceDataRelay.astRMItemEffectInfo[j].dwMaxTime;
                checkSum += vechileSatceDataRelay.astRMItemEffectInfo[j].dwTotalTime;
                checkSum += vechileSatceDataRelay.astRMItemEffectInfo[j].dwAccStatValue;
                checkSum += vechileSatceDataRelay.astRMItemEffectInfo[j].dwMaxStatValueOneTime;
                checkSum += vechileSatceDataRelay.astRMItemEffectInfo[j].dwMaxStatValueOneTime2;
                checkSum += vechileSatceDataRelay.astRMItemEffectInfo[j].dwMinStatValueOneTime2;
            }
        }

        checkSum += stEndGameData.dwTotalPerfectComboNum;
        checkSum += stEndGameData.dwTotalGreatComboNum;
        checkSum += stEndGameData.dwTotalGoodComboNum;
        checkSum += stEndGameData.dwTotalCrashNum;
        checkSum += stEndGameData.dwTotalConsumeGasByCrash;
        checkSum += (uint)stEndGameData.dwMaxConPerfectComboNum;

        checkSum += stEndGameData.dwGhostFirstTime;

        checkSum += stEndGameData.dwFrontCollisionIntervalMax;
        checkSum += stEndGameData.dwFrontCollisionNum;
        checkSum += stEndGameData.dwTotalFrontCollisionCount;
        for (int i = 0; i < stEndGameData.dwFrontCollisionNum; ++i)
        {
            checkSum += stEndGameData.FrontCollisionTimeInfo[i];
        }

        checkSum += stEndGameData.dwTotalGoldNumNeedRCarAddition;

        checkSum += stEndGameData.dwTotalScoreRCarAddition;

        return checkSum;
    }

    /// <summary>
    /// Popup callback for end results 5141 and 5004. It unpauses the game, sets the garage to its
    /// home state and loads the garage scene.
    /// </summary>
    private static void BackToHome()
    {
        ssGame.Instance.SetPause(false);
        ViewGarage.m_CurrentUIState = ViewGarage.UIState.HOME;
        ssSceneLoader.LoadGarageScene();
    }

	/// <summary>
	/// Applies the end result stored in m_SingleEndGameResult, so it can only run after
	/// ResponseEndGame has set that field; it is called directly on success or from the 5119 popup.
	/// A nonzero prix match ID becomes the selected match, and that match's info is requested. The
	/// friend challenge modes copy win, score and gold into the PVP info. Gold and experience are
	/// overwritten with the returned totals, the task list is rebuilt and sorted, and the end menu
	/// opens.
	/// </summary>
	private static void EndGame()
    {
		CSResEndGamePara res = m_SingleEndGameResult;
        if (res.dwMatchID != 0)
        {
            ssPrixData.m_CurrentSelectedMatchID = res.dwMatchID;
            ssPrixData.RequestGetMatchInfo();
        }
        ssWorldPVPData.m_CurrentMatchVersion = res.stPVPMatchVersion;

        ssAudioManager.Instance.UnLoadVoicesAndEffects();
		
		if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_FRIEND_CHALLENGE)
		{
            ssPvpData.m_PvpInfo.m_Win = res.stFriendChallengeResult.bWin == 1;
			ssPvpData.m_PvpInfo.m_SelfScore = (long)res.ullEnlareFinalScore;
            ssPvpData.m_PvpInfo.m_SelfAwardGold = res.stFriendChallengeResult.dwMyAwardGold;
		}
		else if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_SEND_A_CHALLENGE)
		{
            ssPvpData.m_PvpInfo.m_Win = res.stFriendChallengeResult.bWin == 1;
			ssPvpData.m_PvpInfo.m_SelfScore = (long)res.ullEnlareFinalScore;
            ssPvpData.m_PvpInfo.m_SelfAwardGold = res.stFriendChallengeResult.dwMyAwardGold;
            // A sent challenge also takes the opponent's score from the stored challenge info for
            // the opponent's ID.
            STFriendChallengeInfo data = ssPvpData.GetChallengeInfo(ssPvpData.m_PvpInfo.m_OthorID, FRIEND_CHALLENGE_INFO_TYPE.FRIEND_CHALLENGE_INFO_TYPE_GAME_RESULT);
			ssPvpData.m_PvpInfo.m_OthorScore = data.stData.stFriendData.dwScore;
            ssPvpData.m_PvpInfo.m_OthorAwardGold = res.stFriendChallengeResult.dwFriendAwardGold;
		}
		
        ssPlayerInfo.Gold = (int)res.dwCurGold;
        ssPlayerInfo.Exp = (long)res.ullCurExp;

        // The list is cleared even when the task flag is absent, so tasks from a previous run are
        // not shown; the sort then runs on an empty list.
        ssTaskData.m_EndGameTaskList.Clear();
        if (ssUtil.HasCertainInfo(res.dwFlag, ENMENDGAMEFLAG.ENMENDGAMEFLAG_TASK))
        {
            for (int i = 0; i < res.bUpdatedTaskNum; ++i)
            {
                TaskInfo taskInfo = res.astUpdatedTaskInfo[i];
                ssTaskData.m_EndGameTaskList.Add(taskInfo);
            }
        }
        ssTaskData.m_EndGameTaskList.Sort(ssTaskData.SortByTask);

        ssGameWorld.Instance.LoadEndMenu();
    }

    /// <summary>
    /// Releases the loading screen first, then drops the response if no game instance exists or the
    /// game is no longer in game mode. A successful result goes to EndGame. Known error codes open
    /// a popup that continues with EndGame, returns home or extends the gem bag, and any other code
    /// offers to quit through RequestQuitGame. A transport failure offers either a retry, which
    /// rebuilds and resends the end request, or a logout.
    /// </summary>
    private static void ResponseEndGame(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (!ssGame.Instance || !ssGame.Instance.InGameMode)
            return;

        if (result == CSMsgResult.CS_MSG_OK)
        {
            CSResEndGamePara res = msg.stMsgPara.stResEndGamePara;

            // Stored before the result is checked, so the 5119 popup callback can read it later.
            m_SingleEndGameResult = res;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                EndGame();
            }
            else if (res.stResultInfo.wID == 5119)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, EndGame, null, Localization.instance.Get("PrixMatchOver"));
            }
            else if (res.stResultInfo.wID == 5141)			//全球PVP匹配赛程变化
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, BackToHome, null, Localization.instance.Get("WorldPVPMatchOverDue"));
            }
            else if (res.stResultInfo.wID == 5004)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, BackToHome, null, ssUtil.GetTipsString(res.stResultInfo));
            }
            else if (res.stResultInfo.wID == 5194)
            {
                GemsDataManager.Instance.ExtendGemsBag(ssPlayerProfile.Instance.GetTipFormat(res.stResultInfo.wID));
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, RequestQuitGame, null, ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, DoRetry, DoLogout, Localization.instance.Get("RetryGameEnd"));
            Network.Instance.DefaultErrorHandler(false);
        }
    }

    /// <summary>
    /// Cancel callback of the retry popup: it unpauses the game and logs the player out.
    /// </summary>
    private static void DoLogout()
    {
        ssGame.Instance.SetPause(false);
        ssPlayerInfo.Instance.Logout();
    }

    private static void DoRetry()
    {
        RequestEndGame();
    }

    /// <summary>
    /// Abandons the run. It sends an end request with reason VOLUNTARY and no end data, without the
    /// NoCrack check, and goes to the garage at once without waiting for ResponseQuitGame. Items
    /// used during the run are given back: a Count of 2 with a ConsumeCount of 1 becomes 3, and
    /// ConsumeCount returns to 0. The refill timers and the random item are handled the same way as
    /// in RequestEndGame.
    /// </summary>
    public static void RequestQuitGame()
    {
        ssPlayerVehicle.InNormalBossMode = false;
        ssPlayerVehicle.InRockFallMode = false;
        ssGame.bTutorial = false;
        ssGame.bTutorialShowTip = false;
        CSMsg packet = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_CS_REQ_ENDGAME);
        CSReqEndGamePara req = packet.stMsgPara.stReqEndGamePara;
        req.bEndGameReason = (byte)CLIENTENDGAMEREASON.CLIENTENDGAMEREASON_VOLUNTARY;
        req.bHasEndGameData = 0;
        
        Network.Instance.SendCSMsg(ref packet, ResponseQuitGame);

        ssAudioManager.Instance.UnLoadVoicesAndEffects();
        ssGame.Instance.PauseImmediatelly(false);

        ViewGarage.m_CurrentUIState = ViewGarage.UIState.HOME;
        ssSceneLoader.LoadGarageScene();

        ssHeartData.StartRefillTireTiming();

        ssEnergyData.StartRefillEnergyTiming();

        dwPhysicalPointDate.StartRefillPhysicalPointTiming();

        foreach (var item in ssItemData.m_ItemList.Values)
        {
            if (item.ConsumeCount > 0)
            {
                item.Count = (item.Count + item.ConsumeCount);
                item.ConsumeCount = 0;
            }
        }

        ssPlayerInfo auxInfo = ssPlayerInfo.Instance;
        // Unlike RequestEndGame, this path checks the player info and the start data for null
        // before it reads dwRandItemID.
        if (auxInfo!=null && auxInfo.StartGameDataParam!=null
            && auxInfo.StartGameDataParam.dwRandItemID > 0)
        {
            auxInfo.ClearPlayerRandItem();
        }
    }

    /// <summary>
    /// Only an error result is reported, through a popup whose confirmation calls
    /// ssGame.Instance.ResetToMainMenu. Success and transport failure do nothing here, since
    /// RequestQuitGame has already started loading the garage.
    /// </summary>
    static void ResponseQuitGame(CSMsgResult result, Protocol.CSMsg msg)
    {
        if (result == CSMsgResult.CS_MSG_OK)
        {
            if (!ssUtil.IsSuccessfulResponse(msg.stMsgPara.stResEndGamePara.stResultInfo))
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssGame.Instance.ResetToMainMenu, null, ssUtil.GetTipsString(msg.stMsgPara.stResEndGamePara.stResultInfo));
            }
        }
    }

	#region update GameModeInfo_V2

    /// <summary>
    /// Appends the first bGameModeNum entries to m_GameModeInfo without clearing it, so each call
    /// adds to what earlier calls stored. A null parameter is logged and changes nothing.
    /// </summary>
    public static void UpdateGameModeInfo(CSResGetGameModeInfoPara _para)
    {
        if (_para != null)
        {
            for (int i = 0; i < _para.bGameModeNum; i++)
            {
                m_GameModeInfo.Add(_para.astGameModeArray[i]);
            }
        }
        else
        {
            ssLogger.LogErrorFinalDistribution("CSResGetGameModeInfoPara is null");
        }
    }
    #endregion

    #region 控制单人模式显示权限
    /// <summary>
    /// Game mode entries gathered by UpdateGameModeInfo; nothing in this class removes them.
    /// </summary>
    public static List<STGameModeArray> m_GameModeInfo = new List<STGameModeArray>();
    #endregion
}
