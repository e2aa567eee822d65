using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Protocol;

/// <summary>
/// Static client cache of the relay team: the mode config from the server, which car sits in
/// which slot (keys 1..MAX_SLOT_NUM, 0 = empty), the leader car, the team skills met by the current
/// lineup and each car's combat value.
/// </summary>
public class ssVehicleRelayData
{
    public const uint MAX_SLOT_NUM = 4;

    public static uint m_dwVersion = 0;
    public static RelayModeCfg m_RelayModeCfg = new STRelayModeCfg();
    public static bool m_bConfigReady = false;

    /// <summary>Slot key (1..MAX_SLOT_NUM) to car ID; 0 means the slot is empty.</summary>
    public static Dictionary<uint, uint> m_carSlotStateList = new Dictionary<uint, uint>();
    public static List<uint> m_selectedSkillList = new List<uint>();
    public static uint m_LeaderCar = 0;
    public static uint m_SlotIDSelected = 1;
    /// <summary>Car ID (refit-mapped) to combat value.</summary>
    public static Dictionary<uint, uint> m_carCombatInfoList = new Dictionary<uint, uint>();

    public static bool m_IsTeamFinished = false;
    public static bool m_NeedShowGuide = false;

    static string SlotPrefsKey { get { return "RelayCarSlots" + ssPlayerInfo.ID; } }
    static string LeaderPrefsKey { get { return "RelayLeaderCar" + ssPlayerInfo.ID; } }

    static uint SlotCount
    {
        get
        {
            uint max = m_RelayModeCfg != null ? (uint)m_RelayModeCfg.stRelayBaseCondCfg.bCarMaxNum : MAX_SLOT_NUM;
            return Math.Min(max, MAX_SLOT_NUM);
        }
    }

    public static void UpdateRelayModeCfg(CSResGetRelayModeCfgPara para)
    {
        if (para == null)
        {
            ssLogger.LogErrorFinalDistribution("CSResGetRelayModeCfgPara is null");
            return;
        }
        if (para.bNeedUpdate == 1 && para.stRelayModeCfg != null)
        {
            m_RelayModeCfg = para.stRelayModeCfg;
        }
        m_dwVersion = para.dwCurVersion;
        m_bConfigReady = m_RelayModeCfg != null;
    }

    public static void SetCarCombat(uint carID, uint combat)
    {
        m_carCombatInfoList[carID] = combat;
    }

    public static uint GetCarCombat(uint carID)
    {
        uint combat;
        return m_carCombatInfoList.TryGetValue(carID, out combat) ? combat : 0;
    }

