using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One phase of a boss fight (dfEnemyBoss.EBossState), driven by its BossStateInfo: the phase
/// holds while the boss's HP share lies in (minHP, maxHP] and, with a durationTime, ends after it
/// and hands over to nextState. While it runs, its weapon groups fire in turn (each group arms its
/// weapons startTime seconds into the cycle, waits until every one has fired, then rests
/// deltaTime), its moves start at their startTime (each with its probability), its weak point is
/// exposed, and its mob factories send out minions in formation.
/// </summary>
public abstract class BossState
{
    public dfEnemyBoss.BossStateInfo stateInfo;

    protected dfEnemyBoss boss;
    protected float timer;

    /// <summary>
    /// Holds one flag per move, so each move is tried at most once per run of the phase.
    /// </summary>
    private bool[] moveStarted;
    private List<GameObject> hurtEffects = new List<GameObject>();

    public void Init(dfEnemyBoss owner)
    {
        boss = owner;
    }

    /// <summary>The phase starts; param is a phase-specific value (the run away time).</summary>
    public virtual void OnStateEnable(float param = -1f)
    {
        timer = 0f;
        if (stateInfo == null)
        {
            return;
        }

        if (stateInfo.mWeaponGroups != null)
        {
            foreach (dfEnemyBoss.BossStateInfo.WeaponGroup group in stateInfo.mWeaponGroups)
            {
                if (group != null && group.weaponIDs != null)
                {
                    group.Reset();
                }
            }
        }

        // Reallocated on every entry, so the moves can start again when the phase comes back.
        moveStarted = stateInfo.mMoveBehaviour != null ? new bool[stateInfo.mMoveBehaviour.Length] : null;

        if (stateInfo.mStartAnm != null && !string.IsNullOrEmpty(stateInfo.startAnmStr) && stateInfo.mStartAnm[stateInfo.startAnmStr] != null)
        {
            AnimationState anim = stateInfo.mStartAnm[stateInfo.startAnmStr];
            // An inverse start animation plays backwards from its last frame, with negative speed
            // and time set to its length.
            anim.speed = stateInfo.startAnimInverse ? -Mathf.Abs(anim.speed) : Mathf.Abs(anim.speed);
            anim.time = stateInfo.startAnimInverse ? anim.length : 0f;
            stateInfo.mStartAnm.Play(stateInfo.startAnmStr);
        }

        SetWeaknessVisible(true);

        if (stateInfo.mMobFactoryArray != null)
        {
            foreach (dfEnemyBoss.BossStateInfo.MobFactory factory in stateInfo.mMobFactoryArray)
            {
                if (factory != null)
                {
                    // Clears each factory's state from the last run. The default case at the end
                    // of UpdateMobFactory leaves finish true, and it would otherwise stay stopped.
                    factory.finish = false;
                    factory.state = dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_Start;
                    factory.curFormation = null;
                    factory.timer = 0f;
                }
            }
        }
    }

    public virtual void OnStateDisable()
    {
        // The weak point is hidden even when no boss is set. The weapon shutdown below needs the
        // boss.
        SetWeaknessVisible(false);
        if (boss == null)
        {
            return;
        }
        boss.ResetFixedShooting();
        boss.ResetUnFixedShooting();
        if (stateInfo != null && stateInfo.mWeaponGroups != null)
        {
            foreach (dfEnemyBoss.BossStateInfo.WeaponGroup group in stateInfo.mWeaponGroups)
            {
                if (group != null && group.weaponIDs != null)
                {
                    foreach (int id in group.weaponIDs)
                    {
                        boss.DisableWeapon(id);
                    }
                }
            }
        }
    }

    private void SetWeaknessVisible(bool visible)
    {
        if (stateInfo == null || stateInfo.mWeaknessPoint == null)
        {
            return;
        }
        if (stateInfo.mWeaknessPoint.weakNessPoint != null)
        {
            stateInfo.mWeaknessPoint.weakNessPoint.CachedGO.SetActiveRecursively(visible);
        }
        if (stateInfo.mWeaknessPoint.weakObject != null)
        {
            stateInfo.mWeaknessPoint.weakObject.SetActiveRecursively(visible);
        }
    }

    public virtual void Update()
    {
        // The timer runs even without state info, so IsStateEnd still sees time pass.
        timer += Time.deltaTime;
        if (stateInfo == null || boss == null)
        {
            return;
        }
        UpdateWeaponGroups();
        UpdateMoves();
        UpdateMobFactories();
    }

