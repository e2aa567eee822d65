using UnityEngine;

/// <summary>
/// An item thrown onto a theme track by an NPC (ssObjThrowerBehaviour): an ice cream or a
/// balloon's treasure the player collects for coins, or a pirate shell that hurts the player and
/// may sink ships it hits. An item the player leaves behind breaks.
/// </summary>
public class dfIcecream : dfPickupItem
{
    public enum GameGuardType
    {
        EGGT_IceCream,
        EGGT_FireBalloonTreasure,
        EGGT_Shell,
    }

    public delegate void IceCreamCallBack();

    public GameGuardType gameGuardType = GameGuardType.EGGT_IceCream;
    /// <summary>
    /// Whether the item sinks the ships it hits (pirate shells).
    /// </summary>
    public bool destroyNpc = false;
    /// <summary>
    /// How far behind the player the item may fall before it breaks.
    /// </summary>
    public float breakBehindDistance = 20f;
    public GameObject brokenEffect;

    [System.NonSerialized]
    public Transform thrower;
    [System.NonSerialized]
    public FloatCrypto damage = new FloatCrypto(0f);
    [System.NonSerialized]
    public DamageType damageType;

    public IceCreamCallBack onBroken;
    public IceCreamCallBack onPickUpByPlayer;

    public override void PoolReset()
    {
        base.PoolReset();
        thrower = null;
        damage.Value = 0f;
        onBroken = null;
        onPickUpByPlayer = null;
    }

    public override void PickedUpDataDeal(ssVehicle vehicle)
    {
        base.PickedUpDataDeal(vehicle);
        ssPlayerVehicle player = vehicle as ssPlayerVehicle;
        if (player == null)
        {
            return;
        }

        if (damage.Value > 0f)
        {
            player.ThemeTrackApplyDamage(damage.Value, 0f, CachedGO, CachedGO, damageType);
        }

        ssThemeTrackManager themeTrack = ssTrackManager.Instance != null ? ssTrackManager.Instance.themeTrackManager : null;
        if (themeTrack != null)
        {
            if (gameGuardType == GameGuardType.EGGT_FireBalloonTreasure)
            {
                themeTrack.PickUpThemeTrackCoin(ThemeTrackCoinType.Big);
            }
            else if (gameGuardType == GameGuardType.EGGT_IceCream)
            {
                themeTrack.PickUpThemeTrackCoin(ThemeTrackCoinType.Small);
            }
        }

        if (onPickUpByPlayer != null)
        {
            onPickUpByPlayer();
        }
    }

    /// <summary>
    /// A ship hit by the item: a shell that sinks ships tells the ship, and is spent.
    /// </summary>
    public void TryDestroyNpc(ssNpcShip ship)
    {
        if (!bAlive || !destroyNpc || ship == null)
        {
            return;
        }
        ship.CollideByShell(this);
        Break();
    }

    /// <summary>
    /// The item is lost: the thrower is told and the item goes back to its pool.
    /// </summary>
    public void Break()
    {
        if (!bAlive)
        {
            return;
        }
        bAlive = false;
        if (brokenEffect != null)
        {
            GameObject effect = Instantiate(brokenEffect, CachedTM.position, CachedTM.rotation) as GameObject;
            if (effect != null)
            {
                Destroy(effect, PickupEffectLife);
            }
        }
        if (onBroken != null)
        {
            onBroken();
        }
        Recycle();
    }

    protected override void Update()
    {
        base.Update();
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        if (bAlive && player != null && CachedTM.position.z < player.CachedTM.position.z - breakBehindDistance)
        {
            Break();
        }
    }
}
