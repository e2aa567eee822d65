/*
 * Runs the guided tutorials for the drift-world menus. The constructor builds a table of
 * TutorialInfo rows, one per option flag, each naming a first-step function, the garage UI state
 * it may start from, when its completion flag is set, and the path of an entry button.
 * RefreshEntries works out which tutorials are unlocked at the player's team level and hides entry
 * buttons that no unlocked row shares. TriggerTutorial walks the unlocked levels and passes each
 * unlock ID to TryTriggerTutorial, which starts the first matching row whose flag is still unset.
 * Each step points at a button with help text and a hand, then stores a one-shot callback on a
 * menu singleton; when the menu invokes it, the callback clears itself and runs the next step,
 * until TutorialFinish clears InToturial and the guide widgets.
 */
using UnityEngine;
using System.Collections.Generic;

public class dwTutorialMgr 
{
    public delegate void TutorialCallBack();
    /// <summary>
    /// A tutorial's first step. Returning true means the tutorial can start (check mode) or has
    /// started. In check mode the steps return before drawing a guide or wiring a callback, though
    /// the task and daily steps have already opened the side-board panel by then.
    /// </summary>
    public delegate bool TutorialEntry(bool checkHasTutorial);

    /// <summary>
    /// One row of the tutorial table. Rows are only created in the dwTutorialMgr constructor and
    /// are looked up by m_Type.
    /// </summary>
    public class TutorialInfo
    {
        /// <summary>
        /// Identifies the tutorial. It is also the ssPlayerInfo option flag that marks the tutorial
        /// done; TryTriggerTutorial skips a type whose flag is already set.
        /// </summary>
        public ssPlayerInfo.OptionFlagType m_Type;
        /// <summary>
        /// Holds the result of the last real (non-check) start attempt for this row. It stays false
        /// until such an attempt is made.
        /// </summary>
        public bool m_State;
        /// <summary>
        /// First step of the flow. A null entry, as on the DriftWorldStartTutorial row, makes
        /// TryTriggerTutorial pass over the row.
        /// </summary>
        public TutorialEntry m_Entry;
        /// <summary>
        /// Garage UI state this tutorial belongs to. TryTriggerTutorial only starts the row when it
        /// is called with this exact state.
        /// </summary>
        public ViewGarage.UIState m_RootUIState;
        /// <summary>
        /// When true, the flag is set as soon as step one succeeds, so a tutorial left halfway is
        /// not offered again. When false, TutorialFinish sets the flag once the flow ends.
        /// </summary>
        public bool m_bSetOptionAtBeginning;
        /// <summary>
        /// Path of the entry button, relative to the menu passed to RefreshEntries. Several rows
        /// share "TopRight/MoreOption/ButtonShowCar". An empty path means the row has no button to
        /// hide.
        /// </summary>
        public string m_EntryPath;
        bool m_EntryVisible;
        /// <summary>
        /// Whether the tutorial's entry is unlocked. It is read both when hiding buttons and when
        /// deciding whether the tutorial may start.
        /// </summary>
        public bool EntryVisible
        {
            set{ m_EntryVisible = value; }
            get{ return m_EntryVisible; }
        }

        /// <summary>
        /// New rows start with m_State false and visible true. A row whose type never appears as an
        /// unlock ID in the drift-exp table therefore stays visible through every refresh.
        /// </summary>
        public TutorialInfo(ssPlayerInfo.OptionFlagType Type, TutorialEntry Entry, 
                             ViewGarage.UIState RootUIState, bool bSetOptionAtBeginning, string EntryPath)
        {
            m_Type = Type;
            m_State = false;
            m_Entry = Entry;
            m_RootUIState = RootUIState;
            m_bSetOptionAtBeginning = bSetOptionAtBeginning;
            m_EntryPath = EntryPath;

            EntryVisible = true;
        }
    }

    /// <summary>
    /// True while a tutorial flow is running. It is set by TryTriggerTutorial when a real start
    /// succeeds and cleared only by TutorialFinish, and it makes TriggerTutorial refuse to start
    /// another. TryTriggerTutorial itself does not check it.
    /// </summary>
    public bool InToturial;

