// Stand-in for Tencent iMSDK: sign-in; every login answers as a guest login with a generated open id.
using System;
using System.Collections.Generic;

namespace Tencent.iMSDK
{
    public static class IMChannel
    {
        public const string Facebook = "Facebook";
        public const string Guest = "Guest";
        public const string WeChat = "WeChat";
        public const string Zalo = "Zalo";
        public const string Lanmeza = "Lanmeza";
    }

    public class IMLogin : IMSingleton<IMLogin>
    {
        public delegate void LoginCallback(IMLoginResult result);

        // Channel ids the game maps back to its platforms (LoginBase: 5 Guest, 10 Lanmeza).
        static readonly Dictionary<string, int> sChannelIds = new Dictionary<string, int>
        {
            { IMChannel.Guest, 5 },
            { IMChannel.Lanmeza, 10 },
        };

        static readonly Random sRandom = new Random();

        string mChannel = IMChannel.Guest;
        string mDeviceOpenId;
        IMLoginResult mLoginResult;

        public void Initialize() { }

        public void SetChannel(string channel)
        {
            mChannel = string.IsNullOrEmpty(channel) ? IMChannel.Guest : channel;
        }

        public void Login(LoginCallback callback, List<string> permissions = null, bool needDetail = false)
        {
            mLoginResult = GuestLogin(mChannel, permissions);
            if (callback != null)
            {
                callback(mLoginResult);
            }
        }

        // Signs in again with the channel last used (a guest on a fresh start).
        public void QuickLogin(LoginCallback callback)
        {
            string channel = mLoginResult != null ? mLoginResult.Channel : mChannel;
            mLoginResult = GuestLogin(channel, null);
            if (callback != null)
            {
                callback(mLoginResult);
            }
        }

        public void Logout()
        {
            mLoginResult = null;
        }

        public bool IsLogin()
        {
            return mLoginResult != null;
        }

        public IMLoginResult GetLoginResult()
        {
            return mLoginResult;
        }

        // Binding a guest to a social account needs that network, which the stand-in has not.
        public void Bind(string channel, LoginCallback callback)
        {
            if (callback != null)
            {
                callback(IMResult.NotSupported<IMLoginResult>("binding to " + channel));
            }
        }

        public void SetPlayingReportChannel(string channel) { }

        public void ActivatePlayingReport(LoginCallback callback = null) { }

        public void DeactivatePlayingReport() { }

        IMLoginResult GuestLogin(string channel, List<string> permissions)
        {
            if (mDeviceOpenId == null)
            {
                // Numeric, as the game parses the open id as an int.
                lock (sRandom)
                {
                    mDeviceOpenId = sRandom.Next(100000000, int.MaxValue).ToString();
                }
            }
            int channelId;
            sChannelIds.TryGetValue(channel, out channelId);
            IMLoginResult result = new IMLoginResult();
            result.RetCode = (int)IMRetCode.RetCode_Success;
            result.ErrorMsg = string.Empty;
            result.Channel = channel;
            result.ChannelId = channelId;
            result.OpenId = mDeviceOpenId;
            result.Guid = mDeviceOpenId;
            result.GuidToken = System.Guid.NewGuid().ToString("N");
            result.GuidTokenExpire = (ulong)DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeSeconds();
            if (permissions != null)
            {
                result.ChannelPermissions = new List<string>(permissions);
            }
            return result;
        }
    }
}
