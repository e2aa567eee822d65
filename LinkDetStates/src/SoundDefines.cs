using UnityEngine;

// UTF-8
public enum SoundEffectType
{
	/// <summary>
	/// NONE is -1, so the first effect is 0 and a default SoundEffectType is ESET_EAT_GOLD, not
	/// NONE.
	/// </summary>
	NONE = -1,

	/// <summary>
	/// From here up to ray the values are implicit, 0 to 108; inserting or removing a member
	/// renumbers everything after it up to ray.
	/// </summary>
	ESET_EAT_GOLD,//吃金币：
	ESET_EAT_RUBY,//吃红宝石
	ESET_EAT_BIGGOLD,//吃大金币
	ESET_EAT_BIGGOLD1,	//吃大金币1
	ESET_EAT_BIGGOLD2,	//吃大金币2
	ESET_EAT_TRAFFIC_BARRIER,	//吃交通锥

	ESET_EAT_MAGNETIC,//磁力：
	ESET_EAT_GHOST,//吃幽灵药水：
	ESET_EAT_BIGBOOST,//吃大加速：
	ESET_EAT_BUMPER , //吃护盾
	ESET_MINIBOOST,//mini加速器 

	ESET_OIL_SPILL,//油渍：

	ESET_ACCELBANDING,//加速带：
	ESET_DECELBANDING,//减速带：

	ESET_SPECIAL_MINIBOOST ,//加速道具：

	ESET_MISSILE,			//导弹  音效
	ESET_HELICOPTER_ENGINE,	//直升机引擎

	ESET_ADDOIL_EFFECT,//油桶  音效

	ESET_EAT_CHARACTER,		//吃角色

	ESET_ENERGY_BOMB, //Bomb爆炸

	ESET_ENTER_AWARD_LEVEL ,//进入限时场，
	ESET_LEAVE_AWARD_LEVEL, //离开限时场
	ESET_MORPH,	//变形音效，
	ESET_FLY,

	// 坦克攻击音
    tank_cannon ,//坦克机关炮
	tank_hit ,//坦克实弹
	tank_laser ,//坦克激光
	
	player_cannon,	//玩家机关炮
	player_laser ,	//玩家激光
	tank_missile,	//坦克导弹

	player_missile,	//玩家导弹
	
	// 碰撞音
	miniGun_hit ,
	laser_hit ,
	missle_hit ,

	ESET_PLAYER_VEHICLE_BE_HITED,	//玩家被攻击
	Mech_fire ,			//双炮开火
	Airplane_open	 , //飞机翅膀展开
	Airplane_roll ,		//飞机在天域地图翻滚
	Airplane_burst ,	//飞机喷气
	Mech_voice ,		//变形中期发声
	Mech_drop ,			//变形结束落地
	Mech_fly			,//飞行音效

	// 单机玩家，锁定音
	missle_tab	,
	miniGun_tab		,
	laser_tab		,

	tank_prompt ,//	坦克生成提示音
	tank_winning ,//	坦克胜利播报
	NPC_explosion ,//	单机NPC爆炸
	NPC_pass ,//	NPC通过提示音
	NPC_prompt ,//	NPC出现提示音
	// 金刚悬空音
	Mech_dash,//金刚悬空，冲刺状态
	Mech_hammer,//电锤
	Mech_pushing,//推行

	// 蓝宝石就下蛋的提示音
	sapphire_drop,		//蓝宝石提示音
	sapphire,	//蓝宝石下蛋时候
	BOSS_explosion,			//Boss爆炸

	Car_explosion,//汽车爆炸
	Laser_hit_loop,//激光击中音效

	// 战车战斗音效
	EVT_warchariot_0001,
	EVT_warchariot_0002,
	EVT_warchariot_0003,
	// 长城竖版音效
	Rush_miniboost,		// 冲刺道具掉落
	Woodpieces,//掉落碎片
	checkpoint,
	assault,//冲锋
	copy,
	explosion,
	headway,

	lnvincible,//无敌
	Mines,//地雷
	morph,

	nitrogen,//氮气球
	pickup,

	shield,//护盾
	shooting,//射击
	tomado,//龙卷风
	undone,

	warning,
	// 通用音效 
	count_down,
	match,


	//限市场
	AwardLevelfly,
	AwardLevelpass,
	AwardLevelTurn,

	// 巡回赛
	bomb,
	cast,
	drowning ,
	fighter,
	fire ,
	gold ,
	Gunsfall ,
	Icecream ,
	Ice_engine,

	Sand_engine,
	score ,	//	计分
	speedboat,
	statue_Die ,
	statue_rise,
	train_engine ,

	whistle ,
	score_down,

	//海盗音效
	PirateShipWarning,
	
	//变形
	CarToRobot,
	RobotToCar,

	left_foot,
	right_foot,
	impact,
	down,
	jianrenluanwu,
	/// <summary>
	/// ray is 108; no member uses the values 109 to 199.
	/// </summary>
	ray,

