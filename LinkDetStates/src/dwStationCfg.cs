/*
 * Keeps the player's current drift-world selection in static fields: round type (story or copy),
 * station type, copy type and level index. It answers questions about that selection from the
 * shared configuration m_DWCfg or from the player's own progress under ssPlayerInfo. Almost every
 * getter branches on m_RoundType, then on m_StationType (normal, else elite) or m_CopyTpe, and
 * indexes with m_LevelIndex, so callers must set those fields first. Two server requests refresh
 * the configuration and buy challenge attempts; the buy response writes back through the same
 * selection-based setters. The station-progress helpers near the end work out the playable chapter
 * and station from wCurStation, car team level and normal-chapter clearance.
 */
using System;
using System.Collections.Generic;

public class dwStationCfg
{
    /// <summary>
    /// Backing field for m_DWCfg. It is created empty on first read and replaced as a whole when a
    /// configuration response succeeds.
    /// </summary>
    private static Protocol.DriftWorldCfg _DWCfg = null;
    /// <summary>
    /// The getter never returns null: it creates an empty DriftWorldCfg the first time one is
    /// needed. The setter stores any value, including null, and the next get then rebuilds an empty
    /// one.
    /// </summary>
    public static Protocol.DriftWorldCfg m_DWCfg
    {
        get
        {
            if (_DWCfg == null)
            {
                _DWCfg = new Protocol.DriftWorldCfg();
            }

            return _DWCfg;
        }
        set
        {
            _DWCfg = value;
        }
    }

    /// <summary>
    /// Selection state read by most methods below. m_StationType and m_CopyTpe only matter for
    /// story and copy rounds respectively. m_LevelIndex is used directly as an array index into
    /// both the configuration and the player info.
    /// </summary>
    public static Protocol.ENMDRIFTROUNDTYPE m_RoundType = Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STATIONROUND;
    public static Protocol.ENMDRIFTSTATIONTYPE m_StationType;
    public static Protocol.ENMDRIFTCOPYTYPE m_CopyTpe = Protocol.ENMDRIFTCOPYTYPE.ENM_DRIFTCOPY_MATERIAL;
    public static int m_LevelIndex = 0;

    /// <summary>
    /// Checks whether the selected cars meet the current copy level's car-type requirement. Story
    /// rounds always pass with an empty description. For copy rounds, a level with bSpecCarType 0
    /// also passes. Otherwise the method counts the non-null selected cars whose configured car
    /// type equals bSpecCarType and returns true when that count reaches bSpecCarNum. Example:
    /// bSpecCarNum 2 and three selected cars, two of the required type, gives true. Any other round
    /// type returns false with an empty description.
    /// </summary>
    public static bool IsCarLineOk(Protocol.DriftCarInfo[] Selected, out string strSpecCarLineDesc)
    {
        if(m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            strSpecCarLineDesc = string.Empty;
            return true;
        }

        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            // The copy-type enum value is used as the index into astDCopyCfgs, so enum values must
            // line up with the array order.
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            Protocol.CopyLevelCfg levelCfg = copyCfg.astCopyLevelCfgs[m_LevelIndex];
            
            // 不限制车种
            if (levelCfg.bSpecCarType == 0)
            {
                strSpecCarLineDesc = string.Empty;
                return true;
            }

            int nSpecCarNum = 0;
            for (int i = 0, icnt = Selected.Length; i < icnt; i++)
            {
                Protocol.DriftCarInfo carInfo = Selected[i];
                // Empty slots in the selection array are skipped rather than counted.
                if(carInfo != null)
                {
                    // The car type comes from the shared car configuration, looked up by the car's
                    // id.
                    uint dwCarType = dwDriftCarCfg.m_DriftCarList[carInfo.dwCarID].dwCarType;
                    if (dwCarType == levelCfg.bSpecCarType)
                    {
                        nSpecCarNum++;
                    }
                }                
            }

            // The requirement text is built whether or not the requirement is met. It fills the
            // localized template with the localized name for the required car type and the
            // required count.
            strSpecCarLineDesc = string.Format(Localization.instance.Get("dwDiffcultRequire"),
                                                Localization.instance.Get("dwCarType" + levelCfg.bSpecCarType),
                                                levelCfg.bSpecCarNum);

            return nSpecCarNum >= levelCfg.bSpecCarNum;
        }

