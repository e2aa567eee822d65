using UnityEngine;

/// <summary>
/// A trigger placed on a theme track tile (by the formation's trigger layer). It goes off once
/// when a vehicle of a sponsor it accepts passes it (see ssTriggerTester) and tells the objects of
/// its tile with the message "OnThemeTrackTrigger". Its config is the sponsor mask (bit per
/// Sponsor; 0 accepts anyone) as one byte.
/// </summary>
public class ssTrigger : CollisionBehaviour
{
    public enum Sponsor
    {
        ES_Player = 0,
        ES_Npc = 1,
    }

    public int sponsorMask = 0;

    [System.NonSerialized]
    public bool bTriggered;
    [System.NonSerialized]
    public ssVehicle triggeredBy;

    private ssTrackTilePool tile;

    /// <summary>Places a trigger from the brush's pool on the tile.</summary>
    public static ssTrigger CreateTrigger(ssObjectPool templatePool, Vector3 localPos, ssTrackTilePool tile, byte[] config)
    {
        if (templatePool == null)
        {
            return null;
        }
        ssTrigger trigger = templatePool.AllocEx<ssTrigger>(localPos, Quaternion.identity, Vector3.one, tile != null ? tile.transform : null);
        if (trigger != null)
        {
            trigger.tile = tile;
            trigger.sponsorMask = (config != null && config.Length > 0) ? config[0] : 0;
            trigger.bTriggered = false;
            trigger.triggeredBy = null;
        }
        return trigger;
    }

    public override void PoolReset()
    {
        base.PoolReset();
        bTriggered = false;
        triggeredBy = null;
        tile = null;
    }

    public bool Accepts(Sponsor sponsor)
    {
        return sponsorMask == 0 || (sponsorMask & (1 << (int)sponsor)) != 0;
    }

    public void OnTriggerBy(Sponsor sponsor, ssVehicle vehicle)
    {
        if (bTriggered || !Accepts(sponsor))
        {
            return;
        }
        bTriggered = true;
        triggeredBy = vehicle;
        GameObject target = tile != null ? tile.gameObject : (CachedTM.parent != null ? CachedTM.parent.gameObject : CachedGO);
        target.BroadcastMessage("OnThemeTrackTrigger", this, SendMessageOptions.DontRequireReceiver);
    }
}
