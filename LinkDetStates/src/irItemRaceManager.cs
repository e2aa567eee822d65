/*
 * Runs one item race: it sets up the race, drives it every frame and applies server events to the
 * right car. Awake creates a root under the compass, reads the server's room parameters and
 * registers the static Instance. Start then builds the car list and the rear, missile and special
 * cameras. Each frame Update spawns item rows by distance, places the finish point, re-sorts the
 * ranking, throttles position sync and missile-camera switching, fades music and shifts the
 * compass. Server callbacks find cars by UID in the shared Vehicles list. Item slots shared with
 * the server live in ItemAvalable, and the compass shift count lives in CompassNum.
 */
using Protocol;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
///道具赛道的总管理器
// </summary>
public class irItemRaceManager : MonoBehaviour
{
    public bool DebugMode = false;
    public bool Debug_bTutorialMode = false;                                  //试玩;

    public IR_ITEM_TYPE InifinityItem = IR_ITEM_TYPE.IR_ITEM_MISSILES;         //单机情况下无限拿
    public IR_PLAYER_SKILL CustomSkillA = IR_PLAYER_SKILL.IR_PLAYER_SKILL_TORNADO;//指定使用某个技能
    public IR_PLAYER_SKILL CustomSkillB = IR_PLAYER_SKILL.IR_PLAYER_SKILL_RUSH; //指定使用某个技能
    public float lockMove = -1.0f;                                             //强制车以一定速度向前

    public irScreenEffectMgr ScreenEffectMgr = null;
    public irVehicleCfg VehicleCfg = new irVehicleCfg();

    /// <summary>
    /// Items per row. It defaults to 3 and InitParam replaces it from bItemNumPerRow. It sets both
    /// the spread width in GenerateItemRow and the size of ItemAvalable, so the two must come from
    /// the same room parameters.
    /// </summary>
    private IntCrypto _ItemNumPerRow = new IntCrypto(3);           //每排的道具个数
    public int ItemNumPerRow
    {
        get
        {
            return _ItemNumPerRow.Value;
        }
        set
        {
            _ItemNumPerRow.Value = value;
        }
    }
    /// <summary>
    /// Slot number of the next item. In multiplayer mode TryGenerateItem advances it once per
    /// attempted item, even when the slot was already taken. This keeps it equal to the flat index
    /// into ItemAvalable and to the itemIndex that the server reports in OnPlayerPickProp.
    /// </summary>
    private uint CurrentItemIndex = 0;                             //当前道具的唯一编号
    /// <summary>
    /// Number of rows generated so far. In multiplayer mode it indexes
    /// ResMulEnterRoom.GenPropDistance. In single-player mode, 500 times this count is the distance
    /// the look-ahead must pass before the next row spawns.
    /// </summary>
    private uint CurrentItemRowIndex = 0;                          //当前道具排道具的唯一编号
    /// <summary>
    /// Pickup prefab. Awake takes its ssObjectPool component, and GenerateItem allocates every
    /// pickup from that pool.
    /// </summary>
    public irPickupItem PickupItem = null;                         //场上道具，静态分配
    public BufferItem[] irBuffers = new BufferItem[0];
    public static int IR_MAX_SKILL_NUM_PER_PLAYER = 2;

    //存储终点点资源
    public GameObject FinishPoint = null;

    //终点的距离
    private FloatCrypto _FinishDistance = new FloatCrypto(100000f);
    /// <summary>
    /// Race length in race distance. The large default keeps UpdateFinishPoint from spawning the
    /// finish until InitParam or InitTutorialMode (which sets 2000) supplies the real value.
    /// </summary>
    public float FinishDistance
    {
        get
        {
            return _FinishDistance.Value;
        }
        set
        {
            _FinishDistance.Value = value;
        }
    }
    public int[] NPCCarIDs = new int[0];
  
    //平衡闪电的效果曲线
    public AnimationCurve BalanceAccel = new AnimationCurve();
    public AnimationCurve BalanceVeclDelta = new AnimationCurve();
    //平衡闪电作用的范围
    private FloatCrypto _BalanceDis = new FloatCrypto(50);
    /// <summary>
    /// Range of the balance lightning. InitParam converts it from the server's thousandths, so
    /// 50000 becomes 50.
    /// </summary>
    public float BalanceDis
    {
        get
        {
            return _BalanceDis.Value;
        }
        set
        {
            _BalanceDis.Value = value;
        }
    }
    private FloatCrypto _BalanceWidth = new FloatCrypto(5);
    public float BalanceWidth
    {
        get
        {
            return _BalanceWidth.Value;
        }
        set
        {
            _BalanceWidth.Value = value;
        }
    }

    public GameObject RearViewCamera;                                                                         //车尾镜头;
    public bool EnableRearViewCam = true;
    public irMissleCamera MissleViewCamera = null;                                                            //导弹镜头;
    public bool EnableMissleViewCam = true;
    public GameObject[] SpecialCamera = null;                                                                 //特殊镜头;
    [HideInInspector]
    public  Camera[] SpecialCameraInst = null;
    public GameObject MissleWarning = null;
    /// <summary>
    /// Indexes SpecialCamera and SpecialCameraInst. Max is only used to size the instance array and
    /// bound the creation loop.
    /// </summary>
    public enum SpecialCameraType
    {
        FlyBufferCamera = 0,
        GiantBufferCamera = 1,
        Max,
    }
    //起步加速;
    private FloatCrypto _StartNitroDurationPerLevel = new FloatCrypto(1f);
    public float StartNitroDurationPerLevel
    {
        get
        {
            return _StartNitroDurationPerLevel.Value;
        }
        set
        {
            _StartNitroDurationPerLevel.Value = value;
        }
    }
    /// <summary>
    /// One acceleration per start-boost level. InitParam fills at most these three slots whatever
    /// bStartNitroAccNum says, and creates a missing wrapper before assigning to it.
    /// </summary>
    public FloatCrypto[] StartNitroAccelPerLevel = new FloatCrypto[3];

    /// <summary>
    /// Cap on position sync sends within any one-second window. It comes from the high-rate
    /// interval, so 250 ms gives 4 per second.
    /// </summary>
    private FloatCrypto _MaxSyncNumPerSecond = new FloatCrypto(4);
    public float MaxSyncNumPerSecond
    {
        get
        {
            return _MaxSyncNumPerSecond.Value;
        }
        set
        {
            _MaxSyncNumPerSecond.Value = value;
        }
    }
    /// <summary>
    /// Minimum send rate. It comes from the low-rate interval, so 500 ms gives 2 per second, which
    /// means a send at least every 0.5 seconds once the countdown has begun.
    /// </summary>
    private FloatCrypto _MinSyncNumPerSecond = new FloatCrypto(2);
    public float MinSyncNumPerSecond
    {
        get
        {
            return _MinSyncNumPerSecond.Value;
        }
        set
        {
            _MinSyncNumPerSecond.Value = value;
        }
    }
    /// <summary>
    /// Set by UpdateSynchronization when the extrapolated X drifts too far, and cleared by the next
    /// send. The send still waits for room under MaxSyncNumPerSecond.
    /// </summary>
    [HideInInspector]
    public bool NeedQuickSync = false;

    /// <summary>
    /// Times of recent sends. UpdateSynchronization drops entries older than one second, so Count
    /// is the number of sends in the last second.
    /// </summary>
    private Queue<float> SyncSendTimeRecordQueue = new Queue<float>();        //同步位置信息发送时间记录;
    public float AISimulateTimeAfterSync = 2f;
    //导弹的攻击角度范围
    private FloatCrypto _MissleLockWidthRange = new FloatCrypto(6.25f);
    public float MissleLockWidthRange
    {
        get
        {
            return _MissleLockWidthRange.Value;
        }
        set
        {
            _MissleLockWidthRange.Value = value;
        }
    }

    private FloatCrypto _MissleLockAngleRange = new FloatCrypto(20f);
    public float MissleLockAngleRange
    {
        get
        {
            return _MissleLockAngleRange.Value;
        }
        set
        {
            _MissleLockAngleRange.Value = value;
        }
    }
    private FloatCrypto _MissleLockZRange = new FloatCrypto(8f);
    public float MissleLockZRange
    {
        get
        {
            return _MissleLockZRange.Value;
        }
        set
        {
            _MissleLockZRange.Value = value;
        }
    }
    //碰撞出现的粒子效果
    public GameObject SideCollisonEffect = null;
    public GameObject NpcSideCollisionEffect = null;
    //罗盘的长度
    private FloatCrypto _CompassLength = new FloatCrypto(9000f);
    /// <summary>
    /// Z span after which the world is shifted back toward the origin. Unlike most room values,
    /// InitParam copies it without dividing by 1000.
    /// </summary>
    public float CompassLength
    {
        get
        {
            return _CompassLength.Value;
        }
        set
        {
            _CompassLength.Value = value;
        }
    }
    /// <summary>
    /// How many whole CompassLength shifts have been applied. CompassWorld2Local and
    /// CompassLocal2World use it to convert between race distance and shifted scene z.
    /// </summary>
    private IntCrypto _CompassNum = new IntCrypto(0);
    public int CompassNum
    {
        get
        {
            return _CompassNum.Value;
        }
        set
        {
            _CompassNum.Value = value;
        }
    }
    //道具列表
    private List<irPickupItem> IitemList = new List<irPickupItem>();
    //风驰电掣开场动画
    public GameObject StartCamera = null;
    public GameObject irStartCountDown;
    public GameObject irFinishCountDown;
    //反作弊验收客户端专用，单机模式开场动画
    public float SingleModeStartCamTime = 2f;
    public float ThreateningWarningDistance = 300f;
    public float ThreateningWarningWidth = 8f;

    /// <summary>
    /// Set in Awake. The static bTutorialMode reads false while it is null.
    /// </summary>
    [HideInInspector]
    public static irItemRaceManager Instance;
    [HideInInspector]
    public bool bGetEndGameNotify = false;
    /// <summary>
    /// Every racer, local player included. UpdateRanking reorders it each frame, so after that runs
    /// the list position is the current place.
    /// </summary>
    [HideInInspector]
    public List<ssVehicle> Vehicles;
    /// <summary>
    /// Finish marker. It stays null until the player gets within 500 of FinishDistance, and after
    /// that it is never spawned again.
    /// </summary>
    private GameObject FinishPointInst = null;
    [HideInInspector]
    public Transform IRRootTrans;
    [HideInInspector]
    public Camera RearViewCameraInst;
    [HideInInspector]
    public irMissleCamera MissleViewCameraInst;

