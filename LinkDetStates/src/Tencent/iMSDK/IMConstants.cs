/*
 * Holds fixed string lists of login channels, login types and pay channels. Each list is reached
 * through one static instance built by a private constructor. SwitchChannel steps through a list
 * cyclically for the sample menus.
 */
using System;
using System.Collections.Generic;

namespace Tencent.iMSDK
{
#region Channel 渠道、环境常量
public class Channels
{
    public List<string> channels = new List<string>();
    /// <summary>
    /// Advances the index before reading and wraps to 0 past the end; with ten entries, index 9
    /// moves to 0. An empty list logs a message and returns an empty string.
    /// </summary>
    public string SwitchChannel() {
        indexer++;
        if (indexer >= channels.Count)
            indexer = 0;
        if( channels.Count == 0) {
            UnityEngine.Debug.Log("channels is empty");
            return string.Empty;
        }
        return channels[indexer];
    }

    /// <summary>
    /// This counter is static, so every subclass shares it. Advancing NSNTypes also moves where
    /// NSNChannels continues, and the counter wraps against whichever list is being read.
    /// </summary>
    static int indexer = -1;
}
// 登录渠道
public class NSNChannels : Channels
{
	NSNChannels()
    {
        channels.Add("Facebook");
        channels.Add("Google");
        channels.Add("GooglePlay");
        channels.Add("WeChat");
        channels.Add("GameCenter");
        channels.Add("SQW");
        channels.Add("Link");
        channels.Add("Zalo");
        channels.Add("GM");
        channels.Add("Guest");
    }
	public static NSNChannels Instance = new NSNChannels();
}

// 登录type
public class NSNTypes : Channels
{
    NSNTypes()
    {
        channels.Add("SQW_FB");
        channels.Add("SQW_UI");
        channels.Add("SQW");
        channels.Add("GM_FB");
        channels.Add("GM_UI");
        channels.Add("GM");
    }
	public static NSNTypes Instance = new NSNTypes();
}

// 支付环境
public class PayChannels : Channels
{
    PayChannels() {
        channels.Add("Apple");
        channels.Add("MidasGoogle");
        channels.Add("MidasZalo");
        channels.Add("MidasBoku");
        channels.Add("MidasLink");
        channels.Add("SQW");
    }
    public static PayChannels Instance = new PayChannels();
}

public class LoginType : Channels
{
    LoginType() {
        channels.Add("SQW");
        channels.Add("SQW_FB");
        channels.Add("SQW_UI");
    }
    public static LoginType Instance = new LoginType();
}

#endregion
}
