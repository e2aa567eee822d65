using Protocol;
using UnityEngine;
using Xunit;
using S = dwStationCfg;

namespace Jobs
{
    // Drift world progress (dwStationCfg over the server's world config and the player's
    // station records; dwPhysicalPointDate stamina).
    public class Job19_DriftWorldTests
    {
        // Normal stations 0..3 in chapters 0,0,1,1; chapter 1 unlocks at team level 10.
        static void World(int curNormal, int teamLv)
        {
            var cfg = new DriftWorldCfg();
            DStationCfg n = cfg.stNormalStationCfg;
            n.wStationNum = 4; n.bChapterNum = 2;
            byte[] chapters = { 0, 0, 1, 1 };
            for (int i = 0; i < 4; i++)
            {
                n.astStationCfgs[i].wStationID = (ushort)i;
                n.astStationCfgs[i].bChapterID = chapters[i];
                n.astStationCfgs[i].stRoundCfg.bUnlockLevel = (byte)(chapters[i] == 0 ? 1 : 10);
            }
            S.m_DWCfg = cfg;
            ssPlayerInfo.m_SelfPlayerBaseInfo = new PlayerBaseInfo();
            ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.wCurStation = (ushort)curNormal;
            ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.wStationNum = 4;
            ssPlayerInfo.dwCarTeamLv = teamLv;
        }

        // Normal station 1 chosen: 3 attempts left, sweeps of up to 10, 6 fuel a run.
        static MenuLvDetail SweepScreen(int tickets, int fuel)
        {
            NetSupport.Boot();
            NetSupport.Drain();
            World(1, 99);
            S.m_DWCfg.dwVersion = 12;
            S.m_DWCfg.stNormalStationCfg.bSweepCount = 10;
            S.m_DWCfg.stNormalStationCfg.astStationCfgs[1].wNeedFuel = 6;
            ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.astStaionInfo[1].bChallNum = 3;
            S.m_RoundType = ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY;
            S.m_StationType = ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL;
            S.m_LevelIndex = 1;
            ssVipData.m_DriftNobleCfg = null;
            ssPlayerInfo.dwDriftSweepTicket = tickets;
            ssPlayerInfo.dwPhysicalPoint = fuel;
            return new GameObject("MenuLvDetail").AddComponent<MenuLvDetail>();
        }

        [Fact]
        public void MultiSweep_AsksForTheRemainingAttemptsOfTheChosenStation()
        {
            MenuLvDetail menu = SweepScreen(tickets: 3, fuel: 18);
            menu.gameObject.SendMessage("OnRaidMulti");                // the sweep-many button
            var sent = NetSupport.Drain();
            Assert.Single(sent);
            CSReqDriftSweep req = sent[0].stMsgPara.stCSReqDriftSweep;
            Assert.Equal((byte)3, req.bSweepCount);
            Assert.Equal((ushort)1, req.wRoundID);
            Assert.Equal((byte)ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY, req.bRoundType);
            Assert.Equal((byte)ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL, req.bRoundSubType);
            Assert.Equal(12u, req.dwCfgVersion);
        }

        [Fact]
        public void Sweep_NotSentShortOfTicketsOrAttempts()
        {
            SweepScreen(tickets: 2, fuel: 18).gameObject.SendMessage("OnRaidMulti");
            Assert.Empty(NetSupport.Drain());
            MenuLvDetail menu = SweepScreen(tickets: 5, fuel: 100);
            ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.astStaionInfo[1].bChallNum = 0;
            menu.gameObject.SendMessage("OnRaid1");
            Assert.Empty(NetSupport.Drain());
        }

        [Fact]
        public void NextStation_OpensOnlyWhenTheTeamLevelMeetsItsChapter()
        {
            var normal = ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL;
            World(1, 5);
            Assert.Equal(1, S.GetStationCanPlay(normal));
            Assert.Equal(0, S.GetChapterCanPlay(normal));
            Assert.False(S.IsStationOpened(normal, 2));

            World(1, 10);
            Assert.Equal(2, S.GetStationCanPlay(normal));
            Assert.Equal(1, S.GetChapterCanPlay(normal));
            Assert.True(S.IsStationOpened(normal, 2));
            Assert.False(S.IsStationOpened(normal, 3));
        }

