using Protocol;
using Xunit;

namespace Jobs
{
    // Relay mode (binding a friend's car for the race through ssFriendRelayInfo).
    public class Job14_RelayTests
    {
        static void Setup(int gold)
        {
            NetSupport.Boot();
            // Drops what boot sent, so only the bind request is seen.
            NetSupport.Drain();
            // A relay costs 30 gold: 30 is enough and 29 sends nothing. The base time of 600 goes
            // out as wRelayTime.
            ssFriendRelayInfo.wRelayGoldConsume = 30;
            ssFriendRelayInfo.dwRelayBaseTime = 600;
            ssPlayerInfo.m_RaceMode = GameMode.Challenge;
            ssPlayerInfo.Gold = gold;
        }

        [Fact]
        public void BindFriend_SendsTheFriendModeAndRelayTime()
        {
            Setup(30);
            ssFriendRelayInfo.RequestBindFriend(4242);
            var sent = NetSupport.Drain();
            Assert.Single(sent);
            Assert.Equal((ushort)CSMSGIDS.CSMSGID_REQUESTFRIENDRELAYBIND, sent[0].stHead.wMsgID);
            CSReqFriendRelayBindPara para = sent[0].stMsgPara.stReqFriendRelayBindPara;
            Assert.Equal(4242u, para.dwFriendUID);
            Assert.Equal((ushort)GameMode.Challenge, para.wMode);
            Assert.Equal((ushort)600, para.wRelayTime);
        }

        [Fact]
        public void BindFriend_NotSentWithoutTheGold()
        {
            Setup(29);
            ssFriendRelayInfo.RequestBindFriend(4242);
            Assert.Empty(NetSupport.Drain());
        }
    }
}
