/*
 * Runs one vehicle weapon launcher. Init seats it on a socket and hides it, and SetLauncherLevel
 * supplies the level data that Update needs before it does anything. Show and Hide play part
 * animations, and ShowComplete gates firing until the show animation ends. SetLaunchCommand
 * latches a shoot command that Update turns into Shoot each frame. Shoot applies gathering,
 * fire-rate timing and ammo use, then GenerateBullet places pooled bullets with spread and
 * offsets, while UpdateReloading counts down and refills ammo. Awake copies the ammo, timing and
 * bullet-count inspector values into crypto wrappers that the underscore properties read and
 * write.
 */
using UnityEngine;
using System.Collections.Generic;

public class LauncherBase : MonoBehaviour
{
   
    /// <summary>
    /// Sizes generatedBullet. GenerateBullet indexes it by bullet number, so the per-shot bullet
    /// count must stay at or below this.
    /// </summary>
    private const int MAX_BULLET_NUM_PER_SHOOT = 10;



    public BulletBase Bullet;
    /// <summary>
    /// UpdateReloading reads this plain field every frame and, when it is true, resets ammo to the
    /// maximum before the empty check, so a positive maximum never triggers a reload.
    /// </summary>
    public bool InfinityAmmo = true;
    public float AmmoMax = 10;
    /// <summary>
    /// This and the other underscore properties go through the wrapper built in Awake from the
    /// matching inspector field, so they must not be used before Awake has run.
    /// </summary>
    [HideInInspector]
    public bool _InfinityAmmo
    {
        get { return _cryptoInfinityAmmo.Value; }
        set { _cryptoInfinityAmmo.Value = value; }
    }
    private BoolCrypto _cryptoInfinityAmmo;

    [HideInInspector]
    public float _AmmoMax
    {
        get { return _cryptoAmmoMax.Value; }
        set { _cryptoAmmoMax.Value = value; }
    }
    private FloatCrypto _cryptoAmmoMax;
    public float ReloadTime = 1;

    [HideInInspector]
    public float _ReloadTime
    {
        get { return _cryptoReloadTime.Value; }
        set { _cryptoReloadTime.Value = value; }
    }
    private FloatCrypto _cryptoReloadTime;

    public SoundEffectType SoundGun = SoundEffectType.NONE;
    public bool SoundGunContinuous = false;
    public bool HostSoundOnly = false;

    public SoundEffectType SoundEquip = SoundEffectType.NONE;
    public SoundEffectType SoundReloading = SoundEffectType.NONE;
    public SoundEffectType SoundReloaded = SoundEffectType.NONE;
    public float BulletOffset = 1.0f;
    /// <summary>
    /// Half-width of the random jitter applied along the outlet's local x and y for each bullet.
    /// </summary>
    public float RandomOffset;
    public bool RamdomSpread = true;//true随机，false均匀
    /// <summary>
    /// Yaw in degrees: with random spread, each bullet gets a yaw in plus or minus this value; with
    /// even spread, it is the step between neighbouring bullets.
    /// </summary>
    public float Spread = 20;
    /// <summary>
    /// In this mode bullets stay alive across frames and follow the outlet, ammo drains by seconds
    /// held, and releasing the shoot command recycles them.
    /// </summary>
    public bool HoldBulet;//是否拿着子弹

    public int NumBullet = 1;
    [HideInInspector]
    public int _NumBullet
    {
        get { return _cryptoNumBullet.Value; }
        set { _cryptoNumBullet.Value = value; }
    }
    private IntCrypto _cryptoNumBullet;
    public float FireRate = 0.1f;
    ////setter getter
    [HideInInspector]
    public float _FireRate
    {
        get { return _cryptoFireRate.Value; }
        set { _cryptoFireRate.Value = value; }
    }
    private FloatCrypto _cryptoFireRate;
    public Transform LauncherShow = null;
    [HideInInspector]
    public LauncherState State = LauncherState.LAUNCHER_STATE_FREE;


    /// <summary>
    /// Copied onto the DamageBase of every bullet this launcher creates.
    /// </summary>
    public CollisionBehaviour.EColliderGroup MoveSweepGroupMask;


    /// <summary>
    /// When nonzero, it replaces the group of every collider on each new bullet.
    /// </summary>
    [HideInInspector]
    public CollisionBehaviour.EColliderGroup SourceGroupMask;

    /// <summary>
    /// Holds the source returned by the last gun sound. In continuous mode it is reused and
    /// restarted, and StopGunSound stops and drops it.
    /// </summary>
    private AudioSource GunSoundSource = null;

