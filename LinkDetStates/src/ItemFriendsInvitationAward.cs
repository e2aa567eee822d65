/*
 * Draws one friend-invitation reward tile and lets the player claim it. SetAward stores the
 * server's award record, and Refresh styles the tile by its status byte: 1 is collectible, 2
 * collected, anything else locked. OnAwardCollect sends a claim only for status 1. A successful
 * reply marks the award collected both in this tile and in the player's cached invitation info,
 * then redraws the tile and the top navigation.
 */
using UnityEngine;

public class ItemFriendsInvitationAward : MonoBehaviour
{
    public GameObjectGroup background;

    public UILabel friendsCount;
    public UILabel diamondsCount;

    public UISprite icon;

    /// <summary>
    /// The award record drawn by this tile; SetAward assigns it and the claim reply sets its status
    /// to 2.
    /// </summary>
    public Protocol.FriendInvitationAwardInfo info;

    public void SetAward(Protocol.FriendInvitationAwardInfo info)
    {
        this.info = info;
        this.Refresh();
    }

    /// <summary>
    /// Reads info without a null check, so SetAward must run first. Collected and locked tiles dim
    /// the icon to 40% alpha. The diamond count keeps one colour for collectible and collected
    /// tiles and turns dark gray when locked.
    /// </summary>
    public void Refresh()
    {
        this.icon.color = Color.white;
        Color value = Color.white;
        switch (this.info.bAwardStatus)
        {
            case 1:
                this.background.SetCurrent("Collect");
                this.friendsCount.color = Color.white;
                this.diamondsCount.color = new Color(0.24705882f, 0.52156866f, 0.7490196f);
                this.icon.color = value;
                break;
            case 2:
                this.background.SetCurrent("Collected");
                value.a *= 0.4f;
                this.icon.color = value;
                this.friendsCount.color = new Color(0.78431374f, 0.78431374f, 0.78431374f);
                this.diamondsCount.color = new Color(0.24705882f, 0.52156866f, 0.7490196f);
                break;
            default:
                this.background.SetCurrent("Locked");
                value.a *= 0.4f;
                this.icon.color = value;
                this.friendsCount.color = new Color(0.4117647f, 0.4117647f, 0.4117647f);
                this.diamondsCount.color = new Color(0.23529412f, 0.23529412f, 0.23529412f);
                break;
        }
        // The localized friend-count format is filled with the number of friends this award
        // requires.
        this.friendsCount.text = string.Format(Localization.instance.Get("FriendBonusCount"), this.info.wTgtFriendNum);
        this.diamondsCount.text = this.info.dwAwardTrophyNum.ToString();
    }

    /// <summary>
    /// Ignored unless the record exists and is in the collectible state 1.
    /// </summary>
    public void OnAwardCollect()
    {
        if (this.info != null && this.info.bAwardStatus == 1)
        {
            this.ReqReqFriendGetInvitationAwardPara(this.info.bAwardID);
        }
    }

    /// <summary>
    /// Builds the claim message carrying the award ID; the reply goes to
    /// ResFriendGetInvitationAwardPara.
    /// </summary>
    private void ReqReqFriendGetInvitationAwardPara(byte id)
    {
        Protocol.CSMsg cSMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSMSGID_REQFRIENDGETINVITATIONAWARD);
        Protocol.CSReqFriendGetInvitationAwardPara stReqFriendGetInvitationAwardPara = cSMsg.stMsgPara.stReqFriendGetInvitationAwardPara;
        stReqFriendGetInvitationAwardPara.bAwardID = id;
        Network.Instance.SendCSMsg(ref cSMsg, new CSMsgDelegate(this.ResFriendGetInvitationAwardPara), null);
    }

    /// <summary>
    /// A transport failure goes to the network's default handler, and a server error shows its tip
    /// text in a popup.
    /// </summary>
    private void ResFriendGetInvitationAwardPara(CSMsgResult result, Protocol.CSMsg msg)
    {
        if (result == CSMsgResult.Ret_Success)
        {
            Protocol.CSResFriendGetInvitationAwardPara stResFriendGetInvitationAwardPara = msg.stMsgPara.stResFriendGetInvitationAwardPara;
            if (ssUtil.IsSuccessfulResponse(stResFriendGetInvitationAwardPara.stResultInfo))
            {
                Protocol.CSResFriendGetInvitationInfoPara stFriendInvitationInfo = ssPlayerInfo.Instance.m_stFriendInvitationInfo;
                if (this.info != null)
                {
                    // Only the first bInfoNum entries are valid, and only the first with the same
                    // award ID is set to 2.
                    for (int i = 0; i < (int)stFriendInvitationInfo.bInfoNum; i++)
                    {
                        if (stFriendInvitationInfo.astFriendInvitationAwardInfo[i].bAwardID == this.info.bAwardID)
                        {
                            stFriendInvitationInfo.astFriendInvitationAwardInfo[i].bAwardStatus = 2;
                            break;
                        }
                    }
                    this.info.bAwardStatus = 2;
                    this.Refresh();
                    MenuComponent<MenuTopNav>.Refresh();
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(stResFriendGetInvitationAwardPara.stResultInfo), new object[0]);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
}
