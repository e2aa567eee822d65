using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Protocol;
using UnityEngine;
using Xunit;
using D = dwNetWorkManager;

namespace Jobs
{
    // A drift stage round: start request and reply, the round on the drift world's track, the
    // end-round report and its reply (rank view); server tuning of the cars.
    public class Job18_DriftRoundTests
    {
        /// <summary>
        /// These ids key the car base table, the local tuning table (as int iIndex) and the server
        /// car params, so all three must agree.
        /// </summary>
        const uint CarA = 1510005, CarB = 1310004;
        const int DriftWorldLevel = 20;

        /// <summary>
        /// Children sit at their parent's origin; scripts are added in the order given.
        /// </summary>
        static GameObject Part(GameObject parent, string name, params Type[] scripts)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            foreach (Type t in scripts) go.AddComponent(t);
            return go;
        }

        static T Part<T>(GameObject parent, string name) where T : Component
        {
            return (T)Part(parent, name, typeof(T)).GetComponent(typeof(T));
        }

        // The built game's parts the round reads scripts from: the car prefabs (tuning, wheels,
        // colliders), the race cameras and the drift menus. Their art is not part of the build.
        static void HandInPrefabs()
        {
            foreach (string name in new[] { "CarA", "CarB" })
            {
                GameObject car = EnginePlayer.CreatePrefab("DriftMode/Car/" + name, typeof(NssRaceCarParams), typeof(NssRaceCarAnimParams),
                    typeof(NssRaceCarEffectParams), typeof(NssRaceCarCollisionParams), typeof(VehicleNo2Param));
                // Engine power falls linearly from 12 at 0 to 2 at 40.
                car.GetComponent<NssRaceCarParams>().EnginePowerCurve = new AnimationCurve { keys = new[] { new Keyframe { time = 0f, value = 12f }, new Keyframe { time = 40f, value = 2f } } };
                GameObject effect = Resources.Load<GameObject>("DriftMode/Effect/Collision");
                car.GetComponent<NssRaceCarEffectParams>().CollisionEffs = new[] { effect, effect, effect };
                NssRaceCarCollisionParams hits = car.GetComponent<NssRaceCarCollisionParams>();
                // One entry per collision type up to Max, so indexing by any type stays in range;
                // the names themselves stay null.
                hits.CarLength = 4f; hits.CarWidth = 2f; hits.CollisionAnimations = new string[(int)CarCarCollisionType.Max];
                car.GetComponent<VehicleNo2Param>().MaxNo2 = 100f;
                Part(car, "SideChecker", typeof(BoxCollider), typeof(NssRaceCarChaseParams));
                GameObject chassis = Part(car, "Chassis");
                Part<BoxCollider>(chassis, "Model").size = new Vector3(2f, 1.5f, 4f);
                foreach (string wheel in new[] { "FL", "FR", "BL", "BR" }) Part(chassis, wheel);
            }
            foreach (string name in new[] { "StartGameCamera", "EndGameCamera" })
            {
                GameObject cam = EnginePlayer.CreatePrefab("DriftMode/Camera/" + name, typeof(Camera), typeof(NssTransitionCamParams));
                // The transition camera is its own destination.
                cam.GetComponent<NssTransitionCamParams>().mDestCamera = cam;
                cam.GetComponent<NssTransitionCamParams>().mStartCameraTime = 1f;
            }
            dwMenuStartSkill skills = EnginePlayer.CreatePrefab("UI/DriftWorld/dwMenuStartSkill", typeof(dwMenuStartSkill)).GetComponent<dwMenuStartSkill>();
            skills.MyCarListNode = Part(skills.gameObject, "MyCars").transform;
            skills.EnemyCarListNode = Part(skills.gameObject, "EnemyCars").transform;
            // One item prefab serves both my cars and enemy cars.
            skills.resMyCarItem = skills.resEnemyCarItem = Part<dwMenuStartSkillCarItem>(skills.gameObject, "CarItem");
            skills.resMyCarItem.CarIcon = Part<UITexture>(skills.resMyCarItem.gameObject, "Icon");
            dwMenuInGame hud = EnginePlayer.CreatePrefab("UI/DriftWorld/dwMenuInGame", typeof(dwMenuInGame)).GetComponent<dwMenuInGame>();
            hud.mCountDown = (dwCountDown)Part(hud.gameObject, "CountDown", typeof(ParticleSystem), typeof(dwCountDown)).GetComponent(typeof(dwCountDown));
            dwMenuRoundRank rank = EnginePlayer.CreatePrefab("UI/DriftWorld/dwMenuRoundRank", typeof(dwMenuRoundRank)).GetComponent<dwMenuRoundRank>();
            rank.MyItemGrid = Part<UIGrid>(rank.gameObject, "Mine");
            rank.EnermyItemGrid = Part<UIGrid>(rank.gameObject, "Rivals");
            rank.MyTotalScore = Part<UILabel>(rank.gameObject, "MyScore");
            rank.ItemRoundRankPerfab = Part<dwItemRoundRank>(rank.gameObject, "Row");
            rank.ItemRoundRankPerfab.PlaceLabel = Part<UILabel>(rank.ItemRoundRankPerfab.gameObject, "Place");
            EnginePlayer.CreatePrefab("UI/DriftWorld/dwDialogDriftEndRoundScucess", typeof(dwDialogDriftEndRoundScucess));
        }

