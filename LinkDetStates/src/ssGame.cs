/*
 * Keeps one persistent game object that runs the client's global per-frame work and owns its pause
 * state. Awake keeps only the first copy, marks it to survive scene loads, and sets up the
 * profile, platform component, graphics quality and server notification handlers. Each Update then
 * runs networking, resources, coroutines and audio, lowers the frame rate after idle input, and
 * sends the Escape key to whichever open menu should handle it. It also ticks timed player data
 * unless the game is paused. Pause requests go through SetPause, which chooses the race pause
 * menu, the drift pause menu or a plain pause; PauseImmediatelly then applies time scale, audio,
 * frame rate and the bPaused flag. A heartbeat timer, a segmented-message reassembler over the
 * shared static dataCache, and the kick-off and reset paths handle the server connection.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Protocol;
using tsf4g_tdr_csharp;
using Tencent.iMSDK;

/// <summary>
/// Most state here is static, so other code reads it through the class name. Per-instance
/// subsystems are reached through Instance, which is set only by the first Awake to run.
/// </summary>
public class ssGame : MonoBehaviour
{
    public static int ZaloLoginChannel = 0;
    public static bool isShowBindTip = false;
    public static bool isBindAwardTip = false;

    public static readonly int ShareAwardCount = 4;

    public static bool isEnterFromViewSplash = false;

    public static bool isGameCenterLogin = false;
    public static bool isGooglePlayHasLogined = false;
    public static bool isGameCenterHasLogined = false;

    public static bool isReportAchievementOpen = true;

    /// <summary>
    /// While set, SetPause and OnApplicationPause ignore pause requests, so a tutorial talk is
    /// never covered by the pause menu.
    /// </summary>
    public static bool bToturialTalk = false;
    public static bool TutoChaDisplay = false;
    public static bool ForceEnterTutorial = false;
    /// <summary>
    /// Target frame rates passed to ssUtil.SetTargetFPS. Both idle values equal the normal one, and
    /// Update only applies an idle rate when the current target is above NormalFrameCount. So the
    /// idle switch only matters after something else has raised the rate above 30.
    /// </summary>
    const int NormalFrameCount = 30;
    const int NonGameIdleFrameCount = 30;
    const int InGameIdleFrameCount = 30;
    const int PauseGameFrameCount = 18;
    const int HardwarePauseFrameCount = 10;
    /// <summary>
    /// Seconds without key input before Update switches to an idle frame rate: 10 outside races, 20
    /// while InGameMode is set.
    /// </summary>
    const float UISwitch2IdleStateTime = 10.0f;
    const float InGameSwitch2IdleStateTime = 20.0f;

    public static bool isStart;
    public static bool ConnectRelogin = false;
    /// <summary>
    /// Written only by the first Awake; any later copy destroys its own object instead.
    /// </summary>
    static ssGame SingletonInstance = null;
    /// <summary>
    /// Weak reference filled lazily by the GameWorld getter, so a destroyed world object is found
    /// again rather than kept alive.
    /// </summary>
    ssWeakRef<ssGameWorld> GameWorldInstance = new ssWeakRef<ssGameWorld>(null);
    public static bool m_IsGuest = false;
    public static string AppUpgradeUrlAdress = string.Empty;
    public static int LoginCount = 0;
    public static bool StartTutorialByRePlayTutoral = false;
    /// <summary>
    /// The tutorial flags are held inside BoolCrypto wrappers and exposed through the bTutorial and
    /// bNeedDriftWorldTutorial properties. hasTutorial is a separate plain flag that is not linked
    /// to them.
    /// </summary>
    static BoolCrypto _bTutorial = new BoolCrypto(false);
    public static bool hasTutorial = false;

	static BoolCrypto _bNeedDriftWorldTutorial = new BoolCrypto(false);
	
	public static bool isOpenStartUITutorial = false;
    /// <summary>
    /// Escape handling and OnLowMemory compare this value with 1 to decide whether the tutorial
    /// start menu blocks their normal behaviour.
    /// </summary>
    public static int ms_iTutorialFrom = 1;//1是主场景 2是关卡内部
    public string CountryName = string.Empty;
    public static bool showSwitchPlatformTip = false;
    public static bool bCanShareSNS = false;
    public static bool bTutorial
	{
		get { return _bTutorial.Value; }
		set { _bTutorial.Value = value; }
	}

    public static bool bNeedDriftWorldTutorial
    {
        get { return _bNeedDriftWorldTutorial.Value; }
        set { _bNeedDriftWorldTutorial.Value = value; }
    }
    
    [System.NonSerialized]
    [HideInInspector]
    public static bool bTutorialShowTip = false;
    public int GameLevelID;

    public static int LoginCountSinceApplicationBegin = 0;
    public static int MainCameraID = 0;
    /// <summary>
    /// Written only at the end of PauseImmediatelly. While set, Update still handles Escape but
    /// returns before ticking timed data.
    /// </summary>
    static bool bPaused = false;
    /// <summary>
    /// When set, PauseImmediatelly uses HardwarePauseFrameCount whatever is asked, and Update skips
    /// the idle frame-rate switch.
    /// </summary>
    static bool bHardwarePaused = false;
    /// <summary>
    /// Weak reference to the UI camera, refilled by tag lookup in the UICamera getter.
    /// </summary>
    static ssWeakRef<Camera> _UICameraRef = new ssWeakRef<Camera>(null);
    #region
    /// <summary>
    /// Both values feed the client-time field of the heartbeat request built in RequestHeartBeat.
    /// </summary>
    public static float NetDelay = 0f;
    public static int RTT = 0;
    #endregion

    static int screenShootCount = -1;

    // sub system instance.
    public ssPlayerProfile		   m_PlayerProfile = new ssPlayerProfile();
    public ssPlayerInfo			   m_PlayerInfo = new ssPlayerInfo();
    public ssChatData              m_ChatData = new ssChatData();

    public static ssGame Instance
    {
        get { return SingletonInstance; }
    }

    WorldSvrManager svrMgr;
    public int Country;
    public ssAudioManager AudioMgr;
    ssGFXQuality _GfxQuality;
    ssNetTextureMgr _netTextureMgr = new ssNetTextureMgr();
    WGPlatform mPlatform;
    bool _InGameMode;
    bool _InDriftGame;
    //////////////////////////////////////////////////////////////////////////
    // frame properites
    //////////////////////////////////////////////////////////////////////////
    public ssGameWorld GameWorld
    {
        get
        {
            // While the drift game modules hold the game state, this returns null even in game
            // mode. That makes ShouldPauseShowDlg false, so drift races fall through to the drift
            // pause check.
            if (GamePub.GetInstance().GetModuleState() == ModuleStateType.ModuleStateGame)
            {
                return null;
            }
            else if (InGameMode)
            {
                // A lost or dead reference is refilled by looking up an object named
                // "ssGameWorld". If none exists, Target stays empty and null is returned.
                if (!GameWorldInstance.IsValid)
                {
                    GameObject worldObj = GameObject.Find("ssGameWorld");
                    if (worldObj)
                    {
                        GameWorldInstance.Target = worldObj.GetComponent<ssGameWorld>();
                    }
                }
                return GameWorldInstance.Target;
            }
            return null;
        }
    }

    public ssGFXQuality GfxQuality
    {
        get { return _GfxQuality; }
    }

    public static ssNetTextureMgr NetTextureMgr
    {
        get
        {
            // Returns null until the first Awake has set the singleton.
            if (SingletonInstance != null)
            {
                return SingletonInstance._netTextureMgr;
            }
            return null;
        }
    }

    public WGPlatform CurrentWGPlatform
    {
        get { return mPlatform; }
    }


    public static bool Paused
    {
        get { return bPaused; }
    }

    /// <summary>
    /// Awake assigns this to CryptoBase.crackHandler; when called it clears the NoCrack flag on the
    /// player info.
    /// </summary>
    void CrackHandler()
    {
        ssPlayerInfo.Instance.NoCrack = false;
    }

    //////////////////////////////////////////////////////////////////////////
    // MonoBehaviour methods
    //////////////////////////////////////////////////////////////////////////

    public const int MaxCacheLength = 262144;

    public static bool IsHardwarePaused { get { return bHardwarePaused; } }

    public bool InGameMode
    {
        get { return _InGameMode; }
        // Leaving game mode also clears InDriftGame, which runs that setter's module release.
        // _InGameMode is written first, so the drift release sees game mode already off.
        set
        {
            _InGameMode = value;
            if (!value)
            {
                InDriftGame = false;
            }
        }
    }

    public bool InDriftGame
    {
        get { return _InDriftGame; }
        set
        {
            // The drift scene's modules belong to the game state from the moment the drift scene
            // is chosen until another scene is; leaving it releases them.
            if (value != _InDriftGame)
            {
                // Only a real change calls InitModule or DeInitModule, so setting the same value
                // twice does not init or release the modules twice.
                if (value) GamePub.GetInstance().InitModule(ModuleStateType.ModuleStateGame);
                else GamePub.GetInstance().DeInitModule(ModuleStateType.ModuleStateGame);
            }
            _InDriftGame = value;
        }
    }

    public static Camera UICamera
    {
        get
        {
            // The lookup runs only while the reference is dead. If no object has the "UICamera"
            // tag, the getter returns null and looks again on the next call.
            if (!_UICameraRef.IsValid)
            {
                GameObject cameraObj = GameObject.FindGameObjectWithTag("UICamera");
                if (cameraObj != null)
                {
                    _UICameraRef.Target = cameraObj.camera;
                }
            }
            return _UICameraRef.Target;
        }
        set { _UICameraRef.Target = value; }
    }

    /// <summary>
    /// Unity runs this on every copy, so the statements before the singleton check also run on a
    /// duplicate that is about to destroy itself.
    /// </summary>
    void Awake()
    {
        ForceEnterTutorial = false;
        // dataCache is static and shared by all copies, so it is allocated only once, at
        // MaxCacheLength (262144) bytes. HandleNtfSegment reassembles segmented server messages
        // into it.
        if (dataCache == null)
        {
            dataCache = new byte[MaxCacheLength];
        }
        CryptoBase.crackHandler = CrackHandler;
        svrMgr = WorldSvrManager.Instance;
        // The shift turns a layer index into a one-bit mask; for example, layer 8 gives 1 << 8 =
        // 256.
        ssVehicle.Layer = 1 << LayerMask.NameToLayer("Car");//射线检测用到的碰撞层遮罩

		if (ssUtil.IsLowMemDeivce ()) {
			bShowLowMemoryWarning = true ;
		}

        // A second copy destroys its own object. The first copy survives scene loads and does all
        // the setup below.
        if (SingletonInstance)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            SingletonInstance = this;


            // Adding WGPlatform as a component on the same object gives it the same lifetime as
            // this persistent object.
            mPlatform = gameObject.AddComponent<WGPlatform>();
            
            TssSdk.TssSdkInit(2010);
            

            m_PlayerInfo.Reset();
            m_PlayerProfile.LoadData();

            GemsDataManager.Instance.LoadData();

            AudioMgr = ssAudioManager.Instance;
            GameObject prefab = Resources.Load("GFX/ssGFXQuality") as GameObject;
            // The component is taken straight from the loaded prefab asset and initialized; the
            // prefab itself is not instantiated.
            _GfxQuality = prefab.GetComponent<ssGFXQuality>();
            _GfxQuality.Initialize();
            
            // In an unchecked context the cast keeps the low 32 bits of the tick count, so the
            // seed changes with every launch.
            UnityEngine.Random.seed = (int)DateTime.Now.Ticks;

			ssUtil.SetTargetFPS(ssGame.NormalFrameCount);
            
            prefab = Resources.Load("UI/Normal/ViewBroadcast") as GameObject;
            if (prefab != null)
            {
                DontDestroyOnLoad(GameObject.Instantiate(prefab));
            }
            // Camera ID 2 is used when no choice has been stored yet.
            MainCameraID = PlayerPrefs.GetInt("MainCameraID", 2);
            // HelpFinished is missing only before the first CreateHelpStatus call, so the defaults
            // are written once and never overwrite later player choices.
            if (!PlayerPrefs.HasKey("HelpFinished"))
            {
                CreateHelpStatus();
            }

            // Handlers are registered only on the surviving instance, so instance handlers here
            // stay bound to the persistent object.
            RegisterGlobalNotifies();
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Holds the Time.time of the last key press. It starts at 0, so the idle switch can fire once
    /// the idle time has passed after startup.
    /// </summary>
    float lastKeyTime = 0;

    /// <summary>
    /// Ticks services first, then handles Escape, and only then checks the pause flag. Network,
    /// resource, coroutine and audio updates therefore keep running while paused, but timed
    /// counters and the scene loader stop.
    /// </summary>
    void Update()
    {
        if (ssPlayerProfile.Instance != null)
        {
            ssPlayerProfile.Instance.Update();
        }

        if (svrMgr != null)
        {
            svrMgr.Update();
        }


        // Any held key restores the normal frame rate and restarts the idle timer.
        if (Input.anyKey)
        {
            lastKeyTime = Time.time;
            ssUtil.SetTargetFPS(ssGame.NormalFrameCount);
        }

        // The idle switch runs only for a logged-in player (ID not 0). Example outside a race:
        // target rate 60, last key at t=5; at t=15.1 more than 10 seconds have passed, so the rate
        // drops to NonGameIdleFrameCount.
        if (!bHardwarePaused && ssPlayerInfo.ID != 0)
        {
            float IdleStateTime = UISwitch2IdleStateTime;
            if (InGameMode)
            {
                IdleStateTime = InGameSwitch2IdleStateTime;
            }
            if ((Time.time - lastKeyTime > IdleStateTime) && (Application.targetFrameRate > ssGame.NormalFrameCount))
            {
                if (InGameMode)
                {
                    ssUtil.SetTargetFPS(ssGame.InGameIdleFrameCount);
                }
                else
                {
                    ssUtil.SetTargetFPS(ssGame.NonGameIdleFrameCount);
                }
            }
        }

        ResourceManager.Instance.Update();
        CoroutineManager.Update(Time.realtimeSinceStartup);

        if (AudioMgr != null)
        {
            AudioMgr.Update();
        }

        // Escape is ignored during scene loads. In each chain below, the first matching case wins.
        if (Input.GetKeyUp(KeyCode.Escape) && !ssSceneLoader.IsLoading)
        {
            // While paused, Escape only backs out of a popup or closes the in-race trophy
            // purchase; it never unpauses.
            if (Paused)
            {
                if (MenuPopUp.IsShow)
                {
                    MenuPopUp.OnBack();
                }
                else if (ViewInGame.Instance != null && NGUITools.GetActive(ViewInGame.Instance.gameObject))
                {
                    if (MenuBuyTrophyInGame.IsShowing)
                        MenuBuyTrophyInGame.Close();
                }
            }
            else if (MenuPopUp.IsShow)
            {
                MenuPopUp.OnBack();
            }
            else if (!irItemRaceManager.Instance)
			{
                // While the tutorial start menu exists and the tutorial did not start from the
                // main scene, Escape just pauses (the else branch).
                if (!MenuComponent<MenuToturialStart>.HasInstance || (ms_iTutorialFrom == 1))
                {
                    if (MenuComponent<MenuWebView>.IsEnabled)
                    {
                        MenuComponent<MenuWebView>.Instance.OnClose();
                    }
                    else if (MenuComponent<dwMenuWebView>.IsEnabled)
                    {
                        MenuComponent<dwMenuWebView>.Instance.ForceClose();
                    }
                    else if (MenuBindFBAward.IsShowing)
                    {
                        MenuBindFBAward.CloseView();
                    }
                    else if (ForumBridge.IsOpen)
                    {
                        ForumBridge.RequestStatus(OnForumStatus);
                    }
                    else if (MenuComponent<MenuLoginTotal>.IsEnabled)
                    {
                        MenuComponent<MenuLoginTotal>.Instance.OnReceiveAward();
                    }
                    else if (MenuComponent<MenuLoginAward>.IsEnabled)
                    {
                        MenuComponent<MenuLoginAward>.Instance.OnClose();
                    }
                    
                    // This chain starts with a new if, so a single Escape can both close a web
                    // view or login award above and act on one of the menus below.
                    if (UserTutorialView.currentUITutor != UserTutorialView.UITutor.NONE)
                    {
                        UserTutorialView.currentUITutor = UserTutorialView.UITutor.NONE;
                        UserTutorialView.Instance.CloseCurtain();
                    }
                    else if (MenuSelectControlModeIR.IsShow)
                    {
                        MenuSelectControlModeIR.CloseMenu();
                    }
                    else if (MenuFriendPlayLevel.IsShow)
                    {
                        MenuFriendPlayLevel.Close();
                    }
                    else if (MenuAbout.IsShow)
                    {
                        MenuAbout.Close();
                    }
                    else if (MenuAddFriendWithID.IsShow)
                    {
                        MenuAddFriendWithID.Close();
                    }
                    else if (MenuFriendRecommendation.IsShow)
                    {
                        MenuFriendRecommendation.ReleaseObject();
                    }
                    else if (irMenuGetPieces.Instance != null && NGUITools.GetActive(irMenuGetPieces.Instance.gameObject))
                    {
                        irMenuGetPieces.Instance.OnClose();
                    }
                    else if (MenuComponent<MenuFeedBack>.IsEnabled)
                    {
                        MenuComponent<MenuFeedBack>.Instance.MenuGo_OnBack();
                    }
                    else if (MenuShopGoldMod.Instance != null && MenuShopGoldMod.Instance.active)
                    {
                        MenuShopGoldMod.Instance.OnDestroy();
                    }
                    else if (FlexibleMenu<MenuInputCode>.IsShow)
                    {
                        FlexibleMenu<MenuInputCode>.ReleaseObject();
                    }
                    else if (FlexibleMenu<MenuTrainTips>.IsShow)
                    {
                        FlexibleMenu<MenuTrainTips>.ReleaseObject();
                    }
                    else if (MenuComponent<ChatPanel>.IsEnabled)
                    {
                        MenuComponent<ChatPanel>.Instance.OnClose();
                    }
                    else if (MenuComponent<MenuTopNav>.IsEnabled && MenuComponent<MenuTopNav>.Instance.m_TopBackButton.active)
                    {
                        MenuComponent<MenuTopNav>.Instance.OnGoBack();
                    }
                    else if (MenuComponent<MenuLevelTopNav>.IsEnabled)
                    {
                        MenuComponent<MenuLevelTopNav>.Instance.OnBackHome();
                    }
                    else if (MenuComponent<MenuArsenalTopNav>.IsEnabled)
                    {
                        MenuComponent<MenuArsenalTopNav>.Instance.OnBackHome();
                    }
                    else if (MenuComponent<MenuProfile>.IsEnabled)
                    {
                        MenuComponent<MenuProfile>.Instance.OnCancel();
                    }
                    else if (MenuComponent<MenuViewCar>.IsEnabled)
                    {
                        MenuComponent<MenuViewCar>.Instance.OnBackHome();
                    }
                    else if (MenuComponent<MenuShareCar>.IsEnabled)
                    {
                        MenuComponent<MenuShareCar>.Instance.OnBackHome();
                    }
                    else if (MenuComponent<MenuViewWeapon>.IsEnabled)
                    {
                        MenuComponent<MenuViewWeapon>.Instance.OnBackHome();
                    }
                    else if (MenuComponent<MenuShareWeapon>.IsEnabled)
                    {
                        MenuComponent<MenuShareWeapon>.Instance.OnBackHome();
                    }
                    else if (MenuLobbyRank.IsEnabled && MenuLobbyRank.Instance.AnimationControl != null && MenuLobbyRank.Instance.AnimationControl.currentState == SideRankAniControl.SlideState.In)
                    {
                        MenuLobbyRank.Close();
                    }
                    else if (ViewInGame.Instance != null && NGUITools.GetActive(ViewInGame.Instance.gameObject))
                    {
                        if (MenuBuyTrophyInGame.IsShowing)
                            MenuBuyTrophyInGame.Close();
                        else if (MenuComponent<MenuPause>.IsEnabled)
                            MenuComponent<MenuPause>.Instance.OnContinue();
                        else if (MenuComponent<MenuInGame>.IsEnabled)
                            MenuComponent<MenuInGame>.Instance.OnPause();
                    }
                    else if (ViewGameEnd.Instance != null && NGUITools.GetActive(ViewGameEnd.Instance.gameObject))
                    {
                        if (MenuComponent<MenuEndNormal>.HasInstance && NGUITools.GetActive(MenuComponent<MenuEndNormal>.Instance.gameObject))
                        {
                        }
                        else if (MenuComponent<irMenuEndIR>.IsEnabled)
                        {
                            MenuComponent<irMenuEndIR>.Instance.OnHome();
                        }
                    }
                    else
                    {
                        IMSingleton<IMLogin>.Instance.SetPlayingReportChannel("Lanmeza");
                        IMSingleton<IMLogin>.Instance.DeactivatePlayingReport();
                        ApplicationQuit();

                        bool inDriftingAndInTotorial = (InDriftGame && GamePub.GetInstance().GetModuleState() == ModuleStateType.ModuleStateGame
                            && GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>().InTutorial()
                            && GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>().IsPause());


                        // The bool conversion of a Unity object is false once it is destroyed, so
                        // a destroyed talk menu counts as closed.
                        if (MenuTalks.m_Menu == null || !MenuTalks.m_Menu.gameObject)
                        {
                            if (!inDriftingAndInTotorial)
                            {
                                PauseImmediatelly(true);
                            }
                        }
                    }
                }
                else
                {
                    SetPause(true);
                }
            }
        }

        if (Paused)
        {
            return;
        }

        // Guest accounts skip the heart, energy, physical point and skill point counters and never
        // trigger heartbeats.
        if (!m_IsGuest)
        {
            ssHeartData.UpdateHeartCount();
            UpdateHeartBeat();
            ssEnergyData.UpdateEnergyCount();
            dwPhysicalPointDate.UpdatePhysicalPointCount();
            dwSkillPointData.UpdateEnergyCount();
        }
        ssLevelCD.UpdateLevelCD();
        ssSceneLoader.Update();
    }

    public void ScheduleRemoveWebView(float seconds)
    {
        StartCoroutine(removeWebViewInSeconds(seconds));
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so while PauseImmediatelly holds the time scale at 0 the
    /// web view stays open until play resumes.
    /// </summary>
    private IEnumerator removeWebViewInSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        IMSingleton<IMWebViewLite>.Instance.Close();

        yield return null;
    }

    /// <summary>
    /// Passed as the callback to ForumBridge.RequestStatus. It goes back one page while the forum
    /// has history and closes it at the first page.
    /// </summary>
    void OnForumStatus()
    {
        if (ForumBridge.IsOpen)
        {
            if (ForumBridge.CanGoBack)
            {
                ForumBridge.GoBack();
            }
            else
            {
                ForumBridge.CloseForum();
            }
        }
    }

    private void ApplicationQuit()
    {
        CoroutineManager.Invoke(this, "InvokeQuit", 0.2f);
    }

    /// <summary>
    /// Applies the same talk-menu and paused-drift-tutorial exceptions as the Escape quit path.
    /// Otherwise it reopens a pause dialog when the race or drift view can show one, and unpauses
    /// directly in any other case.
    /// </summary>
    private void ApplicationQuitCancel()
    {
        bool inDriftingAndInTotorial = (InDriftGame && GamePub.GetInstance().GetModuleState() == ModuleStateType.ModuleStateGame
                            && GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>().InTutorial()
                            && GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>().IsPause());

        if ((MenuTalks.m_Menu != null && MenuTalks.m_Menu.gameObject) || inDriftingAndInTotorial)
        {
        }
        else if (ShouldPauseShowDlg() || ShouldPauseShowDlgDrift())
        {
            SetPause(true);
        }
        else
        {
            PauseImmediatelly(false);
        }
    }

    private void InvokeQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Applies a pause or resume at once, with no dialog. Unpausing is refused while help is shown
    /// and paused, so help stays frozen.
    /// </summary>
    public void PauseImmediatelly(bool bPause)
    {
        if (!bPause && HelpRoot.InHelpAndPaused)
        {
            return;
        }

		if (AwardLevelMgr.bNeedGuide && AwardLevelMgr.bGuideShow) {
			AwardLevelMgr.CloseNewGuide ();
		}

        ssUtil.SetGameTimeScale(bPause ? 0 : 1);
        // During a drift tutorial audio is left alone. This check does not need the tutorial to be
        // paused, unlike the Escape and OnApplicationPause checks.
        bool inDrifting = InDriftGame && (GamePub.GetInstance().GetModuleState() == ModuleStateType.ModuleStateGame) && GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>().InTutorial();
        if (!inDrifting)
        {
            ssAudioManager.Mute = bPause;
            ssAudioManager.Pause(bPause);
            
        }


        if (GfxQuality)
        {
            GfxQuality.OnAppPause(bPause);
        }
        // A hardware pause overrides the requested rate with 10 frames per second; otherwise the
        // rate is 18 when pausing and 30 when resuming.
        if (bHardwarePaused)
        {
            ssUtil.SetTargetFPS(ssGame.HardwarePauseFrameCount);
        }
        else
        {
            ssUtil.SetTargetFPS(bPause ? ssGame.PauseGameFrameCount : ssGame.NormalFrameCount);
        }
        // The flag is written only after time scale, audio and graphics have changed, so Paused
        // reads the old state during those calls.
        bPaused = bPause;

        GameDataStaticMgr.Pause(bPause);
    }

    /// <summary>
    /// While paused, it calls SetPause(false) when the new timeline state changes whether a race
    /// pause dialog should show. That call only unpauses directly when neither dialog branch of
    /// SetPause applies.
    /// </summary>
    public void CheckPauseState(ssGameWorld.GameTimelineState _newState)
    {
        if (Paused)
        {
            if (ShouldPauseShowDlg() != ShouldPauseShowDlg(_newState))
            {
                SetPause(false);
            }
        }
    }
    public bool ShouldPauseShowDlg()
    {
        if (GameWorld != null)
        {
            return ShouldPauseShowDlg(GameWorld.m_GameTimeLineState);
        }
        return false;
    }

    /// <summary>
    /// Returns true only when ViewInGame exists and either the state is outside the three
    /// gas-request states and GAME_REFRESHTOKEN, or the tutorial start menu allows the dialog.
    /// Example: ASK_GAS with no tutorial start menu returns false, so pausing takes the plain path.
    /// </summary>
    bool ShouldPauseShowDlg(ssGameWorld.GameTimelineState _state)
    {
        //是否游戏中弹出对话框

        if ( (_state != ssGameWorld.GameTimelineState.AFTER_ASK_GAS
            && _state != ssGameWorld.GameTimelineState.BEFORE_ASK_GAS
            && _state != ssGameWorld.GameTimelineState.ASK_GAS
            && _state != ssGameWorld.GameTimelineState.GAME_REFRESHTOKEN)
            || (
            MenuComponent<MenuToturialStart>.HasInstance && MenuComponent<MenuToturialStart>.Instance.CanShowPauseDlg())
           )
        {
            if (ViewInGame.Instance != null)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True only in a drift race whose modules hold the game state and whose view reports that it
    /// can show its pause menu.
    /// </summary>
    bool ShouldPauseShowDlgDrift()
    {
        bool ret = false;
        if ((Instance.InDriftGame && GamePub.GetInstance().GetModuleState() == ModuleStateType.ModuleStateGame )
            && GamePub.GetInstance().GetModule<IViewInGameDrift>().CanShowPauseMenu())
        {
            ret = true;
        }

        return ret;
    }
    /// <summary>
    /// Entry point for pause requests. Requests are ignored during an in-race trophy purchase, a
    /// paused help screen or a tutorial talk.
    /// </summary>
    public void SetPause(bool bPause)
    {
        if (Instance.InGameMode == true && ssGameWorld.Instance != null && ssGameWorld.Instance.BuyTrophy == true)
        {
            return;
        }
        if (HelpRoot.InHelpAndPaused || bToturialTalk)
        {
            return;
        }

		// Pausing while matching for world PVP cancels the match request and returns the garage to
		// the room state.
		if ((ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP_MATCH) && bPause && (ViewGarage.Instance != null)) {
			ssWorldPVPData.RequestReqCancelJoinMatch ();
			ViewGarage.Instance.SetUIState (ViewGarage.UIState.WORLD_PVP_ROOM);
		}

        // In the two dialog branches, a false request does nothing; only the plain branch resumes
        // directly.
        if (ShouldPauseShowDlg())
        {
            if (bPause)
            {
                if (MenuComponent<MenuInGame>.HasInstance)
                {
                    if (MenuComponent<MenuInGame>.Instance.m_CountDown != null)
                    {
                        // The countdown's coroutine is cleared before its object is destroyed, so
                        // the pause menu does not sit over a running countdown.
                        MenuComponent<MenuInGame>.Instance.m_CountDown.GetComponent<CountDown2>().ClearCoroutine();
                        Destroy(MenuComponent<MenuInGame>.Instance.m_CountDown);
                    }
                }
                ViewInGame.Instance.ShowPauseMenu(true);
                PauseImmediatelly(true);
            }
        }
        else if (ShouldPauseShowDlgDrift())
        {
            if (bPause)
            {
                IViewInGameDrift pViewInGameDrift = GamePub.GetInstance().GetModule<IViewInGameDrift>();
                pViewInGameDrift.ShowPauseMenu(true);
                PauseImmediatelly(true);
            }
        }
        else
        {
            // Only the plain branch also pauses CoroutineManager; the dialog branches freeze play
            // through time scale alone.
            CoroutineManager.SetPause(bPause);
            PauseImmediatelly(bPause);
        }
    }

    #region HeartBeat
    /// <summary>
    /// NextHeartBeatTime is a realtimeSinceStartup deadline, with -1 meaning none is scheduled.
    /// LastHeartBeatDelayTime keeps the last interval for DelayHeartBeat.
    /// </summary>
    float NextHeartBeatTime = -1f;
    float LastHeartBeatDelayTime = 0f;

    void UpdateHeartBeat()
    {
        // The deadline is cleared before sending, so each schedule fires exactly once; a
        // successful response sets the next one.
        if (NextHeartBeatTime > 0 && Time.realtimeSinceStartup > NextHeartBeatTime)
        {
            NextHeartBeatTime = -1f;
            RequestHeartBeat();
        }
    }

    /// <summary>
    /// The delay defaults to 60 seconds and counts real time, so time scale does not affect it.
    /// Checks stop while paused or for guests, because Update skips UpdateHeartBeat then.
    /// </summary>
    public void InvokeHeartBeat(float delayTime = 60f)
    {
        ssLogger.Log("InvokeHeartBeat");
        NextHeartBeatTime = Time.realtimeSinceStartup + delayTime;
        LastHeartBeatDelayTime = delayTime;
    }

    public void CancelInvokeHeartBeat()
    {
        ssLogger.Log("CancelInvokeHeartBeat");
        NextHeartBeatTime = -1f;
    }

    /// <summary>
    /// Pushes a pending heartbeat back by the last interval and does nothing if none is pending.
    /// Example: interval 60, called at t=100, next send at t=160.
    /// </summary>
    public void DelayHeartBeat()
    {
        if (NextHeartBeatTime > 0f)
        {
            NextHeartBeatTime = Time.realtimeSinceStartup + LastHeartBeatDelayTime;
        }
    }

    void RequestHeartBeat()
    {
        ssLogger.Log("RequestHeartBeat");
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQHELLO);
        // Example: RTT 200 and NetDelay 80 give 200 * 0.875 + 80 / 8 = 175 + 10 = 185. The cast to
        // uint drops any fraction.
        msg.stMsgPara.stReqHelloPara.dwClientTime = (uint)(ssGame.RTT * 0.875f + ssGame.NetDelay / 8.0f);
        Network.Instance.SendCSMsg(ref msg, ResponseHeartBeat);
    }

    void ResponseHeartBeat(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("ResponseHeartBeat");
        if (result == CSMsgResult.NoError)
        {
            // The server's wNextHelloInterval sets the next delay. On failure the default error
            // handler runs and no new heartbeat is scheduled.
            InvokeHeartBeat(msg.stMsgPara.stResHelloPara.wNextHelloInterval);
        }
        else
        {
            Network.Instance.DefaultErrorHandler(false);
        }
    }
    #endregion

    /// <summary>
    /// Reports foreground or background to TssSdk and turns playing reporting off when
    /// backgrounded. On return it turns reporting back on only if still logged in.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        TssSdk.TssSdkSetGameStatus(pause ? TssSdk.EGAMESTATUS.EGAMES_BACKGROUND : TssSdk.EGAMESTATUS.EGAMES_FRONTEND);
        IMSingleton<IMLogin>.Instance.SetPlayingReportChannel("Lanmeza");
        if (pause)
        {
            IMSingleton<IMLogin>.Instance.DeactivatePlayingReport();
        }
        else
        {
            if (IMSingleton<IMLogin>.Instance.IsLogin())
            {
                IMSingleton<IMLogin>.Instance.ActivatePlayingReport();
            }
        }
        // The game is not paused while a talk menu, a popup or a tutorial talk is up, nor while a
        // drift tutorial is already paused.
        if (MenuTalks.m_Menu != null && MenuTalks.m_Menu.gameObject || MenuPopUp.IsShow || bToturialTalk)
        {
        }
        else
        {
            bool inDriftingAndInTotorial = (InDriftGame && GamePub.GetInstance().GetModuleState() == ModuleStateType.ModuleStateGame
                            && GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>().InTutorial()
                            && GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>().IsPause());
            if (!inDriftingAndInTotorial)
            {
                SetPause(pause);
            }
        }

        if (!pause)
        {
            // On return to the foreground, a 15-second "ProcessAuth" loading timeout is set.
            MenuLoading.SetTimeOut("ProcessAuth", 15.0f);
        }
    }

    /// <summary>
    /// Writes HelpFinished as 0 and sets each hint key to 1, except ChangeView, which starts at 0.
    /// </summary>
    public void CreateHelpStatus()
    {
        PlayerPrefs.SetInt("HelpFinished", 0);

        PlayerPrefs.SetInt("LeftButton", 1); // 方向盘
        PlayerPrefs.SetInt("RightButton", 1); // 油门刹车
        PlayerPrefs.SetInt("ChangeView", 0); // btn 切换观察者视角

        PlayerPrefs.SetInt("EST_PASS", 1);
        PlayerPrefs.SetInt("EST_CHA", 1);
        PlayerPrefs.SetInt("EST_SIDEDESTROY", 1);
        PlayerPrefs.SetInt("EST_GETCOIN", 1); //物资

        PlayerPrefs.SetInt("EBT_DRIFT", 1);
        PlayerPrefs.SetInt("EBT_SPECIAL_MINIBOOST", 1);
        PlayerPrefs.SetInt("NoJump", 1);
        PlayerPrefs.SetInt("EBT_BIGBOOST", 1);
        PlayerPrefs.SetInt("EBT_ANTICOLLISION", 1);
        PlayerPrefs.SetInt("EBT_MAGNITUDE", 1);
        PlayerPrefs.SetInt("EBT_GHOST", 1);

        PlayerPrefs.SetInt("EBT_LAND_MINIBOOST", 1);

        PlayerPrefs.SetInt("EST_TOPDESTROY", 1);
        PlayerPrefs.SetInt("GetMissile", 1);

        PlayerPrefs.SetInt("EST_GASSTATION", 1);
        PlayerPrefs.SetInt("EAT_CAPTURE", 1);

        PlayerPrefs.SetInt("GameEnd", 1);
    }

    /// <summary>
    /// Network traffic statistics are gathered on each scene load.
    /// </summary>
    void OnLevelWasLoaded()
    {
        Network.Instance.TrafficStatistic();
    }

    /// <summary>
    /// Maps each server notification ID to its handler. Several handlers are static members of data
    /// classes; the instance handlers rely on this object never being destroyed.
    /// </summary>
    void RegisterGlobalNotifies()
    {
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYREFRESHTOKEN, HandleNtfRefreshToken);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYSVRKICKOFF, HandleNtfServerKickOff);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYACHIEVEMENTUPDATED, HandleNtfAchievementUpdated);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYLEVELUP, HandleNtfLevelUp);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYTASKUPDATED, HandleNtfTaskUpdated);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYTRAINTASKUPDATED, HandleNtfTrainTaskUpdated);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYSYSTEMBROADCAST, HandleNtfSystemBroadcast);

        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYMAILUPDATED, HandleNtfMailUpdated);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYMSGSEGMENT, HandleNtfSegment);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYMSGUNPACKFAILED, HandleNtfSvrUnpackMsgFailed);

		Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYUPDATETROPHY,HandleNtfUpdateTrophy);
		Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYITEMOVERDUEPARA,HandleNtyItemOverduePara);
		Network.Instance.RegisterServerNotification (CSMSGIDS.CSMSGID_NTYTRIGGERGETFIREINFO, HandleNtyTriggerGetFireInfo);
		Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYREADMATCH, ssWorldPVPData.HandleNtyPVPMatchReady);
		Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYMATCHINGTIMEOUT, ssWorldPVPData.HandleNtyPVPMatchingTimeout);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYUPDATEGEMSDATA, HandleNtfUpdateGemsData);

		Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYMULREADMATCH, irPVPMatchData.HandleNtyMulMatchingReady);
		Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYMULMATCHINGTIMEOUT, irPVPMatchData.HandleNtyMulMatchingTimeout);

        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYUPDATESWEEPTICKET, ssBaseLevelData.HandleNtyUpdateSweepTicketMsg);		//扫荡

        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTFGUILDMSG, ssMotorcadeData.HandleNtyGuildMsg);
        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYCARPARTBUYNUM, ssTCarInfo.HandleNtyTCarPartBuyNumUpdated);
		Network.Instance.RegisterServerNotification (CSMSGIDS.CSMSGID_NTYCARTEAMGRADE, dwCarTeamGradeData.HandleNtyCarTeamGrade);

        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYTRIGGERGETDRIFTCARINFO, dwPlayerDriftCarMgr.HandleNtyTriggerGetDriftCarInfo);

        Network.Instance.RegisterServerNotification(CSMSGIDS.CSMSGID_NTYCHATMSG, ssChatData.Instance.HandleChatMsgNTF);
    }

	/// <summary>
	/// Item race notifications use a separate registration call. Awake does not call this method,
	/// so item race notifications have no handlers until something calls it.
	/// </summary>
	public void RegisterItemRaceNotifies()
	{
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULLOGINREADY, irItemRaceInfo.NotifyMulLoginReady);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULPLEASESTARTGAME, irItemRaceInfo.NotifyMulStartGame);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYENDMULTIPLEGAME, irItemRaceInfo.NotifyEndMultipleGame);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYTRANSFERPACKAGE, irItemRaceInfo.NotifyTransferPackage);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULRACEROVER, irItemRaceInfo.NotifyMulRacerOver);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULALLRACERLEAVEROOM, irItemRaceInfo.NotifyMulAllRacerLeaveRoom);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULUSEPROP, irItemRaceInfo.NotifyMulUseProp);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULOTHERPROPEFFECT, irItemRaceInfo.NotifyMulOtherPropEffect);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULOTHERPICKPROP, irItemRaceInfo.NotifyMulOtherPickProp);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULUSEPLAYERSKILL, irItemRaceInfo.NotifyMulUsePlayerSkill);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULOTHERPLAYERSKILLEFFECT, irItemRaceInfo.NotifyMulOtherPlayerSkillEffect);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYOTHERRACERSTARTRATE, irItemRaceInfo.NotifyMulOtherRacerStartRate);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULCHEATKICK, irItemRaceInfo.NotifyMulCheatKick);
		Network.irRegisterServerNotification (CSMSGIDS.CSMSGID_NTYMULPLAYERLOSECONNECTED, irItemRaceInfo.NotifyMulPlayerLoseConnected);

    }

    /// <summary>
    /// The payload is not read; a successful notice triggers a fresh trophy request.
    /// </summary>
    void HandleNtfUpdateTrophy(CSMsgResult result, CSMsg msg)
	{
		if (result == CSMsgResult.NoError) {
			ssPlayerInfo.RequestGetTrophy();
		}
	}

    /// <summary>
    /// Like the trophy notice, a successful gems notice only triggers a fresh gems data request.
    /// </summary>
    void HandleNtfUpdateGemsData(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.NoError)
        {
            GemsDataManager.Instance.GemsDataRequest();
        }
    }

	/// <summary>
	/// ntfMsgSegmentPara holds the last accepted segment of the sequence being rebuilt, and offset
	/// counts the bytes already written into dataCache.
	/// </summary>
	Protocol.CSNtyMsgSegmentPara ntfMsgSegmentPara = null;
	public static byte[] dataCache;
	int offset = 0;
	/// <summary>
	/// Joins segmented server messages in dataCache and unpacks the whole message once the last
	/// segment arrives. The rebuilt message goes through Network.ProcessMsg as if it had arrived
	/// whole, with a null endpoint.
	/// </summary>
	void HandleNtfSegment(CSMsgResult result, CSMsg msg)
	{
		if(result == CSMsgResult.NoError)
		{
			Protocol.CSNtyMsgSegmentPara segmentPara = msg.stMsgPara.stNtyMsgSegmentPara;

			if(ntfMsgSegmentPara != null)
			{
				// A segment from a different sequence drops the partial message and starts again
				// at offset 0.
				if (segmentPara.dwSequenceID != ntfMsgSegmentPara.dwSequenceID)
				{
					ntfMsgSegmentPara = null;
					offset = 0;
					
					ssLogger.LogWarning("Something wrong!!!");
				}
			}

			long dataLen = segmentPara.dwDataLen;
			// The segment is dropped and the partial message discarded when data is missing or the
			// length is impossible. Example: offset 200000 plus a 70000-byte segment gives 270000,
			// above the 262144-byte cache.
			if (segmentPara.szData == null || dataLen < 0 || dataLen > segmentPara.szData.Length || offset + dataLen > dataCache.Length)
			{
				ntfMsgSegmentPara = null;
				offset = 0;

				ssLogger.LogWarning("Segment Msg Length Invalid!!!");
				return;
			}

			Buffer.BlockCopy(segmentPara.szData, 0, dataCache, offset, (int)segmentPara.dwDataLen);

			ntfMsgSegmentPara = segmentPara;

			if(ntfMsgSegmentPara != null)
			{
				offset += (int)segmentPara.dwDataLen;
			}

			// bCurIdx is zero-based, so with bTotalNum 3 the segment with index 2 completes the
			// message.
			if (ntfMsgSegmentPara.bCurIdx + 1 == ntfMsgSegmentPara.bTotalNum)
			{
				uint bufferLen = (uint)offset;

				ntfMsgSegmentPara = null;

				CSMsg newMsg = new CSMsg();
				TdrReadBuf readBuf = new TdrReadBuf(ref dataCache, (int)bufferLen);
				// Only the first offset bytes of the cache are passed in, so bytes left over from
				// an earlier, longer message are not read.
				TdrError.ErrorType iRet = newMsg.unpack(ref readBuf, 0);

				if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
				{
					System.Net.IPEndPoint remoteIPEndPoint = null;
					Network.Instance.ProcessMsg(newMsg, ref remoteIPEndPoint);
				}
				else
				{
					ssLogger.LogWarning("Unpack Segment Msg Failed!!!");
				}
				// offset is reset whether unpacking succeeded or not, so the next sequence starts
				// at the beginning of the cache.
				offset = 0;
			}

		}
	}

    /// <summary>
    /// Token refresh notices are ignored while InGameMode is set.
    /// </summary>
    void HandleNtfRefreshToken(CSMsgResult result, CSMsg msg)
    {
		if(!Instance.InGameMode){
        	LoginInfo.Instance.RefreshToken(msg.stMsgPara.stNtyRefreshTokenPara);
		}
    }

    /// <summary>
    /// Any loading menu is removed first. Reason 5023 kicks with no popup, 5031 uses the localized
    /// "ServerKickOff" text, and other reasons build the tip from the reason info. No case resets
    /// to the main menu automatically.
    /// </summary>
    void HandleNtfServerKickOff(CSMsgResult result, CSMsg msg)
    {
		MenuLoading.ForceDeleteObject ();
        switch (msg.stMsgPara.stNtySvrKickOffPara.stReasonInfo.wID)
        {
            case 5023:
                KickOff(string.Empty, false);
                break;
            case 5031:
                KickOff(Localization.instance.Get("ServerKickOff"), false);
                break;
            default:
                KickOff(ssUtil.GetTipsString(msg.stMsgPara.stNtySvrKickOffPara.stReasonInfo), false);
                break;
        }
    }



    /// <summary>
    /// With a non-empty tip, a popup is shown whose button sends "ResetToMainMenu" to this object,
    /// and the game is paused. With an empty tip there is no popup and no pause. Coroutines and
    /// every existing network instance are then reset.
    /// </summary>
    public void KickOff(string _popupTips,bool _autoResetToMainMenu)
    {
        if (!string.IsNullOrEmpty(_popupTips))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, this.gameObject, "ResetToMainMenu", string.Empty, _popupTips);
            Instance.SetPause(true);
        }


        CoroutineManager.Clear();
        Network.Instance.Reset();
        if (Network.HasInstanceTCP())
        {
            Network.GetInstanceTCP().Reset();
        }
        if (Network.HasInstanceUDP())
        {
            Network.GetInstanceUDP().Reset();
        }
         if(_autoResetToMainMenu)
            ResetToMainMenu();


    }

    void HandleNtfAchievementUpdated(CSMsgResult result, CSMsg msg)
    {

    }

    /// <summary>
    /// Only the experience value is copied from the notice.
    /// </summary>
    void HandleNtfLevelUp(CSMsgResult result, CSMsg msg)
    {
        ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullExp = msg.stMsgPara.stNtyLevelUpPara.ullCurExp;
    }

    /// <summary>
    /// A fresh task list is requested whatever the result code.
    /// </summary>
    void HandleNtfTaskUpdated(CSMsgResult result, CSMsg msg)
    {
        ssTaskData.RequestGetTaskList();
    }

    void HandleNtfTrainTaskUpdated(CSMsgResult result, CSMsg msg)
    {
		ssTrainTaskData.RequestGetTrainTaskList(false);
    }

    /// <summary>
    /// Broadcast type 1 goes to the open MenuLottery and type 2 to the open dwMenuLottery. Anything
    /// not taken by a lottery goes to ViewBroadcast, except that nothing goes there while
    /// dwMenuLottery is open. Example: type 1 with dwMenuLottery open and MenuLottery closed is
    /// shown nowhere.
    /// </summary>
    void HandleNtfSystemBroadcast(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.NoError)
        {
            SystemBroadcast broadcastMsg = msg.stMsgPara.stNtySystemBroadcastPara.stSystemBroadcast;

            if (ViewBroadcast.Instance != null && broadcastMsg != null)
            {
                bool sendMsgSuccess = true;
                bool dwLotteryActive = MenuComponent<dwMenuLottery>.HasInstance && MenuComponent<dwMenuLottery>.Instance.gameObject.active;
                if (broadcastMsg.bBroadCastType == 1)
                {
                    if (MenuComponent<MenuLottery>.HasInstance && MenuComponent<MenuLottery>.Instance.gameObject.active)
                    {
                        MenuComponent<MenuLottery>.Instance.PushBroadcastMsg((int)broadcastMsg.bLoopNum, StringUtility.UTF8BytesToString(ref broadcastMsg.szContent));
                        sendMsgSuccess = false;
                    }
                }
                else if (broadcastMsg.bBroadCastType == 2)
                {
                    if (dwLotteryActive)
                    {
                        MenuComponent<dwMenuLottery>.Instance.PushBroadcastMsg((int)broadcastMsg.bLoopNum, StringUtility.UTF8BytesToString(ref broadcastMsg.szContent));
                        sendMsgSuccess = false;
                    }
                }

                if (sendMsgSuccess && !dwLotteryActive)
                {
                    ViewBroadcast.Instance.SetMessage((int)broadcastMsg.bLoopNum, StringUtility.UTF8BytesToString(ref broadcastMsg.szContent));
                }
            }
        }
    }

    /// <summary>
    /// Mail of the type named in the notice is requested again.
    /// </summary>
    void HandleNtfMailUpdated(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.NoError)
        {
            ssMailData.RequestGetMail((ENMMAILTYPE)msg.stMsgPara.stNtyMailUpdatedPara.bMailType);
        }
    }

    /// <summary>
    /// Awake sets this on low-memory devices. OnLowMemory shows the warning once and then clears
    /// it.
    /// </summary>
    bool bShowLowMemoryWarning = false;

    /// <summary>
    /// Handles the server's failure to unpack a client message. The game is reset to the main menu
    /// and the network reset, and the Android download address is stored for UpdateGameVersion.
    /// </summary>
    void HandleNtfSvrUnpackMsgFailed(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.NoError)
        {
            CSNtyMsgUnpackFailedPara ntfSvrUnpackMsgFailedPara = msg.stMsgPara.stNtyMsgUnpackFailedPara;

            Instance.ResetToMainMenu();
            Network.Instance.Reset();

            string splashMsgInfo = ssUtil.GetTipsString(ntfSvrUnpackMsgFailedPara.stResultInfo);
			DataVersion serverVerInfo = ntfSvrUnpackMsgFailedPara.stClientVersion_Android;
			
			string url = StringUtility.UTF8BytesToString(ref ntfSvrUnpackMsgFailedPara.szDownloadURL_Android);
			AppUpgradeUrlAdress = url;

            // If major or minor differs from the server's Android version, the required version is
            // appended to the tip. Otherwise the text is replaced with "ClientNotValidInfo".
            if (ssPlayerProfile.Instance.Ver.ToVer0() != serverVerInfo.dwMajor || ssPlayerProfile.Instance.Ver.ToVer1() != serverVerInfo.dwMinor)
            {
                splashMsgInfo += String.Format(Localization.instance.Get("WithVersion"),
                    ssPlayerProfile.Version.Create(serverVerInfo.dwMajor, serverVerInfo.dwMinor));
            }
            else
            {
                splashMsgInfo = Localization.instance.Get("ClientNotValidInfo");
            }
            ViewSplash.SetSplashShowMsgInfo(splashMsgInfo, 5.0f, true
                , url, Localization.instance.Get("ClickDownload"));
        }
    }

    /// <summary>
    /// Resets to the main menu, then opens the stored upgrade address if one was received.
    /// </summary>
    public void UpdateGameVersion()
    {
        ResetToMainMenu();

        if (!String.IsNullOrEmpty(AppUpgradeUrlAdress))
        {
            // Go to the host application store to upgrade.
            Application.OpenURL(AppUpgradeUrlAdress);
        }
    }

    /// <summary>
    /// Replays an item-overdue notice held back until the garage existed. Once loading finishes
    /// inside a drift race, it also creates any drift modules that are missing.
    /// </summary>
    public void OnLoadingComplete()
    {
        if ((Garage.Instance != null) && (cachedNtfItemOverdue != null))
        {
            HandleNtyItemOverduePara(CSMsgResult.NoError, cachedNtfItemOverdue);
            cachedNtfItemOverdue = null;
        }
        if (InDriftGame)
        {
            DriftGameModules.CreateMissing();
        }
    }

    /// <summary>
    /// Holds only the latest notice that arrived while no garage existed; a later one replaces it.
    /// </summary>
    CSMsg cachedNtfItemOverdue = null;

    /// <summary>
    /// Builds one popup listing the expired items and removes each item the player still owns from
    /// the item list. Example with two items A and B: "FollowingItemOutData" + A + "SplitSign" + B
    /// + "EndSign".
    /// </summary>
    void HandleNtyItemOverduePara(CSMsgResult result, CSMsg msg)
	{
		if (result == CSMsgResult.NoError) {
            if (Garage.Instance != null)
            {
				CSNtyItemOverduePara notifyItemOverduePara = msg.stMsgPara.stNtyItemOverduePara;

				if (notifyItemOverduePara != null) {
					string itemOverDueData = string.Empty;
					Localization instance = Localization.instance;
					bool isNeedReloadGarage = false;
					for (int iLoop = 0; iLoop < notifyItemOverduePara.wItemNum; iLoop++) {
						string itemName = string.Empty;
						UInt32 itemCount = 0;
						if (ssItemData.HasThisItem (notifyItemOverduePara.ItemID [iLoop], ref itemName, ref itemCount)) {
							ssItemData.m_ItemList.Remove (notifyItemOverduePara.ItemID [iLoop]);
							isNeedReloadGarage = true;
						}

						if (iLoop != 0) {
							itemOverDueData = itemOverDueData + instance.Get ("SplitSign");
						} else {
							itemOverDueData = itemOverDueData + instance.Get ("FollowingItemOutData");
						}

						itemOverDueData = itemOverDueData + itemName;
					}

					if (notifyItemOverduePara.wItemNum > 0) {
						itemOverDueData = itemOverDueData + instance.Get ("EndSign");
						MenuPopUp.Create (MenuPopUp.eStyle.Done, itemOverDueData);

						// The garage and shop views are refreshed only when an item was actually
						// removed.
						if (isNeedReloadGarage) {
							if (Garage.Instance) {
								Garage.Instance.Refresh ();
							}

							MenuComponent<MenuGarage>.Refresh ();
							MenuComponent<MenuBuyVIPMod>.Refresh ();
							MenuComponent<MenuShop>.Refresh ();
						}
					}
				}
			} else {
				cachedNtfItemOverdue = msg;
			}
		}
	}

	/// <summary>
	/// Fire info is requested only while no race world exists.
	/// </summary>
	void HandleNtyTriggerGetFireInfo(CSMsgResult result, CSMsg msg)
	{
		if (result == CSMsgResult.NoError) {
			if (ssGameWorld.Instance == null) {
				ssFireSeedData.ReqGetFireInfo (false, false);
			}
		}
	}
		
    /// <summary>
    /// Unpauses before logging out. SetPause may return early in its trophy, help or talk cases,
    /// but the logout still runs.
    /// </summary>
    public void ResetToMainMenu()
    {
        SetPause(false);
        ssPlayerInfo.Instance.Logout();
    }

	//静默登录
	public void RefreshTokenEx(bool bForceLogout)
	{
		LoginInfo.Instance.RefreshToken (bForceLogout);
	}

	
    /// <summary>
    /// Same as RefreshTokenEx with the force-logout flag off.
    /// </summary>
    public void RefreshToken()
    {
        LoginInfo.Instance.RefreshToken(false);
    }

    void RaiseDummyCrash()
    {
        GameObject dummyCrash = null;
        dummyCrash.AddComponent<RedPoint>();
    }

    /// <summary>
    /// Unused assets are unloaded outside races, and also inside races on low-memory devices. The
    /// warning pauses a running race unless the tutorial start menu exists and began from the main
    /// scene.
    /// </summary>
    void OnLowMemory()
    {
        if (!InGameMode || ssUtil.IsLowMemDeivce())
        {
            Resources.UnloadUnusedAssets();
        }
        if (bShowLowMemoryWarning)
        {
			if(MenuComponent<MenuInGame>.HasInstance){
				if(!MenuComponent<MenuToturialStart>.HasInstance || (ms_iTutorialFrom != 1)){
					MenuComponent<MenuInGame>.Instance.OnPause();
				}
			}
			ssUtil.ShowAlertDialog(Localization.instance.Get("AlertDialogTitle"), Localization.instance.Get("LowMemoryAlertMessage"), Localization.instance.Get("AlertDialogCancelButtonTitle"));
            bShowLowMemoryWarning = false;
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Runs for any copy whose object is destroyed, including a duplicate removed in Awake.
    /// </summary>
    void OnDestroy()
    {
        CollisionEngine.Free();
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (type != LogType.Log && type != LogType.Warning && logString.Contains("A script behaviour has a different serialization layout when loading") == false)
        {
        }
    }

	/// <summary>
	/// The file name joins month, day, hour, minute and second with underscores and no zero
	/// padding. The folder is created under LocalStoragePath if it does not exist.
	/// </summary>
	private void CrashScreenShoot()//截图日志
	{
		string fileName = System.DateTime.Now.Month+"_"+ System.DateTime.Now.Day+"_"
			+System.DateTime.Now.Hour + "_" + System.DateTime.Now.Minute+"_"+System.DateTime.Now.Second;
		string crashScreenShootPath = Utility.LocalStoragePath + "/CrashScreenShoot/";//保存日志的路径
		if (!Directory.Exists(crashScreenShootPath)) {
			Directory.CreateDirectory (crashScreenShootPath);
		}
		ScreenCapture.Instance.StartScreenShoot (null, crashScreenShootPath+"CSS_"+ fileName +".jpg", new Rect (0, 0, Screen.width, Screen.height));
	}
}
