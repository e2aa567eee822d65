/*
 * Runs the player vehicle's one-time setup, its per-frame update and its fuel economy. Start
 * builds testers, effects, energy bars and VIP auto-items once, behind bHasStarted, and then
 * refreshes the tutorial flags and the bus hint on every call. Each Update calls GasConsume first.
 * GasConsume drains GasLiter while StartConsumeGas holds, and when the tank runs dry it tries
 * protections and refills in a fixed order before asking the timeline for gas. Velocity, the base
 * update, drift entry and the compass run only after that. AddGas and CollisionLoseGas change
 * GasLiter directly, and the next GasConsume reacts to the result, while the station-mode helpers
 * keep the carried nitro count, AdditionMaxSpeed and the loss statistics in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Time = UnityEngine.Time;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using System.Xml.Serialization;
using Enumerable = System.Linq.Enumerable;
using IEnumerable = System.Collections.IEnumerable;
using IEnumerator = System.Collections.IEnumerator;
using Object = UnityEngine.Object;
using String = System.String;

public partial class ssPlayerVehicle : ssVehicle 
{
	//------------------------------------------------
	// Override
	//------------------------------------------------
	protected override void Start()
	{		
		// Hidden at start; the bBeginAccel setter shows both bars again once acceleration begins.
		ShowEnergyBar(false);
		ShowEnergyBarTCar(false);
		InAwardLevelStatus = false;
		StartCutTest       = false;
		// init skill effect
		InitSkill();

		// Everything inside this block runs only on the first Start, because bHasStarted is set
		// near its end. The tutorial-flag refresh and the busHins lookup below it run on every
		// call.
		if (!bHasStarted)
		{
			trackMgr = ssTrackManager.Instance;
			CheckLand = null;
			// Picks where the racer and physics come from. In item-race mode only the racer and
			// the vehicle id are set, and Init is not called here. Native mode reads local config
			// unless ReadDataFromCfg is off and remote physics exist; in that case the friend's or
			// the remote parameters feed Init.
			if(irItemRaceManager.Instance)
			{
				// ------------------ ipunirace mode:
				RacerID = ssPlayerInfo.CurRacerID;
				ssPlayerProfile profile = ssPlayerProfile.Instance;
				DrivenByRacer(RacerID,0.5f);
				VehicleID = ssPlayerInfo.CurVehicleID;
			}
			else if (PossessData.Native)
			{
				// --------------------normal mode, 
				if (ReadDataFromCfg || (ssPlayerInfo.Instance.RemoteVehiclePhyParam == null))
				{
					// ---------- normal read from game cfg
					RacerID = ssPlayerInfo.CurRacerID;
					ssPlayerProfile profile = ssPlayerProfile.Instance; 
					DrivenByRacer(RacerID,0.5f);
					VehicleID = ssPlayerInfo.CurVehicleID;
					Init(profile.GetVehicleParam(VehicleID) , profile.GetVehicleDeathModeParam(VehicleID));
				} else {
					// ------------ multi mode, receive from service L 
					RacerID = ssPlayerInfo.CurRacerID;
					DrivenByRacer(RacerID,0.5f);
					Protocol.VehiclePhyParam phyparam = IsFriendVehicle ? friendVehiclePhyParam : ssPlayerInfo.Instance.RemoteVehiclePhyParam;
					Init(phyparam);
				}
			}
			
			// Looks up the child testers by name before base.Start. A prefab without a
			// "PickupTester", "CutTester" or "SuperNo2Tester" child makes Find return null, and
			// the .gameObject access then throws.
			PickupTester = selfTransform.Find("PickupTester").gameObject.rigidbody;		
			
            PickupTesterCollider = selfTransform.Find("PickupTester").gameObject.GetComponent<BoxCollider>();
            // Keeps the authored collider size so later code can restore it after resizing.
            m_OrigPlayerColliderSize = PickupTesterCollider.size;
            
			CutTesterRB = selfTransform.Find("CutTester").gameObject.rigidbody;
			
			SuperNo2GameObj = selfTransform.Find("SuperNo2Tester").gameObject;
			// Runs before the SuperNo2Tester rigidbody is cached on the next line, because it
			// needs SuperNo2GameObj to be set already.
			ClearNo2Mode();
			
			SuperNo2Tester=SuperNo2GameObj.rigidbody;
			
			base.Start();

            string meshPath = IsGhostRider ? "MeshWithAnim/Car_SoulMotor_Black/" : "MeshWithAnim/";
			speedEffect.Init(meshObjTransform);
            
			LeftCollisionSocket = selfTransform.Find("LeftCollisionSocket").gameObject;
            RightCollisionSocket = selfTransform.Find("RightCollisionSocket").gameObject;

		
			//Create side collision particle effect
			if (irItemRaceManager.Instance)
			{
				// Item-race mode takes its side-collision effect template from the race manager,
				// and other modes use the template on this component. Either way the instance is
				// created once here and stopped at once.
				SideCollisionEffect = UnityEngine.Object.Instantiate(irItemRaceManager.Instance.SideCollisonEffect) as GameObject;
			}
			else
			{
				SideCollisionEffect = Instantiate(SideCollisionEffectTemplate) as GameObject;			
			}
								
            SideCollisionEffect.transform.localPosition = ssUtil.ZeroVect;
			StopSideCollisionEffect(true);

			// create collision effect with other spirit cars
            if (irItemRaceManager.Instance)
            {
                // The left and right enemy collision effects are parented under the mesh so they
                // follow the car, and they start inactive. Each is skipped if its template is not
                // configured.
                if (playerBaseCfg.irCollisionEffectLeft)
                {
                    irCollisionEffectWithEnemyLeft = Instantiate(playerBaseCfg.irCollisionEffectLeft) as GameObject;
                    if (irCollisionEffectWithEnemyLeft)
                    {
                        irCollisionEffectWithEnemyLeft.transform.parent = meshObjTransform;
                        irCollisionEffectWithEnemyLeft.SetActiveRecursively(false);
                    }
                }
                
                if(playerBaseCfg.irCollisionEffectRight)
                {
                    irCollisionEffectWithEnemyRight = Instantiate(playerBaseCfg.irCollisionEffectRight) as GameObject;
                    if (irCollisionEffectWithEnemyRight)
                    {
                        irCollisionEffectWithEnemyRight.transform.parent = meshObjTransform;
                        irCollisionEffectWithEnemyRight.SetActiveRecursively(false);
                    }                    
                }
            }
            
			// energy 
			if(ssGameWorld.EnableComboEnergyMode)
			{
				// With inherited energy, AccumulateEnergy and EnergyFull keep their values and
				// only the visuals are built. Otherwise, a non-NPC possession resets both to
				// empty. In both branches bossBattleReviveShield is the same object as
				// energyProtectEffect.
				if (EnableInheritEnergyBar)
				{
					GameObject go = ssGameWorld.Clone(playerBaseCfg.energyBarTemplate, selfTransform);
					energyBar = go.GetComponent<EnergyBarUVPan>();
					energyProtectEffect = ssGameWorld.Clone(playerBaseCfg.protectedEffectTemplate, meshObjTransform);
					energyProtectEffect.SetActiveRecursively(false);
					bossBattleReviveShield = energyProtectEffect;
					energyProtectEffectBreak = ssGameWorld.Clone(playerBaseCfg.protectedEffectBreakTemplate, selfTransform);
					energyProtectEffectBreak.SetActiveRecursively(false);
				}
				else if(!PossessData.bPossessNPC)
				{
					AccumulateEnergy = 0f;					
					GameObject go = ssGameWorld.Clone(playerBaseCfg.energyBarTemplate, selfTransform);  
					energyBar = go.GetComponent<EnergyBarUVPan>();
					EnergyFull = false;
					energyProtectEffect = ssGameWorld.Clone(playerBaseCfg.protectedEffectTemplate, meshObjTransform);
					energyProtectEffect.SetActiveRecursively(false);
					bossBattleReviveShield = energyProtectEffect;
					energyProtectEffectBreak = ssGameWorld.Clone(playerBaseCfg.protectedEffectBreakTemplate, selfTransform);
					energyProtectEffectBreak.SetActiveRecursively(false);
				}
			}
            //合体震动能量条
			else if(ssGameWorld.EnableTransformEnergy && !PossessData.bPossessNPC)
			{
				// The transform-energy bar is used only when combo energy mode is off.
				GameObject go = ssGameWorld.Clone(playerBaseCfg.TransformEnergyBarTemplate, selfTransform);
				energyBarTCar = go.GetComponent<EnergyBarUVPanTCar>();
			}
		
			// One clone serves both roles. ghostRiderCarDestroyEffect always gets it, while
			// bossBattleDestroyEffect gets it only in shooting mode, so outside that mode the boss
			// field stays null.
			if(null == bossBattleDestroyEffect || null == ghostRiderCarDestroyEffect)
			{
				if(playerBaseCfg.bossBattleDestroyEffect)
				{
					GameObject _bossBattleDestroyEffect = ssGameWorld.Clone(playerBaseCfg.bossBattleDestroyEffect, selfTransform);
					if(_bossBattleDestroyEffect)
					{
						_bossBattleDestroyEffect.SetActiveRecursively(false);
						if(ssGameWorld.Instance && ssGameWorld.Instance.IsInShootingMode)
						{
							bossBattleDestroyEffect = _bossBattleDestroyEffect;
						}

						ghostRiderCarDestroyEffect = _bossBattleDestroyEffect;
					}
				}
			}

			speedLine = ssGameWorld.Clone(speedLineTemplate, meshObjTransform);
			speedLine.SetActiveRecursively(false);
			enabledSpeedLine = false;			

			//Create Front and Back collision particle effect
			frontBackColParticle = ssGameWorld.Clone(frontbackCollisionTemplate,meshObjTransform).GetComponent<ParticleSystem>();
			// Turns off auto play and looping so the particle plays only when a front or back hit
			// triggers it.
			frontBackColParticle.playOnAwake = false;
			frontBackColParticle.loop = false;
			frontBackColParticle.Stop();
			
			if (CarAudioEffects != null)
			{
				PlayVehicleSound(VehicleSoundType.engineSound1, true, EngineSoundVolume, false);
			}
			
			// A missing "Sky" object only logs a warning and leaves skyMat unset.
			GameObject skyGameObject = GameObject.Find("Sky");
			if(skyGameObject)
			{
				skyMat = GameObject.Find("Sky").renderer.material;
			} else {
				ssLogger.LogWarning("Can not find sky box");
			}

			HideAntiCollider();

			AddAlarmLamp(this);

			BuildActivityTable(null);

			// Set before the VIP and effect steps below, but those steps still run in this same
			// first call.
			bHasStarted = true;

			// bufferFlag stays 0 without start-game data, so no buffer bit matches and the VIP
			// auto-item step is skipped.
			ulong bufferFlag = 0;
			if(ssPlayerInfo.Instance.StartGameDataParam!=null)
			{
				bufferFlag = ssPlayerInfo.Instance.StartGameDataParam.ullBufferFlag;
			}
			EBufferType[] radarVipTypeTable = {EBufferType.EBT_RADAR, EBufferType.EBT_SCORE_ENHANCER, EBufferType.EBT_MASS_ENLARGER, EBufferType.EBT_EFFICIENT_GAS };
			bool hasRaderVip = false;
			// Any one of the four buffer types is enough; the loop stops at the first match.
			foreach (EBufferType checkType in radarVipTypeTable)
			{
				if (ssUtil.HasBuffer(bufferFlag, checkType))
				{
					hasRaderVip = true;
					break;
				}
			}
			if (hasRaderVip)
			{
				// 增加ＶＩＰ自动道具
				if (ssVipData.m_VipLevel > 0)
				{
					// Only free VIP items whose iConsumeType is 1 go to mail. The indexer on
					// m_ItemData expects every listed id to be present.
					for (int i = 0; i < ssVipData.m_VipFreeItemID.Count; i++)
					{
						uint itemId = ssVipData.m_VipFreeItemID[i];
						if (ssPlayerProfile.Instance.m_ItemData[itemId].iConsumeType == 1)
						{
							ssMailData.AddItem(itemId);
						}
					}
				}
				// Then every item flagged bAutoUse with a positive count is used once at race
				// start.
				foreach (ssItemInfo item in ssItemData.m_ItemList.Values)
				{
					if (!item.bAutoUse)
					{
						continue;
					}

					if (item.Count <= 0)
					{
						continue;
					}

					ssPlayerInfo.Instance.UseItem(item.ID);
				}
				
			}

			PrepareFakeVehicle();
            InitClearNearNpcCar();
            
			// Outside station mode the normal shield starts hidden, and a relay car hides its
			// anti-collider again after setup.
			if(!ssGameWorld.Instance.IsInStationMode)
			{
				ShowShieldNormal(false);
				if (IsRelayCarInRelayMode)
				{
					HideAntiCollider();
				}
			}
			
            if(!IsFriendVehicle)
            {
				// Relay break-up effects are built only for the player's own car, not a friend
				// vehicle. They are parented two levels above the animated mesh and start
				// inactive.
				if (!breakUpEffectNormal)
				{
					if (playerBaseCfg.friendRelayEffectNormal)
                    {
						breakUpEffectNormal = ssGameWorld.Clone(playerBaseCfg.friendRelayEffectNormal, meshWithAnimTrans.parent.parent);
                        if (breakUpEffectNormal)
                        {
							breakUpEffectNormal.SetActiveRecursively(false);
                        }
                    }
                }
            
				if (!breakUpEffectBoss)
				{
					if(playerBaseCfg.friendRelayEffectBoss)
                    {
						breakUpEffectBoss = ssGameWorld.Clone(playerBaseCfg.friendRelayEffectBoss, meshWithAnimTrans.parent.parent);
                        if (breakUpEffectBoss)
                        {
							breakUpEffectBoss.SetActiveRecursively(false);
                        }
                    }
                }
            }
			
			InitTrafficCollisionEffect();
			
			if(ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode)
			{
				functionTileEffect = CachedGO.AddComponent<ssThemeTrackFunctionTileEffect>();
			}
		}
		
		// 更新一次教学的开关
		if (PlayerPrefs.HasKey("HelpFinished") && (PlayerPrefs.GetInt("HelpFinished") == 0))
		{
			// These only clear the tutorial flags: each is set false when HelpFinished is 0 and
			// its own key is stored as 0. Nothing here sets them back to true.
			if((PlayerPrefs.HasKey("NoJump") && PlayerPrefs.GetInt("NoJump") == 0))
			{
				HNoJumpFinished = false;
			}
			
			if((PlayerPrefs.HasKey("GetMissile") && PlayerPrefs.GetInt("GetMissile") == 0))
			{
				HGetMissileFinished = false;
			}
		}
		
		// Runs on every Start, outside the one-time block.
		busHins = gameWorld.CameraA.GetComponentInChildren<BusHint>();
    }

    //------------------------------------------------
    // Speed Line Control
    //------------------------------------------------
   
    private void UpdateSpeedLine()
    {
		// Returns early in item-race mode, so the speed line is never shown there.
		if (irItemRaceManager.Instance)
		{
			return; // 小马赛道没有这个效果
		}

		// The enabledSpeedLine flag makes the object toggle only when speed crosses the threshold.
		// At exactly minSpeedLineVelocity neither branch fires and the current state is kept.
		if (Velocity.z > minSpeedLineVelocity && !enabledSpeedLine)
        {
            speedLine.SetActiveRecursively(true);
            enabledSpeedLine = true;
        }
        else if (Velocity.z < minSpeedLineVelocity && enabledSpeedLine)
        {
            speedLine.SetActiveRecursively(false);
            enabledSpeedLine = false;
        }
    }

    //------------------------------------------------
    // Gas Consume Control
    //------------------------------------------------

	public bool StartConsumeGas
	{
		get
		{
			// In the tutorial only the tutorial menu decides, and with no such menu gas is never
			// consumed. This check comes before the station-mode rule.
			if(ssGame.bTutorial)
			{
				if (MenuComponent<MenuToturialStart>.HasInstance)
                {
                    return MenuComponent<MenuToturialStart>.Instance.CanStartConsumeGas();
                }
                else
                {
					return false;
                }
			}

			if(ssGameWorld.Instance.IsInStationMode)
			{
				// Station mode also needs the station manager to report an end condition for gas
				// consumption.
				return ssGameWorld.Instance.StationModeMgr.HasGasConsumeEndCondition() && _StartConsumeGasNormal;
			}
			return _StartConsumeGasNormal;
		}
	}

	private bool _StartConsumeGasNormal
	{
		get
		{
			// Needs acceleration to have begun, a non-negative run mileage and a positive
			// consumption speed. GetRunMileage returns MaxMileage.
			return bBeginAccel && GetRunMileage() >= 0f && GasConsumeSpeed>0f;
		}
	}

	public bool bBeginAccel
	{
		get
		{
			return _bBeginAccel.Value;
		}
		set
		{
			// Every assignment of true fires the notifications and shows the bars again, even if
			// the value was already true. A relay car in relay mode does not start filling the oil
			// bar.
			_bBeginAccel.Value = value;
			if(value)
			{
				if(ssGameWorld.NotifyStartConsumeGas != null)
				{
					ssGameWorld.NotifyStartConsumeGas();
				}
				
				if(ssGameWorld.NotifyStartFillOilBar !=null && !IsRelayCarInRelayMode)
				{
					ssGameWorld.NotifyStartFillOilBar(1f);
				}
				
				ShowEnergyBar(true);
				ShowEnergyBarTCar(true);
				
			}
		}		
	}
	public void CollisionLoseGas()
	{
		// Returns at once when collision gas loss is disabled or the car is a ghost rider.
		if(!ssGameWorld.EnableCollisionLoseGas || IsGhostRider)
		{
			return;
		}
		
		float oilBefore = GasLiter;
		// Removes a fixed share of the full tank. For example, rate 0.1 with capacity 100 and 30
		// liters leaves 20; with 5 liters the result is -5, which is clamped to 0.
		GasLiter -= CrashGasConsumeRate.Value * MaxFuelTankCapacity;
		bool hasLoseOil = true;
		if(GasLiter<0)
		{
			GasLiter = 0;
			// hasLoseOil is false whenever the tank would have gone below zero, even though
			// loseOil still records what was actually removed (5 in the example above).
			hasLoseOil = false;
		}
		
		float loseOil = oilBefore -GasLiter;

		RelayModeManager.RecordCollisionLoseGasEvent(loseOil, hasLoseOil);

		if(MenuComponent<MenuInGame>.HasInstance)
		{
			MenuComponent<MenuInGame>.Instance.ApplyDamageReduceGas(oilBefore,GasLiter);
			MenuComponent<MenuInGame>.Instance.ShowPlayerHitedEffect(true);
		}
		
		gameWorld.PlayCamShake(true, "Missile_Shake", 0.4f);
	}

	private void GasConsume()
	{
		// Draining happens only for the player's own car outside boss battles, boss start
		// animations, the boss super-start jet and item races. Time spent not consuming is added,
		// scaled by BossBattleHpRatio, to a stat instead.
		if (!InBossBattle && IsSelfVehicle && !ssGameWorld.Instance.bInBossStartAnim && !bInBossModeSuperStartJet && irItemRaceManager.Instance == null)
		{
			if(StartConsumeGas)
			{
				GasLiter -= GasConsumeSpeed*Time.deltaTime;
			}
            else
			{
				GameDataStaticMgr.fTotalNormalZeroGasConsumeTime += Time.deltaTime * BossBattleHpRatio;
			}
		}
		
		// The empty-tank handling is skipped while a ghost rider or a friend relay is starting.
		if (IsSelfVehicle && !startingGhostRider.Value && !startingFriendRelay.Value)
		{
			// Only a negative tank or a boss-battle death counts as empty. A tank at exactly 0
			// takes the else branch, which sets mGasStatus back to true.
			if(GasLiter < 0 || HasDieInBossBattle)
			{
                if(ssRacer.Instance!=null)
                {
                    ssRacer.Instance.StopWarGodAngry(false);
                }
				
				mGasStatus = false;
                GasLiter = 0;

                StopVehicleSound(VehicleSoundType.noOilWarning);
				// Station mode stops here after zeroing the tank; none of the refills or
				// protections below apply there.
				if(ssGameWorld.Instance.IsInStationMode)
				{
					return;
				}
				
                // Running on nitro, or jumping forward faster than 3 with no gas, is counted as
                // special zero-gas time outside boss battles.
                if (No2Mode || (bJumping && Velocity.z > 3f))
                {
					if (!InBossBattle)
					{
						GameDataStaticMgr.fTotalSpecialZeroGasConsumeTime += Time.deltaTime * BossBattleHpRatio;
					}
                }
				
                if(!HasGas)
                {
					if(!InBossBattle && MenuComponent<MenuInGame>.HasInstance)
					{
						bool _bHasProtect = false;
						// Fallback order when the tank is empty: a full energy bar, then enough
						// accumulated energy for the oil-free buffer, then a full transform
						// energy, and finally the relay or normal out-of-gas handler. The first
						// two are used only outside boss battles and only with the in-game menu
						// present.
						if(EnergyFull) //这里是用于能量条满了以后，直接启动能量护盾，而不管NO2的情况
						{
							_bHasProtect = true;
                            MenuComponent<MenuInGame>.Instance.SendMessage("OnUseBreadBigEnergy");
						}
						else if(AccumulateEnergy >= minOilFreeEnergy)
						{
							_bHasProtect = true;
							MenuComponent<MenuInGame>.Instance.SendMessage("OnUseOilFreeBuffer");
						}
						
						
						if(_bHasProtect)
						{
							return;
						}
					}
					
					if (ssGameWorld.EnableTransformEnergy && ssGameWorld.ThemeTrackCanTransform && bFullTransformEnergy)
                    {					
						MenuComponent<MenuInGame>.Instance.SendMessage("OnTriggerTransform");
                        return;
                    }
					
                    if (ssGameWorld.Instance && ssGameWorld.Instance.IsInRelayMode)
                    {
                        ProcessRelayModeOutOfGas();
                    }
                    else
                    {
                        ProcessNormalModeOutOfGas();
                    }
                }
			}
			else
			{
				// Gas is available again, so the no-oil jump count resets. If the timeline is
				// still asking for gas, that prompt is closed.
				NoOilJumpCount = 0;
				mGasStatus = true;
				if (gameWorld.m_GameTimeLineState == ssGameWorld.GameTimelineState.ASK_GAS)
				{
					gameWorld.TimePointCloseAskGas();
				}
			}
		}
	}

    public void ProcessNormalModeOutOfGas()
    {
        // Normal mode tries these in order: gift gas, which adds 40% of capacity, then the gem
        // skill with id 11, then a big-boost skill outside boss battles. Only after these does it
        // fall back to a refill by ssRacer or the timeline's ask-gas step.
        if (GiftGas > 0)
        {
            GameDataStaticMgr.AddGasEvent(Protocol.ENMGAMEADDGASEVENTTYPE.ENMADDGAS_POINT, 0.4f * player.MaxFuelTankCapacity);
            BufferMgr.ActiveBuffer(EBufferType.EBT_EMERGENT_GAS, this, 0f, selfTransform.position);
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.StartBigBoost();
            }
            GiftGas--;
        }
        else if (ssGameData.m_GemSkills.ContainsKey(11)
                            && !ssGameWorld.Instance.IsInStationMode 
                            && GemGas >= 0)
        {
            // Rate is the skill's first parameter times BossBattleHpRatioInOne. The added gas is
            // that rate times the full tank capacity.
            float Rate = (float)ssGameData.m_GemSkills[(ushort)11].dwPara1 * BossBattleHpRatioInOne;
            GameDataStaticMgr.AddGasEvent(Protocol.ENMGAMEADDGASEVENTTYPE.ENMADDGAS_GEM, Rate * player.MaxFuelTankCapacity);
            BufferMgr.ActiveBuffer(EBufferType.EBT_EMERGENT_GAS, this, Rate, selfTransform.position);
            if (null != ssGameWorld.Instance && ssGameWorld.Instance.uiBufferAdded)
            {
                ssGameWorld.Instance.uiBufferAdded.OnAddBuffer(EBufferType.EBT_EMERGENT_GAS, null, 0, 0, ChaLevelType.None, false);
            }

            GemGas--;
        }
        else if (!InBossBattle && VehicleSkillBuffer.CanPerformSkill(EBufferType.EBT_BIGBOOST))
        {
            VehicleSkillBuffer.PerformSkill(EBufferType.EBT_BIGBOOST);
        }
        else
        {
            // No new gas request is made while one is already open or in progress, or while a
            // friend relay or ghost rider is running.
            switch (gameWorld.m_GameTimeLineState)
            {
                case ssGameWorld.GameTimelineState.ASK_GAS:
                case ssGameWorld.GameTimelineState.AFTER_ASK_GAS:                
                case ssGameWorld.GameTimelineState.FRIEND_RELAY:
                case ssGameWorld.GameTimelineState.GHOST_RIDER:
                    break;

                default:
                    if (ssRacer.Instance == null || !ssRacer.Instance.RefillGas())
                    {
                        gameWorld.TimelineAskGas();
                    }                    
                    break;
            }
        }
    }

    public void ProcessRelayModeOutOfGas()
    {
        // Relay mode uses a different order: big boost first, then the gem skill, then switching
        // to the next relay car, then gift gas, and finally the same ask-gas fallback as normal
        // mode.
        if (!InBossBattle && VehicleSkillBuffer.CanPerformSkill(EBufferType.EBT_BIGBOOST))
        {
            VehicleSkillBuffer.PerformSkill(EBufferType.EBT_BIGBOOST);
        }
		else if (ssGameData.m_GemSkills.ContainsKey(11)
                            && !ssGameWorld.Instance.IsInStationMode 
                            && GemGas >= 0)
        {
            float Rate = (float)ssGameData.m_GemSkills[(ushort)11].dwPara1 * BossBattleHpRatioInOne;
            GameDataStaticMgr.AddGasEvent(Protocol.ENMGAMEADDGASEVENTTYPE.ENMADDGAS_GEM, Rate * player.MaxFuelTankCapacity);
            BufferMgr.ActiveBuffer(EBufferType.EBT_EMERGENT_GAS, this, Rate, selfTransform.position);
            if (null != ssGameWorld.Instance && ssGameWorld.Instance.uiBufferAdded)
            {
                ssGameWorld.Instance.uiBufferAdded.OnAddBuffer(EBufferType.EBT_EMERGENT_GAS, null, 0, 0, ChaLevelType.None, false);
            }

            GemGas--;
        }
        else if (RelayModeManager.OnChangeRelayCar())
        {
        }
        else if (GiftGas > 0)
        {
            GameDataStaticMgr.AddGasEvent(Protocol.ENMGAMEADDGASEVENTTYPE.ENMADDGAS_POINT, 
                                          0.4f * player.MaxFuelTankCapacity);
            BufferMgr.ActiveBuffer(EBufferType.EBT_EMERGENT_GAS, this, 0f, selfTransform.position);
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.StartBigBoost();
            }
            GiftGas--;
        }        
        else
        {
            switch (gameWorld.m_GameTimeLineState)
            {
                case ssGameWorld.GameTimelineState.ASK_GAS:
                case ssGameWorld.GameTimelineState.AFTER_ASK_GAS:
                case ssGameWorld.GameTimelineState.FRIEND_RELAY:
                case ssGameWorld.GameTimelineState.GHOST_RIDER:
                    break;

                default:
                    if (ssRacer.Instance == null || !ssRacer.Instance.RefillGas())
                    {
                        gameWorld.TimelineAskGas();
                    }
                    break;
            }
        }
    }
	
	public void AddGas(float Rate = 0.4f, bool clampOil = false)
	{
		if(ssGameWorld.Instance.IsInRelayMode)
		{
			// Relay mode always caps the tank at its capacity, whatever the caller passes.
			clampOil = true;
		}
		if (!irItemRaceManager.Instance)
		{
			ssAudioManager.Instance.playEffect(SoundEffectType.ESET_ADDOIL_EFFECT, selfTransform.position, false);
		}
		// Rate is a share of the full tank; the default 0.4 adds 40% of MaxFuelTankCapacity.
		GasLiter += MaxFuelTankCapacity*Rate;

		if(clampOil)
		{
			GasLiter = Mathf.Clamp(GasLiter, 0, MaxFuelTankCapacity);
		}

		if(ssPlayerInfo.Instance.StartGameDataParam != null
			&& (ssGameWorld.Instance.IsInThemeTrackMode || ssPlayerInfo.m_RaceMode == Protocol.GameMode.ENMGAMEMD_THEMETRACK || ssPlayerInfo.m_RaceMode == Protocol.GameMode.ENMGAMEMD_TEST))
		{
			// 主题赛道收了能量卡牌以后，上限应该为最高上限 -.-b
			float GasUpLimitPercent = (float)ssPlayerInfo.Instance.StartGameDataParam.stSpecialGameInfo.dwGasUpLimit / BossBattleHpRatio;
			// Theme-track and test races allow the tank above capacity by the configured up-limit.
			// If dwGasUpLimit / BossBattleHpRatio comes to 0.5, the cap is 1.5 times
			// MaxFuelTankCapacity. This clamp runs after the relay one, so in these modes it sets
			// the final limit.
			GasLiter = Mathf.Clamp(GasLiter, 0, MaxFuelTankCapacity * (1 + GasUpLimitPercent));
		}

		mGasStatus = true;
		// Refilling also lifts the game-over flag and marks gas as available.
		ssGameWorld.IsGameOver = false;
	}

	public float GetRunMileage()
	{
		return MaxMileage;
	}

	protected override void Update()
	{
		// Button flags are cleared with no touches before any early return, so they reset even on
		// paused frames.
		if (Input.touchCount < 1)
		{
			LeftBtnPressed = RightBtnPressed = false;
		}

		// Skips zero-length frames and any vehicle that is not the current singleton Instance.
		if (Time.deltaTime < 1e-06f || Instance != this)
		{
			return;
		}

		// After game over only a boss-battle car keeps moving: gravity, movement and PostMove
		// carry the wreck on, while gas, input and effects are no longer updated.
		if (ssGameWorld.IsGameOver || BossBattleExploded)
		{
			if (InBossBattle)
			{
				if (IsJumping)
				{
					Velocity.y -= Gravity * Time.deltaTime;
				}

				bool isLocalDelta = false;
				Vector3 moveDelta = CalcMoveDelta(ref isLocalDelta);
				if (isLocalDelta)
				{
					moveDelta = selfTransform.root.TransformDirection(moveDelta);
				}
				Move(ref HitInfo, moveDelta.normalized, moveDelta.magnitude, false, 0);
				PostMove();
			}
			return;
		}

		// Gas runs before velocity and the base update, so an empty-tank reaction in GasConsume is
		// in place before this frame's movement.
		GasConsume();

		if (ssGameWorld.EnableTransformEnergy)
		{
			Instance.AddTransformEnergy(Protocol.ENMTRANSFORMENERGYEVENT.ENMTRANSFORMENERGY_TIME, Time.deltaTime);
			ConsumeTransformEnergy();
		}

		UpdateVelocity();
		base.Update();
		UpdatePossessState();
		UpdateSpeedLine();
		InfoUpdate();
		CheckRealStopSideCollisionEffect();
		IsMaxSpeed();
		VehicleSkillBuffer.UpdateAll(Time.deltaTime);

		dragDirection = DragDirection.E_None;

		// enter the corner drift
		if (ControlMode != EPlayerVehicleControlMode.PVCM_Drift && ssTrackManager.Instance.CornerConfig != null)
		{
			// Drift begins when the car passes the corner tile's local z and is not already
			// drifting. Any active fly buffer is removed first.
			if (Position.z >= ssTrackManager.Instance.CornerTileGo.transform.localPosition.z)
			{
				if (FlyStatus)
				{
					BufferMgr.DeActiveBuffer(EBufferType.EBT_FLY);
				}

				ControlMode = EPlayerVehicleControlMode.PVCM_Drift;
				GameDataStaticMgr.IncDriftTimes();
				CreateCornerRoot();

				// Maps sub-track to drift lane by distance from track 2: tracks 0 and 4 give 2,
				// tracks 1 and 3 give 1, and track 2 gives 0. The lane selects the start anchor
				// and a pair of animations.
				DriftTrack = Mathf.Abs(ClosestSubTrack - 2);
				selfTransform.position = DriftCfg.animStarters[DriftTrack].transform.position;

				Driftratio = 0f;
				// With Driftratio 0 the first animation of the pair has weight 0 and the second
				// has full weight.
				rootMotion.EnableAnim(DriftCfg.PlayerVehicleDriftAnimName[DriftTrack * 2], Driftratio, true);
				rootMotion.EnableAnim(DriftCfg.PlayerVehicleDriftAnimName[DriftTrack * 2 + 1], 1f - Driftratio, true);
				// Playback speed is 0.5 when stopped and 1.0 at DriftSpeed. For example, half of
				// DriftSpeed gives 0.75.
				rootMotion.Play(Velocity.z / DriftCfg.DriftSpeed * 0.5f + 0.5f, 0f);

				CurrentDriftLenth = 0f;
				BufferMgr.ActiveBuffer(EBufferType.EBT_DRIFT, this, transform.position, true, false, -1f, false, 0f, EBufferTriggerType.Normal);
				PlayVehicleSound(VehicleSoundType.driftSound, false, 1f, false);
			}
		}

		if (!irItemRaceManager.Instance)
		{
			// Past ChangeCompassThreshold the compass is moved to the threshold point, unless a
			// target jump or target incline is active. The speed effect is hidden at the same
			// time.
			if (Position.z > ChangeCompassThreshold && !bTargetJumping && !bInTargetInclinePlane)
			{
				ssLogger.Log("UpdateCompass_" + Position.z);
				Vector3 compassPos = new Vector3(0f, 0f, ChangeCompassThreshold);
				ssGameWorld.Instance.UpdateCompass(compassPos, Vector3.zero, false);
				if (speedEffect != null)
				{
					speedEffect.Show(false, 1f);
				}
			}
		}

		// NoCrack is cleared whenever this object is not tagged "PlayerVehicle".
		if (ssPlayerInfo.Instance.NoCrack && !gameObject.CompareTag("PlayerVehicle"))
		{
			ssPlayerInfo.Instance.NoCrack = false;
		}

		UpdateFriendRelay();
		UpdateGhostRider();
		UpdateNoOilWarning();
		TestOnTrain();
	}

	private void IsMaxSpeed()
	{
		// The threshold is 0.5 below MaxSpeed. The beMaxSpeed flag makes the UI get only one call
		// each time the threshold is crossed, not one call per frame.
		if (!beMaxSpeed && Velocity.z >= MaxSpeed - 0.5f)
		{
			if (MenuComponent<MenuInGame>.HasInstance)
			{
				MenuComponent<MenuInGame>.Instance.UIMaxSpeed(true);
			}
			beMaxSpeed = true;
		}
		else if (beMaxSpeed && Velocity.z < MaxSpeed - 0.5f)
		{
			if (MenuComponent<MenuInGame>.HasInstance)
			{
				MenuComponent<MenuInGame>.Instance.UIMaxSpeed(false);
			}
			beMaxSpeed = false;
		}
	}

	#region GasStationMode
	public float CurGasStationMileage
	{
		get;
		protected set;
	}

	public void SetCurGasStationMileage(float fCurMileage)
	{
		CurGasStationMileage = fCurMileage;
	}

	public void GasStationUP()
	{
		// Passing a station resets the mileage counted toward the next station and adds one to the
		// passed-station count.
		CurGasStationMileage = 0f;
		mPassedGasStationCount++;
	}

	private void LostNo2InStationMode()
	{
        // Nitro is lost only when some is carried, the nitro logic exists, the pre-collision speed
        // reaches wCollisionLoseSpeed and the configured loss is positive.
        if(ssGameWorld.Instance.StationModeMgr != null && CarryNo2Num.Value>0)
		{
			int loseNum = 0;
			Protocol.LogicNitro logic = (Protocol.LogicNitro)ssGameWorld.Instance.StationModeMgr.GetLogicCfg(Protocol.ENMSTATIONLOGICTYPE.NITRO);
			if((logic != null)
                && (BeforeCollisionSpeed >= logic.wCollisionLoseSpeed)
				&& (logic.dwCollisionLose>0))
			{
                if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.ENMGAMEMD_CHALLENGE)
                {
                    // Challenge mode loses one more than carried / dwCollisionLose, at most 5. For
                    // example, carrying 7 with a loss of 3 gives 7/3 + 1 = 3, so 3 are lost. Other
                    // modes lose the configured amount, capped at what is carried.
                    int tmpNum = Mathf.Min((CarryNo2Num.Value / (int)logic.dwCollisionLose + 1), 5);
                    loseNum = Mathf.Min(CarryNo2Num.Value, tmpNum);
                }
                else
                {
                    loseNum = Mathf.Min(CarryNo2Num.Value, (int)logic.dwCollisionLose);
                }
                
			}
			
			if(loseNum>0)
			{
				CarryNo2Num.Value-=loseNum;
				if(CarryNo2Num.Value<0)
				{
					CarryNo2Num.Value = 0;
				}
				GameDataStaticMgr.LoseNo2NumInStation.Value+= loseNum;
				
				// No2LostInfo counts how many times each loss size happened. The entry for a new
				// size is created at 0 before the increment.
				if(!GameDataStaticMgr.No2LostInfo.ContainsKey((UInt32)loseNum))
				{
					IntCrypto temp = new IntCrypto(0);
					GameDataStaticMgr.No2LostInfo[(UInt32)loseNum]=temp;
				}
				GameDataStaticMgr.No2LostInfo[(UInt32)loseNum].Value++;
				
				// Carried nitro changed, so the speed bonus is recomputed.
				CalcNo2AdditionMaxSpeed();

                PlayTrafficCollisionEffct(TrafficCollisionEffectType.ETCET_DropNo2, loseNum);
			}
		}
	}
	
	public void PickUpNo2InStationMode()
	{
		GameDataStaticMgr.TotalPickUpNo2Num.Value++;
		CarryNo2Num.Value++;
		CalcNo2AdditionMaxSpeed();
	}

	void CalcNo2AdditionMaxSpeed()
	{
		if(ssGameWorld.Instance.StationModeMgr != null)
		{
			Protocol.LogicNitro logic = (Protocol.LogicNitro)ssGameWorld.Instance.StationModeMgr.GetLogicCfg(Protocol.ENMSTATIONLOGICTYPE.NITRO);
			if(logic != null)
			{
				// Each carried nitro adds dwNitroSpeedUp to the bonus, reduced by however far
				// MaxSpeed already exceeds wMaxSpeed, and never below 0. For example, speed-up 2
				// with 4 carried gives 8; with MaxSpeed 30 and wMaxSpeed 25 the bonus is 8 - 5 =
				// 3.
				AdditionMaxSpeed = logic.dwNitroSpeedUp * CarryNo2Num.Value;
				if (MaxSpeed > logic.wMaxSpeed)
				{
					AdditionMaxSpeed -= (MaxSpeed - logic.wMaxSpeed);
				}
                if (AdditionMaxSpeed < 0)
                {
                    AdditionMaxSpeed = 0;
                }
			}
            
		}
	}

	void LostStationRedRubyNum()
	{
		if(GameDataStaticMgr.RedRubyNum.Value>0 && ssGameWorld.Instance.StationModeMgr != null)
		{
			Protocol.LogicGetGem logic = (Protocol.LogicGetGem)ssGameWorld.Instance.StationModeMgr.GetLogicCfg(Protocol.ENMSTATIONLOGICTYPE.GET_GEM);
			if(logic !=null)
			{
				if(logic.dwCollisionLose>0)
				{
					// The recorded loss is the smaller of the held count and the configured loss,
					// so the statistic never exceeds what was held. The count itself is clamped at
					// 0 after the subtraction.
					int loseNum = Mathf.Min(GameDataStaticMgr.RedRubyNum.Value, (int)logic.dwCollisionLose);
					GameDataStaticMgr.RedRubyNum.Value-=(int)logic.dwCollisionLose;
					if(GameDataStaticMgr.RedRubyNum.Value<0)
					{
						GameDataStaticMgr.RedRubyNum.Value = 0;
					}
					GameDataStaticMgr.LoseRedRubyNumInStation.Value += loseNum;

                    PlayTrafficCollisionEffct(TrafficCollisionEffectType.ETCET_DropRuby, loseNum);
				}
			}
		}
	}
	#endregion
}
