/*
 * Runs a one-shot shark fighter NPC that keeps pace with the player, plays a trail animation once
 * and then recycles itself. Init and Reset both clear the countdown and the hurt flag through
 * InitParams. The first OnUpdate afterwards shows the mesh, starts the animation, keeps its
 * returned value as a countdown and arms the animation collider. While the countdown runs,
 * OnCollideVehicle hurts NPC vehicles and damages the player at most once per spawn. When the
 * countdown reaches zero the collider is disabled and the object is recycled.
 */
using System;
using UnityEngine;

public class ssSharkFighterNpc : ssNPCVehicle
{
    /// <summary>
    /// Seconds left of the trail animation; a value of zero or less is what OnUpdate reads as "not
    /// started yet".
    /// </summary>
    private FloatCrypto animTimer = new FloatCrypto(0);

    public ssAnimationCollider animationCollider;

    /// <summary>
    /// Limits player damage to one hit per spawn; only InitParams clears it.
    /// </summary>
    private BoolCrypto hasHurtPlayer = new BoolCrypto(false);

    public GameObject airPressureEff;

    public SoundEffectType bornSound = SoundEffectType.NONE;

    /// <summary>
    /// These flags are set before base.Awake runs: no auto recycle, no compass updates, no Unity
    /// collision, and the NPC is marked invincible.
    /// </summary>
    protected override void Awake()
    {
        this.EnableAutoRecycle = false;
        this.EnableUpdateCompass = false;
        this.ForceNoUnityCollision.Value = true;
        this.IsInvincibleNpc.Value = true;
        base.Awake();
    }

    public override void Init()
    {
        base.Init();
        this.InitParams();
        // Hides the mesh after 0.1 seconds unless the first OnUpdate cancels this call first and
        // shows the mesh itself.
        base.Invoke("HideMeshObj", 0.1f);
    }

    private void HideMeshObj()
    {
        this.MeshObject.SetActiveRecursively(false);
    }

    public override void Reset(GameObject Prefab)
    {
        // Per-spawn state is cleared before the base reset, so a pooled instance starts a fresh
        // animation on its next update.
        this.InitParams();
        base.Reset(Prefab);
    }

    private void InitParams()
    {
        this.animTimer.Value = 0f;
        this.hasHurtPlayer.Value = false;
        if (this.airPressureEff != null)
        {
            this.airPressureEff.SetActiveRecursively(false);
        }
    }

