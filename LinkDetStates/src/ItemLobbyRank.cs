/*
 * Drives one row of the lobby ranking list. Init stores the player entry, its rank and its scope,
 * and Refresh then fills the row from that entry and from the static player and friend data:
 * portrait, crown or rank number, name, weekly scores, heart or flag, and car icon and grade. A
 * social row shows only the action for the current login platform, and OnItemClick acts on that
 * platform. A heart tap goes through OnHeart, and the server reply comes back to
 * OnSendHeartResponse. For a LANMEZA contact who is not an in-game friend, a follow-up request
 * stores a channel id in a static field for the confirm popup's notification. A coroutine and
 * Update together show a cooldown countdown for a few seconds.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Protocol;
using Tencent.iMSDK;
using UnityEngine;

public class ItemLobbyRank : MonoBehaviour
{
    /// <summary>
    /// Shown only for ranks 0 to 2, and always opposite to place; Refresh toggles the two together.
    /// </summary>
    public UnityEngine.GameObject crown;

    public UnityEngine.GameObject place;

    public UISpriteGroup crownPic;

    public UISpriteGroup crownNum;

    public UISpriteGroup background;

    public GameObjectGroup snsActions;

    public UISpriteGroup carSlot;

    public UISprite carIcon;

    public UISprite countryFlag;

    public UILabel playerName;

    public UILabel remainTime;

    public GameObjectGroup scoreGroup;

    public GameObjectGroup heartOrFlag;

    public GameObjectGroup heartStatus;

    public GameObjectGroup carGrade;

    public UILabel playerScoreThisWeek;

    public UILabel playerScoreLastWeek;

    public PlayerPortrait playerPicture;

    public UILabel rankText;

    public ExpandItem animationControl;

    public bool isSocialItem;

    /// <summary>
    /// Null until Init is called. Refresh returns early for a non-social row while it is null, but
    /// OnClickMe, OnHeart and UpdateHeartStatus read it directly, so Init must run first.
    /// </summary>
    private PlayerItemData item;

    /// <summary>
    /// True while the showRemainTime coroutine is waiting. It stops a second countdown from
    /// starting, and Update draws the countdown text only while it is set.
    /// </summary>
    private bool showingRemaingTime;

    /// <summary>
    /// The scope decides whether Refresh shows a heart, a flag or nothing, and which overload
    /// OnClickMe uses to open the player info menu.
    /// </summary>
    public MenuLobbyRank.InternalRankScope itemType = MenuLobbyRank.InternalRankScope.None;

    /// <summary>
    /// Zero-based: Refresh shows rank + 1, so rank 0 is first place. It stays at int.MaxValue until
    /// Init sets it.
    /// </summary>
    private int rank = int.MaxValue;

    /// <summary>
    /// Static so that the Lanmeza response callback and the confirm-popup callback, both static,
    /// share the channel id fetched for the last heart sent.
    /// </summary>
    private static string friendChannelOpenid = string.Empty;

    public int Rank => rank;

    public bool IsSelf
    {
        get
        {
            if (item != null)
            {
                return item.IsSelf;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the stored next-gift time, in realtimeSinceStartup seconds, while it is still in the
    /// future, and -1 otherwise. For example, a stored time of 120 returns 120 at 100 seconds and
    /// -1 at 130 seconds. Callers treat any value of 0 or more as "still cooling down".
    /// </summary>
    public float NextSendTime
    {
        get
        {
            if (item != null && ssFriendData.m_TimeToNextGift.ContainsKey(item.PlayerID))
            {
                if (Time.realtimeSinceStartup > ssFriendData.m_TimeToNextGift[item.PlayerID])
                {
                    return -1f;
                }
                return ssFriendData.m_TimeToNextGift[item.PlayerID];
            }
            return -1f;
        }
    }

    public void Awake()
    {
        // Falls back to an ExpandItem on the same object when none was assigned in the inspector,
        // so that Init can set its slide state.
        if (animationControl == null)
        {
            animationControl = GetComponent<ExpandItem>();
        }
    }

    /// <summary>
    /// The int state is cast straight to ExpandItem.SlideState. All fields are assigned before
    /// Refresh, because Refresh reads every one of them.
    /// </summary>
    public void Init(PlayerItemData item, int rank, MenuLobbyRank.InternalRankScope type, int state = 0, bool social = false)
    {
        this.rank = rank;
        itemType = type;
        this.item = item;
        isSocialItem = social;
        if (animationControl != null)
        {
            animationControl.SetState((ExpandItem.SlideState)state);
        }
        Refresh();
    }

    public void Refresh()
    {
        // Removes this row's own UIPanel component, if it has one, each time the row is refreshed.
        UnityEngine.Object.Destroy(GetComponent<UIPanel>());
        if (isSocialItem)
        {
            // Index into snsActions: guest 4, Facebook 1, WeChat 2, Lanmeza 3. -1 hides all of them
            // for any other platform.
            int actionIndex = 0;
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
            {
                actionIndex = 4;
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                actionIndex = 1;
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                actionIndex = 2;
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
            {
                actionIndex = 3;
            }
            else
            {
                actionIndex = -1;
            }
            // An index of -1 leaves no action shown; the score, portrait and heart parts below are
            // skipped entirely for social rows.
            snsActions.SetCurrent(actionIndex);
        }
        else
        {
            if (item == null)
            {
                return;
            }
            if (item.IsSelf)
            {
                // The player's own row reads the player's profile and shows a placeholder even
                // when that is empty. Friends use the friend cache, and everyone else uses the URL
                // in the entry.
                playerPicture.Set(ssPlayerInfo.Portrait, ssPlayerInfo.ID, showIfEmpty: true);
            }
            else if (ssFriendData.IsFriend(item.PlayerID))
            {
                playerPicture.Set(ssFriendData.GetFriendPortraitUrl(item.PlayerID), item.PlayerID);
            }
            else
            {
                playerPicture.Set(item.PortraitURL, item.PlayerID);
            }
            // Caps the frame index at 3: ranks 0, 1 and 2 each get their own frame, and rank 3 and
            // every rank after it share frame 3.
            playerPicture.SetFrame((rank <= 3) ? rank : 3);
            background.SetCurrent(item.IsSelf ? 1 : 0);
            carSlot.SetCurrent(item.IsSelf ? 1 : 0);
            // The crown covers zero-based ranks 0 to 2. For example, rank 5 hides the crown, shows
            // the place block and writes "6" into rankText.
            bool active = rank < 3 && rank >= 0;
            NGUITools.SetActive(crown, active);
            NGUITools.SetActive(place, !active);
            if (active)
            {
                crownPic.SetCurrent(rank);
                crownNum.SetCurrent(rank);
                crownNum.MakePixelPerfect();
                NGUITools.SetActive(rankText.gameObject, active: false);
            }
            else
            {
                rankText.text = (rank + 1).ToString();
                NGUITools.SetActive(rankText.gameObject, active: true);
            }
            if (item.IsSelf)
            {
                playerName.text = ssPlayerInfo.NickName;
            }
            else if (ssFriendData.IsFriend(item.PlayerID))
            {
                playerName.text = ssFriendData.GetFriendNickName(item.PlayerID);
            }
            else
            {
                playerName.text = item.Name;
            }
            playerScoreThisWeek.text = ssUtil.FmtNum((long)item.Score(week: true));
            playerScoreLastWeek.text = ssUtil.FmtNum((long)item.Score(week: false));
            // Picks the score display. A non-zero score this week shows "Score". A zero this week
            // with a non-zero last week, such as 0 and 1200, shows "LastWeek". Zero for both weeks
            // shows "NoScore".
            ulong score = item.Score(week: true);
            if (score == 0)
            {
                score = item.Score(week: false);
                if (score == 0)
                {
                    scoreGroup.SetCurrent("NoScore");
                }
                else
                {
                    scoreGroup.SetCurrent("LastWeek");
                }
            }
            else
            {
                scoreGroup.SetCurrent("Score");
            }
            // The heart column shows heart status for the player's own row and for any scope other
            // than World or Area. World shows the country flag, except for the two countries
            // checked here, which show nothing. Area always hides the column.
            if (item.IsSelf)
            {
                heartOrFlag.SetCurrent(0);
                UpdateHeartStatus(success: true);
            }
            else if (itemType == MenuLobbyRank.InternalRankScope.World)
            {
                if (item.Country != ssUtil.GetCountryStr(ENMCOUNTRY.ENMCOUNTRY_CHINA) && item.Country != ssUtil.GetCountryStr(ENMCOUNTRY.ENMCOUNTRY_ANDORRA))
                {
                    heartOrFlag.SetCurrent(1);
                    countryFlag.spriteName = item.Country;
                    countryFlag.MarkAsChanged();
                    NGUITools.SetActive(countryFlag.gameObject, active: true);
                }
                else
                {
                    heartOrFlag.SetCurrent(-1);
                }
            }
            else if (itemType == MenuLobbyRank.InternalRankScope.Area)
            {
                heartOrFlag.SetCurrent(-1);
            }
            else
            {
                heartOrFlag.SetCurrent(0);
                UpdateHeartStatus(success: true);
            }
            // The car icon is shown only when the car id exists in the profile's thing table,
            // because the sprite is named after the car id.
            if (ssPlayerProfile.Instance != null && ssPlayerProfile.Instance.m_ThingData.ContainsKey(item.CarID))
            {
                carIcon.spriteName = item.CarID.ToString();
                carIcon.MakeSizePerfect();
                carIcon.MakePixelPerfect();
                carIcon.MarkAsChanged();
                NGUITools.SetActive(carIcon.gameObject, active: true);
            }
            if (ssPlayerInfo.Instance == null)
            {
                return;
            }
            SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(item.CarID);
            // The grade is cleared first, so a missing vehicle parameter or an unmatched vehicle
            // type leaves no grade visible.
            carGrade.SetCurrent(-1);
            if (!(ssPlayerProfile.Instance != null) || vehicleParam == null)
            {
                return;
            }
            NGUITools.SetActive(carGrade.gameObject, active: true);
            sbyte chRate = vehicleParam.chRate;
            // The sprite name is a prefix chosen by vehicle type plus chRate. For example, a rare
            // car with chRate 2 becomes "FriendClassR2".
            switch ((VEHICLE_TYPE)vehicleParam.bVehicleType)
            {
                case VEHICLE_TYPE.VEHICLE_TYPE_NOR:
                    carGrade.SetCurrent("FriendClass" + chRate);
                    break;
                case VEHICLE_TYPE.VEHICLE_TYPE_RARE:
                    carGrade.SetCurrent("FriendClassR" + chRate);
                    break;
                case VEHICLE_TYPE.VEHICLE_TYPE_SPECIAL:
                    carGrade.SetCurrent("FriendClassT" + chRate);
                    break;
                default:
                    carGrade.SetCurrent(-1);
                    break;
            }
            // current is null after SetCurrent(-1), so MarkAsChanged is only called when a grade
            // sprite is actually active.
            if (carGrade.current != null)
            {
                carGrade.current.GetComponent<UISprite>().MarkAsChanged();
            }
        }
    }

    /// <summary>
    /// Chooses the heart state. On the player's own row it shows whether the player accepts hearts.
    /// On other rows, a player who accepts hearts shows "HeartSent" during cooldown and "HeartSend"
    /// otherwise, and a player who doesn't accept them shows "HeartOff".
    /// </summary>
    public void UpdateHeartStatus(bool success)
    {
        if (heartStatus == null)
        {
            return;
        }
        if (item.IsSelf)
        {
            heartStatus.SetCurrent(item.AcceptHeart ? "HeartAccepting" : "HeartOff");
        }
        else if (item.AcceptHeart)
        {
            if (NextSendTime >= 0f)
            {
                heartStatus.SetCurrent("HeartSent");
            }
            else
            {
                heartStatus.SetCurrent("HeartSend");
            }
        }
        else
        {
            heartStatus.SetCurrent("HeartOff");
        }
    }

    public void OnSendHeartResponse(ssPlayerInfo.SendHeartResponseType type)
    {
        // Maps the server's reply onto the heart icon. A cooldown reply also starts the 3-second
        // countdown unless one is already running.
        switch (type)
        {
            case ssPlayerInfo.SendHeartResponseType.Success:
                heartStatus.SetCurrent("HeartSent");
                // After a heart is sent to a Lanmeza contact who is not an in-game friend, the game
                // asks the server for that friend's channel id so they can be notified. The
                // loading overlay is released in ResponseGetLanmezaFriendID.
                if (!ssFriendData.IsInGameFriend(item.PlayerID) && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
                {
                    CSMsg cSMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_REQ_GETFRIENDDETAILSINFO);
                    CSReqGetFriendChannelID stReqGetFriendChannelID = cSMsg.stMsgPara.stReqGetFriendChannelID;
                    stReqGetFriendChannelID.dwFriendUID = item.PlayerID;
                    // The reply goes to the static ResponseGetLanmezaFriendID, which writes the
                    // shared channel id field rather than changing this row.
                    Network.Instance.SendCSMsg(ref cSMsg, ResponseGetLanmezaFriendID, null);
                    MenuLoading.Create("Sending...");
                }
                break;
            case ssPlayerInfo.SendHeartResponseType.Forbid:
                heartStatus.SetCurrent("HeartOff");
                break;
            case ssPlayerInfo.SendHeartResponseType.CoolDown:
                heartStatus.SetCurrent("HeartSent");
                if (!showingRemaingTime)
                {
                    ShowRemainTime(3f);
                }
                break;
        }
    }

    public void ShowRemainTime(float timeInSecond)
    {
        StartCoroutine(showRemainTime(timeInSecond));
    }

    /// <summary>
    /// Switches the heart slot to the time label for the given number of seconds, scaled by
    /// Time.timeScale, while Update fills in the text. It then returns the slot to "HeartSent" and
    /// clears the flag.
    /// </summary>
    private IEnumerator showRemainTime(float timeInSecond)
    {
        heartStatus.SetCurrent("TimeLabel");
        showingRemaingTime = true;
        yield return new WaitForSeconds(timeInSecond);
        showingRemaingTime = false;
        heartStatus.SetCurrent("HeartSent");
        yield return null;
    }

    public void OnClickMe()
    {
        // For the player's own row, the info menu opens only when MenuLobbyRank.ShowMe returns
        // false. In the Area and World scopes, the name and portrait are passed in explicitly:
        // from the player's profile for their own row, from the friend cache for friends, and from
        // the entry for everyone else.
        if (item.IsSelf)
        {
            if (!MenuLobbyRank.ShowMe())
            {
                if (itemType == MenuLobbyRank.InternalRankScope.Area || itemType == MenuLobbyRank.InternalRankScope.World)
                {
                    MenuComponent<MenuPlayerInfo>.Instance.Open(item.PlayerID, ViewGarage.UIState.HOME, ssPlayerInfo.NickName, ssPlayerInfo.Portrait);
                }
                else
                {
                    MenuComponent<MenuPlayerInfo>.Instance.Open(item.PlayerID, ViewGarage.UIState.HOME);
                }
            }
        }
        else if (itemType == MenuLobbyRank.InternalRankScope.Area || itemType == MenuLobbyRank.InternalRankScope.World)
        {
            if (ssFriendData.IsFriend(item.PlayerID))
            {
                MenuComponent<MenuPlayerInfo>.Instance.Open(item.PlayerID, ViewGarage.UIState.HOME, ssFriendData.GetFriendNickName(item.PlayerID), ssFriendData.GetFriendPortraitUrl(item.PlayerID));
            }
            else
            {
                MenuComponent<MenuPlayerInfo>.Instance.Open(item.PlayerID, ViewGarage.UIState.HOME, item.Name, item.PortraitURL);
            }
        }
        else
        {
            MenuComponent<MenuPlayerInfo>.Instance.Open(item.PlayerID, ViewGarage.UIState.HOME);
        }
    }

    public void OnHeart()
    {
        // On the player's own row, the entry's current AcceptHeart value is written into its
        // privacy flag array and sent to the server. The icon is updated by
        // SetSelfPrivacyFlagSuccess. On other rows, a tap does nothing while MenuPlayerRank exists
        // and is on its World or Local scope. During cooldown it shows the countdown, and
        // otherwise it requests a heart send.
        if (item.IsSelf)
        {
            if (ssPlayerInfo.Instance != null && item.PrivacyFlag != null)
            {
                byte[] privacyFlag = item.PrivacyFlag;
                // privacyFlag holds the same array as the entry's PrivacyFlag, and it is passed by
                // ref to SetPrivacyFlag before the request is made.
                ssPlayerInfo.SetPrivacyFlag(ref privacyFlag, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAGIDX_ACCEPTHEART, item.AcceptHeart);
                ssPlayerInfo.Instance.RequestSetPrivacyFlag(privacyFlag, SetSelfPrivacyFlagSuccess);
            }
        }
        else if (item.AcceptHeart)
        {
            if (MenuComponent<MenuPlayerRank>.HasInstance)
            {
                MenuPlayerRank.RankScope currentScope = MenuComponent<MenuPlayerRank>.Instance.CurrentScope;
                if (currentScope == MenuPlayerRank.RankScope.World || currentScope == MenuPlayerRank.RankScope.Local)
                {
                    return;
                }
            }
            if (NextSendTime >= 0f)
            {
                if (!showingRemaingTime)
                {
                    ShowRemainTime(3f);
                }
            }
            else if (ssPlayerInfo.Instance != null)
            {
                ssPlayerInfo.Instance.RequestSendFriendHeart(item.PlayerID, playerName.text, OnSendHeartResponse);
            }
        }
        else
        {
            heartStatus.SetCurrent("HeartOff");
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("ForbidHeart"), playerName.text);
        }
    }

    /// <summary>
    /// Does nothing until ResponseGetLanmezaFriendID has stored a channel id. The title is cut to
    /// its first 25 characters; for example, a 30-character localized title keeps 25 characters.
    /// The same cut title is also placed in the ExtraJson caption.
    /// </summary>
    public static void sendMsgtoLanmezaFriend()
    {
        if (!string.IsNullOrEmpty(friendChannelOpenid))
        {
            IMFriendContent iMFriendContent = new IMFriendContent();
            iMFriendContent.Type = IMFriendContent.MessageType.LINK_DIALOG;
            iMFriendContent.User = friendChannelOpenid;
            iMFriendContent.Title = Localization.instance.Get("Lanmeza_SentHeart");
            iMFriendContent.Title = iMFriendContent.Title.Substring(0, Mathf.Min(25, iMFriendContent.Title.Length));
            iMFriendContent.Content = string.Format(Localization.instance.Get("Lanmeza_SentHeartContent"), ssPlayerInfo.NickName);
            iMFriendContent.Link = "https://app.adjust.com/YOUR_TRACKER_TOKEN";
            iMFriendContent.ExtraJson = "{\"type\":2, \"caption\":\"" + iMFriendContent.Title + "\", \"action\":\"vb1012://open-app\"}";
            iMFriendContent.ThumbImage = Localization.instance.Get("Lanmeza_SentHeartUrl");
            iMFriendContent.ImagePath = Localization.instance.Get("Lanmeza_SentHeartUrl");
            IMSingleton<IMFriend>.Instance.SetChannel("Lanmeza");
            Debug.Log(iMFriendContent.ToString());
            IMSingleton<IMFriend>.Instance.Invite(iMFriendContent, MenuInviteFriend.SendMessageToFriendGenericHint);
        }
    }

    private static void ResponseGetLanmezaFriendID(CSMsgResult result, CSMsg msg)
    {
        // The loading overlay opened with the request is released first, on every result. A result
        // other than Ok ends here with no popup.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Ok)
        {
            CSResGetFriendChannelID stResGetFriendChannelID = msg.stMsgPara.stResGetFriendChannelID;
            if (ssUtil.IsSuccessfulResponse(stResGetFriendChannelID.stResultInfo))
            {
                // On success, the decoded channel id replaces the static field, and an OkCancel
                // popup runs sendMsgtoLanmezaFriend if the player confirms.
                friendChannelOpenid = StringUtility.UTF8BytesToString(ref stResGetFriendChannelID.szFriendChannelID);
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, sendMsgtoLanmezaFriend, null, Localization.instance.Get("MenuSendHeartNotifyFriend"));
            }
            else if (stResGetFriendChannelID.stResultInfo.wID == 10543)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, MenuSetting.ConnectLogout, null, Localization.instance.Get("Lanmeza_TokenInvalidRelogin"));
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(stResGetFriendChannelID.stResultInfo));
            }
        }
    }

    /// <summary>
    /// This is the callback for RequestSetPrivacyFlag. It redraws only the player's own row, from
    /// the entry's AcceptHeart value.
    /// </summary>
    public void SetSelfPrivacyFlagSuccess(bool success)
    {
        if (item.IsSelf)
        {
            heartStatus.SetCurrent(item.AcceptHeart ? "HeartAccepting" : "HeartOff");
        }
    }

    private void Update()
    {
        // The countdown is drawn only on rows with scope None that belong to another player who
        // accepts hearts, during cooldown and while the coroutine flag is set. For example, 3725
        // seconds left shows "01:02:05". TimeSpan.Hours drops whole days, so 25 hours shows as
        // "01".
        if (item != null && itemType == MenuLobbyRank.InternalRankScope.None && remainTime != null && !item.IsSelf && item.AcceptHeart && NextSendTime >= 0f && showingRemaingTime)
        {
            heartStatus.SetCurrent("TimeLabel");
            TimeSpan timeSpan = TimeSpan.FromSeconds(NextSendTime - Time.realtimeSinceStartup);
            remainTime.text = $"{timeSpan.Hours:D2}:{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2}";
        }
    }

    /// <summary>
    /// Guests are pushed to bind Lanmeza, or sent to the store if Lanmeza is not installed. Lanmeza users
    /// are taken to the invite screen.
    /// </summary>
    public void OnItemClick()
    {
        // A guest with the LANMEZA app installed starts a bind, and a guest without it is sent to
        // the store page. A LANMEZA user goes to the invite screen, and any other platform does
        // nothing.
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
        {
            TransScr.ReportEvent("RankingListFBBind");
            IMSingleton<IMLogin>.Instance.SetChannel("Guest");
            if (WGPlatform.Instance.WGIsPlatformInstalled(WGPlatform.ePlat.LANMEZA))
            {
                IMSingleton<IMLogin>.Instance.Bind("Lanmeza", MenuSetting.ConnectSucc);
            }
            else
            {
                WGPlatform.Instance.OpenLanmezaPageinStore();
            }
        }
        else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.INVITE_FRIEND);
        }
    }
}
