/*
 * Drives one row of a friend ranking list in an NGUI scroll view. Init resets the row for reuse,
 * stores the friend's data and page offset, and then calls Reflesh. Reflesh fills in the name,
 * score, grade, vehicle, backgrounds and VIP badges, and renames the GameObject to a numeric key
 * built from the score. Each LateUpdate compares the row's position with the clip region of its
 * grandparent UIPanel and hides or restores the row's children. Rank text and the portrait
 * download are only done when the row becomes shown. Child active states are captured on the first
 * LateUpdate after each Reset and restored from that snapshot.
 */
using UnityEngine;
using Protocol;

public class ItemFriendIR : MonoBehaviour
{
    /// <summary>
    /// Used in place of the score when building the row name for friends whose score is not above
    /// the efficient threshold.
    /// </summary>
    private const long MaxScore = 4294967295;
    private const int SpeBackGroundItemId = 30001;

    /// <summary>
    /// Friend data from the last Init; Reflesh and the score helper read it, so Init must run
    /// before either.
    /// </summary>
    private Protocol.PlayerVisibleBaseInfoForFriendList m_VisibleInfo;
    /// <summary>
    /// Zero-based position within the current page; OnOrderChange sets it and UpdateRank adds the
    /// page offset.
    /// </summary>
    public int RankIndex = 0;
    public UILabel score;
    public UILabel lastWeekScore;
    public GameObject nonScore;
    public UITexture uiPortrait;
    public UISprite uiQQVip;
    public GameObject m_OtherBackGround;
    public GameObject m_SelfBackGround;

    private UIPanel _ClipPanel = null;
    private Texture defaultPortrait = null;
    private Transform selfTrans = null;
    [HideInInspector]
    public uint playerID = 0u;
    /// <summary>
    /// Page offset passed to Init; Reset sets it back to zero.
    /// </summary>
    private int startRankIndex = 0;

    public GameObject goSpeBackGround;

    void Awake()
    {
        if( uiPortrait != null )
        {
            defaultPortrait = uiPortrait.mainTexture;
        }
        selfTrans = transform;
    }

    void UpdateRank()
    {
        // Rank is RankIndex plus offset plus one, minus one again when the offset is positive:
        // offset 0 and index 0 give 1, while offset 5 and index 2 give 7.
        int rank = RankIndex + startRankIndex + 1;
        if (startRankIndex > 0)
            rank--;
        if (rank <= 3)
        {
            // The crown sprite is named from the sum without the added one, so the first row on
            // the first page shows FriendCrown0.
            selfTrans.Find("RankMask").GetComponent<UISprite>().spriteName = "FriendCrown" + (RankIndex + startRankIndex);
            selfTrans.Find("Rank").GetComponent<UILabel>().text = rank.ToString();
        }
        else
        {
            // Ranks above 3 show the label and hide the crown mask; the top-three branch leaves
            // their active state as it is.
            selfTrans.Find("Rank").gameObject.SetActiveRecursively(true);
            selfTrans.Find("Rank").GetComponent<UILabel>().text = rank.ToString();
            selfTrans.Find("RankMask").gameObject.SetActiveRecursively(false);
        }
    }

    void OnOrderChange(int newOrder)
    {
        RankIndex = newOrder;
        UpdateRank();
    }

    UIPanel ClipPanel
    {
        get
        {
            // Looked up from the grandparent on first use and cached until Reset; while none is
            // found, the lookup is retried on every call.
            if (_ClipPanel == null && selfTrans.parent != null && selfTrans.parent.parent != null)
            {
                _ClipPanel = selfTrans.parent.parent.GetComponent<UIPanel>();
            }

            return _ClipPanel;
        }
    }

    public bool InRange(float Margin = 100)
    {
        if (ClipPanel == null)
        {
            // Without a clip panel the row always counts as visible.
            return true;
        }

        float offsetY = ClipPanel.clipRange.y - selfTrans.localPosition.y;

        // With clip y 0, clip height 400 and row y -450, offsetY is 450, which is inside the range
        // for the default margin of 100.
        return offsetY > -Margin && offsetY < ClipPanel.clipRange.w + Margin;
    }

    public void RequestDownloadPortrait()
    {
        if (uiPortrait != null && portraitStatus == ssUtil.PortraitStatus.PortraitNone)
        {
            // The status is set before the request, so a row asks for its portrait at most once
            // until Reset clears it.
            portraitStatus = ssUtil.PortraitStatus.PortraitDone;
            ssNetTextureMgr.Instance.GetPortraitByID(this.playerID, ref uiPortrait, false);
        }
    }

