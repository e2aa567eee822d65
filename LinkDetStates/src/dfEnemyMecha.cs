/*
 * Base behaviour for enemy mechas. InitByCfg loads HP, speed, acceleration, drops, score and the
 * first weapon from a config row. Update moves the mecha along z by Velocity times SpeedCoef,
 * applies acceleration and toggles auto fire. Hits on the player and external calls lead to
 * PostDestory, which awards score, spawns drops, plays a side-based destroy clip and schedules the
 * effect, collision off, renderer off and recycling through Invoke, using times set by the
 * overridable ConfigDestroyControlTime. Mechas more than 300 units ahead of the player stay
 * dormant until they come close. Boss-event statistics are accumulated in GameDataStaticMgr along
 * the spawn, damage, collision and kill paths, and PoolReset restores spawn state for reuse.
 */
using System;
using UnityEngine;

public class dfEnemyMecha : dfMecha
{

    private SSRes.FlightModeMecha m_stMechaCfg;
    public BloodBar blood;

    #region BossEvent
    [NonSerialized]
    public Vector3 Velocity;
    /// <summary>
    /// Its z is the negated config speed, falling back to -1 when the config speed is 0.
    /// </summary>
    protected Vector3 InitVelocity;//战机初速度。

    //小怪爆炸特效池
    public ssObjectPool DestroyedEffectPool;

    //小怪存活时间
    public float fDestoryTime;

    //爆炸特效存活时间
    public float fDestoryEffectTime;

    /// <summary>
    /// Used by the default ConfigDestroyControlTime as the delay before PlayDesotryEffect runs.
    /// </summary>
    public float fCustomDestroyEffectTime;

    public float fDestoryEffectScale = 1f;
    public float fDestoryEffectScaleStartTime;
    public float fDestoryEffectScaleEndTime;
    /// <summary>
    /// Ensures the time scale is multiplied once by StartBulletTime and divided back once by
    /// StopBulletTime.
    /// </summary>
    protected BoolCrypto bTimeScale = new BoolCrypto(false);

    /// <summary>
    /// Added to Velocity.z every frame while accelerate is true; initAccelerationZ keeps the
    /// configured value so PoolReset can restore it.
    /// </summary>
    protected FloatCrypto accelerationZ = new FloatCrypto(0f);//加速度
    protected FloatCrypto initAccelerationZ = new FloatCrypto(0f);
    /// <summary>
    /// Collected in InitByCfg and toggled together by EnableRenderer and DisableRenderer.
    /// </summary>
    protected Renderer[] allRenderer;

    /// <summary>
    /// Delays passed to Invoke after death: fDisappearTime before DisableRenderer, and
    /// fPlayDestroyEffectTime before the destroy effect.
    /// </summary>
    protected FloatCrypto fDisappearTime = new FloatCrypto(0f);
    protected FloatCrypto fPlayDestroyEffectTime = new FloatCrypto(0f);

    protected bool accelerate = true;

    //特效控制点
    protected string lastDestroyAnimName;

    public class DropItemDefine
    {
        public uint ItemID = 0;
        public uint Number = 0;
        /// <summary>
        /// A percentage, compared against a roll from 0 to 99 in GenerateDropItem.
        /// </summary>
        public uint Probability = 0;
    }
    //敌机掉落道具
    public DropItemDefine DropItem = new DropItemDefine();

    public Animation MeshAnimator;//敌机动画
    public AnimationClip[] destroyAnimLeft;
    public AnimationClip[] destroyAnimRigth;

    private CutTester mCutTester = null;

    [Serializable]
    public class AutoShootingConfig
    {
        public bool enable;
        /// <summary>
        /// The two distances bound the window, measured ahead of the player, in which
        /// UpadteAutoShooting keeps firing.
        /// </summary>
        public float startShootDisFromPlayer;//开始瞄准跟玩家的距离
        public float endShootDisFromPlayer; //停止瞄准跟玩家的距离
    }

    public AutoShootingConfig autoShooting = null;
    #endregion BossEvent

    public enum EnemyMechaType
    {
        NONE,
        NORMAL,
        Boss,
        AWARD,
        STAR,
    }

    protected override void Awake()
    {
        base.Awake();
    }