        // The drift world scene: the main camera, a closed track (a circle of radius 60 m through 9
        // spline nodes, 377 m round) and the start and finish trigger volumes.
        static void DriftWorldScene()
        {
            new GameObject("Main Camera").AddComponent<Camera>();
            GameObject track = new GameObject("TrackObject");
            track.AddComponent<NssTrackLaneParams>();
            JR_Spline spline = new GameObject("Curve").AddComponent<JR_Spline>();
            spline.m_nodeOrder = new List<JR_SplineNode>();
            // Nine nodes for eight 45° steps. Node 8 (a = 2π) lands back on node 0 at the origin
            // and closes the loop round the centre (0, 0, 60): 2π·60 ≈ 377 m.
            for (int i = 0; i <= 8; i++)
            {
                float a = i * Mathf.PI / 4f;
                GameObject node = Part(spline.gameObject, "Node" + i);
                node.transform.position = new Vector3(60f * Mathf.Sin(a), 0f, 60f - 60f * Mathf.Cos(a));
                // The derivative of the position above, so each node faces along the circle.
                node.transform.forward = new Vector3(Mathf.Cos(a), 0f, Mathf.Sin(a));
                Part(node, "Front", typeof(JR_SplineHandle)).transform.localPosition = new Vector3(0f, 0f, 15f);
                Part(node, "Back", typeof(JR_SplineHandle)).transform.localPosition = new Vector3(0f, 0f, -15f);
                spline.m_nodeOrder.Add(node.AddComponent<JR_SplineNode>());
            }
            track.AddComponent<NssTrackCurveObj>().TrackCurveObj = spline.gameObject;
            GameObject points = Part(new GameObject("ScenceTriggers"), "MapPoints");
            // Start at 1 rad, about 60 m round from node 0. Finish at -0.15 rad, so start to
            // finish is (2π - 1.15)·60 ≈ 308 m.
            foreach (var (name, angle) in new[] { ("StartPoint", 1f), ("FinishPoint", -0.15f) })
            {
                BoxCollider line = Part<BoxCollider>(points, name);
                line.transform.position = new Vector3(60f * Mathf.Sin(angle), 0f, 60f - 60f * Mathf.Cos(angle));
                line.isTrigger = true;
                line.size = new Vector3(40f, 10f, 1f);
            }
        }

        static DriftCarParam Car(uint id)
        {
            // An empty skill array rather than null.
            return new DriftCarParam { astSkillResult = new SkillResult[0], stDriCarBaseParam = new DriCarBaseParam
            { dwDriftCarID = id, dwEnginePowerLevel = 1000, dwForwardTopSpeedLevel = 1000, dwForwardTopSpeed = 40000, dwBrakePowerValue = 20000 } };
        }

        static InGameStep Step()
        {
            IInGameMgr mgr = GamePub.GetInstance().GetModule<IInGameMgr>();
            // None whenever no in-game module is registered, before the round starts or after it
            // is torn down.
            return mgr != null ? mgr.GetCurStep() : InGameStep.None;
        }

