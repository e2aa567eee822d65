using System.Collections.Generic;
using Protocol;
using UnityEngine;
using Xunit;

namespace Jobs
{
    // Choose a level and start a classic (station) race.
    public class Job08_LevelStartTests
    {
        // Three common stations with 3 free plays each; the selected one has `used` plays spent.
        static ssBaseLevelData CommonLevels(uint selected, int used, int energyCost)
        {
            RaceSupport.Boot();
            BootedGame.ClearQueued();
            // A start already marked as pending makes Challenge do nothing, so every setup clears
            // it.
            ssGameData.m_IsStartGame = false;
            ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
            ssPlayerInfo.m_RaceMode = GameMode.GAMEMODE_NORMAL;   // as the mode select screen leaves it
            ssPlayerInfo.m_LevelType = ssPlayerInfo.LevelType.LevelType_COMMON;
            ssPlayerInfo.Tire = 5;                                  // a race outside the stations would start
            ssPlayerInfo.m_SelfPlayerBaseInfo = new PlayerBaseInfo();
            ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.wStationNum = 3;
            // bFreePlayNum counts plays already used, not plays left.
            ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.astStaionInfo[selected].bFreePlayNum = (byte)used;
            // Energy 10 against energyCost decides whether the start is allowed.
            ssPlayerInfo.Energy = 10;
            ssVipData.m_NobleVipLevel = 0;
            ssBaseLevelData levels = RaceSupport.StationLevels(3, energyCost);
            levels.m_SelectedLevelID = selected;
            // The start request echoes this rate ID and config version.
            levels.m_SelectedRateID = 2;
            levels.m_dwVersion = 9;
            return levels;
        }

        // The level info screen's Challenge button.
        static void Challenge()
        {
            // A fresh menu is made for each press and destroyed right after.
            MenuLevelInfo menu = new GameObject("MenuLevelInfo").AddComponent<MenuLevelInfo>();
            menu.SendMessage("OnChallenge");
            Object.Destroy(menu.gameObject);
        }

        [Fact]
        public void ChallengeQueuesAStationStartForTheSelectedStationRateAndConfigVersion()
        {
            CommonLevels(2, 1, 5);
            Challenge();

            CSMsg start = Assert.Single(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_STARTGAME));
            CSReqStartGamePara req = start.stMsgPara.stReqStartGamePara;
            Assert.Equal((ushort)2, req.wStartStationID);
            Assert.Equal((byte)2, req.bStartRateID);
            Assert.Equal(9u, req.dwStationCfgVersion);
            // A common level, as set in CommonLevels, sends station type 0.
            Assert.Equal((byte)0, req.bStationType);
            Assert.Equal((byte)GameMode.GAMEMODE_STATION, req.bGameMode);
            Assert.Equal(777u, req.dwVehicleID);
            Assert.True(ssGameData.m_IsStartGame);
        }