    /// <summary>
    /// Time of the last sync send. It drives both the minimum-rate check and the X extrapolation of
    /// LastSendPackage.
    /// </summary>
    private float LastSyncSentTime = 0f;
    [HideInInspector]   
    public bool CountDownBegan = false;
    /// <summary>
    /// Current mini-screen mode. SetMiniCamMode compares against it so that the change effect only
    /// plays on a real switch.
    /// </summary>
    private IR_MINI_CAMERA_MODE MiniCamMode;
    [HideInInspector]
    public GameObject StartCameraInst;
    //位置请求的间隔控制;
    private float fLastHelloDistance = 0.0f;
    /// <summary>
    /// These start at zero, so the first racing frame sends a hello request at once. After that the
    /// server's answer sets the next intervals.
    /// </summary>
    private float fLastHelloTime = 0.0f;
    private float fNextHelloTimeInterval = 0.0f;
    private float fNextHelloDistanceInterval = 0.0f;

    //道具可用数量
    private FloatCrypto LastDistance = new FloatCrypto(0);
    /// <summary>
    /// Last package sent. Extrapolating it shows where other clients should now believe this car
    /// is.
    /// </summary>
    private irTransferPackage LastSendPackage = null;
    /// <summary>
    /// One flag per server item slot (rows times items per row). A flag is cleared when this client
    /// spawns the item or the server reports it picked, so each slot spawns at most once. It stays
    /// null when InitParam gets no parameters.
    /// </summary>
    private bool[] ItemAvalable = null;

    #region 玩家技能
    /// <summary>
    /// Slot of each skill in the skill list. An entry is reset to -1 once GetSkillSlot reads it.
    /// </summary>
    Dictionary<IR_PLAYER_SKILL, int> playerSKillSlotDict = new Dictionary<IR_PLAYER_SKILL, int>();

    public void SetSkillSlot(IR_PLAYER_SKILL _type, int _slot)
    {
        playerSKillSlotDict[_type] = _slot;
    }

    //获取这个技能在技能列表中的下标
    public int GetSkillSlot(IR_PLAYER_SKILL _type)
    {
        // The read consumes the value: a second call returns -1 until SetSkillSlot stores the slot
        // again. A skill that was never set also gives -1.
        if (playerSKillSlotDict.ContainsKey(_type))//如果未使用过技能，return -1;
        {
            int temp = playerSKillSlotDict[_type];
            playerSKillSlotDict[_type] = -1;//使用了之后，必须初始化
            return temp;
        }
        return -1;
    }

    /// <summary>
    /// The setter logs every transition and warns when RACING is entered from any state other than
    /// START. The new value is assigned either way.
    /// </summary>
    [HideInInspector]
    public IR_GAME_STATE gameState
    {
        get {
            return _gameState;
        }
        set {
            if (_gameState != IR_GAME_STATE.IR_GAME_STATE_START && value == IR_GAME_STATE.IR_GAME_STATE_RACING)
            {
                ssLogger.LogWarning("error gamestate");
            }
            ssLogger.Log("old_gameState:" + _gameState + "  new_gameState:" + value);
            _gameState = value;
        }
    }
    private IR_GAME_STATE _gameState;



    /// <summary>
    /// The bounds are exclusive, so the NONE and MAX sentinels are both invalid.
    /// </summary>
    public bool IsValidSkill(IR_PLAYER_SKILL type)
    {
        return type > IR_PLAYER_SKILL.NONEPLAYERSKILL && type < IR_PLAYER_SKILL.MAXPLAYERSKILL;
    }

    /// <summary>
    /// The bounds are exclusive, so IR_ITEM_NONE and IR_ITEM_MAX are both invalid.
    /// </summary>
    public bool IsValidItem(IR_ITEM_TYPE type)
    {
        return type > IR_ITEM_TYPE.IR_ITEM_NONE && type < IR_ITEM_TYPE.IR_ITEM_MAX;
    }

    /// <summary>
    /// Damage type to item type. GetItemTypeByDamageType looks up by key, and
    /// GetDamageTypeByItemType scans the values and returns the first match. Damage types outside
    /// this map yield IR_ITEM_NONE.
    /// </summary>
    private Dictionary<DamageType, IR_ITEM_TYPE> DamageType2ItemType = new Dictionary<DamageType, IR_ITEM_TYPE>
        {
            {DamageType.ITEM_RACE_MISSLE, IR_ITEM_TYPE.IR_ITEM_MISSILES},
            {DamageType.ITEM_RACE_MINE, IR_ITEM_TYPE.IR_ITEM_MINE},
            {DamageType.ITEM_RACE_TURTLE, IR_ITEM_TYPE.IR_ITEM_DEFENSE}
        };

    /// <summary>
    /// Damage type to skill for the damaging skills, used by OnHostBeAttacked to route skill hits.
    /// Each skill appears once, so the reverse scan is unambiguous.
    /// </summary>
    private Dictionary<DamageType, IR_PLAYER_SKILL> DamageType2SkillType = new Dictionary<DamageType, IR_PLAYER_SKILL>
        {
            {DamageType.ITEM_RACE_LIGHTNING, IR_PLAYER_SKILL.IR_PLAYER_SKILL_LIGHTNING},//闪电
            {DamageType.ITEM_RACE_RUSH, IR_PLAYER_SKILL.IR_PLAYER_SKILL_RUSH},//急速
            {DamageType.ITEM_RACE_TORNADO, IR_PLAYER_SKILL.IR_PLAYER_SKILL_TORNADO},//龙卷风
            {DamageType.ITEM_RACE_GIANT, IR_PLAYER_SKILL.IR_PLAYER_SKILL_GIANT},//巨大化
        };

    /// <summary>
    /// Buffer type to skill. Every value is distinct, so GetBufferTypeBySkillType finds at most one
    /// buffer for a skill, or EBT_NONE.
    /// </summary>
    private Dictionary<EBufferType, IR_PLAYER_SKILL> BufferType2SkillType = new Dictionary<EBufferType, IR_PLAYER_SKILL>
        {
            {EBufferType.EBT_IR_SKILL_HIDE, IR_PLAYER_SKILL.IR_PLAYER_SKILL_HIDE},//隐身
            {EBufferType.EBT_IR_SKILL_RUSH, IR_PLAYER_SKILL.IR_PLAYER_SKILL_RUSH},//急速
            {EBufferType.EBT_IR_SKILL_COPY, IR_PLAYER_SKILL.IR_PLAYER_SKILL_COPY},//复制
            {EBufferType.EBT_IR_SKILL_FLY, IR_PLAYER_SKILL.IR_PLAYER_SKILL_FLY},//飞行
            {EBufferType.EBT_IR_SKILL_LIGHTNING, IR_PLAYER_SKILL.IR_PLAYER_SKILL_LIGHTNING},//闪电
            {EBufferType.EBT_IR_SKILL_TORNADO, IR_PLAYER_SKILL.IR_PLAYER_SKILL_TORNADO},//龙卷风
            {EBufferType.EBT_IR_SKILL_GIANT, IR_PLAYER_SKILL.IR_PLAYER_SKILL_GIANT}//巨大化
        };
    #endregion
    /// <summary>
    /// 因绑定roomid 有slot;
    /// </summary>
    public bool SinglePlayerMode
    {
        // Tutorial mode alone makes this true. UpdateItem and TryGenerateItem then spawn rows
        // locally without the server's distances or slot flags.
        get
        {
            if (bTutorialMode)
            {
                return true;
            }
            return false;
        }
    }

    //子弹射出后会挂在摄像机上一段时间;
    BulletBase CameraBullet = null;
    /// <summary>
    /// A launched missile is shown on the mini screen only after CameraBulletDelayTime seconds, and
    /// only if it is still active then. CameraBulletFlag marks that a switch is pending.
    /// </summary>
    float CameraBulletLaunchTime;
    public float CameraBulletDelayTime = 1f;
    bool CameraBulletFlag = false;

    /// <summary>
    /// Largest gap allowed between the actual X and the X extrapolated from the last package before
    /// a quick sync is forced.
    /// </summary>
    public float PosXQuickSyncThreahold = 20f;
    private float LastSyncSendStatisticsResult = 0;

    //倒数开始的时间
    private bool FinishCountBegan = false;

    /// <summary>
    /// Holds the first settlement received. ShowEndMenu ignores later ones, and the timeout
    /// coroutine checks it to decide between the end menu and an error popup.
    /// </summary>
    [HideInInspector]
    public MulMatchMailInfo MatchResult = null;

    /// <summary>
    /// Music volume saved when the countdown fade starts. ResumeBGMusicVolume restores it.
    /// </summary>
    private float ScrBgmVolume = 1f;          //原始背景音乐音量
    private bool bLoweringBGM = false;         //是否调低背景音乐音量中
    private float ReduceBGMTime = 0;         //开始调低背景音乐音量时间

