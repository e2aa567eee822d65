/*
 * Keeps drift NPC map rows in a static list in data order. The public property builds it on first
 * access. It tries ssPlayerProfile.LoadDataLocal and falls back to the bundled LocalConfig asset
 * parsed by FillNpcMapConfigData. Several rows can share one iConfigID, and GetNpcMapConfig
 * collects all of them. Clear forces a reload on the next access.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class  dwNpcMapCfg{
        static List<DriftNpcMapConfig> _NpcMapConfig = null;
        public static List<DriftNpcMapConfig> m_NpcMapConfig {
            get {
                if (_NpcMapConfig == null)
				{
                    _NpcMapConfig = new List<DriftNpcMapConfig>();

                    if (!ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.DriftNpcMapConfig))
					{
                        LoadNpcMapConfigData();
					}
				}
                return _NpcMapConfig;
			}
		}

    public static void LoadNpcMapConfigData()
    {
        TextAsset textAsset = Resources.Load("LocalConfig/DriftNpcMapConfig") as TextAsset;
        if (textAsset)
        {
            FillNpcMapConfigData(textAsset.bytes);
        }
        Resources.UnloadAsset(textAsset);
    }

    public static void FillNpcMapConfigData(byte[] data)
    {
        if (null != data)
        {
            // Needs the list from the property getter; a refill replaces earlier rows.
            _NpcMapConfig.Clear();
            DriftNpcMapConfig[] NpcMapConfigArray = ResourceManager.GetTDRData<DriftNpcMapConfig>(data);
            for (int i = 0; i < NpcMapConfigArray.Length; i++)
            {
                _NpcMapConfig.Add(NpcMapConfigArray[i]);
            }
        }
    }
    public static List<DriftNpcMapConfig>  GetNpcMapConfig(uint iConfigID)
    {
        // A new list is built on each call, so callers may change it without touching the cache;
        // it is empty, never null, when nothing matches.
        List<DriftNpcMapConfig> _tempCfg = new List<DriftNpcMapConfig>();
        for (int i = 0; i < m_NpcMapConfig.Count; i++)
        {
            if (m_NpcMapConfig[i].iConfigID == iConfigID)
            {
                _tempCfg.Add(m_NpcMapConfig[i]);
            }
        }
        return _tempCfg;
    }

    public static void Clear()
    {
        _NpcMapConfig = null;
    }
}
