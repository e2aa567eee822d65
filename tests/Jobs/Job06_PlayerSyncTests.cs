using System.Linq;
using Protocol;
using Tencent.iMSDK;
using UnityEngine;
using Xunit;

namespace Jobs
{
    public class Job06_PlayerSyncTests
    {
        static ushort[] QueuedIds()
        {
            return GameBoot.Queued().Select(m => m.stHead.wMsgID).ToArray();
        }

        [Fact]
        public void PlayerInfoReplyFillsThePlayerAndStartsTheRefills()
        {
            GameBoot.ResetNetwork();
            ssPlayerInfo.Instance.Reset();
            uint car = 0;
            GameObject scene = HeldGarage();
            try
            {
                ssPlayerInfo.Instance.RequestGetPlayerInfo();
                CSMsg req = Assert.Single(GameBoot.Queued());
                Assert.Equal((ushort)CSMSGIDS.CS_MSGID_REQ_PLAYER_INFO, req.stHead.wMsgID);

                CSMsg res = GameBoot.Reply(CSMSGIDS.CSMSGID_RESPLAYERINFO, req.stHead.wMsgSeq);
                PlayerBaseInfo info = res.stMsgPara.stResPlayerInfoPara.stPlayerBaseInfo;
                info.stVisibleInfo.stID.dwUID = 4242;
                info.dwTire = 3;
                info.dwGold = 150;
                StringUtility.StringToUTF8Bytes("Racer", ref info.stVisibleInfo.szName);
                car = ssVehicleInfo.MappingID(info.stCurCar);
                ssPlayerProfile.Instance.m_ThingData[car] = new SSRes.Thing();   // the shipped Thing table is empty
                GameBoot.Dispatch(res);

                Assert.Equal(4242u, ssPlayerInfo.ID);
                Assert.Equal(3, ssPlayerInfo.Tire);
                Assert.Equal(150, ssPlayerInfo.Gold);
                Assert.Equal("Racer", ssPlayerInfo.NickName);
                Assert.Same(info, ssPlayerInfo.m_SelfPlayerBaseInfo);
                Assert.True(ssHeartData.EnableRefillTireTiming);
                Assert.Contains((ushort)CSMSGIDS.CS_REFILL_TIRE_REQ, QueuedIds());
                Assert.Contains((ushort)CSMSGIDS.CSMSGID_REQ_RECHARGE_ENERGY, QueuedIds());
            }
            finally
            {
                ReleaseGarage(scene, car);
            }
        }

        // The garage view the request comes from (its scene is not built here), with its UI held still.
        static GameObject HeldGarage()
        {
            GameObject scene = new GameObject("ViewGarage");
            scene.SetActive(false);
            scene.AddComponent<ViewGarage>().UIStateLock = true;
            GameBoot.Set(typeof(ViewGarage), "m_View", scene.GetComponent<ViewGarage>());
            return scene;
        }

        static void ReleaseGarage(GameObject scene, uint car)
        {
            GameBoot.Set(typeof(ViewGarage), "m_View", null);
            UnityEngine.Object.DestroyImmediate(scene);
            ssPlayerProfile.Instance.m_ThingData.Remove(car);
            ssPlayerInfo.Instance.Reset();
            GameBoot.ResetNetwork();
        }

        [Fact]
        public void ASecondPlayerInfoReplyReplacesTheRacerEntries()
        {
            GameBoot.ResetNetwork();
            ssPlayerInfo.Instance.Reset();
            uint car = 0;
            GameObject scene = HeldGarage();
            try
            {
                // The sign-in load, then a refresh while signed in: its request as RequestGetPlayerInfo
                // sends it, without the garage scene that call also redraws.
                CSMsgDelegate handler = (CSMsgDelegate)System.Delegate.CreateDelegate(typeof(CSMsgDelegate), ssPlayerInfo.Instance, "ResponseGetPlayerInfo");
                for (byte level = 1; level <= 2; level++)
                {
                    CSMsg req = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_PLAYER_INFO);
                    Network.Instance.SendCSMsg(ref req, handler);
                    CSMsg res = GameBoot.Reply(CSMSGIDS.CSMSGID_RESPLAYERINFO, GameBoot.Queued().Last().stHead.wMsgSeq);
                    CSResPlayerInfoPara para = res.stMsgPara.stResPlayerInfoPara;
                    para.stPlayerBaseInfo.stVisibleInfo.stID.dwUID = 4242;
                    para.bRacerInfoNum = 1;
                    para.astRacerInfo[0].dwID = 7;
                    para.astRacerInfo[0].bLevel = level;
                    car = ssVehicleInfo.MappingID(para.stPlayerBaseInfo.stCurCar);
                    ssPlayerProfile.Instance.m_ThingData[car] = new SSRes.Thing();
                    GameBoot.Dispatch(res);
                }

                Assert.Single(ssPlayerInfo.m_astRacerInfo);
                Assert.Equal(2, ssPlayerInfo.Instance.GetRacerRTInfo(7).bLevel);
            }
            finally
            {
                ReleaseGarage(scene, car);
            }
        }

