/*
 * Answers elite-level progress queries for the base level data class, reading the player's elite
 * station records indexed by level id, and refreshes the elite level menu when asked. A level
 * counts as passed only when its rate record is 1 or 2. The rate, all-passed and free-play queries
 * build on that check or on the same records.
 */
using Protocol;

public class  ssEliteLevelData : ssBaseLevelData
{
	
    public ssEliteLevelData() {

    }

    protected override string GetFileName()
    {
        return "LevelInfoElite.bytes";
    }
    public override bool IsLevelOpened( uint id )
    {
        if (ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.astStaionInfo[ (int) id].bIsUnlocked == 1)
        {
            return true;
        }

        return false;
    }

    public override bool IsLevelPassed( uint id )
    {
       
        // Ids at or above wStationNum are never passed. Inside that range only rate records 1 and
        // 2 count, so 0 and values above 2 return false.
        if (id < ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.wStationNum)
        {
            if (ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.astStaionInfo[(int)id].bRateRecord >= 1 &&
                ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.astStaionInfo[(int)id].bRateRecord <= 2)
            {

                return true;
            }
        }
        
        return false;
    }

    public override byte GetRateRecord(uint id)
    {
        if (IsLevelPassed (id))
            return ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.astStaionInfo[(int)id].bRateRecord;

        return 0;
    }

    public override bool IsRateRecordPassed(uint id , byte bRateStar)
    {
        // A star index is met when the record exceeds it by at least one; for example, bRateStar 1
        // needs a record of 2 or more.
        return (ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.astStaionInfo[(int)id].bRateRecord >= bRateStar+1);
    }

    public override bool IsAllLevelPassed()
    {

        // Returns true straight away when wStationNum is 0.
        for (uint i = 0; i < ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.wStationNum; i++)
        {
            if (!IsLevelPassed(i))
            {
                return false;
            }
        }

        return true;
    }

    protected override void RefreshLevel()
    {
        if (MenuSelectEliteLevel.IsEnabled)
        {
            MenuSelectEliteLevel.Instance.Visable(true);
        }
    }

    public override byte GetLeftFreePlayNum( uint id )
    {
        SingleStationCfg cfg = GetLevelCfg(id);

       
        if (cfg != null)
        {
          
            // Free plays left are the config allowance plus the VIP bonus minus the plays already
            // used, e.g. 3 + 2 - 4 = 1. A negative total is clamped to 0 below.
            int leftFreePlayNum = cfg.bFreePlayNum + (int)ssVipData.GetPlayStationEliteNum() - (int)ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.astStaionInfo[(int)id].bFreePlayNum;

            if (leftFreePlayNum < 0)
            {
                leftFreePlayNum = 0;
            }

            return (byte)leftFreePlayNum;
        }

        return 0;
    }
}