    /// <summary>
    /// Only seeds the ammo wrapper in Awake; later reads go through _Ammo.
    /// </summary>
    [HideInInspector]
    public float Ammo;
    [HideInInspector]
    public float _Ammo
    {
        get { return _cryptoAmmo.Value; }
        set { _cryptoAmmo.Value = value; }
    }
    private FloatCrypto _cryptoAmmo;
    /// <summary>
    /// True while a gather effect has been started, so Shoot starts only one per charge;
    /// ClearGather resets it.
    /// </summary>
    [HideInInspector]
    public bool Gathering = false;
    [HideInInspector]
    public Transform WeaponShowSocket = null;
    /// <summary>
    /// In UI mode Show and Hide skip animations, sound and visibility changes, and bullets are not
    /// blocked by ground.
    /// </summary>
    [HideInInspector]
    public bool UIMode = false;
    [HideInInspector]
    public GameObject Target = null;
    public GameObject Owner = null;
    [HideInInspector]
    public uint dwWeaponID;
    [HideInInspector]
    public SSRes.FlightModeWeaponLevel LevelData;

    /// <summary>
    /// Copied to the tracking component of each new bullet.
    /// </summary>
    [HideInInspector]
    public bool TrackForceLockPosSeted = false;
    [HideInInspector]
    public Vector3 TrackForceLockPos = new Vector3();

    [HideInInspector]
    public bool LauncherVisible = true;
    [HideInInspector]
    public uint PrimaryType;
    public SwitchMode switchMode;
    public bool ExternalSpecificTarget;
    [HideInInspector]
    public DamageType damageType;
    /// <summary>
    /// One slot per bullet of a volley. In hold mode, filled slots keep live bullets, so
    /// GenerateBullet moves them instead of allocating new ones.
    /// </summary>
    private BulletBase[] generatedBullet;
    /// <summary>
    /// Game time before which Shoot will not fire; zero lets the next shot go at once.
    /// </summary>
    [HideInInspector]
    public float nextFireTime;
    [HideInInspector]
    public float _nextFireTime
    {
        get { return _cryptoNextFireTime.Value; }
        set { _cryptoNextFireTime.Value = value; }
    }
    private FloatCrypto _cryptoNextFireTime;
    [HideInInspector]
    public float lastFireTime;
    [HideInInspector]
    public float _lastFireTime
    {
        get { return _cryptoLastFireTime.Value; }
        set { _cryptoLastFireTime.Value = value; }
    }
    private FloatCrypto _cryptoLastFireTime;
    [HideInInspector]
    public LauncherEmiter emiter;
    [HideInInspector]
    public LauncherSeeker seeker;
    [HideInInspector]
    public List<Transform> PartsList = new List<Transform>();
    [HideInInspector]
    public List<Transform> ExtraPartsList = new List<Transform>();
    /// <summary>
    /// Passed to each new bullet, set from outside by SetOwnerSpeed.
    /// </summary>
    private Vector3 OwnerSpeed = new Vector3(0, 0, 0);
    [HideInInspector]
    public bool Reloading = false;
    /// <summary>
    /// Runs from 1 down to 0 as the remaining fraction of the reload, and is 0 when not reloading.
    /// </summary>
    [HideInInspector]
    public float ReloadingProcess = 0;
    /// <summary>
    /// Seconds left in the reload. It keeps counting down every frame but is reset to the reload
    /// time when a reload starts.
    /// </summary>
    private float reloadTimeTemp = 0;
    [HideInInspector]
    public bool shootCommand = false;
    [HideInInspector]
    public bool ShowComplete = false;
    /// <summary>
    /// Records whether Show or Hide was called last (0 before either), so repeats are ignored and
    /// CheckAnimEnd knows which one to finish.
    /// </summary>
    private int LastShowCall = 0;
    private const int LLC_SHOW = 1;
    private const int LLC_HIDE = 2;

    /// <summary>
    /// Set when a Fire request finds no Fire clip on any part, so later Fire requests return at
    /// once without searching again.
    /// </summary>
    private bool NoFireAnim = false;

    [HideInInspector]
    public bool BulletHasTrack = false;

    /// <summary>
    /// Reports the cooldown only for the player's own vehicle: 0 in hold mode, otherwise the fire
    /// rate in milliseconds, so 0.1 s becomes 100.
    /// </summary>
    private void AddWeaponAttackStatistics()
    {
        if (Owner)
        {
            ssPlayerVehicle v = Owner.GetComponent<ssPlayerVehicle>();

            if (v && v.IsSelfVehicle)
            {
                if (HoldBulet)//direct cd time == Flame COnst Damage Time, then pushback CDTime
                {
                    GameDataStaticMgr.FillPlayerAttackCDTimeData(0);
                }
                else
                {
                    int nCDTimeMilSec = (int)(1000.0f * _FireRate);//sec to millisec
                    GameDataStaticMgr.FillPlayerAttackCDTimeData(nCDTimeMilSec);
                }
            }
        }
    }