    public virtual bool IsStateEnd()
    {
        // A durationTime of 0 or less means the phase never ends on time alone.
        return stateInfo != null && stateInfo.durationTime > 0f && timer >= stateInfo.durationTime;
    }

    public dfEnemyBoss.EBossState GetNextState()
    {
        return stateInfo != null ? stateInfo.nextState : dfEnemyBoss.EBossState.EBOSS_COMMON;
    }

    public dfEnemyBoss.EBossState GetCurState()
    {
        return stateInfo != null ? stateInfo.curState : dfEnemyBoss.EBossState.EBOSS_COMMON;
    }

    /// <summary>Whether the boss's HP share (0..1) falls in this phase's range.</summary>
    public bool IsInState(float hpRatio)
    {
        // The range is open below and closed above. With minHP 0.5 and maxHP 1, a share of 0.5
        // falls outside and 1.0 falls inside, so phases sharing a bound never overlap.
        return stateInfo != null && hpRatio > stateInfo.minHP && hpRatio <= stateInfo.maxHP;
    }

    #region Weapon groups
    /// <summary>
    /// The first group holding the id wins. The index is the id's position in weaponIDs and is used
    /// for weaponPrepared and weaponLaunched, so those arrays must line up with weaponIDs.
    /// </summary>
    private dfEnemyBoss.BossStateInfo.WeaponGroup FindGroup(int weaponId, out int index)
    {
        index = -1;
        if (stateInfo == null || stateInfo.mWeaponGroups == null)
        {
            return null;
        }
        foreach (dfEnemyBoss.BossStateInfo.WeaponGroup group in stateInfo.mWeaponGroups)
        {
            if (group == null || group.weaponIDs == null)
            {
                continue;
            }
            for (int i = 0; i < group.weaponIDs.Length; i++)
            {
                if (group.weaponIDs[i] == weaponId)
                {
                    index = i;
                    return group;
                }
            }
        }
        return null;
    }

    /// <summary>Whether the weapon has already reported itself ready in this cycle.</summary>
    public bool BeWeaponPrepared(int weaponId)
    {
        int index;
        dfEnemyBoss.BossStateInfo.WeaponGroup group = FindGroup(weaponId, out index);
        // A weapon in no group counts as prepared, so it is never held back.
        return group == null || (group.weaponPrepared != null && group.weaponPrepared[index]);
    }

    public void NotifyWeaponPrepared(int weaponId)
    {
        int index;
        dfEnemyBoss.BossStateInfo.WeaponGroup group = FindGroup(weaponId, out index);
        if (group != null && group.weaponPrepared != null)
        {
            group.weaponPrepared[index] = true;
        }
    }

    /// <summary>Whether every weapon of the weapon's group is ready (a group fires together).</summary>
    public bool BeWeaponGroupPrepared(int weaponId)
    {
        int index;
        dfEnemyBoss.BossStateInfo.WeaponGroup group = FindGroup(weaponId, out index);
        // A weapon in no group, or a group without ready flags, never waits for the others.
        return group == null || group.weaponPrepared == null || group.BePrepared();
    }

    public void NotifyWeaponLaunched(int weaponId)
    {
        int index;
        dfEnemyBoss.BossStateInfo.WeaponGroup group = FindGroup(weaponId, out index);
        if (group != null && group.weaponLaunched != null)
        {
            group.weaponLaunched[index] = true;
        }
    }

    private void UpdateWeaponGroups()
    {
        if (stateInfo.mWeaponGroups == null)
        {
            return;
        }
        foreach (dfEnemyBoss.BossStateInfo.WeaponGroup group in stateInfo.mWeaponGroups)
        {
            if (group == null || group.weaponIDs == null || group.weaponIDs.Length == 0)
            {
                continue;
            }
            group.weaponTime += Time.deltaTime;
            // Until startTime passes, the group only counts time. It then arms all its weapons
            // once and waits for every launch report.
            if (!group.bUseed)
            {
                if (group.weaponTime >= group.startTime)
                {
                    foreach (int id in group.weaponIDs)
                    {
                        boss.EnableWeapon(id, group.bUseDoubleAnm);
                    }
                    group.bUseed = true;
                }
                continue;
            }
            bool allLaunched = true;
            // Every weapon must report its launch. One that never reports keeps the whole group
            // from starting a new cycle.
            for (int i = 0; i < group.weaponLaunched.Length; i++)
            {
                allLaunched &= group.weaponLaunched[i];
            }
            if (allLaunched)
            {
                // The cycle is over: the group rests deltaTime before it counts to startTime again.
                group.Reset();
                group.bUseed = true;
                group.Flush(group.deltaTime);
                group.bUseed = false;
            }
        }
    }
    #endregion

