/*
 * Fills one friend row of a fund list from that friend's base info. FillData looks up the friend's
 * fund status and gold amount in the static ssFriendFundData tables and does nothing unless both
 * tables hold the friend's UID. It then sets the name, a weekly score block, at most one action
 * button, the portrait and the QQ VIP icon, and routes active child UIButtonMessage events to the
 * given target. UID keeps the friend currently shown, and Reset sets it back to 0.
 */
using System;
using Protocol;
using UnityEngine;

public class ItemFundData : MonoBehaviour
{
    //Cache	
    public UInt32 UID = 0;

    void Start()
    {
    }

    void OnEnable()
    {
        // Any UIPanel on the row is destroyed each time the row is enabled, so the row has no
        // panel of its own while active.
        UIPanel panel = GetComponent<UIPanel>();
        if (null != panel)
        {
            NGUITools.Destroy(panel);
        }
    }

    public void Reset(GameObject prefab)
    {
        // Only the cached UID is cleared; labels and buttons keep their last values until the next
        // FillData.
        UID = 0;
    }

    public void FillData(PlayerVisibleBaseInfoForFriendList itemData, GameObject MessageTarget)
    {
        PlayerVisibleBaseInfoForFriendList data = itemData;
        GameObject item = this.gameObject;
        // Both fund tables must contain the UID; otherwise the whole row, UID included, is left as
        // it was.
        if (ssFriendFundData.m_FriendFundStatueList.ContainsKey(data.dwUID) && ssFriendFundData.m_FriendFundGoldNumList.ContainsKey(data.dwUID))
        {
            byte fundStatus = ssFriendFundData.m_FriendFundStatueList[data.dwUID];
            uint goldNum = ssFriendFundData.m_FriendFundGoldNumList[data.dwUID];

            FriendFundProc.EFundBtnState btnState = FriendFundProc.GetFundBtnState(fundStatus);

            UID = data.dwUID;
            // The name is shortened by ssUtil.ShortName with a limit of 6 before display.
            string name = ssUtil.ShortName(ref data.szName, 6);
            item.transform.FindChild("Name").GetComponent<UILabel>().text = name;

            // The score block picks one of three states: this week's best if positive, else last
            // week's best under a last-week caption, else the no-score label. For example, this
            // week 0 and last week 1500 shows only lastWeekScore and lastScore, with 1500
            // formatted.
            if (data.ullEnlareMaxSingleGameScoreThisWeek > 0)
            {
                item.transform.FindChild("Score").gameObject.SetActiveRecursively(true);
                item.transform.FindChild("Score").GetComponent<UILabel>().text = ssUtil.FmtNum((long)data.ullEnlareMaxSingleGameScoreThisWeek);
                item.transform.FindChild("NonScore").gameObject.SetActiveRecursively(false);
                item.transform.FindChild("lastWeekScore").gameObject.SetActiveRecursively(false);
                item.transform.FindChild("lastScore").gameObject.SetActiveRecursively(false);
            }
            else if(data.ullEnlareMaxSingleGameScoreLastWeek > 0)
            {
                item.transform.FindChild("Score").gameObject.SetActiveRecursively(false);
                item.transform.FindChild("lastWeekScore").gameObject.SetActiveRecursively(true); 
                item.transform.FindChild("lastScore").gameObject.SetActiveRecursively(true);
                item.transform.FindChild("lastScore").GetComponent<UILabel>().text = ssUtil.FmtNum((long)data.ullEnlareMaxSingleGameScoreLastWeek);
                item.transform.FindChild("NonScore").gameObject.SetActiveRecursively(false);
            }
            else
            {
                item.transform.FindChild("Score").gameObject.SetActiveRecursively(false);
                item.transform.FindChild("NonScore").gameObject.SetActiveRecursively(true);
                item.transform.FindChild("lastWeekScore").gameObject.SetActiveRecursively(false);
                item.transform.FindChild("lastScore").gameObject.SetActiveRecursively(false);
            }
            

            GameObject btnGet = item.transform.FindChild("ButtonGet").gameObject;
            GameObject btnInvite = item.transform.FindChild("ButtonInvite").gameObject;
            GameObject btnWait = item.transform.FindChild("ButtonWaiting").gameObject;

            // All three buttons are hidden first so at most one ends up active.
            btnGet.SetActiveRecursively(false);
            btnInvite.SetActiveRecursively(false);
            btnWait.SetActiveRecursively(false);

            // EFS_None leaves every button hidden. Take and Invite appear only when the friend has
            // no m_InGameFriendFlag entry or that entry is 0; with a nonzero flag no button shows.
            // Wait ignores the flag.
            if (btnState == FriendFundProc.EFundBtnState.EFS_None)
            {
                //0 None
            }
            else if ((btnState == FriendFundProc.EFundBtnState.EFS_Take) && (!ssFriendData.m_InGameFriendFlag.ContainsKey(UID) || (ssFriendData.m_InGameFriendFlag.ContainsKey(UID) && ssFriendData.m_InGameFriendFlag[UID] == 0)) )
            {
                //1 Green Tick Mark 领取
                btnGet.SetActiveRecursively(true);
                btnGet.transform.FindChild("Text").GetComponent<UILabel>().text = Localization.instance.Get("FundMsg_BtnStrGet");
                // Each shown button pairs its localized caption with the friend's gold amount from
                // the fund table.
                btnGet.transform.FindChild("TextVal").GetComponent<UILabel>().text = goldNum.ToString();
            }
            else if ((btnState == FriendFundProc.EFundBtnState.EFS_Invite) && (!ssFriendData.m_InGameFriendFlag.ContainsKey(UID) || (ssFriendData.m_InGameFriendFlag.ContainsKey(UID) && ssFriendData.m_InGameFriendFlag[UID] == 0)))
            {
                //2 Red Tick Mark 邀请
                btnInvite.SetActiveRecursively(true);
                btnInvite.transform.FindChild("Text").GetComponent<UILabel>().text = Localization.instance.Get("FundMsg_BtnStrInvite");
                btnInvite.transform.FindChild("TextVal").GetComponent<UILabel>().text = goldNum.ToString();
            }
            else if ( btnState == FriendFundProc.EFundBtnState.EFS_Wait )
            {
                //3 Yellow Tick Mark 等待 
                btnWait.SetActiveRecursively(true);
                btnWait.transform.FindChild("Text").GetComponent<UILabel>().text = Localization.instance.Get("FundMsg_BtnStrWaiting");
                btnWait.transform.FindChild("TextVal").GetComponent<UILabel>().text = goldNum.ToString();
            }

            UITexture portrait = item.transform.FindChild("Portrait").GetComponent<UITexture>();
            // The portrait texture is passed by ref to the texture manager together with this
            // friend's UID.
            ssNetTextureMgr.Instance.GetPortraitByID(data.dwUID, ref portrait);

            // GetComponentsInChildren without includeInactive skips inactive objects, so only the
            // button left active above and other active children get MessageTarget.
            UIButtonMessage[] btnMsgs = item.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage btnMsg in btnMsgs)
            {
                btnMsg.target = MessageTarget;
            }

            //OCT2 list icon
            UISprite qqVipSprite = this.transform.Find("Icon_QQVip").GetComponent<UISprite>();
            // Transform.Find looks for a direct child named Icon_QQVip. The sprite name for the
            // VIP level is set either way, and the icon shows only for a level above 0.
            if (qqVipSprite != null)
            {
                int qqVipLevel = ssUtil.GetQQVipLevelByUID(data.dwUID);
                qqVipSprite.spriteName = ssUtil.GetQQVipSpriteName(qqVipLevel);
                qqVipSprite.gameObject.SetActive(qqVipLevel > 0);
            }
        }
    }
}
