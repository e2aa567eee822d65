using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the race track: tiles of TileSize along +z of the compass, ViewDistance ahead of the
/// player, taken back from the player's tail. The layout is TilesLayout, element after element
/// (each Length tiles of its tile pools), from LoopStartIndex again once all are laid; a theme
/// track takes its tiles from the theme track manager instead, and the award level from
/// AwardLevelTiles. After a corner tile the track goes on from the corner's exit (CornerRoot);
/// when the player has driven through the corner the game world moves the compass there and
/// OnUpdateCompass puts the tiles into the new frame. Each new tile is handed to the NPC, boss and
/// rock fall managers. Lanes are 5 units apart, from -TrackWidth to TrackWidth.
/// </summary>
public class ssTrackManager : MonoBehaviour
{
    public const int TrackWidth = 2;
    public const float LaneWidth = 5f;

    /// <summary>One stretch of the layout.</summary>
    [Serializable]
    public class TrackElement
    {
        /// <summary>Tile pool templates; each tile of the stretch takes one at random.</summary>
        public ssTrackTilePool[] tilePools;
        /// <summary>Number of tiles.</summary>
        public int Length = 1;
        public ssBossManager.BossType generateBossType = ssBossManager.BossType.None;
        [NonSerialized]
        public bool hasGeneratedBoss;
        public bool bNeedRockFallMode;
        /// <summary>Set by the rock fall mode once the stretch has started it.</summary>
        [NonSerialized]
        public bool hasEnterRockFallMode;
        /// <summary>Jumping is not allowed on this stretch.</summary>
        public bool bNoJump;
    }

    /// <summary>A laid tile.</summary>
    public class TrackInfo
    {
        public ssTrackTilePool pool;
        public GameObject tile;
        public TrackElement element;
        /// <summary>Start of the tile along the compass z (valid while the tile is in the compass frame).</summary>
        public float startZ;
        public float length;
        /// <summary>Laid after a corner the player has not driven through yet.</summary>
        public bool afterCorner;

        public bool Contains(float z)
        {
            return !afterCorner && z >= startZ && z < startZ + length;
        }
    }

    /// <summary>A point of a corner: where an NPC can stand, facing along the corner.</summary>
    public struct Sample
    {
        public Vector3 Position;
        public Vector3 Euler;
        /// <summary>Distance along the corner from its entry.</summary>
        public float len;
    }

    /// <summary>Award level presentation: effects on entering and leaving, and the fly out.</summary>
    [Serializable]
    public class AwardLevelSetting
    {
        public GameObject enterEffect;
        public float enterTime = 2f;
        public Vector3 enteEffectPos;
        public GameObject leaveEffect;
        public float leaveTime = 4f;
        public Vector3 leaveEffectPos;
        /// <summary>Seconds of flight between the normal track and the award level, both ways.</summary>
        public float flyTime = 2f;
        [NonSerialized]
        public bool BInAwardLevelStatus;
    }

    /// <summary>The drift root objects the player takes through a corner.</summary>
    [Serializable]
    public class CornerSetting : PrefabCfg
    {
        public GameObject AllocCornerRoot()
        {
            if (pool == null)
            {
                Init();
            }
            return pool != null ? pool.Alloc() : null;
        }
    }

    private static ssTrackManager instance;

    public static ssTrackManager Instance
    {
        get { return instance; }
    }

    public TrackElement[] TilesLayout;
    public int LoopStartIndex = 0;
    public ssTrackTilePool[] AwardLevelTiles;
    public CornerSetting cornerSetting = new CornerSetting();
    public AwardLevelSetting awardLevelSetting = new AwardLevelSetting();

    public float TileSize = 300f;
    public float ViewDistance = 900f;
    public float BehindDistance = 300f;
    public float NPCSpawnHeight = 0.5f;

    public IntCrypto ThemeTrackMaxNpcCount = new IntCrypto(0);

    [NonSerialized]
    public ssThemeTrackManager themeTrackManager;