    #region Moves
    private void UpdateMoves()
    {
        dfEnemyBoss.BossStateInfo.MoveBehaviour[] moves = stateInfo.mMoveBehaviour;
        if (moves == null || moveStarted == null)
        {
            return;
        }
        for (int i = 0; i < moves.Length; i++)
        {
            dfEnemyBoss.BossStateInfo.MoveBehaviour move = moves[i];
            if (move == null || moveStarted[i] || timer < move.startTime)
            {
                continue;
            }
            // Marked before the roll, so a move that loses its roll is not tried again in this run
            // of the phase.
            moveStarted[i] = true;
            // Random.Range(0, 100) gives 0 to 99, so moveProbability is a percentage. A value of
            // 30 starts the move about 30% of the time, 100 or more always, and 0 or less never.
            if (Random.Range(0, 100) >= move.moveProbability)
            {
                continue;
            }
            StartMove(move);
        }
    }

    private void StartMove(dfEnemyBoss.BossStateInfo.MoveBehaviour move)
    {
        EBOSSMOVETYPE type;
        float min, max;
        // Sideways velocity takes priority over forward velocity. A sideways move is bounded by
        // the outer track centres, a forward one by fMinDistance plus BossDistance.
        if (Mathf.Abs(move.velocity.x) > 0f)
        {
            type = EBOSSMOVETYPE.MOVE_ROW;
            min = ssTrackManager.GetTrackCenterX(-ssTrackManager.TrackWidth);
            max = ssTrackManager.GetTrackCenterX(ssTrackManager.TrackWidth);
        }
        else if (Mathf.Abs(move.velocity.z) > 0f)
        {
            type = EBOSSMOVETYPE.MOVE_COL;
            min = stateInfo.fMinDistance;
            max = stateInfo.fMinDistance + boss.BossDistance;
        }
        else
        {
            type = EBOSSMOVETYPE.MOVE_NONE;
            min = max = 0f;
        }
        move.moveTime = 0f;
        move.enableMove = type != EBOSSMOVETYPE.MOVE_NONE;
        // The animation and the centre stop apply only when the boss accepts the move.
        if (boss.SetMoveVecl(type, min, max, move.durationTime, true, move.velocity, Vector3.zero))
        {
            if (move.animationNode != null && move.animationName != null)
            {
                boss.EnableAnimation(move.animationNode, move.animationName, 0.2f);
            }
            boss.ForceStopInCenter(move.forceStopInCenter, move.forceStopInCenterTime);
        }
    }
    #endregion

    #region Mob factories
    private void UpdateMobFactories()
    {
        if (stateInfo.mMobFactoryArray == null)
        {
            return;
        }
        foreach (dfEnemyBoss.BossStateInfo.MobFactory factory in stateInfo.mMobFactoryArray)
        {
            if (factory == null || !factory.enable || factory.finish)
            {
                continue;
            }
            UpdateMobFactory(factory);
        }
    }

