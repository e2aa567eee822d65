/*
 * Holds friend relay settings and the current relay binding in static fields, filled from two
 * server exchanges. RequestGetFriendRelayInfo fetches the settings and on success shows the relay
 * menu. RequestBindFriend uses the stored gold cost and relay time to bind a friend, and its
 * response records the bound UID, the wait until the next bind and the player's DF mode info.
 * Until the settings response arrives the cost and time are 0, so a bind sent earlier checks a
 * cost of 0 and sends a relay time of 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;
public class ssFriendRelayInfo
{
    public static Dictionary<uint/*被绑定好友UID*/, uint/*绑定剩余时间*/> m_BindedFriendList = new Dictionary<uint, uint>();

    public static uint dwRelayBaseTime;
    public static ushort wRelayGoldConsume;
    public static byte bRelayVipTimeBuff;
    public static byte bRelaySpecialCarTimeBuff;
    public static ushort wRelayInterval;

    public static uint RelayTime
    {
        get { return dwRelayBaseTime;
            }
    }
    public static void RequestGetFriendRelayInfo()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQUESTGETFRIENDRELAYINFO);
        CSReqGetFriendRelayInfoPara para = msg.stMsgPara.stReqGetFriendRelayInfoPara;
        Network.Instance.SendCSMsg(ref msg, ResponseGetFriendRelayInfo);
    }
    public static void ResponseGetFriendRelayInfo(CSMsgResult result, CSMsg msg)
    {
        if (result == 0)
        {
            CSResGetFriendRelayInfoPara sr = msg.stMsgPara.stResGetFriendRelayInfoPara;
            if (ssUtil.IsSuccessfulResponse(sr.stResultInfo))
            {
                ssFriendRelayInfo.dwRelayBaseTime = sr.dwRelayBaseTime;
                ssFriendRelayInfo.wRelayGoldConsume = sr.wRelayGoldConsume;
                ssFriendRelayInfo.bRelayVipTimeBuff = sr.bRelayVipTimeBuff;
                ssFriendRelayInfo.bRelaySpecialCarTimeBuff = sr.bRelaySpecialCarTimeBuff;
                ssFriendRelayInfo.wRelayInterval = sr.wRelayInterval;
                // The relay menu is refreshed and shown only after the settings have been stored.
                MenuComponent<MenuRelay>.Instance.m_EnableRefresh = true;
                MenuComponent<MenuRelay>.Instance.Visable(true);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(sr.stResultInfo));
            }

        }
        else
        {
            string message = string.Empty;
            // Only these three result codes get a text; any other code shows the popup with an
            // empty message.
            switch (result)
            {
                case CSMsgResult.MsgTimeOut: message = Localization.instance.Get("MsgTimeOut"); break;
                case CSMsgResult.NetworkError: message = Localization.instance.Get("NetworkError"); break;
                case CSMsgResult.InternalError: message = Localization.instance.Get("InternalError"); break;
            }
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, message);
        }
    }
    //当前绑定的
    public static uint dwCurrentBindFriendUID;
    public static uint wTimeToNextBind;
    /// <summary>
    /// Sends the bind request only if the player can afford wRelayGoldConsume in gold; otherwise it
    /// returns without sending or showing anything. The cost is whatever the last settings response
    /// stored.
    /// </summary>
    public static void RequestBindFriend(uint UID)
    {
        //先检查手上的钱
        if (ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_GOLD, wRelayGoldConsume))
        {
            CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQUESTFRIENDRELAYBIND);
            CSReqFriendRelayBindPara para = msg.stMsgPara.stReqFriendRelayBindPara;
            para.dwFriendUID = UID;
            para.wMode = (ushort)ssPlayerInfo.m_RaceMode;
            // RelayTime is narrowed to ushort, so only its low 16 bits are sent.
            para.wRelayTime = (ushort)ssFriendRelayInfo.RelayTime;
            Network.Instance.SendCSMsg(ref msg, ResponseBindFriend);
            MenuLoading.Create(string.Empty);
        }
    }
    public static void ResponseBindFriend(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == 0)
        {
            CSResFriendRelayBindPara sr = msg.stMsgPara.stResFriendRelayBindPara;
            if (ssUtil.IsSuccessfulResponse(sr.stResultInfo))
            {
                ssFriendRelayInfo.dwCurrentBindFriendUID = sr.dwFriendUID;
                ssFriendRelayInfo.wTimeToNextBind = sr.dwTimeToNextBind;
                // The DF mode info is written only when the player instance exists: bHasDFCar 1
                // stores it, any other value clears it to null.
                if (ssPlayerInfo.Instance != null)
                {
                    if (sr.bHasDFCar == 1)
                        ssPlayerInfo.Instance.FriendRelayDFModePara = sr.stDFModeVisibleInfo;
                    else
                        ssPlayerInfo.Instance.FriendRelayDFModePara = null;
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(sr.stResultInfo));
            }

        }
        else
        {
            // Same mapping as in ResponseGetFriendRelayInfo; other codes give an empty message.
            string message = string.Empty;
            switch (result)
            {
                case CSMsgResult.MsgTimeOut: message = Localization.instance.Get("MsgTimeOut"); break;
                case CSMsgResult.NetworkError: message = Localization.instance.Get("NetworkError"); break;
                case CSMsgResult.InternalError: message = Localization.instance.Get("InternalError"); break;
            }
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, message);
        }
    }
}
