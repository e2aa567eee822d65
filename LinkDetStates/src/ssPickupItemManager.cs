using System;
using UnityEngine;

/// <summary>
/// The items of the normal race track: their prefabs (initialised when the race starts), the gas
/// stations that cut the track into stages, and the fly item settings. Gas station i stands after
/// the number of track blocks the race's special config gives for it (gasStationBlockCount when
/// the config has no entry).
/// </summary>
public class ssPickupItemManager : MonoBehaviour
{
    [Serializable]
    public class GasStationCfg : PrefabCfg
    {
        /// <summary>Index of the stage the next gas station closes.</summary>
        [NonSerialized]
        public int mGasStageIndex;
    }

    private static ssPickupItemManager instance;

    public static ssPickupItemManager Instance
    {
        get { return instance; }
    }

    public PrefabCfg[] itemCfgs;
    public PrefabCfg trafficBarrierBigCfg = new PrefabCfg();
    public GasStationCfg gasStationCfg = new GasStationCfg();
    public FlyItemConfig FlyItemCfg;

    /// <summary>Track blocks between two gas stations.</summary>
    public int gasStationBlockCount = 10;

    private IntCrypto level = new IntCrypto(0);
    private Protocol.SpecialGameCfg specialGameCfg;

    /// <summary>Difficulty level of the race (raised by the score manager).</summary>
    public int Level
    {
        get { return level.Value; }
        set { level.Value = value; }
    }

    private void Awake()
    {
        instance = this;
        if (itemCfgs != null)
        {
            for (int i = 0; i < itemCfgs.Length; i++)
            {
                if (itemCfgs[i] != null)
                {
                    itemCfgs[i].Init();
                }
            }
        }
        trafficBarrierBigCfg.Init();
        gasStationCfg.Init();
    }

    private void Start()
    {
        // A copy of the race's special config, so what goes back to the server is what the race
        // started with.
        ssPlayerInfo info = ssPlayerInfo.Instance;
        if (info != null && info.StartGameDataParam != null && info.StartGameDataParam.bHasSpecialGameInfo == 1)
        {
            Protocol.SpecialGameCfg src = info.StartGameDataParam.stSpecialGameInfo;
            specialGameCfg = new Protocol.SpecialGameCfg();
            specialGameCfg.dwScoreExtraNum = src.dwScoreExtraNum;
            specialGameCfg.ScoreExtraRatio = (uint[])src.ScoreExtraRatio.Clone();
            specialGameCfg.bCheckPointTileNum = src.bCheckPointTileNum;
            specialGameCfg.dwGasUpLimit = src.dwGasUpLimit;
            specialGameCfg.szCheckPointTile = (byte[])src.szCheckPointTile.Clone();
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Writes the special config kept at the start back into cfg.
    /// </summary>
    public void SaveSpecialGameCfg(ref Protocol.SpecialGameCfg cfg)
    {
        if (specialGameCfg == null || cfg == null)
        {
            return;
        }
        cfg.dwScoreExtraNum = specialGameCfg.dwScoreExtraNum;
        Array.Copy(specialGameCfg.ScoreExtraRatio, cfg.ScoreExtraRatio, Math.Min(specialGameCfg.ScoreExtraRatio.Length, cfg.ScoreExtraRatio.Length));
        cfg.bCheckPointTileNum = specialGameCfg.bCheckPointTileNum;
        cfg.dwGasUpLimit = specialGameCfg.dwGasUpLimit;
        Array.Copy(specialGameCfg.szCheckPointTile, cfg.szCheckPointTile, Math.Min(specialGameCfg.szCheckPointTile.Length, cfg.szCheckPointTile.Length));
    }

    /// <summary>
    /// Track blocks before gas station 'index' (0-based) after the previous one.
    /// </summary>
    private int BlocksOfStage(int index)
    {
        if (specialGameCfg != null && index < specialGameCfg.bCheckPointTileNum && index < specialGameCfg.szCheckPointTile.Length)
        {
            return specialGameCfg.szCheckPointTile[index];
        }
        return gasStationBlockCount;
    }

    /// <summary>
    /// Distance from the start to gas station 'stationIndex' (1 is the first station).
    /// </summary>
    public float GetStationDistance(int stationIndex)
    {
        float tileSize = ssTrackManager.Instance != null ? ssTrackManager.Instance.TileSize : 300f;
        int blocks = 0;
        for (int i = 0; i < stationIndex; i++)
        {
            blocks += BlocksOfStage(i);
        }
        return blocks * tileSize;
    }

    /// <summary>
    /// Takes every item back from the road (the items the current phase does not allow).
    /// </summary>
    public void RecycleForbiddenItems()
    {
        if (itemCfgs != null)
        {
            for (int i = 0; i < itemCfgs.Length; i++)
            {
                if (itemCfgs[i] != null)
                {
                    itemCfgs[i].Clear();
                }
            }
        }
        trafficBarrierBigCfg.Clear();
    }
}
