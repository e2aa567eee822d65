using Tencent.iMSDK;
using UnityEngine;

/// <summary>
/// The game's event reporting: named events and timed events go to the SDK's statistics.
/// </summary>
public static class TransScr
{
    /// <summary>
    /// The logged-in account's game id as text, as the report requests send it.
    /// </summary>
    public static string OpenId
    {
        get { return LoginInfo.Instance.GUID.ToString(); }
    }

    public static void ReportEvent(string eventName, bool isRealTime = false)
    {
        IMSingleton<IMStat>.Instance.ReportEvent(eventName, isRealTime);
    }

    /// <summary>
    /// Reports the event the first time only on this device.
    /// </summary>
    public static void ReportEventOnce(string eventName, bool isRealTime = false)
    {
        string key = "ReportOnce_" + eventName;
        if (PlayerPrefs.GetInt(key, 0) == 0)
        {
            PlayerPrefs.SetInt(key, 1);
            ReportEvent(eventName, isRealTime);
        }
    }

    /// <summary>
    /// Reports a failure event together with the SDK's error code and message.
    /// </summary>
    public static void ReportEventAndErrorMsg(string eventName, string errorCode, string errorMsg, bool isRealTime = false)
    {
        ssLogger.LogWarning(eventName + " [" + errorCode + "] " + errorMsg);
        ReportEvent(eventName, isRealTime);
        ReportEvent(eventName + "_" + errorCode, isRealTime);
    }

    public static void TrackEventBegin(string eventName, string extra = "")
    {
        IMSingleton<IMStat>.Instance.TrackEventBegin(TrackName(eventName, extra));
    }

    public static void TrackEventEnd(string eventName, string extra = "")
    {
        IMSingleton<IMStat>.Instance.TrackEventEnd(TrackName(eventName, extra));
    }

    static string TrackName(string eventName, string extra)
    {
        return string.IsNullOrEmpty(extra) ? eventName : eventName + "_" + extra;
    }
}
