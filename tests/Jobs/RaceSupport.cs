using Protocol;
using UnityEngine;

namespace Jobs
{
    // The race tests' common start: the game booted as the player does it (Job01's GameBoot), the
    // scenes a race loads, and a station race started from its start reply.
    static class RaceSupport
    {
        public static void Boot() { GameBoot.Boot(); }

        static bool s_Scenes, s_Loading;

        // The loading scene (level 8) every race passes through: its screen loads the race's scene.
        public static void HandInLoadingScene()
        {
            if (s_Loading) return;
            s_Loading = true;
            GameObject loading = EnginePlayer.CreateSceneRoot((int)ESceneType.ST_Loading, "LoadingScene", typeof(LoadingScene));
            LoadingScene ls = loading.GetComponent<LoadingScene>();
            ls.m_BackBlockTex = EnginePlayer.CreateObject(loading, "BackBlock", typeof(UISlicedSprite));
            ls.m_ForGroudTex = EnginePlayer.CreateObject(loading, "ForGround", typeof(UITexture));
            ls.m_ButtonTex = EnginePlayer.CreateObject(loading, "Button", typeof(UITexture));
            ls.m_TopTex = EnginePlayer.CreateObject(loading, "Top", typeof(UITexture));
            ls.m_LittleSkill = EnginePlayer.CreateObject(loading, "LittleSkill");
            ls.m_TipsRootObj = EnginePlayer.CreateObject(loading, "Tips");
            EnginePlayer.CreateObject(ls.m_TipsRootObj, "Record");
            ls.m_LBRootObj = EnginePlayer.CreateObject(loading, "LB");
            ls.TipGo = EnginePlayer.CreateObject(loading, "Tip", typeof(UILocalize));
        }

