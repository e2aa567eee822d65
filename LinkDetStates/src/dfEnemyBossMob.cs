/*
 * Runs a boss-spawned minion through a per-frame state machine. Setup places it on a lane and arms
 * a random delay. Update then reveals it, plays a lane-dependent entry clip, fires at a fixed
 * interval for a configured span, and finally speeds it away. InitByCfg must run before Setup so
 * the timing values are loaded, and Setup must run before Update so the state leaves EMS_None.
 * While an owner is set, the minion returns itself to the pool once the owner's Velocity.z drops
 * to zero or below. A spawn invincibility timer blocks damage, HP is frozen during the delay, and
 * kills made during the boss battle are tallied by mob type.
 */
using UnityEngine;

public class dfEnemyBossMob : dfEnemyMecha
{
    public enum MobType
    {
        EMT_None,
        EMT_OilCan,
        EMT_ArmedLocomotive
    }

    public enum Direction
    {
        ED_Left = 0,
        ED_Center = 1,
        ED_Right =2,
        ED_Max = 3,
    }

    private enum MobState
    {        
        EMS_Delay = 0,//空跑时间
        EMS_MarchIn = 1,//起步动画
        EMS_Shoot = 2,//射击时间
        EMS_RunAway = 3,//逃逸
        EMS_None,//不存在
    }

    public MobType mobType = MobType.EMT_None;
    private dfEnemyBoss owner = null;
    private MobState mobState = MobState.EMS_None;
    public GameObject mesh = null;
    /// <summary>
    /// Indexed by Direction, so slot 0 holds the left-lane entry clip, 1 the centre and 2 the
    /// right; ED_Max sizes the array to those three slots.
    /// </summary>
    public AnimationClip[] animationArray = new AnimationClip[(int)Direction.ED_Max] { null, null, null };
    /// <summary>
    /// Name of the entry clip that was started; EMS_MarchIn stays in place until the animator stops
    /// playing this name.
    /// </summary>
    private string marchInAnim;
    //战斗时间表
    protected FloatCrypto shootStateTime = new FloatCrypto(0f);
    protected FloatCrypto shootTime = new FloatCrypto(0f);
    protected FloatCrypto maxDelayTime = new FloatCrypto(0f);
    private FloatCrypto centerTrackX = new FloatCrypto(0f);
    //小怪发射子弹时间
    private FloatCrypto shootStateTimer = new FloatCrypto(0f);
    //每发子弹时间
    private FloatCrypto shootTimer = new FloatCrypto(0f);
    private FloatCrypto delayTimer = new FloatCrypto(0f);
    private FloatCrypto delayTime = new FloatCrypto(0f);
    /// <summary>
    /// Setup clears this, EMS_RunAway sets it again, and PoolReset leaves it true.
    /// </summary>
    private BoolCrypto runAway = new BoolCrypto(true);

    #region BossEvent
    //无敌时间
    public float SpawnInvincibleTime = 1f;
    private FloatCrypto spawnInvincibleTimer = new FloatCrypto(0f);
    #endregion BossEvent

    public bool RunAway
    {
        get { return runAway.Value; }
    }

    //外部系统调用
    public override void InitByCfg(SSRes.FlightModeMecha mechaCfg)
    {
        base.InitByCfg(mechaCfg);

        // These values are compared against timers that accumulate Time.deltaTime, so they act as
        // seconds.
        shootStateTime.Value = mechaCfg.iShootStateTime;        
        shootTime.Value = mechaCfg.iShootTime;
        maxDelayTime.Value = mechaCfg.iMaxDelayTime;

        // Each config load re-arms the spawn invincibility window at its full length.
        spawnInvincibleTimer.Value = SpawnInvincibleTime;
    }

