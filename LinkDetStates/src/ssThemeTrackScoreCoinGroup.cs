/*
 * Spawns and owns the coins of one pickup group. Init finds child ssThemeTrackCoinConfig markers
 * and clones a blue coin for each small marker or a red coin for each big one at the marker's
 * local position. It registers each coin with a back reference to the group, hides the marker and
 * reports one more spawned group. PoolReset empties the list, zeroes the count and recycles child
 * pooled objects for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 描述Box里拾取道具的描述类
/// </summary>
public class ssThemeTrackScoreCoinGroup : dfPickupItem
{
    public PrefabCfg BlueCoin;
    public PrefabCfg RedCoin;
    public int TotalCoinNum;  //一共包含多少个coin.
    [HideInInspector]
    public List<ssThemeTrackCoin> listChildScoreCoin = new List<ssThemeTrackCoin>();

    public void AddThemeTrackCoin(ssThemeTrackCoin stCoin)
    {
        // TotalCoinNum matches the number of registered coins only when it starts from 0, as
        // PoolReset leaves it.
        TotalCoinNum++;
        listChildScoreCoin.Add(stCoin);
    }

    public override void PoolReset()
    {
        base.PoolReset();

        listChildScoreCoin.Clear();
        TotalCoinNum = 0;
        
        ssObjectPool[] objectPools = transform.GetComponentsInChildren<ssObjectPool>();
        foreach (ssObjectPool objectPool in objectPools)
        {
            objectPool.Recycle();
        }
    }
    
    protected override void Awake()
    {
        // The coin prefab configs are set up before base.Awake runs and are cleared again in
        // OnDestroy.
        BlueCoin.Init();
        RedCoin.Init();
        base.Awake();
    }

    void OnDestroy()
    {
        BlueCoin.Clear();
        RedCoin.Clear();
    }

    public override void Init()
    {
        base.Init();

        ssThemeTrackCoinConfig[] configs = transform.GetComponentsInChildren<ssThemeTrackCoinConfig>();
        foreach (ssThemeTrackCoinConfig coinConfig in configs)
        {
            switch (coinConfig.CoinType)
            {
                case ThemeTrackCoinType.Small:
                    GenerateItem(BlueCoin.pool, coinConfig.transform.localPosition, coinConfig.CoinType);
                    break;
                case ThemeTrackCoinType.Big:
                    GenerateItem(RedCoin.pool, coinConfig.transform.localPosition, coinConfig.CoinType);
                    break;
                default:
                    break;
            }
            coinConfig.gameObject.SetActiveRecursively(false);
        }

        //只增加金币组的生成数
        if (ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
        {
            ssTrackManager.Instance.themeTrackManager.AddThemeTrackCoinGroupGenNum();
        }
    }

    /// <summary>
    /// Clones the pool as a child of this group at the given local position; returns null if
    /// cloning fails. A clone without ssThemeTrackCoin is kept but not registered.
    /// </summary>
    private GameObject GenerateItem(ssObjectPool pool, Vector3 Pos, ThemeTrackCoinType coinType)
    {
        GameObject goThemeTrackCoin = ssGameWorld.Clone(pool, transform);      
        if (!goThemeTrackCoin)
            return null;
        goThemeTrackCoin.transform.localPosition = Pos;
        ssThemeTrackCoin themeTrackCoin = goThemeTrackCoin.GetComponent<ssThemeTrackCoin>();
        if (themeTrackCoin)
        {
            AddThemeTrackCoin(themeTrackCoin);
            themeTrackCoin.ScoreCoinGroup = this;
        }
        return goThemeTrackCoin;
    }
}