    /// <summary>
    /// Row order matters: TryTriggerTutorial and GetOptonChangePostionByType both act on the first
    /// row that matches a type.
    /// </summary>
    List<TutorialInfo> m_Tutorials = new List<TutorialInfo>();
    /// <summary>
    /// Builds the table once per manager. The four car-gift rows pass false for set-at-beginning,
    /// so their flags are set only when the dialog finishes; every other row sets its flag as soon
    /// as step one succeeds.
    /// </summary>
    public dwTutorialMgr()
    {
        //漂移等级升级教学
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldCarLevelUpGuide,
            TutorialCarLevelUpStep1, ViewGarage.UIState.MENU_LV_SELECT, true, "TopRight/MoreOption/ButtonShowCar"));

        //漂移等级进化教学
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldCarEvolutionGuide,
            TutorialCarEvolutionStep1, ViewGarage.UIState.MENU_LV_SELECT, true, "TopRight/MoreOption/ButtonShowCar"));

        //漂移等级配件升级教学
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldCarPartsLevelUpGuide, 
            TutorialCarPartsLevelUpStep1, ViewGarage.UIState.MENU_LV_SELECT, true, "TopRight/MoreOption/ButtonShowCar"));

        //漂移等级配件再制造教学
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldPartRemakeGuide, 
            TutorialCarPartsRemakeStep1, ViewGarage.UIState.MENU_LV_SELECT, true, "TopRight/MoreOption/ButtonShowCar"));

        //漂移世界抽奖教学
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldLotteryGuide, 
            TutorialLotteryStep1, ViewGarage.UIState.DRIFTWORLD_HOME, true, "FG/ButtonLottery"));

        //漂移世界副本教学（银币副本）
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldSilverExpCopyGuide, 
            TutorialSilverExpCopyStep1, ViewGarage.UIState.DRIFTWORLD_HOME, true, "FG/ButtonCoinCopy"));

        //漂移世界副本教学（配件副本）
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldCarPartCopyGuide, 
            TutorialCarPartCopyStep1, ViewGarage.UIState.DRIFTWORLD_HOME, true, "FG/ButtonPartCopy"));

        //车辆报废教学
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldCarDepose, 
            TutorialCarDeposeStep1, ViewGarage.UIState.DRIFTWORLD_DRIFTCAR_GARAGE, true, "FG/ButtonShop"));

        //漂移世界新手引导
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldStartTutorial, 
            null, ViewGarage.UIState.DRIFTWORLD_HOME, true, string.Empty));

        //漂移世界任务教学
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldTaskTutorial,
            TutorialTaskStep1, ViewGarage.UIState.DRIFTWORLD_HOME, true, string.Empty ));

        //进入新关卡教学
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldLevelEntry,
            TutorialLevelEntryStep1, ViewGarage.UIState.DRIFTWORLD_HOME, true, string.Empty));

        //第一辆车
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldUseFirstCar,
            TutorialUseFirstCarStep1, ViewGarage.UIState.MENU_LV_LINEUP, true, string.Empty));

        //每日例行公事
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldDailyRoutines,
            TutorialDailyRoutinesStep1, ViewGarage.UIState.MENU_LV_SELECT, true, string.Empty));

        //第二辆车
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldUseSecondCar,
            TutorialUseSecondCarStep1, ViewGarage.UIState.MENU_LV_LINEUP, false, string.Empty));

        //第三辆车
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldUseThirdCar,
            TutorialUseThirdCarStep1, ViewGarage.UIState.MENU_LV_LINEUP, false, string.Empty));

        //第四辆车
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldUseForthCar,
            TutorialUseForthCarStep1, ViewGarage.UIState.MENU_LV_LINEUP, false, string.Empty));

        //第五辆车
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorldUseFifthCar,
            TutorialUseFifthCarStep1, ViewGarage.UIState.MENU_LV_LINEUP, false, string.Empty));
        
        //获得极速模式
        m_Tutorials.Add(new TutorialInfo(
            ssPlayerInfo.OptionFlagType.DriftWorlDeliteDifficulty,
            TutorialDeliteDifficultyStep1, ViewGarage.UIState.MENU_LV_SELECT, true, string.Empty));
    }
    
    /// <summary>
    /// Order matters. Every unlockable entry is first hidden, then the ones reachable at the
    /// current team level are shown again, and only then is the result applied to the scene
    /// objects. Running UnlockEntry first would let InitAllEntryVisible hide everything again.
    /// </summary>
    public void RefreshEntries(MenuComponentBase menu)
    {
        InitAllEntryVisible();
        UnlockEntry();

        DoUnlockEntry(menu);
    }
    /// <summary>
    /// Marks as hidden every row whose type is the unlock ID of any drift-exp row, at any level.
    /// Types that are not in that table are left as they were.
    /// </summary>
    void InitAllEntryVisible()
    {
        for (int i = 0; i < dwCarTeamGradeData.m_DriftExp.Count; ++i )
        {
            SSRes.DriftExp drift = dwCarTeamGradeData.m_DriftExp[i];
            if (drift == null)
                continue;
            // The numeric unlock ID is cast straight to the flag enum, so IDs in the drift-exp
            // data must match OptionFlagType values for any row to be affected.
            MarkEntryVisible((ssPlayerInfo.OptionFlagType)drift.bUnlockID, false);
        }
    }
    /// <summary>
    /// Only deactivates objects whose path no visible entry shares. Visible entries are left as they
    /// are, so an object deactivated earlier is not reactivated here. Entries without a path, and
    /// paths not found under the menu, are skipped.
    /// </summary>
    void DoUnlockEntry(MenuComponentBase menu)
    {
        // Runs over every row, including rows that share a path, so the same transform may be
        // looked up and deactivated more than once.
        for (int i = 0; i < m_Tutorials.Count; ++i )
        {
            TutorialInfo tutorial = m_Tutorials[i];
            if (tutorial == null)
                continue;
            if (string.IsNullOrEmpty(tutorial.m_EntryPath))
                continue;
            
            // Transform.Find takes a slash-separated relative path and returns null when no child
            // matches, so a missing button is skipped.
            Transform trans = menu.transform.Find(tutorial.m_EntryPath);
            if(trans!=null)
            {
                // The decision is per path, not per row. If the level-up guide is unlocked but the
                // evolution guide is not, ButtonShowCar stays as it is, because one visible row
                // still uses that path.
                if(IsEntryPathVisible(tutorial.m_EntryPath) == false )
                    ssUtil.SetObjActive( trans, false);
            }
        }
    }

    /// <summary>
    /// Returns true if any row with exactly this path (ordinal string equality) is visible. Returns
    /// false when no row has the path.
    /// </summary>
    bool IsEntryPathVisible(string path)
    {
        for (int i = 0; i < m_Tutorials.Count; ++i )
        {
            TutorialInfo tutorial = m_Tutorials[i];
            if (tutorial != null && tutorial.m_EntryPath == path && tutorial.EntryVisible)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Reveals the entries unlocked at team levels 1 up to ssPlayerInfo.dwCarTeamLv inclusive. For
    /// team level 3 it looks up the drift-exp rows for levels 1, 2 and 3; at level 0 the loop body
    /// never runs and everything hidden stays hidden.
    /// </summary>
    void UnlockEntry()
    {
        for (uint i = 1; i <= ssPlayerInfo.dwCarTeamLv; ++i )
        {
            SSRes.DriftExp drift = dwCarTeamGradeData.GetDriftExpDataByLevel(i);
            if (drift != null)
            {
                // When the DriftBuyLottery close tag is set, the lottery entry is not revealed, so
                // it keeps the hidden state set by InitAllEntryVisible.
                if ((ssPlayerInfo.OptionFlagType)(drift.bUnlockID) ==
                    ssPlayerInfo.OptionFlagType.DriftWorldLotteryGuide &&
                    ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.DriftBuyLottery))
                {
                    continue;
                }
                MarkEntryVisible((ssPlayerInfo.OptionFlagType)(drift.bUnlockID), true);
            }
        }
    }
    /// <summary>
    /// Updates every row of the given type, not just the first. An unknown type changes nothing.
    /// </summary>
    void MarkEntryVisible(ssPlayerInfo.OptionFlagType _type, bool visible)
    {
        for (int i = 0; i < m_Tutorials.Count; ++i )
        {
            TutorialInfo tutorial = m_Tutorials[i];
            if (tutorial == null)
                continue;
            if (tutorial.m_Type != _type)
                continue;

            tutorial.EntryVisible = visible;
        }
    }

    /// <summary>
    /// Returns false at once while a tutorial is running. With checkHasTutorial it only reports
    /// whether some unlocked tutorial could start now, without starting it.
    /// </summary>
    public bool TriggerTutorial(ViewGarage.UIState rootUIState, bool checkHasTutorial = false)
    {
        if (InToturial == true)
        {
            return false;
        }
        ////从该车队等级开始到玩家车队等级内，获得新按钮则播放教学
        for (uint lv = 1; lv <= ssPlayerInfo.dwCarTeamLv; ++lv)
        {
            // Levels are walked from 1 upward, so the tutorial unlocked at the lowest level wins.
            // At team level 5, if the level-2 unlock can start here, it runs and the later levels
            // are never tried. Levels with no drift-exp row are skipped.
            SSRes.DriftExp drift = dwCarTeamGradeData.GetDriftExpDataByLevel(lv);
            if (drift != null)
            {
                // The call goes through ViewGarage.Instance.dwTutoMgr rather than directly on this
                // object. Levels are looked up by number, and the loop stops at the first true
                // result.
                if (ViewGarage.Instance.dwTutoMgr.TryTriggerTutorial(
                        (ssPlayerInfo.OptionFlagType)(drift.bUnlockID), 
                        rootUIState, 
                        checkHasTutorial))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts the tutorial for one flag type from the given UI state. It returns false if the flag
    /// is already set, if the lottery is closed, or if the first eligible row of that type fails to
    /// start.
    /// </summary>
    public bool TryTriggerTutorial(ssPlayerInfo.OptionFlagType _type, ViewGarage.UIState rootUIState, bool checkHasTutorial = false)
    {
        // The lottery guide can never start while the DriftBuyLottery close tag is set. This
        // matches UnlockEntry keeping its button hidden.
        if(_type == ssPlayerInfo.OptionFlagType.DriftWorldLotteryGuide )
        {
            if (ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.DriftBuyLottery))
                return false;
        }

        // The option flag records completion (or the start, for set-at-beginning rows). Once it is
        // set, this type is never offered again.
        if (false == ssPlayerInfo.Instance.GetOptionFlag(_type))
        {
            for (int i = 0; i < m_Tutorials.Count; ++i )
            {
                TutorialInfo tutorial = m_Tutorials[i];
                if (tutorial == null)
                    continue;
                // Rows that differ in type, UI state, visibility or entry are skipped without
                // returning, so the search goes on to later rows.
                if ( _type != tutorial.m_Type )
                    continue;
                if (tutorial.m_RootUIState != rootUIState)
                    continue;
                if (tutorial.EntryVisible == false)
                    continue;
                if (tutorial.m_Entry == null )
                    continue;

                // Runs step one. In check mode the steps return before any guide is shown or
                // callback is wired.
                bool bSuc = tutorial.m_Entry(checkHasTutorial);
                // A successful check returns before any state is touched. A failed check falls
                // through to the next lines with bSuc false: m_State becomes false, InToturial is
                // unchanged, and false is returned.
                if(checkHasTutorial && bSuc)
                {
                    return true;
                }
                tutorial.m_State = bSuc;
                // OR-ing keeps a running tutorial flagged even if this attempt failed.
                InToturial |= bSuc;
                // For a set-at-beginning row, such as the car level-up guide, the flag is written
                // as soon as step one succeeds. For a gift-car row the flag waits for
                // TutorialFinish.
                if (bSuc && GetOptonChangePostionByType(_type))
                    ssPlayerInfo.Instance.SetOptionFlag(_type, true);
                // Returns after the first eligible row, whatever the result, so other rows of the
                // same type are not tried.
                return bSuc;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns m_bSetOptionAtBeginning of the first row whose type matches. If no row matches it
    /// returns true, which makes TutorialFinish skip setting the flag for that type.
    /// </summary>
    bool GetOptonChangePostionByType(ssPlayerInfo.OptionFlagType _tutorialType)
    {
        for (int i = 0; i < m_Tutorials.Count; ++i )
        {
            TutorialInfo tutorial = m_Tutorials[i];
            if(tutorial.m_Type == _tutorialType)
            {
                return tutorial.m_bSetOptionAtBeginning;
            }
        }

        return true;
    }

    /// <summary>
    /// Finds a child of the live menu singleton of type T. It returns null when that menu has no
    /// instance or the path does not resolve, and every step treats null as "nothing to point at".
    /// </summary>
    UnityEngine.Transform GetChildInMenu<T>(string _childPath)where T : MenuComponent<T>
    {
        if (MenuComponent<T>.HasInstance)
        {
            return MenuComponent<T>.Instance.transform.Find(_childPath);
        }
        return null;
    }

    /// <summary>
    /// Shared end of every flow. It allows a new tutorial to start, removes the help text and hand,
    /// and clears the UICamera target collider that some steps use to restrict clicks.
    /// </summary>
    void TutorialFinish( ssPlayerInfo.OptionFlagType _tutorialType )
    {
        InToturial = false;
        ssUtil.HelpTips.DestroyHelpGuid();
        ssUtil.HelpTips.DestroyHelpHand();
        UICamera.ClearTargetCollider();
        // This covers rows whose flag was not set at the start: the four gift-car rows, and any
        // type not in the table.
        if (false == GetOptonChangePostionByType(_tutorialType))
            ssPlayerInfo.Instance.SetOptionFlag(_tutorialType, true);
    }

    #region car level up tutorial 
    /// <summary>
    /// Points at the side-board arrow button. The guide sits at 20% of screen width and 40% of
    /// height, so on 1920×1080 that is (384, 432). Clicks are limited to this button's collider and
    /// Guild movement is frozen. Returns false, leaving the flag unset, when the side-board or
    /// button is missing.
    /// </summary>
    bool TutorialCarLevelUpStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform moreOption = GetChildInMenu<dwMenuSideBoard>("TopRight/ArrorButton");
        if (moreOption)
        {
            if (checkHasTutorial)
                return true;
            ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("dwCarLevelUpGuildStep1"), Screen.width * 0.2f, Screen.height * 0.4f);
            ssUtil.HelpTips.CreateHelpHand(moreOption, 0, 0);
            UICamera.TargetCollider = moreOption.collider;

            if(Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                // Step two runs only when the side-board invokes ShowMoreOptionCallBack, which the
                // player triggers by opening the more-option panel.
                MenuComponent<dwMenuSideBoard>.Instance.ShowMoreOptionCallBack = CarLevelUpCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Points at the show-car button inside the opened panel. If the menu or the button is absent,
    /// no callback is wired, so nothing in this chain advances further or reaches TutorialFinish.
    /// </summary>
    void TutorialCarLevelUpStep2()
    {
        UnityEngine.Transform showCar = GetChildInMenu<dwMenuSideBoard>("TopRight/MoreOption/ButtonShowCar");
        if (showCar)
        {
            ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("dwCarLevelUpGuildStep2"), Screen.width * 0.2f, Screen.height * 0.4f);
            ssUtil.HelpTips.CreateHelpHand(showCar, 0, 0);
            UICamera.TargetCollider = showCar.collider;
            if (MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                MenuComponent<dwMenuSideBoard>.Instance.ShowCarCallBack = CarLevelUpCallBack2;
            }
        }
    }

    /// <summary>
    /// Points at the first cell of the car atlas grid. Its guide is placed at 20% of height, lower
    /// than the other steps.
    /// </summary>
    void TutorialCarLevelUpStep3()
    {
        UnityEngine.Transform haveCar = GetChildInMenu<dwMenuCarAtlas>("ClipPanel/UIGrid/0");
        if (haveCar)
        {
            ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("dwCarLevelUpGuildStep3"), Screen.width * 0.2f, Screen.height * 0.2f);
            ssUtil.HelpTips.CreateHelpHand(haveCar, 0, 0);
            UICamera.TargetCollider = haveCar.collider;

            if (MenuComponent<dwMenuCarAtlas>.HasInstance)
            {
                MenuComponent<dwMenuCarAtlas>.Instance.SelectCarHaveCallBack = CarLevelUpCallBack3;
            }
        }
    }

    /// <summary>
    /// Points at the garage's upgrade button for an owned car and waits for upgradeCarCallBack.
    /// </summary>
    void TutorialCarLevelUpStep4()
    {
        UnityEngine.Transform carLevelUpBtn = GetChildInMenu<dwMenuDriftCarGarage>("Panel/Bottom/InfoPanel/HaveCarButtons/ButtonUpgrade");
        if(carLevelUpBtn)
        {
            ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("dwCarLevelUpGuildStep4"), Screen.width * 0.2f, Screen.height * 0.4f);
            ssUtil.HelpTips.CreateHelpHand(carLevelUpBtn, 0, 0);
            UICamera.TargetCollider = carLevelUpBtn.collider;

            if(MenuComponent<dwMenuDriftCarGarage>.HasInstance)
            {
                MenuComponent<dwMenuDriftCarGarage>.Instance.upgradeCarCallBack = CarLevelUpCallBack4;
            }
        }
    }
    /// <summary>
    /// Points at the upgrade-one-level button of the level-up menu. Its guide sits at half the
    /// screen height.
    /// </summary>
    void TutorialCarLevelUpStep5()
    {
        UnityEngine.Transform levelUpOne = GetChildInMenu<dwMenuCarLevelUp>("Up/ButtonUpgradeOneLevel");
        if(levelUpOne)
        {
            ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("dwCarLevelUpGuildStep5"), Screen.width * 0.2f, Screen.height * 0.5f);
            ssUtil.HelpTips.CreateHelpHand(levelUpOne, 0, 0);
            UICamera.TargetCollider = levelUpOne.collider;

            if (MenuComponent<dwMenuCarLevelUp>.HasInstance)
            {
                MenuComponent<dwMenuCarLevelUp>.Instance.updateOneLevelCallBack = CarLevelUpCallBack5;
            }
        }
    }
    
    /// <summary>
    /// Every callback in this class first clears the hook that called it, so a second click on the
    /// same button does not run the next step twice.
    /// </summary>
    void CarLevelUpCallBack1()
    {
        if (MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowMoreOptionCallBack = null;
        }
        TutorialCarLevelUpStep2();
    }

    /// <summary>
    /// Like the evolution, parts and remake flows, level-up waits for the car atlas OnShowCar
    /// before step 3.
    /// </summary>
    void CarLevelUpCallBack2()
    {
        if (MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowCarCallBack = null;
        }
        // Movement was frozen in step one and is restored here, before the player reaches the
        // atlas.
        if (Guild.Instance)
        {
            Guild.Instance.enableMove = true;
        }
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            // Step three is not called directly; it waits for the atlas to invoke OnShowCar. If no
            // atlas instance exists at this moment, the hook is never set and the flow stops here.
            MenuComponent<dwMenuCarAtlas>.Instance.OnShowCar = OnCarLevelUpShowCar;
        }
    }

    /// <summary>
    /// One-shot handler: it removes itself from the atlas before showing step three.
    /// </summary>
    void OnCarLevelUpShowCar()
    {
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.OnShowCar = null;
        }
        TutorialCarLevelUpStep3();
    }

    void CarLevelUpCallBack3()
    {
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.SelectCarHaveCallBack = null;
        }
        TutorialCarLevelUpStep4();
    }

    void CarLevelUpCallBack4()
    {
        if (MenuComponent<dwMenuDriftCarGarage>.HasInstance)
        {
            MenuComponent<dwMenuDriftCarGarage>.Instance.upgradeCarCallBack = null;
        }
        TutorialCarLevelUpStep5();
    }

    /// <summary>
    /// Last step of the level-up flow. Because this row is set-at-beginning, its flag was already
    /// written in TryTriggerTutorial, and TutorialFinish does not set it again.
    /// </summary>
    void CarLevelUpCallBack5()
    {
        if (MenuComponent<dwMenuCarLevelUp>.HasInstance)
        {
            MenuComponent<dwMenuCarLevelUp>.Instance.updateOneLevelCallBack = null;
        }
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldCarLevelUpGuide);
    }
    #endregion

    #region car evolution tutorial
    /// <summary>
    /// Same opening as the level-up flow. Here any existing hand is hidden first, and
    /// dwCreateGuidAndHand draws the text and hand around the target in one call;
    /// UICamera.TargetCollider is not set directly in this flow.
    /// </summary>
    bool TutorialCarEvolutionStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform moreOption = GetChildInMenu<dwMenuSideBoard>("TopRight/ArrorButton");
        if (moreOption)
        {
            if (checkHasTutorial)
                return true;
            ssUtil.HelpTips.HideHelpHand();
            // The guide position is passed as a Vector2 of screen fractions: 20% of width, 40% of
            // height.
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarEvolutionGuildStep1"),
                                                moreOption, 
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));
            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                MenuComponent<dwMenuSideBoard>.Instance.ShowMoreOptionCallBack = CarEvolutionCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Second step of the evolution flow. It targets the same show-car button as the level-up flow,
    /// but wires its own callback.
    /// </summary>
    void TutorialCarEvolutionStep2()
    {
        UnityEngine.Transform showCar = GetChildInMenu<dwMenuSideBoard>("TopRight/MoreOption/ButtonShowCar");
        if (showCar)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarEvolutionGuildStep2"),
                                                showCar,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                MenuComponent<dwMenuSideBoard>.Instance.ShowCarCallBack = CarEvolutionCallBack2;
            }
        }
    }

    /// <summary>
    /// Waits for the player to pick the first owned car in the atlas.
    /// </summary>
    void TutorialCarEvolutionStep3()
    {
        UnityEngine.Transform haveCar = GetChildInMenu<dwMenuCarAtlas>("ClipPanel/UIGrid/0");
        if (haveCar)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarEvolutionGuildStep3"),
                                                haveCar,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));
            if (MenuComponent<dwMenuCarAtlas>.HasInstance)
            {
                MenuComponent<dwMenuCarAtlas>.Instance.SelectCarHaveCallBack = CarEvolutionCallBack3;
            }
        }
    }

    /// <summary>
    /// Points at the garage's technology button and hooks carSkillCallBack, which fires when that
    /// screen opens.
    /// </summary>
    void TutorialCarEvolutionStep4()
    {
        UnityEngine.Transform carEvolutionBtn = GetChildInMenu<dwMenuDriftCarGarage>("Panel/Bottom/InfoPanel/HaveCarButtons/ButtonTechnology");
        if (carEvolutionBtn)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarEvolutionGuildStep4"),
                                                carEvolutionBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (MenuComponent<dwMenuDriftCarGarage>.HasInstance)
            {
                MenuComponent<dwMenuDriftCarGarage>.Instance.carSkillCallBack = CarEvolutionCallBack4;
            }
        }
    }
    /// <summary>
    /// Points at the upgrade button of the first skill on the car-skills menu. This is the last
    /// target before TutorialFinish.
    /// </summary>
    void TutorialCarEvolutionStep5()
    {
        UnityEngine.Transform levelUpOne = GetChildInMenu<dwMenuCarSkills>("Bottom/Skills/Skill1/LevelUp/ButtonUpgrade");
        if (levelUpOne)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarEvolutionGuildStep5"),
                                                levelUpOne,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));
            if (MenuComponent<dwMenuCarSkills>.HasInstance)
            {
                MenuComponent<dwMenuCarSkills>.Instance.UpgradeSkillLevelCallBack = CarEvolutionCallBack5;
            }
        }
    }

    /// <summary>
    /// Writes the evolution flag after the more-option step, besides any write made when the flow
    /// started.
    /// </summary>
    void CarEvolutionCallBack1()
    {
        if(MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowMoreOptionCallBack = null;
        }
        TutorialCarEvolutionStep2();

        ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldCarEvolutionGuide, true);
    }

    /// <summary>
    /// Re-enables movement and defers step three until the atlas invokes OnShowCar, as in the
    /// level-up flow.
    /// </summary>
    void CarEvolutionCallBack2()
    {
        if (MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowCarCallBack = null;
        }
        if (Guild.Instance)
        {
            Guild.Instance.enableMove = true;
        }
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.OnShowCar = OnCarEvolutionShowCar;
        }
    }

    /// <summary>
    /// One-shot: it clears OnShowCar so later atlas refreshes do not restart step three.
    /// </summary>
    void OnCarEvolutionShowCar()
    {
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.OnShowCar = null;
        }
        TutorialCarEvolutionStep3();
    }

    /// <summary>
    /// Advances once the player has selected the first owned car.
    /// </summary>
    void CarEvolutionCallBack3()
    {
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.SelectCarHaveCallBack = null;
        }
        TutorialCarEvolutionStep4();
    }

    /// <summary>
    /// Advances once the skills screen callback fires from the garage.
    /// </summary>
    void CarEvolutionCallBack4()
    {
        if (MenuComponent<dwMenuDriftCarGarage>.HasInstance)
        {
            MenuComponent<dwMenuDriftCarGarage>.Instance.carSkillCallBack = null;
        }
        TutorialCarEvolutionStep5();
    }

    /// <summary>
    /// Ends the evolution flow after one skill upgrade.
    /// </summary>
    void CarEvolutionCallBack5()
    {
        if (MenuComponent<dwMenuCarSkills>.HasInstance)
        {
            MenuComponent<dwMenuCarSkills>.Instance.UpgradeSkillLevelCallBack = null;
        }
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldCarEvolutionGuide);
    }
    #endregion

    #region car parts level up tutorial
    /// <summary>
    /// Opens the six-step parts level-up flow at the side-board arrow button. It has the same
    /// lookup and return rules as the other garage flows.
    /// </summary>
    bool TutorialCarPartsLevelUpStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform moreOption = GetChildInMenu<dwMenuSideBoard>("TopRight/ArrorButton");
        if (moreOption)
        {
            if (checkHasTutorial)
                return true;
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsLevelUpGuildStep1"),
                                                moreOption,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                MenuComponent<dwMenuSideBoard>.Instance.ShowMoreOptionCallBack = CarPartsLevelUpCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Points at the show-car button and waits for ShowCarCallBack.
    /// </summary>
    void TutorialCarPartsLevelUpStep2()
    {
        UnityEngine.Transform showCar = GetChildInMenu<dwMenuSideBoard>("TopRight/MoreOption/ButtonShowCar");
        if (showCar)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsLevelUpGuildStep2"),
                                                showCar,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                MenuComponent<dwMenuSideBoard>.Instance.ShowCarCallBack = CarPartsLevelUpCallBack2;
            }
        }
    }

    /// <summary>
    /// Waits for the player to choose the first owned car in the atlas.
    /// </summary>
    void TutorialCarPartsLevelUpStep3()
    {
        UnityEngine.Transform haveCar = GetChildInMenu<dwMenuCarAtlas>("ClipPanel/UIGrid/0");
        if (haveCar)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsLevelUpGuildStep3"),
                                                haveCar,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));
            if (MenuComponent<dwMenuCarAtlas>.HasInstance)
            {
                MenuComponent<dwMenuCarAtlas>.Instance.SelectCarHaveCallBack = CarPartsLevelUpCallBack3;
            }
        }
    }

    /// <summary>
    /// Points at the first part slot in the centre of the garage screen. selectPartItemCallBack
    /// fires when a part is picked.
    /// </summary>
    void TutorialCarPartsLevelUpStep4()
    {
        UnityEngine.Transform defaultCarParts = GetChildInMenu<dwMenuDriftCarGarage>("Panel/Center/Part1");
        if(defaultCarParts)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsLevelUpGuildStep4"),
                                                defaultCarParts,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if(MenuComponent<dwMenuDriftCarGarage>.HasInstance)
            {
                MenuComponent<dwMenuDriftCarGarage>.Instance.selectPartItemCallBack = CarPartsLevelUpCallBack4;
            }
        }
    }

    /// <summary>
    /// On the parts-upgrade menu, points at the first part in the left list. This is a different
    /// menu's selectPartItemCallBack from the garage's one in step four.
    /// </summary>
    void TutorialCarPartsLevelUpStep5()
    {
        UnityEngine.Transform haveCarParts = GetChildInMenu<dwMenuPartsUpgrade>("Left/CarParts/Part1");
        if(haveCarParts)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsLevelUpGuildStep5"),
                                                haveCarParts,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
            {
                MenuComponent<dwMenuPartsUpgrade>.Instance.selectPartItemCallBack = CarPartsLevelUpCallBack5;
            }
        }
    }

    /// <summary>
    /// Points at the upgrade button on the right-hand upgrade panel of the parts menu.
    /// </summary>
    void TutorialCarPartsLevelUpStep6()
    {
        UnityEngine.Transform levelUpBtn = GetChildInMenu<dwMenuPartsUpgrade>("Right/Upgrade/Bottom/ButtonUpgrade");
        if(levelUpBtn)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsLevelUpGuildStep6"),
                                                levelUpBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));
            
            if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
            {
                MenuComponent<dwMenuPartsUpgrade>.Instance.upgradeCallBack = CarPartsLevelUpCallBack6;
            }
        }
    }

    /// <summary>
    /// Writes the parts level-up flag once the panel has been opened, then moves on to step two.
    /// </summary>
    void CarPartsLevelUpCallBack1()
    {
        if (MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowMoreOptionCallBack = null;
        }
        TutorialCarPartsLevelUpStep2();
        ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldCarPartsLevelUpGuide, true);
    }

    /// <summary>
    /// Restores movement and defers step three to the atlas OnShowCar hook.
    /// </summary>
    void CarPartsLevelUpCallBack2()
    {
        if (MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowCarCallBack = null;
        }
        if (Guild.Instance)
        {
            Guild.Instance.enableMove = true;
        }
        if(MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.OnShowCar = OnCarPartsLevelUpShowCar;
        }
    }

    /// <summary>
    /// One-shot atlas handler for the parts level-up flow.
    /// </summary>
    void OnCarPartsLevelUpShowCar()
    {
        if(MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.OnShowCar = null;
        }
        TutorialCarPartsLevelUpStep3();
    }

    void CarPartsLevelUpCallBack3()
    {
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.SelectCarHaveCallBack = null;
        }
        TutorialCarPartsLevelUpStep4();
    }

    /// <summary>
    /// Clears the garage part-selection hook before pointing into the parts-upgrade menu.
    /// </summary>
    void CarPartsLevelUpCallBack4()
    {
        if (MenuComponent<dwMenuDriftCarGarage>.HasInstance)
        {
            MenuComponent<dwMenuDriftCarGarage>.Instance.selectPartItemCallBack = null;
        }
        TutorialCarPartsLevelUpStep5();
    }

    /// <summary>
    /// Clears the parts-menu selection hook and moves on to the upgrade button.
    /// </summary>
    void CarPartsLevelUpCallBack5()
    {
        if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
        {
            MenuComponent<dwMenuPartsUpgrade>.Instance.selectPartItemCallBack = null;
        }
        TutorialCarPartsLevelUpStep6();
    }

    /// <summary>
    /// Ends the flow once the part upgrade callback fires.
    /// </summary>
    void CarPartsLevelUpCallBack6()
    {
        if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
        {
            MenuComponent<dwMenuPartsUpgrade>.Instance.upgradeCallBack = null;
        }
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldCarPartsLevelUpGuide);
    }
    #endregion

    #region car parts remake tutorial
    /// <summary>
    /// Opens the part-remake flow. Its first four steps target the same buttons as the parts
    /// level-up flow, with different text keys.
    /// </summary>
    bool TutorialCarPartsRemakeStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform moreOption = GetChildInMenu<dwMenuSideBoard>("TopRight/ArrorButton");
        if(moreOption)
        {
            if (checkHasTutorial)
                return true;
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsRemakeGuildStep1"),
                                                moreOption,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));
            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                MenuComponent<dwMenuSideBoard>.Instance.ShowMoreOptionCallBack = CarPartsRemakeCallBack1;
            }
            return true;
        }
        return false;
    }

    void TutorialCarPartsRemakeStep2()
    {
        UnityEngine.Transform showCar = GetChildInMenu<dwMenuSideBoard>("TopRight/MoreOption/ButtonShowCar");
        if(showCar)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsRemakeGuildStep2"),
                                                showCar,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if(MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                MenuComponent<dwMenuSideBoard>.Instance.ShowCarCallBack = CarPartsRemakeCallBack2;
            }
        }
    }

    void TutorialCarPartsRemakeStep3()
    {
        UnityEngine.Transform haveCar = GetChildInMenu<dwMenuCarAtlas>("ClipPanel/UIGrid/0");
        if(haveCar)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsRemakeGuildStep3"),
                                                haveCar,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if(MenuComponent<dwMenuCarAtlas>.HasInstance)
            {
                MenuComponent<dwMenuCarAtlas>.Instance.SelectCarHaveCallBack = CarPartsRemakeCallBack3;
            }
        }
    }

    void TutorialCarPartsRemakeStep4()
    {
        UnityEngine.Transform defaulCarParts = GetChildInMenu<dwMenuDriftCarGarage>("Panel/Center/Part1");
        if(defaulCarParts)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsRemakeGuildStep4"),
                                                defaulCarParts,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if(MenuComponent<dwMenuDriftCarGarage>.HasInstance)
            {
                MenuComponent<dwMenuDriftCarGarage>.Instance.selectPartItemCallBack = CarPartsRemakeCallBack4;
            }
        }
    }

    /// <summary>
    /// OnReformPage is called on the parts menu before the hook is wired. Step six then looks for
    /// its button under Right/Reform, not Right/Upgrade.
    /// </summary>
    void TutorialCarPartsRemakeStep5()
    {
        UnityEngine.Transform haveCarParts = GetChildInMenu<dwMenuPartsUpgrade>("Left/CarParts/Part1");
        if(haveCarParts)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsRemakeGuildStep5"),
                                                haveCarParts,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));
            if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
            {
                MenuComponent<dwMenuPartsUpgrade>.Instance.OnReformPage();
                MenuComponent<dwMenuPartsUpgrade>.Instance.selectPartItemCallBack = CarPartsRemakeCallBack5;
            }
        }
    }
    
    /// <summary>
    /// Points at the reform button and waits for reformCallBack.
    /// </summary>
    void TutorialCarPartsRemakeStep6()
    {
        UnityEngine.Transform remakeBtn = GetChildInMenu<dwMenuPartsUpgrade>("Right/Reform/Bottom/ButtonReform");
        if(remakeBtn)
        {
            ssUtil.HelpTips.HideHelpHand();
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwCarPartsRemakeGuildStep6"),
                                                remakeBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
            {
                MenuComponent<dwMenuPartsUpgrade>.Instance.reformCallBack = CarPartsRemakeCallBack6;
            }
           
        }
    }

    /// <summary>
    /// Writes the remake flag after the more-option step, then shows step two.
    /// </summary>
    void CarPartsRemakeCallBack1()
    {
        if (MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowMoreOptionCallBack = null;
        }
        TutorialCarPartsRemakeStep2();
        ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldPartRemakeGuide, true);
    }

    /// <summary>
    /// Restores movement and defers step three to the atlas OnShowCar hook.
    /// </summary>
    void CarPartsRemakeCallBack2()
    {
        if (MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowCarCallBack = null;
        }
        if (Guild.Instance)
        {
            Guild.Instance.enableMove = true;
        }
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.OnShowCar = OnCarPartsRemakeShowCar;
        }
    }

    /// <summary>
    /// One-shot atlas handler for the remake flow.
    /// </summary>
    void OnCarPartsRemakeShowCar()
    {
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.OnShowCar = null;
        }
        TutorialCarPartsRemakeStep3();
    }

    void CarPartsRemakeCallBack3()
    {
        if (MenuComponent<dwMenuCarAtlas>.HasInstance)
        {
            MenuComponent<dwMenuCarAtlas>.Instance.SelectCarHaveCallBack = null;
        }
        TutorialCarPartsRemakeStep4();
    }

    void CarPartsRemakeCallBack4()
    {
        if (MenuComponent<dwMenuDriftCarGarage>.HasInstance)
        {
            MenuComponent<dwMenuDriftCarGarage>.Instance.selectPartItemCallBack = null;
        }
        TutorialCarPartsRemakeStep5();
    }

    /// <summary>
    /// Moves on to the reform button only after the part is picked on the reform page.
    /// </summary>
    void CarPartsRemakeCallBack5()
    {
        if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
        {
            MenuComponent<dwMenuPartsUpgrade>.Instance.selectPartItemCallBack = null;
        }
        TutorialCarPartsRemakeStep6();
    }

    /// <summary>
    /// Ends the remake flow after a reform.
    /// </summary>
    void CarPartsRemakeCallBack6()
    {
        if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
        {
            MenuComponent<dwMenuPartsUpgrade>.Instance.reformCallBack = null;
        }
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldPartRemakeGuide);
    }
    #endregion

    #region lottery tutorial
    /// <summary>
    /// Single-step lottery guide. Check mode returns true before the button is even looked up, so a
    /// check reports a tutorial even when the drift-world menu is absent. A real start needs the
    /// button and sets the Guild scene with index 2.
    /// </summary>
    bool TutorialLotteryStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform lotteryBtn = GetChildInMenu<dwMenuDriftWorld>("FG/ButtonLottery");
        if (checkHasTutorial)
            return true;
        if (lotteryBtn)
        {
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialLotteryStep1"),
                                                lotteryBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if(Guild.Instance)
            {
                Guild.Instance.SetCurrentScene(Guild.SceneType.MainMenu,2);
            }
            if (MenuComponent<dwMenuDriftWorld>.HasInstance)
            {
                MenuComponent<dwMenuDriftWorld>.Instance.EnterLottoryCallBack = LotteryCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fires when the lottery is entered. It restores movement and ends the flow; the row is
    /// set-at-beginning, so the flag is already written.
    /// </summary>
    void LotteryCallBack1()
    {
        if(MenuComponent<dwMenuDriftWorld>.HasInstance)
        {
            MenuComponent<dwMenuDriftWorld>.Instance.EnterLottoryCallBack = null;
        }
        Guild.Instance.enableMove = true;

        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldLotteryGuide);
    }

    #endregion

    #region silver exp copy tutorial
    /// <summary>
    /// Single-step guide for the coin-copy button. Like the lottery, a check succeeds without
    /// finding the button, and a real start sets the Guild scene with index 1.
    /// </summary>
    bool TutorialSilverExpCopyStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform coinCopyBtn = GetChildInMenu<dwMenuDriftWorld>("FG/ButtonCoinCopy");
        if (checkHasTutorial)
            return true;
        if (coinCopyBtn)
        {
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialSilverExpCopyStep1"),
                                                coinCopyBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (Guild.Instance)
            {
                Guild.Instance.SetCurrentScene(Guild.SceneType.MainMenu, 1);
            }

            if (MenuComponent<dwMenuDriftWorld>.HasInstance)
            {
                MenuComponent<dwMenuDriftWorld>.Instance.EnterSilverExpCallBack = SilverExpCopyCallBack1;
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs when the silver-exp copy is entered. It clears its hook and ends the flow.
    /// </summary>
    void SilverExpCopyCallBack1()
    {
        if (MenuComponent<dwMenuDriftWorld>.HasInstance)
        {
            MenuComponent<dwMenuDriftWorld>.Instance.EnterSilverExpCallBack = null;
        }
        Guild.Instance.enableMove = true;
        
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldSilverExpCopyGuide);
    }
    #endregion

    #region car parts copy tutorial
    /// <summary>
    /// Single-step guide for the part-copy button, with Guild scene index 0. A check succeeds
    /// without finding the button.
    /// </summary>
    bool TutorialCarPartCopyStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform carPartCopyBtn = GetChildInMenu<dwMenuDriftWorld>("FG/ButtonPartCopy");
        if (checkHasTutorial)
            return true;
        if ( carPartCopyBtn)
        {
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialCarPartCopyStep1"),
                                                carPartCopyBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (Guild.Instance)
            {
                Guild.Instance.SetCurrentScene(Guild.SceneType.MainMenu, 0);
            }
            
            if (MenuComponent<dwMenuDriftWorld>.HasInstance)
            {
                MenuComponent<dwMenuDriftWorld>.Instance.EnterCarPartCallBack = CarPartCopyCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ends the part-copy guide once that copy is entered.
    /// </summary>
    void CarPartCopyCallBack1()
    {
        if (MenuComponent<dwMenuDriftWorld>.HasInstance)
        {
            MenuComponent<dwMenuDriftWorld>.Instance.EnterCarPartCallBack = null;
        }
        Guild.Instance.enableMove = true;

        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldCarPartCopyGuide);
    }
    #endregion

    #region get first car
    bool TutorialGetFirstCarStep1(bool checkHasTutorial)
    {
        if (checkHasTutorial)
            return true;
        return true;
    }

    #endregion

    #region step task tutorial
    /// <summary>
    /// Opens the side-board more-option panel before looking up the task button, and does so in
    /// check mode as well, so a check leaves the panel open. This row has no entry path, so
    /// RefreshEntries never hides a button for it.
    /// </summary>
    bool TutorialTaskStep1(bool checkHasTutorial)
    {
        MenuComponent<dwMenuSideBoard>.Instance.OpenMoreOption();

        UnityEngine.Transform taskBtn = GetChildInMenu<dwMenuSideBoard>("TopRight/MoreOption/ButtonAccomplish");
        if (taskBtn)
        {
            if (checkHasTutorial)
                return true;
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialTaskStep1"), 
                                                taskBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                MenuComponent<dwMenuSideBoard>.Instance.ShowAccomplishCallBack = ShowAccomplishCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fires when the accomplishment panel is opened. It restores movement and ends the task
    /// tutorial.
    /// </summary>
    void ShowAccomplishCallBack1()
    {
        if(MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowAccomplishCallBack = null;
        }
        Guild.Instance.enableMove = true;

        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldTaskTutorial );
    }
    #endregion

    #region get new level tutorial
    /// <summary>
    /// Points at the station button on the drift-world menu, with the guide raised to 10% of screen
    /// height. The flow has two steps and crosses into the level-select menu.
    /// </summary>
    bool TutorialLevelEntryStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform levelEntryBtn = GetChildInMenu<dwMenuDriftWorld>("FG/ButtonStation");
        if(levelEntryBtn)
        {
            if (checkHasTutorial)
                return true;
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialLevelEntryStep1"),
                                                levelEntryBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.1f));

            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<dwMenuDriftWorld>.HasInstance)
            {
                MenuComponent<dwMenuDriftWorld>.Instance.EnterLevelCallBack = EnterLevelCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the drift-world hook and continues on MenuLvSelect, which must have an instance by
    /// now or the flow stops.
    /// </summary>
    void EnterLevelCallBack1()
    {
        if (MenuComponent<dwMenuDriftWorld>.HasInstance)
        {
            MenuComponent<dwMenuDriftWorld>.Instance.EnterLevelCallBack = null;
        }
        TutorialEnterLevelStep2();
    }

    /// <summary>
    /// Points at the first level icon. An extra (0, 80) vector is passed to dwCreateGuidAndHand,
    /// which no other two-step flow does.
    /// </summary>
    void TutorialEnterLevelStep2()
    {
        UnityEngine.Transform firstLevelBtn = GetChildInMenu<MenuLvSelect>("0/Icon");
        if(firstLevelBtn)
        {
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialLevelEntryStep2"),
                                                firstLevelBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f),
                                                new Vector2(0f, 80f));

            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<MenuLvSelect>.HasInstance)
            {
                MenuComponent<MenuLvSelect>.Instance.Enter1LevelCallBack = EnterLevelCallBack2;
            }
        }
    }

    /// <summary>
    /// Fires when the first level is entered. It restores movement and ends the level-entry
    /// tutorial.
    /// </summary>
    void EnterLevelCallBack2()
    {
        if (MenuComponent<MenuLvSelect>.HasInstance)
        {
            MenuComponent<MenuLvSelect>.Instance.Enter1LevelCallBack = null;
        }
        Guild.Instance.enableMove = true;

        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldLevelEntry );
    }
    #endregion

    #region use first car
    /// <summary>
    /// Starts from the lineup UI state and points at the first car cell in the lineup grid.
    /// </summary>
    bool TutorialUseFirstCarStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform firstCarBtn = GetChildInMenu<MenuLineup>("ClipPanel/UIGrid/0");
        if( firstCarBtn )
        {
            if (checkHasTutorial)
                return true;
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialUseFirstCarStep1"),
                                                firstCarBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));

            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<MenuLineup>.HasInstance)
            {
                MenuComponent<MenuLineup>.Instance.UseFirstCarCallBack = UseFirstCarCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fires when the first car is chosen and moves the guide to the start button.
    /// </summary>
    void UseFirstCarCallBack1()
    {
        if (MenuComponent<MenuLineup>.HasInstance)
        {
            MenuComponent<MenuLineup>.Instance.UseFirstCarCallBack = null;
        }
        TutoriaUseFirstCarStep2();
    }

    /// <summary>
    /// Points at the lineup's start button and hooks the second lineup callback, which is separate
    /// from the one used in step one.
    /// </summary>
    void TutoriaUseFirstCarStep2()
    {
        UnityEngine.Transform firstCarBtn = GetChildInMenu<MenuLineup>("Animation/FG/ButtonStart");
        if (firstCarBtn)
        {
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialUseFirstCarStep2"),
                                                firstCarBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));
            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<MenuLineup>.HasInstance)
            {
                MenuComponent<MenuLineup>.Instance.UseFirstCarCallBack2 = UseFirstCarCallBack2;
            }
        }
        
    }

    /// <summary>
    /// Ends the first-car tutorial when the start button's callback fires.
    /// </summary>
    void UseFirstCarCallBack2()
    {
        if (MenuComponent<MenuLineup>.HasInstance)
        {
            MenuComponent<MenuLineup>.Instance.UseFirstCarCallBack2 = null;
        }
        Guild.Instance.enableMove = true;
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldUseFirstCar);
    }
    #endregion

    #region daily routines
    /// <summary>
    /// Opens the more-option panel, even in check mode, then points at the daily-task button. The
    /// OpenMoreOption delegate passed to dwCreateGuidAndHand is the only such extra argument in
    /// this class.
    /// </summary>
    bool TutorialDailyRoutinesStep1(bool checkHasTutorial)
    {
        MenuComponent<dwMenuSideBoard>.Instance.OpenMoreOption();

        UnityEngine.Transform dailyBtn = GetChildInMenu<dwMenuSideBoard>("TopRight/MoreOption/ButtonDailyTask");
        if (dailyBtn)
        {
            if (checkHasTutorial)
                return true;

            if (ssGame.UICamera != null && ssGame.UICamera.GetComponentInChildren<UIAnchor>() != null)
            {
                // -50 / 1000.0f is float division, giving -0.05; with 1000 as an int the result
                // would be 0. The offset is applied to the first UIAnchor found under the UI
                // camera.
                ssGame.UICamera.GetComponentInChildren<UIAnchor>().depthOffset = -50 / 1000.0f;
            }
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialDailyRoutinesStep1"),
                                                dailyBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f),
                                                new Vector2(),
                                                MenuComponent<dwMenuSideBoard>.Instance.OpenMoreOption);

            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<dwMenuSideBoard>.HasInstance)
            {
                MenuComponent<dwMenuSideBoard>.Instance.ShowDailyRoutinesCallBack = ShowDailyRoutinesCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the daily-routines flag and ends the flow when the daily panel opens.
    /// </summary>
    void ShowDailyRoutinesCallBack1()
    {
        if (MenuComponent<dwMenuSideBoard>.HasInstance)
        {
            MenuComponent<dwMenuSideBoard>.Instance.ShowDailyRoutinesCallBack = null;
        }
        Guild.Instance.enableMove = true;
        ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldDailyRoutines,true);

        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldDailyRoutines);
    }

    #endregion

    #region first use second car
    /// <summary>
    /// Gift-car dialog for the second car. Check mode always reports true, and a real start always
    /// returns true after showing talk 2002. The follow-up waits for the dialog's onFinished.
    /// </summary>
    bool TutorialUseSecondCarStep1(bool checkHasTutorial)
    {
        if (checkHasTutorial)
            return true;
        MenuTalks.Instance.onFinished = UseSecondCarCallBack;
        MenuTalks.Instance.ShowTalks(2002);
        return true;
    }
    /// <summary>
    /// Requests gift car 1, then finishes. This row is not set-at-beginning, so TutorialFinish
    /// writes DriftWorldUseSecondCar here; cancelling before onFinished leaves the flag unset.
    /// </summary>
    void UseSecondCarCallBack()
    {
        ssDriftGiftCar.ReqGetDiftCar(1);
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldUseSecondCar);
    }

    /// <summary>
    /// Same pattern for the third car: talk 2003, then UseThirdCarCallBack.
    /// </summary>
    bool TutorialUseThirdCarStep1(bool checkHasTutorial)
    {
        if (checkHasTutorial)
            return true;
        MenuTalks.Instance.onFinished = UseThirdCarCallBack;
        MenuTalks.Instance.ShowTalks(2003);
        return true;
    }

    /// <summary>
    /// Requests gift car 2; TutorialFinish then writes the third-car flag.
    /// </summary>
    void UseThirdCarCallBack()
    {
        ssDriftGiftCar.ReqGetDiftCar(2);
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldUseThirdCar);
    }

    /// <summary>
    /// Same pattern for the fourth car: talk 2004.
    /// </summary>
    bool TutorialUseForthCarStep1(bool checkHasTutorial)
    {
        if (checkHasTutorial)
            return true;
        MenuTalks.Instance.onFinished = UseForthCarCallBack;
        MenuTalks.Instance.ShowTalks(2004);
        return true;
    }

    /// <summary>
    /// Requests gift car 3; the flag is set in TutorialFinish.
    /// </summary>
    void UseForthCarCallBack()
    {
        ssDriftGiftCar.ReqGetDiftCar(3);
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldUseForthCar);
    }

    /// <summary>
    /// Same pattern for the fifth car: talk 2005.
    /// </summary>
    bool TutorialUseFifthCarStep1(bool checkHasTutorial)
    {
        if (checkHasTutorial)
            return true;
        MenuTalks.Instance.onFinished = UseFifthCarCallBack;
        MenuTalks.Instance.ShowTalks(2005);
        return true;
    }
    /// <summary>
    /// Requests gift car 4; the flag is set in TutorialFinish.
    /// </summary>
    void UseFifthCarCallBack()
    {
        ssDriftGiftCar.ReqGetDiftCar(4);
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldUseFifthCar);
    }
    #endregion

    #region delite difficulty tutorial
    /// <summary>
    /// Points at the level-select difficulty switch button. This row starts from the level-select
    /// UI state and has no entry path.
    /// </summary>
    bool TutorialDeliteDifficultyStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform deliteBtn = GetChildInMenu<MenuLvSelect>("Animation/FG/Top/ButtonSwitch2");
        if (deliteBtn)
        {
            if (checkHasTutorial)
                return true;
            ssUtil.HelpTips.dwCreateGuidAndHand(Localization.instance.Get("dwTutorialDeliteDifficultyStep1"),
                                                deliteBtn,
                                                new Vector2(Screen.width * 0.2f, Screen.height * 0.4f));
            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<MenuLvSelect>.HasInstance)
            {
                MenuComponent<MenuLvSelect>.Instance.DeliteDifficultyCallBack = ShowDeliteDifficultyCallBack1;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the difficulty flag and ends the flow once the switch callback fires.
    /// </summary>
    void ShowDeliteDifficultyCallBack1()
    {
        if (MenuComponent<MenuLvSelect>.HasInstance)
        {
            MenuComponent<MenuLvSelect>.Instance.DeliteDifficultyCallBack = null;
        }
        Guild.Instance.enableMove = true;
        ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorlDeliteDifficulty, true);

        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorlDeliteDifficulty);
    }
    
    #endregion

    #region car depose tutorial
    /// <summary>
    /// The dismantling button must exist and its GameObject must be active. An inactive button
    /// makes both a check and a real start return false. Like level-up step one, this flow limits
    /// clicks through UICamera.TargetCollider.
    /// </summary>
    bool TutorialCarDeposeStep1(bool checkHasTutorial)
    {
        UnityEngine.Transform deposeBtn = GetChildInMenu<dwMenuDriftCarGarage>("Panel/Bottom/InfoPanel/HaveCarButtons/ButtonDismantling");
        if(deposeBtn && deposeBtn.gameObject.active)
        {
            if(checkHasTutorial)
                return true;
            ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("dwTutorialCarDeposeStep1"), Screen.width * 0.2f, Screen.height * 0.4f);
            ssUtil.HelpTips.CreateHelpHand(deposeBtn, 0, 0);
            UICamera.TargetCollider = deposeBtn.collider;
            if (Guild.Instance)
            {
                Guild.Instance.enableMove = false;
            }
            if (MenuComponent<dwMenuDriftCarGarage>.HasInstance)
            {
                MenuComponent<dwMenuDriftCarGarage>.Instance.carDeposeCallBack = CarDeposeCallBack1;
            }
            return true;
        }
                
        return false;
    }

    /// <summary>
    /// Ends the dismantling tutorial. TutorialFinish also clears the collider restriction set in
    /// step one.
    /// </summary>
    void CarDeposeCallBack1()
    {
        if (MenuComponent<dwMenuDriftCarGarage>.HasInstance)
        {
            MenuComponent<dwMenuDriftCarGarage>.Instance.carDeposeCallBack = null;
        }
        Guild.Instance.enableMove = true;
        TutorialFinish(ssPlayerInfo.OptionFlagType.DriftWorldCarDepose);
    } 
    #endregion
}
