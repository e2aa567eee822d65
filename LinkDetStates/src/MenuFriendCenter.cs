/*
 * Builds the friend center panel. RebuildWidget destroys the previous rank items and creates one
 * ItemFriendRank per friend that has a known fund status, placing friends whose fund is being
 * bought first. When the sorted list has at most one entry, it instead shows a no-friends hint and
 * an invite button chosen by platform. It also fills the invitation award slots and, the first
 * time, starts a three-step tips tutorial whose steps chain through the callbacks Tip2 and Tip3.
 * The remaining public methods are UI callbacks that open other menus or send an invite link
 * dialog through the IMSDK login or friend channel picked from the last selected platform.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Protocol;
using Tencent.iMSDK;

public class MenuFriendCenter : MenuComponent<MenuFriendCenter>
{
    /// <summary>
    /// Rank items created by the last RebuildWidget; they are kept so the next rebuild can destroy
    /// them before creating new ones.
    /// </summary>
    public List<ItemFriendRank> items = new List<ItemFriendRank>();

    /// <summary>
    /// Invite button group; RebuildWidget selects one by index (0, 2, 3 or 4) per platform, or -1
    /// for none.
    /// </summary>
    public GameObjectGroup buttons;

    public GameObject noFriendsHint;
    public GameObject addWithID;
    public UIGrid grid;
    public UIDraggablePanel drag;
    /// <summary>
    /// Award slots are filled in order from the invitation info, and slots past the server's award
    /// count keep their previous state.
    /// </summary>
    public ItemFriendsInvitationAward[] awards;

    public override void RebuildWidget()
    {
        NGUITools.SetActive(this.addWithID, false);
        foreach (var temp in items)
        {
            // The item is detached before Destroy because Unity destroys the object only at the
            // end of the frame, and while still parented it would be counted by the grid Reset and
            // Reposition below.
            temp.transform.parent = null;
            Destroy(temp.gameObject);
        }
        items.Clear();
        grid.Reset();
        grid.Reposition();
        drag.ResetPosition();
        List<PlayerVisibleBaseInfoForFriendList> friendList = ssFriendData.m_SortedFriendList;

        int count = friendList.Count;
        // Zero or one entry is treated as no friends: no rank items are built, and the hint plus
        // an invite button are shown instead.
        if (count > 1)
        {
            GameObject prefab = Resources.Load<GameObject>("UI/Ieod/ItemFriendRank");

            // Two passes set the order: pass 0 adds friends whose fund status is
            // FRIEND_FUND_IN_BUYING, and pass 1 adds all the others, each pass keeping sorted
            // order. For sorted A (not buying), B (buying), C (buying), the grid shows B, C, A.
            for (int pass = 0; pass < 2; pass++)
            {
                for (int index = 0; index < ssFriendData.m_SortedFriendList.Count; index++)
                {
                    PlayerVisibleBaseInfoForFriendList info = ssFriendData.m_SortedFriendList[index];
                    uint uid = info.dwUID;
                    GameObject go = null;

                    // Friends with no entry in the fund status map get no item in either pass.
                    if (ssFriendFundData.m_FriendFundStatueList.ContainsKey(uid))
                    {
                        FRIEND_FUND_STATUS fundStatue = (FRIEND_FUND_STATUS)ssFriendFundData.m_FriendFundStatueList[uid];

                        if (pass == 0)
                        {
                            if (fundStatue == FRIEND_FUND_STATUS.FRIEND_FUND_IN_BUYING)
                            {
                                go = Instantiate(prefab) as GameObject;
                            }
                        }
                        else
                        {
                            if (fundStatue != FRIEND_FUND_STATUS.FRIEND_FUND_IN_BUYING)
                            {
                                go = Instantiate(prefab) as GameObject;
                            }
                        }

                        if (go != null)
                        {
                            ItemFriendRank item = go.GetComponent<ItemFriendRank>();

                            if (item != null)
                            {
                                go.transform.parent = this.grid.transform;
                                go.transform.localPosition = Vector3.zero;
                                go.transform.localScale = Vector3.one;

                                // index is the position in the sorted friend list, not the display
                                // position; in the example above, B, C and A receive 1, 2 and 0.
                                item.Init(info, index);
                                items.Add(item);
                            }
                            else
                            {
                                // A prefab instance without ItemFriendRank would otherwise be left
                                // as an orphan, so it is removed at once instead of being
                                // parented.
                                DestroyImmediate(go);
                            }
                        }
                    }
                }
            }
            // Grid layout and scroll position are recomputed only after all items exist, and then
            // the panel is clamped to its content.
            this.grid.Reset();
            this.grid.Reposition();
            this.drag.ResetPosition();
            this.drag.RestrictWithinBounds(true);
        }

        NGUITools.SetActive(this.noFriendsHint, count <= 1);

        if (count <= 1)
        {
            // 显示对应平台的邀请按钮
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
            {
                buttons.SetCurrent(4);
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                buttons.SetCurrent(2);
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                buttons.SetCurrent(0);
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
            {
                buttons.SetCurrent(3);
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO 
                && ssGame.ZaloLoginChannel == ssUtil.ZaloChannelFBLogin)
            {
                buttons.SetCurrent(0);
            }
            else
            {
                buttons.SetCurrent(-1);
            }
        }

        CSResFriendGetInvitationInfoPara pInfo = ssPlayerInfo.Instance.m_stFriendInvitationInfo;
        if (pInfo != null)
        {
            // The loop is bounded by both arrays, so a shorter award list from the server leaves
            // the remaining slots untouched and a longer one is cut off.
            for (int i = 0; i < awards.Length && i < pInfo.astFriendInvitationAwardInfo.Length; i++)
            {
                awards[i].SetAward(pInfo.astFriendInvitationAwardInfo[i]);
            }
        }

        int userTutorFlag = ssUtil.GetUITutorFlag(UserTutorialView.UITutor.FRIEND);
        // The tutorial starts only when no other UI tutorial is running, the global tutorial flag
        // is nonzero, and this menu's own flag is still clear.
        if (UserTutorialView.currentUITutor == UserTutorialView.UITutor.NONE
            && 0 != ssPlayerInfo.UITutorialFlag
            && 0 == userTutorFlag)
        {
            UserTutorialView.currentUITutor = UserTutorialView.UITutor.FRIEND;
            // This is the first tip; its completion callback Tip2 shows the second tip, whose
            // callback Tip3 shows the third.
            UserTutorialView tutoView = UserTutorialView.initUITutorial("ViewGarage", "MenuFriendCenter(Clone)/Rewards", UserTutorialView.TutoType.TIPS, null, null, Tip2);
            tutoView.setBlackCurtain(null);
            tutoView.setTipFrame(-64, -162, Localization.instance.Get("UITutorial_FriendCenterTips1"), (int)UserTutorialView.TipArrow.UP, -65);
            // The menu's flag is set before the tips finish, then reported to the server and
            // cached in PlayerPrefs under a key built from the IMSDK open id, so a later rebuild
            // finds it set and does not restart the tutorial.
            ssPlayerInfo.UITutorialFlag = ssUtil.SetUITutorFlag(UserTutorialView.currentUITutor);
            CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_REPORT_GUIDE_STATUS11);
            msg.stMsgPara.stCSReqReportGuideStatusOfUIPara.ullGuideStatusOfUI = ssPlayerInfo.UITutorialFlag;
            Network.Instance.SendCSMsg(ref msg, UpdateServRes, null);
            PlayerPrefs.SetInt("UITutorial" + LoginInfo.Instance.GetAuthRet().imsdk_open_id, (int)ssPlayerInfo.UITutorialFlag);
        }
    }

    /// <summary>
    /// Server reply to the tutorial status report; only the result code is logged.
    /// </summary>
    private void UpdateServRes(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log((int)result);
    }

    private void Tip2()
    {
        UserTutorialView tutoView = UserTutorialView.initUITutorial("ViewGarage", "MenuFriendCenter(Clone)/Invite/Background", UserTutorialView.TutoType.TIPS, null, null, Tip3);
        tutoView.setBlackCurtain(null);
        tutoView.setTipFrame(99, -61, Localization.instance.Get("UITutorial_FriendCenterTips2"), (int)UserTutorialView.TipArrow.NONE, -65);
    }

    private void Tip3()
    {
        // The last tip has no completion callback, so the chain stops here.
        UserTutorialView tutoView = UserTutorialView.initUITutorial("ViewGarage", "MenuFriendCenter(Clone)/friendBackground", UserTutorialView.TutoType.TIPS, null, null, null);
        tutoView.setBlackCurtain(null);
        tutoView.setTipFrame(-101, 55, Localization.instance.Get("UITutorial_FriendCenterTips3"), (int)UserTutorialView.TipArrow.NONE, -65);
        // Clearing currentUITutor ends the chain, so the NONE check in RebuildWidget no longer
        // blocks a UI tutorial from starting.
        UserTutorialView.currentUITutor = UserTutorialView.UITutor.NONE;
    }

    // Callbacks

    public void OnAddByOpenID()
    {
        MenuAddFriendWithID.Create();
    }

    /// <summary>
    /// Opens the recommendation popup; MenuFriendRecommendation.Create closes any existing one
    /// first.
    /// </summary>
    public void OnInvite()
    {
        MenuFriendRecommendation.Create();
    }

    /// <summary>
    /// A guest is bound to Lanmeza if Lanmeza is installed, otherwise the store page is opened. For a
    /// logged-in account an invite link dialog is sent; platforms other than Facebook,
    /// Facebook-via-Zalo and WeChat invite on whatever channel IMFriend was last set to.
    /// </summary>
    public void Login()
    {
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
        {
            IMSingleton<IMLogin>.Instance.SetChannel("Guest");
            if (WGPlatform.Instance.WGIsPlatformInstalled(WGPlatform.ePlat.LANMEZA))
                IMSingleton<IMLogin>.Instance.Bind("Lanmeza", MenuSetting.ConnectSucc);
            else
            {
                WGPlatform.Instance.OpenLanmezaPageinStore();
                return;
            }
        }
        else
        {
            IMFriendContent content = new IMFriendContent();
            IMLog.setLevel(IMLog.Level.Log);

            content.Type = IMFriendContent.MessageType.LINK_DIALOG;
            content.Title = Localization.instance.Get("InviteFriendTitle");
            content.Content = Localization.instance.Get("InviteFriendContent");
            content.Link = "http://invite.example";
            content.ThumbImage = "http://images.example/img/1010/car201510211022.png";

            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK
                || (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO && ssGame.ZaloLoginChannel == ssUtil.ZaloChannelFBLogin))
            {
                IMSingleton<IMFriend>.Instance.SetChannel("Facebook");
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                IMSingleton<IMFriend>.Instance.SetChannel("WeChat");
            }
            IMSingleton<IMFriend>.Instance.Invite(content);
        }
    }

    /// <summary>
    /// Follows the same flow as Login, except that a guest reports a FriendCenterFBBind event and
    /// is bound to Facebook with no install check.
    /// </summary>
    public void OnInviteFacebookFriend()
    {
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
        {
            TransScr.ReportEvent("FriendCenterFBBind");

            IMSingleton<IMLogin>.Instance.SetChannel("Guest");
            IMSingleton<IMLogin>.Instance.Bind("Facebook", MenuSetting.ConnectSucc);
        }
        else
        {
            IMFriendContent content = new IMFriendContent();
            IMLog.setLevel(IMLog.Level.Log);

            content.Type = IMFriendContent.MessageType.LINK_DIALOG;
            content.Title = Localization.instance.Get("InviteFriendTitle");
            content.Content = Localization.instance.Get("InviteFriendContent");
            content.Link = "http://invite.example";
            content.ThumbImage = "http://images.example/img/1010/car201510211022.png";

            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK
                || (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO && ssGame.ZaloLoginChannel == ssUtil.ZaloChannelFBLogin))
            {
                IMSingleton<IMFriend>.Instance.SetChannel("Facebook");
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                IMSingleton<IMFriend>.Instance.SetChannel("WeChat");
            }
            IMSingleton<IMFriend>.Instance.Invite(content);
        }
    }

    /// <summary>
    /// Leaves the friend center by switching the garage view to its invite-friend state.
    /// </summary>
    public void OnInviteLanmezaFriend()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.INVITE_FRIEND);
    }
}
