/*
 * Lazily loads the PVP skill parameter table into a static list and offers linear lookups by skill
 * ID or fragment ID. The first access to m_PVPSkillList creates an empty list and lets
 * ssPlayerProfile load it; the bundled resource is parsed only when that call returns false.
 * ClearPVPSkillList drops the list so the next access loads it again.
 */
using System.Collections.Generic;
using SSRes;
using UnityEngine;

public class irPVPSkillData
{
	#region 获取技能相关属性
	public static List<PVPSkillParam> _PVPSkillList = null;
	public static List<PVPSkillParam> m_PVPSkillList
	{
		get
		{
			if ( null == _PVPSkillList )
			{
				_PVPSkillList = new List<PVPSkillParam>();
				if ( !ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.PVPSkillParam) )
				{
					LoadPVPSkillData();
				}
			}
			return _PVPSkillList;
		}
	}

	public static void LoadPVPSkillData()
	{
		string path = Localization.instance.currentLanguage + "/LocalConfig/PVPSkillParam";
		TextAsset textAsset = Resources.Load(path) as TextAsset;
		if (textAsset == null) // TextAsset will be null when language is Chinese.
		{
			textAsset = Resources.Load("LocalConfig/PVPSkillParam") as TextAsset;
		}
		if (textAsset)
		{
			FillPVPSkillData( textAsset.bytes );
		}
		Resources.UnloadAsset(textAsset);
	}

	public static void FillPVPSkillData(byte[] data)
	{
		if ( data != null )
		{
			// This writes into the backing field directly, so it must run after the getter has
			// created the list.
			_PVPSkillList.Clear();
			PVPSkillParam[] temp = ResourceManager.GetTDRData<PVPSkillParam>(data);
			foreach ( PVPSkillParam e in temp )
			{
				_PVPSkillList.Add(e);
			}
		}
	}

	public static PVPSkillParam GetPVPSkillParam( uint skillID )
	{
		foreach ( PVPSkillParam p in m_PVPSkillList )
		{
			if ( p.bPVPSkillID == skillID )
			{
				return p;
			}
		}
		return null;
	}
	
	public static PVPSkillParam GetPVPSkillParamByFragID( uint fragID )
	{
		foreach ( PVPSkillParam p in m_PVPSkillList )
		{
			if ( p.dwFragID == fragID )
			{
				return p;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The skill picked for the install, uninstall, upgrade and compose requests in
	/// irPVPSkillLevelData, which narrow it to byte.
	/// </summary>
	public static uint m_SelectedSkillID = 0;
	#endregion
	
	public static bool IsSkillFrag( uint id )
	{
		// Open range: IDs 10000021 through 10000099 count as fragments.
		return ( id > 10000020 && id < 10000100 );
	}
	
	public static void ClearPVPSkillList()
	{
		_PVPSkillList = null;
	}
}
