/*
 * Shared enums, delegate signatures and one constant table used across the game's modules; it
 * holds no logic or state. Many enums give several names the same value (for example the
 * EBufferType aliases, DamageType_Normal and IR_GAME_STATE_LOADING). Such names compare equal and
 * cannot both be case labels in one switch. EBufferType is split into fixed numeric ranges. Its
 * values come partly from explicit numbers and partly from implicit counting after the last
 * explicit one, so inserting or reordering members shifts values.
 */
using System.Security.Cryptography;
using UnityEngine;
using Protocol;

/// <summary>
/// 聊天记录本地类型
/// </summary>
public enum ChatRecordLocalType
{
    /// <summary>
    /// None is the first member, so it is the value 0 that a new field or
    /// default(ChatRecordLocalType) holds.
    /// </summary>
    None,
    SelfSend,
    NoSpeaker,   //没有远端语音,主要用于语音聊天
    NoJoinMotocade,
}

/// <summary>
/// 碰撞表现类型
/// </summary>
public enum CollisionEffectType
{
    /// <summary>
    /// Explicit 0 makes CollisionLeft the default; Right and Front follow as 1 and 2.
    /// </summary>
    CollisionLeft = 0,
    CollisionRight,
    CollisionFront,
    /// <summary>
    /// Max is 3, the count of the three directions above, so it can size arrays indexed by this
    /// enum.
    /// </summary>
    Max,
}

/// <summary>
/// 碰撞物体类型
/// </summary>
public enum CollisionObjectType
{
    None = 0,
    Car,
    ScenceObject,
    N2oObject,
}

/// <summary>
/// 连击HUD显示类型
/// </summary>
public enum ComboShowType
{
    NONE,           //不显示
    AlwaysAbove,    //常驻
    Flash,          //闪现
}

/// <summary>
/// 审核用日常奖励领取状态
/// </summary>
public enum DailyAwardStatus
{
    EDAS_ACCEPTED = 0,	//领取奖励
    EDAS_TODAY_ACCEPT,  //已领取
    EDAS_WAIT_ACCEPTED, //待领取
};

/// <summary>
/// 伤害类型
/// </summary>
public enum DamageType
{
    NONE = 0,           //无类型
    BULLET_MINIGUN = 1, //小黄子弹
    BULLET_LASER = 2,   //Boss红色光波武器
    BULLET_MISSLE = 3,  //飞机导弹
    MECHA_BOSS = 4,     //boss本身伤害
    MECHA_MISSLE_TRUCK = 5, //卡车群射导弹
    MECHA_ENEMY = 6,    //敌机
    ITEM_RACE_LIGHTNING = 7,//闪电道具技能
    ITEM_RACE_MISSLE = 8,//追踪导弹技能
    ITEM_RACE_MINE = 9,//地雷技能
    ITEM_RACE_RUSH = 10,//疯狂冲刺技能
    ITEM_RACE_TORNADO = 11,//龙卷风技能
    ITEM_RACE_GIANT = 12,//巨物技能
    ITEM_RACE_ROADBLOCK = 13,//拖尾路障
    ITEM_RACE_TURTLE = 14,//乌龟壳
    THEME_TRACK_TRAIN = 15,//主题赛道火车
    THEME_TRACK_SHARKFIGHTER = 16,//主题赛道鲨鱼战机
    THEME_TRACK_SHELL = 17,//主题赛道贝壳
    THEME_TRACK_STATUE = 18,//主题赛道雕像
    /// <summary>
    /// Alias of NONE with value 0, so a switch cannot list both names as separate cases.
    /// </summary>
    DamageType_Normal = NONE,
}

/// <summary>
/// 击毁类型
/// </summary>
public enum DestroyType
{
    EDT_NORMAL = 0,
    EDT_ENERGY_BOMB,
    EDT_BIGBOOST,
    EDT_SUPER_BIGBOOST,
    EDT_DRIFT,
    EDT_MACHINEGUN,
    EDT_MISSILE,
    EDT_LANDMINE,
    EDT_CLEARNPC,
    EDT_CONCENTRATE_FIRE,
    EDT_CRAZYRUSH,
    EDT_LARGER,
    EDT_ROADBLOCK,
    EDT_NPC2OIL_SKILL,
    EDT_MONSTERTRUNK_FLASER,
}

