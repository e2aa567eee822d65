/*
 * Spawns and tracks the traffic NPC cars that fill the track tiles. When a tile is initialised,
 * PostInitTile places corner drift cars and then a run of spaced cars along the tile. During
 * boost, the UpdateBoostNPC overloads place cars a short way ahead of the player, and Update may
 * place a provocative vehicle behind the player each frame. Each spawn picks a prefab pool through
 * VehiclesCfg.GetNPCTemplatePool, which enforces NPC count caps and draws a weighted random entry
 * from the StrictProbalityPrefabCfg table for the current level. LiveNPCList supplies the
 * frontmost car's z, so the next tile's cars continue on from it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ssNPCVehicleManager : MonoBehaviour
{
    public const int MaxChannelCount = 8;
    public const string opponentVehiclePath = "PlayerNPC/";
    /// <summary>
    /// Set by SetPlayerOpponentInfo. GenerateEverageNpc turns it into at most one opponent car when
    /// id &gt; 0, then sets id back to 0.
    /// </summary>
    private MenuGameRecord.OpponentInfo mNextOpponentInfo;
    public VehiclesCfg vehiclesCfg;
    public BoostCfg boostCfg;
    /// <summary>
    /// GenerateEverageNpc divides this by the per-tile NPC count to get the average spacing, for
    /// example 300 / 5 = 60 units between cars.
    /// </summary>
    public float TileLength = 300;
    public bool enableOpponentNPC = true;
    /// <summary>
    /// Static, so it is shared by every manager instance. Awake resets it, and GetNPCTemplatePool
    /// compares it against its caps.
    /// </summary>
    public static int totalNPCCount = 0;
    protected int mLevel;
    /// <summary>
    /// Incremented at the end of every PostInitTile call, including skipped tiles. NPCs are only
    /// placed once it reaches 2, and the value 2 itself marks the first populated tile, whose cars
    /// start 100 units before the tile's z.
    /// </summary>
    public int totalBlockCount;					//初始化了多少块有效的环岛

    /// <summary>
    /// bFirstTile, CornerRootTile, CurrentProcessTile and LocalZInThisTile hold the state of the
    /// first UpdateBoostNPC overload between calls. ClearBoostInfo resets all four.
    /// </summary>
    private bool bFirstTile;
    private GameObject CornerRootTile;
    private GameObject CurrentProcessTile;
    private float LocalZInThisTile = 0.0f;

    /// <summary>
    /// Opponent player cars created by GenerateEverageNpc. DestroyAttachedPlayerNPC recycles them
    /// together with their tile.
    /// </summary>
    List<ssNPCVehicle> mOpponentPlayerNPCList = new List<ssNPCVehicle>();

    //store live npc infomation (z position)
    List<SortNPC> LiveNPCList = new List<SortNPC>();
    /// <summary>
    /// Set when a boss is present during GenerateEverageNpc. The next tile then restarts its cars
    /// at tile z - 100 instead of after the head car, and the flag is cleared.
    /// </summary>
    private bool mReduceVehicleCountByBoss = false;

    /// <summary>
    /// Row cursor into ssPlayerProfile.m_DeathModeArray, which is read five entries per row. It
    /// wraps to 0 after the last full row.
    /// </summary>
    private int m_DeathModeNpcArrayRowCount;
    public float m_DeathModeNPCSpace = 50;
    //====== property ======

    public static ssNPCVehicleManager Instance
    {
        // Goes through ssGameWorld, so this returns null whenever no game world exists.
        get
        {
            if (ssGameWorld.Instance != null)
            {
                return ssGameWorld.Instance.NPCVehicleMgr;
            }
            return null;
        }
    }

    /// <summary>
    /// Kept in an IntCrypto wrapper and reset in Awake and OnDestroy. GetProbality gives rider
    /// entries a weight of 0 once this reaches 5.
    /// </summary>
    private static IntCrypto _CurRiderCarCount = new IntCrypto(0);

    public static int CurRiderCarCount
    {
        get { return _CurRiderCarCount.Value; }
        set
        {
            _CurRiderCarCount.Value = value;
        }
    }



    public void AddLiveNPCList(SortNPC npc)
    {
        LiveNPCList.Add(npc);
    }

    public void RemoveLiveNPCList(SortNPC npc)
    {
        LiveNPCList.Remove(npc);
    }

    public void RemoveAllLiveNPC()
    {
        LiveNPCList.Clear();
    }

    /// <summary>
    /// Iterates a copy of the list, so the loop stays valid even if LiveNPCList changes while cars
    /// are destroyed. Null entries and entries without a car are skipped.
    /// </summary>
    public void DestroyAllLiveNpc()
    {
        SortNPC[] npcs = LiveNPCList.ToArray();
        for (int i = 0, length = npcs.Length; i < length; ++i)
        {
            SortNPC np = npcs[i];
            if (np != null && np.npc)
            {
                np.npc.DestroyNPCCar(2.0f, false, true, DestroyType.EDT_CLEARNPC);
            }
        }
    }

    public void PrintNPCList()
    {
    }
    /// <summary>
    /// Sorts in place and indexes the last element, so it throws on an empty list. Both callers
    /// only reach it when LiveNPCList.Count is not 0.
    /// </summary>
    SortNPC GetHead()
    {
        //default : the last is the forwardest
        LiveNPCList.Sort(new SortNPCCompare());
        return LiveNPCList[LiveNPCList.Count - 1];
    }
    //======= function ======
    public void ClearBoostInfo()
    {
        // Call before a boost sequence so the next UpdateBoostNPC(float, ...) treats its tile as
        // the first one and starts from the vehicle's z.
        bFirstTile = true;
        CornerRootTile = null;
        CurrentProcessTile = null;
        LocalZInThisTile = 0.0f;
    }
    /// <summary>
    /// Places up to batchNPCCount cars, each BoostDisanceRandomRange further on with up to ±1/6 of
    /// that range as jitter. The LocalZInThisTile parameter shadows the field, and callers pass the
    /// field by ref so the advanced cursor persists. Example: range 10 and cursor 500 give cars
    /// near 510, 520 and 530, each within ±1.67.
    /// </summary>
    void GenerateBoostNPC(ref float npclength, ref float LocalZInThisTile, ref Vector3 lastWorldNPCPos, GameObject Tile, GameObject Root, float TileZ, int batchNPCCount = 3)
    {
        GameObject TmpRoot = Tile;
        Vector3 boostNPCPos = ssUtil.ZeroVect; ;
        int channel = 0;
        boostNPCPos.z = LocalZInThisTile;
        var tTilePOol = Tile.GetComponent<ssTrackTilePool>();
        TrackType type = tTilePOol.type;
        // Tiles next to a corner draw from the corner pool type.
        if (tTilePOol.bNearCorner)
        {
            type = TrackType.track_corner;
        }

        for (int i = 0; i < batchNPCCount; i++)
        {
            channel = ssTrackManager.GetRandChannel();
            // Lanes are 5 units apart, so channel -2 gives x = -10.
            boostNPCPos.x = channel * 5;
            boostNPCPos.y = ssTrackManager.Instance.NPCSpawnHeight;
			boostNPCPos.z = LocalZInThisTile + ((i + 1) * boostCfg.BoostDisanceRandomRange + UnityEngine.Random.Range(-boostCfg.BoostDisanceRandomRange / 6f, boostCfg.BoostDisanceRandomRange / 6f));
            LocalZInThisTile = boostNPCPos.z;
            // Stops the batch once a car would sit 299 or more past the tile's z. The cursor has
            // already advanced, so the next call starts from that point.
            if (boostNPCPos.z - TileZ >= 299f)
            {
                break;
            }

            // The returned parent may be a separate pooled object instead of the tile itself. In
            // that case it must go back to GameObjectPool when the clone fails.
            TmpRoot = ssGameWorld.CreateCompass(GetInstanceID(), Root, Tile);

            ssObjectPool template = vehiclesCfg.GetNPCTemplatePool(mLevel, type, false);
            GameObject TmpNPC = ssGameWorld.Clone(template, TmpRoot.transform);
            if (!TmpNPC)
            {
                if (TmpRoot != Tile)
                {
                    GameObjectPool.Instance.Del(ref TmpRoot);
                }

                return;
            }
            // A non-null Root tells the car it is placed on a corner.
            TmpNPC.GetComponent<ssNPCVehicle>().InitBeforeStart(Tile, Root ? true : false, boostNPCPos, channel);

            // Grows by the nominal spacing only, ignoring the jitter. The caller receives the
            // total through the ref parameter.
            npclength += boostCfg.BoostDisanceRandomRange;

            lastWorldNPCPos = TmpNPC.transform.position;
        }
    }

    /// <summary>
    /// The first call looks up the tile at VehicleZ + BoostStartRange, and later calls follow the
    /// carried cursor. Example: VehicleZ 1000 and BoostStartRange 140 look up z 1140. Each call
    /// adds one batch of up to three boost cars.
    /// </summary>
    public void UpdateBoostNPC(float VehicleZ, ref float npcLength, ref Vector3 lastNPCWorldPos)
    {
        GameObject TmpTile = null;

        if (bFirstTile)
        {
            TmpTile = ssTrackManager.Instance.GetTileByZ(VehicleZ + boostCfg.BoostStartRange);
        }
        else
        {
            TmpTile = ssTrackManager.Instance.GetTileByZ(LocalZInThisTile);
        }

        if (TmpTile == null)
        {
            return;
        }

        float Tilez = TmpTile.transform.localPosition.z;
        GameObject Root = null;
        // Corner tiles are recognised by their name only.
        bool bCornor = TmpTile.name.Contains("Corner");
        if (bCornor)
        {
            Root = ssTrackManager.Instance.CornerRoot;

            // On entering a new corner tile after the first call, adds 30 to npcLength, places
            // five drift cars and moves the cursor back to VehicleZ + BoostStartRange. On the
            // first call the cursor is set to 0 instead.
            if (TmpTile != CornerRootTile)
            {
                CornerRootTile = TmpTile;

                if (!bFirstTile)
                {
                    npcLength += 30.0f;
                    GenerateCornerNPC(TmpTile, Root, true, 5);
                    LocalZInThisTile = VehicleZ + boostCfg.BoostStartRange;
                }
                else
                {
                    LocalZInThisTile = 0;
                    bFirstTile = false;
                }

                CurrentProcessTile = TmpTile;
            }

			GenerateBoostNPC(ref npcLength, ref LocalZInThisTile, ref lastNPCWorldPos, CurrentProcessTile, Root, Tilez);
        }
        else
        {
            // A new straight tile starts the cursor at VehicleZ + BoostStartRange on the first
            // call, or at the tile's own z on later calls.
            if (CurrentProcessTile != TmpTile)
            {
                if (bFirstTile)
                {
                    LocalZInThisTile = VehicleZ + boostCfg.BoostStartRange;
                    bFirstTile = false;
                }
                else
                {
                    LocalZInThisTile = Tilez;
                }

                CurrentProcessTile = TmpTile;
            }
			GenerateBoostNPC(ref npcLength, ref LocalZInThisTile, ref lastNPCWorldPos, CurrentProcessTile, Root, Tilez);
        }
    }

	/// <summary>
	/// Places one boost car per call at lastNPCZ + BoostDisanceRandomRange and writes the new z
	/// back to the caller. lastTileZ carries the local z along a corner between calls.
	/// </summary>
	public void UpdateBoostNPC(ref float lastNPCZ,ref float lastTileZ, ssVehicle player,ref Vector3 lastNPCPos)
    {
		bool bThemeTrackMode = ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode;		

		// The stop flag is ignored in theme track mode.
		if (ssTrackManager.Instance.bStopGenerateNPC && !bThemeTrackMode)
		{
			return;
		}
        //boost1s NPC
        float lastCornerZ = lastNPCZ;

        Vector3 pos;
        pos.y = 0.1f;
        pos.z = lastNPCZ + boostCfg.BoostDisanceRandomRange;
        int ch = ssTrackManager.GetRandChannel();
        
        pos.x = ch * 5;
		
        lastNPCZ = pos.z;
        GameObject tile = ssTrackManager.Instance.GetTileByZ(lastNPCZ);

		if (tile)
		{
			ssTrackTilePool tilepool = tile.GetComponent<ssTrackTilePool>();
			if(bThemeTrackMode && tilepool && !ssThemeTrackManager.CanGenRandomNpc(tilepool.eThemeTrackType))
			{
				lastNPCZ = lastCornerZ;
				return;
			}

			GameObject CurrentTile = ssTrackManager.Instance.GetTileByZ(player.Position.z);

			TrackType CurType = tilepool.type;
			if (tilepool.bNearCorner)
			{
				CurType = TrackType.track_corner;
			}

			GameObject obj = null;
			GameObject CornerRoot = null;
			if (tilepool.bCorner)
			{
				CornerRoot = ssTrackManager.Instance.CornerRoot;
			}


			GameObject cps = ssGameWorld.CreateCompass(GetInstanceID(), CornerRoot, tile);
			// On straight tiles, or on the player's own corner tile while the player is not
			// drifting, lastTileZ is set to -1 and the world z is kept.
			if (!tilepool.bCorner || (tilepool.bCorner && tile == CurrentTile && player.DriftStatus != true))
			{
				lastTileZ = -1;
			}
			else
			{
				// A lastTileZ of exactly 0 places the five corner drift cars and uses one spacing
				// as the local z. Any other value, including -1, steps it by one spacing. Example:
				// with a spacing of 10, successive calls from 0 give 10, 20, 30.
				if (lastTileZ == 0.0f)
				{
					lastTileZ = pos.z = boostCfg.BoostDisanceRandomRange;
				    GenerateCornerNPC(tile, cps, true, 5);
				}
				else
				{
					lastTileZ = lastTileZ + boostCfg.BoostDisanceRandomRange;
					pos.z = lastTileZ;
				}
			}

			// The bBoost flag of true bypasses the total NPC caps and also records the boost time
			// in VehiclesCfg.
			ssObjectPool template = vehiclesCfg.GetNPCTemplatePool(mLevel,CurType,true);
			if (template == null)
			{
				if (cps != tile && cps != null)
				{
					GameObjectPool.Instance.Del(ref cps);
				}
				return;
			}
			obj = ssGameWorld.Clone(template, cps.transform);
			if (!obj)
			{
				if (cps != tile)
				{
					GameObjectPool.Instance.Del(ref cps);
				}
				return;
			}

			obj.GetComponent<ssNPCVehicle>().InitBeforeStart(tile, CornerRoot ? true : false, pos, ch);

			lastNPCPos = obj.transform.position;
		}
		else
		{
			// When no tile exists at the new z, no car is placed. The cursor jumps to the tile 300
			// ahead of the player plus spacing and start range, for example 1200 + 10 + 140 =
			// 1350.
			tile = ssTrackManager.Instance.GetTileByZ(player.Position.z + 300);
			if (tile)
			{
				var tTilepool = tile.GetComponent<ssTrackTilePool>();
				if (bThemeTrackMode && tTilepool && !ssThemeTrackManager.CanGenRandomNpc(tTilepool.eThemeTrackType))
				{
					lastNPCZ = lastCornerZ;
					return;
				}

				lastNPCZ = tile.transform.localPosition.z + boostCfg.BoostDisanceRandomRange + boostCfg.BoostStartRange;
			}
		}
	}

    //========== property ==========================
    public int Level
    {
        // Each change of level calls LevelUp, which raises the birth cap of every capped vehicle
        // entry by its LevelUpCount.
        set
        {
            if (mLevel != value && vehiclesCfg != null)
            {
                vehiclesCfg.LevelUp();
            }

            mLevel = value;
        }
    }
    //======= MonoBehaviour functions ===============
    void Awake()
    {
        // Must run before any GetNPCTemplatePool call, because Init sets the appear-level bounds
        // that GetProbality reads.
        vehiclesCfg.Init();

        totalNPCCount = 0;

        CurRiderCarCount = 0;
    }

	/// <summary>
	/// Pools whose object name contains the name of one of these are not spawned in friend relay or
	/// ghost rider mode.
	/// </summary>
	public GameObject[] friendRelayForbiddenVehicle;   //屏蔽仿真记录中不允许出现的车辆

    void OnDestroy()
    {
        LiveNPCList.Clear();
        LiveNPCList = null;
        vehiclesCfg.Clear();

        CurRiderCarCount = 0;
    }

	// Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame. CanGenerateProvocativeVehicle limits how often a car actually appears.
        PlaceProvocativeVehicle();
    }

    /// <summary>
    /// Asks the track manager for NPCCount random sample points on the corner and places one drift
    /// car per point. npcIndex runs from -2 upward, so five cars get -2 to 2. A missing template
    /// skips that point, but a failed clone ends the loop.
    /// </summary>
    void GenerateCornerNPC(GameObject Tile, GameObject CornerRoot, bool bBoostNPC = false, int NPCCount = 4)
    {
        if (!CornerRoot)
        {
            return;
        }

        ssTrackManager.Sample[] Samples = null;

        if(ssTrackManager.GetCornerSamplePointsRandom(CornerRoot, out Samples, NPCCount))
        {

            Vector3 pos, euler;
            int npcIndex, ch;
            GameObject npcObj;

            ssObjectPool template;
            for (int i = 0; i < NPCCount; i++)
            {
                npcIndex = i - 2;
                pos = Samples[i].Position;
                euler = Samples[i].Euler;
                

                template = vehiclesCfg.GetNPCTemplatePool(mLevel,TrackType.track_corner,false);
                
                if (template != null)
                {
                    npcObj = ssGameWorld.Clone(template, Tile.transform);

                    if (!npcObj)
                    {
                        return;
                    }

                    npcObj.GetComponent<ssNPCVehicle>().InitDriftBeforeStart(Tile, pos, euler, Samples[i].len, npcIndex);
                }
            }
        }
    }

    public void PostInitTile(GameObject Tile, bool EnableNPC, float npcSpawnHeight, float timeSinceLastNPCGenerate)
    {
        // The player counts as gliding while flying without wings and not in a target jump, unless
        // the award level is being left.
        bool bPlayerIsGliding = !ssPlayerVehicle.Instance.WingFlyStatus && ssPlayerVehicle.Instance.FlyStatus && !ssPlayerVehicle.Instance.bTargetJumping
            && !(AwardLevelMgr.eCurState == AWARDLEVELSTATE.PreExitAwardLevel);
        // No NPCs are placed on the first two tiles, while an award level is being entered or is
        // active, or while the player glides.
        if (totalBlockCount >= 2 && EnableNPC 
            && (AwardLevelMgr.eCurState != AWARDLEVELSTATE.PreEnterAwardLevel && AwardLevelMgr.eCurState != AWARDLEVELSTATE.InAwardLevelScene)
            && !(bPlayerIsGliding))
        {
            GameObject Root = null;
            //check tile is corner or not

            if (Tile.name.Contains("Corner"))
            {
                Root = ssTrackManager.Instance.CornerRoot;

                // Corner tiles get two drift cars first. The spaced cars then use the corner root
                // as their parent.
                GenerateCornerNPC(Tile, Root, false, 2);
            }
            //generate everage npc
            GenerateEverageNpc(Tile, Root, npcSpawnHeight, timeSinceLastNPCGenerate);

        }

        totalBlockCount++;
    }

	//generate Special npc,used by ShootingTarget to spawn npc
    public GameObject GenerateSpecNpc(GameObject Tile, float fDistToMe,int iChannel, ssObjectPool npcPool = null)
	{
		Vector3 pos = ssPlayerVehicle.Instance.Position;
		pos.x = iChannel * 5;
		pos.z += fDistToMe;
		pos.y = ssGameWorld.Instance.TrackHeight;

        TrackType CurType = Tile.GetComponent<ssTrackTilePool>().type;
        GameObject obj = null;
        if (npcPool == null)
        {
            ssObjectPool template = vehiclesCfg.GetNPCTemplatePool(mLevel, CurType);
            if (template)
            {
                obj = ssGameWorld.Clone(template, Tile.transform);                
            }
        }        
        else
        {
            obj = ssGameWorld.Clone(npcPool, Tile.transform);            
        }

        if (obj != null)
        {
            obj.GetComponent<ssNPCVehicle>().InitBeforeStart(Tile, false, pos, iChannel);
        }        
        return obj;	
    }

    /// <summary>
    /// Lays cars in rows m_DeathModeNPCSpace apart using a 5-column flag grid. A 1 in column i
    /// places a stationary car at x = (i - 2) * 5. Example: row 0,1,0,0,1 gives cars at x = -5 and
    /// x = 10. Rows continue until 290 past the tile's z.
    /// </summary>
    void GenerateDeathModeNpc(GameObject Tile, GameObject Root, float npcSpawnHeight, float timeSinceLastNPCGenerate)
    {
        if (ssPlayerVehicle.Instance.FlyStatus) return;

        ssTrackTilePool tpool = Tile.GetComponent<ssTrackTilePool>();

        float Tilez = Tile.transform.localPosition.z;
        Vector3 pos = ssUtil.ZeroVect;
        pos.y = npcSpawnHeight;

        TrackType CurType = tpool.type;
        GameObject gobj = null;

        // The start z is chosen as follows. On the first populated tile or after a boss, it is
        // tile z - 100. With no live cars, it is the tile start, or -50 on corner tiles, which use
        // local coordinates. Otherwise it continues from the frontmost car.
        if (totalBlockCount == 2 || LiveNPCList.Count == 0 || mReduceVehicleCountByBoss)
        {
            if (totalBlockCount == 2 || mReduceVehicleCountByBoss)
            {
                pos.z = Tilez - 100;
                mReduceVehicleCountByBoss = false;
            }
            else
            {
                pos.z = Tilez;

                if (tpool.bCorner)
                {
                    pos.z = -50.0f;
                }
            }

        }
        else
        {
            SortNPC np = GetHead();
            pos.z = np.npc.Position.z;

            //american corner negative z corner is shit, fix z
            if (tpool.bCorner)
            {
                // On corners the head car's DriftBehavor decides between restarting at -50 and
                // converting its z to tile-relative.
                if (np.npc.DriftBehavor <= 1)
                {
                    pos.z = -50.0f;
                }
                else
                {
                    pos.z -= Tilez;
                }
            }
        }


        int GenCount = 0;
        while (true)
        {
            pos.z += m_DeathModeNPCSpace;

            if (pos.z - Tilez >= 290f)
            {
                break;
            }

            for (int i = 0; i < 5; ++i)
            {
                uint flag = ssPlayerProfile.Instance.m_DeathModeArray[m_DeathModeNpcArrayRowCount * 5 + i];
                if (flag == 1)
                {
                    int Lateral = (i - 2) * 5;
                    pos.x = Lateral;

                    ssObjectPool template = vehiclesCfg.GetNPCTemplatePool(mLevel, CurType);
                    if (template != null)
                    {
                        gobj = ssGameWorld.Clone(template, Tile.transform);
                        if (!gobj)
                            continue;

                        ssNPCVehicle npcobj = gobj.GetComponent<ssNPCVehicle>();
                        npcobj.InitBeforeStart(Tile, Root ? true : false, pos, i - 2);

                        // Cars in this mode are given zero velocity after init.
                        npcobj.SetVelocity(Vector3.zero);
                    }
                }
            }

            ++m_DeathModeNpcArrayRowCount;
            // Wraps the cursor so the grid repeats. Example: a 20-entry array has 4 rows, so row 4
            // becomes row 0.
            if (m_DeathModeNpcArrayRowCount >= ssPlayerProfile.Instance.m_DeathModeArray.Count / 5)
            {
                m_DeathModeNpcArrayRowCount = 0;
            }

            GenCount++;
        }
    }

    /// <summary>
    /// Works out how many cars one tile should hold, spaces them TileLength / count apart with
    /// random jitter, and steps along the tile assigning lanes from the NPC strategy. At most one
    /// car per call is the pending opponent player car. A failed load or clone ends the tile early.
    /// </summary>
    void GenerateEverageNpc(GameObject Tile, GameObject Root, float npcSpawnHeight, float timeSinceLastNPCGenerate)
    {
        
        ssTrackTilePool tpool = Tile.GetComponent<ssTrackTilePool>();

		bool bThemeTrackMode = ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode;		

		// Theme track tiles that forbid random NPCs get none.
		if (bThemeTrackMode && tpool && !ssThemeTrackManager.CanGenRandomNpc(tpool.eThemeTrackType))
		{
			ssLogger.Log("Cant Generate NPC In Sea.");
			return;
		}


        float Tilez = Tile.transform.localPosition.z;
        Vector3 pos = ssUtil.ZeroVect;

        int maxNPCCount = 0;
        int DisRandomRange = 0;
        // Levels beyond the table reuse its last entry. Example: level 7 with a 5-entry table
        // reads index 4.
        maxNPCCount = vehiclesCfg.MaxNPCCountWithLevel[mLevel >= vehiclesCfg.MaxNPCCountWithLevel.Length ? vehiclesCfg.MaxNPCCountWithLevel.Length - 1 : mLevel];
        
        //主题赛道中
		if (bThemeTrackMode && ssTrackManager.Instance && ssTrackManager.Instance.ThemeTrackMaxNpcCount.Value > 0)
		{
			maxNPCCount = ssTrackManager.Instance.ThemeTrackMaxNpcCount.Value;
		}
		
		//摇滚赛道中
		if(ssPlayerVehicle.InRockFallMode)
		{
			maxNPCCount = (int)(maxNPCCount * ssRockFallMode.Instance.rockSetting.npcCoef);
		}
				
		//被巨型交通路障追赶时
		if(ssPickupItemManager.Instance.trafficBarrierBigCfg.pool.AllocatedCount > 0)
		{
			maxNPCCount = (int)(maxNPCCount * vehiclesCfg.BigBarrierGenerageCoef);
		}
        else if (ssBossManager.Instance.CurrentBoss != null)
        {
            IBossBehivour Boss = ssBossManager.Instance.CurrentBoss;
            if (Boss.ControlNPCVehicleCount())
            {
                maxNPCCount = (int)(maxNPCCount * Boss.GetVehicleCountCoef());
            }
            // Set whenever a boss exists, even if that boss does not change the count, so the next
            // start z is reset.
            mReduceVehicleCountByBoss = true;
        }

        // A count of 0 or less would divide by zero below. Clearing LiveNPCList makes the next
        // tile restart from its own z.
        if (maxNPCCount <= 0)
        {
            ssLogger.Log("Cant Generate NPC! MaxNPCCount = " + maxNPCCount);
            LiveNPCList.Clear();
            return;
        }
        DisRandomRange = vehiclesCfg.DistanceRandomRange(mLevel);

        int npcCount = maxNPCCount;
		
		float npclength = TileLength / npcCount;
			
        GameObject TmpRoot = Tile;
        if (totalBlockCount == 2 || LiveNPCList.Count == 0 || mReduceVehicleCountByBoss)
        {
            if (totalBlockCount == 2 || mReduceVehicleCountByBoss)
            {
                pos.z = Tilez - 100;
                mReduceVehicleCountByBoss = false;
            }
            else
            {
                pos.z = Tilez;

                if (tpool.bCorner)
                {
                    // On corners a start of -npclength makes the first step land near local z 0.
                    pos.z = -npclength;
                }
            }
            
        }
        else
        {
            SortNPC np = GetHead();
            pos.z = np.npc.Position.z;

            //american corner negative z corner is shit, fix z
            if (tpool.bCorner)
            {
                if (np.npc.DriftBehavor <= 1)
                {
                    pos.z = -npclength;
                }
                else
                {
                    pos.z -= Tilez;
                }
            }
        }

        TrackType CurType = tpool.type;
        if (tpool.bNearCorner)
        {
            CurType = TrackType.track_corner;
        }
        int RandChannelIndex = 0;
        // Each channel array holds 8 lanes. After every 8 cars a fresh array is fetched and the
        // offset grows by 8, so the index stays within 0 to 7. Example: car 10 reads channels[10 -
        // 8] = channels[2].
        int[] channels = vehiclesCfg.npcStrategy.GetChannels();
        int RandChannelMinusIndex = 0;
        for (; ; ++RandChannelIndex)
        {
            if (RandChannelIndex > 0 && RandChannelIndex % 8 == 0)
            {
                channels = vehiclesCfg.npcStrategy.GetChannels();
                RandChannelMinusIndex += 8;
            }
            pos.x = channels[RandChannelIndex - RandChannelMinusIndex] * 5;
            pos.y = npcSpawnHeight;

            // Uses integer Random.Range, whose upper bound is exclusive. Example: spacing 60 and
            // range 10 give steps of 50 to 69.
            pos.z += (npclength + UnityEngine.Random.Range(-DisRandomRange, DisRandomRange));
            // Positions still behind the tile start are skipped, but the lane index still
            // advances.
            if (pos.z < Tilez)
            {
                continue;
            }

            // Stops 290 past the tile's z, or at local z 290 on corner tiles.
            if (pos.z - Tilez >= 290f || (tpool.bCorner && pos.z >= 290f))
            {
                break;
            }

            TmpRoot = ssGameWorld.CreateCompass(GetInstanceID(), Root, Tile);

            GameObject tmpNpc = null;

			if (enableOpponentNPC && mNextOpponentInfo.id > 0)
            {
				GameObject npcpre = null;
                // Unknown car ids use the default prefab. Known ids build the path from the
                // vehicle's resource name under opponentVehiclePath.
                if (ssPlayerProfile.Instance.GetThing(mNextOpponentInfo.carID) == null)
                {
					npcpre = Resources.Load("PlayerNPC/Car_Default") as GameObject;
                }
                else
                {
                    SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(mNextOpponentInfo.carID);

                    string path = opponentVehiclePath + StringUtility.UTF8BytesToString(ref vehicleParam.szResName);
                    npcpre = Resources.Load(path) as GameObject;
                }

                // If the prefab cannot be loaded, the opponent is dropped and the rest of this
                // tile stays empty.
                if (npcpre == null)
                {
                    if (TmpRoot != Tile)
                    {
                        GameObjectPool.Instance.Del(ref TmpRoot);
                    }

                    mNextOpponentInfo.id = 0;

                    return;
                }

                tmpNpc = ssGameWorld.Clone(npcpre, TmpRoot.transform);

                if (tmpNpc)
                {
                    ssNPCVehicle npcVecle = tmpNpc.GetComponent<ssNPCVehicle>();

                    npcVecle.BPlayerNPC = true;
                    npcVecle.SetNameLabel(mNextOpponentInfo.id, mNextOpponentInfo.name);
                    mOpponentPlayerNPCList.Add(npcVecle);
                }

                // Cleared whether or not the clone succeeded. A failed clone then ends the tile at
                // the check below.
                mNextOpponentInfo.id = 0;
            }
            else
            {
                ssObjectPool template = vehiclesCfg.GetNPCTemplatePool(mLevel, CurType);
                // Templates matching a forbidden vehicle leave tmpNpc null, which ends the tile's
                // spawning.
                if (template != null && !IsFriendRelayForbiddenVehicle(template))
                {
                    tmpNpc = ssGameWorld.Clone(template, TmpRoot.transform);
                }
            }

            if (!tmpNpc)
            {
                if (TmpRoot != Tile)
                {
                    GameObjectPool.Instance.Del(ref TmpRoot);
                }

                return;
            }

            
			tmpNpc.GetComponent<ssNPCVehicle>().InitBeforeStart(Tile, Root ? true : false, pos, channels[RandChannelIndex-RandChannelMinusIndex]);


        }
    
    }

    /// <summary>
    /// Restarts the MinAppearInternal wait that CanGenerateProvocativeVehicle checks against
    /// Time.time.
    /// </summary>
    public void SetLastProvocativeVehicleDissapearTime(float fCurTime)
    {
        vehiclesCfg.provocativeVehicle.lastDissapearTime = fCurTime;
    }

    /// <summary>
    /// Places the provocative car 30 units behind the player in the player's lane, never on a
    /// corner tile. Its forward speed is 1.4 times the player's GetNo2MaxSpeed. The lane index
    /// truncates x / 5, so x = -10 gives -2.
    /// </summary>
    void PlaceProvocativeVehicle()
    {
        if (ssBossManager.Instance.CurrentBoss != null || !vehiclesCfg.CanGenerateProvocativeVehicle(totalBlockCount) || ssPlayerVehicle.InAwardLevelStatus)
            return;

        var player = ssPlayerVehicle.Instance;

        Vector3 pos = player.transform.localPosition;

        GameObject tile = ssTrackManager.Instance.GetTileByZ(pos.z);
        if (tile && !tile.GetComponent<ssTrackTilePool>().bCorner)
        {
            GameObject pv = ssGameWorld.Clone(vehiclesCfg.provocativeVehicle.pool, tile.transform);

            pos.z -= 30;
            int channelIndex = (int)(pos.x / 5);
            ProvocativeVehicle cp = pv.GetComponent<ProvocativeVehicle>();
            cp.InitBeforeStart(tile, false, pos, channelIndex);

            cp.Velocity.z = player.GetNo2MaxSpeed() * 1.4f;
        }
    }

    public void SetPlayerOpponentInfo(MenuGameRecord.OpponentInfo info)
    {
        mNextOpponentInfo = info;
    }

    public void RemoveOpponentPlayerNPC(ssNPCVehicle npc)
    {
        mOpponentPlayerNPCList.Remove(npc);
    }

    public void DestroyAttachedPlayerNPC(GameObject Tile)
    {
        int i = 0;
        // The index only advances when nothing is removed, so the element shifted into slot i is
        // checked next. Only cars whose direct parent is the tile are recycled.
        while (i < mOpponentPlayerNPCList.Count)
        {
            if (mOpponentPlayerNPCList[i] != null)
            {
                ssNPCVehicle npc = mOpponentPlayerNPCList[i];
                Transform parent = npc.transform.parent;

                if (parent != null && parent.gameObject == Tile)
                {
                    mOpponentPlayerNPCList.RemoveAt(i);
                    npc.Recycle();
                }
                else
                {
                    ++i;
                }
            }
            else
            {
                ++i;
            }
        }
    }

    //生成在 drift 无法生成npc的时候进行补充
    public void AddMoreNPCInfrontOfPlayer(ref float lastNPCZ, float distance, bool ignoreBlockCount = false)
    {
        if (totalBlockCount < 6 && !ignoreBlockCount)
            return;

        var player = ssPlayerVehicle.Instance;
        if (player.DriftStatus)
        {
            lastNPCZ += distance;
            return;
        }

		Transform tf = player.transform;
		Vector3 pos = tf.localPosition;

        pos.y = ssTrackManager.Instance.NPCSpawnHeight;
        pos.z = lastNPCZ + distance;
        int ch = ssTrackManager.GetRandChannel();
        pos.x = ch * 5;
        lastNPCZ = pos.z;
        GameObject tile = ssTrackManager.Instance.GetTileByZ(pos.z);

        if (tile)
        {
            ssTrackTilePool tilepool = tile.GetComponent<ssTrackTilePool>();
            if (tilepool.bCorner)
            {
                return;
            }

			bool bThemeTrackMode = ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode;		

			if (bThemeTrackMode && !ssThemeTrackManager.CanGenRandomNpc(tilepool.eThemeTrackType))
			{
				return;
			}

            ssObjectPool template = vehiclesCfg.GetNPCTemplatePool(mLevel, tilepool.type);

            if (template != null)
            {
                GameObject obj = ssGameWorld.Clone(template, tile.transform);

                if (obj)
                {
                    obj.GetComponent<ssNPCVehicle>().InitBeforeStart(tile, false, pos, ch);
                }
            }
        }
    }

    //判断车辆是否是屏蔽车辆
    bool IsFriendRelayForbiddenVehicle(ssObjectPool _vehiclePool)
    {
        if (ssGameWorld.Instance.m_GameTimeLineState == ssGameWorld.GameTimelineState.FRIEND_RELAY 
            || ssGameWorld.Instance.m_GameTimeLineState == ssGameWorld.GameTimelineState.GHOST_RIDER)
        {
            if (_vehiclePool != null && friendRelayForbiddenVehicle != null)
            {
                for (int i = 0; i < friendRelayForbiddenVehicle.Length; ++i)
                {
                    GameObject obj = friendRelayForbiddenVehicle[i];
                    if (obj != null && _vehiclePool.gameObject.name.Contains(obj.name))
                    {
                        return true;
                    }

                }
            }
        }

        return false;
    }

	//支持主题赛道生成NPC
	public void GenerateThemeTrackNpc(ssObjectPool _pool, Vector3 _pos , GameObject _tile, Transform _parent, byte[] _config, InGameBrush _brush)
	{
		if (_pool)
		{
			ssNPCVehicle npc = _pool.AllocEx<ssNPCVehicle>(_pos, _pool.transform.localRotation, _pool.transform.localScale, _parent);
			if (npc)
			{
				npc.InitBeforeStart(_tile, true, _pos, ssTrackManager.GetTrackIndex(_pos.x));
				npc.InitByConfig(_config, _brush.defaultConfig);
			}
		}
	}

    /// <summary>
    /// Builds an opponent player car for CarID. Ids missing from the profile use the default
    /// prefab, and missing vehicle parameters fall back to a fixed car id and log an error. The car
    /// is parented to Tile and initialised with the vehicle and death-mode parameters. Returns null
    /// for CarID 0 or when loading or cloning fails.
    /// </summary>
    public ssNPCVehicle _GenerateNpc(GameObject Tile, GameObject Root, uint CarID, uint unUID, string strName)
    {
        GameObject TmpRoot = null;

        TmpRoot = Tile;
        if (CarID > 0)
        {
            GameObject tmpNpc = null;
            if (ssPlayerProfile.Instance.GetThing(CarID) == null)
            {
                tmpNpc = Resources.Load("PlayerNPC/Car_Default") as GameObject;
            }
            else
            {
                SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(CarID);

                if (vehicleParam == null || vehicleParam.szResName == null)
                {
                    vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(10040);
                    ssLogger.LogErrorFinalDistribution("CarID:" + CarID + "       vehicleParam == null || vehicleParam.szResName == null");
                }
                string path = opponentVehiclePath + StringUtility.UTF8BytesToString(ref vehicleParam.szResName);
                tmpNpc = Resources.Load(path) as GameObject;
            }

            if (tmpNpc == null)
            {
                if (TmpRoot != Tile)
                {
                    GameObjectPool.Instance.Del(ref TmpRoot);
                }

                return null;
            }
            tmpNpc = ssGameWorld.Clone(tmpNpc, TmpRoot.transform);
            if (tmpNpc)
            {
                ssNPCVehicle npcVecle = tmpNpc.GetComponent<ssNPCVehicle>();
                npcVecle.BPlayerNPC = true;
                npcVecle.UID = unUID;
                npcVecle.VehicleName = strName;

                ssPlayerProfile playerInfo = ssPlayerProfile.Instance;                
                
                npcVecle.Init(playerInfo.GetVehicleParam(CarID), playerInfo.GetVehicleDeathModeParam(CarID));

                return npcVecle;
            }
            else
            {
                if (TmpRoot != Tile)
                {
                    GameObjectPool.Instance.Del(ref TmpRoot);
                }

                return null;
            }

            
        }
        else return null;
    }

    /// <summary>
    /// The car is parented to the tile under the player and then moved to the world position pos.
    /// </summary>
    public ssNPCVehicle SimpiledGenerateNpc(Vector3 pos, uint CarID, uint unUID, string strName)
    {
        GameObject tile = ssTrackManager.Instance.GetTileByZ(ssPlayerVehicle.Instance.Position.z);
        GameObject cornerRoot = ssTrackManager.Instance.CornerRoot;

        ssNPCVehicle npc = _GenerateNpc(tile, cornerRoot, CarID, unUID, strName);
        if (npc)
        {
            npc.transform.position = pos;
        }

        return npc;
    }

    /// <summary>
    /// A vehicle pool entry with a per-level weight table. GetProbality returns this entry's weight
    /// for a level, caches the matching table row between calls and returns 0 once caps are
    /// reached.
    /// </summary>
    [System.Serializable]
    public class StrictProbalityPrefabCfg : MultiPrefabsCfg
    {
        public bool canRider;
		public LevelProbality[] Probality;
		
		protected int minAppearLevel = 999999;
		protected int maxAppearLevel = 0;
		protected int lastIndex = 0;
		protected int lastLevel = -1;

		protected int curLevelTotalProbality = 0;
		protected int curLevelMaxNPCCount = 0;
		protected bool bReachLast = false;
		
		/// <summary>
		/// Total cars currently allocated from all of this entry's pools.
		/// </summary>
		protected int Count
		{
			get
			{
				int count = 0;
				if (pools != null)
				{
					foreach (var _p in pools)
					{
						if (_p != null)
						{
							count += _p.AllocatedCount;
						}
					}
					return count;
				}

				return 0;
			}
		}

        /// <summary>
        /// Each read counts as a birth toward maxNum, so the getter should only be read when a car
        /// is really spawned.
        /// </summary>
        public ssObjectPool pool
        {
            get
            {
                if (pools != null)
                {
                    curBornNum += 1;
                    return pools[UnityEngine.Random.Range(0, pools.Length)];
                }
                return null;
            }
        }

        /// <summary>
        /// Values of 0 or less disable the birth cap. Example: maxNum 3 with LevelUpCount 2 after
        /// one LevelUp allows 5 births.
        /// </summary>
        public int maxNum = -1;
        public int LevelUpCount = 2;

        private IntCrypto _additionNum = new IntCrypto(0);
        private IntCrypto _curBornNum = new IntCrypto(0);
        
        private const int MaxRiderCarCount = 5;

        public void LevelUp()              
        {
            if (maxNum > 0)
            {
                AdditionNum += LevelUpCount;
            }

        }

        private int AdditionNum
        {
            get { return _additionNum.Value; }
            set
            {
                _additionNum.Value = value;
            }
        }

        private int curBornNum
        {
            get { return _curBornNum.Value; }
            set
            {
                _curBornNum.Value = value;
            }
        }

        /// <summary>
        /// With a single table row, maxAppearLevel is -1. Otherwise it is the last row's Level.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (Probality != null)
			{
				int length = Probality.Length;
				
				minAppearLevel = Probality[0].Level;
				
				if (length == 1)
				{
					maxAppearLevel = -1;
				}
				else
				{
					maxAppearLevel = Probality[length - 1].Level;
				}
			}
		}
		
        public int GetProbality(int CurLevel, TrackType type , bool bBoost)
		{
            // Returns 0 when there is no table, when a rider entry is requested during boost or
            // with 5 rider cars already out, or when births have reached maxNum + AdditionNum.
            if ((Probality == null) || (canRider && (ssNPCVehicleManager.CurRiderCarCount >= MaxRiderCarCount || (canRider && bBoost)) || (maxNum > 0 && curBornNum >= (maxNum + AdditionNum))))
            {                
                return 0;
            }

            // A capped single-row entry also returns 0 once its first pool has no objects left.
            if (maxNum > 0 && Probality.Length == 1 && pools[0].GetCurrentObjectCountInPool() <= 0)
            {
                return 0;
            }

			// For the cached level, or once the last row is reached, the cached weight is scaled
			// by the pool's track coefficient while fewer than the row's MaxCount cars are alive.
			// At the cap, boost requests still get 10.
			if (CurLevel == lastLevel || bReachLast)
			{
                if (canRider)
                {
                    if (ssPlayerVehicle.Instance.PossessData.bPossessNPC || bBoost)
                    {
                        return 0;
                    }
                }

				if (Count < curLevelMaxNPCCount)
				{                    
                    return (int)(curLevelTotalProbality * (pools[0] as ssNPCVehiclePool).GetTrackProbalityCoef(type));
				}
                else
                {
                    if (bBoost)
                    {
                        return 10;
                    }
                }

				return 0;			
			}

            // Boost requests on a new level return 10 without refreshing the cache.
            if (bBoost)
            {
                return 10;
            }

			curLevelTotalProbality = 0;					
			// Below minAppearLevel the weight stays 0.
			if(CurLevel>=minAppearLevel)
			{
				int length = Probality.Length;
				
				if (length == 1)
				{
					curLevelMaxNPCCount = Probality[0].MaxCount;
					curLevelTotalProbality = Probality[0].Probality;
					bReachLast = true;
				}
				else
				{
					// Scans from the cached row for the row whose Level is at most CurLevel and
					// whose next row is higher or is -1. Example: levels 0, 5, 10 with CurLevel 7
					// select row 1. Reaching the last row sets bReachLast, after which later
					// levels reuse that row without scanning.
					for (int i = lastIndex; i < length; ++i)
					{
						if (i < length - 1)
						{
							if (Probality[i].Level <= CurLevel)
                            {
								if (Probality[i + 1].Level > CurLevel || Probality[i + 1].Level == -1)
                                {
									curLevelMaxNPCCount = Probality[i].MaxCount;
									curLevelTotalProbality = Probality[i].Probality;
									lastIndex = i;
									break;
								}
							}
						}
						else
						{
							// When the last row's Level is -1, the row before it is used.
							if (maxAppearLevel == -1)
							{
								curLevelMaxNPCCount = Probality[i - 1].MaxCount;
								curLevelTotalProbality = Probality[i - 1].Probality;
							}
							else
							{
								curLevelMaxNPCCount = Probality[i].MaxCount;
								curLevelTotalProbality = Probality[i].Probality;
							}
							
							bReachLast = true;
							lastIndex = i;
							break;
						}
					}
				}				
			}
			
			// Recorded even when no row matched, so the next call for this level uses the cached
			// path.
			lastLevel = CurLevel;
			
			if (Count < curLevelMaxNPCCount)
			{
				return curLevelTotalProbality;
			}
			
			return 0;
		}
		
		
        
    }

	//允许生成的npc，车道的各种组合
	[System.Serializable]
    public class Form
    {
        /// <summary>
        /// One lane pattern reused for repeatTimes calls, or filled with random lanes on every call
        /// when useRandom is set.
        /// </summary>
        public bool useRandom = false;

        int curRepeatTimes = 0;
        public int repeatTimes = 1;

        void Reset()
        {
            curRepeatTimes = 0;
        }
        public int[] form;

        /// <summary>
        /// Hands back the form's own array, so a random form overwrites the array a caller received
        /// earlier. Returns true and resets the counter after repeatTimes calls. Example: with
        /// repeatTimes 2, the first call returns false and the second returns true. A repeatTimes
        /// of 0 never finishes.
        /// </summary>
        public bool GetChannel(ref int[] channels)
        {
            bool needReset = true;

            if (useRandom)
            {
                if (form == null || form.Length == 0)
                {
                    form = new int[8];
                }

                for (int i = 0, length = form.Length; i < length; ++i)
                {
                    form[i] = ssTrackManager.GetRandChannel();
                }

                channels = form;
            }

            channels = form;

            curRepeatTimes += 1;

            if (repeatTimes == 0 || curRepeatTimes < repeatTimes)
            {
                needReset = false;
            }

            if (needReset)
            {
                Reset();
            }

            return needReset;
        }
    }

    //生成npc策略 包含NPC生成位置的选择(预设的npc生成策略)
    [System.Serializable]
    public class NPCFormStrategy
    {
        public bool enableStrategy = false;

        public Form[] forms;

        int curSelectedForm = 0;

        int[] randomform;

        /// <summary>
        /// When the strategy is disabled, this refills one reused 8-lane array with random lanes.
        /// Otherwise it cycles through forms, moving on when the current form reports it has
        /// finished.
        /// </summary>
        public int[] GetChannels()
        {
            int[] channel = null;
            
			if (!enableStrategy)
            {
                if (randomform == null)
                {
                    randomform = new int[8];
                }

                for (int i = 0; i < 8; ++i)
                {
                    randomform[i] = ssTrackManager.GetRandChannel();
                }

                channel = randomform;

                return channel;
            }
            
            if (curSelectedForm >= forms.Length)
            {
                curSelectedForm = 0;
            }

            if (forms[curSelectedForm].GetChannel(ref channel))
            {
                curSelectedForm++;
            }

            return channel;
        }
    }

    //诱导车辆
    [System.Serializable]
    public class ProvocativeVehicleCfg : PrefabCfg
    {
        [System.NonSerialized]
        [HideInInspector]
        public float lastDissapearTime; //多久以前这辆车在扰乱你的生活？

        /// <summary>
        /// Seconds that must pass after the last disappearance before another provocative car may
        /// appear.
        /// </summary>
        public float MinAppearInternal = 20.0f;
        /// <summary>
        /// The provocative car cannot appear before this many tiles have been initialised.
        /// </summary>
        public int firstAppearTileIndex = 10;
        /// <summary>
        /// Percent chance per eligible check.
        /// </summary>
        public int Probality = 80;

        public override void Init()
        {
            base.Init();
        }
    }

    [System.Serializable]
    public class VehiclesCfg
    {
        /// <summary>
        /// NPC caps. maxNearBoostNPCCount applies for 2 seconds after the last boost request, and
        /// the other two apply at other times.
        /// </summary>
        private const int maxNpcCount = 20;
        private const int StationModeNPCCount = 13;       //地铁模式下npc数量

        private const int maxNearBoostNPCCount = 45;

		public NPCFormStrategy npcStrategy;

        public StrictProbalityPrefabCfg[] vehicleSetting;

        public PrefabCfg SupplementNPCVehicle;
        public PrefabCfg ArmoredCar;
		public int ArmoredCarProbality = 0;

        public ProvocativeVehicleCfg provocativeVehicle;

        public int[] MaxNPCCountWithLevel;
        public int[] DistanceRandomRanges;

        // 程序用：总概率
        [HideInInspector]
        public int TotalNPCProbalities = 0;
        public float BigBarrierGenerageCoef;

        /// <summary>
        /// Checks run in order: theme mode, wait time and tile index, rock-fall mode, drift, an
        /// existing provocative car, the random roll, and then the NO2 oil skill buffer. Example:
        /// Probality 80 passes when the roll is 0 to 79.
        /// </summary>
        public bool CanGenerateProvocativeVehicle(int tileIndex)
        {
            if (ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode)
            {
                return false;
            }

            if (Time.time - provocativeVehicle.lastDissapearTime < provocativeVehicle.MinAppearInternal || provocativeVehicle.firstAppearTileIndex > tileIndex || ssPlayerVehicle.InRockFallMode)
                return false;

            var player = ssPlayerVehicle.Instance;
            if (player.DriftStatus)
            {
                return false;
            }

            // already existed
            if (provocativeVehicle.pool != null && provocativeVehicle.pool.AllocatedCount >= 1)
            {
                return false;
            }

            int value = UnityEngine.Random.Range(0, 100);
            if (value >= provocativeVehicle.Probality)
            {
                return false;
            }

            //受到 NO2 驾驶技巧的影响
            if (ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerNpc2OilSkill))
			{
                return false;				
			}			
            return true;
        }

        /// <summary>
        /// Levels beyond the table reuse its last entry.
        /// </summary>
        public int DistanceRandomRange(int CurLevel)
        {
            int length = DistanceRandomRanges.Length;

            if (CurLevel >= length)
            {
                return DistanceRandomRanges[length - 1];
            }

            return (DistanceRandomRanges[CurLevel]);
        }

        public void Init()
        {
            foreach (var item in vehicleSetting)
            {
                item.Init();
            }

            SupplementNPCVehicle.Init();
            ArmoredCar.Init();
            
            provocativeVehicle.Init();
        }

        /// <summary>
        /// Raises the birth cap of each capped entry. Called from the Level setter whenever the
        /// level changes.
        /// </summary>
        public void LevelUp()
        {
            foreach(var item in vehicleSetting)
            {
                item.LevelUp();
            }
        }

        public void Clear()
        {
            foreach (var item in vehicleSetting)
            {
                item.Clear();
            }

            SupplementNPCVehicle.Clear();
            ArmoredCar.Clear();            
        }
		
		/// <summary>
		/// Must be recomputed on every pick, because each entry's weight depends on its live count
		/// and birth count.
		/// </summary>
		void CaculateTotalProbalities(int curLevel, TrackType type, bool bBoost)
		{
			//此处的概率必须是动态的否则会出现某等级下的npc生成比例是错的
			TotalNPCProbalities = 0;
			foreach(var v in vehicleSetting)
			{
				TotalNPCProbalities += v.GetProbality(curLevel, type,bBoost);
			}
		}

        /// <summary>
        /// Returns a pool to clone from, or null when the NPC cap is exceeded. Boost requests skip
        /// the cap and stamp lastBoostTime. The weighted pick subtracts weights from a roll in [0,
        /// total). Example: weights 30, 0 and 20 with roll 35 leave 5 after the first entry and -15
        /// after the third, so the third entry is chosen.
        /// </summary>
        public ssObjectPool GetNPCTemplatePool(int curLevel, TrackType type, bool bBoost = false, bool bNeedArmorCar = false)
        {

			//boost npc
			if (!bBoost)
			{

				bool bBoostedRecently = Time.time - lastBoostTime <= 2;

                if (bBoostedRecently)
                {
                    if (ssNPCVehicleManager.totalNPCCount > maxNearBoostNPCCount)
                    {
                       
                        return null;
                    }
                }
                else
                {
                    if (ssGameWorld.Instance.IsInStationMode)        //地铁模式下
                    {
                        if (ssNPCVehicleManager.totalNPCCount > StationModeNPCCount)     //npc生成的上限限制为 StationModeNPCCount
                        {
                            return null;
                        }
                    }
                    else
                    {
                        if (ssNPCVehicleManager.totalNPCCount > maxNpcCount)
                        {
                            return null;
                        }
                    }
                }
			}

			if (bBoost)
			{
				lastBoostTime = Time.time;
			}

            // Random values 51 to 99 choose the armored car, which is 49 in 100 rolls.
            if (bNeedArmorCar && UnityEngine.Random.Range(0, 100) > 50)
            {
                return ArmoredCar.pool;
            }

			//Forming Logic
			CaculateTotalProbalities(curLevel, type,bBoost);

            // With a total of 0, Random.Range returns 0, and that falls through to the supplement
            // pool.
            int RandomProbality = UnityEngine.Random.Range(0, TotalNPCProbalities);

			if (RandomProbality == 0)
			{
                return SupplementNPCVehicle.pool;
			}

			int count = vehicleSetting.Length;
			for(int i=0;i<count;++i)
			{
				// Weights are requested a second time here, so the cached per-level state inside
				// each entry is updated again during the pick.
				int itemPro = vehicleSetting[i].GetProbality(curLevel,type,bBoost);
				
				if (itemPro == 0)
				{
					continue;
				}

				RandomProbality = RandomProbality - itemPro;
				
				if (RandomProbality <= 0)
				{
                    var temp = vehicleSetting[i].pool;

                    // If the chosen pool has no free objects, the supplement pool is used instead.
                    if (temp.GetCurrentObjectCountInPool() > 0)
                    {
                        return temp;
                    }
                    else
                    {
                        return SupplementNPCVehicle.pool;
                    }                    
				}
			}

            return SupplementNPCVehicle.pool;
        }

        /// <summary>
        /// Time of the last boost request. Non-boost requests within 2 seconds of it use the
        /// near-boost cap.
        /// </summary>
        float lastBoostTime = 0.0f;
    }

	[System.Serializable]
	public class BoostCfg
	{
        public int MaxBoostDistance = 165;                  //触发boost1s时，cps/ttv与前车的距离
		/// <summary>
		/// Only this field among the boost settings is not read by the manager itself.
		/// </summary>
		public int MaxCameraADistance = 160;
        public int BoostDisanceRandomRange = 10;            //boost1s时，npc间的随机距离
		public int BoostStartRange = 140;					//boost1s 从当前节点的前多少米开始生成
	}
}