    public void Setup(dfEnemyBoss _owner, int _track, float _centerTrackX)
    {
        owner = _owner;
        Velocity.z = owner.Velocity.z;
        centerTrackX.Value = _centerTrackX;

        Vector3 localPosition = CachedTM.localPosition;
        // The track index is shifted by TrackWidth before it is turned into a lane-centre X.
        // Update later compares that X with centerTrackX to pick the entry clip.
        localPosition.x = ssTrackManager.GetTrackCenterX(_track - ssTrackManager.TrackWidth);
        CachedTM.localPosition = localPosition;
        // Entering EMS_Delay is what lets Update start the state machine; any other state would
        // skip the hidden delay.
        mobState = MobState.EMS_Delay;

        if (mesh != null)
        {
            // The mesh stays hidden until the random delay has elapsed in Update.
            mesh.SetActiveRecursively(false);
        }

        if (maxDelayTime.Value > 0f)
        {
            // For example, with maxDelayTime 2 the minion appears somewhere between 0 and 2 s
            // later. When maxDelayTime is 0 or less, delayTime keeps its current value, which is 0
            // after PoolReset.
            delayTime.Value = UnityEngine.Random.Range(0f, maxDelayTime.Value);
        }
        delayTimer.Value = 0f;

        // With accelerate false, the base Update adds no acceleration, so the minion keeps the
        // owner's z speed copied above until it runs away.
        runAway.Value = false;
        accelerate = false;
        bShoot = false;
    }

    protected override void PostDestory()
    {
        // Weapons are switched off before the base destruction path runs, and the kill is counted
        // before base.PostDestory.
        SetWeaponEnableState(false);
        AddGameDataForStationBoss();
        base.PostDestory();
    }