    protected override void InitByConfigImpl(byte[] _data, int _offset)
    {
        // Each configured spawn is counted in the theme track's PlaneGenNum tally.
        base.RealInit<ssSharkFighterConfig>(_data, ref _offset);
        if (ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
        {
            ssTrackManager.Instance.themeTrackManager.PlaneGenNum.Value++;
        }
    }

    protected override bool CalcVelocityZ()
    {
        // Copies the player's forward velocity so the shark moves level with the player; with no
        // player it returns false and leaves Velocity.z unchanged.
        if (ssPlayerVehicle.Instance != null)
        {
            this.Velocity.z = ssPlayerVehicle.Instance.GetVelocity().z;
            return true;
        }
        return false;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // A countdown at or below zero starts the trail: the pending hide is cancelled, the mesh
        // is shown and the air pressure effect is turned off.
        if (this.animTimer.Value <= 0f)
        {
            base.CancelInvoke("HideMeshObj");
            this.MeshObject.SetActiveRecursively(true);
            if (this.airPressureEff != null)
            {
                this.airPressureEff.SetActiveRecursively(false);
            }
            // The value returned by PlayAnimation becomes the countdown; if it were zero or
            // negative, this branch would run again on the next update.
            this.animTimer.Value = base.PlayAnimation("SharkFighter_Trail", 1f, 1f);
            // Collisions are reported only while the animation collider is enabled, so it is armed
            // here together with its callback and disabled again when the countdown ends.
            if (this.animationCollider != null)
            {
                this.animationCollider.colliderGroup = (CollisionBehaviour.EColliderGroup)68;
                this.animationCollider.onCollide = new ssAnimationCollider.OnCollide(this.OnCollideVehicle);
                this.animationCollider.enabled = true;
            }
            if (this.bornSound != SoundEffectType.NONE && ssAudioManager.Instance != null)
            {
                ssAudioManager.Instance.playEffect(this.bornSound, this.Position, false);
            }
        }
        else
        {
            // Counts down by frame time; for example, a returned value of 2 at 60 frames per
            // second ends after about 120 updates.
            this.animTimer.Value -= Time.deltaTime;
            if (this.animTimer.Value <= 0f)
            {
                // Clamped to zero before recycling, so the state matches what InitParams would
                // set.
                this.animTimer.Value = 0f;
                base.StopAnimation("SharkFighter_Trail");
                if (this.animationCollider != null)
                {
                    this.animationCollider.enabled = false;
                }
                base.Recycle(-1f);
            }
        }
    }

    /// <summary>
    /// Called by the animation collider for each hit. An NPC vehicle receives damage equal to its
    /// own current HP, with the normal destroy type.
    /// </summary>
    private void OnCollideVehicle(CollisionBehaviour _hitTarget, Vector3 _distance)
    {
        ssVehicle vehicle = _hitTarget as ssVehicle;
        if (vehicle != null)
        {
            if (vehicle.IsNPC())
            {
                ssNPCVehicle npcVehicle = vehicle as ssNPCVehicle;
                if (npcVehicle != null)
                {
                    npcVehicle.Beharmed(npcVehicle.HP, DestroyType.EDT_NORMAL);
                }
            }
            else if (!this.hasHurtPlayer.Value)
            {
                // Damage comes from the config's collisionDamage, with this object as both source
                // arguments. The flag below is set even when the cast fails, so later non-NPC hits
                // are ignored as well.
                ssPlayerVehicle playerVehicle = vehicle as ssPlayerVehicle;
                if (playerVehicle != null)
                {
                    playerVehicle.ThemeTrackApplyDamage((float)base.GetConfig<ssSharkFighterConfig>().collisionDamage, 0f, base.CachedGO, base.CachedGO, DamageType.THEME_TRACK_SHARKFIGHTER);
                }
                this.hasHurtPlayer.Value = true;
            }
        }
    }

    private void PlayAirPressureEff()
    {
        if (this.airPressureEff != null)
        {
            bool isOverSea = false;
            Vector3 position = this.CachedTM.position;
            Vector3 one = Vector3.one;
            int hitCount = CollisionEngine.OverlapTest(ref position, ref one, CollisionBehaviour.EColliderGroup.FunctionTile);
            if (hitCount > 0)
            {
                CollisionEngine.FHitObject[] queryResult = CollisionEngine.QueryResult;
                for (int i = 0; i < hitCount; i++)
                {
                    CollisionEngine.FHitObject hitObject = queryResult[i];
                    CollisionBehaviour colliderOwner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(hitObject.Index);
                    if (!(colliderOwner == null) && !(colliderOwner == this) && colliderOwner.CachedGO.active)
                    {
                        ssThemeTrackTilePhysicalMaterial tileMaterial = colliderOwner as ssThemeTrackTilePhysicalMaterial;
                        if (tileMaterial != null && tileMaterial.horizontalMoveParam != null)
                        {
                            isOverSea = (tileMaterial.horizontalMoveParam.horizontalMoveType == PhysicalObject.HorizontalMoveType.EHMT_Sea);
                            break;
                        }
                    }
                }
            }
            if (isOverSea)
            {
                this.airPressureEff.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Empty and with no base call, so the base class's trigger tester setup never runs for this
    /// NPC.
    /// </summary>
    protected override void CreateTriggerTester()
    {
    }

    private void CheckCombo()
    {
        if (!this.hasHurtPlayer.Value && ssBufferMgr.Instance != null && ssPlayerVehicle.Instance != null && Mathf.Abs(ssPlayerVehicle.Instance.Position.x - this.Position.x) <= 6f)
        {
            ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_MINIBOOST, ssPlayerVehicle.Instance, ssPlayerVehicle.Instance.Position, true, false, -1f, false, 3f, EBufferTriggerType.Normal);
        }
    }
}
