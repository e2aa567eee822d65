/*
 * Shows the start-game controls of the garage menu and moves the player through the menu states
 * that lead to a race. RebuildWidget hides every start button, badge and effect, then turns back
 * on only those that fit the current ViewGarage.m_CurrentUIState, the start mode (Prix, WorldPVP
 * or normal), the race mode and whether the shown car is owned. It then picks the highlight
 * effect, fills the task label and refreshes the vehicle red point. The click handlers
 * OnQuickStart, OnStartPrix and OnStartMatch move one step per click, for example from ARSENAL to
 * RELAY to SHOP, and only in SHOP do they request the game start or the match join, after checking
 * cost, time window and car limits. Shared state lives in static fields of other classes
 * (ssPlayerInfo.m_RaceMode, ssGameData.m_StartGameMode, MenuTopNav.m_StateFrom), and these
 * handlers both read and write them. Awake must run before FlyHeartToStartButton or RebuildWidget,
 * because it caches the fly component and the default portrait.
 */
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// RebuildWidget overrides the base class's rebuild method. Every other public method here either
/// plays an animation or hides a single control.
/// </summary>
public class MenuQuickStart : MenuComponent<MenuQuickStart>
{
    public GameObject m_FlyHeartAnim;
    public GameObject m_Effect0;
    public GameObject m_Effect0_ThemeTrack;
    public GameObject m_Effect1;
    public GameObject m_Effect2;
    public GameObject m_Effect3;
    public GameObject m_Effect2_Fighter;
    public GameObject m_Effect3_Fighter;
    public GameObject m_StartButton_Fighter;
    /// <summary>
    /// Cached by Awake from m_FlyHeartAnim. FlyHeartToStartButton sets its end position and start
    /// time.
    /// </summary>
    private UIItemFly uiitemfly;

    public GameObject m_RacerButton;
    public UISprite m_CarIcon;
    public GameObject m_SingleTaskRoot;
    public GameObject m_PVPRoot;
    public GameObject m_StartButton;
    public GameObject m_StartPrix;
    public GameObject m_StartMatch;
    public GameObject m_ChooseMode;
    public GameObject m_JoinMatchCount;
    public GameObject m_RacerButtonTips;

    public UITexture m_Portrait;
    public UILabel mTaskObjectiveLabel;
    public UILabel[] mTaskBonusLabels = new UILabel[3];

    public AudioClip m_Deplete;
    private Vector3 m_OrigPos;
    public bool m_IsWaitStartGameRes;

    /// <summary>
    /// Static, so the value is shared by all instances, and each Awake overwrites it. RebuildWidget
    /// puts it back into m_Portrait before it asks for the opponent's portrait, so the previous
    /// opponent's picture is not left in the slot.
    /// </summary>
    private static Texture2D m_DefaultPortrait;

    public GameObject m_GarageToLevelInfo;
    public GameObject m_FighterToLevelInfo;

    /// <summary>
    /// When set, this shows the fighter level-info button in the ARSENAL state whatever the race
    /// mode is. OnFighterToLevelInfo clears it.
    /// </summary>
    public bool m_bShowFighterToLevelInfo = false;
    /// <summary>
    /// When set, this shows the garage level-info button in GARAGE or MODI (if the car is owned)
    /// whatever the race mode is. OnGarageToLevelInfo clears it.
    /// </summary>
    public bool m_bShowGarageToLevelInfo = false;

    public GameObject m_ButtonAnniversary;
    public GameObject m_ButtonMode;
    public float m_fAnniversaryButtonOffset = 30f;

    public GameObject m_VehicleRedPoint;

    public GameObject m_ThemeModeSelect;

    /// <summary>
    /// The state that the two level-info buttons return to. STATE_NULL means there is no target,
    /// and both handlers then do nothing. Each handler resets it after one use.
    /// </summary>
    public static ViewGarage.UIState m_StateFrom = ViewGarage.UIState.STATE_NULL;
    /// <summary>
    /// Read only when RebuildWidget reaches the UIState_NULL branch. In every other state the
    /// anniversary button stays hidden.
    /// </summary>
    public static bool AnniversaryEnable;
    /// <summary>
    /// m_FlyHeartAnim and m_Portrait are dereferenced without a check. If the portrait's texture is
    /// not a Texture2D, the `as` cast stores null as the default.
    /// </summary>
    private void Awake()
    {
        uiitemfly = m_FlyHeartAnim.GetComponent<UIItemFly>();
        m_DefaultPortrait = m_Portrait.mainTexture as Texture2D;
    }

