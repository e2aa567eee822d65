/// <summary>
/// The boss flees: it flies off ahead with its run away velocity and acceleration and is recycled
/// after the run away time given on entering (6 s when none).
/// </summary>
public class BossStateRunAway : BossState
{
    public override void OnStateEnable(float param = -1f)
    {
        base.OnStateEnable(param);
        if (boss == null)
        {
            return;
        }
        boss.SetMoveVecl(EBOSSMOVETYPE.MOVE_RUN_AWAY, 0f, 0f, 0f, true, boss.runAwayVelocity, boss.runAwayAcc);
        boss.Recycle(param > 0f ? param : 6f);
    }

    public override bool IsStateEnd()
    {
        return false;
    }
}