    private void UpdateMobFactory(dfEnemyBoss.BossStateInfo.MobFactory factory)
    {
        switch (factory.state)
        {
            case dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_Start:
                if (factory.CanStart())
                {
                    if (factory.animation != null)
                    {
                        boss.PlayAnimation(factory.animation);
                    }
                    if (factory.startAnimSound != SoundEffectType.NONE && ssAudioManager.Instance != null)
                    {
                        ssAudioManager.Instance.playEffect(factory.startAnimSound, boss.CachedTM.position, false);
                    }
                    factory.timer = 0f;
                    factory.state = dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_StartAnimation;
                }
                break;
            case dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_StartAnimation:
                factory.timer += Time.deltaTime;
                // Waits for both prepareTime and the end of the animation, whichever comes later.
                if (factory.timer >= factory.prepareTime && (factory.animation == null || !boss.IsPlayingAnimation(factory.animation)))
                {
                    if (factory.finishAnimSound != SoundEffectType.NONE && ssAudioManager.Instance != null)
                    {
                        ssAudioManager.Instance.playEffect(factory.finishAnimSound, boss.CachedTM.position, false);
                    }
                    factory.state = dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_Creating;
                }
                break;
            case dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_Creating:
                CreateMobs(factory);
                // Creating lasts one frame. It spawns one line of the formation and then waits for
                // it.
                factory.state = dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_WaitingForMobFinish;
                break;
            case dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_WaitingForMobFinish:
                // Mobs that are destroyed or deactivated drop out. The line counts as done once
                // none are left.
                factory.mobList.RemoveAll(delegate(dfEnemyBossMob mob) { return mob == null || !mob.IsActivated(); });
                if (factory.mobList.Count == 0)
                {
                    // The next line of the formation, or a new formation once this one is done.
                    if (factory.curFormation != null && factory.curFormation.MoveToNext())
                    {
                        factory.state = dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_Creating;
                    }
                    else
                    {
                        factory.curFormation = null;
                        factory.state = dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_End;
                    }
                }
                break;
            default:
                // EMFS_End finishes the factory and rewinds its state. It stays idle until
                // OnStateEnable clears finish.
                factory.finish = true;
                factory.state = dfEnemyBoss.BossStateInfo.MobFactory.MobFactoryState.EMFS_Start;
                break;
        }
    }

    private void CreateMobs(dfEnemyBoss.BossStateInfo.MobFactory factory)
    {
        if (factory.curFormation == null)
        {
            // A negative formationGroup is clamped to 0 before the cast to uint.
            factory.curFormation = dfEnemyMobFormation.RandomFormation((uint)Mathf.Max(0, factory.formationGroup));
            if (factory.curFormation == null)
            {
                return;
            }
            factory.curFormation.Reset();
        }
        // Lanes are filled fresh for each line. An id of 0 or less leaves that lane empty.
        int[] lanes = new int[dfEnemyMobFormation.LaneNum];
        factory.curFormation.GetCurFormationInfo(ref lanes);
        Transform root = boss.CachedTM.parent;
        Vector3 spawn = factory.createPoint != null ? factory.createPoint.position : boss.CachedTM.position;
        // The spawn point is converted into the parent's local space because AllocEx places the
        // mob under root.
        Vector3 local = root != null ? root.InverseTransformPoint(spawn) : spawn;
        for (int track = 0; track < lanes.Length; track++)
        {
            int mobId = lanes[track];
            if (mobId <= 0)
            {
                continue;
            }
            ssObjectPool pool = factory.GetMobPool(mobId);
            SSRes.FlightModeMecha cfg = factory.GetMobConfig(mobId);
            if (pool == null || cfg == null)
            {
                continue;
            }
            dfEnemyBossMob mob = pool.AllocEx<dfEnemyBossMob>(local, Quaternion.identity, Vector3.one, root);
            if (mob == null)
            {
                continue;
            }
            mob.InitByCfg(cfg);
            // Track 0 maps to the centre of track -TrackWidth, matching the bounds used for
            // sideways moves.
            mob.Setup(boss, track, ssTrackManager.GetTrackCenterX(track - ssTrackManager.TrackWidth));
            factory.mobList.Add(mob);
        }
    }
    #endregion

    /// <summary>Takes away the damage effects this phase put on the boss.</summary>
    public void ClearHurtEffects()
    {
        for (int i = 0; i < hurtEffects.Count; i++)
        {
            if (hurtEffects[i] != null)
            {
                // Effects are destroyed rather than pooled. The list is emptied so a second call
                // does nothing.
                Object.Destroy(hurtEffects[i]);
            }
        }
        hurtEffects.Clear();
    }

    /// <summary>Shows the phase's damage effects at its destroy sockets.</summary>
    protected void ShowHurtEffects()
    {
        if (stateInfo == null || stateInfo.DestorySockets == null)
        {
            return;
        }
        foreach (dfEnemyBoss.BossStateInfo.DestoryPointInfo point in stateInfo.DestorySockets)
        {
            if (point == null || point.destoryEffect == null || point.destorySocket == null)
            {
                continue;
            }
            GameObject effect = Object.Instantiate(point.destoryEffect, point.destorySocket.position, point.destorySocket.rotation) as GameObject;
            if (effect != null)
            {
                // Parented to the socket so the effect follows the boss as it moves.
                effect.transform.parent = point.destorySocket;
                hurtEffects.Add(effect);
            }
        }
    }
}