    /// <summary>
    /// The Unity bool check skips a missing or destroyed anniversary button instead of throwing.
    /// </summary>
    private void InitAnniversaryButton()
    {

        if (m_ButtonAnniversary)
        {
            m_ButtonAnniversary.SetActiveRecursively(AnniversaryEnable);
        }

    }

    /// <summary>
    /// The heart flies to whichever start button the race mode uses: the fighter one in
    /// CST_VEHICLEFIGHTER, the normal one otherwise.
    /// </summary>
    public void FlyHeartToStartButton()
    {
        m_FlyHeartAnim.SetActiveRecursively(true);
        if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLEFIGHTER)
        {
            uiitemfly.EndPos = m_StartButton_Fighter.transform.position;
        }
        else
        {
            uiitemfly.EndPos = m_StartButton.transform.position;
        }

        uiitemfly.LastTime = Time.time;

        // Invoke calls the method by its name string, so renaming ShowEffect3 would stop the
        // effect without any compile error.
        Invoke("ShowEffect3", 1);
        NGUITools.PlaySound(m_Deplete);
    }

    /// <summary>
    /// The race mode is read again here, one second after the fly started, so the effect matches
    /// the mode as it is at this moment.
    /// </summary>
    public void ShowEffect3()
    {
        if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLEFIGHTER)
        {
            m_Effect3_Fighter.SetActiveRecursively(true);
            m_Effect3_Fighter.SendMessage("Play");
        }
        else
        {
            m_Effect3.SetActiveRecursively(true);
            m_Effect3.SendMessage("Play");
        }
    }

    /// <summary>
    /// Decides visibility in three passes: reset everything, enable controls per UI state, then
    /// choose effects from the controls that ended up active. The effect pass reads `.active`, so
    /// it must stay after the state branches.
    /// </summary>
    public override void RebuildWidget()
    {
        // Everything is hidden first, so each branch below only enables controls. Anything a
        // branch does not mention stays hidden.
        m_PVPRoot.SetActiveRecursively(false);

        m_RacerButton.SetActiveRecursively(false);
        m_ChooseMode.SetActiveRecursively(false);
        m_SingleTaskRoot.SetActiveRecursively(false);
        m_StartButton.SetActiveRecursively(false);
        m_StartPrix.SetActiveRecursively(false);
        m_StartMatch.SetActiveRecursively(false);
        m_JoinMatchCount.SetActiveRecursively(false);
        m_StartButton_Fighter.SetActiveRecursively(false);
        m_GarageToLevelInfo.SetActiveRecursively(false);
        m_FighterToLevelInfo.SetActiveRecursively(false);
        m_ThemeModeSelect.SetActiveRecursively(false);
        if (m_ButtonAnniversary)
        {
            m_ButtonAnniversary.SetActiveRecursively(false);
        }

        // -1 means "not in Prix mode". Every use checks `nRemainGameNum > 0`, so -1 or 0 keeps the
        // count badge hidden. For example, 3 remaining games fills the label with 3 and shows the
        // badge.
        int nRemainGameNum = -1;

        if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.Prix)
        {
            nRemainGameNum = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo.nRemainGameNum;
            UILabel l = m_JoinMatchCount.transform.Find("Count").GetComponent<UILabel>();
            l.text = string.Format(Localization.instance.Get("PrixRemainGameNum"), nRemainGameNum.ToString());
        }

        Protocol.GameMode mode = ssPlayerInfo.m_RaceMode;
        bool bRelayUI = false;
        bool bCanStartGame = false;
        bool bThemeTrackMode = false;
        // Relay UI means a friend or vehicle-relay race viewed in any state other than
        // UIState_NULL. It switches on the opponent panel and the relay effects, and hides the
        // single-task root in SHOP.
        if (mode == Protocol.GameMode.CST_GAME_FRIEND || mode == Protocol.GameMode.CST_VEHICLERELAY)
        {
            if (ViewGarage.m_CurrentUIState != ViewGarage.UIState.UIState_NULL)
            {
                bRelayUI = true;
            }
        }
        // Owning the shown car gates the highlight effects in every state, and in GARAGE or MODI
        // it also gates all start controls.
        if (Garage.Instance.m_HaveThisCar)
        {
            bCanStartGame = true;
        }

        // The player's choice is stored in PlayerPrefs and defaults to 0. Theme-track mode needs
        // the stored SELECT_THEME choice, a theme, normal or elite race mode, and the theme close
        // tag being unset.
        ThemeModeSelect.SelectCurMode curmode = (ThemeModeSelect.SelectCurMode)PlayerPrefs.GetInt("ThemeTrackModeSelect", 0);
        if (curmode == ThemeModeSelect.SelectCurMode.SELECT_THEME)
        {
            if (mode == Protocol.GameMode.CST_THEMETRACK || mode == Protocol.GameMode.CST_GAME_NORMAL || mode == Protocol.GameMode.CST_GAME_ELITE)
            {
                if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_THEMEMODE))
                {
                    bThemeTrackMode = true;
                }
            }
        }

        // The racer sprite name is built from the id. For example, racer id 5 gives "Racer5".
        m_RacerButton.transform.Find("RacerButton/Racer").GetComponent<UISprite>().spriteName = "Racer" + (ssPlayerInfo.CurRacerID).ToString();

        // In SHOP the start control follows this priority: Prix, then WorldPVP, then the fighter
        // or normal button. The mode-select panel here does not depend on the stored PlayerPrefs
        // choice, unlike bThemeTrackMode.
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SHOP)
        {
            if (bRelayUI)
            {
                m_SingleTaskRoot.SetActiveRecursively(false);
            }
            else
            {
                m_SingleTaskRoot.SetActiveRecursively(true);
            }
            if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.Prix)
            {
                m_StartPrix.SetActiveRecursively(true);
                if (nRemainGameNum > 0)
                {
                    m_JoinMatchCount.SetActiveRecursively(true);
                }
            }
            else if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
            {
                m_StartMatch.SetActiveRecursively(true);
            }
            else
            {
                if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLEFIGHTER)
                    m_StartButton_Fighter.SetActiveRecursively(true);
                else
                    m_StartButton.SetActiveRecursively(true);

                if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_THEMEMODE))
                {
                    if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_THEMETRACK || ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_GAME_NORMAL || ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_GAME_ELITE)
                        m_ThemeModeSelect.SetActiveRecursively(true);
                }
            }
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.RELAY)
        {
            // RELAY uses the same Prix, WorldPVP, fighter, normal priority as SHOP, but without
            // the task root or the mode-select panel.
            if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.Prix)
            {
                m_StartPrix.SetActiveRecursively(true);
                if (nRemainGameNum > 0)
                {
                    m_JoinMatchCount.SetActiveRecursively(true);
                }
            }
            else if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
            {
                m_StartMatch.SetActiveRecursively(true);
            }
            else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLEFIGHTER)
            {
                m_StartButton_Fighter.SetActiveRecursively(true);
            }
            else
            {
                m_StartButton.SetActiveRecursively(true);
            }
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.ARSENAL)
        {
            // The Prix button needs a selected weapon id above 0 that is in the weapon list. If no
            // such weapon is selected, Prix mode falls through to the checks below, and these may
            // leave no start control visible.
            if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.Prix && Arsenal.Instance.m_SelectedWeaponID > 0 && ssWeaponInfo.m_WeaponList.ContainsKey(Arsenal.Instance.m_SelectedWeaponID))
            {

                m_StartPrix.SetActiveRecursively(true);
                if (nRemainGameNum > 0)
                {
                    m_JoinMatchCount.SetActiveRecursively(true);
                }
            }
            else if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
            {
                m_StartMatch.SetActiveRecursively(true);
            }
            else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLERUSH && ssWeaponInfo.m_WeaponList.ContainsKey(Arsenal.Instance.m_SelectedWeaponID) || m_bShowFighterToLevelInfo)
            {
                // `&&` binds tighter than `||`, so this shows for rush mode with a listed weapon,
                // or whenever m_bShowFighterToLevelInfo is set.
                m_FighterToLevelInfo.SetActiveRecursively(true);
            }
            else if (Arsenal.Instance.m_SelectedWeaponID > 0 && ssWeaponInfo.m_WeaponList.ContainsKey(Arsenal.Instance.m_SelectedWeaponID))
            {
                // In ARSENAL only the fighter start button can appear, never the normal one.
                m_StartButton_Fighter.SetActiveRecursively(true);
            }
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE || ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI)
        {
            // If the car is not owned, this state shows no start control at all.
            m_SingleTaskRoot.SetActiveRecursively(false);
            if (bCanStartGame)
            {
                if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.Prix)
                {
                    m_StartPrix.SetActiveRecursively(true);
                    if (nRemainGameNum > 0)
                    {
                        m_JoinMatchCount.SetActiveRecursively(true);
                    }
                }
                else if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
                {
                    m_StartMatch.SetActiveRecursively(true);
                }
                else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLERUSH && MenuTopNav.m_StateFrom != ViewGarage.UIState.MENU_GEMS || m_bShowGarageToLevelInfo)
                {
                    // The condition is rush mode not entered from MENU_GEMS, or the garage
                    // level-info flag being set.
                    m_GarageToLevelInfo.SetActiveRecursively(true);
                }
                else
                {
                    if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLEFIGHTER)
                        m_StartButton_Fighter.SetActiveRecursively(true);
                    else
                        m_StartButton.SetActiveRecursively(true);
                }
            }
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.PRIX_RANK || ViewGarage.m_CurrentUIState == ViewGarage.UIState.PRIX_AWARD)
        {
            // The rank and award screens always offer the Prix start, whatever the start mode.
            m_StartPrix.SetActiveRecursively(true);
            if (nRemainGameNum > 0)
            {
                m_JoinMatchCount.SetActiveRecursively(true);
            }
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.VCHANGE_POWER)
        {
            m_SingleTaskRoot.SetActiveRecursively(false);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.UIState_NULL)
        {
            // UIState_NULL is the home layout: racer button, mode chooser and, depending on
            // AnniversaryEnable, the anniversary button.
            m_RacerButton.SetActiveRecursively(true);
            m_ChooseMode.SetActiveRecursively(true);

            InitAnniversaryButton();
        }
        if (bRelayUI)
        {
            m_PVPRoot.SetActiveRecursively(true);
            m_Portrait.mainTexture = m_DefaultPortrait;

            // The opponent's portrait is requested by m_OthorID into the same texture slot that
            // was just reset.
            ssNetTextureMgr.Instance.GetPortraitByID(ssPvpData.m_PvpInfo.m_OthorID, ref m_Portrait, false);
        }
        // The optional effects are checked for null. m_Effect3 and m_Effect3_Fighter are
        // dereferenced directly.
        if (m_Effect0 != null)
            m_Effect0.SetActiveRecursively(false);
        if (m_Effect0_ThemeTrack != null)
            m_Effect0_ThemeTrack.SetActiveRecursively(false);
        if (m_Effect1 != null)
            m_Effect1.SetActiveRecursively(false);

        if (m_Effect2 != null)
            m_Effect2.SetActiveRecursively(false);
        m_Effect3.SetActiveRecursively(false);

        if (m_Effect2_Fighter != null)
            m_Effect2_Fighter.SetActiveRecursively(false);
        m_Effect3_Fighter.SetActiveRecursively(false);

        // `.active` reflects the enabling done above. Example: in SHOP with CST_GAME_NORMAL, the
        // stored choice SELECT_THEME, the close tag unset and the car owned, the mode-select panel
        // is active and bThemeTrackMode is true, so Effect0_ThemeTrack and Effect1 play instead of
        // Effect0.
        if (!bRelayUI && bCanStartGame && m_StartButton.active)
        {
            if (bThemeTrackMode && m_ThemeModeSelect.active)
            {
                if (m_Effect0_ThemeTrack != null)
                    m_Effect0_ThemeTrack.SetActiveRecursively(true);
                if (m_Effect1 != null)
                    m_Effect1.SetActiveRecursively(true);
            }
            else if (m_Effect0 != null)
                m_Effect0.SetActiveRecursively(true);
        }
        // Relay races highlight the normal button with Effect2 and the fighter button with
        // Effect2_Fighter. Both also need the car to be owned.
        if (bRelayUI && bCanStartGame && m_StartButton.active)
        {
            if (m_Effect2 != null)
                m_Effect2.SetActiveRecursively(true);
        }
        if (bRelayUI && bCanStartGame && m_StartButton_Fighter.active)
        {
            m_Effect2_Fighter.SetActiveRecursively(true);
        }
        if (bThemeTrackMode)
        {
            if (mTaskObjectiveLabel) mTaskObjectiveLabel.text = Localization.instance.Get("ThemeTrackShareRankList");
        }
        else
        {
            // This may hide m_SingleTaskRoot when there is no bonus task, overriding the SHOP
            // branch above.
            UpdateSingleGameTask();
        }
        m_RacerButtonTips.SetActiveRecursively(false);
        // The car icon sprite is named by the bare vehicle id. MakePixelPerfect resizes the widget
        // to that sprite's size.
        m_CarIcon.spriteName = (ssPlayerInfo.CurVehicleID).ToString();
        m_CarIcon.MakePixelPerfect();

        ReflashVehicleRedpoint();
    }

    private void ReflashVehicleRedpoint()
    {
        // The atlas flags are refreshed first, so the checks below read current values.
        MenuGarageAtlas.ReflashRedPoint();
        // The red point shows if the free jewel lottery time has passed or if any of the three
        // atlas flags is set.
        if (ssUtil.GetCurrentServerTime() > ssLotteryData.m_FreeJewelLotteryTime || MenuGarageAtlas.isCom_RedPointShow || MenuGarageAtlas.isR_RedPointShow || MenuGarageAtlas.isTcar_RedPointShow)
        {
            m_VehicleRedPoint.SetActiveRecursively(true);
        }
        else
        {
            m_VehicleRedPoint.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// With no base info or a task type of 0, this hides the task root and leaves the label
    /// unchanged.
    /// </summary>
    public void UpdateSingleGameTask()
    {
        Protocol.PlayerBaseInfo pbi = ssPlayerInfo.m_SelfPlayerBaseInfo;
        if (pbi != null && pbi.bSingleGameBonusTaskType != 0)
        {
            // The description key is built from the task type. For example, type 2 reads
            // "SingleGameBonusTaskDesc_2" and formats it with the threshold.
            string s1 = string.Format(Localization.instance.Get("SingleGameBonusTaskDesc_" + pbi.bSingleGameBonusTaskType), pbi.dwSingleGameBonusTaskThreshold);
            string s2 = string.Empty;
            // Each later award check overwrites s2, so only one award text is shown, with priority
            // exp ratio, then gold, then score ratio. For example, gold 100 together with exp
            // ratio 2 shows only the exp text.
            if (pbi.bSingleGameBonusTaskScoreRatio > 0) s2 = string.Format(Localization.instance.Get("SingleGameBonusTaskAwardScoreRatio"), pbi.bSingleGameBonusTaskScoreRatio);
            if (pbi.dwSingleGameBonusTaskAwardGold > 0) s2 = string.Format(Localization.instance.Get("SingleGameBonusTaskAwardGold"), pbi.dwSingleGameBonusTaskAwardGold);
            if (pbi.bSingleGameBonusTaskExpRatio > 0) s2 = string.Format(Localization.instance.Get("SingleGameBonusTaskAwardExpRatio"), pbi.bSingleGameBonusTaskExpRatio);
            mTaskObjectiveLabel.text = s1 + s2;
        }
        else
        {
            m_SingleTaskRoot.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Each click advances one step: home to GARAGE; GARAGE, MODI or VCHANGE_POWER to mode select,
    /// SHOP, or back to vehicle relay; ARSENAL to RELAY or SHOP; RELAY or VEHICLE_TEAM to SHOP.
    /// Only SHOP tries to start the game.
    /// </summary>
    private void OnQuickStart()
    {
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.UIState_NULL)
        {
            // Leaving home always resets to a normal start in normal race mode, discarding any
            // Prix or WorldPVP selection.
            ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
            ssPlayerInfo.m_RaceMode = Protocol.GameMode.CST_GAME_NORMAL;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE || ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI || ViewGarage.m_CurrentUIState == ViewGarage.UIState.VCHANGE_POWER)
        {
            if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_REPEAT_MATCH && MenuTopNav.m_StateFrom == ViewGarage.UIState.VEHICLE_RELAY)
            {
                // Returns to the vehicle-relay screen for repeat matches and clears the stored
                // origin, so the return happens only once.
                ViewGarage.Instance.SetUIState(MenuTopNav.m_StateFrom);
                MenuTopNav.m_StateFrom = ViewGarage.UIState.STATE_NULL;
            }
            else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_GAME_FRIEND || ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLERELAY)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GAME_MODE_SELECT);
            }
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.ARSENAL)
        {
            // When the speed-game close tag is set, RELAY is skipped and the player goes straight
            // to SHOP.
            if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_SPEEDGAME))
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.RELAY);
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
            }

            // The Unity bool check skips the refresh when no Garage instance exists.
            if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLEFIGHTER && Garage.Instance)
                Garage.Instance.Refresh();
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.RELAY || ViewGarage.m_CurrentUIState == ViewGarage.UIState.VEHICLE_TEAM)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SHOP)
        {
            bool bForbidTrackNoNPC = false;
            ThemeModeSelect.SelectCurMode curmode = (ThemeModeSelect.SelectCurMode)PlayerPrefs.GetInt("ThemeTrackModeSelect", 0);
            // This flag is set only for a normal start with the theme choice stored, the theme tag
            // open and a theme, normal or elite race mode.
            if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.Normal && curmode == ThemeModeSelect.SelectCurMode.SELECT_THEME)
            {
                if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_THEMEMODE))
                {
                    if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_GAME_NORMAL || ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_THEMETRACK || ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_GAME_ELITE)
                        bForbidTrackNoNPC = true;
                }
            }

            bool bForbidMotoInGPRC = false;
            if (ssGame.Instance != null && ssGame.Instance.m_PlayerProfile != null && Garage.Instance != null)
            {
                // The flag is set only when the selected car's special skill id equals 21. The
                // check is skipped if the game, profile or garage is missing.
                uint id = ssGame.Instance.m_PlayerProfile.GetRCarSpecialSkillId(Garage.Instance.m_CurrentSelectedCarID);
                if (id == 21)
                    bForbidMotoInGPRC = true;
            }

            // With a bound friend whose relay cost exceeds the player's gold (for example cost
            // 500, gold 300), a YesNo popup is created naming ConfirmStartGame on this object
            // instead of starting.
            if (ssFriendRelayInfo.dwCurrentBindFriendUID > 0 && ssFriendRelayInfo.wRelayGoldConsume > ssPlayerInfo.Gold)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.YesNo, gameObject, "ConfirmStartGame", string.Empty, Localization.instance.Get("BindFriend_Gold_Not_Enough"));
            }
            else if (bForbidTrackNoNPC && bForbidMotoInGPRC)
            {
                // When both flags hold, the start is not requested directly. The popup receives
                // RequestStartGame as its callback.
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssGameData.RequestStartGame, null, Localization.instance.Get("CanNotUseMotoRcycleRelayInThemeTrack"));
            }
            else
            {
                ssGameData.RequestStartGame();
            }
        }
    }

    /// <summary>
    /// First rejects a match outside its time window, then maps bGamePlay to a race mode, then
    /// advances one menu step. Only SHOP reaches StartGame.
    /// </summary>
    private void OnStartPrix()
    {
        Protocol.MatchInfo pi = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo;
        Protocol.MatchCondition mc = pi.stMatchCondition;

        // Past the end time, this warns and stops. The race mode and UI state are left unchanged.
        if (ssUtil.GetNowSecondsSinc1970() > pi.dwEndTime)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("PrixJoinOverWarning"));
            return;
        }

        if (ssUtil.GetNowSecondsSinc1970() <= pi.dwBeginTime)
        {
            // Runs only when now is at or before the begin time, so the uint difference is not
            // negative. For example, begin 1000 and now 940 passes 60 seconds to GetExpireString.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("PrixJoinAwayWarning"), ssUtil.GetExpireString((uint)(pi.dwBeginTime - ssUtil.GetNowSecondsSinc1970())));
            return;
        }

        // bGamePlay 2 maps to fighter, 3 maps to rush, and any other value maps to normal racing.
        // OnStartMatch uses the same mapping.
        if (pi.bGamePlay == 2)
        {
            ssPlayerInfo.m_RaceMode = Protocol.GameMode.CST_VEHICLEFIGHTER;
        }
        else if (pi.bGamePlay == 3)
        {
            ssPlayerInfo.m_RaceMode = Protocol.GameMode.CST_VEHICLERUSH;
        }
        else
        {
            ssPlayerInfo.m_RaceMode = Protocol.GameMode.CST_GAME_NORMAL;
        }
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.PRIX_RANK || ViewGarage.m_CurrentUIState == ViewGarage.UIState.PRIX_AWARD)
        {
            // Both rank and award screens send car choice back to PRIX_RANK. After choosing,
            // fighters go on to ARSENAL and the others to SHOP.
            MenuChooseCar.m_BackTo = ViewGarage.UIState.PRIX_RANK;

            if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLEFIGHTER)
            {
                MenuChooseCar.m_Goto = ViewGarage.UIState.ARSENAL;
            }
            else
            {
                MenuChooseCar.m_Goto = ViewGarage.UIState.SHOP;
            }

            ViewGarage.Instance.SetUIState(ViewGarage.UIState.CHOOSE_CAR);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.ARSENAL)
        {
            if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_SPEEDGAME))
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.RELAY);
            }
            else
            {
                // MenuShop's back target is set only on this path, where RELAY is skipped.
                MenuShop.m_BackTo = ViewGarage.UIState.ARSENAL;
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
            }

        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.RELAY)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SHOP)
        {
            StartGame();
        }
    }

    /// <summary>
    /// Stops when no Prix games remain. Otherwise it checks the match's car limits, then the friend
    /// relay gold, and only then requests the start.
    /// </summary>
    private void StartGame()
    {

        Protocol.MatchInfo pi = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo;
        Protocol.MatchCondition mc = pi.stMatchCondition;

        if (pi.nRemainGameNum == 0)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("PrixMaxGameNum"));
            return;
        }

        bool bCarLimit = false;
        bool bFindCar = false;
        // The listed-car limit passes if any of the first bLimitCarNum ids resolves to vehicle
        // info. A count of 0 means no limit.
        for (int i = 0; i < mc.bLimitCarNum; ++i)
        {
            if (ssVehicleData.QueryVehicleInfo(mc.LimitCarID[i]) != null)
            {
                bFindCar = true;
            }
        }
        if (!bFindCar && mc.bLimitCarNum > 0)
        {
            bCarLimit = true;
        }

        bool bFindSys = false;
        // Bits 0 to 3 of the rate flag select car rates. For example, flag 0b0101 checks rates 0
        // and 2, and the limit passes if either finds a vehicle. A flag of 0 means no limit.
        for (int i = 0; i < 4; ++i)
        {
            if ((mc.dwLimitCarRateFlag & (1 << i)) != 0 && ssVehicleData.QueryVehicleInfoWithRate((byte)i) != null)
            {
                bFindSys = true;
            }
        }
        if (!bFindSys && mc.dwLimitCarRateFlag != 0)
        {
            bCarLimit = true;
        }

        if (bCarLimit)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("PirxConditionError"));
        }
        else if (ssFriendRelayInfo.dwCurrentBindFriendUID > 0 && ssFriendRelayInfo.wRelayGoldConsume > ssPlayerInfo.Gold)
        {
            // Same low-gold confirmation as OnQuickStart. ConfirmStartGame is named in the popup.
            MenuPopUp.Create(MenuPopUp.eStyle.YesNo, gameObject, "ConfirmStartGame", string.Empty, Localization.instance.Get("BindFriend_Gold_Not_Enough"));
        }
        else
        {
            ssGameData.RequestStartGame();
        }
    }
    /// <summary>
    /// Sets the race mode from the selected WorldPVP entry's bGamePlay, then advances one menu
    /// step. SHOP pays and joins.
    /// </summary>
    private void OnStartMatch()
    {
        if (ssWorldPVPData.m_WorldPVPList[ssWorldPVPData.m_CurrentWorldPVPIndex].bGamePlay == 2)
        {
            ssPlayerInfo.m_RaceMode = Protocol.GameMode.CST_VEHICLEFIGHTER;
        }
        else if (ssWorldPVPData.m_WorldPVPList[ssWorldPVPData.m_CurrentWorldPVPIndex].bGamePlay == 3)
        {
            ssPlayerInfo.m_RaceMode = Protocol.GameMode.CST_VEHICLERUSH;
        }
        else
        {
            ssPlayerInfo.m_RaceMode = Protocol.GameMode.CST_GAME_NORMAL;
        }
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE || ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI)
        {
            // From the garage, fighters go to ARSENAL. Other modes go to RELAY, or to SHOP when
            // the speed-game tag is closed.
            if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLEFIGHTER)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.ARSENAL);
            }
            else if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_SPEEDGAME))
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.RELAY);
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
            }
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.ARSENAL)
        {
            if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_SPEEDGAME))
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.RELAY);
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
            }

            if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.CST_VEHICLEFIGHTER && Garage.Instance)
                Garage.Instance.Refresh();
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.RELAY)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SHOP)
        {
            // The gold toll is used when it is above 0. Otherwise the trophy toll is used, which
            // may itself be 0. For example, gold toll 0 and trophy toll 50 means paying 50
            // trophies.
            Protocol.ENMPAYTYPE tPayType = Protocol.ENMPAYTYPE.ENMPAYTYPE_TROPHY;
            uint tPayNum = 0;
            if (ssWorldPVPData.m_WorldPVPList[ssWorldPVPData.m_CurrentWorldPVPIndex].dwGoldToll > 0)
            {
                tPayType = Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD;
                tPayNum = ssWorldPVPData.m_WorldPVPList[ssWorldPVPData.m_CurrentWorldPVPIndex].dwGoldToll;
            }
            else
            {
                tPayNum = ssWorldPVPData.m_WorldPVPList[ssWorldPVPData.m_CurrentWorldPVPIndex].dwTrophyToll;
            }

            // If the cost cannot be afforded, nothing else happens in this method: no join request
            // and no state change.
            if (ssItemData.CanAffordCost(tPayType, (int)tPayNum))
            {
                ssWorldPVPData.RequestReqJoinMatch(ssWorldPVPData.m_CurrentWorldPVPMatchID);
                ViewGarage.Instance.SetUIState((ViewGarage.UIState.WORLD_PVP_MATCH));

            }
        }
    }

    /// <summary>
    /// Opens the quest screen and marks the task button's red point.
    /// </summary>
    private void OnButton1()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.QUEST);
        RedPoint.Touch("TaskButton", false);
    }

    /// <summary>
    /// Forces a normal start mode before showing the garage and marks the garage button's red
    /// point.
    /// </summary>
    private void OnButton2()
    {
        ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
        RedPoint.Touch("GarageButton", false);
    }

    /// <summary>
    /// Stores the tips flag and records the state being left in MenuTopNav.m_StateFrom before
    /// switching to the racer screen.
    /// </summary>
    private void OnButton3()
    {
        PlayerPrefs.SetInt("IsShowRacerButtonTips", 1);
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.RACER);
        RedPoint.Touch("RacerButton", false);
    }

    /// <summary>
    /// Clearing the bound friend id means the gold checks in this class no longer apply, and then
    /// the start is requested.
    /// </summary>
    private void ConfirmStartGame()
    {
        ssFriendRelayInfo.dwCurrentBindFriendUID = 0;
        ssGameData.RequestStartGame();
    }

    /// <summary>
    /// Returns to the stored state only if one was recorded. It also clears the arsenal nav origin
    /// when that origin points at a level-select screen.
    /// </summary>
    private void OnFighterToLevelInfo()
    {
        if (m_StateFrom != ViewGarage.UIState.STATE_NULL)
        {
            ViewGarage.Instance.SetUIState(m_StateFrom);
            m_StateFrom = ViewGarage.UIState.STATE_NULL;
            m_bShowFighterToLevelInfo = false;
            if (MenuArsenalTopNav.m_StateFrom == ViewGarage.UIState.SELECT_LEVEL || MenuArsenalTopNav.m_StateFrom == ViewGarage.UIState.SELECT_ELITE_LEVEL)
            {
                MenuArsenalTopNav.m_StateFrom = ViewGarage.UIState.STATE_NULL;
            }

        }
    }

    /// <summary>
    /// Same as the fighter version, but it clears the garage flag and MenuTopNav's origin.
    /// </summary>
    private void OnGarageToLevelInfo()
    {
        if (m_StateFrom != ViewGarage.UIState.STATE_NULL)
        {
            ViewGarage.Instance.SetUIState(m_StateFrom);
            m_StateFrom = ViewGarage.UIState.STATE_NULL;
            m_bShowGarageToLevelInfo = false;
            if (MenuTopNav.m_StateFrom == ViewGarage.UIState.SELECT_LEVEL || MenuTopNav.m_StateFrom == ViewGarage.UIState.SELECT_ELITE_LEVEL)
            {
                MenuTopNav.m_StateFrom = ViewGarage.UIState.STATE_NULL;
            }
        }
    }

    /// <summary>
    /// Hides only the normal start button. The next RebuildWidget can show it again.
    /// </summary>
    public void HideStartButton()
    {
        m_StartButton.SetActiveRecursively(false);
    }

    public void OnModeSelect()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GAME_MODE_SELECT);
    }

    /// <summary>
    /// Sets the garage back target to HOME before switching, then marks the vehicle button's red
    /// point.
    /// </summary>
    private void OnGarage()
    {
        MenuGarage.m_BackTo = ViewGarage.UIState.HOME;

        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
        ssPlayerProfile.Instance.TouchRedPoint("VehicleButton");
    }

    /// <summary>
    /// Only sends the anniversary info request. Nothing on the screen changes here.
    /// </summary>
    private void OnAnniversary()
    {
        ssAnniversaryData.ReqGetAnniversaryGameInfo();
    }
}