    //比赛的整体参数;
    public virtual void InitParam(CSResMulEnterRoomPara para)
    {
        // Server values arrive as integer thousandths or milliseconds and are scaled here into the
        // wrapped properties. A null para leaves every default in place and ItemAvalable null.
        ssLogger.Log("irItemRaceManager InitParam");
        if (para != null)
        {
            // Send intervals come in milliseconds, and their reciprocal gives sends per second.
            // For example, 250 ms gives 1 / 0.25 = 4.
            MaxSyncNumPerSecond = 1f / ((float)para.dwHighUDPTranInterval / 1000f);
            MinSyncNumPerSecond = 1f / ((float)para.dwLowUDPTranInterval / 1000f);
            FinishDistance = para.dwTotalDistance;
            ItemNumPerRow = para.bItemNumPerRow;
            //首先把道具的可用数量设置为可用
            ItemAvalable = new bool[ItemNumPerRow * para.wGeneratePropNum];
            for (int i = 0; i != ItemAvalable.Length; ++i)
            {
                ItemAvalable[i] = true;
            }
            // Divided by 1000 to get scene units. For example, dwBalanceDis 50000 gives 50 and
            // dwBalanceWidth 5000 gives 5.
            BalanceDis = ((float)para.dwBalanceDis) / 1000;
            BalanceWidth = ((float)para.dwBalanceWidth) / 1000;
            MissleLockWidthRange = ((float)para.dwMissleLockWidthRange) / 1000;
            MissleLockAngleRange = ((float)para.dwMissleLockAngleRange) / 1000;
            MissleLockZRange = ((float)para.dwMissleLockZRange) / 1000f;
            StartNitroDurationPerLevel = ((float)para.dwStartNitroDurationPerLevel) / 1000;
            // Server levels beyond the three local slots are skipped rather than written.
            for (int i = 0; i != para.bStartNitroAccNum; ++i)
            {
                if (i < StartNitroAccelPerLevel.Length)
                {
                    if (StartNitroAccelPerLevel[i] == null)
                    {
                        StartNitroAccelPerLevel[i] = new FloatCrypto();
                    }
                    StartNitroAccelPerLevel[i].Value = ((float)para.StartNitroAcc[i]) / 1000f;
                }
            }
            CompassLength = para.dwCompassLength;
        }
    }

    void Awake()
    {
        ssLogger.Log("irItemRaceManager Awake");
        // The stats manager is created here and destroyed in OnDestroy, and Update calls it only
        // while its Instance exists.
        irStatMgr.Create();
        gameState = IR_GAME_STATE.IR_GAME_STATE_START;
        // The root must exist before the screen effect object below is parented to it. Everything
        // spawned later also hangs under it.
        CreateRootTrans();
        if (ScreenEffectMgr != null)
        {
            GameObject obj = GameObject.Instantiate(ScreenEffectMgr) as GameObject;
            if (obj != null)
            {
                obj.transform.parent = IRRootTrans;
            }
        }
        
        //初始化参数
        InitParam(irItemRaceInfo.ResMulEnterRoom);

        ssGameWorld.gameMode = ssGameWorld.GameMode.GAMEMODE_ITEM_RACE;
        // Instance is set only after InitParam, so bTutorialMode reads false for the code above
        // this line.
        Instance = this;
        CheckConfig();
        // PickupItem is dereferenced here even when CheckConfig has just logged it as missing.
        PickupItemPool = PickupItem.GetComponent<ssObjectPool>();

        MatchResult = null;
    }

    void OnDestroy()
    {
        irStatMgr.Destroy();
    }

    void Start()
    {
       
        //生成物品表
        if (irItemRaceInfo.ResMulEnterRoom != null && (irItemRaceInfo.ResMulEnterRoom.dwRoadBlockID > 0) && !bTutorialMode)
        {
            //初始化赛道的站点参数
            ssTrackManager.Instance.InitStationItemGereateMgr(irItemRaceInfo.ResMulEnterRoom.dwRoadBlockID);
        }

        irItemRaceInfo.bAntiCheatResult = false;
        //加载赛车场景;

        ssAudioManager.PlayBGM(BGStatus.BGS_GAME_ItemRaceBegin, true);
        ssLogger.Log("irItemRaceManager Start");
        // The tutorial builds its NPC and the player locally. Otherwise the cars come from the
        // server's match data.
        if (bTutorialMode)
        {
            InitTutorialMode();
        }
        else if (SinglePlayerMode)
        {
            InitSingleMode();
        }
        else
        {
            GenerateVehicles();
        }

        // rearview mirror;
        InitRearViewCamera();

        //missle camera;
        InitMissleViewCamera();

        //初始化特殊镜头
        InitSpecialCamera();

        // Skill buttons are set up after the vehicles, so the player's skills are known by then.
        if (MenuComponent<MenuInGameIR>.HasInstance)
        {
            MenuComponent<MenuInGameIR>.Instance.irInitSkillButtons();
        }
        // The two per-frame attack record dictionaries are created here. LateUpdate and
        // OnHostBeAttacked treat a null slot as having no records.
        if (AttackRecords != null)
        {
            for (int i = 0; i != AttackRecords.Length; ++i)
            {
                AttackRecords[i] = new Dictionary<UnityEngine.GameObject, List<Protocol.IR_ITEM_RESULT>>();
            }
        }
    }
    /// <summary>
    /// Plays the opening camera animation and disables the main camera. StartCountDownBegin
    /// re-enables the main camera and destroys this instance. If no animated start camera exists,
    /// only an error is logged and the main camera stays on.
    /// </summary>
    public void OnCameraSetup()
    {
        if (bTutorialMode)
        {
            return;
        }
        int PlayerNum = GetTotalPlayerNum();
        if (StartCamera != null)
        {
            StartCameraInst = GameObject.Instantiate(StartCamera) as GameObject;
            if (StartCameraInst)
            {
                StartCameraInst.transform.parent = IRRootTrans;
                Animation anim = StartCameraInst.animation;
                if (anim)
                {
                    // The player camera is disabled only once an animation is known to exist, so a
                    // bad prefab never leaves the screen without a camera.
                    ssGameWorld.Instance.CurCamera.enabled = false;//先禁掉默认摄像头，等动画播放完再启用
                    anim.Play();
                    return;
                }
            }
        }
        ssLogger.LogErrorFinalDistribution("InitStartCamera: start camera config error! ");
    }

    public bool IsDebugMode()
    {
        if (bTutorialMode)
        {
            return false;
        }
        return false;
    }

    private void InitSingleMode()
    {
    }

    //生成摄像机挡摄像头的特效
    private void InitRearViewCamera()
    {
        if(EnableRearViewCam)
        { 
        GameObject obj = GameObject.Instantiate(RearViewCamera) as GameObject;
        CollisionBehaviour.ColliderDesc desc = ssPlayerVehicle.Instance.GetVehicleBodyColliderDesc();
        // Puts the mirror camera at the back face of the body collider: offset z minus extent z.
        // For example, an offset of 0.5 and an extent of 2 give local z -1.5. With no collider
        // description it sits at the car's origin.
        Vector3 pos = desc != null ? new Vector3(0, 0, desc.Offset.z - desc.Extent.z) : Vector3.zero;
        ssUtil.Attach2Parent(obj.transform, ssPlayerVehicle.Instance.CachedTM, pos);
        RearViewCameraInst = obj.GetComponent<Camera>();
        }
    }

    private void InitMissleViewCamera()
    {
        ssLogger.Log("InitMissleViewCamera");
        if (EnableMissleViewCam)
        {
            GameObject cameraObj = GameObject.Instantiate(MissleViewCamera.gameObject) as GameObject;
            ssLogger.Log("cameraObj " + cameraObj);
            //roll back to old impl because the missle camera may follow the track;
            cameraObj.transform.parent = IRRootTrans;
            // The missile camera hangs under the race root, not the car, so compass shifts move it
            // with the track. It starts disabled until SetMiniCamMode switches to WEAPON.
            MissleViewCameraInst = cameraObj.GetComponent<irMissleCamera>();
            MissleViewCameraInst.Disalbe();
        }
    }
    private void InitSpecialCamera()
    {
        // The array always has Max entries. An entry stays null where no prefab was given or the
        // prefab has no Camera.
        SpecialCameraInst = new Camera[(int)SpecialCameraType.Max];
        for (int i = 0; i < SpecialCamera.Length && i < (int)SpecialCameraType.Max; ++i)
        {
            GameObject cameraObj = GameObject.Instantiate(SpecialCamera[i]) as GameObject;
            if (cameraObj)
            {
                SpecialCameraInst[i] = cameraObj.GetComponentInChildren<Camera>();
				if (SpecialCameraInst[i])
                {
                    SpecialCameraInst[i].useOcclusionCulling = false;
                    // Special cameras start disabled with occlusion culling off.
                    SpecialCameraInst[i].enabled = false;
                }
            }
        }
    }

    public void SetMiniCamMode(IR_MINI_CAMERA_MODE mode)
    {
        // The switch effect plays only on a real mode change and only when the in-game menu
        // exists.
        if (MiniCamMode != mode && MenuComponent<MenuInGameIR>.HasInstance)
        {
            MenuComponent<MenuInGameIR>.Instance.ShowRearviewMirrorChangeEffect(true);
        }
        MiniCamMode = mode;
        // WEAPON swaps the rear mirror for the missile camera. Every other mode turns the rear
        // mirror back on and leaves the missile camera as it is.
        if (MiniCamMode == IR_MINI_CAMERA_MODE.IR_MINI_CAMERA_MODE_WEAPON)
        {
            RearViewCameraInst.enabled = false;
            MissleViewCameraInst.Enable();
        }
        else
        {
            RearViewCameraInst.enabled = true;
        }
    }

    public void OnHostBulletLaunch(BulletBase bullet, bool bMiddle)
    {
        ssLogger.Log("OnHostMissleLaunch");
        // Clearing the flag first drops any missile still waiting from an earlier launch, so only
        // the newest one can take over the screen.
        CameraBulletFlag = false;
        if (bullet && !ssPlayerVehicle.Instance.IsPlayingRootAnimation("PlayerCar_Hit02"))
        {
            // A mine switches the screen at once, but only if an enemy is behind. A missile needs
            // an enemy ahead and waits out the delay in UpdateMissleCamera. Nothing happens while
            // the hit animation plays.
            if (bullet.bulletMine)
            {
                if (ssPlayerVehicle.Instance.irGetNearestTailEnemy(0f) != null)
                {
                    if (bMiddle)
                    {
                        MissleViewCameraInst.SetObserveTarget(bullet, IR_MINI_CAMERA_FOLLOW_MODE.IR_MINI_CAMERA_FOLLOW_MODE_MINE);
                    }
                    MissleViewCameraInst.AddListenTarget(bullet);
                    SetMiniCamMode(IR_MINI_CAMERA_MODE.IR_MINI_CAMERA_MODE_WEAPON);
                }
            }
            else if(ssPlayerVehicle.Instance.irGetNearnestHeadEnemy(0f)!=null)
            {
                // The missile is only remembered here. The screen switch happens later in
                // UpdateMissleCamera.
                CameraBullet = bullet;
                CameraBulletLaunchTime = Time.time;
                CameraBulletFlag = true;
                if (bMiddle)
                {
                    MissleViewCameraInst.SetObserveTarget(bullet, IR_MINI_CAMERA_FOLLOW_MODE.IR_MINI_CAMERA_FOLLOW_MODE_MISSLE);
                }
                MissleViewCameraInst.AddListenTarget(bullet);
            }
        }
    }

