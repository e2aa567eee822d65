using UnityEngine;
using System.Collections.Generic;
using SSRes;

/// <summary>
/// Drift car base table (DriftCarBase), one row per car item ID.
/// </summary>
public class dwDriftCarCfg {
	static Dictionary<uint, DriftCarBase> _DriftCarList = null;

	/// <summary>
	/// Built lazily. The empty dictionary comes first, then LoadDataLocal, and the bundled resource
	/// is read only when that returns false. After Clear, the next access loads again.
	/// </summary>
	public static Dictionary<uint, DriftCarBase> m_DriftCarList {
		get {
			if (_DriftCarList == null) {
				_DriftCarList = new Dictionary<uint, DriftCarBase> ();
				if (!ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftCarBase)) {
					LoadDriftCarData ();
				}
			}
			return _DriftCarList;
		}
	}

	public static void LoadDriftCarData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftCarBase") as TextAsset;
		if (textAsset) {
			FillDriftCarData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}

	/// <summary>
	/// Replaces every row. A null array leaves the table as it was. A duplicate dwCarID keeps the
	/// last row. Unlike some tables, this creates the dictionary itself, so it can run before the
	/// getter.
	/// </summary>
	public static void FillDriftCarData (byte[] data)
	{
		if (null != data) {
			if (_DriftCarList == null) {
				_DriftCarList = new Dictionary<uint, DriftCarBase> ();
			}
			_DriftCarList.Clear ();
			DriftCarBase[] driftCarArray = ResourceManager.GetTDRData<DriftCarBase>(data);
			for (int i = 0; i < driftCarArray.Length; i++) {
				_DriftCarList [driftCarArray[i].dwCarID] = driftCarArray[i];
			}
		}
	}

	public static DriftCarBase GetDriftCarBase (uint _itemID)
	{
		DriftCarBase carBase = null;
		m_DriftCarList.TryGetValue (_itemID, out carBase);
		return carBase;
	}

	/// <summary>
	/// The car whose exchange item is this chip; 0 when the item is no car's chip.
	/// </summary>
	public static uint GetDriftCarIdByChipId (uint _chipID)
	{
		// When several cars share one chip, the one returned depends on dictionary order.
		foreach (DriftCarBase carBase in m_DriftCarList.Values) {
			if (carBase.dwExchangeItemID == _chipID) {
				return carBase.dwCarID;
			}
		}
		return 0;
	}

	public static void Clear()
	{
		_DriftCarList = null;
	}
}
