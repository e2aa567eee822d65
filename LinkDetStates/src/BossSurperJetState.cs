/// <summary>
/// The player rams through on a super start jet: the boss stops fighting, shakes and is destroyed
/// (dfEnemyBoss.EnableSuperStarJet).
/// </summary>
public class BossSurperJetState : BossState
{
    public override void OnStateEnable(float param = -1f)
    {
        base.OnStateEnable(param);
        if (boss != null)
        {
            boss.ResetFixedShooting();
            boss.ResetUnFixedShooting();
            boss.EnableSuperStarJet();
        }
    }

    public override bool IsStateEnd()
    {
        return false;
    }
}
