/*
 * Caches drift car part quality material rows keyed by dwReformsID, one row per key. The public
 * property builds the cache on first access. It tries ssPlayerProfile.LoadDataLocal first and
 * falls back to the bundled LocalConfig asset, which is parsed by
 * FillDriftCarPartsQualityMaterialData. GetCarPartsQualityMaterialCfg returns the row for a reform
 * material item ID, or null, and Clear forces a reload on the next access.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class dwDriftCarPartsQualityMaterialCfg {
	static Dictionary<uint,DriftCarPartsQualityMaterial> _DriftCarPartsQualityMaterialList = null;
	public static Dictionary<uint, DriftCarPartsQualityMaterial> m_DriftCarPartsQualityMaterialList {
		get {
			if (_DriftCarPartsQualityMaterialList == null) {
				_DriftCarPartsQualityMaterialList = new Dictionary<uint, DriftCarPartsQualityMaterial> ();
				if (!ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftCarPartsQualityMaterial)) {
					LoadDriftCarPartsQualityMaterialData ();
				}
			}
			return _DriftCarPartsQualityMaterialList;
		}
	}
	public static void LoadDriftCarPartsQualityMaterialData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftCarPartsQualityMaterial") as TextAsset;
		if (textAsset) {
			FillDriftCarPartsQualityMaterialData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}

	public static void FillDriftCarPartsQualityMaterialData (byte[] data)
	{
		if (null != data) {
			// Needs the dictionary the property getter creates; a refill discards the previous
			// rows.
			_DriftCarPartsQualityMaterialList.Clear ();
			DriftCarPartsQualityMaterial[] DriftCarPartsQualityMaterialArray = ResourceManager.GetTDRData<DriftCarPartsQualityMaterial>(data);
			for (int i = 0; i < DriftCarPartsQualityMaterialArray.Length; i++) {
				// On duplicate dwReformsID values the first row is kept and later ones are
				// skipped, so Add cannot throw.
				if (!_DriftCarPartsQualityMaterialList.ContainsKey (DriftCarPartsQualityMaterialArray [i].dwReformsID)) {
					_DriftCarPartsQualityMaterialList.Add (DriftCarPartsQualityMaterialArray [i].dwReformsID, DriftCarPartsQualityMaterialArray [i]);
				}
			}
		}
	}

	public static DriftCarPartsQualityMaterial GetCarPartsQualityMaterialCfg(uint _reformMaterialItemID)
	{
		if (m_DriftCarPartsQualityMaterialList.ContainsKey (_reformMaterialItemID)) {
			return m_DriftCarPartsQualityMaterialList [_reformMaterialItemID];
		}
		return null;
	}

	public static void Clear()
	{
		_DriftCarPartsQualityMaterialList = null;
	}
}
