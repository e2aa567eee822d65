using Protocol;
using UnityEngine;
using Xunit;

namespace Jobs
{
    // Items (buffers) and score.
    public class Job10_ItemsScoreTests
    {
        [Fact]
        public void TheCarSteeredOntoTheItemsOfATileTakesTheCoinAndTheSpeedStripsPush()
        {
            RaceSupport.StartStationRace();
            try
            {
                ssPlayerVehicle car = ssPlayerVehicle.Instance;
                TestEnv.Frames(150);                                  // past the countdown
                car.TurnRight();                                      // into the lane of the tile's items
                int frames = 0;
                while (car.Position.z < 205f && frames++ < 300) TestEnv.Frames(1);
                // One lane right of the middle, with lanes 5 apart.
                Assert.Equal(5f, car.Position.x, 3);
                Assert.Equal(1, GameDataStaticMgr.TotalCoinCount);    // the coin at 120
                Assert.True(ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_ACCEL_BANDING));   // the strip at 200
                Assert.Equal(30f, car.AdditionAccel, 3);              // its push for the car's mass

                // 45 frames is 1.5 s into the push.
                TestEnv.Frames(45);
                Assert.True(car.Velocity.z > 60f);                    // beyond the top speed while it lasts
                // After 60 more frames the strip has ended and its push is gone.
                TestEnv.Frames(60);
                Assert.False(ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_ACCEL_BANDING));
                Assert.Equal(0f, car.AdditionAccel);
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        // The start data's cut box (10 wide: the lanes beside) and Great box (9 wide), combo levels
        // on; the car's buffers get a mini boost. Overtaking the traffic beside is a Great cut-in.
        [Fact]
        public void OvertakingATrafficCarCloseByIsACutInThatScoresTheComboAndBoostsAtItsGrade()
        {
            ssBufferMgr buffers = null;
            GameObject[] items = null;
            // The callback edits the start data before the race loads.
            RaceSupport.StartStationRace(d =>
            {
                // This changes the shared car prefab's item list, which is put back after the race
                // is left.
                buffers = ((GameObject)Resources.Load("Player/Game/Car_Default")).GetComponent<ssBufferMgr>();
                items = buffers.BufferItems;
                GameObject mini = EnginePlayer.CreateObject(null, "MiniBoost", typeof(MiniBoostBuffer));
                mini.GetComponent<MiniBoostBuffer>().BufferDuration = 1f;
                // The first item is kept and the mini boost is added as the second.
                buffers.BufferItems = new[] { items[0], mini };
                d.dwFuncFlag = 1;
                d.stVehicleParam.wChaDistRatioX = 10000; d.stVehicleParam.wChaDistRatioY = 2000; d.stVehicleParam.wChaDistRatioZ = 8000;
                d.stVehicleParam.dwGreatChaDistRatioX = 9000; d.stVehicleParam.dwGreatChaDistRatioY = 2000; d.stVehicleParam.dwGreatChaDistRatioZ = 8000;
            });
            try
            {
                ssPlayerVehicle car = ssPlayerVehicle.Instance;
                TestEnv.Frames(150);                                  // past the countdown
                // Steps until the first combo, for at most 600 frames (20 s).
                for (int frames = 0; ssScoreMgr.Instance.Combo == 0 && frames < 600; frames++) TestEnv.Frames(1);
                Assert.Equal(1, ssScoreMgr.Instance.Combo);           // the first CHA of a chain
                Assert.Equal(1, GameDataStaticMgr.MaxComboChaCount);
                Assert.Equal(1, GameDataStaticMgr.RealComboCount);
                Assert.Equal(1, GameDataStaticMgr.MaxComboPassCount);
                Assert.True(ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_MINIBOOST));
                Assert.Equal(10f, car.AdditionAccel, 3);              // the Great grade's push
                // The nearest traffic car is within 4.5 along the track when the combo is counted.
                float gap = 1000f;                                    // counted as it draws level
                foreach (ssNPCVehicle npc in Object.FindObjectsOfType(typeof(ssNPCVehicle)))
                    gap = Mathf.Min(gap, Mathf.Abs(npc.Position.z - car.Position.z));
                Assert.InRange(gap, 0f, 4.5f);
            }
            finally
            {
                RaceSupport.LeaveRace();
                buffers.BufferItems = items;
            }
        }