    ssUtil.PortraitStatus portraitStatus = ssUtil.PortraitStatus.PortraitNone;
    /// <summary>
    /// Starts false so that the first check can activate the children.
    /// </summary>
    bool bChildrenActive = false;
    /// <summary>
    /// Active state of each child, captured on the first LateUpdate and read back when
    /// ActiveChildren shows the row.
    /// </summary>
    bool[] ChildrenActiveStatus = null;
    bool bFirstUpdate = true;

    void CheckVisibility()
    {
        // Two margins give hysteresis: a shown row hides only beyond 300 units, and a hidden row
        // reappears only within 100, so a row near the edge does not toggle every frame.
        if (bChildrenActive && !InRange(300))
        {
            ActiveChildren(false);
        }
        else if (!bChildrenActive && InRange(100))
        {
            ActiveChildren(true);
        }
    }

    void LateUpdate()
    {
        if (bFirstUpdate)
        {
            bFirstUpdate = false;
            // The snapshot is taken before CheckVisibility can first hide the children; otherwise
            // every child would be recorded as inactive.
            int childrenCount = selfTrans.GetChildCount();
            if (ChildrenActiveStatus == null)
            {
                ChildrenActiveStatus = new bool[childrenCount];
                for (int i = 0; i < childrenCount; ++i)
                {
                    ChildrenActiveStatus[i] = selfTrans.GetChild(i).gameObject.active;
                }
            }
        }
        CheckVisibility();
    }

    void ActiveChildren(bool bFlag)
    {
        bChildrenActive = bFlag;
        int childrenCount = selfTrans.GetChildCount();
        for (int i = 0; i < childrenCount; ++i)
        {
            // Hiding deactivates every child; showing restores the snapshot, and without a
            // snapshot the children are left as they are.
            if (!bFlag)
            {
                selfTrans.GetChild(i).gameObject.active = false;
            }
            else if (ChildrenActiveStatus != null)
            {
                selfTrans.GetChild(i).gameObject.active = ChildrenActiveStatus[i];
            }
        }
        // The collider follows visibility, so hidden rows receive no touches.
        collider.enabled = bFlag;
        if (bFlag)
        {
            UpdateRank();
            RequestDownloadPortrait();
        }
    }

    public void Reset()
    {
        // Clears the cached panel, the portrait, the snapshot and the visibility flags, so the
        // next LateUpdate captures the children again and the portrait can be requested again.
        _ClipPanel = null;
        if (uiPortrait != null)
        {
            uiPortrait.mainTexture = defaultPortrait;
        }
        portraitStatus = ssUtil.PortraitStatus.PortraitNone;
        ChildrenActiveStatus = null;
        bChildrenActive = false;
        bFirstUpdate = true;
        startRankIndex = 0;
    }

    public void Init(Protocol.PlayerVisibleBaseInfoForFriendList info, int pageStartIndex)
    {
        Reset();
        m_VisibleInfo = info;
        var panel = this.GetComponent<UIPanel>();
        if (panel != null)
        {
            NGUITools.Destroy(panel);
        }
        startRankIndex = pageStartIndex;
        Reflesh();
        Invoke("CheckVisibility", 0.1f);
    }

    public void Reflesh()
    {
        playerID = m_VisibleInfo.dwUID;
        // The local player's row is found by UID; this choice drives the background, the noble
        // badge and the row name.
        bool bSelf = playerID == ssPlayerInfo.ID;

        selfTrans.FindChild("Name").GetComponent<UILabel>().text = ssUtil.ShortName(ref m_VisibleInfo.szName, 6);
        RefreshItemRaceGameModeFriendItem();

        //Background
        m_OtherBackGround.SetActiveRecursively(false);
        m_SelfBackGround.SetActiveRecursively(false);
        if (bSelf)
        {
            m_SelfBackGround.SetActiveRecursively(true);
        }
        else
        {
            m_OtherBackGround.SetActiveRecursively(true);
        }
        //特殊背景优先
        if(goSpeBackGround)
            goSpeBackGround.SetActiveRecursively(false);
        if (bSelf)
        {
            // Owning the special background item replaces the self background with
            // goSpeBackGround; other players always get the ordinary background.
            var bMyself = ssPlayerInfo.Instance.HasItem(SpeBackGroundItemId);
            if(m_SelfBackGround)
                m_SelfBackGround.SetActiveRecursively(!bMyself);
            if (goSpeBackGround)
                goSpeBackGround.SetActiveRecursively(bMyself);
            
        }

        // VIP
        if (m_VisibleInfo.bVipLevel == 0)
        {
            selfTrans.FindChild("VIP").gameObject.SetActiveRecursively(false);
        }

        // The noble badge uses the local VIP data for the player's own row and the friend's data
        // for other rows; a level of zero hides it.
        if ((bSelf && ssVipData.m_NobleVipLevel == 0) || (!bSelf && m_VisibleInfo.bNobleLevel == 0))
        {
            selfTrans.FindChild("NobleVIP").gameObject.SetActiveRecursively(false);
        }

        if (uiQQVip != null)
        {
            var qqVipLevel = ssUtil.GetQQVipLevelByUID(playerID);
            uiQQVip.spriteName = ssUtil.GetQQVipSpriteName(qqVipLevel);
            uiQQVip.gameObject.SetActive(qqVipLevel > 0);
        }

    }