        [Fact]
        public void LoginTasksRunOneAtATimeInOrder()
        {
            GameBoot.ResetNetwork();
            ssPlayerInfo p = ssPlayerInfo.Instance;
            p.Reset();
            p.AddSingleTask(ssPlayerInfo.SingleTask.GetMailSys);                 // runs at once
            p.AddSingleTask(ssPlayerInfo.SingleTask.GetTaskList);                // waits
            p.AddSingleTask(ssPlayerInfo.SingleTask.GetMailGuild);               // waits
            Assert.Equal(new[] { (ushort)CSMSGIDS.REQ_GET_MAIL }, QueuedIds());
            Assert.True(p.IsTaskRunning);
            p.FinishCurrentTask();
            Assert.Equal((ushort)CSMSGIDS.CS_GET_TASK_LIST, QueuedIds().Last());
            p.FinishCurrentTask();
            Assert.Equal(3, QueuedIds().Length);
            Assert.False(p.IsTaskRunning);                                        // the last one runs, none waits
            p.AddSingleTask(ssPlayerInfo.SingleTask.GetMailSys);                 // still busy: waits
            Assert.Equal(3, QueuedIds().Length);
            p.FinishCurrentTask();
            p.FinishCurrentTask();
            p.AddSingleTask(ssPlayerInfo.SingleTask.GetMailSys);                 // idle: runs at once
            Assert.Equal(5, QueuedIds().Length);
            p.Reset();
            GameBoot.ResetNetwork();
        }

        [Fact]
        public void TiresAndEnergyAreAskedForWhenTheirCountdownEndsAndSetByTheReply()
        {
            GameBoot.ResetNetwork();
            CoroutineManager.Clear();
            TestEnv.Frames(1);                                                   // a frame of 1/30 s
            ssPlayerInfo.m_SelfPlayerBaseInfo = new PlayerBaseInfo();
            ssPlayerInfo.Tire = 2;
            ssPlayerInfo.Energy = 40;
            ssHeartData.EnableRefillTireTiming = ssEnergyData.EnableRefillEnergyTiming = true;
            ssHeartData.NextRefillTireTime = ssEnergyData.fNextChargeTime = 0.02f;
            ssHeartData.lastRealTireTime = ssEnergyData.lastRealEnergyTime = 0f;
            ssHeartData.UpdateHeartCount();                                      // a first tick counts the frame: both due
            ssEnergyData.UpdateEnergyCount();
            CSMsg[] sent = GameBoot.Queued().ToArray();
            Assert.Equal(new[] { (ushort)CSMSGIDS.CS_REFILL_TIRE_REQ, (ushort)CSMSGIDS.CSMSGID_REQ_RECHARGE_ENERGY }, sent.Select(m => m.stHead.wMsgID));
            Assert.Equal(3u, sent[0].stMsgPara.stReqRefillTirePara.dwCurTireNum);  // the count after one refill

            CSMsg tire = GameBoot.Reply(CSMSGIDS.CSMSGID_RESREFILLTIRE, sent[0].stHead.wMsgSeq);
            (tire.stMsgPara.stResRefillTirePara.dwNewTireNum, tire.stMsgPara.stResRefillTirePara.dwRemainRefillTime, tire.stMsgPara.stResRefillTirePara.dwRefillTime) = (5, 0, 480);
            GameBoot.Dispatch(tire);
            CSMsg energy = GameBoot.Reply(CSMSGIDS.CSMSGID_RESRECHARGEENERGY, sent[1].stHead.wMsgSeq);
            (energy.stMsgPara.stResRechargeEnergyPara.dwCurEnergy, energy.stMsgPara.stResRechargeEnergyPara.ullNextChargeTime) = (41, 90);
            GameBoot.Dispatch(energy);
            Assert.Equal((5, 0f, 480f), (ssPlayerInfo.Tire, ssHeartData.NextRefillTireTime, ssHeartData.RefillTime));
            Assert.Equal((41, 90f), (ssPlayerInfo.Energy, ssEnergyData.fNextChargeTime));

            ssHeartData.UpdateHeartCount();                                      // full: no countdown, no request
            Assert.Equal(2, GameBoot.Queued().Count);
            Assert.Equal(0f, ssHeartData.NextRefillTireTime);
            GameBoot.ResetNetwork();
            ssPlayerInfo.m_SelfPlayerBaseInfo = null;
        }

