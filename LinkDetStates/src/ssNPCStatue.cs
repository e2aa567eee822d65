/*
 * An NPC obstacle that rises out of the track along an animation curve and breaks apart when the
 * player hits it. Each frame OnUpdate plays the one-time rise effect, then samples the curve into
 * riseMoveDelta, which CalcMoveDelta returns in place of the base movement whenever it is nonzero.
 * Init and Reset both go through InitParams, so a recycled instance starts with its timer, flags
 * and velocity cleared. CollideByVehicle calls DestroyNPCCar, which shows the destroy effect and
 * plays the destroy sound before handing off to the base class. Collision damage is skipped once
 * the statue has been cut.
 */
using UnityEngine;

public class ssNPCStatue : ssNPCVehicle
{
    public AnimationCurve risePath;
    public bool isCirculate = false;
    public bool destroyEffWithPlayer = false;
    public GameObject destroyEffTemplate = null;
    public GameObject StartRiseEffTemplate = null;

    public Vector3 initOffset = Vector3.zero;
    public bool IsRising { get { return isRising.Value; } }
    private Vector3 riseMoveDelta = Vector3.zero;
    /// <summary>
    /// Time along risePath; -1 marks a finished rise that does not circulate, and it fails the
    /// &gt;= 0 check in RiseDelta so the curve is not sampled again.
    /// </summary>
    private float verticalMoveTimer = 0.0f;
    private float pathLength = 0.0f;
    private GameObject destroyEff;
    private GameObject startRiseEff;
    private bool playedStartRiseEff = false;
    private bool destroyedByPlayer = false;
    private ParticleSystem[] psList;
    private BoolCrypto hasBeenCut = new BoolCrypto(false);
    private BoolCrypto isRising = new BoolCrypto(false);

    public SoundEffectType DestroySound = SoundEffectType.NONE;
    public SoundEffectType RiseSound = SoundEffectType.NONE;

    protected override void Start()
    {
        base.Start();
        if (risePath != null)
        {
            // pathLength is the limit verticalMoveTimer is compared against; if there is no curve,
            // it stays 0 and RiseDelta never samples.
            pathLength = ssUtil.GetCurveLength(risePath);
            verticalMoveTimer = 0.0f;
        }
        ForceNoUnityCollision.Value = true;
        EnableAutoRecycle = true;
        EnableUpdateCompass = false;
    }

    public override void Reset(GameObject Prefab)
    {
        // Re-enables the mesh and collider that DestroyNPCCar hides when destroyEffWithPlayer is
        // set, and hides any effects left active from the previous use.
        InitParams();
        MeshObject.SetActiveRecursively(true);
        if (this.GetCollider()) this.GetCollider().enabled = true;
        if (destroyEff) destroyEff.SetActiveRecursively(false);
        if (startRiseEff) startRiseEff.SetActiveRecursively(false);
        base.Reset(Prefab);
    }

    public override void Init()
    {
        base.Init();
        InitParams();
    }

    private void InitParams()
    {
        verticalMoveTimer = 0;
        riseMoveDelta = Vector3.zero;
        this.Velocity.Reset();
        playedStartRiseEff = false;
        destroyedByPlayer = false;
        this.ControlMode = ssVehicle.EPlayerVehicleControlMode.PVCM_NoMove;
        hasBeenCut.Value = false;
        isRising.Value = false;
    }

    public override void InitBeforeStart(GameObject Tile, bool HasRoot, Vector3 pos, int channel)
    {
        base.InitBeforeStart(Tile, HasRoot, pos, channel);
        IsJumping = false;
        // The offset is added after the base placement, and the colliders are then synced to the
        // moved transform.
        CachedTM.localPosition += initOffset;
        this.SyncAllColliders();
    }

    protected override void InitByConfigImpl(byte[] _data, int _offset)
    {
        this.RealInit<ssNpcStatueConfig>(_data, ref _offset);

        if (ssTrackManager.Instance && ssTrackManager.Instance.themeTrackManager!=null)
        {
            // Counts each statue that is configured while a theme track manager exists.
            ++ssTrackManager.Instance.themeTrackManager.StatueGenNum.Value;
        }
    }

    protected override Vector3 CalcMoveDelta(ref bool bMoved)
    {
        if (riseMoveDelta != Vector3.zero) return riseMoveDelta;//这一帧有Delta偏移，只能外部执行，不能内部执行
        return base.CalcMoveDelta(ref bMoved);
    }

    /// <summary>
    /// Writes the curve value into moveDelta.y as an absolute height, not a step. It returns true
    /// in every case. Example: with pathLength 1.5, once the timer passes 1.5, rising ends; with
    /// _circulate the timer restarts at 0, otherwise it becomes -1.
    /// </summary>
    bool RiseDelta(ref Vector3 moveDelta, bool _circulate = false)
    {
        if (risePath != null && pathLength > 0 && verticalMoveTimer >= 0.0f)
        {
            if (isRising.Value == false) isRising.Value = true;
            float value = risePath.Evaluate(verticalMoveTimer);
            moveDelta.y = value;

            verticalMoveTimer += Time.deltaTime;
            if (verticalMoveTimer > pathLength)
            {
                isRising.Value = false;                
                if (_circulate) verticalMoveTimer = 0.0f;
                else verticalMoveTimer = -1.0f;
            }
        }

        return true;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        PlayStartRiseEff();//开始上升特效
        UpdateRiseMoveDelta();

        // When the player destroys the statue and destroyEffWithPlayer is set, the statue follows
        // the player's position, and so does the destroy effect parented to it in DestroyNPCCar.
        if (this.bNormalDestroied && destroyedByPlayer && destroyEffWithPlayer && ssPlayerVehicle.Instance)
        {
            CachedTM.position = ssPlayerVehicle.Instance.CachedTM.position;
        }
    }

