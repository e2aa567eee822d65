/*
 * A boss enemy built on the shared mecha base: it runs a per-state behaviour machine, a set of
 * movement behaviours and a two-kind weapon firing pipeline. Awake builds seven state objects
 * indexed by EBossState values and four movement objects indexed by the move type, and InitByCfg
 * and InitBossState load the config and weapons and register the boss with the world's event
 * manager. Each frame Update advances the current state and takes velocity from the active
 * movement behaviour or a centre stop; it also refreshes the hit flash, node sync and player
 * aiming. The CalcMoveDelta override then runs the warning and animation gates for shots, and may
 * freeze or snap horizontal motion. HP changes switch states and trigger hit feedback, while
 * death, pool reset and run-away lead into scoring, statistics and UI tips.
 */
using UnityEngine;
using Protocol;
using System.Collections;
using System.Collections.Generic;

public class dfEnemyBoss : dfEnemyMecha, IBossBehivour
{
	/// <summary>
	/// Shared by all boss instances: the level time in milliseconds of the last counted launch,
	/// with 0 meaning none yet. OnWeaponLaunch uses it to track the longest gap between boss
	/// attacks.
	/// </summary>
	static public uint bossAttackLastTime = 0;

	public override EnemyMechaType eMechaType
	{
	    get { return EnemyMechaType.Boss; }
	}

    public void PrepareNewTile(GameObject Tile)
    {
        
    }

    #region IBossBehivour implementation
    /// <summary>
    /// The IBossBehivour members below return fixed values; this boss keeps no mute, cinematic,
    /// bonus or score state of its own.
    /// </summary>
    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public bool ControlNPCVehicleCount()
    {
        return true;
    }

    public float GetVehicleCountCoef()
    {
        return 0.0f;
    }

	public bool IsCinematicTime()
	{
		return false;
	}

    public void SetMute(bool mute)
    {
    }
    public float GetPerfectDodgeScoreFactor()
    {
        return 0;
    }

	public bool DisableGeneralBonus()
	{
		return false;
	}

	public bool ExcludeBossMileage()
	{
		return false;
	}

	public int GetBossScore()
	{
		return 0;
	}

	#endregion

	/// <summary>
	/// 开火控制
	/// </summary>
	/// <param name="weaponID"></param>
	public void EnableWeapon(int weaponID, bool bUseDoubleAnm)
	{
		// Nothing is armed while bShoot is false. LaunchWeapon clears bShoot while the attack lock
		// (mDisableAttackTime) counts down, so requests made during the lock are dropped, not
		// queued.
		if (bShoot == false)
		{
			return;
		}

		// Out-of-range IDs are ignored. bEnable is true only while ShowWeapon runs: both branches
		// below turn it off again and leave the launch to the fixed or unfixed shoot entry, which
		// fires later from UpdateFixedShooting or UpdateUnFixedShooting.
		if (weaponID < Weapons.Length && weaponID >= 0)
		{
			Weapons[weaponID].bEnable = true;

			//单次射击开启显示
			weaponController.ShowWeapon(weaponID);

			// A fixed shot is re-armed in SHOOT_IDLE with its countdown loaded from fixedTime.
			// This method adds no map entries, so an ID absent from the map is shown but not fired
			// from here.
			if (Weapons[weaponID].fixedShoot == true)
			{
				Weapons[weaponID].bEnable = false;

				if (mFixedShootAnm.ContainsKey(weaponID))
				{
					mFixedShootAnm[weaponID].bEnable = true;
					mFixedShootAnm[weaponID].curShootType = FixedShootAnim.shootType.SHOOT_IDLE;
					mFixedShootAnm[weaponID].animTime = Weapons[weaponID].fixedTime;
				}
			}
			else
			{
				Weapons[weaponID].bEnable = false;

				if (mUnFixedShootAnm.ContainsKey(weaponID))
				{
					mUnFixedShootAnm[weaponID].bEnable = true;
				}
			}

            // A warning marker is placed only when the warning animation has a duration. Its x is
            // snapped to a track centre and clamped to [-10, 10]: a socket whose nearest centre is
            // 12 would give a marker at x = 10. Its z is taken from the player vehicle, so the
            // marker sits at the player's depth.
            if (Weapons[weaponID].warningAnm.mAnimationTime > 0)
            {
                float xPos = ssUtil.GetNearstCenter(Weapons[weaponID].weaponSocket.position.x);
                
                //need to smooth ,can't be out the track. don't know why
                if (xPos > 10.0f)
                {
                    xPos = 10.0f;
                }
                if (xPos < -10.0f)
                {
                    xPos = -10.0f;
                }
				Weapons[weaponID].warningAnm.Init(this, new Vector3(xPos, 0, ssPlayerVehicle.Instance.Position.z));
            }

            if (Weapons[weaponID].weaponAnm != null)
            {
                // Prepare readies the weapon animation that UpdateLaunchWeapon later steps until
                // CanWeaponLaunch allows firing.
                Weapons[weaponID].weaponAnm.Prepare(bUseDoubleAnm);
            }
		}
	}

    /// <summary>
    /// Only clears bEnable. Entries already armed in the fixed and unfixed shoot maps stay armed;
    /// ResetFixedShooting and ResetUnFixedShooting cancel those.
    /// </summary>
    public void DisableWeapon(int weaponID)
    {
        if (weaponID < Weapons.Length && weaponID >= 0)
        {
            Weapons[weaponID].bEnable = false;
        }
    }


    /// <summary>
	/// 禁止攻击  若时间为0  则表示只要mecha不死就都不可攻击
	/// </summary>
	/// <param name="fTime"></param>
	public void DisableAttack(float fTime)
	{
		// LaunchWeapon decrements this by frame time and forces bShoot off while it is above zero.
		// A value of 0 starts no countdown.
		mDisableAttackTime = fTime;
	}

    public void DisableMove(float fTime)
    {
        // Counted down in CalcMoveDelta. While it is above zero the boss only keeps pace with the
        // player in z, and keeps its x and y velocity only when running away.
        mDisableMoveTime = fTime;
    }

    /// <summary>
    /// The base computes MoveDelta first, then this override lets the shoot pipeline and the move
    /// lock adjust it. An inactive boss returns before any shooting logic, and every path returns
    /// true.
    /// </summary>
    protected override bool CalcMoveDelta()
    {
        base.CalcMoveDelta();

        if (!IsActivated())
        {
            return true;
        }

        //计算射击提前判断
        UpdateUnFixedShooting();

        // Passed MoveDelta itself by reference, so a fixed shot holding position zeroes its x
        // directly.
        UpdateFixedShooting(ref MoveDelta);

        // During a move lock the velocity is rebuilt: x and y are zeroed unless the boss is
        // running away, and z is set to the player's z speed so the boss holds its place relative
        // to the player. For example, a player z speed of 30, SpeedCoef 1 and a 0.02 s frame give
        // MoveDelta = (0, 0, 0.6).
        if (mDisableMoveTime > 0)
        {
            mDisableMoveTime -= Time.deltaTime;

            if (mCurState != EBossState.EBOSS_RUNAWAY)
            {
                Velocity.x = 0;
                Velocity.y = 0;
            }
            Velocity.z = ssPlayerVehicle.Instance.GetVelocity().z;
            MoveDelta = Velocity * SpeedCoef * Time.deltaTime;
	}
	else
	{
			// Without a move lock, horizontal motion is snapped onto a track centre when this
			// frame's step would pass it. Squares are compared, so the test works on distance from
			// x = 0. Example: oriPos is 2.5, MoveDelta.x is 1.0 and the nearest centre is 3, so
			// curPos is 3.5. Because 9 lies between 6.25 and 12.25, MoveDelta.x becomes 0.5 and
			// the boss lands exactly on 3.
			float oriPos = CachedTM.localPosition.x;
			float curPos = oriPos + MoveDelta.x;

			float Target = ssUtil.GetNearstCenter(oriPos);
			float TargetSquare = Target * Target;
			float oriSquare = oriPos * oriPos;
			float curSquare = curPos * curPos;
			float minValue = Mathf.Min(oriSquare, curSquare);
			float maxValue = Mathf.Max(oriSquare, curSquare);

			if (TargetSquare > minValue && TargetSquare < maxValue)
			{
				float DeltaPos = Target - oriPos;
				MoveDelta.x = DeltaPos;
		}

        // Movement trail effects are spawned only on this branch, so no trail plays during a move
        // lock.
        PlayMoveAnmEffect();
	}
    // While the player is in the super-start jet, all boss motion is cancelled after every other
    // adjustment.
    if (ssPlayerVehicle.Instance.bInBossModeSuperStartJet)
    {
        MoveDelta = Vector3.zero;
    }

    return true;
	}

