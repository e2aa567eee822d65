using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Chat senders the player has blocked, each for a limited time from the moment of blocking. The
/// list is kept per account in the local preferences and expired entries are dropped on refresh.
/// </summary>
public class ChatShieldData
{
    public class ShieldPlayerInfo
    {
        public uint uid;
        public uint startTimestampSec;
        public uint shieldTimeSec;

        public bool IsExpired(uint nowSec)
        {
            return nowSec >= startTimestampSec + shieldTimeSec;
        }
    }

    static List<ShieldPlayerInfo> m_ShieldList = new List<ShieldPlayerInfo>();
    static uint m_OwnerID = 0;

    static string PrefsKey
    {
        get { return "ChatShieldList" + m_OwnerID; }
    }

    /// <summary>Loads the saved list of the account; stored as "uid,start,time" entries separated by ';'.</summary>
    public static void LoadShieldList(uint ownerID)
    {
        m_OwnerID = ownerID;
        m_ShieldList.Clear();
        string saved = PlayerPrefs.GetString(PrefsKey, string.Empty);
        string[] entries = saved.Split(';');
        for (int i = 0; i < entries.Length; ++i)
        {
            string[] parts = entries[i].Split(',');
            if (parts.Length != 3)
            {
                continue;
            }
            ShieldPlayerInfo info = new ShieldPlayerInfo();
            if (uint.TryParse(parts[0], out info.uid)
                && uint.TryParse(parts[1], out info.startTimestampSec)
                && uint.TryParse(parts[2], out info.shieldTimeSec))
            {
                m_ShieldList.Add(info);
            }
        }
    }

    static void SaveShieldList()
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < m_ShieldList.Count; ++i)
        {
            if (i > 0)
            {
                sb.Append(';');
            }
            ShieldPlayerInfo info = m_ShieldList[i];
            sb.Append(info.uid).Append(',').Append(info.startTimestampSec).Append(',').Append(info.shieldTimeSec);
        }
        PlayerPrefs.SetString(PrefsKey, sb.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>Drops the blocks whose time is over and saves the list when that changed it.</summary>
    public static void RefreshList()
    {
        uint now = ssUtil.GetCurrentServerTimeUint();
        int removed = m_ShieldList.RemoveAll(info => info.IsExpired(now));
        if (removed > 0)
        {
            SaveShieldList();
        }
    }

    public static bool IsShield(uint uid)
    {
        for (int i = 0; i < m_ShieldList.Count; ++i)
        {
            if (m_ShieldList[i].uid == uid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Blocks the player; blocking someone already blocked starts the time again.</summary>
    public static void AddNewPlayer(ShieldPlayerInfo info)
    {
        if (info == null || info.uid == 0)
        {
            return;
        }
        m_ShieldList.RemoveAll(old => old.uid == info.uid);
        m_ShieldList.Add(info);
        SaveShieldList();
    }
}
