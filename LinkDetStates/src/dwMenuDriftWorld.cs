/*
 * Runs the drift world hub screen. It maps hub buttons to buildings in the Guild scene and to
 * actions that switch ViewGarage states, and it refreshes the lottery and mail red points every
 * frame. It also drives the first-visit tutorial chain: TriggerTutorial tries the comic, then the
 * entry highlight, the in-game talk, the first-car talk, and the task or level-entry tutorials.
 * dwTutoMgr.InToturial is the shared flag that lets only one comic or talk start at a time, and
 * Guild.enableMove is switched off while one plays. Each finish callback clears the flag again and
 * may start the next step. HasTutorial asks the same questions, passing true where TriggerTutorial
 * passes false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;

public class dwMenuDriftWorld : MenuComponent<dwMenuDriftWorld>
{
    public static bool bTutoring = false;
    public GameObject[] m_Buttons;
    public GameObject lotteryLogicRedPoint;
    public GameObject MailRedPoint;
    List<GameObject> m_Temp = new List<GameObject>();

    public delegate void ButtonCallback();
    /// <summary>
    /// Ties a hub button's object name to the path of its building under Base_layer/UISelectTheHall
    /// and to the action a click runs.
    /// </summary>
    public class ButtonInfo
    {
        public string m_ButtonName;
        public string m_BuildingPath;
        public ButtonCallback m_ButtonCallback;
        public ButtonInfo(string buttonName, string buildingPath, ButtonCallback buttonCallback)
        {
            m_ButtonName = buttonName;
            m_BuildingPath = buildingPath;
            m_ButtonCallback = buttonCallback;
        }
    }
    Dictionary<string, ButtonInfo> ButtonInfos = new Dictionary<string, ButtonInfo>();

    /// <summary>
    /// Keys are the button GameObject names that OnButtonMouseEvent looks up. Dictionary.Add throws
    /// on a repeated key, so each name may appear only once.
    /// </summary>
    void Awake()
    {
        ButtonInfos.Add("ButtonCoinCopy", new ButtonInfo("ButtonCoinCopy",
             "SelectTheHall_Door",
             new ButtonCallback(OnCoinCopy)));

        ButtonInfos.Add("ButtonLClassicalWorld", new ButtonInfo("ButtonLClassicalWorld",
            "SelectTheHall_Gas",
            new ButtonCallback(OnClassicalWorld)));

        ButtonInfos.Add("ButtonLottery", new ButtonInfo("ButtonLottery",
            "SelectTheHall_Store",
            new ButtonCallback(OnLottery)));

        ButtonInfos.Add("ButtonMail", new ButtonInfo("ButtonMail",
            "SelectTheHall_Post",
            new ButtonCallback(OnMail)));

        ButtonInfos.Add("ButtonPartCopy", new ButtonInfo("ButtonPartCopy",
            "SelectTheHall_Truck",
            new ButtonCallback(OnPartCopy)));

        ButtonInfos.Add("ButtonRank", new ButtonInfo("ButtonRank",
            "SelectTheHall_Rank",
            new ButtonCallback(OnRank)));

        ButtonInfos.Add("ButtonShop", new ButtonInfo("ButtonShop",
            "SelectTheHall_Shop",
            new ButtonCallback(OnShop)));

        ButtonInfos.Add("ButtonStation", new ButtonInfo("ButtonStation",
            "SelectTheHall_Champion",
            new ButtonCallback(OnStation)));
    }

    /// <summary>
    /// Empties m_Temp front first, registers the main menu scene with Guild, and runs the tutorial
    /// checks. It then binds Point0, Point1, and so on to m_Buttons in array order, so each point
    /// name follows the button's position in that array.
    /// </summary>
    void OnEnable()
    {
        ssPlayerInfo.playWorld = PlayWorld.DriftWorld;

        while (m_Temp.Count > 0)
        {
            GameObject DestroyMe = m_Temp[0];
            DestroyImmediate(DestroyMe);
            m_Temp.RemoveAt(0);
        }

        if (Guild.Instance)
        {
            Guild.Instance.SetCurrentScene(Guild.SceneType.MainMenu, -1);
        }
        TriggerAllTutorials();
        if (Guild.Instance)
        {
            for (int i = 0; i < m_Buttons.Length; i++)
            {
                Guild.Instance.BindPoint("Point" + i.ToString(), m_Buttons[i].transform);
            }
        }
    }

    public override void RebuildWidget()
    {
        RefreshEntries();
    }
    //-------------------------------------------------------------------------
    // 其实这里不用这么麻烦，但是一方面考虑到以后会改需求，另一方面，有许多地方只看
    // 这里是看不到效果的，而且恰巧这个界面又是游戏的入口界面。
    //-------------------------------------------------------------------------
    void TriggerAllTutorials()
    {
        // 一定要放在TriggerTutorial之前
        RefreshEntries();
        TriggerTutorial();
    }

    /// <summary>
    /// 新手引导策略
    /// 1、四幅漫画，没有记录的一定没有触发过教学
    /// 2、返场的对话
    /// 3、恭贺获取第一辆车
    /// </summary>
    public void TriggerTutorial()
    {
        dwTutorialMgr tutorialMgr = ViewGarage.Instance.dwTutoMgr;
        if (tutorialMgr != null)
        {
            // The comic plays when its PlayerPrefs key has never been written or
            // bNeedDriftWorldTutorial is set, unless a tutorial is already running. Starting it
            // ends this call, so the talks and later tutorials wait; Play4Pictures starts the
            // in-game talk itself when the comic is done.
            if (!PlayerPrefs.HasKey(comicKey) || ssGame.bNeedDriftWorldTutorial)
            {
                if (!tutorialMgr.InToturial)
                {
                    if(Guild.Instance){
                        Guild.Instance.enableMove = false;
                    }
                    tutorialMgr.InToturial = true;
                    Trigger4Picture();
                    return;
                }
            }
            // 地图入口的教学高亮
            tutorialMgr.TriggerTutorial(ViewGarage.UIState.DRIFTWORLD_HOME, false);
            // 返场的对话
            TriggerInGameTutorial();
            // 恭贺第一辆车的对话
            TriggerGetFirstCarTutorial();
            // 获得车之后，任务教学
            if (ssPlayerInfo.Instance.GetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldGetFirstCar))
            {
                // The task tutorial is tried only once the first car is owned, and the level-entry
                // tutorial only once the task tutorial flag is set. A successful try ends the
                // call, so at most one of them starts.
                if (tutorialMgr.TryTriggerTutorial(ssPlayerInfo.OptionFlagType.DriftWorldTaskTutorial, ViewGarage.UIState.DRIFTWORLD_HOME, false))
                {
                    return;
                }
            }

            if (ssPlayerInfo.Instance.GetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldTaskTutorial))
            {
                if (tutorialMgr.TryTriggerTutorial(ssPlayerInfo.OptionFlagType.DriftWorldLevelEntry, ViewGarage.UIState.DRIFTWORLD_HOME, false))
                {
                    return;
                }
            }
        }
    }

    private bool Has4PictureTurorial()
    {
        if (!PlayerPrefs.HasKey(comicKey) || ssGame.bNeedDriftWorldTutorial)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports true as soon as any check applies, including whenever a tutorial is already running.
    /// It differs from TriggerTutorial in two places: the task tutorial is gated on
    /// DriftWorldStartTutorial rather than DriftWorldGetFirstCar, and lacking the first car is
    /// enough on its own to answer true.
    /// </summary>
    public bool HasTutorial()
    {
        dwTutorialMgr tutorialMgr = ViewGarage.Instance.dwTutoMgr;
        if (tutorialMgr != null)
        {
            // 进行4副漫画的时候，不需要教学的bool提示
            if (tutorialMgr.InToturial)
            {
                return true;
            }
            // 4副漫画的bool提示
            if (Has4PictureTurorial())
            {
                return true;
            }
            if (tutorialMgr.TriggerTutorial(ViewGarage.UIState.DRIFTWORLD_HOME, true))
            {
                return true;
            }
            if (HasInGameTutorial())
            {
                return true;
            }
            if (HasGetFirstCarTutorial())
            {
                return true;
            }
            // 任务教学的bool提示
            if (ssPlayerInfo.Instance.GetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldStartTutorial))
            {
                if (tutorialMgr.TryTriggerTutorial
                    (ssPlayerInfo.OptionFlagType.DriftWorldTaskTutorial,
                    ViewGarage.UIState.DRIFTWORLD_HOME, true)
                    )
                {
                    return true;
                }
            }

            if (ssPlayerInfo.Instance.GetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldGetFirstCar) == false)
            {
                return true;
            }

            if (ssPlayerInfo.Instance.GetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldTaskTutorial))
            {
                if (tutorialMgr.TryTriggerTutorial
                    (ssPlayerInfo.OptionFlagType.DriftWorldLevelEntry,
                    ViewGarage.UIState.DRIFTWORLD_HOME, true)
                    )
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void RefreshEntries()
    {
        if (ViewGarage.Instance != null)
        {
            dwTutorialMgr tutorialMgr = ViewGarage.Instance.dwTutoMgr;
            if (tutorialMgr != null)
            {
                tutorialMgr.RefreshEntries(this);
            }
        }
    }

    /// <summary>
    /// Optional hooks run right after the matching button has switched the UI state; a null hook is
    /// skipped.
    /// </summary>
    public dwTutorialMgr.TutorialCallBack EnterLottoryCallBack;
    public dwTutorialMgr.TutorialCallBack EnterSilverExpCallBack;
    public dwTutorialMgr.TutorialCallBack EnterCarPartCallBack;
    public dwTutorialMgr.TutorialCallBack EnterLevelCallBack;

    /// <summary>
    /// GroupID 0 selects the group dwMenuDriftCopy uses, and OnPartCopy sets 1 for the same state.
    /// It is set before the state switch so it is already in place when the copy menu appears.
    /// </summary>
    private void OnCoinCopy()
    {
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.ExpCustomsEntrance, Vector3.zero, false);
        }
        dwMenuDriftCopy.GroupID = 0;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_COPY);
        if (EnterSilverExpCallBack != null)
        {
            EnterSilverExpCallBack();
        }
    }

    /// <summary>
    /// During a tutorial, starts the tutorial run with ms_iTutorialFrom set to 1. Otherwise it goes
    /// to HOME, adding the AD task only the first time HasChangeWorld is still false.
    /// </summary>
    private void OnClassicalWorld()
    {
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.ClassicModelEntrance, Vector3.zero, false);
        }
        if (ssGame.bTutorial)
        {
            ssPlayerInfo.playWorld = PlayWorld.ClassicalWorld;
            ssGame.ms_iTutorialFrom = 1;
            ssPlayerInfo.Instance.RequestStartTutorial();
        }
        else
        {
            ssPlayerInfo.playWorld = PlayWorld.ClassicalWorld;
            if (!ssPlayerInfo.HasChangeWorld)
            {
                ssPlayerInfo.HasChangeWorld = true;
                ssPlayerInfo.Instance.AddADTask();
            }
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
        }
    }

    /// <summary>
    /// Creates the loading popup now and switches to the mail state 0.1 s later through Invoke, so
    /// the switch comes after the popup has been created.
    /// </summary>
    private void OnMail()
    {
        MenuLoading.Create(Localization.instance.Get("PrepareMail"));
        Invoke("ShowMailMenu", 0.1f);
    }

    void ShowMailMenu()
    {

        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.MailboxEntrance, Vector3.zero, false);
        }
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_MAIL);
    }

    private void OnPartCopy()
    {
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.EquipmentCustomsEntrance, Vector3.zero, false);
        }
        dwMenuDriftCopy.GroupID = 1;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_COPY);
        if (EnterCarPartCallBack != null)
        {
            EnterCarPartCallBack();
        }
    }

    private void OnPrix()
    {
        dwMenuArenaDesc.Create(transform);
    }

    /// <summary>
    /// Clears the rank red point and sends the combat info request; this method does not switch the
    /// UI state itself.
    /// </summary>
    private void OnRank()
    {
        RedPoint.Touch("dwRankButton", false);
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.RanklistEntrance, Vector3.zero, false);
        }
        ssFriendData.ReqGetPlayerCombatInfoPara();
    }

    private void OnShowGarage()
    {
        string text = "";
        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, text);
    }

    private void OnCarReolve()
    {
        string text = "";
        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, text);
    }

    private void OnShop()
    {
        RedPoint.Touch("dwShopButton", false);
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SHOPCAR);
    }

    /// <summary>
    /// The current state is copied into MenuLvSelect.m_stateFrom before SetUIState changes it;
    /// swapping these two lines would record the level select state instead.
    /// </summary>
    private void OnStation()
    {
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.CustomsEntrance, Vector3.zero, false);
        }
        MenuLvSelect.m_stateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_SELECT);
        if (EnterLevelCallBack != null)
        {
            EnterLevelCallBack();
        }
    }
    /// <summary>
    /// Play4Pictures waits on this flag, and nothing in this class sets it to true, so the comic
    /// ends only when other code sets it.
    /// </summary>
    public bool m_IsShowComicOver = false;
    private void OnLottery()
    {
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.LotteryEntrance, Vector3.zero, false);
        }
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_LOTTERY);
        RedPoint.Touch("dwLotteryConfigRedPoint", false);
        if (EnterLottoryCallBack != null)
        {
            EnterLottoryCallBack();
        }
    }

    void Update()
    {
        UpdateRedPoint();
    }

    /// <summary>
    /// A press highlights the mapped building and records Guild's horizontal offset. A release
    /// removes the highlight and runs the action only if the offset moved less than 3 units since
    /// the press, so a drag across the scene is not taken as a click. Example: pressing at offset
    /// 100 and releasing at 101.5 runs the action; releasing at 104 does not. Unknown names, or a
    /// missing Guild, scene, building or effect component, are ignored.
    /// </summary>
    private void OnButtonMouseEvent(GameObject sender, bool isPress)
    {
        if (sender != null)
        {
            string _objName = sender.name;
            ButtonInfo tempInfo;
            if (ButtonInfos.TryGetValue(_objName, out tempInfo))
            {
                if (Guild.Instance)
                {
                    GameObject _scene = Guild.Instance.m_Scene;
                    if (_scene)
                    {
                        Transform _transBuilding =
                            _scene.transform.Find("Base_layer/UISelectTheHall/" + tempInfo.m_BuildingPath);
                        if (_transBuilding != null)
                        {
                            UISelectTheHall_Eff tempBuilding = _transBuilding.GetComponent<UISelectTheHall_Eff>();
                            if (tempBuilding != null)
                            {
                                if (isPress)
                                {
                                    tempBuilding.MouseEnter();
                                    if (Guild.Instance)
                                    {
                                        m_GuildOffsetX = Guild.Instance.m_OffsetX;
                                    }
                                }
                                else
                                {
                                    tempBuilding.MouseExit();
                                    if (tempInfo.m_ButtonCallback != null && Guild.Instance)
                                    {
                                        if (Mathf.Abs(m_GuildOffsetX - Guild.Instance.m_OffsetX) < 3f)
                                        {
                                            tempInfo.m_ButtonCallback();
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
    }

    void OnButtonMouseOver(GameObject sender)
    {
        OnButtonMouseEvent(sender, true);
    }

    void OnButtonMouseExit(GameObject sender)
    {
        OnButtonMouseEvent(sender, false);
    }

    private float m_GuildOffsetX = 0;

    #region UpdateRedPoint

    /// <summary>
    /// The lottery point shows only after the lottery menu is initialized, and only when either a
    /// free silver coin draw remains with its timer at zero or the free diamond timer is at zero.
    /// Even then it shows only while its parent object is active. The mail point shows while at
    /// least one mail is of the redeemcode_second_world_car type.
    /// </summary>
    private void UpdateRedPoint()
    {
        if (lotteryLogicRedPoint)
        {
            bool active = false;
            if (dwMenuLottery.inited)
            {
                bool bIsSilverCoinLogicRedPointVisible
                    = dwMenuLottery.HasFreeSilverCoinNum()
                    && dwMenuLottery.SilverCoinFreeLeftTime <= 0f;


                bool bIsDiamondLogicRedPointVisible
                    = dwMenuLottery.RedDiamondFreeLeftTime <= 0f;
                active = bIsSilverCoinLogicRedPointVisible
                    || bIsDiamondLogicRedPointVisible
                    ;
            }
            lotteryLogicRedPoint.SetActiveRecursively(active && lotteryLogicRedPoint.transform.parent.gameObject.active);
        }
        if (MailRedPoint)
        {
            int iMailCount = 0;
            foreach (MailInfo mailInfo in ssMailData.m_MailList.Values)
            {
                if (mailInfo.stContent.bType == (byte)ss_redeemcode_type.redeemcode_second_world_car)
                {
                    iMailCount++;
                }
            }
            MailRedPoint.SetActiveRecursively(iMailCount > 0);
        }
    }
    #endregion

    #region 返场答疑
    /// <summary>
    /// Finish callback of the first-car talk. It requests car 0, frees movement and the tutorial
    /// flag, and sets DriftWorldGetFirstCar so the talk is not offered again.
    /// </summary>
    private void ShowGetCar()
    {
        ssDriftGiftCar.ReqGetDiftCar(0);
        if(Guild.Instance){
            Guild.Instance.enableMove = true;
        }
        ViewGarage.Instance.dwTutoMgr.InToturial = false;
        ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldGetFirstCar, true);
    }

    /// <summary>
    /// Parents the comic under ViewGarage and stops the background music. The comic's audio plays
    /// only when sound effects are enabled. The coroutine then checks m_IsShowComicOver once per
    /// frame until it is true.
    /// </summary>
    IEnumerator Play4Pictures(string comicPath)
    {
        Object comic = Resources.Load(comicPath);
        GameObject m_Comic = Instantiate(comic) as GameObject;
        AudioSource m_ComicAudio = m_Comic.GetComponent<AudioSource>();
        comic = null;
        m_Comic.transform.parent = ViewGarage.Instance.transform;
        m_Comic.transform.localScale = Vector3.one;

        ssAudioManager.StopBGM();
        if (ssAudioManager.Instance.EnableSfx
            && m_ComicAudio)
        {
            m_ComicAudio.Play();
        }
        while (!m_IsShowComicOver)
        {
            yield return null;
        }
        // Destroy only takes effect at the end of the frame, so the clip can still be read for
        // unloading on the next line.
        Destroy(m_ComicAudio);
        Resources.UnloadAsset(m_ComicAudio.clip);
        m_ComicAudio = null;

        // The sprite is fetched before the comic is destroyed so that its atlas texture can still
        // be unloaded afterwards.
        UISprite tex = m_Comic.GetComponentInChildren<UISprite>();
        Destroy(m_Comic);
        ssAudioManager.PlayBGM(BGStatus.BGS_DriftWorld_GARAGE, true);
        Resources.UnloadAsset(tex.atlas.texture);

        // Writing the key stops the comic from showing on later visits unless
        // bNeedDriftWorldTutorial asks for it again. The in-game talk then starts if it is
        // pending.
        PlayerPrefs.SetInt(comicKey, 1);
        ViewGarage.Instance.dwTutoMgr.InToturial = false;
        if(Guild.Instance){
            Guild.Instance.enableMove = true;
        }

        TriggerInGameTutorial();
    }

    /// <summary>
    /// Finish callback of the in-game talk. It frees movement and the tutorial flag and clears
    /// bNeedDriftWorldTutorial, so neither this talk nor the comic is offered again on that
    /// account, then starts the tutorial game.
    /// </summary>
    void ShowEndMenu()
    {
        if(Guild.Instance){
            Guild.Instance.enableMove = true;
        }
        ViewGarage.Instance.dwTutoMgr.InToturial = false;
        Debug.Log(" ssGame.bNeedDriftWorldTutorial == false");
        ssGame.bNeedDriftWorldTutorial = false;
        
        dwNetWorkManager.StartDriftWorldTutorialGame();
    }

    /// <summary>
    /// Same test as TriggerInGameTutorial, without starting anything.
    /// </summary>
    private bool HasInGameTutorial()
    {
        if (ssGame.bNeedDriftWorldTutorial && !ViewGarage.Instance.dwTutoMgr.InToturial)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Claims the tutorial flag and locks scene movement before showing talks 2000. ShowEndMenu is
    /// registered as the finish callback and undoes both.
    /// </summary>
    private void TriggerInGameTutorial()
    {
        if (ssGame.bNeedDriftWorldTutorial && !ViewGarage.Instance.dwTutoMgr.InToturial)
        {
            ViewGarage.Instance.dwTutoMgr.InToturial = true;
            MenuTalks.Instance.onFinished = new MenuTalks.OnFinished(ShowEndMenu);
            MenuTalks.Instance.ShowTalks(2000);
            MenuTalks.Instance.transform.localPosition = new Vector3(0, 0, -20.0f);
            if(Guild.Instance){
                Guild.Instance.enableMove = false;
            }
        }
    }

    /// <summary>
    /// Same test as TriggerGetFirstCarTutorial, without starting anything.
    /// </summary>
    private bool HasGetFirstCarTutorial()
    {
        if (!ssPlayerInfo.Instance.GetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldGetFirstCar)
            && !ViewGarage.Instance.dwTutoMgr.InToturial)
        {
            return true;
        }
        return false;
    }

    private void TriggerGetFirstCarTutorial()
    {
        if (!ssPlayerInfo.Instance.GetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldGetFirstCar)
            && !ViewGarage.Instance.dwTutoMgr.InToturial)
        {
            ViewGarage.Instance.dwTutoMgr.InToturial = true;
            MenuTalks.Instance.onFinished = new MenuTalks.OnFinished(ShowGetCar);
            if(Guild.Instance){
                Guild.Instance.enableMove = false;
            }
            MenuTalks.Instance.ShowTalks(2001);
            MenuTalks.Instance.transform.localPosition = new Vector3(0, 0, -20.0f);
        }
    }

    /// <summary>
    /// Only the presence of this PlayerPrefs key is checked; Play4Pictures writes 1 to it once the
    /// comic ends.
    /// </summary>
    string comicKey = "FirstShowComic3";
    /// <summary>
    /// Locks UI state changes on ViewGarage, then starts the comic coroutine on ViewGarage, so it
    /// runs on that object rather than on this menu.
    /// </summary>
    private void Trigger4Picture()
    {
        if (ViewGarage.Instance != null)
        {
            ViewGarage.Instance.UIStateLock = true;
        }
        string comicPath = "UI/DriftWorld/dwComic";
        ViewGarage.Instance.StartCoroutine(Play4Pictures(comicPath));
    }
    #endregion
}
