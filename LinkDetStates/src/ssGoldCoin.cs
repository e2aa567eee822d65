using UnityEngine;

/// <summary>
/// A gold coin on the track: worth coinValue coins, pulled to the player by the magnet once the
/// player comes within Dstance, and kept following after that.
/// </summary>
public class ssGoldCoin : ssPickupItem
{
    public int coinValue = 1;
    public float Dstance = 13f;

    /// <summary>
    /// Set once the magnet has caught the coin; it then follows the player until picked up.
    /// </summary>
    protected bool bInMagneticState = false;
    private float realDistance;

    protected override void Start()
    {
        base.Start();
        realDistance = Dstance * Dstance;
    }

    public override void Reset()
    {
        base.Reset();
        realDistance = Dstance * Dstance;
        bInMagneticState = false;
    }

    protected override void Update()
    {
        base.Update();
        if (player == null || playerTrans == null || selfTrans == null)
        {
            return;
        }

        if (!bInMagneticState && player.MagneticMode)
        {
            if ((playerTrans.position - selfTrans.position).sqrMagnitude < realDistance)
            {
                bInMagneticState = true;
            }
        }

        if (bInMagneticState)
        {
            FollowPlayer();
        }
    }

    public override void PickedUpBy(ssVehicle TheVehicle)
    {
        if (!bAlive)
        {
            return;
        }
        if (TheVehicle != null && !TheVehicle.IsNPC() && ssScoreMgr.Instance != null)
        {
            ssScoreMgr.Instance.AddCoins(coinValue, Position);
            if (ssAudioManager.Instance != null)
            {
                ssAudioManager.Instance.playEffect(SoundEffectType.ESET_EAT_GOLD, Position, false);
            }
        }
        bInMagneticState = false;
        base.PickedUpBy(TheVehicle);
    }
}
