/*
 * Keeps drift NPC group rows in a static list in data order. The public property builds it on
 * first access. It tries ssPlayerProfile.LoadDataLocal and falls back to the bundled LocalConfig
 * asset parsed by FillNpcGroupConfigData. GetNpcGroupConfig returns the first row with a matching
 * iGroupID, or null. Clear forces a reload on the next access.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class dwDriftNpcGroupCfg {
     static List<DriftNpcGroupConfig> _NpcGroupConfig = null;
    public static List<DriftNpcGroupConfig> m_NpcGroupConfig {
        get {
            if (_NpcGroupConfig == null)
            {
                _NpcGroupConfig = new List<DriftNpcGroupConfig>();
               
                if (! ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftNpcGroupConfig))
                {
                    LoadNpcGroupConfigData();
                }
            }
            return _NpcGroupConfig;
        }
    }

    public static void LoadNpcGroupConfigData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftNpcGroupConfig") as TextAsset;
		if (textAsset) {
			FillNpcGroupConfigData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}
	
	public static void FillNpcGroupConfigData (byte[] data)
	{
		if (null != data) {
			// Needs the list from the property getter; a refill replaces earlier rows.
			_NpcGroupConfig.Clear ();
			DriftNpcGroupConfig[] NpcGroupConfigArray = ResourceManager.GetTDRData<DriftNpcGroupConfig>(data);
			for (int i = 0; i < NpcGroupConfigArray.Length; i++)
            {
                // Rows with the same iGroupID are all stored, but a lookup returns only the first.
                _NpcGroupConfig.Add(NpcGroupConfigArray[i]);
			}
		}
	}
    public static DriftNpcGroupConfig  GetNpcGroupConfig (uint iGroupID) {
        for (int i = 0 ; i < m_NpcGroupConfig.Count; i++) {
            if (m_NpcGroupConfig [i].iGroupID == iGroupID) {
                return m_NpcGroupConfig[i];	
            }
        }

        return null ;
    }

	public static void Clear ()
	{
		_NpcGroupConfig = null;
	}
}
