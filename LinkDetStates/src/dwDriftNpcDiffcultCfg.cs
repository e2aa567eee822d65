/*
 * Keeps drift NPC difficulty rows in a static list in data order. The public property builds the
 * list on first access. It tries ssPlayerProfile.LoadDataLocal and falls back to the bundled
 * LocalConfig asset parsed by FillDriftNpcDiffcultCfgData. Loading and filling write warning logs,
 * including one line per row ID. GetNpcDiffcultConfig scans the whole list linearly, and Clear
 * forces a reload on the next access.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class dwDriftNpcDiffcultCfg {
     static List<DriftNpcDiffcultCfg> _DriftNpcDiffcultCfg = null;
    public static List<DriftNpcDiffcultCfg> m_DriftNpcDiffcultCfg {
        get {
            if (_DriftNpcDiffcultCfg == null)
            {
                _DriftNpcDiffcultCfg = new List<DriftNpcDiffcultCfg>();
               
                if (! ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftNpcDiffcultCfg))
                {
                    LoadDriftNpcDiffcultCfgData();
                }
            }
            return _DriftNpcDiffcultCfg;
        }
    }

    public static void LoadDriftNpcDiffcultCfgData ()
	{
        Debug.LogWarning("------------------------------------------LoadDriftNpcDiffcultCfgData");
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftNpcDiffcultCfg") as TextAsset;
		if (textAsset) {
			FillDriftNpcDiffcultCfgData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}
	
	public static void FillDriftNpcDiffcultCfgData (byte[] data)
	{
        Debug.LogWarning("------------------------------------------FillDriftNpcDiffcultCfgData");
        
		if (null != data) {
			// Needs the list from the property getter; a refill replaces earlier rows.
			_DriftNpcDiffcultCfg.Clear ();
			DriftNpcDiffcultCfg[] NpcDiffcultCfgArray = ResourceManager.GetTDRData<DriftNpcDiffcultCfg>(data);
            
            for (int i = 0; i < NpcDiffcultCfgArray.Length; i++)
            {
                Debug.LogWarning("------------------------------------------DriftNpcDiffcultCfg id :" + NpcDiffcultCfgArray[i].iConfigID);
                // Duplicate iConfigID rows are all stored, but a lookup returns only the first.
                _DriftNpcDiffcultCfg.Add(NpcDiffcultCfgArray[i]);
			}
		}
	}
    public static DriftNpcDiffcultCfg GetNpcDiffcultConfig(uint iConfigID)
    {
        // Each pass reads the property again; the list is built once, on the first read.
        for (int i = 0; i < m_DriftNpcDiffcultCfg.Count; i++)
        {
            if (m_DriftNpcDiffcultCfg[i].iConfigID == iConfigID)
            {
                return m_DriftNpcDiffcultCfg[i];
            }
        }

        // Null means no row carries the requested iConfigID.
        return null;
    }

	public static void Clear ()
	{
		_DriftNpcDiffcultCfg = null;
	}
}