/// <summary>
/// 显示类型
/// </summary>
public enum DisplayType
{
    EDT_Animation,
    EDT_TireTrack,
    EDT_Lightning,
    EDT_LightningBlot,
    EDT_FrontCollisionEff,
    EDT_CameraShake,
    EDT_LockControl,
    EDT_VehicleSound,
}

public enum DriftVehicleCollisionType
{
    None = 0,
    Collide_Bound, // 撞墙
}

/// <summary>
/// Handler signature for drift-vehicle collisions; all details arrive in the single
/// DriftVehicleCollisionInfo argument.
/// </summary>
public delegate void DriftVehicleCollideProc(DriftVehicleCollisionInfo cinfo);

public enum EBOSSMOVETYPE
{
    MOVE_NONE = 0,
    MOVE_ROW ,//作用于一行
    MOVE_COL,//作用于一列
    MOVE_RUN_AWAY,//逃逸
    /// <summary>
    /// MOVE_COUNT is 4, counting MOVE_NONE along with the three move kinds.
    /// </summary>
    MOVE_COUNT,
}

public enum EBufferTriggerType
{
    Normal = 0,                // 普通buff
    RacerSkill = 1,            // 角色技能
    VehicleSkill = 2,          // 车辆技能
    RelayTeamSkill = 3,        // 接力赛车队技能
    /// <summary>
    /// Both EBTT_NONE and None equal Normal, value 0, which is also the enum's default.
    /// </summary>
    EBTT_NONE = Normal,
    None = Normal,
}

/// <summary>
/// Buff状态类型
/// </summary>
public enum EBufferType
{
    /// <summary>
    /// The two negative values sit below the buff range that starts at 0.
    /// </summary>
    EBT_ANTI_ADDON = -2,
    EBT_NONE = -1,//ActorStatus初始值
    EBT_WINDACCEL = 0,
    EBT_MINIBOOST = 1,
    EBT_BIGBOOST = 2,
    EBT_MAGNITUDE = 3,
    EBT_ANTICOLLISION = 4,
    EBT_GHOST = 5,
    EBT_DRIFT = 6,	//漂移  
    EBT_SPECIAL_MINIBOOST = 7,
    EBT_LAND_MINIBOOST = 8,
    EBT_CHECK_BOOST = 9,
    EBT_TURBO = 10,
    EBT_SUPER_NITRO = 11,
    EBT_ACCEL_BANDING = 12,
    EBT_OIL = 13,
    EBT_EMERGENT_GAS = 14,
    EBT_MAGNITUDE_GIFT = 15,
    EBT_MASS_ENLARGER = 16,
    EBT_RADAR = 17,
    EBT_SCORE_ENHANCER = 18,

    EBT_EFFICIENT_GAS = 19,

    EBT_EMERGENT_GAS_GIFT = 20,

    EBT_SHIELD = 21,

    EBT_ACCUM_BOOST = 22,

    EBT_ICE_BRIDGE = 23,

    EBT_ENERGY_BOMB = 24,

    EBT_RAND_ITEM_GOLD_BONUS = 25,

    EBT_RAND_ITEM_CHECK_POINT_SCORE_BONUS = 26,

    EBT_RAND_ITEM_MASS_ENLARGER = 27,


    EBT_RAND_ITEM_EXP_BONUS = 28,


    EBT_RAND_ITEM_SUPER_NITRO = 29,

    EBT_RAND_ITEM_EFFICIENT_GAS = 30,

    EBT_RAND_ITEM_RADAR = 31,

    EBT_RAND_ITEM_EMERGENT_GAS = 32,

    EBT_RAND_ITEM_MAGNITUDE = 33,

    EBT_FLY = 34,

    EBT_GASSTATION_BOOST = 35,

    EBT_CONCENTRATE_FIRE = 36,


    EBT_LARGER_TRANS = 37,

    EBT_OILFREE = 38,


    EBT_ITEMTIME_REACHED = 39,

    EBT_EXTRA_GAS_GIFT = 40,

    EBT_EATGOLDADDOIL = 41,

    EBT_CRAZY_RUSH = 42,

    EBT_NUCLEAR_BOOM = 43,

    EBT_HP_RECOVERY = 44,

    EBT_MISSILE_ATTACK = 45,

    EBT_GAS_BUCKET_ITEM = 46,

    EBT_NITROGEN_ITEM = 47,

    EBT_COLLISION_TURBO = 48,

    EBT_RANDOMBUFFER_ADDGAS = 49,

    EBT_RCAR_SUMMONTRUCK = 50,

