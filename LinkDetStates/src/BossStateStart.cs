/// <summary>
/// The boss's entrance: the start animation plays; the phase ends with it (or after its
/// durationTime) and the fight proper begins.
/// </summary>
public class BossStateStart : BossState
{
    public override bool IsStateEnd()
    {
        if (stateInfo == null)
        {
            return true;
        }
        if (stateInfo.mStartAnm != null && !string.IsNullOrEmpty(stateInfo.startAnmStr))
        {
            return !stateInfo.mStartAnm.IsPlaying(stateInfo.startAnmStr) && (stateInfo.durationTime <= 0f || timer >= stateInfo.durationTime);
        }
        return base.IsStateEnd() || stateInfo.durationTime <= 0f;
    }
}
