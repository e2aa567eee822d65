/*
 * Photographs the car selected in the garage with a stat card and passes the picture to
 * Share.SNSShareInfo. Each share button stores a share type in m_iShareType and calls
 * OnShareClick. OnShareClick can stop early, or ask about a share award, before it reaches
 * ContinueShare. ContinueShare switches to the share layout and schedules StartSnap, which writes
 * a screenshot to a fresh .bin file whose path _SendToPlat hands on. RebuildWidget refills the
 * card and restores the normal layout, and every car lookup reads Garage.Instance.m_TotalCarsList
 * at m_CurrentIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoBuf;
using Tencent.iMSDK;



public class MenuShareCar : MenuComponent<MenuShareCar>
{
    private bool m_bSharingProc = false;
    public AudioClip m_snapSound;
    /// <summary>
    /// Seconds ContinueShare waits after showing the share layout and snap effect before StartSnap
    /// captures the screen.
    /// </summary>
    public float m_fStartSnapDelayTime = 1.5f;
    /// <summary>
    /// Screenshot path given to Share.SNSShareInfo. RebuildWidget resets it to tmp.bin and each
    /// StartSnap replaces it with a tick-stamped name.
    /// </summary>
    string mSavedFilePath = null;
    public GameObject m_ShowBottom = null;
    public GameObject m_ShowBottomL = null;
    public GameObject m_ShowBottomR = null;
    public GameObject m_ShowTop = null;

    public GameObject m_Back = null;


    public GameObject m_WXPanel = null;   
    public GameObject m_QQPanel = null;   
    public GameObject m_SnapEff = null;
    public GameObject m_FBPanel = null;   
	public GameObject m_GuestPanel = null;

    public GameObject m_VipFlag = null;
    public UISprite m_ClassFlag = null;
    public UISprite m_Class = null;
    public UILabel m_CarName = null;
    public UIFilledSprite m_Progress1 = null;
    public UIFilledSprite m_Progress2 = null;
    public UIFilledSprite m_Progress3 = null;
    public UIFilledSprite m_Progress4 = null;

    public UnityEngine.GameObject m_objNormalCarShow = null;
    public UnityEngine.GameObject m_objRCarShow = null;

    public GameObject m_objShowBottomL = null;

    /// <summary>
    /// Share target set by the OnShare* handlers just before OnShareClick. Types 2 and 4 are group
    /// shares that must pass Share.IsCarCanShare. Types 1 and 3 pass true as SNSShareInfo's second
    /// argument, and types 2, 4 and 5 pass false.
    /// </summary>
    private int m_iShareType = 1;

    public void OnBackHome()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
    }

    /// <summary>
    /// Any share button comes here first. A group share of a car that Share.IsCarCanShare rejects
    /// shows the ShareCar_Shared popup, and a share already flagged by WGPlatform.shareflag shows a
    /// tip. Both cases return before any UI changes.
    /// </summary>
    private void OnShareClick()
    {
        if (m_iShareType == 2 || m_iShareType == 4 )
        {
            uint calrID = GetThisCarID();
            bool bCanShare = Share.IsCarCanShare( calrID );
                
            if( !bCanShare )
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, Localization.instance.Get("ShareCar_Shared"));
                return;
            }

        }
        if (WGPlatform.Instance.shareflag == true)
        {
            MenuTip.ShowTip(Localization.instance.Get("ShareProcessing"), UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black);
            return;
        }
        
     
        int awardnum = WGPlatform.queryShareAwardNum();

        // With pending share awards on the FACEBOOK platform, the OK/Cancel popup runs
        // requestShareAward, which itself calls ContinueShare, so on this path the capture starts
        // only through that callback.
        if (awardnum > 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, requestShareAward, null, Localization.instance.Get("ShareCarAwardTip"));
        }
        else
        {
            ContinueShare();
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
    

    public void OnShareFB()
    {
        m_iShareType = 5;
        OnShareClick();
    }

    /// <summary>
    /// Sends CS_REQUEST_SHARE_AWARD with WGPlatform.getShareAward as the reply handler, then goes
    /// on with the capture at once without waiting for the reply.
    /// </summary>
    private void requestShareAward()
    {
        Protocol.CSMsg msg = null;
        msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_REQUEST_SHARE_AWARD);
        Protocol.CSReqSNSShareAwardPara para = msg.stMsgPara.stReqSNSShareAwardPara;
        Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(WGPlatform.getShareAward));
        ContinueShare();
    }

    private void ContinueShare()
    {
        _SetShareObjsActive(true);
        _SetNormalObjsActive(false);
        m_SnapEff.SetActiveRecursively(true);
        ssAudioManager.PlaySfx(m_snapSound);
        // Touch rotation is turned off so the car holds still for the picture. In this class it is
        // turned back on only in OnResponseSeverShare.
        Garage.Instance.EnableTouchRot(false);
        // Invoke finds StartSnap by its name string, so renaming that method silently stops the
        // capture.
        Invoke("StartSnap", m_fStartSnapDelayTime);
    }

    private void StartSnap()
    {

        // del files prev
        ssUtil.DeleteFiles(Utility.streamingAssetsPath, "*.bin");
        // Every .bin in streamingAssetsPath is deleted first so that only one capture stays on
        // disk. The tick count gives each new capture a different file name.
        mSavedFilePath = Utility.streamingAssetsPath + "/" + System.DateTime.Now.Ticks + ".bin";
        ScreenCapture.Instance.StartScreenShoot(SnapSharePicDone, mSavedFilePath);
    }
    /// <summary>
    /// Puts back the normal layout and hides the share-only objects, then hands the capture to
    /// _SendToPlat. Unlike OnResponseSeverShare, it records no show-off car.
    /// </summary>
    void SnapSharePicDone()
    {
        _SetShareObjsActive(false);
        _SetNormalObjsActive(true);

        bool sendToGroup = IsSendToGroup();

 
        List<uint> ready = Garage.Instance.m_TotalCarsList;
        uint current = ready[Garage.Instance.m_CurrentIndex];

        
        if (sendToGroup)
        {
            _SendToPlat(true);
        }
        else
        {
            if (MenuShareCar.HasInstance)
            {
                _SendToPlat(true);
            }
        }

    }

    /// <summary>
    /// On approval, sends the capture and appends the current car ID at index wCarNum of the
    /// player's show-off array, then raises the count. For example, with 2 cars stored, the ID goes
    /// to CarID[2] and wCarNum becomes 3. Touch rotation and m_bSharingProc are reset in either
    /// case.
    /// </summary>
    public void OnResponseSeverShare(bool bCanShare)
    {
        if (bCanShare)
        {

            _SendToPlat(true);
            List<uint> ready = Garage.Instance.m_TotalCarsList;
            uint current = ready[Garage.Instance.m_CurrentIndex];
            Protocol.ShowOffCarIDArray mySO = ssPlayerInfo.m_SelfPlayerBaseInfo.stShowOffCarIDArray;
            mySO.CarID[mySO.wCarNum] = current;
            mySO.wCarNum++;
        }
        Garage.Instance.EnableTouchRot(true);
        m_bSharingProc = false;
    }
    /// <summary>
    /// Goes back to the garage only if SHARE_CAR is still the current UI state, so a wake-up on any
    /// other screen changes nothing.
    /// </summary>
    public void OnWakeUp()
    {
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SHARE_CAR)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
        }
    }

    private Boolean NeedAskServerBeforeSend()
    {
        if (IsAndroidQQ())
        {
            return false;
        }
        return true;

    }
    
    /// <summary>
    /// Compares LastSelectedPlat with QQPLATID and nothing else.
    /// </summary>
    private Boolean IsAndroidQQ()
    {
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.QQPLATID)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the screen to its idle state. It refills the card, hides the share-only objects,
    /// shows the normal controls and platform panel, turns off the snap effect and resets the path
    /// to tmp.bin.
    /// </summary>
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
        if (m_iShareType == 2 || m_iShareType == 4)
        {
            return true;
        } 
        return false;
    }

    private uint GetThisCarID()
    { 
        List<uint> ready = Garage.Instance.m_TotalCarsList;
        uint current = ready[Garage.Instance.m_CurrentIndex];
        return current;
     }

    /// <summary>
    /// Maps m_iShareType to an SNSShareInfo call for the car at the current garage index. A type
    /// outside 1 to 5 sends nothing.
    /// </summary>
    void _SendToPlat(bool bScreenShot)
    {
        uint calrID = GetThisCarID();

        if (m_iShareType == 1) // QQ Friend invite
        {
            Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.ET_PLAT_INVITE, true, bScreenShot, mSavedFilePath, calrID );
        }
        else if (m_iShareType == 2) // QQ Group share
        {
            Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.ET_PLAT_INVITE, false, bScreenShot, mSavedFilePath, calrID );
        }
        else if (m_iShareType == 3) // WX friends
        {
            Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.ET_PLAT_INVITE, true, bScreenShot, mSavedFilePath, calrID );
        }
        else if (m_iShareType == 4) // WX Friends circle
        {
            Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.ET_PLAT_INVITE, false, bScreenShot, mSavedFilePath, calrID );
        }
		else if(m_iShareType == 5)
		{
			Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.ET_PLAT_INVITE, false, bScreenShot, mSavedFilePath, calrID );
		}
      
    }
 

    /// <summary>
    /// Reports the ShareCarFBBind event, sets the login channel to Guest, and asks the login
    /// singleton to bind a Facebook account with MenuSetting.ConnectSucc as the callback.
    /// </summary>
    private void ConnectToFB()
    {
        TransScr.ReportEvent("ShareCarFBBind", true);
        IMSingleton<IMLogin>.Instance.SetChannel("Guest");
        IMSingleton<IMLogin>.Instance.Bind("Facebook", MenuSetting.ConnectSucc); 
    }
    
    // show or hide ui when snap screenshoot
    void _SetShareObjsActive(bool bAct)
    {
        m_ShowBottom.SetActiveRecursively(bAct);
        m_ShowBottomL.SetActiveRecursively(bAct);
        m_ShowBottomR.SetActiveRecursively(bAct);
        _ShowTop(bAct);

        // Runs whatever bAct is, so the VIP flag is switched off for players below VIP level 1
        // each time the layout changes.
        if (ssVipData.m_VipLevel < 1)  
        {
            m_VipFlag.SetActiveRecursively(false);
        }
    }

    void _SetNormalObjsActive(bool bAct)
    {
        // ui & panel
        m_Back.SetActiveRecursively(bAct);
        // All platform panels go off first, so that when bAct is true only the panel matching
        // LastSelectedPlat comes back. ZALO with the FB login channel reuses the FB panel.
        m_WXPanel.SetActiveRecursively(false);
        m_QQPanel.SetActiveRecursively(false);
        m_FBPanel.SetActiveRecursively(false);
		m_GuestPanel.SetActiveRecursively(false);
        
        if( bAct )
        {
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                m_WXPanel.SetActiveRecursively(true);
            }
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                m_FBPanel.SetActiveRecursively(true);
            }
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
            {
                m_GuestPanel.SetActiveRecursively(true);
            }        
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO && ssGame.ZaloLoginChannel == ssUtil.ZaloChannelFBLogin)
            {
                m_FBPanel.SetActiveRecursively(true);
            }
        }
        
		// The broadcast view follows bAct, so it is hidden during the capture and shown again
		// afterwards.
		ViewBroadcast.SetVisibleState (bAct);
    }

    // CarShow
    private void _SetCarInfo()
    {
        List<uint> ready = Garage.Instance.m_TotalCarsList;

        
        // With an empty car list the car fields keep their old values, but the player name,
        // portrait and VIP flag below are still set.
        if (ready.Count > 0)
        {
          
            uint id = ready[Garage.Instance.m_CurrentIndex];

           SSRes.VehicleParam curCarParam = ssGame.Instance.m_PlayerProfile.m_VehicleData[id];

           Protocol.VEHICLE_TYPE eType = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[id].bVehicleType;

            sbyte val = ssGame.Instance.m_PlayerProfile.m_VehicleData[id].chRate;
            // The sprite name joins chRate with a type prefix. An R car with chRate 2 uses
            // ClassR2, a T car uses ClassT2 and a normal car uses Class2.
            string curClass = "Class" + val.ToString();
            if (eType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_R)
            {
                curClass = "ClassR" + val.ToString();
            }
            else if (eType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_T)
            {
                curClass = "ClassT" + val.ToString();
            }

            m_Class.spriteName = curClass;
          
            m_CarName.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[id].szName);

            SSRes.VehicleParam curVehicleParam = ssPlayerProfile.Instance.m_VehicleData[id];

            ssVehicleInfo id_info = ssVehicleData.m_VehicleList[id];



            // Normal cars get the four stat bars, and every other type, T included, goes to the
            // R-car skill panel.
            if (eType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_NORMAL)
            {
                _FillNormalCarShow(curVehicleParam, id_info);
            }
            else
            {
                _FillRCarShow(id, id_info);
            }
        }

        Protocol.PlayerVisibleBaseInfo my = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
        string myName = StringUtility.UTF8BytesToString(ref my.szName);
        // The Name and Portrait children must exist under m_objShowBottomL with these exact names.
        // The portrait is requested by the player's UID.
        m_objShowBottomL.transform.FindChild("Name").GetComponent<UILabel>().text = myName;
        UITexture tUIPortrait = m_objShowBottomL.transform.FindChild("Portrait").GetComponent<UITexture>();
        ssNetTextureMgr.Instance.GetPortraitByID(my.stID.dwUID, ref tUIPortrait, false);

    
        if (ssVipData.m_VipLevel <= 0)
        {
            m_VipFlag.SetActiveRecursively(false);
        }
       
    }

    /// <summary>
    /// Shows or hides the top card and, when shown, turns on exactly one of the two car panels by
    /// vehicle type. Hiding leaves the inner panels as they were.
    /// </summary>
    void _ShowTop(bool bShow)
    {
        m_ShowTop.SetActiveRecursively(bShow);
        if (bShow)
        {
            List<uint> ready = Garage.Instance.m_TotalCarsList;

            if (ready.Count > 0)
            {
                uint id = ready[Garage.Instance.m_CurrentIndex];
                Protocol.VEHICLE_TYPE eType = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[id].bVehicleType;

                if (eType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_NORMAL)
                {
                    m_objNormalCarShow.SetActiveRecursively(true);
                    m_objRCarShow.SetActiveRecursively(false);
                }
                else
                {
                    m_objNormalCarShow.SetActiveRecursively(false);
                    m_objRCarShow.SetActiveRecursively(true);
                }
            }
        }
    }

    /// <summary>
    /// Each enhancement level in EnhanceLvl[0..2] indexes its bar array, and the bar value is read
    /// as a percentage. For example, AccelCoefBar[3] = 75 fills m_Progress1 to 0.75. The mass bar
    /// uses one value with no level.
    /// </summary>
    void _FillNormalCarShow( SSRes.VehicleParam curVehicleParam, ssVehicleInfo CurVehicleInfo )
    {
        int iKitPower = 0;
        int iKitResistance = 0;
        int iKitController = 0;

        iKitPower = CurVehicleInfo.EnhanceLvl[0].Value;
        iKitResistance = CurVehicleInfo.EnhanceLvl[1].Value;
        iKitController = CurVehicleInfo.EnhanceLvl[2].Value;

        m_Progress1.fillAmount = (float)(curVehicleParam.AccelCoefBar[iKitPower]) / 100;
        m_Progress2.fillAmount = (float)(curVehicleParam.MaxSpeedBar[iKitResistance]) / 100;
        m_Progress3.fillAmount = (float)(curVehicleParam.GasConsumSpeedBar[iKitController]) / 100;
        m_Progress4.fillAmount = (float)(curVehicleParam.fMassBar) / 100;
    }

    void _FillRCarShow(uint dwCarId, ssVehicleInfo CurVehicleInfo)
    {
        if (CurVehicleInfo != null)
        {
            uint uiCurLevel = CurVehicleInfo.bRefitLevel;
            uint uiMaxLevel = ssGame.Instance.m_PlayerProfile.GetRCarMaxLevel(dwCarId);
            uint uiSkillID = ssGame.Instance.m_PlayerProfile.GetRCarSpecialSkillId(dwCarId);

            SSRes.RCarLevelCfg defaultCfg = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(dwCarId, 0);
            string szSkillName = string.Empty;
            string szSkillDesc = string.Empty;
            if (defaultCfg != null)
            {
                // Name and description come from localization keys built from the car ID, such as
                // RCarSkill_Name_ followed by the ID. They are fetched only when a level 0 config
                // exists.
                szSkillName = Localization.instance.Get("RCarSkill_Name_" + dwCarId);
                szSkillDesc = Localization.instance.Get("RCarSkill_Des_" + dwCarId);
            }

            float fCurValue = 0f;
            SSRes.RCarLevelCfg curCfg = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(dwCarId, uiCurLevel);
            if (curCfg != null)
            {
                // Current value is the current level's dwSkillPara1 divided by the level 0
                // dwSkillParaTranslated. For example, 300 / 100 = 3.
                fCurValue = ((float)curCfg.dwSkillPara1 / defaultCfg.dwSkillParaTranslated);
            }
            string fillDescStr;
            // The description is formatted only if it holds a {0} placeholder. It is filled with
            // the current value plus the default value scaled by the same divisor.
            if (szSkillDesc.Contains("{0}"))
                fillDescStr = string.Format(szSkillDesc, fCurValue + defaultCfg.fSkillDefaultValue / defaultCfg.dwSkillParaTranslated);
            else
                fillDescStr = szSkillDesc;

            m_objRCarShow.transform.FindChild("SkillInfo").GetComponent<UILabel>().text = fillDescStr;
            m_objRCarShow.transform.FindChild("SkillName").GetComponent<UILabel>().text = szSkillName + ":";

            string strLv = "Lv.";
            // Below the cap this reads Lv.cur/max, and at or above it Lv.Max. For example, level 3
            // of 10 gives Lv.3/10 and a bar fill of 0.3.
            if (uiCurLevel < uiMaxLevel)
            {
                strLv += uiCurLevel.ToString() + "/" + uiMaxLevel;
            }
            else
            {
                strLv += "Max";
            }
            m_objRCarShow.transform.FindChild("Level").GetComponent<UILabel>().text = strLv;

            m_objRCarShow.transform.FindChild("BarFilled").GetComponent<UIFilledSprite>().fillAmount = (float)uiCurLevel / uiMaxLevel;
        }
    }

}
