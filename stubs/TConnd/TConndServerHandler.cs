// Replacement for TConnd: the game-server link over real TCP and UDP sockets (non-blocking, driven by the game's Update);
// compiled into the game assembly, as it takes the game's Network, NetworkID and socket delegates.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

public class TConndServerHandler
{
    // Socket error codes handed to the error delegate (Windows socket numbering, as .NET's SocketError).
    public const int kErrorTimeout = (int)SocketError.TimedOut;          // 10060
    public const int kErrorHostNotFound = (int)SocketError.HostNotFound; // 11001
    public const int kErrorConnectionReset = (int)SocketError.ConnectionReset;

    const int kRecvBufferSize = 51200; // Network.UnpackCSMsg shifts the frame within 51200 bytes

    enum State { Idle, Connecting, Connected, ShutDown }

    readonly bool mTCP;
    bool mUDP;
    State mState = State.Idle;
    Socket mSocket;
    Task mConnectTask;
    IPEndPoint mRemote;
    readonly Stopwatch mConnectClock = new Stopwatch();
    float mTimeoutSec;
    TConndSocketEventDelegate mOnConnected;
    TConndSocketErrorHandleDelegate mOnError;
    bool mConnectedPending;
    int mErrorPending;

    readonly byte[] mRecvBuf = new byte[kRecvBufferSize];
    int mRecvLen;
    readonly List<byte> mSendPending = new List<byte>();
    int mTrafficBytes;
    int mGeneration;

    public TConndServerHandler(bool bTCP)
    {
        mTCP = bTCP;
    }

    public void Connect(NetworkID id, string host, int port, TConndSocketEventDelegate onOk, TConndSocketErrorHandleDelegate onErr, float timeoutSec, int localPort)
    {
        CloseSocket();
        mOnConnected = onOk;
        mOnError = onErr;
        mTimeoutSec = timeoutSec;
        mUDP = !mTCP || id == NetworkID.ENetworkID_IR_UDP;
        mRecvLen = 0;
        mSendPending.Clear();
        mErrorPending = 0;
        mConnectedPending = false;
        try
        {
            IPAddress address = null;
            if (!string.IsNullOrEmpty(host))
            {
                address = Resolve(host);
                if (address == null)
                {
                    Fail(kErrorHostNotFound);
                    return;
                }
                mRemote = new IPEndPoint(address, port);
            }
            else
            {
                mRemote = null;
            }
            if (mUDP)
            {
                AddressFamily family = address != null ? address.AddressFamily : AddressFamily.InterNetwork;
                mSocket = new Socket(family, SocketType.Dgram, ProtocolType.Udp);
                mSocket.Bind(new IPEndPoint(AnyAddress(family), Math.Max(localPort, 0)));
                mSocket.Blocking = false;
                mState = State.Connected;
                mConnectedPending = true;
            }
            else
            {
                if (mRemote == null)
                {
                    Fail(kErrorHostNotFound);
                    return;
                }
                mSocket = new Socket(mRemote.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                mSocket.NoDelay = true;
                if (localPort > 0)
                {
                    mSocket.Bind(new IPEndPoint(AnyAddress(mRemote.AddressFamily), localPort));
                }
                mState = State.Connecting;
                mConnectClock.Restart();
                mConnectTask = mSocket.ConnectAsync(mRemote);
            }
        }
        catch (SocketException e)
        {
            Fail((int)e.SocketErrorCode);
        }
    }

    public bool IsConnected()
    {
        return mState == State.Connected;
    }

    public bool IsShutDown()
    {
        return mState == State.ShutDown;
    }

    public void Send(byte[] buf, int len, IPEndPoint udpTarget)
    {
        if (mState != State.Connected || buf == null || len <= 0)
        {
            return;
        }
        len = Math.Min(len, buf.Length);
        if (mUDP)
        {
            IPEndPoint target = udpTarget ?? mRemote;
            if (target == null)
            {
                return;
            }
            try
            {
                mSocket.SendTo(buf, 0, len, SocketFlags.None, target);
                mTrafficBytes += len;
            }
            catch (SocketException)
            {
                // A datagram that cannot leave is lost, as any datagram may be.
            }
            return;
        }
        mSendPending.AddRange(new ArraySegment<byte>(buf, 0, len));
        Flush();
    }

    // Runs on the game's thread: finishes connecting, sends what waits, and invokes the delegates.
    public void Update()
    {
        if (mState == State.Connecting && mConnectTask != null)
        {
            if (mConnectTask.IsCompleted)
            {
                Task task = mConnectTask;
                mConnectTask = null;
                if (task.IsFaulted || task.IsCanceled)
                {
                    SocketException se = task.Exception != null ? task.Exception.InnerException as SocketException : null;
                    Fail(se != null ? (int)se.SocketErrorCode : kErrorTimeout);
                }
                else
                {
                    mSocket.Blocking = false;
                    mState = State.Connected;
                    mConnectedPending = true;
                }
            }
            else if (mConnectClock.Elapsed.TotalSeconds > mTimeoutSec)
            {
                mConnectTask = null;
                Fail(kErrorTimeout);
            }
        }
        if (mState == State.Connected && !mUDP)
        {
            Flush();
        }
        if (mConnectedPending)
        {
            mConnectedPending = false;
            TConndSocketEventDelegate onOk = mOnConnected;
            if (onOk != null)
            {
                onOk();
            }
        }
        if (mErrorPending != 0)
        {
            int code = mErrorPending;
            mErrorPending = 0;
            TConndSocketErrorHandleDelegate onErr = mOnError;
            if (onErr != null)
            {
                onErr(code);
            }
        }
    }

    // Reads what has arrived and hands one whole frame to owner.UnpackCSMsg; returns its message or null.
    public object ParseProtocolData(Network owner, ref IPEndPoint remote)
    {
        if (owner == null || mSocket == null && mRecvLen == 0 || mState == State.Connecting)
        {
            return null;
        }
        if (mUDP)
        {
            return mSocket != null ? ParseDatagram(owner, ref remote) : null;
        }
        if (mSocket != null)
        {
            Receive(); // frames that came before a lost link are still handed on
        }
        if (mRecvLen < 4)
        {
            return null;
        }
        int frameLen = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(mRecvBuf, 0));
        bool crypt = owner.bCryptProtocol;
        int before = mRecvLen;
        int parsed = 0;
        int generation = mGeneration;
        object msg = owner.UnpackCSMsg(mRecvBuf, mRecvLen, ref parsed, crypt);
        if (generation != mGeneration)
        {
            return msg; // the owner closed the link while unpacking
        }
        if (msg != null)
        {
            // A decrypted frame was moved 4 bytes down in place, so what follows it starts at 'parsed' either way.
            int consumed = crypt ? parsed + 4 : parsed;
            int rest = before - consumed;
            if (rest > 0)
            {
                Buffer.BlockCopy(mRecvBuf, parsed, mRecvBuf, 0, rest);
            }
            mRecvLen = Math.Max(rest, 0);
        }
        else if (frameLen > 0 && before >= frameLen)
        {
            mRecvLen = 0; // a whole frame that would not unpack: the stream cannot be followed past it
        }
        return msg;
    }