	/// <summary>
	/// While false, FarAwayUpdate may skip the whole update; SetFarAwayEnableState sets it.
	/// </summary>
	protected BoolCrypto realSpawn = new BoolCrypto(false); //不渲染不做任何处理
	//重置
	public override void PoolReset()
	{
		base.PoolReset();
		//血量复原
		HP = MaxHP;

		///--设置自身的速度
		Velocity = InitVelocity;

		//躲避Z速度
		accelerationZ.Value = initAccelerationZ.Value;
		//子弹退出
		StopBulletTime();
		//可见性
		fDisappearTime.Value = 0f;
		fPlayDestroyEffectTime.Value = 0f;

		// The shadow and blood bar were hidden by PlayDestoryAnm, so they are shown again for
		// reuse.
		Transform _shadow = CachedTM.FindChild("ShadowParent");
		if (_shadow)
		{
			_shadow.gameObject.SetActiveRecursively(true);
		}

		Transform _bloodBar = CachedTM.FindChild("BloodBar");
		if (_bloodBar)
		{
			_bloodBar.gameObject.SetActiveRecursively(true);
		}

		if (MeshAnimator)
		{
			// The destroy clip is rewound to its first frame so a reused mecha does not keep the
			// final death pose.
			AnimationClip _clip = MeshAnimator.GetClip(lastDestroyAnimName);
			if (_clip)
			{
				ResetAnimation(lastDestroyAnimName);
			}

			lastDestroyAnimName = string.Empty;
		}

        //先控制由下面的FarAwayFromPlayer逻辑控制
        if (null != autoShooting)
        {
            // Fire is stopped here and re-enabled by SetFarAwayEnableState once the mecha is near
            // the player again.
            CeaseFireWeapon();
            SetWeaponEnableState(false);
        }

        if (mCutTester != null)
        {
            mCutTester.Reset();
        }
	}

	public override float ApplyDamage(float damage, GameObject killer, GameObject _killerOwner, DamageType bType)
	{
        // HP is updated before the base call, so an UpdateHP override can block HP loss, as
        // dfEnemyBossMob does during its delay.
        UpdateHP(damage);

		#region BossEvent

		base.ApplyDamage(damage, killer, _killerOwner, bType);

		if (ssGameWorld.Instance.EventManager != null && ssGameWorld.Instance.EventManager.IsInBossEvent())
		{
			// Statistics are recorded only for hits from a bullet with a launcher, damage data and
			// an owner that is the local player's own vehicle.
			if (killer && GameDataStaticMgr.Instance)
			{
				BulletBase _bullet = killer.GetComponent<BulletBase>();
				if (_bullet && _bullet.launcher && _bullet.damageBase && _bullet.Owner)
				{
					ssPlayerVehicle _player = _bullet.Owner.GetComponent<ssPlayerVehicle>();
					if (_player && _player.IsSelfVehicle)
					{
						// Damage is truncated to a whole number, for example 12.7 becomes 12.
						uint _realDamage = (uint)(damage);
						if (eMechaType == EnemyMechaType.NORMAL)
						{
							GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMinionTotalDamage += _realDamage;
							// This keeps the largest minion MaxHP seen so far, not the largest hit
							// dealt.
							GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMaxPerMinionDamage = (uint)Mathf.Max((int)GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMaxPerMinionDamage, (int)MaxHP);
						}
						else if (eMechaType == EnemyMechaType.Boss)
						{
							GameDataStaticMgr.Instance.stBossBaseStatistics.dwTotalBossInjury += (uint)(damage);

							// Continuous damage records the frame time in milliseconds (deltaTime
							// 0.016 gives 16); any other hit records 1.
							uint _shootTime = (_bullet.damageBase._Continuous ? (uint)(Time.deltaTime * 1000) : 1u);

							GameDataStaticMgr.FillPlayerDamageData(_bullet.launcher.dwWeaponID, _shootTime, _realDamage);
						}

					}
				}
			}
		}
		#endregion BossEvent

        return damage;
	}


	public override void Init()
	{
		base.Init();
        // Mechas that start within 300 units are live at once; farther ones wait for FarAwayUpdate
        // to wake them.
        SetFarAwayEnableState(!FarAwayFromPlayer);
	}

