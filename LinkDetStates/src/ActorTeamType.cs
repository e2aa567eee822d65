/// <summary>
/// 角色阵营属性，可以用来判定敌对角色。
/// </summary>
public enum ActorTeamType
{
    /// <summary>
    /// 自己.
    /// </summary>
    TeamTypeMine,
    /// <summary>
    /// 敌人.
    /// </summary>
    TeamTypeEnemy,
    /// <summary>
    /// 背景NPC.
    /// </summary>
    TeamTypeBGNPC,
    /// <summary>
    /// 大型NPC.
    /// </summary>
    TeamTypeLargeNPC,
    /// <summary>
    /// 战斗者中的最大类型.
    /// </summary>
    TeamTypeMax,
    Player = TeamTypeMine,
    Rival = TeamTypeEnemy,
}
