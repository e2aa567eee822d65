using System;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using Protocol;
using tsf4g_tdr_csharp;
using Xunit;

namespace GameServerTests
{
    // The stand-in server answers a framed login and a heartbeat, both read and written with the protocol library.
    public class StandInServerTests : IDisposable
    {
        readonly StandInServer server = new StandInServer();
        /// <summary>
        /// Port 0; every connection below goes to whatever server.Port reports.
        /// </summary>
        public StandInServerTests() { server.Start(0); }
        public void Dispose() { server.Stop(); }

        static byte[] Pack(CSMsg msg)
        {
            byte[] buf = new byte[51200];
            TdrWriteBuf w = new TdrWriteBuf(ref buf, buf.Length);
            Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, msg.pack(ref w, 0));
            // Only the packed bytes go on the wire, not the whole 51200-byte buffer.
            return buf[..w.getUsedSize()];
        }

        static CSMsg Receive(NetworkStream s)
        {
            byte[] head = new byte[4];
            // ReadExactly throws when the stream ends first, so a dropped connection fails the
            // test.
            s.ReadExactly(head, 0, 4);
            // The first four bytes are the frame length, big-endian, and they count themselves: 00
            // 00 01 2C gives a 300-byte frame with 296 more bytes to read.
            byte[] frame = new byte[(head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]];
            head.CopyTo(frame, 0);
            s.ReadExactly(frame, 4, frame.Length - 4);
            CSMsg msg = new CSMsg();
            TdrReadBuf r = new TdrReadBuf(ref frame, frame.Length);
            Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, msg.unpack(ref r, 0));
            return msg;
        }

        static CSMsg Request(CSMSGIDS id, ushort seq, uint uid, uint session)
        {
            CSMsg msg = new CSMsg();
            msg.stHead = new CSMsgHead { wMsgID = (ushort)id, wMsgSeq = seq, dwClientTime = 1000u + seq, dwUID = uid, dwSessionID = session };
            msg.stMsgPara.construct((long)id);
            return msg;
        }

        [Fact]
        public void GuestLoginThenHelloGetTheirPairedResponses()
        {
            using TcpClient client = new TcpClient();
            client.Connect("127.0.0.1", server.Port);
            NetworkStream s = client.GetStream();
            // A server that never answers fails the read after five seconds instead of hanging the
            // test.
            s.ReadTimeout = 5000;
            s.Write(Pack(Request(CSMSGIDS.CSMSGID_REQLOGIN, 7, 0, 0)));
            CSMsg login = Receive(s);
            Assert.Equal((ushort)CSMSGID.CSMSGID_RESLOGIN, login.stHead.wMsgID);
            Assert.Equal((ushort)7, login.stHead.wMsgSeq);
            // The client time comes back unchanged: 1000 + 7.
            Assert.Equal(1007u, login.stHead.dwClientTime);
            Assert.NotEqual(0u, login.stHead.dwUID);
            Assert.NotEqual(0u, login.stHead.dwSessionID);
            CSResLoginPara para = login.stMsgPara.stResLoginPara;
            Assert.Equal((ushort)0, para.stResultInfo.wID);
            Assert.Equal(login.stHead.dwUID, para.stPlayerID.dwUID);
            // The crypt-protocol flag must be clear, since the hello below is packed plain.
            Assert.Equal(0u, para.dwFlag & (1u << (int)ENMLoginFlagIdx.ENMLoginFlagIdx_CryptProtocol));
            // The hello arrives in two pieces; the server waits for the whole frame.
            byte[] hello = Pack(Request(CSMSGIDS.CSMSGID_REQHELLO, 8, login.stHead.dwUID, login.stHead.dwSessionID));
            s.Write(hello, 0, 3);
            // The pause makes it likely that the server reads the first three bytes on their own,
            // before the length is complete.
            Thread.Sleep(50);
            s.Write(hello, 3, hello.Length - 3);
            CSMsg res = Receive(s);
            Assert.Equal((ushort)CSMSGIDS.CSMSGID_RESHELLO, res.stHead.wMsgID);
            Assert.Equal((ushort)8, res.stHead.wMsgSeq);
            Assert.Equal(login.stHead.dwSessionID, res.stHead.dwSessionID);
            Assert.Equal((ushort)0, res.stMsgPara.stResHelloPara.stResultInfo.wID);
            Assert.True(res.stMsgPara.stResHelloPara.wNextHelloInterval > 0);
        }
    }
}
