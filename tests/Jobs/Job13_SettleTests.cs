using System.Collections.Generic;
using System.Reflection;
using Protocol;
using Xunit;

namespace Jobs
{
    // Finish a race and settle it with the server.
    public class Job13_SettleTests
    {
        [Fact]
        public void ARaceOutOfGasReportsItsEndWithTheChecksumAndTheSettleReplyIsTaken()
        {
            // A tank of 2 burning 1 a second: empty 2 s after the start, over 3 s later.
            RaceSupport.StartStationRace(d => { d.stVehicleParam.dwTankCapacity = 2000; d.stVehicleParam.dwGasConsumSpeed = 1000; });
            try
            {
                // Waits up to 600 frames and stops at the first queued end request, so exactly one
                // is expected.
                for (int i = 0; i < 600 && BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_ENDGAME).Count == 0; i++)
                {
                    TestEnv.Frames(1);
                }
                Assert.True(ssGameWorld.IsGameOver);
                CSMsg end = Assert.Single(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_ENDGAME));
                CSReqEndGamePara req = end.stMsgPara.stReqEndGamePara;
                // Running out of gas is reported with the lose-HP reason.
                Assert.Equal((byte)CLIENTENDGAMEREASON.CLIENTENDGAMEREASON_PLAYER_LOSE_HP, req.bEndGameReason);
                Assert.Equal((byte)1, req.bHasEndGameData);
                Assert.True(req.stEndGameData.dwChecksum > 77u);               // over the race's seed
                Assert.Equal(ssGameData.GetEndGameCheckSum(req.stEndGameData), req.stEndGameData.dwChecksum);

                // The reply is matched to the request by its sequence number.
                CSMsg res = GameBoot.Reply(CSMSGIDS.CSMSGID_RESENDGAME, end.stHead.wMsgSeq);
                res.stMsgPara.stResEndGamePara.dwCurGold = 4321;
                res.stMsgPara.stResEndGamePara.ullCurExp = 99;
                GameBoot.Dispatch(res);
                // The reply struct is kept by reference, and gold and experience are taken from
                // it.
                Assert.Same(res.stMsgPara.stResEndGamePara, ssGameData.m_SingleEndGameResult);
                Assert.Equal((4321, 99L), (ssPlayerInfo.Gold, ssPlayerInfo.Exp));
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        [Fact]
        public void AStationEndingAtAMileageEndsTheRaceOnceTheCarHasDrivenItAndReportsIt()
        {
            // The station's end condition: more than 300 m driven (no gas is burnt then).
            RaceSupport.StartStationRace(d =>
            {
                RateConds end = d.stStationStartParam.stSingleStationCfg.stRateCfg.stEndConds;
                end.bCondNum = 1;
                end.astConds[0].bParamType = (byte)ENMCONDPARAMTYPE.CONDPARAMTYPE_MILAGE;
                end.astConds[0].bParamOp = (byte)ENMPARAMRELATYPE.GT;
                end.astConds[0].dwParamValue = 300;
            });
            try
            {
                for (int i = 0; i < 900 && BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_ENDGAME).Count == 0; i++)
                {
                    TestEnv.Frames(1);
                }
                Assert.True(ssGameWorld.Instance.EndByStationCondition);
                // Gas still left shows the race was ended by the station condition, not by the
                // tank.
                Assert.True(ssPlayerVehicle.Instance.HasGas);
                StationStat stat = Assert.Single(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_ENDGAME)).stMsgPara.stReqEndGamePara.stEndGameData.stStationStat;
                // Mileage is checked per frame, so the report can pass 300 by up to a frame's
                // driving.
                Assert.InRange(stat.StationParam[(int)ENMCONDPARAMTYPE.CONDPARAMTYPE_MILAGE], 300u, 310u);
                Assert.Equal(1u, stat.StationParam[(int)ENMCONDPARAMTYPE.CONDPARAMTYPE_STATIONCOMPLETE]);
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        [Fact]
        public void EndGameChecksumIsTheSeedPlusTheCountedFieldsWrappingAt32Bits()
        {
            RaceSupport.Boot();
            // A seed 16 below the 32-bit limit forces the sum to wrap.
            ssPlayerInfo.Instance.StartGameDataParam = new StartGameData { dwGameRandSeq = 0xFFFFFFF0u };
            EndGameData d = new EndGameData();
            d.bItemEffectInfoNum = 1;                                    // 1
            d.astItemEffectInfo[0].dwItemID = 3;                         // 3
            d.astItemEffectInfo[0].wTriggerCount = 2;                    // 2
            d.astItemEffectInfo[1].dwItemID = 500;                       // past the count: not summed
            d.dwScore = 100;                                             // 100
            d.bPassedCheckPointNum = 1;                                  // 1
            CheckPointStatData cp = d.astCheckPointStatData[0];
            cp.bChaCountsLen = 2;                                        // 2
            cp.ChaCounts[0] = 5; cp.ChaCounts[1] = 6; cp.ChaCounts[2] = 900;   // 11
            cp.dwMileage = 7;                                            // 7
            cp.bPlayerWeaponNum = 1;                                     // 1
            cp.astPlayerDamageStatistics[0].wWeaponID = 8;               // 8
            cp.astRelayChaStatInfoArray[0].bGoodChaNum = 4;              // 4 (bounded by bPlayerWeaponNum)
            d.bSpeedSampleNum = 2;                                       // 2
            d.szSpeedSample[0] = 30; d.szSpeedSample[1] = 40; d.szSpeedSample[2] = 99; // 70
            d.stStationStat.bParamNum = 5;                               // flag off: not summed
            d.stStationStat.StationParam[0] = 1000;

            // Each count is summed, and array entries only up to their count: ChaCounts[2] and
            // szSpeedSample[2] are left out. Total 212, so 0xFFFFFFF0 + 212 wraps to 196.
            uint sum = 1 + 3 + 2 + 100 + 1 + 2 + 11 + 7 + 1 + 8 + 4 + 2 + 70;
            Assert.Equal(unchecked(0xFFFFFFF0u + sum), ssGameData.GetEndGameCheckSum(d));

            // With the flag on, the flag, bParamNum and the parameters are added: 212 + 1006 wraps
            // to 1202.
            d.bHasStationStat = 1;                                       // 1 + 5 + 1000
            Assert.Equal(unchecked(0xFFFFFFF0u + sum + 1006), ssGameData.GetEndGameCheckSum(d));
        }

