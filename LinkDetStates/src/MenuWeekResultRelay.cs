/*
 * Builds the end-of-week relay result screen, which ranks the player and friends by last week's
 * relay max score. ShowWeekResult stores the player's one-based rank. RebuildWidget either swaps
 * this menu for a congratulation prefab, for rank 1 to 3 with a nonzero score, or calls
 * ShowWeekRank. ShowWeekRank sorts the scores with ScoreCompare and instantiates up to four row
 * prefabs in m_Grid through FillFriend and FillSelf, and SetRank decorates each row. When nobody
 * has a score, OnClose returns to ViewGarage's star result with
 * ssFriendData.m_SelfLastWeekRankStar and destroys the menu.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class MenuWeekResultRelay : MenuComponent<MenuWeekResultRelay>
{
    public struct ScoreSort
    {
        public int  ID;
        public long Score;
    }

    /// <summary>
    /// Sorts in descending order: a positive x.Score - y.Score returns -1, so the higher score
    /// comes first. For 300 against 1201 the difference is -901, so it returns 1 and the 1201 entry
    /// goes ahead.
    /// </summary>
    public class ScoreCompare : IComparer<ScoreSort>
    {
        public int Compare(ScoreSort x, ScoreSort y)
        {
            long score = x.Score - y.Score;
            if (score > 0)
            {
                return -1;
            }
            if (score == 0)
            {
                return 0;
            }
            return 1;
        }
    }

    /// <summary>
    /// One-based relay rank from last week, set by ShowWeekResult. 0 lists friends only. 1 to 3
    /// with a nonzero own score leads to the crown prefab. 4 and higher adds the player's row under
    /// three friend rows.
    /// </summary>
    private int             lastSelfRank;
    private List<GameObject> list;
    public UIGrid m_Grid;
    public UIPanel m_Panel;
    public GameObject ConfirmBtn;

    /// <summary>
    /// rank is zero-based. Ranks 0 to 2 show a "FriendCrown" sprite plus the rank; higher ranks
    /// hide the crown. The label always shows rank + 1, so rank 3 reads "4".
    /// </summary>
    private void SetRank(GameObject obj, int rank)
    {
        if (rank < 3)
        {
            obj.transform.Find("RankMask").GetComponent<UISprite>().spriteName =  "FriendCrown" + rank;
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
    /// Draws one friend row, or nothing when the ID is not a key of ssFriendData.m_FriendList. The
    /// caller's index for that entry is consumed either way.
    /// </summary>
    private void FillFriend(uint id, int rank, long sortScore)
    {
        if (!ssFriendData.m_FriendList.ContainsKey(id))
        {
            return;
        }

        PlayerVisibleBaseInfoForFriendList base_info = ssFriendData.m_FriendList[id];
        GameObject obj = Instantiate(Resources.Load("UI/Normal/ItemWeekRankRelay")) as GameObject;
        obj.transform.parent = m_Grid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        // The row name is the sort score, which is the relay score times ten, written as plain
        // digits.
        obj.name = sortScore.ToString();

        //Name
        obj.transform.FindChild("Name").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref base_info.szName);

        //Score
        obj.transform.FindChild("Score").gameObject.SetActiveRecursively(true);
        obj.transform.FindChild("Score").GetComponent<UILabel>().text =
            ssUtil.FmtNum((long)base_info.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek);

        //Car Icon
        obj.transform.FindChild("CarIcon").GetComponent<UISprite>().spriteName =
            base_info.stRelayModeRecord.dwMaxScoreVehicleLastWeek.ToString();
        obj.transform.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();

        //Car Class
        sbyte Rate =
            ssGame.Instance.m_PlayerProfile.m_VehicleData[base_info.stRelayModeRecord.dwMaxScoreVehicleLastWeek].chRate;
        var type =
            (VEHICLE_TYPE)
            ssGame.Instance.m_PlayerProfile.m_VehicleData[base_info.stRelayModeRecord.dwMaxScoreVehicleLastWeek].
                bVehicleType;
        // Rate and type come from the player's profile vehicle data, indexed by the friend's best
        // vehicle from last week. A tank of rate 4 gives "FriendClassT4", a racing car gives
        // "FriendClassR4", and anything else gives "FriendClass4".
        string sprite = "FriendClass" + Rate;
        switch (type)
        {
            case VEHICLE_TYPE.VT_RACING:
                sprite = "FriendClassR" + Rate;
                break;
            case VEHICLE_TYPE.VT_TANK:
                sprite = "FriendClassT" + Rate;
                break;
        }
        obj.transform.FindChild("Class").GetComponent<UISprite>().spriteName = sprite;

        //Portrait
        UITexture portrait = obj.transform.FindChild("Portrait").GetComponent<UITexture>();
        // The portrait URL is cached by UID, then the texture manager fills the portrait for the
        // same UID.
        ssFriendData.m_PotraitURL[base_info.dwUID] = StringUtility.UTF8BytesToString(ref base_info.szPlayerPotraitURL);
        ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref base_info.szPlayerPotraitURL),
                                                  base_info.dwUID, ref portrait);
     
        //VIP 
        if (base_info.bVipLevel == 0)
        {
            obj.transform.FindChild("VIP").gameObject.SetActiveRecursively(false);
        }
        
        //Qzone VIP
        UISprite qzoneViplevelSprite = obj.transform.Find("Icon_QQVip").GetComponent<UISprite>();
        // The QQ VIP icon is shown only for a level above 0. The null check covers the component,
        // not the child lookup.
        if (qzoneViplevelSprite != null)
        {
            int qzoneviplevel = ssUtil.GetQQVipLevelByUID(base_info.dwUID);
            qzoneViplevelSprite.spriteName = ssUtil.GetQQVipSpriteName(qzoneviplevel);
            qzoneViplevelSprite.gameObject.SetActive(qzoneviplevel>0);
        }
        
        SetRank(obj, rank);
    }

    /// <summary>
    /// Draws the player's own row. It exits early for a zero relay score, the same case in which
    /// ShowWeekRank never adds the player to sortList.
    /// </summary>
    private void FillSelf(int rank, long sortScore)
    {
        PlayerVisibleBaseInfo base_info = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
        if (base_info.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek == 0)
        {
            return;
        }

        GameObject obj = Instantiate(Resources.Load("UI/Normal/ItemWeekRankRelay")) as GameObject;
        obj.transform.parent = m_Grid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        // This row's name goes through ssUtil.FmtNum, while friend rows use raw digits. The
        // nickname below is trimmed by ssUtil.ShortName with a limit of 6.
        obj.name = ssUtil.FmtNum(sortScore);

        //Name
        obj.transform.FindChild("Name").GetComponent<UILabel>().text = ssUtil.ShortName(ssPlayerInfo.NickName, 6);

        //Score
        obj.transform.FindChild("Score").gameObject.SetActiveRecursively(true);
        obj.transform.FindChild("Score").GetComponent<UILabel>().text =
            ssUtil.FmtNum((long)base_info.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek);

        //Car Icon
        obj.transform.FindChild("CarIcon").GetComponent<UISprite>().spriteName =
            base_info.stRelayModeRecord.dwMaxScoreVehicleLastWeek.ToString();
        obj.transform.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();

        //Backgrounds
        Transform backgroud = obj.transform.FindChild("BackGround");
        // Only the self row switches its inner background sprite to "InsidePanelBG1".
        var sprite = backgroud.FindChild("BackGround").GetComponent<UISlicedSprite>();
        sprite.spriteName = "InsidePanelBG1";

        //Car Class
        sbyte Rate =
            ssGame.Instance.m_PlayerProfile.m_VehicleData[base_info.stRelayModeRecord.dwMaxScoreVehicleLastWeek].chRate;
        var type =
            (VEHICLE_TYPE)
            ssGame.Instance.m_PlayerProfile.m_VehicleData[base_info.stRelayModeRecord.dwMaxScoreVehicleLastWeek].
                bVehicleType;
        string spritename = "FriendClass" + Rate;
        switch (type)
        {
            case VEHICLE_TYPE.VT_RACING:
                spritename = "FriendClassR" + Rate;
                break;
            case VEHICLE_TYPE.VT_TANK:
                spritename = "FriendClassT" + Rate;
                break;
        }
        obj.transform.FindChild("Class").GetComponent<UISprite>().spriteName = spritename;

        //Portrait
        UITexture portrait = obj.transform.FindChild("Portrait").GetComponent<UITexture>();
        ssFriendData.m_PotraitURL[base_info.stID.dwUID] = StringUtility.UTF8BytesToString(ref base_info.szPlayerPotraitURL);
        ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref base_info.szPlayerPotraitURL),
                                                  base_info.stID.dwUID, ref portrait);

        //VIP 
        if (ssVipData.m_VipLevel == 0)
        {
            // The player's VIP badge is hidden based on ssVipData.m_VipLevel, not on a field of
            // the base info.
            obj.transform.FindChild("VIP").gameObject.SetActiveRecursively(false);
        }
        
        //Qzone VIP
        UISprite qzoneViplevelSprite = obj.transform.Find("Icon_QQVip").GetComponent<UISprite>();
        if (qzoneViplevelSprite != null)
        {
            int qzoneviplevel = ssUtil.GetQQVipLevelByUID(base_info.stID.dwUID);
            qzoneViplevelSprite.spriteName = ssUtil.GetQQVipSpriteName(qzoneviplevel);
            qzoneViplevelSprite.gameObject.SetActive(qzoneviplevel > 0);
        }
        
        SetRank(obj, rank);
    }

    //恭喜本周前三名
    private void ShowCrown()
    {
        // Places the relay congratulation prefab under ViewGarage with zero position and unit
        // scale and initialises it with lastSelfRank. RebuildWidget hides this menu first.
        GameObject obj = Instantiate(Resources.Load("UI/Normal/MenuCongratulationRelay")) as GameObject;
        obj.transform.parent = ViewGarage.Instance.transform;
        obj.transform.localPosition = ssUtil.ZeroVect;
        obj.transform.localScale = ssUtil.OneVect;
        var script = obj.GetComponent<WeekCrownRelay>();
        script.Init(lastSelfRank);
    }

    public void ShowWeekRank()
    {
        PlayerVisibleBaseInfo base_info = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;

        List<ScoreSort> sortList = new List<ScoreSort>();
        foreach (PlayerVisibleBaseInfoForFriendList _base_info in ssFriendData.m_FriendList.Values)
        {
            if (_base_info.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek > 0)
            {
                var sort = new ScoreSort();
                sort.ID = (int) _base_info.dwUID;
                // Scores are widened to long and multiplied by ten, so 75 becomes 750 for a
                // friend. The player's entry below adds 1 (751), which puts the player ahead of
                // any friend with an equal score.
                sort.Score = (long) (_base_info.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek)*10;
                sortList.Add(sort);
            }
        }

        var selfSort = new ScoreSort();
        selfSort.ID = (int) ssPlayerInfo.ID;
        // selfSort is built unconditionally because the rank-4-and-up branch hands its Score to
        // FillSelf even though the sort does not use it there.
        selfSort.Score = (long) (base_info.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek)*10 + 1;
        if (base_info.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek > 0)
        {
            sortList.Add(selfSort);
        }

        sortList.Sort(new ScoreCompare());


        // Closing here destroys the menu and returns to ViewGarage before any row is created.
        if (sortList.Count <= 0) //没有一个人打过无尽模式
        {
            OnClose();
            return;
        }

        gameObject.SetActiveRecursively(true);
        // ConfirmBtn is hidden while rows are instantiated and becomes active again after layout.
        ConfirmBtn.SetActiveRecursively(false);
        if (lastSelfRank >= 4)
        {
            if (sortList.Count < 4)
            {
                ssLogger.LogWarning("What's wrong!!");
            }
            // One slot is kept back for the player's own entry in sortList. With 8 entries, ranks
            // 0 to 2 become friend rows; with 2 entries, only rank 0 does.
            for (int i = 0; i < Mathf.Min(3, sortList.Count - 1); ++i)
            {
                var id = (uint) sortList[i].ID;
                FillFriend(id, i, sortList[i].Score);
            }

            FillSelf(lastSelfRank - 1, selfSort.Score);
        }
        else if (lastSelfRank == 0)
        {
            // All of the top four entries go through FillFriend, and only IDs present in
            // m_FriendList produce rows.
            for (int i = 0; i < Mathf.Min(4, sortList.Count); ++i)
            {
                var id = (uint) sortList[i].ID;
                FillFriend(id, i, sortList[i].Score);
            }
        }
        else
        {
            // Reached through RebuildWidget only when the player's relay score is 0, so the player
            // is not in sortList. A direct call to ShowWeekRank draws the player via FillSelf at
            // its sorted index.
            for (int i = 0; i < Mathf.Min(4, sortList.Count); ++i)
            {
                var id = (uint) sortList[i].ID;
                    //简便判断方式，自己在排名前3则一定能排在好友列表前3
                if (id == ssPlayerInfo.ID)
                {
                    FillSelf(i, sortList[i].Score);
                }
                else
                {
                    FillFriend(id, i, sortList[i].Score);
                }
            }
        }

        // Lays out the rows, then clamps the parent UIDraggablePanel so scrolling stays inside the
        // content.
        m_Grid.Reposition();
        m_Grid.transform.parent.GetComponent<UIDraggablePanel>().RestrictWithinBounds(true);
        ConfirmBtn.SetActiveRecursively(true);
    }

    /// <summary>
    /// The crown path needs both a rank of 1 to 3 and a nonzero relay score. A rank of 1 to 3
    /// without a score falls through to the list.
    /// </summary>
    public override void RebuildWidget()
    {
        if (lastSelfRank > 0 && lastSelfRank <= 3 &&
            ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek > 0)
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
    /// lastSelfRank is stored before Visable(true) so that RebuildWidget and ShowWeekRank read the
    /// new rank.
    /// </summary>
    public void ShowWeekResult(int lastSelfRank)
    {
        this.lastSelfRank = lastSelfRank;
        Visable(true);
    }

    /// <summary>
    /// Drops the singleton's Target, asks ViewGarage to show the star result for
    /// ssFriendData.m_SelfLastWeekRankStar, then destroys this menu's GameObject.
    /// </summary>
    private void OnClose()
    {
        mInstance.Target = null;
        ViewGarage.Instance.ShowWeekResultStar(ssFriendData.m_SelfLastWeekRankStar);
        NGUITools.Destroy(gameObject);
    }
};