	/// <summary>
	/// mBossState slots follow the EBossState values (0 Start through 6 SuperJet) because the rest
	/// of the class indexes the array by (int)mCurState. The move slots must likewise match the
	/// EBOSSMOVETYPE values used as (int)mMoveType.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		
		mBossState[0] = new BossStateStart();
		mBossState[1] = new BossStateCommon();
		mBossState[2] = new BossStateInJured();
		mBossState[3] = new BossStateWeakness();
		mBossState[4] = new BossStateOver();
		mBossState[5] = new BossStateRunAway();
		mBossState[6] = new BossSurperJetState();

        // Each state gets Init(this) before any stateInfo is attached to it.
        foreach (BossState bossState in mBossState)
        {
            bossState.Init(this);
        }

        // Each configured BossStateInfo is attached to the state whose slot matches its curState.
        // If two entries share a curState the later one wins, and states with no entry get nothing
        // from this loop.
        foreach (BossStateInfo curStateInfo in mBossStateInfo)
        {
            mBossState[(int)curStateInfo.curState].stateInfo = curStateInfo;
        }

		mBossMove[0] = new dfBossNone();
		mBossMove[1] = new dfBossMoveRow();
		mBossMove[2] = new dfBossMoveCol();
		mBossMove[3] = new dfBossMoveRunAway();
	}

    /// <summary>
    /// Calls OnStateEnable for the current state after a bounds and null check. It is used where a
    /// state is entered directly rather than through UpdateBossState's transition.
    /// </summary>
    private void EnbaleCurState()
    {
        if (((int)mCurState) < mBossState.Length && mBossState[(int)mCurState] != null)
		{
            mBossState[(int)mCurState].OnStateEnable();
		}
	}

    /// <summary>
    /// Death clean-up. The death tip is shown, station-mode scoring runs through DestroyBossDeal,
    /// and the base handles the destruction. The boss is then held in place for twice fDestoryTime
    /// while effects play.
    /// </summary>
    protected override void PostDestory()
	{	   
        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.ShowBossBattleLeftHead(MenuInGame.BossBattleLeftHeadTipsType.Death, 2f);
        }

        if (ssGameWorld.Instance.IsInStationMode)
        {
            DestroyBossDeal();
        }

		base.PostDestory();
		
		// The current state's hurt effects are cleared only after fDisappearTime, which
		// ConfigDestroyControlTime sets to fDestoryTime.
		Invoke("ClearHurtEffects", fDisappearTime.Value);
        DisableMove(fDestoryTime * 2);

        mBeHitEffect.SetSwitch(0);
        
        ResetWeapon();

		// The shake coroutine is hosted on ssGame.Instance, not on this component, so it keeps
		// running if this boss object is deactivated or recycled before the delay ends.
		ssGame.Instance.StartCoroutine(BossDestroyCamShake());
	}

    private void ClearHurtEffects()
    {
        if (mBossState[(int)mCurState] != null)
        {
            mBossState[(int)mCurState].ClearHurtEffects();
        }
    }

    #region base action deal

	protected override void ConfigDestroyControlTime(float _destroyAnimTime, float _recycleTime)
	{
		// A positive fCustomDestroyEffectTime overrides the death animation length as the effect
		// time.
		fPlayDestroyEffectTime.Value = fCustomDestroyEffectTime > 0 ? fCustomDestroyEffectTime : _destroyAnimTime;
		fDisappearTime.Value = fDestoryTime;
	}

	protected override float PlayDestoryAnm()
	{
		// When the "Boss_Death" clip exists, this returns its length so the caller can time the
		// destruction, and schedules every hit effect 0.1 s later. Without the clip it returns 0
		// and spawns nothing.
		if (mDeathAnm != null && mDeathAnm ["Boss_Death"] != null)
		{
			mDeathAnm.Play("Boss_Death");
			InvokeAllHitEffect(0.1f);
			return mDeathAnm ["Boss_Death"].length;
		}
		return 0;
	}

    //在Boss销毁后的爆炸特效结束时晃动镜头
    IEnumerator BossDestroyCamShake()
    {
        // Waits bossDestroyCameraShakeDelayTime (3 s by default) so the shake lines up with the
        // end of the explosion. The world may be gone by then, hence the check.
        yield return new WaitForSeconds(bossDestroyCameraShakeDelayTime);
        if (ssGameWorld.Instance)
            ssGameWorld.Instance.PlayCamShake(true, bossDestroyCameraShakeAnim, 1.0f);
    }

    #endregion

	/// <summary> 计算星级 </summary>
	public int CalcBossAssessStar()
	{
		int star = 0;

        // star ends as the index of the first AssessTime threshold that the battle time does not
        // exceed, or as AssessTime.Length if the time exceeds them all.
        for (star = 0;star < stBossInfo.AssessTime.Length;star++)
        {
			if (uBossBatlleTime <= stBossInfo.AssessTime[star])
            {
				break;
			}
		}
        // With three thresholds, a battle time within the first gives star 0 and a result of 4,
        // while exceeding all three gives 1. DestroyBossDeal reads Score[result - 1], so Score
        // needs AssessTime.Length + 1 entries.
        return stBossInfo.AssessTime.Length - star + 1;
    }

    /// <summary> 显示血条 </summary>
    public void ShowBlood()
    {
		// Start-game bosses never show a health bar.
		if (bossType == BossType.EBT_StartGame)
		{
			return;
		}

		if(MenuComponent<MenuInGame>.HasInstance)
		{
			MenuComponent<MenuInGame>.Instance.ShowBossBlood();
		}
    }

    /// <summary> 销毁 </summary>
    private void DestroyBossDeal()
    {
		// In station mode EventManager.BossMecha is left set here.
		if (!ssGameWorld.Instance.IsInStationMode)
		{
			ssGameWorld.Instance.EventManager.BossMecha = null;
		}

		//进入Boss流程
        if (bossType == BossType.EBT_StartGame || !MenuComponent<MenuInGame>.HasInstance)
        {
            return;
        }

		// Score and rank are awarded only when the boss did not leave. After a run-away, or a
		// recycle without a run-away state, iAssessValue stays 0 and bKillChallengeOK stays false,
		// and those values still go into the statistics below.
		bool bKillChallengeOK = false;
		int iAssessValue = 0;

		//没有逃走并击杀Boss
		if (mCurState != EBossState.EBOSS_RUNAWAY && !mLeftWithoutRunAwayState)
		{
			// The score is indexed by star count minus one. The amount shown is whatever
			// ssScoreMgr returns, or unitScore when there is no score manager.
			iAssessValue = CalcBossAssessStar();
			int unitScore = stBossInfo.Score[iAssessValue - 1];
			int resultScore = unitScore;

			if (ssScoreMgr.Instance)
			{
				resultScore = ssScoreMgr.Instance.AddScore(unitScore, Protocol.ScoreType.BOSS_KILL, CachedTM.position, false);
			}

			MenuComponent<MenuInGame>.Instance.ShowBossBattleRank(iAssessValue, resultScore, stBossInfo.dwBossID);

			bKillChallengeOK = true;
		}
        
        //收集有用数据
        if (GameDataStaticMgr.Instance != null)
        {
            // Gas is stored scaled by 1000 and truncated, so 0.4567 becomes 456.
            GameDataStaticMgr.Instance.iWonBossGas = (int)(ssPlayerVehicle.Instance.Gas * 1000.0f);            
            GameDataStaticMgr.Instance.stBossBaseStatistics.dwTotalBossTime = uBossBatlleTime;
            GameDataStaticMgr.Instance.stBossBaseStatistics.bAssessValue = (byte)iAssessValue;
            GameDataStaticMgr.Instance.stBossBaseStatistics.bHasWonBoss = (byte)(bKillChallengeOK ? 1 : 0);
            GameDataStaticMgr.Instance.stBossBaseStatistics.bHasCrazyRushState = (byte)(ssPlayerVehicle.Instance.bInBossModeSuperStartJet ? 1 : 0);
            GameDataStaticMgr.Instance.iDefeatBossTime = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds;

            // Only the most recent MeetBossList entry is updated, and only when the list is not
            // empty.
            int iNewCount = GameDataStaticMgr.MeetBossList.Count;
            if (iNewCount > 0)
            {
                GameDataStaticMgr.MeetBossList[iNewCount - 1].AssessStar = (uint)iAssessValue;
                GameDataStaticMgr.MeetBossList[iNewCount - 1].DieInBoss = false;
            }
        }

        MenuComponent<MenuInGame>.Instance.HideBossBlood();
    }
    /// <summary>
    /// Runs DestroyBossDeal before resetting, so statistics and the health bar are handled on
    /// recycle as well as on station-mode death. The shoot maps are cleared and the state returned
    /// to START before the base reset.
    /// </summary>
    public override void PoolReset()
    {
		DestroyBossDeal();
        mLeftWithoutRunAwayState = false;
        mCurState = EBossState.EBOSS_START;

        mFixedShootAnm.Clear();
        mUnFixedShootAnm.Clear();

        if (null != ssPlayerVehicle.Instance)
        {
            ssPlayerVehicle.Instance.ResetWeaponRotation();
        }

        mBeHitEffect.SetSwitch(0);

        base.PoolReset();
    }

    #region init

	/// <summary>
	/// Start-game bosses skip the health bar, scoring, statistics and leave tips, and report
	/// mBossID instead of the config ID.
	/// </summary>
	public enum BossType
	{
		EBT_StartGame = 0,		//Boss流程
		EBT_Normal,		//普通boss
	};
	/// <summary>
	/// Stays Normal until InitBossState sets it.
	/// </summary>
	BossType bossType = BossType.EBT_Normal;

    /// <summary>
    /// mBossStateInfo must already be assigned, since it is iterated without a null check. This
    /// method inits every move behaviour, resets to the START state with no movement, hides each
    /// configured weakness point and enables START.
    /// </summary>
    public void InitBossState(BossType _bossType)
    {
		bossType = _bossType;

        foreach (dfBossMove bossMove in mBossMove)
        {
            bossMove.Init(this);
        }

		mCurState = EBossState.EBOSS_START;

        mMoveType = EBOSSMOVETYPE.MOVE_NONE;

        //Boss不显示弱点
        foreach (BossStateInfo info in mBossStateInfo)
        {
            if (null != info.mWeaknessPoint.weakNessPoint)
            {
				info.mWeaknessPoint.weakNessPoint.CachedGO.SetActiveRecursively(false);
            }

            // A near-zero fMinDistance falls back to BossDistance (25 by default).
            if (info.fMinDistance < 0.0001f)
            {
                info.fMinDistance = BossDistance;
            }
        }

		mDisableAttackTime = 0.0f;
		mDisableMoveTime = 0.0f;

        EnbaleCurState();

        // Registers this boss as the world's current boss; InitByCfg does the same.
        ssGameWorld.Instance.EventManager.BossMecha = this;
    }

    /// <summary>
    /// Copies HP, the drop item and the weapon IDs from stBossInfo, and resets the battle time and
    /// health tip flags. Weapon IDs cover only the shorter of the two arrays: with 4 sockets and 3
    /// config weapons, only sockets 0 to 2 are set.
    /// </summary>
    protected void FillBossInfo()
    {
        uBossBatlleTime = 0;

        MaxHP = (float)stBossInfo.dwHP;
        HP = MaxHP;

        Velocity = Vector3.zero;

        DropItem.ItemID = stBossInfo.dwDropItemID;
        DropItem.Number = stBossInfo.dwDropItemNumber;
        DropItem.Probability = stBossInfo.dwDropItemProbability;

        if (Weapons.Length > 0 && stBossInfo.Weapon.Length > 0)
        {
            int Length = Weapons.Length > stBossInfo.Weapon.Length ? stBossInfo.Weapon.Length : Weapons.Length;

            for (int i = 0; i < Length; i++)
            {
                Weapons[i].weaponID = (uint)stBossInfo.Weapon[i];
                Weapons[i].bEnable = false;
            }
        }

        //重置提示逻辑
        ShowBossHeadWord80 = false;
        ShowBossHeadWord50 = false;
        ShowBossHeadWord10 = false;
    } 

	/// <summary>
	/// Each flag lets its health tip show at most once until FillBossInfo resets them.
	/// </summary>
	private bool ShowBossHeadWord80 = false;
	private bool ShowBossHeadWord50 = false;
	private bool ShowBossHeadWord10 = false;

    /// <summary>
    /// stBossInfo is assigned first because FillBossInfo reads it. With bossInfo, each socket up to
    /// the shorter of Weapons and the config weapon list gets a weapon built from astWeaponParam at
    /// the same index; without it, InitWeapon(true) is used instead.
    /// </summary>
    public void InitByCfg(SSRes.FlightModeBoss mechaCfg, STBossInfo bossInfo)
    {
        allRenderer = GetComponentsInChildren<Renderer>();

        stBossInfo = mechaCfg;
		
		FillBossInfo();

		if (bossInfo != null)
		{
			InitWeapon(false);
			
			int Length = Weapons.Length > stBossInfo.Weapon.Length ? stBossInfo.Weapon.Length : Weapons.Length;
			
			for (int i = 0; i < Length; i++)
			{
				WeaponInfo weaponInfo = Weapons[i];
				weaponController.AddWeapon(i, bossInfo.astWeaponParam[i], weaponInfo.weaponSocket, weaponInfo.weaponShowSocket);
				OverRideWeapon(i, weaponInfo.weaponExtraParts, weaponInfo.weaponExtraBulletOuter);
			}
			
		}
		else
		{
			InitWeapon(true);
		}

		// The boss starts at the player's velocity, so on the first frame it neither drifts ahead
		// nor falls behind.
		Velocity = ssPlayerVehicle.Instance.GetVelocity();
		mDisableAttackTime = 0.0f;
		mDisableMoveTime = 0.0f;

        // productParent is created only once and reused across pool cycles. It is exposed through
        // ProductParent and kept on track 0's centre by UpdateProductParentPosition.
        if (productParent == null)
        {
            productParent = new GameObject();
            productParent.name = "productParent";
        }

		productParent.transform.parent  = CachedTM ;
        UpdateProductParentPosition();

        ssGameWorld.Instance.EventManager.BossMecha = this;	

        InitMecha();
	}

	public override void InitMecha()
	{
		// Clears the attack animation flag so that BePlayCommonAnm allows idle and hit animations
		// again.
		base.InitMecha();
		BePlayAttackAnm = false;
	}
    #endregion

	public void ProcessSuperStarJet()
    {
        // Enters SUPERJET directly; unlike UpdateBossState and StartRunAway, this does not call
        // OnStateDisable on the state that was running.
        mCurState = EBossState.EBOSS_SUPERJET;
        EnbaleCurState();
    }

    protected override void LaunchWeapon()
    {
		// While the attack lock runs, bShoot is cleared before the base launch each frame. Once
		// the lock reaches zero this method stops touching bShoot.
		if (mDisableAttackTime > 0)
		{
			bShoot = false;
			mDisableAttackTime -= Time.deltaTime;
		}

		base.LaunchWeapon();
    }
    #region Update
    protected override void Update()
    {
        // An inactive boss just follows the player's z speed. Otherwise the state update runs
        // before velocity is chosen for this frame.
        if (!IsActivated())
        {
            Velocity = Vector3.zero;
            Velocity.z = ssPlayerVehicle.Instance.Velocity.z;
            base.Update();
            return;
        }

        UpdateBossState();

        bool bStopInCenter = false;

        // A centre stop holds only once the boss is on a track centre. Until then the normal move
        // runs and mForceStopTime is reset to 0.5 each frame. So after arriving, the hold lasts
        // about 0.5 s whatever fTime was, unless the boss was already centred when
        // ForceStopInCenter was called.
        if (mBeForceStopInCenter && mForceStopTime > 0.0f)
        {
            if (ssUtil.IsInTrackCenter(CachedTM.localPosition.x))
            {
                Velocity.x = 0.0f;

                if (mIdleAnm != null && BePlayCommonAnm())
                {
                    mIdleAnm.CrossFade("Boss_Idle",0.2f);
                }
                
                mForceStopTime -= Time.deltaTime;
                bStopInCenter = true;
            }
        }

        if (!bStopInCenter)
        {
            // The move behaviour for mMoveType supplies the velocity, and the player's z speed is
            // added so the boss moves relative to the player.
            mBossMove[(int)mMoveType].Update(CachedTM.localPosition);

            Velocity = mBossMove[(int)mMoveType].GetMoveVecl();
            Velocity.z += ssPlayerVehicle.Instance.Velocity.z;

            mForceStopTime = 0.5f;
        }

        if (!bPendingKill)
        {
            // Battle time is counted in whole milliseconds and stops once the boss is pending
            // kill. Each frame is truncated, so a 16.7 ms frame adds 16.
            uBossBatlleTime += (uint)(Time.deltaTime * 1000.0f);
        }

        PlayHitEffect();


        UpdateNodeSync();//跟随mecha某个节点的同步

        UpdateProductParentPosition();

        CorrectPlayerWeaponRotation();

        base.Update();

        //游戏结束奇怪的为什么设置 rotation出错
        if (ssGameWorld.IsGameOver)
        {
            // ResetWeapon runs on every frame after game over.
            ResetWeapon();
        }
    }
    #endregion

    #region Boss方法

    private void UpdateNodeSync()
    {
        // For each NodeSync that has a parent, the parent's local or world position and rotation
        // are copied onto each non-null child every frame. NoSync leaves that channel alone.
        for (int index = 0; index < nodeSync.Length; index++)
        {
            NodeSync curSync = nodeSync[index];
            if (curSync != null && curSync.parent != null)
            {
                for (int i = 0; i < curSync.child.Length; ++i)
                {
                    if (curSync.child[i] != null)
                    {
                        //SyncTransfrom
                        if (curSync.PositionSyncType == SyncType.LocalSync)
                        {
                            curSync.child[i].transform.localPosition = curSync.parent.transform.localPosition;
                        }
                        else if (curSync.PositionSyncType == SyncType.WorldSync)
                        {
                            curSync.child[i].transform.position = curSync.parent.transform.position;
                        }

                        if (curSync.RotationSyncType == SyncType.LocalSync)
                        {
                            curSync.child[i].transform.localRotation = curSync.parent.transform.localRotation;
                        }
                        else if (curSync.RotationSyncType == SyncType.WorldSync)
                        {
                            curSync.child[i].transform.rotation = curSync.parent.transform.rotation;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Left empty so that touching the boss does not trigger the base collision response.
    /// </summary>
    public override void ProcessCollisionWithPlayer()
    {
        //Boss不撞飞玩家
    }

    public bool SetMoveVecl(EBOSSMOVETYPE moveType, float min, float max, float durationTime, bool bForceChange, Vector3 vecl, Vector3 acc)
    {
        // The request is applied only if the current move behaviour allows a change or
        // bForceChange is set. The return value tells the caller whether it was applied.
        if (mBossMove[(int)mMoveType].CanChange() || bForceChange)
        {
            mMoveType = moveType;
            mBossMove[(int)mMoveType].SetMoveInfo(min, max, durationTime, vecl, acc);

            return true;
        }

        return false;
    }

    public EBOSSMOVETYPE GetMoveType()
    {
        return mMoveType;
    }

    public dfBossMove GetCurrMoveBehaviour()
    {
        return mBossMove[(int)mMoveType];
    }

    public void ForceStopInCenter(bool bForceStopInCenter, float fTime)
    {
        mBeForceStopInCenter = bForceStopInCenter;
        // Update overwrites fTime with 0.5 on any frame the boss is not on a track centre.
        mForceStopTime = fTime;
    }

    public void EnableAnimation(Animation anmNode, string[] anmName, float anmTime)
    {
        mBossMove[(int)mMoveType].EnableAnimation(anmNode, anmName, anmTime);
    }

    protected void UpdateBossState()
    {
        // Runs the current state's Update. When that state reports its end, it is disabled, asked
        // for the next state, and the next state is enabled, all in the same frame.
        if (!IsActivated())
        {
            return;
        }

        if (mBossState[(int)mCurState] != null)
		{
            mBossState[(int)mCurState].Update();
            if (mBossState[(int)mCurState].IsStateEnd())
			{
                mBossState[(int)mCurState].OnStateDisable();
                mCurState = mBossState[(int)mCurState].GetNextState();
                mBossState[(int)mCurState].OnStateEnable();
			}
		}
	}

    public override void OnHpChanged()
    {
        // While the boss is not running away, each state is asked whether the HP ratio falls in
        // its range, and a match other than the current state triggers a disable/enable switch.
        // Several matches in one call switch in array order, so the last matching state ends up
        // current. The hit effect is triggered in every case, run-away included.
        if (mCurState != EBossState.EBOSS_RUNAWAY)
        {
            foreach (BossState state in mBossState)
            {
                if (state.IsInState(HP / MaxHP))
                {
                    EBossState newState = state.GetCurState();
                    if (newState != mCurState)
                    {
                        if (mBossState[(int)mCurState] != null)
                        {
                            mBossState[(int)mCurState].OnStateDisable();
                        }

                        mCurState = newState;

                        mBossState[(int)mCurState].OnStateEnable();
                    }
                }
            }
        }

        //处理hit效果
        EnableHitEffect();
    }

    protected bool UpdateLaunchWeapon(int weaponId)
    {
        // Returns whether the weapon may fire this frame. Three gates run in order: the warning
        // must allow firing, after which the state is notified once; weapons with a timed, pooled
        // warning must have their group prepared; and the weapon animation must allow launch. The
        // animations are stepped here, so calling this twice in a frame advances them twice.
        bool bPrepared = true;
        
        if (Weapons[weaponId].warningAnm.ENABLE)
        {
            Weapons[weaponId].warningAnm.Update();

            // Unless the warning is set not to aim, the weapon's target follows the warning
            // marker's current position.
            if (!Weapons[weaponId].warningAnm.bNoAiming)
            {
                weaponController.SetWeaponTargetPos(weaponId, Weapons[weaponId].warningAnm.GetPos());
            }
            
            //通知该武器已经准备好射击
            if (!mBossState[(int)mCurState].BeWeaponPrepared(weaponId))
            {
                // Once the warning allows firing, its weapon flag is turned off and the state
                // records this weapon as prepared, so this check is skipped while the state still
                // reports it prepared.
                if (!Weapons[weaponId].warningAnm.EnableWeapon())
                {
                    bPrepared = false;
                }
                else
                {
                    Weapons[weaponId].warningAnm.SetWeaponEnable(false);

                    mBossState[(int)mCurState].NotifyWeaponPrepared(weaponId);
                }
            }
        }

        //组射击时间
        if (Weapons[weaponId].warningAnm.mAnimationTime > 0 && 
            Weapons[weaponId].warningAnm.mAnimationPool && 
            bPrepared)
        {
            // A weapon that is ready by itself can still be held back here by its group.
            bPrepared = mBossState[(int)mCurState].BeWeaponGroupPrepared(weaponId);
        }

        //播放武器动画
        if (bPrepared && Weapons[weaponId].weaponAnm != null)
        {
            // The weapon animation is stepped only after the earlier gates pass.
            Weapons[weaponId].weaponAnm.Update();
            
            if (!Weapons[weaponId].weaponAnm.CanWeaponLaunch())
            {
                bPrepared = false;
            }
        }

        return bPrepared;
    }

	protected void UpdateUnFixedShooting()
    {
        // UpdateLaunchWeapon runs for every entry, armed or not, so their animations keep being
        // stepped. An armed entry fires once when it is ready and is then disarmed.
        foreach (KeyValuePair<int,UnFixedShoot> shoot in mUnFixedShootAnm)
        {
			UnFixedShoot shootAnm = shoot.Value;
            bool bCanShoot = UpdateLaunchWeapon(shoot.Key);

            if (shootAnm.bEnable && bCanShoot)
            {
                OnWeaponLaunch(shoot.Key);
                shootAnm.bEnable = false;
            }
        }
    }

	protected void UpdateFixedShooting(ref Vector3 moveDelta)
    {
        // Fixed shots fire only while the boss is on a track centre. In SHOOT_IDLE an armed entry
        // holds x at zero and fires when UpdateLaunchWeapon allows, then moves to SHOOTING. Off
        // centre, a ready weapon animation is paused until the boss reaches a centre. In SHOOTING,
        // animTime counts down while x is held, and then the entry becomes SHOOT_OVER and is
        // disarmed.
        foreach (KeyValuePair<int, FixedShootAnim> shoot in mFixedShootAnm)
        {
            FixedShootAnim shootAnm = shoot.Value;

            if (shootAnm != null)
            {
                bool bCanShoot = UpdateLaunchWeapon(shoot.Key);
                
                if (shootAnm.bEnable)
                {
                    if (shootAnm.curShootType == FixedShootAnim.shootType.SHOOT_IDLE)
                    {
                        if (ssUtil.IsInTrackCenter(CachedTM.localPosition.x) && bShoot)
                        {
                            MoveDelta.x = 0.0f;

                            if (bCanShoot)
                            {
                                OnWeaponLaunch(shoot.Key);

                                shootAnm.curShootType = FixedShootAnim.shootType.SHOOT_SHOOTING;

                                if (Weapons[shoot.Key].weaponAnm != null)
                                {
                                    Weapons[shoot.Key].weaponAnm.BePaused = false;
                                }
                            }
                            // Skips the SHOOTING block this frame, so the countdown starts on the
                            // next frame. With fixedTime 1.5, the boss is held for about 1.5 s
                            // after the frame it fires.
                            continue;
                        }
                        else
                        {
                            //歪脖子射击
                            if (bCanShoot && Weapons[shoot.Key].weaponAnm != null)
                            {
                                Weapons[shoot.Key].weaponAnm.BePaused = true;
                            }
                        }
                    }
                    
                    if (shootAnm.curShootType == FixedShootAnim.shootType.SHOOT_SHOOTING)
                    {
                        shootAnm.animTime -= Time.deltaTime;
                        // On the frame animTime reaches zero, x is not held, so the boss can move
                        // again in that same frame.
                        if (shootAnm.animTime <= 0)
                        {
                            shootAnm.bEnable = false;
                            shootAnm.curShootType = FixedShootAnim.shootType.SHOOT_OVER;
                        }
                        else
                        {
                            moveDelta.x = 0.0f;
                        }
                    }
                }
            }
        }
    }

    public void ResetUnFixedShooting()
    {
        // Every entry is ceased and disarmed, but warning markers are recycled only for entries
        // that were still armed.
        foreach (KeyValuePair<int, UnFixedShoot> shoot in mUnFixedShootAnm)
        {
            UnFixedShoot shootAnm = shoot.Value;

            if (shootAnm.bEnable)
            {
                //取消警告气泡
                if (Weapons[shoot.Key].warningAnm != null)
                {
                    Weapons[shoot.Key].warningAnm.RecyleAll();
                }
            }

            weaponController.CeaseFireWeapon(shoot.Key);
            shootAnm.bEnable = false;
        }
    }

    public void ResetFixedShooting()
    {
        // Same as ResetUnFixedShooting for fixed shots. curShootType is left as it was;
        // EnableWeapon sets it back to SHOOT_IDLE when the shot is re-armed.
        foreach (KeyValuePair<int, FixedShootAnim> shoot in mFixedShootAnm)
        {
            FixedShootAnim shootAnm = shoot.Value;

            if (shootAnm.bEnable)
            {
                //取消警告气泡
                if (Weapons[shoot.Key].warningAnm != null)
                {
                    Weapons[shoot.Key].warningAnm.RecyleAll();
                }
            }

            weaponController.CeaseFireWeapon(shoot.Key);
            shootAnm.bEnable = false;
        }
    }

	protected override void OnWeaponLaunch(int idx)
	{
		// Besides notifying the current state, launches made while bShoot is set feed shared
		// statistics: the attack count and the longest gap between launches in milliseconds.
		// Launches at 5000 ms and 6200 ms raise iBossAttackDeltaMax to at least 1200, and the
		// first launch only records its time.
		base.OnWeaponLaunch(idx);

		mBossState[(int)mCurState].NotifyWeaponLaunched(idx);

		if (bShoot)
		{
			if (bossAttackLastTime == 0)
			{
				bossAttackLastTime = GameDataStaticMgr.SinceLevelStartMilliSeconds;
			}
			else
			{
				var weaponInteval = GameDataStaticMgr.SinceLevelStartMilliSeconds - bossAttackLastTime;
				// A zero gap, meaning two launches in the same millisecond, leaves the maximum
				// unchanged.
				if (weaponInteval > 0)
				{
					GameDataStaticMgr.iBossAttackDeltaMax = Mathf.Max((int)weaponInteval ,GameDataStaticMgr.iBossAttackDeltaMax);
				}
				bossAttackLastTime = GameDataStaticMgr.SinceLevelStartMilliSeconds;
			}
			GameDataStaticMgr.iBossAttackCount++;
		}
	}
    #endregion

    #region BossBeHitEffect处理
    /// <summary>
    /// Flash and hit reaction settings. durationTime is the flash length, and hitMinAnmTime and
    /// hitMaxAnmTime bound the random cooldown between hit animations, particles and camera shakes.
    /// </summary>
    [System.Serializable]
    public class BeHitEffect
	{
		public Renderer[] mRenderers;
		
		/// <summary>
		/// Filled lazily on the first SetSwitch with the first material of each renderer; renderers
		/// added or swapped later are not picked up.
		/// </summary>
		private List<Material> _mMat;
		
		public float durationTime;

        public Animation hitAnm;
        public string hitAnmStr;

        public float hitMinAnmTime;
        public float hitMaxAnmTime;

        [System.Serializable]
        public class hitEffect
        {
            public ssObjectPool effectPool;
            public Transform effectTrans;
            public float effectTime;
        }
        public hitEffect[] hitEffects;

        /// <summary>
        /// hitTime is the remaining flash time, counted down by PlayHitEffect. playTime is the
        /// cooldown until the next hit reaction, and bAnmEnable requests one animation on the next
        /// PlayHitEffect.
        /// </summary>
        [System.NonSerialized]
		public float hitTime;
        [System.NonSerialized]
        public float playTime;
        [System.NonSerialized]
        public bool bAnmEnable;


		/// <summary>
		/// Writes _ratio to the "_Switch" float of each cached material. Renderer.materials returns
		/// per-renderer instances, so the flash affects only this boss. Null renderers and
		/// renderers without materials are skipped.
		/// </summary>
		public void SetSwitch(float _ratio)
		{
			if (_mMat == null && mRenderers != null)
			{
				_mMat = new List<Material>();
				
				for (int i = 0, _size = mRenderers.Length; i < _size; i++)
				{
					var _renderer = mRenderers[i];
					
					if (_renderer)
					{
						var _materials = _renderer.materials;
						if (_materials != null && _materials.Length > 0)
						{
							_mMat.Add(_materials[0]);
						}
					}
				}
			}
			
			if (_mMat != null)
			{
				for(int i = 0, _size = _mMat.Count; i < _size; i++)
				{
					var _mat = _mMat[i];
					if (_mat)
					{
						_mat.SetFloat("_Switch", _ratio);
					}
				}
			}
		}
	}

	public BeHitEffect mBeHitEffect;

    public void PlayHitEffect()
    {
        // The flash ratio rises linearly from 0 to 1 over the first half of durationTime and falls
        // back over the second half. With durationTime 0.4, hitTime 0.4 gives 0, 0.3 gives 0.5,
        // 0.2 gives 1 and 0.1 gives 0.5. Once hitTime drops below 0.00001 the ratio is held at 0.
        if (mBeHitEffect.hitTime < 0.00001f)
        {
            mBeHitEffect.SetSwitch(0);
        }
        else
        {
            float timer = 0;
            float speed = 1.0f;
            float halfTime = mBeHitEffect.durationTime * 0.5f;
            if (mBeHitEffect.hitTime > halfTime)
            {
                timer = -(mBeHitEffect.hitTime) * speed / halfTime + 2 * speed;
            }
            else
            {
                timer = mBeHitEffect.hitTime / halfTime * speed;
            }

            mBeHitEffect.hitTime -= Time.deltaTime;

            mBeHitEffect.SetSwitch(timer);
        }


        //动画设置
        if (mBeHitEffect.bAnmEnable)
        {
            // The hit animation plays only if its name is longer than one character and no attack
            // animation is flagged; the request is consumed either way.
            if (mBeHitEffect.hitAnm != null && (mBeHitEffect.hitAnmStr.Length > 1) && BePlayCommonAnm())
            {
                mBeHitEffect.hitAnm.CrossFade(mBeHitEffect.hitAnmStr, 0.2f);
            }

            mBeHitEffect.bAnmEnable = false;
        }

        // playTime keeps falling every frame, below zero too, so the first hit after the cooldown
        // triggers at once.
        mBeHitEffect.playTime -= Time.deltaTime;
    }

	protected void EnableHitEffect()
	{
		// A new flash starts only after the previous one has ended, so hits during a flash do not
		// extend it.
		if (mBeHitEffect.hitTime < 0.00001f)
		{
			mBeHitEffect.hitTime = mBeHitEffect.durationTime;
		}

        // Animation, particle and shake are throttled: after one fires, the next waits a random
        // time between hitMinAnmTime and hitMaxAnmTime.
        if (mBeHitEffect.playTime <= 0)
        {
            mBeHitEffect.bAnmEnable = true;
            mBeHitEffect.playTime = Random.Range(mBeHitEffect.hitMinAnmTime, mBeHitEffect.hitMaxAnmTime);

            //升值特效
            if (mBeHitEffect.hitEffects.Length > 0)
            {
                // The int overload of Random.Range excludes the upper bound, so any index of
                // hitEffects can be picked. The effect is parented to its transform and recycled
                // after effectTime, or after 1 s when effectTime is not positive.
                int idx = Random.Range(0, mBeHitEffect.hitEffects.Length);
                if (mBeHitEffect.hitEffects[idx].effectPool != null)
                {
                    GameObject hitEffect = mBeHitEffect.hitEffects[idx].effectPool.Alloc(mBeHitEffect.hitEffects[idx].effectTrans.position,
                                                                                        mBeHitEffect.hitEffects[idx].effectTrans.rotation, -1);
                    hitEffect.transform.parent = mBeHitEffect.hitEffects[idx].effectTrans;

                    if (mBeHitEffect.hitEffects[idx].effectTime > 0)
                    {
                        hitEffect.GetComponent<ssObjectPool>().Recycle(mBeHitEffect.hitEffects[idx].effectTime, false);
                    }
                    else
                    {
                        hitEffect.GetComponent<ssObjectPool>().Recycle(1.0f, false);
                    }
                }
            }

            //镜头晃动
            ssGameWorld.Instance.PlayCamShake(true, bossBeHitCameraShakeAnim, 1.0f);
        }
	}

    public void EnableAllHitEffect(float t)
    {
        // Spawns each configured hit effect at once, parented to its transform. A non-positive t
        // gives a 1 s lifetime.
        for (int i = 0; i < mBeHitEffect.hitEffects.Length; ++i)
        {
            GameObject hitEffect = mBeHitEffect.hitEffects[i].effectPool.Alloc(mBeHitEffect.hitEffects[i].effectTrans.position,
                                                                                mBeHitEffect.hitEffects[i].effectTrans.rotation, -1);
            hitEffect.transform.parent = mBeHitEffect.hitEffects[i].effectTrans;

            if (t > 0)
            {
                hitEffect.GetComponent<ssObjectPool>().Recycle(t, false);
            }
            else
            {
                hitEffect.GetComponent<ssObjectPool>().Recycle(1.0f, false);
            }
        }

    }

    public void InvokeAllHitEffect(float delayTime)
    {
        // Invoke takes a method name, so the zero-argument wrapper is scheduled; it uses the 1 s
        // default lifetime.
        Invoke("EnableAllHitEffectDefault", delayTime);
    }

    private void EnableAllHitEffectDefault()
    {
        EnableAllHitEffect(0);
    }


    //无敌模式  boss需要播放消失动画，不能直接消失
    public void EnableSuperStarJet()
    {
        // PostDestory is delayed 3 s so the shake animation can play before the destruction
        // sequence.
        Invoke("PostDestory", 3.0f);       

        //播抖动动画
        if(mIdleAnm != null && mIdleAnm["Boss_Shake"] != null)
        {
            mIdleAnm.Play("Boss_Shake");
        }

    }

	public void ForcePlayHitEffect()
	{
		if(mBeHitEffect!=null)
		{
			// Clearing the cooldown makes the next EnableHitEffect play its animation, particle
			// and shake immediately.
			mBeHitEffect.playTime = 0;
		}
	}
	#endregion

    #region bossAnmEffect处理

    [System.Serializable]
	public class AnimationEffect
	{
		public string anmName;
		public Transform parent;
		public ssObjectPool effectPool;
	}

	public AnimationEffect[] anmEffect;

    public void PlayAnmEffect(string anmName, float anmTime)
    {
        if (!IsActivated())
        {
            return;
        }

        // Every entry whose anmName matches gets an effect, placed at local zero under its parent
        // when one is set and recycled after anmTime.
        for (int i = 0; i < anmEffect.Length; i++)
		{
			if (anmEffect[i].anmName == anmName && anmEffect[i].effectPool != null)
			{
				GameObject go =  anmEffect[i].effectPool.Alloc(Vector3.zero,Quaternion.identity,-1);
				if(anmEffect[i].parent != null)
				{
					go.transform.parent = anmEffect[i].parent ;
				}

				go.transform.localPosition = new Vector3(0,0,0);
				go.GetComponent<ssObjectPool>().Recycle(anmTime, false);
			}
		}
    }
    #endregion

    #region bossMoveAnmEffect处理

    [System.Serializable]
    public class MoveAnimationEffect
    {
        public Vector3 anmDirection;
        public Transform parent;
        public ssObjectPool effectPool;
    }

    public MoveAnimationEffect[] moveAnmEffect;

    public void PlayMoveAnmEffect()
    {
        if (!IsActivated())
        {
            return;
        }

        // Spawns at most one trail per call: the first entry whose direction has a positive dot
        // product with this frame's MoveDelta gets an effect lasting 0.3 s. For example, a
        // direction of (1,0,0) matches a step of (0.2, 0, 5).
        foreach (MoveAnimationEffect curEffectInfo in moveAnmEffect)
        {
            float dotValue = Vector3.Dot(curEffectInfo.anmDirection, MoveDelta);

            if (dotValue > 0 && curEffectInfo.effectPool != null)
            {
                GameObject go = curEffectInfo.effectPool.Alloc(Vector3.zero, Quaternion.identity, -1);
                if (curEffectInfo.parent != null)
                {
                    go.transform.parent = curEffectInfo.parent;
                }

                go.transform.localPosition = new Vector3(0, 0, 0);
                go.GetComponent<ssObjectPool>().Recycle(0.3f, false);

                return;
            }
        }
    }

    #endregion

    #region static方法

    public bool BePlayAttackAnm
    {
        // Write-only switch read by BePlayCommonAnm; InitMecha resets it to false.
        set { bePlayAttackAnm = value; }
    }

    public bool BePlayCommonAnm()
    {
        // Idle and hit animations are allowed only while the boss is active and no attack
        // animation is flagged.
        return !bePlayAttackAnm && IsActivated();
    }
    #endregion

    #region bossStateInfo

    [System.Serializable]
    public class BossStateInfo
    {
        /// <summary>
        /// CanStart adds frame time until startTime is reached and from then on returns true, while
        /// setting finish restarts the wait. With startTime 2, CanStart returns false for about the
        /// first 2 s of calls. Both values sit in crypto wrappers and are read through Value.
        /// </summary>
        public class TimeLine
        {
            public float startTime;

            [System.NonSerialized]
            private BoolCrypto mFinish = new BoolCrypto(false);
            [System.NonSerialized]
            private FloatCrypto mTimer = new FloatCrypto(0);

            public bool CanStart()
            {
                if (mTimer.Value < startTime)
                {
                    mTimer.Value += Time.deltaTime;
                }

                return mTimer.Value >= startTime;
            }

            public bool finish 
            {
                get { return mFinish.Value; }
                set 
                {
                    mFinish.Value = value;
                    mTimer.Value = 0.0f;
                }
            }
        }

        [System.Serializable]
		public class MoveBehaviour
		{
			// 移动容差 
			public Vector3 velocity;
			public float startTime;
			public float durationTime;
			public bool followPlayer;
			public int moveProbability;
            
			public Animation animationNode;
			public string[] animationName;

            public bool forceStopInCenter;
            public float forceStopInCenterTime;

            /// <summary>
            /// Runtime-only fields that Unity does not save with the asset.
            /// </summary>
            [System.NonSerialized]
			public float[] realMoveProbability = new float[2];	//计算后的概率
			[System.NonSerialized]
            public float moveTime;
            
			
			[System.NonSerialized]
			public bool enableMove;	// 需要移动，但是静止的部分控制
		}

        [System.Serializable]
        public class DestoryPointInfo
        {
            public Transform destorySocket;
            public GameObject destoryEffect;
        }

		[System.Serializable]
		public class WeaponGroup
		{
			/// <summary>
			/// weaponPrepared and weaponLaunched run parallel to weaponIDs, one flag per weapon in
			/// the group.
			/// </summary>
			public int[] weaponIDs;
			public float startTime;
			public float deltaTime;

            public bool bUseDoubleAnm;

			[System.NonSerialized]
			public bool bUseed;
			[System.NonSerialized]
			public float weaponTime;
			[System.NonSerialized]
			public bool[] weaponPrepared;
			[System.NonSerialized]
			public bool[] weaponLaunched;

			public void Reset()
			{
				// The flag arrays are allocated on the first Reset from weaponIDs.Length and
				// reused afterwards. Reset must run before CanLaunch, SetLaunched or BePrepared,
				// which read them.
				weaponTime = 0.0f;
				if (weaponLaunched == null)
				{
					weaponLaunched = new bool[weaponIDs.Length];
				}
				if (weaponPrepared == null)
				{
					weaponPrepared = new bool[weaponIDs.Length];
				}
				for (int i = 0; i < weaponLaunched.Length; ++i)
				{
					weaponLaunched[i] = false;
					weaponPrepared[i] = false;
				}

				bUseed = false;
			}

			public bool CanLaunch()
			{
				// True only while no weapon of the group is marked launched; an empty group
				// returns true.
				for (int i = 0; i < weaponLaunched.Length; ++i)
				{
					if (weaponLaunched[i] == true)
					{
						return false;
					}
				}
	
				return true;
			}

			public void SetLaunched()
			{
				// Marks the whole group launched, clears its prepared flags and records the group
				// as used.
				for (int i = 0; i < weaponLaunched.Length; ++i)
				{
					weaponLaunched[i] = true;
					weaponPrepared[i] = false;
				}

				bUseed = true;
			}

			public void Flush(float deltaTime)
			{
				// weaponTime is set to -deltaTime only when the group was used and none of its
				// launch flags is set.
				if (bUseed && CanLaunch())
				{
					weaponTime = -deltaTime;
				}
			}

			public bool BePrepared()
			{
				// True when every weapon is prepared; an empty group counts as prepared.
				for (int i = 0; i < weaponPrepared.Length; ++i)
				{
					if (weaponPrepared[i] == false)
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary> 弱点点 </summary>
		[System.Serializable]
		public class BossWeakness
		{
			/// <summary>
			/// InitBossState hides weakNessPoint's object tree when the boss is set up.
			/// </summary>
			public dfEnemyMecha weakNessPoint;
            public GameObject weakObject;
		}

		[System.Serializable]
        public class MobFactory : TimeLine
		{
            /// <summary>
            /// The steps a mob factory's runtime state moves through, from start to end.
            /// </summary>
            public enum MobFactoryState
            {
                EMFS_Start,
                EMFS_StartAnimation,
                EMFS_EndAnimation,
                EMFS_MoveToCreatePosition,
                EMFS_Moving,
                EMFS_Creating,    //分配正在产生的mob任务
                EMFS_WaitingForMobFinish, //等待mob死亡
                EMFS_End,
            }

			public bool enable;
			public Transform createPoint;
            public int formationGroup;      //是否用队形系统
			public AnimationClip animation;
            
            //开始播放动画 或 准备动画的时间
            public float prepareTime = 1.0f;

            //动画相关参数
            public SoundEffectType startAnimSound = SoundEffectType.NONE;
            public SoundEffectType finishAnimSound = SoundEffectType.NONE;

            [System.NonSerialized]
            public List<dfEnemyBossMob> mobList = new List<dfEnemyBossMob>(3);    //存储的npc集合, 现在逻辑  一次只有一个mob在生产

            [System.NonSerialized]
            public dfEnemyMobFormation curFormation;
            [System.NonSerialized]
			public MobFactoryState state;
			[System.NonSerialized]
            public float targetX;
            [System.NonSerialized]
            public float timer;

			public ssObjectPool GetMobPool(int mobId)
			{
				// mobId is 1-based, so id 3 uses config index 2. Ids below 1, or a missing
				// EnemyMechaRes, give null.
				int indexOfCfg = mobId - 1;
				if (indexOfCfg >= 0 && ssGameWorld.Instance.EnemyMechaRes != null)
				{
					return ssGameWorld.Instance.EnemyMechaRes.GenerateGameObjPool(indexOfCfg);
				}

				return null;
			}

			public SSRes.FlightModeMecha GetMobConfig(int mobId)
			{
				// Also returns null when the index is past the configured mecha count.
				int indexOfCfg = mobId - 1;
				if (indexOfCfg >= 0 && indexOfCfg < ssPlayerProfile.Instance.m_FlightModeMechaCfg.Count)
				{
					return ssPlayerProfile.Instance.m_FlightModeMechaCfg[indexOfCfg];
				}
				return null;
			}    
        }

        public float minHP;
        public float maxHP;

		public MoveBehaviour[] mMoveBehaviour;
        public DestoryPointInfo[] DestorySockets;
		public WeaponGroup[] mWeaponGroups;
		public BossWeakness mWeaknessPoint;
        public MobFactory[] mMobFactoryArray;   //召唤装置

		public float durationTime;

		public EBossState curState;
		public EBossState nextState;

		public Animation mStartAnm;
		public string startAnmStr;
        public bool startAnimInverse;

		public Renderer mRenderer;

		public float fMinDistance;
    }

	/// <summary>
	/// Values double as indices into mBossState, whose size of 7 equals EBOSS_COUNT.
	/// </summary>
	public enum EBossState
	{
		EBOSS_START = 0,
		EBOSS_COMMON = 1,
		EBOSS_INJURED = 2,
		EBOSS_WEAKNESS = 3,
		EBOSS_OVER = 4,
		EBOSS_RUNAWAY = 5,
		EBOSS_SUPERJET = 6,
		EBOSS_COUNT = 7,
	};

	private EBossState mCurState;
	/// <summary>
	/// Set when StartRunAway recycles a boss that has no RUNAWAY state, so DestroyBossDeal grants
	/// no kill score; PoolReset clears it.
	/// </summary>
	private bool mLeftWithoutRunAwayState = false;
	public BossStateInfo[] mBossStateInfo;

	/// <summary>
	/// Fixed-size slots filled in Awake; the index rules are stated there.
	/// </summary>
	private BossState[] mBossState = new BossState[7];
	private dfBossMove[] mBossMove = new dfBossMove[4];

	protected bool mBeForceStopInCenter;
	/// <summary>
	/// Remaining hold time at a track centre; Update consumes it.
	/// </summary>
	protected float mForceStopTime;
	
	[System.NonSerialized]
	public EBOSSMOVETYPE mMoveType;
    
    public Animation mIdleAnm;

    public SSRes.FlightModeBoss stBossInfo;
    /// <summary>
    /// Milliseconds of battle, accumulated in Update and compared with AssessTime for the star
    /// rating.
    /// </summary>
    public uint uBossBatlleTime;

    /// <summary>
    /// Fallback for any state's fMinDistance left near zero.
    /// </summary>
    public float BossDistance = 25.0f;
    #endregion

    #region class  __NodeSelfTrack

	public enum SyncType
	{
		NoSync = 0,
		LocalSync = 1,
		WorldSync = 2,
	};

    [System.Serializable]
    public class NodeSync
    {
        public SyncType PositionSyncType;
        public SyncType RotationSyncType;
            
        public Transform parent;
        public Transform[] child;
    }

    /// <summary>
    /// Initialised empty, so UpdateNodeSync loops zero times when nothing is configured.
    /// </summary>
    public NodeSync[] nodeSync = new NodeSync[0];
    #endregion

    #region public 动画参数

    private bool bePlayAttackAnm = false;
    #endregion

	public enum MovePrincipal
	{
		EMP_BossStateConfig = 0, 
		EMP_CreateMobMove = 1,
	};

	[System.NonSerialized]
	public MovePrincipal movePrincipal;
	
	//禁止攻击 mDisableAttackTime   禁止移动 mDisableMoveTime
	protected float mDisableAttackTime = 0.0f;
	/// <summary>
	/// Both lock timers hold seconds and count down only while above zero; InitBossState and
	/// InitByCfg reset them.
	/// </summary>
	protected float mDisableMoveTime = 0.0f;

    /// <summary>
    /// //回收特效池
    /// </summary>
    public ssObjectPool RecyledEffectPool;
	
	/// <summary>
	/// 一些可以装配的组件， 不在武器控制器中进行操作，管理自己的种类
	/// </summary>
	public LauncherBase Battery;		//武器位置SocketArray[2]
	
    private GameObject productParent;            //产生的mob 用这个做父节点

    public void PlayAnimation(AnimationClip _clip, float _weight = 1, float _speed = 1)
	{
		// Adds the clip to the Animation component by name if it is missing, then plays it alone
		// (StopAll) at the given weight and speed. A negative speed starts at the clip's end so it
		// plays backwards, and a speed of 0 or a missing animator does nothing.
		if (animator && _speed != 0)
		{
			var _animClip = animator.GetClip(_clip.name);
			if (!_animClip)
				animator.AddClip(_clip, _clip.name);
			
			animator[_clip.name].weight = _weight;
			animator[_clip.name].speed = _speed;
			animator[_clip.name].time = _speed > 0 ? 0 : animator[_clip.name].length;
			animator.Play(_clip.name, PlayMode.StopAll);
		}
	}
	
	public bool IsPlayingAnimation(AnimationClip _clip)
	{
		// False when there is no animator or the clip has not been added yet.
		if (animator)
		{
			var _animClip = animator.GetClip(_clip.name);
			if (!_animClip)
				return false;
			
			return animator.IsPlaying(_clip.name);
		}
		return false;
	}
	
	public Animation animator;

	public Transform targetSpot;

	public Camera SpawnSpeCamera;

	/// <summary>
	/// 当boss正向player移动时 重定向player的枪口 
	/// 然后当boss逃走时 将player的枪口reset
	/// 若是boss死亡了 设定枪口指向与boss移动的方向一致 方便玩家瞄准下一个boss target
	/// </summary>
	private void CorrectPlayerWeaponRotation()
	{
		// Runs every frame from Update. While a target spot exists and the boss is not running
		// away, the player's weapon aims at it while HP is positive and is reset once HP reaches
		// zero.
		if (targetSpot && mCurState != EBossState.EBOSS_RUNAWAY && null != ssPlayerVehicle.Instance)
		{
			if (HP > 0)
			{
				ssPlayerVehicle.Instance.RotateWeapon(targetSpot);
			}
			else
			{
				ssPlayerVehicle.Instance.ResetWeaponRotation();
			}
		}


	}
    public Vector3      runAwayVelocity;
    public Vector3      runAwayAcc;

    public void StartRunAway(float _recycleTime = 6.0f)
    {
        // Does nothing if the boss is already running away. With a RUNAWAY state, the current
        // state is disabled and RUNAWAY is enabled with the recycle time; without one, the boss is
        // flagged and recycled after _recycleTime (6 s by default). In both cases weapons are
        // reset and normal bosses show the leave tip.
        if (!IsRunAway())
        {
            if (HasStateInfo(EBossState.EBOSS_RUNAWAY))
            {
                mBossState[(int)mCurState].OnStateDisable();
                mCurState = EBossState.EBOSS_RUNAWAY;
                mBossState[(int)mCurState].OnStateEnable(_recycleTime);

                //关hit
                mBeHitEffect.SetSwitch(0);
            }
            else
            {
                mLeftWithoutRunAwayState = true;
                Recycle(_recycleTime);
            }
            //关射击

            ResetWeapon();

			if (bossType != BossType.EBT_StartGame && MenuComponent<MenuInGame>.HasInstance)
			{
				MenuComponent<MenuInGame>.Instance.ShowBossBattleLeftHead(MenuInGame.BossBattleLeftHeadTipsType.Leave, 2f);
			}
        }
    }

    public bool IsRunAway()
    {
        return mCurState == EBossState.EBOSS_RUNAWAY;
    }

    public bool HasStateInfo(EBossState _targetState)
    {
        // Linear search over the configured state infos, skipping null entries.
        for (int i = 0; i < mBossStateInfo.Length; i++)
        {
            if (mBossStateInfo[i] != null)
            {
                if (mBossStateInfo[i].curState == _targetState)
                {
                    return true;
                }
            }
        }
        return false;
    }

	public int GetBossID()
	{
        // Start-game bosses, and any boss without config, report mBossID; all others report the
        // config's dwBossID.
        if ((bossType == BossType.EBT_StartGame) || (null == stBossInfo))
		{
			return mBossID;
		}
		else
		{
			return (int)(stBossInfo.dwBossID);
		}
	}

	public int mBossID;
	#region 销毁方法盐 
	/// <summary>
	/// Destruction effects are parented to the boss's own transform.
	/// </summary>
	protected override Transform destroyEffectParent { get { return CachedTM; } }
	#endregion
	/// <summary>
	/// 相对boss的位置不变
	/// </summary>
    public GameObject  ProductParent
    {
        get { return productParent; }
    }

    private void UpdateProductParentPosition()
    {
        // Keeps productParent's x on track 0's centre while it follows the boss in y and z.
        if (productParent)
        {
            productParent.transform.position = new Vector3(ssTrackManager.GetTrackCenterX(0), CachedTM.position.y, CachedTM.position.z);
        }
    }

    private void CheckBloodShowBossHeadWord()
    {
		// Each call shows at most one tip, checking the lowest threshold first. At 45% HP the 50%
		// tip shows, and a later call still below 80% then shows the 80% tip. Tips are suppressed
		// during the player's super-start jet and when there is no in-game menu.
		if (MenuComponent<MenuInGame>.HasInstance && !ssPlayerVehicle.Instance.bInBossModeSuperStartJet)
		{
            float heightScale = HP / MaxHP;

            if (ShowBossHeadWord10 == false && heightScale < 0.1)
            {
                MenuComponent<MenuInGame>.Instance.ShowBossBattleLeftHead(MenuInGame.BossBattleLeftHeadTipsType.Percentage10, 2f);
                ShowBossHeadWord10 = true;
            }
            else if (ShowBossHeadWord50 == false && heightScale < 0.5)
            {
                MenuComponent<MenuInGame>.Instance.ShowBossBattleLeftHead(MenuInGame.BossBattleLeftHeadTipsType.Percentage50, 2f);
                ShowBossHeadWord50 = true;
            }
            else if (ShowBossHeadWord80 == false && heightScale < 0.8)
            {
                MenuComponent<MenuInGame>.Instance.ShowBossBattleLeftHead(MenuInGame.BossBattleLeftHeadTipsType.Percentage80, 2f);
                ShowBossHeadWord80 = true;
            }
		}
    }

    public override float ApplyDamage(float damage, GameObject killer, GameObject _killerOwner, DamageType bType)
    {
        // Damage is ignored and 0 returned once the player has died in the boss battle or the
        // world has ended by station condition. Otherwise the base applies the damage, the health
        // tips are checked, and the full requested damage is returned rather than the base's
        // result.
        if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.HasDieInBossBattle)
        {
            return 0;
        }

		if (ssGameWorld.Instance !=null && ssGameWorld.Instance.EndByStationCondition)
		{
			return 0;
		}
        
        base.ApplyDamage(damage, killer, _killerOwner, bType);
        
        CheckBloodShowBossHeadWord();
        
        return damage;
    }


    /// <summary>
    /// Camera shake clip names for destruction and for hit reactions; the destruction shake waits
    /// bossDestroyCameraShakeDelayTime.
    /// </summary>
    public string bossDestroyCameraShakeAnim = "Explosion_Shake02";
    public float bossDestroyCameraShakeDelayTime = 3.0f;

    protected string bossBeHitCameraShakeAnim = "Boss_Hurt_Shake";
}