    /// <summary>
    /// Asks the server for every car's combat value again (gem changes alter it); the answer
    /// replaces the cached values.
    /// </summary>
    public static void ReqGetVehicleCombatInfo()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETVEHICLECOMBATINFO);
        Network.Instance.SendCSMsg(ref msg, ResGetVehicleCombatInfo);
    }

    static void ResGetVehicleCombatInfo(CSMsgResult result, CSMsg msg)
    {
        if (result != 0)
        {
            Network.Instance.DefaultErrorHandler(false);
            return;
        }
        CSResGetVehicleCombatInfo res = msg.stMsgPara.stCSResGetVehicleCombatInfo;
        if (!ssUtil.IsSuccessfulResponse(res.stResultInfo))
        {
            return;
        }
        m_carCombatInfoList.Clear();
        for (int i = 0; i < res.wVehicleCombatNum; ++i)
        {
            VehicleCombatInfo info = res.astVehicleCombatInfo[i];
            SetCarCombat(ssVehicleInfo.MappingID(info.dwVehicleID, info.bRate), info.dwCombatValue);
        }
    }

    public static bool IsAssistCar(uint carID)
    {
        if (m_RelayModeCfg == null || carID == 0)
        {
            return false;
        }
        for (int i = 0; i < m_RelayModeCfg.bAssistVehicleNum; ++i)
        {
            if (m_RelayModeCfg.AssistVehicleIDArray[i] == carID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A time-limited car that still has validity left; such cars cannot join the team.
    /// </summary>
    public static bool IsPeriodCar(uint carID)
    {
        ssVehicleInfo info;
        if (!ssVehicleData.m_VehicleList.TryGetValue(carID, out info) || info == null)
        {
            return false;
        }
        return info.m_ItemType == ItemDBType.ITEM_TYPE_TIMELIMIT_VEHICLE && info.m_ValidTime > 0;
    }

    static bool CanStayInTeam(uint carID)
    {
        if (carID == 0)
        {
            return false;
        }
        if (IsAssistCar(carID))
        {
            return true;
        }
        return ssVehicleData.m_VehicleList.ContainsKey(carID) && !IsPeriodCar(carID);
    }

    static uint GetSlotCar(uint slot)
    {
        uint carID;
        return m_carSlotStateList.TryGetValue(slot, out carID) ? carID : 0;
    }

    /// <summary>
    /// Makes sure every slot key exists, reloads the saved lineup when nothing is in memory and
    /// empties slots whose car the player no longer has.
    /// </summary>
    public static void UpdateCarSlotStateList()
    {
        bool empty = true;
        foreach (uint id in m_carSlotStateList.Values)
        {
            if (id != 0)
            {
                empty = false;
                break;
            }
        }
        if (empty)
        {
            LoadSlotState();
        }
        for (uint slot = 1; slot <= MAX_SLOT_NUM; ++slot)
        {
            uint carID = GetSlotCar(slot);
            m_carSlotStateList[slot] = (slot <= SlotCount && CanStayInTeam(carID)) ? carID : 0;
        }
        if (m_LeaderCar == 0)
        {
            m_LeaderCar = (uint)PlayerPrefs.GetInt(LeaderPrefsKey, 0);
        }
        if (!IsCarInSlot(m_LeaderCar))
        {
            m_LeaderCar = GetDefaultLeaderCar();
        }
        if (m_SlotIDSelected < 1 || m_SlotIDSelected > MAX_SLOT_NUM)
        {
            m_SlotIDSelected = 1;
        }
    }

    static void LoadSlotState()
    {
        string saved = PlayerPrefs.GetString(SlotPrefsKey, string.Empty);
        string[] ids = saved.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        for (uint slot = 1; slot <= MAX_SLOT_NUM; ++slot)
        {
            uint carID = 0;
            if (slot <= ids.Length)
            {
                uint.TryParse(ids[slot - 1], out carID);
            }
            m_carSlotStateList[slot] = carID;
        }
    }

    public static void SaveSlotState()
    {
        StringBuilder sb = new StringBuilder();
        for (uint slot = 1; slot <= MAX_SLOT_NUM; ++slot)
        {
            if (slot > 1)
            {
                sb.Append(',');
            }
            sb.Append(GetSlotCar(slot));
        }
        PlayerPrefs.SetString(SlotPrefsKey, sb.ToString());
        SaveLeaderCar();
    }

    public static void SaveLeaderCar()
    {
        PlayerPrefs.SetInt(LeaderPrefsKey, (int)m_LeaderCar);
        PlayerPrefs.Save();
    }

    public static void SetLeaderCar(uint slotID)
    {
        uint carID = GetSlotCar(slotID);
        if (carID != 0)
        {
            m_LeaderCar = carID;
        }
    }

    public static bool IsLeaderCar(uint carID)
    {
        return carID != 0 && carID == m_LeaderCar;
    }

    /// <summary>
    /// The slotted car with the highest combat value (the first slot wins a tie); 0 when no car is
    /// slotted.
    /// </summary>
    public static uint GetDefaultLeaderCar()
    {
        uint leader = 0;
        uint best = 0;
        for (uint slot = 1; slot <= SlotCount; ++slot)
        {
            uint carID = GetSlotCar(slot);
            if (carID == 0)
            {
                continue;
            }
            uint combat = GetCarCombat(carID);
            if (leader == 0 || combat > best)
            {
                leader = carID;
                best = combat;
            }
        }
        return leader;
    }

    public static bool IsCarInSlot(uint carID)
    {
        return GetCarLocation(carID) != 0;
    }

    /// <summary>Slot key holding the car, or 0 when it is in no slot.</summary>
    public static uint GetCarLocation(uint carID)
    {
        if (carID == 0)
        {
            return 0;
        }
        for (uint slot = 1; slot <= SlotCount; ++slot)
        {
            if (GetSlotCar(slot) == carID)
            {
                return slot;
            }
        }
        return 0;
    }

    /// <summary>True when the car sits in the slot currently selected on the relay screen.</summary>
    public static bool IsCarSlotSelected(uint carID)
    {
        return carID != 0 && GetSlotCar(m_SlotIDSelected) == carID;
    }

    /// <summary>
    /// Puts the car into the selected slot. A car already in another slot swaps places with the
    /// car of the selected slot.
    /// </summary>
    public static void SwitchCarSlotState(uint carID)
    {
        if (carID == 0 || m_SlotIDSelected < 1 || m_SlotIDSelected > SlotCount)
        {
            return;
        }
        uint from = GetCarLocation(carID);
        uint previous = GetSlotCar(m_SlotIDSelected);
        if (from != 0)
        {
            m_carSlotStateList[from] = previous;
        }
        else if (IsLeaderCar(previous))
        {
            m_LeaderCar = 0;
        }
        m_carSlotStateList[m_SlotIDSelected] = carID;
    }

    /// <summary>Puts the car into the first empty slot; false when it is already in or all are full.</summary>
    public static bool AddCarSlotStateAuto(uint carID)
    {
        if (carID == 0 || IsCarInSlot(carID))
        {
            return false;
        }
        for (uint slot = 1; slot <= SlotCount; ++slot)
        {
            if (GetSlotCar(slot) == 0)
            {
                m_carSlotStateList[slot] = carID;
                return true;
            }
        }
        return false;
    }

    public static void DeleteCarSlotState(uint carID)
    {
        uint slot = GetCarLocation(carID);
        if (slot == 0)
        {
            return;
        }
        m_carSlotStateList[slot] = 0;
        if (IsLeaderCar(carID))
        {
            m_LeaderCar = 0;
        }
    }

    public static uint GetVehicleSelectedNum()
    {
        uint selectedCount = 0;
        for (uint slot = 1; slot <= SlotCount; ++slot)
        {
            if (GetSlotCar(slot) != 0)
            {
                ++selectedCount;
            }
        }
        return selectedCount;
    }

    /// <summary>Appends the slotted car IDs in slot order.</summary>
    public static void GetCarIDSelected(ref List<uint> cars)
    {
        for (uint slot = 1; slot <= SlotCount; ++slot)
        {
            uint carID = GetSlotCar(slot);
            if (carID != 0)
            {
                cars.Add(carID);
            }
        }
    }

    /// <summary>Counts the slotted cars by rank and returns their total.</summary>
    public static uint GetVehicleSelected(ref uint numS, ref uint numA, ref uint numB, ref uint numC)
    {
        numS = numA = numB = numC = 0;
        uint selectedCount = 0;
        for (uint slot = 1; slot <= SlotCount; ++slot)
        {
            uint carID = GetSlotCar(slot);
            if (carID == 0)
            {
                continue;
            }
            ++selectedCount;
            byte rate = 0;
            if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(carID))
            {
                rate = (byte)ssPlayerProfile.Instance.m_VehicleData[carID].chRate;
            }
            switch ((USER_RATE)rate)
            {
                case USER_RATE.RATE_S: ++numS; break;
                case USER_RATE.RATE_A: ++numA; break;
                case USER_RATE.RATE_B: ++numB; break;
                default: ++numC; break;
            }
        }
        return selectedCount;
    }

    /// <summary>True when the car is in the last filled slot of the team.</summary>
    public static bool IsSpecialCarAtLast(uint carID)
    {
        uint last = 0;
        for (uint slot = 1; slot <= SlotCount; ++slot)
        {
            if (GetSlotCar(slot) != 0)
            {
                last = slot;
            }
        }
        return last != 0 && GetSlotCar(last) == carID;
    }
}