    public void Close()
    {
        mGeneration++;
        CloseSocket();
        mState = State.ShutDown;
        mOnConnected = null;
        mOnError = null;
        mConnectedPending = false;
        mErrorPending = 0;
        mRecvLen = 0;
        mSendPending.Clear();
    }

    // Bytes sent and received since the last reset; the handler cannot tell networks apart, so all count.
    public int GetStatistics(NetworkReachability reachability)
    {
        return mTrafficBytes;
    }

    public void ResetStatistics()
    {
        mTrafficBytes = 0;
    }

    object ParseDatagram(Network owner, ref IPEndPoint remote)
    {
        while (true)
        {
            int received;
            EndPoint from = new IPEndPoint(AnyAddress(mSocket.AddressFamily), 0);
            try
            {
                if (mSocket.Available <= 0)
                {
                    return null;
                }
                received = mSocket.ReceiveFrom(mRecvBuf, 0, mRecvBuf.Length, SocketFlags.None, ref from);
            }
            catch (SocketException e)
            {
                if (e.SocketErrorCode == SocketError.WouldBlock)
                {
                    return null;
                }
                continue; // an oversized or refused datagram is dropped
            }
            mTrafficBytes += received;
            bool crypt = owner.bCryptProtocol && ssUtil.GetLoginFlagState(irNetworkManager.Instance.m_CryptFlag, Protocol.ENMPvpLoginFlagIdx.ENM_PVP_LOGIN_FLAG_CRYPTOOL);
            int parsed = 0;
            object msg = owner.UnpackCSMsg(mRecvBuf, received, ref parsed, crypt);
            if (msg != null)
            {
                remote = from as IPEndPoint;
                return msg;
            }
        }
    }

    void Receive()
    {
        while (mRecvLen < mRecvBuf.Length)
        {
            SocketError error;
            int n;
            try
            {
                if (!mSocket.Poll(0, SelectMode.SelectRead))
                {
                    return;
                }
                n = mSocket.Receive(mRecvBuf, mRecvLen, mRecvBuf.Length - mRecvLen, SocketFlags.None, out error);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            if (error == SocketError.WouldBlock)
            {
                return;
            }
            if (error != SocketError.Success)
            {
                Fail((int)error);
                return;
            }
            if (n == 0)
            {
                Fail(kErrorConnectionReset); // the server closed the connection
                return;
            }
            mRecvLen += n;
            mTrafficBytes += n;
        }
    }

    void Flush()
    {
        while (mSendPending.Count > 0 && mState == State.Connected)
        {
            byte[] chunk = mSendPending.ToArray();
            SocketError error;
            int n = mSocket.Send(chunk, 0, chunk.Length, SocketFlags.None, out error);
            if (error == SocketError.WouldBlock)
            {
                return;
            }
            if (error != SocketError.Success)
            {
                Fail((int)error);
                return;
            }
            mSendPending.RemoveRange(0, n);
            mTrafficBytes += n;
        }
    }

    // The link is lost: it is shut down now and the error delegate hears it on the next Update.
    void Fail(int code)
    {
        CloseSocket();
        mState = State.ShutDown;
        mConnectedPending = false;
        mErrorPending = code != 0 ? code : kErrorConnectionReset;
    }

    void CloseSocket()
    {
        if (mSocket != null)
        {
            try
            {
                mSocket.Close();
            }
            catch (SocketException)
            {
            }
            mSocket = null;
        }
        mConnectTask = null;
    }

    static IPAddress AnyAddress(AddressFamily family)
    {
        return family == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any;
    }

    static IPAddress Resolve(string host)
    {
        IPAddress address;
        if (IPAddress.TryParse(host, out address))
        {
            return address;
        }
        try
        {
            IPAddress[] addresses = Dns.GetHostAddresses(host);
            foreach (IPAddress a in addresses)
            {
                if (a.AddressFamily == AddressFamily.InterNetwork)
                {
                    return a;
                }
            }
            return addresses.Length > 0 ? addresses[0] : null;
        }
        catch (SocketException)
        {
            return null;
        }
    }
}