    [NonSerialized]
    public bool bStopGenerateNPC;

    private List<TrackInfo> tiles = new List<TrackInfo>();
    private int elementIndex;
    private int tileInElement;
    private int tileIndex;
    // Where the next tile goes: along +z of layoutFrame (the compass, or a corner's exit).
    private Transform layoutFrame;
    private float nextOffset;
    private bool afterCorner;
    private float lastNPCGenerateTime;
    private int skipReturnIndex = -1;
    private StationItemGenerateMgr stationItemGenMgr;
    private GameObject cornerRoot;
    private GameObject cornerTile;

    /// <summary>The corner ahead's drift roots, or null while no corner is ahead.</summary>
    public CornerSetting CornerConfig
    {
        get { return cornerTile != null ? cornerSetting : null; }
    }

    /// <summary>The exit of the last corner laid: where the track goes on.</summary>
    public GameObject CornerRoot
    {
        get { return cornerRoot; }
    }

    /// <summary>The corner tile ahead, or null.</summary>
    public GameObject CornerTileGo
    {
        get { return cornerTile; }
    }

    public static float GetTrackCenterX(int channel)
    {
        return channel * LaneWidth;
    }

    public static int GetTrackIndex(float x)
    {
        return Mathf.Clamp(Mathf.RoundToInt(x / LaneWidth), -TrackWidth, TrackWidth);
    }

    public static int GetRandChannel()
    {
        return UnityEngine.Random.Range(-TrackWidth, TrackWidth + 1);
    }

    /// <summary>
    /// count points at random along the corner from its tile's entry to cornerRoot (its exit),
    /// ordered from the entry; false without a corner.
    /// </summary>
    public static bool GetCornerSamplePointsRandom(GameObject cornerRoot, out Sample[] samples, int count)
    {
        samples = null;
        if (cornerRoot == null || count <= 0)
        {
            return false;
        }
        Transform exit = cornerRoot.transform;
        Transform entry = exit.parent != null ? exit.parent : exit;
        if (Instance != null && Instance.cornerTile != null)
        {
            entry = Instance.cornerTile.transform;
        }

        // The corner as a quadratic curve: entry and exit with their own forward directions meet
        // at the control point.
        Vector3 p0 = entry.position;
        Vector3 p2 = exit.position;
        Vector3 toExit = p2 - p0;
        Vector3 p1 = p0 + entry.forward * Mathf.Max(0f, Vector3.Dot(toExit, entry.forward));

        float[] ts = new float[count];
        for (int i = 0; i < count; i++)
        {
            ts[i] = UnityEngine.Random.Range(0f, 1f);
        }
        Array.Sort(ts);

        samples = new Sample[count];
        for (int i = 0; i < count; i++)
        {
            float t = ts[i];
            Vector3 pos = Bezier(p0, p1, p2, t);
            Vector3 tangent = 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
            Quaternion rot = tangent.sqrMagnitude > 0.0001f ? Quaternion.LookRotation(tangent) : exit.rotation;
            samples[i].Position = pos;
            samples[i].Euler = rot.eulerAngles;
            samples[i].len = CurveLength(p0, p1, p2, t);
        }
        return true;
    }

    private static Vector3 Bezier(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        float u = 1f - t;
        return u * u * p0 + 2f * u * t * p1 + t * t * p2;
    }