        [Fact]
        public void ATamperedGuardedValueStopsTheEndGameReport()
        {
            RaceSupport.Boot();
            BootedGame.ClearQueued();
            ssPlayerInfo.Instance.NoCrack = true;
            IntCrypto guarded = new IntCrypto(50);
            FieldInfo masked = typeof(IntCrypto).GetField("mMasked", BindingFlags.NonPublic | BindingFlags.Instance);
            // Flipping one bit of the masked store leaves it out of step with the value it guards.
            masked.SetValue(guarded, (ulong)masked.GetValue(guarded) ^ 0x40UL);   // memory edited behind the game
            // The read is the step that brings the mismatch to light and clears NoCrack.
            int read = guarded.Value;

            Assert.False(ssPlayerInfo.Instance.NoCrack);
            // Set so that the blocked end request can be seen resetting it to false.
            ssGame.bTutorial = true;
            ssGameData.RequestEndGame();
            Assert.Empty(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_ENDGAME));
            Assert.False(ssGame.bTutorial);
            // NoCrack is static state; restored for the tests that follow.
            ssPlayerInfo.Instance.NoCrack = true;
        }

        /// <summary>
        /// Friends are listed by weekly best, high to low, and the player's own entry (ID 2) is
        /// skipped. Rank is 1 plus the number of others above the score. A tie counts as passed.
        /// With no one at or below the score, passed is null and the rank is one past the last
        /// other.
        /// </summary>
        [Fact]
        public void TheFriendPassedIsTheFirstOtherFriendAtOrBelowTheScore()
        {
            ssPlayerInfo.ID = 2;
            ssFriendData.m_SortedFriendList.Clear();
            foreach ((uint uid, ulong best) in new[] { (1u, 900ul), (2u, 800ul), (3u, 500ul), (4u, 400ul) })
                ssFriendData.m_SortedFriendList.Add(new PlayerVisibleBaseInfoForFriendList { dwUID = uid, ullEnlareMaxSingleGameScoreThisWeek = best });

            PlayerVisibleBaseInfoForFriendList passed;
            Assert.Equal(2, ssFriendData.GetScoreRank(600, out passed));   // self (800) is skipped
            Assert.Equal(3u, passed.dwUID);
            Assert.Equal(2, ssFriendData.GetScoreRank(500, out passed));   // a tie counts as passed
            Assert.Equal(3u, passed.dwUID);
            Assert.Equal(1, ssFriendData.GetScoreRank(1000, out passed));
            Assert.Equal(1u, passed.dwUID);
            Assert.Equal(4, ssFriendData.GetScoreRank(100, out passed));
            Assert.Null(passed);
            ssFriendData.m_SortedFriendList.Clear();
        }

        // The friends passed are reported with the account id, also one above the int range.
        [Fact]
        public void FriendsPassedAreReportedWithAnAccountIdAboveTheIntRange()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            uint guid = LoginInfo.Instance.GUID;
            // 3000000000 is above int.MaxValue, so a signed conversion on the way out would change
            // it. The real GUID is put back afterwards.
            GameBoot.Set(LoginInfo.Instance, "mGUID", 3000000000u);
            MenuEndNormal.RequesReportScoreExceededFriendList(new List<ScoreExceededFriendInfo> { new ScoreExceededFriendInfo() });

            CSReqReportScoreExceededFriendList para = Assert.Single(BootedGame.Queued(CSMSGIDS.REPORT_SCOREEXCEEDED_FRIEND_LIST)).stMsgPara.stReqReportScoreExceededFriendList;
            Assert.Equal((3000000000u, (ushort)1), (para.dwUID, para.wFriendNum));
            GameBoot.Set(LoginInfo.Instance, "mGUID", guid);
            BootedGame.ClearQueued();
            MenuLoading.ReleaseObject();
        }
    }
}
