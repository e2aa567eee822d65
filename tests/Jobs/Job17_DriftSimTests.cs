using System;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

namespace Jobs
{
    // Drift race simulation and AI (DWRankMgr ranking, NssTrackBend areas, the brake, a BT condition).
    public class Job17_DriftSimTests
    {
        // Interface double for the race objects (actor, vehicle, ECU, ACC, team): named members
        // answer what the test gives them, the rest their type's default.
        public class Fake : DispatchProxy
        {
            readonly Dictionary<string, Func<object>> mReturns = new Dictionary<string, Func<object>>();

            protected override object Invoke(MethodInfo m, object[] args)
            {
                if (mReturns.TryGetValue(m.Name, out Func<object> f)) return f();
                return m.ReturnType.IsValueType && m.ReturnType != typeof(void) ? Activator.CreateInstance(m.ReturnType) : null;
            }

            public static T Make<T>(params (string name, Func<object> value)[] members)
            {
                T t = Create<T, Fake>();
                foreach (var m in members) ((Fake)(object)t).mReturns[m.name] = m.value;
                return t;
            }
        }

        sealed class Race
        {
            public int Round, Turns; public float Dist; public bool Finished;
            public IActor Actor;
            public Race(int round, int turns, float dist, bool finished = false)
            {
                Round = round; Turns = turns; Dist = dist; Finished = finished;
                var ecu = Fake.Make<IVehicleECU>(("GetCurRoundCount", () => Round));
                var acc = Fake.Make<IVehicleACC>(("GetCurrentAutoNaviTurnsNum", () => Turns), ("GetRoadPosition", () => new RoadPosition(Dist, 0)), ("GetDistanceWithRound", () => Dist));
                var root = new GameObject("car");
                var veh = Fake.Make<IVehicle>(("get_ECU", () => ecu), ("get_ACC", () => acc), ("GetRootGO", () => root));
                Actor = Fake.Make<IActor>(("GetVehicle", () => veh), ("GetGameState", () => Finished ? ActorGameState.End : ActorGameState.Racing));
            }
        }

        static DWRankMgr Ranked(Race[] mine, Race[] enemy)
        {
            TestEnv.Init();
            var mgr = new DWRankMgr();
            IActorTeam Team(Race[] cars)
            {
                int next = 0;
                // GetActor(i) is asked in index order by Init.
                return Fake.Make<IActorTeam>(("GetActorCount", () => cars.Length), ("GetActor", () => cars[next++].Actor));
            }
            mgr.Init(Team(mine), Team(enemy));
            return mgr;
        }

        [Fact]
        public void Ranking_FinishedFirst_ThenRoundThenDistance()
        {
            var a = new Race(1, 0, 50f); var b = new Race(2, 0, 10f);
            var c = new Race(1, 0, 80f); var d = new Race(1, 0, 5f, finished: true);
            DWRankMgr mgr = Ranked(new[] { a, b }, new[] { c, d });
            mgr.Update(0.03f);
            Assert.Same(d.Actor, mgr.GetActorByRank(1));
            Assert.Same(b.Actor, mgr.GetActorByRank(2));
            Assert.Same(c.Actor, mgr.GetActorByRank(3));
            Assert.Equal(4, mgr.GetRankByActor(a.Actor));
        }

        [Fact]
        public void Ranking_TurnsBeatDistance_AndFollowsTheRaceFrameByFrame()
        {
            var a = new Race(1, 2, 10f); var b = new Race(1, 1, 90f);
            DWRankMgr mgr = Ranked(new[] { b }, new[] { a });
            mgr.Update(0.03f);
            Assert.Equal(1, mgr.GetRankByActor(a.Actor));
            b.Round = 2;                                              // b laps a
            mgr.Update(0.03f);
            Assert.Equal(1, mgr.GetRankByActor(b.Actor));
            Assert.Equal(3, mgr.GetRankByActor(new Race(1, 0, 0f).Actor));   // not racing: one past the last
            Assert.Null(mgr.GetActorByRank(3));
        }