    EBT_RELAY_SHIELD = 51,

    EBT_GASSTATION_COMBOSCORE = 52,

    EBT_RELAY_GHOST = 53,

    EBT_FURY_GALLOP = 54,

    EBT_GHOST_COMBO_SCORE = 55,

    EBT_ANGRY_SHIELD = 56,

    EBT_COMBO_SCORE_CRIT = 57,

    EBT_BIGBOOST_SPECIAL = 58,

    EBT_COMBO_CRAZYPASS = 59,

    EBT_COMBO_ACCUMULATE = 60,

    EBT_NPC_TO_PANNY = 61,

    //小游戏
    EBT_MW_DRIFT_BAD = 62,
    EBT_MW_DRIFT_NORMAL = 63,
    EBT_MW_DRIFT_GOOD = 64,
    EBT_MW_DRIFT_PERFECT = 65,

    EBT_MW_NITRO_BAD = 66,
    EBT_MW_NITRO_NORMAL = 67,
    EBT_MW_NITRO_GOOD = 68,
    EBT_MW_NITRO_PERFECT = 69,

    EBT_MW_SHIFT_BAD = 70,
    EBT_MW_SHIFT_NORMAL = 71,
    EBT_MW_SHIFT_GOOD = 72,
    EBT_MW_SHIFT_PERFECT = 73,

    EBT_MW_START_BAD = 74,
    EBT_MW_START_NORMAL = 75,
    EBT_MW_START_GOOD = 76,
    EBT_MW_START_PERFECT = 77,

    EBT_IR_NITRO = 78,
    /// <summary>
    /// Values count on implicitly from 78: EBT_IR_SHIELD is 79 and EBT_IR_SKILL_BASE is 83.
    /// </summary>
    EBT_IR_SHIELD,
    EBT_IR_CATCH_UP,
    EBT_IR_ITRE_DUST,     //脱尘
    EBT_IR_SLOW_DOWN,

    EBT_IR_SKILL_BASE,
    EBT_IR_SKILL_SEE_ITEM,
    EBT_IR_SKILL_HIDE,
    EBT_IR_SKILL_COPY,
    EBT_IR_SKILL_FLY,
    EBT_IR_SKILL_LIGHTNING,
    EBT_IR_SKILL_GIANT,
    EBT_IR_SKILL_DEVIL,
    EBT_IR_SKILL_START_NITRO,
    EBT_IR_SKILL_TORNADO,
    EBT_IR_SKILL_RUSH,

    /// <summary>
    /// EBT_CLONE_GHOST is 94, the last implicit value; a member added after it would become 95 and
    /// share a value with EBT_RacerAddOil.
    /// </summary>
    EBT_CLONE_GHOST,           // CLONE幽灵
    //buff类型
    EBT_RacerSkillStart = 95, //赛车技能状态枚举起始值
    /// <summary>
    /// EBT_RacerAddOil is 95 like EBT_RacerSkillStart, and the next three count up to 98, so
    /// EBT_RacerHasteFly has the same value as the end marker EBT_RacerSkillEnd.
    /// </summary>
    EBT_RacerAddOil = 95, //加油
    EBT_RacerAddBossBattleHp,//加boss血
    EBT_RacerNpc2OilSkill, //npc变金币技能
    EBT_RacerHasteFly, //猎鹰飞行，保证100km/h
    EBT_RacerSkillEnd = 98, //赛车技能状态枚举结束值

    /// <summary>
    /// EBT_RacerAddRelayHp is 98 too, the same value as EBT_RacerHasteFly and EBT_RacerSkillEnd.
    /// </summary>
    EBT_RacerAddRelayHp = EBT_RacerSkillEnd,

    /// <summary>
    /// Explicit 99 restarts the count; EBT_RacerOilComsumeReduce follows as 100.
    /// </summary>
    EBT_RacerMonsterTruck = 99, //大脚怪
    EBT_RacerOilComsumeReduce,//大脚怪减少Oil消耗

