/*
 * Drives the garage screen for one drift car, chosen through the static item ID, instance ID and
 * ownership flag, which are set before the screen is rebuilt. RebuildWidget runs a fixed chain of
 * refresh steps. Each step reads the player's car manager and the car config tables, then shows,
 * hides or fills NGUI widgets, branching on whether the car is owned. The last step triggers the
 * garage tutorial. The private On* handlers either copy the car selection into another screen's
 * static fields and switch the ViewGarage state, send a request through the car manager, or show a
 * popup, and several then invoke a tutorial callback.
 */
using UnityEngine;
using Protocol;
using SSRes;

/// <summary>
/// 车库主菜单行为脚本
/// </summary>
public class dwMenuDriftCarGarage : MenuComponent<dwMenuDriftCarGarage>
{
    /// <summary>
    /// One slot per car part, whose index is also the part index handed to the parts-upgrade
    /// screen. For an owned car it must hold at least bNum entries, and for an unowned car the base
    /// car's hole array must have at least as many entries as this array.
    /// </summary>
    [SerializeField] public GameObject[] m_goCarParts;
		
    [SerializeField] public GameObject m_goArrow;
    [SerializeField] public AudioClip m_audioClip;
    [SerializeField] public GameObject m_goHaveCarButtons;
    [SerializeField] public GameObject m_goNotHaveCarButtons;
    [SerializeField] public UILabel m_labelCarName;
    [SerializeField] public UILabel m_labelCarQuality;
    [SerializeField] public UITiledSprite m_spriteCarStar;
    [SerializeField] public UILabel m_labelCarLevel;
    [SerializeField] public UILabel m_labelCombat;

    [SerializeField] public UILabel m_labelExpCur;
    [SerializeField] public UIFilledSprite m_spriteExpProcess;
    [SerializeField] public UILabel m_labelExpFull;
    [SerializeField] public GameObject m_goQualityCanUpEffect;

    /// <summary>
    /// The static selection of item ID, instance ID and ownership flag is read by every refresh
    /// step and handler. The item ID drives config lookups whether or not the car is owned; an
    /// instance ID of 0 is treated by OnDismantling as no owned car.
    /// </summary>
    [HideInInspector]
    public static uint m_carItemID;

    // 具体的某一辆车实例的id
    [HideInInspector]
    public static ulong m_carInstanceID = 0;


    // 标记是否拥有此车
    [HideInInspector]
    public static bool m_bHaveThisCar;

    /// <summary>
    /// Optional hooks for the tutorial. Each one is invoked after its matching action (car upgrade,
    /// skill screen, part selection, dismantle) and skipped while null.
    /// </summary>
    public dwTutorialMgr.TutorialCallBack upgradeCarCallBack;
    public dwTutorialMgr.TutorialCallBack carSkillCallBack;
    public dwTutorialMgr.TutorialCallBack selectPartItemCallBack;
    public dwTutorialMgr.TutorialCallBack carDeposeCallBack;




    // 红点显示-技能
    [SerializeField]
    public GameObject m_goRedPointSkill;

    // 红点显示-升级
    [SerializeField]
    public GameObject m_goRedPointUpgrade;

    // 残片进度相关-背景
    [SerializeField]
    public GameObject m_goFragProgress;

    // 残片进度条
    [SerializeField]
    public UIFilledSprite m_spriteProgress;

    // 残片进度数值显示
    [SerializeField]
    public UILabel m_labelProgress;

    // 配件强化提示
    [SerializeField]
    public GameObject[] m_arrayUpgradeTip;

    // 配件升级提示
    [SerializeField]
    public GameObject[] m_arrayReformTip;


    /// <summary>
    /// 技能研发按钮控制变量-小车已获得
    /// </summary>
    public GameObject haveCarTechButton;
    public GameObject haveCarTechButtonDisable;
    /// <summary>
    /// 技能研发按钮控制变量-小车未获得
    /// </summary>
    public GameObject notHaveCarTechButton;
    public GameObject notHaveCarTechButtonDisable;
    /// <summary>
    /// 拆解按钮控制变量
    /// </summary>
    public GameObject haveCarDismantButton;
    public GameObject haveCarDismantButtonDisable;
    /// <summary>
    /// 品质突破按钮控制变量
    /// </summary>
    public GameObject qualityUpButton;
    public GameObject qualityUpButtonDisable;
    /// <summary>
    /// 品质突破按钮下方品质提升过程文字提示
    /// </summary>
    public UILabel m_labelCarQualityUpTip;

