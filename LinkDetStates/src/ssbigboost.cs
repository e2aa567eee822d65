/*
 * On pickup, activates the big boost buffer on the vehicle at its position, then runs the base
 * pickup.
 */
using UnityEngine;

public class ssBigBoost : ssPickupItem
{
	public ssBigBoost()
	{
	}
	
	public override void PickedUpBy (ssVehicle TheVehicle)
	{
		ssBufferMgr.Instance.ActiveBuffer (EBufferType.EBT_BIGBOOST, TheVehicle,TheVehicle.selfTransform.position,true,false,-1,false,0,EBufferTriggerType.Normal);
		
		base.PickedUpBy (TheVehicle);
	}

}
