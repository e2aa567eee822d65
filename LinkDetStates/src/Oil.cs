/*
 * An oil slick that activates the oil buffer on any vehicle touching it, at most once per 0.4 s.
 */
using UnityEngine;

/// <summary>
/// 漏油。
/// </summary>
public class Oil : ssPickupItem
{
	private float lastPickTime=0f;
	
	public Oil(){}
	
	//激活Buffer。
	public override void PickedUpBy (ssVehicle TheVehicle)
	{
		// Debounce shared by all vehicles: a pick at 10.0 s blocks others until after 10.4 s.
		if(Time.time - lastPickTime <= 0.4f)
			return;
		lastPickTime = Time.time;
		
		ssGameWorld.Instance.BufferMgr.ActiveBuffer(EBufferType.EBT_OIL,TheVehicle,TheVehicle.selfTransform.position,true,false,-1,false,0f,EBufferTriggerType.Normal);
	}
	
}
