/*
 * Caches drift consumables exchange rows keyed by dwMaterialID, one row per key. The public
 * property builds the cache on first access. It tries ssPlayerProfile.LoadDataLocal and falls back
 * to the bundled LocalConfig asset parsed by FillDriftConsumablesExchangeData.
 * GetConsumablesExchange returns the row for an ID or null, and Clear forces a reload on the next
 * access.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class dwDriftConsumablesExchangeCfg {
	static Dictionary<uint,DriftConsumablesExchange> _DriftConsumablesExchangeList = null;
	public static Dictionary<uint, DriftConsumablesExchange> m_DriftConsumablesExchangeList {
		get {
			if (_DriftConsumablesExchangeList == null) {
				_DriftConsumablesExchangeList = new Dictionary<uint, DriftConsumablesExchange> ();
				if (!ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftConsumablesExchange)) {
					LoadDriftConsumablesExchangeData ();
				}
			}
			return _DriftConsumablesExchangeList;
		}
	}
	public static void LoadDriftConsumablesExchangeData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftConsumablesExchange") as TextAsset;
		if (textAsset) {
			FillDriftConsumablesExchangeData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}
	
	public static void FillDriftConsumablesExchangeData (byte[] data)
	{
		if (null != data) {
			// Needs the dictionary from the property getter; a refill discards earlier rows.
			_DriftConsumablesExchangeList.Clear ();
			DriftConsumablesExchange[] DriftConsumablesExchangeArray = ResourceManager.GetTDRData<DriftConsumablesExchange>(data);
			for (int i = 0; i < DriftConsumablesExchangeArray.Length; i++) {
				// On duplicate material IDs the first row is kept, so Add cannot throw.
				if (!_DriftConsumablesExchangeList.ContainsKey (DriftConsumablesExchangeArray [i].dwMaterialID)) {
					_DriftConsumablesExchangeList.Add (DriftConsumablesExchangeArray [i].dwMaterialID, DriftConsumablesExchangeArray [i]);
				}
			}
		}
	}

	public static void Clear()
	{
		_DriftConsumablesExchangeList = null;
	}

	public static DriftConsumablesExchange GetConsumablesExchange(uint _itemID)
	{
		// The argument is matched against the dwMaterialID key the cache was built with.
		if (m_DriftConsumablesExchangeList.ContainsKey (_itemID)) {
			return m_DriftConsumablesExchangeList [_itemID];		
		}
		return null;
	}
}
