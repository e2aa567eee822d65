using UnityEngine;
using System.Collections.Generic;
using SSRes;

/// <summary>
/// Drift material description table (DriftCarMaterialDesc), one row per material item ID.
/// </summary>
public class dwDriftCarMaterialDescCfg {
	static Dictionary<uint, DriftCarMaterialDesc> _DriftCarMaterialDescList = null;

	/// <summary>
	/// Lazy: an empty dictionary, then local data, else the bundled resource.
	/// </summary>
	static Dictionary<uint, DriftCarMaterialDesc> m_DriftCarMaterialDescList {
		get {
			if (_DriftCarMaterialDescList == null) {
				_DriftCarMaterialDescList = new Dictionary<uint, DriftCarMaterialDesc> ();
				if (!ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftCarMaterialDesc)) {
					LoadDriftCarMaterialDescData ();
				}
			}
			return _DriftCarMaterialDescList;
		}
	}

	public static void LoadDriftCarMaterialDescData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftCarMaterialDesc") as TextAsset;
		if (textAsset) {
			FillDriftCarMaterialDescData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}

	/// <summary>
	/// Replaces the whole table, or keeps it when data is null. A duplicate dwItemID keeps the last
	/// row. Creates the dictionary if it is missing.
	/// </summary>
	public static void FillDriftCarMaterialDescData (byte[] data)
	{
		if (null != data) {
			if (_DriftCarMaterialDescList == null) {
				_DriftCarMaterialDescList = new Dictionary<uint, DriftCarMaterialDesc> ();
			}
			_DriftCarMaterialDescList.Clear ();
			DriftCarMaterialDesc[] descArray = ResourceManager.GetTDRData<DriftCarMaterialDesc>(data);
			for (int i = 0; i < descArray.Length; i++) {
				_DriftCarMaterialDescList [descArray[i].dwItemID] = descArray[i];
			}
		}
	}

	public static DriftCarMaterialDesc GetDriftCarMaterialDesc (uint _itemID)
	{
		// Stays null when the item ID is not in the table.
		DriftCarMaterialDesc desc = null;
		m_DriftCarMaterialDescList.TryGetValue (_itemID, out desc);
		return desc;
	}

	public static void Clear()
	{
		_DriftCarMaterialDescList = null;
	}
}
