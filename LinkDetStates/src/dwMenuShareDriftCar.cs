/*
 * Shows a share screen for one drift car and sends a screenshot of it to a social platform. Each
 * of the four share buttons sets m_iShareType (1 to 4) and runs OnShareClick. OnShareClick swaps
 * the normal UI for the share overlay, plays the snap effect and schedules StartSnap after
 * m_fStartSnapDelayTime. StartSnap takes a screenshot to a file, and its completion callback
 * SnapSharePicDone restores the UI and hands off to OnShareToPlat. The static m_carItemID and
 * fromState are read by RebuildWidget and OnBackHome, so they are set from outside before the menu
 * is used.
 */
using System;
using UnityEngine;

public class dwMenuShareDriftCar : MenuComponent<dwMenuShareDriftCar>
{
	public static uint m_carItemID;

	public float m_fStartSnapDelayTime = 1.5f;

	private bool m_bSharingProc;

	public AudioClip m_snapSound;

	private string mSavedFilePath;

	public GameObject m_ShowBottom;

	public GameObject m_ShowBottomL;

	public GameObject m_ShowBottomR;

	public GameObject m_ShowTop;

	public GameObject m_Back;

	public GameObject m_WXPanel;

	public GameObject m_QQPanel;

	public GameObject m_SnapEff;

	public GameObject m_VipFlag;

	public UILabel m_CarName;

	public UITiledSprite m_CarStar;

	public GameObject m_objShowBottomL;

	private int m_iShareType = 1;

	public uint m_starWidth = 27u;

	public uint m_starHeight = 28u;

	public static ViewGarage.UIState fromState = ViewGarage.UIState.STATE_NULL;

	public void OnBackHome()
	{
		// Falls back to the drift-world garage when no return state was stored, then clears
		// fromState so the next opening starts from that default again.
		ViewGarage.UIState nextState = (fromState != ViewGarage.UIState.STATE_NULL) ? fromState : ViewGarage.UIState.DRIFTWORLD_GARAGE;
		ViewGarage.Instance.SetUIState(nextState);
		fromState = ViewGarage.UIState.STATE_NULL;
		if ((bool)Garage.Instance)
		{
			Garage.Instance.RefreshDriftCarGarage();
		}
	}

