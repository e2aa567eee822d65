/*
 * Answers level progress questions from the player's base info. Levels up to the latest unlocked
 * ID count as open, and a level counts as passed when its rate record is 1 to 4.
 */
using UnityEngine;
using Protocol;

public class ssLevelData : ssBaseLevelData
{
	protected override string GetFileName()
	{
		return "LevelInfo.bytes";
	}
	
	/// <summary>
	/// 关卡是否已经解锁
	/// </summary>
	public override bool IsLevelOpened(uint id)
	{
		return id <= ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwLatestUnlockedStationID;
	}
	
	/// <summary>
	/// 关卡是否已经通过(bl)
	/// </summary>
	public override bool IsLevelPassed(uint id)
	{
		// IDs at or past the station count are not passed, which also keeps the astStaionInfo
		// index in range.
		if (id < ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.wStationNum)
		{
			return (ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.astStaionInfo[id].bRateRecord >= 1) 
				&& (ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.astStaionInfo[id].bRateRecord <= 4);
		}
		else
			return false;
	}

	/// <summary>
	/// 获取某个关卡评价
	/// </summary>
	public override byte GetRateRecord(uint id)
	{
		if (IsLevelPassed(id))
			return ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.astStaionInfo[id].bRateRecord;
		return 0;
	}

	/// <summary>
	/// 某个关卡评价已经达到了某个星级
	/// </summary>
	public override bool IsRateRecordPassed(uint id, byte bRateStar) 
	{
		// Star values are 0-based against the record. For example, bRateStar 2 needs a record of 3
		// or higher.
		return ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.astStaionInfo[id].bRateRecord >= bRateStar + 1;
	}

	/// <summary>
	/// 是否所有关卡都通过了
	/// </summary>
	public override bool IsAllLevelPassed()
	{
		for (uint i = 0; i < ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.wStationNum; i++)
		{
			if (!IsLevelPassed(i))
				return false;
		}

		return true;
	}

	protected override void RefreshLevel()
	{
		if (MenuComponent<MenuSelectLevel>.IsEnabled)
		{
			MenuComponent<MenuSelectLevel>.Instance.Visable(true);
		}
	}

	public override byte GetLeftFreePlayNum(uint id)
	{
		Protocol.SingleStationCfg level = GetLevelCfg(id);
		if (level != null)
		{
			// Free plays left equal the config's free plays plus the VIP bonus minus the ones
			// already used, with a floor of 0. For example, 3 + 2 - 4 = 1.
			int leftTimePlay = level.bFreePlayNum + (int)ssVipData.GetPlayStationNormalNum() - ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.astStaionInfo[id].bFreePlayNum;
			if (leftTimePlay < 0) leftTimePlay = 0;

			return (byte)(leftTimePlay);
		}
		else
			return 0;
	}
}
