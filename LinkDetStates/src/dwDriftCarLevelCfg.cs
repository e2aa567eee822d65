using UnityEngine;
using System.Collections.Generic;
using SSRes;

/// <summary>
/// Drift car level table (DriftCarLevel): per car, the cumulative experience each level needs and
/// the performance the level gives.
/// </summary>
public class dwDriftCarLevelCfg {
	static Dictionary<uint, List<DriftCarLevel>> _DriftCarLevelList = null;

	/// <summary>
	/// Lazy like the other tables: an empty dictionary, then local data, else the bundled resource.
	/// </summary>
	static Dictionary<uint, List<DriftCarLevel>> m_DriftCarLevelList {
		get {
			if (_DriftCarLevelList == null) {
				_DriftCarLevelList = new Dictionary<uint, List<DriftCarLevel>> ();
				if (!ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftCarLevel)) {
					LoadDriftCarLevelData ();
				}
			}
			return _DriftCarLevelList;
		}
	}

	public static void LoadDriftCarLevelData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftCarLevel") as TextAsset;
		if (textAsset) {
			FillDriftCarLevelData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}

	public static void FillDriftCarLevelData (byte[] data)
	{
		if (null != data) {
			if (_DriftCarLevelList == null) {
				_DriftCarLevelList = new Dictionary<uint, List<DriftCarLevel>> ();
			}
			_DriftCarLevelList.Clear ();
			DriftCarLevel[] levelArray = ResourceManager.GetTDRData<DriftCarLevel>(data);
			for (int i = 0; i < levelArray.Length; i++) {
				if (!_DriftCarLevelList.ContainsKey (levelArray[i].dwCarID)) {
					_DriftCarLevelList [levelArray[i].dwCarID] = new List<DriftCarLevel> ();
				}
				_DriftCarLevelList [levelArray[i].dwCarID].Add (levelArray[i]);
			}
			// Sorting by level lets GetCarLevelByExp stop early and lets GetMaxCarLevel read the
			// last row. List.Sort is unstable, so equal levels may swap.
			foreach (List<DriftCarLevel> levels in _DriftCarLevelList.Values) {
				levels.Sort ((a, b) => a.wCarLevel.CompareTo (b.wCarLevel));
			}
		}
	}

	public static DriftCarLevel GetCarLevelCfg (uint _itemID, uint _level)
	{
		List<DriftCarLevel> levels;
		if (m_DriftCarLevelList.TryGetValue (_itemID, out levels)) {
			for (int i = 0; i < levels.Count; i++) {
				if (levels[i].wCarLevel == _level) {
					return levels[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Highest level whose cumulative experience the car has reached; level 1 when the table has
	/// nothing for the car.
	/// </summary>
	public static uint GetCarLevelByExp (uint _itemID, ulong _exp)
	{
		uint level = 1;
		List<DriftCarLevel> levels;
		if (m_DriftCarLevelList.TryGetValue (_itemID, out levels)) {
			for (int i = 0; i < levels.Count; i++) {
				// The early break relies on dwCurExp rising with level. Example: thresholds 0, 100
				// and 250 at levels 1 to 3 with exp 180 give level 2. Exp below the first
				// threshold gives 1.
				if (levels[i].dwCurExp <= _exp) {
					level = levels[i].wCarLevel;
				} else {
					break;
				}
			}
		}
		return level;
	}

	public static uint GetMaxCarLevel (uint _itemID)
	{
		List<DriftCarLevel> levels;
		if (m_DriftCarLevelList.TryGetValue (_itemID, out levels) && levels.Count > 0) {
			// The last row is the highest level because of the sort. An unknown car gives 0.
			return levels[levels.Count - 1].wCarLevel;
		}
		return 0;
	}

	public static DriftCarPerformAttr GetDriftCarPerformAttr (uint _itemID, uint _level)
	{
		DriftCarLevel levelCfg = GetCarLevelCfg (_itemID, _level);
		if (null != levelCfg) {
			return levelCfg.stPerformAttr;
		}
		return null;
	}

	public static void Clear()
	{
		_DriftCarLevelList = null;
	}
}
