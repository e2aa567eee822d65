/*
 * Builds the end-of-week result screen for DF mode, which ranks the player and friends by last
 * week's main-weapon high score. ShowWeekResult stores the player's one-based rank from last week.
 * RebuildWidget then either hides this menu and spawns a congratulation prefab, for rank 1 to 3
 * with a nonzero score, or calls ShowWeekRank. ShowWeekRank sorts the scores in descending order
 * through ScoreCompare and instantiates up to four row prefabs in m_Grid via FillFriend and
 * FillSelf. SetRank marks each row with a crown or a rank label. If there are no scores at all,
 * OnClose hands control back to ViewGarage with ssFriendData.m_SelfLastWeekRank and destroys this
 * menu.
 */
using UnityEngine;
using Protocol;
using System.Collections;
using System.Collections.Generic;

public class MenuWeekResultDF : MenuComponent<MenuWeekResultDF>
{
    /// <summary>
    /// One-based rank from last week, set by ShowWeekResult. 0 takes the friends-only branch in
    /// ShowWeekRank. 1 to 3 leads to the crown path in RebuildWidget when the player's own score is
    /// nonzero. 4 or more adds the player's row below three friend rows.
    /// </summary>
    private int                         lastSelfRank;
    private List<GameObject>            list ;
    public UIGrid                       m_Grid;
    public UIPanel                      m_Panel;
    public GameObject                   ConfirmBtn;
    
    /// <summary>
    /// rank is zero-based. Ranks 0 to 2 get a crown sprite named "FriendCrown" plus the rank. Rank
    /// 3 and up hide the crown and show only the label. The label is always rank + 1, so rank 5
    /// shows "6".
    /// </summary>
    private void SetRank(GameObject obj,int rank)
    {
        if(rank < 3)
        {
            obj.transform.Find("RankMask").GetComponent<UISprite>().spriteName = "FriendCrown"+rank.ToString();
            obj.transform.Find("Rank").GetComponent<UILabel>().text = (rank+1).ToString();
        }
        else
        {
            obj.transform.Find("Rank").gameObject.SetActiveRecursively(true);
            obj.transform.Find("Rank").GetComponent<UILabel>().text = (rank+1).ToString();
            obj.transform.Find("RankMask").gameObject.SetActiveRecursively(false);
        }
    }

    public struct ScoreSort
    {
        public int ID;
        public long Score;
    }

