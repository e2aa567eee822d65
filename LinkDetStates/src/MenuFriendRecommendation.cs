/*
 * Shows one recommended-friends popup at a time, tracked in the static current. Create closes any
 * previous popup, instantiates the prefab under the UI camera, picks the invite button by platform
 * name and starts LoadList, which waits until the end of the frame and then asks ssFriendData for
 * recommendations. Refresh, reached directly or through RefreshList, turns each recommendation
 * with status 0 into an ItemRecommended in the grid and shows the hint when the grid has no
 * children. ReleaseObject destroys the popup and clears current, and the callbacks either close
 * the popup or send an invite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;
using Tencent.iMSDK;

public class MenuFriendRecommendation : MonoBehaviour
{
    // Static

    const int PageSize = 20;


    /// <summary>
    /// Item prefab, loaded on first use by Refresh and reused for every later item across popups.
    /// </summary>
    static GameObject template;

    // Properties

    static MenuFriendRecommendation current = null;
    public static MenuFriendRecommendation Instance
    {
        get { return current; }
    }

    /// <summary>
    /// True only while a popup exists and its GameObject is active.
    /// </summary>
    public static bool IsShow
    {
        get
        {
            return current != null && NGUITools.GetActive(current.gameObject);
        }
    }

    // Instance

    public GameObject hint;
    public UIGrid grid;
    public UIDraggablePanel drag;
    public GameObjectGroup inviteFriend;

    public static MenuFriendRecommendation Create()
    {
        ReleaseObject();
        GameObject go = Instantiate(Resources.Load("UI/Ieod/MenuFriendRecommendation")) as GameObject;
        // The popup is parented under the UI camera at a fixed offset; if the camera object is
        // null, it keeps the prefab's own transform.
        GameObject relative = ssGame.UICamera.gameObject;
        if (relative != null)
        {
            go.transform.parent = relative.transform;
            go.transform.localPosition = new Vector3(0, 0, -18);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }
        MenuFriendRecommendation menu = go.GetComponent<MenuFriendRecommendation>();
        // current is set before LoadList runs, so RefreshList can reach this popup.
        current = menu;

        // 显示对应平台的邀请按钮
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
        {
            menu.inviteFriend.SetCurrent("InviteWX");
        }
        else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
        {
            menu.inviteFriend.SetCurrent("InviteFB");
        }
        else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
        {
            menu.inviteFriend.SetCurrent("InviteLanmeza");
        }
        else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO 
            && ssGame.ZaloLoginChannel == ssUtil.ZaloChannelFBLogin)
        {
            menu.inviteFriend.SetCurrent("InviteFB");
        }
        else
        {
            // Platforms without a named button, including guests, show no invite button.
            menu.inviteFriend.SetCurrent(-1);
        }

        current.LoadList();
        return menu;
    }

    public void LoadList()
    {
        StartCoroutine(loadList());
    }

    IEnumerator loadList()
    {
        // Waiting for the end of the frame lets the new popup finish its first frame before the
        // recommendation request is made.
        yield return new WaitForEndOfFrame();
        ssFriendData.GetFriendRecommendation();
        yield return null;
    }

    // Static method

    public static void RefreshList()
    {
        if (current != null)
        {
            current.Refresh();
        }
        else
        {
            ReleaseObject();
        }
    }

    // Feature

    public void Refresh()
    {
        List<RecommendFriendInfo> recommendFriends = ssFriendData.m_RecommendedFriends;
        for (int i = 0; i < recommendFriends.Count; ++i)
        {
            RecommendFriendInfo info = recommendFriends[i];
            // Only entries with bStatus 0 get an item; any other status is skipped.
            if (info.bStatus != 0)
                continue;

            if (template == null)
            {
                template = Resources.Load("UI/Ieod/ItemRecommend") as GameObject;
            }

            GameObject go = Instantiate(template) as GameObject;
            if (go == null)
                continue;

            ItemRecommended itemFriend = go.GetComponent<ItemRecommended>();
            if (itemFriend == null)
            {
                Destroy(go);
                continue;
            }

            go.transform.parent = grid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            itemFriend.Init(info);

        }

        grid.Reposition();
        drag.ResetPosition();
        // The hint appears only when the grid has no child at all.
        NGUITools.SetActive(current.hint, grid.transform.childCount == 0);

    }

    /// <summary>
    /// delay is in seconds, and current is cleared at once, so Instance and IsShow report no popup
    /// even while a delayed destroy is pending.
    /// </summary>
    public static void ReleaseObject(int delay = 0)
    {
        if (current != null)
        {
            Destroy(current.gameObject, delay);
            current = null;
        }
    }

    // Callback

    public void OnClose()
    {
        ReleaseObject();
    }

    public void OnInviteLanmezaFriend()
    {
        // Switches the garage to its invite-friend state and then closes this popup.
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.INVITE_FRIEND);
        ReleaseObject();
    }
    public void OnInviteFacebookFriend()
    {
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
        {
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

            // Only Facebook and WeChat accounts set a channel here; all others invite on whatever
            // channel IMFriend last held.
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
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
}