    //预留接口给基于这个布局进行个性化构造的怪物使用
	protected virtual void SetFarAwayEnableState(bool _enable)
    {
        realSpawn.Value = _enable;
        if (_enable)
        {
            if (null != autoShooting)
            {
                SetWeaponEnableState(true);
            }
        }
    }
 
	//初始化
    public virtual void InitByCfg(SSRes.FlightModeMecha mechaCfg)
    {
		// Clears the pending-kill flag so a reused mecha can be destroyed again.
		bPendingKill = false;
		m_stMechaCfg = mechaCfg;
		allRenderer = GetComponentsInChildren<Renderer>();

        MaxHP = (float)mechaCfg.dwHP;
		HP = MaxHP;
		COLLISIONDAMAGE = (int)mechaCfg.dwHitDamage;
        if (mechaCfg.iSpeed != 0)
        {
            // The config speed is negated, so iSpeed 20 gives (0, 0, -20) and the mecha moves
            // toward negative z.
            InitVelocity = new Vector3(0f, 0f, -mechaCfg.iSpeed);
        }
        else
        {
            InitVelocity = new Vector3(0f, 0f, -1);
        }

        Velocity = InitVelocity;
        // Acceleration is negated the same way as speed.
        initAccelerationZ.Value = -mechaCfg.iAcceleration;//反向 back
        accelerationZ.Value = initAccelerationZ.Value;
        DropItem.ItemID = mechaCfg.dwDropItemID;
        DropItem.Number = mechaCfg.dwDropItemNumber;
        DropItem.Probability = mechaCfg.dwDropItemProbability;

        // dwMechaID is a 1-based index into the score table; an ID of 0 or one past the end leaves
        // SCORE unchanged.
        if (mechaCfg.dwMechaID > 0 && mechaCfg.dwMechaID <= ssPlayerProfile.Instance.m_FlightModeMechaScoreCfg.Length)
        {
            SCORE = (uint)(ssPlayerProfile.Instance.m_FlightModeMechaScoreCfg[mechaCfg.dwMechaID - 1].Value);
        }

        if (Weapons.Length > 0 && mechaCfg.iWeapon > 0)
        {
            // Only the first weapon slot takes the configured weapon ID, and only when the ID is
            // positive.
            Weapons[0].weaponID = (uint)mechaCfg.iWeapon;
        }

		InitMecha();
        InitWeapon(true);//会根据配置文件设置武器，武器拥有状态机自动开火

        // Mechas near the player with auto shooting get their weapons enabled at once; far ones
        // wait for SetFarAwayEnableState.
        if (!FarAwayFromPlayer && null != autoShooting)
        {
            SetWeaponEnableState(true);
        }

		#region BossEvent
		if (ssGameWorld.Instance.EventManager != null && ssGameWorld.Instance.EventManager.IsInBossEvent())
		{
            if (eMechaType == EnemyMechaType.NORMAL)
            {
                if (GameDataStaticMgr.Instance.stBossBaseStatistics != null && GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo != null)
                {
                    // Counts each normal minion spawned during a boss event.
                    GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.wGenerateMinionNum += 1;
                }
            }
		}
		#endregion BossEvent

        InitCutTester();
    }
	
    private void InitCutTester()
    {
    }

    //查看自身渲染到第几轨灵魂
	public int GetChannel()
	{
		// Divides world x by 5 and truncates toward zero, so x = 12 gives 2 and x = -3 gives 0.
		return ((int)(transform.position.x / 5));
	}

	//查看自身灵魂坐标
	public Vector3 GetPosition()
	{
		return transform.position;
	}

    public virtual void InitMecha()
	{
		// Reverses the effects of the death path: collision and renderers back on, destroy timing
		// cleared.
		bDestory = false;
		bTimeScale.Value = false;
		fDisappearTime.Value = 0f;
		fPlayDestroyEffectTime.Value = 0f;
		EnableCollision();
		EnableRenderer();
	}

