/*
 * Shows the refit (level-up) screen for the car selected in the garage: a level label, the state
 * of the upgrade or breach button with its cost, and six property rows, each with a slider ratio.
 * Awake builds the rows once. RebuildWidget and OnResTCarRefit both lead to RefreshInfo, which
 * sets the button state and then fills the rows through RefreshRefitProperties. A click goes from
 * OnReqTCarRefit, through an optional popup, to DoReqTCarRefit and then ssTCarInfo.ReqTCarRefit.
 * The response, OnResTCarRefit, redraws the screen, refreshes the top nav and then plays effects
 * by comparing the old and new level data. Each row is tied to a refit type by casting its 1-based
 * position, so row order must follow the enum values.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuTCarRefit : MenuComponent<MenuTCarRefit>
{
    /// <summary>
    /// Number of rows Awake creates. Rows map by position to refit types 1 to 6, the six cases both
    /// switches handle, so a larger value would add rows that are never filled.
    /// </summary>
    const int PropertyNum = 6;

    public Transform PreviewTrans;

    public UILabel LevelLabel;

    public Transform CostTrophyIcon;
    public Transform CostGoldIcon;
    public UILabel RefitCostLabel;

    public UIGrid PropertyGrid;
    public ItemMenuTCarRefit ItemRefitPerfab;
    /// <summary>
    /// Filled in Awake in creation order. Both loops over it cast a running 1-based counter to a
    /// refit type. The counter only advances for non-null entries, so both loops map rows to types
    /// the same way.
    /// </summary>
    List<ItemMenuTCarRefit> PropertiesList = new List<ItemMenuTCarRefit>();
    
    /// <summary>
    /// Target state for OnResBackHome. Because it is static, it is shared by every instance of this
    /// menu.
    /// </summary>
    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.GARAGE;

    /// <summary>
    /// Hides both effects whenever the menu is enabled, so the screen opens without a leftover
    /// effect.
    /// </summary>
    void OnEnable()
    {
        ssUtil.SetObjActive(UpGrateEffect, false);
        ssUtil.SetObjActive(BreachEffect, false);
    }

    void Awake()
    {
        // Emptied before filling so the list holds only the rows created in this call.
        PropertiesList.Clear();

        if (PropertyGrid != null && ItemRefitPerfab != null)
        {
            for (int i = 0; i < PropertyNum; i ++)
            {
                ItemMenuTCarRefit Instance = Instantiate(ItemRefitPerfab) as ItemMenuTCarRefit;

                if (Instance != null)
                {
                    // The suffix 1 to 6 makes the grid's name-string sort match creation order.
                    // String and numeric order agree only while there are at most nine rows.
                    Instance.name = "ItemMenuTCarRefit(Clone)" + (i + 1);
                    // After parenting, scale, position and rotation are reset so each row takes
                    // its layout from the grid and not from the prefab's transform.
                    Instance.transform.parent = PropertyGrid.transform;
                    Instance.transform.localScale = Vector3.one;
                    Instance.transform.localPosition = Vector3.zero;
                    Instance.transform.localRotation = Quaternion.identity;

                    PropertiesList.Add(Instance);
                }
            }

            PropertyGrid.sortType = UIGrid.SortType.SortByNameString;
            PropertyGrid.sorted = false;
            PropertyGrid.Reposition();
        }
    }

    /// <summary>
    /// A car with vehicle info shows its own refit level. Otherwise the car is shown as a preview
    /// at its highest level including breach, with the preview marker on.
    /// </summary>
    public override void RebuildWidget()
    {
        uint carID = Garage.Instance.m_CurrentSelectedCarID;

        ssVehicleInfo info = ssVehicleData.QueryVehicleInfo(carID, false);

        if (info != null)
        {
            RefreshInfo(carID, info.bRefitLevel, false, false);
        }
        else
        {
            RefreshInfo(carID, ssPlayerProfile.Instance.GetTCarMaxLevelWithBreach(carID), false, true);
        }
    }

    /// <summary>
    /// Plays the panel effect when the level rose, then compares each property between the old and
    /// new level data. A row gets the unlock effect when this step crosses its unlock level, and
    /// the upgrade effect when its displayed value grew.
    /// </summary>
    void UpdateEffect(uint carID, uint oldLevel, uint newLevel)
    {
        if (newLevel > oldLevel)
        {
            PlayUpgadeEffect();
        }
        
        SSRes.TCarLevel oldLevelData = ssPlayerProfile.Instance.GetTCarLevel(carID, oldLevel);
        SSRes.TCarLevel newLevelData = ssPlayerProfile.Instance.GetTCarLevel(carID, newLevel);

        if (oldLevelData != null && newLevelData != null)
        {
            // Starts at 1 because the rows map to refit types from value 1 upward.
            int nNumber = 1;

            foreach (ItemMenuTCarRefit Item in PropertiesList)
            {
                if (Item != null)
                {
                    ssTCarInfo.ENUM_TCAR_REFIT_TYPE Type = (ssTCarInfo.ENUM_TCAR_REFIT_TYPE)nNumber;
                    uint unlockLevel = ssPlayerProfile.Instance.GetTCarSkillUnLockLevel(carID, Type);

                    // Example: with unlockLevel 5, going from 4 to 5 gives isNewUnlock true, while
                    // going from 5 to 6 gives false because the row was already unlocked.
                    bool oldUnlock = oldLevel >= unlockLevel;
                    bool newUnlock = newLevel >= unlockLevel;
                    bool isNewUnlock = !oldUnlock && newUnlock;
                    bool isValueUp = false;
                    
                    switch (Type)
                    {
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.MaxSpeed:
                            isValueUp = newLevelData.fMaxSpeedShow > oldLevelData.fMaxSpeedShow;
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.Acclerate:
                            isValueUp = newLevelData.fAcclerateShow > oldLevelData.fAcclerateShow;
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.Weight:
                            isValueUp = newLevelData.fWeightShow > oldLevelData.fWeightShow;
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.Gas:
                            isValueUp = newLevelData.fGasShow > oldLevelData.fGasShow;
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.EnergySpeed:
                            isValueUp = newLevelData.fEnergySpeedShow > oldLevelData.fEnergySpeedShow;
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.LastTime:
                            isValueUp = newLevelData.fLastTimeShow > oldLevelData.fLastTimeShow;
                            break;
                        default:
                            break;
                    }

                    nNumber ++;

                    if (isNewUnlock)
                    {
                        Item.PlayUnlockEffect();
                    }

                    if (isValueUp)
                    {
                        Item.PlayUpGradeEffect();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Draws the button area, the level label and the property rows for dwCurLvl. bFromUpGrade
    /// makes the sliders animate and may schedule the return to the garage. bPreView shows the
    /// preview marker.
    /// </summary>
    public void RefreshInfo(uint carID, uint dwCurLvl, bool bFromUpGrade, bool bPreView)
    {
        ssUtil.SetObjActive(PreviewTrans, bPreView);

        uint dwMaxLvl = ssPlayerProfile.Instance.GetTCarMaxLevel(carID);
        uint dwMaxLvlWithBreach = ssPlayerProfile.Instance.GetTCarMaxLevelWithBreach(carID);

        SSRes.TCarLevel MinLevelData = ssPlayerProfile.Instance.GetTCarLevel(carID, 0);
        SSRes.TCarLevel CurLevelData = ssPlayerProfile.Instance.GetTCarLevel(carID, dwCurLvl);
        SSRes.TCarLevel MaxLevelDataWithoutBreach = ssPlayerProfile.Instance.GetTCarLevel(carID, dwMaxLvl);
        SSRes.TCarLevel MaxLevelData = ssPlayerProfile.Instance.GetTCarLevel(carID, dwMaxLvlWithBreach);

        // Example: with a plain max of 20 and a breach max of 25, level 25 counts as fully
        // upgraded, levels 20 to 24 are in the breach range, and lower levels use the normal
        // button.
        bool isUpToMax = dwCurLvl >= dwMaxLvlWithBreach;
        bool canBreach = dwCurLvl >= dwMaxLvl && dwCurLvl < dwMaxLvlWithBreach;

        // True only for cars that have breach levels, once the top breach level is reached. It
        // drives BreachEffect and the delayed return to the garage.
        bool CheckTimeToShowTurn = isUpToMax && dwMaxLvl < dwMaxLvlWithBreach;

        // Read from the top breach level's data, not from the current level's data. It decides
        // whether the breach button is the enabled or the disabled variant.
        bool needBreach = (MaxLevelData != null && MaxLevelData.bBreachValue == (byte)2);

        if (CurLevelData != null)
        {
            if (UpGradeBtnRoot != null)
            {
                ssUtil.SetObjActive(UpGradeBtnRoot, false);
                UpGradeBtnRoot.gameObject.active = true;

                if (isUpToMax)
                {
                    ssUtil.SetObjActive(UpGradeBtnRoot.Find("Disable"), true);
                }
                else
                {
                    // Controls the cost panel. It is set for the normal button and for an enabled
                    // breach button, but not for a disabled breach button or at max level.
                    bool ShowPublic = false;

                    Transform Avaliable = UpGradeBtnRoot.Find("Enable");

                    if (Avaliable != null)
                    {
                        Avaliable.gameObject.active = true;

                        if (canBreach)
                        {
                            Transform Breach = Avaliable.Find("Breach");

                            if (Breach != null)
                            {
                                Breach.gameObject.active = true;

                                if (needBreach)
                                {
                                    ssUtil.SetObjActive(Breach.Find("Enable"), true);
                                    ShowPublic = true;
                                }
                                else
                                {
                                    ssUtil.SetObjActive(Breach.Find("Disable"), true);
                                }
                            }
                        }
                        else
                        {
                            ssUtil.SetObjActive(Avaliable.Find("Normal"), true);
                            ShowPublic = true;
                        }
                    }

                    ssUtil.SetObjActive(Avaliable.Find("Public"), ShowPublic);

                    if (ShowPublic)
                    {
                        // The cost shown is that of the next level, dwCurLvl + 1, the same level
                        // whose data DoReqTCarRefit reads for the request.
                        SSRes.TCarLevel NewLevelData = ssPlayerProfile.Instance.GetTCarLevel(carID, dwCurLvl + 1);

                        if (NewLevelData != null && CostTrophyIcon != null && CostGoldIcon != null && RefitCostLabel != null)
                        {
                            // Exactly one currency is expected. When both or neither amount is
                            // set, only a warning is logged and the icons and label keep their
                            // previous values.
                            if (NewLevelData.dwUpgrateTrophy > 0 && NewLevelData.dwUpgrateGold == 0)
                            {
                                ssUtil.SetObjActive(CostTrophyIcon, true);
                                ssUtil.SetObjActive(CostGoldIcon, false);
                                RefitCostLabel.text = NewLevelData.dwUpgrateTrophy.ToString();
                            }
                            else if (NewLevelData.dwUpgrateTrophy == 0 && NewLevelData.dwUpgrateGold > 0)
                            {
                                ssUtil.SetObjActive(CostTrophyIcon, false);
                                ssUtil.SetObjActive(CostGoldIcon, true);
                                RefitCostLabel.text = NewLevelData.dwUpgrateGold.ToString();
                            }
                            else
                            {
                                ssLogger.LogWarning("LevelData.dwUpgrateTrophy && LevelData.dwUpgrateGold  config error");
                            }
                        }
                    }
                }

                ssUtil.SetObjActive(BreachEffect, CheckTimeToShowTurn);
            }

            if (LevelLabel != null)
            {
                // The localized format receives the current level and the maximum including breach
                // levels.
                LevelLabel.text = string.Format(Localization.instance.Get("TCarRefitLevel"), dwCurLvl, dwMaxLvlWithBreach);
            }
            
            // The sliders are scaled against the highest level without breach. A breach level can
            // therefore give a ratio above 1: with min 100, plain max 200 and current 250, the
            // ratio is 1.5.
            RefreshRefitProperties(CurLevelData, MinLevelData, MaxLevelDataWithoutBreach, bFromUpGrade, bPreView);
        }
        
        // Runs only when this redraw follows an upgrade response. Turn2Garage is called after
        // BreachTurnTime seconds, so the player sees the top breach state first.
        if (CheckTimeToShowTurn && bFromUpGrade)
        {
            Invoke("Turn2Garage", BreachTurnTime);
        }
    }

    void Turn2Garage()
    {
        if (ViewGarage.Instance)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
        }
    }

    /// <summary>
    /// Fills each row with its localized name, its value, its unit and a slider ratio of (current -
    /// min) / (max - min). A row counts as unlocked when the level in LevelData reaches that type's
    /// unlock level.
    /// </summary>
    void RefreshRefitProperties(SSRes.TCarLevel LevelData, SSRes.TCarLevel MinLevelData, SSRes.TCarLevel MaxLevelData, bool bLerpSlider, bool bPreView)
    {
        if (PropertyGrid != null)
        {
            PropertyGrid.Reposition();
        }

        if (LevelData != null && MinLevelData != null && MaxLevelData != null)
        {
            int nNumber = 1;

            foreach (ItemMenuTCarRefit ref_item in PropertiesList)
            {
                if (ref_item != null)
                {
                    // Localization keys run TCarProperty_1 to TCarProperty_6, following the same
                    // counter as the refit type.
                    string PropName = Localization.instance.Get("TCarProperty_" + nNumber);
                    ssTCarInfo.ENUM_TCAR_REFIT_TYPE Type = (ssTCarInfo.ENUM_TCAR_REFIT_TYPE)nNumber;
                    uint unlockLevel = ssPlayerProfile.Instance.GetTCarSkillUnLockLevel(LevelData.dwCarID, Type);
                    bool isUnlock = LevelData.bLevel >= unlockLevel;

                    switch (Type)
                    {
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.MaxSpeed:
                            {
                                float MaxSpeed = LevelData.fMaxSpeedShow;
                                float T_up = MaxSpeed - MinLevelData.fMaxSpeedShow;
                                float T_down = MaxLevelData.fMaxSpeedShow - MinLevelData.fMaxSpeedShow;
                                // Example: min 100, max 200 and current 150 give 0.5. A zero span
                                // gives 0 instead of dividing by zero.
                                float Ratio = T_down != 0 ? (T_up / T_down) : 0;
                                ref_item.Refresh(Type, isUnlock, PropName, 0, MaxSpeed, string.Empty, "km/h", Ratio, bLerpSlider, bPreView);
                            }
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.Acclerate:
                            {
                                float Acceleration = LevelData.fAcclerateShow;
                                float T_up = Acceleration - MinLevelData.fAcclerateShow;
                                float T_down = MaxLevelData.fAcclerateShow - MinLevelData.fAcclerateShow;
                                float Ratio = T_down != 0 ? (T_up / T_down) : 0;
                                ref_item.Refresh(Type, isUnlock, PropName, 1, Acceleration, string.Empty, "km/s", Ratio, bLerpSlider, bPreView);
                            }
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.Weight:
                            {
                                float Weight = LevelData.fWeightShow;
                                float T_up = Weight - MinLevelData.fWeightShow;
                                float T_down = MaxLevelData.fWeightShow - MinLevelData.fWeightShow;
                                float Ratio = T_down != 0 ? (T_up / T_down) : 0;
                                ref_item.Refresh(Type, isUnlock, PropName, 0, Weight, string.Empty, "kg", Ratio, bLerpSlider, bPreView);
                            }
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.Gas:
                            {
                                float Gas = LevelData.fGasShow;
                                float T_up = Gas - MinLevelData.fGasShow;
                                float T_down = MaxLevelData.fGasShow - MinLevelData.fGasShow;
                                float Ratio = T_down != 0 ? (T_up / T_down) : 0;
                                ref_item.Refresh(Type, isUnlock, PropName, 1, Gas, string.Empty, "km", Ratio, bLerpSlider, bPreView);
                            }
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.EnergySpeed:
                            {
                                float EnergySpeed = LevelData.fEnergySpeedShow;
                                float T_up = EnergySpeed - MinLevelData.fEnergySpeedShow;
                                float T_down = MaxLevelData.fEnergySpeedShow - MinLevelData.fEnergySpeedShow;
                                float Ratio = T_down != 0 ? (T_up / T_down) : 0;
                                ref_item.Refresh(Type, isUnlock, PropName, 1, EnergySpeed, "+", "%", Ratio, bLerpSlider, bPreView);
                            }
                            break;
                        case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.LastTime:
                            {
                                float LastTime = LevelData.fLastTimeShow;
                                float T_up = LastTime - MinLevelData.fLastTimeShow;
                                float T_down = MaxLevelData.fLastTimeShow - MinLevelData.fLastTimeShow;
                                float Ratio = T_down != 0 ? (T_up / T_down) : 0;
                                ref_item.Refresh(Type, isUnlock, PropName, 1, LastTime, string.Empty, "s", Ratio, bLerpSlider, bPreView);
                            }
                            break;
                        default:
                            break;
                    }

                    nNumber++;
                }

            }
        }
    }

    /// <summary>
    /// Handles the upgrade click. The next level's breach value decides the path: 1 shows an
    /// information popup only, 2 asks for confirmation when the step reaches the top breach level,
    /// and anything else sends the request at once.
    /// </summary>
    public void OnReqTCarRefit()
    {
        uint carID = Garage.Instance.m_CurrentSelectedCarID;

        ssVehicleInfo info = ssVehicleData.QueryVehicleInfo(carID, false);

        if (info != null)
        {
            uint NewRefitLevel = (uint)info.bRefitLevel + 1;

            SSRes.TCarLevel LevelData = ssPlayerProfile.Instance.GetTCarLevel(carID, NewRefitLevel);

            if (LevelData != null)
            {
                if (LevelData.bBreachValue == 1)
                {//突破次数第一次,前端弹个提示框,让玩家知道可以开始突破了
                    string szString = Localization.instance.Get("TCarBreachOpen");
                    // No refit request is sent in this branch. The popup has no callback.
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, szString);
                }
                else if (LevelData.bBreachValue == 2)
                {
                    // Confirmation is only asked for the final breach step. Earlier breach steps
                    // send the request directly.
                    if (NewRefitLevel >= ssPlayerProfile.Instance.GetTCarMaxLevelWithBreach(carID))
                    {
                        MenuPopUp.Create(MenuPopUp.eStyle.YesNo, new MenuPopUp.DelegateOKCancelCallBack(DoReqTCarRefit), null, Localization.instance.Get("TCarBreachConfirm"));
                    }
                    else
                    {
                        DoReqTCarRefit();
                    }
                }
                else
                {
                    DoReqTCarRefit();
                }
            }
        }
    }

    /// <summary>
    /// Reads the car and level again instead of taking them as arguments, because it can run later
    /// as the popup's Yes callback. The request uses whatever is current at that moment.
    /// </summary>
    void DoReqTCarRefit()
    {
        uint carID = Garage.Instance.m_CurrentSelectedCarID;

        ssVehicleInfo info = ssVehicleData.QueryVehicleInfo(carID, false);

        if (info != null)
        {
            uint NewRefitLevel = (uint)info.bRefitLevel + 1;

            SSRes.TCarLevel LevelData = ssPlayerProfile.Instance.GetTCarLevel(carID, NewRefitLevel);

            if (LevelData != null)
            {
                // Sends the current level, not the target level, together with the gold and trophy
                // cost of the next level.
                ssTCarInfo.ReqTCarRefit(carID, info.bRefitLevel, LevelData.dwUpgrateGold, LevelData.dwUpgrateTrophy);
            }
        }
    }

    /// <summary>
    /// Redraws first so the UI shows the new level, then refreshes the top nav for the spent
    /// currency, then plays the effects comparing the two levels.
    /// </summary>
    public void OnResTCarRefit(uint carID, uint oldLevel, uint newLevel)
    {
        RefreshInfo(carID, newLevel, true, false);
        MenuComponent<MenuTopNav>.Refresh();
        UpdateEffect(carID, oldLevel, newLevel);
    }

    public Transform UpGradeBtnRoot;

    public Transform UpGrateEffect;
    public Transform BreachEffect;

    /// <summary>
    /// Minimum seconds between two plays of the upgrade effect.
    /// </summary>
    public float UpdateGradeEffectCD = 1.0f;
    /// <summary>
    /// Delay in seconds before Turn2Garage runs after the top breach level is reached.
    /// </summary>
    public float BreachTurnTime = 3.0f;
    float LastUpdateGradeEffectTime;

    void PlayUpgadeEffect()
    {
        // Example: with a cooldown of 1, a call at 10.5 after a play at 10.0 is skipped, and a
        // call at 11.2 plays. The field starts at 0, so calls in the first second after startup
        // are also skipped.
        if (Time.time > LastUpdateGradeEffectTime + UpdateGradeEffectCD)
        {
            LastUpdateGradeEffectTime = Time.time;
            // Switching the effect off and then on restarts it even if it was still active.
            ssUtil.SetObjActive(UpGrateEffect, false);
            ssUtil.SetObjActive(UpGrateEffect, true);
        }
    }

    /// <summary>
    /// Only sends the request. The UI state changes in OnResBackHome, which goes to m_BackTo.
    /// </summary>
    public void OnReqBackHome()
    {
        ssFireSeedData.ReqGetFireInfo(false, false);
    }

    public void OnResBackHome()
    {
        ViewGarage.Instance.SetUIState(m_BackTo);
    }
}