        // What the built game's scenes and prefabs hold for a race, handed in as the player would:
        // the loading scene, the station race scene with the game world, and the car.
        static void HandInRaceScenes()
        {
            if (s_Scenes) return;
            s_Scenes = true;
            HandInLoadingScene();

            GameObject world = EnginePlayer.CreateSceneRoot((int)ESceneType.ST_Station, "ssGameWorld", typeof(ssGameWorld), typeof(ssTrackManager),
                typeof(ssNPCVehicleManager), typeof(ssPickupItemManager), typeof(ssScoreMgr), typeof(ssBossManager), typeof(ssHelpManager), typeof(GameObjectPool));
            GameObject cam = EnginePlayer.CreateObject(null, "MainCameraA", typeof(ssMainCamera));
            GameObject lens = EnginePlayer.CreateObject(cam, "Camera", typeof(Camera), typeof(Animation));
            foreach (string shake in new[] { "None", "Boss_Hurt_Shake" })
            {
                lens.GetComponent<Animation>().AddClip(new AnimationClip { name = shake }, shake);
                lens.GetComponent<Animation>()[shake].wrapMode = WrapMode.Loop;
            }
            EnginePlayer.CreateObject(lens, "SceenLineBigBoost", typeof(MeshRenderer));
            EnginePlayer.CreateObject(lens, "SceenLineSpeed", typeof(MeshRenderer));
            world.GetComponent<ssGameWorld>().MainCameraTemplates = new[] { cam };
            // The boss of a boss station, from the world's boss resources.
            GameObject bossRes = EnginePlayer.CreateObject(world, "BossRes", typeof(dfGameObjResources));
            GameObject boss = EnginePlayer.CreateObject(null, "Boss", typeof(dfEnemyBoss), typeof(ssObjectPool));
            bossRes.GetComponent<dfGameObjResources>().prefabs = new[] { boss };
            world.GetComponent<ssGameWorld>().EnemyMechaBossRes = bossRes.GetComponent<dfGameObjResources>();
            GameObject items = EnginePlayer.CreateObject(world, "ItemMgr", typeof(dfItemManager));
            GameObject attackItem = EnginePlayer.CreateObject(null, "AttackBossItem", typeof(dfAttackBossItem), typeof(ssObjectPool));
            attackItem.GetComponent<dfAttackBossItem>().ItemID = 5;
            attackItem.GetComponent<dfAttackBossItem>().ColliderArray = new[] { new CollisionBehaviour.ColliderDesc { Enable = true, Extent = new Vector3(1f, 1f, 1f), Group = CollisionBehaviour.EColliderGroup.Barrable } };
            items.GetComponent<dfItemManager>().AttackBossItemPrefabs = new[] { attackItem };
            world.GetComponent<ssGameWorld>().dfItemManager = items.GetComponent<dfItemManager>();
            // The track: straight tiles, one after another.
            GameObject tile = EnginePlayer.CreateObject(null, "Tile_Straight", typeof(ssTrackTilePool));
            // On each tile, in the lane right of the middle: a coin, then a speed strip.
            GameObject strip = EnginePlayer.CreateObject(tile, "Banding", typeof(Banding), typeof(BoxCollider));
            strip.tag = "PickupItem";
            strip.transform.localPosition = new Vector3(5f, 0.5f, 200f);
            strip.GetComponent<Banding>().accel = 30f;
            strip.GetComponent<Banding>().MaxAccelSpeedCoef = 1.5f;
            GameObject coins = EnginePlayer.CreateObject(tile, "Coin", typeof(ssGoldCoin), typeof(BoxCollider));
            coins.tag = "PickupItem";
            coins.transform.localPosition = new Vector3(5f, 0.5f, 120f);
            world.GetComponent<ssTrackManager>().TilesLayout = new[] { new ssTrackManager.TrackElement { tilePools = new[] { tile.GetComponent<ssTrackTilePool>() } } };
            world.GetComponent<ssPickupItemManager>().trafficBarrierBigCfg.prefab = EnginePlayer.CreateObject(null, "TrafficBarrierBig", typeof(ssObjectPool));
            // The traffic: three cars a tile, in the lanes beside the middle one, evenly spaced.
            GameObject npc = EnginePlayer.CreateObject(null, "Car_NPC", typeof(ssNPCVehicle), typeof(ssNPCVehiclePool));
            npc.tag = "NPCVehicle";
            CarBody(npc);
            npc.GetComponent<ssNPCVehicle>().ColliderArray = new[] { new CollisionBehaviour.ColliderDesc { Enable = true, Extent = new Vector3(1f, 1f, 2.5f), Group = CollisionBehaviour.EColliderGroup.NpcVehicle } };
            EnginePlayer.CreatePrefab("PlayerCfg/DefaultNPCCfg", typeof(BaseNPCCfg)).GetComponent<BaseNPCCfg>().SpeedCoefByPlayerMaxSpeed
                = new AnimationCurve { keys = new[] { new Keyframe { value = 0.5f } } };
            ssNPCVehicleManager.VehiclesCfg traffic = world.GetComponent<ssNPCVehicleManager>().vehiclesCfg;
            traffic.SupplementNPCVehicle.prefab = npc;
            traffic.MaxNPCCountWithLevel = new[] { 3 };
            traffic.DistanceRandomRanges = new[] { 0 };
            traffic.npcStrategy.enableStrategy = true;
            traffic.npcStrategy.forms = new[] { new ssNPCVehicleManager.Form { form = new[] { 1, -1, 1, -1, 1, -1, 1, -1 }, repeatTimes = 0 } };

            GameObject car = EnginePlayer.CreatePrefab("Player/Game/Car_Default", typeof(ssPlayerVehicle), typeof(ssBufferMgr));
            car.tag = "PlayerVehicle";
            CarBody(car);
            foreach (string tester in new[] { "PickupTester", "CutTester", "SuperNo2Tester" })
                EnginePlayer.CreateObject(car, tester, typeof(Rigidbody), typeof(BoxCollider)).tag = "Tester";
            EnginePlayer.CreateObject(car, "LeftCollisionSocket");
            EnginePlayer.CreateObject(car, "RightCollisionSocket");
            ssPlayerVehicle pv = car.GetComponent<ssPlayerVehicle>();
            pv.ColliderArray = new[] { new CollisionBehaviour.ColliderDesc { Enable = true, Extent = new Vector3(1f, 0.75f, 2.25f), Group = CollisionBehaviour.EColliderGroup.Player } };
            // The car's buffers (the ones the tests use): a speed strip's push lasts 2 s.
            GameObject banding = EnginePlayer.CreateObject(null, "AccelBanding", typeof(AccelBandingBuffer));
            banding.GetComponent<AccelBandingBuffer>().BufferDuration = 2f;
            car.GetComponent<ssBufferMgr>().BufferItems = new[] { banding };
            pv.playerCfgTemplate = EnginePlayer.CreateObject(null, "CarCfg", typeof(BaseVehicleCfg));
            pv.playerCfgTemplate.GetComponent<BaseVehicleCfg>().ItemTimeReachedEffectTemplate = EnginePlayer.CreateObject(null, "ClearEffect");
            pv.SideCollisionEffectTemplate = EnginePlayer.CreateObject(null, "SideCollisionEffect");
            pv.speedLineTemplate = EnginePlayer.CreateObject(null, "SpeedLine");
            pv.frontbackCollisionTemplate = EnginePlayer.CreateObject(null, "FrontBackCollision", typeof(ParticleSystem));
        }

        // The parts a car prefab has: its body box, the mesh with its shadow and its animation
        // clips (the rest pose "None" and those played on landing and on hits), the wheel sockets.
        static void CarBody(GameObject car)
        {
            car.AddComponent<Rigidbody>();
            car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4.5f);
            GameObject mesh = EnginePlayer.CreateObject(car, "Mesh");
            EnginePlayer.CreateObject(mesh, "FakeShadow", typeof(ssVehicleFakeShadow));
            EnginePlayer.CreateObject(mesh, "CameraTarget");
            GameObject body = EnginePlayer.CreateObject(mesh, "MeshWithAnim", typeof(Animation));
            foreach (string clip in new[] { "None", "PlayerCar_Landing", "PlayerCar_CollsionShake", "PlayerCar_ScratchShake", "PlayerCar_Hit01", "PlayerCar_Hit03" })
                body.GetComponent<Animation>().AddClip(new AnimationClip { name = clip }, clip);
            EnginePlayer.CreateObject(body, "LeftWheelSocket");
            EnginePlayer.CreateObject(body, "RightWheelSocket");
        }