	//掉落物品调用在了死亡的流程里
	private void GenerateDropItem()
	{
		if (DropItem.ItemID > 0)
		{
			// The roll is an integer from 0 to 99, so a Probability of 30 drops on 30 of 100 rolls
			// and 100 or more always drops.
			int randomNum = UnityEngine.Random.Range(0, 100);
			if (randomNum < DropItem.Probability)
			{
				for (int i = 0; i < DropItem.Number; ++i)
				{
					// Each of the Number iterations spawns one item at the mecha's position.
					SSRes.FlightModePickItem stCfg = ssPlayerProfile.Instance.GetFlightModePickItemCfg(DropItem.ItemID);
					if(null != stCfg)
					{
                        // dwResID is 1-based, hence the subtraction to get the spawn index.
                        dfPickupItem item = ssGameWorld.Instance.dfItemManager.SpawnItem((int)(stCfg.dwResID - 1), CachedTM.position, Quaternion.identity, Vector3.one);
						if (item != null)
						{
							if (ssGameWorld.Instance.EventManager.GetCurBossEventState() == dfBossEvent.BossBattleState.AwardBattle)
							{
								// Items that drop during the award battle are registered with the
								// event manager.
								ssGameWorld.Instance.EventManager.AwardItemList.Add(item);
							}
						}
					}
				}
			}
		}
	}

	public void DestroyByOther()
	{
		// The pending-kill check keeps a second external call from running the death path twice.
		if (!bPendingKill)
		{
			PostDestory();
		}
	}

    //死亡时产生分数掉落得道具等等
    protected override void PostDestory()
	{
        // Boss-type mechas award no score here.
        if (SCORE > 0 && eMechaType != EnemyMechaType.Boss)
        {
            ssScoreMgr.Instance.AddScore((int)SCORE, Protocol.ScoreType.SCORE_TYPE_DESTROY_PLANE, CachedTM.position, true);
        }
		//在destroy后才记得清空状态机，背景销毁会导致状态机的pending销毁
		base.PostDestory();

        // Drops are generated only outside station mode.
        if( ssGameWorld.Instance && !ssGameWorld.Instance.IsInStationMode )
        {
            GenerateDropItem();
        }

        // The recycle time is the larger of the two lifetimes plus the destroy clip length. For
        // example, fDestoryTime 1, fDestoryEffectTime 2 and a 0.5 s clip give 2.5 s.
        float _destoryAnimTime = PlayDestoryAnm();
		float _recycleTime = fDestoryTime > fDestoryEffectTime ? fDestoryTime : fDestoryEffectTime;
		_recycleTime += Mathf.Max(0, _destoryAnimTime);
		
        // This must run before the Invoke calls below, because they read the delays it sets.
        ConfigDestroyControlTime(_destoryAnimTime, _recycleTime);

		Invoke("PlayDesotryEffect", fPlayDestroyEffectTime.Value);
		Invoke("DisableCollision", fDestoryTime);
		Invoke("DisableRenderer", fDisappearTime.Value);
		Recycle(_recycleTime);

        // On a boss station, the NPC-battle kill counter rises only during the NpcBattle phase; on
        // any other station every normal kill counts.
        if (eMechaType == EnemyMechaType.NORMAL && ssGameWorld.Instance && ssGameWorld.Instance.IsInStationShootingMode)
        {
            if (ssGameWorld.Instance.StationModeMgr.IsCurStationBoss)
            {
                if (ssGameWorld.Instance.EventManager.IsInBossEvent() && ssGameWorld.Instance.EventManager.GetCurBossEventState() == dfBossEvent.BossBattleState.NpcBattle)
                {
                    GameDataStaticMgr.NpcBattleDestroyCarNum++;
                }
            }
            else
            {
                GameDataStaticMgr.NpcBattleDestroyCarNum++;
            }
        }

		#region BossEvent
		if (ssGameWorld.Instance.EventManager != null && ssGameWorld.Instance.EventManager.IsInBossEvent())
		{
            if (eMechaType == EnemyMechaType.NORMAL)
            {
                GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.wKillNum += 1;
            }
        }
		#endregion BossEvent
	}

	//子类重写，配置自身死后的播放及回收时间
	protected virtual void ConfigDestroyControlTime(float _destroyAnimTime, float _recycleTime)
	{
		// By default the renderers stay on until the moment of recycling.
		fPlayDestroyEffectTime.Value = fCustomDestroyEffectTime;
        fDisappearTime.Value = _recycleTime;
    }

