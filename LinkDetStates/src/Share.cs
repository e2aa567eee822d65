/*
 * Lets the player share a car, a weapon or a score to social platforms and tells the game server
 * about those shares. Car and weapon shares go straight to the server: a request is built and sent
 * with a response callback, and a loading overlay stays up until that callback releases it and
 * passes the outcome to the open share menu. SNS shares go through the iMSDK WeChat calls or the
 * Facebook link call. Before calling, they store the share type and broadcast flag in two static
 * fields. When the SDK result arrives through OnShareRes or OnFriendShareRes, OnShareNotify reads
 * those fields to send the matching server notice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Share
{
    /// <summary>
    /// Share type of the latest SNS share. ShareToTimeline, ShareToFriend and SNSShareInfo set it
    /// before calling the SDK, and OnShareNotify reads it when the SDK answers, so a second share
    /// started before the first answer overwrites it.
    /// </summary>
    private static Protocol.ENMOPENPLATTIPSTYPE mLastOpenPlatTipsType;
    /// <summary>
    /// Broadcast flag paired with mLastOpenPlatTipsType and replayed by OnShareNotify. It is true
    /// for timeline shares and false for friend or session shares.
    /// </summary>
    private static bool mIsBoradCast;

    /// <summary>
    /// Returns true only when the car ID is not in the player's list of shown-off cars. Only the
    /// first wCarNum entries are scanned, so a count of 0 always gives true. Example: CarID {5, 9}
    /// with wCarNum 2 and thisCarID 9 gives false.
    /// </summary>
    public static bool IsCarCanShare(uint thisCarID)
    {
        bool bHasShared = false;
        Protocol.ShowOffCarIDArray stShowOffCarIDArray = ssPlayerInfo.m_SelfPlayerBaseInfo.stShowOffCarIDArray;
        for (int i = 0; i < stShowOffCarIDArray.wCarNum; ++i)
        {
            if (thisCarID == stShowOffCarIDArray.CarID[i])
            {
                bHasShared = true;
            }
        }
        return !bHasShared;
    }

	/// <summary>
	/// Sends a car share to the server with the fixed car share type. bSendToGoup becomes the
	/// broadcast flag of the request.
	/// </summary>
	public static void RequestSeverShare(uint shareCarID ,  bool bSendToGoup )
    {
        RequestSendOpenPlatformTips_ShareCar(Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_SHARE,
            bSendToGoup, shareCarID);
    }

    public static void RequestSendOpenPlatformTips_ShareCar(Protocol.ENMOPENPLATTIPSTYPE type, bool broadCast, uint shareCarID)
    {
        // Friend fields are passed as 0 and null because this request concerns only the shared
        // car.
        Protocol.CSMsg cs_msg = ssFriendFundData._BuildOpenPlatTips(
            type, 0, null, 0, broadCast, shareCarID);
        Network.Instance.SendCSMsg(ref cs_msg, ResponseSendOpenPlatformTips_ShareCar);
        // The overlay is opened after the send, and ResponseSendOpenPlatformTips_ShareCar closes
        // it.
        MenuLoading.Create(string.Empty);
    }

    static void ResponseSendOpenPlatformTips_ShareCar(CSMsgResult result, Protocol.CSMsg msg)
    {
        // Released first so the overlay is closed on every path, including network failure.
        MenuLoading.ReleaseObject();
        bool bSuccess = false;
        if (result == CSMsgResult.Success)
        {
            Protocol.CSResSendOpenPlatTipsPara p = msg.stMsgPara.stResSendOpenPlatTipsPara;
            if (ssUtil.IsSuccessfulResponse(p.stResultInfo))
            {
                bSuccess = true;
            }
            else
            {
                    // A server-side refusal shows its tips text in a popup. The menu is still told
                    // the result below, with bSuccess false.
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(p.stResultInfo));
            }
        }
        else
        {
                Network.Instance.DefaultErrorHandler();
        }

        // The car to report on is read from the garage's current selection, not from the response.
        // This means the garage index must still point at the shared car when the answer arrives.
        List<uint> listHave = Garage.Instance.m_TotalCarsList;
        uint carid = listHave[Garage.Instance.m_CurrentIndex];
        // T cars and other cars use different share menus, and only a menu that currently exists
        // is told the result.
        bool isTCarID = ssUtil.IsTCar(carid);
        if(isTCarID)
        {
			if(MenuShareTCar.HasInstance)
			{
				MenuShareTCar.Instance.OnResponseSeverShare(bSuccess);
			}
        }
        else
        {
			if(MenuShareCar.HasInstance)
			{
				MenuShareCar.Instance.OnResponseSeverShare(bSuccess);
			}
        }
    }

    /// <summary>
    /// Same check as IsCarCanShare, applied to the shown-off weapon list. It returns true when
    /// thisWeaponID is absent from the first wWeaponNum entries.
    /// </summary>
    public static bool IsWeaponCanShare(uint thisWeaponID)
    {
        bool bHasShared = false;
        Protocol.ShowOffWeaponIDArray stShowOffWeaponIDArray = ssPlayerInfo.m_SelfPlayerBaseInfo.stShowOffWeaponIDArray;
        for (int i = 0; i < stShowOffWeaponIDArray.wWeaponNum; ++i)
        {
            if (thisWeaponID == stShowOffWeaponIDArray.WeaponID[i])
            {
                bHasShared = true;
            }
        }
        return !bHasShared;
    }

    /// <summary>
    /// Weapon counterpart of RequestSeverShare, using the weapon share type.
    /// </summary>
    public static void RequestServerWeaponShare(uint shareWeaponID, bool bSendToGroup)
    {
        RequestSendOpenPlatformTips_ShareWeapon(Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_SHARE_WEAPON,
            bSendToGroup, shareWeaponID);
    }

    public static void RequestSendOpenPlatformTips_ShareWeapon(Protocol.ENMOPENPLATTIPSTYPE type, bool broadCast, uint shareWeaponID)
    {
        Protocol.CSMsg cs_msg = ssFriendFundData._BuildOpenPlatTips_ShareWeapon(
            type, 0, null, 0, broadCast, shareWeaponID);
        // The overlay shown after sending is released by ResponseSendOpenPlatformTips_ShareWeapon.
        Network.Instance.SendCSMsg(ref cs_msg, ResponseSendOpenPlatformTips_ShareWeapon);
        MenuLoading.Create(string.Empty);
    }

    static void ResponseSendOpenPlatformTips_ShareWeapon(CSMsgResult result, Protocol.CSMsg msg)
    {
        // Same flow as the car response, except that the result always goes to MenuShareWeapon, if
        // it exists, and no garage lookup is made.
        MenuLoading.ReleaseObject();
        bool bSuccess = false;

        if (result == CSMsgResult.Success)
        {
            Protocol.CSResSendOpenPlatTipsPara p = msg.stMsgPara.stResSendOpenPlatTipsPara;
            if (ssUtil.IsSuccessfulResponse(p.stResultInfo))
            {
                bSuccess = true;
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(p.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }

        if (MenuShareWeapon.HasInstance)
        {
            MenuComponent<MenuShareWeapon>.Instance.OnResponseSeverShare(bSuccess);
        }
    }
    /// <summary>
    /// Reached from both SDK result callbacks. The success event is reported and shareflag is
    /// cleared whatever the result code is. Only code 0 sends a server notice, built from the type
    /// and broadcast flag stored by the share call, with no friend data and car ID 0.
    /// </summary>
    static void OnShareNotify(int result)
    {
        TransScr.ReportEvent("share_friend_success");
        WGPlatform.Instance.shareflag = false;
        if (result == 0)
        {
           RequestSendOpenPlatformTips(mLastOpenPlatTipsType, 0, null, 0, mIsBoradCast, 0);
        }
    }

    /// <summary>
    /// Builds and sends a generic open-platform tips request. The type enum is narrowed to ushort
    /// for wID, and the broadcast flag is stored as byte 1 or 0. Unlike the car and weapon
    /// requests, no loading overlay is shown.
    /// </summary>
    public static void RequestSendOpenPlatformTips(Protocol.ENMOPENPLATTIPSTYPE type, uint friendId,  byte[] friendName, byte friendLanguange, bool broadCast ,uint iShareCarID = 0)
	{
		Protocol.CSMsg cs_msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSMSG_ID_REQ_SEND_OPEN_PLAT_TIPS);
		Protocol.CSReqSendOpenPlatTipsPara cs_friend_attr_apply_response_Para = cs_msg.stMsgPara.stReqSendOpenPlatTipsPara;
		cs_friend_attr_apply_response_Para.wID = (ushort)type;
        cs_friend_attr_apply_response_Para.dwFriendUID = friendId;
        cs_friend_attr_apply_response_Para.bIsBroadcast = (byte)(broadCast?1:0);
		// A null name leaves szFriendName as BuildCSMsg created it. A longer name is truncated to
		// the field size: a 40-byte name into a 32-byte field copies only 32 bytes.
		if(friendName != null)
		{
			Buffer.BlockCopy(friendName, 0, cs_friend_attr_apply_response_Para.szFriendName, 0, 
			                 Mathf.Min(friendName.Length, cs_friend_attr_apply_response_Para.szFriendName.Length));

		}
		cs_friend_attr_apply_response_Para.bFriendLanguage = friendLanguange;
        cs_friend_attr_apply_response_Para.dwCarID = iShareCarID;

		Network.Instance.SendCSMsg(ref cs_msg, ResponseSendOpenPlatformTips);
	}

	/// <summary>
	/// Only transport failure is handled here, through the default error handler. A server result
	/// code is read but produces no visible effect either way.
	/// </summary>
	static void ResponseSendOpenPlatformTips(CSMsgResult result, Protocol.CSMsg msg)
	{
		if (result == CSMsgResult.Success)
		{
			Protocol.CSResSendOpenPlatTipsPara p = msg.stMsgPara.stResSendOpenPlatTipsPara;
			if (ssUtil.IsSuccessfulResponse(p.stResultInfo))
			{
                
			}
		}
		else
		{
				Network.Instance.DefaultErrorHandler();
		}
	}

    /// <summary>
    /// Runs three gates in order and stops at the first that fails, showing a popup and returning
    /// false. The gates check that SNS sharing is enabled, that the selected platform app is
    /// installed, and that a share config exists for the type.
    /// </summary>
    static bool CheckShare(Protocol.ENMOPENPLATTIPSTYPE type)
    {
        if (ssGame.bCanShareSNS == false)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, null, Localization.instance.Get("CanNotShareSNS"));
            return false;
        }

        if (!WGPlatform.Instance.WGIsPlatformInstalled(WGPlatform.LastSelectedPlat))
        {
			// When the iOS verify close tag is set, the "_IosVerify" suffix selects an alternate
			// text for the not-installed message.
			bool IosVersion = ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_IOSVERIFY);
			string extStr = IosVersion?"_IosVerify":string.Empty;
            // Any platform other than QQ gets the WeChat not-installed text.
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.QQPLATID)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("eFlag_QQ_NotInstall"+extStr));
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("eFlag_WX_NotInstall"+extStr));
            }

            return false;
        }

        uint ushare_type = (uint)type;
        SSRes.ShareDataConfig config = ssPlayerProfile.Instance.GetShareDataConfig(ushare_type);
        if (config == null)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, "Get share config error! Type " + type);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Records the type and sets broadcast to true before calling the SDK, so that OnShareNotify
    /// can replay them. The title parameter is not used. On WeChat nothing is shared without a
    /// thumbnail.
    /// </summary>
    public static void ShareToTimeline(Protocol.ENMOPENPLATTIPSTYPE type, string title, string content, string thumbFile = null)
    {
        uint ushare_type = (uint)type;
        mLastOpenPlatTipsType = type;
        mIsBoradCast = true;
        SSRes.ShareDataConfig config = ssPlayerProfile.Instance.GetShareDataConfig(ushare_type);
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
        {
            if (thumbFile != null)
            {
                Tencent.iMSDK.IMShareContent msg = new Tencent.iMSDK.IMShareContent();
                Tencent.iMSDK.IMShare.Instance.Initialize("WeChat");
                msg.Type = Tencent.iMSDK.IMShareContent.ShareType.IMAGE_DIALOG;
                // The content argument becomes the WeChat title, while the body is the localized
                // "ClickToJump" text.
                msg.Title = content;
                msg.Content =Localization.instance.Get("ClickToJump");
                msg.Link= "http://share.example";
                msg.ImagePath = thumbFile;
                Tencent.iMSDK.IMShare.Instance.Share(msg, OnShareRes);
            }

        }
        else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
        {
            // On Facebook, only the four listed types produce a share, each with its own localized
            // message. Any other type, or a null thumbnail, sends nothing, and no callback fires.
            if (thumbFile != null)
            {
                string myMessage;
                if (type == Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_SHARE)
                {
                    myMessage = Localization.instance.Get("GetNewCar");
                    WGPlatform.Instance.WGFBShareLink(thumbFile, myMessage, OnShareRes);
                }
                else if (type == Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_SHARE_WEAPON)
                {
                    myMessage = Localization.instance.Get("GetNewWeapon");
                    WGPlatform.Instance.WGFBShareLink(thumbFile, myMessage, OnShareRes);
                }
                else if (type == Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_HIGH_SCORE)
                {
                    myMessage = Localization.instance.Get("GetWeekHighScore");
                    WGPlatform.Instance.WGFBShareLink(thumbFile, myMessage, OnShareRes);
                }
                else if (type == Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_BEYOND_HIGH_SCORE)
                {
                    myMessage = Localization.instance.Get("GetHighScore");
                    WGPlatform.Instance.WGFBShareLink(thumbFile, myMessage, OnShareRes);
                }
            }
        }
    }

    /// <summary>
    /// Friend-directed variant of ShareToTimeline. It sets broadcast to false and acts only on
    /// WeChat, sending an invite through IMFriend instead of IMShare.
    /// </summary>
    public static void ShareToFriend(Protocol.ENMOPENPLATTIPSTYPE type, string title, string content, string thumbFile = null)
    {
        uint ushare_type = (uint)type;
        mLastOpenPlatTipsType = type;
        mIsBoradCast = false;
        SSRes.ShareDataConfig config = ssPlayerProfile.Instance.GetShareDataConfig(ushare_type);
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
        {
            // The friend type flag is decoded from the config's UTF-8 bytes, so config must be
            // non-null on the WeChat path.
            string flag = StringUtility.UTF8BytesToString(ref config.szFriendTypeFlag);
            if (thumbFile != null)
            {
                Tencent.iMSDK.IMFriendContent msg = new Tencent.iMSDK.IMFriendContent();
                Tencent.iMSDK.IMFriend.Instance.Initialize("WeChat");
                msg.Type = Tencent.iMSDK.IMShareContent.ShareType.IMAGE_DIALOG;
                msg.Title = content;
                msg.Content = Localization.instance.Get("ClickToJump");
                msg.Link = "http://share.example";
                msg.ImagePath = thumbFile;
                Tencent.iMSDK.IMFriend.Instance.Invite(msg, OnFriendShareRes);
            }
            else
            {
                // Without a thumbnail, a plain text invite with fixed title and content is sent
                // instead of an image dialog.
                Tencent.iMSDK.IMFriendContent msg = new Tencent.iMSDK.IMFriendContent();
                Tencent.iMSDK.IMFriend.Instance.Initialize("WeChat");
                msg.Type = Tencent.iMSDK.IMShareContent.ShareType.TEXT;
                msg.Title = "share title";
                msg.Content = "share wx content";
                Tencent.iMSDK.IMFriend.Instance.Invite(msg, OnFriendShareRes);
            }
        }
    }

    /// <summary>
    /// The broadcast flag stored for OnShareNotify is the inverse of toSession. Only the car and
    /// weapon share types get a message, and every other type shares with an empty title.
    /// </summary>
    public static void SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE type, bool toSession, bool screenShot, string thumbFile = null, uint iShareCarID=0)
    {
        uint ushare_type = (uint)type;
        SSRes.ShareDataConfig config = ssPlayerProfile.Instance.GetShareDataConfig(ushare_type);
        mIsBoradCast = !toSession;
        mLastOpenPlatTipsType = type;
        string myMessage = string.Empty;
        if (type == Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_SHARE)
        {
            myMessage = Localization.instance.Get("GetNewCar");
        }
        else if (type == Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_SHARE_WEAPON)
        {
            myMessage = Localization.instance.Get("GetNewWeapon");
        }
       

        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
        {
            // A session share goes to a friend through IMFriend and reports through
            // OnFriendShareRes. Otherwise the share goes through IMShare and reports through
            // OnShareRes.
            if (toSession)
            {
                Tencent.iMSDK.IMFriendContent msg = new Tencent.iMSDK.IMFriendContent();
                Tencent.iMSDK.IMFriend.Instance.Initialize("WeChat");
                msg.Type = Tencent.iMSDK.IMShareContent.ShareType.IMAGE_DIALOG;
                msg.Title = myMessage;
                msg.Content = Localization.instance.Get("ClickToJump");
                msg.Link = "http://share.example";
                msg.ImagePath = thumbFile;
                Tencent.iMSDK.IMFriend.Instance.Invite(msg, OnFriendShareRes);
            }
            else
            {
                Tencent.iMSDK.IMShareContent msg = new Tencent.iMSDK.IMShareContent();
                Tencent.iMSDK.IMShare.Instance.Initialize("WeChat");
                msg.Type = Tencent.iMSDK.IMShareContent.ShareType.IMAGE_DIALOG;
                msg.Title = myMessage;
                msg.Content = Localization.instance.Get("ClickToJump");
                msg.Link = "http://share.example";
                msg.ImagePath = thumbFile;
            
                Tencent.iMSDK.IMShare.Instance.Share(msg, OnShareRes);
            }
        }
        else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK
            || (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO && ssGame.ZaloLoginChannel == ssUtil.ZaloChannelFBLogin))
        {
            WGPlatform.Instance.WGFBShareLink(thumbFile, myMessage, OnShareRes);
        }
    }

    /// <summary>
    /// Logs the SDK code and message, then passes the code on. A code of 0 makes OnShareNotify
    /// notify the server.
    /// </summary>
    public static void OnShareRes(Tencent.iMSDK.IMResult result)
    {
        ssLogger.Log("sharelink:code" + result.RetCode + "msg " + result.ErrorMsg);
        OnShareNotify(result.RetCode);
    }

    /// <summary>
    /// Same as OnShareRes, but for the friend-invite result type.
    /// </summary>
    public static void OnFriendShareRes(Tencent.iMSDK.IMFriendResult result)
    {
        ssLogger.Log("sharelink:code" + result.RetCode + "msg " + result.ErrorMsg);
        OnShareNotify(result.RetCode);
    }
}
