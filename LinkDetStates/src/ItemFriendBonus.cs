/*
 * Displays one friend-invitation award row and lets the player claim it. Init stores the award,
 * writes the friend target and trophy count, and switches among three backgrounds by bAwardStatus.
 * OnGetAward sends a claim request only when the status is 1. On success the response handler
 * marks the matching entry in the shared ssPlayerInfo invitation list as 2, marks the local award
 * as 2, shows the already-got background and refreshes the top navigation menu. Init must run
 * before OnGetAward, since both that method and the response handler read _award.
 */
using UnityEngine;

public class ItemFriendBonus : MonoBehaviour
{
    public UILabel friendBounsDesc;
    public UILabel BounsNum;
    public UnityEngine.GameObject canGetBk;
    public UnityEngine.GameObject alreadyGotBk;
    public UnityEngine.GameObject lockedBK;
    public UISprite m_Diamond;

    /// <summary>
    /// Award shown by this row, set by Init and read again when the claim response arrives, so the
    /// row must keep the same award until then.
    /// </summary>
    private Protocol.FriendInvitationAwardInfo _award = null;
    public void Init(Protocol.FriendInvitationAwardInfo award)
    {
        _award = award;
        // A null award leaves the labels and backgrounds as they were.
        if(null != _award)
        {
            friendBounsDesc.text = "Friends >=" + _award.wTgtFriendNum.ToString();
            BounsNum.text = "x" + _award.dwAwardTrophyNum.ToString();
            // Exactly one of the three backgrounds ends up active: 1 shows claimable, 2 shows
            // received, and any other value, such as 0, falls to the locked case.
            if (_award.bAwardStatus == 1)
            {
                canGetBk.SetActiveRecursively(true);
                alreadyGotBk.SetActiveRecursively(false);
                lockedBK.SetActiveRecursively(false);
            }
            else if (_award.bAwardStatus == 2)
            {
                canGetBk.SetActiveRecursively(false);
                alreadyGotBk.SetActiveRecursively(true);
                lockedBK.SetActiveRecursively(false);
            }
            else
            {
                canGetBk.SetActiveRecursively(false);
                alreadyGotBk.SetActiveRecursively(false);
                lockedBK.SetActiveRecursively(true);
            }
        }
        
    }

    void OnGetAward()
    {
        // Only status 1 sends a claim; a received (2) or locked award does nothing.
        if (_award.bAwardStatus == 1)
        {
            ReqReqFriendGetInvitationAwardPara(_award.bAwardID);
        }
        else if (_award.bAwardStatus == 2)
        {
            //Already Got
        }
    }

    void ReqReqFriendGetInvitationAwardPara(byte id)
    {
        // Builds a message of the claim request type, puts the award ID into its parameter block,
        // and sends it with ResFriendGetInvitationAwardPara as the reply callback.
        Protocol.CSMsg reqMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.MSGID_REQ_REQ_FRIEND_GET_INVITATION_AWARD_PARA); ;
        Protocol.CSReqFriendGetInvitationAwardPara req = reqMsg.stMsgPara.stReqFriendGetInvitationAwardPara;
        req.bAwardID = id;
        Network.Instance.SendCSMsg(ref reqMsg, ResFriendGetInvitationAwardPara);
    }

    void ResFriendGetInvitationAwardPara(CSMsgResult result, Protocol.CSMsg msg)
    {
        // A transport failure goes to the network default error handler; a delivered reply whose
        // result info reports failure shows a popup with the tip text for that result instead.
        if (result == CSMsgResult.Successful)
        {
            Protocol.CSResFriendGetInvitationAwardPara resMsg = msg.stMsgPara.stResFriendGetInvitationAwardPara;
            if (ssUtil.IsSuccessfulResponse((resMsg.stResultInfo)))
            {
                Protocol.CSResFriendGetInvitationInfoPara playerData = ssPlayerInfo.Instance.m_stFriendInvitationInfo;
                // The cached list is updated before the row so screens reading ssPlayerInfo see
                // the award as received; only the first bInfoNum entries are searched, and the
                // first one with the same ID is changed.
                if (null != playerData)
                {
                    for (int i = 0; i < playerData.bInfoNum; i++)
                    {
                        if (playerData.astFriendInvitationAwardInfo[i].bAwardID == _award.bAwardID)
                        {
                            playerData.astFriendInvitationAwardInfo[i].bAwardStatus = 2;//Is Received Award
                            break;
                        }
                    }
                    _award.bAwardStatus = 2;
                    canGetBk.SetActiveRecursively(false);
                    alreadyGotBk.SetActiveRecursively(true);
                    lockedBK.SetActiveRecursively(false);
                    // Refreshes the top navigation menu so its display reflects the claim.
                    MenuComponent<MenuTopNav>.Refresh();
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(resMsg.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
}