        [Fact]
        public void StationProgress_EdgesAndEliteChapterGate()
        {
            var normal = ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL;
            World(0, 1);
            Assert.Equal(1, S.GetStationCanPlay(normal));               // same chapter: next one is open
            World(3, 99);
            Assert.Equal(3, S.GetStationCanPlay(normal));               // last station: held there
            Assert.Equal(10, S.GetCarLevelLimit(1));
            Assert.Equal(0, S.GetCarLevelLimit(7));                     // no stations: no limit
            Assert.False(S.IsStationOpened(normal, -1));

            World(1, 99);                                               // chapter 0 ends at index 1
            Assert.True(S.CanEliteChapterPlay(0));
            Assert.False(S.CanEliteChapterPlay(1));
            World(2, 99);
            Assert.False(S.CanEliteChapterPlay(1));
        }

        [Fact]
        public void SelectedRound_ReadsEliteOrCopyConfig()
        {
            World(0, 1);
            S.m_DWCfg.stEliteStationCfg.astStationCfgs[1].wStationID = 501;
            S.m_DWCfg.astDCopyCfgs[1].astCopyLevelCfgs[2].wCopyID = 902;
            S.m_RoundType = ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY;
            S.m_StationType = ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_ELITE;
            S.m_LevelIndex = 1;
            Assert.Equal((ushort)501, S.GetRoundID());

            S.m_RoundType = ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY;
            S.m_CopyTpe = (ENMDRIFTCOPYTYPE)1;
            S.m_LevelIndex = 2;
            Assert.Equal((ushort)902, S.GetRoundID());
            S.SetInfoChallNum(3);
            Assert.Equal((ushort)3, S.GetInfoChallNum());
            Assert.Equal(ViewGarage.UIState.DRIFTWORLD_COPY, S.GetNextUIStateOnEndGame());

            S.m_RoundType = ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STATIONROUND;
            Assert.Equal((ushort)0, S.GetRoundID());
            Assert.Null(S.GetRoundCfg());
        }

        [Fact]
        public void PhysicalPoint_GainsAreRefusedOnlyAtTheLimit()
        {
            dwPhysicalPointDate.PhysicalPointBuyCfgPara = null;
            Assert.True(dwPhysicalPointDate.NeedUpdatePhysicalPoint(500, 501));
            dwPhysicalPointDate.PhysicalPointBuyCfgPara = new PhysicalPointBuyCfg { dwMaxPhysicalPointLimit = 100 };
            Assert.False(dwPhysicalPointDate.NeedUpdatePhysicalPoint(100, 101));
            Assert.True(dwPhysicalPointDate.NeedUpdatePhysicalPoint(99, 105));
            Assert.True(dwPhysicalPointDate.NeedUpdatePhysicalPoint(120, 110));
            dwPhysicalPointDate.PhysicalPointBuyCfgPara = null;
        }

        // The drift world's main menu shown while no guild scene is there opens without an error.
        [Fact]
        public void DriftWorldMenu_OpensWithoutAGuildScene()
        {
            var errors = new System.Collections.Generic.List<string>();
            GameObject garage = new GameObject("ViewGarage");
            garage.SetActive(false);
            garage.AddComponent<ViewGarage>().dwTutoMgr = null;
            GameBoot.Set(typeof(ViewGarage), "m_View", garage.GetComponent<ViewGarage>());
            Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
            try
            {
                GameObject menu = new GameObject("dwMenuDriftWorld");
                menu.SetActive(false);
                menu.AddComponent<dwMenuDriftWorld>().m_Buttons = new[] { new GameObject("ButtonMail") };
                menu.SetActive(true);
                Assert.Empty(errors);
            }
            finally
            {
                Application.RegisterLogCallback(null);
                GameBoot.Set(typeof(ViewGarage), "m_View", null);
                Object.DestroyImmediate(garage);
            }
        }

        // On the first visit, with no guild scene there, the comic tutorial still starts.
        [Fact]
        public void DriftWorldMenu_FirstVisitStartsTheComicWithoutAGuildScene()
        {
            GameObject garage = new GameObject("ViewGarage");
            garage.SetActive(false);
            ViewGarage view = garage.AddComponent<ViewGarage>();
            GameBoot.Set(typeof(ViewGarage), "m_View", view);
            try
            {
                PlayerPrefs.DeleteKey("FirstShowComic3");
                GameObject menu = new GameObject("dwMenuDriftWorld");
                menu.SetActive(false);
                menu.AddComponent<dwMenuDriftWorld>().TriggerTutorial();
                Assert.True(view.dwTutoMgr.InToturial);
            }
            finally
            {
                GameBoot.Set(typeof(ViewGarage), "m_View", null);
                Object.DestroyImmediate(garage);
            }
        }
    }
}
