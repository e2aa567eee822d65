/*
 * Pools NPC vehicles and carries per-track-type probability coefficients, which are shared with
 * the runtime pool. On Reset it hands the prefab to the vehicle. Each allocated vehicle that can
 * be possessed raises a global tow-truck counter.
 */
using UnityEngine;
using System;

[Serializable]
public class NPCTrackSetting {
	public float[] trackProbilityAffectCoefs;
	public NPCTrackSetting() {
		// Eight coefficients, all starting at 1.
		trackProbilityAffectCoefs = new float[8];
		for(int i=0; i<8; i++){
			trackProbilityAffectCoefs[i] = 1;
		}
	}
};
public class ssNPCVehiclePool : ssObjectPool
{
	public NPCTrackSetting trackSetting;
	public float GetTrackProbalityCoef(TrackType type){
		if(trackSetting != null && (int)type < trackSetting.trackProbilityAffectCoefs.Length){
			return trackSetting.trackProbilityAffectCoefs[(int)type];
		}
		// A missing setting or a type index past the array end gives 0 instead of an error.
		return 0;
	}
	
	protected override void InitRuntimePool( ssObjectPool templatePool )
	{
		base.InitRuntimePool( templatePool );
		// The runtime pool gets a reference to the prefab's setting object, not a copy, so both
		// see the same coefficients.
		trackSetting = (templatePool as ssNPCVehiclePool).trackSetting;
	}
	
	protected override void Reset(GameObject obj)
	{
		if( !Pool )
		{
        	ssNPCVehicle npc = obj.GetComponent<ssNPCVehicle>();
	        if (npc != null)
	        {
	            npc.Reset(Prefab);
	        }
		}
    }
	
	protected override void OnAlloc(GameObject go)
	{
		base.OnAlloc(go);
		ssNPCVehicle npc = go.GetComponent<ssNPCVehicle>();
		// Counted for reused and newly created vehicles alike, since OnAlloc runs for both.
		if(npc != null && npc.PossessData.CanBePossessed){
			GameDataStaticMgr.GenerateTowTruckNum ++;
		}
	}
}
