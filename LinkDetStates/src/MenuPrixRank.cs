/*
 * Shows the ranking panel for the match selected in ssPrixData. It lists up to three award ranks
 * and every player in the match, sorted by score, with rank, crown, car class, portrait and honor
 * flag. It adds a waiting row while the match is not full. RebuildWidget fills m_FriendListSort,
 * and OnShowPlayerInfo later maps a clicked row back into that list by the row's name, so a
 * rebuild must run before rows are clicked. Update counts down and refreshes the remaining-time
 * label about once per second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SSRes;

public class MenuPrixRank : MenuComponent<MenuPrixRank>
{
    public UIAtlas m_AtlasCar;
    public UIAtlas m_AtlasGarage;
    public UIAtlas m_AtlasRacer;

    public UIDraggablePanel m_PlayerListPanel;

    public UIGrid m_Grid;
    public UIGrid m_AwardGrid;

    public UILabel m_RemainTime;

    public Color[] m_ItemBGColors;

    /// <summary>
    /// Keyed by player UID, with the waiting row stored under 1000000. A later row with the same
    /// UID replaces the entry, so only the stored row is destroyed on the next rebuild.
    /// </summary>
    private Dictionary<uint, GameObject> m_ItemList = new Dictionary<uint, GameObject>(); // 玩家 -> item
    private List<GameObject> m_AwardList = new List<GameObject>();

    public class FriendComparer : IComparer<Protocol.PlayerVisibleBaseInfoForMatch>
    {
        public int Compare(Protocol.PlayerVisibleBaseInfoForMatch A, Protocol.PlayerVisibleBaseInfoForMatch B)
        {
            // B is compared to A, which gives descending order, e.g. scores 500 and 900 sort as
            // 900, 500.
            return B.ullEnlareScore.CompareTo(A.ullEnlareScore);
        }
    }
    /// <summary>
    /// Row i in the grid and entry i here are the same player; OnShowPlayerInfo depends on this.
    /// </summary>
    private List<Protocol.PlayerVisibleBaseInfoForMatch> m_FriendListSort = new List<Protocol.PlayerVisibleBaseInfoForMatch>();

    /// <summary>
    /// Copies the players of ssPrixData.m_CurrentSelectedMatchID and sorts them by score. List.Sort
    /// is not stable, so players with equal scores can come out in any order.
    /// </summary>
    void SortFriendList(uint matchID)
    {
        m_FriendListSort.Clear();
        for (int i = 0; i < ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stPlayerInfoArray.bPlayerNum; ++i)
        {
            Protocol.PlayerVisibleBaseInfoForMatch A = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stPlayerInfoArray.astPlayerInfo[i];
            m_FriendListSort.Add(A);
        }

        m_FriendListSort.Sort(new FriendComparer());
    }

    /// <summary>
    /// Seconds until the next time refresh; it starts at 1 so the first refresh comes about a
    /// second after updates begin.
    /// </summary>
    private float m_RefreshTime = 1.0f;

    void Update()
    {
        m_RefreshTime -= Time.deltaTime;
        // RefreshTime resets the countdown to a full 1.0, so any overshoot below zero is dropped
        // rather than carried over.
        if (m_RefreshTime < 0)
        {
            RefreshTime();
        }
    }

    /// <summary>
    /// Compares now with the match window: after the end it shows "PrixOver"; while running it
    /// shows end minus now; before the start it shows the whole length. For example, begin 1000,
    /// end 4600 and now 2000 passes 2600 to GetExpireString.
    /// </summary>
    public void RefreshTime()
    {
        m_RefreshTime = 1.0f;
        Protocol.MatchInfo stMatchInfo = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo;

        // Both tests are strict, so at exactly the end time the running branch is used with 0
        // left.
        if (ssUtil.GetNowSecondsSinc1970() > stMatchInfo.dwEndTime)
        {
            m_RemainTime.text = Localization.instance.Get("PrixOver");
        }
        else if (ssUtil.GetNowSecondsSinc1970() > stMatchInfo.dwBeginTime)
        {
            m_RemainTime.text = ssUtil.GetExpireString((uint)(stMatchInfo.dwEndTime - ssUtil.GetNowSecondsSinc1970()));
        }
        else
        {
            // Before the start, the full window is shown, e.g. 4600 - 1000 = 3600.
            m_RemainTime.text = ssUtil.GetExpireString(stMatchInfo.dwEndTime - stMatchInfo.dwBeginTime);
        }
    }

    /// <summary>
    /// 重建
    /// </summary>
    public override void RebuildWidget()
    {
        // 清空列表
        foreach (KeyValuePair<uint, GameObject> kv in m_ItemList)
        {
            // A row destroyed elsewhere tests false here, so it is not detached, but Destroy is
            // still called on it.
            if (kv.Value)
            {
                kv.Value.transform.parent = null; // 以防OnDestroy事件在Detachm之前
            }
            UnityEngine.GameObject.Destroy(kv.Value);
        }
        m_ItemList.Clear();

        // Award rows are detached without the liveness check used for player rows.
        for (int i = 0; i < m_AwardList.Count; ++i)
        {
            m_AwardList[i].transform.parent = null; // 以防OnDestroy事件在Detachm之前
            UnityEngine.GameObject.Destroy(m_AwardList[i]);
        }
        m_AwardList.Clear();

        // 0 means no match is selected; both lists stay empty after the clearing above, and
        // neither grid is laid out again.
        if (ssPrixData.m_CurrentSelectedMatchID != 0)
        {
            Protocol.MatchInfo stMatchInfo = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo;

            // 添加 -> 奖励信息
            int displayNum = stMatchInfo.bAwardRankNum;

            // Caps the award rows at three, e.g. 5 award ranks show 3 rows and 2 show 2.
            displayNum = displayNum <= 3 ? displayNum : 3;

            for (int m = 0; m < displayNum; ++m)
            {
                Protocol.MatchAwardInfo stMatchAwardInfo = stMatchInfo.astMatchAwardInfo[m];
                // Only the first award of each rank is displayed.
                Protocol.AwardInfo stAwardInfo = stMatchAwardInfo.astAwardInfo[0];

                // create item
                GameObject go = UnityEngine.Object.Instantiate(Resources.Load("UI/Prix/ItemPrixAwardSmall")) as GameObject;
                go.name = m.ToString();
                go.transform.parent = m_AwardGrid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                m_AwardList.Add(go);

                UISprite sAward = go.transform.Find("Thing").GetComponent<UISprite>();
                UISprite sClass = go.transform.Find("Class").GetComponent<UISprite>();
                UILabel lbExprieTime = go.transform.Find("ExprieTime").GetComponent<UILabel>();
                UILabel lbNum = go.transform.Find("Num").GetComponent<UILabel>();
                UISprite sRank = go.transform.Find("Rank").GetComponent<UISprite>();
                
                // Class标签不要
                sClass.gameObject.active = false;

                // 名次不同颜色
                sRank.spriteName = "PrixRank" + (m + 1).ToString();
                // The sprite is "PrixRank1" to "PrixRank3" for m 0 to 2; MakePixelPerfect runs
                // after the name change so the size matches the new sprite.
                sRank.MakePixelPerfect();

                int count;
                Protocol.ENMAWARDCONTENTTYPE ContentType;
                SSRes.THINGTYPE ThingType;
                // 奖励物品
                string name = ssUtil.GetAwardTypeAndCount(stAwardInfo, out count, out ContentType, out ThingType);

                // When no name comes back, the icon keeps the prefab's sprite, but count is still
                // used for the label below.
                if (name != null)
                {
                    // The atlas and scale depend on the content type. Class items, wheels and
                    // parts are drawn at half size, racers at 0.7 and cars at pixel-perfect size.
                    // The scale multiplies the size set by MakePixelPerfect, so it must come after
                    // that call.
                    switch (ContentType)
                    {
                        case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
                            switch (ThingType)
                            {
                                case SSRes.THINGTYPE.THINGTYPE_CLASS:
                                    sAward.atlas = m_AtlasGarage;
                                    sAward.spriteName = name;
                                    sAward.MakePixelPerfect();
                                    sAward.transform.localScale = Vector3.Scale(new Vector3(.5f, .5f, 1), sAward.transform.localScale);
                                    break;
                                case SSRes.THINGTYPE.THINGTYPE_WHEEL:
                                    sAward.atlas = m_AtlasGarage;
                                    sAward.spriteName = name;
                                    sAward.MakePixelPerfect();
                                    sAward.transform.localScale = Vector3.Scale(new Vector3(.5f, .5f, 1), sAward.transform.localScale);
                                    break;
                                case SSRes.THINGTYPE.THINGTYPE_RACER:
                                    sAward.atlas = m_AtlasRacer;
                                    sAward.spriteName = name;
                                    sAward.MakePixelPerfect();
                                    sAward.transform.localScale = Vector3.Scale(new Vector3(.7f, .7f, 1), sAward.transform.localScale);
                                    break;
                                case SSRes.THINGTYPE.THINGTYPE_CAR:
                                    sAward.atlas = m_AtlasCar;
                                    sAward.spriteName = name;
                                    sAward.MakePixelPerfect();
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_PART:
                            sAward.atlas = m_AtlasGarage;
                            sAward.spriteName = name;
                            sAward.MakePixelPerfect();
                            sAward.transform.localScale = Vector3.Scale(new Vector3(.5f, .5f, 1), sAward.transform.localScale);
                            break;
                        default:

                            break;
                    }
                }
                else
                {
                }

                // 时间或者数量
                if (stAwardInfo.stContent.stItemValue != null && stAwardInfo.stContent.stItemValue.bItemType == (byte)SSRes.THINGTYPE.THINGTYPE_DATE)
                {
                    // A date item shows an expiry instead of a count; an item value of -1 reads
                    // "forever", and any other value is passed to GetExpireString.
                    lbNum.gameObject.SetActiveRecursively(false);
                    if (stAwardInfo.stContent.stItemValue.iItemValue == -1)
                    {
                        lbExprieTime.text = Localization.instance.Get("forever");
                    }
                    else
                    {
                        lbExprieTime.text = ssUtil.GetExpireString((uint)stAwardInfo.stContent.stItemValue.iItemValue);
                    }
                }
                else
                {
                    // Otherwise the expiry is hidden and the count is shown as e.g. "x3", but only
                    // when count is above 0; otherwise the label keeps its prefab text.
                    lbExprieTime.gameObject.SetActiveRecursively(false);
                    if (count > 0)
                    {
                        lbNum.text = "x" + count.ToString();
                    }
                }

                // Runs on each pass of the loop, so the final layout is the one made after the
                // last award row.
                m_AwardGrid.Reposition();
            }

            // 添加好友信息
            SortFriendList(ssPrixData.m_CurrentSelectedMatchID);

            // Holds the index of the first player with the current score and that score. The start
            // value is above the scores expected here, so the first player always sets it.
            uint iEnlareScoreTmp = 0;
            ulong ulEnlareScoreTmp = 9900000000;

            for (int i = 0; i < m_FriendListSort.Count; ++i)
            {
                Protocol.PlayerVisibleBaseInfoForMatch friend = m_FriendListSort[i];

                // create item
                GameObject go = UnityEngine.Object.Instantiate(Resources.Load("UI/Prix/ItemPrixRank")) as GameObject;
                // The row name is its index in m_FriendListSort, which OnShowPlayerInfo parses
                // back.
                go.name = i.ToString();
                go.transform.parent = m_Grid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                UIButtonMessage[] ubs = go.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage ub in ubs)
                {
                    ub.target = this.gameObject;
                }
                m_ItemList[friend.dwUID] = go;

                UISprite sCarIcon = go.transform.Find("CarIcon").GetComponent<UISprite>();
                UISprite sCarClass = go.transform.Find("Class").GetComponent<UISprite>();
                UILabel lbName = go.transform.Find("Name").GetComponent<UILabel>();
                UILabel lbScore = go.transform.Find("Score").GetComponent<UILabel>();
                UILabel lbScoreNone = go.transform.Find("ScoreNon").GetComponent<UILabel>();
                UILabel lbRank = go.transform.Find("Rank").GetComponent<UILabel>();
                UISprite sRank = go.transform.Find("RankMask").GetComponent<UISprite>();
                UITexture tPortrait = go.transform.Find("Portrait").GetComponent<UITexture>();
                UISprite sVIP = go.transform.Find("VIP").GetComponent<UISprite>();
                UISprite sRacer = go.transform.Find("Racer").GetComponent<UISprite>();
                Transform tFlag = go.transform.Find("Flag");
                UISprite sBG = go.transform.Find("BG1").GetComponent<UISprite>();

                // QQ会员
                UISprite sQQVIP = go.transform.Find("Icon_QQVip").GetComponent<UISprite>();
                // A level of 0 hides the icon, while the sprite name is still set.
                if (sQQVIP != null)
                {
                    int iLevelTmp = ssUtil.GetQQVipLevelByUID(friend.dwUID);
                    sQQVIP.spriteName = ssUtil.GetQQVipSpriteName(iLevelTmp);
                    sQQVIP.gameObject.SetActive(iLevelTmp > 0);
                }

                // The rank only advances when the score drops, so ties share a rank. Scores 900,
                // 900, 500 give ranks 1, 1, 3, because on the second row 900 > 900 is false.
                if (ulEnlareScoreTmp > friend.ullEnlareScore)
                {
                    iEnlareScoreTmp = (uint)i;
                    ulEnlareScoreTmp = friend.ullEnlareScore;
                }
                lbRank.text = (iEnlareScoreTmp + 1).ToString();

                // no score
                if (friend.ullEnlareScore == 0)
                {
                    // A score of 0 hides the rank and crown even though the rank text was already
                    // set; these players sort last.
                    lbRank.gameObject.active = false;
                    sRank.gameObject.active = false;
                }
                else if (iEnlareScoreTmp < 3) // crown
                {
                    // Tie-aware rank indices 0 to 2 get "FriendCrown0" to "FriendCrown2"; lower
                    // ranks hide the crown.
                    sRank.spriteName = "FriendCrown" + iEnlareScoreTmp.ToString();
                    sRank.MakePixelPerfect();
                }
                else
                {
                    sRank.gameObject.active = false;
                }

                sVIP.gameObject.active = false;

                lbName.text = ssUtil.ShortName(ref friend.szName,0x06);

                if (friend.ullEnlareScore == 0)
                {
                    lbScore.gameObject.active = false;
                    lbScoreNone.gameObject.active = true;
                }
                else
                {
                    lbScore.gameObject.active = true;
                    lbScore.text = ssUtil.FmtNum((long)friend.ullEnlareScore);
                    lbScoreNone.gameObject.active = false;
                }

                // Car ID 0 hides the class sprite; otherwise the car icon sprite is named by the
                // car ID.
                if (friend.dwCarID != 0)
                {
                    sCarIcon.spriteName = friend.dwCarID.ToString();
                    sCarIcon.MakePixelPerfect();

                    // 兼容
                    // 取数要小心！！某些好友可能没有这辆车啊！！这个函数的副作用是啥子啊！！！ 所以做个判断
                    if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(friend.dwCarID))
                    {
                        sbyte chRate = ssPlayerProfile.Instance.m_VehicleData[friend.dwCarID].chRate;
                        Protocol.VEHICLE_TYPE bVehicleType = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[friend.dwCarID].bVehicleType;
                        string className = "FriendClass" + chRate.ToString();
                        // The class comes from the local player's vehicle data for that car ID; if
                        // the local player has no such car, the class sprite keeps its prefab
                        // default. Nitro uses "FriendClassR", tank uses "FriendClassT" and others
                        // use "FriendClass", plus the rate, e.g. a tank with rate 3 gives
                        // "FriendClassT3".
                        if (bVehicleType == Protocol.VEHICLE_TYPE.VT_NITRO)
                        {
                            className = "FriendClassR" + chRate.ToString();
                        }
                        else if (bVehicleType == Protocol.VEHICLE_TYPE.VT_TANK)
                        {
                            className = "FriendClassT" + chRate.ToString();
                        }
                        else
                        {
                        }
                        sCarClass.spriteName = className;
                    }
                    else
                    {
                    }

                }
                else
                {
                    sCarClass.gameObject.active = false;
                }

                // portrait
                ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref friend.szPlayerPotraitURL), friend.dwUID, ref tPortrait, false);

                // Racer ID 0 leaves the prefab's racer sprite.
                if (friend.dwRacerID != 0)
                {
                    sRacer.spriteName = "QuickRacer" + friend.dwRacerID.ToString();
                }

                // All flags are hidden first, then one is enabled. Titles 0 to 2 use their own
                // flag and background color, and any higher title shares Flag3 and
                // m_ItemBGColors[3], so the color array needs at least four entries.
                tFlag.gameObject.SetActiveRecursively(false);
                if (friend.bMatchHonorTitleID < 3)
                {
                    tFlag.Find("Flag" + friend.bMatchHonorTitleID.ToString()).gameObject.active = true;
                    sBG.color = m_ItemBGColors[friend.bMatchHonorTitleID];
                }
                else
                {
                    tFlag.Find("Flag3").gameObject.active = true;
                    sBG.color = m_ItemBGColors[3];
                }
            }

            // 没有人的话, 提示还没有人
            if (ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stPlayerInfoArray.bPlayerNum
                < ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo.bMaxPlayerNum)
            {
                // While players are fewer than the maximum, a waiting row is added and stored in
                // m_ItemList under 1000000 so the next rebuild destroys it too.
                GameObject go = UnityEngine.Object.Instantiate(Resources.Load("UI/Prix/ItemPrixWaitText")) as GameObject;
                go.name = "1000000";
                go.transform.parent = m_Grid.transform;
                go.transform.localPosition = Vector3.zero;

                go.GetComponent<UILabel>().MakePixelPerfect();
                m_ItemList[1000000] = go;
            }

            // The grid is laid out first and then the scroll panel is reset to its start.
            m_Grid.Reposition();
            m_PlayerListPanel.ResetPosition();
        }
    }

    void OnPrixAward()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX_AWARD);
    }

    void OnShowPlayerInfo(GameObject sender)
    {
        // sender.name is the row index set when the player row was created, mapping the click back
        // to the sorted player.
        int i = int.Parse(sender.name);
        Protocol.PlayerVisibleBaseInfoForMatch friend = m_FriendListSort[i];
        MenuPlayerInfo.Instance.Open(friend.dwUID, ViewGarage.UIState.PRIX_RANK, 1, true);
    }
}
