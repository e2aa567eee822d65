/*
 * Drives a pooled bullet each frame. It moves the bullet along its forward axis by a speed curve
 * plus the owner's velocity, handles reaching the ground plane at y = 0, and sends the bullet back
 * to its pool when its flight time runs out or it gets too far from its owner. Awake copies the
 * inspector limits into FloatCrypto holders and calls Init, which caches sibling bullet and damage
 * components, builds the visual child from the current BulletShow pool and clones the speed curve.
 * SetBulletLevel swaps damage and visuals when weapon level data changes, and loaded visual pools
 * are shared through a static cache keyed by resource path. OnEnable resets per-flight state so a
 * reused instance starts fresh.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class BulletBase : MonoBehaviour
{
    public ssObjectPool BulletShow;  //子弹表现的父物体
    public float LifeDistance = 100; //距离发射者最远的距离 
    /// <summary>
    /// Starts as a zero placeholder; Awake replaces it with LifeDistance, so _LifeDistance reads 0
    /// before Awake runs.
    /// </summary>
    private FloatCrypto _cryptoLifeDistance = new FloatCrypto(0);
    /// <summary>
    /// Reads and writes go through the FloatCrypto holder, and the plain LifeDistance field is read
    /// only once, in Awake, so later edits to it do not change the limit that Update checks.
    /// </summary>
    [HideInInspector]
    public float _LifeDistance
    {
        get { return _cryptoLifeDistance.Value; }
        set { _cryptoLifeDistance.Value = value; }
    }
    public float LifeTime = 10;      //最大飞行时间

    /// <summary>
    /// Holds the full flight time. OnEnable copies it into the countdown, and irSetPropParam may
    /// overwrite it.
    /// </summary>
    private FloatCrypto _cryptoLifeTime = new FloatCrypto(0);
    [HideInInspector]
    public float _LifeTime
    {
        get { return _cryptoLifeTime.Value; }
        set { _cryptoLifeTime.Value = value; }
    }
    public CurveCfg SpeedCurve; //持续飞行时的速度曲线
    /// <summary>
    /// Update sets this on the first frame the bullet reaches y = 0, and OnEnable clears it. While
    /// it is set, the ground check is skipped and GetSpeed zeroes the vertical speed, or all speed
    /// when StickOnGround is set.
    /// </summary>
    [HideInInspector]
    public bool BlockedByGround = false;
    public bool BlockByGround = true;  //是否有地面格挡
    public bool ExplodeOnRecycle = false;               //是否在回收时爆炸
    /// <summary>
    /// When true and the bullet has landed, GetSpeed returns zero so the bullet stays where it hit;
    /// when false it keeps moving along the ground plane.
    /// </summary>
    public bool StickOnGround = true;
    public bool ExplodeOnHitGround = true;            //是否在撞到地面时爆炸
    /// <summary>
    /// Added unchanged to every velocity from GetSpeed, so the bullet inherits the shooter's
    /// motion.
    /// </summary>
    [HideInInspector]
    public Vector3 OwnerSpeed = new Vector3(0, 0, 0);     //发射者速度
    /// <summary>
    /// When set, Update recycles the bullet once it is farther than _LifeDistance from this object;
    /// when null, no distance limit applies.
    /// </summary>
    [HideInInspector]
    public GameObject Owner;
    [HideInInspector]
    public DamageType damageType = DamageType.DamageType_Normal;  //伤害类型，用于指定更新不同的属性
    /// <summary>
    /// Its HoldBulet flag freezes movement in Update and, for laser bullets, also pauses the
    /// lifetime countdown.
    /// </summary>
    [HideInInspector]
    public LauncherBase launcher;

    /// <summary>
    /// Per-bullet clone of SpeedCurve made in Init and parented under this bullet, so the Reset in
    /// OnEnable only touches this bullet's copy.
    /// </summary>
    private CurveCfg SpeedCurveInstance;

    public bool ClampInTrack = false;    //是否要固定在轨道内

    protected Transform _CachedTM;
    /// <summary>
    /// Fetches transform on first access and reuses it; Update and GetSpeed read position and
    /// forward through it.
    /// </summary>
    public Transform CachedTM {
        get {
            if (_CachedTM == null)
            {
                _CachedTM = transform;
            }
        
            return _CachedTM;
        }
    }
    /// <summary>
    /// Used only as the starting value of the countdown holder in Awake.
    /// </summary>
    private float curLifeTime;
    private FloatCrypto _cryptoCurLifeTime = new FloatCrypto(0);
    /// <summary>
    /// Remaining flight time in seconds. Update counts it down and OnEnable refills it from
    /// _LifeTime.
    /// </summary>
    [HideInInspector]
    private float _curLifeTime
    {
        get { return _cryptoCurLifeTime.Value; }
        set { _cryptoCurLifeTime.Value = value; }
    }
    
    /// <summary>
    /// Init fills these with GetComponent, and any the GameObject lacks stay null. Whether
    /// bulletLaser, bulletTrack and bulletMine are null selects behaviour in Update, GetSpeed,
    /// Recycle and the prop-parameter methods.
    /// </summary>
    [HideInInspector]
    public BulletBase bulletBase;
    [HideInInspector]
    public BulletLaser bulletLaser;
    [HideInInspector]
    public BulletTrack bulletTrack;
    [HideInInspector]
    public BulletMine bulletMine;
    [HideInInspector]
    public DamageBase damageBase;
    [HideInInspector]
    public DamageExplosive damageExplosive;
    [HideInInspector]
    public DamageSick damageSick;
    [HideInInspector]
    public DamageSplash damageSplash;
    /// <summary>
    /// The pool this bullet came from; DoRecycle hands the bullet back to it.
    /// </summary>
    [HideInInspector]
    public ssObjectPool pool;

    private CutTester mCutTester;

    /// <summary>
    /// Maps each direct child of the current visual whose name contains "ChildType_" to the integer
    /// after that marker, which SwitchBulletShowChildType uses as a weight out of 100.
    /// </summary>
    Dictionary<Transform, int> BulletShowChildsType = new Dictionary<Transform, int>();

    /// <summary>
    /// Shared by every bullet: CreateBulletShow stores loaded visual pools here by resource path,
    /// so each path is loaded from Resources only once until ReleaseRes clears the cache.
    /// </summary>
    static Dictionary<string, ssObjectPool> BulletShowPools = new Dictionary<string,ssObjectPool>();
    /// <summary>
    /// Counts enabled bullets across all instances: OnEnable raises it and OnDisable lowers it.
    /// MaxActiveBulletNum keeps the highest value seen.
    /// </summary>
    private static int AcitveBulletNum = 0;
    static int MaxActiveBulletNum = 0;
    
    /// <summary>
    /// Runs each time the pool hands this bullet out. It restores the alive flag for DoRecycle, the
    /// speed curve, the ground state and the countdown left by the previous flight.
    /// </summary>
    private void OnEnable()
    {
        bAlive = true;
        if (SpeedCurveInstance)
        {
            SpeedCurveInstance.Reset();
        }

        BlockedByGround = false;

        _curLifeTime = _LifeTime;

        //统计
        AcitveBulletNum += 1;
        // Only logs when the count passes the threshold; the bullet is still enabled.
        if (AcitveBulletNum > 101)
        {
            ssLogger.LogErrorFinalDistribution("Active bullet  number larger than 101 ");
        }
        MaxActiveBulletNum = Mathf.Max(MaxActiveBulletNum, AcitveBulletNum);
        
        if (mCutTester != null)
        {
            mCutTester.Reset();
        }
    }

    private void OnDisable()
    {
        AcitveBulletNum -= 1;
    }

    /// <summary>
    /// Recycles every cached visual pool and empties the cache, so the next CreateBulletShow for
    /// any path loads the prefab again.
    /// </summary>
    public static void ReleaseRes()
    {
        foreach (ssObjectPool pool in BulletShowPools.Values)
        {
            pool.Recycle(-1, false);
        }
        BulletShowPools.Clear();
    }
    SSRes.FlightModeWeaponLevel LevelData;
    /// <summary>
    /// Asks the player profile for the visual resource path of the weapon ID and visual level, and
    /// returns null when levelData or the path is null. A cached non-null pool for that path is
    /// returned directly. Otherwise the prefab is loaded from Resources and its ssObjectPool is
    /// cached; if the prefab or its pool is missing, an error is logged and null is returned.
    /// </summary>
    ssObjectPool CreateBulletShow(SSRes.FlightModeWeaponLevel levelData)
    {
        if(levelData==null)
            return null;
   
        byte[] str = ssPlayerProfile.Instance.GetFlightModeWeaponBulletShow(levelData.dwWeaponID, levelData.dwBulletShowLevel);

        if (str != null)
        {
            string bulletShowPath = StringUtility.UTF8BytesToString(ref str);
            bool bFoundInCache = false;
            ssObjectPool bulletPool = null;
            if (BulletShowPools.ContainsKey(bulletShowPath))
            {
                bulletPool = BulletShowPools[bulletShowPath];
                // A key mapped to null counts as a miss, so the prefab is loaded again and the
                // entry is replaced if that succeeds.
                if (bulletPool != null)
                {
                    bFoundInCache = true;
                }    
            }

            if (!bFoundInCache)
            {
                GameObject bulletShowPrefab = Resources.Load(bulletShowPath) as GameObject;
                if (bulletShowPrefab)
                {
                    bulletPool = bulletShowPrefab.GetComponent<ssObjectPool>();
                    if (bulletPool != null)
                    {
                        BulletShowPools[bulletShowPath] = bulletPool;
                        ssUtil.CheckAutoRecycle(bulletPool);
                    }
                    else
                    {
                        ssLogger.LogErrorFinalDistribution("ssObjectPool of BulletShow not found, weaponID:" + levelData.dwWeaponID + " showLevel:" + levelData.dwBulletShowLevel);
                    }
                }
                else
                {
                    ssLogger.LogErrorFinalDistribution("BulletShow not found, weaponID:" + levelData.dwWeaponID + "showLevel:" + levelData.dwBulletShowLevel);
                }
            }

            return bulletPool;
        }
        return null;
    }

    /// <summary>
    /// The crypto holders are built from the inspector values before Init; Unity runs OnEnable
    /// after Awake, and OnEnable reads _LifeTime.
    /// </summary>
    private void Awake()
    {
        _cryptoLifeDistance = new FloatCrypto(LifeDistance);
        _cryptoLifeTime = new FloatCrypto(LifeTime);
        _cryptoCurLifeTime = new FloatCrypto(curLifeTime);
        Init();
    }

    /// <summary>
    /// Each call looks up the components again, rebuilds the visual child from BulletShow and makes
    /// a fresh clone of the speed curve.
    /// </summary>
    public void Init()
    {
        bulletBase = GetComponent<BulletBase>();
        bulletLaser = GetComponent<BulletLaser>();
        bulletTrack = GetComponent<BulletTrack>();
        bulletMine = GetComponent<BulletMine>();
        damageBase = GetComponent<DamageBase>();
        damageExplosive = GetComponent<DamageExplosive>();
        damageSick = GetComponent<DamageSick>();
        damageSplash = GetComponent<DamageSplash>();
        pool = GetComponent<ssObjectPool>();
        ssUtil.CheckAutoRecycle(pool);
        // InitBulletShow reads damageBase and bulletLaser, so the component lookups above must
        // come first.
        InitBulletShow();

        //使用复制的一个速度
        if(SpeedCurve == null)
            ssLogger.LogErrorFinalDistribution("curve cfg is missing");
        else
        {
	        SpeedCurveInstance = (CurveCfg)Instantiate(SpeedCurve);    
	        SpeedCurveInstance.transform.parent = transform;
        }
        
        InitCutTester();
 	}
    private void InitCutTester()
    {
    }
    
    /// <summary>
    /// Splits world x into lanes 5 units wide. The cast truncates toward zero, so x = 12 gives 2,
    /// and both x = 3 and x = -3 give 0.
    /// </summary>
    public int GetChannel()
    {
        return (int)(transform.position.x / 5f);
    }
    public Vector3 GetPosition()
    {
        return transform.position;
    }
    /// <summary>
    /// Works in tiers. The same weapon ID and level returns at once, and null clears the stored
    /// data without touching damage or visuals. Otherwise damage is always updated. The visual pool
    /// is swapped only when there is no stored data or the stored visual level number differs; that
    /// comparison ignores the weapon ID.
    /// </summary>
    public void SetBulletLevel(SSRes.FlightModeWeaponLevel levelData)
    {
        //只处理是不是换了表现级别，这样在回收时可以尽量的重用已经加载的对象
        if (LevelData != null && levelData != null && LevelData.dwWeaponID == levelData.dwWeaponID && LevelData.dwLevel == levelData.dwLevel)
        {
            return;
        }
        if (levelData == null)
        {
            LevelData = null;
            return;
        }
        damageBase._Damage = levelData.fDamage;

        if (LevelData != null && LevelData.dwBulletShowLevel == levelData.dwBulletShowLevel)
        {
            LevelData = levelData;
            return;
        }

        LevelData = levelData;

        // If the lookup fails, the current visual is kept. An error is logged only when there is
        // no visual at all or the visual level is above 1.
        ssObjectPool pool = CreateBulletShow(levelData);
        if (pool != null)
        {
            if (BulletShow)
            {
                // Hands the previous visual pool back before replacing it; InitBulletShow then
                // detaches the old "BulletShow" child and allocates one from the new pool.
                BulletShow.Recycle(-1, false);
            }
            BulletShow = pool;
            InitBulletShow();
        }
        else if(BulletShow==null || levelData.dwBulletShowLevel>1)//弹道为空
        {
            ssLogger.LogErrorFinalDistribution("BulletShow of WeaponID " + levelData.dwWeaponID + " ,levelID " + levelData.dwBulletShowLevel + " config error");
        }
    }

    public ssObjectPool GetBulletShow()
    {
        return BulletShow;
    }
    
    /// <summary>
    /// Rebuilds the weight map from direct children only. A child named "Flame_ChildType_30" gets
    /// weight 30, and a name whose text after the marker does not parse as an integer is left out.
    /// </summary>
    private void InitBulletShowChildsType(GameObject newBulletShow)
    {
        BulletShowChildsType.Clear();
        if (newBulletShow)
        {
            const string fmt = "ChildType_";
            int fmtLength = fmt.Length;
            for (int i = 0; i < newBulletShow.transform.childCount; ++i)
            {
                Transform tr = newBulletShow.transform.GetChild(i);
                if (tr)
                {
                    string trName = tr.name;
                    int idx = trName.IndexOf(fmt);
                    if (idx >= 0)
                    {
                        string strPercent = trName.Substring(idx + fmtLength);
                        int percent = 0;
                        if (int.TryParse(strPercent, out percent))
                        {
                            BulletShowChildsType[tr] = percent;
                        }
                    }
                }
            }
        }    
    }
    /// <summary>
    /// Lays the weights end to end from 0 and shows the child whose range holds a roll in 0..99,
    /// hiding the others, in the dictionary's enumeration order. If a child weighted 30 comes first
    /// and one weighted 50 second, a roll of 42 falls in [30,80) and shows the second. If the
    /// weights sum below 100 and the roll lands past them, the last child is shown when none was
    /// shown before it.
    /// </summary>
    public void SwitchBulletShowChildType()
    {
        if (BulletShowChildsType.Count > 0)
        {
            int random = UnityEngine.Random.Range(0, 100);
            int start = 0;
            int end = 0;
            int i = 0;
            bool enabled = false;
            foreach (KeyValuePair<Transform, int> kv in BulletShowChildsType)
            {
                end += kv.Value;
                if ((start <= random && random < end) || (!enabled && i == (BulletShowChildsType.Count - 1)))
                {
                    kv.Key.gameObject.SetVisible(true);
                    enabled = true;
                }
                else
                {
                    kv.Key.gameObject.SetVisible(false);
                }
                
                start = end;
                ++i;
            }
        }
    }

    /// <summary>
    /// Replaces the "BulletShow" child. Any existing one is detached and recycled. A new instance
    /// is then allocated from the current pool at the bullet's pose, named "BulletShow" so the next
    /// call can find it, parented here and scanned for weighted children.
    /// </summary>
    public void InitBulletShow()
    {
        Transform oldBulletShow = gameObject.transform.FindChild("BulletShow");
        if (oldBulletShow != null)
        {
            ssObjectPool oldBulletPool = oldBulletShow.gameObject.GetComponent<ssObjectPool>();
            if (oldBulletPool)
            {
                oldBulletPool.transform.parent = null;
                oldBulletPool.Recycle(-1, false);
            }
        }

        ssObjectPool newBulletPool = GetBulletShow();
        if (newBulletPool != null)
        {
            GameObject newBulletShow = newBulletPool.Alloc(transform.position, transform.rotation);
            newBulletShow.SetActive(true);

            newBulletShow.transform.name = "BulletShow";
            newBulletShow.transform.parent = transform;
            InitBulletShowChildsType(newBulletShow);
            // Copies collider sizes from the visual's FakeColiderBox into damageBase. The array is
            // resized to the visual's count, so it shrinks when the visual has fewer; new slots
            // are filled from element 0, then every Extent and Offset is overwritten. With 1
            // damage collider and 3 fake ones, slots 1 and 2 are first filled from slot 0 and then
            // take the fake boxes' values.
            if (damageBase.ColliderArray.Length > 0)
            {
                FakeColiderBox com = (FakeColiderBox)newBulletShow.GetComponent<FakeColiderBox>();
                if (com != null && com.ColliderArray.Length > 0)
                {
                    int oldSize = damageBase.ColliderArray.Length;
                    int newSize = com.ColliderArray.Length;
                    System.Array.Resize(ref damageBase.ColliderArray, newSize);
                    for (int i = oldSize; i < newSize; ++i)
                    {
                        damageBase.ColliderArray[i] = damageBase.ColliderArray[0];
                    }

                    for (int i = 0; i < newSize; ++i)
                    {
                        damageBase.ColliderArray[i].Extent = com.ColliderArray[i].Extent;
                        damageBase.ColliderArray[i].Offset = com.ColliderArray[i].Offset;
                    }
                    // Clears ShowFakeCollider on the visual once its boxes have been taken over.
                    com.ShowFakeCollider = false;
                }
            }
            else
            {
                ssLogger.LogErrorFinalDistribution("ColliderArray of DamageBase with WeaponID " + LevelData.dwWeaponID + "not config");
            }
        }

        // BulletLaser.Init looks for its LaserEffect among the children, so it runs only after the
        // new visual is attached.
        if (bulletLaser)
        {
            bulletLaser.Init();
        }
        if (bulletTrack)
        {
            bulletTrack.Init();
        }

    }

    /// <summary>
    /// Velocity is forward times the curve value times the speed factor, plus OwnerSpeed; without a
    /// curve instance it is zero. Mines then add their gravity speed to y and pull each axis toward
    /// zero by DeclinedSpeed without crossing it: with a decline of 1.5, x = 3 becomes 1.5 and x =
    /// 1 becomes 0.
    /// </summary>
    public Vector3 GetSpeed()
    {
        if (BlockedByGround && StickOnGround)
            return Vector3.zero;

        if (SpeedCurveInstance)
        {
            Vector3 velocity = Vector3.zero;
            velocity = CachedTM.forward * SpeedCurveInstance.GetValue() * _irSpeedFactor.Value + OwnerSpeed;
            if(bulletMine)
            {
                velocity.y += bulletMine.GravitySpeed;

                for(int i=0;i<3;i++)
                {
                    if (velocity[i] > 0)
                    {
                        velocity[i] -= bulletMine.DeclinedSpeed[i];
                        if (velocity[i] < 0)
                        {
                            velocity[i] = 0;
                        }
                    }
                    else if (velocity[i] < 0)
                    {
                        velocity[i] += bulletMine.DeclinedSpeed[i];
                        if (velocity[i] > 0)
                        {
                            velocity[i] = 0;
                        }
                    }

                }
            }

            if (BlockedByGround)
                velocity.y = 0;
            return velocity;
        }
        return Vector3.zero;
    }
    
    /// <summary>
    /// Speed multiplier used in GetSpeed, 1 by default; only irSetPropParam changes it, and only on
    /// bullets with a track component.
    /// </summary>
    private FloatCrypto _irSpeedFactor = new FloatCrypto(1);

    protected void Update()
    {
        //移动
        if (launcher && launcher.HoldBulet)
        {
            //.. 保持当前副参数，相当于暂停..
        }
        else
        {
            // Advances the position by this frame's velocity times deltaTime.
            Vector3 pos = CachedTM.position + GetSpeed() * Time.deltaTime;

            if (ClampInTrack)
            {
                // Keeps x between the player vehicle's TrackLeft and TrackRight when ClampInTrack
                // is set.
                pos.x = Mathf.Clamp(pos.x, ssPlayerVehicle.Instance.TrackLeft, ssPlayerVehicle.Instance.TrackRight);
            }
            transform.position = pos;
        }

        //碰撞地面
        if (BlockByGround && !BlockedByGround)
        {
            // On the first frame at or below y = 0, y is snapped to 0. A mine then runs its
            // landing step; otherwise the bullet activates damageBase or recycles. BlockedByGround
            // stops this block from running again until OnEnable.
            if (transform.position.y <= 0)
            {
                Vector3 pos = transform.position;
                pos.y = 0;
                transform.position = pos;
                if (bulletBase.bulletMine)
                {
                    bulletBase.bulletMine.OnHitGround();
                }
                else if (ExplodeOnHitGround)
                {
                    damageBase.Active(null, transform.position, transform.rotation);
                }
                else
                {
                    //回收
                    DoRecycle();
                }
                if (mCutTester != null)
                {
                    mCutTester.CheckCutTestByTime();
                }
                BlockedByGround = true;
            }
        }

        //失效时间到
        if (bulletLaser == null || (bulletLaser && !launcher.HoldBulet))
        {
            if (_curLifeTime > 0)
            {
                _curLifeTime -= Time.deltaTime;
            }
            if (_curLifeTime <= 0)
            {
                Recycle();
            }
        }

        //失效距离到
        if (Owner)
        {
            float distance = (CachedTM.position - Owner.transform.position).magnitude;
            if (distance > _LifeDistance)
            {
                Recycle();
            }
        }
        // Runs last, after this frame's movement and ground snap.
        damageBase.SyncAllColliders();
        if (mCutTester != null)
        {
            mCutTester.CheckCutTestByTimeAndDistance();
        }
    }
    /// <summary>
    /// A mine first detaches its stuck piece and restores its visibility. Then, with
    /// ExplodeOnRecycle, damageBase is activated at the current pose instead of the bullet being
    /// handed straight back to the pool.
    /// </summary>
    public void Recycle()
    {
        if (bulletMine)
        {
            bulletMine.OnRecycle();
        }

        if (ExplodeOnRecycle)
        {
            damageBase.Active(null, transform.position, transform.rotation);
        }
        else
        {
            DoRecycle();
        }
    }
    /// <summary>
    /// Guards DoRecycle so the bullet goes back to its pool once per flight, even when the ground,
    /// lifetime and distance checks fire in the same frame or in later ones. OnEnable sets it
    /// again.
    /// </summary>
    bool bAlive = true;
    public void DoRecycle()
    {
        if (bAlive)
        {
            pool.Recycle();
            bAlive = false;
        }
    }

    /// <summary>
    /// Decodes fixed-point integers by dividing by SYNC_FLOAT_PRICISE. dwPara1 becomes damage,
    /// dwPara2 the full lifetime, and dwPara3 the speed factor, the last only when a track
    /// component exists. A null param changes nothing, and the new lifetime only reaches the
    /// countdown at the next OnEnable.
    /// </summary>
    public void irSetPropParam(PropParam param)
    {
        if (param != null)
        {
            if (damageBase)
            {
                damageBase._Damage = (float)param.dwPara1 / irItemRaceInfo.SYNC_FLOAT_PRICISE;
            }
            _LifeTime = (float)param.dwPara2 / irItemRaceInfo.SYNC_FLOAT_PRICISE;
            if (bulletTrack)
            {
                _irSpeedFactor.Value = (float)param.dwPara3 / irItemRaceInfo.SYNC_FLOAT_PRICISE;
            }
        }
    }

    /// <summary>
    /// Does the reverse of irSetPropParam: each value is multiplied by SYNC_FLOAT_PRICISE and
    /// truncated to uint, so fractions below one unit are lost in a round trip. Fields whose
    /// component is absent keep whatever param already held.
    /// </summary>
    public void irGetPropParam(ref PropParam param)
    {
        if (damageBase)
        {
            param.dwPara1 = (uint)(damageBase._Damage * irItemRaceInfo.SYNC_FLOAT_PRICISE);
        }
        param.dwPara2 = (uint)(_LifeTime * irItemRaceInfo.SYNC_FLOAT_PRICISE);
        if (bulletTrack)
        {
            param.dwPara3 = (uint)(_irSpeedFactor.Value * irItemRaceInfo.SYNC_FLOAT_PRICISE);
        }
    }
}