    /// <summary>
    /// Passes the explosion to the missile camera so it can react to the target it is following.
    /// </summary>
    public void OnHostBulletExplode(BulletBase target)
    {
        if (MissleViewCameraInst != null)
        {
            MissleViewCameraInst.OnTargetExplode(target);
        }
    }

    private void UpdateMissleCamera()
    {
        // Fires once per launch. The flag is cleared before the check, so a missile that is
        // already inactive never switches the screen.
        if (CameraBulletFlag && (Time.time > CameraBulletLaunchTime + CameraBulletDelayTime))
        {
            CameraBulletFlag = false;
            if (CameraBullet && CameraBullet.gameObject.active)
            {
                SetMiniCamMode(IR_MINI_CAMERA_MODE.IR_MINI_CAMERA_MODE_WEAPON);
            }
        }
    }

    
    #region 初始化地图元素
    private ssObjectPool PickupItemPool = null;

    /// <summary>
    /// The root hangs under the compass, so a compass shift moves everything under it.
    /// MoveCompassObjs shifts its children rather than the root itself.
    /// </summary>
    void CreateRootTrans()
    {
        ssLogger.Log("irItemRaceManager CreateRootTrans");

        GameObject obj = new GameObject();
        IRRootTrans = obj.transform;
        IRRootTrans.position = Vector3.zero;
        IRRootTrans.rotation = Quaternion.identity;
        IRRootTrans.parent = ssGameWorld.Instance.Compass;
        obj.name = "ItemRaceRoot";
    }

    void GenerateVehicles()
    {
        Vector3 pos = Vector3.zero;
        ssVehicle vehicle = null;


        if (!SinglePlayerMode)
        {
            CSResGetMulMatchingResultPara MyMatchData = irPVPMatchData.MatchingResult;

            if (MyMatchData != null)
            {
                ssLogger.Log("GenerateVehicles  dwRivalNum:" + MyMatchData.dwRivalNum);
                // Rivals are generated first, each from its match entry. The local player is added
                // last.
                for (int i = 0; i < MyMatchData.dwRivalNum; i++)
                {
                    STPVPPlayerGameData playerData = MyMatchData.astSTPVPPlayerGameData[i];
                    //NPC;
                    vehicle = ssNPCVehicleManager.Instance.SimpiledGenerateNpc(pos, playerData.dwPVPGameVehicleID, playerData.dwPlayerUID, StringUtility.UTF8BytesToString(ref playerData.szName));
                    vehicle.transform.parent = ssGameWorld.Instance.Compass;
                    vehicle.irInitParams(playerData);
                    Vehicles.Add(vehicle);
                }
                //player;
                vehicle = ssPlayerVehicle.Instance;
                vehicle.UID = ssPlayerInfo.ID;
                vehicle.VehicleName = ssPlayerInfo.NickName;
                // If the match data belongs to another account the game kicks off and returns. The
                // rivals are already in Vehicles by then, but the player is not.
                if (MyMatchData.stMyPVPGameData.dwPlayerUID != ssPlayerInfo.ID)                                                                                                                                              //对比reset;
                {
                    ssGame.Instance.KickOff(Localization.instance.Get("ErrInvalidLogin"), false);
                    return;
                }
                
                vehicle.irInitParams(MyMatchData.stMyPVPGameData);
                Vehicles.Add(vehicle);
            }
        }
    }

    /// <summary>
    /// Only logs when the pickup prefab is missing. Awake continues either way.
    /// </summary>
    void CheckConfig()
    {
        ssLogger.Log("irItemRaceManager CheckConfig");
        if (PickupItem == null)
        {
            ssLogger.LogErrorFinalDistribution("irItemRaceManager: missing config at PickupItem");
            return;
        }
    }
    #endregion

    #region 事件相应
    /// <summary>
    /// Items and the finish point are placed from this frame's distance before ranking and sync
    /// read positions. The compass shift runs last, so it moves objects after every other step has
    /// used them.
    /// </summary>
    void Update()
    {
        if (bTutorialMode)
        {
            irItemRaceTutorialMgr.Update();
        }
        UpdateItem();
        UpdateFinishPoint();
        UpdateRanking();
        UpdateSynchronization();
        UpdateMissleCamera();
        UpdateMulHelloCurRacerInfoReqesting();
        UpdateReduceBGMusicVolume();
        if (irStatMgr.Instance != null)
        {
            irStatMgr.Instance.Update();
        }
        UpdateCompass();
    }

    void UpdateSynchronization()
    {
        // Dropping sends older than one second keeps Count equal to the sends in the last second,
        // and this is what MaxSyncNumPerSecond is compared against.
        while (SyncSendTimeRecordQueue.Count > 0 && Time.time > SyncSendTimeRecordQueue.Peek() + 1f)
        {
            SyncSendTimeRecordQueue.Dequeue();
        }
        if (LastSendPackage != null)
        {
            float curPosX = ssPlayerVehicle.Instance.transform.position.x;
            float sendVecX = LastSendPackage.iVecX / 1000f;
            // Position and velocity travel as thousandths. For example, iPosX 2000 and iVecX 1000
            // with 1.5 seconds elapsed give 2 + 1.5 = 3.5. If the car is now at 25, the gap of
            // 21.5 exceeds the default threshold of 20 and forces a quick sync.
            float extrapsedPosX = LastSendPackage.iPosX / 1000f + (Time.time - LastSyncSentTime) * sendVecX;
            if (Mathf.Abs(extrapsedPosX - curPosX) > PosXQuickSyncThreahold)
            {
                NeedQuickSync = true;
            }
        }
        // Nothing is sent before the start countdown. After that a send needs room under the
        // per-second cap.
        if (CountDownBegan && SyncSendTimeRecordQueue.Count < MaxSyncNumPerSecond)
        {
            // With the defaults 4 and 2, a routine send happens every 0.5 seconds, and quick syncs
            // can add up to two more within any second.
            if (NeedQuickSync || Time.time > LastSyncSentTime + 1f / MinSyncNumPerSecond)
            {
                NeedQuickSync = false;
                LastSendPackage = ssPlayerVehicle.Instance.irGetSyncInfo();
                irItemRaceInfo.RequestTransferPackage(ref LastSendPackage);
                LastSyncSentTime = Time.time;
                SyncSendTimeRecordQueue.Enqueue(Time.time);
            }
        }
    }

    /// <summary>
    /// The package goes to the first car with a matching UID. An unknown guid is ignored.
    /// </summary>
    public void OnReceiveSyncInfo(uint guid, ref irTransferPackage package)
    {
        foreach (ssVehicle vehicle in Vehicles)
        {
            if (vehicle && vehicle.UID == guid)
            {
                vehicle.irSetSyncInfo(ref package);
                break;
            }
        }
    }

    private void UpdateFinishPoint()
    {
        if (FinishPointInst == null)
        {
            // Spawns the finish once the player is within 500 of it. For example, with
            // FinishDistance 10000 it appears at distance 9500.
            if (ssGameWorld.Instance.fCurDistance >= FinishDistance - 500)
            {
                Vector3 localPos = new Vector3(0, 0, FinishDistance);
                // Converts race distance to shifted scene z. For example, with CompassLength 9000
                // and CompassNum 1, z 10000 becomes 1000.
                Vector3 compassPos = CompassWorld2Local(localPos);
                FinishPointInst = FinishPoint.GetComponent<ssObjectPool>().RuntimePool.Alloc(compassPos,UnityEngine.Quaternion.identity,-1);
                FinishPointInst.transform.parent = IRRootTrans;
            }
        }
    }

    private  void UpdateItem()
    {
        if (bTutorialMode)                                                                            //新手引导关卡需要 特殊 处理，都是自己定制的;
        {
            return;
        }

        // The look-ahead point is 500 beyond the player's distance. Rows spawn once this point
        // passes their position.
        float GeneralYByDistance = ssGameWorld.Instance.fCurDistance + 500f;
        if (SinglePlayerMode)
        {
            // One row per 500 units of progress, placed at the look-ahead point. Row 0 spawns
            // immediately because 500 times 0 is 0.
            if (GeneralYByDistance > 500f * CurrentItemRowIndex)//500是一行的间隔;
            {
                GenerateItemRow(GeneralYByDistance);
            }
        }
        else
        {
            // Multiplayer rows sit at server-given distances. At most one row spawns per frame,
            // and nothing spawns once wGeneratePropNum rows exist.
            var ResMulEnterRoom = irItemRaceInfo.ResMulEnterRoom;
            if ((ResMulEnterRoom != null) && (CurrentItemRowIndex < ResMulEnterRoom.wGeneratePropNum))
            {
                // Any row whose distance the look-ahead has already passed is still placed at its
                // own server distance, not at the look-ahead point.
                float GeneratePropDistanceLocal = ResMulEnterRoom.GenPropDistance[CurrentItemRowIndex];
                if (GeneralYByDistance > GeneratePropDistanceLocal)
                {
                    GenerateItemRow(GeneratePropDistanceLocal);
                }
            }
        }
    }

    /// <summary>
    /// 生成一排
    /// </summary>
    /// <param name="PosZ"></param>
    void GenerateItemRow(float PosZ)
    {
        // The row counter advances before placing, so UpdateItem moves on to the next threshold or
        // distance even if every slot in this row is taken.
        CurrentItemRowIndex++;
        float Left = 0.0f;
        float Right = 0.0f;
        // Row width depends on the item count: one item sits at x 0, two go at -5 and 5, and three
        // or more spread from -10 to 10. For example, four items land at -10, -3.33, 3.33 and 10.
        if (ItemNumPerRow == 2)
        {
            Left = -5f;
            Right = 5f;
        }
        else if (ItemNumPerRow >= 3)
        {
            Left = -10f;
            Right = 10f;
        }
        for (int i = 0; i < ItemNumPerRow; i++)
        {
            //计算这一个的位置
            float PosX = CalcSpread(Left, Right, i, ItemNumPerRow);
            TryGenerateItem(PosZ, PosX);
        }
    }

