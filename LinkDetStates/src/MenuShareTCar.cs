/*
 * Freezes the garage view on a T car and shares a screenshot showing its class, stars and skills.
 * PhotoTcar switches to the share layout, fills the card through RebuildWidget and schedules
 * StartSnap. The capture callback SetTimeStop brings back the buttons and sets the game time scale
 * to 0. A share button then sets m_iShareType and calls StartToShare, which resumes time, sends
 * non-group shares through _SendToPlat and sends group shares to the server first.
 * OnResponseSeverShare and OnBackHome close the flow by destroying this menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoBuf;
using Tencent.iMSDK;
using System.Linq;



public class MenuShareTCar : MenuComponent<MenuShareTCar>
{
    private bool m_bSharingProc = false;
    public AudioClip m_snapSound;
    public GameObject m_ShowBottom = null;
    public GameObject m_ShowBottomL = null;
    public GameObject m_ShowBottomR = null;
    public GameObject m_ShowTop = null;

    public GameObject m_Back = null;


    public GameObject m_WXPanel = null;   
	public GameObject m_QQPanel = null;   
	public GameObject m_SnapEff = null;
    public GameObject m_VipFlag = null;
    public UISprite m_Class = null;
    public UILabel m_CarStar = null;
    public UILabel m_CarName = null;
    public GameObject m_Skill1 = null;
    public GameObject m_Skill2 = null;
    public GameObject m_Skill3 = null;

    public GameObject m_TcarInfo = null;

    RenderTexture renderTex;

    public float m_fStartSnapDelayTime = 0.1f;
    private int m_iShareType = 1;

    string mSavedFilePath = null;

    /// <summary>
    /// RebuildWidget runs after the share objects are switched on, so _SetCarInfo still gets the
    /// last word and can hide m_ShowTop when car or skill data is missing. OnBackHome clears the
    /// isInShareTCar flag set here.
    /// </summary>
    public void PhotoTcar()
    {
        ViewBroadcast.SetVisibleState(false);

		if(MenuViewCar.HasInstance)
		{
			MenuViewCar.Instance.isInShareTCar = true;
		}
		Visable(true);
        SetShareObjsActive(true);
        SetNormalObjsActive(false);
        m_SnapEff.SetActiveRecursively(true);
        RebuildWidget();

         
        ssAudioManager.PlaySfx(m_snapSound);
        // Invoke looks up StartSnap by its name string after a fixed 0.2 seconds.
        Invoke("StartSnap", 0.2f);
    }

    private void StartSnap()
    {
        // Old .bin captures are deleted before the tick-stamped name is made. That name replaces
        // the tmp.bin path set by RebuildWidget a moment earlier.
        ssUtil.DeleteFiles(Utility.streamingAssetsPath, "*.bin");

        mSavedFilePath = Utility.streamingAssetsPath + "/" + System.DateTime.Now.Ticks + ".bin";
        ScreenCapture.Instance.StartScreenShoot(SetTimeStop, mSavedFilePath);
    }
    
    /// <summary>
    /// Capture callback. The share buttons return while the share layout stays on, and time scale 0
    /// holds the scene still until StartToShare or OnBackHome sets it back to 1.
    /// </summary>
    void SetTimeStop()
    {
        SetNormalObjsActive(true);
        ssUtil.SetGameTimeScale(0);
    }

    /// <summary>
    /// Time resumes before any check, so even a rejected group share leaves the scene running.
    /// Types 2 and 4 must pass Share.IsCarCanShare and then go to Share.RequestSeverShare instead
    /// of being sent here.
    /// </summary>
    private void StartToShare()
    {
        ssUtil.SetGameTimeScale(1);
        uint calrID = GetThisCarID();
        if (m_iShareType == 2 || m_iShareType == 4)
        {
            bool bCanShare = Share.IsCarCanShare( calrID );
            
            if( !bCanShare )
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, Localization.instance.Get("ShareTCar_Shared"));
                return;
            }
        }

        bool sendToGroup = IsSendToGroup();

        List<uint> ready = Garage.Instance.m_TotalCarsList;

        if (sendToGroup)
        {
            Share.RequestSeverShare(calrID, sendToGroup);
        }
        else
        {
            if (MenuShareTCar.HasInstance)
            {
                _SendToPlat(true);
            }
        }
    }

    /// <summary>
    /// An approved send appends the car ID to the show-off array at wCarNum and raises the count.
    /// In every case the menu then closes through OnBackHome.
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
        m_bSharingProc = false;

        OnBackHome();
        
    }

    private Boolean NeedAskServerBeforeSend()
    {
        if (IsAndroidQQ())
        {
            return false;
        }
        return true;

    }
    
    private Boolean IsAndroidQQ()
    {
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.QQPLATID)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Refills the card and sets the default tmp.bin path. Visibility changes only where
    /// _SetCarInfo makes them.
    /// </summary>
    public override void RebuildWidget()
    {
        m_bSharingProc = false;

        _SetCarInfo();

        mSavedFilePath = Utility.streamingAssetsPath + "/tmp.bin";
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
    /// Only types 1 to 4 send anything, and any other value falls through without a call.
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
      
    }

    public void OnShareQQOne()
    {
        m_iShareType = 1;
        StartToShare();
    }

    public void OnShareQQAll()
    {
        m_iShareType = 2;
        StartToShare();
    }

    public void OnShareWXOne()
    {
        m_iShareType = 3;
        StartToShare();
    }

    public void OnShareWXAll()
    {
        m_iShareType = 4;
        StartToShare();
    }

    private void SetShareObjsActive(bool bAct)
    {
        m_ShowBottomL.SetActiveRecursively(bAct);
        m_ShowBottomR.SetActiveRecursively(bAct);
        m_ShowTop.SetActiveRecursively(bAct);

      
        if (ssVipData.m_VipLevel < 1)  
        {
            m_VipFlag.SetActiveRecursively(false);
        }
    }

    private void SetNormalObjsActive(bool bAct)
    {
        // ui & panel
        m_Back.SetActiveRecursively(bAct);
		// Both platform panels go off first, and only WX gets its panel back when bAct is true.
		m_WXPanel.SetActiveRecursively (false);
		m_QQPanel.SetActiveRecursively (false);

        if (bAct && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
        {
			m_WXPanel.SetActiveRecursively(true);
        }
    }

    private void _SetCarInfo()
    {
	   // The three skill objects start hidden, and skill slots are shown further down only for
	   // skills that can be filled.
	   m_Skill1.SetActiveRecursively ( false );
	   m_Skill2.SetActiveRecursively ( false );
	   m_Skill3.SetActiveRecursively ( false );

        List<uint> ready = Garage.Instance.m_TotalCarsList;

        if (ready.Count > 0)
        {

            uint id = ready[Garage.Instance.m_CurrentIndex];

            Protocol.VEHICLE_TYPE eType = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[id].bVehicleType;

            // Class sprite and star text are set only for T cars. For example, chRate 1 gives
            // ClassT1 and X3. The name is set for any type.
            if (eType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_T)
            {
                sbyte val = ssGame.Instance.m_PlayerProfile.m_VehicleData[id].chRate;

                string curClass = "Class" + val;

                curClass = "ClassT" + val.ToString();

                if (m_Class)
                    m_Class.spriteName = curClass;

                if (m_CarStar)
                    m_CarStar.text = "X" + (val + 2);

            }

            m_CarName.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[id].szName);
        }
        else
        {
            m_ShowTop.SetActiveRecursively(false);
            ssLogger.LogWarning("MenuShareTcar: Tcar info Error!");
        }

        Protocol.PlayerVisibleBaseInfo my = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
        string myName = ssUtil.ShortName(ref my.szName, 9);
        // The label child is found by a name built from m_ShowBottomL's own name, MenuShareTCar_
        // plus that name plus _Name, so renaming that object breaks the lookup.
        string labelName = "MenuShareTCar_" + m_ShowBottomL.name + "_Name";
        m_ShowBottomL.transform.FindChild(labelName).GetComponent<UILabel>().text = myName;
        UITexture tUIPortrait = m_ShowBottomL.transform.FindChild("Portrait").GetComponent<UITexture>();
        ssNetTextureMgr.Instance.GetPortraitByID(my.stID.dwUID, ref tUIPortrait, false);

        if (ssVipData.m_VipLevel <= 0)
        {
            m_VipFlag.SetActiveRecursively(false);
        }

        // The check uses the level table and the skill table, since the skills come from
        // m_TCarSkillData.
        if (ssPlayerProfile.Instance.m_TCarLevelData.ContainsKey(Garage.Instance.m_CurrentSelectedCarID)
            && ssPlayerProfile.Instance.m_TCarSkillData.ContainsKey(Garage.Instance.m_CurrentSelectedCarID))
        {
            // Skill entries are walked in reverse of the table's enumeration order, and the first
            // config of each non-empty entry is used. i names the next slot, TCarSkill1,
            // TCarSkill2 and so on, and advances only when a slot was filled, so skipped entries
            // leave no gap.
            var rSkillLevelData = Enumerable.Reverse(ssPlayerProfile.Instance.m_TCarSkillData[Garage.Instance.m_CurrentSelectedCarID]);

            int i = 1;
            foreach (var carSkillLvl in rSkillLevelData)
            {
                uint idCur = Garage.Instance.m_CurrentSelectedCarID;
                if (ssPlayerProfile.Instance.m_TCarSkillData[idCur][carSkillLvl.Key].Count > 0)
                {
                    SSRes.TCarSkill curTSkillCfgInfo = ssPlayerProfile.Instance.m_TCarSkillData[idCur][carSkillLvl.Key][0];
                    var CurVehicleInfo = ssVehicleData.QueryVehicleInfo(idCur);
                    string labelPrefix = "TCarSkill" + i;

                    if (m_TcarInfo)
                    {
                        GameObject objTSkill = m_TcarInfo.transform.Find(labelPrefix).gameObject;
                        if (objTSkill && CurVehicleInfo != null)
                        {
                            objTSkill.SetActiveRecursively(true);
                            UISprite objSkill = objTSkill.transform.Find("Skill").GetComponent<UISprite>();
                            if (objSkill)
                            {
                                objSkill.spriteName = curTSkillCfgInfo.wSkillID.ToString();

                                // A skill whose bUnlock is above the car's refit level is drawn at
                                // about 18% alpha, for example refit level 2 with bUnlock 3. Other
                                // skills are fully opaque.
                                if (CurVehicleInfo.bRefitLevel < (uint)curTSkillCfgInfo.bUnlock)
                                {
                                    objSkill.color = new Color(1, 1, 1, 0.1767f);
                                }
                                else
                                {
                                    objSkill.color = new Color(1, 1, 1, 1);
                                }
                            }
                            string labelName2 = "MenuShareTCar_" + objTSkill.name + "_Label";
                            UILabel objLabel = objTSkill.transform.Find(labelName2).GetComponent<UILabel>();
                            if (objLabel)
                            {
                                objLabel.text = StringUtility.UTF8BytesToString(ref curTSkillCfgInfo.szName);
                            }
                            i++;
                        }
                    }
                }
            }
        }
        else
        {
            m_ShowTop.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Restores the time scale if the capture froze it, then clears and rebuilds MenuViewCar. It
    /// then destroys this menu, which also fires OnDisable and turns touch rotation back on.
    /// </summary>
    public void OnBackHome()
    {
		if(Time.timeScale < 1)
		{
			ssUtil.SetGameTimeScale(1);
		}
		if(MenuViewCar.HasInstance)
		{
			MenuViewCar.Instance.isInShareTCar = false;
			MenuViewCar.Instance.RebuildWidget();	
		}

		Destroy(gameObject);
        ViewBroadcast.SetVisibleState(true);
    }

    /// <summary>
    /// OnEnable and OnDisable pair up so garage touch rotation stays off while this menu is
    /// enabled. The null check covers a garage that no longer exists.
    /// </summary>
    private void OnEnable()
    {
        if (Garage.Instance != null)
        {
            Garage.Instance.EnableTouchRot(false);
        }
    }

    private void OnDisable()
    {
        if (Garage.Instance != null)
        {
            Garage.Instance.EnableTouchRot(true);
        }
    }
}