    private void RefreshItemRaceGameModeFriendItem()
    {
        bool bSelf = playerID == ssPlayerInfo.ID;
        // A score equal to MinEfficientScore counts as no score.
        if (m_VisibleInfo.stMultiPVPRecord.dwCurrPVPScore > ssConstValue.MinEfficientScore) // 竞速模式 本周排行
        {
            selfTrans.FindChild("Score").gameObject.SetActiveRecursively(true);
            selfTrans.FindChild("Score").GetComponent<UILabel>().text = ssUtil.FmtNum(m_VisibleInfo.stMultiPVPRecord.dwCurrPVPScore);
            selfTrans.FindChild("Score").GetComponent<UILabel>().color = new Color(0.30980392156862745f, 0.30980392156862745f, 0.30980392156862745f);
            selfTrans.FindChild("NonScore").gameObject.SetActiveRecursively(false);
            // 等级
            var gradeSprite = selfTrans.Find("Grade").GetComponent<UISprite>();
            SingleGrade singleGrade = irPVPConfigData.GetPlayerPVPGrade(m_VisibleInfo.stMultiPVPRecord.dwCurrPVPScore);
            if (singleGrade != null)
            {
                gradeSprite.spriteName = singleGrade.bGradeID.ToString();
                gradeSprite.MakePixelPerfect();
                gradeSprite.transform.localScale = Vector3.Scale(new Vector3(0.687f, 0.687f, 1f), gradeSprite.transform.localScale);
            }
            
            if(bSelf)
            {
                // The row name is the score times 10, plus 1 for the player's own row: a score of
                // 1200 gives 12001 for the player and 12000 for a friend. The arithmetic is done
                // in long.
                this.name =  ((long)(m_VisibleInfo.stMultiPVPRecord.dwCurrPVPScore) * 10+1).ToString();
            }
            else
            {
                this.name =  ((long)(m_VisibleInfo.stMultiPVPRecord.dwCurrPVPScore) * 10).ToString();
            }
        }
        else
        {
            selfTrans.FindChild("Score").gameObject.SetActiveRecursively(false);
            selfTrans.FindChild("Grade").gameObject.SetActiveRecursively(false);
            selfTrans.FindChild("NonScore").gameObject.SetActiveRecursively(true);
            if (bSelf)
            {
                // Same encoding, with MaxScore used in place of the score.
                this.name =  ((long)(MaxScore) * 10 + 1).ToString();
            }
            else
            {
                this.name = ((long)(MaxScore) * 10 + 0).ToString();
            }
        }
        // The icon sprite is named by the vehicle id and is only set when that id is in
        // m_ThingData.
        if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(m_VisibleInfo.stMultiPVPRecord.dwLastPVPVehicle))
        {
            selfTrans.FindChild("CarIcon").GetComponent<UISprite>().spriteName = m_VisibleInfo.stMultiPVPRecord.dwLastPVPVehicle.ToString();
            selfTrans.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();
        }
        
        if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(m_VisibleInfo.stMultiPVPRecord.dwLastPVPVehicle))
        {
            var quality = ssPlayerProfile.Instance.m_VehicleData[m_VisibleInfo.stMultiPVPRecord.dwLastPVPVehicle].chRate;
            Protocol.VEHICLE_TYPE vehicleType = (VEHICLE_TYPE)ssPlayerProfile.Instance.m_VehicleData[m_VisibleInfo.stMultiPVPRecord.dwLastPVPVehicle].bVehicleType;

            // Quality 3 gives FriendClass3, FriendClassR3 for a turtle and FriendClassT3 for a
            // motorcycle; vehicles not in m_VehicleData leave the Class sprite unchanged.
            string szQuality = "FriendClass" + quality.ToString();
            if (vehicleType == VEHICLE_TYPE.VEHICLE_TURTLE)
                szQuality = "FriendClassR" + quality.ToString();
            else if (vehicleType == VEHICLE_TYPE.VEHICLE_MOTOCYCLE)
                szQuality = "FriendClassT" + quality.ToString();
            selfTrans.FindChild("Class").GetComponent<UISprite>().spriteName = szQuality;
        }
        else
        {
            
        }
    }
}
