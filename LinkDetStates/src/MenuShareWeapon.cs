/*
 * A weapon-sharing menu that takes a share request from a click, screenshots the screen and hands
 * the capture to the share platform. Each click handler sets m_iShareType (1–5) and calls
 * OnShareClick, which checks the one-time share rule, a share still in progress and a possible
 * share award before calling ContinueShare. ContinueShare switches to the share layout and plays
 * the snap effect, then after a delay StartSnap captures the screen to a new timestamped file.
 * SnapSharePicDone restores the normal layout. It then asks the server first for types 2 and 4
 * (the answer arrives in OnResponseSeverShare) and otherwise sends straight away through
 * _SendToPlat. RebuildWidget resets the state and fills the weapon stats shown in the capture.
 */
using UnityEngine;
using System;

//分享武器菜单
public class MenuShareWeapon : MenuComponent<MenuShareWeapon>
{
	/// <summary>
	/// Cleared in RebuildWidget and after every server share reply.
	/// </summary>
	private bool m_bSharingProc = false;		//确认状态

	public AudioClip	m_snapSound = null;
	/// <summary>
	/// Seconds that ContinueShare waits before Invoke runs StartSnap, while the snap effect plays.
	/// </summary>
	public float		m_fStartSnapDelayTime = 1.5f;
	
	/// <summary>
	/// The capture file that _SendToPlat passes on; StartSnap replaces it with a new timestamped
	/// path for each share.
	/// </summary>
	private string mSavedFilePath = "";
	
	public GameObject m_ShowBottom;
	public GameObject m_ShowBottomL;
	public GameObject m_ShowBottomR;
	public GameObject m_ShowTop;
	public GameObject m_Back;
	public GameObject m_WXPanel = null;
	public GameObject m_QQPanel = null;
	public GameObject m_FBPanel = null;
	public GameObject m_SnapEff = null;
	public GameObject m_ConnPanel = null;
	public GameObject m_VipFlag = null;
	public GameObject m_objShowBottomL = null;

	/// <summary>
	/// Set by each click handler right before OnShareClick; the default is 1.
	/// </summary>
	private int m_iShareType = 1;
	
	//1 分享到QQ 好友
	//2 分享到QQZone
	//3 分享到微信 好友
	//4 分享到微信朋友圈
	//5 分享到FB
	
	public void OnBackHome()
	{
		ViewGarage.Instance.SetUIState( ViewGarage.UIState.ARSENAL );
	}
	
	void OnShareClick()
	{
		//分享到朋友圈和FB的武器只能分享一次
		if (m_iShareType == 2 || m_iShareType == 4 || m_iShareType == 5)
		{
			uint id = Arsenal.Instance.m_SelectedWeaponID;
			if (Share.IsWeaponCanShare (id) == false)
			{
				MenuPopUp.Create (MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, Localization.instance.Get("ShareWeapon_Shared"));
				return;
			}
		}		
		// While the platform share flag is set, the click is dropped and a three-second tip is
		// shown instead.
		if (WGPlatform.Instance.shareflag)
		{
			MenuTip.ShowTip( Localization.instance.Get("ShareProcessing"), UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black, false, 3 );
			return;
		}
		
		int iAwardNum = WGPlatform.queryShareAwardNum();
		// The award prompt appears only when the last platform is Facebook and awards remain; its
		// OK path runs requestShareAward, which also continues the share.
		if (iAwardNum > 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
		{
			MenuPopUp.Create( MenuPopUp.eStyle.OkCancel, requestShareAward, null, Localization.instance.Get("ShareScoreAwardTip") );
			return;
		}

		ContinueShare ();

	}
	
	void requestShareAward()
	{
		Protocol.CSMsg msg = null;
		
		// The award reply is handled by WGPlatform.getShareAward; the share continues without
		// waiting for it.
		msg = ssProtocolUtility.BuildCSMsg( Protocol.CSMSGIDS.CS_MSGID_SNS_SHARE_AWARD_REQ );
		Protocol.CSReqSNSShareAwardPara para = msg.stMsgPara.stReqSNSShareAwardPara;
		
		Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(WGPlatform.getShareAward));
		
		ContinueShare();
	}
	