    //新车队buff类型
    EBT_TCarStart = 400,
    /// <summary>
    /// Starts at 401, one above the marker; the following members count on to EBT_TCarIceRain at
    /// 407.
    /// </summary>
    EBT_TCarSwordStorm = EBT_TCarStart + 1, //齐天大剑
    EBT_TCarAntiGravityBeam,//反重力光束
    EBT_TCarSwordStormDw,//齐天大剑
    EBT_TCarWingFly,             //赛车翅膀飞行
    EBT_TCarBoomerang,             //回旋镖
    EBT_TCarCloneBeast,             //变异分身
    EBT_TCarIceRain,             //冰雪来临
    /// <summary>
    /// Passive skill markers: start is 500 and end is 501, the same value as the single passive
    /// skill between them.
    /// </summary>
    EBT_TCarPassiveSkillStart = 500,              //被动技能
    EBT_TCarPassiveSkillComboScoreIncrease = 501,              //增加连击分
    EBT_TCarPassiveSkillEnd = 501,              //被动技能


    /// <summary>
    /// Explicit 1000 marks the client-only block; EBT_CLIENT_BUBBLE and EBT_FIRE_BALLOON_GOOD alias
    /// it.
    /// </summary>
    EBT_CLIENT_USE_ONLY = 1000,//这一条之前的都是不能被移除的

    EBT_CLIENT_BUBBLE = EBT_CLIENT_USE_ONLY,

    EBT_FIRE_BALLOON_GOOD = EBT_CLIENT_BUBBLE,   // 热气球友好水晶不消失
    /// <summary>
    /// Counts on from the 1000 alias: EBT_FIRE_BALLOON_BAD is 1001, and the list runs to
    /// EBT_AntiGraBeamBubble3 at 1013.
    /// </summary>
    EBT_FIRE_BALLOON_BAD,   // 热气球敌对水晶

    EBT_THEMETRACK_BONUS,   // 主题赛道Bonus Buffer
    EBT_GASSTATION,         // ItemRace加气站
    EBT_CHA,                // 收音机道具
    EBT_CHA_RIGHT,          //收音机道具(右)
    EBT_TaxiLaugh,          // 出租车技能
    EBT_TaxiFriendLaugh,    // 玩家队友靠近出租车
    EBT_SkillOil,              //技能获得的OIL
    EBT_RelayCarAddOil,        // 赛车领取Oil
    EBT_PickUpAwardLevelItem, //穿过得分奖励
    EBT_AntiGraBeamBubble1,   // 反重力光束气泡显示1
    EBT_AntiGraBeamBubble2,   // 反重力光束气泡显示2
    EBT_AntiGraBeamBubble3,   // 反重力光束气泡显示3

    /// <summary>
    /// The second client block starts at 2000; EBT_EXTRA_COMBO_SCORE takes that same value.
    /// </summary>
    EBT_CLIENT_BUFFER = 2000,

    EBT_EXTRA_COMBO_SCORE = EBT_CLIENT_BUFFER,  //通过道路获得连击分数


    /// <summary>
    /// EBT_MAX is 2001, one above the last client buffer, and EBT_NO_BUFFER and EBT_TOP share it.
    /// </summary>
    EBT_MAX = 2001, //最大类型
    EBT_NO_BUFFER = EBT_MAX,
    EBT_TOP = EBT_MAX,

    /// <summary>
    /// These trailing names are aliases only; each maps to an earlier member and adds no new value.
    /// </summary>
    EBT_MINIJET = EBT_MINIBOOST,
    EBT_SPE_MINIBOOST = EBT_SPECIAL_MINIBOOST,
    EBT_SHOOT_SCORE = EBT_ACCUM_BOOST,
    EBT_POPCORN_FLY = EBT_FLY,
    EBT_VALENTINE_BOMB = EBT_NUCLEAR_BOOM,
    
};

/// <summary>
/// 漂移世界的新手引导流程
/// </summary>
public enum EDWTUTORIALSTEP
{
    GameBegin = 0,
    Welcome_Talk,       //欢迎教程
    Welcome_End,
    StartSkill_Talk,    //游戏开始默认技能
    StartSkill_End,
    StartEnemySkill_Talk,    //游戏开始敌人技能
    StartEnemySkill_End,     
	SuperStart_Talk,    //超级起步
	SuperStart_End,
	Move_Talk,          //游戏移动
    Move_End,           
    Drift_Talk,         //游戏漂移
    Drift_End,
    MiniBoost_Talk,     //提速
    MiniBoost_End,
    PickUpN2o_Talk,     //获取Oil提示
    PickUpN2o_End,
    N2oUse_Talk,        //使用Oil
    N2oUse_End,
    SuperN2o_Talk,      //超级喷气
    SuperN2o_End,
    Crash_Talk,         //碰撞掉Oil的提示
    Crash_End,
    Finish_Talk,
    Tutorial_End,       
}