        strSpecCarLineDesc = string.Empty;
        return false;
    }

    /// <summary>
    /// Returns the server-side id of the selected round. Story rounds use wStationID from the
    /// normal or elite station list at m_LevelIndex; any station type other than normal takes the
    /// elite list. Copy rounds use the level's wCopyID. Any other round type gives 0.
    /// </summary>
    public static ushort GetRoundID()
    {
        // 普通站点，菁英站点
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.SingleDStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg.astStationCfgs[m_LevelIndex];
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg.astStationCfgs[m_LevelIndex];
            }
            return stationCfg.wStationID;
        }
        
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            Protocol.CopyLevelCfg levelCfg = copyCfg.astCopyLevelCfgs[m_LevelIndex];
            return levelCfg.wCopyID;
        }

        return 0;
    }

    /// <summary>
    /// Looks up a guide id for the given trigger condition on the selected station. Only normal
    /// stations are consulted, so elite selections always get None. The first condition slot is
    /// checked before the second, so if both slots hold the same condition, wGuideID wins.
    /// </summary>
    public static ssPlayerInfo.OptionFlagType GetGuideIdWithCondition(Protocol.ENMDRIFTGUIDEYPE _condition)
    {
        Protocol.SingleDStationCfg stationCfg = null;
        if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
        {
            stationCfg = m_DWCfg.stNormalStationCfg.astStationCfgs[m_LevelIndex];
        }
        if (stationCfg != null)
        {
            if (stationCfg.bGuideCond == (byte)_condition)
            {
                return (ssPlayerInfo.OptionFlagType)stationCfg.wGuideID;
            }
            else if (stationCfg.bGuideCond2 == (byte)_condition)
            {
                return (ssPlayerInfo.OptionFlagType)stationCfg.wGuideID2;
            }
        }

        return ssPlayerInfo.OptionFlagType.None;
    }

    /// <summary>
    /// Reverse of GetGuideIdWithCondition: searches the station list for the first index whose
    /// condition slot pairs the given condition with the given guide id, in either slot. Unlike
    /// most methods here, a station type that is neither normal nor elite leaves cfgs null, and -1
    /// is returned. -1 is also returned when no station matches.
    /// </summary>
    public static int GetLevelIdWithGuideId(Protocol.ENMDRIFTGUIDEYPE _condition, ssPlayerInfo.OptionFlagType _type)
    {
        Protocol.SingleDStationCfg[] cfgs = null;
        if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
        {
            cfgs = m_DWCfg.stNormalStationCfg.astStationCfgs;
        }
        else if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_ELITE)
        {
            cfgs = m_DWCfg.stEliteStationCfg.astStationCfgs;
        }
        if (cfgs != null)
        {
            for (int i = 0, icnt = cfgs.Length; i < icnt; i++)
            {
                Protocol.SingleDStationCfg stationCfg = cfgs[i];
                if (stationCfg != null)
                {
                    if (
                        (stationCfg.bGuideCond == (byte)_condition && stationCfg.wGuideID == (ushort)_type)
                        ||
                        (stationCfg.bGuideCond2 == (byte)_condition && stationCfg.wGuideID2 == (ushort)_type)
                        )
                    {
                        return i;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取剧本、副本的扫荡所需VIP等级
    /// </summary>
    public static int GetSweepVipLevel(bool IsMulti)
    {
        // Multi sweep only has a VIP requirement for story rounds, and single sweep only for
        // non-story rounds. Every other combination returns 0.
        if (IsMulti)
        {
            // 剧本
            if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
            {
                return ssVipData.GetMultiSweepVipLevel();
            }
            // 副本
                return 0;
        }
        else
        {
            // 剧本
            if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
            {
                return 0;
            }
            // 副本
                return ssVipData.GetSingleSweepVipLevel();
        }
    }

    /// <summary>
    /// Returns how many runs a multi sweep performs. For story rounds this comes from the
    /// station-type-wide bSweepCount, not from the individual level. Copy rounds always sweep once,
    /// and other round types give 0.
    /// </summary>
    public static int GetSweepMultiCount()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.DStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg;
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg;
            }
            
            return stationCfg.bSweepCount;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Only story rounds have an effect-enable id, read from the normal or elite station
    /// configuration as a whole. Copy and other round types return 0.
    /// </summary>
    public static int GetEffEnableSID()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.DStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg;
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg;
            }

            return stationCfg.wEffEnableSID;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            return 0;
        }

        return 0;
    }
    
    /// <summary>
    /// Packs the second level of the selection into a byte: the station type for story rounds, the
    /// copy type for copies, 0 otherwise.
    /// </summary>
    public static byte GetSubType()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            return (byte)m_StationType;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            return (byte)m_CopyTpe;
        }

        return 0;
    }

    /// <summary>
    /// 当前选中关卡扫荡评分记录
    /// </summary>
    public static ushort GetRateRecord()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            // Story progress is read directly at m_LevelIndex without a bounds check against the
            // station count.
            Protocol.OneDStationInfo stationInf = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.astStaionInfo[m_LevelIndex];
            }
            else
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stEliteStationInfo.astStaionInfo[m_LevelIndex];
            }
            return stationInf.bRateRecord;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyInfo copyInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.astCopyInfo[iCopyTpe];
            // Copy rate records are only read for levels below wLevelNum; later indexes return 0.
            if (m_LevelIndex < copyInfo.wLevelNum)
            {
                return copyInfo.szRateRecord[m_LevelIndex];
            }
        }

        return 0;
    }

    /// <summary>
    /// 当前选中关卡剩余挑战次数
    /// </summary>
    public static ushort GetInfoChallNum()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.OneDStationInfo stationInf = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.astStaionInfo[m_LevelIndex];
            }
            else
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stEliteStationInfo.astStaionInfo[m_LevelIndex];
            }
            return stationInf.bChallNum;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyInfo copyInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.astCopyInfo[iCopyTpe];
            return copyInfo.bChallNum;
        }

        return 0;
    }

    /// <summary>
    /// Writes the remaining challenge count into player info at the same place GetInfoChallNum
    /// reads from. The value is narrowed to a byte, so anything above 255 wraps; for example, 300
    /// becomes 44.
    /// </summary>
    public static void SetInfoChallNum(uint challNum)
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.OneDStationInfo stationInf = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.astStaionInfo[m_LevelIndex];
            }
            else
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stEliteStationInfo.astStaionInfo[m_LevelIndex];
            }
            // stationInf is a reference to the entry held in player info, so this assignment
            // changes the player's stored progress directly.
            stationInf.bChallNum = (byte)challNum;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyInfo copyInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.astCopyInfo[iCopyTpe];
            copyInfo.bChallNum = (byte)challNum;
        }
    }

    /// <summary>
    /// Ignores m_RoundType and always returns the story station entry for the current station type
    /// and level index.
    /// </summary>
    public static Protocol.OneDStationInfo GetCurrentStationInfo()
    {
        Protocol.OneDStationInfo stationInf = null;
        if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
        {
            stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.astStaionInfo[m_LevelIndex];
        }
        else
        {
            stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stEliteStationInfo.astStaionInfo[m_LevelIndex];
        }
        return stationInf;
    }

    /// <summary>
    /// 当前选中关卡的挑战次数(不可读取)
    /// </summary>
    public static ushort GetCfgChallNum()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.SingleDStationCfg stationInf = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationInf = m_DWCfg.stNormalStationCfg.astStationCfgs[m_LevelIndex];
            }
            else
            {
                stationInf = m_DWCfg.stEliteStationCfg.astStationCfgs[m_LevelIndex];
            }
            return stationInf.wChallNum;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            return copyCfg.wChallNum;
        }

        return 0;
    }

    /// <summary>
    /// 当前选中的回合配置信息--不可读
    /// </summary>
    public static Protocol.RoundCfg GetRoundCfg()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.SingleDStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg.astStationCfgs[m_LevelIndex];
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg.astStationCfgs[m_LevelIndex];
            }

            return stationCfg.stRoundCfg;
         }
         // 副本
         else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
         {
             int iCopyTpe = (int)m_CopyTpe;
             Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
             Protocol.CopyLevelCfg levelCfg = copyCfg.astCopyLevelCfgs[m_LevelIndex];
             return levelCfg.stRoundCfg;
         }

         return null;        
    }

    /// <summary>
    /// 当前选中的回合对战对手的名字
    /// </summary>
    public static string GetRivalName()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.SingleDStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg.astStationCfgs[m_LevelIndex];
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg.astStationCfgs[m_LevelIndex];
            }
            // The rival name is stored as UTF-8 bytes in the round configuration and is decoded on
            // every call.
            return StringUtility.UTF8BytesToString(ref stationCfg.stRoundCfg.szRivalName);
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            Protocol.CopyLevelCfg levelCfg = copyCfg.astCopyLevelCfgs[m_LevelIndex];
            return StringUtility.UTF8BytesToString(ref levelCfg.stRoundCfg.szRivalName);
        }

        return null;        
    }

    /// <summary>
    /// 当前选中的回合的奖励项目
    /// </summary>
    public static Protocol.DRoundAwards GetRoundAwards()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.SingleDStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg.astStationCfgs[m_LevelIndex];
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg.astStationCfgs[m_LevelIndex];
            }
            return stationCfg.stDRoundAwards;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            Protocol.CopyLevelCfg levelCfg = copyCfg.astCopyLevelCfgs[m_LevelIndex];
            return levelCfg.stDRoundAwards;
        }

        return null;        
    }

    /// <summary>
    /// 当前选中的回合需要的汽油
    /// </summary>
    /// <returns></returns>
    public static ushort GetNeedFuel()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.SingleDStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg.astStationCfgs[m_LevelIndex];
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg.astStationCfgs[m_LevelIndex];
            }
            return stationCfg.wNeedFuel;

        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            return copyCfg.wNeedFuel;
        }

        return 0;
    }

    /// <summary>
    /// 购买次数所需要的红钻
    /// </summary>
    public static int GetChallBuyNeedRedDiamond()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.OneDStationInfo stationInf = null;
            Protocol.DStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.astStaionInfo[m_LevelIndex];
                stationCfg = m_DWCfg.stNormalStationCfg;
            }
            else
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stEliteStationInfo.astStaionInfo[m_LevelIndex];
                stationCfg = m_DWCfg.stEliteStationCfg;
            }
            // The bound check keeps the purchase count within the configured BuyCost entries.
            if (stationInf.bChallBuyNum < stationCfg.stChallBuyCfg.bBuyNum)
            {
                return stationCfg.stChallBuyCfg.BuyCost[stationInf.bChallBuyNum];
            }
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyInfo copyInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.astCopyInfo[iCopyTpe];
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            Protocol.CopyLevelCfg levelCfg = copyCfg.astCopyLevelCfgs[m_LevelIndex];
            if (copyInfo.bChallBuyNum < copyCfg.stChallBuyCfg.bBuyNum)
            {
                return copyCfg.stChallBuyCfg.BuyCost[copyInfo.bChallBuyNum];
            }
        }
        return 0;
    }

    /// <summary>
    /// 服务器端记录的当前购买次数
    /// </summary>
    public static byte GetChallBuyNum()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.OneDStationInfo stationInf = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.astStaionInfo[m_LevelIndex];
            }
            else
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stEliteStationInfo.astStaionInfo[m_LevelIndex];
            }
            return stationInf.bChallBuyNum;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyInfo copyInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.astCopyInfo[iCopyTpe];
            return copyInfo.bChallBuyNum;
        }

        return 0;
    }

    /// <summary>
    /// 更新服务器端记录的购买次数
    /// </summary>
    public static void SetChallBuyNum(byte buyNum)
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.OneDStationInfo stationInf = null;
            Protocol.DStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo.astStaionInfo[m_LevelIndex];
            }
            else
            {
                stationInf = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stEliteStationInfo.astStaionInfo[m_LevelIndex];
            }
            stationInf.bChallBuyNum = buyNum;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyInfo copyInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.astCopyInfo[iCopyTpe];
            copyInfo.bChallBuyNum = buyNum;
        }
    }

    /// <summary>
    /// 没购买一次应该补足的挑战次数
    /// </summary>
    public static int GetChallNumPerBuy()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.DStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg;
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg;
            }
            return stationCfg.stChallBuyCfg.bAddChall;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            return copyCfg.stChallBuyCfg.bAddChall;
        }
        return 0;
    }

    /// <summary>
    /// 当前选中的回合能购买的最大次数
    /// </summary>
    public static byte GetMaxChallBuyNum()
    {
        Protocol.DriftNobleInfo driftNobleCfg = ssVipData.GetDriftNobleInfo(ssVipData.m_DriftNobleVipLevel);
        if (driftNobleCfg != null)
        {
            // 剧本
            if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
            {
                return driftNobleCfg.bDailyBuyDriftStationEliteNum;
            }
            // 副本
            else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
            {
                int iCopyTpe = (int)m_CopyTpe;
                Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
                if (copyCfg.wGroupID == 0)
                {
                    return driftNobleCfg.bDailyResetSpecStationNum;
                }
                else if (copyCfg.wGroupID == 1)
                {
                    return driftNobleCfg.bDailyResetSpecMaterialStationNum;
                }
            }
        }

        return 0;        
    }

    /// <summary>
    /// 当前选中的回合能购买的燃料的最大次数
    /// </summary>
    public static byte GetMaxFuelBuyNum()
    {
        Protocol.DriftNobleInfo driftNobleCfg = ssVipData.GetDriftNobleInfo(ssVipData.m_DriftNobleVipLevel);
        if (driftNobleCfg != null)
        {
            return driftNobleCfg.bDailyBuyDriftEnergyNum;
        }
        return 0;
    }

    

    /// <summary>
    /// Decodes the UTF-8 title bytes of the selected story station or copy level. Other round types
    /// return an empty string.
    /// </summary>
    public static string GetTitle()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.SingleDStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg.astStationCfgs[m_LevelIndex];
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg.astStationCfgs[m_LevelIndex];
            }
            return StringUtility.UTF8BytesToString(ref stationCfg.szTitle);
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            Protocol.CopyLevelCfg levelCfg = copyCfg.astCopyLevelCfgs[m_LevelIndex];
            return StringUtility.UTF8BytesToString(ref levelCfg.szTitle);
        }
        
        return string.Empty;
    }

    /// <summary>
    /// Same lookup as GetTitle, but decodes the description bytes.
    /// </summary>
    public static string GetDesc()
    {
        // 剧本
        if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            Protocol.SingleDStationCfg stationCfg = null;
            if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
            {
                stationCfg = m_DWCfg.stNormalStationCfg.astStationCfgs[m_LevelIndex];
            }
            else
            {
                stationCfg = m_DWCfg.stEliteStationCfg.astStationCfgs[m_LevelIndex];
            }
            return StringUtility.UTF8BytesToString(ref stationCfg.szDesc);
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            int iCopyTpe = (int)m_CopyTpe;
            Protocol.DCopyCfg copyCfg = m_DWCfg.astDCopyCfgs[iCopyTpe];
            Protocol.CopyLevelCfg levelCfg = copyCfg.astCopyLevelCfgs[m_LevelIndex];
            return StringUtility.UTF8BytesToString(ref levelCfg.szDesc);
        }

        return string.Empty;
    }

    //----------------协议相关-----------------
    /// <summary>
    /// 拉取漂移世界配置数据
    /// </summary>
    public static void ReqDriftWorldCfg()
    {
        Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_REQ_GETGLOBALCFGPARA);
        Protocol.CSReqGetGlobalCfgPara msg = req.stMsgPara.stCSReqGetGlobalCfgPara;
        msg.ullFlag = 1ul << 22;// 漂移世界版本
        msg.dwVersionDriftWorldCfg = m_DWCfg.dwVersion;

        Network.Instance.SendCSMsg(ref req, ResDriftWorldCfg, null);
        MenuLoading.Create(string.Empty);
    }
    /// <summary>
    /// The loading overlay is released before any branch, so it closes on success, server error and
    /// transport failure alike.
    /// </summary>
    private static void ResDriftWorldCfg(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Succeeded)
        {
            Protocol.CSResGetGlobalCfgPara response = msg.stMsgPara.stCSResGetGlobalCfgPara;
            if (ssUtil.IsSuccessfulResponse(response.stResultInfo))
            {
                // The whole configuration object is replaced. Later reads through m_DWCfg see the
                // new data, but a reference a caller saved earlier still points to the old one.
                m_DWCfg = response.stDriftWorldCfg;
            }
            else
            {
                ErrorHandler(response.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }








    /// <summary>
    /// 请求购买挑战次数
    /// </summary>
    public static void ReqBuyDriftChallNum(Protocol.ENMDRIFTROUNDTYPE rtype, byte bSubType, ushort stationID, uint realRedTrophy, uint realTrophy)
    {
        ssLogger.Log("ReqBuyDriftChallNum");
        Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_REQ_BUYDRIFTCHALLNUM);
        Protocol.CSReqBuyDriftChallNum msg = req.stMsgPara.stCSReqBuyDriftChallNum;
        msg.bRoundType = (byte)rtype;
        msg.bSubType = bSubType;
        msg.wID = stationID;
        msg.dwNeedTrophy = realTrophy;
        msg.dwNeedRedTrophy = realRedTrophy;

        Network.Instance.SendCSMsg(ref req, ResBuyDriftChallNum, null);
        MenuLoading.Create(string.Empty);
    }
    private static void ResBuyDriftChallNum(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Succeeded)
        {
            Protocol.CSResBuyDriftChallNum response = msg.stMsgPara.stCSResBuyDriftChallNum;
            if (ssUtil.IsSuccessfulResponse(response.stResultInfo))
            {
                // The remaining challenge count is taken from the server's value rather than
                // worked out on the client.
                SetInfoChallNum(response.dwCurChallNum);
                // The purchase count is advanced locally by one. It is a byte, so 255 plus 1 wraps
                // to 0.
                SetChallBuyNum((byte)(GetChallBuyNum() + 1));
                // Money spent is applied from the response's usage array, then the level detail
                // and top navigation menus are refreshed to show the new counts.
                ssPlayerInfo.Instance.UpdateMoneyInfo(response.stMoneyUseInfoArray);

                MenuComponent<MenuLvDetail>.Refresh();
                MenuComponent<dwMenuTopNav>.Refresh();
            }
            else
            {
                ErrorHandler(response.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }






    /// <summary>
    /// Shows a server error to the player; a null error is ignored. A configuration version
    /// mismatch gets an OK/Cancel popup whose OK calls ReqDriftWorldCfg to fetch the configuration
    /// again. Every other code shows the localized tip text in a single-button popup.
    /// </summary>
    private static void ErrorHandler(Protocol.PromptInfo errorInfo)
    {
        if (errorInfo != null)
        {
            string tipsContent = ssUtil.GetTipsString(errorInfo);
            switch((Protocol.ENMCLIENTERRORCODE)errorInfo.wID)
            {
            case Protocol.ENMCLIENTERRORCODE.ECE_READDWCFGVER_DIFF:
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ReqDriftWorldCfg, null, Localization.instance.Get("ReqDriftWorldCfgFail"));
                break;
            default:
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, tipsContent);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 获得相同奖品的站点
    /// </summary>
    public static List<int> GetLevelsByAward(Protocol.ENMDRIFTSTATIONTYPE _type, uint _itemID)
    {
        List<int> lstReturn = new List<int>();

        Protocol.DStationCfg cfg = null;
        if (_type == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
        {
            cfg = m_DWCfg.stNormalStationCfg;
        }
        else 
        {
            cfg = m_DWCfg.stEliteStationCfg;
        }
        if (cfg != null)
        {
            // The loop is bounded by wStationNum, not by the array length, so only configured
            // entries are scanned.
            for (int i = 0; i < cfg.wStationNum; i++ )
            {
                Protocol.SingleDStationCfg singleCfg = cfg.astStationCfgs[i];
                if (singleCfg != null)
                {
                    for (int j = 0; j < singleCfg.stDRoundAwards.bGroupNum; j++)
                    {
                        if (_itemID == singleCfg.stDRoundAwards.astDAwardGroup[j].astAwardItem[0].dwItemID)
                        {
                            lstReturn.Add(i);
                            break;
                        }
                    }
                }
                // 最多返回列表为3
                if(lstReturn.Count >= 3)
                {
                    break;
                }
            }
        }
        return lstReturn;
    }

    /// <summary>
    /// Bounds-checked access to one station's configuration. A negative index, or one at or beyond
    /// wStationNum, returns null instead of indexing.
    /// </summary>
    public static Protocol.SingleDStationCfg GetSingleStationCfg(Protocol.ENMDRIFTSTATIONTYPE _type, int _stationIndex)
    {
        Protocol.DStationCfg cfg = null;
        if (_type == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
        {
            cfg = m_DWCfg.stNormalStationCfg;
        }
        else
        {
            cfg = m_DWCfg.stEliteStationCfg;
        }
        if(cfg != null && _stationIndex >= 0 && _stationIndex < cfg.wStationNum)
        {
            return cfg.astStationCfgs[_stationIndex];
        }
        return null;
    }

    /// <summary>
    /// A station is open when its index lies between 0 and the furthest playable station from
    /// GetStationCanPlay, both inclusive.
    /// </summary>
    public static bool IsStationOpened(Protocol.ENMDRIFTSTATIONTYPE _type, int _stationIndex)
    {
        if(_stationIndex >= 0 && _stationIndex <= GetStationCanPlay(_type))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the drift-world item bag has room. When it is full, it shows an OK/Cancel
    /// popup whose OK opens the car trunk view, and returns false.
    /// </summary>
    public static bool CheckItemFull()
    {
        if (ssBagCapacityMgr.IsDriftWorldItemBagFull())
        {
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnJumpTrunk, null, Localization.instance.Get("dwMailDriftWorldItemBagFull"));
            return false;
        }
        return true;
    }
 
    /// <summary>
    /// Stores the current garage UI state in dwMenuTopNav.m_StateFrom before switching to the trunk
    /// state.
    /// </summary>
    private static void OnJumpTrunk()
    {
        dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CAR_TRUNK);
    }

    /// <summary>
    /// Picks the screen to show after a match: level select for story rounds, the copy screen for
    /// copies, and the drift-world home for anything else.
    /// </summary>
    public static ViewGarage.UIState GetNextUIStateOnEndGame()
    {
        ViewGarage.UIState nextUIState = ViewGarage.UIState.DRIFTWORLD_HOME;
        // 剧本
        if(m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_STORY)
        {
            nextUIState = ViewGarage.UIState.MENU_LV_SELECT;
        }
        // 副本
        else if (m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_DRIFTROUNDTYPE_COPY)
        {
            nextUIState = ViewGarage.UIState.DRIFTWORLD_COPY;
        }

        return nextUIState;
    }

    /// <summary>
    /// Any type other than normal maps to the elite configuration.
    /// </summary>
    public static Protocol.DStationCfg GetStationCfg(Protocol.ENMDRIFTSTATIONTYPE type)
    {
        if(type == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
        {
            return m_DWCfg.stNormalStationCfg;
        }
        else
        {
            return m_DWCfg.stEliteStationCfg;
        }
    }

    /// <summary>
    /// Any type other than normal maps to the player's elite progress.
    /// </summary>
    public static Protocol.DStationInfo GetStationInfo(Protocol.ENMDRIFTSTATIONTYPE type)
    {
        if (type == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
        {
            return ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo;
        }
        else
        {
            return ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stEliteStationInfo;
        }
    }

    /// <summary>
    /// Finds the highest normal-station index that belongs to the chapter and treats the chapter as
    /// cleared once wCurStation has reached it. Example: if chapter 2 covers indexes 10 to 14, it
    /// is clear when wCurStation is at least 14. When no station matches, the index stays 0, so the
    /// chapter counts as clear. Missing info or configuration returns false.
    /// </summary>
    static bool IsNormalChapterClear(int _chapterID)
    {
        Protocol.DStationInfo stationInfo = GetStationInfo(Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL);
        Protocol.DStationCfg stationCfg = GetStationCfg(Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL);
        if (stationInfo != null && stationCfg != null)
        {
            int iMaxStationID = 0;
            for (int i = 0; i < stationCfg.wStationNum; i++)
            {
                if(_chapterID == stationCfg.astStationCfgs[i].bChapterID && i > iMaxStationID)
                {
                    iMaxStationID = i;
                }
            }

            return stationInfo.wCurStation >= iMaxStationID;
        }
        return false;
    }

    /// <summary>
    /// An elite chapter is playable once the normal chapter with the same id is clear.
    /// </summary>
    public static bool CanEliteChapterPlay(byte _eliteChapter)
    {
        return IsNormalChapterClear(_eliteChapter);
    }

    /// <summary>
    /// Walks chapters from 0 and keeps the last one whose car-level limit the team level meets,
    /// stopping at the first that fails. Example: limits 1, 5 and 10 with team level 7 give chapter
    /// 1. The result is 0 both when only chapter 0 passes and when none does.
    /// </summary>
    private static int GetNormalChapterCanPlay(int _teamLv)
    {
        int iChapter = 0;
        Protocol.DStationCfg stationCfg = GetStationCfg(Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL);
        if (stationCfg != null)
        {
            for (int i = 0; i < stationCfg.bChapterNum; i++)
            {
                if (ssPlayerInfo.dwCarTeamLv >= GetCarLevelLimit(i))
                {
                    iChapter = i;
                }
                else
                {
                    break;
                }
            }
        }

        return iChapter;
    }

    /// <summary>
    /// Returns the unlock level of the first normal station whose chapter id matches, so each
    /// chapter's gate comes from its earliest configured station. It returns 0 when no station has
    /// that chapter.
    /// </summary>
    public static int GetCarLevelLimit(int _chapter)
    {
        Protocol.DStationCfg stationCfg = m_DWCfg.stNormalStationCfg;
        if (stationCfg != null)
        {
            for (int i = 0; i < stationCfg.wStationNum; i++)
            {
                if (_chapter == stationCfg.astStationCfgs[i].bChapterID)
                {
                    return stationCfg.astStationCfgs[i].stRoundCfg.bUnlockLevel;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Compares the argument with wStationID, not with the array position, and returns that
    /// station's chapter. It returns 0 when nothing matches.
    /// </summary>
    public static int GetChapterIDByStationID(Protocol.ENMDRIFTSTATIONTYPE type, int _stationID)
    {
        Protocol.DStationCfg stationCfg = GetStationCfg(type);
        for (int i = 0; i < stationCfg.wStationNum; i++)
        {
            if (stationCfg.astStationCfgs[i].wStationID == _stationID)
            {
                return stationCfg.astStationCfgs[i].bChapterID;
            }
        }

        return 0;
    }

    /// <summary>
    /// Convenience wrapper that returns only the station half of GetStationProcess.
    /// </summary>
    public static int GetStationCanPlay(Protocol.ENMDRIFTSTATIONTYPE type)
    {
        int iChapterCanPlay = 0;
        int iStationCanPlay = 0;
        GetStationProcess(type, ref iChapterCanPlay, ref iStationCanPlay);

        return iStationCanPlay;
    }

    /// <summary>
    /// Convenience wrapper that returns only the chapter half of GetStationProcess.
    /// </summary>
    public static int GetChapterCanPlay(Protocol.ENMDRIFTSTATIONTYPE type)
    {
        int iChapterCanPlay = 0;
        int iStationCanPlay = 0;
        GetStationProcess(type, ref iChapterCanPlay, ref iStationCanPlay);

        return iChapterCanPlay;
    }

    /// <summary>
    /// Works out the furthest playable station and chapter. It starts from the player's wCurStation
    /// and its chapter, then considers the next station. If that station is a different one, the
    /// player may advance to it when the gate is met: for normal stations, team level against the
    /// chapter's car-level limit; for elite stations, clearance of the matching normal chapter. In
    /// that case the chapter is finally capped by the highest normal chapter the team level allows.
    /// </summary>
    public static void GetStationProcess(Protocol.ENMDRIFTSTATIONTYPE type, ref int _chapterCanPay, ref int _stationCanPlay)
    {
        Protocol.DStationInfo stationInfo = GetStationInfo(type);
        Protocol.DStationCfg stationCfg = GetStationCfg(type);

        _stationCanPlay = stationInfo.wCurStation;
        _chapterCanPay = GetChapterIDByStationID(type, _stationCanPlay);
        int iTempStationID = stationInfo.wCurStation + 1;
        // The candidate is clamped to the last configured index. Example: wStationNum 20 and
        // wCurStation 19 give candidate 19, which equals the current station, so nothing advances
        // and no chapter cap is applied.
        iTempStationID = iTempStationID < stationCfg.wStationNum ? iTempStationID : stationCfg.wStationNum - 1;

        int iTempChapterID = GetChapterIDByStationID(type, iTempStationID);
        if (iTempStationID != _stationCanPlay)
        {
            bool bAblePlayNormal = type == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL && ssPlayerInfo.dwCarTeamLv >= GetCarLevelLimit(iTempChapterID);
            bool bAblePlayElite = type == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_ELITE && CanEliteChapterPlay((byte)iTempChapterID);
            
            if (bAblePlayNormal || bAblePlayElite)
            {
                _stationCanPlay = iTempStationID;

                if (iTempChapterID != _chapterCanPay)
                {
                    _chapterCanPay = iTempChapterID;
                }
            }
            
            // This cap applies to elite stations too and runs even when the candidate was not
            // reached.
            _chapterCanPay = Math.Min(_chapterCanPay, GetNormalChapterCanPlay(ssPlayerInfo.dwCarTeamLv));
        }
    }

    /// <summary>
    /// Decides whether a level of a chapter should be listed for the current station type. The
    /// chapter must pass its gate: car-level limit for normal, normal-chapter clearance for elite.
    /// Then the level must be at most wCurStation + 1 when more than one station exists, or at most
    /// wCurStation when there is exactly one. Example: wCurStation 4 with ten stations shows levels
    /// up to 5.
    /// </summary>
    public static bool CanShowLevel(byte _chapter, ushort _level2Show)
    {
        Protocol.DStationInfo stationInfo = GetStationInfo(m_StationType);
        if (m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATION_NORMAL)
        {
            return ssPlayerInfo.dwCarTeamLv >= GetCarLevelLimit(_chapter) && 
                ((stationInfo.wCurStation + 1 >= _level2Show && stationInfo.wStationNum > 1) 
                || (stationInfo.wCurStation >= _level2Show && stationInfo.wStationNum == 1));
        }
        else
        {
            return CanEliteChapterPlay((byte)_chapter) &&
                ((stationInfo.wCurStation + 1 >= _level2Show && stationInfo.wStationNum > 1)
                || (stationInfo.wCurStation >= _level2Show && stationInfo.wStationNum == 1));
        }
    }

    /// <summary>
    /// Reports whether elite stations are still locked. That is the case when the elite unlock
    /// limit is above the player's current normal station and is a valid normal-station index. When
    /// locked, it also shows a fade tip naming the chapter to reach. Missing player info or a limit
    /// at or beyond the station count returns false without a tip.
    /// </summary>
    public static bool IsEliteLevelLocked()
    {
        if(ssPlayerInfo.m_SelfPlayerBaseInfo != null)
        {
            Protocol.DStationInfo normalInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.stNormalStationInfo;
            Protocol.DStationCfg normalCfg = m_DWCfg.stNormalStationCfg;
            ushort eliteUnlockLimit = m_DWCfg.stEliteStationCfg.wUnlockLimit;

            if (normalInfo != null && normalCfg != null && 
                eliteUnlockLimit > normalInfo.wCurStation && eliteUnlockLimit < normalCfg.wStationNum)
            {
                // Chapter ids start at 0, so one is added to show a 1-based chapter number in the
                // tip.
                DialogFadeInOut.CreateFadeDialog(ViewGarage.Instance.transform,
                                                string.Format(Localization.instance.Get("dwEliteUnlockTip"), normalCfg.astStationCfgs[eliteUnlockLimit].bChapterID + 1),
                                                0.5f, 1f, 0.5f);
                return true;
            }
        }
        return false;
    }
}
