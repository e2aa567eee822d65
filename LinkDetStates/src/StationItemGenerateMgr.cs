/*
 * Spawns pickups, NPC cars, enemy mechs and pooled objects ahead of the player, driven by station
 * rows read from the player profile. Initialize turns each usable row into a generator state
 * holding the run distance that triggers the next spawn and a random formation from the row's
 * group ids. Update, called each frame, checks every state; once triggered and within the row's
 * end, GenerateItem lays one formation step across five lanes a fixed lead ahead of the vehicle,
 * and the trigger moves a random row spacing on. Exhausted formations roll over to the next group
 * id.
 */
using System.Collections.Generic;
using UnityEngine;
using SSRes;
public class StationItemGenerateMgr
{
    private List<StationFormation> m_ListStation = new List<StationFormation>();
    /// <summary>
    /// Paired by index with m_ListStationItemGenCfg; Initialize adds to both together and
    /// GenItemUpdate reads both with the same index.
    /// </summary>
    private List<StationFormation> m_ListGenStation = new List<StationFormation>();
    /// <summary>
    /// Matched against StationFormation.bGenerateType in GenerateItem; other values spawn nothing.
    /// </summary>
    public enum ItemGenerateType
    {
        EIGT_Item = 0,
        EIGT_NpcCar,
        EIGT_Mecha,
		EIGT_ObjPool,
    };
    
    private List<StationItemGenCfg> m_ListStationItemGenCfg = new List<StationItemGenCfg>();

    /// <summary>
    /// Spawn lead: 500 in IR mode, else 300, read both when setting first triggers and when placing
    /// items.
    /// </summary>
    private int GEN_ITEM_DISTANCE
    {
        get
        {
          if (ssGameWorld.Instance && ssGameWorld.Instance.IsInIRMode)
           {
               return 500;
           }
            return 300;
        }
    }
    public void Initialize(uint FormationID)
    {
        // Zero means no formation and returns before the profile's station config is released;
        // every later path releases it.
        if (FormationID == 0)
        {
            return;
        }
        // Get data from playerprofile
        if (ssPlayerProfile.Instance.m_StationFormation.ContainsKey(FormationID))
            m_ListStation = ssPlayerProfile.Instance.m_StationFormation[FormationID];
        else
        {
            ssLogger.LogErrorFinalDistribution("Can not find NPC Formation:" + FormationID);
            ssPlayerProfile.Instance.ReleaseStationFormationCfg();
            return;
        }

        if (m_ListStation == null || m_ListStation.Count == 0)
        {
            // no data
            ssPlayerProfile.Instance.ReleaseStationFormationCfg();
            return;
        }

        foreach (StationFormation StationRow in m_ListStation)
        {
            // Rows without a first group id or with a non-positive maximum spacing get no
            // generator state.
            if (StationRow.FormGroupID[0] <= 0 || StationRow.dwMaxRowSpace <= 0)
            {
                continue;
            }
            StationItemGenCfg StationItemGen = new StationItemGenCfg();
            StationItemGen.CurIndex = 0;
            // The first spawn triggers one lead before the row's start so it lands near the start;
            // e.g. start 1000 outside IR mode triggers at 700, and a start below the lead gives a
            // negative trigger.
            int GenPlayerPos = (int)StationRow.dwStartDistance - GEN_ITEM_DISTANCE;
            StationItemGen.PlayerPosForNextGen = GenPlayerPos;
            StationItemGen.bStopGen = false;
            StationItemGen.dfFormation = dfEnemyMobFormation.RandomFormation(StationRow.FormGroupID[0]);
            if (StationItemGen.dfFormation == null)
            {
                ssLogger.LogErrorFinalDistribution("Can not find NPC Formation By Group:" + StationRow.FormGroupID[0]);
            }
            else
            {
                // The formation is reset before first use, as after each later change.
                StationItemGen.dfFormation.Reset();
            }

            m_ListStationItemGenCfg.Add(StationItemGen);
            m_ListGenStation.Add(StationRow);
        }
        ssPlayerProfile.Instance.ReleaseStationFormationCfg();
    }
    public void Update()
    {
        GenItemUpdate();
    }

