/*
 * Builds and updates the skill list for the car selected in the garage, with one cloned row per
 * skill configured for that car. RebuildWidget empties both lookup dictionaries and the grid,
 * clones the template for each skill, sends every row button's messages to this object, records
 * the two mappings, and fills each row through ReflashItem. OnUpgrade recovers the skill from the
 * clicked row's name, checks vehicle parts, gold and unlock level in that order, and then sends
 * the upgrade request. The max-level tips object pulses because two tween callbacks keep starting
 * each other.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 魔车改装技能
/// </summary>
public class MenuSkill : MenuComponent<MenuSkill>
{
    /// <summary>
    /// Prefab for the vehicle-parts purchase menu. OnEnterBuyVehiclePart clones it, and
    /// RebuildWidget refreshes the clone only once it exists.
    /// </summary>
    public MenuVehicleParts MenuVehiclePartsPerfab;
    private MenuVehicleParts MenuVehiclePartsInst;

    public UIPanel m_Panel;
    public UIGrid m_Grid;
    public GameObject m_ItemTemplete;
    public UILabel m_PartNum;
    public GameObject m_MaxLvTips;

    Dictionary<uint, GameObject> m_ItemList = new Dictionary<uint, GameObject>();//skillID对控件的映射
    /// <summary>
    /// The index is also the name given to each cloned row, and OnUpgrade parses that name back to
    /// find the skill.
    /// </summary>
    Dictionary<int, uint> m_SkillIDList = new Dictionary<int, uint>();//控件序号对skillID的映射

    private void Awake()
    {
        // The finish handler starts the next tween, and TipsLoop and TipsLoop2 hand off to each
        // other, so the pulse repeats as long as each tween finishes.
        MultiTweenAlpha.Begin(m_MaxLvTips, 1.0f, 0.9f, 0.5f).onFinished = TipsLoop;
    }

    void TipsLoop(UITweener tween)
    {
        MultiTweenAlpha.Begin(m_MaxLvTips, 1.0f, 0.5f, 0.9f).onFinished = TipsLoop2;
    }

    void TipsLoop2(UITweener tween)
    {
        MultiTweenAlpha.Begin(m_MaxLvTips, 1.0f, 0.9f, 0.5f).onFinished = TipsLoop;
    }

    public override void RebuildWidget()
    {
        m_ItemList.Clear();
        m_SkillIDList.Clear();

        //删掉所有的旧控件
        while (m_Grid.transform.childCount > 0)
        {
            // Detaching the child before destroying it makes childCount drop on every pass, so the
            // loop ends once the grid is empty.
            Transform t = m_Grid.transform.GetChild(0);
            t.parent = null;
            DestroyImmediate(t.gameObject);
        }

        // If the selected car has no skill data, the grid stays empty, but the part count and any
        // open parts menu are still refreshed.
        if (ssPlayerProfile.Instance.m_TCarSkillData.ContainsKey(Garage.Instance.m_CurrentSelectedCarID))
        {
            int i = 0;
            foreach (var keyValue in ssPlayerProfile.Instance.m_TCarSkillData[Garage.Instance.m_CurrentSelectedCarID])
            {
                GameObject newObj = Instantiate(m_ItemTemplete) as GameObject;
                // Row name equals its index; renaming rows breaks the int.Parse lookup in
                // OnUpgrade.
                newObj.name = i.ToString();
                newObj.transform.parent = m_Grid.transform;
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localScale = Vector3.one;

                UIButtonMessage[] msgs = newObj.GetComponentsInChildren<UIButtonMessage>();
                foreach (var msg in msgs)
                {
                    // Redirects every button message in the row to this component so clicks reach
                    // handlers such as OnUpgrade.
                    msg.target = gameObject;
                }

                m_ItemList[keyValue.Key] = newObj;
                m_SkillIDList[i++] = keyValue.Key;
                // Must run after the m_ItemList entry is stored, because ReflashItem looks the row
                // up by skillID.
                ReflashItem(keyValue.Key);
            }
            // Repositions once after all rows are parented, so the grid lays them out together.
            m_Grid.Reposition();
        }

        ReflashPartNum();

        if (MenuVehiclePartsInst)
        {
            MenuVehiclePartsInst.Refresh();
        }
    }

    void OnUpgrade(GameObject sender)
    {
        uint carID = Garage.Instance.m_TotalCarsList[Garage.Instance.m_CurrentIndex];
        if (ssVehicleData.m_VehicleList.ContainsKey(carID))
        {
            uint vehicleID = Garage.Instance.m_CurrentSelectedCarID;
            // The button sits three levels below the row root. For example, a click in row "2"
            // gives skillIdx 2, and m_SkillIDList[2] gives the skill.
            int skillIdx = int.Parse(sender.transform.parent.parent.parent.name);
            uint skillID = m_SkillIDList[skillIdx];
            // A skill with no recorded level is treated as level 0.
            uint level = 0;
            if (ssTCarInfo.m_TCarSkillLevel.ContainsKey(vehicleID) && ssTCarInfo.m_TCarSkillLevel[vehicleID].ContainsKey(skillID))
            {
                level = ssTCarInfo.m_TCarSkillLevel[vehicleID][skillID];
            }
            // Config entries are keyed by level: entry 0 holds the unlock rule, and level+1 holds
            // the next upgrade's cost. At level 3, the cost comes from entry 4.
            SSRes.TCarSkill skillCfg = ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID][0];
            SSRes.TCarSkill nextSkillCfg = ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID][level + 1];
			
			// Parts are checked only when the next level costs any. A missing part list counts as
			// having none, and the Yes/No popup leads to OnEnterBuyVehiclePart.
			if (nextSkillCfg.dwUpgrateVehiclePart > 0)
			{
            	if (!ssItemData.m_ItemList.ContainsKey((uint)eItemType.VEHICLE_PART) ||
                	ssItemData.m_ItemList[(uint)eItemType.VEHICLE_PART].Count < nextSkillCfg.dwUpgrateVehiclePart)
            	{
                	MenuPopUp.Create(MenuPopUp.eStyle.YesNo, OnEnterBuyVehiclePart, null, Localization.instance.Get("NotEnoughVehiclePart"));
                	return;
            	}
			}
			
            // Gold is checked only after parts, so a player short of both sees only the parts
            // popup.
            if (nextSkillCfg.dwUpgrateGold > ssPlayerInfo.Gold)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeGold, null, Localization.instance.Get("NotEnoughGold"));
                return;
            }

            ssVehicleInfo vehicleInfo = ssVehicleData.QueryVehicleInfo(vehicleID);
            // Compares the refit level with the unlock level from entry 0, not with the next
            // level's entry.
            if (vehicleInfo.bRefitLevel < skillCfg.bUnlock)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("TCarSkillLock"));
                return;
            }

            // The skill ID is narrowed to ushort for the request, and the next level's gold and
            // part costs are sent with it.
            ssTCarInfo.ReqTCarSkillUpgrade(vehicleID, (ushort)skillID, nextSkillCfg.dwUpgrateGold, nextSkillCfg.dwUpgrateVehiclePart);
        }
    }

    public void OnFireSeedEnter()
    {
        // Requests fire-seed info only when the entry is not locked; otherwise nothing happens.
        if (!ssFireSeedData.ShouldFireSeedEntryLock())
        {
            // 请求圣火信息
            ssFireSeedData.ReqGetFireInfo(true, false);
        }
    }

    // 魔车部件数量显示
    public void ReflashPartNum()
    {
        if (!ssItemData.m_ItemList.ContainsKey((uint)eItemType.VEHICLE_PART))
        {
            m_PartNum.text = "0";
        }else{
            // Clamps the count to 0–99999 so the label never shows a longer number.
            int newNum = Mathf.Clamp(ssItemData.m_ItemList[(uint)eItemType.VEHICLE_PART].Count, 0, 99999);
            m_PartNum.text = newNum.ToString();
        }

        ssVehicleInfo vehicleInfo = ssVehicleData.QueryVehicleInfo(Garage.Instance.m_CurrentSelectedCarID);
        // The tips object is hidden when vehicle info exists for the selected car, and shown when
        // none does.
        if (vehicleInfo != null)
        {
            m_MaxLvTips.SetActiveRecursively(false);
        }
        else
        {
            m_MaxLvTips.SetActiveRecursively(true);
        }
    }
	
	public void PlayEffect(uint skillID)
	{
		// Throws if the skill has no row or the row lacks an "FX" child. DontRequireReceiver keeps
		// a missing Play handler from raising an error.
		GameObject item = m_ItemList[skillID];
		GameObject FX = item.transform.Find("FX").gameObject;
		FX.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
	}

    /// <summary>
    /// Fills one row from the selected car's config and the stored level. The slider shows
    /// level/(Count-1); with six entries (levels 0–5) at level 2, that is 2/5 = 0.4. With tween
    /// set, the slider animates there over 0.2 seconds. The buttons then take one of three states:
    /// not owned, max level, or not yet maxed (unlocked or locked).
    /// </summary>
    public void ReflashItem(uint skillID, bool tween = false)
    {
        uint vehicleID = Garage.Instance.m_CurrentSelectedCarID;
        uint level = 0;
        if (ssTCarInfo.m_TCarSkillLevel.ContainsKey(vehicleID) && ssTCarInfo.m_TCarSkillLevel[vehicleID].ContainsKey(skillID))
        {
            level = ssTCarInfo.m_TCarSkillLevel[vehicleID][skillID];
        }

        // Entry 0 is the unlock entry, so Count-1 is the top level and maxSkillCfg holds its
        // values.
        int skillLength = ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID].Count - 1;
        SSRes.TCarSkill skillCfg = ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID][0];//解锁表
        SSRes.TCarSkill maxSkillCfg = ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID][(uint)skillLength];//满级表
        SSRes.TCarSkill nextSkillCfg = null;

        //升级条件 和 下一个等级的数据
        if (level < ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID].Count - 1)
        {
            nextSkillCfg = ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID][level + 1];//升级表
        }

        GameObject item = m_ItemList[skillID];

        GameObject button = item.transform.Find("Animation/FG/Button").gameObject;
        GameObject buttonMax = item.transform.Find("Animation/FG/ButtonMax").gameObject;
        GameObject buttonLock = item.transform.Find("Animation/FG/ButtonLock").gameObject;

        GameObject locker = item.transform.Find("Animation/FG/Lock").gameObject;
        UILabel unlockTips = item.transform.Find("Animation/FG/UnlockTips").GetComponent<UILabel>();
        UILabel name = item.transform.Find("Animation/FG/Name").GetComponent<UILabel>();
        UILabel detail = item.transform.Find("Animation/FG/Detail").GetComponent<UILabel>();
        UILabel boxlv = item.transform.Find("Animation/FG/Lv").GetComponent<UILabel>();
        UILabel upGold = item.transform.Find("Animation/FG/Button/Gold").GetComponent<UILabel>();
        UILabel upDiamond = item.transform.Find("Animation/FG/Button/Diamond").GetComponent<UILabel>();
        UISlider slider = item.transform.Find("Animation/FG/Progress").GetComponent<UISlider>();
        UILabel sliderText = item.transform.Find("Animation/FG/ProgressText").GetComponent<UILabel>();
        UISprite icon = item.transform.Find("Animation/FG/Icon").GetComponent<UISprite>();
        icon.spriteName = skillCfg.wSkillID.ToString();//图标
        name.text = StringUtility.UTF8BytesToString(ref skillCfg.szName);//名称
        detail.text = StringUtility.UTF8BytesToString(ref skillCfg.szDescription);//效果
        boxlv.text = "Lv." + level.ToString();//等级

        // The unit string is used as the format string for the value shown on the slider.
        string Unit = StringUtility.UTF8BytesToString(ref skillCfg.szUnit);//单位

        //进度条
        if (tween)
        {
            TweenUISlider.Begin(slider.gameObject, 0.2f, level / (float)(ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID].Count - 1));
        }
        else
        {
            slider.sliderValue = level / (float)(ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID].Count - 1);
        }

        unlockTips.text = string.Format(Localization.instance.Get("TCarSkillUnlockTips"), skillCfg.bUnlock.ToString());
        if (nextSkillCfg != null)
        {
            upGold.text = "x " + nextSkillCfg.dwUpgrateGold.ToString();
            upDiamond.text = "x " + nextSkillCfg.dwUpgrateVehiclePart.ToString();
        }

        ssVehicleInfo vehicleInfo = ssVehicleData.QueryVehicleInfo(vehicleID);//是否拥有该魔车
        // The lock overlay shows when the car isn't owned or its refit level is below the skill's
        // unlock level.
        if (vehicleInfo != null && vehicleInfo.bRefitLevel >= skillCfg.bUnlock)
        {
            locker.SetActiveRecursively(false);
        }
        else
        {
            locker.SetActiveRecursively(true);
        }

        if (vehicleInfo != null && ssPlayerProfile.Instance.IsCarBreached(vehicleID, vehicleInfo.bRefitLevel))
        {
            // For a breached car, the base and extra values are added and then scaled. For
            // example, (150 + 50) / 100 = 2, which is then formatted with Unit.
            sliderText.text = string.Format(Unit, (ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID][level].fValue1 + ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID][level].fExtraValue1) / skillCfg.fValueScale);//进度条上文字 突破
        }
        else
        {
            sliderText.text = string.Format(Unit, (ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID][level].fValue1) / skillCfg.fValueScale);//进度条上文字
        }

        // For a car that isn't owned, this overrides the value and level text set above with the
        // top-level figures, and shows only the lock button.
        if (vehicleInfo == null)//未拥有
        {
            button.SetActiveRecursively(false);
            buttonMax.SetActiveRecursively(false);
            buttonLock.SetActiveRecursively(true);
            sliderText.gameObject.SetActiveRecursively(true);
            sliderText.text = string.Format(Unit, (maxSkillCfg.fValue1 + maxSkillCfg.fExtraValue1) / skillCfg.fValueScale);
            unlockTips.gameObject.SetActiveRecursively(false);
            // Shows the top level (Count-1) instead of the stored level, matching the max-level
            // values shown for an unowned car.
            boxlv.text = "Lv." + (ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID].Count - 1).ToString();
        }
        else
        {
            //满级
            if (level >= (ssPlayerProfile.Instance.m_TCarSkillData[vehicleID][skillID].Count - 1))
            {
                button.SetActiveRecursively(false);
                buttonMax.SetActiveRecursively(true);
                buttonLock.SetActiveRecursively(false);
                unlockTips.gameObject.SetActiveRecursively(false);
            }
            //未满级
            else 
            {
                buttonMax.SetActiveRecursively(false);

                if (vehicleInfo != null && vehicleInfo.bRefitLevel >= skillCfg.bUnlock)//已解锁
                {
                    buttonLock.SetActiveRecursively(false);
                    button.SetActiveRecursively(true);
                    unlockTips.gameObject.SetActiveRecursively(false);
                    sliderText.gameObject.SetActiveRecursively(true);
                }
                else//未解锁
                {
                    buttonLock.SetActiveRecursively(true);
                    button.SetActiveRecursively(false);
                    unlockTips.gameObject.SetActiveRecursively(true);
                    sliderText.gameObject.SetActiveRecursively(false);
                }
            }
        }
    }

    public void OnEnterBuyVehiclePart()
    {
        if (ssTCarInfo.m_STTCarPartCfg != null && MenuVehiclePartsPerfab != null)
        {
            // Runs only when part config and the prefab are present. Each call creates a new
            // instance under this transform and replaces the stored reference.
            MenuVehiclePartsInst = Instantiate(MenuVehiclePartsPerfab) as MenuVehicleParts;
            if (MenuVehiclePartsInst != null)
            {
                ssUtil.Attach2Parent(MenuVehiclePartsInst.transform, transform);
                MenuVehiclePartsInst.m_bFirstTimeBuy = true;
                MenuVehiclePartsInst.Refresh();
            }
        }
    }
}
