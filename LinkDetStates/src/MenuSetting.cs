/*
 * Drives the garage settings screen. It fills the audio, effect and gift switches from the audio
 * manager, saved preferences and the player's privacy flags. Each RebuildWidget call rebuilds the
 * language and area lists from localization and the area config, and the top tab's state picks
 * which of the two panels is active. Item buttons and other controls send their messages to this
 * object. Their handlers open a loading overlay and request a switch; OnChangeLanguage,
 * OnChangeCountry and ResponseSetPrivacyFlag later release that overlay and update the screen.
 * Account binding ends in ConnectSucc, which logs out so the next login uses the bound account,
 * either on success or when the user accepts the already-bound popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using Tencent.iMSDK;

#region 有关游戏设置的绘制

public class MenuSetting : MenuComponent<MenuSetting>
{
    /// <summary>
    /// Mirrors the top tab's State: Setting (0) shows the settings panel, and any other value,
    /// Language included, shows the language and area panel.
    /// </summary>
    public enum SelType
    {
        Setting,
        Language,
        Unknown,
    }

	public UIToggleSwitch	MusicSwitcher					= null;
	public UIToggleSwitch	SFXSwitcher						= null;
	public UIToggleSwitch	EffectSwitcher					= null;
    public UIToggleSwitch ReceiveGiftSwitcher = null;
	public UILabel			Language						= null;
	
	public UILabel				m_LoginType						= null;
	public UILabel 				m_Ver							= null;
	public UILabel 				m_LabelOpenID					= null;
    public UILabel				m_OpenID						= null;

    public UnityEngine.GameObject m_ButtonConnect                = null;

    public UILabel              m_currentLan                    = null;
    public UILabel              m_currentArea                   = null;

    public UnityEngine.GameObject m_ButtonTutorial               = null;

    public UnityEngine.GameObject m_goButtonHelp = null;

    //补偿红点
    public UnityEngine.GameObject feedbackRedPoint = null;

    
    public UnityEngine.GameObject m_PanelSetting                    = null;
    public UnityEngine.GameObject m_PanelLan                        = null;
    public UIRadioGroup           m_topTab                          = null;
	public UIGrid 				  m_LanGrid							= null;
	public UIGrid 				  m_AreaGrid						= null;
	public UIPanel				  m_LanPanel						= null;
	public UIPanel				  m_AreaPanel						= null;
	public UnityEngine.GameObject m_paddingSprite					= null;

    /// <summary>
    /// Language items keyed by language name, filled by CreateLanguageItem; the indexer assignment
    /// makes a repeated name replace the earlier entry instead of throwing.
    /// </summary>
    private System.Collections.Generic.Dictionary <string , UnityEngine.GameObject> m_LanItemList = new System.Collections.Generic.Dictionary<string, UnityEngine.GameObject>();
    /// <summary>
    /// Area items keyed by area name, filled by CreateAreaItem in the same way.
    /// </summary>
    private System.Collections.Generic.Dictionary <string , UnityEngine.GameObject> m_AreaItemList = new System.Collections.Generic.Dictionary<string, UnityEngine.GameObject>();
    /// <summary>
    /// Rebuilds the whole screen from current state and is called again on each tab change, so old
    /// list items are destroyed first and the lists never double up.
    /// </summary>
    public override void RebuildWidget()
    {
        setReceiveGiftSwitcherState();

        ShowButtonHelp();


        if (ssPlayerInfo.playWorld == PlayWorld.DriftWorld)
        {
            if (m_ButtonTutorial != null)
                m_ButtonTutorial.SetActiveRecursively(false);
        }

        // DestroyImmediate detaches the child at once, so childCount drops each pass and the loop
        // ends; a deferred Destroy would leave childCount unchanged this frame and the loop would
        // never finish.
        while (m_LanGrid.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(m_LanGrid.transform.GetChild(0).gameObject);
        }
        m_LanItemList.Clear();

        while (m_AreaGrid.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(m_AreaGrid.transform.GetChild(0).gameObject);

        }
        m_AreaItemList.Clear();

        // The grids are filled before Reposition so the layout covers the new items.
        CreateLanguageItem();
        CreateAreaItem();
        m_LanGrid.Reposition();
        m_AreaGrid.Reposition();
        
        m_currentLan.text = "CURRENT:" + ssItemLanData.getLanDisplay(Localization.instance.mLanguage);
        m_currentLan.MarkAsChanged();
        // playerCountry is cast straight to the country enum, so its stored number must match that
        // enum's values.
        ENMCOUNTRY serverID = (ENMCOUNTRY)(ssPlayerInfo.playerCountry);
        string strCountry = ssUtil.GetCountryStr(serverID);
        m_currentArea.text = "CURRENT:" + strCountry;
        m_currentArea.MakeSizePerfect();


        // Example: State 0 gives Setting, so botLanState is false and only the settings panel is
        // active; State 1 gives Language and the reverse.
        SelType curSelType = (SelType)(m_topTab.State);
        bool botLanState = (SelType.Setting == curSelType) ? false : true;
        m_PanelLan.SetActiveRecursively(botLanState);
        m_PanelSetting.SetActiveRecursively(!botLanState);

        // With no auth result yet, the open id label keeps its previous text.
        WGPlatform.AuthRet curAuthRet = LoginInfo.Instance.GetAuthRet();
        if (curAuthRet != null)
        {
            m_OpenID.text = curAuthRet.imsdk_open_id;
        }


        // Only the guest platform sees the connect button; Refresh is sent as a message and is
        // ignored if nothing on the button handles it.
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
        {
            m_ButtonConnect.SetActive(true);
            
        }
        else
        {
            m_ButtonConnect.SetActive(false) ;
        }
        m_ButtonConnect.SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);

		// When the version string is null or empty, the label keeps the text it already has.
		if(m_Ver != null && !string.IsNullOrEmpty(ssUtil.Version))
		{
			m_Ver.text = ssUtil.Version;
		}

        //显示补偿彩点
        RefreshRedPoint();

        // RefreshRedPoint above reads the count cached before this refresh.
        ssPlayerInfo.RefreshFeedbackCount();
    }

    /// <summary>
    /// A count of zero or less hides the feedback dot; any positive count shows it.
    /// </summary>
    public void RefreshRedPoint()
    {
        NGUITools.SetActive(feedbackRedPoint, (ssPlayerInfo.feedbackCount > 0));
    }

    void ShowButtonHelp()
    {
        // Nothing in this class shows the help button again once this close tag has hidden it.
        if (ssUtil.CheckCloseTag((ENMCLIENTTAGCLOSETTYPE)26))
        {
            m_goButtonHelp.SetActiveRecursively(false);
        }
    }

    #region NGUI Message Callback

    /// <summary>
    /// Start seeds the switches once from stored settings; later rebuilds resync only the gift
    /// switch.
    /// </summary>
    protected void Start()
    {
        if (MusicSwitcher != null)
            MusicSwitcher.SwitchOn = ssAudioManager.Instance.EnableBGM;
        if (SFXSwitcher != null)
            SFXSwitcher.SwitchOn = ssAudioManager.Instance.EnableSfx;
        // A missing key reads as 0, so the effect switch starts off until the key has been saved
        // as 1.
        if (EffectSwitcher != null)
            EffectSwitcher.SwitchOn = PlayerPrefs.GetInt("EffectSwitcherOn", 0) == 1;


        setReceiveGiftSwitcherState();

        ResetLanguageOption();
    }

    /// <summary>
    /// Makes one item per localization language that passes CheckLanValidTag, in languageNames
    /// order, and points each item's button at this object so its clicks are handled here.
    /// </summary>
    private void CreateLanguageItem()
    {
        UIDraggablePanel objTemp = m_LanGrid.GetComponent<UIDraggablePanel>();
        foreach (string strLan in Localization.instance.languageNames)
        {
            ENMLANGUAGE lanID = ssUtil.GetLanguageID(strLan);
            if (!ssUtil.CheckLanValidTag(lanID))
            {
                continue;
            }
            // Resources.Load gives null for a missing prefab and Instantiate then throws, so this
            // path must exist under a Resources folder.
            GameObject go = Instantiate(Resources.Load("UI/Normal/ItemLanguage")) as GameObject;
            // Scale and position are reset after parenting so the item fits the grid's space; the
            // grid's Reposition sets the final place.
            go.transform.parent = m_LanGrid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            ItemLanguage item = go.GetComponent<ItemLanguage>();
            ssItemLanData lanData = ssItemLanData.getLanData(strLan);
            item.Init(lanData);
            
            UIButtonMessage button = go.GetComponent<UIButtonMessage>();
            button.target = gameObject;
            m_LanItemList[strLan] = go;
            m_LanGrid.AddItem(go.transform);
        }
    }

    /// <summary>
    /// Skips the first entry and the last two of the area config. With six entries only indices 1
    /// to 3 become items; with three or fewer, none do.
    /// </summary>
    private void CreateAreaItem()
    {
        for (int i = 0; i < ssUtil.m_AreaConfig.Length; ++i)
        {
            if (i == 0 
                || i == ssUtil.m_AreaConfig.Length - 1
                || i == ssUtil.m_AreaConfig.Length - 2)
            {
                continue;
            }
            string areaName = ssUtil.m_AreaConfig[i];
            GameObject go = Instantiate(Resources.Load("UI/Normal/ItemArea")) as GameObject;
            go.transform.parent = m_AreaGrid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            ItemArea item = go.GetComponent<ItemArea>();
            // The area name is both the label text and the flag sprite name, so each name needs a
            // sprite of that name, and onAreaButtonClick reads this label back to find the
            // country.
            item.m_AreaLabel.text = areaName;
            item.m_AreaFlag.spriteName = areaName;
            item.m_AreaFlag.MakePixelPerfect();
            UIButtonMessage button = go.GetComponent<UIButtonMessage>();
            button.target = gameObject;
            m_AreaItemList[areaName] = go;
            m_AreaGrid.AddItem(go.transform);
        }
    }

    /// <summary>
    /// Destroys every tracked item, then resets and lays out both grids; objects under the grids
    /// that are not in the dictionaries stay.
    /// </summary>
    private void Clear()
    {
        foreach (string strLan in m_AreaItemList.Keys)
        {
            UnityEngine.Object.DestroyImmediate(m_AreaItemList[strLan]);
        }
        foreach (string strLan in m_LanItemList.Keys)
        {
            UnityEngine.Object.DestroyImmediate(m_LanItemList[strLan]);
        }
        m_AreaItemList.Clear();
        m_LanItemList.Clear();
        m_AreaGrid.Reset();
        m_LanGrid.Reset();
        m_AreaGrid.Reposition();
        m_LanGrid.Reposition();
    }

    /// <summary>
    /// Reads the area name from the clicked item's child named Label and maps it back through
    /// GetCountryID; the overlay opened here is released by OnChangeCountry.
    /// </summary>
    void onAreaButtonClick(GameObject sender)
    {
        if (sender != null)
        {
            MenuLoading.Create(string.Empty);
            UILabel label = sender.transform.FindChild("Label").GetComponent<UILabel>();
            string countryStr = label.text;
            ENMCOUNTRY countryID = ssUtil.GetCountryID(countryStr);
            ssPlayerInfo.Instance.RequestSwitchCountry(countryID);
        }
    }
    /// <summary>
    /// Maps the item's asset name back to a language id; the overlay opened here is released by
    /// OnChangeLanguage.
    /// </summary>
    void onLanguageButtonClick(GameObject sender)
    {
        if (sender != null)
        {
            MenuLoading.Create(string.Empty);
            ItemLanguage item = sender.transform.GetComponent<ItemLanguage>();

            ssPlayerInfo.Instance.RequestSwitchLanguage(ssUtil.GetLanguageID(item.m_Data.assetName));
        }
    }

    /// <summary>
    /// The switch shows on when the RECVGIFT flag is not 1. For example, a flag of 1 shows it off
    /// and a flag of 0 shows it on.
    /// </summary>
    private void setReceiveGiftSwitcherState()
    {
        if (ReceiveGiftSwitcher != null && ssPlayerInfo.m_SelfPlayerBaseInfo != null)
        {
            byte[] privacyFlags = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.szPrivacyFlag;
            bool isSwitchOn = (1 == ssPlayerInfo.GetPrivacyFlag(ref privacyFlags, PLAYERPRIVACYFLAGIDX.RECVGIFT)) ? true : false;
            ReceiveGiftSwitcher.SwitchOn = !isSwitchOn;
        }
    }

    private void ResetLanguageOption()
    {
    }

    /// <summary>
    /// Flips the RECVGIFT flag from its stored value rather than from the switch's argument, then
    /// sends the whole flag array with ResponseSetPrivacyFlag as the callback.
    /// </summary>
    private void SwitchPush(bool active)
    {
        ssPlayerInfo netInst = ssPlayerInfo.Instance;

        if (null == ssPlayerInfo.m_SelfPlayerBaseInfo)
        {
            return;
        }

        byte[] privacyFlags = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.szPrivacyFlag;
        bool isSwitchOn = (1 == ssPlayerInfo.GetPrivacyFlag(ref privacyFlags, PLAYERPRIVACYFLAGIDX.RECVGIFT)) ? true : false;
        // Example: a stored flag of 1 gives isSwitchOn true, which flips to false and is written
        // back; a stored 0 writes true.
        isSwitchOn = !isSwitchOn;
        ssPlayerInfo.SetPrivacyFlag(ref privacyFlags, PLAYERPRIVACYFLAGIDX.RECVGIFT, isSwitchOn);

        netInst.RequestSetPrivacyFlag(privacyFlags, ResponseSetPrivacyFlag);
    }

    private void ResponseSetPrivacyFlag(CSMsgResult result, Protocol.CSMsg msg)
    {
        // The overlay is released first so it closes on every outcome, including a transport
        // error.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.kSuccess)
        {
            Protocol.CSResSetPrivacyFlagPara privacyMsg = msg.stMsgPara.stResSetPrivacyFlagPara;
            // A transport success can still carry a failed result, which goes to the popup with
            // the server's tip text.
            bool bSetPrivacyFlagResult = ssUtil.IsSuccessfulResponse(privacyMsg.stResultInfo);

            if (bSetPrivacyFlagResult)
            {
                // On success the settings screen and the friend list are both refreshed so they
                // show the new flag.
                Refresh();
				//强制刷新好友列表
				MenuFriend.Refresh();
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(privacyMsg.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    private void SwitchMusic(bool active)
    {
        ssAudioManager.Instance.EnableBGM = active;
    }

    private void SwitchSFX(bool active)
    {
        ssAudioManager.Instance.EnableSfx = active;
        // The UI sound volume follows the switch: 0 when off, 1 when on.
        if (!active)
        {
            NGUITools.soundVolume = 0.0f;
        }
        else
        {
            NGUITools.soundVolume = 1.0f;
        }
    }
    private void SwitchEffect(bool active)
    {
        MiniBoostBuffer.UseSimpleEffect(active);
    }

    //规则说明
    private void OnAbout()
    {
        MenuAbout.Create();
    }

    //注销
    private void ShowLogout()
    {
        MenuPopUp.Create(MenuPopUp.eStyle.YesNo, base.gameObject, "EventLogout",
            string.Empty, Localization.instance.Get("Setting_Logout"), string.Empty);
    }

    //帮助
    private void ShowHelp()
    {
		string strHelpURL = Localization.instance.Get("ShowHelp_URL");
		WGPlatform.Instance.OpenURL(strHelpURL);
    }

    //规则说明
    private void ShowServiceTerms()
    {
		string strServiceTermsURL = Localization.instance.Get("ShowServiceTerms_URL");
		WGPlatform.Instance.OpenURL(strServiceTermsURL);
    }

    private void ShowPrivacyPolicy()
    {
		string strPrivacyPolicyURL = Localization.instance.Get("ShowPrivacyPolicy_URL");
		WGPlatform.Instance.OpenURL(strPrivacyPolicyURL);
    }

    private void ShowGameLicenseServiceContract()
    {
		string strGLSCURL = Localization.instance.Get("ShowGameLicenseServiceContract_URL");
		WGPlatform.Instance.OpenURL(strGLSCURL);
    }

    //反馈
    private void OnFanKui()
    {
        MenuFeedBack.ShowFeedback();
    }

    //留念
    private void OnFlow()
    {
        // In the drift world the flow page opens under its own UI state.
        if (ssPlayerInfo.playWorld == PlayWorld.DriftWorld)
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_FLOW);
        else
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.FLOW);
    }

    //开始教程
    private void OnTutorial()
    {
        // Both tutorial flags are set before the request is sent.
        ssGame.ms_iTutorialFrom = 2;
        ssGame.StartTutorialByRePlayTutoral = true;
        ssPlayerInfo.Instance.RequestStartTutorial();
    }

    private void EventLogout()
    {
        ssPlayerInfo.Instance.Logout();
    }

    public void OnTabChanged()
    {
        // List items are rebuilt too, not just the panel visibility.
        RebuildWidget();
    }

    public void OnChangeLanguage(string language)
    {
        MenuLoading.ReleaseObject();
        // Talks, vehicle parameters and commodities are then loaded again after the language
        // change.
        m_currentLan.text = "CURRENT: " + ssItemLanData.getLanDisplay(language);
        m_currentLan.MakeSizePerfect();

        //重载配置
        ssPlayerProfile.Instance.LoadTalks();
        ssPlayerProfile.Instance.LoadVehicleParams();
        ssPlayerProfile.Instance.LoadCommodities();
    }
    public void OnChangeCountry()
    {
        MenuLoading.ReleaseObject();
        ENMCOUNTRY serverID = (ENMCOUNTRY)(ssPlayerInfo.playerCountry);
        string strCountry = ssUtil.GetCountryStr(serverID);
        m_currentArea.text = "CURRENT: " + strCountry;
        m_currentArea.MakeSizePerfect();
    }

    private void OnSelectLanguageChange(string item)
    {
        Localization localization = Localization.instance;
        // Returns early when there is no localization or the item is already the current language,
        // so no request is sent; unlike the button handlers, this path opens no loading overlay.
        if (localization == null || item == localization.currentLanguage)
        {
            return;
        }

        ssPlayerInfo.Instance.RequestSwitchLanguage(ssUtil.GetLanguageID(item));
    }


    private void Close()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
    }

    private void OnConnect()
    {
        TransScr.ReportEvent("MenuSettingFBBind", true);
        // The channel is set to guest before binding; the overlay opened for the bind is released
        // in ConnectSucc, the bind callback.
        Tencent.iMSDK.IMLogin.Instance.SetChannel("Guest");

        // If Lanmeza is not installed, the user is sent to its store page instead of starting a
        // bind.
        if (WGPlatform.Instance.WGIsPlatformInstalled(WGPlatform.ePlat.LANMEZA))
        {
            MenuLoading.Create(string.Empty);
            Tencent.iMSDK.IMLogin.Instance.Bind("Lanmeza", ConnectSucc);
        }
        else
        {
            WGPlatform.Instance.OpenLanmezaPageinStore();
        }
 
    }

    /// <summary>
    /// After the bind succeeds, this switches the channel and the last platform to Lanmeza and sets
    /// ConnectRelogin, then logs out so that the next login uses the bound account.
    /// </summary>
    public static void ConnectLogout()
    {
        TransScr.ReportEvent("UserClickOk", true);

        Tencent.iMSDK.IMLogin.Instance.SetChannel("Lanmeza");
        WGPlatform.LastSelectedPlat = WGPlatform.ePlat.LANMEZA;
        ssGame.ConnectRelogin = true;
        ssPlayerInfo.Instance.Logout();
    }
    /// <summary>
    /// Finishes the current task only when the bind came from an award tip, and clears that flag so
    /// the task is finished once.
    /// </summary>
    public static void CancelBind()
    {
        TransScr.ReportEvent("UserClickCancel", true);

        if (ssGame.isBindAwardTip)
        {
            ssPlayerInfo.Instance.FinishCurrentTask();
            ssGame.isBindAwardTip = false;
        }
    }

    /// <summary>
    /// Releases the overlay opened in OnConnect. An already-bound account is detected by its error
    /// code or by text in the message; the popup's OK runs ConnectLogout and Cancel runs
    /// CancelBind. A user cancel shows nothing; any other error shows a tip with the code and ends
    /// the award-tip task.
    /// </summary>
    public static void ConnectSucc(Tencent.iMSDK.IMLoginResult result)
    {
        MenuLoading.ReleaseObject();
        if (result.RetCode == (int)IMSDKResult.eError.SUCCEED)
        {
            TransScr.ReportEvent("BindSuccess", true);
            ConnectLogout();
        }
        else
        {
            TransScr.ReportEvent("BindFail", true);

            //该账号已经在另外的设备上绑定了
            if (result.RetCode == (int)IMSDKResult.eError.USER_ID_BIND ||
                result.ErrorMsg.Contains("-307") ||
                result.ErrorMsg.Contains("-302") ||
                result.ErrorMsg.Contains("openid exist")
                )
            {
                TransScr.ReportEvent("BindHaveLoginRecord", true);
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ConnectLogout, CancelBind, 
                    Localization.instance.Get("CannotBind"));
            }
            else if (result.RetCode == (int)IMSDKResult.eError.CALL_INTERRUPT)
            {
                //用户取消
            }
            else
            {
                //系统错误
                MenuTip.ShowTip(Localization.instance.Get("BindFail") + " [" + result.RetCode + "]", UIAnchor.Side.Center,
                    Color.white, UILabel.Effect.Shadow, Color.black, false, 3);
                if (ssGame.isBindAwardTip)
                {
                    ssPlayerInfo.Instance.FinishCurrentTask();
                    ssGame.isBindAwardTip = false;
                }

            }
        }
    }

    public void OnApplicationPause(bool paused)
    {
        // The feedback count is fetched again when the app resumes; pausing does nothing.
        if (!paused)
        {
            ssPlayerInfo.RefreshFeedbackCount();
        }
    }

    #endregion
}
#endregion
