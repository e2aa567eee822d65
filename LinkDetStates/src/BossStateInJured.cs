/// <summary>
/// The boss fighting damaged: as the common phase, with the damage effects shown at its destroy
/// sockets from the moment the phase starts until the boss clears them.
/// </summary>
public class BossStateInJured : BossState
{
    public override void OnStateEnable(float param = -1f)
    {
        base.OnStateEnable(param);
        ShowHurtEffects();
    }
}
