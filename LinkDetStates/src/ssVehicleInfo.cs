using System;
using Protocol;

/// <summary>
/// One car the player owns, under its mapped id. A car refitted to a higher class (rate) is a
/// separate config row: its id is the native id times ten plus the rate; the native id's last
/// digit is the car's upgrade tier.
/// </summary>
public class ssVehicleInfo
{
    public const uint RateIDFactor = 10;
    const byte RateCount = 5;

    static readonly int EnhanceSlotCount = GetEnhanceSlotCount();

    public uint ID;
    public uint NativeID;
    /// <summary>
    /// Enhancement level of each part, by REFIT_TYPE.
    /// </summary>
    public IntCrypto[] EnhanceLvl;
    public uint dwPowerStartTime;
    public byte bPowerLvl;
    public byte bRefitLevel;
    public uint m_gemsNotchTurnOnFlag;
    /// <summary>
    /// Gems set in the four notches (crystal, agate, diamond, pearl).
    /// </summary>
    public ulong[] m_gemsInstanceIDs = new ulong[4];
    public ItemDBType m_ItemType;
    public uint m_ObtainTime;
    /// <summary>
    /// Validity of a time-limited car (seconds from m_ObtainTime).
    /// </summary>
    public int m_ValidTime;

    public ssVehicleInfo(uint id, uint nativeID)
    {
        ID = id;
        NativeID = nativeID;
        EnhanceLvl = new IntCrypto[EnhanceSlotCount];
        for (int i = 0; i < EnhanceLvl.Length; ++i)
        {
            EnhanceLvl[i] = new IntCrypto(0);
        }
    }

    static int GetEnhanceSlotCount()
    {
        int max = 2;
        foreach (int value in Enum.GetValues(typeof(REFIT_TYPE)))
        {
            max = Math.Max(max, value);
        }
        return max + 1;
    }

    /// <summary>
    /// Id of the native car at refit class rate (rate 0 is the native car itself).
    /// </summary>
    public static uint MappingID(uint nativeID, byte rate)
    {
        if (rate == 0 || rate >= RateCount)
        {
            return nativeID;
        }
        return nativeID * RateIDFactor + rate;
    }

    public static uint MappingID(VehicleIDInfo info)
    {
        return info != null ? MappingID(info.dwVehicleID, info.bRate) : 0;
    }

    /// <summary>
    /// The native car of a (possibly mapped) id.
    /// </summary>
    public static uint GetNativeID(uint id)
    {
        byte rate = (byte)(id % RateIDFactor);
        uint native = id / RateIDFactor;
        if (rate > 0 && rate < RateCount && ssPlayerProfile.Instance != null
            && ssPlayerProfile.Instance.m_VehicleData.ContainsKey(native))
        {
            return native;
        }
        return id;
    }

    /// <summary>
    /// Both ids are the same native car, whatever their refit class.
    /// </summary>
    public static bool IsTheSame(uint id1, uint id2)
    {
        return GetNativeID(id1) == GetNativeID(id2);
    }

    /// <summary>
    /// The car was upgraded at least one tier (its native id's last digit).
    /// </summary>
    public static bool IsUpgradeDone(uint id)
    {
        return GetNativeID(id) % RateIDFactor > 0;
    }

    /// <summary>
    /// Id of a car handed out as an item: the item id at the class given in iExtraPara1.
    /// </summary>
    public static uint GetActualVehicleID(ItemValueInfo info)
    {
        if (info == null)
        {
            return 0;
        }
        int rate = info.iExtraPara1;
        return MappingID(info.dwItemID, (byte)(rate > 0 && rate < RateCount ? rate : 0));
    }

    /// <summary>
    /// A car item that comes fully refitted: a transforming car at its top level (iExtraPara2),
    /// another car at a refit class with no higher class.
    /// </summary>
    public static bool IsVehicleMaxRefit(ItemValueInfo info)
    {
        if (info == null || ssPlayerProfile.Instance == null)
        {
            return false;
        }
        uint actualID = GetActualVehicleID(info);
        if (ssUtil.IsTCar(actualID))
        {
            uint maxLevel = ssPlayerProfile.Instance.GetTCarMaxLevelWithBreach(actualID);
            return maxLevel > 0 && info.iExtraPara2 >= maxLevel;
        }
        int rate = info.iExtraPara1;
        if (rate <= 0 || rate >= RateCount)
        {
            return false;
        }
        return rate + 1 >= RateCount
            || !ssPlayerProfile.Instance.m_VehicleData.ContainsKey(MappingID(info.dwItemID, (byte)(rate + 1)));
    }
}
