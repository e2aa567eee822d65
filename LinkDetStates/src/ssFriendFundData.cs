/*
 * Sends two friend-fund requests to the server, an invite that produces an open-platform tip and a
 * request to take a friend's fund, and keeps fund status in static tables. Each Request method
 * builds a CSMsg, sends it with its matching Response callback and raises a loading overlay. The
 * callback removes the overlay first on every path. On success it updates the static state and
 * rebuilds whichever menus are open; on a rejected result it shows the server's tip text, and
 * transport failures go to the network's default handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
public class ssFriendFundData
{

    /// <summary>
    /// Keyed by friend UID; each value is a FundState cast to byte. The invite response writes
    /// NotTaken and the take response writes Taken, each for the UID the server echoes back.
    /// </summary>
    public static Dictionary<uint, byte/*是FundState枚举*/> m_FriendFundStatueList = new Dictionary<uint, byte>();
    public static Dictionary<uint/*friendId*/, uint/*累计金币数*/> m_FriendFundGoldNumList = new Dictionary<uint, uint>();
    //好友饷金的最大领取次数
    public static uint m_wMaxFriendFundNum = 0;
    //好友饷金的最低积分门槛
    public static uint m_dwMinFriendFundScore = 0;
    //今天剩余的领取次数
    public static ushort m_wRemainFriendFundNum = 0;


    /// <summary>
    /// Fills a send-open-plat-tips request, putting shareCarID into dwCarID and leaving dwWeaponID
    /// as BuildCSMsg produced it. The name is copied byte for byte up to the length of
    /// szFriendName, so a longer name is cut off and a shorter one leaves the rest of the field
    /// untouched. broadCast becomes 1 or 0.
    /// </summary>
    public static Protocol.CSMsg _BuildOpenPlatTips(Protocol.ENMOPENPLATTIPSTYPE type, uint friendId, byte[] friendName, byte friendLanguange, bool broadCast, uint shareCarID)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQUESTSENDOPENPLATTIPS);
        CSReqSendOpenPlatTipsPara para = msg.stMsgPara.stReqSendOpenPlatTipsPara;

        para.wID = (ushort)type;
        para.dwFriendUID = friendId;
        para.bIsBroadcast = (byte)(broadCast ? 1 : 0);
        if (friendName != null)
            Buffer.BlockCopy(friendName, 0, para.szFriendName, 0, Mathf.Min(friendName.Length, para.szFriendName.Length));
        para.bFriendLanguage = friendLanguange;

        para.dwCarID = shareCarID;
        return msg;
    }
    /// <summary>
    /// Same as _BuildOpenPlatTips except the shared ID goes into dwWeaponID and dwCarID keeps its
    /// built value.
    /// </summary>
    public static Protocol.CSMsg _BuildOpenPlatTips_ShareWeapon(Protocol.ENMOPENPLATTIPSTYPE type, uint friendId, byte[] friendName, byte friendLanguange, bool broadCast, uint shareWeaponID)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQUESTSENDOPENPLATTIPS);
        CSReqSendOpenPlatTipsPara para = msg.stMsgPara.stReqSendOpenPlatTipsPara;

        para.wID = (ushort)type;
        para.dwFriendUID = friendId;
        para.bIsBroadcast = (byte)(broadCast ? 1 : 0);
        if (friendName != null)
            Buffer.BlockCopy(friendName, 0, para.szFriendName, 0, Mathf.Min(friendName.Length, para.szFriendName.Length));
        para.bFriendLanguage = friendLanguange;

        para.dwWeaponID = shareWeaponID;
        return msg;
    }

    /// <summary>
    /// Reads name and language from the friend list entry for uid, so uid must be present there.
    /// Returns true whatever the server later answers; the outcome only reaches
    /// ResponseSendOpenPlatformTips_Fund.
    /// </summary>
    public static bool RequestInviteFriend(uint uid)
    {

        RequestSendOpenPlatformTips_Fund(
          ENMOPENPLATTIPSTYPE.ENMOPENPLATTIPSTYPE_FRD_INVITE_FUND,
          uid,
          ssFriendData.m_FriendList[uid].szName,
          ssFriendData.m_FriendList[uid].bLanguage,
          false
        );
        return true;
    }
    public static void RequestSendOpenPlatformTips_Fund(ENMOPENPLATTIPSTYPE type, uint friendId, byte[] friendName, byte friendLanguange, bool broadCast)
    {
        // A fund invite shares nothing, so the car ID is 0.
        Protocol.CSMsg msg = _BuildOpenPlatTips(type, friendId, friendName, friendLanguange, broadCast, 0);

        Network.Instance.SendCSMsg(ref msg, ResponseSendOpenPlatformTips_Fund);
        MenuLoading.Create(string.Empty);
    }
    static void ResponseSendOpenPlatformTips_Fund(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        // 0 means the message round trip worked; whether the server accepted the request is a
        // separate check on stResultInfo.
        if (result == 0)
        {
            CSResSendOpenPlatTipsPara sr = msg.stMsgPara.stResSendOpenPlatTipsPara;
            if (ssUtil.IsSuccessfulResponse(sr.stResultInfo))
            {
                ssFriendFundData.m_FriendFundStatueList[sr.dwFriendUID] = (byte)FundState.NotTaken;
                // The fund panel is rebuilt only when the social menu exists and that panel is
                // enabled.
                if (MenuComponent<MenuSocial>.HasInstance)
                {
                    if (MenuComponent<MenuSocial>.Instance.m_MenuFund.enabled == true)
                        MenuComponent<MenuSocial>.Instance.m_MenuFund.RebuildWidget();
                }
                
                MenuComponent<MenuFriend>.Refresh();
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(sr.stResultInfo));
            }

        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
    }
    /*要饷金*/
    public static bool RequestTakeFund(uint uid)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQUESTTAKEFRDFUND);
        CSReqFriendGetFundPara para = msg.stMsgPara.stReqFriendGetFundPara;
        para.dwFriendUID = uid;
        Network.Instance.SendCSMsg(ref msg, ResponseTakeFund);
        MenuLoading.Create(string.Empty);
        return true;
    }
    public static void ResponseTakeFund(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == 0)
        {

            CSResFriendGetFundPara sr = msg.stMsgPara.stResFriendGetFundPara;
            if (ssUtil.IsSuccessfulResponse(sr.stResultInfo))
            {
                ssFriendFundData.m_FriendFundStatueList[sr.dwFriendUID] = (byte)FundState.Taken;
                // The server sends the current gold total, so this overwrites the balance rather
                // than adding a reward.
                ssPlayerInfo.Gold = (int)sr.dwCurGold;
                // Guarded so the ushort counter stops at 0 instead of wrapping to 65535.
                if (ssFriendFundData.m_wRemainFriendFundNum > 0)
                    ssFriendFundData.m_wRemainFriendFundNum--;
                MenuComponent<MenuFriend>.Instance.CheckAndProc1stTakeFund();
                if (MenuComponent<MenuSocial>.HasInstance)
                {
                    if (MenuComponent<MenuSocial>.Instance.m_MenuFund.enabled == true)
                        MenuComponent<MenuSocial>.Instance.m_MenuFund.RebuildWidget();
                }
                MenuComponent<MenuFriendCenter>.Refresh();
                MenuComponent<MenuTopNav>.Refresh();
            }
            else
            {
                // For this error code no popup is shown; the friend list is fetched again instead.
                if (sr.stResultInfo.wID == (ushort)ss_ErrorID.FRIEND_AICAR)
                {//是AI车
                    ssFriendData.RequestGetFriendList();
                }
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(sr.stResultInfo));
                }
            }

        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
    }
}
