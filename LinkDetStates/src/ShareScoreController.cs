/*
 * Fills a post-race share page with the player's name, final score, best-record badge and car
 * details, then captures the screen and shows the share buttons only after the capture. Init
 * chooses the endless-mode layout (m_DFRoot plus a car model spawned out of view) or the normal
 * layout, hides the share buttons, calls Refresh and schedules ShootScreen 0.1 s later.
 * ShootScreen's capture callback turns the buttons for the last selected platform back on. Refresh
 * reads the single-race result and the player's base info, and RefreshCar fills either the relay
 * car slots or the single-car icon and class. The share handlers pass control to the end-of-race
 * menu, and Facebook sharing can first request a share award.
 */
using UnityEngine;
using System;

public class ShareScoreController: MonoBehaviour
{
	/// <summary>
	/// Hidden by Init in endless mode; m_DFRoot is hidden in every other mode.
	/// </summary>
	public GameObject m_NormalRoot;
	public GameObject m_DFRoot;
	/// <summary>
	/// Fields ending in 2 are the ones switched in the endless-mode branches of Refresh; the name,
	/// score, class and car-name ones among them are written in every mode.
	/// </summary>
	public UILabel PlayerName2;
	public UILabel CurrentScore2;
	public UITexture m_RacerIcon2;
	public UISprite CarClass2;
	public UILabel CarName2;
	public GameObject m_BestHistory2;
	public GameObject m_BestWeek2;
	public GameObject m_BestNormal2;

	public UILabel PlayerName;
	public UILabel PlayerNameRelay;
	public UILabel CurrentScore;
	public UITexture m_RacerIcon;
	public UITexture m_CarIcon;
	public UISprite CarClass;
	public UILabel lbVehicleName;
	public GameObject m_BestHistory;
	public GameObject m_BestWeek;
	public GameObject m_BestRoot;
	public UILabel lbShareToFriend;
	public UILabel lbShareToAll;
	public UIButton btShareToFriend;
	public UIButton btShareToAll;
	public UIButton btShareToFB;
	public UIButton btBack;
	public UISprite m_SharePlatIcon;
	public UISprite m_SharePlatZone;
	public GameObject m_NormalVipFlag;
	public GameObject m_RelayVipFlag;
	public GameObject m_Relay;
	public GameObject m_Normal;
	/// <summary>
	/// Set once the first capture has started, so later ShootScreen calls on this instance skip
	/// capturing and show the buttons at once.
	/// </summary>
	private bool mCaptureScreen = false;
	
	public GameObject m_CurCarObj;
	public GameObject StarModeLabel;

	/// <summary>
	/// Static, so the path of the latest capture stays readable without a reference to this
	/// component.
	/// </summary>
	public static string mSavedFilePath = null;
	