	void ContinueShare()
	{
		_SetShareObjsActive( true );
		_SetNormalObjsActive( false );
		m_SnapEff.SetActiveRecursively( true );
		ssAudioManager.PlaySfx(m_snapSound);		
		// Invoke looks up the method by name, so renaming StartSnap breaks the delayed call
		// without any compile error.
		Invoke ("StartSnap", m_fStartSnapDelayTime);
	}
	
	void StartSnap()
	{
		//清除老文件
		ssUtil.DeleteFiles(Utility.streamingAssetsPath, "*.bin");
		
		// Tick-based names give each capture a fresh file rather than reusing the tmp.bin path set
		// in RebuildWidget.
		mSavedFilePath = Utility.streamingAssetsPath + @"/" + System.DateTime.Now.Ticks.ToString() + @".bin";
		// The capture completes later; SnapSharePicDone is the completion callback.
		ScreenCapture.Instance.StartScreenShoot(SnapSharePicDone, mSavedFilePath);
	}
	
	void SnapSharePicDone()
	{
		_SetShareObjsActive(false);
		_SetNormalObjsActive(true);
		bool bGroup = IsSendToGroup ();
		if (bGroup)		//朋友圈分享和QQ全屏分享先向服务器消息，由服务器检测
		{
			Share.RequestServerWeaponShare (Arsenal.Instance.m_SelectedWeaponID, bGroup);
		}
		else
		{
			_SendToPlat (true);
		}
	}
	
	/// <summary>
	/// Handles the server's verdict on a group share; the weapon is sent and recorded only when the
	/// server allows it.
	/// </summary>
	public void OnResponseSeverShare( bool bCanShare )
	{
		if( bCanShare )
		{
			//分享成功
        		_SendToPlat( true );
				
				Protocol.ShowOffWeaponIDArray stWeaponArray = ssPlayerInfo.m_SelfPlayerBaseInfo.stShowOffWeaponIDArray;
				// Appends the selected weapon at index wWeaponNum and then advances the count,
				// keeping the array and its count in step.
				stWeaponArray.WeaponID[stWeaponArray.wWeaponNum] = Arsenal.Instance.m_SelectedWeaponID;
				stWeaponArray.wWeaponNum++;
		}

		m_bSharingProc = false;
	}
	
	bool NeedAskServerBeforeSend()
	{
		if( IsAndroidQQ() )
		{
			return false;
		}
		return true;
	}
	
