/*
 * Caches drift car quality rows grouped by dwCarID, each car holding a list of its quality tiers
 * in data order. The private property builds the cache on first use. It tries
 * ssPlayerProfile.LoadDataLocal and falls back to the bundled LocalConfig asset parsed by
 * FillDriftCarQualityData. The getters scan one car's list: by bCarQuality for the row or its
 * performance attributes, and by dwEnableSkillID for the quality that unlocks a skill or that
 * skill's display name.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class dwDriftCarQualityCfg {
	static Dictionary<uint,List<DriftCarQuality>> _DriftCarQualityList = null;
	static Dictionary<uint, List<DriftCarQuality>> m_DriftCarQualityList {
		get {
			if (_DriftCarQualityList == null) {
				_DriftCarQualityList = new Dictionary<uint, List<DriftCarQuality>> ();
				if (!ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftCarQuality)) {
					LoadDriftCarQualityData ();
				}
			}
			return _DriftCarQualityList;
		}
	}

	public static void LoadDriftCarQualityData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DriftCarQuality") as TextAsset;
		if (textAsset) {
			FillDriftCarQualityData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}
	
	public static void FillDriftCarQualityData (byte[] data)
	{
		if (null != data) {
			// Needs the dictionary from the property getter; a refill replaces earlier rows.
			_DriftCarQualityList.Clear ();
			DriftCarQuality[] DriftCarQualityArray = ResourceManager.GetTDRData<DriftCarQuality>(data);
			for (int i = 0; i < DriftCarQualityArray.Length; i++) {
				AddCarQualityCfg (DriftCarQualityArray[i].dwCarID, DriftCarQualityArray[i]);
			}
		}
	}

	static void  AddCarQualityCfg (uint _itemID, DriftCarQuality _carQualityCfg)
	{
		// Every row for a car is kept, so the list index follows data order, not quality.
		if (!_DriftCarQualityList.ContainsKey (_itemID)) {
			_DriftCarQualityList [_itemID] = new List<DriftCarQuality> ();
		}
		_DriftCarQualityList [_itemID].Add (_carQualityCfg);
	}

	public static DriftCarQuality  GetDriftCarQuality (uint _itemID, uint _quality)
	{
		if (m_DriftCarQualityList.ContainsKey(_itemID)) {
			List<DriftCarQuality> carQualityCfgList = m_DriftCarQualityList[_itemID];
			for (int i =0 ; i < carQualityCfgList.Count; i++) {
				// The first row with a matching quality wins; null if the car or that quality is
				// absent.
				if (carQualityCfgList[i].bCarQuality == _quality) {
					return carQualityCfgList[i];	
				}
			}
		}
		return null;
	}

	public static uint  GetMaxCarQuality (uint _itemID)
	{
		if (m_DriftCarQualityList.ContainsKey(_itemID)) {
			// Counts the car's rows, so four rows give 4 whatever their bCarQuality values are.
			return (uint)m_DriftCarQualityList[_itemID].Count;	
		}
		return 0;
	}
	/// <summary>
	/// 判断当前等级技能是否可以激活
	/// </summary>
	/// <returns>The car quality enabel skill.</returns>
	/// <param name="_itemID">Car I.</param>
	/// <param name="_skillID">Skill I.</param>
	public static uint  GetCarQualityEnabelSkill (uint _itemID, uint _skillID)
	{
		if (m_DriftCarQualityList.ContainsKey(_itemID)) {
			List<DriftCarQuality> carQualityCfgList = m_DriftCarQualityList[_itemID];
			for (int i =0 ; i < carQualityCfgList.Count; i++) {
				// Returns the quality of the first row that enables the skill; 0 means no row
				// enables it, or the car is unknown.
				if (carQualityCfgList[i].dwEnableSkillID == _skillID) {
					return carQualityCfgList[i].bCarQuality;	
				}
			}
		}
		return 0;
	}

	public static DriftCarPerformAttr GetDriftCarPerformAttr(uint _itemID, uint _quality)
	{
		DriftCarQuality carQuality = GetDriftCarQuality (_itemID, _quality);
		if (null != carQuality) {
			return carQuality.stPerformAttr;		
		}
		return null;
	}

	public static void Clear()
	{
		_DriftCarQualityList = null;
	}

	public static string  GetSkillName(uint _itemID, uint _skillID) {
		if (m_DriftCarQualityList.ContainsKey (_itemID)) {
			List<DriftCarQuality> carQualityCfgList = m_DriftCarQualityList [_itemID];
			for (int i =0 ; i < carQualityCfgList.Count; i++) {
				if (carQualityCfgList [i].dwEnableSkillID == _skillID) {
					// The name comes from that row's UTF-8 byte field; an empty string means no
					// row enables the skill.
					return StringUtility.UTF8BytesToString (ref carQualityCfgList [i].szEnableSkillShowName);	
				}
			}
		}
		return string.Empty;
	}
}