    /// <summary>
    /// Per-star size of the tiled star sprite; RefreshCarInfo multiplies the width by the car's
    /// star count.
    /// </summary>
    public float starWidth = 27.0f; // 星星宽度
    public float starHeight = 28.0f; // 星星高度
    
    /// <summary>
    /// RefreshEntries must run before RefreshQualityUpEffect, because the effect reads whether the
    /// quality-up button was just made active. The tutorial is triggered only after all widgets are
    /// filled.
    /// </summary>
    public override void RebuildWidget()
    {
        RefreshEntries();
        RefreshPartsInfo();
        RefreshCarInfo();
        RefreshCarHaveInfo();
        RefreshExpProgressInfo();
        RefreshRedPoints();
        RefreshFragProgress();
        RefreshPartUpgradeTip();
        RefreshQualityUpEffect();
        RefreshCarQualityUpTip();
        TriggerTutorial();

    }

    /// <summary>
    /// For an owned car below the config maximum, it reads the entry for quality bCarQuality + 1
    /// and shows that entry's wNeedLevel; for example, a car at quality 2 shows the level required
    /// by the quality-3 entry. At the cap, or for an unowned car, the label is hidden. If no car
    /// info is found, the label is left unchanged.
    /// </summary>
    private void RefreshCarQualityUpTip()
    {
        if (m_bHaveThisCar)
        {
            DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_carInstanceID);
            if (null != carInfo)
            {
                uint maxCarQuality = dwDriftCarQualityCfg.GetMaxCarQuality(m_carItemID);
                if (carInfo.bCarQuality >= maxCarQuality)
                {
                    m_labelCarQualityUpTip.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    DriftCarQuality carQuality = dwDriftCarQualityCfg.GetDriftCarQuality(m_carItemID, (uint)carInfo.bCarQuality + 1);
                    m_labelCarQualityUpTip.text = string.Format(Localization.instance.Get("dwCarQualityUpTip"), carQuality.wNeedLevel);
                }
            }
        }
        else
        {
            m_labelCarQualityUpTip.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// 触发指引
    /// </summary>
    public void TriggerTutorial()
    {
        dwTutorialMgr tutoMgr = ViewGarage.Instance.dwTutoMgr;
        if (tutoMgr != null)
        {
            tutoMgr.TriggerTutorial(ViewGarage.UIState.DRIFTWORLD_DRIFTCAR_GARAGE, false);
        }
    }

    /// <summary>
    /// 刷新"技能研发"、"车子拆解"以及"品质突破"按钮
    /// </summary>
    public void RefreshEntries()
    {
        // 技能研发
        int curProcess = 0;
        int totalProcess = 0;

        // Only totalProcess from the class-level station is used. A feature unlocks once that
        // total exceeds the level ID tied to the feature's guide: a total of 12 against ID 10
        // unlocks it, while 12 against 12 does not.
        dwStationCfg.GetStationProcess(ENMDRIFTSTATIONTYPE.ENMDRIFTSTATIONTYPE_CLASSLEVEL, ref curProcess, ref totalProcess);
        int stationLevelId = dwStationCfg.GetLevelIdWithGuideId(ENMDRIFTGUIDEYPE.EDWGUIDE_JUNIOR, ssPlayerInfo.OptionFlagType.DriftWorldCarEvolutionGuide);

        bool bTechnologyAvaliable = (totalProcess > stationLevelId);

        // Each feature has an enabled button and a disabled twin, always set to opposite states.
        // Either one may be unassigned, so each is checked before use.
        if (haveCarTechButton)
        {
            haveCarTechButton.SetActiveRecursively(bTechnologyAvaliable);
        }

        if (haveCarTechButtonDisable)
        {
            haveCarTechButtonDisable.SetActiveRecursively(!bTechnologyAvaliable);
        }

        if (notHaveCarTechButton)
        {
            notHaveCarTechButton.SetActiveRecursively(bTechnologyAvaliable);
        }

        if (notHaveCarTechButtonDisable)
        {
            notHaveCarTechButtonDisable.SetActiveRecursively(!bTechnologyAvaliable);
        }

        // 拆解
        int nDismantUnlockLevel = dwCarTeamGradeData.GetUnlockLevelByFunId((int)dwCarTeamGradeData.CarTeamFunctionID.Dismantling);
        // Dismantling is gated by car team level rather than station progress. It unlocks when the
        // team level reaches the function's unlock level, so level 15 against an unlock level of
        // 15 passes.
        bool bDismantAvaliable = (ssPlayerInfo.dwCarTeamLv >= nDismantUnlockLevel);
        
        if (haveCarDismantButton)
        {
            haveCarDismantButton.SetActiveRecursively(bDismantAvaliable);
        }

        if (haveCarDismantButtonDisable)
        {
            haveCarDismantButtonDisable.SetActiveRecursively(!bDismantAvaliable);
        }

        // 品质突破
        stationLevelId = dwStationCfg.GetLevelIdWithGuideId(ENMDRIFTGUIDEYPE.EDWGUIDE_JUNIOR, ssPlayerInfo.OptionFlagType.DriftWorldPartRemakeGuide);
        // totalProcess is reused from the first query; only the level ID is re-read, this time for
        // the part-remake guide.
        bool bQualityUpAvaliable = (totalProcess > stationLevelId);

        if (qualityUpButton)
        {
            qualityUpButton.SetActiveRecursively(bQualityUpAvaliable);
        }

        if (qualityUpButtonDisable)
        {
            qualityUpButtonDisable.SetActiveRecursively(!bQualityUpAvaliable);
        }


    }

    /// <summary>
    /// The glow shows only when three things hold: the car is owned, the quality-up button is
    /// active (as set by RefreshEntries), and the manager returns CanQualityUp. Any other result
    /// hides it.
    /// </summary>
    private void RefreshQualityUpEffect()
    {
        if (m_bHaveThisCar && qualityUpButton.active && dwPlayerDriftCarMgr.CarQualityUpResult.CanQualityUp == dwPlayerDriftCarMgr.CanCarQualityUp(m_carInstanceID))
        {
            m_goQualityCanUpEffect.SetActiveRecursively(true);
        }
        else
        {
            m_goQualityCanUpEffect.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// All slots are hidden first. An owned car then shows bNum slots with each part's real ID,
    /// level and quality, and their colliders are enabled so the slots can be clicked. An unowned
    /// car shows every slot with the base car's default parts at level 1 and quality 1, and its
    /// colliders are disabled. Slots beyond bNum stay hidden for an owned car.
    /// </summary>
    private void RefreshPartsInfo()
    {
        for (int i = 0; i < m_goCarParts.Length; i++)
        {
            m_goCarParts[i].SetActiveRecursively(false);
        }

        if (m_bHaveThisCar)
        {
            DriftCarPartInfoArray carPartsInfo = dwPlayerDriftCarMgr.QueryDriftCarPartsInfo(m_carInstanceID);
            if (null != carPartsInfo)
            {
                for (int i = 0; i < carPartsInfo.bNum; i++)
                {
                    m_goCarParts[i].SetActiveRecursively(true);
                    dwItem item = m_goCarParts[i].GetComponent<dwItem>();

                    DriftCarPartInfo partInfo = carPartsInfo.astDriftCarPartInfo[i];
                    if ((null != item) && (null != partInfo))
                    {
                        item.InitItem(partInfo.dwPartsID, SSRes.THINGTYPE.TT_DRIFTCAR_PARTS, 0, partInfo.wPartsLevel, false, partInfo.bPartsQuality, false, false, false, true);
                    }

                    // 让碰撞体有效
                    BoxCollider c = m_goCarParts[i].GetComponent<BoxCollider>();
                    if ((null != c) && (!c.enabled))
                    {
                        c.enabled = true;
                    }
                }
            }
        }
        else
        {
            // 没有此车，则读最初始的车
            DriftCarBase baseCar = dwDriftCarCfg.GetDriftCarBase(m_carItemID);

            // If the base config is missing, the slots stay hidden from the first loop.
            if (null != baseCar)
            {
                for (int i = 0; i < m_goCarParts.Length; i++)
                {
                    m_goCarParts[i].SetActiveRecursively(true);
                    dwItem item = m_goCarParts[i].GetComponent<dwItem>();
                    if (null != item)
                    {
                    	item.InitItem(baseCar.astCarHoleArray[i].dwPartsID, SSRes.THINGTYPE.TT_DRIFTCAR_PARTS, 0, 1, false, 1, false, false, false,true);
                    }

                    // 让碰撞体无效
                    BoxCollider c = m_goCarParts[i].GetComponent<BoxCollider>();
                    if ((null != c) && (c.enabled))
                    {
                        c.enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The name and stars come from config for any car. For an owned car, the level, name colour,
    /// quality tag and combat come from the player's instance. An unowned car shows level 1 and
    /// combat 0, with the quality tag hidden.
    /// </summary>
    private void RefreshCarInfo()
    {
        /* 车名 */
        m_labelCarName.text = Localization.instance.Get("Thing_Name_" + m_carItemID);

        /* 车星 */
        DriftCarBase baseCar = dwDriftCarCfg.GetDriftCarBase(m_carItemID);

        if (null != baseCar)
        {

            // Because the sprite is tiled, scaling x by starWidth per star repeats the star: with
            // the defaults, 3 stars give a scale of 81 by 28.
            m_spriteCarStar.transform.localScale = new Vector3(starWidth * baseCar.bStar, starHeight, 1);
        }

        if (m_bHaveThisCar)
        {
            /* 车品质 */
            DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_carInstanceID);
            if (null != carInfo)
            {
                m_labelCarLevel.text = dwPlayerDriftCarMgr.GetCarLevel(m_carInstanceID).ToString();

                Color color = dwDriftWorldColorMgr.Instance.GetQualityColor(carInfo.bCarQuality);
                m_labelCarName.color = color;

                string str = dwDriftWorldColorMgr.Instance.GetQulityLevelText(carInfo.bCarQuality);
                // Only quality texts containing "+" are shown as a separate tag, tinted with the
                // quality colour. Other qualities are shown only through the name colour.
                if (str.Contains("+"))
                {
                    m_labelCarQuality.gameObject.SetActiveRecursively(true);
                    m_labelCarQuality.text = str;
                    m_labelCarQuality.color = color;
                }
                else
                {
                    m_labelCarQuality.gameObject.SetActiveRecursively(false);
                }
            }

            /* 战斗力 */
            m_labelCombat.text = dwPlayerDriftCarMgr.GetCarCombat(m_carInstanceID).ToString();
        }
        else
        {
            m_labelCombat.text = "0";
            m_labelCarQuality.gameObject.SetActiveRecursively(false);
            m_labelCarLevel.text = "1";
        }
    }

    /// <summary>
    /// Hides the button group that does not match ownership. The switch arrow is hidden for an
    /// unowned car, or when the player's car list holds exactly one car.
    /// </summary>
    private void RefreshCarHaveInfo()
    {
        if (m_bHaveThisCar)
        {
            m_goNotHaveCarButtons.SetActiveRecursively(false);

            // 为了考虑到新手免费送你车，此时该车库里就只有一辆了，所以箭头隐藏
            if (dwPlayerDriftCarMgr.m_PlayerDriftCarInfoList.Count == 1)
            {
                m_goArrow.SetActiveRecursively(false);
            }
        }
        else
        {
            m_goArrow.SetActiveRecursively(false);
            m_goHaveCarButtons.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Experience is shown relative to the current level by subtracting the cumulative dwCurExp
    /// thresholds from the level table. For example, with thresholds of 100 at this level and 250
    /// at the next, a total of 160 exp shows 60/150 and fills the bar to 0.4. At max level the bar
    /// is full and the full text replaces the counter. An unowned car shows 0/0 and an empty bar.
    /// </summary>
    private void RefreshExpProgressInfo()
    {
        if (m_bHaveThisCar)
        {
            if (dwPlayerDriftCarMgr.IsCarMaxLevel(m_carInstanceID))
            {
                m_labelExpCur.gameObject.SetActiveRecursively(false);
                m_spriteExpProcess.fillAmount = 1.0f;
                m_labelExpFull.text = Localization.instance.Get("dwCarExpFull");
            }
            else
            {
                m_labelExpFull.gameObject.SetActiveRecursively(false);
                uint level = dwPlayerDriftCarMgr.GetCarLevel(m_carInstanceID);
                DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_carInstanceID);
                if (null != carInfo)
                {
                    DriftCarLevel levelCfgThisLevel = dwDriftCarLevelCfg.GetCarLevelCfg(carInfo.dwCarID, level);
                    DriftCarLevel levelCfgNextLevel = dwDriftCarLevelCfg.GetCarLevelCfg(carInfo.dwCarID, level + 1);

                    // If either level entry is missing, the label and bar keep their previous
                    // values.
                    if ((null != levelCfgThisLevel) && (null != levelCfgNextLevel))
                    {
                        uint curExp = (uint)carInfo.ullCarExp - levelCfgThisLevel.dwCurExp;
                        uint nextExp = levelCfgNextLevel.dwCurExp - levelCfgThisLevel.dwCurExp;

                        m_labelExpCur.text = string.Format(Localization.instance.Get("dwCarExpProcess"), curExp, nextExp);
                        m_spriteExpProcess.fillAmount = (float)curExp / (float)nextExp;
                    }
                }
            }
        }
        else
        {
            m_labelExpCur.text = string.Format(Localization.instance.Get("dwCarExpProcess"), 0, 0);
            m_spriteExpProcess.fillAmount = 0;
            m_labelExpFull.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Both dots are cleared first. The skill dot needs a skill that can level up and the skill
    /// feature to be open; the upgrade dot needs the car to be able to level up. An unowned car
    /// keeps both dots hidden.
    /// </summary>
    private void RefreshRedPoints()
    {
        m_goRedPointSkill.SetActiveRecursively(false);
        m_goRedPointUpgrade.SetActiveRecursively(false);

        if (m_bHaveThisCar)
        {
            // 技能
            if (dwPlayerDriftCarMgr.HasSkillsLevelUp(m_carInstanceID) && dwPlayerDriftCarMgr.hasSkillOpen())
            {
                m_goRedPointSkill.SetActiveRecursively(true);
            }

            //升级
            if (dwPlayerDriftCarMgr.CanCarLevelUp(m_carInstanceID))
            {
                m_goRedPointUpgrade.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// For an owned car, the car manager chooses which tips to show from the two arrays, one entry
    /// per part. For an unowned car, every tip is hidden.
    /// </summary>
    private void RefreshPartUpgradeTip()
    {
        if (m_bHaveThisCar)
        {
            dwPlayerDriftCarMgr.RefreshPartUpgradeTip(m_carInstanceID, m_arrayUpgradeTip, m_arrayReformTip);
        }
        else
        {
            for (int i = 0; i < m_arrayUpgradeTip.Length; i++)
            {
                m_arrayUpgradeTip[i].SetActiveRecursively(false);
            }
            
            for (int i = 0; i < m_arrayReformTip.Length; i++)
            {
                m_arrayReformTip[i].SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// The fragment bar shows only for an unowned car. It compares the exchange items held against
    /// the number needed to obtain the car: 30 held of 80 needed fills 0.375. If that item is not
    /// in the inventory, it shows 0 against the requirement.
    /// </summary>
    private void RefreshFragProgress()
    {
        m_goFragProgress.SetActiveRecursively(false);

        if (!m_bHaveThisCar)
        {
            m_goFragProgress.SetActiveRecursively(true);

            DriftCarBase baseCar = dwDriftCarCfg.GetDriftCarBase(m_carItemID);
            if (null != baseCar)
            {
                if (ssItemData.m_ItemList.ContainsKey(baseCar.dwExchangeItemID))
                {
                    m_spriteProgress.fillAmount = (float)ssItemData.m_ItemList[baseCar.dwExchangeItemID].Count / (float)baseCar.wExchangeItemNum;
                    m_labelProgress.text = string.Format(Localization.instance.Get("dwDriftCarChipCount"), ssItemData.m_ItemList[baseCar.dwExchangeItemID].Count, baseCar.wExchangeItemNum);
                }
                else
                {
                    m_spriteProgress.fillAmount = 0;
                    m_labelProgress.text = string.Format(Localization.instance.Get("dwDriftCarChipCount"), 0, baseCar.wExchangeItemNum);
                }
            }
        }
    }

    #region UI 响应事件

    /// <summary>
    /// 左侧箭头响应
    /// </summary>
    private void OnLeft()
    {
        NGUITools.PlaySound(m_audioClip, 1.0f, 1.0f);
        Garage.Instance.NextDriftCar(-1);
    }

    /// <summary>
    /// 右侧箭头响应
    /// </summary>
    private void OnRight()
    {
        NGUITools.PlaySound(m_audioClip, 1.0f, 1.0f);
        Garage.Instance.NextDriftCar(1);
    }

    /// <summary>
    /// 选择某个部件
    /// </summary>
    private void OnSelectPartItem(GameObject sender)
    {
        // Selecting a part is gated the same way as the entry buttons, here against the
        // parts-level-up guide's level ID. While the feature is locked, the "Parts" disabled
        // message is shown instead.
        int curProcess = 0;
        int totalProcess = 0;

        dwStationCfg.GetStationProcess(ENMDRIFTSTATIONTYPE.ENMDRIFTSTATIONTYPE_CLASSLEVEL, ref curProcess, ref totalProcess);
        int stationLevelId = dwStationCfg.GetLevelIdWithGuideId(ENMDRIFTGUIDEYPE.EDWGUIDE_JUNIOR, ssPlayerInfo.OptionFlagType.DriftWorldCarPartsLevelUpGuide);

        bool bAvaliable = (totalProcess > stationLevelId);

        if (!bAvaliable)
        {
            OnClickDisableButton("Parts");
        }
        else
        {
            // The clicked slot's index becomes the upgrade screen's part index. If sender matches
            // no slot, that index keeps its previous value.
            for (int i = 0; i < m_goCarParts.Length; i++)
            {
                if (m_goCarParts[i] == sender)
                {
                    dwMenuPartsUpgrade.m_carPartIndex = i;
                    break;
                }
            }
        
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_PARTS_UPGRADE);

            if (null != selectPartItemCallBack)
            {
                selectPartItemCallBack();
            }
        }
    }

    /// <summary>
    /// 升级车子
    /// </summary>
    private void OnUpgradeCar()
    {
        // This is also the OK action of the low-level popup in OnQualityUp, so the upgrade
        // tutorial callback fires from that path too.
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CAR_LEVELUP);

        if (null != upgradeCarCallBack)
        {
            upgradeCarCallBack();
        }
    }

    /// <summary>
    /// 车品质突破
    /// </summary>
    private void OnQualityUp()
    {
        // Branches on the manager's quality-up check. On success it requests quality bCarQuality +
        // 1. On failure it shows a popup, and two of those popups offer a jump to car upgrade or
        // to part reform; an unowned car only gets a notice.
        if (m_bHaveThisCar)
        {
            DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_carInstanceID);
            if (null != carInfo)
            {
                dwPlayerDriftCarMgr.CarQualityUpResult result = dwPlayerDriftCarMgr.CanCarQualityUp(m_carInstanceID);
                switch (result)
                {
                    case dwPlayerDriftCarMgr.CarQualityUpResult.CanQualityUp:
                        // Combat and total performance are stored in dwMenuCarQualityUp's static
                        // fields before the request, so they hold the values from before the
                        // upgrade.
                        dwMenuCarQualityUp.m_oldCombat = dwPlayerDriftCarMgr.GetCarCombat(m_carInstanceID);
                        dwMenuCarQualityUp.m_oldTotalPerformAttr = dwPlayerDriftCarMgr.GetDriftCarTotalPerformAttr(m_carInstanceID, 0);

                        dwPlayerDriftCarMgr.ReqDriftCarQualityUp(m_carInstanceID, carInfo.dwCarID, (ushort)(carInfo.bCarQuality + 1));
                        break;

                    case dwPlayerDriftCarMgr.CarQualityUpResult.QualityMax:
                        MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwCarQualityFull"));
                        break;

                    case dwPlayerDriftCarMgr.CarQualityUpResult.CarLevelLow:

                        // The required level comes from the next quality step's entry. If that
                        // entry is missing, no popup is shown.
                        DriftCarQuality carQuality = dwDriftCarQualityCfg.GetDriftCarQuality(carInfo.dwCarID, (uint)carInfo.bCarQuality + 1);
                        if (null != carQuality)
                        {
                            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel
                                , OnUpgradeCar
                                , null
                                , string.Format(Localization.instance.Get("dwCarQualityUp_LevelCondFail"), carQuality.wNeedLevel));
                        }
                        break;

                    case dwPlayerDriftCarMgr.CarQualityUpResult.PartsQualityLow:

                        // The popup names the target quality, one above the current one, cast to
                        // the byte the colour manager takes.
                        string qualityName = dwDriftWorldColorMgr.Instance.GetQulityLevelText((byte)(carInfo.bCarQuality + 1));

                        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel
                            , OnGotoPartsUpgrade
                            , null
                            , string.Format(Localization.instance.Get("dwCarQualityUp_PartQualityCondFail"), qualityName));
                        

                        break;
                }
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwNotOwnThisCar"));
        }
    }

    /// <summary>
    /// This is the OK action of the part-quality failure popup. It opens the parts screen on part 0
    /// with reform mode preselected.
    /// </summary>
    private void OnGotoPartsUpgrade()
    {
        // 改造是比强化优先级更高的配件提示

        dwMenuPartsUpgrade.m_carPartIndex = 0;
        dwMenuPartsUpgrade.m_SelectType = dwMenuPartsUpgrade.SelectType.SelectType_Reform;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_PARTS_UPGRADE);
    }

    /// <summary>
    /// 当前车拆解
    /// </summary>
    private void OnDismantling()
    {
        // With no selected instance, a notice is shown instead of requesting the dismantle
        // parameters. The tutorial callback runs in both cases.
        if (m_carInstanceID != 0)
        {
            dwPlayerDriftCarMgr.ReqGetDirftCarDeposePara(m_carInstanceID);
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwDecomposeNotHaveCar"));
        }




        if (null != carDeposeCallBack)
        {
            carDeposeCallBack();
        }
    }
    /// <summary>
    /// 跳车辆技能研发界面
    /// </summary>
    private void OnCarSkill()
    {
        // The selection is handed over through the skill screen's static fields before the state
        // switch.
        dwMenuCarSkills.m_carItemID = m_carItemID;
        dwMenuCarSkills.m_bHaveThisCar = m_bHaveThisCar;

        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CAR_SKILL);

        if (null != carSkillCallBack)
        {
            carSkillCallBack();
        }
    }

    /// <summary>
    /// 跳车辆详情界面
    /// </summary>
    private void OnCarDetailInfo()
    {
        // The same static hand-off as OnCarSkill, here for the detail screen.
        dwMenuCarDetailInfo.m_carItemID = m_carItemID;
        dwMenuCarDetailInfo.m_bHaveThisCar = m_bHaveThisCar;

        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CAR_DETAIL_INFO);
    }

    /// <summary>
    /// 进入获得残片功能
    /// </summary>
    private void OnGetCarFrag()
    {
        // Opens the material-source menu for this car's exchange item, with the elite-level
        // station type. Nothing happens if the base config is missing.
        DriftCarBase baseCar = dwDriftCarCfg.GetDriftCarBase(m_carItemID);
        if (null != baseCar)
        {
            dwMenuGetDriftCarMaterial.Create(ENMDRIFTSTATIONTYPE.ENMDRIFTSTATIONTYPE_ELITELEVEL, baseCar.dwExchangeItemID);
        }
    }

    /// <summary>
    /// The sender's GameObject name is used as the suffix of the disabled-message key, just as
    /// OnSelectPartItem passes "Parts" directly.
    /// </summary>
    private void OnClickDisabledButton(GameObject _sender)
    {
        if ( _sender )
            OnClickDisableButton( _sender.name );
    }

    private void OnClickDisableButton( string _buttonName )
    {
        // The key is "dwFunctionDisable" plus the button name; the three floats are passed
        // unchanged to the fade dialog.
        DialogFadeInOut.CreateFadeDialog(ViewGarage.Instance.transform, 
        string.Format(Localization.instance.Get("dwFunctionDisable" + _buttonName)), 0.5f, 1.0f, 0.5f);
    }
    #endregion
}