    //外部播放飞机爆炸特效
	protected void PlayDesotryEffect()
	{
		// Play death effect
		if (DestroyedEffectPool != null)
		{
			// Alloc an effect
			GameObject go = DestroyedEffectPool.Alloc(Vector3.zero, Quaternion.identity, -1.0f);

            // 以玩家为世界坐标系
            go.transform.parent = ssGameWorld.Instance.FollowPlayerNode;
            // The effect is parented to the node that follows the player, and its z is taken
            // relative to the player so it keeps the mecha's place in that frame.
            go.transform.localPosition = new Vector3(CachedTM.localPosition.x, CachedTM.localPosition.y,
                CachedTM.localPosition.z - ssPlayerVehicle.Instance.Position.z);
            // The effect returns to its pool after fDestoryEffectTime, or after 1 s when that is
            // not positive.
            if (fDestoryEffectTime > 0)
            {
                go.GetComponent<ssObjectPool>().Recycle(fDestoryEffectTime, false);
            }
            else
            {
                go.GetComponent<ssObjectPool>().Recycle(1.0f, false);
            }
		}
	}

    //外部播放爆炸动画,并且让布告栏及影子fadeout
    protected virtual float PlayDestoryAnm()
    {
        float _animTime = 0f;
        if (MeshAnimator != null)
        {
            //纠正播放朝向
            AnimationClip[] _destroyAnim;
            // The clip set is chosen by the sign of world x; at exactly 0 a coin flip picks the
            // side.
            if (CachedTM.position.x > 0)
            {
                _destroyAnim = destroyAnimRigth;
            }
            else if (CachedTM.position.x < 0)
            {
                _destroyAnim = destroyAnimLeft;
            }
            else
            {
                //随机播放
                int _samp = UnityEngine.Random.Range(0, 2);
                if (_samp == 0)
                {
                    _destroyAnim = destroyAnimLeft;
                }
                else
                {
                    _destroyAnim = destroyAnimRigth;
                }
            }

            if (_destroyAnim != null && _destroyAnim.Length > 0)
            {
                // One clip is picked at random from the chosen set.
                int _samp = UnityEngine.Random.Range(0, _destroyAnim.Length);
                AnimationClip _clip = _destroyAnim[_samp];
                if (_clip)
                {
                    lastDestroyAnimName = _clip.name;
                    PlayAnimation(_clip);
                    // The clip length is returned so PostDestory can add it to the recycle time.
                    _animTime = _clip.length;

                    Transform _shadow = CachedTM.FindChild("ShadowParent");
                    if (_shadow)
                    {
                        _shadow.gameObject.SetActiveRecursively(false);
                    }

                    Transform _bloodBar = CachedTM.FindChild("BloodBar");
                    if (_bloodBar)
                    {
                        _bloodBar.gameObject.SetActiveRecursively(false);
                    }
                }
            }
        }

        return _animTime;
    }

	protected override void Update()
	{
		if (FarAwayUpdate())
        {
            return;
        }

        base.Update();
        
        if (blood != null)
        {
            blood.SetPrograss(HP / MaxHP);
        }

		//加速  不应当受到子弹时间影响
		if (accelerate)
		{
			// Speed grows by acceleration times frame time, e.g. -10 × 0.02 adds -0.2 to
			// Velocity.z this frame.
			Velocity.z += accelerationZ.Value * Time.deltaTime;
		}
		//自动射击
        UpadteAutoShooting();

        if (mCutTester != null)
        {
            mCutTester.CheckCutTestByTimeAndDistance();
        }
	}

	#region BossEvent
	/// <summary>
	/// 子弹时间
	/// </summary>
	protected void StartBulletTime()
	{
		if (fDestoryEffectScale > 0 && !bTimeScale.Value)
		{
			// The current scale is multiplied, so a factor of 0.5 halves game speed until
			// StopBulletTime divides it back.
			ssUtil.SetGameTimeScale(Time.timeScale * fDestoryEffectScale);
			bTimeScale.Value = true;
			Invoke("StopBulletTime", (fDestoryEffectScaleEndTime - fDestoryEffectScaleStartTime));
			return;
		}
		return;
	}

	/// <summary>
	/// 子弹时间
	/// </summary>
	protected void StopBulletTime()
	{
		if (fDestoryEffectScale > 0 && bTimeScale.Value)
		{
			// Dividing by the same factor restores the scale that was in effect before
			// StartBulletTime.
			ssUtil.SetGameTimeScale(Time.timeScale / fDestoryEffectScale);
			bTimeScale.Value = false;
			return;
		}
		return;
	}

