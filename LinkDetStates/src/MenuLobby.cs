/*
 * Runs the lobby screen. It shows the current car and racer icons and a collapsible "more" panel
 * whose badges depend on whether the panel is hidden. It starts at most one first-time UI tutorial
 * per call and routes button presses to ViewGarage UI states. It also connects to Google Play
 * Games through the IMSDK GameService and loads the monthly login-award config from the server.
 * The isMoreHidden field is written by RebuildWidget, ShowMore and HideMore, and is read by
 * RefreshSocialButtonRedPoint to decide where badges appear.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static Tencent.iMSDK.IMSDKApi;
using Tencent.iMSDK;

public class MenuLobby : MenuComponent<MenuLobby>
{
	public GameObject aa;
    public GameObject carInfo;
    public UISprite carIcon;
    public UISprite racerIcon;

    public GameObject moreButton;
    public GameObject moreRedPoint;
    public Transform moreArrow;
    public GameObject noticeRedPoint;
    public GameObject helpRedPoint;
    public GameObject playButtonFx;
    public GameObjectGroup extraButtons;
    public BackgroundWrapper wrapper;

    public GameObject googlePlayConnect;
    public GameObject googlePlayConnected;
    public GameObject googlePlayButton;

    public GameObject adultTipsButton;

    /// <summary>
    /// Starts true to match the collapsed panel. RefreshSocialButtonRedPoint puts badges on the
    /// single "more" button while this is true, and on the individual notice and help buttons while
    /// it is false.
    /// </summary>
    private bool isMoreHidden = true;
	
    /// <summary>
    /// Only the first matching tutorial starts. The STARTGAME branch sets currentUITutor away from
    /// NONE, so the MODIFY branch's NONE check fails in the same call. MODIFY also needs an earlier
    /// tutorial bit (UITutorialFlag &gt; 0), ssUtil.isRunonce, and a current car that is not a
    /// time-limited vehicle with time left.
    /// </summary>
    public void setUILobbyTutor()
    {
        int flag = ssUtil.GetUITutorFlag(UserTutorialView.UITutor.STARTGAME);
        if (flag == 0)
        {
            UserTutorialView.currentUITutor = UserTutorialView.UITutor.STARTGAME;
            GameObject lobbyObj = GameObject.Find("MenuLobby(Clone)");
            UserTutorialView tempView = UserTutorialView.initUITutorial("ViewGarage", "StartButton/ButtonStart/BG", UserTutorialView.TutoType.BUTTON, lobbyObj, "OnPlay");
            tempView.setBlackCurtain(null, 0.70f);
            tempView.setClickHand(0f, 0f, -65);
            tempView.setTipFrame(106, -130, Localization.instance.Get("UITutorial_StartGameTips1"), 0, -65);
            ssPlayerInfo.UITutorialFlag = ssUtil.SetUITutorFlag(UserTutorialView.UITutor.STARTGAME);
            StartCoroutine(LobbyTips1());
            PlayerPrefs.SetInt("UITutorial" + LoginInfo.Instance.GetAuthRet().imsdk_open_id, (int)ssPlayerInfo.UITutorialFlag);
        }
        // This is the same time-limited check that OnDelayModify uses to refuse modification, so
        // the tutorial never points at a button that would only show a refusal popup.
        uint itemId = Garage.Instance.m_TotalCarsList[Garage.Instance.m_CurrentIndex];
        bool bIsPropCar = ssVehicleData.m_VehicleList[itemId].m_ItemType == Protocol.ItemDBType.ITEM_TYPE_TIMELIMIT_VEHICLE && ssVehicleData.m_VehicleList[itemId].m_ValidTime > 0;
        flag = ssUtil.GetUITutorFlag(UserTutorialView.UITutor.MODIFY);
        if (UserTutorialView.currentUITutor == UserTutorialView.UITutor.NONE && ssPlayerInfo.UITutorialFlag > 0 &&
            flag == 0 && ssUtil.isRunonce && !bIsPropCar)
        {
            UserTutorialView.currentUITutor = UserTutorialView.UITutor.MODIFY;
            GameObject lobbyObj = GameObject.Find("MenuLobby(Clone)");
            UserTutorialView tempView = UserTutorialView.initUITutorial("ViewGarage", "MenuLobby(Clone)/Bottom/ModifyButton", UserTutorialView.TutoType.BUTTON, lobbyObj, "OnModify");
            tempView.setBlackCurtain("Bottom/ModifyButton", 0.70f);
            tempView.setClickHand(0f, 0f, -65);
            tempView.setTipFrame(-155, -161, Localization.instance.Get("UITutorial_ModifyTips1"), 0, -65);
            ssPlayerInfo.UITutorialFlag = ssUtil.SetUITutorFlag(UserTutorialView.UITutor.MODIFY);
            StartCoroutine(LobbyTips2());
        }
    }
    /// <summary>
    /// Waits two seconds, then reports the current tutorial bitmask to the server.
    /// </summary>
    IEnumerator LobbyTips1()
    {
        yield return new WaitForSeconds(2.0f);
        Protocol.CSMsg stMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_REQ_REPORT_GUIDE_STATUS);
        stMsg.stMsgPara.stCSReqReportGuideStatusOfUIPara.ullGuideStatusOfUI = ssPlayerInfo.UITutorialFlag;
        Network.Instance.SendCSMsg(ref stMsg, UpdateServRes);
    }
    /// <summary>
    /// Callback shared by both tutorial reports. It only logs the result code as an integer and
    /// does not retry on failure.
    /// </summary>
    public void UpdateServRes(CSMsgResult result, Protocol.CSMsg msg)
    {
        ssLogger.Log((int)result);
    }

    /// <summary>
    /// Resets the lobby to its collapsed state. All badges and the more button are hidden and
    /// isMoreHidden becomes true, so the red-point refresh below can light only moreRedPoint.
    /// </summary>
    public override void RebuildWidget()
    {
        carIcon.spriteName = Garage.Instance.GetValidCarID().ToString();
        carIcon.MakeSizePerfect();

        // Show temp racer.
        racerIcon.spriteName = ssPlayerInfo.CurRacerID.ToString();

        NGUITools.SetActive(moreRedPoint, false);
        NGUITools.SetActive(noticeRedPoint, false);
        NGUITools.SetActive(helpRedPoint, false);

        NGUITools.SetActive(moreButton, false);

        isMoreHidden = true;
        // Setting normalizedTime to 1 with speed 0 poses the arrow on the last frame of arrow_hide
        // without animating it.
        animation["arrow_hide"].normalizedTime = 1.0f;
        animation["arrow_hide"].speed = 0.0f;
        animation.Play("arrow_hide");

        RefreshSocialButtonRedPoint();
        ssPlayerInfo.RefreshFeedbackCount();

        adultTipsButton.SetActive(false);
        // When not logged in, the Google Play button's visibility follows the install check
        // recorded by ViewSplash. When logged in, only the connect and connected children are
        // swapped, and googlePlayButton keeps whatever state it already had.
        if (false == ssGame.isGooglePlayHasLogined)
        {
            TransScr.ReportEvent("google_report_switch_open", true);
			if (!ViewSplash.isGooglePlayInstall)
			{
				googlePlayButton.SetActive(false);
			}
			else
			{
				googlePlayButton.SetActive(true);
				googlePlayConnect.SetActive(true);
				googlePlayConnected.SetActive(false);
			}
        }
        else if (true == ssGame.isGooglePlayHasLogined)
        {
            googlePlayConnect.SetActive(false);
            googlePlayConnected.SetActive(true);
        }
    }

    public bool GetPlayButtonEffects()
    {
        return NGUITools.GetActive(playButtonFx);
    }
    /// <summary>
    /// Sets the MODIFY bit again before reporting. The bit was already set in setUILobbyTutor, so
    /// the bitmask stays the same. It then sends the bitmask to the server and saves it to
    /// PlayerPrefs like the STARTGAME path.
    /// </summary>
    IEnumerator LobbyTips2()
    {
        yield return new WaitForSeconds(2.0f);
        ssPlayerInfo.UITutorialFlag = ssUtil.SetUITutorFlag(UserTutorialView.UITutor.MODIFY);
        Protocol.CSMsg stMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_REQ_REPORT_GUIDE_STATUS);
        stMsg.stMsgPara.stCSReqReportGuideStatusOfUIPara.ullGuideStatusOfUI = ssPlayerInfo.UITutorialFlag;
        Network.Instance.SendCSMsg(ref stMsg, UpdateServRes);
        PlayerPrefs.SetInt("UITutorial" + LoginInfo.Instance.GetAuthRet().imsdk_open_id, (int)ssPlayerInfo.UITutorialFlag);
    }
    public void SetPlayButtonEffects(bool enable)
    {
        NGUITools.SetActive(playButtonFx, enable);
    }

    /// <summary>
    /// Example: with a pending notice and the panel hidden, noticeRedPoint goes off and
    /// moreRedPoint goes on; with the panel shown, noticeRedPoint goes on and moreRedPoint goes
    /// off. This method only switches helpRedPoint on; it is switched off in RebuildWidget.
    /// </summary>
    public void RefreshSocialButtonRedPoint()
    {
        // If it's not InitReqAndRsp, ssPlayerInfo.Instance may be null.
        if (null == ssPlayerInfo.Instance)
            return;

        Protocol.CSResFriendGetInvitationInfoPara info = ssPlayerInfo.Instance.m_stFriendInvitationInfo;
        bool more = false;

        if (MenuMail.HasNotice)
        {
            NGUITools.SetActive(noticeRedPoint, !isMoreHidden);
            more = true;
        }
        else
        {
            NGUITools.SetActive(noticeRedPoint, false);
        }

        if (ssPlayerInfo.feedbackCount > 0)
        {
            NGUITools.SetActive(helpRedPoint, !isMoreHidden);
            more = true;
        }

        NGUITools.SetActive(moreRedPoint, more && isMoreHidden);
    }

    /// <summary>
    /// isMoreHidden is cleared before the refresh so badges move from the more button onto the
    /// individual buttons.
    /// </summary>
    void ShowMore()
    {
        NGUITools.SetActive(moreButton, true);

        isMoreHidden = false;

        RefreshSocialButtonRedPoint();

        // Button group 2 includes the exchange-code entry and group 1 does not. The background
        // wrapper is resized afterwards to fit the chosen group.
        int index = ssExchangeCodeData.IsOpen ? 2 : 1;
        extraButtons.SetCurrent(index);
        wrapper.UpdateSize();
    }

    void HideMore()
    {
        NGUITools.SetActive(moreButton, false);
        
        isMoreHidden = true;
    
        RefreshSocialButtonRedPoint();
    }

    /// <summary>
    /// Only starts the arrow animation that matches the current state; isMoreHidden is not changed
    /// here.
    /// </summary>
    void OnMore()
    {
        if (!isMoreHidden)
        {
            animation["arrow_hide"].normalizedTime = 0.0f;
            animation["arrow_hide"].speed = 1.0f;
            animation.Play("arrow_hide");
        }
        else
        {
            animation["arrow_show"].normalizedTime = 0.0f;
            animation["arrow_show"].speed = 1.0f;
            animation.Play("arrow_show");
        }
    }

    void OnFriend()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.SOCIAL);
    }

    void OnNotice()
    {
        MenuMail.Type = MenuMail.MailType.Notice;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MAIL);
    }

    void OnFeedback()
    {
        MenuFeedBack.ShowFeedback();
    }

    void OnShowAdultTips()
    {
        MenuPopUp.Create(
            MenuPopUp.eStyle.Done,
            Localization.instance.Get("Adult_tips")
        );
    }
    
    /// <summary>
    /// The IsShow guard keeps repeated taps from stacking several code-input menus.
    /// </summary>
    void OnCode()
    {
        if (false == FlexibleMenu<MenuInputCode>.IsShow)
        {
            FlexibleMenu<MenuInputCode>.Create(
                "UI/Ieod/MenuInputCode",
                null,
                Vector3.one,
                new Vector3(0.0f, 0.0f, -10.0f),
                Quaternion.identity);
        }
    }

    void OnCheckIn()
    {
    }
	
    void OnPlay()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GAME_MODE_SELECT);
    }

    /// <summary>
    /// The preference marks the racer tips as seen. The current state is saved in
    /// MenuTopNav.m_StateFrom before switching, so the racer screen knows where it was opened from.
    /// </summary>
    void OnRacer()
    {
        PlayerPrefs.SetInt("IsShowRacerButtonTips", 1);
        
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.RACER);

        RedPoint.Touch("RacerButton", false);
    }

    /// <summary>
    /// Invoke looks up OnDelayModify by its name as a string, so renaming that method breaks this
    /// call without a compile error.
    /// </summary>
    public void OnModify()
    {
        Invoke("OnDelayModify",0.3f);
    }

    /// <summary>
    /// A time-limited vehicle with remaining valid time gets a popup and no state change. Otherwise
    /// the state is set to MODI first. VEHICLE_TYPE_ALL sets MODI again,
    /// VEHICLE_TYPE_ONLY_NEW_BIE_OPEN moves on to REFITTING, and any other type stays in MODI.
    /// </summary>
    void OnDelayModify()
    {
        uint itemId = Garage.Instance.m_TotalCarsList[Garage.Instance.m_CurrentIndex];
        if (ssVehicleData.m_VehicleList[itemId].m_ItemType == Protocol.ItemDBType.ITEM_TYPE_TIMELIMIT_VEHICLE && ssVehicleData.m_VehicleList[itemId].m_ValidTime > 0)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, string.Format(Localization.instance.Get("TipsFormat_5359"), Localization.instance.Get("Done")));
            return;
        }

        MenuGarageMod.FeatureType = MenuGarageMod.FEATURE_TYPE.NORMAL_FEATURE;
        MenuGarageMod.isFromMenuLobbyFlag = true;

        MenuGarage.m_BackTo = ViewGarage.UIState.HOME;

        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MODI);

        // 根据类型加载车库或炸发动机车库.
        if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_ALL)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MODI);
        }
        else if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_ONLY_NEW_BIE_OPEN)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.REFITTING);
        }

        ssPlayerProfile.Instance.TouchRedPoint("VehicleButton");
        ViewGarage.m_PreviousUIModiState = ViewGarage.UIState.HOME;
    }

    void OnGarage()
    {
        MenuGarage.m_BackTo = ViewGarage.UIState.HOME;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);

        ssPlayerProfile.Instance.TouchRedPoint("VehicleButton");
    }

    /// <summary>
    /// A guild ID of 0 means the player has no guild, so the join screen opens. Members get the
    /// guild home screen plus a message-push request.
    /// </summary>
    void OnMotorcade()
    {
        ssMotorcadeData.m_AgreeJoinGuildRedPoint = false;

        if (ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID == 0)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_JOIN);
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
            ssMotorcadeData.ReqEnableMsgPush(Protocol.GUILD_MSGPUSH_TYPE.GUILD_MSGPUSH_TYPE_INVALID);
        }
    }

    // 游戏大厅，登陆奖励按钮
    public void OnShowLoginTask()
    {
        // A null config or a zero bDayNum counts as "no config". In that case a request is sent
        // and the cache is read again at once. The menu opens only if the cache is already filled
        // at that point, because ResponseGetAccLoginCfg stores the config but does not open the
        // menu itself.
        Protocol.MonthAccLoginTaskInfo cfg = null;
        cfg = ssLoginAwardData.GetLoginAwardCfg();
        if (cfg != null && cfg.bDayNum != 0)
        {
            MenuLoginAward view = MenuComponent<MenuLoginAward>.Create(
            null,
            ViewGarage.Instance.gameObject,
            ViewGarage.Instance.m_UICamera,
            "UI/Normal/MenuLoginAward",
            true);
            if (view != null)
            {
                view.OnShowLoginAward(cfg);
            }
        }
        else
        {
            RequestReqGetAccLoginCfg();

            cfg = ssLoginAwardData.GetLoginAwardCfg();
            if (cfg != null && cfg.bDayNum != 0)
            {
                MenuLoginAward view = MenuComponent<MenuLoginAward>.Create(
                null,
                ViewGarage.Instance.gameObject,
                 ViewGarage.Instance.m_UICamera,
                "UI/Normal/MenuLoginAward",
                true);
                if (view != null)
                {
                    view.OnShowLoginAward(cfg);
                }
            }
        }
    }
#region[google play services]
	/// <summary>
	/// When not logged in, starts the chain Initialize, CheckGMSInstall, OnCheckGoolgePlay, Setup,
	/// OnGooglePlaySetup, which ends by setting isGooglePlayHasLogined. The callbacks do not update
	/// the connect and connected objects; those change on the next RebuildWidget or tap.
	/// </summary>
	void OnConnectGooglePlay()
	{
		ssLogger.Log("ssGame.isGooglePlayHasLogined is:"+ssGame.isGooglePlayHasLogined);
		if (false == ssGame.isGooglePlayHasLogined)
		{
			TransScr.ReportEvent("google_report_switch_open", true);
			googlePlayConnect.SetActive(true);
			googlePlayConnected.SetActive(false);
			//Check Goolge Paly Service
			GameService.Initialize();
			GameService.CheckGMSInstall(OnCheckGoolgePlay);
		}
		else if (true == ssGame.isGooglePlayHasLogined)
		{
			googlePlayConnect.SetActive(false);
			googlePlayConnected.SetActive(true);
		}
		ssLogger.Log("ssGame.isGooglePlayHasLogined is:"+ssGame.isGooglePlayHasLogined);
	}

	void OnCheckGoolgePlay(IMResult result)
	{
		UnityEngine.Debug.LogWarning ("GooglePlayService Check result is: " + result.RetCode);
		
		// A RetCode of 1 is the only value treated as success, both here and in OnGooglePlaySetup.
		// Any other code marks Google Play as not installed and not logged in.
		if(result.RetCode == 1)
		{
			ViewSplash.isGooglePlayInstall = true;
			ssLogger.LogWarning ("Start to set up google play services");
			GameService.Setup(OnGooglePlaySetup);
		}
		else
		{
			ViewSplash.isGooglePlayInstall = false;
			ssLogger.LogWarning ("GooglePlayService check failed!");
			ssGame.isGooglePlayHasLogined = false;
		}
	}

	/// <summary>
	/// setUpResult is built but not read; only the logged line and the login flag come out of this
	/// callback.
	/// </summary>
	void OnGooglePlaySetup(IMResult result)
	{
		string setUpResult = "set up result : " + result.RetCode;
		ssLogger.LogWarning ("GooglePlay Setup result is: " + result.RetCode);
		
		if(result.RetCode == 1)
		{
			ssGame.isGooglePlayHasLogined = true;
		}
		else
		{
			ssGame.isGooglePlayHasLogined = false;
		}
	}

	void OnAchieve()
	{
		ssLogger.LogWarning ("Start to ShowAchieves!");
		GameService.ShowAchieves ();
	}

	void OnLeaderBoard()
	{
		ssLogger.LogWarning ("Start to ShowLeaderBoard!");
		// The leaderboard shown is the one whose key MenuMedal exposes.
		GameService.ShowLeaderBoard (MenuMedal.LeaderBoardLanmezaKeyString);
	}
#region [登陆奖励]
    /// <summary>
    /// A loading overlay is created after the send and released first thing in
    /// ResponseGetAccLoginCfg, whether the response succeeds or fails.
    /// </summary>
    public void RequestReqGetAccLoginCfg()
    {
        Protocol.CSMsg stMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_REQ_GET_GLOBAL_CFG);
        Protocol.CSReqGetGlobalCfgPara stReqPara = stMsg.stMsgPara.stCSReqGetGlobalCfgPara;
        stReqPara.ullFlag = 0x1000;
        Network.Instance.SendCSMsg(ref stMsg, ResponseGetAccLoginCfg);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// On a network success plus a successful server result with the update flag equal to 1, four
    /// fields are copied into a new config. The config is cached only when bDayNum is non-zero;
    /// otherwise an error popup appears. A failed server result, or a successful one whose update
    /// flag is not 1, shows the tips string built from the result info. A network failure goes to
    /// the default error handler.
    /// </summary>
    public void ResponseGetAccLoginCfg(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Succeed)
        {
            Protocol.CSResGetGlobalCfgPara stGetCfg = msg.stMsgPara.stCSResGetGlobalCfgPara;
            // 更新.
            if (ssUtil.IsSuccessfulResponse(stGetCfg.stResultInfo) && stGetCfg.bNeedUpdateMonthAccLoginTaskInfo == 1)
            {
                Protocol.MonthAccLoginTaskInfo stUpdatePara = new Protocol.MonthAccLoginTaskInfo();
                stUpdatePara.bAlreadyTakenAwardToday = stGetCfg.stMonthAccLoginTaskInfo.bAlreadyTakenAwardToday;
                stUpdatePara.astAwardInfo = stGetCfg.stMonthAccLoginTaskInfo.astAwardInfo;
                stUpdatePara.bCurAwardIdx = stGetCfg.stMonthAccLoginTaskInfo.bCurAwardIdx;
                stUpdatePara.bDayNum = stGetCfg.stMonthAccLoginTaskInfo.bDayNum;

                if (stUpdatePara.bDayNum != 0)
                {
                    ssLoginAwardData.SetLoginAwardCfg(stUpdatePara);
                }
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("ResponseGetAccLoginCfg_Error"));
                }
            }
            else
            {
                MenuPopUp.Create(
                    MenuPopUp.eStyle.Done,
                    ssUtil.GetTipsString(stGetCfg.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
#endregion
	#endregion
    /// <summary>
    /// Unity calls this with paused false when the app resumes, so the feedback count is refreshed
    /// each time the player returns.
    /// </summary>
    public void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            ssPlayerInfo.RefreshFeedbackCount();
        }
    }
}