    /// <summary>
    /// 左边，右边，总共几个，是第几个
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    /// <param name="index"></param>
    /// <param name="total"></param>
    /// <returns></returns>
    public float CalcSpread(float left, float right, int index, int total)
    {
        // Spreads positions evenly from left to right inclusive. Example: left -10, right 10,
        // total 3 gives -10, 0, 10. With total 5 the step is 5. A single one sits in the middle.
        if (total <= 1)
            return (left + right) / 2;
        // The step between neighbours divides the span by the number of gaps, one less than the
        // item count.
        float Radio = (right - left) / (total - 1);
        return left + Radio * index;
    }

    void TryGenerateItem(float PosZ, float PosX)
    {
        if (SinglePlayerMode)
        {
            GenerateItem(PosZ, PosX);
        }
        else
        {
            // A slot spawns only while its flag is still set. Out-of-range indexes and a null
            // ItemAvalable spawn nothing.
            if (ItemAvalable != null && CurrentItemIndex < ItemAvalable.Length && ItemAvalable[CurrentItemIndex])
            {
                ItemAvalable[CurrentItemIndex] = false;
                GenerateItem(PosZ, PosX);
            }
            // The index advances even for skipped slots, so later items keep the slot numbers the
            // server uses. In single-player mode it is not advanced.
            CurrentItemIndex++;
        }
    }

    /// <summary>
    /// Subtracts the shifts done so far, turning race distance into current scene z.
    /// CompassLocal2World is its inverse.
    /// </summary>
    public Vector3 CompassWorld2Local(Vector3 worldPos)
    {
        worldPos.z = worldPos.z - CompassLength * CompassNum;
        return worldPos;
    }

    public Vector3 CompassLocal2World(Vector3 localPos)
    {
        localPos.z = localPos.z + CompassLength * CompassNum;
        return localPos;
    }

    void GenerateItem(float PosZ, float PosX)
    {
        Vector3 localPos = new Vector3(PosX, 0, PosZ);
        Vector3 compassPos = CompassWorld2Local(localPos);
        // The pool supplies the object at the converted position. SyncAllColliders then updates
        // the collider state for the new placement.
        GameObject obj = PickupItemPool.Alloc(compassPos, UnityEngine.Quaternion.identity, -1);
        irPickupItem Item = obj.GetComponent<irPickupItem>();
        if (Item)
        {
            Item.SyncAllColliders();
            Item.transform.parent = IRRootTrans;
            Item.ItemIndex = CurrentItemIndex;

            //添加道具到列表里
            AddItem2List(Item);
        }
    }

    //添加道具到列表里
    private void AddItem2List(irPickupItem pickup)
    {
        // Pooled objects can come back, so entries are matched by gameObject to keep one list
        // entry per pickup. A reused object keeps its entry, and its ItemIndex is overwritten by
        // GenerateItem.
        bool hasExist = false;
        foreach (irPickupItem itemTmp in IitemList)
        {
            if (itemTmp && itemTmp.gameObject == pickup.gameObject)
            {
                hasExist = true;
                break;
            }
        }
        if (!hasExist)
        {
            IitemList.Add(pickup);
        }
    }

    /// <summary>
    /// Re-parents the race root under whatever Compass object the world now uses.
    /// </summary>
    public void OnUpdateCompass()
    {
        IRRootTrans.parent = ssGameWorld.Instance.Compass;
    }


    /// <summary>
    /// 实时更新玩家的排名位置
    /// </summary>
    public void UpdateRanking()
    {
        // Ranks stay untouched until the start state has passed.
        if (gameState == IR_GAME_STATE.IR_GAME_STATE_START)
        {
            return;
        }
        // Pairwise swap sort with three rules. Finished cars come first, ordered by their finish
        // rank. Unfinished cars come after, with the larger z first. For example, A finished with
        // rank 1, B at z 500 and C at z 800 are sorted A, C, B.
        for (int i = 0; i < Vehicles.Count; i++)
        {
            for (int j = i; j < Vehicles.Count; j++)
            {
                //已经结束比赛的换后面
                if ((!Vehicles[i].irFinishedStatus && Vehicles[j].irFinishedStatus) ||
                    (Vehicles[i].irFinishedStatus && Vehicles[j].irFinishedStatus && Vehicles[i].irPlayerRank > Vehicles[j].irPlayerRank) ||
                    ((!Vehicles[i].irFinishedStatus && !Vehicles[j].irFinishedStatus) && Vehicles[i].Position.z < Vehicles[j].Position.z))
                {
                    ssVehicle tmp = Vehicles[i];
                    Vehicles[i] = Vehicles[j];
                    Vehicles[j] = tmp;
                }
            }
        }
        //根据结束的成绩安排位置
        for (int i = 0; i < Vehicles.Count; i++)
        {
            // Only unfinished cars take their list place as rank. Finished cars keep the rank set
            // in OnPlayerFinished, so in the example C gets rank 2 and B rank 3.
            if (!Vehicles[i].irFinishedStatus)
            {
                Vehicles[i].irPlayerRank = i + 1;
            }
        }
    }

    //比赛结束的倒数
    public void FinishCountDownBegin()
    {
        // The flag makes the finish countdown start once, whichever finisher triggers it first.
        if (!FinishCountBegan)
        {
            gameState = IR_GAME_STATE.IR_GAME_STATE_OVER_COUNTING;
            GameObject obj = GameObject.Instantiate(irFinishCountDown) as GameObject;
            if (MenuComponent<MenuInGameIR>.HasInstance)
            {
                obj.transform.parent = MenuComponent<MenuInGameIR>.Instance.transform.Find("Center");
            }
            FinishCountBegan = true;
        }
    }

    //当到达结束点的时候，倒数结束
    public void OnFinishCountDownOver()
    {
        // The tutorial hands its ending to the tutorial manager and skips settlement.
        if (bTutorialMode)
        {
            irItemRaceTutorialMgr.PreEnterTutorialStep(ENMIRTUTORIALMODE.Finish_Talk, 0f, 1f);
            return;
        }
        ssLogger.Log("OnFinishCountDownOver_" + Time.time);
        gameState = IR_GAME_STATE.IR_GAME_STATE_OVER;
        // With no settlement yet, a loading screen shows and the timeout coroutine begins. The
        // settlement may still arrive through ShowEndMenu meanwhile.
        if (MatchResult == null)//在10秒后保护，防止没有回包依然没有结算界面;
        {
            MenuLoading.ForceCreate = true;
            MenuLoading.Create(Localization.instance.Get("Settlement"));
            MenuLoading.ForceCreate = false;
            StartCoroutine(GetEndGameNotifyTimeOut());
        }
        
        if (MenuComponent<MenuInGameIR>.HasInstance && ssPlayerVehicle.Instance)
        {
            // A player who has not finished gets the race-over screen with rank 0.
            if (!ssPlayerVehicle.Instance.irFinishedStatus)
            {
                MenuComponent<MenuInGameIR>.Instance.OnRaceOver(0);
            }
        }
    }

    public IEnumerator GetEndGameNotifyTimeOut()
    {
        // After 10 seconds without a result or end menu, the race result mail is requested again.
        yield return new WaitForSeconds(10f);
        if (Instance && ssGameWorld.Instance && !MenuComponent<irMenuEndIR>.HasInstance && MatchResult == null)
        {
            ssLogger.Log("GetEndGameNotifyTimeOut_RequestGetRaceResultMail" + Time.time);
            irItemRaceInfo.RequestGetRaceResultMail();
        }
        // After 5 more seconds, the wait ends with a timeout popup if there is still no result. If
        // a result has arrived but no end menu is showing, the end menu is shown. The Instance and
        // world checks stop this from acting after the scene has been left.
        yield return new WaitForSeconds(5f);
        if ((Instance && ssGameWorld.Instance && !MenuComponent<irMenuEndIR>.HasInstance))
        {
            ssLogger.Log("GetEndGameNotifyTimeOut_" + Time.time);
            if (MatchResult == null)
            {
                MenuLoading.ReleaseObject();
                MenuPopUp.Create(MenuPopUp.eStyle.Done, LeaveGameToHome, null, Localization.instance.Get("GetItemRaceResultTimeOut"));
            }
            else//render end menu if there is match result;
            {
                RealShowEndMenu();
            }
        }
    }

    /// <summary>
    /// Leave the race for the home screen.
    /// </summary>
    public static void LeaveGameToHome()
    {
        RealLeaveGame(ViewGarage.UIState.HOME);
    }

    public static void LeaveGameToFriendIR()
    {
        RealLeaveGame(ViewGarage.UIState.MENU_FRIEND_IR);
    }

    /// <summary>
    /// Clears the race data and flags the race result for checking. It then unpauses, loads the
    /// garage at the chosen screen, starts the refill timers and resets the network manager.
    /// </summary>
    public static void RealLeaveGame(ViewGarage.UIState eUiState = ViewGarage.UIState.MENU_FRIEND_IR)
    {
        //在这里退出比赛.的时候也要清空数据
        irItemRaceInfo.Clear();
        //设置一下需要对比道具生成时间
        irItemRaceInfo.bNeedCheckItemRaceResult = true;
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.UnLoadVoicesAndEffects();
        }
        if (ssGame.Instance)
        {
            ssGame.Instance.PauseImmediatelly(false);
        }
        ViewGarage.m_CurrentUIState = eUiState;
        ssSceneLoader.LoadGarageScene(null, null);

        //开始体力和耐久恢复计时
        ssHeartData.StartRefillTireTiming();
        ssEnergyData.StartRefillEnergyTiming();
        dwPhysicalPointDate.StartRefillPhysicalPointTiming();