	#endregion BossEvent

    //移动碰撞
	protected override CollisionBehaviour.EColliderGroup MoveSweepGroupMask
	{
		get
		{
			// Movement sweeps test against NPCs, the player and bullets.
			return CollisionBehaviour.EColliderGroup.Npc | CollisionBehaviour.EColliderGroup.Player | CollisionBehaviour.EColliderGroup.Bullet;
		}
	}

    //碰撞后行为
	protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
	{
        // A mecha already on its death path ignores further hits.
        if (bPendingKill) return false;
		return ProcessHitImpl(hitTarget, ref distance, face);
	}

	public virtual bool ProcessHitImpl(CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face)
	{
		//_______ 击中之前的处理
		DamageBase _damageBase = hitTarget as DamageBase;
		ssVehicle _vehicle = hitTarget as ssVehicle;
		dfAttackBossObj attackBoss = hitTarget as dfAttackBossObj;
        dfNuclearBomb nuclearBomb = hitTarget as dfNuclearBomb;
		//________ 击中之前的处理
		if (_damageBase != null && _damageBase.ColliderArray.Length > 0)
		{
			CollisionBehaviour.ColliderDesc _desc = _damageBase.ColliderArray[0];
			// The bullet is moved back by the penetration distance from its first collider's
			// rotated offset, then activated from that point.
			Vector3 _newPos = (_damageBase.CachedTM.position + _damageBase.CachedTM.rotation * _desc.Offset) - distance;
			_damageBase.Active(CachedGO, _newPos, _damageBase.CachedTM.rotation);
		}


		if (_vehicle != null && !(_vehicle.GhostMode))
		{
			ssPlayerVehicle _player = _vehicle as ssPlayerVehicle;
			ssNPCVehicle _npc = _vehicle as ssNPCVehicle;

			if (_player != null)
			{
				// Hitting the player destroys this mecha first, then applies COLLISIONDAMAGE to
				// the vehicle.
				ProcessCollisionWithPlayer();

                float realDamage = _vehicle.ApplyDamage((float)COLLISIONDAMAGE, gameObject, gameObject, damageType);
                if (eMechaType == EnemyMechaType.STAR && m_stMechaCfg != null)
                {
                    GameDataStaticMgr.FillCollisionCarDamage(m_stMechaCfg.dwMechaID, (uint)realDamage);
                }
			}


			// NPC cars that cannot be possessed are destroyed on contact.
			if (_npc != null && !_npc.CanBePossessed())
			{
				_npc.DestroyNPCCar(2f, false, false, DestroyType.EDT_NORMAL, false);
			}
		}

		if (attackBoss != null)
		{
			attackBoss.OnAttack();
		}

        if (nuclearBomb != null)
        {
            // The face is negated so the bomb processes the hit from its own side.
            nuclearBomb.ProcessHitImpl(this, ref distance, (CollisionBehaviour.EFace)(-(int)face)/*导弹用反射的*/);
        }

		return true;
	}

	public virtual void ProcessCollisionWithPlayer()
	{
		//碰撞伤害
        if (ssGameWorld.Instance.EventManager != null && ssGameWorld.Instance.EventManager.IsInBossEvent())
        {
            if (eMechaType == EnemyMechaType.NORMAL)
            {
                // A ramming minion adds its remaining HP to the total minion damage statistic.
                GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMinionTotalDamage += (uint)HP;
                GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMaxPerMinionDamage = (uint)Mathf.Max((int)GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMaxPerMinionDamage, (int)MaxHP);
            }
        }

        PostDestory();
	}


	//计算速度
	protected override bool CalcMoveDelta()
	{
		// For example, Velocity.z -20 with SpeedCoef 1 and a 0.02 s frame gives a z step of -0.4.
		MoveDelta = Velocity * SpeedCoef * Time.deltaTime;
        if (weaponController != null)
        {
            // The weapon controller receives the scaled forward speed.
            weaponController.SetOwnerSpeed(new Vector3(0, 0, Velocity.z * SpeedCoef));
        }
		return true;
	}

    //设置速度系数
	public void SetFlySpeed(float fSpeed)
	{
		SpeedCoef = fSpeed;
	}

