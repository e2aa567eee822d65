/*
 * Places pooled fly-mode pickups and lays out coin rows ahead of the player during a flight. Init
 * resolves the runtime pools from the templates, and the spawning code needs them.
 * PutFlyBufferItem drops five clones onto a tile when the gas-station index reaches the next
 * queued value. EnableGenerateCoin sets a start row and a row budget, then each Update creates the
 * rows the player has come within range of, reading nine-character rows from the profile's coin
 * data. DisableGenerateCoin sends the flight's time, mileage, gold and score gain to
 * GameDataStaticMgr.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class FlyItemConfig : MonoBehaviour 
{
	public GameObject template;
	[NonSerialized]
	[HideInInspector]
	public ssObjectPool pool;
    public Vector3 m_PlayerColliderSize = new Vector3(7.0f, 3.5f, 1.5f * 2.0f);
    public float m_PlayerFlyHeight = 5.5f;         
    [HideInInspector]
    public ssObjectPool m_GoldenCoinPool;
    [HideInInspector]
    public ssObjectPool m_RubyCoinPool;

    public float m_CoinSpacing = 5.0f;

    /// <summary>
    /// Rows are created this many units ahead of the player's z, and the same distance is taken off
    /// the flight length when the row budget is set.
    /// </summary>
    public int m_CreateDistanceByPlayer = 150;

    /// <summary>
    /// Consumed from the front: each entry spawns one set of items, once gasStageIndex reaches it.
    /// </summary>
    public List<int> m_AppearGasStationIndex = new List<int>();

    /// <summary>
    /// Global row index where the current flight's coins begin, so row k sits at world z (start +
    /// k) * m_CoinSpacing.
    /// </summary>
    private int m_StartCoinRowNum = 0;

    /// <summary>
    /// Row budget for the current flight, set in EnableGenerateCoin and checked after each row.
    /// </summary>
    private IntCrypto rowNum = new IntCrypto(0);

    /// <summary>
    /// Current row in the flat coin string, which holds nine characters per row.
    /// </summary>
    private int m_FlyCoinDataRowNum = 0;

    private float CooledTime = 0;

    public GameObject m_GoldenCoinTemplate;
    public GameObject m_RubyTemplate;
    public GameObject m_WindTemplate;

    private const int m_TileLength = 300;	

    public void Init()
    {
        // All three pools are assigned only when both template and m_RubyTemplate are set;
        // otherwise they keep their previous values.
        if (template != null && m_RubyTemplate != null)
        {
            pool = template.GetComponent<ssObjectPool>().RuntimePool;
            m_GoldenCoinPool = m_GoldenCoinTemplate.GetComponent<ssObjectPool>().RuntimePool;
            m_RubyCoinPool = m_RubyTemplate.GetComponent<ssObjectPool>().RuntimePool;
        }
    }

    /// <summary>
    /// Releases only the buffer-item pool; the coin pools stay assigned.
    /// </summary>
    public void Clear()
    {
        pool = null;
    }

    public void PutFlyBufferItem(GameObject Tile, int gasStageIndex)
    {
        // The game is in adventure when the world exists and its timeline is neither friend relay
        // nor ghost rider.
        bool IsInAdventure = ssGameWorld.Instance && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.FRIEND_RELAY 
            && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.GHOST_RIDER;

        if (!IsInAdventure || m_AppearGasStationIndex.Count == 0)
        {
            return;
        }

        // The queue head is not reached yet, so it stays for a later tile.
        if (gasStageIndex < m_AppearGasStationIndex[0])
        {
            return;
        }
        m_AppearGasStationIndex.RemoveAt(0);

        const float tilelength = m_TileLength;
        // The z offset falls between 200 and 220 on the 300-unit tile.
        float zlength = UnityEngine.Random.Range(tilelength * 2 / 3, tilelength * 2 / 3 + 20);
        // Five clones in a row at x = -10, -5, 0, 5 and 10.
        for (int i = -2; i <= 2; ++i)
        {
            GameObject tmp = ssGameWorld.Clone(pool, Tile.transform);
            if (tmp)
            {
                tmp.transform.localPosition = new Vector3(i * 5.0f, 0.5f, zlength);
                CooledTime = Time.time;
            }
        }
    }

    private bool bGenerateCoin = false;
    private float m_EffectDuration;
    private int rowCount = 0;

    public void Update()
    {
        if (bGenerateCoin)
        {
            // Distance flown this flight, accumulated from forward velocity each frame for the
            // report in DisableGenerateCoin.
            MileageThisTime += Time.deltaTime * ssPlayerVehicle.Instance.Velocity.z;
            float worldZPos = m_CreateDistanceByPlayer + ssPlayerVehicle.Instance.Position.z;
            if (worldZPos > ((float)(m_StartCoinRowNum + rowCount) * m_CoinSpacing))
            {
                // Example: spacing 5, start row 100, rowCount 3, worldZPos 532 gives
                // lastCoinRowIndex 106 and 3 rows to create, at z 515, 520 and 525.
                int lastCoinRowIndex = (int)(worldZPos / m_CoinSpacing);
                int tobeCreatedNum = lastCoinRowIndex - rowCount - m_StartCoinRowNum;
                for (int num = 0; num < tobeCreatedNum; num++)
                {
                    Vector3 pos = ssUtil.ZeroVect;

                    // The track is looked up at the spawn distance, not at each row's z. If no
                    // track is found, no row is made and rowCount stays the same, so the next
                    // frame tries again.
                    ssTrackManager.TrackInfo trackInfo = ssTrackManager.Instance.GetTrackInfoByZ(worldZPos);
                    if (trackInfo != null)
                    {
                        Transform trackform = trackInfo.pool.gameObject.transform;
                        // Converts the world row z into a position local to the track's pool
                        // object.
                        pos.z = (m_StartCoinRowNum + rowCount) * m_CoinSpacing - trackform.localPosition.z;
                        pos.y = m_PlayerFlyHeight - 0.5f;
                        // Nine lanes at x from -10 to 10 in steps of 2.5; '1' places gold, '2' a
                        // ruby, and any other character leaves the lane empty.
                        for (int i = 0, realIdx = 0; i < 9; ++i)
                        {
                            pos.x = (i - 4) * 2.5f;
                            char coinChar = ssPlayerProfile.Instance.m_FlyModeCoinData[m_FlyCoinDataRowNum * 9 + i];
                            GameObject newCoin = null;
                            if (coinChar == '1')
                            {
                                newCoin = ssGameWorld.Clone(m_GoldenCoinPool, trackform);
                                newCoin.GetComponent<ssGoldCoin>().DelayPlayAnim(0.2f);
                                newCoin.transform.localPosition = pos;
                            }
                            else if (coinChar == '2')
                            {
                                newCoin = ssGameWorld.Clone(m_RubyCoinPool, trackform);
                                newCoin.GetComponent<Ruby>().DelayPlayAnim(0.2f);
                                newCoin.transform.localPosition = pos;
                            }
                            ++realIdx;
                        }
                        ++m_FlyCoinDataRowNum;
                        // Wraps back to the first data row after the last one.
                        if (m_FlyCoinDataRowNum >= ssPlayerProfile.Instance.m_FlyModeCoinData.Count / 9)
                        {
                            m_FlyCoinDataRowNum = 0;
                        }
                        ++rowCount;
                        // Once the budget is used up, generation stops and the break drops any
                        // rows still due this frame.
                        if (rowCount >= rowNum.Value)
                        {
                            bGenerateCoin = false;
                            break;
                        }
                    }
                }
            }
        }

    }


    #region ForFillAntiAddonData

    /// <summary>
    /// Starts very high so that the first reported flight sets the minimum.
    /// </summary>
    private float FlyModeMinMileage = 1000.0f * 10000;
    private float FlyModeMaxTimeOnce = 0.0f;
    private float FlyModeMaxMileage = 0.0f;

    /// <summary>
    /// Set only for flights that count toward the fly statistics; DisableGenerateCoin reports only
    /// while it is true.
    /// </summary>
    private BoolCrypto enableFillAntiAddonData = new BoolCrypto(false); 
    #endregion

    public void EnableGenerateCoin(float bufferlife, float flySpeed)
    {
        bGenerateCoin = true;
        // Coin laying is capped at six seconds of buff life.
        if (bufferlife > 6.0f)
        {
            bufferlife = 6.0f;
        }
        m_EffectDuration = bufferlife;

        float worldZPos = m_CreateDistanceByPlayer + ssPlayerVehicle.Instance.Position.z;
        m_StartCoinRowNum = (int)(worldZPos / m_CoinSpacing);
        // Starts at a random multiple of ten rows. Example: 250 data rows gives Range(0, 25) * 10,
        // so 0 to 240.
        m_FlyCoinDataRowNum = UnityEngine.Random.Range(0, ssPlayerProfile.Instance.m_FlyModeCoinData.Count / 9 / 10) * 10;
        // Example: life 6 and speed 100 gives (600 - 150) / 5 - 10 = 80 rows. A short flight can
        // make this zero or negative, and then one row is created before generation stops.
        rowNum.Value = (int)((bufferlife * flySpeed - m_CreateDistanceByPlayer) / m_CoinSpacing) - 10;
        rowCount = 0;
        enableFillAntiAddonData.Value = false;
        // A flight entered while haste-flying is not counted and not reported.
        if (ssRacer.Instance == null || !ssRacer.Instance.IsInHasteFly)
        {
            GameDataStaticMgr.IncFlyModeCount();
            GameDataStaticMgr.m_FlyModePickGoldOnce = 0;
            enableFillAntiAddonData.Value = true;
        }
        // Baseline values for the score gain, duration and mileage reported at the end.
        EnterScore = GameDataStaticMgr.Score;
        FirstEnterTime = Time.time;
        MileageThisTime = 0;
    }

    /// <summary>
    /// Only reports statistics; bGenerateCoin is not cleared here, so rows keep coming until the
    /// budget runs out.
    /// </summary>
    public void DisableGenerateCoin()
    {
        if (enableFillAntiAddonData.Value)
        {
            float timeThisTime = Time.time - FirstEnterTime;
            if (timeThisTime > FlyModeMaxTimeOnce)
            {
                FlyModeMaxTimeOnce = timeThisTime;
            }
            if (MileageThisTime > FlyModeMaxMileage)
            {
                FlyModeMaxMileage = MileageThisTime;
            }
            if (MileageThisTime < FlyModeMinMileage)
            {
                FlyModeMinMileage = MileageThisTime;
            }
            GameDataStaticMgr.SetFlyInformation(timeThisTime, MileageThisTime, FlyModeMaxTimeOnce, FlyModeMaxMileage,
                FlyModeMinMileage, GameDataStaticMgr.m_FlyModePickGoldOnce, (int)(GameDataStaticMgr.Score - EnterScore));
        }
        // Cleared so that a second call does not report the same flight twice.
        enableFillAntiAddonData.Value = false;
    }

    #region Property

    private float MileageThisTime = 0; //飞行模式里程
    private float FirstEnterTime = 0.0f; //初次进入飞行模式的时间
    private long EnterScore = 0; //进入飞行模式时的分数

    #endregion
}
