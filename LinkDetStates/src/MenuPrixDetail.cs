/*
 * Shows the detail page for the match chosen in ssPrixData.m_CurrentSelectedMatchID: description,
 * mode, entry cost, flag, a preview of up to three rank awards, and a live status with countdown.
 * RebuildWidget fills the page from m_MatchList and calls RefreshTime once; after that, Update
 * reruns RefreshTime about once a second. OnJoinPrix repeats the time checks and adds a toll check
 * before asking ssPrixData to send the join request, and shows a popup instead when a check fails.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;
public class MenuPrixDetail : MenuComponent<MenuPrixDetail>
{
    public GameObject m_Content;
    public UIAtlas m_AtlasCar;
    public UIAtlas m_AtlasRacer;
    public UIAtlas m_AtlasThing;
    public UIGrid m_AwardGrid;
    /// <summary>
    /// Flag instance under FlagRoot, kept so the next rebuild can destroy it before adding a new
    /// one.
    /// </summary>
    GameObject m_MatchFlag;
    List<GameObject> m_ItemList = new List<GameObject>();
    /// <summary>
    /// Seconds until Update next calls RefreshTime; reset to 1 each time RefreshTime runs.
    /// </summary>
    float m_RefreshTime = 1f;

    void Update()
    {
        m_RefreshTime -= Time.deltaTime;
        if ( m_RefreshTime < 0 )
        {
            RefreshTime();
        }
    }

    /// <summary>
    /// Picks one of three states by comparing the current seconds with the match times. After the
    /// end, both labels show "over". After the start, it shows the open state and the time left
    /// until the end. Otherwise, it shows the waiting state and the time left until the start. At
    /// exactly dwBeginTime the page still shows waiting, which matches OnJoinPrix refusing a join
    /// at that second.
    /// </summary>
    public void RefreshTime()
    {
        m_RefreshTime = 1.0f;
        MatchInfo m = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo;
        UILabel m_PrixRemain = m_Content.transform.Find("Label3").GetComponent<UILabel>();
        UILabel nameLabel = m_Content.transform.Find("RemainTime").GetComponent<UILabel>();
        UILabel stateLabel = m_Content.transform.Find("State1/Label").GetComponent<UILabel>();
        UISprite stateSprite = m_Content.transform.Find("State1/BG").GetComponent<UISprite>();
        if (ssUtil.GetNowSecondsSinc1970() > m.dwEndTime)
        {
            stateLabel.text = Localization.instance.Get("PrixOver");
            stateSprite.spriteName = "PrixOffBG";
            nameLabel.text = Localization.instance.Get("PrixOver");
            m_PrixRemain.text = Localization.instance.Get("PrixRemainTime");
        }
        else if (ssUtil.GetNowSecondsSinc1970() > m.dwBeginTime)
        {
            stateLabel.text = Localization.instance.Get("PrixIsOpen");
            stateSprite.spriteName = "ongoingBG";
            nameLabel.text = ssUtil.GetExpireString((uint)(m.dwEndTime - ssUtil.GetNowSecondsSinc1970()));
            m_PrixRemain.text = Localization.instance.Get("PrixRemainTime");
        }
        else
        {
            nameLabel.text = ssUtil.GetExpireString((uint)(m.dwBeginTime - ssUtil.GetNowSecondsSinc1970()));
            stateLabel.text = Localization.instance.Get("PrixIsWait");
            stateSprite.spriteName = "PrixOffBG";
            m_PrixRemain.text = Localization.instance.Get("PrixAwayStart");
        }
    }

    /// <summary>
    /// Clears the old award rows and the old flag, then fills every field only when a match is
    /// selected; the grid is repositioned either way.
    /// </summary>
    public override void RebuildWidget()
    {
        foreach (GameObject obj in m_ItemList)
        {
            if ((bool)obj)
            {
                obj.transform.parent = null;
            }
            GameObject.Destroy(obj);
        }
        m_ItemList.Clear();
        if (m_MatchFlag != null)
        {
            GameObject.Destroy(m_MatchFlag);
        }
        if (ssPrixData.m_CurrentSelectedMatchID != 0)
        {
            MatchInfo m = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo;
            MatchCondition condition = m.stMatchCondition;
            UILabel detail = m_Content.transform.Find("Detail").GetComponent<UILabel>();
            UILabel mTitle = m_Content.transform.Find("Name").GetComponent<UILabel>();
            UILabel mGameMode = m_Content.transform.Find("MatchMode").GetComponent<UILabel>();
            UILabel mPass = m_Content.transform.Find("Pass").GetComponent<UILabel>();
            UILabel mCondition = m_Content.transform.Find("Condition").GetComponent<UILabel>();
            UILabel mCost = m_Content.transform.Find("ButtonJoin/Cost").GetComponent<UILabel>();
            GameObject mGold = m_Content.transform.Find("ButtonJoin/Gold").gameObject;
            GameObject mDiamond = m_Content.transform.Find("ButtonJoin/Diamond").gameObject;
            UISprite mBG = m_Content.transform.Find("ButtonJoin/Background").GetComponent<UISprite>();

            BoxCollider mCollider = m_Content.transform.Find("ButtonJoin").GetComponent<BoxCollider>();

            detail.text = StringUtility.UTF8BytesToString(ref m.szDesc);
            mTitle.text = StringUtility.UTF8BytesToString(ref m.szName);
            mGameMode.text = Localization.instance.Get("GamePlay" + m.bGamePlay.ToString());
            // Called here so the status labels are correct on the first frame rather than after
            // the first one-second tick.
            RefreshTime();
            // The join button's background marks the open window, which lies strictly between
            // begin and end.
            if (ssUtil.GetNowSecondsSinc1970() > m.dwBeginTime && ssUtil.GetNowSecondsSinc1970() < m.dwEndTime)
            {
                mBG.spriteName = "Competebtn";
            }
            else
            {
                mBG.spriteName = "GarageShop_Btn2";
            }
            // A nonzero gold toll takes precedence; only when it is 0 is the trophy toll shown,
            // with the diamond icon in place of the gold one.
            if (condition.dwGoldToll != 0)
            {
                mCost.text = condition.dwGoldToll.ToString();
                mGold.active = true;
                mDiamond.active = false;
            }
            else
            {
                mCost.text = condition.dwTrophyToll.ToString();
                mGold.active = false;
                mDiamond.active = true;
            }
            // The pass text repeats the same choice, putting the localized name of the matching
            // currency before the cost.
            if (condition.dwGoldToll != 0)
            {
                mPass.text = Localization.instance.Get("Thing_Name_10000001") + condition.dwGoldToll.ToString();
            }
            else
            {
                mPass.text = Localization.instance.Get("Thing_Name_10000004") + condition.dwTrophyToll.ToString();
            }
            mCondition.text = StringUtility.UTF8BytesToString(ref m.szConditionDesc);

            m_MatchFlag = Instantiate(Resources.Load("UI/Prix/PrixFlag" + m.dwIconID.ToString())) as GameObject;

            m_MatchFlag.transform.parent = m_Content.transform.Find("FlagRoot");
            m_MatchFlag.transform.localPosition = Vector3.zero;
            m_MatchFlag.transform.localScale = Vector3.one;

            // Caps the preview at three ranks: with five award ranks only ranks 1 to 3 get a row,
            // and with two ranks there are two rows.
            int count = m.bAwardRankNum;
            count = (count <= 3)?count:3;
            for (int i = 0; i < count; ++i)
            {
                MatchAwardInfo mAInfo = m.astMatchAwardInfo[i];
                // Only the first award of each rank is previewed.
                AwardInfo aInfo = mAInfo.astAwardInfo[0];

                GameObject item = Instantiate(Resources.Load("UI/Prix/ItemPrixAward")) as GameObject;
                item.name = i.ToString();

                item.transform.parent = m_AwardGrid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                m_ItemList.Add(item);

                UISprite thing = item.transform.Find("Thing").GetComponent<UISprite>();
                UISprite sClass = item.transform.Find("Class").GetComponent<UISprite>();
                UILabel expire = item.transform.Find("ExprieTime").GetComponent<UILabel>();
                UILabel num = item.transform.Find("Num").GetComponent<UILabel>();
                UISprite rank = item.transform.Find("Rank").GetComponent<UISprite>();
                sClass.gameObject.active = false;
                // Rank sprites are 1-based, so index 0 uses PrixRank1.
                rank.spriteName = "PrixRank" + (i+1).ToString();
                rank.MakePixelPerfect();
                ENMAWARDCONTENTTYPE type;
                SSRes.THINGTYPE tType;
                int count2;
                // Returns the sprite name along with the award's count, content type and thing
                // type; a null sprite leaves the prefab's Thing sprite unchanged.
                string sprite = ssUtil.GetAwardTypeAndCount(aInfo,out count2,out type,out tType);
                if (sprite != null)
                {
                    // The atlas follows the award kind: gifts and money use the thing atlas,
                    // heroes the racer atlas, and cars and random cars the car atlas, while any
                    // non-thing content type uses the thing atlas. Money and non-thing awards are
                    // then shrunk to 60% in x and y; MakePixelPerfect has already set their native
                    // size, so the reduction applies on top of it. Thing types not listed leave
                    // the sprite unchanged.
                    switch (type)
                    {
                        case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_THING:
                            switch (tType)
                            {
                                case SSRes.THINGTYPE.THINGTYPE_SSGIFT:
                                    {
                                        thing.atlas = m_AtlasThing;
                                        thing.spriteName = sprite;
                                        thing.MakePixelPerfect();
                                    }
                                    break;
                                case SSRes.THINGTYPE.THINGTYPE_MONEY:
                                    {
                                        thing.atlas = m_AtlasThing;
                                        thing.spriteName = sprite;
                                        thing.MakePixelPerfect();
                                        thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), thing.transform.localScale);
                                    }
                                    break;
                                case SSRes.THINGTYPE.THINGTYPE_HERO:
                                    {
                                        thing.atlas = m_AtlasRacer;
                                        thing.spriteName = sprite;
                                        thing.MakePixelPerfect();
                                    }
                                    break;
                                case SSRes.THINGTYPE.THINGTPYE_CAR:
                                    {
                                        thing.atlas = m_AtlasCar;
                                        thing.spriteName = sprite;
                                        thing.MakePixelPerfect();
                                    }
                                    break;
                                case SSRes.THINGTYPE.THINGTYPE_RANDOMCAR:
                                    {
                                        thing.atlas = m_AtlasCar;
                                        thing.spriteName = sprite;
                                        thing.MakePixelPerfect();
                                    }
                                    break;
                            }
                            break;
                        default:
                            {
                                thing.atlas = m_AtlasThing;
                                thing.spriteName = sprite;
                                thing.MakePixelPerfect();
                                thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), thing.transform.localScale);
                            }
                            break;
                    }
                }
                // Item type 3 shows a validity instead of a count: "forever" for -1, otherwise the
                // value as an expiry. Other awards hide the expiry and set "x" and the count only
                // when the count is above zero, so a count of 0 leaves the Num label as the prefab
                // had it.
                if (aInfo.stContent.stItemValue != null && aInfo.stContent.stItemValue.bItemType == 3)
                {
                    num.gameObject.SetActiveRecursively(false);
                    if (aInfo.stContent.stItemValue.iItemValue == -1)
                    {
                        expire.text = Localization.instance.Get("forever");
                    }
                    else
                    {
                        expire.text = ssUtil.GetExpireString((uint)aInfo.stContent.stItemValue.iItemValue);
                    }
                }
                else
                {
                    expire.gameObject.SetActiveRecursively(false);
                    if (count2 > 0)
                    {
                        num.text = "x" + count2.ToString();
                    }
                }
            }
        }
        m_AwardGrid.Reposition();
    }

    /// <summary>
    /// Runs the same time checks as RefreshTime, then the toll check, and sends the join request
    /// only when both pass; joining is allowed when begin &lt; now &lt;= end.
    /// </summary>
    void OnJoinPrix()
    {
        MatchInfo m = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo;
        MatchCondition condition = m.stMatchCondition;

        if (ssUtil.GetNowSecondsSinc1970() > m.dwEndTime)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("PrixJoinOverWarning"));
        }
        else if (ssUtil.GetNowSecondsSinc1970() <= m.dwBeginTime)
        {
            // Before the start, the popup also receives the time left until dwBeginTime.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("PrixJoinAwayWarning"), ssUtil.GetExpireString((uint)(m.dwBeginTime - ssUtil.GetNowSecondsSinc1970())));
        }
        else
        {
            bool limit = false;
            // Only the currency that RebuildWidget displays is checked: gold when the gold toll is
            // nonzero, trophies otherwise. With a gold toll of 500 and a balance of 499 gold, the
            // join is refused.
            if (condition.dwGoldToll != 0)
            {
                if (ssPlayerInfo.Gold < (long)condition.dwGoldToll)
                {
                    limit = true;
                }
            }
            else
            {
                if (ssPlayerInfo.Trophy < (long)condition.dwTrophyToll)
                {
                    limit = true;
                }
            }

            if (limit)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("PirxConditionError"));
            }
            else
            {
                ssPrixData.RequestReqJoinMatch(ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo.dwID);
            }
        }
    }
}
