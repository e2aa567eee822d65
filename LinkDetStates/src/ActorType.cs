/// <summary>
/// Values differ from ActorTeamType (LargeNPC is 0 here, 3 there), so the two enums don't convert
/// by number.
/// </summary>
public enum ActorType
{
    /// <summary>
    /// 大型NPC.
    /// </summary>
    ActorTypeLargeNPC,
    /// <summary>
    /// 小型NPC.
    /// </summary>
    ActorTypeBGNPC,
    /// <summary>
    /// 玩家.
    /// </summary>
    ActorTypePlayer,
    /// <summary>
    /// Boss战.
    /// </summary>
    ActorTypeBossNPC,
}
