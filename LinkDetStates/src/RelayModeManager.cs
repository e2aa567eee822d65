using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

/// <summary>
/// In-race side of the relay mode: the team's cars run one after another, the next one taking
/// over with a full tank when the current one runs out of gas. Keeps per-car statistics (mileage,
/// score, end time, item effects) and the combo and crash totals sent with the end of the game.
/// </summary>
public static class RelayModeManager
{
    /// <summary>Seconds the car change counts as running (no game over, camera transition).</summary>
    const float ChangeCarDuration = 1.5f;

    static List<uint> m_RelayCarIDs = new List<uint>();
    static List<ssPlayerVehicle> m_RelayVehicles = new List<ssPlayerVehicle>();
    static int m_CurVehicleIndex = 0;
    static bool m_IsChangeCar = false;
    static int m_ConPerfectComboNum = 0;

    public static List<RelayModeVehicleStatInfo> VehicleDataInfoList = new List<RelayModeVehicleStatInfo>();

    public static IntCrypto TotalPerfectComboNum = new IntCrypto(0);
    public static IntCrypto TotalGreatComboNum = new IntCrypto(0);
    public static IntCrypto TotalGoodComboNum = new IntCrypto(0);
    /// <summary>Crashes that actually cost gas (the tank was not already empty).</summary>
    public static IntCrypto TotalEnoughGasCrashNum = new IntCrypto(0);
    public static IntCrypto TotalConsumeGasByCrash = new IntCrypto(0);
    public static IntCrypto MaxConPerfectComboNum = new IntCrypto(0);

    /// <summary>Index of the car driving now; 0 is the car the race started with.</summary>
    public static int CurVehicleIndex
    {
        get { return m_CurVehicleIndex; }
    }

    public static uint TotalRelayCarNum
    {
        get { return (uint)m_RelayCarIDs.Count; }
    }

    /// <summary>True while one car hands over to the next.</summary>
    public static bool IsChangeCar
    {
        get { return m_IsChangeCar; }
    }

    public static uint GetRelayCarIDByIndex(int index)
    {
        return (index >= 0 && index < m_RelayCarIDs.Count) ? m_RelayCarIDs[index] : 0;
    }