    /// <summary>
    /// Trigger distance: the award level's distance inside that scene, else the vehicle's run
    /// mileage.
    /// </summary>
    float CurPlayerDistance
    {
        get
        {
            if (AwardLevelMgr.eCurState == AWARDLEVELSTATE.InAwardLevelScene) 
            {
                return AwardLevelMgr.CurAwardLevelDistance;            
            }
            return ssPlayerVehicle.Instance.GetRunMileage();        
        }
    }

    public void GenItemUpdate()
    {
        for (int i = 0; i < m_ListStationItemGenCfg.Count; i++)
        {
            StationFormation StationRow = m_ListGenStation[i];
            StationItemGenCfg GenCfg = m_ListStationItemGenCfg[i];
            float CurPlayerPos = CurPlayerDistance;

            int GenItemAtPos = GenCfg.PlayerPosForNextGen;

            // At most one spawn per row per frame; if the player passed several triggers, later
            // frames catch up because the next trigger is based on the previous one.
            if (!GenCfg.bStopGen && CurPlayerPos >= GenItemAtPos)
            {
                float newZPos = 0f;
                float TilePosZ = ssPlayerVehicle.Instance.Position.z;
                // A negative trigger shrinks the lead by that amount: trigger -100 outside IR mode
                // places the item 300-100 = 200 ahead.
                float GeneratePosZ = GenItemAtPos >= 0 ? GEN_ITEM_DISTANCE : GEN_ITEM_DISTANCE + GenItemAtPos;
                // dwEndDistance 0 means no end; otherwise once run distance plus lead passes the
                // end, the row stops permanently.
                if (StationRow.dwEndDistance == 0 || CurPlayerPos + GeneratePosZ <= StationRow.dwEndDistance)
                {
                    newZPos = TilePosZ + GeneratePosZ;

                    GenerateItem(StationRow, GenCfg, newZPos);

                    // Spacing is drawn from dwMinRowSpace to dwMaxRowSpace and added to the
                    // previous trigger, not to the current distance.
                    int NextGenItemOffset = NGUITools.RandomRange((int)StationRow.dwMinRowSpace, (int)StationRow.dwMaxRowSpace);
                    GenCfg.PlayerPosForNextGen += NextGenItemOffset;
                }
                else
                {
                    GenCfg.bStopGen = true;
                }
            }
        }
    }

    private void GenerateItem(StationFormation StationFormCfg, StationItemGenCfg ItemGenCfg, float GenPosZ)
    {
        // Each early return below skips MoveToNext, so the same formation step is tried again at
        // the next trigger.
        if (ssGameWorld.Instance.TrackMgr == null)
        {
            return;
        }
        // fasten generation speed for IR mode
        if (ssGameWorld.Instance && ssGameWorld.Instance.IsInIRMode 
            && irItemRaceManager.Instance 
            && irItemRaceManager.Instance.FinishDistance < GenPosZ)
        {
            // Spawn points beyond the IR finish distance are dropped.
            return;
        }

        GameObject Tile = ssGameWorld.Instance.TrackMgr.GetTileByZ(GenPosZ);
        if (Tile == null)
        {
            return;
        }
        
        // Offset of the spawn point inside the tile, later added back to the tile's z.
        float PositionOffset = GenPosZ - Tile.transform.position.z;
        
        int[] arry = new int[5];

        if (ItemGenCfg.dfFormation == null)
        {
            return;
        }
        // Fills five lane slots; a positive slot marks a lane to fill.
        ItemGenCfg.dfFormation.GetCurFormationInfo(ref arry);

        // Channel 0..4 maps to lane -2..2, placed at x -10..10 in steps of 5.
        for (int channel = 0; channel < 5; channel++)
        {
            if (arry[channel] > 0)
            {
                switch (StationFormCfg.bGenerateType)
                {
                    case (int)ItemGenerateType.EIGT_Item:
                        GenerateItemInTile(Tile, StationFormCfg, PositionOffset, channel - 2);
                        break;
                    case (int)ItemGenerateType.EIGT_NpcCar:
                        GenerateCarInTile(Tile, StationFormCfg.dwItemID, PositionOffset, channel - 2);
                        break;
                    case (int)ItemGenerateType.EIGT_Mecha:
                        GenerateMechaInTile(Tile, StationFormCfg.dwItemID, PositionOffset, channel - 2);
                        break;
                    case (int)ItemGenerateType.EIGT_ObjPool:
                        GenerateObjPoolInTile(Tile, StationFormCfg, PositionOffset, channel - 2);
                        break;
                    default:
                        break;
                }
            }
        }

        // When the formation runs out, the next group id is taken, wrapping to the first at the
        // array end or a zero id; e.g. {4,7,0} cycles 4, 7, 4, each time drawing a new random
        // formation.
        if (!ItemGenCfg.dfFormation.MoveToNext())
        {
            ItemGenCfg.CurIndex++;
            if (ItemGenCfg.CurIndex >= StationFormCfg.FormGroupID.Length || StationFormCfg.FormGroupID[ItemGenCfg.CurIndex] == 0)
            {
                ItemGenCfg.CurIndex = 0;
            }
            uint NewFormGroupID = StationFormCfg.FormGroupID[ItemGenCfg.CurIndex];
            ItemGenCfg.dfFormation = dfEnemyMobFormation.RandomFormation(NewFormGroupID);
            if (ItemGenCfg.dfFormation == null)
            {
                ssLogger.LogErrorFinalDistribution("Can not find NPC Formation By Group:" + NewFormGroupID);
            }
            else
            {
                ItemGenCfg.dfFormation.Reset();
            }
        }
    }

