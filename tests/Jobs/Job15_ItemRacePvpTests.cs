using Protocol;
using Xunit;

namespace Jobs
{
    // Real-time item-race PVP matchmaking (irPVPMatchData).
    public class Job15_ItemRacePvpTests
    {
        static CSMsg ReadyNotice(uint major, uint minor)
        {
            CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_NTYMULMATCHINGREADY);
            msg.stMsgPara.stCSNtyMulMatchingReadyPara.stReqVersion.dwMajor = major;
            msg.stMsgPara.stCSNtyMulMatchingReadyPara.stReqVersion.dwMinor = minor;
            return msg;
        }

        [Fact]
        public void Matching_AsksForTheRivalsAndThenFetchesThemForThatRequest()
        {
            NetSupport.Boot();
            NetSupport.Drain();
            irPVPMatchData.m_PlayerNum = 4;
            irPVPMatchData.ReqMulMatching();
            var sent = NetSupport.Drain();
            Assert.Single(sent);
            Assert.Equal((ushort)CSMSGIDS.CS_REQ_MUL_MATCHING, sent[0].stHead.wMsgID);
            Assert.Equal(3u, sent[0].stMsgPara.stCSReqMulMatchingPara.dwRivalNum);

            irPVPMatchData.m_RequestVersion = new DataVersion { dwMajor = 7, dwMinor = 2 };
            ViewGarage.m_CurrentUIState = ViewGarage.UIState.MENU_PVP_MATCH_IR;
            irPVPMatchData.HandleNtyMulMatchingReady(CSMsgResult.NoError, ReadyNotice(7, 2));
            sent = NetSupport.Drain();
            Assert.Single(sent);
            Assert.Equal((ushort)CSMSGIDS.CS_REQ_MUL_MATCHING_RESULT, sent[0].stHead.wMsgID);
            Assert.Equal(7u, sent[0].stMsgPara.stCSReqGetMulMatchingResultPara.stReqVersion.dwMajor);
            Assert.Equal(2u, sent[0].stMsgPara.stCSReqGetMulMatchingResultPara.stReqVersion.dwMinor);
        }

        [Fact]
        public void ReadyNotice_IgnoredWhenStaleFailedOrOffTheMatchScreen()
        {
            NetSupport.Boot();
            NetSupport.Drain();
            irPVPMatchData.m_RequestVersion = new DataVersion { dwMajor = 7, dwMinor = 2 };
            ViewGarage.m_CurrentUIState = ViewGarage.UIState.MENU_PVP_MATCH_IR;
            irPVPMatchData.HandleNtyMulMatchingReady(CSMsgResult.NoError, ReadyNotice(7, 1));
            irPVPMatchData.HandleNtyMulMatchingReady(CSMsgResult.NoError, ReadyNotice(6, 2));
            irPVPMatchData.HandleNtyMulMatchingReady(CSMsgResult.NetworkError, ReadyNotice(7, 2));
            ViewGarage.m_CurrentUIState = ViewGarage.UIState.CHOOSE_CAR;
            irPVPMatchData.HandleNtyMulMatchingReady(CSMsgResult.NoError, ReadyNotice(7, 2));
            Assert.Empty(NetSupport.Drain());
        }

        [Fact]
        public void FriendRaceResult_ShowsTheNotifyFriendButton()
        {
            ssGame game = BootedGame.Game();
            game.m_PlayerProfile.m_VehicleData[990001] = new SSRes.VehicleParam();
            (GameMode mode, ssPvpData.PvpInfo info) = (ssPlayerInfo.m_RaceMode, ssPvpData.m_PvpInfo);
            ssPlayerInfo.m_RaceMode = GameMode.GameMode_Friend;
            ssPvpData.m_PvpInfo = new ssPvpData.PvpInfo { m_SelfCarID = 990001, m_OthorCarID = 990001 };
            MenuEndPVP menu = new UnityEngine.GameObject("MenuEndPVP").AddComponent<MenuEndPVP>();
            BootedGame.Widgets(menu, 1);
            try
            {
                menu.RebuildWidget();
                Assert.True(menu.m_NotifyFriend.activeSelf);
            }
            finally
            {
                (ssPlayerInfo.m_RaceMode, ssPvpData.m_PvpInfo) = (mode, info);
                game.m_PlayerProfile.m_VehicleData.Remove(990001);
                UnityEngine.Object.Destroy(menu.gameObject);
            }
        }

        [Fact]
        public void MatchedRace_LogsIntoTheRoomOverTheRaceTcpConnection()
        {
            NetSupport.Boot();
            var match = new CSResGetMulMatchingResultPara { dwRoomID = 55, dwAccessCode = 99, wTcpPort = 7100, wUdpPort = 7101 };
            match.szPvpGamesvrIP = System.Text.Encoding.UTF8.GetBytes("127.0.0.1\0");
            match.szPvpGamesvrUDPIP = System.Text.Encoding.UTF8.GetBytes("127.0.0.1\0");
            irPVPMatchData.MatchingResult = match;
            NetSupport.Drain(Network.GetInstanceTCP());

            irPVPMatchData.InvokeMulLogin();                          // what the match screen runs 2 s after the VS effect
            var sent = NetSupport.Drain(Network.GetInstanceTCP());
            irPVPMatchData.MatchingResult = null;
            irNetworkManager.Instance.Reset();                        // leave the race connection closed

            Assert.Single(sent);
            CSMulMsgHolderPara holder = sent[0].stMsgPara.stCSMulMsgHolderPara;
            Assert.Equal(99u, holder.dwAccessCode);
            CSReqMulLoginPara login = holder.stMsgPara.stCSReqMulLoginPara;
            Assert.Equal(55u, login.dwRoomID);
            Assert.Equal(99u, login.dwAccessCode);
        }
    }
}
