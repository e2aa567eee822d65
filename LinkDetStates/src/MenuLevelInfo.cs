/*
 * Shows the information screen for the level picked in the shared level data object and handles
 * starting or sweeping that level. Awake fetches m_LevelData and sets m_RateIndex from the
 * player's recorded rating, and BeforeVisible sets m_RateIndex again each time the screen is
 * shown. RebuildWidget then fills the labels, the sweep and rating buttons, the goals and the
 * award items. m_RateIndex picks both the rating config that is shown and the highlighted rating
 * button, and the rating button handlers change it. OnSweep leads to RequestReqSweep, and its
 * reply arrives in ResponseSweep, which updates the player's totals and opens the end-of-sweep
 * menu.
 */
using UnityEngine;
using System.Collections.Generic;
 
//关卡信息界面MenuLevelInfo
public class MenuLevelInfo : MenuComponent<MenuLevelInfo>
{
	#region 容器
	//关卡名称
    public UILabel m_LabelLevelName;
	
	//四个Button容器
    public GameObject m_ButtonCommon;
    /// <summary>
    /// m_ButtonSweep and m_ButtonNoSweep are always switched as a pair in RebuildWidget, so exactly
    /// one of them is active after a rebuild.
    /// </summary>
    public GameObject m_ButtonSweep;
    public GameObject m_ButtonNoSweep;
    /// <summary>
    /// Together with m_ButtonCommon, these four rating buttons match m_RateIndex values 0 to 3 in
    /// RefreshSelectedState, and RefreshStarButtons sets their pass, unpass or lock look from the
    /// recorded rating.
    /// </summary>
    public GameObject m_ButtonOneStar;
    public GameObject m_ButtonTwoStar;
    public GameObject m_ButtonThreeStar;
	
	//能量消耗值
    public UILabel m_EnergyConsume;
	
	//关卡评级条景到关卡奖励的自动显示
    public GameObject m_Award;//专门显示关卡评级下条景到关卡奖励的自动显示
	
	
	
	//关卡评级条景下的目标描述
	public UILabel m_LabelLevelDesc;
	
    /// <summary>
    /// m_LabelFreePlay gets fixed localized text, while m_LabelFreePlayNum shows the level's
    /// remaining free plays and is refreshed again after a successful sweep.
    /// </summary>
    public UILabel m_LabelFreePlay;    //免费次数
    public UILabel m_LabelFreePlayNum;

    /// <summary>
    /// Set to the player's sweep ticket count when the sweep button is shown and again after a
    /// sweep. m_LabelSweep only gets localized text after a sweep.
    /// </summary>
    public UILabel m_LabelSweepNum;    //扫荡次数
    public UILabel m_LabelSweep;       //扫荡总次数

    /// <summary>
    /// Parent of children named Target1 to Target3. RefreshGoals shows one child per goal and
    /// writes the goal text into a label inside that child.
    /// </summary>
    public GameObject m_target;        //关卡目标

    /// <summary>
    /// Atlas for icons from ssUtil in RefreshCommonAwardItem and for the third treasure item.
    /// RefreshTreasureAwardItem compares its atlas argument to m_AtlasGemItem by reference to
    /// choose how it looks up the sprite name.
    /// </summary>
    public UIAtlas m_AtlasThing;

    public UIAtlas m_AtlasGemItem;        //扫荡界面宝石icon图集

    /// <summary>
    /// Used as an index into the level's rating configs and as the selected button index (0 to 3).
    /// Recorded ratings below 4 are used as they are, and 4 or more become the record minus one.
    /// </summary>
    private byte m_RateIndex; //未玩过的关卡显示策划配置评级，玩过玩过的关卡显示评级配置的下一个评级

    /// <summary>
    /// Scroll panel around the award grid. RefreshLevelAward may turn off its dragging, and
    /// RebuildWidget repositions it after removing its spring motion.
    /// </summary>
    public UIPanel m_AwardListPanel;

    public UIGrid m_Grid;    //物品显示容器

    /// <summary>
    /// Holds every award item this menu creates, so that the next RebuildWidget can destroy them
    /// all before new ones are added. Without it, old items would pile up in m_Grid.
    /// </summary>
    private List<GameObject> m_ItemList = new List<GameObject>(); //道具list
	#endregion
	
	#region 逻辑
    /// <summary>
    /// Assigned in Awake and replaced in ResponseSweep. Only Awake checks it for null, so the other
    /// methods rely on Awake having found a level data object.
    /// </summary>
    private ssBaseLevelData m_LevelData;