        // A quarter circle of radius 40 turning toward +x, straight before it.
        sealed class Arc : ITrackCurve
        {
            public const float Start = 10f, R = 40f;
            public void DebugDraw() { }
            public float CurveLength { get { return 200f; } }
            public Vector3 SampleCurvePoint(float s)
            {
                if (s <= Start) return new Vector3(0, 0, s);
                float a = (s - Start) / R;
                return new Vector3(R - R * Mathf.Cos(a), 0, Start + R * Mathf.Sin(a));
            }
            public void SampleCurvePoint(float s, ref Vector3 pos) { pos = SampleCurvePoint(s); }
            public Vector3 SampleCurveNormal(float s) { return Vector3.up; }
            public Vector3[] GetCurveAllPoints() { return new Vector3[0]; }
        }

        static NssTrackBend Bend()
        {
            TestEnv.Init();
            var p = new GameObject("Bend1").AddComponent<NssTrackBendParams>();
            p.EnterCurveDist = 10f; p.LeaveCurveDist = 10f + Arc.R * Mathf.PI / 2f;
            p.PerfectCurveLen = 2f; p.GreatCurveLen = 5f; p.NiceCurveLen = 8f; p.MissCurveLen = 12f;
            p.PerfectDumpTime = 0.1f; p.BoostAcceleration = 20f; p.GreatBoostTime = 0.7f;
            var bend = new NssTrackBend(p);
            bend.Initialize(new Arc());
            return bend;
        }

        [Fact]
        public void TrackBend_SideRatioScoredWindowsAndQteTimings()
        {
            NssTrackBend bend = Bend();
            float len = Arc.R * Mathf.PI / 2f, leave = 10f + len;
            Assert.Equal(TrackBendDir.Right, bend.BendDir);
            Assert.InRange(bend.BendRatio, 90f / len - 0.05f, 90f / len + 0.05f);

            ITrackBendArea[] enter = bend.DriftEnterAreas;             // miss/nice/great/perfect, mirrored
            Assert.Equal(new[] { -2f, 2f, 5f, 8f, 10f, 12f, 15f, 18f }, Array.ConvertAll(enter, x => x.BegTrackDistance));
            Assert.Equal(new[] { 0f, 1f, 2f, 3f, 3f, 2f, 1f, 0f }, Array.ConvertAll(enter, x => x.Weight));
            Assert.False(enter[3].IsInArea(10f));
            Assert.True(bend.IsInBend(-2f));
            Assert.False(bend.IsInBend(-2.1f));
            Assert.True(bend.IsInBend(leave + 8f));                  // up to the exit Miss window's start
            Assert.False(bend.IsInBend(leave + 8.1f));
            Assert.True(bend.IsInBend(30f, 0.9f));                   // scale is capped at 0.5
            Assert.False(bend.IsInBend(60f, 0.5f));

            float acc = 0f, time = 9f;
            Assert.True(bend.GetDriftDumpInfo(DriftQTELevelType.Perfect, ref acc, ref time));
            Assert.Equal(0.1f, time);
            Assert.True(bend.GetDriftBoostInfo(DriftQTELevelType.Great, ref acc, ref time));
            Assert.Equal((20f, 0.7f), (acc, time));
            Assert.False(bend.GetDriftBoostInfo(DriftQTELevelType.None, ref acc, ref time));
            Assert.Equal(0.7f, time);
        }

        // The brake held down eases in to its full power over about 0.3 s and stays there.
        [Fact]
        public void Brake_HeldDownRampsUpToFullPower()
        {
            var brake = new NssRaceCarBrake(null);
            brake.mInput.mIsUserBraking = true;
            brake.mInput.mBrakePowerVal = 10f;
            brake.mInput.mCarTopSpeed = 100f;
            brake.mInput.mEngineSpeed = 50f;
            for (int i = 0; i < 30; i++)                               // one second, fed back frame by frame
            {
                brake.UpdateBrake(1f / 30f);
                brake.mInput.mEngineSpeed = brake.mOutData.mEngineSpeed;
            }
            Assert.InRange(brake.mOutData.mEngineSpeed, 41f, 43f);
        }

