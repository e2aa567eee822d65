/// <summary>
/// The fight is over for the boss: it stops shooting and moving and stays in this phase.
/// </summary>
public class BossStateOver : BossState
{
    public override void OnStateEnable(float param = -1f)
    {
        base.OnStateEnable(param);
        if (boss != null)
        {
            boss.ResetFixedShooting();
            boss.ResetUnFixedShooting();
            boss.SetMoveVecl(EBOSSMOVETYPE.MOVE_NONE, 0f, 0f, 0f, true, UnityEngine.Vector3.zero, UnityEngine.Vector3.zero);
        }
    }

    public override void Update()
    {
        timer += UnityEngine.Time.deltaTime;
    }

    public override bool IsStateEnd()
    {
        return false;
    }
}
