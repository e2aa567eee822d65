/*
 * A finish pickup that checks NPC and player-item colliders, pauses the vehicle that picks it up,
 * and does nothing on Recycle.
 */
using UnityEngine;

public class irFinishPoint : dfPickupItem {
	protected override CollisionBehaviour.EColliderGroup MoveSweepGroupMask
	{
		get
		{
			return CollisionBehaviour.EColliderGroup.NPC|CollisionBehaviour.EColliderGroup.PlayerItems;
		}
	}
	public override void PickedUpDataDeal(ssVehicle player)
	{
		base.PickedUpDataDeal(player);

		if(!player.mPauseVehicle)
		{
			player.mPauseVehicle = true;
		}
	}
    public override void Recycle(float delayTime = -1)
    {
    }
}
