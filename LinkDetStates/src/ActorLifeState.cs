/// <summary>
/// ActorStateLife is value 0, so an unset life state reads as alive.
/// </summary>
public enum ActorLifeState
{
    ActorStateLife, //车子生命状态--正在运动
    ActorStateDied, //车子生命状态--死亡
}
