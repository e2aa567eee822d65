using UnityEngine;
using Xunit;

namespace Jobs
{
    // Drive a classic race — the race world the start reply loads, lanes, steering and the
    // speed lock of a vehicle.
    public class Job09_DriveTests
    {
        [Fact]
        public void AStartedRaceLoadsItsWorldAndTheCarDrivesDownTheTrackPastTheTraffic()
        {
            ssGameWorld world = RaceSupport.StartStationRace();
            try
            {
                ssPlayerVehicle car = ssPlayerVehicle.Instance;
                Assert.NotNull(world);
                Assert.Same(world.PlayerVehicle, car);
                Assert.Same(car.GetComponent<ssBufferMgr>(), ssBufferMgr.Instance);
                Assert.Equal(ssPlayerInfo.CurVehicleID, car.VehicleID);
                Assert.Equal(60f, car.MaxSpeed, 3);                   // the start reply's top speed

                TestEnv.Frames(60);                                   // the countdown: the car only rolls
                Assert.False(car.bBeginAccel);
                Assert.InRange(car.Velocity.z, 0f, 10f);
                TestEnv.Frames(600);                                  // 20 s of the race
                Assert.True(car.bBeginAccel);
                Assert.InRange(car.Velocity.z, 50f, 66f);
                Assert.InRange(car.Position.z, 800f, 1400f);
                Assert.NotNull(ssTrackManager.Instance.GetTileByZ(car.Position.z));   // laid ahead as it goes
                Assert.Equal(0, car.CurrentSubTrack);
                Assert.InRange(GameDataStaticMgr.MaxComboPassCount, 2, 20);  // traffic of the next lanes overtaken
                Assert.True(ssPlayerInfo.Instance.NoCrack);
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        // A bridge a tile holds hides its deck until the car comes within its visible distance
        // (250 by default), then shows it.
        [Fact]
        public void ABridgeShowsItsDeckOnceTheCarComesNear()
        {
            RaceSupport.StartStationRace();
            try
            {
                TestEnv.Frames(150);                                  // past the countdown
                GameObject bridge = new GameObject("Bridge", typeof(BoxCollider));
                GameObject deck = new GameObject("Deck");
                deck.transform.parent = bridge.transform;
                bridge.transform.position = ssPlayerVehicle.Instance.Position + new Vector3(0f, 0f, 100f);
                bridge.AddComponent<BridgeMisc>().bridgePickup.RubyCount = 0;
                Assert.False(deck.active);
                TestEnv.Frames(2);
                Assert.True(deck.active);
                Object.Destroy(bridge);
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        // A box switched off without a sync (as a mecha's collision at its death) and then put away
        // gives its engine slot back, so the fixed pool of slots does not run dry.
        [Fact]
        public void AnObjectPutAwayFreesTheSlotOfACollisionBoxSwitchedOffWithoutASync()
        {
            TestEnv.Init();
            GameObject go = new GameObject("box");
            go.transform.position = new Vector3(0f, 0f, 9000f);
            DamageableBehavior box = go.AddComponent<DamageableBehavior>();
            box.ColliderArray = new[] { new CollisionBehaviour.ColliderDesc { Enable = true, Extent = Vector3.one, Group = CollisionBehaviour.EColliderGroup.Barrable } };
            box.SyncAllColliders();
            Vector3 at = go.transform.position;
            Assert.Equal(1, CollisionEngine.OverlapTestSphere(ref at, 2f, CollisionBehaviour.EColliderGroup.Barrable));

            box.SetColliderEnableState(0, false, false);
            go.SetActive(false);
            Assert.Equal(0, CollisionEngine.OverlapTestSphere(ref at, 2f, CollisionBehaviour.EColliderGroup.Barrable));
            Object.Destroy(go);
        }

        [Fact]
        public void SteeringMovesTheTargetLaneAndReversesAChangeInProgress()
        {
            TestEnv.Init();
            ssVehicle car = new GameObject("car").AddComponent<ssVehicle>();
            car.Position = new Vector3(7f, 0f, 0f);               // 1.4 lanes from the middle
            car.ApplyPosToSubTrack();
            Assert.Equal((1, 1), (car.CurrentSubTrack, car.TargetSubTrack));

            car.TurnRight();                                      // 1 -> 2
            Assert.Equal((1, 2), (car.CurrentSubTrack, car.TargetSubTrack));
            car.TurnLeft();                                       // reverses: back towards 1
            Assert.Equal((2, 1), (car.CurrentSubTrack, car.TargetSubTrack));
            car.TurnLeft();                                       // already heading left: no change
            Assert.Equal((2, 1), (car.CurrentSubTrack, car.TargetSubTrack));

            car.Turn2Channel(-9);                                 // clamped to the outermost lane
            Assert.Equal(-ssTrackManager.TrackWidth, car.TargetSubTrack);
            car.Position = new Vector3(-30f, 0f, 0f);
            car.ApplyPosToSubTrack();
            Assert.Equal((-2, -2), (car.CurrentSubTrack, car.TargetSubTrack));
            Object.Destroy(car.gameObject);
        }

        [Theory]
        [InlineData(0f, 0f, 0f, true)]
        [InlineData(7f, 2f, 5f, false)]
        [InlineData(8f, -2f, 10f, false)]
        [InlineData(-8f, -2f, -10f, false)]
        [InlineData(2.5f, 2.5f, 0f, false)]
        [InlineData(-15f, 0f, -15f, true)]
        public void TrackCentreHelpersFindTheNearestLaneCentre(float x, float offset, float centre, bool onCentre)
        {
            Assert.Equal(offset, ssUtil.GetOffsetToTrackCenter(x), 3);
            Assert.Equal(centre, ssUtil.GetNearstCenter(x), 3);
            Assert.Equal(onCentre, ssUtil.IsInTrackCenter(x));
        }

        [Fact]
        public void ALockedVelocityAxisTakesOnlySpeedsUpToTheLock()
        {
            ssVehicle.VehicleVelocity v = new ssVehicle.VehicleVelocity();
            int changes = 0;
            v.OnVelocityZChange = s => changes++;
            v.LockZ(true, 30f);
            v.z = 40f;
            Assert.Equal(0f, v.z);
            v.z = 30f;
            Assert.Equal(30f, v.z);
            v.LockZ(false);
            v.z = 40f;
            Assert.Equal(40f, v.z);
            Assert.Equal(2, changes);
            Assert.False(v.IsXLock());
        }
    }
}
