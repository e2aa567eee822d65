using Protocol;
using Xunit;
using D = dwNetWorkManager;

namespace Jobs
{
    // Job 18: a drift stage round (start request, server tuning of the cars, start skills).
    public class Job18_DriftRoundTests
    {
        static DriCarBaseParam Server(uint carId)
        {
            return new DriCarBaseParam { dwDriftCarID = carId, dwEnginePowerLevel = 7, dwMaxN2o = 300, dwDriftStartSpeed = 45, dwSmallBoostAditionTopSpeed = 12 };
        }

        [Fact]
        public void ServerTuning_OverwritesTheMatchingClientCar()
        {
            D.ClearData();
            var client = new SSRes.DrifRaceCarParams { iIndex = 1510005, fEnginePowerLevel = 1f, fMaxN2o = 2f };
            D.CoverByServerData(Server(1510005), ref client);
            Assert.Equal(7f, client.fEnginePowerLevel);
            Assert.Equal(300f, client.fMaxN2o);
            Assert.Equal(45f, client.fDriftStartSpeed);
            Assert.Equal(12f, client.fSmallBoostAditionTopSpeed);
        }

        [Fact]
        public void ServerTuning_SkippedForOtherCarsAndOfflineRounds()
        {
            D.ClearData();
            var client = new SSRes.DrifRaceCarParams { iIndex = 1510005, fEnginePowerLevel = 1f };
            D.CoverByServerData(Server(1310004), ref client);
            Assert.Equal(1f, client.fEnginePowerLevel);
            D.CoverByServerData(null, ref client);
            Assert.Equal(1f, client.fEnginePowerLevel);

            D.bTutorialGame = true;
            D.CoverByServerData(Server(1510005), ref client);
            Assert.Equal(1f, client.fEnginePowerLevel);
            D.bTutorialGame = false; D.bStartSingleGame = true;
            D.CoverByServerData(Server(1510005), ref client);
            Assert.Equal(1f, client.fEnginePowerLevel);
            D.ClearData();
        }

        [Fact]
        public void StartRequest_PacksChosenCarsAndIgnoresRepeatedTaps()
        {
            TestEnv.Init();
            D.ClearData();
            Tests3Net.Drain();
            var a = new DriftCarInfo { ullInstanceID = 11 };
            var b = new DriftCarInfo { ullInstanceID = 22 };

            D.RequestStartGameDrift(ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY, 9, 3, new[] { a, null, b });
            D.RequestStartGameDrift(ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY, 9, 3, new[] { a, null, b });
            var sent = Tests3Net.Drain();

            Assert.Single(sent);
            CSReqDriftStartRound req = sent[0].stMsgPara.stCSReqDriftStartRound;
            Assert.Equal((ushort)CSMSGIDS.CS_MSGID_DRIFT_STARTROUND_REQ, sent[0].stHead.wMsgID);
            Assert.Equal((byte)ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY, req.bRoundType);
            Assert.Equal((byte)9, req.bRoundSubType);
            Assert.Equal((ushort)3, req.wRoundID);
            Assert.Equal((byte)2, req.bMyCarNum);
            Assert.Equal(new ulong[] { 11, 22 }, new[] { req.MyCarInstanceID[0], req.MyCarInstanceID[1] });

            D.ResetStartGameFlag();
            D.RequestStartGameDrift(ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY, 5, 4, new[] { a });
            Assert.Single(Tests3Net.Drain());
            D.ClearData();
        }
    }
}
