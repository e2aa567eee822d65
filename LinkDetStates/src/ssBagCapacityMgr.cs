using System.Collections.Generic;
using Protocol;
using SSRes;

/// <summary>
/// Bag limits from the drift world config: how many different items the car trunk holds, how many
/// drift cars the garage holds, and the stack limit of a single item; answers whether an award
/// still fits.
/// </summary>
public class ssBagCapacityMgr
{
    public enum eItemBagState
    {
        state_Normal,
        state_DriftWorldItemBagFull,
        state_DriftCarBagFull,
        state_SingleItemFull,
    }

    static uint m_DriftWorldItemBagCapacity = 0;
    static uint m_DriftCarBagCapacity = 0;
    static uint m_SingleItemLimit = 0;

    public static void UpdateCapacityHoldCfg(CapacityHoldCfg cfg)
    {
        if (cfg == null)
        {
            return;
        }
        m_DriftWorldItemBagCapacity = cfg.dwDriftItemBagCapacity;
        m_DriftCarBagCapacity = cfg.dwDriftCarBagCapacity;
        m_SingleItemLimit = cfg.dwSingleItemLimit;
    }

    /// <summary>Stack limit of one item; 0 means no limit was configured.</summary>
    public static uint GetSingleItemLimit()
    {
        return m_SingleItemLimit;
    }

    /// <summary>The trunk holds tuning parts, tuning materials and tuning consumables.</summary>
    public static bool IsDriftWorldItem(uint itemID)
    {
        Thing thing = ssPlayerProfile.Instance.GetThing(itemID);
        if (thing == null)
        {
            return false;
        }
        return thing.chType == (sbyte)THINGTYPE.ThingType_TuningParts
            || thing.chType == (sbyte)THINGTYPE.ThingType_TuningMake
            || thing.chType == (sbyte)THINGTYPE.ThingType_TuningConsume;
    }

    public static bool IsDriftWorldCar(uint itemID)
    {
        return dwDriftCarCfg.GetDriftCarBase(itemID) != null;
    }

    /// <summary>Different drift world items held; each takes one trunk cell whatever its count.</summary>
    static int DriftWorldItemCount()
    {
        int count = 0;
        foreach (KeyValuePair<uint, ssItemInfo> item in ssItemData.m_ItemList)
        {
            if (item.Value.Count > 0 && IsDriftWorldItem(item.Key))
            {
                ++count;
            }
        }
        return count;
    }

    public static bool IsDriftWorldItemBagFull()
    {
        return m_DriftWorldItemBagCapacity > 0 && DriftWorldItemCount() >= m_DriftWorldItemBagCapacity;
    }

    public static bool IsDriftCarBagFull()
    {
        return m_DriftCarBagCapacity > 0 && dwPlayerDriftCarMgr.m_PlayerDriftCarInfoList.Count >= m_DriftCarBagCapacity;
    }

    public static bool IsSingleItemFull(uint itemID)
    {
        if (m_SingleItemLimit == 0 || !ssItemData.m_ItemList.ContainsKey(itemID))
        {
            return false;
        }
        return ssItemData.m_ItemList[itemID].Count >= m_SingleItemLimit;
    }

    /// <summary>
    /// Whether the award still fits: a new kind of trunk item needs a free cell, a drift car a free
    /// garage place, and a stacked item room under its limit.
    /// </summary>
    public static eItemBagState CheckBagStateByAward(AwardInfo award)
    {
        if (award == null || award.stContent == null || award.stContent.stItemValue == null)
        {
            return eItemBagState.state_Normal;
        }
        uint itemID = award.stContent.stItemValue.dwItemID;
        if (IsDriftWorldCar(itemID))
        {
            return IsDriftCarBagFull() ? eItemBagState.state_DriftCarBagFull : eItemBagState.state_Normal;
        }
        if (IsDriftWorldItem(itemID))
        {
            bool held = ssItemData.m_ItemList.ContainsKey(itemID) && ssItemData.m_ItemList[itemID].Count > 0;
            if (!held && IsDriftWorldItemBagFull())
            {
                return eItemBagState.state_DriftWorldItemBagFull;
            }
            if (held && IsSingleItemFull(itemID))
            {
                return eItemBagState.state_SingleItemFull;
            }
        }
        return eItemBagState.state_Normal;
    }

    /// <summary>Same check, showing the matching tip; true when the award does not fit.</summary>
    public static bool CheckBagStateByAwardWithTip(AwardInfo award)
    {
        switch (CheckBagStateByAward(award))
        {
            case eItemBagState.state_DriftWorldItemBagFull:
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwMailDriftWorldItemBagFull"));
                return true;
            case eItemBagState.state_DriftCarBagFull:
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwMailDriftCarBagFull"));
                return true;
            case eItemBagState.state_SingleItemFull:
                uint itemID = award.stContent.stItemValue.dwItemID;
                MenuPopUp.Create(MenuPopUp.eStyle.Done, string.Format(Localization.instance.Get("dwSingleItemFullTip"), Localization.instance.Get("Thing_Name_" + itemID), GetSingleItemLimit()));
                return true;
        }
        return false;
    }
}
