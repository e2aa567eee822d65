/// <summary>
/// Yuri's perk: at high speed, a chance to dodge NPC items touched (held by ssPlayerVehicle).
/// It also judges the rounds of boom targets the helicopter blows up: a round through which the
/// car took no damage is a perfect dodge.
/// </summary>
public class PerfectDodgeChecker
{
    private readonly ssPlayerVehicle mOwner;
    private int mRound = -1;
    private float mDamageAtRoundStart;

    public PerfectDodgeChecker(ssPlayerVehicle owner)
    {
        mOwner = owner;
    }

    /// <summary>
    /// A boom target of the given round blew up. The first blast of a new round closes the round
    /// before it: when the car took no damage since that round's first blast, it scores a perfect
    /// dodge, shown on the HUD.
    /// </summary>
    public void DestoryBoomTarget(int round)
    {
        if (mOwner == null || round == mRound)
        {
            return;
        }

        if (mRound >= 0 && mOwner.TotalDamage <= mDamageAtRoundStart && ssScoreMgr.Instance != null)
        {
            int score = ssScoreMgr.Instance.AddScore(Protocol.ScoreType.PERFECTDODGE, mOwner.Velocity.z, mOwner.selfTransform.position);
            if (score > 0 && MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.ShowPerfectDodge(score);
            }
        }

        mRound = round;
        mDamageAtRoundStart = mOwner.TotalDamage;
    }
}
