/*
 * Draws one row of a friend ranking list from a server record: name, weekly best scores, rank
 * crown, car icon with grade badge, heart-gift state and friend-fund state. Init stores the record
 * and a zero-based rank, then calls Refresh. Refresh reads the derived properties (score scope,
 * car ID, fund status, heart acceptance) and picks the visible child of each GameObjectGroup.
 * OnHeart either rewrites the player's own privacy flag or asks the server to send a heart. The
 * reply updates the heart display and, for a friend outside the game reached through Lanmeza,
 * fetches a channel ID into a static field and offers to send a link message. Cooldowns come from
 * ssFriendData timestamps, and a coroutine plus Update show the time left for a few seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class ItemFriendRank : MonoBehaviour
{
    /// <summary>
    /// Which week's best score a friend has; PlayerScoreScope prefers ThisWeek when both weeks are
    /// nonzero.
    /// </summary>
    public enum ScoreScope
    {
        ThisWeek,
        LastWeek,
        None
    }

    /// <summary>
    /// Channel ID of the last friend fetched by ResponseGetLanmezaFriendID. It is static, so every
    /// row shares it, and sendMsgtoLanmezaFriend reads it later when the popup's OK is pressed.
    /// </summary>
    private static string friendChannelOpenid;
    private const float ShowSendTime = 2f;

    public GameObjectGroup crown;
    public GameObjectGroup scoreGroup;
    public GameObjectGroup carGrade;
    public GameObjectGroup heartStatus;
    public GameObjectGroup fundStatus;

    public UISprite carIcon;
    public UILabel playerName;
    public UILabel playerScoreThisWeek;
    public UILabel playerScoreLastWeek;
    public UILabel remainTime;
    public UILabel fundAmount;

    public PlayerPortrait playerPicture;

    /// <summary>
    /// Null until Init; most properties check it, but NextSendTime and the click handlers read it
    /// directly.
    /// </summary>
    private Protocol.PlayerVisibleBaseInfoForFriendList item;
    /// <summary>
    /// Zero-based position in the list, int.MaxValue until Init sets it.
    /// </summary>
    private int rank = int.MaxValue;

    /// <summary>
    /// True while the showRemainTime coroutine runs. OnHeart and OnSendHeartResponse check it so a
    /// second countdown is not started, and Update only writes the countdown while it is set.
    /// </summary>
    private bool showingRemaingTime;

    public void Init(Protocol.PlayerVisibleBaseInfoForFriendList item, int rank)
    {
        this.item = item;
        this.rank = rank;
        this.Refresh();
    }

    /// <summary>
    /// Decoded from the record's UTF-8 name bytes, or empty when there is no record.
    /// </summary>
    public string Name
    {
        get
        {
            string result;
            if (this.item != null)
            {
                result = StringUtility.UTF8BytesToString(ref this.item.szName);
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }
    }

    /// <summary>
    /// Compares the record's UID with the local player's ID; false with no record.
    /// </summary>
    public bool IsSelf
    {
        get
        {
            bool result;
            if (this.item != null)
            {
                result = (ssPlayerInfo.ID == this.item.dwUID);
                return result;
            }
            result = false;
            return result;
        }
    }

    /// <summary>
    /// Picked from the 32-bit best-score fields: this week if nonzero, else last week if nonzero,
    /// else None. It is also None with no record.
    /// </summary>
    public ItemFriendRank.ScoreScope PlayerScoreScope
    {
        get
        {
            ItemFriendRank.ScoreScope result;
            if (this.item == null)
            {
                result = ItemFriendRank.ScoreScope.None;
            }
            else if (this.item.dwMaxSingleGameScoreThisWeek != 0u)
            {
                result = ItemFriendRank.ScoreScope.ThisWeek;
            }
            else if (this.item.dwMaxSingleGameScoreLastWeek != 0u)
            {
                result = ItemFriendRank.ScoreScope.LastWeek;
            }
            else
            {
                result = ItemFriendRank.ScoreScope.None;
            }
            return result;
        }
    }

    /// <summary>
    /// The car shown is the vehicle used for the best score of the week PlayerScoreScope picks.
    /// With no score in either week, dwCurRacerID 20001 gives car 10004 and any other value gives
    /// 10040, which is also the result when there is no record.
    /// </summary>
    public uint CarID
    {
        get
        {
            uint result;
            if (this.item == null)
            {
                result = 10040u;
            }
            else
            {
                switch (this.PlayerScoreScope)
                {
                    case ItemFriendRank.ScoreScope.ThisWeek:
                        result = this.item.dwMaxSingleGameScoreVehicleThisWeek;
                        return result;
                    case ItemFriendRank.ScoreScope.LastWeek:
                        result = this.item.dwMaxSingleGameScoreVehicleLastWeek;
                        return result;
                }
                if (this.item.dwCurRacerID == 20001u)
                {
                    result = 10004u;
                }
                else
                {
                    result = 10040u;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Looked up by UID in ssFriendFundData's status map; with no record or no entry it is the
    /// enum's zero value.
    /// </summary>
    public Protocol.FRIEND_FUND_STATUS FundStatus
    {
        get
        {
            Protocol.FRIEND_FUND_STATUS result;
            if (this.item != null)
            {
                if (ssFriendFundData.m_FriendFundStatueList.ContainsKey(this.item.dwUID))
                {
                    result = (Protocol.FRIEND_FUND_STATUS)ssFriendFundData.m_FriendFundStatueList[this.item.dwUID];
                    return result;
                }
                result = (Protocol.FRIEND_FUND_STATUS)0;
                return result;
            }
            result = (Protocol.FRIEND_FUND_STATUS)0;
            return result;
        }
    }

    /// <summary>
    /// Gold amount for this friend from ssFriendFundData, or 0 when absent; Refresh shows it only
    /// in the collectible state.
    /// </summary>
    public uint AvailableFund
    {
        get
        {
            uint result;
            if (this.item != null && ssFriendFundData.m_FriendFundGoldNumList.ContainsKey(this.item.dwUID))
            {
                result = ssFriendFundData.m_FriendFundGoldNumList[this.item.dwUID];
            }
            else
            {
                result = 0u;
            }
            return result;
        }
    }

    /// <summary>
    /// A friend accepts hearts when the ANYONE_CAN_SEND_FRIEND_HEART privacy flag reads 0; with no
    /// record this is false.
    /// </summary>
    public bool AcceptHeart
    {
        get
        {
            bool result;
            if (this.item != null)
            {
                result = (ssPlayerInfo.GetPrivacyFlag(ref this.item.szPrivacyFlag, Protocol.PLAYERPRIVACYFLAGIDX.ANYONE_CAN_SEND_FRIEND_HEART) == 0);
                return result;
            }
            result = false;
            return result;
        }
        // Only the player's own row is changed, and only locally. The array goes through a local
        // so SetPrivacyFlag can take it by ref, then is stored back in case that call replaced it.
        set
        {
            if (this.IsSelf)
            {
                byte[] playerPrivacyFlag = this.item.szPrivacyFlag;
                ssPlayerInfo.SetPrivacyFlag(ref playerPrivacyFlag, Protocol.PLAYERPRIVACYFLAGIDX.ANYONE_CAN_SEND_FRIEND_HEART, value);
                this.item.szPrivacyFlag = playerPrivacyFlag;
            }
        }
    }

    /// <summary>
    /// Null rather than empty when there is no record; Refresh passes it to the portrait widget.
    /// </summary>
    public string PortraitURL
    {
        get
        {
            string result;
            if (this.item != null)
            {
                result = StringUtility.UTF8BytesToString(ref this.item.szPlayerPotraitURL);
            }
            else
            {
                result = null;
            }
            return result;
        }
    }

    /// <summary>
    /// Rebuilds every widget from item. With no record it only logs, leaving the car icon shown and
    /// the grade badge hidden by the first two lines.
    /// </summary>
    public void Refresh()
    {
        NGUITools.SetActive(this.carGrade.gameObject, false);
        NGUITools.SetActive(this.carIcon.gameObject, true);
        if (this.item != null)
        {
            this.playerName.text = this.Name;
            this.playerScoreThisWeek.text = ssUtil.FmtNum((long)this.item.ullEnlareMaxSingleGameScoreThisWeek);
            this.playerScoreLastWeek.text = ssUtil.FmtNum((long)this.item.ullEnlareMaxSingleGameScoreLastWeek);
            // The row's score is this week's 64-bit score, or last week's 32-bit score when that
            // is 0, and the same test picks the score group. For example, 0 this week and 1200
            // last week selects LastWeek with sortScore 1200.
            ulong sortScore = this.item.ullEnlareMaxSingleGameScoreThisWeek;
            if (sortScore == 0uL)
            {
                sortScore = this.item.dwMaxSingleGameScoreLastWeek;
                if (sortScore == 0uL)
                {
                    this.scoreGroup.SetCurrent("NoScore");
                }
                else
                {
                    this.scoreGroup.SetCurrent("LastWeek");
                }
            }
            else
            {
                this.scoreGroup.SetCurrent("Score");
            }
            // The GameObject name becomes the score text; the player's own row gets the digits of
            // long.MaxValue instead.
            if (this.IsSelf)
            {
                base.name = 9223372036854775807L.ToString();
            }
            else
            {
                base.name = sortScore.ToString();
            }
            // rank is zero-based. Ranks 0 to 2 select a crown by index, while rank 7 selects Other
            // and labels it 8.
            if (this.rank < 3)
            {
                this.crown.SetCurrent(this.rank);
            }
            else
            {
                this.crown.SetCurrent("Other");
                this.crown["Other"].GetComponent<UILabel>().text = (this.rank + 1).ToString();
            }
            this.UpdateHeartStatus();
            // The icon sprite is named after the car ID when the profile's item data holds that
            // ID, otherwise a default sprite is used.
            uint carID = this.CarID;
            if (ssPlayerProfile.Instance != null && ssPlayerProfile.Instance.m_ThingData.ContainsKey(carID))
            {
                this.carIcon.spriteName = carID.ToString();
            }
            else
            {
                this.carIcon.spriteName = "DefaultCarIcon";
            }
            this.carIcon.MakePixelPerfect();
            this.carIcon.MakeSizePerfect();
            this.carIcon.MarkAsChanged();
            // The grade badge is shown only when a vehicle parameter exists for the car. The
            // vehicle type picks the sprite prefix and chRate the suffix: a gacha car with chRate
            // 3 gives FriendClassT3, a bought car FriendClassR3 and a formula car FriendClass3.
            // Any other type passes -1 to SetCurrent.
            if (ssPlayerInfo.Instance != null)
            {
                SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(carID);
                if (ssPlayerProfile.Instance != null && vehicleParam != null)
                {
                    NGUITools.SetActive(this.carGrade.gameObject, true);
                    sbyte chRate = vehicleParam.chRate;
                    Protocol.VEHICLE_TYPE vEHICLE_TYPE = (Protocol.VEHICLE_TYPE)vehicleParam.bVehicleType;
                    if (vEHICLE_TYPE != Protocol.VEHICLE_TYPE.VEHICLE_TYPE_FORMULA_VEHICLE)
                    {
                        if (vEHICLE_TYPE != Protocol.VEHICLE_TYPE.VEHICLE_TYPE_REGULAR_CAR_BUY)
                        {
                            if (vEHICLE_TYPE != Protocol.VEHICLE_TYPE.VEHICLE_TYPE_REGULAR_CAR_GACHA)
                            {
                                this.carGrade.SetCurrent(-1);
                            }
                            else
                            {
                                this.carGrade.SetCurrent("FriendClassT" + chRate);
                            }
                        }
                        else
                        {
                            this.carGrade.SetCurrent("FriendClassR" + chRate);
                        }
                    }
                    else
                    {
                        this.carGrade.SetCurrent("FriendClass" + chRate);
                    }
                    // SetCurrent can leave no current child, so the sprite is only marked for
                    // repaint when one exists.
                    if (this.carGrade.current != null)
                    {
                        this.carGrade.current.GetComponent<UISprite>().MarkAsChanged();
                    }
                }
            }
            // Collect shows the amount as x and the number, e.g. 50 gives x50; for any other
            // status the fund group is left as it was.
            if (this.FundStatus == Protocol.FRIEND_FUND_STATUS.FRIEND_FUND_STATUS_YOU_CAN_RECEIVE_FRIEND_FUND)
            {
                this.fundAmount.text = string.Format("x{0}", this.AvailableFund);
                this.fundStatus.SetCurrent("Collect");
            }
            else if (this.FundStatus == Protocol.FRIEND_FUND_STATUS.FRIEND_FUND_STATUS_YOU_HAVE_RECEIVED_FRIEND_FUND)
            {
                this.fundStatus.SetCurrent("Taken");
            }
            // The portrait is requested with both the URL and the UID.
            this.playerPicture.Set(this.PortraitURL, this.item.dwUID, false);
        }
        else
        {
            Debug.Log("Item is null");
        }
    }

    /// <summary>
    /// Starts a countdown display for timeInSecond seconds; every caller passes 3 and first checks
    /// showingRemaingTime.
    /// </summary>
    public void ShowRemainTime(float timeInSecond)
    {
        base.StartCoroutine(this.showRemainTime(timeInSecond));
    }

    /// <summary>
    /// Shows TimeLabel and sets the flag that lets Update fill in the countdown text, waits in
    /// scaled game time, then switches to HeartSent.
    /// </summary>
    private IEnumerator showRemainTime(float timeInSecond)
    {
        this.heartStatus.SetCurrent("TimeLabel");
        this.showingRemaingTime = true;
        yield return new WaitForSeconds(timeInSecond);
        this.showingRemaingTime = false;
        this.heartStatus.SetCurrent("HeartSent");
        yield return null;
    }

    /// <summary>
    /// The own row shows whether hearts are accepted. A friend who accepts shows HeartSent while
    /// NextSendTime lies ahead, and HeartSend once it has passed or is absent. A friend who refuses
    /// shows HeartOff. Nothing happens when heartStatus is unassigned.
    /// </summary>
    public void UpdateHeartStatus()
    {
        if (!(this.heartStatus == null))
        {
            if (this.IsSelf)
            {
                this.heartStatus.SetCurrent((!this.AcceptHeart) ? "HeartOff" : "HeartAccepting");
            }
            else if (this.AcceptHeart)
            {
                if (this.NextSendTime >= 0f)
                {
                    this.heartStatus.SetCurrent("HeartSent");
                }
                else
                {
                    this.heartStatus.SetCurrent("HeartSend");
                }
            }
            else
            {
                this.heartStatus.SetCurrent("HeartOff");
            }
        }
    }

    /// <summary>
    /// ssFriendData stores the next allowed gift time in Time.realtimeSinceStartup seconds. This
    /// returns that time while it is still ahead, and -1 when it has passed or no entry exists, so
    /// callers test &gt;= 0 for an active cooldown.
    /// </summary>
    public float NextSendTime
    {
        get
        {
            float result;
            if (ssFriendData.m_TimeToNextGift.ContainsKey(this.item.dwUID))
            {
                if (Time.realtimeSinceStartup > ssFriendData.m_TimeToNextGift[this.item.dwUID])
                {
                    result = -1f;
                    return result;
                }
                result = ssFriendData.m_TimeToNextGift[this.item.dwUID];
                return result;
            }
            result = -1f;
            return result;
        }
    }

    /// <summary>
    /// Callback for the privacy-flag request; it redraws the own row's heart state from the current
    /// flag.
    /// </summary>
    public void SetSelfPrivacyFlagSuccess(bool success)
    {
        if (this.IsSelf)
        {
            this.heartStatus.SetCurrent((!this.AcceptHeart) ? "HeartOff" : "HeartAccepting");
        }
    }

    /// <summary>
    /// Asks ssFriendFundData to take this friend's fund, keyed by UID.
    /// </summary>
    public void OnCollectFund()
    {
        Debug.Log("Should Collect fund");
        ssFriendFundData.RequestTakeFund(this.item.dwUID);
    }

    /// <summary>
    /// Opens the player info menu for this friend in the friend-center garage state.
    /// </summary>
    private void OnDetail()
    {
        MenuComponent<MenuPlayerInfo>.Instance.Open(this.item.dwUID, ViewGarage.UIState.FRIEND_CENTER, 0, false);
    }

    /// <summary>
    /// On the own row, writes the current AcceptHeart value into the flag array and sends it with
    /// RequestSetPrivacyFlag; the callback redraws. For a friend who accepts, an active cooldown
    /// shows the countdown for 3 seconds, otherwise a send is requested and its result arrives in
    /// OnSendHeartResponse. For a friend who refuses, it shows HeartOff and a popup naming them.
    /// </summary>
    public void OnHeart()
    {
        if (this.IsSelf)
        {
            if (ssPlayerInfo.Instance != null && this.item.szPrivacyFlag != null)
            {
                byte[] playerPrivacyFlag = this.item.szPrivacyFlag;
                ssPlayerInfo.SetPrivacyFlag(ref playerPrivacyFlag, Protocol.PLAYERPRIVACYFLAGIDX.ANYONE_CAN_SEND_FRIEND_HEART, this.AcceptHeart);
                ssPlayerInfo.Instance.RequestSetPrivacyFlag(playerPrivacyFlag, new SetPrivacyFlagDelegate(this.SetSelfPrivacyFlagSuccess));
            }
        }
        else if (this.AcceptHeart)
        {
            if (this.NextSendTime >= 0f)
            {
                if (!this.showingRemaingTime)
                {
                    this.ShowRemainTime(3f);
                }
            }
            else if (ssPlayerInfo.Instance != null)
            {
                ssPlayerInfo.Instance.RequestSendFriendHeart(this.item.dwUID, this.playerName.text, new SendFriendHeartDelegate(this.OnSendHeartResponse));
            }
        }
        else
        {
            this.heartStatus.SetCurrent("HeartOff");
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("ForbidHeart"), new object[]
            {
                this.playerName.text
            });
        }
    }

    /// <summary>
    /// Keeps at most the first 25 characters: a 40-character text becomes 25, and a 10-character
    /// one is unchanged. A null text throws.
    /// </summary>
    public static string clampText(string text)
    {
        return text.Substring(0, Mathf.Min(25, text.Length));
    }

    /// <summary>
    /// Sends a link message to the Lanmeza friend whose channel ID was last fetched; it does nothing
    /// until that ID is set.
    /// </summary>
    public static void sendMsgtoLanmezaFriend()
    {
        if (!string.IsNullOrEmpty(ItemFriendRank.friendChannelOpenid))
        {
            Tencent.iMSDK.IMFriendContent iMFriendContent = new Tencent.iMSDK.IMFriendContent();
            iMFriendContent.Type = Tencent.iMSDK.IMFriendContent.MessageType.LINK_DIALOG;
            iMFriendContent.User = ItemFriendRank.friendChannelOpenid;
            
            iMFriendContent.Title = Localization.instance.Get("Lanmeza_SentHeart");
            // The title is cut to 25 characters, the same rule as clampText.
            iMFriendContent.Title = iMFriendContent.Title.Substring(0, Mathf.Min(25, iMFriendContent.Title.Length));
            
            // The localized body is formatted with the local player's nickname.
            iMFriendContent.Content = string.Format(Localization.instance.Get("Lanmeza_SentHeartContent"), ssPlayerInfo.NickName);
            
            iMFriendContent.Link = "https://app.adjust.com/TRACKER_TOKEN";
            // The clamped title is embedded as the caption of the extra JSON payload.
            iMFriendContent.ExtraJson = string.Concat(new string[]
            {
                "{\"type\":2, \"caption\":\"",
                iMFriendContent.Title,
                "\", \"action\":\"vbAPP_ID://open-app\"}"
            });
            
            iMFriendContent.ThumbImage = Localization.instance.Get("Lanmeza_SentHeartUrl");
            iMFriendContent.ImagePath = Localization.instance.Get("Lanmeza_SentHeartUrl");
            // The channel is set before Invite, whose result is handled by
            // MenuInviteFriend.SendMessageToFriendGenericHint.
            Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMFriend>.Instance.SetChannel("Lanmeza");
            Debug.Log(iMFriendContent.ToString());
            Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMFriend>.Instance.Invite(iMFriendContent, new Tencent.iMSDK.FriendCallback(MenuInviteFriend.SendMessageToFriendGenericHint));
        }
    }

    /// <summary>
    /// Handles the channel-ID reply requested in OnSendHeartResponse, first closing the loading
    /// overlay opened there. On success it stores the ID in friendChannelOpenid and offers an
    /// OK/Cancel popup whose OK calls sendMsgtoLanmezaFriend. Result ID 10543 instead offers a
    /// relogin through MenuSetting.ConnectLogout, and other errors show the server's tip text. A
    /// failed transport result shows nothing.
    /// </summary>
    private static void ResponseGetLanmezaFriendID(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Ret_Success)
        {
            Protocol.CSResGetFriendChannelID stResGetFriendChannelID = msg.stMsgPara.stResGetFriendChannelID;
            if (ssUtil.IsSuccessfulResponse(stResGetFriendChannelID.stResultInfo))
            {
                ItemFriendRank.friendChannelOpenid = StringUtility.UTF8BytesToString(ref stResGetFriendChannelID.szFriendChannelID);
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(ItemFriendRank.sendMsgtoLanmezaFriend), null, Localization.instance.Get("MenuSendHeartNotifyFriend"), new object[0]);
            }
            else if (stResGetFriendChannelID.stResultInfo.wID == 10543)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(MenuSetting.ConnectLogout), null, Localization.instance.Get("Lanmeza_TokenInvalidRelogin"), new object[0]);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(stResGetFriendChannelID.stResultInfo), new object[0]);
            }
        }
    }

    /// <summary>
    /// Success marks the heart sent, Forbid turns it off, and CoolDown marks it sent and shows the
    /// countdown unless one is running. Any other value leaves the display unchanged.
    /// </summary>
    public void OnSendHeartResponse(ssPlayerInfo.SendHeartResponseType type)
    {
        switch (type)
        {
            case ssPlayerInfo.SendHeartResponseType.Success:
                this.heartStatus.SetCurrent("HeartSent");
                // The follow-up message is offered only for friends outside the game when Lanmeza
                // was the last chosen platform.
                if (!ssFriendData.IsInGameFriend(this.item.dwUID) && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
                {
                    // Asks the server for this friend's channel ID and shows a loading overlay
                    // that ResponseGetLanmezaFriendID releases.
                    Protocol.CSMsg cSMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSMSGID_REQGETFRIENDCHANNELID);
                    Protocol.CSReqGetFriendChannelID stReqGetFriendChannelID = cSMsg.stMsgPara.stReqGetFriendChannelID;
                    stReqGetFriendChannelID.dwFriendUID = this.item.dwUID;
                    Network.Instance.SendCSMsg(ref cSMsg, new CSMsgDelegate(ItemFriendRank.ResponseGetLanmezaFriendID), null);
                    MenuLoading.Create("Sending...", new object[0]);
                }
                break;
            case ssPlayerInfo.SendHeartResponseType.Forbid:
                this.heartStatus.SetCurrent("HeartOff");
                break;
            case ssPlayerInfo.SendHeartResponseType.CoolDown:
                this.heartStatus.SetCurrent("HeartSent");
                if (!this.showingRemaingTime)
                {
                    this.ShowRemainTime(3f);
                }
                break;
        }
    }

    /// <summary>
    /// Each frame while the countdown flag is set and an accepting friend has an active cooldown,
    /// writes the time left as hh:mm:ss. For example, 3725 seconds gives 01:02:05; TimeSpan.Hours
    /// drops whole days.
    /// </summary>
    public void Update()
    {
        if (this.item != null && this.remainTime != null && !this.IsSelf && this.AcceptHeart && this.NextSendTime >= 0f && this.showingRemaingTime)
        {
            this.heartStatus.SetCurrent("TimeLabel");
            TimeSpan timeSpan = TimeSpan.FromSeconds((double)(this.NextSendTime - Time.realtimeSinceStartup));
            this.remainTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
    }
}
