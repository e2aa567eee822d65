/*
 * Keeps drift car part quality rows in a static cache grouped by part ID, so each part maps to a
 * list of its quality tiers in load order. The private property builds the cache on first use. It
 * creates an empty dictionary and asks ssPlayerProfile.LoadDataLocal for the DriftCarPartsQuality
 * table. If that returns false, it loads the bundled LocalConfig asset and passes its bytes to
 * FillDriftCarPartsQualityData. Lookups scan one part's list for the requested quality, and Clear
 * drops the cache so the next lookup rebuilds it.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class dwDriftCarPartsQualityCfg {
	static Dictionary<uint,List<DriftCarPartsQuality>> _DriftCarPartsQualityList = null;
	static Dictionary<uint, List<DriftCarPartsQuality>> m_DriftCarPartsQualityList {
		get {
			if (_DriftCarPartsQualityList == null) {
				_DriftCarPartsQualityList = new Dictionary<uint, List<DriftCarPartsQuality>> ();
				// The dictionary is assigned before any loading because the fill path writes
				// straight into the backing field.
				if (!ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftCarPartsQuality)) {
					LoadDriftCarPartsQualityData ();
				}
			}
			return _DriftCarPartsQualityList;
		}
	}

	public static void LoadDriftCarPartsQualityData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftCarPartsQuality") as TextAsset;
		if (textAsset) {
			FillDriftCarPartsQualityData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}

	public static void FillDriftCarPartsQualityData (byte[] data)
	{
		if (null != data) {
			// Needs the backing dictionary to exist, and the property getter creates it; a refill
			// replaces earlier rows instead of adding to them.
			_DriftCarPartsQualityList.Clear ();
			DriftCarPartsQuality[] DriftCarPartsQualityArray = ResourceManager.GetTDRData<DriftCarPartsQuality>(data);
			for (int i = 0; i < DriftCarPartsQualityArray.Length; i++) {
				AddPartQualityCfg (DriftCarPartsQualityArray[i].dwPartsID, DriftCarPartsQualityArray[i]);
			}
		}
	}
	/// <summary>
	/// 添加配件品质品阶
	/// </summary>
	static void  AddPartQualityCfg (uint _partID, DriftCarPartsQuality _partQualityCfg)
	{
		// All rows that share a part ID are kept, in the order they appear in the data.
		if (!_DriftCarPartsQualityList.ContainsKey (_partID)) {
			_DriftCarPartsQualityList [_partID] = new List<DriftCarPartsQuality> ();
		}
		_DriftCarPartsQualityList [_partID].Add (_partQualityCfg);
	}
	/// <summary>
	/// 获取配件品质数据
	/// </summary>
	public static DriftCarPartsQuality  GetDriftCarPartsQualityCfg (uint _partID, uint _partQuality)
	{
		if (m_DriftCarPartsQualityList.ContainsKey (_partID)) {
			List<DriftCarPartsQuality> partQualityCfgList = m_DriftCarPartsQualityList [_partID];
			for (int i =0; i<partQualityCfgList.Count; i++) {
				// The first row with a matching quality wins; null means the part or that quality
				// has no row.
				if (partQualityCfgList [i].bPartsQuality == _partQuality) {
					return partQualityCfgList [i];	
				}
			}
		}
		return null;

	}
	/// <summary>
	/// 获取配件性能数据
	/// </summary>
	public static DriftCarPerformAttr  GetDriftCarPerformAttr (uint _partID, uint _partQuality)
	{
		DriftCarPartsQuality _partQualityCfg = GetDriftCarPartsQualityCfg (_partID, _partQuality);
		if (null != _partQualityCfg) {
			return _partQualityCfg.stPerformAttr;		
		}
		return null;
	}

	public static uint  GetMaxPartQuality (uint _partID) {
		if (m_DriftCarPartsQualityList.ContainsKey (_partID)) {
			// Counts the part's rows rather than reading their quality values, so three rows give
			// 3.
			return (uint)m_DriftCarPartsQualityList [_partID].Count;	
		}
		return 0;
	}

	public static void Clear ()
	{
		_DriftCarPartsQualityList = null;
	}
}