        // A car body with only its tuning and root: what the ECU and motion control read of it.
        static NssRaceCar CarBody(NssRaceCarParams p)
        {
            var car = (NssRaceCar)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(NssRaceCar));
            GameBoot.Set(car, "mParams", p);
            GameBoot.Set(car, "mTransform", new GameObject("carRoot").transform);
            return car;
        }

        // Top 100 and a nitrous addition of 20: with no nitrous burning the top speed is the plain 100.
        [Fact]
        public void AccTopSpeed_WithoutNitrousIsThePlainTopSpeed()
        {
            TestEnv.Init();
            var p = new GameObject("tuning").AddComponent<NssRaceCarParams>();
            p.ForwardTopSpeed = 100f; p.AccAditionTopSpeed = 20f;
            Assert.Equal(100f, new NssRaceCarECU(CarBody(p)).GetAccTopSpeed());
        }

        // A car placed 30 m along the track before its motion control is set up: the first
        // motion update puts it there on the curve.
        [Fact]
        public void TrackMotion_ResetBeforeSetupIsPlacedOnTheFirstUpdate()
        {
            TestEnv.Init();
            var p = new GameObject("tuning").AddComponent<NssRaceCarParams>();
            var motion = new NssRaceCarTrackMotionCtrl(p, CarBody(p));
            motion.ResetMotion(new RoadPosition(30f, 0));
            motion.UpdateMotion(new Arc(), 0.03f);
            Assert.Equal(new Arc().SampleCurvePoint(30f), motion.TrackCurvePoint);
        }

        // The camera blend's dead band: what lies beyond [-Y, Y] on either side, 0 inside.
        [Fact]
        public void DeadBand_GivesTheExcessOnBothSides()
        {
            Assert.Equal(2f, NssTools.Sign(3f, 1f));
            Assert.Equal(0f, NssTools.Sign(-0.5f, 1f));
            Assert.Equal(-2f, NssTools.Sign(-3f, 1f));
        }

        [Fact]
        public void BtCurveDistCondition_ReadsTheOwnersCar()
        {
            TestEnv.Init();
            var car = new Race(1, 0, 120f);
            var go = new GameObject("npc");
            go.AddComponent<NPCAIParams>().GBParams = new GameBehaviourParams { mVehicle = car.Actor.GetVehicle() };
            var task = new BTCompareCarCurveDist { compareTo = new SharedFloat { Value = 100f }, operation = BTCompareCarCurveDist.Operation.GreaterThan };
            task.Owner = go.AddComponent<BehaviorTree>();
            task.OnStart();
            Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Success, task.OnUpdate());
            car.Dist = 100f;
            Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure, task.OnUpdate());
            task.operation = BTCompareCarCurveDist.Operation.LessThanOrEqualTo;
            Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Success, task.OnUpdate());

            var orphan = new BTCompareCarCurveDist { compareTo = new SharedFloat { Value = 100f } };
            orphan.Owner = new GameObject("none").AddComponent<BehaviorTree>();
            orphan.OnStart();
            Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure, orphan.OnUpdate());
        }

        // Started without the owner's params, the cruise task neither starts nor runs.
        [Fact]
        public void BtCruise_WithoutParamsFails()
        {
            TestEnv.Init();
            var cruise = new BTCarCrusie { TurnOnCrusie = new SharedBool { Value = true }, CrusieSpeed = new SharedFloat { Value = 30f } };
            cruise.Owner = new GameObject("none").AddComponent<BehaviorTree>();
            cruise.OnStart();
            Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure, cruise.OnUpdate());
        }
    }
}
