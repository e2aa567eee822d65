using System.Collections.Generic;

/// <summary>
/// The player's weapons by weapon ID with their levels, filled from the player info and kept up to
/// date by upgrades and new weapons.
/// </summary>
public class ssWeaponInfo
{
    public static Dictionary<uint, Protocol.WeaponInfo> m_WeaponList = new Dictionary<uint, Protocol.WeaponInfo>();

    public static Protocol.WeaponInfo QueryWeaponInfo(uint weaponID)
    {
        Protocol.WeaponInfo info;
        return m_WeaponList.TryGetValue(weaponID, out info) ? info : null;
    }

    /// <summary>Sets the weapon's level, adding the weapon when the player did not have it.</summary>
    public static void UpdateWeaponInfo(uint weaponID, byte level)
    {
        Protocol.WeaponInfo info = QueryWeaponInfo(weaponID);
        if (info == null)
        {
            info = new Protocol.WeaponInfo();
            info.dwID = weaponID;
            m_WeaponList[weaponID] = info;
        }
        info.bLevel = level;
    }

    /// <summary>A newly obtained weapon starts at the given level; a weapon already owned keeps its level.</summary>
    public static void AddWeaponInfo(uint weaponID, byte level)
    {
        if (!m_WeaponList.ContainsKey(weaponID))
        {
            UpdateWeaponInfo(weaponID, level);
        }
    }
}