    private void AddGameDataForStationBoss()
    {
        // A kill counts only when all three hold: the game is in station boss mode, a boss event
        // is active, and that event is in its BossBattle phase.
        if (ssGameWorld.Instance && ssGameWorld.Instance.IsInStationBossMode)
        {
            if (ssGameWorld.Instance.EventManager.IsInBossEvent())
            {
                if (ssGameWorld.Instance.EventManager.GetCurBossEventState() == dfBossEvent.BossBattleState.BossBattle)
                {
                    switch (mobType)
                    {
                        case MobType.EMT_OilCan:
                            GameDataStaticMgr.KillOilCanNum++;
                            break;
                        case MobType.EMT_ArmedLocomotive:
                            GameDataStaticMgr.KillArmedLocomotiveNum++;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    //EffParent
    protected override Transform destroyEffectParent
    {
        get
        {
            // While the owner exists, destroy effects attach under its ProductParent; otherwise
            // the base choice, the mecha's own parent, applies.
            return owner ? owner.ProductParent.transform : base.destroyEffectParent;
        }
    }

    //设置跑位
    protected override void Update()
    {
        // While the minion is still dormant and far from the player, the whole frame is skipped,
        // including the state machine, the owner check and base.Update.
        if (FarAwayUpdate())
        {
            return;
        }

        //小怪状态机
        switch (mobState)
        {
            case MobState.EMS_Delay:
                // Holds the minion hidden and accumulates frame time until the rolled delay is
                // reached.
                if (delayTimer.Value >= delayTime.Value)
                {
                    //正式出现
                    if (mesh != null)
                    {
                        mesh.SetActiveRecursively(true);
                    }

                    Direction _direction;
                    // 根据起始位置判断出是在左轨后中右轨播放动画
                    if (CachedTM.localPosition.x < centerTrackX.Value)
                    {
                        _direction = Direction.ED_Left;
                    }
                    else if (CachedTM.localPosition.x > centerTrackX.Value)
                    {
                        _direction = Direction.ED_Right;
                    }
                    else
                    {
                        _direction = Direction.ED_Center;
                    }
                    bool hasAnim = false;
                    if (MeshAnimator != null)
                    {
                        AnimationClip _clip = animationArray[(int)_direction];
                        if (_clip != null)
                        {
                            PlayAnimation(_clip);
                            hasAnim = true;
                            marchInAnim = _clip.name;
                        }
                    }
                    // With an entry clip, a non-positive shooting span skips straight to running
                    // away. Without a clip, the state jumps to EMS_Shoot directly, bypassing the
                    // MarchIn branch that enables weapons and zeroes the timers.
                    if (hasAnim)
                    {
                        mobState = (shootStateTime.Value <= 0f) ? MobState.EMS_RunAway : MobState.EMS_MarchIn;
                    }
                    else
                    {
                        mobState = MobState.EMS_Shoot;
                    }
                    if (spawnSound != SoundEffectType.NONE)
                    {
                        ssAudioManager.Instance.playEffect(spawnSound, CachedTM.position, false);
                    }
                }
                else
                {
                    delayTimer.Value += Time.deltaTime;
                }
                break;
            case MobState.EMS_MarchIn:
                // A missing animator counts as a finished entry clip, so the minion still moves on
                // to shooting.
                if (MeshAnimator == null || (!MeshAnimator.IsPlaying(marchInAnim)))
                {
                    mobState = MobState.EMS_Shoot;
                    //给后续子弹类武器开的口，状态机决定开火状态
                    SetWeaponEnableState(true);

                    shootStateTimer.Value = 0f;
                    shootTimer.Value = 0f;
                }
                break;
            case MobState.EMS_Shoot:
                // For example, with shootStateTime 3 and shootTime 0.5, a shot fires on the frame
                // after shootTimer reaches 0.5, repeating for about 3 s. A shootTime of 0 fires
                // every frame.
                if (shootStateTimer.Value >= shootStateTime.Value)
                {
                    mobState = MobState.EMS_RunAway;

                    SetWeaponEnableState(false);//结束开火

                    shootStateTimer.Value = 0f;
                    shootTimer.Value = 0f;
                }
                else
                {
                    shootStateTimer.Value += Time.deltaTime;

                    if (shootTimer.Value >= shootTime.Value)//射击时间
                    {
                        // bShoot is true only for the duration of this LaunchWeapon call.
                        bShoot = true;
                        LaunchWeapon();
                        bShoot = false;
                        shootTimer.Value = 0f;
                    }
                    else
                    {
                        shootTimer.Value += Time.deltaTime;
                    }
                }
                break;
            case MobState.EMS_RunAway:
                // This state lasts one frame. It adds InitVelocity.z, which is negative after
                // InitByCfg, to the current speed, turns on base acceleration, and then parks the
                // machine in EMS_None.
                runAway.Value = true;//不予许服从于出生点的制导范围
                accelerate = true;
                Velocity.z += InitVelocity.z;
                mobState = MobState.EMS_None;
                break;
            case MobState.EMS_None:
                break;
            default:
                break;
        }

        // Once the boss owner stops moving forward, every attached minion returns itself to the
        // pool.
        if (owner && owner.Velocity.z <= 0f)
        {
            PoolReset();
        }

        if (spawnInvincibleTimer.Value > 0f)
        {
            // Counts down toward zero and is clamped there; ApplyDamage checks for a positive
            // value.
            spawnInvincibleTimer.Value = Mathf.Max(0f, spawnInvincibleTimer.Value - Time.deltaTime);
        }

        // The base Update runs FarAwayUpdate again, refreshes the blood bar, applies acceleration
        // when enabled, and handles auto shooting.
        base.Update();
    }

    public override void PoolReset()
    {
        mobState = MobState.EMS_MarchIn;
        owner = null;
        centerTrackX.Value = 0f;
        shootStateTimer.Value = 0f;
        shootTimer.Value = 0f;
        delayTimer.Value = 0f;
        delayTime.Value = 0f;
        marchInAnim = string.Empty;
        runAway.Value = true;
        // Each reuse starts with a full invincibility window, just like a fresh config load.
        spawnInvincibleTimer.Value = SpawnInvincibleTime;
        base.PoolReset();
    }

    public override float ApplyDamage(float damage, GameObject killer, GameObject _killerOwner, DamageType bType)
    {
        // While invincible, hits deal nothing and the base damage path, including boss statistics,
        // is skipped.
        if (spawnInvincibleTimer.Value > 0f)
        {
            return 0f;
        }

        // The incoming damage is returned whatever the base call yields.
        base.ApplyDamage(damage, killer, _killerOwner, bType);
        return damage;
    }

    public override float UpdateHP(float damage)
    {
        // The base ApplyDamage calls UpdateHP first, so hits that land during the hidden delay
        // leave HP untouched.
        if (mobState == MobState.EMS_Delay)
        {
            return 0f;
        }

        return base.UpdateHP(damage);
    }
}
