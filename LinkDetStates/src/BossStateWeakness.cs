/// <summary>
/// The boss showing its weak point: the weak point (a mecha of its own) is exposed while the phase
/// runs, and the phase is over early once the weak point has been shot down.
/// </summary>
public class BossStateWeakness : BossState
{
    public override bool IsStateEnd()
    {
        if (stateInfo != null && stateInfo.mWeaknessPoint != null && stateInfo.mWeaknessPoint.weakNessPoint != null
            && stateInfo.mWeaknessPoint.weakNessPoint.bPendingKill)
        {
            return true;
        }
        return base.IsStateEnd();
    }
}
