using UnityEngine;

/// <summary>
/// An item the player picks up during a boss fight to hurt the boss: its attack item config
/// (ItemID) gives the damage dealt to the target boss and the fuel share given back to the player.
/// </summary>
public class dfAttackBossItem : dfPickupItem
{
    private dfEnemyBoss targetBoss;

    public dfEnemyBoss TargetBoss
    {
        get { return targetBoss; }
    }

    public void SetTargetBoss(dfEnemyBoss boss)
    {
        targetBoss = boss;
    }

    public override void PoolReset()
    {
        base.PoolReset();
        targetBoss = null;
    }

    public override void PickedUpDataDeal(ssVehicle vehicle)
    {
        base.PickedUpDataDeal(vehicle);
        ssPlayerVehicle player = vehicle as ssPlayerVehicle;
        if (player == null || ssPlayerProfile.Instance == null)
        {
            return;
        }
        SSRes.FlightModeAttackItem cfg = ssPlayerProfile.Instance.GetFlightModeAttackItemCfg((uint)ItemID);
        if (cfg == null)
        {
            return;
        }
        if (targetBoss != null && targetBoss.IsActivated() && cfg.dwDamage > 0)
        {
            targetBoss.ApplyDamage((float)cfg.dwDamage, CachedGO, player.CachedGO, DamageType.NONE);
        }
        if (cfg.dwAddHP > 0)
        {
            // dwAddHP is a share of the tank in thousandths: 200 refills a fifth.
            player.AddGas(cfg.dwAddHP / 1000f, true);
        }
    }
}