        [Fact]
        public void AStartRefusedForTheCurrentCarMovesToAnotherOwnedCar()
        {
            CommonLevels(2, 1, 5);
            uint refused = ssPlayerInfo.CurVehicleID;
            // A copy of the owned cars, put back in the finally block.
            Dictionary<uint, ssVehicleInfo> owned = new Dictionary<uint, ssVehicleInfo>(ssVehicleData.m_VehicleList);
            // Only two cars remain, so the refused car has exactly one car to move to.
            ssVehicleData.m_VehicleList.Clear();
            ssVehicleData.m_VehicleList[refused] = owned[refused];         // the refused car is the first key
            ssVehicleData.m_VehicleList[refused + 1] = new ssVehicleInfo(refused + 1, 778);
            try
            {
                Challenge();
                CSMsg start = Assert.Single(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_STARTGAME));
                CSMsg reply = GameBoot.Reply(CSMSGIDS.CSMSGID_RESSTARTGAME, start.stHead.wMsgSeq);
                // The test expects this result ID to drop the current car from the owned list and
                // select the next one.
                reply.stMsgPara.stResStartGamePara.stResultInfo.wID = 5098;
                GameBoot.Dispatch(reply);
                Assert.Equal(refused + 1, ssPlayerInfo.CurVehicleID);
                Assert.False(ssVehicleData.m_VehicleList.ContainsKey(refused));
            }
            finally
            {
                ssVehicleData.m_VehicleList.Clear();
                // The list is rebuilt with Add in the copy's order, restoring the original key
                // order.
                foreach (KeyValuePair<uint, ssVehicleInfo> kv in owned) ssVehicleData.m_VehicleList.Add(kv.Key, kv.Value);
                ssPlayerInfo.CurVehicleID = refused;
                // Clears any pop-up left open by this test before the next one runs.
                MenuPopUp.ReleaseObject();
            }
        }

        [Fact]
        public void SweepAfterTheFirstTipQueuesASweepOfTheSelectedLevelWhileTicketsLast()
        {
            CommonLevels(1, 0, 5);
            ssPlayerInfo.ID = 515;
            // With no "FirstInCommonSweep" key for this player, the first press only shows the
            // tip.
            PlayerPrefs.DeleteKey("FirstInCommonSweep515");
            ssPlayerInfo.SweepTicket = 3;
            CSResGetSweepTicketCfgPara cfg = new CSResGetSweepTicketCfgPara();
            // Each station sweep uses 2 tickets. The request carries that figure as
            // dwConsumeSweepTicket.
            cfg.stSweepTicketCfg.bConsumeSweepTicketEachStation = 2;
            ssPlayerProfile.Instance.SaveStationSweepInfo(cfg);
            MenuLevelInfo menu = new GameObject("MenuLevelInfo").AddComponent<MenuLevelInfo>();

            menu.SendMessage("OnSweep");                 // the first press only shows the tip
            Assert.Empty(BootedGame.Queued(CSMSGIDS.CSMSGID_REQ_SWEEP_STATION));
            menu.SendMessage("OnSweep");
            CSReqSweepStationPara req = Assert.Single(BootedGame.Queued(CSMSGIDS.CSMSGID_REQ_SWEEP_STATION)).stMsgPara.stReqSweepStationPara;
            // Station 1, rate 2, config version 9, 2 tickets.
            Assert.Equal(((ushort)1, (byte)2, 9u, 2u), (req.wStartStationID, req.bStartRateID, req.dwStationCfgVersion, req.dwConsumeSweepTicket));

            ssPlayerInfo.SweepTicket = 0;
            // With no tickets left, nothing new is queued.
            menu.SendMessage("OnSweep");
            Assert.Single(BootedGame.Queued(CSMSGIDS.CSMSGID_REQ_SWEEP_STATION));
            Object.Destroy(menu.gameObject);
        }

        [Fact]
        public void ChallengeIsRefusedWithoutFreePlaysOrEnergyAndWhileOneIsPending()
        {
            CommonLevels(1, 3, 5);                       // 3 free plays, 3 used
            Challenge();
            Assert.Empty(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_STARTGAME));

            CommonLevels(1, 0, 11);                      // costs 11 energy, player has 10
            Challenge();
            Assert.Empty(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_STARTGAME));

            CommonLevels(1, 0, 10);                      // exactly enough energy: starts, once
            Challenge();
            // The first start set m_IsStartGame, so this second press is refused.
            Challenge();
            Assert.Single(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_STARTGAME));
        }

        [Fact]
        public void CommonLevelOpenPassedAndRateRules()
        {
            ssBaseLevelData levels = CommonLevels(0, 0, 0);
            PlayerBaseInfo p = ssPlayerInfo.m_SelfPlayerBaseInfo;
            // Stations up to the latest unlocked ID are open. Station 2 lies past it.
            p.stVisibleInfo.dwLatestUnlockedStationID = 1;
            Assert.True(levels.IsLevelOpened(1));
            Assert.False(levels.IsLevelOpened(2));

            // A record of 5 reads as 0 and does not pass. Station 3 has a record but lies past
            // wStationNum, so it is never passed.
            byte[] records = { 0, 4, 5 };                // wStationNum is 3
            for (int i = 0; i < 3; i++) p.stStationInfo.astStaionInfo[i].bRateRecord = records[i];
            p.stStationInfo.astStaionInfo[3].bRateRecord = 1;
            Assert.Equal(new[] { false, true, false, false },
                new[] { levels.IsLevelPassed(0), levels.IsLevelPassed(1), levels.IsLevelPassed(2), levels.IsLevelPassed(3) });
            Assert.Equal((byte)4, levels.GetRateRecord(1));
            Assert.Equal((byte)0, levels.GetRateRecord(2));
            // A record passes a rate only when it is greater: 4 passes 3 but not 4.
            Assert.True(levels.IsRateRecordPassed(1, 3));
            Assert.False(levels.IsRateRecordPassed(1, 4));
            Assert.False(levels.IsAllLevelPassed());
            // Once stations 0 to 2 hold passing records, all count as passed. Station 3 is outside
            // the count.
            p.stStationInfo.astStaionInfo[0].bRateRecord = 1;
            p.stStationInfo.astStaionInfo[2].bRateRecord = 3;
            Assert.True(levels.IsAllLevelPassed());
        }

        [Fact]
        public void EliteLevelRulesAndTheFactorysChoiceFollowTheGarageState()
        {
            CommonLevels(0, 0, 0);
            // Only this garage state switches the factory to elite data.
            ViewGarage.m_CurrentUIState = ViewGarage.UIState.SELECT_ELITE_LEVEL;
            LevelDataFactory.Instance().ChangeLevelDataState();
            ssBaseLevelData elite = LevelDataFactory.Instance().GetLevelDataObj();
            Assert.IsType<ssEliteLevelData>(elite);
            ViewGarage.m_CurrentUIState = ViewGarage.UIState.HOME;  // other states keep the choice
            LevelDataFactory.Instance().ChangeLevelDataState();
            Assert.Same(elite, LevelDataFactory.Instance().GetLevelDataObj());
            // Clear drops the chosen object, so the factory returns null until a state change
            // picks again.
            LevelDataFactory.Instance().Clear();
            Assert.Null(LevelDataFactory.Instance().GetLevelDataObj());

            DStationInfo e = ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo;
            e.wStationNum = 3;
            // Elite stations open by their own bIsUnlocked flag, so only station 0 is open.
            e.astStaionInfo[0].bIsUnlocked = 1;
            // For elite data a record of 3 already reads as 0 and fails, while the common data
            // passes 3.
            byte[] records = { 1, 2, 3 };
            for (int i = 0; i < 3; i++) e.astStaionInfo[i].bRateRecord = records[i];
            e.astStaionInfo[3].bRateRecord = 1;
            Assert.True(elite.IsLevelOpened(0));
            Assert.False(elite.IsLevelOpened(1));
            Assert.Equal(new[] { true, true, false, false },
                new[] { elite.IsLevelPassed(0), elite.IsLevelPassed(1), elite.IsLevelPassed(2), elite.IsLevelPassed(3) });
            Assert.Equal((byte)2, elite.GetRateRecord(1));
            Assert.Equal((byte)0, elite.GetRateRecord(2));
            Assert.False(elite.IsAllLevelPassed());
        }

        [Fact]
        public void FreePlaysLeftAddTheNobleBonusAndNeverGoBelowZero()
        {
            ssBaseLevelData levels = CommonLevels(0, 4, 0);
            ssVipData.m_NobleCfg = new NobleCfg { bLevelNum = 1 };
            ssVipData.m_NobleCfg.astNobleInfo[0].bStationNormalPlayNum = 2;
            ssVipData.m_NobleVipLevel = 1;
            Assert.Equal((byte)1, levels.GetLeftFreePlayNum(0));     // 3 + 2 - 4
            ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.astStaionInfo[0].bFreePlayNum = 6;
            Assert.Equal((byte)0, levels.GetLeftFreePlayNum(0));     // 3 + 2 - 6, floored
            ssVipData.m_NobleVipLevel = 0;
            ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.astStaionInfo[0].bFreePlayNum = 2;
            // At VIP level 0 there is no bonus: 3 - 2 = 1.
            Assert.Equal((byte)1, levels.GetLeftFreePlayNum(0));
            Assert.Equal((byte)0, levels.GetLeftFreePlayNum(7));     // no such station
            // Removes the noble config so later tests see none.
            ssVipData.m_NobleCfg = null;
        }
    }
}
