using System;

using Protocol;


/// <summary>
/// 功能:抽象玩家或电脑角色的状态.
///      电脑角色相关逻辑通过IGameBehaviour体现
///      玩家状态需要考虑网络延迟，所以还需要有UI表现层
/// </summary>
public interface IActor
{
    /// <summary>
    /// 释放资源
    /// </summary>
    void Release();

    /// <summary>
    /// 初始化 
    /// </summary>
    /// <param name="iVehicleID"></param>
    /// <param name="type">BehaviourType</param>
    /// <returns></returns>
    void Init(IGamePub gamepub,int iVehicleID, BTType type, uint npcDiffcultCfgID, DriCarBaseParam SeverCarData); bool Update(float deltaTime);

    /// <summary>
    /// Init takes the vehicle id, so the vehicle returned here exists only after Init has run.
    /// </summary>
    IVehicle GetVehicle();

    /// <summary>
    /// 获取表现状态
    /// </summary>
    /// <returns></returns>
    ActorGameState GetGameState();

    /// <summary>
    /// 设定表现状态
    /// </summary>
    /// <param name="state"></param>
    void SetGameState(ActorGameState state);

    /// <summary>
    /// The life state is set separately from the presentation state handled by SetGameState.
    /// </summary>
    void SetLifeState(ActorLifeState s);

    ActorLifeState GetLifeState();

    ActorType GetActorType();

    /// <summary>
    /// 获得NPC的出生区域ID（-1表示旧格式地图数据没有描述出生区域的数据）
    /// </summary>
    /// <returns></returns>
    int GetNpcBornZoneID();

    /// <summary>
    /// 设置NPC的出生区域ID
    /// </summary>
    /// <returns></returns>
    void SetNpcBornZoneID(int zoneID);

    /// <summary>
    /// This returns the difficulty config id given to Init.
    /// </summary>
    uint GetNpcNpcDiffcultCfgID();

    /// <summary>
    /// 获取距离终点的剩余距离，单位km
    /// </summary>
    /// <returns></returns>
    float GetRemainDistance();

    /// <summary>
    /// 得到actor对应的车辆的基本属性
    /// </summary>
    /// <returns></returns>
    DriCarBaseParam GetVehicleDriBaseParam();
}

public interface IActorMgr : IModule
{
    IActorTeam GetActorTeam(ActorTeamType t);

    IActor GetMyActor();

    /// <summary>
    /// 获取排名管理器
    /// </summary>
    /// <returns></returns>
    IDWRankMgr GetRankMgr();

    /// <summary>
    /// 专门创建一个随身大车。
    /// 并不会直接加入到ActorTeam内，需要额外的加入管理
    /// </summary>
    /// <param name="iVehicleID"></param>
    /// <returns></returns>
    IActor CreateLargeActor(int iVehicleID, RoadPosition Pos);

    /// <summary>
    /// 游戏正式开始
    /// </summary>
    void OnRacingBegin();

    /// <summary>
    /// 获取当前Actor游戏阶段
    /// </summary>
    /// <returns></returns>
    ActorGameState GetCurrentGameState();

    /// <summary>
    /// The count returned is the one for the current update.
    /// </summary>
    int GetActorUpdateCount();

    /// <summary>
    /// 检测该角色属于哪个队伍
    /// </summary>
    /// <param name="actor"></param>
    /// <returns></returns>
    ActorTeamType GetActorTeamType(IActor actor);
}

public interface IActorTeam
{
    void Release();

    void Init(IGamePub gamepub, ActorTeamType type);

    Int32 GetActorCount();

    IActor GetActor(int iIndex);

    bool ContainsActor(IActor pActor);

    bool ContainsVehicle(IVehicle pVehicle);

    void Update(float deltaTime);

    /// <summary>
    /// 获取本次Update次数
    /// </summary>
    /// <returns></returns>
    int GetActorUpdateCount();
};
