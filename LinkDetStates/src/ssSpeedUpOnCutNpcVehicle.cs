/*
 * Drives an NPC vehicle that, when cut, bursts ahead of the player and then throws pickups back
 * toward them. OnCut starts a timed burst: it saves MaxSpeed, disables cutting and widens collider
 * 1. CalcVelocity runs the burst and, when its timer expires, restores MaxSpeed and starts the
 * Throw coroutine for one item or for the thrower's whole list. Throw aims each item at a nearby
 * lane and back toward the player, and tracks thrown ice creams through callbacks. It then
 * re-enables cutting, narrows the collider again and may schedule CheckBonus, while Reset folds
 * the ice cream count into the theme track statistics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ssSpeedUpOnCutNpcVehicle : ssStreeringNpcVehicle
{
    public enum ThrowType
    {
        ETT_ThrowOne,
        ETT_ThrowAll
    }

    private const float DashColliderRatio = 3f;

    public ssSpeedUpOnCutNpcVehicle.ThrowType throwType;

    /// <summary>
    /// Seconds left in the current burst; while it is above zero, CalcVelocity runs in burst mode.
    /// </summary>
    protected FloatCrypto speedUpTimer = new FloatCrypto(0);

    public float speedUpVelocityZ = 30f;

    public float speedUpTime = 1f;

    public GameObject onCutEff;

    /// <summary>
    /// MaxSpeed saved at the start of a burst and restored when the burst ends, because the burst
    /// overwrites MaxSpeed every frame.
    /// </summary>
    protected FloatCrypto cachedMaxSpeed = new FloatCrypto(0);

    protected BoolCrypto isThrowing = new BoolCrypto(false);

    public ssObjThrowerBehaviour thrower;

    public float throwInterval = 0.5f;

    /// <summary>
    /// Bursts used in this spawn, compared in OnCut with the config's surpassTime.
    /// </summary>
    protected IntCrypto speedUpTimes = new IntCrypto(0);

    public SoundEffectType onCutSound = SoundEffectType.NONE;

    /// <summary>
    /// Ice creams thrown in this spawn; Reset adds them to the track statistics and then zeroes the
    /// count.
    /// </summary>
    protected IntCrypto iceCreamNum = new IntCrypto(0);

    protected BoolCrypto hasBeenCut = new BoolCrypto(false);

    /// <summary>
    /// Stays true only while every ice cream from the current throw is unbroken; CheckBonus pays
    /// the coin group only if it is still set.
    /// </summary>
    protected BoolCrypto collectAllIceCream = new BoolCrypto(false);

    protected override void Start()
    {
        base.Start();
        this.mCutTester.EnableSurpass = false;
        this.EnableAutoRecycle = true;
        this.EnableUpdateCompass = false;
    }

    protected override void CalcVelocity()
    {
        // During a burst the NPC runs at the player's forward speed plus speedUpVelocityZ, and
        // MaxSpeed follows so the speed limit does not hold it back; for example, a player at 50
        // with the default 30 gives 80.
        if (this.speedUpTimer.Value > 0f)
        {
            float playerSpeedZ = (ssPlayerVehicle.Instance != null) ? ssPlayerVehicle.Instance.Velocity.z : 0f;
            this.Velocity.z = playerSpeedZ + this.speedUpVelocityZ;
            this.MaxSpeed = this.Velocity.z;
            this.speedUpTimer.Value -= Time.deltaTime;
            if (this.speedUpTimer.Value <= 0f)
            {
                this.speedUpTimer.Value = 0f;
                this.MaxSpeed = this.cachedMaxSpeed.Value;
                // The throw starts only once, on the frame the burst timer crosses zero.
                if (this.throwType == ssSpeedUpOnCutNpcVehicle.ThrowType.ETT_ThrowOne)
                {
                    this.ThrowOne();
                }
                else if (this.throwType == ssSpeedUpOnCutNpcVehicle.ThrowType.ETT_ThrowAll)
                {
                    this.ThrowAll();
                }
            }
        }
        else
        {
            base.CalcVelocity();
        }
        // Applied in both modes, so forward speed never drops below speedUpVelocityZ; with the
        // default 30, a base result of 12 becomes 30.
        this.Velocity.z = Mathf.Max(this.speedUpVelocityZ, this.Velocity.z);
    }

    public override void OnCut()
    {
        // A new burst needs no throw in progress, no burst running, and fewer bursts used than the
        // config's surpassTime; with a surpassTime of 2, the third cut is ignored.
        if (!this.isThrowing.Value && this.speedUpTimer.Value <= 0f && (float)this.speedUpTimes.Value < base.GetConfig<ssSpeedUpOnCutNpcConfig>().surpassTime)
        {
            this.speedUpTimes.Value++;
            this.speedUpTimer.Value = this.speedUpTime;
            this.cachedMaxSpeed.Value = this.MaxSpeed;
            // Cutting stays off until the Throw coroutine finishes and turns it back on.
            this.mCutTester.EnableCut = false;
            this.PlayOnCutSound();
            if (this.onCutEff != null)
            {
                this.onCutEff.SetActiveRecursively(true);
            }
            // Collider 1 is the one the steering base class sweeps forward. Widening its x extent
            // threefold lets the burst hit vehicles further to either side, and Throw shrinks it
            // again afterwards.
            CollisionBehaviour.ColliderDesc colliderById = base.GetColliderById(1);
            if (colliderById != null)
            {
                colliderById.Extent.x *= 3;
            }
            // The combo counter grows only on the first accepted cut of each spawn.
            if (!this.hasBeenCut.Value && ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
            {
                ssTrackManager.Instance.themeTrackManager.IceCreamCarComboNum.Value++;
                this.hasBeenCut.Value = true;
            }
        }
    }

    public override void Reset(GameObject Prefab)
    {
        this.speedUpTimer.Value = 0f;
        this.cachedMaxSpeed.Value = 0f;
        this.isThrowing.Value = false;
        this.speedUpTimes.Value = 0;
        if (this.thrower != null)
        {
            this.thrower.Reset();
        }
        if (this.onCutEff != null)
        {
            this.onCutEff.SetActiveRecursively(false);
        }
        this.collectAllIceCream.Value = false;
        // Drops any bonus check still pending from the previous spawn.
        base.CancelInvoke("CheckBonus");
        // Before the count is zeroed, the theme track keeps the largest count per vehicle and a
        // running total; for example, 3 thrown against a stored maximum of 2 raises the maximum to
        // 3 and adds 3 to the total.
        if (this.iceCreamNum.Value > 0 && ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
        {
            ssTrackManager.Instance.themeTrackManager.IceCreamCarThrowMaxNum.Value = Mathf.Max(this.iceCreamNum.Value, ssTrackManager.Instance.themeTrackManager.IceCreamCarThrowMaxNum.Value);
            ssTrackManager.Instance.themeTrackManager.IceCreamCarThrowTotalNum.Value += this.iceCreamNum.Value;
        }
        this.iceCreamNum.Value = 0;
        this.hasBeenCut.Value = false;
        base.Reset(Prefab);
    }

    protected override void InitByConfigImpl(byte[] _data, int _offset)
    {
        base.RealInit<ssSpeedUpOnCutNpcConfig>(_data, ref _offset);
        if (this.onCutEff != null)
        {
            this.onCutEff.SetActiveRecursively(false);
        }
        if (this.thrower != null)
        {
            this.thrower.throwType = base.GetConfig<ssSpeedUpOnCutNpcConfig>().throwType;
        }
        if (ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
        {
            // Each configured spawn is counted in IceCreamCarGenNum.
            ssTrackManager.Instance.themeTrackManager.IceCreamCarGenNum.Value++;
        }
    }

    protected override int surpassTime
    {
        get
        {
            // Reports the config's surpassTime plus one to the base class, so 2 becomes 3; OnCut
            // compares against the unadjusted config value.
            return base.GetConfig<ssSpeedUpOnCutNpcConfig>().surpassTime + 1;
        }
    }

    protected void ThrowOne()
    {
        if (this.thrower != null)
        {
            base.StartCoroutine(this.Throw(1u));
        }
    }

    protected void ThrowAll()
    {
        if (this.thrower != null)
        {
            // Passes the thrower's list length, so one throw is tried per list entry.
            base.StartCoroutine(this.Throw(this.thrower.ThrowListLength));
        }
    }

    protected IEnumerator Throw(uint _throwNum)
    {
        this.isThrowing.Value = true;
        int targetTargetIndex = -1;
        this.collectAllIceCream.Value = false;
        float checkBonusDelay = 0f;
        bool hasThrowIceCream = false;
        // The post-decrement runs the body exactly _throwNum times; for 3, the count left is 2, 1
        // and then 0, and the wait below is skipped after the last throw.
        while (_throwNum-- > 0u)
        {
            float throwSpeedZ = 0f;
            float throwSpeedX = 0f;
            if (this.thrower.throwPath != null)
            {
                // The curve length divides both throw speeds and later serves as the delay for the
                // bonus check.
                float throwCurveLength = ssUtil.GetCurveLength(this.thrower.throwPath);
                if (throwCurveLength > 0f)
                {
                    checkBonusDelay = throwCurveLength;
                    // The lateral speed covers the lane offset over the curve length; a target one
                    // lane to the right (5 units) with a length of 2 gives 2.5.
                    throwSpeedX = this.GetDistanceToTargetTrack(ref targetTargetIndex) / throwCurveLength;
                    float distanceToPlayer = (!ssPlayerVehicle.Instance) ? 0f : (ssPlayerVehicle.Instance.CachedTM.localPosition.z - this.CachedTM.localPosition.z);
                    // Items are thrown only when the player is at least 10 units behind, and the
                    // backward distance is capped at 40. A player 25 behind with a length of 2
                    // gives a z speed of -12.5, and one 60 behind gives -20. Otherwise nothing is
                    // thrown in this pass, but the interval wait still applies.
                    if ((double)distanceToPlayer <= -10.0)
                    {
                        distanceToPlayer = Mathf.Max(distanceToPlayer, -40f);
                        throwSpeedZ = distanceToPlayer / throwCurveLength;
                        Vector3 throwPos = this.CachedTM.position;
                        dfPickupItem item = this.thrower.Throw(throwPos, new Vector3(throwSpeedX, 0f, throwSpeedZ), this.GetConfig<ssSpeedUpOnCutNpcConfig>().throwFirstProbability);
                        if (item)
                        {
                            dfIcecream iceCreamItem = item as dfIcecream;
                            // Only ice cream items are counted and wired to the callbacks; other
                            // pickups are thrown without tracking.
                            if (iceCreamItem && iceCreamItem.gameGuardType == dfIcecream.GameGuardType.EGGT_IceCream)
                            {
                                this.iceCreamNum.Value++;
                                iceCreamItem.onBroken = new dfIcecream.IceCreamCallBack(this.OnIceCreamBroken);
                                iceCreamItem.onPickUpByPlayer = new dfIcecream.IceCreamCallBack(this.OnIceCreamPickedUp);
                                // The first ice cream of this throw arms the all-collected flag
                                // and registers one coin group with the theme track.
                                if (!hasThrowIceCream)
                                {
                                    this.collectAllIceCream.Value = true;
                                    hasThrowIceCream = true;
                                    if (ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
                                    {
                                        ssTrackManager.Instance.themeTrackManager.AddThemeTrackCoinGroupGenNum();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (_throwNum > 0u)
            {
                yield return new WaitForSeconds(this.throwInterval);
            }
        }
        this.isThrowing.Value = false;
        this.mCutTester.EnableCut = true;
        if (this.onCutEff != null)
        {
            this.onCutEff.SetActiveRecursively(false);
        }
        // The bonus check runs after the curve length plus knockWallReboundSpeedRadio seconds, and
        // is scheduled only if ice creams were thrown and none has broken yet.
        if (this.collectAllIceCream.Value && checkBonusDelay > 0f)
        {
            base.Invoke("CheckBonus", checkBonusDelay + knockWallReboundSpeedRadio);
        }
        CollisionBehaviour.ColliderDesc desc = base.GetColliderById(1);
        if (desc != null)
        {
            desc.Extent.x /= 3f;
        }
        yield break;
    }

    private void OnIceCreamBroken()
    {
        // One broken ice cream loses the bonus for the whole throw.
        this.collectAllIceCream.Value = false;
    }

    private void OnIceCreamPickedUp()
    {
        if (ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
        {
            ssTrackManager.Instance.themeTrackManager.PickedIceCreamNum.Value++;
        }
    }

    private void CheckBonus()
    {
        if (this.collectAllIceCream.Value && ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
        {
            ssTrackManager.Instance.themeTrackManager.PickUpThemeTrackCoinGroup(0);
        }
        // Cleared whether or not the bonus was paid, so one throw can pay its coin group at most
        // once.
        this.collectAllIceCream.Value = false;
    }

    /// <summary>
    /// Picks a random lane at most one away from the NPC's lane, within ±TrackWidth, and returns
    /// the lateral offset to it at 5 units per lane. When the previous pick is among these lanes,
    /// the choice narrows to that lane and its neighbours in the list, so consecutive throws move
    /// by at most one lane. For example, an NPC on lane 0 whose last pick was -1 chooses between -1
    /// and 0.
    /// </summary>
    protected float GetDistanceToTargetTrack(ref int _lastTrack)
    {
        int trackIndex = ssTrackManager.GetTrackIndex(this.CachedTM.position.x);
        List<int> nearbyTracks = new List<int>();
        if (trackIndex > -ssTrackManager.TrackWidth)
        {
            nearbyTracks.Add(trackIndex - 1);
        }
        nearbyTracks.Add(trackIndex);
        if (trackIndex < ssTrackManager.TrackWidth)
        {
            nearbyTracks.Add(trackIndex + 1);
        }
        List<int> candidates;
        int lastTrackPos = nearbyTracks.IndexOf(_lastTrack);
        if (lastTrackPos < 0)
        {
            candidates = nearbyTracks;
        }
        else
        {
            candidates = new List<int>();
            candidates.Add(_lastTrack);
            if (lastTrackPos - 1 >= 0)
            {
                candidates.Add(nearbyTracks[lastTrackPos - 1]);
            }
            if (lastTrackPos + 1 < nearbyTracks.Count)
            {
                candidates.Add(nearbyTracks[lastTrackPos + 1]);
            }
        }
        // Random.Range with int bounds excludes the upper bound, so it yields a valid index into
        // candidates.
        int targetLaneIndex = candidates[UnityEngine.Random.Range(0, candidates.Count)];
        _lastTrack = targetLaneIndex;
        return (float)((targetLaneIndex - trackIndex) * 5);
    }

    private void PlayOnCutSound()
    {
        if (this.onCutSound != SoundEffectType.NONE && ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(this.onCutSound, this.Position, false);
        }
    }

    protected override void ProcessCutTestHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        // Replaces the steering reaction: NPCs hit by the forward sweep are destroyed, except
        // trains, shark fighters and fire balloons. Because the base method is not called, sweep
        // hits never set distanceToBarrier, so this car does not brake for them.
        ssNPCVehicle npcVehicle = hitTarget as ssNPCVehicle;
        if (npcVehicle != null && !(npcVehicle is ssNpcTrain) && !(npcVehicle is ssSharkFighterNpc) && !(npcVehicle is ssFireBalloon))
        {
            npcVehicle.DestroyNPCCar(2f, false, false, DestroyType.EDT_NORMAL, false);
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // While a cut-in test is in progress, it is stopped once the NPC is more than 20 units
        // ahead of the player.
        if (this.mCutTester != null && ssPlayerVehicle.Instance != null && this.mCutTester.TestCutInStartTime > 0f && this.Position.z - ssPlayerVehicle.Instance.Position.z > 20f)
        {
            this.mCutTester.StopTestCutIn();
        }
    }
}