    /// <summary>
    /// Recomputes m_RateIndex from the recorded rating every time the screen is about to show, so a
    /// rating picked on an earlier visit is dropped. Examples: record 2 gives index 2, record 4
    /// gives index 3.
    /// </summary>
    protected override void BeforeVisible()
    {
        base.BeforeVisible();

        byte recordRateID = m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID);
        // Only the value 4 and above is reduced, because the rating buttons stop at index 3.
        // Record 4 maps to 3, the three-star button.
        if (recordRateID >= 4)
        {
            m_RateIndex = (byte)(recordRateID - 1);//没通关最高级，设置为玩关卡的最高级
        }
        else
        {
            m_RateIndex = recordRateID;
        }
    }
    /// <summary>
    /// Fetches the level data object after asking the factory to change its level data state, then
    /// sets m_RateIndex with the same rule as BeforeVisible. When no object comes back, both stay
    /// unset.
    /// </summary>
    private void Awake()
    {
        LevelDataFactory.Instance().ChangeLevelDataState();

        m_LevelData = LevelDataFactory.Instance().GetLevelDataObj();

        if (m_LevelData != null)
        {
            // Station type 0 matches the bStationType of 0 that RequestReqSweep sends.
            m_LevelData.m_stationType = 0;
            byte recordRateID = m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID);
            if (recordRateID >= 4)
            {
                m_RateIndex = (byte)(recordRateID - 1);//没通关最高级，设置为玩关卡的最高级
            }
            else
            {
                m_RateIndex = recordRateID;
            }
        }
    }
    /// <summary>
    /// Rebuilds the whole screen from m_LevelData and m_RateIndex. It first removes the previous
    /// award items, then sets the labels and the sweep buttons, the rating button looks, the goals,
    /// the energy cost and the awards for the chosen rating. The selection highlight comes last.
    /// </summary>
    public override void RebuildWidget()
    {
        foreach (GameObject iter in m_ItemList)
        {
            if (iter)
            {
                // Destroy only takes effect at the end of the frame, so the item is first detached
                // from the grid. Otherwise m_Grid.Reposition later in this call would still lay
                // out the items being removed.
                iter.transform.parent = null;
            }
            Destroy(iter);
        }
        m_ItemList.Clear();

        // The level number is shown one-based: selected level ID 0 is formatted as 1.
        string levelID = string.Format(Localization.instance.Get("LevelInfo_LevelID"), m_LevelData.m_SelectedLevelID + 1);

        m_LabelFreePlay.text = Localization.instance.Get("LevelInfo_FreePlay");
        m_LabelFreePlayNum.text = m_LevelData.GetLeftFreePlayNum(m_LevelData.m_SelectedLevelID).ToString();

        byte recordRateId = m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID);
        // When the sweep feature is switched off, the no-sweep button is shown whatever the
        // player's rating is.
        if (ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.CLOSE_ENMCLIENTTAGCLOSETYPE_SWEPP))//关闭扫荡开关
        {
            m_ButtonSweep.SetActiveRecursively(false);
            m_ButtonNoSweep.SetActiveRecursively(true);
        }
        else
        {
            // Sweeping is offered only for a rating the player has already reached. With record 2,
            // index 1 shows the sweep button and index 2 shows the no-sweep button.
            if (m_RateIndex >= 0 && m_RateIndex < recordRateId)
            {
                m_ButtonSweep.SetActiveRecursively(true);
                m_ButtonNoSweep.SetActiveRecursively(false);
                m_LabelSweepNum.text = string.Format("{0}", ssPlayerInfo.SweepTicket);
            }
            else
            {
                m_ButtonSweep.SetActiveRecursively(false);
                m_ButtonNoSweep.SetActiveRecursively(true);
            }
        }

       // Every branch of RefreshStarButtons clears the Select marker on all four buttons, so it
       // must run before RefreshSelectedState, which is called at the end of this method.
       RefreshStarButtons();

		//实际有效配置关卡的显示。
        Protocol.SingleStationCfg stationCfg = m_LevelData.GetLevelCfg(m_LevelData.m_SelectedLevelID);
        if (null != stationCfg)
        {
            m_LabelLevelName.text = levelID + StringUtility.UTF8BytesToString(ref stationCfg.szTitle);

            string desc = StringUtility.UTF8BytesToString(ref stationCfg.szDesc);
            m_LabelLevelDesc.text = desc;

            // When m_RateIndex is at or past bRateNum, the energy text, goals, awards and
            // m_SelectedRateID are left from the previous rebuild.
            if (m_RateIndex >= 0 && m_RateIndex < stationCfg.bRateNum)
            {
                Protocol.SingleRateCfg rateCfg = stationCfg.astRateCfgs[m_RateIndex];
                m_EnergyConsume.text = rateCfg.wEnergyCost.ToString();
                RefreshGoals(rateCfg);
                // RequestReqSweep sends this value as the starting rating, so a sweep uses the
                // rating shown in the last rebuild.
                m_LevelData.m_SelectedRateID = rateCfg.bRateStar;
                RefreshLevelAward(rateCfg);
                m_Grid.Reposition();
            }
            // Removes any SpringPanel on the award panel at once, so a spring motion left from
            // before does not move the rebuilt list.
            DestroyImmediate(m_AwardListPanel.GetComponent<SpringPanel>());
            m_AwardListPanel.Reposition();
        }
         RefreshSelectedState();

    }

    /// <summary>
    /// Hides all three goal slots, then splits the goal text on ';' and shows one slot per part in
    /// order. For example "A;B" fills Target1 with "A" and Target2 with "B", and Target3 stays
    /// hidden. Only Target1 to Target3 exist in the lookup, so the text should hold at most three
    /// parts.
    /// </summary>
    private void RefreshGoals(Protocol.SingleRateCfg rateCfg)
    {
        for (int i = 1; i <= 3; ++i)
        {
            string sztarget = "Target" + i;
            m_target.transform.FindChild(sztarget).gameObject.SetActiveRecursively(false);
        }

        string target = StringUtility.UTF8BytesToString(ref rateCfg.szGoalDesc);
        string[] result = target.Split(new char[] { ';' });//分割

        int index = 1;
        foreach (var iter in result)
        {
            string str = "Target" + index;
            Transform target_trans = m_target.transform.FindChild(str);
            target_trans.gameObject.SetActiveRecursively(true);
            string path = "MenuLevelInfo_" + str + "_Target";
   
            target_trans.FindChild(path).GetComponent<UILabel>().text = iter;
  
            index++;
        }

    }

    /// <summary>
    /// Starts with all four rating buttons disabled, then enables and styles them from the recorded
    /// rating. Reached ratings show as passed, the next rating is enabled but shown as not passed,
    /// and later ones stay disabled and locked. Example: record 2 gives Common and OneStar passed,
    /// TwoStar open but not passed, and ThreeStar locked. A record of 0, or any value above 4,
    /// falls to the last branch.
    /// </summary>
    private void RefreshStarButtons()
    {
        m_ButtonCommon.GetComponent<UIButton>().isEnabled = false;
        m_ButtonOneStar.GetComponent<UIButton>().isEnabled = false;
        m_ButtonTwoStar.GetComponent<UIButton>().isEnabled = false;
        m_ButtonThreeStar.GetComponent<UIButton>().isEnabled = false;

        byte recordRateID = m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID);
		
		if (recordRateID == 4)
		{
			 m_ButtonCommon.GetComponent<UIButton>().isEnabled = true;
			 m_ButtonOneStar.GetComponent<UIButton>().isEnabled = true;
			 m_ButtonTwoStar.GetComponent<UIButton>().isEnabled = true;
			 m_ButtonThreeStar.GetComponent<UIButton>().isEnabled = true;
			
			 ShowPassState(m_ButtonCommon);
			 ShowPassState(m_ButtonOneStar);
			 ShowPassState(m_ButtonTwoStar);
			 ShowPassState(m_ButtonThreeStar);
		}
		else if(recordRateID == 3)
		{
			 m_ButtonCommon.GetComponent<UIButton>().isEnabled = true;
			 m_ButtonOneStar.GetComponent<UIButton>().isEnabled = true;
			 m_ButtonTwoStar.GetComponent<UIButton>().isEnabled = true;
			
			 ShowPassState(m_ButtonCommon);
			 ShowPassState(m_ButtonOneStar);
			 ShowPassState(m_ButtonTwoStar);
			 m_ButtonThreeStar.GetComponent<UIButton>().isEnabled = true;
			 ShowUnPassState(m_ButtonThreeStar);
		}
		else if (recordRateID == 2)
		{
            m_ButtonCommon.GetComponent<UIButton>().isEnabled = true;
            m_ButtonOneStar.GetComponent<UIButton>().isEnabled = true;
			
			 ShowPassState(m_ButtonCommon);
			 ShowPassState(m_ButtonOneStar);
			 m_ButtonTwoStar.GetComponent<UIButton>().isEnabled = true;
			 ShowUnPassState(m_ButtonTwoStar);
			 ShowLockState(m_ButtonThreeStar);
			
		}
		else if( recordRateID == 1)
		{
            m_ButtonCommon.GetComponent<UIButton>().isEnabled = true;
			 ShowPassState(m_ButtonCommon);
			 m_ButtonOneStar.GetComponent<UIButton>().isEnabled = true;
			 ShowUnPassState(m_ButtonOneStar);
	
			 ShowLockState(m_ButtonTwoStar);
		     ShowLockState(m_ButtonThreeStar);
		}
		else
		{
			 m_ButtonCommon.GetComponent<UIButton>().isEnabled = true;
			 ShowUnPassState(m_ButtonCommon);
             ShowLockState(m_ButtonOneStar);
			 ShowLockState(m_ButtonTwoStar);
			 ShowLockState(m_ButtonThreeStar);
        }
    }

    /// <summary>
    /// Only turns the Select marker on. It relies on RefreshStarButtons having cleared Select on
    /// every button. A value of m_RateIndex outside 0 to 3 highlights nothing.
    /// </summary>
    private void RefreshSelectedState()
    {
        if (m_RateIndex == 0)
        {
            ShowSelectState(m_ButtonCommon);
        }
        else if (m_RateIndex == 1)
        {
            ShowSelectState(m_ButtonOneStar);
        }
        else if (m_RateIndex == 2)
        {
            ShowSelectState(m_ButtonTwoStar);
        }
        else if (m_RateIndex == 3)
        {
            ShowSelectState(m_ButtonThreeStar);
        }
    }

    /// <summary>
    /// Turns off dragging of the award list when first-reach and clear awards add up to five or
    /// fewer. For example 2 + 3 = 5 disables it, while 2 + 4 = 6 leaves it as it was.
    /// </summary>
    private void RefreshLevelAward(Protocol.SingleRateCfg rateCfg)
    {
        //初始化第一次通关奖励与通关奖励 
        int j = rateCfg.stFirstReachAwards.bAwardNum + rateCfg.stClearAwards.bAwardNum;
        
        if (j <= 5)
        {
            m_AwardListPanel.GetComponent<UIDraggablePanel>().enabled = false;
        }

        RefreshCommonAward(rateCfg);
     }

    /// <summary>
    /// Adds first-reach award items, named from 1 upward and marked as taken once the rating has
    /// been passed, and then clear (drop) award items. The first loop ends at the first award whose
    /// content type is item, so only the awards before it are shown.
    /// </summary>
    private void RefreshCommonAward(Protocol.SingleRateCfg rateCfg)
    {
        for (int k = 0; k < rateCfg.stFirstReachAwards.bAwardNum; k++)
        {
            if (rateCfg.stFirstReachAwards.astAwards[k].bContentType == (byte)Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM)
                break;
            GameObject awardPreFab = Instantiate(Resources.Load("UI/Level/Common/ItemShowAward")) as GameObject;
            awardPreFab.name = (k + 1).ToString();
            m_ItemList.Add(awardPreFab);
            Transform temp = awardPreFab.transform;
            temp.parent = m_Grid.transform;
            temp.localScale = Vector3.one;
            temp.localPosition = Vector3.zero;

            Protocol.AwardInfo award = rateCfg.stFirstReachAwards.astAwards[k];
            temp.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("LevelInfo_FirstReach");
            RefreshCommonAwardItem(award, temp);

            // Taken is set after RefreshCommonAwardItem because that call activates the whole item
            // and then hides Taken.
            if (m_LevelData.IsRateRecordPassed(m_LevelData.m_SelectedLevelID, rateCfg.bRateStar))
            {
                temp.Find("Taken").gameObject.SetActiveRecursively(true);
            }

            temp.Find("ButtonAward").gameObject.SetActiveRecursively(false);
        }

        // Naming goes on from the first-reach count, and j is capped below 6. Example: 2
        // first-reach and 5 clear awards show four clear items (i = 0 to 3), named 3 to 6.
        for (int j = rateCfg.stFirstReachAwards.bAwardNum, i = 0; j < 6 && i < rateCfg.stClearAwards.bAwardNum; ++j, ++i)
        {
            GameObject awardPreFab = Instantiate(Resources.Load("UI/Level/Common/ItemShowAward")) as GameObject;
            awardPreFab.name = (j + 1).ToString();
            m_ItemList.Add(awardPreFab);
            Transform temp = awardPreFab.transform;
            temp.parent = m_Grid.transform;
            temp.localScale = Vector3.one;
            temp.localPosition = Vector3.zero;

            Protocol.AwardInfo award = rateCfg.stClearAwards.astAwards[i];
            temp.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("LevelInfo_Drop");
            RefreshCommonAwardItem(award, temp);

            temp.Find("ButtonAward").gameObject.SetActiveRecursively(false);

        }
    }
    /// <summary>
    /// Activates the item and all its children, then hides the Taken and Checkmark markers again.
    /// The icon comes from ssUtil, and the amount text depends on the award's content type. When no
    /// icon name comes back, the prefab's sprite is kept. Content types not listed in the switch
    /// leave LabelAward unchanged.
    /// </summary>
    private void RefreshCommonAwardItem(Protocol.AwardInfo awardInfo, Transform trans)
    {
        trans.gameObject.SetActiveRecursively(true);

        trans.Find("Taken").gameObject.SetActiveRecursively(false);
        trans.Find("Checkmark").gameObject.SetActiveRecursively(false);

        Protocol.ENMAWARDCONTENTTYPE ContentType;
        SSRes.THINGTYPE thingType;
        int nResourceNum;
        string sIcon = ssUtil.GetAwardTypeAndCount(awardInfo, out nResourceNum, out ContentType, out thingType);

        UISprite AwardBG = trans.Find("AwardBG").GetComponent<UISprite>();
        if (sIcon != null)
        {
            AwardBG.atlas = m_AtlasThing;
            AwardBG.spriteName = sIcon;
            AwardBG.MakePixelPerfect();

            // MakePixelPerfect resets the sprite to its native size, so the 0.6 shrink must come
            // after it or it would be lost.
            AwardBG.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), AwardBG.transform.localScale);
        }

        switch((Protocol.ENMAWARDCONTENTTYPE)awardInfo.bContentType)
        {
            case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_TIRE:
                trans.Find("LabelAward").GetComponent<UILabel>().text = awardInfo.stContent.dwTireNum.ToString();
                break;
            case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD:
                trans.Find("LabelAward").GetComponent<UILabel>().text = awardInfo.stContent.dwGoldNum.ToString();
                break;
            case  Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
                trans.Find("LabelAward").GetComponent<UILabel>().text = awardInfo.stContent.stItemValue.iItemValue.ToString();
                break;
            case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_TROPHY:
                trans.Find("LabelAward").GetComponent<UILabel>().text = awardInfo.stContent.dwTrophyNum.ToString();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Adds up to three treasure items after the common awards. Names start at first-reach plus
    /// clear count plus one, so with 2 and 3 they are 6, 7 and 8. A second treasure item needs the
    /// first, and the third needs the one before it and an open sweep feature. When only the second
    /// and third are set, they take names j and j + 1.
    /// </summary>
    private void RefreshTreasureAward(Protocol.SingleRateCfg rateCfg)
    {
        int j = rateCfg.stFirstReachAwards.bAwardNum + rateCfg.stClearAwards.bAwardNum + 1;
        // 有宝石
        if (rateCfg.stTreasureAwards.dwShowID > 0)
        {
            GameObject awardPreFab = Instantiate(Resources.Load("UI/Level/Common/ItemShowAward")) as GameObject;
            awardPreFab.name = (j).ToString();
            UIButtonMessage[] messages = awardPreFab.gameObject.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage message in messages)
            {
                // Sends the item's button messages to this menu. The third item also changes the
                // called function to OnSweepTips.
                message.target = gameObject;
            }

            m_ItemList.Add(awardPreFab);

            Transform temp = awardPreFab.transform;
            temp.parent = m_Grid.transform;
            temp.localScale = Vector3.one;
            temp.localPosition = Vector3.zero;

            temp.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("LevelInfo_Drop");
            RefreshTreasureAwardItem(temp, rateCfg.stTreasureAwards.dwShowID, m_AtlasGemItem);
            temp.Find("ButtonAward").gameObject.SetActiveRecursively(true);

            if (rateCfg.stTreasureAwards2.dwShowID > 0)// 有第二个宝石
            {
                GameObject awardPreFab2 = Instantiate(Resources.Load("UI/Level/Common/ItemShowAward")) as GameObject;
                awardPreFab2.name = (j + 1).ToString();
                UIButtonMessage[] messages2 = awardPreFab2.gameObject.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage message in messages2)
                {
                    message.target = gameObject;
                }

                m_ItemList.Add(awardPreFab2);

                Transform temp2 = awardPreFab2.transform;
                temp2.parent = m_Grid.transform;
                temp2.localScale = Vector3.one;
                temp2.localPosition = Vector3.zero;

                temp2.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("LevelInfo_Drop");
                RefreshTreasureAwardItem(temp2, rateCfg.stTreasureAwards2.dwShowID, m_AtlasGemItem);
                temp2.Find("ButtonAward").gameObject.SetActiveRecursively(true);

                if (rateCfg.stTreasureAwards3.dwShowID > 0 && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.CLOSE_ENMCLIENTTAGCLOSETYPE_SWEPP))
                {
                    GameObject awardPreFab3 = Instantiate(Resources.Load("UI/Level/Common/ItemShowAward")) as GameObject;
                    awardPreFab3.name = (j + 2).ToString();
                    UIButtonMessage[] messages3 = awardPreFab3.gameObject.GetComponentsInChildren<UIButtonMessage>();
                    foreach (UIButtonMessage message in messages3)
                    {
                        message.target = gameObject;
                        message.functionName = "OnSweepTips";
                    }
                    m_ItemList.Add(awardPreFab3);

                    Transform temp3 = awardPreFab3.transform;
                    temp3.parent = m_Grid.transform;
                    temp3.localScale = Vector3.one;
                    temp3.localPosition = Vector3.zero;

                    temp3.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("LevelInfo_Probablily");
                    RefreshTreasureAwardItem(temp3, rateCfg.stTreasureAwards3.dwShowID, m_AtlasThing);
                    temp3.Find("ButtonAward").gameObject.SetActiveRecursively(false);
                }
            }
        }
        else if (rateCfg.stTreasureAwards2.dwShowID > 0)// 有宝石
        {
            GameObject awardPreFab = Instantiate(Resources.Load("UI/Level/Common/ItemShowAward")) as GameObject;
            awardPreFab.name = (j).ToString();
            UIButtonMessage[] messages = awardPreFab.gameObject.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage message in messages)
            {
                message.target = gameObject;
            }

            m_ItemList.Add(awardPreFab);

            Transform temp = awardPreFab.transform;
            temp.parent = m_Grid.transform;
            temp.localScale = Vector3.one;
            temp.localPosition = Vector3.zero;

            temp.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("LevelInfo_Drop");
            RefreshTreasureAwardItem(temp, rateCfg.stTreasureAwards2.dwShowID, m_AtlasGemItem);
            temp.Find("ButtonAward").gameObject.SetActiveRecursively(true);

            if (rateCfg.stTreasureAwards3.dwShowID > 0 && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.CLOSE_ENMCLIENTTAGCLOSETYPE_SWEPP))// 有第三个宝石
            {
                GameObject awardPreFab3 = Instantiate(Resources.Load("UI/Level/Common/ItemShowAward")) as GameObject;
                awardPreFab3.name = (j + 1).ToString();
                UIButtonMessage[] messages3 = awardPreFab3.gameObject.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage message in messages3)
                {
                    message.target = gameObject;
                    message.functionName = "OnSweepTips";
                }
                m_ItemList.Add(awardPreFab3);

                Transform temp3 = awardPreFab3.transform;
                temp3.parent = m_Grid.transform;
                temp3.localScale = Vector3.one;
                temp3.localPosition = Vector3.zero;

                temp3.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("LevelInfo_Probablily");
                RefreshTreasureAwardItem(temp3, rateCfg.stTreasureAwards3.dwShowID, m_AtlasThing);
                temp3.Find("ButtonAward").gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Fills a treasure item. With the gem atlas, the icon comes from the gem drop data and the
    /// prefab sprite stays when no data is found. With any other atlas, GetSpriteName supplies the
    /// name. The hidden id label keeps showID as text for OnAwardInfo to read back.
    /// </summary>
    private void RefreshTreasureAwardItem(Transform trans, uint showID, UIAtlas atlas)
    {
        trans.gameObject.SetActiveRecursively(true);
        UISprite sprite = trans.Find("AwardBG").GetComponent<UISprite>();
        sprite.atlas = atlas;
        if (atlas == m_AtlasGemItem)
        {
            SSRes.DropMaterial itemParam = GemsDataManager.Instance.GetResourceDropParam(showID);
            if (itemParam != null)
            {
                sprite.spriteName = StringUtility.UTF8BytesToString(ref itemParam.szIcon);
            }
        }
        else
        {
            sprite.spriteName = GetSpriteName(showID);
        }
        sprite.MakePixelPerfect();
        sprite.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), sprite.transform.localScale);
        // The fixed position and the 0.6 scale are applied after MakePixelPerfect, for the same
        // reason as in RefreshCommonAwardItem.
        sprite.transform.localPosition = new Vector3(1f,45f,-2f);

        GameObject obj = trans.Find("BG_02").gameObject;

        obj.GetComponent<UISlicedSprite>().color = new Color(0.2f, 0.28f, 0.38f, 1f);

        trans.Find("id").gameObject.SetActiveRecursively(false);
        trans.Find("id").gameObject.GetComponent<UILabel>().text = showID.ToString();

        trans.Find("Checkmark").gameObject.SetActiveRecursively(true);
        trans.Find("Taken").gameObject.SetActiveRecursively(false);
        
        trans.Find("LabelAward").gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Builds an icon name from the thing's type and showID. Example: an actor with showID 1234
    /// gives "Big1234". It returns null when the profile has no thing for the ID, and an empty
    /// string for types not listed.
    /// </summary>
    public string GetSpriteName(uint showID)
    {
        string spriteName = null;
        // 获取道具类型
        SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(showID);

        if (thing != null)
        {
            SSRes.THINGTYPE type = (SSRes.THINGTYPE)thing.chType;

            switch (type)
            {
                // 公仔
                case SSRes.THINGTYPE.THINGTYPE_ACTOR:
                    spriteName = string.Format("Big{0}", showID);
                    break;
                // 赛车候选
                case SSRes.THINGTYPE.THINGTYPE_RACE:
                    spriteName = string.Format("QuickRacer{0}", showID);
                    break;
                // 车轮
                case SSRes.THINGTYPE.THINGTYPE_TIRE:
                    spriteName = string.Format("{0}", showID);
                    break;
                case SSRes.THINGTYPE.THINGTYPE_FRICTION:
                    spriteName = string.Format("Thing{0}", showID);
                    break;
                case SSRes.THINGTYPE.THINGTYPE_MIDDLE_WHITAL:
                    spriteName = string.Format("{0}", showID);
                    break;
                case SSRes.THINGTYPE.THINGTYPE_SPORT_COUPE:
                    spriteName = string.Format("{0}", showID);
                    break;
                // 宝石类
                case SSRes.THINGTYPE.THINGTYPE_EQUIP:
                case SSRes.THINGTYPE.THINGTYPE_GEM:
                    SSRes.DropMaterial itemParam = GemsDataManager.Instance.GetResourceDropParam(showID);
                    spriteName = StringUtility.UTF8BytesToString(ref itemParam.szIcon);
                    break;
                case SSRes.THINGTYPE.THINGTYPE_TREASURE_CHEST:
                    spriteName = string.Format("{0}", showID);
                    break;
                default:
                    spriteName = string.Empty;
                    break;
            }
        }
        return spriteName;
    }

	#endregion
	
	#region 按钮功能
    //挑战
    private void OnChallenge()
    {
        // Sets the global start mode, race mode and level type before asking the game to start, so
        // the start request sees them.
        ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
        ssPlayerInfo.m_RaceMode = Protocol.GameMode.GameMode_Missions;
        ssPlayerInfo.m_LevelType = ssPlayerInfo.LevelType.LevelType_COMMON;
        ssGameData.RequestStartGame();
    }

    /// <summary>
    /// The first sweep for this player on this device only shows a tip and stores the flag, and no
    /// sweep is sent. After that a sweep needs at least one ticket and a passing energy check. When
    /// there are no tickets, a "not enough" popup appears.
    /// </summary>
    private void OnSweep()
    {
        int firstInSweep = GetPassCommonValue();
        if (firstInSweep == 0)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("FirstSweepTips"));
            SetPassCommonValue();
        }
        else
            if (ssPlayerInfo.SweepTicket > 0 && firstInSweep != 0)
            {
                if (ssGameData.CanCommonStationGameStart()) //能量数量是否够
                {
                    RequestReqSweep();
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("SweepKeyNotEnough"));
        }
    }

    public void RequestReqSweep()
    {
        // Reads a fresh level data object from the factory instead of m_LevelData. It sends the
        // selected level, the rating set by the last rebuild, the config version and the tickets
        // used per station from the player profile.
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSMSGID_REQ_SWEEP_STATION);

        Protocol.CSReqSweepStationPara actPara = msg.stMsgPara.stReqSweepStationPara;

        ssBaseLevelData LevelData = LevelDataFactory.Instance().GetLevelDataObj();
        actPara.wStartStationID = (ushort)LevelData.m_SelectedLevelID;
        actPara.bStartRateID = LevelData.m_SelectedRateID;
        actPara.dwStationCfgVersion = LevelData.m_dwVersion;

        actPara.bStationType = (byte)0;
        actPara.dwConsumeSweepTicket = ssPlayerProfile.Instance.m_StationSweepInfo.stSweepTicketCfg.bConsumeSweepTicketEachStation;

        Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResponseSweep), null);

        // The loading overlay opens after the send, and ResponseSweep closes it before doing
        // anything else.
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// Only a successful transport with a successful server result changes state. The player's
    /// totals are overwritten with the server's values, and jewel box awards go to the player's
    /// awards. Gem data is reloaded, and the top navigation is rebuilt when it exists. On the
    /// server's not-enough-energy result, the popup's confirm button calls RequestReqSweep again.
    /// Other server errors show nothing here.
    /// </summary>
    public void ResponseSweep(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.Succeeded)
        {
            Protocol.CSResSweepStationPara actPara = msg.stMsgPara.stResSweepStationPara;
            if (ssUtil.IsSuccessfulResponse(actPara.stResultInfo))
            {
                ssPlayerInfo.Gold = (int)actPara.dwCurGold;
                ssPlayerInfo.Energy = (int)actPara.dwCurEnergy;
                ssPlayerInfo.StationTicket = (int)actPara.dwCurTicket;
                ssPlayerInfo.SweepTicket = (int)actPara.dwCurSweepTicket;
                ssPlayerInfo.KeyNum = (int)actPara.dwCurStationKey;
                Protocol.SingleStationCfg stationCfg = m_LevelData.GetLevelCfg(m_LevelData.m_SelectedLevelID);
                for (int i = 0; i < actPara.bJewelStoneBoxNum; i++)
                {
                    ssMailData.AddAwardToMe(actPara.astJewelStoneBoxAward[i]);
                }
                GemsDataManager.Instance.InitResourceData();
                if (MenuComponent<MenuLevelTopNav>.HasInstance)
                {
                    MenuComponent<MenuLevelTopNav>.Instance.RebuildWidget();
                }        
                // When m_RateIndex fails this check, the totals above are still updated, but only
                // a log entry is written and no end-sweep menu opens.
                if (m_RateIndex >= 0 && m_RateIndex <= stationCfg.astRateCfgs.Length)
                {
                    Protocol.SingleRateCfg rateCfg = stationCfg.astRateCfgs[m_RateIndex];
                    MenuEndSweep.Create(rateCfg, actPara, "UI1");

                    m_LabelSweepNum.text = string.Format("{0}", ssPlayerInfo.SweepTicket);

                    // Increments the level's free-play counter locally before the free-play label
                    // is recomputed from a refetched common-level data object.
                    ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.astStaionInfo[m_LevelData.m_SelectedLevelID].bFreePlayNum++;

                    m_LevelData = LevelDataFactory.Instance().GetLevelDataObj(LevelDataFactory.LevelType.LevelTypeCommon);
                    m_LabelFreePlayNum.text = m_LevelData.GetLeftFreePlayNum(m_LevelData.m_SelectedLevelID).ToString();
                    m_LabelSweep.text = Localization.instance.Get("ReMainSweepNum");
                }
                else
                {
                    ssLogger.Log("MenuLevelInfo.ResponseSweep-m_RateIndex is error!");
                }
            }
            else
            {
                if (actPara.stResultInfo.wID == (ushort)Protocol.RES_RESULT.RES_RESULT_SWEEP_ENG_NO_ENOUGH)
                {
                    // 体力不足
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, RequestReqSweep, null,ssUtil.GetTipsString(actPara.stResultInfo));
                }
             
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
	
    //设置第一次弹出扫荡提示框
    private void SetPassCommonValue()
    {
        // The key includes the player ID, so each account on the device gets its own first-sweep
        // tip.
        string firstInSweep = "FirstInCommonSweep" + ssPlayerInfo.ID.ToString();
        PlayerPrefs.SetInt(firstInSweep, 1);
    }
    //得到第一次弹出扫荡提示框的值
    private int GetPassCommonValue()
    {
        // A missing key reads as 0, which OnSweep treats as the first sweep.
        string firstInSweep = "FirstInCommonSweep" + ssPlayerInfo.ID.ToString();
        if (PlayerPrefs.HasKey(firstInSweep))
        {
            return PlayerPrefs.GetInt(firstInSweep);
        }
        return 0;
    }
	
    //普通
    private void OnCommon()
    {
        // Each rating button handler stores its index (0 to 3) and calls Refresh. The index then
        // picks both the rating config and the highlighted button when the screen is rebuilt.
        m_RateIndex = 0;
        Refresh();
    }
    private void OnOneStar()
    {
        m_RateIndex = 1;
        Refresh();
    }
    //勋章
    private void OnTwoStar()
    {
        m_RateIndex = 2;
        Refresh();
    }
    //金牌
    private void OnThreeStar()
    {
        m_RateIndex = 3;
        Refresh();
    }
	
	//显示未通关状态
    private void ShowUnPassState(GameObject obj)
    {
        // Each of the three state helpers shows one of Pass, UnPass or Lock, hides the other two
        // and always hides Select. ShowSelectState only adds the Select marker on top.
        obj.transform.FindChild("UnPass").gameObject.SetActiveRecursively(true);
        obj.transform.FindChild("Lock").gameObject.SetActiveRecursively(false);
        obj.transform.FindChild("Select").gameObject.SetActiveRecursively(false);
        obj.transform.FindChild("Pass").gameObject.SetActiveRecursively(false);
    }
    //显示锁定状态
    private void ShowLockState(GameObject obj)
    {
        obj.transform.FindChild("Lock").gameObject.SetActiveRecursively(true);
        obj.transform.FindChild("UnPass").gameObject.SetActiveRecursively(false);
        obj.transform.FindChild("Select").gameObject.SetActiveRecursively(false);
        obj.transform.FindChild("Pass").gameObject.SetActiveRecursively(false);
    }

    private void ShowSelectState(GameObject obj)
    {
        obj.transform.FindChild("Select").gameObject.SetActiveRecursively(true);
    }

    private void ShowPassState(GameObject obj)
    {
        obj.transform.FindChild("Pass").gameObject.SetActiveRecursively(true);
        obj.transform.FindChild("Select").gameObject.SetActiveRecursively(false);
        obj.transform.FindChild("Lock").gameObject.SetActiveRecursively(false);
        obj.transform.FindChild("UnPass").gameObject.SetActiveRecursively(false);
    }

    //进入宝石物品显示界面
    private void OnAwardInfo(GameObject obj)
    {
        // Called through the item's button message. It reads back the showID that
        // RefreshTreasureAwardItem stored in the hidden id label and parses it as an unsigned
        // number.
        string strshowID = obj.transform.FindChild("id").GetComponent<UILabel>().text;
        uint showID = uint.Parse(strshowID);

        GemsTips.Create(showID, GemsTips.eMateriaType.Material, 0, "UI1");
    }

    private void OnSweepTips()
    {
        // Reached from the third treasure item, whose button messages were set to call
        // OnSweepTips.
        MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuSweepKey_tip"));
    }
	#endregion
}
