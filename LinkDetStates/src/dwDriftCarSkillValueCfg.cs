/*
 * Caches drift car skill value rows grouped by dwCarID, where each row holds one skill level and a
 * fixed array of skill attribute entries. The public property builds the cache on first access. It
 * tries ssPlayerProfile.LoadDataLocal and falls back to the bundled LocalConfig asset parsed by
 * FillDriftCarSkillValueData. GetDriftCarSkillAttr finds an attribute entry by level and skill ID.
 * GetMaxSkillLevel scans every row for the highest level that lists a skill.
 * GetDriftCarPerformValue reads the display value from the matched entry.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class dwDriftCarSkillValueCfg {
	static Dictionary<uint,List<DriftCarSkillValue>> _DriftCarSkillValueList = null;
	public static Dictionary<uint, List<DriftCarSkillValue>> m_DriftCarSkillValueList {
		get {
			if (_DriftCarSkillValueList == null) {
				_DriftCarSkillValueList = new Dictionary<uint, List<DriftCarSkillValue>> ();
				if (!ssPlayerProfile.Instance.LoadDataLocal (ssPlayerProfile.NetTaskType.DriftCarSkillValue)) {
					LoadDriftCarSkillValueData ();
				}
			}
			return _DriftCarSkillValueList;
		}
	}

	public static void LoadDriftCarSkillValueData ()
	{
		TextAsset textAsset = Resources.Load ("LocalConfig/DritfCarSkillValue") as TextAsset;
		if (textAsset) {
			FillDriftCarSkillValueData (textAsset.bytes);
		}
		Resources.UnloadAsset (textAsset);
	}
	
	public static void FillDriftCarSkillValueData (byte[] data)
	{
		if (null != data) {
			// Needs the dictionary from the property getter; a refill replaces earlier rows.
			_DriftCarSkillValueList.Clear ();
			DriftCarSkillValue[] DriftCarSkillValueArray = ResourceManager.GetTDRData<DriftCarSkillValue>(data);
			for (int i = 0; i < DriftCarSkillValueArray.Length; i++) {
				AddCarSkillValueCfg (DriftCarSkillValueArray[i].dwCarID, DriftCarSkillValueArray[i]);
			}
		}
	}

	static void  AddCarSkillValueCfg (uint _itemID, DriftCarSkillValue _carSkillValueCfg)
	{
		// A list is created only when its first row arrives, so no stored list is ever empty.
		if (!_DriftCarSkillValueList.ContainsKey (_itemID)) {
			_DriftCarSkillValueList [_itemID] = new List<DriftCarSkillValue> ();
		}
		_DriftCarSkillValueList [_itemID].Add (_carSkillValueCfg);
	}
	/// <summary>
	/// Gets the car skill value.
	/// 获取克隆人的归一化技能值（同一个克隆人所有等级的值都是相同的）
	/// </summary>
	/// <returns>The car skill value.</returns>
	/// <param name="_itemID">Item I.</param>
	public static DriftCarSkillValue GetCarSkillValue (uint _itemID)
	{
		if (m_DriftCarSkillValueList.ContainsKey(_itemID)) {
			// Index 0 is always present because lists are never stored empty; it is the first row
			// in data order.
			return m_DriftCarSkillValueList [_itemID] [0];		
		}
		return null;
	}

	public static DriftCarSkillAttrValue GetDriftCarSkillAttr(uint _itemID, uint _skillID, ushort _skillLevel)
	{
		if (m_DriftCarSkillValueList.ContainsKey(_itemID)) {
			List<DriftCarSkillValue> carSkillValueList = m_DriftCarSkillValueList[_itemID];
			for (int i=0; i<carSkillValueList.Count; i++) {
				// Rows at the requested level are checked in order, and if one lacks the skill the
				// search moves on to later rows at the same level.
				if (carSkillValueList[i].wSkillLevel == _skillLevel) {
					// The fixed bound of 4 expects each row's attribute array to hold at least
					// four entries.
					for (int index=0; index < 4; index++) {
						if (carSkillValueList[i].astSkillAttrValueArray[index].dwSkillID == _skillID) {
							return carSkillValueList[i].astSkillAttrValueArray[index];		
						}
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Gets the max skill level.
	/// 获取克隆人技能等级的最大值
	/// </summary>
	/// <returns>The max skill level.</returns>
	/// <param name="_itemID">Item I.</param>
	/// <param name="_skillID">Skill I.</param>
	public static uint GetMaxSkillLevel(uint _itemID, uint _skillID)
	{
		ushort _maxSkillLevel = 0;
		if (m_DriftCarSkillValueList.ContainsKey(_itemID)) {
			List<DriftCarSkillValue> carSkillValueList = m_DriftCarSkillValueList[_itemID];
			for (int i=0; i < carSkillValueList.Count; i++) {
				for (int index=0; index < 4; index++) {
					// A level counts only if one of the row's four entries names the skill. For
					// example, rows at levels 1, 2 and 3 that all list skill 7 give 3.
					if (carSkillValueList[i].astSkillAttrValueArray[index].dwSkillID == _skillID) {
						if (carSkillValueList[i].wSkillLevel > _maxSkillLevel) {
							_maxSkillLevel = carSkillValueList[i].wSkillLevel;
                        }
					}
				}
			}
		}
		// Returns 0 when the car is unknown or no row lists the skill.
		return _maxSkillLevel;
	}
	/// <summary>
	/// Gets the drift car perform value.
	/// 获取克隆人技能展示给用户的数值
	/// </summary>
	/// <returns>The drift car perform value.</returns>
	/// <param name="_itemID">克隆人Item I.</param>
	/// <param name="_skillID">技能Skill I.</param>
	/// <param name="_skillLevel">技能等级Skill level.</param>
	public static uint GetDriftCarPerformValue(uint _itemID, uint _skillID, ushort _skillLevel)
	{
		DriftCarSkillAttrValue carSkillAttr = GetDriftCarSkillAttr (_itemID, _skillID, _skillLevel);
		if (null != carSkillAttr) {
			// Returns the display value, not the raw attribute; 0 when no entry matches.
			return carSkillAttr.dwAttrValue1Show;		
		}
		return 0;
	}

	public static void Clear()
	{
		_DriftCarSkillValueList = null;
	}
}