	/// <summary>
	/// From here on every value is explicit, starting at 200, so these numbers do not move when the
	/// implicit block above changes.
	/// </summary>
	MotorCade_Created = 200,		//	巡回赛车队已出现
	casual01 = 201,		//	闲聊背景音效
	casual02 = 202,		//	闲聊背景音效

	activating = 203,		//	确认激活的声音
	debrisResult = 204,		//	显示碎片的声音
	crit = 205,		//	暴击的声音
	quest = 206,		//	任务声音
	PropsDisplay = 207,		//	局内道具显示声音

	EffectPlay = 208,		//	施展声音
	SwordHitting = 209,		//	拿剑攻击的声音
	CountDownIng = 210, //	倒计时
	CountDownGo = 211,	//	倒计时结束
	CarEngine = 212,		//	汽车引擎

	miniboost = 213,		//	火车加速

	RegularOvertake = 214,		//	普通超车
	SuperOvertake = 215,		//	超级超车
	PerfectOvertake = 216,		//	完美超车

	ContaninerFalling = 217,		//	第二难度抬竖板
	RollingIce = 218,		//	第二难度冰块滚下
	FallingTree = 219,		//	第二难度树落下
	RollingTrackedCar = 220,		//	第二难度坦克滚下
	RollingMonsterTruck = 221,		//	第二难度怪物卡车滚下

	dwExplosion = 222,		//	单挑爆炸
	crush = 223,		//	撞击

	NitrogenRegularExplosion = 224,		//	道具氮气普通爆炸音效
	NitrogenSuperExplosion = 225,		//	道具氮气SUPER爆炸音效
	NitrogenPerfectExplosion = 226,		//	道具氮气完美爆炸音效

	LoopNitrogen = 227,		//	循环氮气音效
	EndingNitrogen = 228,		//	漂移结束氮气音效
	PickingNitrogen = 229,		//	拾取氮气球音效

	Friction = 230,		//	漂移摩擦音效
	SlightClash = 231,		//	擦边音效
	SelfClash = 232,		//	自身碰撞音效
	NPCClash = 233,		//	NPC碰撞音效

	SilverCoinExchange = 234,		//	银币兑换普通车音效

	MopUp = 235,		//	收尾音效

	CustomsStar = 236,	//	选车界面星星点亮


	CarVoice = 237,	//	选车界面声音

	Excavator = 238,	//	挖掘锤播放音效

	RanklistEntrance = 239,	//	排行榜入口音效
	LotteryEntrance = 240,	//	抽奖入口音效
	CustomsEntrance = 241,	//	改装入口音效
	EquipmentCustomsEntrance = 242,//	装备改装入口音效
	MailboxEntrance = 243,	//	邮箱入口音效
	ClassicModelEntrance = 244,
	ExpCustomsEntrance = 245,	//	首款车入口音效

	TransFly = 246,		//	变形背景音效 飞行模式
	TransScroll = 247,		//	变形滚动音效

	TcarB1Running = 248,		// 记步车大厅跑步
	TcarB1Speedup = 249,		// 记步车大厅抬头加速
	TcarB1Pickshadow = 250,		// 记步车大厅视野阴影
	TcarB1Icerain = 251,		// 记步车大厅冰雨

	// Boss voice lines: boss_speak_1 plus the boss family past 6000 (MenuInGame.ShowBossBattleHead).
	boss_speak_1 = 252,
	boss_speak_2 = 253,
	boss_speak_3 = 254,


    /// <summary>
    /// COUNT is 255, one past boss_speak_3. Because of the gap it is not the member count, which
    /// is 164; it only bounds the value range.
    /// </summary>
    COUNT,
};

public enum VoiceType
{
	NONE = -1,

	EVT_BIGBOOST,
	EVT_GASSTATION,
	EVT_GAMEEND,
	EVT_ADDOIL,
	EVT_TURBO,
	/// <summary>
	/// EVT_CHA1 to EVT_CHA20 take the values 5 to 24.
	/// </summary>
	EVT_CHA1,
	EVT_CHA2,
	EVT_CHA3,
	EVT_CHA4,
	EVT_CHA5,
	EVT_CHA6,
	EVT_CHA7,
	EVT_CHA8,
	EVT_CHA9,
	EVT_CHA10,
	EVT_CHA11,
	EVT_CHA12,
	EVT_CHA13,
	EVT_CHA14,
	EVT_CHA15,
	EVT_CHA16,
	EVT_CHA17,
	EVT_CHA18,
	EVT_CHA19,
	EVT_CHA20,
	EVT_BUMPER,
	EVT_MAGNETIC,
	EVT_GHOST,
	EVT_ACCELBAND,
	EVT_DECELBAND,
	EVT_OIL,
	EVT_POSESS,
	EVT_START_SHOOTING,
	EVT_END_TUTORIAL,
	EVT_ENERGY_BOMB,
	EVT_RACER_SKILL,
	EVT_ANTICOLLISION,
	EVT_COLLISION_TURBO,
	EVT_RANDOMBUFFER_ADDGAS,
	EVT_REWARD,

	/// <summary>
	/// COUNT is 40, one past EVT_REWARD; values run 0 to 39 without gaps, so it equals the number
	/// of voices.
	/// </summary>
	COUNT,
};