	bool IsAndroidQQ()
	{
		if(WGPlatform.LastSelectedPlat == WGPlatform.ePlat.QQPLATID)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resets the menu to its normal layout and fills the weapon panel for the currently selected
	/// weapon.
	/// </summary>
	public override void RebuildWidget()
	{
		m_bSharingProc = false;
		
		mSavedFilePath = Utility.streamingAssetsPath + @"/tmp.bin";
		_SetWeaponInfo();
		
		_SetShareObjsActive( false );
		_SetNormalObjsActive( true );
		m_SnapEff.SetActiveRecursively( false );
	}
	
	/// <summary>
	/// Only types 2 and 4 return true; type 5 skips the server check and is sent directly.
	/// </summary>
	bool IsSendToGroup()
	{
		if (m_iShareType == 2 || m_iShareType == 4)
		{
			return true;
		}
		return false;
	}
	
	void _SendToPlat( bool bScreenShot )
	{
		uint wID = Arsenal.Instance.m_SelectedWeaponID;
		// The boolean argument is true for types 1 and 3 and false for types 2, 4 and 5; any other
		// value sends nothing.
		switch( m_iShareType )
		{
		case 1:
			Share.SNSShareInfo( Protocol.ENMOPENPLATTIPSTYPE.ENM_OPENPLATTIPSTYPE_WEAPON_SHARE, true,bScreenShot, mSavedFilePath, wID );
			break;
		case 2:
			Share.SNSShareInfo( Protocol.ENMOPENPLATTIPSTYPE.ENM_OPENPLATTIPSTYPE_WEAPON_SHARE, false,bScreenShot, mSavedFilePath, wID );
			break;
		case 3:
			Share.SNSShareInfo( Protocol.ENMOPENPLATTIPSTYPE.ENM_OPENPLATTIPSTYPE_WEAPON_SHARE, true,bScreenShot, mSavedFilePath, wID );
			break;
		case 4:
			Share.SNSShareInfo( Protocol.ENMOPENPLATTIPSTYPE.ENM_OPENPLATTIPSTYPE_WEAPON_SHARE, false,bScreenShot, mSavedFilePath, wID );
			break;
		case 5:
			Share.SNSShareInfo( Protocol.ENMOPENPLATTIPSTYPE.ENM_OPENPLATTIPSTYPE_WEAPON_SHARE, false,bScreenShot, mSavedFilePath, wID );
			break;
		}
	}
	
	//- Click
	public void OnShareQQOne()
	{
		m_iShareType = 1;
		OnShareClick ();
	}
	
	public void OnShareQQAll()
	{
		m_iShareType = 2;
		OnShareClick ();
	}
	
	public void OnShareWXOne()
	{
		m_iShareType = 3;
		OnShareClick ();
	}
	
	public void OnShareWXAll()
	{
		m_iShareType = 4;
		OnShareClick ();
	}
	
	public void OnShareFB()
	{
		m_iShareType = 5;
		OnShareClick ();
	}
	
	/// <summary>
	/// Reports the bind event, switches the login channel to Guest, then binds Facebook with
	/// MenuSetting.ConnectSucc as the callback.
	/// </summary>
	void ConnectToFB()
	{
		TransScr.ReportEvent("ShareWeaponFBBind", true);
		Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMLogin>.Instance.SetChannel("Guest");
		Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMLogin>.Instance.Bind("Facebook", MenuSetting.ConnectSucc); 
	}
	
	/// <summary>
	/// Shows or hides the share overlay; the VIP flag is forced off for levels below 1 whatever
	/// bAct is.
	/// </summary>
	void _SetShareObjsActive( bool bAct )
	{
		m_ShowBottom.SetActiveRecursively( bAct );
		m_ShowBottomL.SetActiveRecursively( bAct );
		m_ShowBottomR.SetActiveRecursively( bAct );
		m_ShowTop.SetActiveRecursively( bAct );
		
		//非vip隐藏VIP图标
		if (ssVipData.m_VipLevel < 1)
		{
			m_VipFlag.SetActiveRecursively(false);
		}
		
	}
	
	void _SetNormalObjsActive( bool bAct )
	{
		m_Back.SetActiveRecursively( bAct );
		
		// All platform panels are hidden first, so at most one is shown afterwards, chosen by
		// LastSelectedPlat.
		m_WXPanel.SetActiveRecursively( false );
		m_QQPanel.SetActiveRecursively( false );
		m_FBPanel.SetActiveRecursively( false );
		m_ConnPanel.SetActiveRecursively( false );
		
		if( bAct )
		{
			if( WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX )
			{
				m_WXPanel.SetActiveRecursively( true );
			}
			else if( WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK )
			{
				m_FBPanel.SetActiveRecursively( true );
			}
			else if( WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
			{
				m_ConnPanel.SetActiveRecursively( true );
			}
			
			// A Zalo login that went through the Facebook channel also gets the Facebook panel.
			if( WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO && ssGame.ZaloLoginChannel == ssUtil.ZaloChannelFBLogin )
			{
				m_FBPanel.SetActiveRecursively( true );
			}
		}
		
		ViewBroadcast.SetVisibleState( bAct );
	}
	
	/// <summary>
	/// Fills the player's name, portrait, weapon name, level, and damage and fire-rate stats for
	/// the selected weapon.
	/// </summary>
	void _SetWeaponInfo()
	{
		Protocol.PlayerVisibleBaseInfo stVisible = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
		string strName = StringUtility.UTF8BytesToString(ref stVisible.szName);
		m_objShowBottomL.transform.FindChild("Name").GetComponent<UILabel>().text = strName;
		UITexture tex = m_objShowBottomL.transform.FindChild("Portrait").GetComponent<UITexture>();
		ssNetTextureMgr.Instance.GetPortraitByID( stVisible.stID.dwUID, ref tex, false);
		
		//非vip隐藏VIP图标
		if (ssVipData.m_VipLevel < 1)
		{
			m_VipFlag.SetActiveRecursively(false);
		}
		m_ShowTop.transform.FindChild("WeaponName").GetComponent<UILabel>()
			.text = StringUtility.UTF8BytesToString(ref ssPlayerProfile.Instance.GetCommodity(Arsenal.Instance.m_SelectedWeaponID).szName);
		
		Protocol.WeaponInfo weaponInfo = ssWeaponInfo.QueryWeaponInfo(Arsenal.Instance.m_SelectedWeaponID);
		uint maxWeaponLevel = ssPlayerProfile.Instance.GetFlightModeWeaponMaxLevel(Arsenal.Instance.m_SelectedWeaponID);
		// Shown as current/max, e.g. level 3 of 10 reads "3/10".
		m_ShowTop.transform.FindChild("LabelWeaponLevel").GetComponent<UILabel>().text = string.Format("{0}/{1}",weaponInfo.bLevel,maxWeaponLevel);
		
		SSRes.FlightModeWeaponLevel weaponMaxLv = ssPlayerProfile.Instance.GetFlightModeWeaponLevel(Arsenal.Instance.m_SelectedWeaponID, maxWeaponLevel);
		m_ShowTop.transform.FindChild("MaxDamage").GetComponent<UILabel>().text = string.Format("{0}MAX", weaponMaxLv.dwDisplayDamage);
		m_ShowTop.transform.FindChild("MaxSpeed").GetComponent<UILabel>().text = string.Format("{0}MAX", weaponMaxLv.dwDisplayFireRate);
		SSRes.FlightModeWeaponLevel weaponLevel = ssPlayerProfile.Instance.GetFlightModeWeaponLevel(Arsenal.Instance.m_SelectedWeaponID, weaponInfo.bLevel);
		
		// The bars show current over max, e.g. damage 120 against a max of 300 fills 0.4.
		m_ShowTop.transform.FindChild("FilledSpriteHarm").GetComponent<UIFilledSprite>().fillAmount = (float)weaponLevel.dwDisplayDamage/(float)weaponMaxLv.dwDisplayDamage;
		m_ShowTop.transform.FindChild("FilledSpriteSpeed").GetComponent<UIFilledSprite>().fillAmount = (float)weaponLevel.dwDisplayFireRate/(float)weaponMaxLv.dwDisplayFireRate;
		
		// Below max level each label shows the current value plus the next level's gain, e.g. 120
		// and 150 give "120+30". At max level it shows the max value alone.
		if (weaponInfo.bLevel < maxWeaponLevel)
		{
			SSRes.FlightModeWeaponLevel weaponNextLevel = ssPlayerProfile.Instance.GetFlightModeWeaponLevel(Arsenal.Instance.m_SelectedWeaponID, weaponInfo.bLevel + 1u);
			m_ShowTop.transform.FindChild("CurrentDamage").GetComponent<UILabel>().text = string.Format("{0}+{1}", weaponLevel.dwDisplayDamage, weaponNextLevel.dwDisplayDamage - weaponLevel.dwDisplayDamage);
			m_ShowTop.transform.FindChild("CurrentSpeed").GetComponent<UILabel>().text = string.Format("{0}+{1}", weaponLevel.dwDisplayFireRate, weaponNextLevel.dwDisplayFireRate - weaponLevel.dwDisplayFireRate);
		}
		else
		{
			m_ShowTop.transform.FindChild("CurrentDamage").GetComponent<UILabel>().text = string.Format("{0}", weaponMaxLv.dwDisplayDamage);
			m_ShowTop.transform.FindChild("CurrentSpeed").GetComponent<UILabel>().text = string.Format("{0}", weaponMaxLv.dwDisplayFireRate);
		}
	}
}