	#region BossEvent
	public override void Recycle(float delayTime = -1f)
	{
		base.Recycle(delayTime);
		// The event manager is notified after the base recycle, with the same delay.
		ssGameWorld.Instance.EventManager.NotifyMechaRecycle(this, delayTime);
	}
	#endregion BossEvent

	public void EnableRenderer()
	{
		if (allRenderer != null)
		{
			foreach (var item in allRenderer)
			{
				item.enabled = true;
			}
		}
	}

	public void DisableRenderer()
	{
		if (allRenderer != null)
		{
			foreach (var item in allRenderer)
			{
				item.enabled = false;
			}
		}
	}

	public void DisableCollision()
	{
		if (ColliderArray != null)
		{
			int _arrayLength = ColliderArray.Length;
			for (int i = 0; i < _arrayLength; ++i)
			{
				CollisionBehaviour.ColliderDesc _desc = ColliderArray[i];
				_desc.Enable = false;	
			}
		}
	}

	public void EnableCollision()
	{
		if (ColliderArray != null)
		{
			int _arrayLength = ColliderArray.Length;
			for (int i = 0; i < _arrayLength; ++i)
			{
				CollisionBehaviour.ColliderDesc _desc = ColliderArray[i];
				_desc.Enable = true;
			}
		}
	}

    // 爆炸特效父节点
    protected virtual Transform destroyEffectParent
    {
        get { return CachedTM.parent; }
    }

    // 伤害类型
    virtual public DamageType damageType
    {
        get { return DamageType.MECHA_ENEMY; }
    }

	virtual public EnemyMechaType eMechaType
	{
        get { return EnemyMechaType.NORMAL; }
	}

	public void PlayAnimation(AnimationClip _clip)
	{
		if (_clip != null && MeshAnimator != null)
		{
			// Clips missing from the animator are added under their own name before playing.
			if (MeshAnimator.GetClip(_clip.name) == null)
			{
				MeshAnimator.AddClip(_clip, _clip.name);
			}
	
			// A clip that is already playing is not restarted.
			if (!MeshAnimator.IsPlaying(_clip.name))
			{
				MeshAnimator[_clip.name].time = 0.0f;
				MeshAnimator.Play(_clip.name, PlayMode.StopAll);
			}
		}
	}


	/// <summary>
	/// 重置动画 静帧至1帧
	/// </summary>
	/// <param name="_clipName"></param>
	public void ResetAnimation(string _clipName)
	{
		if (MeshAnimator != null && MeshAnimator.GetClip(_clipName) != null)
		{
			MeshAnimator[_clipName].time = 0f;
			MeshAnimator[_clipName].enabled = true;
			// Samples the pose at time 0, then disables the state so the mecha stays frozen on
			// that frame.
			MeshAnimator.Sample();
			MeshAnimator[_clipName].enabled = false;
		}
	}

    #region BossEvent AutoShooting
    private bool FarAwayFromPlayer
    {
		get
		{
			if (DistanceFromPlayer > 300f)
			{
				return true;
			}

			return false;
		}
    }

	protected bool FarAwayUpdate()
	{
        // Once realSpawn is true this check is skipped; otherwise a mecha is woken the first frame
        // it comes within 300 units.
        if (!realSpawn.Value)
        {
			if (FarAwayFromPlayer)
			{
				return true;
			}

			//不再远场地带
			SetFarAwayEnableState(true);
        }

		return false;
	}

    protected float DistanceFromPlayer
    {
        get
        {
			if (ssPlayerVehicle.Instance)
			{
                // Positive when the mecha is ahead of the player in local z. Without a player it
                // returns 0, which counts as near.
                return CachedTM.localPosition.z - ssPlayerVehicle.Instance.CachedTM.localPosition.z;
			}

            return 0f;
        }
    }

    protected void UpadteAutoShooting()
    {
        if (null != autoShooting && autoShooting.enable)
        {
            // For example, with start 150 and end 20, weapons fire while the mecha is 20 to 150
            // units ahead of the player and cease fire on every other frame.
            if ((DistanceFromPlayer >= autoShooting.endShootDisFromPlayer) &&
                (DistanceFromPlayer <= autoShooting.startShootDisFromPlayer) )
            {
                LaunchWeapon();
            }
            else
            {
                CeaseFireWeapon();
            }
        }
    }
    #endregion BossEvent
}
