/*
 * Runs the garage scene's menu system: Awake builds one instance per menu type and stores it in
 * m_Menu under its type name, and SetUIState is the one entry point that switches screens. A
 * switch reads the state's row in m_UIState, shows every registered menu named there and hides the
 * rest, then stages the 3D scene (garage, cars, mech booth, guild scene, camera) for that state.
 * Before the menus are shown, CheckResourceState compares the groups the state allows in
 * uiState2ResStateDic with the current group; on a mismatch it destroys menu instances, clears
 * pooled UI and unloads unused assets, and the visibility pass then rebuilds only what the new row
 * names. The current state is static, so it outlives this object, and Start reads it to decide
 * whether to apply it at once or first request player info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Lets a menu be registered with a container under the name of its own type; ViewGarage implements
/// it by writing into the same m_Menu dictionary that Awake fills, so a registered menu takes part
/// in SetUIState's show and hide pass.
/// </summary>
public interface IMenuComponentContainer
{
    /// <summary>
    /// The constraint T : MenuComponent&lt;T&gt; ties each menu class to its own generic base, so
    /// typeof(T) is the concrete menu type, and its string form is the key used for every lookup.
    /// </summary>
    void SetMenuComponent<T>(T menuComp) where T : MenuComponent<T>;
}

/// <summary>
/// Attached to one scene object; Awake makes it the static instance. The Garage and Arsenal roots,
/// colour arrays and UI camera come from its public inspector fields.
/// </summary>
public class ViewGarage : MonoBehaviour, IMenuComponentContainer
{
    /// <summary>
    /// Values from HOME upward are row indices into m_UIState, so member order here must match row
    /// order there: HOME is 0, FRIEND_CENTER 1, SHOP 2, MENUSELECTWORLD 86 and DRIFTWORLD_SHOPCAR
    /// 111, giving 112 rows. Adding a state means adding a row at the same position and an entry in
    /// RegisterUIStateToResState.
    /// </summary>
    public enum UIState
    {
        /// <summary>
        /// Lies outside the table: SetUIState with this value, or its alias NONE, reads row -1 and
        /// throws IndexOutOfRangeException once m_CurrentUIState has been set and ChangeMode has
        /// run. CheckResourceState maps it to ERS_NONE.
        /// </summary>
        STATE_NULL = -1,
        /// <summary>
        /// Value 0, the first row: the lobby screen, whose row names five menus. Four aliases at
        /// the end of the enum share this value.
        /// </summary>
        HOME,
        FRIEND_CENTER, // 2，好友
        SHOP, // 3,金币商城
        INVITE_FRIEND, // 4,邀请好友
        GARAGE, //5，车库
        GARAGE_ATLAS,
        CHOOSE_CAR,// 7 ,选车
        RACER, //8 商城
        PVP, // 9对战
        MODI, // 10 配件
        RANK, //11 个人排行
        REFITTING, // 12 改装
        TCAR_SKILL, //13 师徒技能
        CAR_VIEW, // 14 汽车欣赏
        QUEST, // 15 任务
        TRAIN_TASK, // 16 车队任务
        MAIL, // 17 邮箱
        PLAYER_INFO, // 18 显示其他人信息
        PROFILE,
        QQVIP,
        MEDAL, // 奖章墙
        /// <summary>
        /// Value 21; its row is all empty, so a switch here collects no names and hides every
        /// managed menu.
        /// </summary>
        SHOP_GOLD, // 金币商城
        SETTING,
        FLOW,
        SOCIAL,  //社交
        HELP, // 帮助信息
        POWERUP,    //追加充能
        FEEDBACK,   // 反馈
        SHARE_CAR,  //分享车辆
        LOTTERY,    //点券抽奖
        GEM_LOTTERY,    //晶石抽奖
        BUYVIP,     //充值VIP
        PRIX,       // 大奖赛
        PRIX_DETAIL,// 大奖赛-明细
        PRIX_RANK,  // 大奖赛-排名
        VCHANGE_POWER, // 虚拟机改装
        PRIX_AWARD, // 奖励预览
        PRIX_HONOR,	//荣誉殿堂
        WORLD_PVP, // 世界PVP
        WORLD_PVP_CATEGORY, //pvp赛制
        WORLD_PVP_LIST, // pvp排行榜
        WORLD_PVP_FRIEND, // pvp好友
        WORLD_PVP_ROOM, //pvp房间列表
        WORLD_PVP_MATCH, // pvp对战
        WORLD_PVP_SETTLE, // pvp结算
        RELAY, //首级挑战
        GET_POINT,  //获取积分
        /// <summary>
        /// ARSENAL, SHARE_WEAPON and WEAPON_VIEW are the only states for which ChangeMode activates
        /// m_Arsenal instead of m_Garage.
        /// </summary>
        ARSENAL,   //军械库
        SHARE_WEAPON,   //分享武器
        WEAPON_VIEW,    //武器欣赏
        SELECT_LEVEL,   //州际赛
        LEVEL_INFO,     //州际赛-关卡详情
        MENU_GEMS,      //晶石背包-晶石界面
        GEMS_BAG,       //晶石背包
        GEM_UPGRADE,    //晶石强化
        GEM_ADVANCE,    //晶石升阶
        GEM_EXTRA_ATTRIBUTE_RESET,   //晶石附加属性重组
        LEVEL_MODE,        //关卡模式选择
        SELECT_ELITE_LEVEL,//精英赛
        ELITE_UNLOCK_LEVEL_INFO,//精英赛-已解锁-关卡详情
        ELITE_LOCK_LEVEL_INFO, //精英赛-未解锁-关卡详情
 		GAME_MODE_SELECT,	//游戏mode选择界面
        VEHICLE_RELAY,  //载具挑战
        VEHICLE_TEAM,  //载具编队
        MENU_FRIEND_IR,
        MENU_PVP_MATCH_IR,
        MENU_SKILLLIST_IR,
        MENU_SKILLINFO_IR,
        MENU_PVPSHOP_IR,
        MENU_GIFT_INFO,
        MENU_BUY_GIFT_RESULT,
        MENU_ANNIVERSARY,
        MENU_LV_SELECT,	//地图界面
        MENU_LV_DETAIL,	//关卡详情
        MENU_LV_LINEUP,	//布阵界面
        MOTORCADE_HOME,//车队主界面
        MOTORCADE_JOIN,//加入车队界面
        MOTORCADE_CREATE,//创建车队界面
        MOTORCADE_FIND,//车队查找-已经有车队
        MOTORCADE_MGR,//车队管理界面
        MOTORCADE_RANK,//车队排名界面
        MOTORCADE_RAID,//车队团队界面
        MENU_FIRE_SEED_PROPERTY,       //火种属性界面
        MENU_FIRE_SEED_OBTAIN,   //火种获取界面
        MENU_TCAR_ACTIVE,   //专属G车激活界面
        MENU_TCAR_REFIT,   //专属G车改装界面
        /// <summary>
        /// Initial value of m_CurrentUIState and the only state mapped to ERS_SELECT_WORLD; its row
        /// shows a single menu, dwMenuSelectWorld.
        /// </summary>
        MENUSELECTWORLD,//拉力赛跟飘移赛的选择界面

        /// <summary>
        /// Start of the drift block, value 87. All of these map to ERS_DRIFT_WORLD, and in
        /// SetUIState most of them share the case that hides the garage and shows the guild scene.
        /// </summary>
        DRIFTWORLD_HOME,//飘移赛车队主界面
        DRIFTWORLD_LOTTERY,//飘移赛抽奖
        DRIFTWORLD_CARATLAS,//飘移赛车图鉴
        DRIFTWORLD_DRIFTCAR_GARAGE,//飘移赛车库
        DRIFTWORLD_MAIL,//飘移赛邮箱
        DRIFTWORLD_SWEEP,//飘移赛扫荡
        DRIFTWORLD_SETTING,//飘移赛设置界面
        DRIFTWORLD_FLOW,//飘移赛饿功能公告界面
        DRIFTWORLD_FEEDBACK,//飘移赛反馈界面
        DRIFTWORLD_RANK,
        DRIFTWORLD_COPY,
        DRIFTWORLD_VIP,
        DRIFTWORLD_PARTS_UPGRADE,
        DRIFTWORLD_CAR_LEVELUP,
        DRIFTWORLD_CAR_TRUNK,
        DRIFTWORLD_ACCOMPLISH,
        DRIFTWORLD_DAILYTASK,
        DRIFTWORLD_SILVEREXCHANGE,
        DRIFTWORLD_BUYVIP,
        DRIFTWORLD_MENUGIFTINFO,
        DRIFTWORLD_CAR_SKILL,//车辆技能
        DRIFTWORLD_CAR_DETAIL_INFO,//车辆总属性
        DRIFTWORLD_SHARE_DRIFT_CAR,
        DRIFTWORLD_COPY_DIFFCULT, //副本难度选择界面
        DRIFTWORLD_SHOPCAR, //商城车界面

        // Other names the game reads for the states above.
        NONE = STATE_NULL,
        /// <summary>
        /// Equals HOME (0), not STATE_NULL, so comparing against UIState_NULL matches the lobby
        /// state. Because aliases share a value, state.ToString() on such a value may return any of
        /// the names that share it, so logs can show an alias.
        /// </summary>
        UIState_NULL = HOME,
        Home = HOME,
        MAIN_MENU = HOME,
        FRIEND = FRIEND_CENTER,
        /// <summary>
        /// Same constant as DRIFTWORLD_DRIFTCAR_GARAGE, so it selects row 90 and that state's
        /// camera case; a switch cannot list both names as case labels because they are one value.
        /// </summary>
        DRIFTWORLD_GARAGE = DRIFTWORLD_DRIFTCAR_GARAGE,
    }

    /// <summary>
    /// True when the player's race mode is the fighter game mode; SetUIState tests the same
    /// condition inline to choose between ImmediatelyTransform and Transform2Robot.
    /// </summary>
    public bool IsFighterMode
    {
        get { return Protocol.GameMode.GM_FIGHTER == ssPlayerInfo.m_RaceMode; }
    }
    /// <summary>
    /// Groups of UI resources that can stay loaded together. Each UIState lists the groups it can
    /// run under, and leaving every group the current state allows triggers a full release.
    /// ERS_NONE is the field default (0), and only STATE_NULL lists it, so the first resource check
    /// of a new view releases for any other state.
    /// </summary>
    private enum ResourceState
    {
        ERS_NONE = 0,
        ERS_SELECT_WORLD,
        ERS_CLASSIC,
        ERS_MOTOR_CADE,
        ERS_DRIFT_WORLD,
    }

    /// <summary>
    /// Static, so it keeps its value when this object is destroyed and a new scene loads. Within
    /// this class it is written only in SetUIState, after the lock checks pass.
    /// </summary>
    public static UIState m_CurrentUIState = UIState.MENUSELECTWORLD;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the first Awake and after
    /// the object goes away; a second ViewGarage waking would replace it.
    /// </summary>
    private static ViewGarage m_View = null;
    /// <summary>
    /// Read-only access to the singleton; SetUIState's chat step checks it for null before using
    /// its camera and object.
    /// </summary>
    public static ViewGarage Instance {
        get {
            return m_View;
        }
    }

    /// <summary>
    /// Scene roots toggled by ChangeMode: m_Garage is active in every state except the three weapon
    /// states, which activate m_Arsenal instead.
    /// </summary>
    public GameObject m_Garage = null;
    public GameObject m_Arsenal = null;

    /// <summary>
    /// Copied once into GemsDataManager.QualityColorConfig in Awake, frame colours into slot 1 and
    /// background colours into slot 0.
    /// </summary>
    public Color[] m_qualityFrameColor;
    public Color[] m_qualityBackgroundColor;

    /// <summary>
    /// Copied into dwDriftWorldColorMgr's colour config in Awake, only while that config is still
    /// null.
    /// </summary>
    public Color[] m_driftWorldQualityColor;

    /// <summary>
    /// Unloads the audio manager's voices and effects, drops every menu reference and clears the
    /// singleton, so later Instance checks see null.
    /// </summary>
    void OnDestroy()
    {
        ssAudioManager.Instance.UnLoadVoicesAndEffects();
        m_Menu.Clear();
        // Clearing the static means Instance returns plain null instead of the destroyed
        // component.
        m_View = null;
    }    

    /// <summary>
    /// Stores the menu under typeof(T).ToString(), the key Awake uses, so a call for a type already
    /// present replaces that slot and a call for a new type adds a key that SetUIState will then
    /// show or hide by name. Indexer assignment never throws on an existing key.
    /// </summary>
    public void SetMenuComponent<T>(T menuComp) where T : MenuComponent<T>
    {
        m_Menu[typeof(T).ToString()] = menuComp;
    }

    // 同一时间内只能打开一个窗口, 存储UI
    
    public string[,] m_UIState = new string[,]
    {
        {"MenuTopNav", "AnchorReady", "MenuLobby", "ChatQuickPanel", "MenuLobbyRank", string.Empty, string.Empty}, // 进入游戏后的主界面
        {"MenuTopNav", "MenuFriendCenter", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //2， 好友
        {"MenuTopNav", "MenuShop" , "MenuQuickStart", string.Empty, string.Empty, string.Empty, string.Empty }, //3， 金币商城
        {"MenuTopNav", "MenuInviteFriend", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //4， 邀请好友
        {"MenuTopNav", "MenuGarageMod" , "MenuArrow", string.Empty, string.Empty, string.Empty, string.Empty }, //5， 车库 
        {"MenuTopNav", "MenuGarageAtlas", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //6
        {"MenuTopNav", "MenuChooseCar", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //7 ,选车， 使用整车 ， SS_CaiShen_Hall_V2 新UI
        {"MenuTopNav", "MenuRacer", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //8 商城
        {"MenuTopNav", "MenuPVP", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 9对战
        {"MenuTopNav", "MenuGarageMod","MenuModi", string.Empty, string.Empty, string.Empty, string.Empty }, // 10 配件
        {"MenuTopNav", "MenuPlayerRank", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 11个人排行
        {"MenuTopNav", "MenuRefittingMod", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 12 改装，  使用整车
        {"MenuTopNav", "MenuSkill", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 13 师徒技能, 使用整车
        {"MenuViewCar", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 14 汽车欣赏
        {"MenuTopNav", "MenuQuest", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 15 任务
        {"MenuTopNav", "MenuTrainTask", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 16 车队任务
        {"MenuTopNav", "MenuMail", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 17 邮箱
        {"MenuTopNav", "MenuPlayerInfo", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 18 显示其他人信息
        {"MenuProfile", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 个人信息
        {"MenuTopNav", "MenuQQVip", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // QQVIP
        {"MenuTopNav", "MenuMedal", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 奖章墙
        {string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 音乐活动，这个界面很特殊,全部隐藏
        {"MenuTopNav", "MenuSetting", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 23, 设置
        {"MenuTopNav", "MenuFlow", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 24公告
        {"MenuTopNav", "MenuSocial", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 25社交
        {"MenuHelp", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //26帮助信息 
        {"MenuPowerUp", "MenuTopNav", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //追加充能
        {"MenuFeedBack", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //反馈
        {"MenuShareCar", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //分享车辆
        {"MenuTopNav", "MenuBuyVIPMod", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //点券抽奖
        {"MenuTopNav", "MenuGemLottery", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //晶石抽奖
        {"MenuTopNav", "MenuBuyVIPMod", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //充值VIP
        {"MenuTopNav", "MenuPrix", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //大奖赛
        {"MenuTopNav", "MenuPrixDetail", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //大奖赛明细
        {"MenuTopNav", "MenuPrixRank", "MenuQuickStart", string.Empty, string.Empty, string.Empty, string.Empty }, //大奖赛排行榜
        {"MenuTopNav", "MenuGarageMod","MenuVChangePower", "MenuQuickStart", string.Empty, string.Empty, string.Empty }, //虚拟机改装
        {"MenuTopNav", "MenuPrixAward", "MenuQuickStart", string.Empty, string.Empty, string.Empty, string.Empty }, //奖励预览
        {"MenuTopNav", "MenuPrixHonor", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //荣誉殿堂

        {"MenuTopNav", "WorldPVP", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //世界pvp
        {"MenuTopNav", "WorldPVPCtg", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //世界pvp赛制
        {"MenuTopNav", "WorldPVPList", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //世界pvp排行榜
        {"MenuTopNav", "WorldPVPFriend", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 世界pvp好友
        {"MenuTopNav", "WorldPVPRoom", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 世界pvp房间
        {"WorldPVPMatch", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 世界pvp对战
        {"WorldPVPSettle", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 世界pvp结算

        {"MenuTopNav", "MenuRelay", "MenuQuickStart", string.Empty, string.Empty, string.Empty, string.Empty }, // 首级挑战
        {"MenuGetPoint", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 获取积分      
        {"MenuArsenalTopNav", "MenuArsenal", "MenuQuickStart", string.Empty, string.Empty, string.Empty, string.Empty }, //军械库
        {"MenuShareWeapon", " ", " ", string.Empty, string.Empty, string.Empty, string.Empty }, // 分享武器
        {"MenuViewWeapon", " ", " ", string.Empty, string.Empty, string.Empty, string.Empty }, // 武器欣赏
        {"MenuSelectLevel", "MenuLevelTopNav", " ", string.Empty, string.Empty, string.Empty, string.Empty }, //州际赛
        {"MenuLevelInfo", "MenuLevelTopNav", " ", string.Empty, string.Empty, string.Empty, string.Empty }, //州际赛-关卡详情

        {"MenuTopNav", "MenuGems",  string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //晶石背包-晶石界面
        {"MenuTopNav", "GemsBag", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //晶石背包
        {"MenuTopNav", "GemUpgrade", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //晶石强化
        {"MenuTopNav", "GemAdvance", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //晶石升阶
        {"MenuTopNav", "GemExtraAttributeReset", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //晶石附加属性重组

        {"MenuSelectLevelMode", "MenuLevelTopNav", " ", string.Empty, string.Empty, string.Empty, string.Empty }, //关卡难度选择界面
        {"MenuSelectEliteLevel", "MenuLevelTopNav", " ", string.Empty, string.Empty, string.Empty, string.Empty }, //精英挑战界面
        {"MenuEliteUnlockLevelInfo", "MenuLevelTopNav", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //精英挑战-已解锁关卡详情
        {"MenuEliteLockLevelInfo", "MenuLevelTopNav", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //精英挑战-未解锁关卡详情

        {"MenuGameModeSelect", "MenuTopNav", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //游戏mode选择界面

        {"MenuVehicleRelay", "MenuTopNav",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 载具挑战
        {"MenuVehicleTeam", "MenuTopNav",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 载具编队

        {"MenuTopNav", "MenuFriendIR", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //好友
        {"irMenuPVPMatch",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},//匹配界面

        {"MenuTopNav", "irMenuSkillList",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //技能界面
        {"MenuTopNav", "irMenuSkillInfo",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //技能界面
        {"MenuTopNav", "irMenuPVPShop",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //游戏内车辆购买界面

        {"MenuTopNav","MenuGiftInfo",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},//礼物详情
        {"MenuBuyGiftResult",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},//购买礼物结果界面

        {"MenuTopNav", "MenuAnniversary", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, // 十周年庆活动

        {"MenuLvSelect", "dwMenuSideBoard",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty },	//地图选择界面

        {"dwMenuTopNav", "MenuLvDetail", "dwMenuSideBoard", string.Empty, string.Empty, string.Empty, string.Empty },  //关卡详细界面

        {"dwMenuTopNav", "MenuLineup", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty },        //布阵界面

        {"MenuMotorcadeTop", "MenuMotorcadeHome", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},	//车队主界面
	    {"MenuMotorcadeTop", "MenuMotorcadeJoin", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},	//车队加入
	    {"MenuMotorcadeTop", "MenuMotorcadeCreate", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},	//车队创建
	    {"MenuMotorcadeTop", "MenuMotorcadeFind", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},	//车队查找
	    {"MenuMotorcadeTop", "MenuMotorcadeMgr", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},	//车队管理
	    {"MenuMotorcadeTop", "MenuMotorcadeRank", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},	//车队排名
	    {"MenuMotorcadeTop", "MenuMotorcadeRaid", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},	//车队团队

        {"MenuTopNav", "MenuFireSeedProperty",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //火种界面
        {"MenuTopNav", "MenuFireSeedObtain",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //火种获取界面

        {"MenuTopNav", "MenuTCarActive",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //专属G车激活
        {"MenuTopNav", "MenuTCarRefit",string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //专属G车改装

        {"dwMenuSelectWorld", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //拉力赛跟飘移赛的选择界面

        {"dwMenuTopNav", "dwMenuSideBoard" , "dwMenuDriftWorld", string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuLottery" , "dwMenuSideBoard", string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuCarAtlas" , "dwMenuSideBoard", string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuDriftCarGarage", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},//飘移赛界面
        {"dwMenuTopNav", "dwMenuMail" , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuDriftSweep", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "MenuSetting" , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "MenuFlow" , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"MenuFeedBack", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, //反馈
        {"dwMenuTopNav", "dwMenuRank" , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuDriftCopy" , "dwMenuSideBoard", string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuVIP" , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuPartsUpgrade" , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuCarLevelUp" , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuCarTrunk" , "dwMenuSideBoard", string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuAccomplish" , "dwMenuSideBoard", string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuDailyTask" , "dwMenuSideBoard", string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "dwMenuSilverExchange" , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "MenuBuyVIPMod"  , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //飘移赛界面
        {"dwMenuTopNav", "MenuGiftInfo", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},//飘移赛界面
        {"dwMenuTopNav", "dwMenuCarSkills", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},//飘移赛界面
        {"dwMenuTopNav", "dwMenuCarDetailInfo", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},//飘移赛界面
        {"dwMenuShareDriftCar", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},//飘移赛界面
        {"dwMenuTopNav", "dwDialogDiffcultSelect" , "dwMenuSideBoard", string.Empty, string.Empty, string.Empty, string.Empty}, //副本选择难度界面
        {"dwMenuTopNav", "dwMenuShopCar" , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}, //商城车界面
};

    /// <summary>
    /// Every menu the view manages, keyed by type-name string; a null value means the key is known
    /// but its instance was destroyed by ReleaseUIResource. SetUIState walks these keys, not the
    /// table, so a row name with no key here is ignored, and a key no row names, such as
    /// MenuStatusBar, is hidden on every switch.
    /// </summary>
    private Dictionary<string, MenuComponentBase> m_Menu = new Dictionary<string, MenuComponentBase>();

    //场景雾的颜色和浓度
    public Color m_FogColor = new Color(0, 0, 0, 0);
    /// <summary>
    /// Applied to RenderSettings in Awake along with m_FogColor. Awake neither switches fog on nor
    /// picks a mode, so these values only take effect if the scene's render settings enable fog.
    /// </summary>
    public float m_FogNum = 0.008f;
    /// <summary>
    /// One-shot flag read at the end of SetUIState: when set, a switch from PLAYER_INFO back to the
    /// state in ChatPanel.m_OpenFrom reopens the chat panel, and the flag is cleared in that same
    /// step.
    /// </summary>
    public bool m_OpenChatAfterSetState = false;

    /// <summary>
    /// Filled once by RegisterUIStateToResState at the end of Awake. The first element of each list
    /// is the group adopted when a switch forces a release.
    /// </summary>
    private Dictionary<UIState, List<ResourceState>> uiState2ResStateDic = new Dictionary<UIState, List<ResourceState>>();
    /// <summary>
    /// Current resource group; starts as ERS_NONE and changes only in CheckResourceState.
    /// </summary>
    private ResourceState resState;
    /// <summary>
    /// Camera that renders the menus; Awake sets it not to clear and hands it to ssGame and to
    /// every menu it creates.
    /// </summary>
    public Camera m_UICamera = null;
	//锁定UI状态
	public bool UIStateLock=false;

    public static UIState m_PreviousUIModiState;

    public dwTutorialMgr dwTutoMgr = new dwTutorialMgr();

    /// <summary>
    /// This object's GameObject, cached in Awake and passed to every Create call, including the
    /// week-result screens and the chat panel.
    /// </summary>
    private GameObject cachedGo = null;
    /// <summary>
    /// Order matters here: the singleton and ssGame.UICamera are set before any menu is created, so
    /// both hold values while the menus below are built. The state-to-group map is registered last,
    /// before Start's SetUIState reads it. Every Create passes this view as container, cachedGo,
    /// the UI camera and false, unlike the week-result screens, which pass a null container and
    /// true.
    /// </summary>
    void Awake()
    {
        m_View = this;

        // Cached once so the many Create calls below share one reference instead of reading the
        // gameObject property each time.
        cachedGo = gameObject;

        // CameraClearFlags.Nothing leaves the colour and depth from earlier cameras in place, so
        // the menus are drawn over whatever those cameras rendered.
        m_UICamera.clearFlags = CameraClearFlags.Nothing;
        // UICamera is set through the type name, so it is static and can be assigned before the
        // ssGame instance check below.
        ssGame.UICamera = m_UICamera;
        // Creates the game singleton on a new object named ssGame when none exists; Start calls
        // ssGame.Instance.SetPause and needs it to be present.
        if (ssGame.Instance == null)
        {
            GameObject goGame = new GameObject("ssGame");
            goGame.AddComponent<ssGame>();
        }


        RenderSettings.fogColor = m_FogColor;
        RenderSettings.fogDensity = m_FogNum;

        

        //for Menu BG
        m_Menu[typeof(MenuStatusBar).ToString()] = MenuComponent<MenuStatusBar>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuStatusBar", false);
        //end
      
        m_Menu[typeof(MenuLobby).ToString()]=MenuComponent<MenuLobby>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuLobby", false);
        // Each line creates one menu and stores it under typeof(T).ToString(). The path argument
        // may differ from the class name (MenuShop from MenuShop2, MenuPlayerRank from MenuRank),
        // but the key always comes from the type. Indexer assignment overwrites, so if a type is
        // created twice the later instance is kept.
        m_Menu[typeof(MenuLobbyRank).ToString()]=MenuComponent<MenuLobbyRank>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuLobbyRank", false);
        m_Menu[typeof(MenuFriendCenter).ToString()] = MenuComponent<MenuFriendCenter>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuFriendCenter", false);
        m_Menu[typeof(MenuQuest).ToString()] = MenuComponent<MenuQuest>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuQuest", false);
        m_Menu[typeof(MenuTrainTask).ToString()] = MenuComponent<MenuTrainTask>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuTrainTask", false);
        m_Menu[typeof(MenuPVP).ToString()] = MenuComponent<MenuPVP>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuPVP", false);
        m_Menu[typeof(MenuViewCar).ToString()] = MenuComponent<MenuViewCar>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuViewCar", false);
        m_Menu[typeof(MenuLeftNav).ToString()] = MenuComponent<MenuLeftNav>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuLeftNav", false);
        m_Menu[typeof(MenuQuickStart).ToString()] = MenuComponent<MenuQuickStart>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuQuickStart", false);
        m_Menu[typeof(MenuTopNav).ToString()] = MenuComponent<MenuTopNav>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuTopNav", false);
        m_Menu[typeof(MenuInviteFriend).ToString()] = MenuComponent<MenuInviteFriend>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuInvite", false);
        m_Menu[typeof(MenuShop).ToString()] = MenuComponent<MenuShop>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuShop2", false);
        m_Menu[typeof(MenuModi).ToString()] = MenuComponent<MenuModi>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuModi", false);
        m_Menu[typeof(MenuRefittingMod).ToString()] = MenuComponent<MenuRefittingMod>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuRefitting", false);
        m_Menu[typeof(MenuSkill).ToString()] = MenuComponent<MenuSkill>.Create(this, cachedGo, m_UICamera, "UI/Garage/MenuSkill", false);
        m_Menu[typeof(MenuGarageMod).ToString()] = MenuComponent<MenuGarageMod>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuGarage", false);
        m_Menu[typeof(MenuChooseCar).ToString()] = MenuComponent<MenuChooseCar>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuChooseCar", false);
        m_Menu[typeof(MenuGarageAtlas).ToString()] = MenuComponent<MenuGarageAtlas>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuGarageAtlas", false);
        m_Menu[typeof(MenuPlayerRank).ToString()] = MenuComponent<MenuPlayerRank>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuRank", false);
        m_Menu[typeof(MenuFriend).ToString()] = MenuComponent<MenuFriend>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuFriend", false);
        m_Menu[typeof(MenuRacer).ToString()] = MenuComponent<MenuRacer>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuRacer", false);
        m_Menu[typeof(MenuArrow).ToString()] = MenuComponent<MenuArrow>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuArrow", false);
        m_Menu[typeof(MenuSetting).ToString()] = MenuComponent<MenuSetting>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuSetting", false);
        m_Menu[typeof(MenuMail).ToString()] = MenuComponent<MenuMail>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuMail", false);
        m_Menu[typeof(MenuWebView).ToString()] = MenuComponent<MenuWebView>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuWebView", false);
        m_Menu[typeof(MenuPlayerInfo).ToString()] = MenuComponent<MenuPlayerInfo>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuPlayerInfo", false);
        m_Menu[typeof(MenuProfile).ToString()] = MenuComponent<MenuProfile>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuProfile", false);
        m_Menu[typeof(MenuQQVip).ToString()] = MenuComponent<MenuQQVip>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuQQVip", false);
        m_Menu[typeof(MenuMedal).ToString()] = MenuComponent<MenuMedal>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuMedal", false);

        // MenuCarClick is loaded from the MenuVehicleView path; table rows must still use the
        // class name, because that is the key.
        m_Menu[typeof(MenuCarClick).ToString()] = MenuComponent<MenuCarClick>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuVehicleView", false);
        m_Menu[typeof(MenuAchievementInfo).ToString()] = MenuComponent<MenuAchievementInfo>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuAchievementInfo", false);
        m_Menu[typeof(MenuSetting).ToString()] = MenuComponent<MenuSetting>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuSetting", false);
        m_Menu[typeof(MenuFlow).ToString()] = MenuComponent<MenuFlow>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuFlow", false);
        m_Menu[typeof(MenuSocial).ToString()] = MenuComponent<MenuSocial>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuSocial", false);
        m_Menu[typeof(MenuHelp).ToString()] = MenuComponent<MenuHelp>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuHelp", false);
        m_Menu[typeof(MenuPowerUp).ToString()] = MenuComponent<MenuPowerUp>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuPowerUp", false);
        m_Menu[typeof(MenuFeedBack).ToString()] = MenuComponent<MenuFeedBack>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuFeedBack", false);
        m_Menu[typeof(MenuShareCar).ToString()] = MenuComponent<MenuShareCar>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuShareCar", false);
        m_Menu[typeof(MenuGemLottery).ToString()] = MenuComponent<MenuGemLottery>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuGemLottery", false);
        m_Menu[typeof(MenuBuyVIPMod).ToString()] = MenuComponent<MenuBuyVIPMod>.Create(this, cachedGo, m_UICamera, "UI/Ieod/MenuBuyVIP", false);

        m_Menu[typeof(MenuGetPoint).ToString()] = MenuComponent<MenuGetPoint>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuGetPoint", false);

        // Grand prix menus; their names fill rows 32 to 37, and PRIX_RANK's and PRIX_AWARD's rows
        // also name MenuQuickStart.
        m_Menu[typeof(MenuPrix).ToString()] = MenuComponent<MenuPrix>.Create(this, cachedGo, m_UICamera, "UI/Prix/MenuPrix", false);
        m_Menu[typeof(MenuPrixDetail).ToString()] = MenuComponent<MenuPrixDetail>.Create(this, cachedGo, m_UICamera, "UI/Prix/MenuPrixDetail", false);
        m_Menu[typeof(MenuPrixRank).ToString()] = MenuComponent<MenuPrixRank>.Create(this, cachedGo, m_UICamera, "UI/Prix/MenuPrixRank", false);
        m_Menu[typeof(MenuVChangePower).ToString()] = MenuComponent<MenuVChangePower>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuVChangePower", false);
        m_Menu[typeof(MenuPrixAward).ToString()] = MenuComponent<MenuPrixAward>.Create(this, cachedGo, m_UICamera, "UI/Prix/MenuPrixAward", false);
        m_Menu[typeof(MenuPrixHonor).ToString()] = MenuComponent<MenuPrixHonor>.Create(this, cachedGo, m_UICamera, "UI/Prix/MenuPrixHonor", false);

        // World PVP menus for rows 38 to 44. The match and settle rows name only their own menu,
        // so switching to them hides the top nav.
        m_Menu[typeof(WorldPVP).ToString()] = MenuComponent<WorldPVP>.Create(this, cachedGo, m_UICamera, "UI/PVP/WorldPVP", false);
        m_Menu[typeof(WorldPVPCtg).ToString()] = MenuComponent<WorldPVPCtg>.Create(this, cachedGo, m_UICamera, "UI/PVP/WorldPVPCtg", false);
        m_Menu[typeof(WorldPVPList).ToString()] = MenuComponent<WorldPVPList>.Create(this, cachedGo, m_UICamera, "UI/PVP/WorldPVPList", false);
        m_Menu[typeof(WorldPVPFriend).ToString()] = MenuComponent<WorldPVPFriend>.Create(this, cachedGo, m_UICamera, "UI/PVP/WorldPVPFriend", false);
        m_Menu[typeof(WorldPVPRoom).ToString()] = MenuComponent<WorldPVPRoom>.Create(this, cachedGo, m_UICamera, "UI/PVP/WorldPVPRoom", false);
        m_Menu[typeof(WorldPVPMatch).ToString()] = MenuComponent<WorldPVPMatch>.Create(this, cachedGo, m_UICamera, "UI/PVP/WorldPVPMatch", false);
        m_Menu[typeof(WorldPVPSettle).ToString()] = MenuComponent<WorldPVPSettle>.Create(this, cachedGo, m_UICamera, "UI/PVP/WorldPVPSettle", false);

        m_Menu[typeof(MenuRelay).ToString()] = MenuComponent<MenuRelay>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuRelay", false);
        // The arsenal uses its own top bar, MenuArsenalTopNav; ARSENAL's row names it instead of
        // MenuTopNav, so the usual top nav is hidden there.
        m_Menu[typeof(MenuArsenal).ToString()] = MenuComponent<MenuArsenal>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuArsenal", false);
        m_Menu[typeof(MenuArsenalTopNav).ToString()] = MenuComponent<MenuArsenalTopNav>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuArsenalTopNav", false);
        m_Menu[typeof(MenuShareWeapon).ToString()] = MenuComponent<MenuShareWeapon>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuShareWeapon", false);
        m_Menu[typeof(MenuViewWeapon).ToString()] = MenuComponent<MenuViewWeapon>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuViewWeapon", false);
        // MenuLevelTopNav stands in for MenuTopNav in the level rows: SELECT_LEVEL, LEVEL_INFO,
        // LEVEL_MODE and the elite states.
        m_Menu[typeof(MenuSelectLevel).ToString()] = MenuComponent<MenuSelectLevel>.Create(this, cachedGo, m_UICamera, "UI/Level/Common/MenuSelectLevel", false);
        m_Menu[typeof(MenuLevelInfo).ToString()] = MenuComponent<MenuLevelInfo>.Create(this, cachedGo, m_UICamera, "UI/Level/Common/MenuLevelInfo", false);
        m_Menu[typeof(MenuLevelTopNav).ToString()] = MenuComponent<MenuLevelTopNav>.Create(this, cachedGo, m_UICamera, "UI/Level/Common/MenuLevelTopNav", false);

        // Gem menus for rows 52 to 56, each paired with MenuTopNav in its row.
        m_Menu[typeof(MenuGems).ToString()] = MenuComponent<MenuGems>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuGems", false);
        m_Menu[typeof(GemsBag).ToString()] = MenuComponent<GemsBag>.Create(this, cachedGo, m_UICamera, "UI/Normal/GemsBag", false);
        m_Menu[typeof(GemUpgrade).ToString()] = MenuComponent<GemUpgrade>.Create(this, cachedGo, m_UICamera, "UI/Normal/GemUpgrade", false);
        m_Menu[typeof(GemAdvance).ToString()] = MenuComponent<GemAdvance>.Create(this, cachedGo, m_UICamera, "UI/Normal/GemAdvance", false);
        m_Menu[typeof(GemExtraAttributeReset).ToString()] = MenuComponent<GemExtraAttributeReset>.Create(this, cachedGo, m_UICamera, "UI/Normal/GemExtraAttributeReset", false);
        m_Menu[typeof(MenuSelectLevelMode).ToString()] = MenuComponent<MenuSelectLevelMode>.Create(this, cachedGo, m_UICamera, "UI/Level/MenuSelectLevelMode", false);
        m_Menu[typeof(MenuSelectEliteLevel).ToString()] = MenuComponent<MenuSelectEliteLevel>.Create(this, cachedGo, m_UICamera, "UI/Level/Elite/MenuSelectEliteLevel", false);
        m_Menu[typeof(MenuEliteLockLevelInfo).ToString()] = MenuComponent<MenuEliteLockLevelInfo>.Create(this, cachedGo, m_UICamera, "UI/Level/Elite/MenuEliteLockLevelInfo", false);
        m_Menu[typeof(MenuEliteUnlockLevelInfo).ToString()] = MenuComponent<MenuEliteUnlockLevelInfo>.Create(this, cachedGo, m_UICamera, "UI/Level/Elite/MenuEliteUnlockLevelInfo", false);
        m_Menu[typeof(MenuGameModeSelect).ToString()] = MenuComponent<MenuGameModeSelect>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuGameModeSelect", false);

        m_Menu[typeof(MenuVehicleRelay).ToString()] = MenuComponent<MenuVehicleRelay>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuVehicleRelay", false);
        m_Menu[typeof(MenuVehicleTeam).ToString()] = MenuComponent<MenuVehicleTeam>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuVehicleTeam", false);

        // Keys such as irMenuPVPMatch start in lower case because the class names do; the row
        // strings must match that case exactly, since the membership test uses case-sensitive
        // string equality.
        m_Menu[typeof(MenuFriendIR).ToString()] = MenuComponent<MenuFriendIR>.Create(this, cachedGo, m_UICamera, "UI/ItemRace/MenuFriendIR", false);
        m_Menu[typeof(irMenuPVPMatch).ToString()] = MenuComponent<irMenuPVPMatch>.Create(this, cachedGo, m_UICamera, "UI/ItemRace/irMenuPVPMatch", false);
        m_Menu[typeof(irMenuSkillList).ToString()] = MenuComponent<irMenuSkillList>.Create(this, cachedGo, m_UICamera, "UI/ItemRace/irMenuSkillList", false);
        m_Menu[typeof(irMenuSkillInfo).ToString()] = MenuComponent<irMenuSkillInfo>.Create(this, cachedGo, m_UICamera, "UI/ItemRace/irMenuSkillInfo", false);
        m_Menu[typeof(irMenuPVPShop).ToString()] = MenuComponent<irMenuPVPShop>.Create(this, cachedGo, m_UICamera, "UI/ItemRace/irMenuPVPShop", false);

        m_Menu[typeof(MenuGiftInfo).ToString()] = MenuComponent<MenuGiftInfo>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuGiftInfo", false);
        m_Menu[typeof(MenuBuyGiftResult).ToString()] = MenuComponent<MenuBuyGiftResult>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuBuyGiftResult", false);

        m_Menu[typeof(MenuAnniversary).ToString()] = MenuComponent<MenuAnniversary>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuAnniversary", false);

        // Drift level screens: MenuLvSelect pairs with dwMenuSideBoard, while MenuLvDetail and
        // MenuLineup sit under dwMenuTopNav.
        m_Menu[typeof(MenuLvSelect).ToString()] = MenuComponent<MenuLvSelect>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/MenuLvSelect", false);
        m_Menu[typeof(MenuLvDetail).ToString()] = MenuComponent<MenuLvDetail>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/MenuLvDetail", false);
        m_Menu[typeof(MenuLineup).ToString()] = MenuComponent<MenuLineup>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/MenuLineup", false);

        // Each motorcade row pairs MenuMotorcadeTop with one body menu. These seven states are the
        // only ones mapped solely to ERS_MOTOR_CADE, so entering the first of them from a classic
        // screen forces a release.
        m_Menu[typeof(MenuMotorcadeTop).ToString()] = MenuComponent<MenuMotorcadeTop>.Create(this, cachedGo, m_UICamera, "UI/Motorcade/MenuMotorcadeTop", false);
        m_Menu[typeof(MenuMotorcadeHome).ToString()] = MenuComponent<MenuMotorcadeHome>.Create(this, cachedGo, m_UICamera, "UI/Motorcade/MenuMotorcadeHome", false);
        m_Menu[typeof(MenuMotorcadeJoin).ToString()] = MenuComponent<MenuMotorcadeJoin>.Create(this, cachedGo, m_UICamera, "UI/Motorcade/MenuMotorcadeJoin", false);
        m_Menu[typeof(MenuMotorcadeCreate).ToString()] = MenuComponent<MenuMotorcadeCreate>.Create(this, cachedGo, m_UICamera, "UI/Motorcade/MenuMotorcadeCreate", false);	
        m_Menu[typeof(MenuMotorcadeFind).ToString()] = MenuComponent<MenuMotorcadeFind>.Create(this, cachedGo, m_UICamera, "UI/Motorcade/MenuMotorcadeFind", false);	
        m_Menu[typeof(MenuMotorcadeMgr).ToString()] = MenuComponent<MenuMotorcadeMgr>.Create(this, cachedGo, m_UICamera, "UI/Motorcade/MenuMotorcadeMgr", false);	
        m_Menu[typeof(MenuMotorcadeRank).ToString()] = MenuComponent<MenuMotorcadeRank>.Create(this, cachedGo, m_UICamera, "UI/Motorcade/MenuMotorcadeRank", false);	
        m_Menu[typeof(MenuMotorcadeRaid).ToString()] = MenuComponent<MenuMotorcadeRaid>.Create(this, cachedGo, m_UICamera, "UI/Motorcade/MenuMotorcadeRaid", false);	

        //新充值流程仅在第一次界面初始化时调用一次
        RechargeManager.Instance.Init();

        m_Menu[typeof(MenuFireSeedProperty).ToString()] = MenuComponent<MenuFireSeedProperty>.Create(this, cachedGo, m_UICamera, "UI/FireSeed/MenuFireSeedProperty", false);
        m_Menu[typeof(MenuFireSeedObtain).ToString()] = MenuComponent<MenuFireSeedObtain>.Create(this, cachedGo, m_UICamera, "UI/FireSeed/MenuFireSeedObtain", false);

        // Filled only while the config is null, so the first ViewGarage to wake fills it, and
        // later scene loads keep the existing arrays even if their inspector colours differ. Each
        // inner array takes its length from its own inspector array, so the two slots can differ
        // in length.
        if (GemsDataManager.Instance.QualityColorConfig == null)
        {
            GemsDataManager.Instance.QualityColorConfig = new Color[2][];
            //Background
            GemsDataManager.Instance.QualityColorConfig[0] = new Color[m_qualityBackgroundColor.Length];
            // Element-wise copy into a new array, so later changes to the inspector array do not
            // reach GemsDataManager.
            for (int i = 0; i < m_qualityBackgroundColor.Length; i++)
            {
                GemsDataManager.Instance.QualityColorConfig[0][i] = m_qualityBackgroundColor[i];
            }

            //FrameColor
            GemsDataManager.Instance.QualityColorConfig[1] = new Color[m_qualityFrameColor.Length];
            for (int i = 0; i < m_qualityFrameColor.Length; i++)
            {
                GemsDataManager.Instance.QualityColorConfig[1][i] = m_qualityFrameColor[i];
            }
        }

        // Same copy-once rule as the gem colours: if the drift colour config is already set, the
        // inspector's m_driftWorldQualityColor is ignored.
        if (dwDriftWorldColorMgr.Instance.m_ColorConfig == null)
        {
            dwDriftWorldColorMgr.Instance.m_ColorConfig = new Color[m_driftWorldQualityColor.Length];
            for (int i = 0; i < m_driftWorldQualityColor.Length; i++)
            {
                dwDriftWorldColorMgr.Instance.m_ColorConfig[i] = m_driftWorldQualityColor[i];
            }
        }

        // TCar menus used by MENU_TCAR_ACTIVE and MENU_TCAR_REFIT, whose scene cases show the mech
        // booth or save robot equipment.
        m_Menu[typeof(MenuTCarActive).ToString()] = MenuComponent<MenuTCarActive>.Create(this, cachedGo, m_UICamera, "UI/Garage/MenuTCarActive", false);
        m_Menu[typeof(MenuTCarRefit).ToString()] = MenuComponent<MenuTCarRefit>.Create(this, cachedGo, m_UICamera, "UI/Garage/MenuTCarRefit", false);


        // HOME's row is the only one that names ChatQuickPanel, so the quick chat panel appears in
        // the lobby alone.
        m_Menu[typeof(ChatQuickPanel).ToString()] = MenuComponent<ChatQuickPanel>.Create(this, cachedGo, m_UICamera, "UI/Chat/ChatQuickPanel", false);

        m_Menu[typeof(dwMenuSelectWorld).ToString()] = MenuComponent<dwMenuSelectWorld>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuSelectWorld", false);

        // dwMenuTopNav and dwMenuSideBoard are the drift-world top bar and side board; many drift
        // rows pair them with one body menu, and SetUIState refreshes dwMenuTopNav's back button
        // after each switch when it has an instance.
        m_Menu[typeof(dwMenuTopNav).ToString()] = MenuComponent<dwMenuTopNav>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuTopNav", false);
        m_Menu[typeof(dwMenuSideBoard).ToString()] = MenuComponent<dwMenuSideBoard>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuSideBoard", false);
        m_Menu[typeof(dwMenuDriftWorld).ToString()] = MenuComponent<dwMenuDriftWorld>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuDriftWorld", false);
        m_Menu[typeof(dwMenuMail).ToString()] = MenuComponent<dwMenuMail>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuMail", false);
        m_Menu[typeof(dwMenuRank).ToString()] = MenuComponent<dwMenuRank>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuRank", false);
        m_Menu[typeof(dwMenuVIP).ToString()] = MenuComponent<dwMenuVIP>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuVIP", false);
        m_Menu[typeof(dwMenuLottery).ToString()] = MenuComponent<dwMenuLottery>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuLottery", false);
        m_Menu[typeof(dwMenuCarAtlas).ToString()] = MenuComponent<dwMenuCarAtlas>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuCarAtlas", false);
        m_Menu[typeof(dwMenuDriftCarGarage).ToString()] = MenuComponent<dwMenuDriftCarGarage>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuDriftCarGarage", false);
        m_Menu[typeof(dwMenuDriftSweep).ToString()] = MenuComponent<dwMenuDriftSweep>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuDriftSweep", false);
        m_Menu[typeof(dwMenuDriftCopy).ToString()] = MenuComponent<dwMenuDriftCopy>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuDriftCopy", false);
        m_Menu[typeof(dwMenuPartsUpgrade).ToString()] = MenuComponent<dwMenuPartsUpgrade>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuPartsUpgrade", false);
        m_Menu[typeof(dwMenuCarLevelUp).ToString()] = MenuComponent<dwMenuCarLevelUp>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuCarLevelUp", false);
        m_Menu[typeof(dwMenuWebView).ToString()] = MenuComponent<dwMenuWebView>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuWebView", false);
        m_Menu[typeof(dwMenuAccomplish).ToString()] = MenuComponent<dwMenuAccomplish>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuAccomplish", false);
        m_Menu[typeof(dwMenuDailyTask).ToString()] = MenuComponent<dwMenuDailyTask>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuDailyTask", false);
        m_Menu[typeof(dwMenuSilverExchange).ToString()] = MenuComponent<dwMenuSilverExchange>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuSilverExchange", false);
        m_Menu[typeof(dwMenuCarSkills).ToString()] = MenuComponent<dwMenuCarSkills>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuCarSkills", false);
        m_Menu[typeof(dwMenuCarDetailInfo).ToString()] = MenuComponent<dwMenuCarDetailInfo>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuCarDetailInfo", false);
        m_Menu[typeof(dwMenuCarTrunk).ToString()] = MenuComponent<dwMenuCarTrunk>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuCarTrunk", false);
        m_Menu[typeof(dwMenuShareDriftCar).ToString()] = MenuComponent<dwMenuShareDriftCar>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuShareDriftCar", false);
        m_Menu[typeof(dwDialogDiffcultSelect).ToString()] = MenuComponent<dwDialogDiffcultSelect>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwDialogDiffcultSelect", false);
        m_Menu[typeof(dwMenuShopCar).ToString()] = MenuComponent<dwMenuShopCar>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuShopCar", false);

        // Must run once per instance and before the first SetUIState: Dictionary.Add throws
        // ArgumentException on a repeated key, and CheckResourceState needs the map filled.
        RegisterUIStateToResState();
    }

    /// <summary>
    /// Runs after Awake. It unpauses the game, picks background music by play world, restarts the
    /// coroutine manager's clock, then either applies the select-world state at once or asks for
    /// player info, and finally loads the hall sound effects.
    /// </summary>
    void Start()
    {
        ssGame.Instance.SetPause(false);

        // playWorld chooses between the drift-world garage music and the classic garage music; the
        // second argument is true for both.
        if (ssPlayerInfo.playWorld == PlayWorld.DriftWorld)
        {
            ssAudioManager.PlayBGM(BGStatus.BGS_DriftWorld_GARAGE, true);
        }
        else
        {
            ssAudioManager.PlayBGM(BGStatus.BGS_GARAGE, true);
        }
        
        
        // Clear then Init resets the manager and starts its clock at realtimeSinceStartup, which
        // is unscaled time and keeps counting while the game is paused.
        CoroutineManager.Clear();
        CoroutineManager.Init(Time.realtimeSinceStartup);

        // Any stored state other than MENUSELECTWORLD takes this branch, and Start itself does not
        // call SetUIState on it; RefreshCurrentUI can reapply the state once m_SelfPlayerBaseInfo
        // is set.
        if (m_CurrentUIState != UIState.MENUSELECTWORLD) //首先进入挑选模式界面，不请求表信息
        {
            ssPlayerInfo.Instance.RequestGetPlayerInfo();
        }
        else
        {
            // Example: on first entry the state is MENUSELECTWORLD, so row 86 yields only
            // dwMenuSelectWorld. CheckResourceState moves resState from ERS_NONE to
            // ERS_SELECT_WORLD, releasing first, and the visibility pass then rebuilds only
            // dwMenuSelectWorld if it was destroyed.
            SetUIState(m_CurrentUIState);
        }
        // Loaded synchronously, so the effect list is in memory before Start returns.
        ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/HallEffectSoundList");

		//进场景解锁一次UI状态
		UIStateLock=false;

    }

    /// <summary>
    /// Reapplies the current state, which reruns the visibility pass, the scene staging and the
    /// back-button refresh.
    /// </summary>
    public void RefreshCurrentUI()
    {
        // Nothing is reapplied until the player's base info exists; before that the call does
        // nothing.
        if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
        {
            SetUIState(m_CurrentUIState);
        }
    }

    /// <summary>
    /// Leaves exactly one of the two scene roots active: the three weapon states activate m_Arsenal
    /// and all others m_Garage. Each toggle checks the current flag first, so a call for an
    /// unchanged mode does nothing.
    /// </summary>
    public void ChangeMode()
    {
		if(m_CurrentUIState==UIState.ARSENAL || m_CurrentUIState==UIState.SHARE_WEAPON
            || m_CurrentUIState == UIState.WEAPON_VIEW)
        {
            if(m_Garage.active)
            {
                m_Garage.SetActiveRecursively(false);
            }

            if(!m_Arsenal.active)
            {
                m_Arsenal.SetActiveRecursively(true);
            }
        }
        else
        {
            if (!m_Garage.active)
            {
                m_Garage.SetActiveRecursively(true);
                // SendMessage reaches components on m_Garage's own object, not its children, and
                // runs their OnEnable again after the call Unity already made on activation. It is
                // sent only when the garage was really inactive before.
                m_Garage.SendMessage("OnEnable");
            }

            if(m_Arsenal.active)
            {
                m_Arsenal.SetActiveRecursively(false);
            }
        }
    }

    //所有的状态管理
    public void SetUIState(UIState state)
    {
        // The only path that changes screens. In order: refuse while a MenuWeekResult exists or
        // UIStateLock is set, stop the current car's loop sound, record the old state and store
        // the new one, switch scene roots, collect the row's names, settle the resource group,
        // show and hide menus, stage the 3D scene, refresh back buttons and maybe reopen chat. The
        // log line runs even for refused calls.
        ssLogger.LogWarning(string.Format("CurrentState: {0}", state.ToString()));

        // Only MenuWeekResult is checked here, not the Star, DF or Relay week-result screens.
        // Returning here leaves m_CurrentUIState unchanged.
        if(MenuComponent<MenuWeekResult>.HasInstance || UIStateLock)
			return;
			
        //check if play Voice
        if (Garage.Instance.m_CurrentCar != null)
        {
            // DontRequireReceiver stops Unity from logging an error when no component on the car
            // handles StopLoop.
            Garage.Instance.m_CurrentCar.SendMessage("StopLoop", SendMessageOptions.DontRequireReceiver);
        }

        //消息状态处理
        UIState preUIState = m_CurrentUIState;
        // Assigned before ChangeMode and the scene switch, because both read m_CurrentUIState
        // rather than the parameter; preUIState keeps the old value for the chat check at the end.
        m_CurrentUIState = state;

        ChangeMode();

        // Holds the row's names for this state; Contains below compares each entry by string
        // equality.
        ArrayList showArray = new ArrayList();

        //获取当前UI
        string name;
        // Reads cells left to right until the first null or empty one, so a row's names must be
        // contiguous from column 0, and anything after an empty cell is never read. A row with
        // seven non-empty cells would run past column 6 and throw; the longest rows have four. A
        // single-space cell is not empty, so it is added and the scan continues.
        for (int i = 0; ; ++i)
        {
            // The row index is the enum value: GARAGE (4) reads MenuTopNav, MenuGarageMod and
            // MenuArrow, then stops at the empty cell in column 3.
            name = m_UIState[(int)m_CurrentUIState, i];

            if (!string.IsNullOrEmpty(name))
                showArray.Add(name);
            else
                break;
        }
        // Called before the visibility loop on purpose: a release sets destroyed menus' slots to
        // null, and the loop below recreates only the ones this state names.
        CheckResourceState(state);
        List<string>  strList = new List<string>();
        // Copying the keys first lets the loop body change m_Menu, for instance a recreated menu
        // filling its slot, without breaking the enumeration; changing a Dictionary while
        // enumerating its Keys throws InvalidOperationException.
        foreach (string key in m_Menu.Keys)
        {
            strList.Add(key);
        }

        foreach (string key in strList)
        {
            // Exact, case-sensitive match, so the row text must equal typeof(T).ToString() of the
            // menu's type.
            if (showArray.Contains(key))
            { //存在的，就构造出来
                // A null slot means ReleaseUIResource destroyed this menu earlier.
                // CreateInstanceByName rebuilds it by key, and the next line reads the slot again,
                // so it depends on the new instance being stored back under the same key, as
                // SetMenuComponent does.
                if (m_Menu[key] == null)
                {
                    MenuComponentBase.CreateInstanceByName(key);
                }
                // Called on every switch, even when the menu was already visible.
                m_Menu[key].Visable(true); 
            }
            else
            {  
                // Released menus hold null and need no hiding, so they are skipped.
                if (m_Menu[key] != null)
                {
                    m_Menu[key].Visable(false); 
                }
            }
        }
        // Scene staging happens only when a Garage instance exists; the menus above have already
        // been switched either way. Each case decides which of garage, car, drift car, mech booth
        // and guild scene are shown and where the camera goes.
        if (Garage.Instance)
        {
            // The switch reads m_CurrentUIState, which already equals the parameter here.
            switch (m_CurrentUIState)
            {
                // Drift hub screens and drift level screens hide the garage and drift car and show
                // the guild scene. The drift-car screens further down need the drift car shown and
                // have their own cases.
                case UIState.DRIFTWORLD_ACCOMPLISH:
                case UIState.DRIFTWORLD_BUYVIP:
                case UIState.DRIFTWORLD_CARATLAS:
                case UIState.DRIFTWORLD_CAR_TRUNK:
                case UIState.DRIFTWORLD_DAILYTASK:
                case UIState.DRIFTWORLD_FEEDBACK:
                case UIState.DRIFTWORLD_FLOW:
                case UIState.DRIFTWORLD_HOME:
                case UIState.DRIFTWORLD_LOTTERY:
                case UIState.DRIFTWORLD_MAIL:
                case UIState.DRIFTWORLD_MENUGIFTINFO:
                case UIState.DRIFTWORLD_RANK:
                case UIState.DRIFTWORLD_SETTING:
                case UIState.DRIFTWORLD_SILVEREXCHANGE:
                case UIState.DRIFTWORLD_SWEEP:
                case UIState.DRIFTWORLD_VIP:
                case UIState.DRIFTWORLD_COPY:
                case UIState.MENU_LV_SELECT:
                case UIState.MENU_LV_LINEUP:
                case UIState.MENU_LV_DETAIL:
                case UIState.DRIFTWORLD_COPY_DIFFCULT:
                case UIState.DRIFTWORLD_SHOPCAR:
                    {
                        Garage.Instance.HideGarage();
                        Guild.Instance.ShowScene();
                        Garage.Instance.HideDriftCar();
                    }
                    break;
                // Motorcade screens use the same guild scene as the drift hub screens and also
                // hide the mech booth, which the drift case above leaves as it was.
                case UIState.MOTORCADE_HOME:
                case UIState.MOTORCADE_JOIN:
                case UIState.MOTORCADE_CREATE:
                case UIState.MOTORCADE_FIND:
                case UIState.MOTORCADE_MGR:
                case UIState.MOTORCADE_RANK:
                case UIState.MOTORCADE_RAID:
                {
                    Garage.Instance.HideGarage();
                    Guild.Instance.ShowScene();
                    Garage.Instance.HideMechBooth();
                    Garage.Instance.HideDriftCar();
                }
                    break;

                // Car viewing and car sharing use the in-view garage with the VIEW camera, and
                // send Transform2Robot with no fighter-mode check.
                case UIState.CAR_VIEW:
                case UIState.SHARE_CAR:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.ShowCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageInView();
                        Garage.Instance.MoveCamera(Garage.CameraType.VIEW);
                        // These cases expect Garage.Instance.m_CurrentCar to be set whenever a
                        // Garage instance exists; only the check at the top of the method tests it
                        // for null.
                        Garage.Instance.m_CurrentCar.SendMessage("Transform2Robot", SendMessageOptions.DontRequireReceiver);
                    }

                    break;
                // Plain garage screen: out-view garage, GARAGE camera and LoopTransform on the
                // car; no other case sends that message. Then the robot equipment is mounted with
                // false and flashed.
                case UIState.GARAGE:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.ShowCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.MoveCamera(Garage.CameraType.GARAGE);
                        Garage.Instance.m_CurrentCar.SendMessage("LoopTransform", SendMessageOptions.DontRequireReceiver);

                        // Transform_Garage is optional; a car without it simply skips mounting and
                        // flashing.
                        Transform_Garage tg = Garage.Instance.m_CurrentCar.GetComponent<Transform_Garage>();
                        if (tg != null)
                        {
                            tg.MountCurrentRobotEquip(false);
                            tg.EquipFlash();
                        }
                    }
                    break;
            
                // This case and the drift upgrade group below hide the classic garage, show the
                // drift car and use the DRIFTWORLD_GARAGE camera; the alias DRIFTWORLD_GARAGE
                // selects this case too.
                case UIState.DRIFTWORLD_DRIFTCAR_GARAGE:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.HideGarage();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.ShowDriftCar();
                        Garage.Instance.MoveCamera(Garage.CameraType.DRIFTWORLD_GARAGE);
                    }
                    break;
                    
                case UIState.DRIFTWORLD_PARTS_UPGRADE:
                case UIState.DRIFTWORLD_CAR_LEVELUP:
                case UIState.DRIFTWORLD_CAR_SKILL:
                case UIState.DRIFTWORLD_CAR_DETAIL_INFO:
                case UIState.DRIFTWORLD_SHARE_DRIFT_CAR:
                {
                        Guild.Instance.HideScene();
                        Garage.Instance.HideGarage();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.ShowDriftCar();
                        Garage.Instance.MoveCamera(Garage.CameraType.DRIFTWORLD_GARAGE);
                    }
                    break;
                // The arsenal hides every car and prepares both arsenal camera adapters before
                // moving the arsenal out of view and turning off its weapon-show camera.
                // ChangeMode has already activated m_Arsenal by this point.
                case UIState.ARSENAL:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.HideCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        ArsenalWeaponCameraAdapter.Instance.PrepareAdjustViewPortRect();
                        ArsenalBulletCameraAdapter.Instance.PrepareAdjustViewPortRect();
                        Arsenal.Instance.ArsenalOutView();
                        Arsenal.Instance.SetWeaponShowCameraActive(false);
                    }
                    break;
                // The reverse of ARSENAL: the arsenal moves into view with its weapon-show camera
                // on, and the car is shown.
                case UIState.SHARE_WEAPON:
                case UIState.WEAPON_VIEW:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.ShowCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Arsenal.Instance.ArsenalInView();
                        Arsenal.Instance.SetWeaponShowCameraActive(true);
                    }
                    break;
                // Level selection calls ShowCar and then HideCar, so the car ends hidden; then it
                // restores the owned car, moves to the HOME camera and sends ImmediatelyTransform
                // with false.
                case UIState.SELECT_LEVEL:
                case UIState.SELECT_ELITE_LEVEL:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.ShowCar();
                        Garage.Instance.HideCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.RestoreAlreadyHasCar();
                        Garage.Instance.MoveCamera(Garage.CameraType.HOME);
                        Garage.Instance.m_CurrentCar.SendMessage("ImmediatelyTransform", false, SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                // Only fighter mode sends ImmediatelyTransform(false) here; in other modes no form
                // message is sent, so the car keeps its current form.
                case UIState.CHOOSE_CAR: //选车焦点镜头, ，使用整车的新UI
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.ShowCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.MoveCamera(Garage.CameraType.CHOOSE_CAR);
                        if(ssPlayerInfo.m_RaceMode == Protocol.GameMode.GM_FIGHTER)
                        {
                            Garage.Instance.m_CurrentCar.SendMessage("ImmediatelyTransform", false, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    break;
                // Shop-like screens use the out-view garage, the restored car and the SHOP camera.
                // Fighter mode sends ImmediatelyTransform(false), and every other mode sends
                // Transform2Robot; this is the same condition IsFighterMode exposes.
                case UIState.SHOP: // 商店焦点，不能卸载车，
                case UIState.MODI: // 改装 
                case UIState.REFITTING: // 零件页面
                case UIState.PRIX_RANK:
                case UIState.VCHANGE_POWER:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.ShowCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.RestoreAlreadyHasCar();
                        Garage.Instance.MoveCamera(Garage.CameraType.SHOP);
                        if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.GM_FIGHTER)
                        {
                            Garage.Instance.m_CurrentCar.SendMessage("ImmediatelyTransform", false, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            Garage.Instance.m_CurrentCar.SendMessage("Transform2Robot", SendMessageOptions.DontRequireReceiver);
                        }
                        
                    }
                    break;

                // Overlay screens keep the car shown without moving the camera and call
                // EnableTouchRot(false); no case in this switch passes true.
                case UIState.FRIEND_CENTER://非整车状态下也保持机车
                case UIState.RACER:
                case UIState.RANK:
                case UIState.QUEST:
                case UIState.MAIL:
                case UIState.SHOP_GOLD:
                case UIState.SETTING:
                case UIState.SOCIAL:
                case UIState.BUYVIP:
				case UIState.GAME_MODE_SELECT:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.ShowCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.RestoreAlreadyHasCar();
                        Garage.Instance.EnableTouchRot(false);
                        Garage.Instance.m_CurrentCar.SendMessage("Transform2Robot", SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                // Lobby: in-view garage, restored car, SHOW camera and Transform2Robot.
                case UIState.HOME:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.ShowCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageInView();
                        Garage.Instance.RestoreAlreadyHasCar();
                        Garage.Instance.MoveCamera(Garage.CameraType.SHOW);
                        Garage.Instance.m_CurrentCar.SendMessage("Transform2Robot", SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                // Unlike its neighbours, this case leaves the guild scene and the camera alone, so
                // they stay as the previous state left them.
                case UIState.MENU_FIRE_SEED_OBTAIN:
                    {
                        Garage.Instance.HideGarage();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.HideDriftCar();
                    }
                    break;
                // The only case that shows the mech booth; both cars are hidden and the
                // TCAR_ACTIVE camera is used.
                case UIState.MENU_TCAR_ACTIVE:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.HideCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.ShowMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.MoveCamera(Garage.CameraType.TCAR_ACTIVE);
                    }
                    break;
                // After the transform message, skill and refit screens save the robot's current
                // equipment through Transform_Garage when the car has that component.
                case UIState.TCAR_SKILL:
                case UIState.MENU_TCAR_REFIT:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.HideCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.MoveCamera(Garage.CameraType.GARAGE);
                        Garage.Instance.m_CurrentCar.SendMessage("Transform2Robot", SendMessageOptions.DontRequireReceiver);
                        Transform_Garage tGarage = Garage.Instance.m_CurrentCar.GetComponent<Transform_Garage>();
                        if (tGarage != null)
                        {
                            tGarage.SaveCurrentRobotEquip();
                        }
                    }
                    break;
                // World selection hides all cars and the booth and does not move the camera.
                case UIState.MENUSELECTWORLD:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.HideCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.RestoreAlreadyHasCar();
                    }
                    break;
                // The only case that neither hides nor shows the guild scene; it hides the cars
                // and uses the HOME camera.
                case UIState.QQVIP:
                    Garage.Instance.HideCar();
                    Garage.Instance.HideDriftCar();
                    Garage.Instance.HideMechBooth();
                    Garage.Instance.GarageOutView();
                    Garage.Instance.RestoreAlreadyHasCar();
                    Garage.Instance.MoveCamera(Garage.CameraType.HOME);
                    break;
                // States without their own label, such as PVP, PROFILE or the world PVP screens,
                // end up here: the car is hidden after ShowCar, the owned car is restored and the
                // HOME camera is used.
                default:
                    {
                        Guild.Instance.HideScene();
                        Garage.Instance.ShowCar();
                        Garage.Instance.HideCar();
                        Garage.Instance.HideDriftCar();
                        Garage.Instance.HideMechBooth();
                        Garage.Instance.GarageOutView();
                        Garage.Instance.RestoreAlreadyHasCar();
                        Garage.Instance.MoveCamera(Garage.CameraType.HOME);
                       }
                    break;
            }
        }

        // Back buttons are refreshed after the switch, once visibility and state are final; a bar
        // with no instance is skipped.
        if(MenuComponent<MenuTopNav>.HasInstance)
        {
            MenuComponent<MenuTopNav>.Instance.RefreshTopBackButton();
        }

        if (MenuComponent<dwMenuTopNav>.HasInstance)
        {
            MenuComponent<dwMenuTopNav>.Instance.RefreshTopBackButton();
        }

        // Reopens chat only for a return from PLAYER_INFO to the exact state in
        // ChatPanel.m_OpenFrom, and only while the flag is set. Example: with m_OpenFrom equal to
        // HOME, PLAYER_INFO then HOME reopens it, while PLAYER_INFO then MAIL does not and the
        // flag stays set.
        if(Instance!=null && m_OpenChatAfterSetState
            && UIState.PLAYER_INFO==preUIState && state==ChatPanel.m_OpenFrom)
        {
            //避免快速切换率先看到聊天界面
            m_OpenChatAfterSetState = false;
            //打开聊天界面
            ChatPanel chatPanel=MenuComponent<ChatPanel>.Create(null, Instance.gameObject, Instance.m_UICamera, "UI/Chat/ChatPanel", true);
            
            // SetOpenFrom records the state before the panel is made visible; the panel gets a
            // null container and true, as the week-result screens do.
            if(chatPanel!=null)
            {
                chatPanel.SetOpenFrom(state);
                chatPanel.Visable(true);
            }
        }
    }

    /// <summary>
    /// Hides every live menu without touching m_CurrentUIState, the resource group or the 3D scene,
    /// so a later SetUIState or RefreshCurrentUI brings the normal screen back.
    /// </summary>
    private void HideAllUI()
    {
        foreach(string key in m_Menu.Keys)
        {
	        if(m_Menu[key] != null){ m_Menu[key].Visable(false); }	
        }
    }
    /// <summary>
    /// The four week-result methods follow one pattern: hide every managed menu, create the result
    /// screen with a null container and true, and pass lastRank straight through.
    /// </summary>
    public void ShowWeekResultStar(int lastRank)
    {
        HideAllUI();
        // This code does not store the screen in m_Menu, so SetUIState's show and hide pass never
        // touches it.
        MenuWeekResultStar weekRS = MenuComponent<MenuWeekResultStar>.Create(null, cachedGo, m_UICamera, "UI/Normal/MenuWeekResultStar", true);
        weekRS.ShowWeekResult(lastRank);
    }

    public void ShowWeekResultDF(int lastRank)
    {
        HideAllUI();
        MenuWeekResultDF weekRS = MenuComponent<MenuWeekResultDF>.Create(null, cachedGo, m_UICamera, "UI/Normal/MenuWeekResultDF", true);
        weekRS.ShowWeekResult(lastRank);
    }

    public void ShowWeekResult(int lastRank)
	{
		HideAllUI();
        // While this instance exists, every SetUIState call returns at its first check, so screen
        // switches are frozen until it goes away.
        MenuWeekResult weekRS = MenuComponent<MenuWeekResult>.Create(null, cachedGo, m_UICamera, "UI/Normal/MenuWeekResult",true);
		weekRS.ShowWeekResult(lastRank);
	}
    
    public void ShowWeekResultRelay(int lastRank)
    {
        HideAllUI();
        // Unlike MenuWeekResult, this screen is not checked by SetUIState, so switches still go
        // through while it is open.
        MenuWeekResultRelay weekRS = MenuComponent<MenuWeekResultRelay>.Create(null, cachedGo, m_UICamera, "UI/Normal/MenuWeekResultRelay", true);
        weekRS.ShowWeekResult(lastRank);
    }
    
    /// <summary>
    /// Reacts to a config update by type: commodity data re-initialises the shop and racer menus,
    /// red-point config reapplies the current state, and Android adaptation config re-initialises
    /// graphics quality. Any other type is ignored.
    /// </summary>
    private void ConfigUpdate(ssPlayerProfile.NetTaskType type)
    {
        if(type == ssPlayerProfile.NetTaskType.commodity)
        {
            if(MenuComponent<MenuShop>.HasInstance)
            {
                // The active flag is read before Init, and the menu is hidden again afterwards if
                // it was inactive, so reloading data leaves a hidden shop hidden.
                bool isActive = MenuComponent<MenuShop>.Instance.gameObject.active;
                // Init runs only on an existing instance; without one, only the static Refresh
                // below runs.
                MenuComponent<MenuShop>.Instance.Init();
                if(isActive==false)
                    MenuComponent<MenuShop>.Instance.Visable(false);
            }
            // Static call, made whether or not an instance exists.
            MenuComponent<MenuShop>.Refresh();

            if(MenuComponent<MenuRacer>.HasInstance)
            {
                bool isActive = MenuComponent<MenuRacer>.Instance.gameObject.active;
                MenuComponent<MenuRacer>.Instance.Init();
                if(isActive==false)
                    MenuComponent<MenuRacer>.Instance.Visable(false);
            }
            MenuComponent<MenuRacer>.Refresh();
        }
        else if(type == ssPlayerProfile.NetTaskType.redpointcfg)
        {
            // Reapplies the whole current state, which does nothing until the player's base info
            // exists.
            RefreshCurrentUI();
        }
        else if(type == ssPlayerProfile.NetTaskType.androidadaptcfg)
        {
            // Only graphics quality is reset for this type; no menu is touched.
            ssGFXQuality.Instance.ReInitialize();
        }
    }

    /// <summary>
    /// Each UIState value may be added once; aliases share their target's key, so adding Home after
    /// HOME would throw ArgumentException. A state with no entry still switches screens, but
    /// CheckResourceState logs an error and keeps the old group.
    /// </summary>
    private void RegisterUIStateToResState()
    {
        // STATE_NULL is the only state that lists ERS_NONE.
        uiState2ResStateDic.Add(UIState.STATE_NULL, new List<ResourceState>() { ResourceState.ERS_NONE });
        uiState2ResStateDic.Add(UIState.HOME, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.FRIEND_CENTER, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.INVITE_FRIEND, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.SHOP, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.GARAGE, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.GARAGE_ATLAS, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.CHOOSE_CAR, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.RACER, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.PVP, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MODI, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.RANK, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.REFITTING, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.TCAR_SKILL, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.CAR_VIEW, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.QUEST, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MAIL, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        // A list with several groups lets a state open from several contexts without a release:
        // from a motorcade screen, PLAYER_INFO keeps ERS_MOTOR_CADE. When a release is forced,
        // only the first group, ERS_CLASSIC, is adopted.
        uiState2ResStateDic.Add(UIState.PLAYER_INFO, new List<ResourceState>() { ResourceState.ERS_CLASSIC, ResourceState.ERS_MOTOR_CADE });
        uiState2ResStateDic.Add(UIState.PROFILE, new List<ResourceState>() { ResourceState.ERS_CLASSIC, ResourceState.ERS_MOTOR_CADE });
        // QQVIP, SHOP_GOLD and BUYVIP accept all three play groups, so they open from classic,
        // motorcade or drift screens without unloading anything.
        uiState2ResStateDic.Add(UIState.QQVIP, new List<ResourceState>() { ResourceState.ERS_CLASSIC, ResourceState.ERS_MOTOR_CADE, ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.MEDAL, new List<ResourceState>() { ResourceState.ERS_CLASSIC, ResourceState.ERS_MOTOR_CADE });
        uiState2ResStateDic.Add(UIState.SHOP_GOLD, new List<ResourceState>() { ResourceState.ERS_CLASSIC, ResourceState.ERS_MOTOR_CADE, ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.SETTING, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.FLOW, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.SOCIAL, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.HELP, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.POWERUP, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.FEEDBACK, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.SHARE_CAR, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.LOTTERY, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.GEM_LOTTERY, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.BUYVIP, new List<ResourceState>() { ResourceState.ERS_CLASSIC, ResourceState.ERS_MOTOR_CADE, ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.PRIX, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.PRIX_DETAIL, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.PRIX_RANK, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.VCHANGE_POWER, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.PRIX_AWARD, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.PRIX_HONOR, new List<ResourceState>() { ResourceState.ERS_CLASSIC, ResourceState.ERS_MOTOR_CADE });
        uiState2ResStateDic.Add(UIState.WORLD_PVP, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.WORLD_PVP_CATEGORY, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.WORLD_PVP_LIST, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.WORLD_PVP_FRIEND, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.WORLD_PVP_ROOM, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.WORLD_PVP_MATCH, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.WORLD_PVP_SETTLE, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.RELAY, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.GET_POINT, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.ARSENAL, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.SHARE_WEAPON, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.WEAPON_VIEW, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.SELECT_LEVEL, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.LEVEL_INFO, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_GEMS, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.GEMS_BAG, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.GEM_UPGRADE, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.GEM_ADVANCE, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.GEM_EXTRA_ATTRIBUTE_RESET, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.LEVEL_MODE, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.SELECT_ELITE_LEVEL, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.ELITE_UNLOCK_LEVEL_INFO, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.ELITE_LOCK_LEVEL_INFO, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.GAME_MODE_SELECT, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.VEHICLE_RELAY, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.VEHICLE_TEAM, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_FRIEND_IR, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_PVP_MATCH_IR, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_SKILLLIST_IR, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_SKILLINFO_IR, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_PVPSHOP_IR, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_GIFT_INFO, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_BUY_GIFT_RESULT, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_ANNIVERSARY, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_FIRE_SEED_PROPERTY, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_FIRE_SEED_OBTAIN, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_TCAR_ACTIVE, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MENU_TCAR_REFIT, new List<ResourceState>() { ResourceState.ERS_CLASSIC });
        uiState2ResStateDic.Add(UIState.MOTORCADE_HOME, new List<ResourceState>() { ResourceState.ERS_MOTOR_CADE });
        uiState2ResStateDic.Add(UIState.MOTORCADE_JOIN, new List<ResourceState>() { ResourceState.ERS_MOTOR_CADE });
        uiState2ResStateDic.Add(UIState.MOTORCADE_CREATE, new List<ResourceState>() { ResourceState.ERS_MOTOR_CADE });
        uiState2ResStateDic.Add(UIState.MOTORCADE_FIND, new List<ResourceState>() { ResourceState.ERS_MOTOR_CADE });
        uiState2ResStateDic.Add(UIState.MOTORCADE_MGR, new List<ResourceState>() { ResourceState.ERS_MOTOR_CADE });
        uiState2ResStateDic.Add(UIState.MOTORCADE_RANK, new List<ResourceState>() { ResourceState.ERS_MOTOR_CADE });
        uiState2ResStateDic.Add(UIState.MOTORCADE_RAID, new List<ResourceState>() { ResourceState.ERS_MOTOR_CADE });

        // MENUSELECTWORLD has a group of its own, so arriving at it from any other screen, or
        // leaving it, always releases.
        uiState2ResStateDic.Add(UIState.MENUSELECTWORLD, new List<ResourceState>() { ResourceState.ERS_SELECT_WORLD });

        // 以下为飘移赛载入
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_HOME, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_LOTTERY, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_CARATLAS, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_DRIFTCAR_GARAGE, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_MAIL, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_SWEEP, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_SETTING, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_FLOW, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_FEEDBACK, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_RANK, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_COPY, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_COPY_DIFFCULT, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_VIP, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_PARTS_UPGRADE, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_CAR_LEVELUP, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_CAR_TRUNK, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_ACCOMPLISH, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_DAILYTASK, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_CAR_SKILL,new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_CAR_DETAIL_INFO,new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_SILVEREXCHANGE, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_SHARE_DRIFT_CAR,new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_BUYVIP, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_MENUGIFTINFO, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.DRIFTWORLD_SHOPCAR, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        // The drift level screens belong to the drift group, which matches their drift case in
        // SetUIState.
        uiState2ResStateDic.Add(UIState.MENU_LV_SELECT, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.MENU_LV_DETAIL, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
        uiState2ResStateDic.Add(UIState.MENU_LV_LINEUP, new List<ResourceState>() { ResourceState.ERS_DRIFT_WORLD });
    }
    
    /// <summary>
    /// Keeps resState when the new state's list contains it; otherwise releases everything and
    /// adopts the list's first element. Example: going from MOTORCADE_HOME (ERS_MOTOR_CADE) to
    /// PLAYER_INFO, the list {CLASSIC, MOTOR_CADE} contains it and nothing is freed; going on to
    /// HOME, {CLASSIC} lacks it, so ReleaseUIResource runs and resState becomes ERS_CLASSIC.
    /// </summary>
    private void CheckResourceState(UIState _newState)
    {
        List<ResourceState> resStateList = null;
        // TryGetValue avoids the KeyNotFoundException an indexer read would throw for an
        // unregistered state.
        if (uiState2ResStateDic.TryGetValue(_newState, out resStateList))
        {
            // An empty list is only logged; execution continues, Contains returns false, and
            // resStateList[0] then throws ArgumentOutOfRangeException, so every entry needs at
            // least one group.
            if(resStateList.Count <= 0)
            {
                ssLogger.LogError("please give at least 1 ResState for "+_newState);
            }
            if (!resStateList.Contains(resState))
            {
                this.ReleaseUIResource(resState);
                ssLogger.LogWarning(string.Format("Change Garage UI res state from {0} to {1}", resState, resStateList[0]));
                // Always the first listed group: arriving at PLAYER_INFO from a drift screen
                // releases and sets ERS_CLASSIC, not ERS_MOTOR_CADE.
                resState = resStateList[0];
            }
        }
        else
        {
            // An unregistered state skips the check entirely: nothing is released and resState is
            // kept.
            ssLogger.LogError(string.Format("please register your UIState({0}) in uiState2ResStateDic", _newState));
        }
    }

    /// <summary>
    /// Frees what the menus may hold. It destroys each menu instance that MenuComponentBase reports
    /// destroying, force-clears the object pools on the UI1 and UI2 layers under the pool root,
    /// releases the guild's current scene, and finally asks Unity to unload unreferenced assets.
    /// Menu slots are set to null, not removed, so SetUIState can recreate them by key.
    /// </summary>
    private void ReleaseUIResource(ResourceState _oldResState)
    {
        // The keys are copied into an array because the loop assigns null to m_Menu entries, which
        // would break a live enumeration of Keys.
        string[] prefabNameArray = new string[m_Menu.Keys.Count];
        m_Menu.Keys.CopyTo(prefabNameArray,0);
        foreach(string _prefabName in prefabNameArray)
        {
            // Only slots whose instance was actually destroyed become null; a false return leaves
            // the entry as it was.
            if (MenuComponentBase.DestroyInstanceByName(_prefabName))
            {
                // The key stays, so the name still takes part in SetUIState and is rebuilt by
                // CreateInstanceByName the next time a row names it.
                m_Menu[_prefabName] = null;
            }
        }
        prefabNameArray = null;

        //it maybe leave some prefab,dynamic Ui widget, texture or something unknown
        GameObject objectPoolRoot = ssObjectPool.Root;
        // If no pool root exists, pool clearing is skipped entirely.
        if (objectPoolRoot)
        {
            Transform trans = objectPoolRoot.transform;
            List<GameObject> UI_GoList = new List<GameObject>();
            // Matching children are collected first and cleared in a second loop, so clearing
            // cannot shift the child indices this scan walks.
            for (int i = 0, count = trans.GetChildCount(); i < count; ++i)
            {
                GameObject go = trans.GetChild(i).gameObject;
                // NameToLayer returns -1 for a layer name the project does not define, and no
                // GameObject sits on layer -1, so a missing name matches nothing.
                if (go.layer == LayerMask.NameToLayer("UI1") || go.layer == LayerMask.NameToLayer("UI2"))
                {
                    UI_GoList.Add(go);
                }
            }
            for (int i = 0; i < UI_GoList.Count; ++i)
            {
                ssObjectPool curPool = UI_GoList[i].GetComponent<ssObjectPool>();
                if (curPool)
                {
                    // Only UI-layer children that carry an ssObjectPool component are cleared; the
                    // others are left alone.
                    curPool.ForceClear();
                }
            }
        }

        // Skipped when no guild instance exists; otherwise its current scene is released along
        // with the menus.
        if (Guild.Instance)
        {
            Guild.Instance.ReleaseCurScene();
        }

        // Runs after the releases above have dropped this view's references to menus, pooled UI
        // and the guild scene. The call starts an asynchronous unload, and its AsyncOperation is
        // not awaited here.
        Resources.UnloadUnusedAssets();
    }
}