/// <summary>
/// 漂移世界气泡类型
/// </summary>
public enum EDriftWorldBubbleType
{
    EDBT_GOOD_LEFT,
    EDBT_GOOD_RIGHT,
    EDBT_GREAT_LEFT,
    EDBT_GREAT_RIGHT,
    EDBT_PERFECT_LEFT,
    EDBT_PERFECT_RIGHT,
    EDBT_START_QTE_GOOD,
    EDBT_START_QTE_GREAT,
    EDBT_START_QTE_PERFECT,
}

/// <summary>
/// 无尽巡航模式的新手引导流程
/// </summary>
public enum ENMIRTUTORIALMODE
{
    GameBegin = 0,      //游戏开始
    Welcome_Talk,       //欢迎教程
    Welcome_End,
    QTE_Talk,           //Qte教程
    QTE_End,
    Move_Talk,          //位移提示
    Move_End,
    Missiles_Talk,      //导弹提示
    Missiles_End,
    FollowCar_Talk,     //跟车提示
    FollowCar_End,
    RushSkill_Talk,     //疯狂冲刺提示
    RushSkill_End,
    Finish_Talk,
    Tutorial_End,
}

/// <summary>
/// 场景管理模块的基础类型
/// </summary>
public enum ESceneType
{
    /// <summary>
    /// Values are explicit and not contiguous, so an integer cast to ESceneType names a scene only
    /// when it matches one of these numbers, such as 3 or 25.
    /// </summary>
    ST_Entry = 1,
    ST_Garage = 2,
    ST_Game = 3,
    ST_Loading = 8,
    ST_Tutorial = 9,
    ST_DFGame = 16,
    ST_Station = 17,
    ST_Relay = 18,
    ST_ItemRace = 19,
    ST_ThemeTrack = 20,
    ST_DriftWorld = 25,
}

/// <summary>
/// 气泡类型
/// </summary>
public enum ETalkBubbleType
{
    ETBT_GOGOGO = 0,   //"GO go go!"
    ETBT_GOOD,         //"Great!"
    ETBT_GREAT,        //"SUPER!"
    ETBT_PERFECT,      //"AMAZING"
    ETBT_OOPS,         //"Ooops"
    ETBT_HITED,        //"Watch out! / Careful![hound] / Slow down![ Chase boss]"
}

/// <summary>
/// 结束条件
/// </summary>
public enum EndConditionType
{
    None = 0,      // 无结束条件
    GasConsume,    // Gas消耗
    TimeLimit,     // 限定时间
    MileageLimit,  // 限定路程
    CheckPointSpeed,// 检查点速度
    Hp,            // Hp血量
    BossHp,        // boss血量
    StatisticsNum, //数据统计
}

/// <summary>
/// 敌人行为
/// </summary>
public enum EnemyBehavor
{
    appear,//开场表现
    win,//玩家胜利
    lose,//玩家失败
    /// <summary>
    /// load is an alias of appear; both are 0.
    /// </summary>
    load = appear,
}

/// <summary>
/// 敌人类型
/// </summary>
public enum EnemyType
{
    dragRacer,//赛车
    bossHelicopter,//直升机子
}

/// <summary>
/// 兑换类型
/// </summary>
public enum ExchangeType
{
    UseGold = 0,   //金币兑换
    UseGem = 1,    //钻石兑换
}

/////通用delegate
public delegate void FillEveryFrame(float fillAmount);


/// <summary>
/// 网络图片下载器字库注入回调，percent为当前注入完成比例，为1时表示注入完成
/// </summary>
public delegate void FontInjectionDelegate(float percent);

/// <summary>
/// 网络图片下载器字库注入完成回调
/// </summary>
public delegate void FontInjectionCompleteDelegate();


public enum GameBehaviourState
{
    Stopped = 0,
    Started = 1,
}

/// <summary>
/// 车库内赛车与Tcar过场类型
/// </summary>
public enum GarageTcarTransType
{
    TR_NONE = -1,
    TR_RTC,     //胸口到位
    TR_CTR,     //到位到胸口
    TR_IDLE,    //到位待机
    TR_HEAD,    //摸头
    TR_BODY_RIGHT_HAND,     //摸肚子摸右手
    TR_MULTI_TOUCH,     //多次触摸回到待机
    TR_SPAWN,           // 触摸待机播放spawn
}

