// Stand-in for the game's server: answers REQLOGIN with a guest login reply and every other request with its paired response (same sequence, success result); no game logic, no notifications.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Protocol;
using tsf4g_tdr_csharp;

namespace GameServer
{
    public class StandInServer
    {
        const int HeadSize = 4 + 16;          // frame length + CSMsgHead
        const int MaxFrame = 1 << 20;
        const int SendBufferSize = 51200;     // the client's own send/receive buffer size

        // Request id -> paired response id, found by name: CSMSGID_REQX pairs with CSMSGID_RESX.
        static readonly Dictionary<ushort, ushort> Pairs = new Dictionary<ushort, ushort>();
        static readonly Dictionary<ushort, string> Names = new Dictionary<ushort, string>();
        static readonly FieldInfo[] Members = typeof(CSMsgPara).GetFields(BindingFlags.Public | BindingFlags.Instance);

        static StandInServer()
        {
            foreach (string name in Enum.GetNames(typeof(CSMSGIDS)))
            {
                ushort id = (ushort)(CSMSGIDS)Enum.Parse(typeof(CSMSGIDS), name);
                if (!Names.ContainsKey(id) || (!Names[id].StartsWith("CSMSGID_") && name.StartsWith("CSMSGID_")))
                {
                    Names[id] = name;
                }
                CSMSGIDS res;
                if (name.StartsWith("CSMSGID_REQ") && Enum.TryParse("CSMSGID_RES" + name.Substring(11), false, out res))
                {
                    Pairs[id] = (ushort)res;
                    Names[id] = name;
                }
            }
        }

        class Peer
        {
            public TcpClient Client;
            public string Who;
            public uint Uid;
            public uint Session;
        }

        TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();
        int connections;

        public int Port { get; private set; }

        // The server's setting for CSResHelloPara.wNextHelloInterval (seconds); the client's own first interval is 60 s.
        public ushort HelloIntervalSeconds { get; set; } = 60;

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Stop();
            }
            lock (clients)
            {
                foreach (TcpClient c in clients)
                {
                    c.Close();
                }
                clients.Clear();
            }
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // listener stopped
                }
                lock (clients)
                {
                    clients.Add(client);
                }
                Peer peer = new Peer();
                peer.Client = client;
                peer.Who = client.Client.RemoteEndPoint.ToString();
                peer.Uid = (uint)Interlocked.Increment(ref connections);
                peer.Session = (uint)Random.Shared.Next(1, int.MaxValue);
                _ = Task.Run(() => Serve(peer));
            }
        }

        async Task Serve(Peer peer)
        {
            Log(peer, "connected, guest uid " + peer.Uid + " session " + peer.Session);
            byte[] buf = new byte[64 * 1024];
            int have = 0;
            try
            {
                NetworkStream stream = peer.Client.GetStream();
                while (true)
                {
                    if (have == buf.Length)
                    {
                        Array.Resize(ref buf, buf.Length * 2);
                    }
                    int n = await stream.ReadAsync(buf, have, buf.Length - have);
                    if (n <= 0)
                    {
                        break;
                    }
                    have += n;
                    int off = 0;
                    while (have - off >= 4)
                    {
                        int len = (buf[off] << 24) | (buf[off + 1] << 16) | (buf[off + 2] << 8) | buf[off + 3];
                        if (len < HeadSize || len > MaxFrame)
                        {
                            Log(peer, "bad frame length " + len + ", closing");
                            return;
                        }
                        if (have - off < len)
                        {
                            break;
                        }
                        byte[] reply = Answer(peer, buf, off, len);
                        if (reply != null)
                        {
                            await stream.WriteAsync(reply, 0, reply.Length);
                        }
                        off += len;
                    }
                    Buffer.BlockCopy(buf, off, buf, 0, have - off);
                    have -= off;
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
            finally
            {
                lock (clients)
                {
                    clients.Remove(peer.Client);
                }
                peer.Client.Close();
                Log(peer, "disconnected");
            }
        }

        byte[] Answer(Peer peer, byte[] buf, int off, int len)
        {
            byte[] frame = new byte[len];
            Buffer.BlockCopy(buf, off, frame, 0, len);
            TdrReadBuf reader = new TdrReadBuf(ref frame, len);
            CSMsg req = new CSMsg();
            TdrError.ErrorType err = req.unpack(ref reader, 0);
            ushort reqId = req.stHead.wMsgID;
            string line = NameOf(reqId) + " seq " + req.stHead.wMsgSeq;
            if (err != TdrError.ErrorType.TDR_NO_ERROR)
            {
                Log(peer, line + ": unreadable (" + TdrError.getErrorString(err) + "), no answer");
                return null;
            }
            ushort resId;
            if (!Pairs.TryGetValue(reqId, out resId))
            {
                Log(peer, line + ": no paired response, no answer");
                return null;
            }

            CSMsg res = new CSMsg();
            res.stHead.construct();
            res.stHead.wMsgID = resId;
            res.stHead.wMsgSeq = req.stHead.wMsgSeq;
            res.stHead.dwClientTime = req.stHead.dwClientTime;
            res.stHead.dwUID = req.stHead.dwUID;
            res.stHead.dwSessionID = req.stHead.dwSessionID;
            res.stMsgPara.construct(resId);
            object body = null;
            foreach (FieldInfo f in Members)
            {
                body = f.GetValue(res.stMsgPara);
                if (body != null)
                {
                    break;
                }
            }
            if (body != null)
            {
                FieldInfo result = body.GetType().GetField("stResultInfo");
                PromptInfo prompt = result == null ? null : result.GetValue(body) as PromptInfo;
                if (prompt != null)
                {
                    prompt.wID = 0; // the success row of LocalConfig/TipsFormat
                }
            }

            if (resId == (ushort)CSMSGID.CSMSGID_RESLOGIN)
            {
                // Guest login: this connection's uid and session; dwFlag stays 0 (no cipher, no compression).
                res.stHead.dwUID = peer.Uid;
                res.stHead.dwSessionID = peer.Session;
                CSResLoginPara login = res.stMsgPara.stResLoginPara;
                PlayerID asked = req.stMsgPara.stReqLoginPara.stPlayerID;
                login.stPlayerID.bType = asked.bType;
                Buffer.BlockCopy(asked.szOpenID, 0, login.stPlayerID.szOpenID, 0, Math.Min(asked.szOpenID.Length, login.stPlayerID.szOpenID.Length));
                login.stPlayerID.dwUID = peer.Uid;
                login.ullServerTime = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            else if (resId == (ushort)CSMSGIDS.CSMSGID_RESHELLO)
            {
                res.stMsgPara.stResHelloPara.wNextHelloInterval = HelloIntervalSeconds;
            }

            byte[] outBuf = new byte[SendBufferSize];
            TdrWriteBuf writer = new TdrWriteBuf(ref outBuf, outBuf.Length);
            err = res.pack(ref writer, 0);
            if (err != TdrError.ErrorType.TDR_NO_ERROR)
            {
                Log(peer, line + ": " + NameOf(resId) + " does not pack (" + TdrError.getErrorString(err) + "), no answer");
                return null;
            }
            Log(peer, line + " -> " + NameOf(resId));
            byte[] reply = new byte[writer.getUsedSize()];
            Buffer.BlockCopy(outBuf, 0, reply, 0, reply.Length);
            return reply;
        }

        static string NameOf(ushort id)
        {
            string name;
            return Names.TryGetValue(id, out name) ? name : "msg " + id;
        }

        static void Log(Peer peer, string text)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + peer.Who + " " + text);
        }
    }
}
