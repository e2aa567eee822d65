/*
 * Counts each instance on Awake and each pickup in static counters, and asks the track manager to
 * enter the award level when picked up.
 */
using UnityEngine;

public class RewardLevelItemPickup : ssPickupItem
{

    public RewardLevelItemPickup()
    {

    }

    private void Awake()
    {
        GameDataStaticMgr.iSecSR_Count1++;
    }

    public override void PickedUpBy(ssVehicle TheVehicle)
    {
        base.PickedUpBy(TheVehicle);
        //开始奖励关卡
        ssTrackManager.Instance.TryEnterAwardLevel();

        GameDataStaticMgr.iSecSR_Count2++;
    }
}