    /// <summary>
    /// Null entries are skipped; nothing stops the same part from being added twice.
    /// </summary>
    public void AddExtraParts(Transform[] ExtraParts)
    {
        for (int i = 0; i < ExtraParts.Length; i++)
        {
            if (ExtraParts[i])
            {
                ExtraPartsList.Add(ExtraParts[i]);
            }
        }
    }

    /// <summary>
    /// Called from Update, so extra parts take the launcher's world rotation every frame.
    /// </summary>
    public void UpdateExtraParts()
    {
        foreach (Transform perPart in ExtraPartsList)
        {
            if (perPart)
            {
                perPart.rotation = transform.rotation;
            }
        }
    }

    /// <summary>
    /// Only empties the list; the parts keep their current parents and visibility.
    /// </summary>
    public void ClearExtraShow()
    {
        ExtraPartsList.Clear();
    }

    /// <summary>
    /// Grows the emitter's outlet array in place, so 2 outlets plus 3 extra gives 5, with the
    /// extras at indices 2 to 4.
    /// </summary>
    public void AddExtraBulletOuter(Transform[] ExtraBulletOuter)
    {
        if (emiter)
        {
            if (ExtraBulletOuter.Length > 0)
            {
                int nOldLen = emiter.BulletOuter.Length;
                int nExtraLen = ExtraBulletOuter.Length;

                System.Array.Resize<Transform>(ref emiter.BulletOuter, nOldLen + nExtraLen);

                System.Array.Copy(ExtraBulletOuter, 0, emiter.BulletOuter, nOldLen, nExtraLen);
            }
        }
    }

    /// <summary>
    /// Reparents the parts back under the launcher; the Unity parent setter keeps their world pose.
    /// </summary>
    public void DetachParts()
    {
        foreach (Transform perPart in PartsList)
        {
            if (perPart == null)
                continue;

            perPart.parent = transform;
        }
    }