	public void Init()
	{
		if(ssPlayerInfo.m_RaceMode == Protocol.GameMode.EM_GAME_MODE_ENDLESS)
		{
			m_NormalRoot.SetActiveRecursively(false);
			if(null == m_CurCarObj)
			{
				// A model is spawned only if none is held yet, and it is placed at y = -100 to
				// keep it out of view; OnCloseSharePage destroys it. DontRequireReceiver means no
				// error if nothing handles the message.
				m_CurCarObj = Instantiate(ssPlayerProfile.Instance.GetVehiclePrefab(ssPlayerInfo.CurVehicleID, false)) as GameObject;
				m_CurCarObj.transform.position = new Vector3(0, -100, 0);
				m_CurCarObj.SendMessage("ImmediatelyTransform", false, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			m_DFRoot.SetActiveRecursively(false);
		}
		
		// The buttons stay hidden until ScreenCaptureDone turns them back on.
		HideAllShareBtn();
		Refresh();

		//--------show share button after screen capture done--------
		CoroutineManager.Invoke(this, "ShootScreen", 0.1f);
		//-------------------------
	}

	/// <summary>
	/// Deletes every .bin file in the streaming assets folder before naming the new file after the
	/// current tick count, so that folder holds the newest capture.
	/// </summary>
	private void ShootScreen()
	{
		if (!mCaptureScreen) {
			mSavedFilePath = Utility.streamingAssetsPath + "/tmp.bin";
			ssUtil.DeleteFiles (Utility.streamingAssetsPath, "*.bin");
			mSavedFilePath = Utility.streamingAssetsPath + "/" + System.DateTime.Now.Ticks.ToString () + ".bin";
			ScreenCapture.Instance.StartScreenShoot (new ScreenCapture.ScreenCaptureSuccessCallBack (ScreenCaptureDone), mSavedFilePath);
			mCaptureScreen = true;
		} else {
			ScreenCaptureDone ();
		}
	}

	void ScreenCaptureDone()
	{
		SetInputButtonVisible(true);
	}

	void HideAllShareBtn()
	{
		btShareToFriend.gameObject.SetActiveRecursively(false);
		btShareToAll.gameObject.SetActiveRecursively(false);
		btShareToFB.gameObject.SetActiveRecursively(false);
	}

	void SetInputButtonVisible(bool visible)
	{
		// Facebook needs only the one Facebook button. WeChat needs two calls, one for the moments
		// button and one for the friend button. On any other platform no button changes.
		if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
		{
			SetShareButtonVisible(visible, false);
		}
		else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
		{
			SetShareButtonVisible(visible, true);
			SetShareButtonVisible(visible, false);
		}
	}

	/// <summary>
	/// The back button is toggled together with the platform button, so it appears only after the
	/// capture.
	/// </summary>
	public void SetShareButtonVisible(bool visible, bool toAll)
	{
		btBack.gameObject.SetActiveRecursively(visible);
		if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
		{
			btShareToFB.gameObject.SetActiveRecursively(visible);
		}
		else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
		{
			if (toAll){
				btShareToAll.gameObject.SetActiveRecursively(visible);
			}
			else{
				btShareToFriend.gameObject.SetActiveRecursively(visible);
			}
		}
	}
	
	public void Refresh()
	{
		// The racer icon is loaded by ID, e.g. ID 12 loads "UI/RacerIcon/12"; an ID of 0 hides the
		// icon instead.
		Protocol.CSResEndGamePara para = ssGameData.m_SingleEndGameResult;
		Protocol.PlayerBaseInfo baeInfo = ssPlayerInfo.m_SelfPlayerBaseInfo;
		if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.EM_GAME_MODE_ENDLESS)
		{
			if (0<baeInfo.stVisibleInfo.dwCurRacerID)
			{
				m_RacerIcon2.mainTexture = Resources.Load("UI/RacerIcon/" + baeInfo.stVisibleInfo.dwCurRacerID.ToString()) as Texture;
			}
			else
			{
				m_RacerIcon2.gameObject.SetActiveRecursively(false);
			}
		}
		else
		{
			if (0<baeInfo.stVisibleInfo.dwCurRacerID)
			{
				m_RacerIcon.mainTexture = Resources.Load("UI/RacerIcon/" + baeInfo.stVisibleInfo.dwCurRacerID.ToString()) as Texture;
			}
			else
			{
				m_RacerIcon.gameObject.SetActiveRecursively(false);
			}
		}
		// The name bytes are decoded as UTF-8 once for each of the three labels.
		PlayerName.text = StringUtility.UTF8BytesToString(ref baeInfo.stVisibleInfo.szName);
		PlayerName2.text = StringUtility.UTF8BytesToString(ref baeInfo.stVisibleInfo.szName);
		PlayerNameRelay.text = StringUtility.UTF8BytesToString(ref baeInfo.stVisibleInfo.szName);
		
		// A new all-time best takes priority over a new weekly best; only the endless layout has a
		// third badge for neither.
		bool best = ssUtil.HasCertainInfo(para.dwFlag, Protocol.ENMENDGAMEFLAG.EM_NEW_BEST_HISTORY);
		bool best_week = ssUtil.HasCertainInfo(para.dwFlag, Protocol.ENMENDGAMEFLAG.EM_NEW_BEST_WEEK);
		if(((Protocol.GameMode)ssPlayerInfo.m_RaceMode == Protocol.GameMode.EM_GAME_MODE_ENDLESS))
		{
			if(best)
			{
				m_BestHistory2.SetActiveRecursively(true);
				m_BestWeek2.SetActiveRecursively(false);
				m_BestNormal2.SetActiveRecursively(false);
			}
			else if(best_week)
			{
				m_BestHistory2.SetActiveRecursively(false);
				m_BestWeek2.SetActiveRecursively(true);
				m_BestNormal2.SetActiveRecursively(false);
			}
			else
			{
				m_BestHistory2.SetActiveRecursively(false);
				m_BestWeek2.SetActiveRecursively(false);
				m_BestNormal2.SetActiveRecursively(true);
			}
		}
		else
		{
			if(best)
			{
				m_BestHistory.SetActiveRecursively(true);
				m_BestWeek.SetActiveRecursively(false);
			}
			else if(best_week)
			{
				m_BestHistory.SetActiveRecursively(false);
				m_BestWeek.SetActiveRecursively(true);
			}
			else
			{
				m_BestRoot.SetActiveRecursively(false);
			}
		}
		
		// In star mode the station's score type picks the sprite: nitro score shows "Star_Nitro"
		// and every other type shows "Star_Combo".
		if(ssPlayerInfo.m_RaceMode == Protocol.GameMode.EM_GAME_MODE_STAR)
		{
			StarModeLabel.SetActiveRecursively(true);
			Protocol.ENMSTARSCORETYPE station_type = new Protocol.ENMSTARSCORETYPE();
			station_type = (Protocol.ENMSTARSCORETYPE)ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg.dwScoreType;
			if(station_type == Protocol.ENMSTARSCORETYPE.EM_SCORETYPE_NITROSCORE)
				StarModeLabel.GetComponent<UISprite>().spriteName = "Star_Nitro";
			else
				StarModeLabel.GetComponent<UISprite>().spriteName = "Star_Combo";
		}
		else
		{
			StarModeLabel.SetActiveRecursively(false);
		}
		
		// The unsigned score is cast to long before formatting.
		CurrentScore.text = ssUtil.FmtNum((long)para.ullEnlareFinalScore);
		CurrentScore2.text = ssUtil.FmtNum((long)para.ullEnlareFinalScore);
		
		
		lbShareToFriend.text = Localization.instance.Get("ShareToFriend");
		lbShareToAll.text = Localization.instance.Get("ShareToMoments");
		
		// These sprite names are fixed, whatever platform was selected.
		m_SharePlatIcon.spriteName = "ShareCarIcon_WeChat";
		m_SharePlatZone.spriteName = "ShareCarIcon_Friend";
		// Resizes both sprites to their new sprite names.
		m_SharePlatZone.MakeSizePerfect();
		m_SharePlatIcon.MakeSizePerfect();
		
		RefreshCar();
	}
	
	/// <summary>
	/// Relay mode hides the normal panel and all four car slots, then fills one slot per relay
	/// vehicle. Other modes hide the relay panel and show the current vehicle's icon, class and
	/// name.
	/// </summary>
	private void RefreshCar()
	{
		Protocol.StartGameData gameData = ssPlayerInfo.Instance.StartGameDataParam;
		
		if(ssPlayerInfo.m_RaceMode == Protocol.GameMode.EM_GAME_MODE_RELAY)
		{
			m_Normal.SetActiveRecursively(false);
			
			(m_Relay.transform.Find("Car_Main")).gameObject.SetActiveRecursively(false);
			(m_Relay.transform.Find("Car1")).gameObject.SetActiveRecursively(false);
			(m_Relay.transform.Find("Car2")).gameObject.SetActiveRecursively(false);
			(m_Relay.transform.Find("Car3")).gameObject.SetActiveRecursively(false);

			////2辆车时第一棒位置摆到第二棒位置
			if(gameData.stRelayResStartGameInfo.bVehicleNum == 2){
				((m_Relay.transform.Find("Car1")).gameObject.transform.localPosition) = ((m_Relay.transform.Find("Car2")).gameObject.transform.localPosition);
			}

			// The master car goes to Car_Main and the others fill Car1 to Car3 in order; any
			// non-master car after the third gets no slot. E.g. 3 vehicles with the second as
			// master: vehicle 0 goes to Car1, vehicle 1 to Car_Main and vehicle 2 to Car2.
			uint CarIndex = 1;
			for(uint i = 0; i<ssVehicleRelayData.MAX_SLOT_NUM && i<gameData.stRelayResStartGameInfo.bVehicleNum; ++i)
			{
				Transform carTrans = null;
				if(0 < gameData.stRelayResStartGameInfo.astVehicleInfoArray[i].bIsMasterCar)
				{
					carTrans = m_Relay.transform.Find("Car_Main");
				}
				else if(4 > CarIndex)
				{
					carTrans = m_Relay.transform.Find("Car"+CarIndex.ToString());
					CarIndex++;
				}
				
				if(null != carTrans)
				{
					RefreshCarSlot(carTrans, i);
				}
			}
		}
		else
		{
			m_Relay.SetActiveRecursively(false);
			
			// The class sprite is "Class" + rate, with an R prefix for driving vehicles and a T
			// prefix for test vehicles; e.g. rate 3 on a driving vehicle gives "ClassR3".
			m_CarIcon.mainTexture = Resources.Load("UI/CarIconPic/" + ssPlayerInfo.CurVehicleID.ToString()) as Texture;
			sbyte rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[ssPlayerInfo.CurVehicleID].chRate;
			Protocol.VEHICLE_TYPE eType = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[ssPlayerInfo.CurVehicleID].bVehicleType;
			string classSprite = "Class" + rate.ToString ();
			
			if(eType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_DRIVING)
			{
				classSprite = "ClassR" + rate.ToString ();
			}
			else if(eType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_TEST)
			{
				classSprite = "ClassT" + rate.ToString ();
			}
			CarClass.spriteName = classSprite;
			
			CarClass2.spriteName = classSprite;
			CarName2.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[ssPlayerInfo.CurVehicleID].szName);
			lbVehicleName.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[ssPlayerInfo.CurVehicleID].szName);
		}
		
