using UnityEngine;

/// <summary>
/// One coin of a theme track coin group (blue small coin, red big coin). Taking it counts the
/// coin; taking the last coin of its group counts the whole group as collected.
/// </summary>
public class ssThemeTrackCoin : dfPickupItem
{
    public ThemeTrackCoinType CoinType = ThemeTrackCoinType.Small;

    [HideInInspector]
    public ssThemeTrackScoreCoinGroup ScoreCoinGroup;

    public override void PoolReset()
    {
        base.PoolReset();
        ScoreCoinGroup = null;
    }

    public override void PickedUpDataDeal(ssVehicle vehicle)
    {
        base.PickedUpDataDeal(vehicle);
        if (vehicle == null || vehicle.IsNPC())
        {
            return;
        }

        ssThemeTrackManager themeTrack = ssTrackManager.Instance != null ? ssTrackManager.Instance.themeTrackManager : null;
        if (themeTrack != null)
        {
            themeTrack.PickUpThemeTrackCoin(CoinType);
        }

        if (ScoreCoinGroup != null)
        {
            ScoreCoinGroup.listChildScoreCoin.Remove(this);
            if (ScoreCoinGroup.listChildScoreCoin.Count == 0 && themeTrack != null)
            {
                themeTrack.PickUpThemeTrackCoinGroup((byte)Mathf.Clamp(ScoreCoinGroup.TotalCoinNum, 0, 255));
            }
            ScoreCoinGroup = null;
        }
    }
}
