using System.Collections.Generic;
using System.Reflection;
using Protocol;

namespace Jobs
{
    // The race jobs' common start: the game booted as the player does it (Job01's GameBoot), and the
    // requests the game has queued on its connection.
    static class RaceSupport
    {
        public static void Boot() { GameBoot.Boot(); }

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