    private void GenerateItemInTile(GameObject Tile, StationFormation StationFormCfg, float distance, int channel)
    {
        string ResPath = StringUtility.UTF8BytesToString(ref StationFormCfg.szItemRes);
        
        Vector3 GeneratePos = GetGeneratePostion(Tile, distance, channel);

        GameObject itemRes = Resources.Load(ResPath) as GameObject;
        if (itemRes == null)
        {
            return;
        }
        ssObjectPool itemPool = itemRes.GetComponent<ssObjectPool>();
        if (itemPool != null)
        {
            // Allocated from the pool component on the loaded prefab, at the lane position with
            // the prefab's local rotation and scale.
            dfPickupItem pickData = itemPool.AllocEx<dfPickupItem>(GeneratePos, itemRes.transform.localRotation, itemRes.transform.localScale, ssGameWorld.Instance.CompassBossMode);
        }
    }

    private void GenerateCarInTile(GameObject Tile, uint CarResID, float distance, int channel)
    {
        Vector3 GeneratePos = GetGeneratePostion(Tile, distance, channel);
        // Car ids are 1-based into SpecialCarPool; out-of-range ids spawn nothing.
        int itemGenerateIndex = (int)CarResID - 1;

        if (itemGenerateIndex >= 0 && itemGenerateIndex < ssGameWorld.Instance.dfItemManager.SpecialCarPool.Length)
        {
            ssObjectPool CreatePool = ssGameWorld.Instance.dfItemManager.SpecialCarPool[itemGenerateIndex];
            GameObject Car = null;
            GameObject TileOwner = Tile;
            TileOwner = ssGameWorld.CreateCompass(ssNPCVehicleManager.Instance.GetInstanceID(), null, Tile);
            
            if (CreatePool != null)
            {
                Car = ssGameWorld.Clone(CreatePool, TileOwner.transform);
            }
            // If no car was cloned, a compass object distinct from Tile is returned to
            // GameObjectPool.
            if (!Car)
            {
                if (TileOwner != Tile)
                {
                    GameObjectPool.Instance.Del(ref TileOwner);
                }
                return;
            }
            // The car is initialised with Tile, not its compass parent, plus lane position and
            // channel.
            Car.GetComponent<ssNPCVehicle>().InitBeforeStart(Tile, false, GeneratePos, channel);
        }
    }
    private void GenerateMechaInTile(GameObject Tile, uint mechaId, float distance, int channel)
    {
        // 通过mechaId 读取Mecha的信息，然后配置敌人的Mecha
        if (Tile == null)
        {
            return;
        }
        Vector3 GeneratePos = GetGeneratePostion(Tile, distance, channel);

        FlightModeMecha fMecha = null;
        // mechaId is 1-based into the flight-mode mecha configs, whose dwMechaID is 1-based into
        // EnemyMechaRes pools.
        int FMindex = (int)mechaId - 1;
        if (FMindex >= 0 && FMindex < ssPlayerProfile.Instance.m_FlightModeMechaCfg.Count)
        {
            fMecha = ssPlayerProfile.Instance.m_FlightModeMechaCfg[FMindex];
            if (fMecha != null)
            {
                int MechaIndex = (int)fMecha.dwMechaID - 1;
                if (MechaIndex >= 0 && ssGameWorld.Instance.EnemyMechaRes != null)
                {
                    ssObjectPool itemPool = ssGameWorld.Instance.EnemyMechaRes.GenerateGameObjPool(MechaIndex);
                    if (itemPool)
                    {
                        dfEnemyMecha enemyData = itemPool.AllocEx<dfEnemyMecha>(GeneratePos, Quaternion.identity, Vector3.one, ssGameWorld.Instance.CompassBossMode);
                        if (enemyData)
                        {
                            enemyData.InitByCfg(fMecha);
                        }
                    }
                }
            }
        }
    }
    private void GenerateObjPoolInTile(GameObject Tile, StationFormation StationFormCfg, float distance, int channel)
    {
        // Load Item Resource
        string ItemName = StringUtility.UTF8BytesToString(ref StationFormCfg.szItemRes);
        //filter the boss wall if the boss appears within 2km since last boss's vanishment or Rock Fall Mode or Boss Mode
        if (ItemName.Contains("TargetInclinePlane"))
        {
            bool inBossSection = false;
            if (ssBossManager.Instance != null && ssPlayerVehicle.Instance != null)
            {
                float lastBossAppearMileage = ssBossManager.Instance.lastBossAppearMileage;
                if (lastBossAppearMileage > 0f && ssPlayerVehicle.Instance.GetRunMileage() - lastBossAppearMileage < 2000.0F)
                {
                    inBossSection = true;
                }
            }
            if (ssPlayerVehicle.InNormalBossMode || inBossSection || ssPlayerVehicle.InRockFallMode
                || AwardLevelMgr.listStageInfo.Count > 40 || 
                (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.IsGhostRider))
            {
                return ;
            }
        }

        Transform CreateTransform = null;
        // Award-level fighter NPCs are cloned under CompassBossMode; others under the tile at the
        // spawn z, and nothing spawns if neither is found.
        if (ssGameWorld.Instance && ItemName.Contains("AwardLevelFighterNpc"))
        {
            CreateTransform = ssGameWorld.Instance.CompassBossMode;
        }

        Vector3 GeneratePos = GetGeneratePostion(Tile, distance, channel);

        GameObject itemRes = Resources.Load(ItemName) as GameObject;

        if (itemRes != null && ssGameWorld.Instance)
        {
            ssObjectPool itemPool = itemRes.GetComponent<ssObjectPool>();
            if (itemPool != null)
            {
                if (CreateTransform == null)
                {
                   GameObject tileTemp = ssTrackManager.Instance.GetTileByZ(GeneratePos.z);
                    if (tileTemp)
                    {
                        CreateTransform = tileTemp.transform;
                    }
                }
                if (CreateTransform)
                {
                    GameObject go = ssGameWorld.Clone(itemPool, CreateTransform);
                    go.transform.position = GeneratePos;
                }
			}
		}
    }

    private Vector3 GetGeneratePostion(GameObject Tile, float distance, int channel)
    {
        // A missing tile yields the origin.
        if (Tile == null)
        {
            return Vector3.zero;
        }
        // Height is the track's NPC spawn height, or the award-level fly height in that scene.
        float TileYPos = ssTrackManager.Instance.NPCSpawnHeight;
        if (AwardLevelMgr.eCurState == AWARDLEVELSTATE.InAwardLevelScene)
        {
            TileYPos = AwardLevelMgr.AwardLevelFlyHeight.Value;
        }
        return new Vector3(channel * 5, TileYPos, Tile.transform.position.z + distance);
    }

    public void EndGame()
    {
    
    }
};