        //服务器不确定是否会先发game over　rsp,导致不能初始化棋牌库(对战中恢复成初始默认的值);
        if (irNetworkManager.Instance)
        {
            // The network manager is reset here because the server may not have sent its game-over
            // reply yet.
            irNetworkManager.Instance.Reset();
        }
    }

    //当收到服务器的结算信息的时候，显示菜单
    public void ShowEndMenu(MulMatchMailInfo stMatchResult)
    {
        ssLogger.Log("ShowEndMenu + " + stMatchResult.bPlayerNum);
        // Only the first settlement is stored. It shows at once when the in-game menu exists and
        // is not showing the finish result. Otherwise it waits for a later RealShowEndMenu call.
        if (MatchResult == null) //防止收到一样的包两次;
        {
            MatchResult = stMatchResult;
            if (MenuComponent<MenuInGameIR>.Instance && !MenuComponent<MenuInGameIR>.Instance.bShowFinishResult())
            {
                RealShowEndMenu();
            }
        }
    }

    /// <summary>
    /// Does nothing without a result. Otherwise it turns off both mini cameras, loads the end menu
    /// and clears the race data.
    /// </summary>
    public void RealShowEndMenu()
    {
        ssLogger.Log("RealShowEndMenu");
        if (MatchResult != null)
        {
            if (MissleViewCameraInst)
            {
                MissleViewCameraInst.Disalbe();
            }
            if (RearViewCameraInst)
            {
                RearViewCameraInst.enabled = false;
            }
            ssGameWorld.Instance.LoadEndMenu();
            irItemRaceInfo.Clear();
        }
    }

    /// <summary>
    /// Reports loading complete to the server after a one-second delay.
    /// </summary>
    public IEnumerator OnLoadComplete()
    {
        ssLogger.Log("OnLoadComplete");
        yield return new WaitForSeconds(1.0f);
        irItemRaceInfo.RequestMulLoadComplete();
    }


    //开始倒数
    public void StartCountDownBegin()
    {
        // Outside the tutorial, this hands the view from the opening camera back to the player
        // camera.
        if (!bTutorialMode)
        {
            ssGameWorld.Instance.CurCamera.enabled = true;//start camera end，enable playercarcam;
            GameObject.Destroy(StartCameraInst);
        }

        // The music starts fading during the countdown, and OnStartCountDownOver restores it.
        StartReduceBGMusicVolume();

        // The player car is started before the countdown object is created.
        if (ssPlayerVehicle.Instance != null)
        {
            ssPlayerVehicle.Instance.RealStartGame();
        }

        // The countdown object goes under the menu's Center node when the menu exists. Otherwise
        // it stays at the scene root.
        GameObject obj = GameObject.Instantiate(irStartCountDown) as GameObject;
        if (MenuComponent<MenuInGameIR>.HasInstance)
        {
            obj.transform.parent = MenuComponent<MenuInGameIR>.Instance.transform.Find("Center");
        }
        //设置回调
        irQTEBase qte = obj.GetComponent<irQTEBase>();
        // The countdown works as a timing input. Its input, result and pre-activation callbacks
        // are the three irQTE handlers below.
        if (qte)
        {
            qte.SetHandlers(irQTEHandleInput, irQTEHandleResult, irQTEHandlePreActive);
            qte.Activate();
        }
        // Tire dust stays on during the countdown and is switched off when it ends.
        EnableTireDust(true);
        // Setting this flag enables the position sync sends in UpdateSynchronization.
        CountDownBegan = true;
    }

    /// <summary>
    /// The volume to restore is taken only at the first call. A repeated call while fading does not
    /// overwrite it.
    /// </summary>
    public void StartReduceBGMusicVolume()
    {
        if (!bLoweringBGM)
        {
            ScrBgmVolume = ssAudioManager.BgmVolume;
            bLoweringBGM = true;
            ReduceBGMTime = Time.time;
        }
    }

    void UpdateReduceBGMusicVolume()
    {
        if (bLoweringBGM)
        {
            // Linear fade over 3 seconds, floored at 10 percent of the saved volume. For example,
            // after 1.5 seconds it plays at 0.5 times, and from 2.7 seconds on at 0.1 times.
            ssAudioManager.BgmVolume = ScrBgmVolume * Mathf.Clamp(1f - (Time.time - ReduceBGMTime)/3f, 0.1f, 1f);
        }
    }

    /// <summary>
    /// Restores the saved volume only if a fade is active. Otherwise it leaves the volume alone.
    /// </summary>
    void ResumeBGMusicVolume()
    {
        if (bLoweringBGM)
        {
            bLoweringBGM = false;
            ReduceBGMTime = 0;
            ssAudioManager.BgmVolume = ScrBgmVolume;
        }
    }

    /// <summary>
    /// Turns the dust buffer on or off on every car that has a buffer manager. Null cars are
    /// skipped.
    /// </summary>
    public void EnableTireDust(bool enable)
    {
        foreach (ssVehicle vehicle in Vehicles)
        {
            if (vehicle != null && vehicle.irBufferMgr)
            {
                if (enable)
                {
                    vehicle.irBufferMgr.ActiveBuffer(EBufferType.EBT_IR_ITRE_DUST, true);
                }
                else
                {
                    vehicle.irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_ITRE_DUST);
                }
            }
        }
    }

    /// <summary>
    /// Any key press or touch this frame counts as input.
    /// </summary>
    public bool irQTEHandleInput()
    {
        return Input.anyKeyDown || Input.touchCount > 0;
    }
    //启动比赛 倒数表现
    public void irQTEHandleResult(IR_RACESTART_QTERESULT result, uint guid)
    {
        // The result applies to the car with that guid, which need not be the local player.
        ssLogger.Log("irQTEHandleResult: " + result);
        ssVehicle racer = GetPlayerByGUID(guid);
        if (racer && racer.irBufferMgr)
        {
            irStartNitroBuffer Buffer = racer.irBufferMgr.GetBufferItem(EBufferType.EBT_IR_SKILL_START_NITRO) as irStartNitroBuffer;
            if (Buffer != null)
            {
                // The start-boost level is the numeric value of the result enum.
                Buffer.SetLevel((int)result);
            }
        }
        // Only the local player's result shows a talk bubble and is sent to the server and the
        // stats.
        if (guid == ssPlayerInfo.ID)
        {
            if (MenuComponent<MenuInGameIR>.HasInstance)
            {
                if (result == IR_RACESTART_QTERESULT.IR_RACESTART_QTERESULT_PERFRCT)
                {
                    MenuComponent<MenuInGameIR>.Instance.ShowTalkBubble(ETalkBubbleType.ETBT_PERFECT);
                }
                else if (result == IR_RACESTART_QTERESULT.IR_RACESTART_QTERESULT_GOOD)
                {
                    MenuComponent<MenuInGameIR>.Instance.ShowTalkBubble(ETalkBubbleType.ETBT_GREAT);
                }
                else if (result == IR_RACESTART_QTERESULT.IR_RACESTART_QTERESULT_FAIL)
                {
                    MenuComponent<MenuInGameIR>.Instance.ShowTalkBubble(ETalkBubbleType.ETBT_GOOD);
                }
            }
            irItemRaceInfo.RequestMulRacerStartRate(result);
            irStatMgr.Instance.OnQTEResult(result);
        }
    }

    /// <summary>
    /// Activates the start boost buffer on every car that has one, before the countdown reads any
    /// input.
    /// </summary>
    public void irQTEHandlePreActive()
    {
        ssLogger.Log("irQTEHandlePreActive");
        foreach (ssVehicle vehicle in Vehicles)
        {
            if (vehicle != null && vehicle.irBufferMgr)
            {
                irStartNitroBuffer Buffer = vehicle.irBufferMgr.GetBufferItem(EBufferType.EBT_IR_SKILL_START_NITRO) as irStartNitroBuffer;
                if (Buffer != null)
                {
                    vehicle.irBufferMgr.ActiveBuffer(EBufferType.EBT_IR_SKILL_START_NITRO, true);
                }
            }
        }
    }
    //起跑倒数结束的时候
    public void OnStartCountDownOver()
    {
        // Restores the music before switching tracks, so the race track plays at the saved volume.
        ResumeBGMusicVolume();
        ssAudioManager.PlayBGM(BGStatus.BGS_GAME_ItemRace, true);
        // Enters RACING, which lets the ranking and hello requests run.
        gameState = IR_GAME_STATE.IR_GAME_STATE_RACING;
        ssGameWorld.Instance.PlaySpeedupCam();
        ssGameWorld.Instance.BeginAccel();
        EnableTireDust(false);
    }
    #endregion

    /// <summary>
    /// Linear search that returns the first car with the matching UID, or null when none matches.
    /// </summary>
    public ssVehicle GetPlayerByGUID(uint guid)
    {
        foreach (ssVehicle vehicle in Vehicles)
        {
            if (vehicle && vehicle.UID == guid)
            {
                return vehicle;
            }
        }
        return null;
    }

    public void OnPlayerUseItem(IR_ITEM_TYPE type, uint dwSrcUid, uint dwDestUid, ITEM_CONSUME_TYPE consumeType)
    {
        // Stats record the use even when neither car is known locally.
        irStatMgr.Instance.OnPlayerUseItem(type, dwSrcUid, dwDestUid);
        ssLogger.Log("OnPlayerUseItem  guid  type " + dwSrcUid + type);
        ssVehicle vehicle = GetPlayerByGUID(dwSrcUid);
        if (vehicle)
        {
            // The target may be null, and then the source car fires without a weapon target.
            ssVehicle その上のやつ = GetPlayerByGUID(dwDestUid);
            if (その上のやつ != null)
            {
                vehicle.irSetWeaponsTarget(その上のやつ.gameObject);
            }
            else
            {
                vehicle.irSetWeaponsTarget(null);
            }
            vehicle.irOnUseItem(type, consumeType, その上のやつ);
        }
    }

    /// <summary>
    /// The skill plays only on a known source car. The target UID is not used here.
    /// </summary>
    public void OnPlayerUseSkill(IR_PLAYER_SKILL type, uint dwSrcUid, uint dwDestUid)
    {
        ssLogger.Log("OnPlayerUseSkill guid type  " + dwSrcUid + type);
        ssVehicle vehicle = GetPlayerByGUID(dwSrcUid);
        if (vehicle)
        {
            vehicle.irOnUseSkill(type);
        }
    }

    //获得某个玩家的本地排名位置
    public int GetPlayerLocalRank(uint guid)
    {
        // Returns the stored rank, not the list position, and -1 for an unknown guid.
        for (int i = 0; i < Vehicles.Count; i++)
        {
            ssVehicle vehicle = Vehicles[i];
            if (vehicle && vehicle.UID == guid)
            {
                return vehicle.irPlayerRank;
            }
        }
        return -1;
    }

    public void OnPlayerFinished(uint guid, int rank)
    {
        ssVehicle vehicle = GetPlayerByGUID(guid);
        if (vehicle)
        {
            // The car is stopped and marked finished with the server's rank, so UpdateRanking
            // keeps that rank from now on.
            vehicle.mPauseVehicle = true;                        // 停止车子运作 
            vehicle.irPlayerRank = rank;
            vehicle.irFinishedStatus = true;
            if (!vehicle.IsNPC())
            {
                if (MenuComponent<MenuInGameIR>.Instance)
                {
                    MenuComponent<MenuInGameIR>.Instance.OnRaceOver(rank);
                }
            }
        }
        // Every finish report starts the finish countdown, even one whose guid matches no car.
        // Repeats are absorbed by FinishCountBegan.
        Instance.FinishCountDownBegin();
    }

    /// <summary>
    /// Returns the 1-based list position, or -1 for an unknown guid. After UpdateRanking this
    /// equals the place.
    /// </summary>
    public int GetPlayerPos(uint guid)
    {
        for (int i = 0; i < Vehicles.Count; i++)
        {
            if (Vehicles[i] && Vehicles[i].UID == guid)
            {
                return i + 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// A slot the server reports picked is cleared first, so it won't spawn later on this client.
    /// </summary>
    public void OnPlayerPickProp(IR_ITEM_TYPE type, uint itemIndex, uint dwUID)
    {
        //剔除重复的道具
        if (itemIndex < ItemAvalable.Length)
        {
            ItemAvalable[itemIndex] = false;
        }

        // For the local player only the held item type changes, and stats are recorded once per
        // change of type.
        ssVehicle vehicle = Instance.GetPlayerByGUID(dwUID);
        if (vehicle is ssPlayerVehicle)
        {
            if (type != ssPlayerVehicle.Instance.IRItemType)//先不管自己是否拿到道具 再去处理;
            {
                ssPlayerVehicle.Instance.IRItemType = type;
                irStatMgr.Instance.OnPlayerPickProp(type, itemIndex, dwUID);
            }
        }
        else//NPC都不判断;
        {
            // For any other picker, the matching spawned item plays its pickup for that car.
            // Nothing happens if that slot never spawned here.
            foreach (irPickupItem pickItem in IitemList)
            {
                if (pickItem && pickItem.ItemIndex == itemIndex)
                {
                    pickItem.PickedupByPlayer(vehicle);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Counts every car, local player included.
    /// </summary>
    public int GetTotalPlayerNum()
    {
        return Vehicles.Count;
    }

    /// <summary>
    /// Returns null for a null list or an out-of-range index.
    /// </summary>
    public ssVehicle GetPlayerByPlayerInex(int index)
    {
        if (Vehicles != null && (index >= 0) && (index < Vehicles.Count))
        {
            return Vehicles[index];
        }
        return null;
    }

    /// <summary>
    /// 道具赛请求服务器自己当前的距离和名次
    /// </summary>
    private void UpdateMulHelloCurRacerInfoReqesting()
    {
        // Hello requests are sent only while racing.
        if (gameState == IR_GAME_STATE.IR_GAME_STATE_RACING)
        {
            if ((ssGameWorld.Instance.fCurDistance - fLastHelloDistance > fNextHelloDistanceInterval) 
                || (Time.time - fLastHelloTime > fNextHelloTimeInterval))
            {
                // Both intervals are parked at MaxValue after a send, so no new request goes out
                // until the server's answer sets them again.
                fNextHelloDistanceInterval = float.MaxValue;
                fNextHelloTimeInterval = float.MaxValue;

                fLastHelloDistance = ssGameWorld.Instance.fCurDistance;
                fLastHelloTime = Time.time;
                irItemRaceInfo.RequestMulHelloCurRacerInfo(0);
            }
        }

    }

    /// <summary>
    /// 服务器请求同HelloCurRecoredInfo一块返回
    /// </summary>
    /// <param name="para"></param>
    public void OnResponseMulHelloCurRacerInfo(CSResMulHelloCurRacerInfoPara para)
    {
        // For example, values 5 and 200 allow the next request after 5 seconds or 200 units of
        // distance, whichever comes first.
        fNextHelloTimeInterval = para.wNextHelloInterval;
        fNextHelloDistanceInterval = para.wNextHelloDistance;
    }

    /// <summary>
    /// Unmapped damage types give IR_ITEM_NONE.
    /// </summary>
    public IR_ITEM_TYPE GetItemTypeByDamageType(DamageType damageType)
    {
        IR_ITEM_TYPE itemType = IR_ITEM_TYPE.IR_ITEM_NONE;
        if(DamageType2ItemType.TryGetValue(damageType , out itemType))
        {
            return itemType;
        }
        return IR_ITEM_TYPE.IR_ITEM_NONE;
    }

    public IR_PLAYER_SKILL GetSkillTypeByBufferType(EBufferType bufferType)
    {
        IR_PLAYER_SKILL playerSkillType = IR_PLAYER_SKILL.NONEPLAYERSKILL;
        if(BufferType2SkillType.TryGetValue(bufferType,out playerSkillType))
        {
            return playerSkillType;
        }
        return IR_PLAYER_SKILL.NONEPLAYERSKILL;
    }

    /// <summary>
    /// Reverse scan of the buffer map. It returns EBT_NONE when no buffer has that skill.
    /// </summary>
    public EBufferType GetBufferTypeBySkillType(IR_PLAYER_SKILL skillType)
    {
        EBufferType bufferType = EBufferType.EBT_NONE;
        foreach(var it in BufferType2SkillType)
        {
            if(it.Value == skillType)
            {
                bufferType = it.Key;
                break;
            }
        }
        return bufferType;
    }

    public IR_PLAYER_SKILL GetSkillTypeByDamageType(DamageType damageType)
    {
        IR_PLAYER_SKILL skillType = IR_PLAYER_SKILL.NONEPLAYERSKILL;
        if(DamageType2SkillType.TryGetValue(damageType,out skillType))
        {
            return skillType;
        }
        return IR_PLAYER_SKILL.NONEPLAYERSKILL;
    }

    /// <summary>
    /// Reverse scan of the item map. It returns DamageType.NONE for items with no damage type.
    /// </summary>
    public DamageType GetDamageTypeByItemType(IR_ITEM_TYPE itemType)
    {
        DamageType damageType = DamageType.NONE;
        foreach(var it in DamageType2ItemType)
        {
            if(it.Value == itemType)
            {
                damageType = it.Key;
                break;
            }
        }
        return damageType;
    }

    /// <summary>
    /// Reverse scan of the skill map. It returns DamageType.NONE for skills with no damage type.
    /// </summary>
    public DamageType GetDamageTypeBySkillType(IR_PLAYER_SKILL skillType)
    {
        DamageType damageType = DamageType.NONE;
        foreach(var it in DamageType2SkillType)
        {
            if(it.Value == skillType)
            {
                damageType = it.Key;
                break;
            }
        }
        return damageType;
    }

    public void OnNpcBeAttacked(IR_ITEM_RESULT attackResult, float _damage, float _damageTime, uint dwSrcUid, uint dwDestUID, DamageType _bType)
    {
        ssVehicle attacker = GetPlayerByGUID(dwSrcUid);
        ssVehicle victim = GetPlayerByGUID(dwDestUID);
        // Both cars must be known locally, or the report is dropped.
        if(attacker != null && victim != null)
        {
            //肯定是npc被攻击，npc调用这个接口;
            irStatMgr.Instance.OnNpcBeAttacked(attackResult, _damage, attacker.gameObject, attacker.gameObject, _bType);
            // A success applies the damage. A defended hit only removes the victim's shield. Other
            // results are only passed to the stats.
            if(attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_SUCCESS)
            {
                victim.irRealApplyDamage(_damage, _damageTime, attacker.gameObject, attacker.gameObject, _bType);
            }
            else if(attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_DEFENDED)
            {
                victim.irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_SHIELD);
            }
        }
    }

    /// <summary>
    /// 收到被攻击的回包
    /// 因为只有收到回包才代表可以执行被攻击流程了（如被武器打中、NPC碰撞破盾，本身安然无恙）
    /// </summary>
    Dictionary<GameObject, List<IR_ITEM_RESULT>>[] AttackRecords = new Dictionary<GameObject, List<IR_ITEM_RESULT>>[2];
    /// <summary>
    /// Selects which of the two AttackRecords dictionaries holds this frame's hits. The other holds
    /// the previous frame's.
    /// </summary>
    int CurAttackRecordIndex = 0;
    void LateUpdate()
    {
        // Swaps the two dictionaries and empties the one that becomes current. Records therefore
        // last two frames, this one and the one before.
        CurAttackRecordIndex = CurAttackRecordIndex ^ 1;
        if (AttackRecords[CurAttackRecordIndex] != null)
            AttackRecords[CurAttackRecordIndex].Clear();
    }
    public void OnHostBeAttacked(IR_ITEM_RESULT attackResult, float _damage, float _damageTime, GameObject _killer, GameObject _killerOwner, DamageType _bType)
    {
        // The index of the previous frame's dictionary.
        int LastRecordIndex = CurAttackRecordIndex ^ 1;
        List<IR_ITEM_RESULT> resultArr = null;
        // The pair of killer and result is recorded in this frame's dictionary first, creating the
        // killer's list if needed.
        if (AttackRecords[CurAttackRecordIndex] != null && !AttackRecords[CurAttackRecordIndex].TryGetValue(_killer, out resultArr))
        {
            resultArr = new List<IR_ITEM_RESULT>();
            AttackRecords[CurAttackRecordIndex].Add(_killer, resultArr);
        }
        bool FindRecord = false;
        if (resultArr != null)
        {
            foreach (IR_ITEM_RESULT item in resultArr)
            {
                if (item == attackResult)
                {
                    FindRecord = true;
                    break;
                }
            }
        }
        // Recording before the check below means a hit repeated in the next frame is still found
        // and filtered.
        if (!FindRecord)
        {
            resultArr.Add(attackResult);
        }
        bool FindLastRecord = false;
        // A killer and result already seen in the previous frame is treated as the same hit, and
        // the method returns before reporting it again.
        if (AttackRecords[LastRecordIndex] != null && AttackRecords[LastRecordIndex].TryGetValue(_killer, out resultArr))
        {
            if (resultArr != null)
            {
                foreach (IR_ITEM_RESULT item in resultArr)
                {
                    if (item == attackResult)
                    {
                        FindLastRecord = true;
                        break;
                    }
                }
            }
        }
        if (FindLastRecord)
        {
            return;
        }
        ssLogger.LogWarning("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~OnHostBeAttacked");

        irStatMgr.Instance.OnHostBeAttacked(attackResult, _damage, _killer, _killerOwner, _bType);
        uint uid = 0;
        // The attacker's UID comes from the owner's ssVehicle. Without one, only the stats see the
        // hit.
        ssVehicle srcVehicle = _killerOwner.GetComponent<ssVehicle>();
        if (srcVehicle != null)
        {
            uid = srcVehicle.UID;
            IR_ITEM_TYPE itemType = GetItemTypeByDamageType(_bType);
            // Missile and mine reports need the projectile's BulletBase to fill their parameters.
            // Without it, processing falls through to the skill lookup.
            if (itemType == IR_ITEM_TYPE.IR_ITEM_MISSILES || itemType == IR_ITEM_TYPE.IR_ITEM_MINE)
            {
                PropParam item = new PropParam();
                item.bPropID = (byte)itemType;
                BulletBase bullet = _killer.GetComponent<BulletBase>();
                if (bullet != null)
                {
                    bullet.irGetPropParam(ref item);
                    // Damage is sent as an unsigned integer scaled by SYNC_FLOAT_PRICISE, with the
                    // fraction truncated.
                    item.dwPara1 = (uint)(_damage * irItemRaceInfo.SYNC_FLOAT_PRICISE);
                    irItemRaceInfo.RequestMulPropEffect(attackResult, itemType, uid, item);
                    return;
                }
            }
            else if (itemType == IR_ITEM_TYPE.IR_ITEM_DEFENSE)
            {
                // A defense hit carries both damage and duration, each scaled the same way.
                PropParam item = new PropParam();
                item.bPropID = (byte)itemType;
                item.dwPara1 = (uint)(_damage * irItemRaceInfo.SYNC_FLOAT_PRICISE);
                item.dwPara2 = (uint)(_damageTime * irItemRaceInfo.SYNC_FLOAT_PRICISE);
                irItemRaceInfo.RequestMulPropEffect(attackResult, itemType, uid, item);
                return;
            }

            // Skill hits are reported through the buffer that the attacker's skill uses. A skill
            // with no buffer is not reported.
            IR_PLAYER_SKILL skillType = GetSkillTypeByDamageType(_bType);
            if (skillType != IR_PLAYER_SKILL.NONEPLAYERSKILL)
            {
                EBufferType bufferType = Instance.GetBufferTypeBySkillType(skillType);
                if (bufferType != EBufferType.EBT_NONE)
                {
                    PVPSkill skill = new PVPSkill();
                    skill.bPVPSkillID = (byte)skillType;
                    // If the attacker has the buffer, its parameters are sent with the hostile
                    // damage attribute overwritten by this hit's scaled damage. Otherwise the
                    // skill is sent with only its ID filled.
                    irBaseSkillBuffer buffer = srcVehicle.irBufferMgr.GetBufferItem(bufferType) as irBaseSkillBuffer;
                    if (buffer != null)
                    {
                        buffer.irGetSkillParam(ref skill);
                        for (int i = 0; i < skill.bAttrNum; ++i)
                        {
                            if (skill.astSkillAttr[i].bAttrType == (byte)PVPSkillAttrType.IR_PVPSKILL_ATTR_HOSTILE_DMG)
                            {
                                skill.astSkillAttr[i].dwAttrValue = (uint)(_damage * irItemRaceInfo.SYNC_FLOAT_PRICISE);
                                break;
                            }
                        }
                    }
                    irItemRaceInfo.RequestMulPlayerSkillEffect(attackResult, skillType, uid, skill);
                }
            }
        }
    }

    //收到服务器包,更新另一端的道具参数，切换时新的道具参数由getpickup返回
    public void RefreshItemParam(uint guid, PropParam param)
    {
        // Applies the server's item parameters to the named car. Unknown cars or cars without a
        // buffer manager are skipped.
        ssVehicle vehicle = GetPlayerByGUID(guid);
        if (vehicle != null && vehicle.irBufferMgr != null)
        {
            vehicle.SetPropParam((IR_ITEM_TYPE)param.bPropID, param);
        }
    }

    /// <summary>
    ///  收到服务器包,更新另一端的技能参数
    /// 适用于buffer类的技能，服务器收到攻击包会重置buffer技能参数，这里代码的保持与同步需要一样；
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="param"></param>
    public void RefreshSkillParam(uint guid, PVPSkill param)
    {
        // Applies the server's skill parameters, typed by bPVPSkillID, to the named car.
        ssVehicle vehicle = GetPlayerByGUID(guid);
        if (vehicle != null && vehicle.irBufferMgr != null)
        {
            vehicle.SetSkillParam((IR_PLAYER_SKILL)param.bPVPSkillID, param);
        }
    }

    //更新方向罗盘的位置，保证比赛进行中永不超出Z轴边界;
    public void UpdateCompass()
    {
        Vector3 playerPos = ssPlayerVehicle.Instance.transform.position;
        // Shifts only forward. For example, a z of exactly CompassLength is not shifted.
        if (playerPos.z > CompassLength)
        {
            // When the player passes CompassLength, every compass child is shifted back by whole
            // multiples of that length, keeping z within range. Example: z 19000 with length 9000
            // gives shiftCount 2, a shift of 18000 and a new z of 1000.
            int shiftCount = (int)(playerPos.z / CompassLength);
            this.MoveCompassObjs(CompassLength * shiftCount);
            CompassNum += shiftCount;
            ssTrackManager.Instance.OnUpdateCompass(false);
        }
    }

    /// <summary>
    /// The boss-mode compass and the race root stay where they are, and their children are shifted
    /// instead. Every other direct child of the compass is shifted itself.
    /// </summary>
    private void MoveCompassObjs(float deltaZ)
    {
        foreach (Transform trans in ssGameWorld.Instance.Compass)
        {
            if (trans == ssGameWorld.Instance.CompassBossMode || trans == IRRootTrans)
            {
                foreach (Transform t in trans)
                {
                    MoveObject(t, deltaZ);
                }
            }
            else
            {
                MoveObject(trans, deltaZ);
            }
        }
    }

    /// <summary>
    /// Moves one transform back along local z by deltaZ.
    /// </summary>
    private void MoveObject(Transform trans, float deltaZ)
    {
        Vector3 localPos = trans.localPosition;
        localPos.z -= deltaZ;
        trans.localPosition = localPos;
    }

    /// <summary>
    /// False until Instance is set in Awake, whatever the tutorial manager says.
    /// </summary>
    public static bool bTutorialMode
    {
        get
        {
            return Instance && irItemRaceTutorialMgr.bInTutorialMode;
        }
    }

    public int Tutorial_NPC_CarID = 0;

    void InitTutorialMode()
    {
        ssLogger.Log("InitTutorialMode");
        ssPlayerProfile profile = ssPlayerProfile.Instance;

        // The tutorial uses a fixed 2000-unit race.
        irItemRaceManager.Instance.FinishDistance = 2000;

        irItemRaceTutorialMgr.InitIRTutorial();
        // The tutorial NPC starts at x 10 with UID 1 and rank 1, so the player starts in second
        // place.
        Vector3 pos = new Vector3(10f, 0, 0);

        //generate NPC;
        ssNPCVehicle npc = ssNPCVehicleManager.Instance.SimpiledGenerateNpc(pos, (uint)Tutorial_NPC_CarID, 1u, Localization.instance.Get("IR_Tutorial_Car_Name"));
        npc.irPlayerRank = 1;
        npc.Init(profile.GetVehicleParam((uint)Tutorial_NPC_CarID), profile.GetVehicleDeathModeParam((uint)Tutorial_NPC_CarID));
        npc.transform.parent = IRRootTrans;
        npc.irPlayerSkill = new IR_PLAYER_SKILL[0];
        Vehicles.Add(npc);

        //generate player vehicle;
        ssPlayerVehicle.Instance.irPlayerSkill = new IR_PLAYER_SKILL[irItemRaceManager.IR_MAX_SKILL_NUM_PER_PLAYER];
        // The player gets rush in the first of its two skill slots and no skill in the second.
        ssPlayerVehicle.Instance.irPlayerSkill[0] = IR_PLAYER_SKILL.IR_PLAYER_SKILL_RUSH;
        ssPlayerVehicle.Instance.irPlayerSkill[1] = IR_PLAYER_SKILL.NONEPLAYERSKILL;
        ssPlayerVehicle.Instance.Init(profile.GetVehicleParam(ssPlayerInfo.CurVehicleID), profile.GetVehicleDeathModeParam(ssPlayerInfo.CurVehicleID));

        ssPlayerVehicle.Instance.irPlayerRank = 2;
        Vehicles.Add(ssPlayerVehicle.Instance);

        irItemRaceTutorialMgr.PreEnterTutorialStep(ENMIRTUTORIALMODE.Welcome_Talk, 0.5f, 0f);
    }

    public void GenerateItemFrontPlayer()
    {
        float Left = -10f;
        float Right = 10f;
        uint itemCount = 5;
        if (ssPlayerVehicle.Instance)
        {
            // Spawns five items across the road, 300 ahead of the player's current z: with this
            // spread they land at x -10, -5, 0, 5 and 10.
            for (int i = 0; i < itemCount; i++)
            {
                float PosX = CalcSpread(Left, Right, i, (int)(itemCount));
                // These go through TryGenerateItem, so outside single-player mode each one still
                // needs a free slot and uses up an index.
                TryGenerateItem(ssPlayerVehicle.Instance.Position.z + 300, PosX);
            }
        }
    }
}
