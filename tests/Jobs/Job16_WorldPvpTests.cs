using Protocol;
using UnityEngine;
using Xunit;

namespace Jobs
{
    // World PVP matching screen (WorldPVPMatch buttons → ssWorldPVPData requests).
    public class Job16_WorldPvpTests
    {
        [Fact]
        public void MatchScreen_RetryRejoinsAndCancelLeavesTheChosenMatch()
        {
            NetSupport.Boot();
            NetSupport.Drain();
            var go = new GameObject("WorldPVPMatch");
            WorldPVPMatch menu = go.AddComponent<WorldPVPMatch>();
            menu.m_Bottom = new GameObject("Bottom");                 // as the scene wires it
            ssWorldPVPData.m_CurrentWorldPVPMatchID = 77;

            // SendMessage finds the handlers by name, so renaming a handler breaks only at run
            // time. Both requests carry the match ID set above.
            go.SendMessage("OnRetry");                                // the retry button
            go.SendMessage("OnCancel");                               // the cancel button
            var sent = NetSupport.Drain();

            Assert.Equal(2, sent.Count);
            Assert.Equal((ushort)CSMSGIDS.CSMSGID_REQJOINPVPMATCH, sent[0].stHead.wMsgID);
            Assert.Equal(77u, sent[0].stMsgPara.stReqJoinPVPMatchPara.dwPVPMatchID);
            Assert.Equal((ushort)CSMSGIDS.CSMSGID_REQCANCELJOINPVPMATCH, sent[1].stHead.wMsgID);
            Assert.Equal(77u, sent[1].stMsgPara.stReqCancelJoinPVPMatchPara.dwPVPMatchID);
        }
    }
}
