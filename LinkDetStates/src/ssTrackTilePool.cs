/*
 * Pools track tiles and holds their per-tile flags. On Reset it returns every pooled object nested
 * under the tile to its own pool and detaches NPCs attached to the tile. It also re-enables the
 * environment collider and clears the index and gas-station flag.
 */
using UnityEngine;

public class ssTrackTilePool : ssObjectPool 
{
    public bool bCorner;
	
	// 仅仅表示该转弯是在靠近地图终点的弯道，逻辑上从起点回出发点会把v键交换
	[System.NonSerialized]
	[HideInInspector]
	public bool bNearCorner;
	
	[System.NonSerialized]
	[HideInInspector]
	public int Index = -1;
	
	public TrackType type;

    [System.NonSerialized]
    public bool bNearGasStation; //是否靠近加油站, in factory logic, change it name to NearLineDest
    public bool bAwardLevel; //是否是奖励赛道
    
	[System.NonSerialized]
    public bool bGenerateCarAndItems; //是否已经生成了道具和车辆, in factory logic, change it name to bGeneratedSceneObjects
    public ThemeTrackType eThemeTrackType;
    
    protected override void Reset(GameObject obj)
    {
        // Inactive children are included, and the tile's own component is skipped so the tile is
        // not recycled from inside its own Free.
        ssObjectPool[] aComments = obj.GetComponentsInChildren<ssObjectPool>( true );
        
        if(!bCorner)
        {	
        	bNearCorner = false;
        }
        
        foreach( ssObjectPool com in aComments )
        {
        	if( com.gameObject != obj )
        	{
                // Forced, so nested objects with a pending delayed recycle are freed now.
                com.Recycle( -1f, true );
            }
        }

        ssNPCVehicleManager mag = ssNPCVehicleManager.Instance;
        if (mag != null)
        {
            mag.DestroyAttachedPlayerNPC(obj);
        }

        EnvCfg envcfg = obj.GetComponentInChildren<EnvCfg>();
        if (envcfg)
        {
            envcfg.collider.enabled = true;
        }

        // Back to the defaults declared above: index -1 and no gas station.
        Index = -1;
        bNearGasStation = false;
    }
}
