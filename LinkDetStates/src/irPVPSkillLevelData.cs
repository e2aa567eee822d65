/*
 * Lazily loads the PVP skill level table the same way as the skill parameter table, and sends
 * install, uninstall, upgrade and compose requests for the skill in
 * irPVPSkillData.m_SelectedSkillID. Install and uninstall also send the native ID of the current
 * vehicle and its current PVP skill slot. Each request shows a loading overlay, and its handler
 * releases it and shows a localized failure popup on a transport or server error. On success the
 * handler asks irPVPPlayerInfo for PVP info again; upgrade and compose also play an effect on
 * irMenuSkillInfo.
 */
using System.Collections.Generic;
using SSRes;
using UnityEngine;
using Protocol;

public class irPVPSkillLevelData
{
	#region 获取技能相关属性
	public static List<PVPSkillLevel> _PVPSkillLevelList = null;
	public static List<PVPSkillLevel> m_PVPSkillLevelList
	{
		get
		{
			if ( null == _PVPSkillLevelList )
			{
				// The empty list is created before loading so either load path can fill it. A
				// failed load leaves it empty rather than null, so later reads do not try again.
				_PVPSkillLevelList = new List<PVPSkillLevel>();
				if ( !ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.PVPSkillLevel) )
				{
					LoadPVPSkillLevelData();
				}
			}
			return _PVPSkillLevelList;
		}
	}

	public static void LoadPVPSkillLevelData()
	{
		string path = Localization.instance.currentLanguage + "/LocalConfig/PVPSkillLevel";
		// The language folder is tried first, and the shared path is used when no asset is found
		// there.
		TextAsset textAsset = Resources.Load(path) as TextAsset;
		if (textAsset == null) // TextAsset will be null when language is Chinese.
		{
			textAsset = Resources.Load("LocalConfig/PVPSkillLevel") as TextAsset;
		}
		if (textAsset)
		{
			FillPVPSkillLevelData( textAsset.bytes );
		}
		Resources.UnloadAsset(textAsset);
	}

	public static void FillPVPSkillLevelData(byte[] data)
	{
		if ( data != null )
		{
			// Rows are cleared before adding, so a reload replaces them rather than appending; a
			// null array leaves the existing rows untouched.
			_PVPSkillLevelList.Clear();
			PVPSkillLevel[] temp = ResourceManager.GetTDRData<PVPSkillLevel>(data);
			foreach ( PVPSkillLevel e in temp )
			{
				_PVPSkillLevelList.Add(e);
			}
		}
	}
	
	/// <summary>
	/// 获取给定ID的技能的级别个数
	/// </summary>
	public static uint GetSkillLevelNum( uint skillID )
	{
		// Counts the table rows for the skill, one row per level; a skill with no rows gives 0.
		uint levelCount = 0;
		foreach ( PVPSkillLevel p in m_PVPSkillLevelList )
		{
			if ( p.bPVPSkillID == skillID )
			{
				levelCount++;
			}
		}
		return levelCount;
	}
	
	/// <summary>
	/// 获取给定ID级别的技能的相关参数
	/// </summary>
	public static PVPSkillLevel GetSkillLevelPara( uint skillID, uint level )
	{
		// Returns the first row that matches both ID and level, or null.
		foreach ( PVPSkillLevel e in m_PVPSkillLevelList )
		{
			if ( e.bPVPSkillID == skillID && e.bPVPSkillLv == level )
			{
				return e;
			}
		}
		return null;
	}
	
	public static bool IsSkillMaxLevel( uint skillID )
	{
		uint newLevel = irPVPPlayerInfo.GetPlayerSkillLevel(skillID);
		uint maxLevel = GetSkillLevelNum(skillID);
		// Example: a skill with five level rows is at max when the player level is 5. A skill with
		// no rows and a player level of 0 also counts as max.
		return ( newLevel == maxLevel );
	}
	#endregion
	
	#region 应用技能
	public static void ReqInstallPVPSkill()
	{
		CSMsg m = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CS_DUEL_REQ_INSTALL_SKILL );

		CSReqInstallPVPSkill req = m.stMsgPara.stCSReqInstallPVPSkill;
		req.dwVehicleID = ssVehicleInfo.GetNativeID( ssPlayerInfo.CurVehicleID );
		req.bPos = (byte)ssPlayerInfo.CurVehiclePVPSkillSlot;
		// The vehicle and slot come from the player's current selection, so both must be set
		// before calling.
		req.bPVPSkillID = (byte)irPVPSkillData.m_SelectedSkillID;

		Network.Instance.SendCSMsg( ref m, ResInstallPVPSkill );
		MenuLoading.Create(string.Empty);
	}
	private static void ResInstallPVPSkill( CSMsgResult result, CSMsg msg )
	{
		MenuLoading.ReleaseObject();
		if ( result == CSMsgResult.Success )
		{
			CSResInstallPVPSkill res = msg.stMsgPara.stCSResInstallPVPSkill;
			if ( ssUtil.IsSuccessfulResponse( res.stResultInfo ) )
			{
				// The handler does not change local skill state itself; it relies on the follow-up
				// info request.
				irPVPPlayerInfo.ReqGetMultiPVPInfo();
			}
			else
			{
				MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irInstallPVPSkillFail" ) );
			}
		}
		else
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irInstallPVPSkillFail" ) );
		}
	}
	#endregion
	
	#region 卸载技能
	public static void ReqUnInstallPVPSkill()
	{
		CSMsg m = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CS_DUEL_REQ_UNINSTALL_SKILL );

		CSReqUninstallPVPSkill req = m.stMsgPara.stCSReqUninstallPVPSkill;
		req.dwVehicleID = ssVehicleInfo.GetNativeID( ssPlayerInfo.CurVehicleID );
		req.bPos = (byte)ssPlayerInfo.CurVehiclePVPSkillSlot;
		req.bPVPSkillID = (byte)irPVPSkillData.m_SelectedSkillID;
		
		Network.Instance.SendCSMsg( ref m, ResUnInstallPVPSkill );
		MenuLoading.Create(string.Empty);
	}
	private static void ResUnInstallPVPSkill( CSMsgResult result, CSMsg msg )
	{
		MenuLoading.ReleaseObject();
		if ( result == CSMsgResult.Success )
		{
			CSResUninstallPVPSkill res = msg.stMsgPara.stCSResUninstallPVPSkill;
			if ( ssUtil.IsSuccessfulResponse( res.stResultInfo ) )
			{
				irPVPPlayerInfo.ReqGetMultiPVPInfo();
			}
			else
			{
				MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irUnInstallPVPSkillFail" ) );
			}
		}
		else
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irUnInstallPVPSkillFail" ) );
		}
	}
	#endregion
	#region 升级技能
	public static void ReqUpgradePVPSkill()
	{
		CSMsg m = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CS_DUEL_REQ_UPGRADE_SKILL );
		
		CSReqUpgradePVPSkill req = m.stMsgPara.stCSReqUpgradePVPSkill;
		// Upgrade and compose send only the skill ID, with no vehicle or slot.
		req.bPVPSkillID = (byte)irPVPSkillData.m_SelectedSkillID;
		
		Network.Instance.SendCSMsg( ref m, ResUpgradePVPSkill );
		MenuLoading.Create(string.Empty);
	}
	private static void ResUpgradePVPSkill( CSMsgResult result, CSMsg msg )
	{
		MenuLoading.ReleaseObject();
		if ( result == CSMsgResult.Success )
		{
			CSResUpgradePVPSkill res = msg.stMsgPara.stCSResUpgradePVPSkill;
			if ( ssUtil.IsSuccessfulResponse( res.stResultInfo ) )
			{
				// The success effect below is shown right after the info request is sent, without
				// waiting for its reply.
				irPVPPlayerInfo.ReqGetMultiPVPInfo();

				// 播放技能升级效果
				MenuComponent<irMenuSkillInfo>.Instance.ShowUpgradeSuccessEffect();
			}
			else
			{
				MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irUpgradePVPSkillFail" ) );
			}
		}
		else
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irUpgradePVPSkillFail" ) );
		}
	}	
	#endregion
	#region 合成技能
	public static void ReqComposePVPSkill()
	{
		CSMsg m = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CS_DUEL_REQ_COMPOSE_SKILL );
		
		CSReqComposePVPSkill req = m.stMsgPara.stCSReqComposePVPSkill;
		req.bPVPSkillID = (byte)irPVPSkillData.m_SelectedSkillID;
		
		Network.Instance.SendCSMsg( ref m, ResComposePVPSkill );
		MenuLoading.Create(string.Empty);
	}
	private static void ResComposePVPSkill( CSMsgResult result, CSMsg msg )
	{
		MenuLoading.ReleaseObject();
		if ( result == CSMsgResult.Success )
		{
			CSResComposePVPSkill res = msg.stMsgPara.stCSResComposePVPSkill;
			if ( ssUtil.IsSuccessfulResponse( res.stResultInfo ) )
			{
				irPVPPlayerInfo.ReqGetMultiPVPInfo();
				
				// 播放技能合成效果
				MenuComponent<irMenuSkillInfo>.Instance.ShowComposeSuccessEffect();
			}
			else
			{
				MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irComposePVPSkillFail" ) );
			}
		}
		else
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irComposePVPSkillFail" ) );
		}
	}	
	#endregion

	public static void ClearPVPSkillLevelList()
	{
		// Setting the list to null makes the next access to m_PVPSkillLevelList load it again.
		_PVPSkillLevelList = null;
	}
}
