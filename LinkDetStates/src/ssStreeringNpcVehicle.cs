/*
 * Steers an NPC vehicle that matches the player's speed and brakes for obstacles found by a
 * forward sweep. After each move, ProcessMove sweeps collider 1 ahead by fieldOfView, and a hit
 * routed through ProcessHit stores its distance in distanceToBarrier. The next CalcVelocity turns
 * that value into an acceleration and then zeroes it, so an obstacle must be found again each
 * frame to keep braking. CalcVelocityZ integrates the acceleration and damps any speed above
 * MaxSpeed.
 */
using System;
using UnityEngine;

public class ssStreeringNpcVehicle : ssNPCVehicle
{
    private ssStreeringNpcConfig streeringNpcObjConfig;

    /// <summary>
    /// Hit distance from the latest sweep: zero means no obstacle, a positive value brakes the car
    /// and a negative value stops it.
    /// </summary>
    protected float distanceToBarrier;

    /// <summary>
    /// Length of the forward sweep along z.
    /// </summary>
    public float fieldOfView = 10f;

    private ssStreeringNpcConfig StreeringNpcObjConfig
    {
        get
        {
            if (this.streeringNpcObjConfig == null)
            {
                // Fetched once and cached until ClearObjConfig clears it.
                this.streeringNpcObjConfig = base.GetConfig<ssStreeringNpcConfig>();
            }
            return this.streeringNpcObjConfig;
        }
    }

    public override void Reset(GameObject Prefab)
    {
        this.distanceToBarrier = 0f;
        base.Reset(Prefab);
    }

    protected override void CalcVelocity()
    {
        if (this.distanceToBarrier == 0f)
        {
            if (ssPlayerVehicle.Instance)
            {
                // With no obstacle, MaxSpeed is the player's forward speed minus
                // deltaSpeedWithPlayer, floored at zero, and the acceleration is plus or minus
                // defaultAcce.z according to the speed gap. For example, a player at 40 with a
                // delta of 5 and an own speed of 30 gives a MaxSpeed of 35 and full forward
                // acceleration.
                float ifAvailable = ssPlayerVehicle.Instance.Velocity.z - ((!(this.StreeringNpcObjConfig != null)) ? 0f : this.StreeringNpcObjConfig.deltaSpeedWithPlayer);
                this.MaxSpeed = Mathf.Max(0f, ifAvailable);
                float speedDiff = this.MaxSpeed - this.Velocity.z;
                int direction = (speedDiff != 0f) ? ((speedDiff > 0f) ? 1 : -1) : 0;
                this.Acceleration = (float)direction * this.defaultSpeedParam.defaultAcce.z;
            }
        }
        else if (this.distanceToBarrier > 0f)
        {
            // Constant deceleration that stops the car within the distance, from v squared equals
            // 2ad; a speed of 20 and a distance of 10 give -20.
            this.Acceleration = -0.5f * this.Velocity.z * this.Velocity.z / this.distanceToBarrier;
        }
        else if (this.distanceToBarrier < 0f)
        {
            this.Velocity.z = 0f;
            this.Acceleration = 0f;
        }
        // Cleared so that the next sweep must report the obstacle again.
        this.distanceToBarrier = 0f;
        base.CalcVelocity();
    }

    protected override bool CalcVelocityZ()
    {
        float totalAccel = this.Acceleration + this.AdditionAccel;
        this.Velocity.z += totalAccel * Time.deltaTime;
        // Speed never goes negative, so braking stops the car rather than reversing it.
        this.Velocity.z = Mathf.Max(0f, this.Velocity.z);
        if (this.Velocity.z > this.MaxSpeed)
        {
            // Excess speed is bled off at Damping per second rather than cut at once; 40 against a
            // limit of 35 with a Damping of 10 falls by 10 times deltaTime per frame.
            this.Velocity.z = Mathf.MoveTowards(this.Velocity.z, this.MaxSpeed, this.Damping * Time.deltaTime);
        }
        return true;
    }

    protected virtual CollisionBehaviour.EColliderGroup CutTesterGroup
    {
        get
        {
            return (CollisionBehaviour.EColliderGroup)92;
        }
    }

    protected override void ProcessMove(Vector3 _moveDelta)
    {
        base.ProcessMove(_moveDelta);
        Vector3 motion = new Vector3(0f, 0f, this.fieldOfView);
        // Sweeps collider 1 forward by fieldOfView against CutTesterGroup, which subclasses can
        // override.
        base.SweepCollider(1, ref motion, this.CutTesterGroup, true);
    }

    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        // The base result is ignored, and this method returns true in every case.
        base.ProcessHit(Index, hitTarget, ref distance, face, ref hitObj);
        // Index 1 is the swept collider, so only sweep hits reach ProcessCutTestHit.
        if (Index == 1)
        {
            this.ProcessCutTestHit(Index, hitTarget, ref distance, face, ref hitObj);
        }
        return true;
    }

    protected virtual void ProcessCutTestHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        ssPlayerVehicle playerVehicle = hitTarget as ssPlayerVehicle;
        // A player in ghost mode is not treated as an obstacle. Any other hit overwrites
        // distanceToBarrier, so when one sweep reports several hits, the last one processed wins.
        if (!playerVehicle || !playerVehicle.GhostMode)
        {
            this.distanceToBarrier = hitObj.Distance;
        }
    }

    protected override void ClearObjConfig()
    {
        base.ClearObjConfig();
        this.streeringNpcObjConfig = null;
    }

    protected override void InitByConfigImpl(byte[] _data, int _offset)
    {
        base.RealInit<ssStreeringNpcConfig>(_data, ref _offset);
    }
}