    /// <summary>Called when the start-game reply arrives: takes the team in slot order and clears the statistics.</summary>
    public static void Initialize()
    {
        ClearStartGameData();
        m_ConPerfectComboNum = 0;
        VehicleDataInfoList.Clear();
        TotalPerfectComboNum.Value = 0;
        TotalGreatComboNum.Value = 0;
        TotalGoodComboNum.Value = 0;
        TotalEnoughGasCrashNum.Value = 0;
        TotalConsumeGasByCrash.Value = 0;
        MaxConPerfectComboNum.Value = 0;
        if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_RELAY)
        {
            ssVehicleRelayData.GetCarIDSelected(ref m_RelayCarIDs);
        }
    }

    /// <summary>
    /// Forgets the team and the relay cars of the race; the statistics stay, they go out with the
    /// end of the game.
    /// </summary>
    public static void ClearStartGameData()
    {
        m_RelayCarIDs.Clear();
        for (int i = 0; i < m_RelayVehicles.Count; ++i)
        {
            if (m_RelayVehicles[i] != null && (ssGameWorld.Instance == null || m_RelayVehicles[i] != ssGameWorld.Instance.PlayerVehicle))
            {
                Object.Destroy(m_RelayVehicles[i].gameObject);
            }
        }
        m_RelayVehicles.Clear();
        m_CurVehicleIndex = 0;
        m_IsChangeCar = false;
    }

    /// <summary>
    /// Game world warm-up: builds the relay cars after the first one (kept hidden until their turn)
    /// and opens the statistics of the first car.
    /// </summary>
    public static void OnSsGameWorldAwark()
    {
        if (ssGameWorld.Instance == null)
        {
            return;
        }
        m_RelayVehicles.Clear();
        m_RelayVehicles.Add(ssGameWorld.Instance.PlayerVehicle);
        for (int i = 1; i < m_RelayCarIDs.Count; ++i)
        {
            ssPlayerVehicle vehicle = null;
            GameObject prefab = ssPlayerProfile.Instance.GetVehiclePrefab(m_RelayCarIDs[i], true);
            if (prefab != null)
            {
                GameObject obj = ssGameWorld.Instance.Duplicate(prefab);
                if (obj != null)
                {
                    vehicle = obj.GetComponent<ssPlayerVehicle>();
                    obj.SetActiveRecursively(false);
                }
            }
            m_RelayVehicles.Add(vehicle);
        }
        m_CurVehicleIndex = 0;
        if (m_RelayCarIDs.Count > 0)
        {
            OpenVehicleStat(m_RelayCarIDs[0]);
        }
    }

    static void OpenVehicleStat(uint carID)
    {
        RelayModeVehicleStatInfo stat = new RelayModeVehicleStatInfo();
        stat.dwVehicleID = ssVehicleData.m_VehicleList.ContainsKey(carID) ? ssVehicleData.m_VehicleList[carID].NativeID : carID;
        VehicleDataInfoList.Add(stat);
    }

    static RelayModeVehicleStatInfo CurrentStat
    {
        get { return VehicleDataInfoList.Count > 0 ? VehicleDataInfoList[VehicleDataInfoList.Count - 1] : null; }
    }

    /// <summary>Closes the running car's statistics with the race totals reached so far.</summary>
    static void CloseVehicleStat()
    {
        RelayModeVehicleStatInfo stat = CurrentStat;
        if (stat == null)
        {
            return;
        }
        stat.dwEndTime = GameDataStaticMgr.TotalGameTime;
        stat.dwScore = (uint)Mathf.Max(0, (float)GameDataStaticMgr.Score);
        stat.bEndCheckpoint = (byte)GameDataStaticMgr.PassedCheckPointNum;
        if (ssGameWorld.Instance != null && ssGameWorld.Instance.PlayerVehicle != null)
        {
            stat.dwMileage = (uint)ssGameWorld.Instance.PlayerVehicle.GetRunMileage();
        }
    }

    /// <summary>
    /// Called when the running car is out of gas: the next car of the team takes over with a full
    /// tank. False when this is not a relay race or the last car is running.
    /// </summary>
    public static bool OnChangeRelayCar()
    {
        if (ssGameWorld.Instance == null || !ssGameWorld.Instance.IsInRelayMode || m_IsChangeCar)
        {
            return false;
        }
        int next = m_CurVehicleIndex + 1;
        if (next >= m_RelayVehicles.Count || m_RelayVehicles[next] == null)
        {
            return false;
        }

        CloseVehicleStat();
        ssPlayerVehicle newVehicle = m_RelayVehicles[next];
        newVehicle.gameObject.SetActiveRecursively(true);

        m_IsChangeCar = true;
        m_CurVehicleIndex = next;
        ssGameWorld.Instance.SetPlayerVehicle(newVehicle, 1f, true, false);
        newVehicle.AddGas(1.0f, true);
        OpenVehicleStat(m_RelayCarIDs[next]);

        ShowRelayCarMenuAnim();
        ssGame.Instance.StartCoroutine(EndChangeCar());
        return true;
    }

    static IEnumerator EndChangeCar()
    {
        yield return new WaitForSeconds(ChangeCarDuration);
        m_IsChangeCar = false;
    }

    /// <summary>Marks the running car on the in-game relay bar (slots are 1-based).</summary>
    public static void ShowRelayCarMenuAnim()
    {
        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.ShowRunningCar((uint)(m_CurVehicleIndex + 1));
        }
    }

    public static void OnGameFinish()
    {
        CloseVehicleStat();
        m_IsChangeCar = false;
    }

    public static void RecordCollisionLoseGasEvent(float loseOil, bool hasLoseOil)
    {
        if (!hasLoseOil)
        {
            return;
        }
        TotalEnoughGasCrashNum.Value += 1;
        TotalConsumeGasByCrash.Value += Mathf.RoundToInt(loseOil);
    }

    /// <summary>Counts combo levels and the longest run of consecutive perfect combos.</summary>
    public static void CheckChaMaxPerfectCount(int combo, ChaLevelType level)
    {
        switch (level)
        {
            case ChaLevelType.Perfect:
                TotalPerfectComboNum.Value += 1;
                ++m_ConPerfectComboNum;
                if (m_ConPerfectComboNum > MaxConPerfectComboNum.Value)
                {
                    MaxConPerfectComboNum.Value = m_ConPerfectComboNum;
                }
                return;
            case ChaLevelType.Great:
                TotalGreatComboNum.Value += 1;
                break;
            case ChaLevelType.Good:
                TotalGoodComboNum.Value += 1;
                break;
        }
        m_ConPerfectComboNum = 0;
    }

    /// <summary>
    /// Adds one trigger of an item effect to the running car's statistics: time in seconds, the
    /// value it gave and a second value kept as its own maximum and minimum.
    /// </summary>
    public static void RecordVehicleItemEffectInfo(ENMRMITEMEFFECTINFO itemType, float time, long value, long value2)
    {
        RelayModeVehicleStatInfo stat = CurrentStat;
        if (stat == null)
        {
            return;
        }
        ItemEffectInfo info = null;
        for (int i = 0; i < stat.bRMItemEffectInfoNum; ++i)
        {
            if (stat.astRMItemEffectInfo[i].dwItemID == (uint)itemType)
            {
                info = stat.astRMItemEffectInfo[i];
                break;
            }
        }
        if (info == null)
        {
            if (stat.bRMItemEffectInfoNum >= stat.astRMItemEffectInfo.Length)
            {
                return;
            }
            info = stat.astRMItemEffectInfo[stat.bRMItemEffectInfoNum];
            info.dwItemID = (uint)itemType;
            info.wTriggerCount = 0;
            info.dwAccStatValue = 0;
            info.dwTotalTime = 0;
            info.dwMaxTime = 0;
            info.dwMaxStatValueOneTime = 0;
            info.dwMaxStatValueOneTime2 = 0;
            info.dwMinStatValueOneTime2 = 0;
            stat.bRMItemEffectInfoNum++;
        }
        uint ms = (uint)Mathf.Max(0f, time * 1000f);
        uint v = (uint)System.Math.Max(0L, value);
        uint v2 = (uint)System.Math.Max(0L, value2);
        bool first = info.wTriggerCount == 0;
        info.wTriggerCount++;
        info.dwTotalTime += ms;
        info.dwMaxTime = System.Math.Max(info.dwMaxTime, ms);
        info.dwAccStatValue += v;
        info.dwMaxStatValueOneTime = System.Math.Max(info.dwMaxStatValueOneTime, v);
        info.dwMaxStatValueOneTime2 = System.Math.Max(info.dwMaxStatValueOneTime2, v2);
        info.dwMinStatValueOneTime2 = first ? v2 : System.Math.Min(info.dwMinStatValueOneTime2, v2);
    }
}