    void UpdateRiseMoveDelta()
    {
        riseMoveDelta = Vector3.zero;
        if (!this.bNormalDestroied)
        {
            Vector3 delta = Vector3.zero;
            bool bIsRising = RiseDelta(ref delta, this.isCirculate);
            if (bIsRising)
            {
                // Turns the absolute curve height into this frame's offset: if the curve gives 2.0
                // and localPosition.y is 1.5, the delta is 0.5.
                riseMoveDelta.y = delta.y - this.selfTransform.transform.localPosition.y;
            }
        }
    }

    void PlayStartRiseEff()
    {
        if (StartRiseEffTemplate && !playedStartRiseEff)
        {
            // The effect object is created once and reused across recycles, placed at ground
            // height under the statue's x and z.
            if (!startRiseEff) startRiseEff = Instantiate(StartRiseEffTemplate) as GameObject;
            startRiseEff.transform.localPosition = new Vector3(CachedTM.localPosition.x, 0.0f, CachedTM.localPosition.z);
            startRiseEff.SetActiveRecursively(true);
            PlayRiseSoundEff();

            playedStartRiseEff = true;
        }
    }

    public override void OnCut()
    {
        base.OnCut();
        // Once set, this suppresses the collision damage in CollideByVehicle until InitParams
        // clears it.
        hasBeenCut.Value = true;
    }

    protected override CollisionBehaviour.EColliderGroup MoveOverlapGroupMask
    {
        // Returns None, so no collider group is used as the overlap mask while the statue moves.
        get { return CollisionBehaviour.EColliderGroup.None; }
    }

    public void CollideByVehicle(ssVehicle _vehicle)
    {
        if (!this.bNormalDestroied)
        {
            ssPlayerVehicle player = _vehicle as ssPlayerVehicle;
            // Ghost-mode players pass through without destroying it.
            if (player && !player.GhostMode)
            {
                destroyedByPlayer = true;
                DestroyNPCCar(2f);
                if (!hasBeenCut.Value) player.ThemeTrackApplyDamage(GetConfig<ssNpcStatueConfig>().collisionDamage, 0f, this.CachedGO, this.CachedGO, DamageType.THEME_TRACK_STATUE);
            }
        }
    }

    public override void DestroyNPCCar(float delay = 2f, bool NeedFire = false, bool NeedOther = false, DestroyType type = DestroyType.EDT_NORMAL , bool bForceEffect = false)
    {
        Vector3 pos = CachedTM.localPosition;
        // Clamps a statue still below ground up to height 0 before the effect is shown.
        pos.y = Mathf.Max(0.0f, pos.y);
        CachedTM.localPosition = pos;

        if (mCutTester) mCutTester.StopTestCutIn();

        if (destroyEffWithPlayer)
        {
            MeshObject.SetActiveRecursively(false);
            if (this.GetCollider()) this.GetCollider().enabled = false;
        }

        if (destroyEffTemplate)
        {
            if (!destroyEff)
            {
                destroyEff = Instantiate(destroyEffTemplate) as GameObject;
                destroyEff.transform.parent = CachedTM;
                destroyEff.transform.localPosition = Vector3.zero;
                // The particle list is cached with the effect and replayed on every destruction.
                psList = this.destroyEff.GetComponentsInChildren<ParticleSystem>();
            }
            destroyEff.SetActiveRecursively(true);
            if (psList != null)
            {
                for (int i = 0; i < psList.Length; ++i)
                {
                    psList[i].Play(true);
                }
            }
        }
        else
        {
            // A missing template only logs a warning; the sound and the base destruction still
            // run.
            ssLogger.LogWarning("DestroyNPCCar destroyEffTemplate error!");
        }

        PlayDestroySoundEff();
        base.DestroyNPCCar(delay, NeedFire, NeedOther, type,bForceEffect);        
    }

    protected override void InitSound()
    {
        // The explosion sound list is static; it is cleared and dropped here. Passing sounds are
        // loaded only when the static list does not exist yet, and only clips whose names contain
        // "passingSound" are kept.
        if (ssVehicle.ExplosingSounds != null)
        {
            ssVehicle.ExplosingSounds.Clear();
        }
        ssVehicle.ExplosingSounds = null;

        if (ssVehicle.PassingSounds != null)
        {
            return; // many vehicle share this
        }

        ssVehicle.PassingSounds = new System.Collections.Generic.List<AudioClip>();
        foreach (string aname in ssNPCVehicle.npcCfg.AndioNames)
        {
            if (!string.IsNullOrEmpty(aname))
            {
                AudioClip ac = Resources.Load(VehicleSoundPath + aname) as AudioClip;
                if (ac != null && ssVehicle.PassingSounds != null)
                {
                    if (aname.Contains("passingSound"))
                    {
                        ssVehicle.PassingSounds.Add(ac);
                    }
                }
            }
        }
    }

    void PlayDestroySoundEff()
    {
        // Nothing plays when the type is NONE or when no audio manager exists.
        if (DestroySound != SoundEffectType.NONE && ssAudioManager.Instance != null)
            ssAudioManager.Instance.playEffect(DestroySound, Position, false);
    }

    void PlayRiseSoundEff()
    {
        if (RiseSound != SoundEffectType.NONE && ssAudioManager.Instance != null)
            ssAudioManager.Instance.playEffect(RiseSound, Position, false);
    }
}