		// VIP flags are hidden at level 0 or below; a positive level leaves them as they were.
		if(ssVipData.m_VipLevel > 0)
		{
			
		}
		else
		{
			m_NormalVipFlag.SetActiveRecursively(false);
			m_RelayVipFlag.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Activates the slot and fills its Car_Name, CarIcon and CarClass children from the relay
	/// vehicle at index key. Vehicle ID 0 hides those three widgets; an ID missing from the vehicle
	/// data leaves them unchanged.
	/// </summary>
	void RefreshCarSlot(Transform trans , uint key)
	{
		(trans).gameObject.SetActiveRecursively(true);
		Protocol.StartGameData gameData = ssPlayerInfo.Instance.StartGameDataParam;
		
		UILabel lbVehicleName = (UILabel)(trans.Find("Car_Name")).GetComponent<UILabel>();
		UITexture VehicleIcon = (UITexture)(trans.Find("CarIcon")).GetComponent<UITexture>();
		UISprite VehicleRate = (UISprite)(trans.Find("CarClass")).GetComponent<UISprite>();
		
		uint dwVehicleID = gameData.stRelayResStartGameInfo.astVehicleInfoArray[key].stVehiclePhyParam.dwVehicleID;
		if(0 < dwVehicleID)
		{
			if(ssPlayerProfile.Instance.m_VehicleData.ContainsKey(dwVehicleID))
			{
				SSRes.VehicleParam VehicleData = ssPlayerProfile.Instance.m_VehicleData[dwVehicleID];
				
				lbVehicleName.text = StringUtility.UTF8BytesToString(ref VehicleData.szName);
				VehicleIcon.mainTexture = Resources.Load ("UI/CarIconPic/" + dwVehicleID.ToString()) as Texture;
				
				// The signed rate goes through byte, so the sprite name uses its unsigned 8-bit
				// value.
				uint rat = (byte)VehicleData.chRate;
				Protocol.VEHICLE_TYPE eType = (Protocol.VEHICLE_TYPE)VehicleData.bVehicleType;
				
				VehicleRate.spriteName = "Class" + rat.ToString();
			}
		}
		else
		{
			(lbVehicleName).gameObject.SetActiveRecursively(false);
			(VehicleIcon).gameObject.SetActiveRecursively(false);
			(VehicleRate).gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// The spawned endless-mode model is destroyed before the menu takes over.
	/// </summary>
	private void OnCloseSharePage()
	{
		if(null != m_CurCarObj)
		{
			Destroy(m_CurCarObj);
		}
		MenuComponent<MenuEndNormal>.Instance.OnCloseSharePage();
	}
	
	public void OnShareToFriend()
	{
		// Resets the background sprite's size before handing off to the menu; OnShareToAll does
		// the same with the timeline background.
		m_ShareToFriendBG.MakePixelPerfect();
		MenuComponent<MenuEndNormal>.Instance.OnShareToFriend();
	}
	
	public void OnShareToAll()
	{
		m_ShareToTimelineBG.MakePixelPerfect();
		MenuComponent<MenuEndNormal>.Instance.OnShareToAll();
	}
	
	public void OnShareFB()
	{
		// While a share is in progress, only a 3-second tip is shown.
		if (WGPlatform.Instance.shareflag)
		{
			MenuTip.ShowTip(Localization.instance.Get("ShareProcessing"), UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black, false, 3.0f);
			return;
  		}

		// If a share award is available on Facebook, a confirm popup runs requestShareAward;
		// otherwise sharing goes on directly.
		int num = WGPlatform.queryShareAwardNum();
		if (num > 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK) {
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, requestShareAward, null, Localization.instance.Get("ShareScoreAwardTip"));
		} else {
			ContinueShare();
		}	
	}

	/// <summary>
	/// Sends the award request with WGPlatform.getShareAward as the reply handler, then continues
	/// sharing without waiting for the reply.
	/// </summary>
	private void requestShareAward() {
		Protocol.CSMsg beginShareMsg = null;
		beginShareMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.INMSGID_CGMESSAGE_REQSNSSHAREAWARD_REQ);
		Protocol.CSReqSNSShareAwardPara reqAward = beginShareMsg.stMsgPara.stReqSNSShareAwardPara;
		Network.Instance.SendCSMsg(ref beginShareMsg, new CSMsgDelegate(WGPlatform.getShareAward), null);
		ContinueShare();
	}

	private void ContinueShare() {
		MenuComponent<MenuEndNormal>.Instance.OnShareFB();
	}

	private bool bIsShareToFriend = false;
	private bool bIsShareToTimeline = false;

	/// <summary>
	/// Resized in OnShareToFriend and OnShareToAll.
	/// </summary>
	public UISprite m_ShareToFriendBG;
	public UISprite m_ShareToTimelineBG;
}