    /// <summary>
    /// Orders entries by descending Score using the sign of x.Score - y.Score. For x = 50 and y =
    /// 31 the difference is 19, so it returns -1 and x goes first; equal scores return 0.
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
            else if (score == 0)
            {
                return 0;
            }
            return 1;
        }
    }
    
    /// <summary>
    /// Adds one friend row to m_Grid. An ID that is not a key of ssFriendData.m_FriendList adds
    /// nothing, but the caller's loop index for that entry is still used up.
    /// </summary>
    private void FillFriend(uint id, int rank, long sortScore)
    {
        if (!ssFriendData.m_FriendList.ContainsKey(id))
        {
            return;
        }

        PlayerVisibleBaseInfoForFriendList base_info = ssFriendData.m_FriendList[id];
        GameObject obj = Instantiate(Resources.Load("UI/Normal/ItemWeekRankDF")) as GameObject;
        obj.transform.parent = m_Grid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        // The row name holds the sort score (the high score times ten) as plain digits.
        obj.name = sortScore.ToString();

        //Name
        obj.transform.FindChild("Name").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref base_info.szName);

        //Score
        obj.transform.FindChild("Score").gameObject.SetActiveRecursively(true);
        obj.transform.FindChild("Score").GetComponent<UILabel>().text = ssUtil.FmtNum((long)base_info.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore);

        //Car Icon
        obj.transform.FindChild("CarIcon").GetComponent<UISprite>().spriteName = base_info.stLastWeekDFModeVisibleInfo.dwCarID.ToString();
        obj.transform.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();

        //Car Class
        sbyte Rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[base_info.stLastWeekDFModeVisibleInfo.dwCarID].chRate;
        // Rate and type are looked up in the player's profile vehicle data by the friend's car ID.
        // A racing car of rate 2 gives "FriendClassR2", a tank gives "FriendClassT2", and any
        // other type gives "FriendClass2".
        VEHICLE_TYPE type = (VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[base_info.stLastWeekDFModeVisibleInfo.dwCarID].bVehicleType;
        string sprite = "FriendClass" + Rate.ToString();
        switch (type)
        {
            case VEHICLE_TYPE.VT_RACING:
                sprite = "FriendClassR" + Rate.ToString();
                break;
            case VEHICLE_TYPE.VT_TANK:
                sprite = "FriendClassT" + Rate.ToString();
                break;
        }
        obj.transform.FindChild("Class").GetComponent<UISprite>().spriteName = sprite;

        //Portrait
        UITexture portrait = obj.transform.FindChild("Portrait").GetComponent<UITexture>();
        // The decoded portrait URL is cached under the friend's UID before the texture is
        // requested for that same UID.
        ssFriendData.m_PotraitURL[base_info.dwUID] = StringUtility.UTF8BytesToString(ref base_info.szPlayerPotraitURL);
        ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref base_info.szPlayerPotraitURL), base_info.dwUID, ref portrait);

        //VIP 
        if (base_info.bVipLevel == 0)
        {
            obj.transform.FindChild("VIP").gameObject.SetActiveRecursively(false);
        }

        //Qzone VIP
        UISprite qzoneViplevelSprite = obj.transform.Find("Icon_QQVip").GetComponent<UISprite>();
        // Only the UISprite component is null-checked, not the Find result. The QQ VIP icon stays
        // active only when the level is above 0.
        if (qzoneViplevelSprite != null)
        {
            int qzoneviplevel = ssUtil.GetQQVipLevelByUID(base_info.dwUID);
            qzoneViplevelSprite.spriteName = ssUtil.GetQQVipSpriteName(qzoneviplevel);
            qzoneViplevelSprite.gameObject.SetActive(qzoneviplevel>0);
        }
        
        SetRank(obj, rank);
    }

    /// <summary>
    /// Adds the player's own row. It returns without drawing when last week's own high score is 0,
    /// the same condition under which ShowWeekRank leaves the player out of sortList.
    /// </summary>
    private void FillSelf(int rank, long sortScore)
    {
        PlayerVisibleBaseInfo base_info = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
        if (base_info.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore == 0)
        {
            return;
        }

        GameObject obj = Instantiate(Resources.Load("UI/Normal/ItemWeekRankDF")) as GameObject;
        obj.transform.parent = m_Grid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        // Unlike friend rows, which use raw digits, the self row's name passes the sort score
        // through ssUtil.FmtNum, and its nickname is cut by ssUtil.ShortName with a limit of 6.
        obj.name = ssUtil.FmtNum(sortScore);

        //Name
        obj.transform.FindChild("Name").GetComponent<UILabel>().text = ssUtil.ShortName(ssPlayerInfo.NickName, 6);

        //Score
        obj.transform.FindChild("Score").gameObject.SetActiveRecursively(true);
        obj.transform.FindChild("Score").GetComponent<UILabel>().text = ssUtil.FmtNum((long)base_info.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore);

        //Car Icon
        obj.transform.FindChild("CarIcon").GetComponent<UISprite>().spriteName = base_info.stLastWeekDFModeVisibleInfo.dwCarID.ToString();
        obj.transform.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();

        //Backgrounds
        Transform backgroud = obj.transform.FindChild("BackGround");
        // Only the self row has its inner background changed to "InsidePanelBG1".
        UISlicedSprite sprite = backgroud.FindChild("BackGround").GetComponent<UISlicedSprite>();
        sprite.spriteName = "InsidePanelBG1";

        //Car Class
        sbyte Rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[base_info.stLastWeekDFModeVisibleInfo.dwCarID].chRate;
        VEHICLE_TYPE type = (VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[base_info.stLastWeekDFModeVisibleInfo.dwCarID].bVehicleType;
        string spritename = "FriendClass" + Rate.ToString();
        switch (type)
        {
            case VEHICLE_TYPE.VT_RACING:
                spritename = "FriendClassR" + Rate.ToString();
                break;
            case VEHICLE_TYPE.VT_TANK:
                spritename = "FriendClassT" + Rate.ToString();
                break;
        }
        obj.transform.FindChild("Class").GetComponent<UISprite>().spriteName = spritename;

        //Portrait
        UITexture portrait = obj.transform.FindChild("Portrait").GetComponent<UITexture>();
        ssFriendData.m_PotraitURL[base_info.stID.dwUID] = StringUtility.UTF8BytesToString(ref base_info.szPlayerPotraitURL);
        ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref base_info.szPlayerPotraitURL), base_info.stID.dwUID, ref portrait);

        //VIP 
        if (ssVipData.m_VipLevel == 0)
        {
            // The player's VIP badge depends on ssVipData.m_VipLevel rather than on the base info
            // used for friends.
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
        // Spawns the congratulation prefab under ViewGarage with zero position and unit scale, and
        // passes it lastSelfRank. RebuildWidget hides this menu before calling this.
        GameObject obj = Instantiate(Resources.Load("UI/Normal/MenuCongratulationDF")) as GameObject;
        obj.transform.parent = ViewGarage.Instance.transform;
        obj.transform.localPosition = ssUtil.ZeroVect;
        obj.transform.localScale = ssUtil.OneVect;
        WeekCrownDF script = obj.GetComponent<WeekCrownDF>();
        script.Init(lastSelfRank);
    }

    public void ShowWeekRank()
    {
        PlayerVisibleBaseInfo base_info = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;

        // Each sort score is the high score times ten. The player's own entry adds 1, so on a tie
        // the player sorts ahead: a score of 120 becomes 1200 for a friend and 1201 for the
        // player.
        List<ScoreSort> sortList = new List<ScoreSort>();
        foreach (PlayerVisibleBaseInfoForFriendList _base_info in ssFriendData.m_FriendList.Values)
        {
            if (_base_info.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore > 0)
            {
                ScoreSort sort = new ScoreSort();
                sort.ID = (int)_base_info.dwUID;
                sort.Score = (int)(_base_info.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore * 10);
                sortList.Add(sort);
            }
        }

        ScoreSort selfSort = new ScoreSort();
        selfSort.ID = (int)ssPlayerInfo.ID;
        selfSort.Score = (int)(base_info.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore * 10 + 1);
        // selfSort is built even when it is not added, because the rank-4-and-up branch passes its
        // Score to FillSelf.
        if (base_info.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore > 0)
        {
            sortList.Add(selfSort);
        }

        sortList.Sort(new ScoreCompare());



        // OnClose destroys the menu and returns control to ViewGarage, so no rows are built.
        if (sortList.Count <= 0) //没有一个人打过夺宝模式
        {
            OnClose();
            return;
        }

        gameObject.SetActiveRecursively(true);
        // The confirm button stays hidden while rows are created and comes back after the grid is
        // laid out.
        ConfirmBtn.SetActiveRecursively(false);
        if (lastSelfRank >= 4)
        {
            if (sortList.Count < 4)
            {
                ssLogger.LogWarning("What's wrong!!");
            }
            // Count - 1 leaves room for the player's own entry, which is in sortList whenever
            // FillSelf draws a row. With 10 entries, ranks 0 to 2 are filled (shown as 1 to 3);
            // with 3 entries, only ranks 0 and 1 are filled.
            for (int i = 0; i < Mathf.Min(3, sortList.Count - 1); ++i)
            {
                uint id = (uint)sortList[i].ID;
                FillFriend(id, i, sortList[i].Score);
            }

            // lastSelfRank is one-based, so it is passed as lastSelfRank - 1 and SetRank shows lastSelfRank.
            FillSelf(lastSelfRank - 1, selfSort.Score);
        }
        else if (lastSelfRank == 0)
        {
            // Up to four top entries all go through FillFriend, which draws only IDs found in
            // m_FriendList.
            for (int i = 0; i < Mathf.Min(4, sortList.Count); ++i)
            {
                uint id = (uint)sortList[i].ID;
                FillFriend(id, i, sortList[i].Score);
            }
        }
        else
        {
            // Through RebuildWidget, this branch is reached only when the player's score is 0, so
            // the player is not in sortList. If ShowWeekRank is called directly, the player's
            // entry is drawn by FillSelf at its sorted index.
            for (int i = 0; i < Mathf.Min(4, sortList.Count); ++i)
            {
                uint id = (uint)sortList[i].ID;//简便判断方式，自己在排名前3则一定能排在好友列表前3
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

        // Reposition lays out the new rows, then the parent UIDraggablePanel is clamped so the
        // scroll view stays within its contents.
        m_Grid.Reposition();
        m_Grid.transform.parent.GetComponent<UIDraggablePanel>().RestrictWithinBounds(true);
        ConfirmBtn.SetActiveRecursively(true);
    }

    /// <summary>
    /// Only a rank of 1 to 3 backed by a nonzero own score shows the crown. Every other case,
    /// including rank 1 to 3 with a score of 0, shows the ranking list.
    /// </summary>
    public override void RebuildWidget()
    {
        if (lastSelfRank > 0 && lastSelfRank <= 3 && ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore > 0)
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
    /// The rank is stored before Visable(true) because RebuildWidget and ShowWeekRank both read
    /// lastSelfRank.
    /// </summary>
    public void ShowWeekResult(int lastSelfRank)
    {
        this.lastSelfRank = lastSelfRank;
        Visable(true);
    }

    /// <summary>
    /// Handles the reply to clearing last week's rank. It releases the loading overlay and shows a
    /// popup with the tips text when the result info is not successful. A non-Done result goes to
    /// Network's default error handler. ConfirmBtn is shown again in every case.
    /// </summary>
    private void ResponseClearLastWeekRank(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Done)
        {
            CSResFriendClearLastWeekRankPara p = msg.stMsgPara.stResFriendClearLastWeekRankPara;
            if (!ssUtil.IsSuccessfulResponse(p.stResultInfo))
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(p.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }

        ConfirmBtn.SetActiveRecursively(true);
    }

    /// <summary>
    /// Clears the singleton's Target, asks ViewGarage to show the week result for
    /// ssFriendData.m_SelfLastWeekRank, then destroys this menu's GameObject.
    /// </summary>
    private void OnClose()
    {
        MenuComponent<MenuWeekResultDF>.mInstance.Target = null;
        ViewGarage.Instance.ShowWeekResult(ssFriendData.m_SelfLastWeekRank);
        NGUITools.Destroy(gameObject);
    }
};
