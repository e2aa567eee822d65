/*
 * Shows another player's profile inside the garage. Open resets the per-player state and sends a
 * visible-info request. ResponseGetPlayerInfo stores the reply in the static m_PlayerInfo and
 * builds the car lists, and RebuildWidget fills the labels, buttons and portrait from that reply.
 * RefreshVehicle draws the car at m_CurrentCarIndex in m_CarListSort, with its refit levels, PVP
 * skill slots and gem notches; OnLeft and OnRight step that index and the garage sketch car
 * follows it. Which panels appear depends on MenuTopNav.m_StateFrom, which Open sets, and on
 * whether PlayerID is the local player, a friend or a stranger.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuPlayerInfo : MenuComponent<MenuPlayerInfo>
{
    const string VEHICLE_NAME_KEYPREFIX = "Thing_Name_";

    public GameObject m_VipFlag;
    public GameObject m_NobleVipFlag;

    public UISprite uiQQVip;
    public GameObject QQVipBtn;
    public GameObject m_ButtonProfile;
    /// <summary>
    /// Refit data keyed by the mapped vehicle ID from ssVehicleInfo.MappingID, not the raw ID in
    /// the reply; filled only in ResponseGetPlayerInfo.
    /// </summary>
    Dictionary<uint, Protocol.VehicleRefit> m_CarList = new Dictionary<uint, Protocol.VehicleRefit>();
    /// <summary>
    /// Display order of the mapped vehicle IDs. This week's best-score vehicle is moved to the
    /// front when present, and m_CurrentCarIndex indexes this list.
    /// </summary>
    List<uint> m_CarListSort = new List<uint>();
    /// <summary>
    /// Active state of the garage sketch camera saved by CloseSketchCamera, so RestoreSketchCamera
    /// can put it back.
    /// </summary>
    public bool SketchCameraState = false;
    private SSRes.VehicleParam curVehiclePara;
    public GameObject m_objSendedMsgIcon;

    /// <summary>
    /// Index into m_CarListSort of the car on show; reset to 0 on each successful reply and moved
    /// by OnLeft, OnRight and RebuildCarIndex.
    /// </summary>
    int m_CurrentCarIndex;
    /// <summary>
    /// The random default message placed in the input box, kept so OnSubMsg2 can refuse to send it
    /// unedited.
    /// </summary>
    string DefaultMsgThisTime;

	/// <summary>
	/// One-shot name and portrait URL set by the four-argument Open; RebuildWidget reads them once
	/// and clears them, so they apply to a single rebuild only.
	/// </summary>
	public static string targetNickname = string.Empty;
	public static string targetImage = string.Empty;
	
	/// <summary>
	/// Static, so the last loaded player's data is shared by every instance; null from Open until a
	/// successful reply arrives.
	/// </summary>
	public static Protocol.PlayerVisibleBaseInfo m_PlayerInfo = null;
	
	public GameObjectGroup m_WorldPankPanel;
    public GameObject m_TipsNewVersion;

    public UILabel NameLabel;
    public UITexture Portrait;
    /// <summary>
    /// Portrait texture from the prefab, captured in Awake and restored on each Open and rebuild
    /// before any downloaded portrait is applied.
    /// </summary>
    Texture DefaultPortrait;
    public UILabel ScoreLabel;
    public UILabel NoScoreLabel;
    public UILabel LevelLabel;
    public UILabel Rate;
    public UIFilledSprite ExpProgress;
    public UIDraggablePanel ContentPanel;
    public GameObject ContentGo;
    public UIGrid ContentGrid;
    public UIToggleSwitch m_Switch1;
    public UIToggleSwitch m_Switch2;
    public Color SelColor;
    /// <summary>
    /// UID of the player being shown. It is the target of every request, message, invite and friend
    /// deletion here.
    /// </summary>
    uint PlayerID;
    public GameObject InputDlg;
    public UIInput input;
    public UILabel InputMsgLabel;
    public GameObject SendMsgBtn;
    public GameObject m_Crown;
    public UILabel m_Crown1;
    public UILabel m_Crown2;
    public UILabel m_Crown3;
    public UILabel m_CarLv1;
    public UILabel m_CarLv2;
    public UILabel m_CarLv3;
    public GameObject m_objNormalCarInfo;
    public GameObject m_objRCarInfo;
    public UILabel m_RCarLevel;
    public UILabel m_CarName;
    public UISprite m_CarClass;
    public UISprite m_CarClassFlag;
    public UILabel m_Longest;
    bool mbStranger;
    public UISprite m_RacerClass;
    public UILabel m_RacerClassText;
    public GameObject m_MatchReportButton;
    public GemNotch[] gemNotchList;
    public UILabel gemCombatValue;
    public UIGrid gemGrid;
    public GameObject m_NormalInfo;
    public GameObject m_PVPInfo;
    public GameObject m_SendMessage;
    public GameObject m_ButtonHonor;
    public GameObject m_ButtonMedal;
    public GameObject m_SkillSlot1;
    public GameObject m_SkillSlot2;
    public GameObject m_ButtonDelGuildFriend;
    public GameObject m_ButtonInviteFriend;
    public GameObject m_ButtonChatStart;

	/// <summary>
	/// Stores the caller's nickname and image first, because the other Open overload does not touch
	/// them and RebuildWidget consumes them.
	/// </summary>
	public void Open(uint ID, ViewGarage.UIState from, string nickname, string image)
	{
		targetNickname = nickname;
		targetImage = image;
		Open(ID, from);
	}

    /// <summary>
    /// Starts loading a player's profile. It does nothing while ssPlayerInfo reports a running
    /// task. Otherwise it records where the menu was opened from, clears the previous player's data
    /// and car lists, resets the portrait, and requests the new data.
    /// </summary>
    public void Open(uint ID, ViewGarage.UIState from, int remainSendMsgCount = 0, bool bStranger = false)
    {
        if (ssPlayerInfo.Instance == null) return;
        if (!ssPlayerInfo.Instance.IsTaskRunning)
        {
            // Must be set before the reply arrives, because RefreshVehicle, RebuildWidget and
            // AfterVisible choose the PVP layout and report button from it.
            MenuTopNav.m_StateFrom = from;
            
            m_PlayerInfo = null;
            m_CarList.Clear();
            m_CarListSort.Clear();

            mbStranger = bStranger;
			Portrait.mainTexture = DefaultPortrait;
			
            PlayerID = ID;
            RemainSendMsgCount = remainSendMsgCount;

            // The result comes back asynchronously in ResponseGetPlayerInfo; until then
            // m_PlayerInfo stays null.
            RequestGetPlayerInfo();
        }
    }

	/// <summary>
	/// Saves whether the sketch camera was active and then hides it; pair with RestoreSketchCamera,
	/// which otherwise restores the default false.
	/// </summary>
	public void CloseSketchCamera()
	{
		if (Garage.m_SketchCamera)
		{
			SketchCameraState = NGUITools.GetActive(Garage.m_SketchCamera);
			NGUITools.SetActive(Garage.m_SketchCamera, false);
		}
	}

	public void RestoreSketchCamera()
	{
		if (Garage.m_SketchCamera)
		{
			NGUITools.SetActive(Garage.m_SketchCamera, SketchCameraState);
		}
	}

    /// <summary>
    /// Only the first call captures the texture, so a later Awake cannot overwrite the default with
    /// a downloaded portrait.
    /// </summary>
    void Awake()
    {
        if (DefaultPortrait == null) DefaultPortrait = Portrait.mainTexture;
    }
    
    /// <summary>
    /// Redraws the car at m_CurrentCarIndex. If the index is outside m_CarListSort, the car block
    /// is skipped and currentID stays 0, so the gem lookup below matches only an entry whose
    /// vehicle ID is 0.
    /// </summary>
    void RefreshVehicle()
    {
        if (m_CarListSort != null && m_CurrentCarIndex >= 0 && m_CarListSort.Count > m_CurrentCarIndex)
		{
			// The new-version tip appears when the local profile has no thing data for this car
			// ID, i.e. the client does not know the vehicle.
			if(!ssPlayerProfile.Instance.m_ThingData.ContainsKey(m_CarListSort[m_CurrentCarIndex]))
			{
				m_TipsNewVersion.SetActiveRecursively(true);	
			}else{
				m_TipsNewVersion.SetActiveRecursively(false);	
			}
		}
        uint currentID = 0;
        
        if (m_CarListSort != null && m_CurrentCarIndex >= 0 && m_CarListSort.Count > m_CurrentCarIndex)
        {
            currentID = m_CarListSort[m_CurrentCarIndex];


            SSRes.VehicleParam para = ssPlayerProfile.Instance.GetVehicleParam(currentID);

            if (para != null)
            {
                m_CarName.text = StringUtility.UTF8BytesToString(ref para.szName);

				sbyte Rate = para.chRate;
				Protocol.VEHICLE_TYPE sType = (Protocol.VEHICLE_TYPE)(para.bVehicleType);
				// Sprite name from rate and type; for example rate 3 gives "Class3" for ordinary
				// cars, "ClassR3" for challenge cars and "ClassT3" for upgradable ones.
				string spriteString = "Class" + Rate.ToString();
				
				if(sType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_CHALLENGE)
				{
					spriteString = "ClassR" + Rate.ToString();
				}else if(sType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_NORMAL_CAN_UPGRADE)
				{
					spriteString = "ClassT" + Rate.ToString();
				}
                m_CarClass.spriteName = spriteString;
				m_CarClassFlag.spriteName = "ClassFlag" + Rate.ToString();
				
                // Without a refit entry for this ID, the level widgets keep whatever the previous
                // car showed.
                if (m_CarList.ContainsKey(currentID))
                {
                    Protocol.VehicleRefit refit = m_CarList[currentID];

                    if (sType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_NORMAL_CAN_UPGRADE)
                    {
                        m_objNormalCarInfo.SetActiveRecursively(true);
                        m_objRCarInfo.SetActiveRecursively(false);
                        // Component levels are stored zero-based and shown one-based: a stored 0
                        // reads "Lv1".
                        m_CarLv1.text = "Lv" + (refit.szComponentLevel[0] + 1);
                        m_CarLv2.text = "Lv" + (refit.szComponentLevel[1] + 1);
                        m_CarLv3.text = "Lv" + (refit.szComponentLevel[2] + 1);
                    }
                    else
                    {
                        m_objNormalCarInfo.SetActiveRecursively(false);
                        m_objRCarInfo.SetActiveRecursively(true);
                        m_RCarLevel.text = "Lv" + refit.bRefitLevel;
                    }
                }

                // Both skill slots are hidden first and reappear only for the item-race entry
                // point when this car is the player's last PVP vehicle.
                m_SkillSlot1.SetActiveRecursively(false);
                m_SkillSlot2.SetActiveRecursively(false);
                if (MenuTopNav.m_StateFrom == ViewGarage.UIState.MENU_FRIEND_IR &&
                    m_PlayerInfo != null &&
                    ssVehicleInfo.IsTheSame(currentID, m_PlayerInfo.stMultiPVPRecord.dwLastPVPVehicle))
                {
                    RefreshPVPSkillSlot(para);
                }
			}
		}

        //宝石数据
        Protocol.PlayerVisibleBaseInfo info = m_PlayerInfo;
        // Gem notches for the current car. The jewel entries' vehicle IDs were rewritten to mapped
        // IDs in ResponseGetPlayerInfo, so they compare directly with currentID.
        if (gemNotchList != null && info != null)
        {
            Protocol.VehicleJewelInfo jewelInfo = null;
            if (info.stVehicleJewelInfoArray.wVehicleJewelNum > 0)
            {
                for (int i = 0, iMax = info.stVehicleJewelInfoArray.wVehicleJewelNum; i < iMax; i++)
                {
                    Protocol.VehicleJewelInfo v = info.stVehicleJewelInfoArray.astVehicleJewelInfo[i];
                    if (v.dwVehicleID == currentID)
                    {
                        jewelInfo = v;
                        break;
                    }
                }
            }

            int max = gemNotchList.Length;
            if (jewelInfo != null && jewelInfo.bJewelVisibleInfoNum > 0)
            {
                // Sorts a copy of the array into a new list so the order in the stored reply is
                // not changed; the comparer puts known gems first by type.
                List<Protocol.JewelVisibleInfo> jewels = new List<Protocol.JewelVisibleInfo>(jewelInfo.astJewelVisibleInfo);
            	jewels.Sort(new JewelVisibleInfoComparer());
                // Loops over every element of the array rather than bJewelVisibleInfoNum, and
                // fills at most max notches.
                for (int i = 0; i < jewels.Count; i++ )
                {
                    Protocol.JewelVisibleInfo jewel = jewels[i];
                    // A slot with instance ID 0 shows the following gem's data instead. For
                    // example, with [empty, A, B] notch 0 shows A, notch 1 shows A and notch 2
                    // shows B.
                    if (jewel.ullInstanceID == 0 && (i + 1) < jewels.Count)
                    {
                        jewel = jewels[i + 1];
                    }
                    if (i < max)
                    {
                        if (gemNotchList[i] != null)
                        {
                            gemNotchList[i].gameObject.SetActiveRecursively(true);
                            gemNotchList[i].SetOtherGemData(jewel);
                        }
                    }
                }
            }

            // Hides the trailing notches beyond the gem count. With 5 notches and 3 gems, i is 2
            // and notches 4 and 3 are hidden. With no jewel entry all are hidden, and with more
            // gems than notches none are.
            for (int i = max - (jewelInfo == null ? 0 : jewelInfo.bJewelVisibleInfoNum), j = 1; j <= i; j++)
            {
                if (gemNotchList[max - j] != null)
                {
                    gemNotchList[max - j].gameObject.SetActiveRecursively(false);
                }
            }

            if (jewelInfo != null && gemGrid)
            {
                Vector3 pos = gemGrid.transform.localPosition;
                // Shifts the grid left to centre the visible notches: 3 gems give x = -1.3 * 2 =
                // -2.6, and 1 gem gives 0.
                pos.x = -1.3f * (Mathf.Min(max, jewelInfo.bJewelVisibleInfoNum) - 1);
                gemGrid.transform.localPosition = pos;
                gemGrid.Reposition();
            }
        }
    }

    /// <summary>
    /// Fills the two PVP skill slots from the player's last PVP record. A slot whose type on the
    /// vehicle is 0 stays hidden, as RefreshVehicle left it.
    /// </summary>
    void RefreshPVPSkillSlot(SSRes.VehicleParam para)
    {
        if (para == null || m_PlayerInfo == null)
            return;

        curVehiclePara = para;

        uint type;
        type = para.bPVPSlot1Type;
        if ( type > 0 )
        {
            RefreshPVPSkillType(m_SkillSlot1, m_PlayerInfo.stMultiPVPRecord.dwLastPVPSkillID1, m_PlayerInfo.stMultiPVPRecord.bLastPVPSkillLv1, type);
        }
        type = para.bPVPSlot2Type;
        if (type > 0)
        {
            RefreshPVPSkillType(m_SkillSlot2, m_PlayerInfo.stMultiPVPRecord.dwLastPVPSkillID2, m_PlayerInfo.stMultiPVPRecord.bLastPVPSkillLv2, type);
        }
    }

    /// <summary>
    /// Static so other menus can fill a skill slot too. It expects children named Slot, Slot/Name,
    /// Skill, Skill/Level, Skill/Name, Skill/Sprite and SlotType. Any missing child makes Find
    /// return null and the GetComponent call throws.
    /// </summary>
    public static void RefreshPVPSkillType(GameObject SkillSlot, uint SkillID, uint skillLevel, uint slotType)
    {
        SkillSlot.SetActiveRecursively(true);

        
        // With a skill equipped, the empty-slot view is hidden and the skill's level, name and
        // icon are shown; with SkillID 0 only the empty slot remains.
        if (SkillID > 0)
        {
            SkillSlot.transform.Find("Slot").gameObject.SetActiveRecursively(false);
            SkillSlot.transform.Find("Skill/Level").GetComponent<UILabel>().text = skillLevel.ToString();
            
            SSRes.PVPSkillParam skill = irPVPSkillData.GetPVPSkillParam(SkillID);
            if ( skill != null )
                {
                string s_sprite_name = "Skill/Name";
                SkillSlot.transform.Find(s_sprite_name).GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref skill.szPVPSkillName);
            }

            UISprite mSprite = SkillSlot.transform.Find("Skill/Sprite").GetComponent<UISprite>();
            // The icon sprite is named after the IR_PLAYER_SKILL enum member for the ID, so atlas
            // sprite names must match those enum names.
            mSprite.spriteName = ((Protocol.IR_PLAYER_SKILL)SkillID).ToString();
            mSprite.MakePixelPerfect();
            // Scales the pixel-perfect size by about 0.776 to fit the slot, keeping any scale
            // already on the transform.
            mSprite.transform.localScale = Vector3.Scale(new Vector3(0.77586f, 0.77586f, 1.0f), mSprite.transform.localScale);
        }
        else
        {
            SkillSlot.transform.Find("Skill").gameObject.SetActiveRecursively(false);
        }

        string s_name = "Slot/Name";
        UILabel SlotName = SkillSlot.transform.Find(s_name).GetComponent<UILabel>();
        // Types 1 to 4 and 100 have localized names; any other type leaves the label text
        // unchanged.
        switch ( slotType )
        {
            case 1:	//攻击槽
                SlotName.text = Localization.instance.Get("irPVPSkillSlot_Attack");
                break;
            case 2:	//防御槽
                SlotName.text = Localization.instance.Get("irPVPSkillSlot_Defense");
                break;
            case 3:	//辅助槽
                SlotName.text = Localization.instance.Get("irPVPSkillSlot_Speed");
                break;
            case 4:	//特殊槽
                SlotName.text = Localization.instance.Get("irPVPSkillSlot_Special");
                break;
            case 100:	//通用槽
                SlotName.text = Localization.instance.Get("irPVPSkillSlot_Common");
                break;
            default:break;
        }

        UISprite typ = SkillSlot.transform.Find("SlotType").GetComponent<UISprite>();
        // The frame sprite is named by type number; slot type 2 uses "skillSlot2".
        typ.spriteName = "skillSlot" + slotType.ToString();
        typ.MakePixelPerfect();
    }

    /// <summary>
    /// Swaps the normal profile widgets for the item-race PVP panel, showing best PVP score, total
    /// wins and the grade sprite for that best score.
    /// </summary>
    void ShowItemRacePVPInfo()
    {
        m_NormalInfo.SetActiveRecursively(false);
        m_SendMessage.SetActiveRecursively(false);
        m_ButtonHonor.SetActiveRecursively(false);
        m_ButtonMedal.SetActiveRecursively(false);

        m_PVPInfo.SetActiveRecursively(true);
        if (m_PlayerInfo != null)
        {
            m_PVPInfo.transform.Find("Score").GetComponent<UILabel>().text = m_PlayerInfo.stMultiPVPRecord.dwMaxPVPScore.ToString();
            m_PVPInfo.transform.Find("Win").GetComponent<UILabel>().text = m_PlayerInfo.stMultiPVPRecord.wAllWinNum.ToString();

            Protocol.SingleGrade grade = irPVPConfigData.GetPlayerPVPGrade(m_PlayerInfo.stMultiPVPRecord.dwMaxPVPScore);
            if ( grade != null )
            {
                string s_sprite_name = "spriteGrade";
                UISprite gradeSprite = m_PVPInfo.transform.Find(s_sprite_name).GetComponent<UISprite>();
                gradeSprite.spriteName = grade.bGradeID.ToString();
                gradeSprite.MakePixelPerfect();
                // The grade sprite is named by grade ID and shrunk to 0.687 of its pixel-perfect
                // size.
                gradeSprite.transform.localScale = Vector3.Scale(new Vector3(0.687f, 0.687f, 1.0f), gradeSprite.transform.localScale);
            }
        }
    }

    /// <summary>
    /// Fills every widget for the loaded player. It reads m_PlayerInfo without a null check, so it
    /// relies on a successful ResponseGetPlayerInfo having run first.
    /// </summary>
    public override void RebuildWidget()
    {
		// Reads the one-shot name and image and clears them at once, so a later rebuild falls back
		// to the friend, self or rank lookups below.
		string nickt = targetNickname;
		string imaget = targetImage;
		
		targetNickname = string.Empty;
		targetImage = string.Empty;
		
		NGUITools.SetActive( m_ButtonHonor, false );
        long Segments = 0;
        int Level = 0;

        //基础信息
        m_objSendedMsgIcon.SetActiveRecursively(false);
        Protocol.PlayerVisibleBaseInfo info = m_PlayerInfo;
        // Messaging is offered only to strangers with messages left; for oneself or a friend the
        // button is hidden and the crown moves 30 units right to fill the gap.
        if (PlayerID == ssPlayerInfo.ID || ssFriendData.m_FriendList.ContainsKey(PlayerID) )
        {
            SendMsgBtn.SetActiveRecursively(false);
            m_Crown.transform.Find("Crown").localPosition = new Vector3(30,0,0);
        }
        else
        {
            m_Crown.transform.Find("Crown").localPosition = new Vector3(0,0,0);
            if (RemainSendMsgCount > 0)

            {
                SendMsgBtn.SetActiveRecursively(true);
            }
            else
            {
                SendMsgBtn.SetActiveRecursively(false);
            }
        }

        m_Longest.text = String.Format(Localization.instance.Get("MaxSingleGameMileage"), m_PlayerInfo.dwMaxSingleGameMileage);
        m_Crown1.text = m_PlayerInfo.dwWeekGoldCrownCount.ToString();
        m_Crown2.text = m_PlayerInfo.dwWeekSilverCrownCount.ToString();
        m_Crown3.text = m_PlayerInfo.dwWeekBronzeCrownCount.ToString();

        // Runs after the send button and crown setup because it may show the skill slots and gem
        // notches for the first car.
        RefreshVehicle();

        Segments = (long)info.ullEnlareMaxSingleGameScore;
        
        long userExp = (long)info.ullExp;
        Level = ssPlayerProfile.Instance.CalcLevel(userExp);
        LevelLabel.text = Level.ToString();
        // Fraction of the way through the current level. For example, if GetExp(5) is 1000,
        // GetExp(6) is 1500 and exp is 1250, fillAmount is 0.5 and the label reads "50%".
        ExpProgress.fillAmount = (float)(userExp - ssPlayerProfile.Instance.GetExp(Level)) / (float)(ssPlayerProfile.Instance.GetExp(Level + 1) - ssPlayerProfile.Instance.GetExp(Level));
        Rate.text = Mathf.RoundToInt(ExpProgress.fillAmount * 100f).ToString() + "%";
                
        // A best score of 0 shows the no-score label instead of a number.
        if (Segments > 0)
        {
            NoScoreLabel.enabled = false;
            ScoreLabel.enabled = true;
            ScoreLabel.text = ssUtil.FmtNum(Segments);
        }
        else
        {
            NoScoreLabel.enabled = true;
            ScoreLabel.enabled = false;
        }
        
        InputDlg.SetActiveRecursively(false);
        Portrait.mainTexture = DefaultPortrait;

        Protocol.WRankItem mi = null;

		
		// Name and portrait come from the first source that has them: the one-shot values from
		// Open, the friend list, the local player, world rank, area rank, and finally the server
		// reply.
		if(!string.IsNullOrEmpty(nickt) || !string.IsNullOrEmpty(imaget))
		{
			NameLabel.text = nickt;
			ssNetTextureMgr.Instance.GetPortraitByUrl (imaget, PlayerID, ref Portrait, false);
		}else
		{
	        if (ssFriendData.m_FriendList.ContainsKey(PlayerID))
            {
                Protocol.PlayerVisibleBaseInfoForFriendList friendInfo = ssFriendData.m_FriendList[PlayerID];
                NameLabel.text = StringUtility.UTF8BytesToString(ref friendInfo.szName);
				ssNetTextureMgr.Instance.GetPortraitByUrl (StringUtility.UTF8BytesToString(ref friendInfo.szPlayerPotraitURL), PlayerID, ref Portrait, false);
			}else if (PlayerID == ssPlayerInfo.ID)
            {
	        	NameLabel.text = ssPlayerInfo.NickName;
				ssNetTextureMgr.Instance.GetPortraitByUrl (ssPlayerInfo.Portrait, PlayerID, ref Portrait, false);
	        }else if (ssWorldRankData.GetWorldRankByID(PlayerID, ref mi))
	        {
	            NameLabel.text = StringUtility.UTF8BytesToString(ref mi.szNickName);
				ssNetTextureMgr.Instance.GetPortraitByUrl (StringUtility.UTF8BytesToString(ref mi.szPotraitURL), PlayerID, ref Portrait, false);
	        }
	        else if (ssWorldRankData.GetAreaRankByID(PlayerID, ref mi))
	        {
	            NameLabel.text = StringUtility.UTF8BytesToString(ref mi.szNickName);
				ssNetTextureMgr.Instance.GetPortraitByUrl (StringUtility.UTF8BytesToString(ref mi.szPotraitURL), PlayerID, ref Portrait, false);
	        }
	        else
	        {
	            NameLabel.text = StringUtility.UTF8BytesToString(ref info.szName);
				ssNetTextureMgr.Instance.GetPortraitByUrl (StringUtility.UTF8BytesToString(ref info.szPlayerPotraitURL), PlayerID, ref Portrait, false);	
	        }
		}
		
		

        // VIP等级
        if (m_PlayerInfo.bVipLevel == 0)
        {
            m_VipFlag.SetActiveRecursively(false);
        }

        if (uiQQVip != null)
        {
            // The badge uses the viewed player's VIP level and is hidden at level 0.
            int level = ssUtil.GetQQVipLevelByUID(PlayerID);
            uiQQVip.spriteName = ssUtil.GetQQVipSpriteName(level);
            uiQQVip.gameObject.SetActive(level > 0);
        }

        if (QQVipBtn != null)
        {
            if (ssUtil.CanShouldShowQQVip())
            {
                QQVipBtn.SetActive(true);
                Transform label = QQVipBtn.transform.Find("QQVipLabel");
                if (label)
                {
                    UILabel uil = label.GetComponent<UILabel>();
                    // The button text depends on the local player's level, not the viewed
                    // player's: below 2 it offers to open, otherwise to renew.
                    int level = ssUtil.GetQQVipLevelByUID(ssPlayerInfo.ID);
                    if (level < 2)
                    {
                        uil.text = Localization.instance.Get("OpenSuperQQVip");
                    }
                    else
                    {
                        uil.text = Localization.instance.Get("RenewSuperQQVip");
                    }
                }
            }
            else
            {
                QQVipBtn.SetActive(false);
            }
        }

        // 贵族等级
        if (m_PlayerInfo.bNobleLevel == 0)
        {
            m_NobleVipFlag.SetActiveRecursively(false);
        }
        // Honor title ID 4, for example, uses sprite "Racer_Class4" and localization key
        // "RacerClass_4".
        m_RacerClass.spriteName = "Racer_Class" + info.bMatchHonorTitleID;
        m_RacerClass.MakePixelPerfect();
        m_RacerClassText.text = Localization.instance.Get("RacerClass_" + info.bMatchHonorTitleID);
        
        if (MenuTopNav.m_StateFrom == ViewGarage.UIState.PRIX_RANK && PlayerID != ssPlayerInfo.ID)
        {
            m_MatchReportButton.SetActiveRecursively(true);
        }
        else
        {
            m_MatchReportButton.SetActiveRecursively(false);
        }

        if (gemCombatValue)
        {
            gemCombatValue.text = string.Empty;
        }
        if (MenuTopNav.m_StateFrom == ViewGarage.UIState.MENU_FRIEND_IR )
        {
            ShowItemRacePVPInfo();
        }
        else
        {
            m_PVPInfo.SetActiveRecursively(false);
        }

        // The delete-friend button is hidden unless the player is flagged as an in-game friend
        // with a nonzero flag and is not oneself.
        if ((!ssFriendData.m_InGameFriendFlag.ContainsKey(PlayerID) || (ssFriendData.m_InGameFriendFlag.ContainsKey(PlayerID) && ssFriendData.m_InGameFriendFlag[PlayerID] == 0)) || PlayerID == ssPlayerInfo.ID)
        {
            m_ButtonDelGuildFriend.SetActiveRecursively(false);
        }

        // A guild invite is offered only when the target has no guild, the local player has one,
        // and the target is not oneself.
        if (PlayerID == ssPlayerInfo.ID || m_PlayerInfo.dwGuildID != 0 || ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID == 0)
        {
            m_ButtonInviteFriend.SetActiveRecursively(false);
        }

		NGUITools.SetActive( m_ButtonProfile, false);

        if (PlayerID == ssPlayerInfo.ID)
        {
            m_ButtonChatStart.SetActive(false);
        }
        else
        {
            m_ButtonChatStart.SetActive(true);
        }
    }

    /// <summary>
    /// After the menu appears, the garage shows the selected car. For the item-race entry point the
    /// index first jumps to the last PVP vehicle.
    /// </summary>
    protected override void AfterVisible()
    {
        if (m_PlayerInfo != null)
        {
            if (MenuTopNav.m_StateFrom == ViewGarage.UIState.MENU_FRIEND_IR)
            {
                RebuildCarIndex();
                RefreshVehicle();
            }

            // An empty car list leaves index 0 out of range, which is logged instead of indexing
            // the list.
            if (m_CurrentCarIndex >= 0 && m_CurrentCarIndex < m_CarListSort.Count)
            {
                Garage.Instance.ShowSketchCar(m_CarListSort[m_CurrentCarIndex]);
            }
            else
            {
                ssLogger.LogError("MenuPlayerInfo CurrentCarIndex Error!");
            }
        }
    }

    /// <summary>
    /// Leaves m_CurrentCarIndex unchanged when no car matches the last PVP vehicle.
    /// </summary>
    void RebuildCarIndex()
    {
        if (null != m_PlayerInfo)
        {
            for (int i = 0; i < m_CarListSort.Count; ++i)
            {
                if (ssVehicleInfo.IsTheSame(m_CarListSort[i], m_PlayerInfo.stMultiPVPRecord.dwLastPVPVehicle))
                {
                    m_CurrentCarIndex = i;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clears the portrait, and hides the sketch car only if a player was loaded, since only then
    /// could one have been shown.
    /// </summary>
    protected override void AfterInvisible()
    {
		Portrait.mainTexture = null;
        if (m_PlayerInfo != null)
        {
            Garage.Instance.HideSketchCar();
        }
    }

    protected override void OnRelease()
    {
        base.OnRelease();
		Portrait.mainTexture = null;
        if (m_PlayerInfo != null)
        {
            Garage.Instance.HideSketchCar();
        }
    }

    ///////////////////////////////////////////////////
    //request methods
    public void RequestGetPlayerInfo()
    {
        // Sends the visible-info request for PlayerID and shows a loading overlay, which
        // ResponseGetPlayerInfo releases.
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_REQ_GET_PLAYER_VISIBLE_INFO);
        Protocol.CSReqGetPlayerVisibleInfoPara para = msg.stMsgPara.stReqGetPlayerVisibleInfoPara;
        para.dwUID = PlayerID;

        Network.Instance.SendCSMsg(ref msg, ResponseGetPlayerInfo);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// Handles the visible-info reply. It releases the overlay before any check so it cannot be
    /// left up. It returns if this menu no longer exists and unlocks the friend menu's lock flag.
    /// On success it stores the data and rebuilds the car lists.
    /// </summary>
    private void ResponseGetPlayerInfo(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (!HasInstance) return;

        if (MenuComponent<MenuFriend>.HasInstance)
            MenuComponent<MenuFriend>.Instance.LockPlayerInfoOrGiftPass = false;

        if (result == CSMsgResult.Successful)
        {
            Protocol.CSResGetPlayerVisibleInfoPara para = msg.stMsgPara.stResGetPlayerVisibleInfoPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // Replaces the previous player's data; everything built below is derived from this
                // reply.
                m_PlayerInfo = msg.stMsgPara.stResGetPlayerVisibleInfoPara.stInfo;

                m_CarList.Clear();
                m_CarListSort.Clear();
                m_CurrentCarIndex = 0;

                for (ushort i = 0; i < m_PlayerInfo.stVehicleRefitDisplayInfo.wVehicleRefitNum; ++i)
                {
                    Protocol.VehicleRefit refit = m_PlayerInfo.stVehicleRefitDisplayInfo.astVehicleRefit[i];
                    // Vehicles are keyed by an ID mapped from raw ID and rate. Two refits mapping
                    // to the same ID appear twice in the sort list but only once in the
                    // dictionary, where the later one wins.
                    uint newID = ssVehicleInfo.MappingID(refit.dwVehicleID, refit.bRate);
                    m_CarListSort.Add(newID);
                    m_CarList[newID] = refit;
                }

                // Moves this week's best-score vehicle to the front so it is shown first; Remove
                // drops only its first occurrence.
                if (m_CarListSort.Contains(m_PlayerInfo.dwMaxSingleGameScoreVehicleThisWeek))
                {
                    m_CarListSort.Remove(m_PlayerInfo.dwMaxSingleGameScoreVehicleThisWeek);
                    m_CarListSort.Insert(0, m_PlayerInfo.dwMaxSingleGameScoreVehicleThisWeek);
                }

                // Rewrites each jewel entry's raw vehicle ID in place to the mapped ID of the
                // first refit with that raw ID, so RefreshVehicle can match gems against
                // m_CarListSort.
                if (m_PlayerInfo.stVehicleJewelInfoArray.wVehicleJewelNum > 0)
                {
                    for (int j = 0, jMax = m_PlayerInfo.stVehicleJewelInfoArray.wVehicleJewelNum; j < jMax; j++)
                    {
                        Protocol.VehicleJewelInfo jewelInfo = m_PlayerInfo.stVehicleJewelInfoArray.astVehicleJewelInfo[j];
                        for (ushort i = 0; i < m_PlayerInfo.stVehicleRefitDisplayInfo.wVehicleRefitNum; ++i)
                        {
                            Protocol.VehicleRefit refit = m_PlayerInfo.stVehicleRefitDisplayInfo.astVehicleRefit[i];
                            if (jewelInfo.dwVehicleID == refit.dwVehicleID)
                            {
                                jewelInfo.dwVehicleID = ssVehicleInfo.MappingID(refit.dwVehicleID, refit.bRate);
                                break;
                            }
                        }
                    }
                }
                // After the data is ready the garage switches to the player-info state, and the
                // chat panel, gold shop and friend recommendation menus are closed.
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.PLAYER_INFO);
                if (MenuComponent<ChatPanel>.IsEnabled) MenuComponent<ChatPanel>.Instance.OnClose();
                MenuShopGoldMod.ReleaseObject(0.0f);
                MenuFriendRecommendation.ReleaseObject();
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "", ssUtil.GetTipsString(para.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
    }

    /// <summary>
    /// Wraps the single PlayerID in a list for the world-rank request.
    /// </summary>
    void RequestGetPlayerLastWorldRankInfo()
    {
        List<uint> PlayerIDList = new List<uint>();
        PlayerIDList.Add(PlayerID);
        ssWorldRankData.RequestGetPlayerLastWorldRankInfo(PlayerIDList);
    }

    void ClearContent()
    {
    }

    /// <summary>
    /// Sends only text that is non-empty and differs from the random default, so an unedited
    /// default message is ignored.
    /// </summary>
    void OnSubMsg2()
    {
        if (!string.IsNullOrEmpty(InputMsgLabel.text) && (InputMsgLabel.text != DefaultMsgThisTime))
        {
            OnSubmitMessage(InputMsgLabel.text);
        }

    }

    /// <summary>
    /// Sends a message to the stranger and closes the input at once; ResponseSendMsg2Stranger
    /// brings back the button and crown if sending fails.
    /// </summary>
    void OnSubmitMessage(string inputString)
    {
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_REQ_SEND_MSG_TO_STRANGER);
        Protocol.CSReqSendMsgToStrangerPara para = msg.stMsgPara.stReqSendMsgToStrangerPara;
        para.dwDstUID = PlayerID;
        StringUtility.StringToUTF8Bytes(inputString, ref para.szMsg);

        Network.Instance.SendCSMsg(ref msg, ResponseSendMsg2Stranger);
        InputDlg.SetActiveRecursively(false);
        m_Crown.SetActiveRecursively(true);
        SendMsgBtn.SetActiveRecursively(false);
    }

    //////////////////////////////////////////////////////////////////
    //response methods
    private int RemainSendMsgCount;
    /// <summary>
    /// On success it uses up one of the remaining messages and swaps the crown for the sent icon.
    /// On any failure it restores the send button and crown and reports the error.
    /// </summary>
    public void ResponseSendMsg2Stranger(CSMsgResult result, Protocol.CSMsg msg)
    {
        if (result == CSMsgResult.Successful)
        {
            Protocol.CSResSendMsgToStrangerPara para = msg.stMsgPara.stResSendMsgToStrangerPara;

            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                RemainSendMsgCount--;
                InputDlg.SetActiveRecursively(false);
                m_Crown.SetActiveRecursively(false);
                SendMsgBtn.SetActiveRecursively(false);
                m_objSendedMsgIcon.SetActiveRecursively(true);
            }
            else
            {
                SendMsgBtn.SetActiveRecursively(true);
                InputDlg.SetActiveRecursively(false);
                m_Crown.SetActiveRecursively(true);
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "", ssUtil.GetTipsString(para.stResultInfo));
            }
        }
        else
        {
            SendMsgBtn.SetActiveRecursively(true);
            InputDlg.SetActiveRecursively(false);
            m_Crown.SetActiveRecursively(true);
            Network.Instance.DefaultErrorHandler();
        }
    }

    /// <summary>
    /// Opens the input box prefilled with a random default message. With no messages left it only
    /// hides the button.
    /// </summary>
    void OnSendMessage()
    {
        Localization loc = Localization.instance;
        if (RemainSendMsgCount <= 0)
        {
            SendMsgBtn.SetActiveRecursively(false);
        }
        else
        {
            InputDlg.SetActiveRecursively(true);
            // DefaultMsgCount is a localized number; int.Parse throws if the text is not an
            // integer. With a count of 5, Random.Range picks 0 to 4, giving keys "DefaultMsg0" to
            // "DefaultMsg4".
            int count = int.Parse(loc.Get("DefaultMsgCount"));
            int index = UnityEngine.Random.Range(0, count);
            DefaultMsgThisTime = Localization.instance.Get("DefaultMsg" + index.ToString());
            InputMsgLabel.text = DefaultMsgThisTime;
            m_Crown.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Steps to the previous car and wraps to the end: with 3 cars, index 0 becomes 2. It assumes
    /// at least one car was loaded.
    /// </summary>
    void OnLeft()
    {
        m_CurrentCarIndex--;
        if (m_CurrentCarIndex < 0)
        {
            m_CurrentCarIndex = m_CarList.Count - 1;
        }

        Garage.Instance.ShowSketchCar(m_CarListSort[m_CurrentCarIndex]);
        RefreshVehicle();
    }

    /// <summary>
    /// Steps to the next car and wraps to the start: with 3 cars, index 2 becomes 0.
    /// </summary>
    void OnRight()
    {
        m_CurrentCarIndex++;
        if (m_CurrentCarIndex >= m_CarList.Count)
        {
            m_CurrentCarIndex = 0;
        }

        Garage.Instance.ShowSketchCar(m_CarListSort[m_CurrentCarIndex]);

        RefreshVehicle();
    }
    void OnMedal()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MEDAL);
    }

    void OnProfile()
    {
        // While the tutorial flag is set, the profile opens in modify mode; otherwise it opens
        // read-only.
        if (ssGame.hasTutorial)
        {
            MenuProfile.TargetViewState = MenuProfile.ViewState.Modify;
        }
        else
        {
            MenuProfile.TargetViewState = MenuProfile.ViewState.Show;
        }
        
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.PROFILE);
    }

    private void OnHonor()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX_HONOR);
    }

    void OnReport()
    {
        // Reports the player for the currently selected match; the remaining arguments are passed
        // as zero and null.
        ssPrixData.RequestReportMatchCheat( ssPrixData.m_CurrentSelectedMatchID,
                PlayerID, 0, 0, 0, 0, null );
    }

    void OnAchieve()
    {
        ssLogger.LogWarning("Start to ShowAchieves!");
        // Opens the platform SDK's achievement screen; the leaderboard handler below opens the
        // leaderboard for the key from MenuMedal.
        Tencent.iMSDK.IMSDKApi.GameService.ShowAchieves();
    }

    void OnLeaderBoard()
    {
        ssLogger.LogWarning("Start to ShowLeaderBoard!");
        Tencent.iMSDK.IMSDKApi.GameService.ShowLeaderBoard(MenuMedal.LeaderBoardLanmezaKeyString);
    }

    void OnInvite()
    {
        // The local invite list stops the same player from being invited more than once this
        // session.
        if (!ssMotorcadeData.m_AlreadyInviteList.Contains(PlayerID))
        {
            ssMotorcadeData.ReqInviteJoinGuild(PlayerID);
            ssMotorcadeData.m_AlreadyInviteList.Add(PlayerID);
        }
    }

    void OnDelFriend()
    {
        // Asks for confirmation; ConfirmDelFriend runs only on yes.
        MenuPopUp.Create(MenuPopUp.eStyle.YesNo, ConfirmDelFriend, null, Localization.instance.Get("ConfirmDelFriend"));
    }

    void OnOpenQQVipMenu()
    {
        // Records the current screen as the source so the VIP menu can return here.
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.QQVIP);
    }

    /// <summary>
    /// Sends the delete request and immediately removes the player from the local friend data
    /// without waiting for a reply, then rebuilds the sorted friend list.
    /// </summary>
    void ConfirmDelFriend()
    {
        ssMotorcadeData.ReqDeleteInGameFriend(PlayerID);

        ssFriendData.m_InGameFriendFlag.Remove(PlayerID);
        ssFriendData.m_FriendList.Remove(PlayerID);
        ssFriendData.RebuildSortedFriendList();
        m_ButtonDelGuildFriend.SetActiveRecursively(false);
    }

	
    /// <summary>
    /// Picks the crown shown for last week's world rank. For example, rank 1 gives 0, rank 120
    /// gives 2, and ranks 201 to 1500 give 3. Any other rank, or opening from the prix ranking,
    /// leaves it at -1.
    /// </summary>
    public void UpdateWorldRank()
    {
        long WorldRank = ssWorldRankData.GetPlayerWorldRankLastWeek(PlayerID);

        // -1表示不显示皇冠
        m_WorldPankPanel.SetCurrent(-1);

        if (MenuTopNav.m_StateFrom == ViewGarage.UIState.PRIX_RANK)
        {
            return;
        }

        if (m_WorldPankPanel == null)
        {
            return;
        }

        if (WorldRank == 1)
        {
            m_WorldPankPanel.SetCurrent(0);
        }
        else if (WorldRank >= 2 && WorldRank <= 50)
        {
            m_WorldPankPanel.SetCurrent(1);
        }
        else if (WorldRank >= 51 && WorldRank <= 200)
        {
            m_WorldPankPanel.SetCurrent(2);
        }
        else if (WorldRank >= 201 && WorldRank <= 500)
        {
            m_WorldPankPanel.SetCurrent(3);
        }
        else if (WorldRank >= 501 && WorldRank <= 1500)
        {
            m_WorldPankPanel.SetCurrent(3);
        }
    }

    /// <summary>
    /// Opens a private chat with the viewed player, using the name from the loaded reply. It
    /// records both this screen and the screen that opened it so the chat can return correctly.
    /// </summary>
    void OnChatStart(GameObject go)
    {
        PrivateChatPlayerInfo pcpi = new PrivateChatPlayerInfo();
        pcpi.uid = this.PlayerID;
        pcpi.nickName = StringUtility.UTF8BytesToString(ref m_PlayerInfo.szName);
        ssChatData.Instance.CheckToSetCurrentPrivateTarget(pcpi);
        ssChatData.Instance.m_CurrentPrivateTarget = pcpi;
        ChatPanel chatPanel = MenuComponent<ChatPanel>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Chat/ChatPanel", true);
        chatPanel.SetOpenFrom(ViewGarage.UIState.PLAYER_INFO);
        chatPanel.SetPostOpenFrom(MenuTopNav.m_StateFrom);
        chatPanel.Visable(true);
    }

	//宝石精确排序
	[HideInInspector]
	public class JewelVisibleInfoComparer : IComparer<Protocol.JewelVisibleInfo>
	{
        /// <summary>
        /// Sorts gems by jewel type ascending, with gems missing from GemsDataManager placed last.
        /// For types 3 and 1 it returns 2, so the left gem goes after the right.
        /// </summary>
        public int Compare(Protocol.JewelVisibleInfo _left, Protocol.JewelVisibleInfo _right)
        {
			SSRes.JewelList jwl = GemsDataManager.Instance.GetGemDescByGemId(_left.dwJewelID);
			SSRes.JewelList jwr = GemsDataManager.Instance.GetGemDescByGemId(_right.dwJewelID);
            if (jwl == null && jwr == null)
			{
				return 0;
			}
			if(jwl == null && jwr != null)
			{
				return 1;
			}
			if(jwl != null && jwr == null)
			{
				return -1;
			}
			return (int)(jwl.bJewelType - jwr.bJewelType);
		}
	}
}
