using System;
using System.Collections.Generic;
using System.Linq;
using Protocol;
using tsf4g_tdr_csharp;
using Xunit;

namespace Jobs
{
    public class Job03_MessagesTests
    {
        /// <summary>
        /// Only the used bytes are returned, so lengths fed to zip and segments match the packed
        /// message.
        /// </summary>
        static byte[] Pack(CSMsg msg)
        {
            byte[] buf = new byte[51200];
            TdrWriteBuf w = new TdrWriteBuf(ref buf, buf.Length);
            Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, msg.pack(ref w, 0));
            return buf.Take(w.getUsedSize()).ToArray();
        }

        static CSMsg LevelUp(ulong exp)
        {
            // The handler copies ullCurExp into the self player's visible exp, which is how the
            // tests see it handled.
            CSMsg msg = GameBoot.Reply(CSMSGIDS.CSMSGID_NTYLEVELUP, 0);
            msg.stMsgPara.stNtyLevelUpPara.ullCurExp = exp;
            return msg;
        }

        [Fact]
        public void RepliesFindTheirCallbackBySequenceAndAStrayReplyFailsWhatIsPending()
        {
            GameBoot.ResetNetwork();
            List<string> calls = new List<string>();
            // Forces a wrap: a gets 65535 and b gets 1.
            ssProtocolUtility.mMsgSequeue = 65535;
            CSMsg a = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQHELLO);
            CSMsg b = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQHELLO);
            Assert.Equal(65535, a.stHead.wMsgSeq);
            Assert.Equal(1, b.stHead.wMsgSeq);                       // 0 is skipped on the wrap
            Assert.Equal((ushort)CSMSGIDS.CSMSGID_REQHELLO, a.stHead.wMsgID);
            Assert.NotNull(a.stMsgPara.stReqHelloPara);
            Network.Instance.SendCSMsg(ref a, (r, m) => calls.Add("a " + r + " " + m?.stHead.wMsgSeq));
            Network.Instance.SendCSMsg(ref b, (r, m) => calls.Add("b " + r + " " + m?.stHead.wMsgSeq));

            // Sequence 1 reaches only b.
            GameBoot.Dispatch(GameBoot.Reply(CSMSGIDS.CSMSGID_RESHELLO, 1));
            Assert.Equal(new[] { "b NoError 1" }, calls);
            GameBoot.Dispatch(GameBoot.Reply(CSMSGIDS.CSMSGID_RESHELLO, 1));  // answered already
            // The stray reply fails the still-pending a with InternalError and no message, so m?.
            // prints nothing.
            Assert.Equal(new[] { "b NoError 1", "a InternalError " }, calls);
            GameBoot.Dispatch(GameBoot.Reply(CSMSGIDS.CSMSGID_RESHELLO, 65535)); // the error cleared every slot
            Assert.Equal(2, calls.Count);
        }

        [Fact]
        public void ANetworkErrorFailsPendingCallbacksUpToTheFirstImportantRequest()
        {
            GameBoot.ResetNetwork();
            List<string> calls = new List<string>();
            // The three requests get sequences 10, 11 and 12, and REQPLAY takes 11.
            ssProtocolUtility.mMsgSequeue = 10;
            foreach (CSMSGIDS id in new[] { CSMSGIDS.CSMSGID_REQHELLO, (CSMSGIDS)CSMSGID.CSMSGID_REQPLAY, CSMSGIDS.CSMSGID_REQHELLO })
            {
                CSMsg msg = ssProtocolUtility.BuildCSMsg(id);
                Network.Instance.SendCSMsg(ref msg, (r, m) => calls.Add(msg.stHead.wMsgSeq + " " + r + " " + (m == null)));
            }
            Network.Instance.HandleNetworkError(CSMsgResult.MsgTimeOut);
            // Only 10 and 11 fail, with MsgTimeOut and no message. 11 is the important request,
            // and 12 after it gets no call.
            Assert.Equal(new[] { "10 MsgTimeOut True", "11 MsgTimeOut True" }, calls);
            GameBoot.Dispatch(GameBoot.Reply(CSMSGIDS.CSMSGID_RESHELLO, 12));  // its callback went with the rest
            Assert.Equal(2, calls.Count);
        }

        [Fact]
        public void CryptKeysTakeBothIdsLittleEndianAndTheFirstEightBytesOfTheOpenId()
        {
            GameBoot.Boot();
            Network net = Network.Instance;
            net.RefreshCryptKey(0x04030201, 0x08070605, "abcdefghijk");
            // 0x04030201 written little-endian gives 1, 2, 3, 4; the second id gives 5 to 8; then
            // "abcdefgh".
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 0x61, 0x62, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68 }, net.CryptKey);
            net.RefreshLoginCryptKey(0x100, 0x1234, "xy");              // a | b, b & 0xff, the id cleared past its end
            // 0x100 | 0x1234 = 0x1334 gives 34 13 00 00, and 0x1234 & 0xff gives 0x34. "xy" is
            // followed by zeros.
            Assert.Equal(new byte[] { 0x34, 0x13, 0, 0, 0x34, 0, 0, 0, 0x78, 0x79, 0, 0, 0, 0, 0, 0 }, net.CryptKey);
        }

        [Fact]
        public void CompressThresholdFollowsTheLoginFlags()
        {
            uint Bit(ENMLoginFlagIdx i) { return 1u << (int)i; }
            try
            {
                (uint flag, uint threshold)[] cases =
                {
                    (0u, 1u),
                    (Bit(ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_1K), 2u),
                    (Bit(ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_4K), 16u),
                    (Bit(ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_2K) | Bit(ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_8K), 1024u),
                    (0xFFFFFFFFu, 32768u),
                };
                // The rows fit a threshold of 2 raised to the sum of the set sizes in K: 2K with
                // 8K gives 2^10 = 1024, and all four give 2^15 = 32768.
                foreach (var c in cases)
                {
                    Network.RefreshPCT(c.flag);
                    Assert.Equal(c.threshold, GameBoot.Get<uint>(typeof(Network), "ProtocolCompressThreshold"));
                }
            }
            finally
            {
                // The threshold is static, so it is set back for the other tests.
                Network.RefreshPCT(0);
            }
        }

        [Fact]
        public void AZippedNotificationIsUnpackedAndHandledLikeAPlainOne()
        {
            GameBoot.ResetNetwork();
            ssPlayerInfo.m_SelfPlayerBaseInfo = new PlayerBaseInfo();
            byte[] inner = Pack(LevelUp(4321));
            CSMsg zipped = GameBoot.Reply((CSMSGIDS)CSMSGID.CSMSGID_RECVZIPPEDMSG, 0);
            CSNtyRecvZippedMsgPara para = zipped.stMsgPara.stNtyRecvZippedMsgPara;
            // len goes in as the destination capacity and comes back as the compressed size, which
            // dwMsgSize must carry.
            ulong len = (ulong)para.szMsgData.Length;
            Assert.Equal(0, zlib.Compress(para.szMsgData, ref len, inner, (ulong)inner.Length));
            para.dwMsgSize = (uint)len;
            GameBoot.Dispatch(zipped);
            Assert.Equal(4321ul, ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullExp);
            ssPlayerInfo.m_SelfPlayerBaseInfo = null;
        }

        [Fact]
        public void SegmentsJoinInOrderAndAStrangerSequenceDropsThePartialMessage()
        {
            GameBoot.ResetNetwork();
            ssPlayerInfo.m_SelfPlayerBaseInfo = new PlayerBaseInfo();
            // Segment state lives on the shared game object. It is cleared so a partial message
            // from elsewhere cannot join these.
            GameBoot.Set(ssGame.Instance, "ntfMsgSegmentPara", null);
            GameBoot.Set(ssGame.Instance, "offset", 0);
            void Segment(byte[] data, int from, int count, uint seq, byte idx, byte total)
            {
                CSMsg msg = GameBoot.Reply(CSMSGIDS.CSMSGID_NTYMSGSEGMENT, 0);
                CSNtyMsgSegmentPara p = msg.stMsgPara.stNtyMsgSegmentPara;
                (p.dwSequenceID, p.bCurIdx, p.bTotalNum, p.dwDataLen) = (seq, idx, total, (uint)count);
                Buffer.BlockCopy(data, from, p.szData, 0, count);
                GameBoot.Dispatch(msg);
            }
            byte[] first = Pack(LevelUp(111));
            byte[] second = Pack(LevelUp(222));
            Segment(first, 0, 10, 1, 0, 2);                                 // its rest never comes
            Segment(second, 0, 10, 2, 0, 2);                                // another message: starts over
            // Neither message is complete yet, so no exp has been applied.
            Assert.Equal(0ul, ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullExp);
            // The rest of sequence 2 completes it. The dropped first message is never handled.
            Segment(second, 10, second.Length - 10, 2, 1, 2);
            Assert.Equal(222ul, ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullExp);
            ssPlayerInfo.m_SelfPlayerBaseInfo = null;
        }

        [Fact]
        public void CircleBufferIsAFixedFifoThatWrapsAndGrowsInOrder()
        {
            CircleBuffer<string> buf = new CircleBuffer<string>(3);
            Assert.True(buf.Push("a") && buf.Push("b") && buf.Push("c"));
            Assert.False(buf.Push("d"));                                    // full: the oldest stays
            Assert.True(buf.Pop(out string oldest));
            Assert.Equal("a", oldest);
            Assert.True(buf.Push("d"));                                     // wraps into the freed slot
            // Indexing counts from the oldest item. A slot past Count reads null.
            Assert.Equal(new[] { "b", "c", "d", null }, Enumerable.Range(0, 4).Select(i => buf[i]));
            Assert.True(buf.Last(out string last) && last == "d");
            buf.Resize(5);
            Assert.True(buf.Push("e"));
            // Use walks every slot of the capacity 5 and comes back round to the head without
            // removing anything.
            Assert.Equal(new[] { "b", "c", "d", "e", null, "b" }, Enumerable.Range(0, 6).Select(i => buf.Use()));
            Assert.True(buf.Peek(out string head) && head == "b");
            buf.Pop();
            buf.Pop();
            // Four items, two popped.
            Assert.Equal(2, buf.Count);
            Assert.True(buf.Pop(out string next) && next == "d");
        }
    }
}