	private void OnShareClick()
	{
		// Only group shares (types 2 and 4) check whether this car may still be shared; a refused
		// car gets a popup and the method stops before any UI changes.
		if (IsSendToGroup())
		{
			bool canShare = Share.IsCarCanShare(m_carItemID);
			if (!canShare)
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, Localization.instance.Get("ShareCar_Shared"), new object[0]);
				return;
			}
		}
		_SetShareObjsActive(true);
		_SetNormalObjsActive(false);
		m_SnapEff.SetActiveRecursively(true);
		ssAudioManager.PlaySfx(m_snapSound);
		Garage.Instance.EnableTouchRot(false);
		// StartSnap runs by name after the delay, so the capture is taken with the share overlay
		// already shown.
		Invoke("StartSnap", m_fStartSnapDelayTime);
	}

	private void StartSnap()
	{
		// Old .bin captures are deleted first, and the new name uses DateTime ticks, so each share
		// writes a fresh file that _SendToPlat later reads through mSavedFilePath.
		ssUtil.DeleteFiles(Utility.streamingAssetsPath, "*.bin");
		mSavedFilePath = Utility.streamingAssetsPath + "/" + DateTime.Now.Ticks + ".bin";
		ScreenCapture.Instance.StartScreenShoot(SnapSharePicDone, mSavedFilePath);
	}

	private void SnapSharePicDone()
	{
		_SetShareObjsActive(false);
		_SetNormalObjsActive(true);
		OnShareToPlat();
	}

	private void OnShareToPlat()
	{
		_SendToPlat(true);
		if (IsSendToGroup())
		{
			// Group shares append the car ID at index wCarNum of the player's show-off list and
			// then raise the count.
			Protocol.ShowOffCarIDArray stShowOffCarIDArray = ssPlayerInfo.m_SelfPlayerBaseInfo.stShowOffCarIDArray;
			stShowOffCarIDArray.CarID[stShowOffCarIDArray.wCarNum] = m_carItemID;
			stShowOffCarIDArray.wCarNum++;
		}
		m_bSharingProc = false;
	}

	public override void RebuildWidget()
	{
		m_bSharingProc = false;
		mSavedFilePath = Utility.streamingAssetsPath + "/tmp.bin";
		_SetCarInfo();
		_SetShareObjsActive(false);
		_SetNormalObjsActive(true);
		m_SnapEff.SetActiveRecursively(false);
	}

	private bool IsSendToGroup()
	{
		// Types 2 and 4 come from the QQAll and WXAll buttons; 1 and 3 come from the single-target
		// ones.
		if (m_iShareType == 2 || m_iShareType == 4)
		{
			return true;
		}
		return false;
	}

	private void _SendToPlat(bool bScreenShot)
	{
		// The second argument is true for types 1 and 3 and false for the group types 2 and 4;
		// otherwise all four pass the same share kind, screenshot flag, file path and car ID.
		switch (m_iShareType)
		{
		case 1:
			Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.ENMSNSSHARE_WARCARCELL, true, bScreenShot, mSavedFilePath, m_carItemID);
			break;
		case 2:
			Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.ENMSNSSHARE_WARCARCELL, false, bScreenShot, mSavedFilePath, m_carItemID);
			break;
		case 3:
			Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.ENMSNSSHARE_WARCARCELL, true, bScreenShot, mSavedFilePath, m_carItemID);
			break;
		case 4:
			Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.ENMSNSSHARE_WARCARCELL, false, bScreenShot, mSavedFilePath, m_carItemID);
			break;
		}
	}

	public void OnShareQQOne()
	{
		m_iShareType = 1;
		OnShareClick();
	}

	public void OnShareQQAll()
	{
		m_iShareType = 2;
		OnShareClick();
	}

	public void OnShareWXOne()
	{
		m_iShareType = 3;
		OnShareClick();
	}

	public void OnShareWXAll()
	{
		m_iShareType = 4;
		OnShareClick();
	}

	private void _SetShareObjsActive(bool bAct)
	{
		m_ShowBottom.SetActiveRecursively(bAct);
		m_ShowBottomL.SetActiveRecursively(bAct);
		m_ShowBottomR.SetActiveRecursively(bAct);
		_ShowTop(bAct);
		// Runs after the recursive activation above, so players below VIP level 1 do not see the
		// flag on the share overlay.
		if (ssVipData.m_VipLevel < 1)
		{
			m_VipFlag.SetActiveRecursively(false);
		}
	}

	private void _SetNormalObjsActive(bool bAct)
	{
		m_Back.SetActiveRecursively(bAct);
		// Both panels are switched off first; only the WX panel comes back, and only when normal
		// UI is being shown and WX was the last selected platform.
		m_WXPanel.SetActiveRecursively(false);
		m_QQPanel.SetActiveRecursively(false);
		if (bAct && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
		{
			m_WXPanel.SetActiveRecursively(true);
		}
		ViewBroadcast.SetVisibleState(bAct);
	}

	private void _SetCarInfo()
	{
		SSRes.DriftCarBase driftCarBase = dwDriftCarCfg.GetDriftCarBase(m_carItemID);
		if (driftCarBase != null)
		{
			// The tiled star sprite gets one star width per star, e.g. 3 stars with the default
			// sizes gives 81 by 28.
			m_CarStar.transform.localScale = new Vector3(m_starWidth * driftCarBase.bStar, m_starHeight, 1f);
		}
		m_CarName.text = Localization.instance.Get("Thing_Name_" + m_carItemID);
		Protocol.PlayerVisibleBaseInfo stVisibleInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
		if (stVisibleInfo != null)
		{
			string text = StringUtility.UTF8BytesToString(ref stVisibleInfo.szName);
			m_objShowBottomL.transform.FindChild("Name").GetComponent<UILabel>().text = text;
			UITexture component = m_objShowBottomL.transform.FindChild("Portrait").GetComponent<UITexture>();
			ssNetTextureMgr.Instance.GetPortraitByID(stVisibleInfo.stID.dwUID, ref component);
		}
		if (ssVipData.m_VipLevel < 1)
		{
			m_VipFlag.SetActiveRecursively(false);
		}
	}

	private void _ShowTop(bool bShow)
	{
		m_ShowTop.SetActiveRecursively(bShow);
	}
}
