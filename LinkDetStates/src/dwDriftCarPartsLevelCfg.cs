using UnityEngine;
using System.Collections.Generic;
using SSRes;

/// <summary>
/// Drift car part level table (DriftCarPartsLevel): per part, the cumulative silver each level
/// costs and the performance the level gives.
/// </summary>
public class dwDriftCarPartsLevelCfg {
	static Dictionary<uint, List<DriftCarPartsLevel>> _DriftCarPartsLevelList = null;

	/// <summary>
	/// Lazy: an empty dictionary, then local data, else the bundled resource.
	/// </summary>
	static Dictionary<uint, List<DriftCarPartsLevel>> m_DriftCarPartsLevelList {
		get {
			if (_DriftCarPartsLevelList == null) {
				_DriftCarPartsLevelList = new Dictionary<uint, List<DriftCarPartsLevel>> ();
				if (!ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftCarPartsLevel)) {
					LoadDriftCarPartsLevelData ();
				}
			}
			return _DriftCarPartsLevelList;
		}
	}

	public static void LoadDriftCarPartsLevelData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftCarPartsLevel") as TextAsset;
		if (textAsset) {
			FillDriftCarPartsLevelData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}

	public static void FillDriftCarPartsLevelData (byte[] data)
	{
		if (null != data) {
			if (_DriftCarPartsLevelList == null) {
				_DriftCarPartsLevelList = new Dictionary<uint, List<DriftCarPartsLevel>> ();
			}
			_DriftCarPartsLevelList.Clear ();
			DriftCarPartsLevel[] levelArray = ResourceManager.GetTDRData<DriftCarPartsLevel>(data);
			for (int i = 0; i < levelArray.Length; i++) {
				if (!_DriftCarPartsLevelList.ContainsKey (levelArray[i].dwPartsID)) {
					_DriftCarPartsLevelList [levelArray[i].dwPartsID] = new List<DriftCarPartsLevel> ();
				}
				_DriftCarPartsLevelList [levelArray[i].dwPartsID].Add (levelArray[i]);
			}
			// Sorted by level so that GetMaxPartLevel can read the last row. Unstable, so
			// duplicate levels may reorder.
			foreach (List<DriftCarPartsLevel> levels in _DriftCarPartsLevelList.Values) {
				levels.Sort ((a, b) => a.wPartsLevel.CompareTo (b.wPartsLevel));
			}
		}
	}

	/// <summary>
	/// Linear scan for the first row at this level. Null for an unknown part or a level the part
	/// lacks.
	/// </summary>
	public static DriftCarPartsLevel GetDriftCarPartsLevelCfg (uint _partID, uint _level)
	{
		List<DriftCarPartsLevel> levels;
		if (m_DriftCarPartsLevelList.TryGetValue (_partID, out levels)) {
			for (int i = 0; i < levels.Count; i++) {
				if (levels[i].wPartsLevel == _level) {
					return levels[i];
				}
			}
		}
		return null;
	}

	public static uint GetMaxPartLevel (uint _partID)
	{
		List<DriftCarPartsLevel> levels;
		if (m_DriftCarPartsLevelList.TryGetValue (_partID, out levels) && levels.Count > 0) {
			// The highest level after the sort. Zero for an unknown part.
			return levels[levels.Count - 1].wPartsLevel;
		}
		return 0;
	}

	/// <summary>
	/// Null when the part or the level is missing, so callers must check before reading attributes.
	/// </summary>
	public static DriftCarPerformAttr GetDriftCarPerformAttr (uint _partID, uint _level)
	{
		DriftCarPartsLevel levelCfg = GetDriftCarPartsLevelCfg (_partID, _level);
		if (null != levelCfg) {
			return levelCfg.stPerformAttr;
		}
		return null;
	}

	public static void Clear()
	{
		_DriftCarPartsLevelList = null;
	}
}
