using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

#if UNITY_WP8
using System.Xml.Serialization;
#else
#endif
using Protocol;

public partial class ssPlayerVehicle: ssVehicle {

	// 获取超雷或传送带赛车道具 调用此函数
	public void StopFriendRelay()
	{
		if (ownerVehicle) {
			
			PreRelay (ownerVehicle);
			ChangeVehicle(ownerVehicle, 0.0f);
			GameDataStaticMgr.friendRelayMilage.Value = (long)MaxMileage - GameDataStaticMgr.friendRelayMilage.Value;
			GameDataStaticMgr.friendRelayEndTime.Value = GameDataStaticMgr.SinceLevelStartMilliSeconds;
			Velocity.OnVelocityZChange = null;
			ownerVehicle.ResumeGasConsume();
			if (ssGameWorld.NotifyStartConsumeGas != null)
			{
				ssGameWorld.NotifyStartConsumeGas ();
			}
			
			if(MenuComponent<MenuInGame>.HasInstance)
			{
				if(InBossBattle)
				{
					MenuComponent<MenuInGame>.Instance.SetHpFadeState(true, 0.3f);
				}
				else
				{
					MenuComponent<MenuInGame>.Instance.SetGasBarFadeState(true, 0.3f);
				}
			}
			PostRelay (InBossBattle, ownerVehicle);
            ownerVehicle.Velocity.z = 0.0f;
			ownerVehicle.AdditionAccel = 0.0f;
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.HideSkillProgressBar(MenuInGame.SkillType.EST_FriendRelay);
            }

            ssGameWorld.Instance.TimePointCloseAskGas();
		}
	}
	
	// 传送带赛车道具生效前效果
	private void PreRelay(ssPlayerVehicle _target)
	{
		ClearAllEffect ();
	}
	
	
	// 传送带赛车道具生效后效果
	private void PostRelay(bool _InBossBattle, ssPlayerVehicle _target)
	{
		
		if(_target)
		{
            if (_target.IsFriendVehicle && !_target.bBeginAccel)
            {
                _target.bBeginAccel = true;
            }
            _target.EnableAndResumeEnergyAccum();

			if (_InBossBattle) {
				_target.EnterBossBattle(false);
				_target.HasDieInBossBattle = _target.Gas <= 0;
				ExitBossBattle();
                if (bossBattleReviveShield)
                {
                    bossBattleReviveShield.SetActiveRecursively(_target.IsFriendVehicle);
                }
			}
			else if(_target.IsFriendVehicle && _target.friendRelayTime !=  null)
			{
                float delta = BossBattleHpRatio - _target.AccumulateEnergy;
                if (delta > 0)
                {
                    _target.AddPureEnergy(delta, 0);
                }
                EnergyFull = false;

                // 处理传送带过程中吃到的加速buff效果
                ssBufferMgr.Instance.SetBufferParam(EBufferType.EBT_LARGER_TRANS, playerBaseCfg.friendAccelerate, ssGameWorld.EnableComboEnergyMode);
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_LARGER_TRANS, _target, _target.selfTransform.position, true, false, _target.friendRelayTime.Value);
			}

			PlayRelaySfx(_target);
			
			AddAlarmLamp(_target);
		}
	}
	
	// 传送带赛车道具特效
	private void PlayRelayEffect(float _duration)
	{
		if(_duration > 0)
		{
			if (!breakUpEffectNormal && playerBaseCfg.friendRelayEffectNormal) {
				breakUpEffectNormal = ssGameWorld.Clone(playerBaseCfg.friendRelayEffectNormal, meshWithAnimTrans.parent.parent);
			}
			
			if(!breakUpEffectBoss && playerBaseCfg.friendRelayEffectBoss)
			{
				breakUpEffectBoss = ssGameWorld.Clone(playerBaseCfg.friendRelayEffectBoss, meshWithAnimTrans.parent.parent);
			}

			if(!relayAudio && playerBaseCfg.friendRelayAudio)
			{
				relayAudio = playerBaseCfg.friendRelayAudio;
			}

			if(breakUpEffectNormal)
			{	
				breakUpEffectNormal.SetActiveRecursively(false);
			}
			
			if(breakUpEffectBoss)
			{
				breakUpEffectBoss.SetActiveRecursively(false);
			}
			
			GameObject v_breakUpEffect = InBossBattle ? breakUpEffectBoss : breakUpEffectNormal;
			
			if (v_breakUpEffect) 
			{	
				Animation aniCmp = v_breakUpEffect.GetComponent<Animation>();
				if(aniCmp)
				{
					AnimationClip clip = aniCmp.clip;
					if (clip)
					{
						float effectPlaySpeed = 1.0f;
						if(clip.length > 0.0f)
						{
							effectPlaySpeed *= _duration/clip.length;
						}
						aniCmp[clip.name].speed = 1.0f/effectPlaySpeed;
						v_breakUpEffect.SetActiveRecursively(true);
						ssGame.Instance.StartCoroutine(StopRelayEffect(_duration, v_breakUpEffect));
					}
				}
			}
		}
	}

	// 传送带赛车道具sound
	private void PlayRelaySfx(ssPlayerVehicle _target)
	{
		if (_target) 
		{
			if(_target.relayAudio)
			{
				ssAudioManager.PlaySfx(_target.relayAudio, false, 1.0f, SoundEffectType.NONE);
			}
		}
	}


	private IEnumerator StopRelayEffect(float _delay, GameObject _relayEffect)
	{		
		yield return new WaitForSeconds(_delay);
		
		if (_relayEffect) {
			_relayEffect.SetActiveRecursively(false);
		}
	}
	
	private	void ChangeVehicle(ssPlayerVehicle _newVehicle, float _speedFactor)
	{
		if(_newVehicle)
		{
			// 复制物理信息。
			_newVehicle.selfTransform.position = selfTransform.position;
			_newVehicle.selfTransform.eulerAngles = selfTransform.eulerAngles;
			_newVehicle.Velocity.z = Velocity.z;
			_newVehicle.CurGasStationMileage = CurGasStationMileage;
			_newVehicle.minDestroyEnergy = minDestroyEnergy;
            _newVehicle.minOilFreeEnergy = minOilFreeEnergy;
			_newVehicle.consumePowerValueCrashCar = consumePowerValueCrashCar;

            float gas = _newVehicle.Gas;
            bool gasStatus = _newVehicle.mGasStatus;

            int giftGas = _newVehicle.GiftGas;

			gameWorld.SetPlayerVehicle(_newVehicle, _speedFactor, true, false);
	
			_newVehicle.bJumping = bJumping;
            _newVehicle.totalRelayTime.Value = totalRelayTime.Value;

            _newVehicle.Gas = gas;
            _newVehicle.mGasStatus = gasStatus;

            _newVehicle.GiftGas = giftGas;
		}
	}

	private void UpdateFriendRelay()
	{
		if(IsFriendVehicle && friendRelayTime.Value > 0f && !InAwardLevelStatus)
		{
			friendRelayTime.Value -= Time.deltaTime;
			
			if (MenuComponent<MenuInGame>.HasInstance) {
				float v_SkillProgress = totalRelayTime.Value > 0 ? friendRelayTime.Value / totalRelayTime.Value : 1.0f;
				MenuComponent<MenuInGame>.Instance.UpdateSkillProgressBar(MenuInGame.SkillType.EST_FriendRelay, v_SkillProgress);
			} 

			if (friendRelayTime.Value <= 0f)
			{
				friendRelayTime.Value = 0f;
				
				StopFriendRelay();
			}
		}
	}

    private void RecordFriendRelayMaxSpeed(float _speed) {
        if (ssGameWorld.Instance.m_GameTimeLineState == ssGameWorld.GameTimelineState.FRIEND_RELAY) {
            GameDataStaticMgr.friendRelayMaxSpeed.Value = Mathf.Max(GameDataStaticMgr.friendRelayMaxSpeed.Value, (int)_speed);
        }
    }
    #region PICK_UP
    public override void PickUpItem(ssPickupItem _item)
    {
        if (_item)
        {
            if (_item.CanPickdeUpInFriendRelay || (!hasUsedGhostRider.Value && !hasUsedFriendRelay.Value))
            {
                base.PickUpItem(_item);
            }
        }
    }

    protected override void PickupdfItem(dfPickupItem _dfItem)
    {
        if (_dfItem && _dfItem.CanBePickUp(this))
        {
            _dfItem.PickedupByPlayer(player);
        }
    }

    #endregion


    #region ALARM_LAMP
    private static void AddAlarmLamp(ssPlayerVehicle _target) {
        if (ssGameWorld.Instance.IsInDFBossMode && _target) {
            if (_target.alarmLamp) {
                _target.alarmLamp.SetActiveRecursively(true);
            } else if(_target.meshWithAnimTrans) {
                _target.alarmLamp = AddAlarmLamp(_target.meshWithAnimTrans);
            }
        }
    }

    private static GameObject AddAlarmLamp(Transform _meshWithAnimTrans) {

        if (ssGameWorld.Instance.IsInDFBossMode && _meshWithAnimTrans) {
            Transform v_lampSocket = _meshWithAnimTrans.FindChild("AlarmLampSocket");

            if (v_lampSocket) {
                GameObject v_lampPrefab = UnityEngine.Resources.Load("Player/Iterm/Car_AlarmLamp_IG") as GameObject;
                GameObject v_lampGO = ssGameWorld.Instance.Duplicate(v_lampPrefab, null);

                if (v_lampGO) {
                    v_lampGO.transform.parent = v_lampSocket;
                    v_lampGO.transform.localPosition = Vector3.zero;
                    v_lampGO.transform.localRotation = Quaternion.identity;
                    v_lampGO.SetActiveRecursively(true);
                    return v_lampGO;
                }
            }
        }

        return null;
    }


    #endregion ALARM_LAMP

    #region VEHICLE_SKILL
    public bool HasSkill(Protocol.ENMVEHICLESKILL id)
    {
        if (_vehicleSkillList.Contains(id)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The racer racerID drives this car from now on (at the car's start, after a car swap and
    /// after its effects were cleared): the car takes the racer's id and gets the perks a racer
    /// brings along, the perfect-dodge checker. A positive delayTime sets the perks up that many
    /// seconds later, as at the start while the race is still being set up.
    /// </summary>
    public void DrivenByRacer(uint racerID, float delayTime = 0f)
    {
        RacerID = racerID;
        CancelInvoke("ApplyRacerPerks");
        if (delayTime > 0f)
        {
            Invoke("ApplyRacerPerks", delayTime);
        }
        else
        {
            ApplyRacerPerks();
        }
    }

    void ApplyRacerPerks()
    {
        if (mDodgeChecker == null)
        {
            mDodgeChecker = new PerfectDodgeChecker(this);
        }
    }

    void InitVehicleSkillParam(int SkillNum, Protocol.VehicleSkill[] _vehicleSkillArray)
    {
        _vehicleSkillList.Clear();
        if (EnableUseSkill && SkillNum > 0 && _vehicleSkillArray != null)
        {
            for (int i = 0; i < SkillNum; i++)
            {
                Protocol.VehicleSkill _vehicleSkill = _vehicleSkillArray[i];
                if (_vehicleSkill == null)
                    continue;
                _vehicleSkillList.Add((Protocol.ENMVEHICLESKILL)_vehicleSkill.wID);
                switch ((Protocol.ENMVEHICLESKILL)_vehicleSkill.wID)
                {
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_NO_HARM:
                        passionDodge.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_PHANTOM:
                        ghostRiderTime.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        ghostRiderAcceleration.Value = _vehicleSkill.iPara2 * BossBattleHpRatioInOne;
                        ghostRiderAccelerationBossBattle.Value = _vehicleSkill.iPara2 * BossBattleHpRatioInOne;
                        ghostRiderMaxSpeed.Value = _vehicleSkill.iPara3 * BossBattleHpRatioInOne;
                        ghostRiderMaxSpeedBossBattle.Value = _vehicleSkill.iPara3 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_LOW_OIL_SCORE_ADD:
                        _LowGasAddScore_GasRate.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        _LowGasAddScore_ScoreRate.Value = _vehicleSkill.iPara2 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_TRUCK:
                        _summonTruckTime.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_GAS_SCORE_ADD:
                        _passGasStation_ComboTime.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        _passGasStation_ComboScoreRate.Value = _vehicleSkill.iPara2 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_MORE_GOLD_SCORE:
                        _pickGoldExtraScore.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_GALLOP:
                        _furyGallop_ComboScoreRate.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        _furyGallop_ComboTime.Value = _vehicleSkill.iPara2 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_RUSH:
                        _superRush_Duration.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_OVERTAKE:
                        _overtakeWarrior.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_ANGRY_SHIELD:
                        _angryShieldTime.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_COMBO_REBATE:
                        _comboCritInterval.Value = _vehicleSkill.iPara1;
                        _comboCritScoreIndex.Value = _vehicleSkill.iPara3;

                        initComboCritScoreCfgArray();
                        break;
                    case Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_STRENGTH:
                        _BigBoostSpecialDamage.Value = _vehicleSkill.iPara3;
                        break;
                    case ENMVEHICLESKILL.ENMVEHICLESKILL_CRAZY_PASS:
                        _CrazyPassMultipleScore.Value = _vehicleSkill.iPara1;
                        _CrazyPassNumEnergy.Value = _vehicleSkill.iPara2;// 配置的是三个就是三个
                        ssLogger.LogWarning("疯狂超车能量点数_CrazyPassNumEnergy： " + _CrazyPassNumEnergy.Value);
                        break;
                    case ENMVEHICLESKILL.ENMVEHICLESKILL_STORE_ENERGY:
                        _AccuEnergyNumCombo.Value = _vehicleSkill.iPara1;
                        _AccuEnergyVehicleType.Value = _vehicleSkill.iPara3;// 0 普通 1 t车
                        initAccuEnergyScoreCfgArray();

                        break;
                    case ENMVEHICLESKILL.ENMVEHICLESKILL_MURDEROUSAURA:
                        _NpcToPannyBaseScore.Value = _vehicleSkill.iPara3;
                        break;
                    case ENMVEHICLESKILL.ENMVEHICLESKILL_BULLET_POWER:
                        _TCarComboScoreIncrease.Value = _vehicleSkill.iPara1 * BossBattleHpRatioInOne;
                        break;
                    case ENMVEHICLESKILL.ENMVEHICLESKILL_FREEZING_AREA:
                        _IceRainNumCombo.Value = _vehicleSkill.iPara3;
                        _IceRainBaseScore.Value = _vehicleSkill.iPara1;
                        GameDataStaticMgr.AddTcarIceRainComboInfo(_vehicleSkill.iPara3);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public float PassionDodge { get { return passionDodge.Value; } }

    public float LowGasAddScore_GasRate { get { return _LowGasAddScore_GasRate.Value; } }

    public float LowGasAddScore_ScoreRate { get { return _LowGasAddScore_ScoreRate.Value; } }

    public float PassGasStation_ComboTime { get { return _passGasStation_ComboTime.Value; } }

    public float PassGasStation_ComboScoreRate { get { return _passGasStation_ComboScoreRate.Value; } }

    public float SummonTruckTime { get { return _summonTruckTime.Value; } }

    public float PickGoldExtraScore { get { return _pickGoldExtraScore.Value; } }

    public float FuryGallop_ComboTime { get { return _furyGallop_ComboTime.Value; } }

    public float FuryGallop_ComboScoreRate { get { return _furyGallop_ComboScoreRate.Value; } }

    public float SuperRush_Duration { get { return _superRush_Duration.Value; } }

    public float OvertakeWarrior { get { return _overtakeWarrior.Value; } }

    public float AngryShieldTime { get { return _angryShieldTime.Value; } }

    public int ComboCritInterval { get { return _comboCritInterval.Value; } }

    public int ComboCritScoreIndex { get { return _comboCritScoreIndex.Value; } }


    private void initComboCritScoreCfgArray()
    {
        ComboCritScoreCfgArray[0, 0] = new ComboCritScoreCfg(47, 2);
        ComboCritScoreCfgArray[0, 1] = new ComboCritScoreCfg(30, 4);
        ComboCritScoreCfgArray[0, 2] = new ComboCritScoreCfg(23, 4);
        ComboCritScoreCfgArray[1, 0] = new ComboCritScoreCfg(52, 2);
        ComboCritScoreCfgArray[1, 1] = new ComboCritScoreCfg(26, 4);
        ComboCritScoreCfgArray[1, 2] = new ComboCritScoreCfg(22, 6);
    }

    public int GetComboCritScoreCfgMulti()
    {
        if (ComboCritScoreIndex < 0 || ComboCritScoreIndex > 1)
        {
            return 2;
        }

        // 获取[0, 100)
        int tmpRandom = UnityEngine.Random.Range(0, 100);

        if (tmpRandom >= 0 && tmpRandom < ComboCritScoreCfgArray[ComboCritScoreIndex, 0].iChance)
        {
            return ComboCritScoreCfgArray[ComboCritScoreIndex, 0].iMulti;
        }
        else if (tmpRandom >= ComboCritScoreCfgArray[ComboCritScoreIndex, 0].iChance
            && tmpRandom < ComboCritScoreCfgArray[ComboCritScoreIndex, 0].iChance + ComboCritScoreCfgArray[ComboCritScoreIndex, 1].iChance)
        {
            return ComboCritScoreCfgArray[ComboCritScoreIndex, 1].iMulti;
        }
        else
        {
            return ComboCritScoreCfgArray[ComboCritScoreIndex, 2].iMulti;
        }
    }


    public int BigBoostSpecialDamage { get { return _BigBoostSpecialDamage.Value; } }

    public float TCarComboScoreIncrease { get { return _TCarComboScoreIncrease.Value; } }

    public int CrazyPassMultipleScore { get { return _CrazyPassMultipleScore.Value; } }

    public int CrazyPassNumEnergy { get { return _CrazyPassNumEnergy.Value; } }

    public int CrazyPassNumContinuousCombo { get { return _CrazyPassNumContinuousCombo.Value; } }

    public int NpcToPannyBaseScore { get { return _NpcToPannyBaseScore.Value; } }

    public int IceRainNumCombo { get { return _IceRainNumCombo.Value; } }

    public int IceRainBaseScore { get { return _IceRainBaseScore.Value; } }

    public int AccuEnergyNumCombo { get { return _AccuEnergyNumCombo.Value; } }

    public int AccuEnergyVehicleType { get { return _AccuEnergyVehicleType.Value; } }

    private void initAccuEnergyScoreCfgArray()
    {
        AccEmergScoreCfgArray[0, 0] = new AccEnergScoreCfg(70, 2);
        AccEmergScoreCfgArray[0, 1] = new AccEnergScoreCfg(20, 3);
        AccEmergScoreCfgArray[0, 2] = new AccEnergScoreCfg(10, 3);
        AccEmergScoreCfgArray[1, 0] = new AccEnergScoreCfg(52, 2);
        AccEmergScoreCfgArray[1, 1] = new AccEnergScoreCfg(26, 3);
        AccEmergScoreCfgArray[1, 2] = new AccEnergScoreCfg(22, 5);

    }

    public int GetAccuEnergyScoreCfgMulti()
    {
        if (AccuEnergyVehicleType < 0 || AccuEnergyVehicleType > 1)
        {
            return 2;
        }

        // 获取[0, 100)
        int tmpRandom = UnityEngine.Random.Range(0, 100);

        if (tmpRandom >= 0 && tmpRandom < AccEmergScoreCfgArray[AccuEnergyVehicleType, 0].iChance)
        {
            return AccEmergScoreCfgArray[AccuEnergyVehicleType, 0].iMulti;
        }
        else if (tmpRandom >= AccEmergScoreCfgArray[AccuEnergyVehicleType, 0].iChance
            && tmpRandom < AccEmergScoreCfgArray[AccuEnergyVehicleType, 0].iChance + AccEmergScoreCfgArray[AccuEnergyVehicleType, 1].iChance)
        {
            return AccEmergScoreCfgArray[AccuEnergyVehicleType, 1].iMulti;
        }
        else
        {
            return AccEmergScoreCfgArray[AccuEnergyVehicleType, 2].iMulti;
        }
    }
    #endregion VEHICLE_SKILL

    #region PHANTOM
    private float GhostRiderMaxSpeed { get { return InBossBattle ? ghostRiderMaxSpeedBossBattle.Value : ghostRiderMaxSpeed.Value; } }

    private float GhostRiderAcceleration { get { return InBossBattle ? ghostRiderAccelerationBossBattle.Value : ghostRiderAcceleration.Value; } }

    public bool EnableGhostRider { get { return GhostRiderMaxSpeed > 0.0f && GhostRiderAcceleration > 0.0f; } }

    public bool IsSelfVehicle { get { return !IsFriendVehicle && !IsGhostRider; } }

    public bool IsGhostRider { get { return ghostRiderVehicle == null && ghostRiderOwnerVehicle != null; } }

    public bool StartingGhostRider { get { return startingGhostRider.Value; } }

    public bool StartGhostRider()
    {
        bool inBossEvent = ssGameWorld.Instance && ssGameWorld.Instance.EventManager != null;
        inBossEvent &= inBossEvent ? ssGameWorld.Instance.EventManager.IsInBossEvent() : false;
        inBossEvent &= inBossEvent ? ssGameWorld.Instance.EventManager.GetCurBossEventState() >= dfBossEvent.BossBattleState.BossBattle || ssGameWorld.Instance.EventManager.IsInBossEventBoundaryCondition() : false;

        bool inThemeTrack = ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode;

        if (EnableGhostRider && !hasUsedGhostRider.Value && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.GHOST_RIDER && !inBossEvent && !inThemeTrack)
        {
            CreateGhostRiderGo();
            if (ghostRiderGo)
            {
                ghostRiderVehicle = ghostRiderGo.GetComponent<ssPlayerVehicle>();
                if (ghostRiderVehicle)
                {
                    ghostRiderVehicle.GasConsumeSpeed = 0.0f;
                    ghostRiderVehicle.ghostRiderOwnerVehicle = this;
                    ghostRiderVehicle.friendVehiclePhyParam = this.friendVehiclePhyParam;
                    ghostRiderVehicle.Velocity.z = 0.0f;
                    ghostRiderVehicle.Velocity.LockZ(true);
                    ghostRiderVehicle.AddGas(1.0f, true);
                    ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.GHOST_RIDER;
                    startingGhostRider.Value = true;
                    ghostRiderVehicle.startingGhostRider.Value = true;


                    ssGame.Instance.StartCoroutine(RealStartGhostRider());

                    ClearAllItemsOnRoad();

                    // 鬼骑结束后再使用飞翔道具
                    if (ssRacer.Instance != null)
                    {
                        ssRacer.Instance.SetHasteFlyEnableState(false);
						ssRacer.Instance.SetMonsterTrunkEnableState(false);
                    }

					// 停止超级油料技能聚气
					MenuComponent<MenuInGame>.Instance.SetRacerSKillEnableState_Npc2Oil(false);
					// 停止超级油料加分
					ssRacer.Instance.HasNpc2OilSkill = false;

                    return true;
                }
            }
        }

        return false;
    }

    private IEnumerator RealStartGhostRider()
    {
        ClearAllEffect();

        if (ghostRiderCarDestroyEffect)
        {
            ghostRiderCarDestroyEffect.SetActiveRecursively(true);
        }

        yield return new WaitForSeconds(1.5f);

        if (null == ghostRiderVehicle || false == ghostRiderVehicle.bHasStarted)
        {
            yield return new WaitForSeconds(scoreUpdateInterval);
        }

        if (MeshObject)
        {
            MeshObject.SetActiveRecursively(false);
        }


        if (ghostRiderCarDestroyEffect)
        {
            Transform blackTrans = ghostRiderCarDestroyEffect.transform.Find("Black");
            if (blackTrans)
            {
                blackTrans.gameObject.SetActiveRecursively(false);
            }

            Transform explodeTrans = ghostRiderCarDestroyEffect.transform.Find("baoz");
            if (explodeTrans)
            {
                ParticleSystem explodePs = explodeTrans.gameObject.GetComponent<ParticleSystem>();
                if (explodePs)
                {
                    explodePs.Play();
                }
            }
        }

        yield return new WaitForSeconds(0.2f);

        StopGasConsume();
        if (ssGameWorld.NotifyStopConsumeGas != null)
        {
            ssGameWorld.NotifyStopConsumeGas();
        }

        bool ghostRiderIsJumping = ghostRiderVehicle.IsJumping;

        ChangeVehicle(ghostRiderVehicle, 0.0f);

        ghostRiderVehicle.IsJumping = ghostRiderIsJumping;

        MenuComponent<MenuInGame>.Instance.ShowSkillProgressBar(MenuInGame.SkillType.EST_GhostRider);

        startingGhostRider.Value = false;
        ghostRiderVehicle.startingGhostRider.Value = false;

        if (InBossBattle)
        {
            ghostRiderVehicle.EnterBossBattle(true);
        }

        ghostRiderVehicle.ShowEnergyBar(false);
        ghostRiderVehicle.ShowEnergyBarTCar(false);
        ghostRiderVehicle.AccumulateEnergy = 0.0f;
        EnergyFull = false;

        ghostRiderVehicle.AdditionAccel = GhostRiderAcceleration;
        ghostRiderVehicle.Velocity.LockZ(false);
        ghostRiderVehicle.Velocity.z += ghostRiderInitSpeed.Value;
        ghostRiderVehicle.ghostRiderTimer.Value = ghostRiderVehicle.ghostRiderTime.Value;
        ghostRiderVehicle.realStartGame = true;

        ssGameWorld.Instance.StartCoroutine(ghostRiderVehicle.GhostRiderSpawn());
        GameDataStaticMgr.ghostRiderTime.Value = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds;
        hasUsedGhostRider.Value = true;
    }

    private IEnumerator GhostRiderSpawn()
    {
        ClearNearNpcCar(2f);

        if (IsInSeaMode && !isHoverShip)
        {
            TransformToHoverShip();
        }

        float delay = PlayAnimation("NpcCar_SoulMotor_Spawn", 1.0f, 1.0f);
        if (delay > 0.0f)
        {
            yield return new WaitForSeconds(delay);
        }
        PlayAnimation("NpcCar_SoulMotor_Idle", 1.0f, 1.0f);
    }

    public override void OnLanded()
    {
        base.OnLanded();

        if (IsGhostRider && !IsPlayingAnimation("NpcCar_SoulMotor_Spawn") && ssGameWorld.Instance && ssGameWorld.Instance.m_GameTimeLineState == ssGameWorld.GameTimelineState.GHOST_RIDER)
        {
            PlayAnimation("NpcCar_SoulMotor_Idle", 1.0f, 1.0f);
        }
    }

    public void StopGhostRider()
    {
        GasLiter = -1.0f;
        mGasStatus = false;
        Velocity.z = 0.0f;
        AdditionAccel = 0.0f;

        ResumeGasConsume();
        if (ssGameWorld.NotifyStartConsumeGas != null)
        {
            ssGameWorld.NotifyStartConsumeGas();
        }

        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.HideSkillProgressBar(MenuInGame.SkillType.EST_GhostRider);
        }

        if (InBossBattle)
        {
            HasDieInBossBattle = true;
        }

        PlayAnimation("NpcCar_SoulMotor_Death", 1.0f, 1.0f);
        GameDataStaticMgr.ghostRiderTime.Value = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds - GameDataStaticMgr.ghostRiderTime.Value;
        ssGameWorld.Instance.TimeLineFriendRelay();
    }

    private void UpdateGhostRider()
    {

        if (!ssGame.Paused && IsGhostRider && ghostRiderTimer.Value > 0.0f && !InAwardLevelStatus)
        {
            ghostRiderTimer.Value -= Time.deltaTime;

            if (MenuComponent<MenuInGame>.HasInstance)
            {
                float v_SkillProgress = ghostRiderTime.Value > 0 ? ghostRiderTimer.Value / ghostRiderTime.Value : 1.0f;
                MenuComponent<MenuInGame>.Instance.UpdateSkillProgressBar(MenuInGame.SkillType.EST_GhostRider, v_SkillProgress);
            }

            if (ghostRiderTimer.Value <= 0.0f)
            {
                ghostRiderTimer.Value = 0.0f;
                StopGhostRider();
            }
        }
    }

    private void CreateGhostRiderGo()
    {
        if (!ghostRiderGo && playerBaseCfg != null && playerBaseCfg.ghostRider)
        {
            ghostRiderGo = ssGameWorld.Instance.Duplicate(playerBaseCfg.ghostRider, null);
        }
    }


    // 幽灵状态车辆变道需要特殊处理
    protected override float GetLaneChangeTurningAngle()
    {
        if (!IsGhostRider)
        {
            return base.GetLaneChangeTurningAngle();
        }

        if (!startingGhostRider.Value && !IsPlayingAnimation("NpcCar_SoulMotor_Spawn")) // 动画播放中认为幽灵还未启动
        {
            if (IsInSeaMode || horizontalMoveType == HorizontalMoveType.EHMT_Sea)
            {
                return base.GetLaneChangeTurningAngle();
            }

            if (horizontalMoveType == HorizontalMoveType.EHMT_Ice)
            {
                return -base.GetLaneChangeTurningAngle();
            }
            
            return -30f;
        }

        return 0f;
    }

    protected override void SetLaneChangeRotation(float _angle)
    {
        if (!IsGhostRider)
        {
            base.SetLaneChangeRotation(_angle);
        }
        else
        {
            DestZaw = _angle;
        }
    }

    protected override void ResetZawNotInFlyStatus()
    {
        if (!IsGhostRider)
        {
            base.ResetZawNotInFlyStatus();
        }

    }

    protected override float GetChangeSubTrackSpeedRatio()
    {
        if (IsGhostRider)
        {
            if (ghostRiderOwnerVehicle && ghostRiderOwnerVehicle.MaxSpeed > 0.0f)
            {
                return Mathf.Clamp01(Mathf.Abs(Velocity.z) / ghostRiderOwnerVehicle.MaxSpeed);
            }
        }

        return base.GetChangeSubTrackSpeedRatio();
    }
    #endregion PHANTOM


    public bool HasTakeDamage { get { return hasTakeDamage.Value; } }

    /// <summary>
    /// 碰撞到NPC或者其他车辆后生成的Effect
    /// </summary>
    private void InitTrafficCollisionEffect()
    {
        if (IsSelfVehicle && ssGameWorld.Instance && ssGameWorld.Instance.IsInStationMode && !ssGameWorld.Instance.IsInStationShootingMode && playerBaseCfg.trafficCollisionEffect != null)
        {
            int count = playerBaseCfg.trafficCollisionEffect.Length;
            if (count > 0)
            {
                trafficCollisionEffect = new GameObject[count];
                for (int i = 0; i < count; ++i)
                {
                    trafficCollisionEffect[i] = ssGameWorld.Clone(playerBaseCfg.trafficCollisionEffect[i], meshObjTransform);
                    trafficCollisionEffect[i].SetActiveRecursively(false);
                }
            }
        }
    }
}
