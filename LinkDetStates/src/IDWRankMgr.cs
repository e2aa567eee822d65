using DataStatistics;

/// <summary>
/// 排行榜管理器接口.
/// 维护玩家的排名数据
/// </summary>
public interface IDWRankMgr
{
    /// <summary>
    /// Both teams must be supplied before ranks can be queried.
    /// </summary>
    void Init(IActorTeam MyTeam, IActorTeam EnemyTeam);
    
    /// <summary>
    /// 获取在指定排名位置的角色
    /// </summary>
    /// <param name="iRank"></param>
    /// <returns></returns>
    IActor GetActorByRank(int iRank);
    
    /// <summary>
    ///  获取指定玩家的排名
    /// </summary>
    /// <param name="pActor"></param>
    /// <returns></returns>
    int GetRankByActor(IActor pActor);
    /// <summary>
    /// This gives the number of ranked actors, which is the upper limit for GetActorByRank.
    /// </summary>
    int GetActorNum();
    /// <summary>
    /// Ranks only change when Update runs, so queries between updates all see the same ordering.
    /// </summary>
    void Update(float deltaTime);
}

/// <summary>
/// 数据统计器接口
/// </summary>
public interface IDataStatisticsMgr : IModule
{
    /// <summary>
    /// 获取总圈数
    /// </summary>
    /// <returns></returns>
    int GetTotalRoundNum();

    void OnStartRacing();

    void OnFinishRacing();

    /// <summary>
    /// 获取游戏开始到赛车冲过终点线的时间
    /// </summary>
    /// <returns></returns>
    uint GetSinceRacingStartTime();
    /// <summary>
    /// 获取玩家冲过的地图的里程（与动画行进距离不同）
    /// </summary>
    /// <returns></returns>
    float GetStartLineLength();

    /// <summary>
    /// 在引擎重置时/生成地图分段时调用以重置地图起始线以及总路程距离
    /// </summary>
    /// <param name="curLength"></param>
    void SetStartLineLength(float curLength);

    /// <summary>
    /// 当角色结束比赛的时候。记录他的成绩
    /// </summary>
    /// <param name="pActor"></param>
    /// <param name="stFinishData"></param>
    void FinishRace(IActor pActor, dwFinishRaceData stFinishData);

    /// <summary>
    /// 获得角色到终点的完赛信息
    /// </summary>
    /// <param name="pActor"></param>
    /// <returns></returns>
    dwFinishRaceData GetActorFinishData(IActor pActor);
    /// <summary>
    /// 得到漂移游戏的全部数据
    /// </summary>
    DriftGameData DriftGameData { get; }
};
