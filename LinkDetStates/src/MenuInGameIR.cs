/*
 * Drives the in-race HUD for the irItemRaceManager mode. Start sets up the steering widgets, item
 * button, skill buttons, rank rows, warnings and rear-view mirror. After that, button presses
 * become item and skill use: in single-player mode they are applied locally through
 * irItemRaceManager, otherwise they are sent as requests through irItemRaceInfo. The rear-view and
 * missile-view camera viewports are fitted to two UI anchor points once after startup, retrying
 * until the cameras exist, and again on every LateUpdate. RebuildWidget rearranges the steering
 * and buttons for the hand setting, and several Show/Hide pairs toggle effect objects, some hiding
 * themselves later through Invoke timers.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuInGameIR : MenuComponent<MenuInGameIR> {
    public enum ENMSTEERMODE { Circle = 0, Flat = 1 };
    public Transform NPCPlayerNameTrans;
    private TalkBubble uiTalkBubble;
    /// <summary>
    /// Backing cache for the player property; it is refreshed there rather than set anywhere else.
    /// </summary>
    ssPlayerVehicle _player;
    /// <summary>
    /// Number of failed irInitRearViewMirror attempts; irInit resets it to zero and retries stop
    /// once it reaches 200.
    /// </summary>
    private int RearViewMirrorCheckNum;

    public ENMSTEERMODE m_SteerMode;
    public GameObject irItemButton;
    public UISprite irItemsTypeSprite;
    public irSteerDragObject irSteerButton;
    public irSteerDragObjectFlat irSteerButtonFlat;
    public Transform irRankLabel;
    public UILabel irNetworkDelay;
    public GameObject SkillButtonBG;
    UIPanel irRootPanel;

    /// <summary>
    /// Indexed by skill slot. irInitSkillButtons only touches indices below both
    /// IR_MAX_SKILL_NUM_PER_PLAYER and the vehicle's irPlayerSkill length.
    /// </summary>
    public irSkillButton[] irSkillButtons = new irSkillButton[irItemRaceManager.IR_MAX_SKILL_NUM_PER_PLAYER];

    bool irStartCountDownBegan = false;
    bool irFinishCountDownBegan = false;

    public GameObject RearviewMirror;
    public GameObject RearviewMirrorLBPoint;
    public GameObject RearviewMirrorRTPoint;
    public GameObject RearviewMirrorChangeEffect;

    public GameObject AttackWarningLeft;
    public GameObject AttackWarningRight;
    public GameObject MissleWarning;
    public GameObject MissleTarget;

    public Transform BottomLeftPoint;
    public Transform BottomRightPoint;

    /// <summary>
    /// In LeftHandChange these are moved under BottomRightPoint with mirrored X, and
    /// OnFinishRaceHideUI hides them.
    /// </summary>
    public Transform[] BottomLeftButton;

    public Transform SteerTF;
    public Transform RightButton;
    public Transform LeftButton;
    public GameObject m_irSteerBackGround;

    /// <summary>
    /// Maps the absolute steer input to the output. irGetSteerValue evaluates it on the magnitude
    /// and then restores the sign, so only the curve's non-negative half is ever sampled.
    /// </summary>
    public AnimationCurve irSteerCurve = new AnimationCurve();

    List<GameUIRankingItem> listRankItem = new List<GameUIRankingItem>();
    public float MoveSensitivityFactor = 5f;

    public GameObject m_PlayerHitedEffect;

    public irFinishLabel m_irFinishLabel;

    public irItemRaceTutorialCfg m_irItemRaceTutorialCfg;
    /// <summary>
    /// Tutorial overlay instance created by irShowSteerTutrial; a non-null value means the overlay
    /// currently exists.
    /// </summary>
    private GameObject m_irSteerTutrial;
    

    void Update()
    {
        irUpdate();
    }
    void LateUpdate()
    {
        UpdateRearViewCamera();
    }
    /// <summary>
    /// Fetched lazily from ssGameWorld on first access, and fetched again on every access while it
    /// is still null.
    /// </summary>
    TalkBubble UITalkBubble
    {
        get
        {
            if (uiTalkBubble == null)
            {
                uiTalkBubble = ssGameWorld.Instance.uiTalkBubble;
            }
            return uiTalkBubble;
        }
    }
    /// <summary>
    /// Re-reads ssPlayerVehicle.Instance whenever the cached vehicle is null or its game object is
    /// inactive, so a disabled or replaced vehicle is not kept.
    /// </summary>
    protected ssPlayerVehicle player
    {
        get
        {
            if (_player == null || !_player.CachedGameObject.active)
            {
                _player = ssPlayerVehicle.Instance;
            }
            return _player;
        }
    }

    void Awake()
    {

    }
    // Use this for initialization
    void Start ()
    {
        // irInit runs first so the HUD is built before the hit effect is forced hidden at race
        // start.
        irInit();
        HidePlayHitedEffect();
	}
    /// <summary>
    /// Chooses the control layout from irItemRaceInfo.bEnableLeftHand; any other value leaves the
    /// authored layout untouched.
    /// </summary>
    public override void RebuildWidget()
    {
        switch (irItemRaceInfo.bEnableLeftHand)
        {
            case irItemRaceInfo.enumLeftHandSetting.RightHand:
                RightHandChange();
                break;

            case irItemRaceInfo.enumLeftHandSetting.TwoButton:
                ChangeTwoButton();
                break;
            case irItemRaceInfo.enumLeftHandSetting.LeftHand:
                LeftHandChange();
                break;
        }
    }
    void OnChangeView()
    {
    }
    public void OnPause()
    {
        // Because && binds tighter than ||, tutorial mode alone is enough to pause. Otherwise the
        // timeline must be outside the three pre-start states, a player vehicle must exist, and it
        // must either not be in the skip-gas animation or be allowed to pause during it.
        if (ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.STEP1_CAMERA_ANIMATION_BEFORE_GAME_START &&
            ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.AFTER_ASK_GAS &&
            ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.ASK_GAS &&
            ssPlayerVehicle.Instance &&
            (ssPlayerVehicle.Instance.InSkipGastionAnim == false || ssPlayerVehicle.Instance.CanPauseInSkipGasAnim)
            || ssGame.bTutorial)
        {
            ssGame.Instance.SetPause(true);

        }
    }
    /// <summary>
    /// All setup depends on irItemRaceManager.Instance; without it the HUD keeps its authored
    /// state.
    /// </summary>
    void irInit()
    {
        if (irItemRaceManager.Instance)
        {
            irOnPVPItemChange(ssPlayerVehicle.Instance.IRItemType);

            if (irItemRaceManager.bTutorialMode)
            {
                // Tutorial mode forces Circle steering, whatever the inspector value is.
                m_SteerMode = ENMSTEERMODE.Circle;
            }
            // Skipped for TwoButton, because irChangeSteerMode would set SteerTF active, while the
            // two-button layout hides the steering wheel.
            if (irItemRaceInfo.bEnableLeftHand != irItemRaceInfo.enumLeftHandSetting.TwoButton)
            {
                irChangeSteerMode(m_SteerMode);
            }
            irRootPanel = GetComponent<UIPanel>();
            RearViewMirrorCheckNum = 0;
            // The mirror setup is delayed by 0.1 s, and the retry counter is reset first so the
            // retry budget starts fresh.
            Invoke("irInitRearViewMirror", 0.1f);

            ShowMissleWarning(false);
            ShowMissleTarget(false);

            // A positive direction targets the right warning and a negative one the left, so these
            // two calls hide both.
            ShowAttackWarning(false, 1);
            ShowAttackWarning(false,-1);

            InitPlayerRank();

            irInitSkillButtons();

            if (irItemRaceManager.bTutorialMode)
            {
                irInitTutorialUI();
            }

            HideFinishLabel();
        }

    }

    /// <summary>
    /// Converts both anchors to screen pixels, then to a normalized viewport rect. For example, LB
    /// (100,50) and RT (400,250) on a 1000x500 screen give Rect(0.1, 0.1, 0.3, 0.4). If either
    /// camera is still missing, it retries every 0.01 s, for at most 200 attempts in all.
    /// </summary>
    public void irInitRearViewMirror()
    {
        if (irItemRaceManager.Instance && irItemRaceManager.Instance.RearViewCameraInst && irItemRaceManager.Instance.MissleViewCameraInst
            && irItemRaceManager.Instance.MissleViewCameraInst.camera)
        {
            Vector3 LB = ssGame.UICamera.WorldToScreenPoint(RearviewMirrorLBPoint.transform.position);
            Vector3 RT = ssGame.UICamera.WorldToScreenPoint(RearviewMirrorRTPoint.transform.position);
            float X = LB.x / Screen.width;
            float Y = LB.y / Screen.height;
            float Width = (RT.x - LB.x) / Screen.width;
            float Height = (RT.y - LB.y) / Screen.height;
            irItemRaceManager.Instance.RearViewCameraInst.rect = new Rect(X, Y, Width, Height);
            irItemRaceManager.Instance.MissleViewCameraInst.camera.rect = new Rect(X, Y, Width, Height);
            // The change effect is hidden only once the viewports are placed.
            HideRearviewMirrorChangeEffect();
        }
        else
        {
            RearViewMirrorCheckNum++;
            if (RearViewMirrorCheckNum < 200)
            {
                Invoke("irInitRearViewMirror", 0.01f);
            }
        }
    }

    /// <summary>
    /// Repeats the viewport fit every frame, so the mirror follows anchor moves or resolution
    /// changes. Running in LateUpdate picks up positions changed during Update, and unlike the init
    /// path it also requires both anchors to be non-null.
    /// </summary>
    void UpdateRearViewCamera()
    {
        if (irItemRaceManager.Instance && irItemRaceManager.Instance.MissleViewCameraInst && irItemRaceManager.Instance.MissleViewCameraInst.camera &&
            irItemRaceManager.Instance.RearViewCameraInst && RearviewMirrorLBPoint && RearviewMirrorRTPoint)
        {
            Vector3 LB = ssGame.UICamera.WorldToScreenPoint(RearviewMirrorLBPoint.transform.position);
            Vector3 RT = ssGame.UICamera.WorldToScreenPoint(RearviewMirrorRTPoint.transform.position);
            float X = LB.x / Screen.width;
            float Y = LB.y / Screen.height;
            float Width = (RT.x - LB.x) / Screen.width;
            float Height = (RT.y - LB.y) / Screen.height;
            irItemRaceManager.Instance.RearViewCameraInst.rect = new Rect(X, Y, Width, Height);
            irItemRaceManager.Instance.MissleViewCameraInst.camera.rect = new Rect(X, Y, Width, Height);
        }
    }

    /// <summary>
    /// Acts only when the effect is inactive, so repeated calls while it is showing don't queue
    /// extra hide timers; auto-hide fires after 1.3 s.
    /// </summary>
    public void ShowRearviewMirrorChangeEffect(bool _autoHide = true)
    {
        if (RearviewMirrorChangeEffect && RearviewMirrorChangeEffect.active == false)
        {
            RearviewMirrorChangeEffect.SetActiveRecursively(true);
            if (_autoHide)
            {
                Invoke("HideRearviewMirrorChangeEffect", 1.3f);
            }
        }
    }

    public void HideRearviewMirrorChangeEffect()
    {
        if (RearviewMirrorChangeEffect && RearviewMirrorChangeEffect.active == true)
        {
            RearviewMirrorChangeEffect.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// The sprite name is the enum member's ToString, so the atlas needs sprites named exactly like
    /// the IR_ITEM_TYPE members; IR_ITEM_EMPTY hides the button instead.
    /// </summary>
    public void irOnPVPItemChange(Protocol.IR_ITEM_TYPE curType)
    {
        if (irItemRaceManager.Instance)
        {
            if (curType != Protocol.IR_ITEM_TYPE.IR_ITEM_EMPTY)
            {
                irItemsTypeSprite.spriteName = curType.ToString();
                irItemButton.SetActiveRecursively(true);
            }
            else
            {
                irItemButton.SetActiveRecursively(false);
            }
        }
    }
    public void irOnUseItem()
    {
        irOnUseItem(ssPlayerVehicle.Instance.IRItemType, false);
    }
    /// <summary>
    /// propFromCopySkill is true when the item comes from the COPY skill and is passed only to the
    /// multiplayer request.
    /// </summary>
    void irOnUseItem(Protocol.IR_ITEM_TYPE _itemType, bool propFromCopySkill)
    {
        ssLogger.Log("irOnUseItem   _itemType:" + _itemType + "   propFromCopySkill:" + propFromCopySkill);
        //tutorial mode no need to send packet , even don't need to use item here
        if (irItemRaceManager.bTutorialMode)
        {
            if (irItemRaceTutorialMgr.InStep(ENMIRTUTORIALMODE.Missiles_Talk) && irItemRaceTutorialMgr.IsFinishTalk())
            {
                irItemRaceTutorialMgr.PreEnterTutorialStep(ENMIRTUTORIALMODE.Missiles_End, 0, 0);
            }
            else
                return;
        }
        if (!irItemRaceManager.Instance.IsValidItem(_itemType))
            return;

        //find target player if need
        uint targetPlayerUID = 0;
        switch (_itemType)
        {
            case Protocol.IR_ITEM_TYPE.IR_ITEM_MISSILE:
                if (ssPlayerVehicle.Instance.irMissleTargetVehicle != null)
                {
                    targetPlayerUID = ssPlayerVehicle.Instance.irMissleTargetVehicle.UID;
                }
                break;
            case Protocol.IR_ITEM_TYPE.IR_ITEM_OTHERCONTROL:
                if (irItemRaceManager.Instance)
                {
                    int iPlayerNum = irItemRaceManager.Instance.GetTotalPlayerNum();

                    int index = 0;
                    // Takes the lowest player index whose vehicle exists and has not finished. If
                    // none qualifies, it logs a warning and the item is not used.
                    while (index < iPlayerNum)
                    {
                        ssVehicle tempFrontPlayer = irItemRaceManager.Instance.GetPlayerByPlayerInex(index);
                        if (tempFrontPlayer != null && tempFrontPlayer.irFinishedStatus == false)
                        {
                            targetPlayerUID = tempFrontPlayer.UID;
                            break;
                        }
                        ++index;
                    }
                    if (targetPlayerUID == 0)
                    {
                        ssLogger.LogWarning(iPlayerNum + " player but none of them is valid");
                        return;
                    }
                }
                else
                    return;
                break;
        }

        // Single-player applies the item locally with the player's own UID as user; otherwise the
        // use goes out as a request.
        if (irItemRaceManager.Instance.SinglePlayerMode)
        {
            irItemRaceManager.Instance.OnPlayerUseItem(_itemType, ssPlayerVehicle.Instance.UID, targetPlayerUID, ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM);
        }
        else
        {
            irItemRaceInfo.RequestMulUseProp(_itemType, targetPlayerUID, propFromCopySkill);
        }
    }

    /// <summary>
    /// Reads the widget for the active steer mode and shapes it with irSteerCurve while keeping the
    /// sign. For example, a raw value of -0.5 with a curve value of 0.3 at 0.5 returns -0.3.
    /// </summary>
    public float irGetSteerValue()
    {
        float fSteerValue = 0f;
        if (m_SteerMode == ENMSTEERMODE.Circle)
        {
            fSteerValue = irSteerButton.GetValue();
        }
        else
        {
            fSteerValue = irSteerButtonFlat.GetValue();
        }
        bool bNegtiven = fSteerValue < 0;

        fSteerValue = irSteerCurve.Evaluate(Mathf.Abs(fSteerValue));
        if (bNegtiven)
            fSteerValue = -fSteerValue;
        return fSteerValue;
    }

    /// <summary>
    /// Circle shows SteerTF and Flat hides it. m_SteerMode is stored afterwards and decides which
    /// widget irGetSteerValue reads.
    /// </summary>
    public void irChangeSteerMode(ENMSTEERMODE eSteerMode)
    {
        if (eSteerMode == ENMSTEERMODE.Circle)
        {
            irShowSteer(true);
        }
        else
        {
            irShowSteer(false);
        }
        m_SteerMode = eSteerMode;
    }

    public void irShowSteer(bool bShow)
    {
        if (SteerTF)
        {
            SteerTF.gameObject.SetActiveRecursively(bShow);
        }
    }

    /// <summary>
    /// At most 100 is green, 101 to 200 is yellow and anything above is red; for example, 150 shows
    /// yellow.
    /// </summary>
    public void irSetNetworkDealy(uint delay)
    {
        irNetworkDelay.text = delay.ToString();
        if (delay <= 100)
        {
            irNetworkDelay.color = Color.green;
        }else if(delay <= 200){
            irNetworkDelay.color = Color.yellow;
        }else{
            irNetworkDelay.color = Color.red;
        }
    }

    /// <summary>
    /// Slot 0 and slot 1 are valid when the vehicle config's matching slot type is above 0; other
    /// indices stay invalid. Valid buttons are activated and initialised with the vehicle's skill.
    /// Invalid ones, and all of them in tutorial mode, are hidden along with SkillButtonBG. In
    /// tutorial mode a button is still initialised before hiding, so irShowSkillButton1 can reveal
    /// it later.
    /// </summary>
    public void irInitSkillButtons()
    {
        SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(ssPlayerInfo.CurVehicleID);

        if (irSkillButtons.Length > 0 && vehicleParam!=null)
        {
            ssPlayerVehicle curVehicle = ssPlayerVehicle.Instance;

            for (int index = 0; index < irItemRaceManager.IR_MAX_SKILL_NUM_PER_PLAYER; ++index)
            {
                if (index < curVehicle.irPlayerSkill.Length)
                {
                    irSkillButton curButton = irSkillButtons[index];

                    bool bValid = false;
                    if (index == 0)
                    {
                        bValid = vehicleParam.bPVPSlot1Type > 0;
                    }
                    else if (index == 1)
                    {
                        bValid = vehicleParam.bPVPSlot2Type > 0;
                    }

                    if (curButton)
                    {
                        if (bValid)
                        {
                            curButton.gameObject.SetActiveRecursively(true);
                            Protocol.IR_PLAYER_SKILL skillType = curVehicle.irPlayerSkill[index];
                            curButton.InitSkillButton(index, skillType);
                        }
                        if (!bValid || irItemRaceManager.bTutorialMode)
                        {
                            curButton.gameObject.SetActiveRecursively(false);
                            if (SkillButtonBG)
                            {
                                SkillButtonBG.SetActiveRecursively(false);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// An index outside the array, or an empty slot, is ignored.
    /// </summary>
    public void SetSkillButtonImage(int ButtonIndex, string SpriteName)
    {
        if (ButtonIndex >= 0 && ButtonIndex < irSkillButtons.Length && irSkillButtons[ButtonIndex])
        {
            irSkillButtons[ButtonIndex].SetSkillImge(SpriteName);
        }
    }

    void irUpdate()
    {
    }
    /// <summary>
    /// In the RushSkill_Talk tutorial step this advances the tutorial; skill use then continues in
    /// any mode. SetSkillSlot records the slot before dispatch. In multiplayer the four listed
    /// skills are requested with target 0, and the others with the player's own ID.
    /// </summary>
    void irOnUseSkill(int index)
    {
        if (irItemRaceManager.Instance && irItemRaceManager.bTutorialMode && irItemRaceTutorialMgr.InStep(ENMIRTUTORIALMODE.RushSkill_Talk))
        {
            irItemRaceTutorialMgr.PreEnterTutorialStep(ENMIRTUTORIALMODE.RushSkill_End, 0, 0);
        }

        Protocol.IR_PLAYER_SKILL skillType = player.irPlayerSkill[index];
        if (!irItemRaceManager.Instance.IsValidSkill(skillType))
            return;

        irItemRaceManager.Instance.SetSkillSlot(skillType, index);

        if (irItemRaceManager.Instance.SinglePlayerMode)
        {
            irItemRaceManager.Instance.OnPlayerUseSkill(skillType, ssPlayerInfo.ID, 0);
        }
        else
        {
            switch (skillType)
            {
                case Protocol.IR_PLAYER_SKILL.IR_PLAYERSKILL_ATTACK:
                case Protocol.IR_PLAYER_SKILL.IR_PLAYERSKILL_DEFENSE:
                case Protocol.IR_PLAYER_SKILL.IR_PLAYERSKILL_BURST:
                case Protocol.IR_PLAYER_SKILL.IR_PLAYERSKILL_TURBOCHARGER:
                    irItemRaceInfo.RequestMulUsePlayerSkill(skillType, 0); break;

                // COPY has two phases. With nothing copied yet, it requests the copy only if the
                // player holds an item. Once something is copied, the copied item is fired through
                // irOnUseItem with propFromCopySkill set.
                case Protocol.IR_PLAYER_SKILL.IR_PLAYERSKILL_COPY:
                    ssPlayerVehicle player = ssPlayerVehicle.Instance;
                    if (player.IrCopyItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_EMPTY)
                    {
                        if (player.IRItemType != Protocol.IR_ITEM_TYPE.IR_ITEM_EMPTY)
                        {
                            irItemRaceInfo.RequestMulUsePlayerSkill(skillType, ssPlayerInfo.ID);
                        }
                    }
                    else
                    {
                        irOnUseItem(player.IrCopyItemType, true);
                    }
                    break;
                default:
                    irItemRaceInfo.RequestMulUsePlayerSkill(skillType, ssPlayerInfo.ID);
                    break;
            }
        }
    }

    /// <summary>
    /// The broken effect is shown after the call even when irOnUseSkill returned early.
    /// </summary>
    public void irOnUseSkill0()
    {
        irOnUseSkill(0);

        if (irSkillButtons[0])
        {
            irSkillButtons[0].ShowBrokenEffect();
        }
    }

    public void irOnUseSkill1()
    {
        irOnUseSkill(1);
        if (irSkillButtons[1])
        {
            irSkillButtons[1].ShowBrokenEffect();
        }
    }

    public void ShowTalkBubble(ETalkBubbleType eBubbleType)
    {
        if (UITalkBubble)
        {
            UITalkBubble.ShowTalkBubble(eBubbleType);
        }
    }

    /// <summary>
    /// The warning sound plays only on the change from hidden to shown, not on repeated show calls.
    /// </summary>
    public void ShowMissleWarning(bool bShow)
    {
        if (MissleWarning && MissleWarning.active != bShow)
        {
            MissleWarning.SetActiveRecursively(bShow);
            if (bShow)
                ssAudioManager.Instance.playEffect(SoundEffectType.warning, ssUtil.ZeroVect, false);
        }
    }

    /// <summary>
    /// Direction of zero or more selects the right warning and a negative one the left; the default
    /// of 1 means right.
    /// </summary>
    public void ShowAttackWarning(bool bShow,float Direction = 1f)
    {
        if (Direction >= 0f)
        {
            if (AttackWarningRight && bShow != AttackWarningRight.active)
            {
                AttackWarningRight.SetActiveRecursively(bShow);
            }
        }
        else if(AttackWarningLeft && bShow != AttackWarningLeft.active)
        {
            AttackWarningLeft.SetActiveRecursively(bShow);
        }
    }

    public void ShowMissleTarget(bool bShow)
    {
        if (this.MissleTarget && this.MissleTarget.active != bShow)
        {
            this.MissleTarget.SetActiveRecursively(bShow);
        }
    }

    /// <summary>
    /// Adds one rank row per vehicle in irItemRaceManager.Vehicles, through the registered
    /// singleton rather than this instance.
    /// </summary>
    public void InitPlayerRank()
    {
        if (irItemRaceManager.Instance)
        {
            for (int index = 0; index < irItemRaceManager.Instance.Vehicles.Count; ++index)
            {
                if (MenuInGameIR.HasInstance)
                    MenuInGameIR.Instance.AddPlayerRank(irItemRaceManager.Instance.Vehicles[index]);
            }
        }
    }

    /// <summary>
    /// Loads and instantiates the row prefab on every call and places it under irRankLabel with a
    /// reset local transform. If the prefab lacks GameUIRankingItem, the object stays in the scene
    /// but is not tracked.
    /// </summary>
    public void AddPlayerRank(ssVehicle vehicle)
    {
        GameObject item = Instantiate(Resources.Load("UI/ItemRace/IRRankItem")) as GameObject;
        item.transform.parent = irRankLabel;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localScale = Vector3.one;
        GameUIRankingItem itemRank = item.GetComponent<GameUIRankingItem>();
        if (itemRank)
        {
            itemRank.SetTargetVehicle(vehicle);
            listRankItem.Add(itemRank);
        }
    }

    /// <summary>
    /// Hides the two-button controls. Only when both anchors exist, it moves the steering under
    /// BottomLeftPoint with X negated, flips its X scale to -1 and tells irSteerButton to mirror
    /// its input. Bottom-left buttons move under BottomRightPoint, so a local position of
    /// (120,40,0) becomes (-120,40,0).
    /// </summary>
    public void LeftHandChange()
    {
        if (RightButton)
        {
            RightButton.gameObject.SetActiveRecursively(false);
        }
        if (LeftButton)
        {
            LeftButton.gameObject.SetActiveRecursively(false);
        }

        if (BottomLeftPoint != null && BottomRightPoint != null)
        {
            
            if (SteerTF)
            {
                Vector3 pos = SteerTF.localPosition;

                SteerTF.parent = BottomLeftPoint;
                SteerTF.localPosition = new Vector3(-pos.x, pos.y, pos.z);
                SteerTF.localScale = new Vector3(-1.0f, 1.0f, 1.0f);

                if (irSteerButton)
                {
                    irSteerButton.SetMirror(true);
                }
            }

            for (int index = 0; index < BottomLeftButton.Length; ++index)
            {
                if (BottomLeftButton[index])
                {
                    Vector3 pos = BottomLeftButton[index].localPosition;

                    BottomLeftButton[index].parent = BottomRightPoint;
                    BottomLeftButton[index].localPosition = new Vector3(-pos.x, pos.y, pos.z);
                }
            }
        }
    }

    /// <summary>
    /// Only hides the two-button controls, keeping the default right-hand placement.
    /// </summary>
    public void RightHandChange()
    {
        if (RightButton)
        {
            RightButton.gameObject.SetActiveRecursively(false);
        }
        if (LeftButton)
        {
            LeftButton.gameObject.SetActiveRecursively(false);
        }
    }

    public void OnFinishRaceHideUI()
    {
        irShowSteer(false);

        for (int index = 0; index < BottomLeftButton.Length; ++index)
        {
            if (BottomLeftButton[index])
            {
                BottomLeftButton[index].gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// The finish label for the rank is shown before the controls are hidden.
    /// </summary>
    public void OnRaceOver(int iRank)
    {
        if (m_irFinishLabel)
        {
            m_irFinishLabel.ShowFinishLabel(iRank);
        }

        OnFinishRaceHideUI();
    }

    public bool bShowFinishResult()
    {
        bool bShowResult = false;
        if (m_irFinishLabel)
        {
            bShowResult = m_irFinishLabel.bShow;
        }
        return bShowResult;
    }

    public void HideFinishLabel()
    {
        if (m_irFinishLabel)
        {
            m_irFinishLabel.HideFinishLabel();
        }
    }

    /// <summary>
    /// Shown only from the inactive state, so timers don't stack; auto-hide fires after 1 s.
    /// </summary>
    public void ShowPlayerHitedEffect(bool _autoHide = true)
    {
        if (m_PlayerHitedEffect && m_PlayerHitedEffect.active == false)
        {
            m_PlayerHitedEffect.SetActiveRecursively(true);
            if (_autoHide)
            {
                Invoke("HidePlayHitedEffect", 1f);
            }
        }
    }

    public void HidePlayHitedEffect()
    {
        if (m_PlayerHitedEffect && m_PlayerHitedEffect.active)
        {
            m_PlayerHitedEffect.SetActiveRecursively(false);
        }
    }

    void irInitTutorialUI()
    {
        irShowSteer(false);
        irShowSkillButton1(false);
    }

    /// <summary>
    /// Showing creates the overlay only once, when the background exists: the background is hidden
    /// and the overlay is parented to SteerTF. Hiding restores the background and destroys the
    /// overlay.
    /// </summary>
    public void irShowSteerTutrial(bool bShow)
    {
        if (bShow)
        {
            if (!m_irSteerTutrial && m_irSteerBackGround)
            {
                m_irSteerBackGround.SetActiveRecursively(false);
                m_irSteerTutrial = Instantiate(Resources.Load("UI/ItemRace/ItemRaceMoveTutorial")) as GameObject;
                if (m_irSteerTutrial)
                {
                    m_irSteerTutrial.transform.parent = SteerTF;
                    m_irSteerTutrial.transform.localPosition = Vector3.zero;
                    m_irSteerTutrial.transform.localRotation = Quaternion.identity;
                    m_irSteerTutrial.transform.localScale = Vector3.one;
                    m_irSteerTutrial.SetActiveRecursively(true);
                }
            }
        }
        else
        {
            if (m_irSteerTutrial && m_irSteerBackGround)
            {
                m_irSteerBackGround.SetActiveRecursively(true);
                Destroy(m_irSteerTutrial);
            }
        }
    }
    /// <summary>
    /// Acts on irSkillButtons[0] and clears its broken and restore effects whenever it is toggled.
    /// </summary>
    public void irShowSkillButton1(bool bShow)
    {
        if (irSkillButtons.Length > 0 && irSkillButtons[0])
        {
            irSkillButtons[0].gameObject.SetActiveRecursively(bShow);
            irSkillButtons[0].HideBrokenEffect();
            irSkillButtons[0].HideRestoreEffect();
        }
    }

    /// <summary>
    /// A source transform and the parent it is moved under by ChangeTwoButton.
    /// </summary>
    [System.Serializable]
    public class ButtonChange
    {
        public Transform ScrButton;

        public Transform TargetButton;
    }
    public ButtonChange[] stButtonChange;

    /// <summary>
    /// Shows the left and right buttons and hides the steering wheel and skill background. Each
    /// ScrButton is reparented onto its TargetButton at zero local position; pairs with a missing
    /// transform are skipped.
    /// </summary>
    void ChangeTwoButton()
    {
        if (RightButton)
            RightButton.gameObject.SetActiveRecursively(true);
        if (LeftButton)
            LeftButton.gameObject.SetActiveRecursively(true);


        if (SteerTF)
            SteerTF.gameObject.SetActiveRecursively(false);

        for (int i = 0; i < stButtonChange.Length; i++)
        {
            if (stButtonChange[i].ScrButton && stButtonChange[i].TargetButton)
            {
                stButtonChange[i].ScrButton.parent = stButtonChange[i].TargetButton;
                stButtonChange[i].ScrButton.localPosition = Vector3.zero;

            }
        }

        ssUtil.SetObjActive(SkillButtonBG, false);
	}
}