    private static float CurveLength(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        const int steps = 16;
        float len = 0f;
        Vector3 prev = p0;
        for (int i = 1; i <= steps; i++)
        {
            Vector3 p = Bezier(p0, p1, p2, t * i / steps);
            len += (p - prev).magnitude;
            prev = p;
        }
        return len;
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private Transform Compass
    {
        get { return ssGameWorld.Instance != null ? ssGameWorld.Instance.Compass : null; }
    }

    private float PlayerZ
    {
        get { return ssPlayerVehicle.Instance != null ? ssPlayerVehicle.Instance.Position.z : 0f; }
    }

    private void Update()
    {
        // The player car is put under the compass right after the compass is made, so without it
        // there is no compass to lay tiles on yet.
        if (ssPlayerVehicle.Instance == null)
        {
            return;
        }
        Transform compass = Compass;
        if (compass == null)
        {
            return;
        }
        if (layoutFrame == null)
        {
            layoutFrame = compass;
        }

        float playerZ = PlayerZ;
        // Tiles beyond a corner cannot be measured against the player until the compass has moved
        // to the corner, so at most a view distance of them is laid.
        int guard = 64;
        while (guard-- > 0 && (afterCorner ? nextOffset < ViewDistance : nextOffset < playerZ + ViewDistance))
        {
            if (!LayNextTile())
            {
                break;
            }
        }

        for (int i = tiles.Count - 1; i >= 0; i--)
        {
            TrackInfo info = tiles[i];
            if (info.tile == null)
            {
                tiles.RemoveAt(i);
            }
            else if (!info.afterCorner && info.startZ + info.length < playerZ - BehindDistance && info.tile != cornerTile)
            {
                RecycleTile(info);
                tiles.RemoveAt(i);
            }
        }

        if (stationItemGenMgr != null)
        {
            stationItemGenMgr.Update();
        }
    }

    private void RecycleTile(TrackInfo info)
    {
        if (info.tile == null)
        {
            return;
        }
        ssObjectPool pool = info.tile.GetComponent<ssObjectPool>();
        if (pool != null)
        {
            pool.Recycle(-1f, false);
        }
        else
        {
            Destroy(info.tile);
        }
    }

    /// <summary>The next element of the layout and the tile pool to use; null when there is none.</summary>
    private ssTrackTilePool NextLayoutPool(out TrackElement element)
    {
        element = null;
        if (TilesLayout == null || TilesLayout.Length == 0)
        {
            return null;
        }
        for (int tries = 0; tries <= TilesLayout.Length; tries++)
        {
            if (elementIndex >= TilesLayout.Length)
            {
                elementIndex = Mathf.Clamp(LoopStartIndex, 0, TilesLayout.Length - 1);
                tileInElement = 0;
            }
            TrackElement candidate = TilesLayout[elementIndex];
            if (candidate == null || tileInElement >= candidate.Length || candidate.tilePools == null || candidate.tilePools.Length == 0)
            {
                elementIndex++;
                tileInElement = 0;
                continue;
            }
            element = candidate;
            tileInElement++;
            return candidate.tilePools[UnityEngine.Random.Range(0, candidate.tilePools.Length)];
        }
        return null;
    }

    private bool LayNextTile()
    {
        Transform compass = Compass;
        Vector3 worldPos = layoutFrame.TransformPoint(new Vector3(0f, 0f, nextOffset));
        Quaternion worldRot = layoutFrame.rotation;

        GameObject tile = null;
        TrackElement element = null;
        if (awardLevelSetting.BInAwardLevelStatus && AwardLevelTiles != null && AwardLevelTiles.Length > 0)
        {
            ssTrackTilePool template = AwardLevelTiles[UnityEngine.Random.Range(0, AwardLevelTiles.Length)];
            tile = template != null ? ssGameWorld.Clone(template, compass) : null;
        }
        else if (themeTrackManager != null && ssGameWorld.Instance.IsInThemeTrackMode)
        {
            tile = themeTrackManager.GenerateThemeTrackElements(worldPos);
            if (tile != null)
            {
                tile.transform.parent = compass;
            }
        }
        else
        {
            ssTrackTilePool template = NextLayoutPool(out element);
            tile = template != null ? ssGameWorld.Clone(template, compass) : null;
        }
        if (tile == null)
        {
            return false;
        }

        tile.transform.position = worldPos;
        tile.transform.rotation = worldRot;

        ssTrackTilePool tilePool = tile.GetComponent<ssTrackTilePool>();
        TrackInfo info = new TrackInfo();
        info.pool = tilePool;
        info.tile = tile;
        info.element = element;
        info.startZ = nextOffset;
        info.length = TileSize;
        info.afterCorner = afterCorner;
        tiles.Add(info);
        if (tilePool != null)
        {
            tilePool.Index = tileIndex;
        }
        tileIndex++;
        nextOffset += TileSize;

        AwardLevelSettingCfg awardCfg = tile.GetComponentInChildren<AwardLevelSettingCfg>();
        if (awardCfg != null && awardCfg.stAwardLevelSetting != null)
        {
            bool inAward = awardLevelSetting.BInAwardLevelStatus;
            awardLevelSetting = awardCfg.stAwardLevelSetting;
            awardLevelSetting.BInAwardLevelStatus = inAward;
        }

        if (tilePool != null && tilePool.bCorner)
        {
            // The track goes on from the corner's exit.
            cornerTile = tile;
            Transform exit = tile.transform.Find("CornerRoot");
            cornerRoot = exit != null ? exit.gameObject : tile;
            layoutFrame = cornerRoot.transform;
            nextOffset = 0f;
            afterCorner = true;
        }

        PostInitTile(tile, element);
        return true;
    }

    private void PostInitTile(GameObject tile, TrackElement element)
    {
        float sinceLast = Time.time - lastNPCGenerateTime;
        if (ssNPCVehicleManager.Instance != null)
        {
            ssNPCVehicleManager.Instance.PostInitTile(tile, !bStopGenerateNPC, NPCSpawnHeight, sinceLast);
            if (!bStopGenerateNPC)
            {
                lastNPCGenerateTime = Time.time;
            }
        }
        if (element != null)
        {
            if (ssBossManager.Instance != null)
            {
                ssBossManager.Instance.PostInitTile(tile, element);
            }
            if (ssRockFallMode.Instance != null)
            {
                ssRockFallMode.Instance.PostInitTile(tile, element);
            }
        }
    }

    /// <summary>
    /// The compass has moved (to the corner just driven through, or to rebase the z range): the
    /// tiles go under the new compass and are measured in it; tiles left before a corner go back to
    /// their pools.
    /// </summary>
    public void OnUpdateCompass(bool bForCorner)
    {
        Transform compass = Compass;
        if (compass == null)
        {
            return;
        }
        for (int i = tiles.Count - 1; i >= 0; i--)
        {
            TrackInfo info = tiles[i];
            if (info.tile == null)
            {
                tiles.RemoveAt(i);
                continue;
            }
            if (bForCorner && afterCorner && !info.afterCorner)
            {
                RecycleTile(info);
                tiles.RemoveAt(i);
                continue;
            }
            info.tile.transform.parent = compass;
        }
        // Measured after re-parenting: the compass stands where the next tiles start counting from.
        for (int i = 0; i < tiles.Count; i++)
        {
            tiles[i].startZ = compass.InverseTransformPoint(tiles[i].tile.transform.position).z;
            tiles[i].afterCorner = false;
        }
        if (bForCorner)
        {
            cornerTile = null;
        }
        afterCorner = false;
        layoutFrame = compass;
        nextOffset = 0f;
        for (int i = 0; i < tiles.Count; i++)
        {
            nextOffset = Mathf.Max(nextOffset, tiles[i].startZ + tiles[i].length);
        }
    }

    public TrackInfo GetTrackInfoByZ(float z)
    {
        for (int i = 0; i < tiles.Count; i++)
        {
            if (tiles[i].tile != null && tiles[i].Contains(z))
            {
                return tiles[i];
            }
        }
        return null;
    }

    /// <summary>The tile under compass z, or null where no tile is laid (yet).</summary>
    public GameObject GetTileByZ(float z)
    {
        TrackInfo info = GetTrackInfoByZ(z);
        return info != null ? info.tile : null;
    }

    /// <summary>
    /// True where the track forbids jumping (a no-jump stretch): the caller then turns jumping off.
    /// </summary>
    public bool IsNoJumpZone(float z)
    {
        TrackInfo info = GetTrackInfoByZ(z);
        return info != null && info.element != null && info.element.bNoJump;
    }

    public void StopGenerateNPCByEvent()
    {
        bStopGenerateNPC = true;
    }

    public void ContinueGenerateNPCByEvent()
    {
        bStopGenerateNPC = false;
    }

    /// <summary>The theme track of this race: its config is loaded and its tiles used from now on.</summary>
    public void InitThemeTrackConfig()
    {
        if (themeTrackManager == null)
        {
            themeTrackManager = new ssThemeTrackManager();
        }
        themeTrackManager.InitThemeTrackConfig();
    }

    /// <summary>Items and cars of a station formation laid along the track as the player goes.</summary>
    public void InitStationItemGereateMgr(uint formationID)
    {
        stationItemGenMgr = new StationItemGenerateMgr();
        stationItemGenMgr.Initialize(formationID);
    }

    /// <summary>Skipping gas stations: the layout jumps to element trackIndex while the skip runs.</summary>
    public void StartSkipTrackIndex(int trackIndex)
    {
        if (TilesLayout == null || trackIndex < 0 || trackIndex >= TilesLayout.Length)
        {
            return;
        }
        skipReturnIndex = elementIndex;
        elementIndex = trackIndex;
        tileInElement = 0;
    }

    /// <summary>The skip is over: the layout goes on with the element after the skipped-to one.</summary>
    public void EndSkipTrackIndex()
    {
        if (skipReturnIndex < 0)
        {
            return;
        }
        skipReturnIndex = -1;
        elementIndex++;
        tileInElement = 0;
    }

    /// <summary>
    /// Starts the way into the award level: the award tiles are laid from now on, the player gets
    /// the enter effect, and after the fly time the award level begins.
    /// </summary>
    public void TryEnterAwardLevel()
    {
        if (awardLevelSetting.BInAwardLevelStatus || !AwardLevelMgr.bEnableAwardLevel
            || AwardLevelMgr.eCurState != AWARDLEVELSTATE.OutOfAwardLevel || ssPlayerVehicle.Instance == null)
        {
            return;
        }
        awardLevelSetting.BInAwardLevelStatus = true;
        AwardLevelMgr.EnterState(AWARDLEVELSTATE.PreEnterAwardLevel);
        ssPlayerVehicle.Instance.SetEnterAwardMask(
            awardLevelSetting.enterEffect, awardLevelSetting.enterTime, awardLevelSetting.enteEffectPos,
            awardLevelSetting.leaveEffect, awardLevelSetting.leaveTime, awardLevelSetting.leaveEffectPos);
        // The car flies up to the award level's height on the way in; LeaveAwardLevel lands it.
        ssPlayerVehicle.Instance.EnterAwardLevelFlyMode(AwardLevelMgr.AwardLevelFlySpeed.Value);
        CancelInvoke("RealEnterAwardLevel");
        Invoke("RealEnterAwardLevel", awardLevelSetting.flyTime);
    }

    private void RealEnterAwardLevel()
    {
        if (!awardLevelSetting.BInAwardLevelStatus || ssPlayerVehicle.Instance == null)
        {
            return;
        }
        // The award tiles laid after the flight start where the player lands.
        Vector3 pos = ssPlayerVehicle.Instance.Position;
        pos.x = 0f;
        pos.y = AwardLevelMgr.AwardLevelFlyHeight.Value;
        ssPlayerVehicle.Instance.EnterAwardLevel(pos);
        AwardLevelMgr.EnterAwardLevel();
    }

    /// <summary>The player has left the award level: normal tiles are laid again.</summary>
    public void RealLeaveAwardStatus()
    {
        awardLevelSetting.BInAwardLevelStatus = false;
        CancelInvoke("RealEnterAwardLevel");
    }
}