/// <summary>
/// A struct, so assigning or passing a request copies PageNum and PageSize, while the copies share
/// the same Callback delegate reference.
/// </summary>
public struct GetInviteFriendRequest
{
    public uint PageNum;
    public uint PageSize;
    public OnFriendInviteResponse Callback;
}

/// <summary>
/// 获取音频通道
/// </summary>
public delegate int GetChannelDelegate();

/// <summary>
/// Event handlers take one EventParam and return an Int32; this is the type
/// IGamePub.RegisterEventListener accepts.
/// </summary>
public delegate System.Int32 EventDelegate(EventParam e);
/// <summary>
/// Transform filters; this variant takes any number of extra arguments through params.
/// </summary>
public delegate bool FilterDelegateWithParameters(UnityEngine.Transform trans, params System.Object[] param);
public delegate bool FilterDelegate(UnityEngine.Transform trans);

/// <summary>
/// 常量参数表
/// </summary>
public static class ConstParamTable
{
    /// <summary>
    /// Members are const, so their values are compiled into each caller; changing one requires
    /// rebuilding the code that uses it.
    /// </summary>
    public const float BgmMultitrack_Speed1Ratio = 0.7f;
    public const float BgmMultitrack_Speed2Ratio = 1.035f;
    public const float AntiGravityBeam_ComboshowTime = 3f;
    /// <summary>
    /// Menu layers step by -20: -20, -40, -60.
    /// </summary>
    public const float MenuLayer1 = -20f;
    public const float MenuLayer2 = -40f;
    public const float MenuLayer3 = -60f;
    public const int dwMaxCarNumPerRoad = 5;
    public const float dwPerCarSpaceDistance = 18f;
    public const float dwMainMenuDragThreshold = 12f;
    public const float dwMainMenuDragSpeed = 1f;
}

public delegate void CrackHandler();

public delegate UnityEngine.Vector3 GetBackPositionDelegate();
public delegate UnityEngine.Vector3 GetCollisionBoxDelegate();
public delegate UnityEngine.Vector3 GetPositionDelegate();

/// <summary>
/// 遍历节点条件类型
/// </summary>
public enum GroupBehavior
{
    /// <summary>
    /// OR is 0, so it is the default for an unset GroupBehavior.
    /// </summary>
    OR = 0,
    AND = 1,
}

public enum IR_CONNECT_MODE
{
    /// <summary>
    /// Offline is 0, the value an unset connect mode holds.
    /// </summary>
    IR_CONNECT_MODE_OFFLINE = 0,
    IR_CONNECT_MODE_UDP_P2P = 1,
    IR_CONNECT_MODE_UDP_CS = 2,
    IR_CONNECT_MODE_TCP_CS = 3,
}

public enum IR_GAME_STATE
{
    IR_GAME_STATE_START = 0,
    IR_GAME_STATE_RACING = 1,
    IR_GAME_STATE_OVER_COUNTING = 2,
    IR_GAME_STATE_OVER = 3,
    /// <summary>
    /// LOADING aliases START, so both are 0 and cannot be told apart at run time.
    /// </summary>
    IR_GAME_STATE_LOADING = IR_GAME_STATE_START,
}

public enum IR_MINI_CAMERA_FOLLOW_MODE
{
    IR_MINI_CAMERA_FOLLOW_MODE_MISSLE = 0,
    IR_MINI_CAMERA_FOLLOW_MODE_MINE = 1,
}

public enum IR_MINI_CAMERA_MODE
{
    IR_MINI_CAMERA_MODE_REAR = 0,
    IR_MINI_CAMERA_MODE_WEAPON = 1,
}

public enum IR_MISSLE_LOCK_STATE
{
    IR_MISSLE_LOCK_STATE_NONE = 0,
    IR_MISSLE_LOCK_STATE_IN_RANGE = 1,
    IR_MISSLE_LOCK_STATE_IN_COMING = 2,
}

public enum IR_SCREEN_EFFECT_TYPE
{
    NONE = 0,
    NITRO = 1,
}

public enum ITEM_CONSUME_TYPE
{
    ITEM_CONSUME_TYPE_NONE = 0,
    ITEM_CONSUME_TYPE_ITEM = 1,
    ITEM_CONSUME_TYPE_COPY_ITEM = 2,
    /// <summary>
    /// SKILL aliases COPY_ITEM, value 2.
    /// </summary>
    ITEM_CONSUME_TYPE_SKILL = ITEM_CONSUME_TYPE_COPY_ITEM,
}
