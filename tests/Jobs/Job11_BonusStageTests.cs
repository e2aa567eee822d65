using Protocol;
using Xunit;

namespace Jobs
{
    // Bonus (award) stages.
    public class Job11_BonusStageTests
    {
        /// <summary>
        /// Builds a stage whose entry-condition count is the number of thresholds given. The 30000
        /// stage time reads back as 30 s below, so it is in milliseconds. More thresholds than the
        /// array holds would throw on the copy.
        /// </summary>
        static AwardStageInfo Stage(params int[] thresholds)
        {
            AwardStageInfo info = new AwardStageInfo { bEnterAwardStageCondNum = (byte)thresholds.Length, wAwardStageConTime = 30000 };
            thresholds.CopyTo(info.EnterAwardStageCondArray, 0);
            return info;
        }

        [Fact]
        public void ABonusStageRecordsItsFlightsAndCoinsAndClosingOpensTheNextRecord()
        {
            RaceSupport.Boot();
            ssGame.bTutorial = false;
            GameDataStaticMgr.Destroy();
            AwardLevelMgr.InitAwardLevel(true, Stage(10, 20));
            Assert.Equal(30f, AwardLevelMgr.TotalAwardLevelTime, 3);

            // Flight before the stage is the mileage at entering the scene less the mileage at
            // pre-entry: 180 - 100 = 80.
            GameDataStaticMgr.TotalMileage = 100f;
            AwardLevelMgr.EnterState(AWARDLEVELSTATE.PreEnterAwardLevel);
            Assert.False(AwardLevelMgr.bCanPause);
            GameDataStaticMgr.TotalMileage = 180f;
            AwardLevelMgr.EnterState(AWARDLEVELSTATE.InAwardLevelScene);
            // Pausing stays off through pre-entry and the first second in the scene.
            AwardLevelMgr.CurAwardLevelTime = 0.5f;
            Assert.False(AwardLevelMgr.bCanPause);                 // not in the first second
            AwardLevelMgr.CurAwardLevelTime = 1.5f;
            Assert.True(AwardLevelMgr.bCanPause);

            // Small and big pickups are counted apart, while total, max and min run over every
            // single pickup: 300 + 500 + 200 = 1000, max 500, min 200.
            AwardLevelMgr.AddCoinScore(300, AWARDLEVELSCORETYPE.ScoreItemSmall);
            AwardLevelMgr.AddCoinScore(500, AWARDLEVELSCORETYPE.ScoreItemBig);
            AwardLevelMgr.AddCoinScore(200, AWARDLEVELSCORETYPE.ScoreItemSmall);
            AwardStageStatInfo stage = AwardLevelMgr.CurStageInfo;
            Assert.Equal(80u, stage.dwBeforeAwardStageFlyMiles);
            Assert.Equal((2, 1), ((int)stage.wTotalPickASSmallCoinNum, (int)stage.wTotalPickASBigCoinNum));
            Assert.Equal((1000u, 500u, 200u), (stage.dwTotalCoinScore, stage.dwSingleCoinScoreMax, stage.dwSingleCoinScoreMin));

            // Flight after the stage is the mileage at leaving less the mileage at pre-exit: 530 -
            // 500 = 30.
            GameDataStaticMgr.TotalMileage = 500f;
            AwardLevelMgr.EnterState(AWARDLEVELSTATE.PreExitAwardLevel);
            GameDataStaticMgr.TotalMileage = 530f;
            AwardLevelMgr.EnterState(AWARDLEVELSTATE.OutOfAwardLevel);
            Assert.Equal(30u, stage.dwAfterAwardStageFlyMiles);
            // Leaving opens a fresh record, so the list holds the closed one plus the new one, and
            // the old reference still points at the closed record.
            Assert.Equal(2, AwardLevelMgr.listStageInfo.Count);
            Assert.NotSame(stage, AwardLevelMgr.CurStageInfo);
        }

        // A race whose start reply brings no bonus stage keeps no stage record; an entry item taken
        // there still counts towards the entry.
        [Fact]
        public void AnEntryItemTakenInARaceWithoutABonusStageStillCounts()
        {
            RaceSupport.StartStationRace();
            try
            {
                TestEnv.Frames(150);                                  // past the countdown
                Assert.Empty(AwardLevelMgr.listStageInfo);
                AwardLevelMgr.PickupAwardItem();
                Assert.Equal(1, AwardLevelMgr.CurAwardItemNum.Value);
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        [Fact]
        public void EntryThresholdsAdvancePerStageRepeatTheLastAndAreOffWithoutAStage()
        {
            RaceSupport.Boot();
            ssGame.bTutorial = false;
            AwardLevelMgr.InitAwardLevel(true, Stage(10, 20));
            // The threshold is picked by CurAwardIndex; past the last configured entry the last
            // one repeats.
            Assert.Equal(10, AwardLevelMgr.TiggerAwardNum);
            AwardLevelMgr.CurAwardIndex.Value = 1;
            Assert.Equal(20, AwardLevelMgr.TiggerAwardNum);
            AwardLevelMgr.CurAwardIndex.Value = 5;
            Assert.Equal(20, AwardLevelMgr.TiggerAwardNum);

            ssGame.bTutorial = true;                               // never in the tutorial
            AwardLevelMgr.InitAwardLevel(true, Stage(10));
            // 99999 is the threshold when stages are off. No time and no record are kept then.
            Assert.Equal(99999, AwardLevelMgr.TiggerAwardNum);
            Assert.Equal(0f, AwardLevelMgr.TotalAwardLevelTime);
            Assert.Empty(AwardLevelMgr.listStageInfo);
            ssGame.bTutorial = false;
            AwardLevelMgr.InitAwardLevel(true, Stage());           // no entry condition configured
            Assert.Equal(99999, AwardLevelMgr.TiggerAwardNum);
        }
    }
}
