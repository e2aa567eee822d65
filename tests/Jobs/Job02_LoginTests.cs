using System.IO;
using System.Net;
using System.Threading;
using GameServer;
using Protocol;
using Tencent.iMSDK;
using UnityEngine;
using Xunit;

namespace Jobs
{
    public class Job02_LoginTests
    {
        static string CustomConfig { get { return Path.Combine(Utility.LocalStoragePath, "CustomConfig.txt"); } }

        // WorldSvrManager reads the server setting and the saved lists when it is made.
        static WorldSvrManager FreshServerManager()
        {
            GameBoot.Set(typeof(WorldSvrManager), "_Instance", null);
            return WorldSvrManager.Instance;
        }

        static void Pump(System.Func<bool> done)
        {
            for (int i = 0; i < 2000 && !done(); i++)
            {
                TestEnv.Frames(1);
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void GuestLoginOnTheStandInServerSucceedsAndTheHeartbeatIsAnswered()
        {
            GameBoot.ResetNetwork();
            StandInServer server = new StandInServer();
            server.Start(0);
            server.HelloIntervalSeconds = 777;
            try
            {
                Directory.CreateDirectory(Utility.LocalStoragePath);
                File.WriteAllText(CustomConfig, "127.0.0.1:" + server.Port);
                WorldSvrManager svr = FreshServerManager();
                Assert.Equal("127.0.0.1:" + server.Port, svr.IPList[0]);
                svr.SelectSvr(svr.IPList[0]);                       // the server popup's choice

                // The guest sign-in, then what ViewSplash.afterLogin and EventAuthResponse do with it.
                WGPlatform.AuthRet auth = null;
                LoginManager.StartLogin(LoginType.LoginGuest, (r, ret) =>
                {
                    Assert.Equal((int)IMRetCode.RetCode_Success, r.RetCode);
                    ret.open_id = ret.imsdk_open_id = r.OpenId;
                    auth = ret;
                });
                Assert.NotNull(auth);
                LoginInfo.Instance.SetAuthResult(auth);
                WGPlatform.LastSelectedPlat = (WGPlatform.ePlat)auth.platform;
                CSMsgResult? result = null;
                CSMsg reply = null;
                LoginInfo.Instance.RequestLogin((res, msg) => { result = res; reply = msg; });
                Pump(() => result != null);

                Assert.Equal(CSMsgResult.NoError, result);
                Assert.Equal((ushort)CSMSGID.CSMSGID_RESLOGIN, reply.stHead.wMsgID);
                Assert.True(LoginInfo.Instance.IsLogin());
                Assert.NotEqual(0u, LoginInfo.Instance.SessionID);
                Assert.Equal(reply.stHead.dwSessionID, LoginInfo.Instance.SessionID);
                Assert.Equal(reply.stMsgPara.stResLoginPara.stPlayerID.dwUID, LoginInfo.Instance.GUID);

                // The heartbeat leaves under the session; its answer schedules the next one at the server's interval.
                ssGame.Instance.InvokeHeartBeat(0.05f);
                float Ahead() { return GameBoot.Get<float>(ssGame.Instance, "NextHeartBeatTime") - Time.realtimeSinceStartup; }
                Pump(() => Ahead() > 700f);
                Assert.InRange(Ahead(), 700f, 777f);
            }
            finally
            {
                Network.Instance.Reset();
                LoginInfo.Instance.Reset();
                server.Stop();
                File.Delete(CustomConfig);
                GameBoot.Set(typeof(WorldSvrManager), "_Instance", null);
            }
        }

        [Fact]
        public void SavedServerListReadsBackAndTheChoiceFollowsTheNamedWorldOrTheForcedServer()
        {
            TestEnv.Init();
            string saved = Path.Combine(Utility.LocalStoragePath, "Config", "SvrIPListDistrubution_Final.bytes");
            try
            {
                File.Delete(CustomConfig);
                IPListInfo list = new IPListInfo { bWorldNum = 2, dwVersion = 7 };
                for (int w = 0; w < 2; w++)
                {
                    WorldIPListInfo world = list.astWorldIPListInfo[w];
                    StringUtility.StringToUTF8Bytes("World" + w, ref world.szName);
                    world.bIDTypeNum = 1;
                    world.astWorldIDTypeIPListInfo[0].bIDType = (byte)PLAYERIDTYPE.PLAYERIDTYPE_GUEST;
                    world.astWorldIDTypeIPListInfo[0].bNetworkTypeNum = 1;
                    IPAddrArray addrs = world.astWorldIDTypeIPListInfo[0].astNetworkIPArray[0];
                    addrs.bNum = 1;
                    addrs.astAddrInfo[0].dwIP = 0x0100007F;                 // 127.0.0.1 in network order
                    addrs.astAddrInfo[0].wPort = (ushort)IPAddress.HostToNetworkOrder((short)(9000 + w));
                }
                FreshServerManager().SaveSvrIPList(list);                  // as a login reply asking for it does

                WorldSvrManager svr = FreshServerManager();
                Assert.Equal(7u, svr.Version);
                Assert.Equal(new[] { "World0", "World1" }, svr.IPList);
                svr.SelectSvr("World1");
                Assert.Equal(1, svr.CurWordSetIndex);
                Assert.Equal("World1", svr.CurWordSvr);
                Assert.Equal(1, PlayerPrefs.GetInt("CurWordSetIndex"));
                UrlPort entry = new UrlPort(list.astWorldIPListInfo[1].astWorldIDTypeIPListInfo[0].astNetworkIPArray[0].astAddrInfo[0]);
                Assert.Equal("127.0.0.1", entry.url);
                Assert.Equal(9001, entry.port);

                // With the server setting: listed first, world N read at N + 1, and chosen whatever name is picked.
                File.WriteAllText(CustomConfig, "127.0.0.1:4567\n");
                svr = FreshServerManager();
                Assert.Equal(new[] { "127.0.0.1:4567", "World0", "World1" }, svr.IPList);
                Assert.Equal("World0", svr.CurWordSvr);
                svr.SelectSvr("World1");
                Assert.Equal("127.0.0.1", svr.FastGuestSvr.url);
                Assert.Equal(4567, svr.FastGuestSvr.port);
                Assert.Same(svr.FastGuestSvr, svr.FastLanmezaSvr);
            }
            finally
            {
                File.Delete(CustomConfig);
                File.Delete(saved);
                GameBoot.Set(typeof(WorldSvrManager), "_Instance", null);
            }
        }

        [Fact]
        public void OnlyASuccessRowLogsInAndTheSessionEndsWhenTheAccountChanges()
        {
            GameBoot.ResetNetwork();
            LoginInfo login = LoginInfo.Instance;
            login.SetAuthResult(new WGPlatform.AuthRet { open_id = "guest-a" });
            CSResLoginPara para = new CSResLoginPara();
            para.stPlayerID.dwUID = 77;
            para.stResultInfo.wID = 1;                                      // not a success row of TipsFormat
            login.ProcessLoginResponse(para);
            Assert.False(login.IsLogin());
            para.stResultInfo.wID = 0;
            login.ProcessLoginResponse(para);
            Assert.True(login.IsLogin());
            Assert.Equal(77u, login.GUID);

            CSMsg hello = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQHELLO);
            Network.Instance.SendCSMsg(ref hello, null);                    // same account: the session stands
            Assert.True(login.IsLogin());
            login.SetAuthResult(new WGPlatform.AuthRet { open_id = "guest-b" });
            Network.Instance.SendCSMsg(ref hello, null);
            Assert.False(login.IsLogin());
            Assert.Equal(0u, login.GUID);
            GameBoot.ResetNetwork();
        }

        [Fact]
        public void ASuccessfulLoginReplyStartsTheListedBigFileDownloadAndAFailedOneNone()
        {
            GameBoot.Boot();
            GameBoot.ResetNetwork();
            System.Collections.IDictionary tasks = GameBoot.Get<System.Collections.IDictionary>(ssPlayerProfile.Instance, "netTasks");
            tasks.Clear();
            CSResLoginPara para = new CSResLoginPara();
            para.bNeedUpdateCDNFileNum = 1;
            para.astCDNFileInfo[0].bType = 30;                              // the big file
            para.astCDNFileInfo[0].dwVersion = 12;
            StringUtility.StringToUTF8Bytes("http://127.0.0.1/big.bytes", ref para.astCDNFileInfo[0].szURL);
            para.stResultInfo.wID = 1;                                      // a failed reply
            LoginInfo.Instance.ProcessLoginResponse(para);
            Assert.False(ssPlayerProfile.Instance.HasNetTask);
            para.stResultInfo.wID = 0;
            LoginInfo.Instance.ProcessLoginResponse(para);
            Assert.True(tasks.Contains("http://127.0.0.1/big.bytes"));
            Assert.Equal(1, tasks.Count);
            tasks.Clear();
            GameBoot.ResetNetwork();
        }

        [Fact]
        public void TheChosenChannelIsStoredSoItsOwnAccessTokenIsRead()
        {
            WGPlatform platform = GameBoot.Boot().CurrentWGPlatform;
            WGPlatform.AuthRet auth = new WGPlatform.AuthRet { tokens = new WGPlatform.AuthToken[(int)WGPlatform.TokenType.eToken_Count] };
            auth.SetToken(WGPlatform.TokenType.eToken_WX_Access, StringUtility.StringToUTF8Bytes("wx"), 0);
            auth.SetToken(WGPlatform.TokenType.eToken_FB_Access, StringUtility.StringToUTF8Bytes("fb"), 0);
            auth.SetToken(WGPlatform.TokenType.eToken_Guest_Access, StringUtility.StringToUTF8Bytes("guest"), 0);
            try
            {
                platform.AuthRequest(WGPlatform.ePlat.WX, null);
                Assert.Equal(WGPlatform.ePlat.WX, WGPlatform.LastSelectedPlat);
                Assert.Equal("wx", auth.GetAccessToken());
                platform.AuthRequest(WGPlatform.ePlat.FACEBOOK, null);
                Assert.Equal("fb", auth.GetAccessToken());
                platform.AuthRequest(WGPlatform.ePlat.GUEST, null);
                Assert.Equal("guest", auth.GetAccessToken());
                Assert.Equal("hy_gameid", auth.GetSessionId());
            }
            finally
            {
                WGPlatform.LastSelectedPlat = WGPlatform.ePlat.UNKNOWNPLATID;
            }
        }

        [Fact]
        public void LoginFlagStateReadsOneBitByIndex()
        {
            uint flag = (1u << (int)ENMLoginFlagIdx.ENMLoginFlagIdx_CryptProtocol) | (1u << (int)ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_8K);
            Assert.True(ssUtil.GetLoginFlagState(flag, ENMLoginFlagIdx.ENMLoginFlagIdx_CryptProtocol));
            Assert.True(ssUtil.GetLoginFlagState(flag, ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_8K));
            Assert.False(ssUtil.GetLoginFlagState(flag, ENMLoginFlagIdx.ENMLoginFlagIdx_Tutorial));
            Assert.False(ssUtil.GetLoginFlagState(0u, ENMLoginFlagIdx.ENMLoginFlagIdx_AnniversaryEnable));
            Assert.True(ssUtil.GetLoginFlagState(0x80000000u, (ENMLoginFlagIdx)31));
        }
    }
}