        [Fact]
        public void AFailedTireRefillIsAskedAgainTenSecondsLater()
        {
            GameBoot.ResetNetwork();
            CoroutineManager.Clear();
            CoroutineManager.SetPause(false);
            CoroutineManager.Init(50f);
            ssHeartData.RequestRefillTire();
            Network.Instance.HandleNetworkError(CSMsgResult.NetworkError);      // fails it and empties the queue
            Assert.Empty(GameBoot.Queued());
            CoroutineManager.Update(59.9f);
            Assert.Empty(GameBoot.Queued());
            CoroutineManager.Update(60.1f);
            Assert.Equal(new[] { (ushort)CSMSGIDS.CS_REFILL_TIRE_REQ }, QueuedIds());
            GameBoot.ResetNetwork();
        }

        [Fact]
        public void KickOffDropsPendingWorkAndOnlyAKnownReasonStopsTheGameWithAMessage()
        {
            GameBoot.ResetNetwork();
            CoroutineManager.Clear();
            bool answered = false;
            CSMsg hello = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQHELLO);
            Network.Instance.SendCSMsg(ref hello, (r, m) => answered = true);
            CoroutineManager.StartCoroutine(new[] { 1f }.GetEnumerator(), "pending");
            try
            {
                CSMsg kick = GameBoot.Reply(CSMSGIDS.CSMSGID_NTYSVRKICKOFF, 0);
                kick.stMsgPara.stNtySvrKickOffPara.stReasonInfo.wID = 5023;      // silent
                GameBoot.Dispatch(kick);
                Assert.Empty(GameBoot.Queued());
                Assert.False(ssGame.Paused);
                GameBoot.Dispatch(GameBoot.Reply(CSMSGIDS.CSMSGID_RESHELLO, hello.stHead.wMsgSeq));
                Assert.False(answered);                                          // its callback was dropped
                Assert.Empty(GameBoot.Get<System.Collections.ArrayList>(typeof(CoroutineManager), "m_Routine"));

                kick.stMsgPara.stNtySvrKickOffPara.stReasonInfo.wID = 5031;      // the localized kick-off text
                GameBoot.Dispatch(kick);
                Assert.True(ssGame.Paused);
            }
            finally
            {
                ssGame.Instance.SetPause(false);
            }
        }

        [Fact]
        public void TokenRefreshNoticeSignsInAgainOutsideARaceOnly()
        {
            GameBoot.ResetNetwork();
            WGPlatform.AuthRet old = new WGPlatform.AuthRet();
            LoginInfo.Instance.SetAuthResult(old);
            CSMsg note = GameBoot.Reply(CSMSGIDS.CSMSGID_NTYREFRESHTOKEN, 0);
            try
            {
                ssGame.Instance.InGameMode = true;
                GameBoot.Dispatch(note);
                Assert.Same(old, LoginInfo.Instance.GetAuthRet());
                ssGame.Instance.InGameMode = false;
                GameBoot.Dispatch(note);
                WGPlatform.AuthRet fresh = LoginInfo.Instance.GetAuthRet();
                Assert.NotSame(old, fresh);
                Assert.False(string.IsNullOrEmpty(fresh.open_id));
                Assert.Equal(IMSingleton<IMLogin>.Instance.GetLoginResult().OpenId, fresh.open_id);
            }
            finally
            {
                ssGame.Instance.InGameMode = false;
                LoginInfo.Instance.Reset();
            }
        }
    }
}
