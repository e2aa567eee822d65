/*
 * Selects which child variant of a GameObjectGroup is shown, using a table from version values to
 * group indices. Refresh runs on Start and on every OnEnable and looks up the index through
 * getIndex.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(GameObjectGroup))]
public class MultipleVersionProxy : MonoBehaviour
{
    /// <summary>
    /// 版本定义
    /// </summary>
    public enum GameVersion
    {
        Tencent = 0,
        Zalo,
        Lanmeza
    }

    [Serializable]
    public class GameVersionIndex
    {
        public GameVersion version;
        public int index;

        public GameVersionIndex(GameVersion version, int index)
        {
            this.version = version;
            this.index = index;
        }
    }

    /// <summary>
    /// Cached on first access through group.
    /// </summary>
    private GameObjectGroup theGroup;

    public GameObjectGroup group
    {
        get
        {
            if (theGroup == null)
            {
                theGroup = GetComponent<GameObjectGroup>();
            }
            return theGroup;
        }
    }

    /// <summary>
    /// Serialized, so the index for each version can be changed per object; the defaults map the
    /// three versions to 0, 1 and 2.
    /// </summary>
    public GameVersionIndex[] mapping = new GameVersionIndex[] { new GameVersionIndex(GameVersion.Tencent, 0), 
                                                                 new GameVersionIndex(GameVersion.Zalo, 1),
                                                                 new GameVersionIndex(GameVersion.Lanmeza, 2) };

    /// <summary>
    /// Returns the index of the first entry matching version, or defaultIndex when no entry
    /// matches.
    /// </summary>
    int getIndex(GameVersion version, int defaultIndex = 0)
    {
        foreach (GameVersionIndex item in mapping)
        {
            if (version == item.version)
            {
                return item.index;
            }
        }
        return defaultIndex;
    }

    void Start()
    {
        Refresh();
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        if (group != null)
        {
            // The variant is fixed to Lanmeza here; when Lanmeza is not in mapping, index 0 is used.
            group.SetCurrent(getIndex(GameVersion.Lanmeza, 0));
        }
    }
}
