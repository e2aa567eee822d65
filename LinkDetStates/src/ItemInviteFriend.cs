/*
 * Draws one entry of the invite list for friends outside the game: name, a portrait downloaded by
 * URL, and one of three widgets for the invite state. Init sets the state from the record's
 * need-invite flag and calls Refresh, which shows the state and starts the portrait download.
 * OnInviteSelect, OnCancelSelect, Reset and ShowInvitedLabel change the state afterwards. The
 * property getters read the record without a null check, so Init must run first.
 */
using System;
using UnityEngine;

public class ItemInviteFriend : MonoBehaviour
{
    /// <summary>
    /// Invited shows the invited label, SelectedForInvite the selection mark, and NoSelected the
    /// invite button.
    /// </summary>
    public enum InviteFriendStatus
    {
        Invited,
        SelectedForInvite,
        NoSelected
    }

    private string channelUserId;
    private string userName;
    private int userSex;
    private string portraitURL;

    private Protocol.OutgameFriendInfo item;

    public UITexture playerImage;
    public UILabel playerName;
    public GameObject selected;
    public GameObject inviteBtn;
    public GameObject invitedLabel;

    /// <summary>
    /// Starts as SelectedForInvite, but Init always overwrites it.
    /// </summary>
    private ItemInviteFriend.InviteFriendStatus m_friendStatus = ItemInviteFriend.InviteFriendStatus.SelectedForInvite;

    /// <summary>
    /// Decoded from the record's channel ID bytes, or empty when they are null.
    /// </summary>
    public string ChannelUserId
    {
        get
        {
            string result;
            if (this.item.szFriendChannelID != null)
            {
                result = StringUtility.UTF8BytesToString(ref this.item.szFriendChannelID);
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }
    }

    public string UserName
    {
        // Decoded from the record's name bytes, or empty when they are null.
        get
        {
            string result;
            if (this.item.szUserName != null)
            {
                result = StringUtility.UTF8BytesToString(ref this.item.szUserName);
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }
        set
        {
            this.userName = value;
        }
    }

    /// <summary>
    /// The record's gender byte, with 0 replaced by 1.
    /// </summary>
    public byte UserSex
    {
        get
        {
            byte result;
            if (this.item.bGender != 0)
            {
                result = this.item.bGender;
            }
            else
            {
                result = 1;
            }
            return result;
        }
    }

    public string PortraitURL
    {
        // Null rather than empty when the record has no URL bytes; Refresh passes it to
        // ssNetTextureMgr.
        get
        {
            string result;
            if (this.item.szPictureUrl != null)
            {
                result = StringUtility.UTF8BytesToString(ref this.item.szPictureUrl);
            }
            else
            {
                result = null;
            }
            return result;
        }
        set
        {
            this.portraitURL = value;
        }
    }

    public ItemInviteFriend.InviteFriendStatus FriendStatus
    {
        get
        {
            return this.m_friendStatus;
        }
        set
        {
            this.m_friendStatus = value;
        }
    }

    /// <summary>
    /// bNeedSendInviteRequest 0 means the friend is already invited, and any other value starts
    /// unselected. The old texture is cleared so a previous portrait does not show before the new
    /// download arrives.
    /// </summary>
    public void Init(Protocol.OutgameFriendInfo item)
    {
        this.item = item;
        if (this.item.bNeedSendInviteRequest == 0)
        {
            this.FriendStatus = ItemInviteFriend.InviteFriendStatus.Invited;
        }
        else
        {
            this.FriendStatus = ItemInviteFriend.InviteFriendStatus.NoSelected;
        }
        this.playerImage.mainTexture = null;
        this.Refresh();
    }

    /// <summary>
    /// Removes this object's UIPanel component and moves it to z -5 in its parent's space.
    /// </summary>
    private void Start()
    {
        UnityEngine.Object.Destroy(base.GetComponent<UIPanel>());
        Vector3 localPosition = base.transform.localPosition;
        localPosition.z = -5f;
        base.transform.localPosition = localPosition;
    }

    /// <summary>
    /// Returns to NoSelected and runs a full Refresh, which also requests the portrait again.
    /// </summary>
    public void Reset()
    {
        this.FriendStatus = ItemInviteFriend.InviteFriendStatus.NoSelected;
        this.Refresh();
    }

    public void ShowInvitedLabel()
    {
        this.FriendStatus = ItemInviteFriend.InviteFriendStatus.Invited;
        this.disPlayFriendStatus(this.FriendStatus);
    }

    public void OnInviteSelect()
    {
        this.FriendStatus = ItemInviteFriend.InviteFriendStatus.SelectedForInvite;
        this.disPlayFriendStatus(this.FriendStatus);
    }

    public void OnCancelSelect()
    {
        this.FriendStatus = ItemInviteFriend.InviteFriendStatus.NoSelected;
        this.disPlayFriendStatus(this.FriendStatus);
    }

    /// <summary>
    /// Exactly one of the three objects stays active for each status.
    /// </summary>
    private void disPlayFriendStatus(ItemInviteFriend.InviteFriendStatus status)
    {
        if (status == ItemInviteFriend.InviteFriendStatus.Invited)
        {
            NGUITools.SetActive(this.selected, false);
            NGUITools.SetActive(this.inviteBtn, false);
            NGUITools.SetActive(this.invitedLabel, true);
        }
        else if (status == ItemInviteFriend.InviteFriendStatus.NoSelected)
        {
            NGUITools.SetActive(this.selected, false);
            NGUITools.SetActive(this.inviteBtn, true);
            NGUITools.SetActive(this.invitedLabel, false);
        }
        else if (status == ItemInviteFriend.InviteFriendStatus.SelectedForInvite)
        {
            NGUITools.SetActive(this.selected, true);
            NGUITools.SetActive(this.inviteBtn, false);
            NGUITools.SetActive(this.invitedLabel, false);
        }
    }

    /// <summary>
    /// Hides the portrait until OnTextureArrive shows it, and requests it again by URL on every
    /// call.
    /// </summary>
    public void Refresh()
    {
        this.disPlayFriendStatus(this.FriendStatus);
        ssLogger.LogWarning("ItemInviteFriend playerImage setActive false!");
        NGUITools.SetActive(this.playerImage.gameObject, false);
        ssNetTextureMgr.Instance.GetPortraitByUrl(this.PortraitURL, new OnFinishDownloadTexture(this.OnTextureArrive));
        if (!string.IsNullOrEmpty(this.UserName))
        {
            this.playerName.text = this.UserName;
        }
        else
        {
            this.playerName.text = string.Empty;
        }
    }

    public void Update()
    {
    }

    /// <summary>
    /// Shows the portrait object only on success and assigns the texture when it is not null. The
    /// widget is skipped when it is missing or destroyed, but the result is still logged.
    /// </summary>
    private void OnTextureArrive(bool bSuccess, Texture2D texture, string url, uint id)
    {
        if (this.playerImage != null)
        {
            NGUITools.SetActive(this.playerImage.gameObject, bSuccess);
        }
        if (bSuccess && texture != null)
        {
            if (this.playerImage != null)
            {
                this.playerImage.mainTexture = texture;
            }
            Debug.Log("Got texture at: " + url);
        }
        else
        {
            Debug.Log("Failed to get texture at: " + url);
        }
    }
}