    /// <summary>
    /// Each part is snapped to the child of the show socket that has the same name and then
    /// parented to it. A part with no matching child stays where it is.
    /// </summary>
    public void AttachParts()
    {
        if (WeaponShowSocket)
        {
            foreach (Transform perPart in PartsList)
            {
                if (perPart)
                {
                    Transform SocketTrans = WeaponShowSocket.FindChild(perPart.name);
                    if (SocketTrans)
                    {
                        perPart.position = SocketTrans.transform.position;
                        perPart.rotation = SocketTrans.transform.rotation;
                        perPart.parent = SocketTrans;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recycles held bullets, and in hold mode clears the next fire time so the next shot is
    /// immediate. Setting Gathering stops the first Shoot from starting a gather until ClearGather
    /// resets it. Non-null data also enables Update and overrides the fire rate and bullet count.
    /// </summary>
    public void SetLauncherLevel(SSRes.FlightModeWeaponLevel levelData)
    {
        LevelData = levelData;
        ClearHoldingBullet();
        if (HoldBulet == true)
        {
            _nextFireTime = 0;
        }

        Gathering = true;

        if (LevelData != null)
        {
            _FireRate = LevelData.fFireRate;
            _NumBullet = LevelData.iBulletNum;
        }
    }

    /// <summary>
    /// Copies the socket's world pose before parenting so the launcher lines up with it. It then
    /// hides the launcher, sets it free and fills ammo, which relies on Awake having built the
    /// wrappers.
    /// </summary>
    public void Init(uint weaponID, uint dwPrimaryType, DamageType dwWeaponType, Transform weaponSocket, Transform weaponShowSocket)
    {
        transform.position = weaponSocket.position;
        transform.rotation = weaponSocket.rotation;
        transform.localScale = weaponSocket.lossyScale;
        transform.parent = weaponSocket;

        dwWeaponID = weaponID;
        PrimaryType = dwPrimaryType;

        // Without a separate show socket, parts attach under the weapon socket itself.
        if (weaponShowSocket == null)
        {
            weaponShowSocket = weaponSocket;
        }
        WeaponShowSocket = weaponShowSocket;
        AttachParts();


        SetVisible(false);

        //damage type
        damageType = dwWeaponType;

        State = LauncherState.LAUNCHER_STATE_FREE;

        _Ammo = _AmmoMax;
    }

    /// <summary>
    /// Parts moved under sockets are no longer children of the launcher, so SetPartsVisible has to
    /// toggle them separately.
    /// </summary>
    public void SetVisible(bool bVisible)
    {
        LauncherVisible = bVisible;

        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer aRenderer in renderers)
        {
            aRenderer.enabled = bVisible;
        }
        if (renderer)
        {
            renderer.enabled = bVisible;
        }

        SetPartsVisible(bVisible);
    }

    public float GetFireRate()
    {
        return _FireRate;
    }

    public int GetNumBullet()
    {
        return _NumBullet;
    }

    private void OnEnable()
    {      
      
    }

    public void ClearEmitter()
    {
        if (emiter)
        {
            emiter.ClearMuzzle();
            emiter.ClearShell();
            emiter.ClearGather();
        }
    }

    /// <summary>
    /// Recycles every bullet the prefab's runtime pool has handed out, but only when that pool is
    /// set to auto-recycle.
    /// </summary>
    public void RecycleBulllets()
    {
        if (Bullet)
        {
            ssObjectPool bulletRuntimePool = Bullet.GetComponent<ssObjectPool>().RuntimePool;

            if (bulletRuntimePool != null)
            {
                if (bulletRuntimePool.AutoRecycle)
                {
                    if (bulletRuntimePool.AllocatedObjectList != null)
                    {
                        for (int i = 0; i < bulletRuntimePool.AllocatedObjectList.Count; i++)
                        {
                            GameObject aBulletObj = bulletRuntimePool.AllocatedObjectList[i];
                            if (aBulletObj)
                            {
                                BulletBase aBulletBase = aBulletObj.GetComponent<BulletBase>();
                                if (aBulletBase)
                                {
                                    aBulletBase.Recycle();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops a looping gun sound and marks the launcher hidden so a pending show cannot complete.
    /// </summary>
    void OnDestroy()
    {
        StopGunSound();

        LastShowCall = LLC_HIDE;
        ShowComplete = false;
    }

    public void SetOwnerSpeed(Vector3 Speed)
    {
        OwnerSpeed = Speed;
    }

    /// <summary>
    /// The wrappers must be built here before any underscore property is read; Init and Update
    /// depend on them.
    /// </summary>
    void Awake()
    {
        _cryptoInfinityAmmo = new BoolCrypto(InfinityAmmo);
        _cryptoAmmoMax = new FloatCrypto(AmmoMax);
        _cryptoReloadTime = new FloatCrypto(ReloadTime);
        _cryptoNumBullet = new IntCrypto(NumBullet);
        _cryptoFireRate = new FloatCrypto(FireRate);
        _cryptoAmmo = new FloatCrypto(Ammo);
        _cryptoNextFireTime = new FloatCrypto(nextFireTime);
        _cryptoLastFireTime = new FloatCrypto(lastFireTime);
        
        generatedBullet = new BulletBase[MAX_BULLET_NUM_PER_SHOOT];

        emiter = GetComponent<LauncherEmiter>();

        seeker = GetComponent<LauncherSeeker>();

        if (Bullet && Bullet.GetComponent<BulletTrack>())
        {
            BulletHasTrack = true;
        }

        InitParts();
    }

    private void SetPartsVisible(bool bVisible)
    {
        foreach (Transform aPart in PartsList)
        {
            if (aPart)
            {
                Renderer[] renderers = aPart.gameObject.GetComponentsInChildren<Renderer>();
                foreach (Renderer aRenderer in renderers)
                {
                    aRenderer.enabled = bVisible;
                }
                if (aPart.renderer)
                {
                    aPart.renderer.enabled = bVisible;
                }
            }
        }
    }

    /// <summary>
    /// Only direct children named Left, Right or Top become parts.
    /// </summary>
    private void InitParts()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform aChildTrans = transform.GetChild(i);

            switch (aChildTrans.name)
            {
                case "Left"://left wing
                    PartsList.Add(aChildTrans);
                    break;

                case "Right"://right wing
                    PartsList.Add(aChildTrans);
                    break;

                case "Top"://tower
                    PartsList.Add(aChildTrans);
                    break;
            }
        }
    }

 

    /// <summary>
    /// Plays whichever state is named clipName, "Side_" plus clipName or "Top_" plus clipName, and
    /// raises fAnimMaxLen to the longest match. For example, a 0.5 s Side_Show and a 0.8 s Show
    /// give 0.8.
    /// </summary>
    private void DoPlayAnimaion(Transform trans, string clipName, ref float fAnimMaxLen, bool IsFireAnim, ref bool NoFireAnim)
    {
        if (trans && trans.animation)
        {
            foreach (AnimationState state in trans.animation)
            {
                if (state.clip.name == clipName)
                {
                    fAnimMaxLen = Mathf.Max(fAnimMaxLen, state.length);
                    trans.animation.Play(clipName);

                    if (IsFireAnim)
                    {
                        NoFireAnim = false;
                    }
                }
                else if (state.clip.name == "Side_" + clipName)
                {
                    fAnimMaxLen = Mathf.Max(fAnimMaxLen, state.length);
                    trans.animation.Play("Side_" + clipName);

                    if (IsFireAnim)
                    {
                        NoFireAnim = false;
                    }
                }
                else if (state.clip.name == "Top_" + clipName)
                {
                    fAnimMaxLen = Mathf.Max(fAnimMaxLen, state.length);
                    trans.animation.Play("Top_" + clipName);

                    if (IsFireAnim)
                    {
                        NoFireAnim = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the longest matching clip length over the parts and extra parts, or 0 when nothing
    /// matches or Fire is suppressed.
    /// </summary>
    private float PlayAnimaion(string clipName)
    {
        float fAnimMaxLen = 0;

        bool bIsFireAnim = false;

        if (clipName == "Fire")
        {
            if (NoFireAnim)
            {
                return 0;
            }
            else
            {
                bIsFireAnim = true;
                // Assume there is no Fire clip; any part that plays one clears this again.
                NoFireAnim = true;
            }
        }

        foreach (Transform perPart in PartsList)
        {
            DoPlayAnimaion(perPart, clipName, ref fAnimMaxLen, bIsFireAnim, ref NoFireAnim);
        }

        foreach (Transform perPart in ExtraPartsList)
        {
            DoPlayAnimaion(perPart, clipName, ref fAnimMaxLen, bIsFireAnim, ref NoFireAnim);
        }

        return fAnimMaxLen;
    }

    /// <summary>
    /// A negative timer means nothing is pending. When the countdown crosses zero, a show becomes
    /// complete, or a hide turns the renderers off. It only advances while Update runs, which needs
    /// level data.
    /// </summary>
    private void CheckAnimEnd()
    {
        if (AnimEndTimer >= 0)
        {
            AnimEndTimer = AnimEndTimer - Time.deltaTime;
            if (AnimEndTimer < 0)
            {
                if (LastShowCall == LLC_SHOW)
                {
                    ShowComplete = true;
                }
                else
                {
                    if (gameObject)
                        SetVisible(false);				//no anim step, just visible false  delta to call Hide() 
                }
            }
        }
    }

    /// <summary>
    /// Starts at zero, so the first check also runs the end step, which hides the launcher unless
    /// Show was the last call.
    /// </summary>
    float AnimEndTimer = 0;
    private void SetAnimEndTimer(float AnimEndTime)
    {
        AnimEndTimer = AnimEndTime;

        // With no animation the timer is zero, so the immediate check subtracts the frame time,
        // drops below zero and finishes the show or hide in the same call.
        if (AnimEndTimer <= 0)
        {
            CheckAnimEnd();
        }
    }

    /// <summary>
    /// The launcher becomes visible at once, but ShowComplete, and with it firing, waits for the
    /// show animation to end.
    /// </summary>
    public void Show()
    {
        if (LastShowCall == LLC_SHOW)
        {
            return;
        }

        LastShowCall = LLC_SHOW;

        if (UIMode == false)
        {
            // SoundEquip must be above zero to play.
            if (SoundEquip > 0)
            {
                ssAudioManager.Instance.playEffect(SoundEquip, transform.position, false);
            }
            float animLen = PlayAnimaion("Show");

            SetAnimEndTimer(animLen);

            SetVisible(true);
        }
        else {
            //UImode
            ShowComplete = true;
        }
    }

    /// <summary>
    /// ShowComplete drops at once so Shoot stops, but the renderers turn off only when the hide
    /// animation finishes.
    /// </summary>
    public void Hide()
    {
        if (LastShowCall == LLC_HIDE)
        {
            return;
        }

        ClearHoldingBullet();

        ClearEmitter();
        StopGunSound();

        LastShowCall = LLC_HIDE;
        if (UIMode == false)
        {
            float animLen = PlayAnimaion("Hide");
            SetAnimEndTimer(animLen);
        }
        else {
            ShowComplete = false;
        }

        ShowComplete = false;
    }

    /// <summary>
    /// Order matters: animation end, held bullets and extra parts are updated before firing, and
    /// reloading runs last so it can cancel a command the same frame ammo runs out.
    /// </summary>
    void Update()
    {
        if (LevelData == null)
            return;

        CheckAnimEnd();

        UpdateHoldBullet();
        UpdateExtraParts();
        //aim
        if (shootCommand == false && _Ammo>=0)
        {
            ClearGather();
            State = LauncherState.LAUNCHER_STATE_FREE;
        }

        if (LauncherShow)
        {
            LauncherShow.localRotation = transform.localRotation;
        }

        //shooting 
        if (shootCommand)
        {
            Shoot();
        }
        else
        {
            if (emiter && emiter.MuzzleLoop)
            {
                emiter.ClearMuzzle();
            }
            StopGunSound();
        }

        //reload
        UpdateReloading();
    }

    /// <summary>
    /// Progress is remaining time over reload time, clamped to 0 to 1. For example, with a 2 s
    /// reload and 0.5 s left it is 0.25. A zero reload time gives 0 and finishes on the next frame.
    /// </summary>
    private void UpdateReloading()
    {
        if (InfinityAmmo == true)
        {
            _Ammo = _AmmoMax;
        }

        reloadTimeTemp -= Time.deltaTime;

        if (Reloading)
        {
            if (_ReloadTime != 0)
            {
                ReloadingProcess = (reloadTimeTemp / _ReloadTime);

            }
            else
            {
                ReloadingProcess = 0;
            }

            if (ReloadingProcess < 0)
            {
                ReloadingProcess = 0;
            }
            else if (ReloadingProcess > 1.0f)
            {
                ReloadingProcess = 1.0f;
            }

            if (reloadTimeTemp <= 0)
            {
                Reloading = false;
                if (SoundReloaded != SoundEffectType.NONE)
                {
                    ssAudioManager.Instance.playEffect(SoundReloaded, transform.position, false);
                }
                _Ammo = _AmmoMax;
            }
        }
        else
        {
            // Out of ammo: cancel the shoot command, stop looping muzzle and sound, and clear the
            // next fire time so the first shot after reloading is not delayed.
            if (_Ammo <= 0)
            {
                Reloading = true;
                State = LauncherState.LAUNCHER_STATE_RELOADING;

                shootCommand = false;
                if (emiter && emiter.MuzzleLoop)
                {
                    emiter.ClearMuzzle();
                }
                StopGunSound();

                _nextFireTime = 0;
                reloadTimeTemp = _ReloadTime;
                if (SoundReloading != SoundEffectType.NONE)
                {
                    ssAudioManager.Instance.playEffect(SoundReloading, transform.position, false);
                }
                ReloadingProcess = 1.0f;
            }
            else
            {
                ReloadingProcess = 0;
            }
        }
    }

    /// <summary>
    /// In hold mode, releasing the shoot command recycles the held bullets.
    /// </summary>
    private void UpdateHoldBullet()
    {
        if (HoldBulet == true && shootCommand == false)
        {
            ClearHoldingBullet();
        }
    }

    /// <summary>
    /// Only acts in hold mode, recycling and emptying every slot.
    /// </summary>
    public void ClearHoldingBullet()
    {
        if (HoldBulet == true)
        {
            for (int i = 0; i < MAX_BULLET_NUM_PER_SHOOT; i++)
            {
                if (generatedBullet[i])
                {
                    generatedBullet[i].DoRecycle();
                    generatedBullet[i] = null;
                }
            }
        }
    }

    /// <summary>
    /// The command stays set until ClearLaunchCommand or a reload start clears it. Only a free
    /// launcher is moved to fire-rate state.
    /// </summary>
    public void SetLaunchCommand()
    {
        shootCommand = true;
        if (State == LauncherState.LAUNCHER_STATE_FREE)
        {
            State = LauncherState.LAUNCHER_STATE_FIRERATE;
        }
    }

    public void ClearLaunchCommand()
    {
        shootCommand = false;
    }

    /// <summary>
    /// Needs a completed show. Returning on fire rate or seeker precision also skips ClearGather,
    /// so a gather effect keeps playing while the shot waits.
    /// </summary>
    void Shoot()
    {
        if (ShowComplete == false)
            return;

        if (_Ammo > 0)
        {
            if (emiter && emiter.GatherEffect)
            {
                // In hold mode a gather starts only while no bullet is held.
                if (HoldBulet == false || (HoldBulet == true && generatedBullet[0] == null))
                {
                    if (Gathering == false)
                    {
                        Gathering = true;
                        if (emiter)
                        {
                            emiter.Gather(HoldBulet);
                        }

                        // Starting a gather delays the shot by one fire interval, so the charge
                        // plays before firing.
                        _nextFireTime = Time.time + GetFireRate();
                    }
                }
            }

            //firerate control
            if (Time.time < _nextFireTime)
            {
                State = LauncherState.LAUNCHER_STATE_FIRERATE;
                return;
            }

            // Waits until the seeker reports it is within its minimum precision.
            if (seeker && seeker.InMinPricise == false)
                return;

            if (State != LauncherState.LAUNCHER_STATE_SHOOTING)
            {
                PlayAnimaion("Fire");
            }

            // Hold mode sets no next fire time, so it runs every frame and moves the held bullets.
            if (HoldBulet == false)
            {
                _nextFireTime = Time.time + GetFireRate();
            }

            // Hold mode spends ammo as seconds held, so a maximum of 3 lasts 3 s. Otherwise one
            // unit is spent per volley, whatever the bullet count.
            if (HoldBulet)
            {
                _Ammo -= Time.deltaTime;
            }
            else
            {
                _Ammo --;
            }
            GenerateBullet();
        }

        ClearGather();
    }

    private void ClearGather()
    {
        if (emiter && emiter.GatherEffect)
        {
            emiter.ClearGather();
            Gathering = false;
        }
    }

    /// <summary>
    /// Each bullet takes the emitter's current outlet; with per-round switching the outlet advances
    /// after each bullet.
    /// </summary>
    void GenerateBullet()
    {
        if (Bullet == null)
            return;

        if (irStatMgr.Instance != null)
        {
            irStatMgr.Instance.OnWeaponLaunch(this);
        }


        State = LauncherState.LAUNCHER_STATE_SHOOTING;
        Transform tmpTransform = transform;

        _lastFireTime = Time.time;
        AddWeaponAttackStatistics();

        int nCurNumBullet = GetNumBullet();
        for (int i = 0; i < nCurNumBullet; i++)
        {
            if (emiter)
            {
                tmpTransform = emiter.GetCurBulletOuterTrans(); ;
            }

            Vector3 Ang = new Vector3(0, 0, 0);
            //extern
            if (RamdomSpread)
            {
                if (Spread > 0)
                {
                    Ang = new Vector3(0, Random.Range(-Spread, Spread), 0);
                }
            }
            else
            {
                // Even count: yaw is (i - n/2 + 0.5) times Spread, so 4 bullets at 10 get -15, -5,
                // 5, 15. Odd counts of 3 or more use integer (n+1)/2 + i - n, so 3 bullets get -1,
                // 0, 1 steps. A single bullet gets no yaw.
                if (nCurNumBullet % 2 == 0)
                {
                    int nMidIndex = nCurNumBullet / 2;
                    Ang = new Vector3(0, (-nMidIndex + i + 0.5f) * Spread, 0);
                }
                else if (nCurNumBullet >= 3)
                {
                    Ang = new Vector3(0, ((nCurNumBullet + 1) / 2 + (i - nCurNumBullet)) * Spread, 0);
                }
            }
            Quaternion quatOffset = Quaternion.Euler(Ang);

            // The same pattern with BulletOffset shifts bullets along the world x axis. The random
            // jitter is then rotated from the outlet's local axes into world space.
            Vector3 posTemp = tmpTransform.position;

            //extern
            if (nCurNumBullet % 2 == 0)
            {
                int nMidIndex = nCurNumBullet / 2;
                posTemp.x += (-nMidIndex + i + 0.5f) * BulletOffset;
            }
            else if (nCurNumBullet >= 3)
            {
                posTemp.x += ((nCurNumBullet + 1) / 2 + (i - nCurNumBullet)) * BulletOffset;
            }
            Vector3 offset = new Vector3(Random.Range(-RandomOffset, RandomOffset), Random.Range(-RandomOffset, RandomOffset), 0);
            posTemp = posTemp + tmpTransform.rotation * offset;

            Quaternion quatTemp = tmpTransform.rotation * quatOffset;
            BulletBase curBullet = generatedBullet[i];
            // A pooled bullet is allocated unless hold mode already has one in this slot.
            if (HoldBulet == false || (HoldBulet == true && generatedBullet[i] == null))
            {
                GameObject aBulletObj=Bullet.GetComponent<ssObjectPool>().RuntimePool.Alloc(posTemp, quatTemp, -1);

                curBullet = generatedBullet[i] = aBulletObj.GetComponent<BulletBase>();

                curBullet.damageType = damageType;
                curBullet.launcher = this;
                curBullet.OwnerSpeed = OwnerSpeed;

                if (curBullet.bulletTrack)
                {
                    curBullet.bulletTrack.ForceLockPosSeted = TrackForceLockPosSeted;
                    curBullet.bulletTrack.ForceLockPos = TrackForceLockPos;
                }

                curBullet.SetBulletLevel(LevelData);
                curBullet.SwitchBulletShowChildType();

                if (SourceGroupMask != 0)
                {
                    foreach (CollisionBehaviour.ColliderDesc desc in curBullet.damageBase.ColliderArray)
                        desc.Group = SourceGroupMask;
                }

                if (UIMode)
                {
                    //UI
                    if (curBullet)
                    {
                        curBullet.BlockByGround = false;
                    }
                }

                // A held bullet is parented to the owner so it moves with the vehicle; other
                // bullets go under the boss-mode root when one exists.
                if (HoldBulet == true)
                {
                    if (Owner)
                    {
                        curBullet.transform.parent = Owner.transform;
                    }
                }
                //SS Only
                else if (ssGameWorld.Instance != null &&
                         ssGameWorld.Instance.CompassBossMode != null)
                {
                    curBullet.transform.parent = ssGameWorld.Instance.CompassBossMode;
                }


                

                //--------owner
                
                DamageBase baseDamage = curBullet.damageBase;
                if (baseDamage)
                {
                    baseDamage.Owner = Owner;
					baseDamage.MoveSweepGroupMask = MoveSweepGroupMask;
                }
              
                
                curBullet.Owner = Owner;

                if (ExternalSpecificTarget)
                {
                    if (curBullet.bulletTrack && Target)
                        curBullet.bulletTrack.SetSpecificTarget(Target);
                }

                if (emiter)
                {
                    emiter.Shoot();
                }

                if (irItemRaceManager.Instance)
                {
                    ssLogger.Log("shoot");
                    if (Owner == ssPlayerVehicle.Instance.gameObject)
                    {
                        // Only the middle bullet, index n/2, is reported as true: index 1 of 3, or
                        // index 2 of 4.
                        if (i == nCurNumBullet / 2)
                        {
                            irItemRaceManager.Instance.OnHostBulletLaunch(curBullet, true);
                        }
                        else
                        {
                            irItemRaceManager.Instance.OnHostBulletLaunch(curBullet, false);
                        }
                    }

                    ssVehicle h = Owner.GetComponent<ssVehicle>();

                    if (h)
                    {
                        h.OnBulletLaunch(curBullet);
                    }
                }

                if (irStatMgr.Instance != null)
                {
                    irStatMgr.Instance.OnBulletGenerate(curBullet);
                }
            }

            // Held bullets are moved every frame to the outlet pose, with a fresh random jitter.
            if (HoldBulet == true)
            {
                if (curBullet)
                {
                    curBullet.transform.position = posTemp;
                    curBullet.transform.rotation = quatTemp;
                }
            }

            if (switchMode == SwitchMode.PER_ROUND)
            {
                if (emiter)
                {
                    emiter.SwitchEmiter();
                }
            }

        }

        PlayGunSound();

        // In per-shoot mode the emitter switches once per volley, not per bullet.
        if (switchMode == SwitchMode.PER_SHOOT)
        {
            if (emiter)
            {
                emiter.SwitchEmiter();
            }
        }
        
    }

    /// <summary>
    /// Continuous sound creates a looping source once and restarts it if it has stopped. Single
    /// sounds play once per volley. HostSoundOnly limits both to when the owner is the player's
    /// vehicle.
    /// </summary>
    private void PlayGunSound()
    {
        if (SoundGun > 0)
        {
            if (SoundGunContinuous)
            {
                if (GunSoundSource == null)
                {
                    if (HostSoundOnly)
                    {
                        if (Owner == ssPlayerVehicle.Instance.gameObject)
                        {
                            GunSoundSource = ssAudioManager.Instance.playEffect(SoundGun, transform.position, true);
                        }
                    }
                    else {
                        GunSoundSource = ssAudioManager.Instance.playEffect(SoundGun, transform.position, true);
                    }
                }
                else
                {
                    if (GunSoundSource.isPlaying == false)
                    {
                        GunSoundSource.Play();
                    }
                }
            }
            else
            {
                if (HostSoundOnly)
                {
                    if (Owner == ssPlayerVehicle.Instance.gameObject)
                    {
                        GunSoundSource = ssAudioManager.Instance.playEffect(SoundGun, transform.position, false);
                    }
                }
                else {
                    GunSoundSource = ssAudioManager.Instance.playEffect(SoundGun, transform.position, false);
                }
            }
        }
    }

    /// <summary>
    /// Only continuous sound is stopped and released; single sounds are left to finish.
    /// </summary>
    private void StopGunSound()
    {
        if (SoundGunContinuous)
        {
            if (GunSoundSource != null)
            {
                GunSoundSource.Stop();
            }
            GunSoundSource = null;
        }
    }
}
