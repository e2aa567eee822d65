/*
 * Builds the pop-up that ranks the player and friends by last week's best star-mode score.
 * ShowWeekResult stores the player's previous rank. RebuildWidget then either hides this menu and
 * shows a congratulation view for ranks 1 to 3, or calls ShowWeekRank. ShowWeekRank sorts friends
 * and self into one list and fills up to four rows through FillFriend and FillSelf, which both
 * finish through SetRank. When nobody has a score, OnClose hands control back to the garage and
 * destroys the menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Protocol;

public class MenuWeekResultStar : MenuComponent<MenuWeekResultStar>
{
    public UIGrid				m_Grid;
    public UIPanel				m_Panel;
    public GameObject			ConfirmBtn;

    /// <summary>
    /// The player's previous rank, counted from 1; 0 is handled as having no rank, and 4 or more as
    /// being outside the top three.
    /// </summary>
    int lastSelfRank = 0;

    List<GameObject> list = null;

    /// <summary>
    /// Pairs a player ID with a sort key; the key is the weekly score times ten, so the self entry
    /// can add one to win ties.
    /// </summary>
    public struct ScoreSort
    {
        public int ID;
        public long Score;
    }

    /// <summary>
    /// Orders entries by descending Score: x with the higher score returns -1 and so comes first.
    /// </summary>
    public class ScoreCompare : IComparer<ScoreSort>
    {
        public int Compare(ScoreSort x, ScoreSort y)
        {
            long tmp = x.Score - y.Score;
            if (tmp > 0)
                return -1;
            if (tmp == 0)
                return 0;
            return 1;
        }
    }

    /// <summary>
    /// rank is 0-based: ranks 0 to 2 set the mask sprite to "FriendCrown0" to "FriendCrown2", and
    /// every rank writes rank + 1 in the Rank label, so rank 4 shows "5" with the mask hidden.
    /// </summary>
    void SetRank(GameObject obj, int rank)
    {
        if(rank < 3)
        {
            obj.transform.Find("RankMask").GetComponent<UISprite>().spriteName = "FriendCrown" + rank;
            obj.transform.Find("Rank").GetComponent<UILabel>().text = (rank + 1).ToString();
        }
        else
        {
            obj.transform.Find("Rank").gameObject.SetActiveRecursively(true);
            obj.transform.Find("Rank").GetComponent<UILabel>().text = (rank + 1).ToString();
            obj.transform.Find("RankMask").gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Adds one row for a friend; an ID that is not a key of ssFriendData.m_FriendList adds no row,
    /// so any such entry in the sorted list is skipped silently.
    /// </summary>
    void FillFriend(uint id, int rank, long sortScore)
    {
        if (!ssFriendData.m_FriendList.ContainsKey(id))
            return;

        PlayerVisibleBaseInfoForFriendList data = ssFriendData.m_FriendList[id];
        // Every row is a new instance of the same prefab, parented under m_Grid with unit scale
        // and zero position so that the grid can lay it out.
        GameObject goFriend =  Instantiate(Resources.Load("UI/Normal/ItemWeekRankStar")) as GameObject;

        goFriend.transform.parent = m_Grid.transform;
        goFriend.transform.localScale = Vector3.one;
        goFriend.transform.localPosition = Vector3.zero;

        // The row's object name is the sort key as text, for example a 500-point friend is named
        // "5000".
        goFriend.name = (sortScore).ToString();

        goFriend.transform.FindChild("Name").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref data.szName);
        goFriend.transform.FindChild("Score").gameObject.SetActiveRecursively(true);
        goFriend.transform.FindChild("Score").GetComponent<UILabel>().text =
            ssUtil.FmtNum(data.stStarModeRecord.dwMaxScoreValueLastWeek);
        goFriend.transform.FindChild("CarIcon").GetComponent<UISprite>().spriteName =
            data.stStarModeRecord.dwMaxScoreVehicleLastWeek.ToString();
        goFriend.transform.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();

        // A missing vehicle record is logged and the row is finished without the class sprite and
        // the extra details below.
        if (ssGame.Instance.m_PlayerProfile.GetVehicleParam(data.stStarModeRecord.dwMaxScoreVehicleLastWeek) == null)
        {
            ssLogger.LogErrorFinalDistribution("Can not find Car By ID " + data.stStarModeRecord.dwMaxScoreVehicleLastWeek);
            SetRank(goFriend, rank);
            return;
        }

        sbyte s = ssGame.Instance.m_PlayerProfile.m_VehicleData[data.stStarModeRecord.dwMaxScoreVehicleLastWeek].chRate;
        VEHICLE_TYPE type =
            (VEHICLE_TYPE)
            ssGame.Instance.m_PlayerProfile.m_VehicleData[data.stStarModeRecord.dwMaxScoreVehicleLastWeek].bVehicleType;
        // The class sprite name joins a prefix with the vehicle's rate: a race vehicle with rate 3
        // gives "FriendClassR3", a gunner gives "FriendClassT3", any other type "FriendClass3".
        string rateStr = "FriendClass" + s;
        if (type == VEHICLE_TYPE.VEHICLE_RACE)
            rateStr = "FriendClassR" + s;
        else if (type == VEHICLE_TYPE.VEHICLE_GUNNER)
            rateStr = "FriendClassT" + s;

        goFriend.transform.FindChild("Class")
            .GetComponent<UISprite>().spriteName = rateStr;
        UITexture potrait = goFriend.transform.FindChild("Portrait").GetComponent<UITexture>();

        // The portrait URL is also stored in ssFriendData.m_PotraitURL under the player's UID
        // before the texture is requested for this row's Portrait.
        ssFriendData.m_PotraitURL[data.dwUID] = StringUtility.UTF8BytesToString(ref data.szPlayerPotraitURL);
        ssNetTextureMgr.Instance.GetPortraitByUrl(
                        
                        StringUtility.UTF8BytesToString(ref data.szPlayerPotraitURL),
            data.dwUID,
            ref potrait);

        if (data.bVipLevel == 0)
            goFriend.transform.FindChild("VIP").gameObject.SetActiveRecursively(false);

        UISprite tmpQQVip = goFriend.transform.Find("Icon_QQVip").GetComponent<UISprite>();
        // The QQ VIP icon is shown only for a level above 0, with the sprite chosen for that
        // level.
        if (tmpQQVip != null)
        {
            int iQQVipLv = ssUtil.GetQQVipLevelByUID(data.dwUID);
            tmpQQVip.spriteName = ssUtil.GetQQVipSpriteName(iQQVipLv);
            tmpQQVip.gameObject.SetActive(iQQVipLv > 0);
        }

        SetRank(goFriend, rank);
    }

    /// <summary>
    /// Adds the player's own row, or none when last week's best score is 0; unlike FillFriend it
    /// has no check for a missing vehicle entry before it reads m_VehicleData.
    /// </summary>
    void FillSelf(int rank, long sortScore)
    {
        PlayerVisibleBaseInfo data = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
        if (data.stStarModeRecord.dwMaxScoreValueLastWeek == 0)
            return;

        GameObject goFriend = Instantiate(Resources.Load("UI/Normal/ItemWeekRankStar")) as GameObject;

        goFriend.transform.parent = m_Grid.transform;
        goFriend.transform.localScale = Vector3.one;
        goFriend.transform.localPosition = Vector3.zero;

        goFriend.name = (sortScore).ToString();

        goFriend.transform.FindChild("Name").GetComponent<UILabel>().text = ssUtil.ShortName(ssPlayerInfo.NickName, 6);
        goFriend.transform.FindChild("Score").gameObject.SetActiveRecursively(true);
        goFriend.transform.FindChild("Score").GetComponent<UILabel>().text =
            ssUtil.FmtNum(data.stStarModeRecord.dwMaxScoreValueLastWeek);
        goFriend.transform.FindChild("CarIcon").GetComponent<UISprite>().spriteName =
            data.stStarModeRecord.dwMaxScoreVehicleLastWeek.ToString();
        goFriend.transform.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();

        Transform backGroundTrans = goFriend.transform.FindChild("BackGround");
        UISlicedSprite slicedSprite = backGroundTrans.FindChild("BackGround").GetComponent<UISlicedSprite>();
        // Only the self row swaps its background sprite, which marks it among the friend rows.
        slicedSprite.spriteName = "InsidePanelBG1"; //Change to highlight

        sbyte s = ssGame.Instance.m_PlayerProfile.m_VehicleData[data.stStarModeRecord.dwMaxScoreVehicleLastWeek].chRate;
        VEHICLE_TYPE type =
            (VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[data.stStarModeRecord.dwMaxScoreVehicleLastWeek].bVehicleType;
        string rateStr = "FriendClass" + s;
        if (type == VEHICLE_TYPE.VEHICLE_RACE)
            rateStr = "FriendClassR" + s;
        else if (type == VEHICLE_TYPE.VEHICLE_GUNNER)
            rateStr = "FriendClassT" + s;

        goFriend.transform.FindChild("Class")
            .GetComponent<UISprite>().spriteName = rateStr;
        UITexture potrait = goFriend.transform.FindChild("Portrait").GetComponent<UITexture>();

        ssFriendData.m_PotraitURL[data.stID.dwUID] = StringUtility.UTF8BytesToString(ref data.szPlayerPotraitURL);
        ssNetTextureMgr.Instance.GetPortraitByUrl(
            StringUtility.UTF8BytesToString(ref data.szPlayerPotraitURL),
            data.stID.dwUID,
            ref potrait);

        // The own VIP state comes from ssVipData rather than the visible info used for friends.
        if (ssVipData.m_VipLevel == 0)
            goFriend.transform.FindChild("VIP").gameObject.SetActiveRecursively(false);

        UISprite tmpQQVip = goFriend.transform.Find("Icon_QQVip").GetComponent<UISprite>();
        if (tmpQQVip != null)
        {
            int iQQVipLv = ssUtil.GetQQVipLevelByUID(data.stID.dwUID);
            tmpQQVip.spriteName = ssUtil.GetQQVipSpriteName(iQQVipLv);
            tmpQQVip.gameObject.SetActive(iQQVipLv > 0);
        }

        SetRank(goFriend, rank);
    }

    /// <summary>
    /// Places the congratulation prefab under the garage view and passes it the stored rank.
    /// </summary>
    void ShowCrown()
    {
        GameObject goFriend = Instantiate(Resources.Load("UI/Normal/MenuCongratulationStar")) as GameObject;

        goFriend.transform.parent = ViewGarage.Instance.transform;
        goFriend.transform.localPosition = ssUtil.ZeroVect;
        goFriend.transform.localScale = ssUtil.OneVect;

        WeekCrownStar weekCrown = goFriend.GetComponent<WeekCrownStar>();
        weekCrown.Init(lastSelfRank);
    }

    /// <summary>
    /// Collects every friend with a score above zero, adds self when self has a score, and sorts
    /// the list. An empty list closes the menu; otherwise rows are filled while ConfirmBtn is
    /// hidden.
    /// </summary>
    public void ShowWeekRank()
    {
        PlayerVisibleBaseInfo stSelfVisible = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
        List<ScoreSort> tmpList = new List<ScoreSort>();
        foreach (var item in ssFriendData.m_FriendList.Values)
        {
            if (item.stStarModeRecord.dwMaxScoreValueLastWeek > 0)
            {
                ScoreSort sortItem;
                sortItem.ID = (int)item.dwUID;
                // Keys are score times ten so that self can be placed above ties: a friend with
                // 500 gets 5000, self with 500 gets 5001 and sorts first.
                sortItem.Score = (int)(item.stStarModeRecord.dwMaxScoreValueLastWeek * 10);
                tmpList.Add(sortItem);
            }
        }

        ScoreSort sortItemSelf;
        sortItemSelf.ID = (int)ssPlayerInfo.ID;
        sortItemSelf.Score = (int)(stSelfVisible.stStarModeRecord.dwMaxScoreValueLastWeek * 10 + 1);

        if (stSelfVisible.stStarModeRecord.dwMaxScoreValueLastWeek > 0)
            tmpList.Add(sortItemSelf);

        tmpList.Sort(new ScoreCompare());
        
        if (tmpList.Count <= 0)
        {
            OnClose();
            return;
        }
        
        gameObject.SetActiveRecursively(true);
        ConfirmBtn.SetActiveRecursively(false);

        // Rank 4 or lower: up to three entries from the top of the sorted list (never the whole
        // list) go through FillFriend, then the self row is added with the stored rank, e.g. rank
        // 6 gives row rank 5 and the label "6".
        if (lastSelfRank >= 4)
        {
            if (tmpList.Count < 4)
            {
                ssLogger.LogWarning("What's wrong!!");
            }
            
            int cnt = Mathf.Min(3, tmpList.Count - 1);
            for (int i = 0; i < cnt; ++i)
            {
                uint friendUID = (uint)tmpList[i].ID;
                FillFriend(friendUID, i, tmpList[i].Score);
            }
            FillSelf(lastSelfRank - 1, sortItemSelf.Score);
        }
        else if (lastSelfRank == 0)
        {
            int cnt = Mathf.Min(4, tmpList.Count);
            for (int i = 0; i < cnt; ++i)
            {
                uint friendUID = (uint)tmpList[i].ID;
                FillFriend(friendUID, i, tmpList[i].Score);
            }
        }
        else
        {
            // Ranks 1 to 3: up to four entries, with the entry whose ID equals the player's own
            // routed to FillSelf so it gets the highlighted row.
            int cnt = Mathf.Min(4, tmpList.Count);
            for (int i = 0; i < cnt; ++i)
            {
                uint friendUID = (uint)tmpList[i].ID;
                if (friendUID == ssPlayerInfo.ID)
                {
                    FillSelf(i, tmpList[i].Score);
                }
                else
                {
                    FillFriend(friendUID, i, tmpList[i].Score);
                }
            }
        }

        // The grid is laid out only after all rows exist; its parent must carry a
        // UIDraggablePanel, which then pulls the content back inside its bounds.
        m_Grid.Reposition();
        m_Grid.transform.parent.GetComponent<UIDraggablePanel>().RestrictWithinBounds(true);

        ConfirmBtn.SetActiveRecursively(true);
    }

    void AddDebugInfo()
    {
    }

    /// <summary>
    /// A crown is shown only for a stored rank of 1 to 3 together with a nonzero own score; every
    /// other case, including rank 0, builds the list.
    /// </summary>
    public override void RebuildWidget()
    {
        if (lastSelfRank > 0
            && lastSelfRank <= 3
            && ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stStarModeRecord.dwMaxScoreValueLastWeek > 0)
        {
            gameObject.SetActiveRecursively(false);
            ShowCrown();
        }
        else
        {
            ShowWeekRank();
        }
    }

    /// <summary>
    /// The rank is stored before Visable(true) so that RebuildWidget, which reads it, sees the new
    /// value.
    /// </summary>
    public void ShowWeekResult(int lastSelfRank)
    {
        this.lastSelfRank = lastSelfRank;
        Visable(true);
    }

    /// <summary>
    /// Releases the loading indicator first and re-enables ConfirmBtn last, whatever the outcome. A
    /// failed transport result goes to the network's default handler, and a server-side failure is
    /// shown as a pop-up with the tip text.
    /// </summary>
    void ResponseClearLastWeekRank(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.emCSMsgResult_Successful)
        {
            CSResFriendClearLastWeekRankPara para = msg.stMsgPara.stResFriendClearLastWeekRankPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                switch (lastSelfRank)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                }
                
                if (lastSelfRank <= 3)
                {
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null,
                    string.Empty,
                    string.Empty,
                    ssUtil.GetTipsString(para.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }

        ConfirmBtn.SetActiveRecursively(true);
    }

    /// <summary>
    /// Clears the shared instance target before the object is destroyed, and asks the garage to
    /// show the week result again using ssFriendData.m_SelfLastWeekRank rather than the stored
    /// rank.
    /// </summary>
    void OnClose()
    {
        mInstance.Target = null;
        ViewGarage.Instance.ShowWeekResult(ssFriendData.m_SelfLastWeekRank);
        NGUITools.Destroy(gameObject);
    }

    
}
