/*
 * Social panel that shows a friend-invite button on two login platforms, sends an invite through
 * the platform friend SDK and shows the result. It also counts friends whose fund status is read.
 * RebuildWidget also rebuilds the fund sub-panel held in m_MenuFund.
 */
using Tencent.iMSDK;
using UnityEngine;

public class MenuSocial : MenuComponent<MenuSocial> {

    public FriendFundProc m_MenuFund;


    public GameObject m_ButtonInviteFriend;

    public override void RebuildWidget()
    {
        // The button shows only on those two platforms, and only while a client tag has not closed
        // the invite-friend panel.
        bool show = (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK || WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
                && ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMPANELTYPE_INVITEFRIEND) == false;
        NGUITools.SetActive(m_ButtonInviteFriend, show);

        m_MenuFund.RebuildWidget();
    }

    public void InviteFriend()
    {
        IMFriendContent content = new IMFriendContent();
        Tencent.iMSDK.IMLog.setLevel(Tencent.iMSDK.IMLog.Level.Log);
        content.Type = IMFriendContent.MessageType.LINK_DIALOG;
        content.Title = Localization.instance.Get("InviteFriendTitle");
        content.Content = Localization.instance.Get("InviteFriendContent");
        content.Link = "http://www.racinggame.example";
        content.ThumbImage = "http://static.racinggame.example/img/1010/car201510211022.png";

        // The channel follows the last login platform; on any other platform the invite is sent
        // with no channel set.
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
        {
            IMSingleton<IMFriend>.Instance.SetChannel("Facebook");
        }
        else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
        {
            IMSingleton<IMFriend>.Instance.SetChannel("WeChat");
        }

        IMSingleton<IMFriend>.Instance.Invite(content, InviteSucc);
    }

    public void InviteSucc(IMFriendResult res)
    {
        // Return code 1 counts as success, giving a 3-second tip and an analytics event; any other
        // code shows the SDK message with the code in brackets.
        if (res.RetCode == 1)
        {
            MenuTip.ShowTip(Localization.instance.Get("InviteSuccess"), UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black, false, 3f);
            TransScr.ReportEvent("invite_friend_success", true);
        }
        else
        {
            MenuTip.ShowTip(res.ErrorMsg + "[" + res.RetCode + "]", UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black, false, 3f);
        }
    }

    public void OnCollectAll()
    {
    }

    /// <summary>
    /// Counts friends whose entry in the fund status map equals FRIENDFUND_READ. Friends with no
    /// entry are skipped, and a null friend list gives 0 with a warning.
    /// </summary>
    public static int CaculateFriendFundNum()
    {
        int count = 0;
        if (ssFriendData.m_FriendList != null)
        {
            foreach (var friend in ssFriendData.m_FriendList.Values)
            {
                if (ssFriendFundData.m_FriendFundStatueList.ContainsKey(friend.dwUID))
                {
                    var status = ssFriendFundData.m_FriendFundStatueList[friend.dwUID];
                    if (status == (byte)Protocol.EM_FRIENDFUNDSTATUS.FRIENDFUND_READ)
                    {
                        count += 1;
                    }
                }
            }
        }
        else
        {
            ssLogger.LogWarning(" ssFriendData.m_FriendList ");
        }

        return count;
    }
}