        // The level info screen's stations with the player's car picked: `count` stations of one
        // rate each (3 free plays, 2 stars), each costing `energyCost`.
        public static ssBaseLevelData StationLevels(int count, int energyCost)
        {
            MenuShop.m_Checked.Clear();
            ssVehicleData.m_VehicleList[ssPlayerInfo.CurVehicleID] = new ssVehicleInfo(ssPlayerInfo.CurVehicleID, 777);
            ViewGarage.m_CurrentUIState = ViewGarage.UIState.LEVEL_INFO;
            LevelDataFactory.Instance().Clear();
            LevelDataFactory.Instance().ChangeLevelDataState();
            ssBaseLevelData levels = LevelDataFactory.Instance().GetLevelDataObj();
            for (int i = 0; i < count; i++)
            {
                SingleStationCfg cfg = new SingleStationCfg { bFreePlayNum = 3, bRateNum = 1 };
                cfg.astRateCfgs[0].bRateStar = 2;
                cfg.astRateCfgs[0].wEnergyCost = (ushort)energyCost;
                levels.m_LevelCfg.Add(cfg);
            }
            return levels;
        }

        // A station race as the player starts one from the level list: the start request, the
        // server's start reply (its start data filled by `setup`), then frames until the race scene
        // has loaded and the countdown runs. The scene load waits on real time (the tire animation,
        // the loading screen's fades), so these frames keep pace with the clock.
        public static ssGameWorld StartStationRace(System.Action<StartGameData> setup = null)
        {
            Boot();
            HandInRaceScenes();
            BootedGame.ClearQueued();
            ssGameData.m_IsStartGame = false;
            ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
            ssPlayerInfo.m_RaceMode = GameMode.GAMEMODE_STATION;
            ssPlayerInfo.m_LevelType = ssPlayerInfo.LevelType.LevelType_COMMON;
            ssPlayerInfo.m_SelfPlayerBaseInfo = new PlayerBaseInfo();
            ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.wStationNum = 2;
            ssPlayerInfo.Energy = 10;
            ssPlayerInfo.Instance.NoCrack = true;
            ssGame.bTutorial = false;
            ssBaseLevelData levels = StationLevels(2, 1);
            levels.m_SelectedLevelID = 1;
            levels.m_SelectedRateID = 1;
            // The car's table row: its prefab is Player/Game/ + szResName.
            SSRes.VehicleParam row = new SSRes.VehicleParam();
            System.Text.Encoding.UTF8.GetBytes("Car_Default").CopyTo(row.szResName, 0);
            ssPlayerProfile.Instance.m_VehicleData[ssPlayerInfo.CurVehicleID] = row;

            ssGameData.RequestStartGame();
            CSMsg req = BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_STARTGAME)[0];
            CSMsg res = GameBoot.Reply(CSMSGIDS.CSMSGID_RESSTARTGAME, req.stHead.wMsgSeq);
            CSResStartGamePara para = res.stMsgPara.stResStartGamePara;
            para.bGameMode = req.stMsgPara.stReqStartGamePara.bGameMode;
            StartGameData data = para.stStartGameData;
            data.dwGameRandSeq = 77;
            // Speeds and the like come in thousandths: top speed 60, lane changes at 5 to 18, a tank
            // of 10 burning 0.1 a second.
            data.stVehicleParam.dwVehicleID = ssPlayerInfo.CurVehicleID;
            data.stVehicleParam.dwMaxSpeed = 60000;
            data.stVehicleParam.dwAccelCoef = 20000;
            data.stVehicleParam.dwMass = 1000000;
            data.stVehicleParam.dwChangeSubTrackMaxSpeed = 18000;
            data.stVehicleParam.dwChangeSubTrackMinSpeed = 5000;
            data.stVehicleParam.dwTankCapacity = 10000;
            data.stVehicleParam.dwGasConsumSpeed = 100;
            data.bHasStationStartParam = 1;
            data.stStationStartParam.stSingleStationCfg.dwStationID = 1;
            if (setup != null) setup(data);
            BootedGame.ClearQueued();
            GameBoot.Dispatch(res);

            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            while ((ssGameWorld.Instance == null || ssSceneLoader.IsLoading) && clock.Elapsed.TotalSeconds < 10)
            {
                TestEnv.Frames(1);
                System.Threading.Thread.Sleep(15);
            }
            return ssGameWorld.Instance;
        }

        // Back out of the race as a scene change does: every object of the race scene goes, time
        // runs again.
        public static void LeaveRace()
        {
            ssGame.Instance.InGameMode = false;
            Application.LoadLevel((int)ESceneType.ST_Garage);
            TestEnv.Frames(1);
            Time.timeScale = 1f;
        }
    }
}
