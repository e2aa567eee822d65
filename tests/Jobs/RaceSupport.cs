using System.Collections.Generic;
using System.Reflection;
using Protocol;
using UnityEngine;

namespace Jobs
{
    // The race jobs' common start: the game booted as the player does it (Job01's GameBoot), and the
    // requests the game has queued on its connection.
    static class RaceSupport
    {
        public static void Boot() { GameBoot.Boot(); }

        static bool s_Scenes;

        // What the built game's scenes and prefabs hold for a race, handed in as the player would:
        // the loading scene (level 8), the station race scene with the game world, and the car.
        public static void HandInRaceScenes()
        {
            if (s_Scenes) return;
            s_Scenes = true;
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

            GameObject world = EnginePlayer.CreateSceneRoot((int)ESceneType.ST_Station, "ssGameWorld", typeof(ssGameWorld), typeof(ssTrackManager),
                typeof(ssNPCVehicleManager), typeof(ssPickupItemManager), typeof(ssScoreMgr), typeof(ssBossManager), typeof(ssHelpManager), typeof(GameObjectPool));
            GameObject cam = EnginePlayer.CreateObject(null, "MainCameraA", typeof(ssMainCamera));
            GameObject lens = EnginePlayer.CreateObject(cam, "Camera", typeof(Camera), typeof(Animation));
            EnginePlayer.CreateObject(lens, "SceenLineBigBoost", typeof(MeshRenderer));
            EnginePlayer.CreateObject(lens, "SceenLineSpeed", typeof(MeshRenderer));
            world.GetComponent<ssGameWorld>().MainCameraTemplates = new[] { cam };

            GameObject car = EnginePlayer.CreatePrefab("Player/Game/Car_Default", typeof(ssPlayerVehicle), typeof(ssBufferMgr));
            GameObject mesh = EnginePlayer.CreateObject(car, "Mesh");
            EnginePlayer.CreateObject(mesh, "FakeShadow", typeof(ssVehicleFakeShadow));
            EnginePlayer.CreateObject(mesh, "CameraTarget");
            GameObject body = EnginePlayer.CreateObject(mesh, "MeshWithAnim", typeof(Animation));
            body.GetComponent<Animation>().AddClip(new AnimationClip { name = "None" }, "None");
            EnginePlayer.CreateObject(body, "LeftWheelSocket");
            EnginePlayer.CreateObject(body, "RightWheelSocket");
            foreach (string tester in new[] { "PickupTester", "CutTester", "SuperNo2Tester" })
                EnginePlayer.CreateObject(car, tester, typeof(Rigidbody), typeof(BoxCollider));
            EnginePlayer.CreateObject(car, "LeftCollisionSocket");
            EnginePlayer.CreateObject(car, "RightCollisionSocket");
            ssPlayerVehicle pv = car.GetComponent<ssPlayerVehicle>();
            pv.playerCfgTemplate = EnginePlayer.CreateObject(null, "CarCfg", typeof(BaseVehicleCfg));
            pv.playerCfgTemplate.GetComponent<BaseVehicleCfg>().ItemTimeReachedEffectTemplate = EnginePlayer.CreateObject(null, "ClearEffect");
            pv.SideCollisionEffectTemplate = EnginePlayer.CreateObject(null, "SideCollisionEffect");
            pv.speedLineTemplate = EnginePlayer.CreateObject(null, "SpeedLine");
            pv.frontbackCollisionTemplate = EnginePlayer.CreateObject(null, "FrontBackCollision", typeof(ParticleSystem));
        }

        static Queue<Network.MsgQueueInfo> Queue()
        {
            FieldInfo f = typeof(Network).GetField("mCSMsgQueue", BindingFlags.NonPublic | BindingFlags.Instance);
            return (Queue<Network.MsgQueueInfo>)f.GetValue(Network.Instance);
        }

        public static void ClearSent() { Queue().Clear(); }

        public static List<CSMsg> Sent(CSMSGIDS id)
        {
            List<CSMsg> found = new List<CSMsg>();
            foreach (Network.MsgQueueInfo q in Queue())
                if (q.msg.stHead.wMsgID == (ushort)id) found.Add(q.msg);
            return found;
        }
    }
}
