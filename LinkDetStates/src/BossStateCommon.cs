/// <summary>
/// The boss fighting at full strength: weapon groups, moves and minions as its state info gives.
/// </summary>
public class BossStateCommon : BossState
{
}