        [Fact]
        public void Round_RunsFromTheStartReplyToTheEndRoundReply()
        {
            GameBoot.Boot();
            // Network data and queued messages from earlier tests would otherwise leak into this
            // round.
            D.ClearData();
            BootedGame.ClearQueued();
            HandInPrefabs();
            RaceSupport.HandInLoadingScene();
            EnginePlayer.SetScene(DriftWorldLevel, DriftWorldScene);
            // Kept so the finally block can put the build's own table back.
            string shippedCarParams = Path.Combine(TestEnv.Root, "LinkDetStates", "Resources", "LocalConfig", "DrifRaceCarParams.bytes");
            // The tuning table the build ships with a row for each car; the server's tuning lies over it.
            EnginePlayer.CreateTextAsset("LocalConfig/DrifRaceCarParams", NetSupport.Table(
                new SSRes.DrifRaceCarParams { iIndex = (int)CarA, fWheelRadius = 300f }, new SSRes.DrifRaceCarParams { iIndex = (int)CarB, fWheelRadius = 300f }));
            // The name field is a fixed 64-byte, zero-padded array. A name longer than 64 bytes
            // makes CopyTo throw.
            byte[] Sz(string s) { byte[] b = new byte[64]; System.Text.Encoding.UTF8.GetBytes(s).CopyTo(b, 0); return b; }
            BootedGame.Downloaded("DriftCarBase", NetSupport.Table(new SSRes.DriftCarBase { dwCarID = CarA, szPath = Sz("CarA") }, new SSRes.DriftCarBase { dwCarID = CarB, szPath = Sz("CarB") }));
            BootedGame.Downloaded("DriftModeLevelSpecialsCfg", NetSupport.Table(new SSRes.DriftModeLevelSpecialsCfg { dwMapID = DriftWorldLevel }));
            dwDriftCarCfg.Clear();
            var held = (HashSet<KeyCode>)typeof(Input).GetField("s_Held", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            try
            {
                D.RequestStartGameDrift(ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY, 1, 1, new[] { new DriftCarInfo { ullInstanceID = 1 }, new DriftCarInfo { ullInstanceID = 2 } });
                CSMsg start = Assert.Single(BootedGame.Queued(CSMSGIDS.CS_MSGID_DRIFT_STARTROUND_REQ));
                // The reply carries the request's sequence number so it is matched to that
                // request.
                CSMsg reply = GameBoot.Reply(CSMSGIDS.CSMSGID_RESDRIFTSTARTROUND, start.stHead.wMsgSeq);
                DriftGameData round = reply.stMsgPara.stCSResDriftStartRound.stDriftGameData;
                // The counts must match the array lengths given.
                round.bMyCarNum = 2; round.astMyCarParam = new[] { Car(CarA), Car(CarB) };
                round.bRivalCarNum = 1; round.astRivalCarParam = new[] { Car(CarB) };
                round.bRoundNum = 1;
                GameBoot.Dispatch(reply);
                // Clearing the start request leaves the end-round request as the only queued
                // message for the later Assert.Single.
                BootedGame.ClearQueued();

                held.Add(KeyCode.W);                       // the player drives (forward key held)
                // Capped at 3000 frames so a round that never ends fails the assert instead of
                // hanging.
                for (int i = 0; i < 3000 && Step() != InGameStep.EndedShow; i++) TestEnv.Frames(1);

                Assert.Equal(InGameStep.EndedShow, Step());
                IActorMgr actors = GamePub.GetInstance().GetModule<IActorMgr>();
                Assert.Equal(2, actors.GetActorTeam(ActorTeamType.TeamTypeMine).GetActorCount());
                Assert.Equal(1, actors.GetActorTeam(ActorTeamType.TeamTypeEnemy).GetActorCount());
                Assert.Equal(2, actors.GetMyActor().GetVehicle().ECU.GetCurRoundCount());      // past the finish of the one lap
                CSMsg end = Assert.Single(BootedGame.Queued(CSMSGIDS.CS_MSGID_DRIFT_ENDROUND_REQ));
                DriftEndGameData report = end.stMsgPara.stCSReqDriftEndRound.stDriftEndGameData;
                Assert.Equal((byte)2, report.bMyCarNum);
                Assert.Equal(new[] { CarA, CarB }, new[] { report.astMyDriftGameResult[0].dwDriftCarID, report.astMyDriftGameResult[1].dwDriftCarID });
                Assert.Equal(1u, report.astMyDriftGameResult[0].dwRank);
                Assert.InRange(report.astMyDriftGameResult[0].dwFinishTime, 10000u, 60000u);
                Assert.Equal(0u, report.astMyDriftGameResult[1].dwRank);                       // still on the road
                Assert.True(report.astMyDriftGameResult[1].dwFinishLineDistance > 0);
                Assert.Equal((byte)1, report.bRivalCarNum);
                // The server's tuning drove the car (the shipped row has none) and goes back with the report.
                Assert.Equal(40000u, report.stDriftGameData.astMyCarParam[0].stDriCarBaseParam.dwForwardTopSpeed);

                CSMsg answer = GameBoot.Reply(CSMSGIDS.CSMSGID_RESDRIFTENDROUND, end.stHead.wMsgSeq);
                CSResDriftEndRound result = answer.stMsgPara.stCSResDriftEndRound;
                result.bResult = 1; result.bMyCarNum = 2; result.bRivalCarNum = 1; result.dwMyTeamTotalScore = 300;
                // These ranks come back as the row names in MyItemGrid, in the server's order
                // ("1", "3").
                result.astMyDriftGameResult[0].dwRank = 1; result.astMyDriftGameResult[1].dwRank = 3; result.astRivalDriftGameResult[0].dwRank = 2;
                GameBoot.Dispatch(answer);

                Assert.Equal(InGameStep.EndedMenu, Step());
                Assert.Same(result, D.stCSResDriftEndRound);
                dwMenuRoundRank shown = MenuComponent<dwMenuRoundRank>.Instance;
                Assert.True(shown.enabled);
                Assert.Equal("300", shown.MyTotalScore.text);
                Assert.Equal(new[] { "1", "3" }, new[] { shown.MyItemGrid.transform.GetChild(0).name, shown.MyItemGrid.transform.GetChild(1).name });
                Assert.Equal(1, shown.EnermyItemGrid.transform.childCount);
            }
            finally
            {
                held.Clear();
                // Each cleanup step undoes a setup step above, and the shipped tuning table is
                // restored from disk, so later tests see the game's own data.
                D.Return2DriftWorld();                   // leaving the round, as its end dialog does
                TestEnv.Frames(10);
                EnginePlayer.SetScene(DriftWorldLevel, null);
                EnginePlayer.CreateTextAsset("LocalConfig/DrifRaceCarParams", File.ReadAllBytes(shippedCarParams));
                BootedGame.Downloaded("DriftCarBase", null);
                BootedGame.Downloaded("DriftModeLevelSpecialsCfg", null);
                dwDriftCarCfg.Clear();
                D.ClearData();
                BootedGame.ClearQueued();
            }
        }

        static DriCarBaseParam Server(uint carId)
        {
            // Every value differs from the client row's, so any copy would show up in
            // fEnginePowerLevel.
            return new DriCarBaseParam { dwDriftCarID = carId, dwEnginePowerLevel = 7, dwMaxN2o = 300, dwDriftStartSpeed = 45, dwSmallBoostAditionTopSpeed = 12 };
        }

        [Fact]
        public void ServerTuning_SkippedForOtherCarsAndOfflineRounds()
        {
            D.ClearData();
            var client = new SSRes.DrifRaceCarParams { iIndex = 1510005, fEnginePowerLevel = 1f };
            // The server row is for 1310004 and the client row for 1510005, so the ids differ and
            // nothing is copied. Null server data changes nothing either.
            D.CoverByServerData(Server(1310004), ref client);
            Assert.Equal(1f, client.fEnginePowerLevel);
            D.CoverByServerData(null, ref client);
            Assert.Equal(1f, client.fEnginePowerLevel);

            // Even with matching ids, tutorial and single-game rounds keep the client's values.
            D.bTutorialGame = true;
            D.CoverByServerData(Server(1510005), ref client);
            Assert.Equal(1f, client.fEnginePowerLevel);
            D.bTutorialGame = false; D.bStartSingleGame = true;
            D.CoverByServerData(Server(1510005), ref client);
            Assert.Equal(1f, client.fEnginePowerLevel);
            // Clears the tutorial and single-game flags for other tests.
            D.ClearData();
        }

        [Fact]
        public void StartRequest_PacksChosenCarsAndIgnoresRepeatedTaps()
        {
            TestEnv.Init();
            D.ClearData();
            // Drops messages sent earlier so only this test's requests are counted.
            NetSupport.Drain();
            var a = new DriftCarInfo { ullInstanceID = 11 };
            var b = new DriftCarInfo { ullInstanceID = 22 };

            // Null entries are skipped: three slots give two cars, 11 and 22.
            D.RequestStartGameDrift(ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY, 9, 3, new[] { a, null, b });
            // Sent again before any reply, this repeat produces no second message.
            D.RequestStartGameDrift(ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY, 9, 3, new[] { a, null, b });
            var sent = NetSupport.Drain();

            Assert.Single(sent);
            CSReqDriftStartRound req = sent[0].stMsgPara.stCSReqDriftStartRound;
            Assert.Equal((ushort)CSMSGIDS.CS_MSGID_DRIFT_STARTROUND_REQ, sent[0].stHead.wMsgID);
            Assert.Equal((byte)ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY, req.bRoundType);
            Assert.Equal((byte)9, req.bRoundSubType);
            Assert.Equal((ushort)3, req.wRoundID);
            Assert.Equal((byte)2, req.bMyCarNum);
            Assert.Equal(new ulong[] { 11, 22 }, new[] { req.MyCarInstanceID[0], req.MyCarInstanceID[1] });

            // Only after this reset does another start request go out.
            D.ResetStartGameFlag();
            D.RequestStartGameDrift(ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY, 5, 4, new[] { a });
            Assert.Single(NetSupport.Drain());
            D.ClearData();
        }
    }
}