        [Fact]
        public void ACombosScoreLabelPlaysOutAndHidesWhileNoComboRuns()
        {
            RaceSupport.StartStationRace();
            try
            {
                GameObject go = new GameObject("ChaScore", typeof(UILabel));
                ChaScoreAnim anim = go.AddComponent<ChaScoreAnim>();
                // A short life and three colours, so the label can play out within the frames run.
                anim.lifeTime = 0.1f;
                anim.chaColorCfg = go.AddComponent<ChaColorCfg>();
                anim.chaColorCfg.chaColors = new[] { new GradientColor(), new GradientColor(), new GradientColor() };
                TestEnv.Frames(10);
                Assert.Equal(0, ssScoreMgr.Instance.Combo);
                // With no combo running, the label stays hidden.
                Assert.False(go.active);
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        [Fact]
        public void ASlowdownBufferBrakesTheCarByItsMassAboveWalkingSpeed()
        {
            TestEnv.Init();
            ssVehicle car = new GameObject("car").AddComponent<ssVehicle>();
            AccelBandingBuffer band = new GameObject("band").AddComponent<AccelBandingBuffer>();
            band.Target = car;
            car.Mass = 500f;
            band.Acceleration = -2f;
            // With a mass of 500, an Acceleration of -2 gives -4.
            Assert.Equal(-4f, band.GetAcceleration(20f));
            Assert.Equal(0f, band.GetAcceleration(10f));          // not above 10: no braking
            band.Acceleration = 3f;                                // a boost does not act here
            Assert.Equal(0f, band.GetAcceleration(20f));
            Object.Destroy(car.gameObject);
            Object.Destroy(band.gameObject);
        }

        [Fact]
        public void ServerBufferDurationsHoldForTheRaceAndGoBackInMilliseconds()
        {
            RaceSupport.Boot();
            // The DF mode info carries a 4000 ms cooldown, read back below as 4 s.
            ssPlayerInfo.Instance.StartGameDataParam = new StartGameData { bHasDFModeInfo = 1 };
            ssPlayerInfo.Instance.StartGameDataParam.stDFModeInfo.dwNuclearBoomCDFlushTime = 4000;
            ssBufferMgr mgr = new GameObject("buffers").AddComponent<ssBufferMgr>();
            ssBufferMgr.ClearBufferLife();

            // The first server update is stored for the race.
            mgr.SeverUpdateBufferLife(new VehiclePhyParam { dwBigBoostTime = 2500, dwMagnetTime = 8000 });
            Assert.Equal(4f, ssBufferMgr.BufferTotalCoolTime[(int)EBufferType.EBT_VALENTINE_BOMB].Value);
            mgr.SeverUpdateBufferLife(new VehiclePhyParam { dwBigBoostTime = 9999 });   // kept until cleared
            VehiclePhyParam back = new VehiclePhyParam();
            mgr.SaveUpdateBufferLife(ref back);
            // Saved back in milliseconds as received.
            Assert.Equal((2500u, 8000u), (back.dwBigBoostTime, back.dwMagnetTime));

            ssBufferMgr.ClearBufferLife();
            VehiclePhyParam untouched = new VehiclePhyParam { dwBigBoostTime = 7 };
            // After ClearBufferLife nothing is saved, so the parameter keeps its 7.
            mgr.SaveUpdateBufferLife(ref untouched);
            Assert.Equal(7u, untouched.dwBigBoostTime);
            Object.Destroy(mgr.gameObject);
        }

        [Fact]
        public void AGasGiftIsGivenAgainAfterTheFirstOneEnded()
        {
            RaceSupport.StartStationRace();
            try
            {
                ssPlayerVehicle car = ssPlayerVehicle.Instance;
                int before = car.GiftGas;
                // Each activation after the previous gift ended adds one, so two activations add
                // 2.
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_EMERGENT_GAS_GIFT, car, Vector3.zero);
                ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_EMERGENT_GAS_GIFT);
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_EMERGENT_GAS_GIFT, car, Vector3.zero);
                Assert.Equal(before + 2, car.GiftGas);
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        // A traffic car blown up by the big boost at the first stage scores the full 150 with the
        // car's grade boost: the default car 10402 is grade 2, so 150 x 1.11, rounded to 166.
        [Fact]
        public void ATrafficCarBlownUpByTheBigBoostScoresTheFullBaseWithTheGradeBoost()
        {
            ssPlayerInfo.CurVehicleID = 10402;
            RaceSupport.StartStationRace();
            try
            {
                TestEnv.Frames(150);                                  // past the countdown
                foreach (BaseNPCCfg cfg in Object.FindObjectsOfType(typeof(BaseNPCCfg)))
                    cfg.destroyEffects = new PrefabCfg[2];            // the traffic's (empty) wreck effects
                long before = GameDataStaticMgr.Score;
                ((ssNPCVehicle)Object.FindObjectsOfType(typeof(ssNPCVehicle))[0]).Explode(ssPlayerVehicle.Instance);
                Assert.Equal(166, GameDataStaticMgr.Score - before);
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        [Fact]
        public void RockDodgeScoresFallWithCollisionsAndNothingScoresWhileScoringIsOff()
        {
            // Zero and negative collision counts both give the perfect 50000. One collision gives
            // 10000 and two give 6000.
            Assert.Equal(50000, ssScoreMgr.GetPerfectRockDodgeScore(0));
            Assert.Equal(50000, ssScoreMgr.GetPerfectRockDodgeScore(-1));
            Assert.Equal(10000, ssScoreMgr.GetPerfectRockDodgeScore(1));
            Assert.Equal(6000, ssScoreMgr.GetPerfectRockDodgeScore(2));

            RaceSupport.Boot();
            ssScoreMgr score = new GameObject("score").AddComponent<ssScoreMgr>();
            // With scoring off, both AddScore overloads return 0 and the total score stays
            // unchanged.
            score.EnableScoreAndCoin = false;
            long before = GameDataStaticMgr.Score;
            Assert.Equal(0, score.AddScore(500, ScoreType.BOSS_KILL, Vector3.zero, false));
            Assert.Equal(0, score.AddScore(ScoreType.CHA, 40f, Vector3.zero));
            Assert.Equal(before, GameDataStaticMgr.Score);
            Object.Destroy(score.gameObject);
        }
    }
}
