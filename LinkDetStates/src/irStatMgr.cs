/*
 * Gathers per-race statistics about the local player's vehicle for the server: movement, ranking,
 * items, skills, buffers and hits. Two records are kept. m_CurRacerInfo covers one checkpoint
 * period: irGetCheckPointData completes it, and irResetCheckPointData starts the next period from
 * its distance and time. m_STAntiMultiData adds up over the whole race and is copied into a
 * caller's object by irGetAntiMultiData. Update drives the per-frame counting, and the On*
 * callbacks add event counts. Times, speeds and distances are mostly stored as uint thousandths
 * through F2UI.
 */
using UnityEngine;
using Protocol;
using System;

public class irStatMgr
{
    /// <summary>
    /// Single shared instance, set by Create and cleared by Destroy; callers reach the manager only
    /// through it.
    /// </summary>
    public static irStatMgr Instance;
    /// <summary>
    /// Captured once in the constructor, so the player vehicle must exist before Create is called,
    /// and a later replacement of ssPlayerVehicle.Instance is not seen.
    /// </summary>
    private ssPlayerVehicle player;

    /// <summary>
    /// Statistics for the current checkpoint period; irResetCheckPointData swaps in a fresh object
    /// each period.
    /// </summary>
    private CurRacerInfo _CurRacerInfo = null;
    [HideInInspector]
    public CurRacerInfo m_CurRacerInfo
    {
        // Created lazily on first read, so callers never get null even before the first reset.
        get
        {
            if(_CurRacerInfo == null)
            {
                _CurRacerInfo = new CurRacerInfo();
            }
            return _CurRacerInfo;
        }
        set
        {
            _CurRacerInfo = value;
        }
    }

    //**********************以KEY框为单位***********************//
    //反外挂key统计数据
    private STAntiMultiData _STAntiMultiData = null;
    [HideInInspector]
    public STAntiMultiData m_STAntiMultiData
    {
        // Created lazily like m_CurRacerInfo; this record is not replaced by checkpoint resets, so
        // its counters run for the whole race.
        get
        {
            if(_STAntiMultiData == null)
            {
                _STAntiMultiData = new STAntiMultiData();
            }
            return _STAntiMultiData;
        }
        set
        {
            _STAntiMultiData = value;
        }
    }

    /// <summary>
    /// Real time of the last Update; zero means Update has not run yet.
    /// </summary>
    [HideInInspector]
    private float LastRealtimeSinceStartup = 0.0f;
    private float LastFrameDistance = 0.0f;  //上一帧的行驶距离
    private float LastSteerValue = 0.0f;  //上一帧的转向值
    [HideInInspector]
    private int playerLastRank = 0;  //上一帧 玩家排名

    /// <summary>
    /// Frames left in the friction debounce window: OnHostFriction sets it to 2 and each Update
    /// lowers it by one until it reaches 0.
    /// </summary>
    private int irLastFrictionState = 0;

    public irStatMgr()
    {
        player = ssPlayerVehicle.Instance;
    }

    /// <summary>
    /// Returns scaled frame time in seconds; all "time spent in state X" totals in this class add
    /// this value per frame.
    /// </summary>
    public float GetRealTimeDelta()
    {
        //根据帧数进行统计
        return Time.deltaTime;
    }

    #region 出鉴定的数据统计方法

    /// <summary>
    /// 每一个逻辑帧计算驾驶员移动速度
    /// </summary>
    public void irUpdateSpeedData()
    {
        // update speed
        float vz = Mathf.Max(0.0f, player.GetVelocity().z);

        // Forward speed along z in thousandths. A negative vz is clamped to 0 before the cast to
        // uint, so backward motion counts as zero speed.
        m_CurRacerInfo.dwMaxSpeed = (uint)Mathf.Max(m_CurRacerInfo.dwMaxSpeed, F2UI(vz));
        // dwMinSpeed starts each period at UInt32.MaxValue (see irResetCheckPointData), so the
        // first frame's speed replaces it.
        m_CurRacerInfo.dwMinSpeed = (uint)Mathf.Min(m_CurRacerInfo.dwMinSpeed, F2UI(vz));

        // Distance covered this frame is the change in the world's total distance since the
        // previous call.
        float curDistance = ssGameWorld.Instance.fCurDistance;
        float frameDistance = curDistance - LastFrameDistance;
        // A drop in total distance is treated as no movement, so it cannot lower the minimum below
        // zero.
        if (frameDistance < 0)
        {
            frameDistance = 0.0f;
        }
        m_CurRacerInfo.dwMinFrameDistance = (uint)Mathf.Min(m_CurRacerInfo.dwMinFrameDistance, F2UI(frameDistance));
        m_CurRacerInfo.dwMaxFrameDistance = (uint)Mathf.Max(m_CurRacerInfo.dwMaxFrameDistance, F2UI(frameDistance));
        // Keeps the largest frame time seen in the period, in thousandths: a 0.05 s frame stores
        // 50.
        m_CurRacerInfo.dwPerFrameDeltaTime = (uint)Mathf.Max(m_CurRacerInfo.dwPerFrameDeltaTime, F2UI(Time.deltaTime));

        LastFrameDistance = curDistance;
        // Compares raw forward speed with the vehicle's limit; each frame above it adds that
        // frame's time in thousandths to the race-wide over-speed total.
        if (vz > (player.MaxSpeed * player.MaxSpeedFactorLimit))
        {
            // update over speed time
            m_STAntiMultiData.dwPVPOverSpeedTimeTotal += F2UI(GetRealTimeDelta());
        }
    }

    /// <summary>
    /// Runs from Update each frame: it adds catch-up time in thousandths and counts frames for the
    /// current period.
    /// </summary>
    private void irUpdateCheckPointData()
    {
        // update in catch up time
        if (player.CatchingUpStatus)
        {
            m_CurRacerInfo.dwWindAccelerateTime += F2UI(GetRealTimeDelta());
        }

        // frame count
        m_CurRacerInfo.dwClientUpdateFrameNum++;
    }

    /// <summary>
    /// 取得每帧的统计数据 发给服务器
    /// </summary>
    public CurRacerInfo irGetCheckPointData()
    {
        // used for next check point
        m_CurRacerInfo.dwCurDistance = (uint)ssGameWorld.Instance.fCurDistance;
        // Race time since the countdown began, in thousandths; irResetCheckPointData carries it
        // into the next period as dwLastCheckGameTime.
        m_CurRacerInfo.dwGameTime = F2UI(irItemRaceInfo.GetTimeSinceCountDownBegin());

        //计算当前数据组中所包含的平均速度
        float distance = ssGameWorld.Instance.fCurDistance - m_CurRacerInfo.dwLastCheckDistance;
        // The last check distance is the truncated whole-unit dwCurDistance from the previous
        // period. The last check time is converted back from stored units by dividing by
        // SYNC_FLOAT_PRICISE, so both operands of each subtraction are in the same units.
        float deltaTime = irItemRaceInfo.GetTimeSinceCountDownBegin() - ((float)m_CurRacerInfo.dwLastCheckGameTime / irItemRaceInfo.SYNC_FLOAT_PRICISE);

        // Average speed over the period in thousandths: 300 units covered in 10 s gives 30, stored
        // as 30000.
        m_CurRacerInfo.dwAvgSpeed = F2UI(distance / deltaTime);

        // 数据组验证用序列号
        m_CurRacerInfo.dwCurInfoSeq++;

        // send to server
        return m_CurRacerInfo;
    }

    /// <summary>
    /// 重置统计数据
    /// </summary>
    public void irResetCheckPointData()
    {
        // Should be called after irGetCheckPointData, because it copies the finished period's end
        // distance and time into the new period's starting values.
        CurRacerInfo lastInfo = m_CurRacerInfo;
        m_CurRacerInfo = new CurRacerInfo();

        if (lastInfo != null)
        {
            m_CurRacerInfo.dwLastCheckDistance = lastInfo.dwCurDistance;
            m_CurRacerInfo.dwLastCheckGameTime = lastInfo.dwGameTime;
        }

        // 每个统计周期的初始值
        m_CurRacerInfo.dwMinSpeed = UInt32.MaxValue;
        m_CurRacerInfo.dwMinFrameDistance = UInt32.MaxValue;

        // 持有技能数目
        foreach (Protocol.IR_PLAYER_SKILL irSkill in player.irPlayerSkill)
        {
            // Counts the filled skill slots; empty slots hold IR_PLAYER_SKILL_NONE and are
            // skipped.
            if (irSkill != Protocol.IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE)
            {
                m_CurRacerInfo.bSkillNum++;
            }
        }
    }

    /// <summary>
    /// 获得反作弊数据
    /// </summary>
    /// <param name="_antiMultiData"></param>
    public void irGetAntiMultiData(STAntiMultiData _antiMultiData)
    {
        // With a null target nothing is written, including the refreshed totals below.
        if (_antiMultiData != null)
        {
            #region AntiMultiData
            // 游戏总时间
            m_STAntiMultiData.dwTotalGameTime = F2UI(irItemRaceInfo.GetTimeSinceCountDownBegin());
            // 跑道长度
            m_STAntiMultiData.dwPVPRoadLength = F2UI(irItemRaceManager.Instance.FinishDistance);
            // 道具统计类型数字
            m_STAntiMultiData.bPropStatNum = 5;
            // 技能统计类型数字
            m_STAntiMultiData.bSkillStatNum = 7;

            // 技能统计类型数组，进行ID枚举化，填充此array数据
            for (int i = ((int)(Protocol.IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE) + 1);
                i < 8;
                i++)
            {
                // Slot arithmetic maps an enum value to a zero-based slot: the value one above
                // NONE lands in slot 0. The same mapping is used by every callback that indexes
                // astSkillStatInfo or astPropStat.
                Protocol.IR_PLAYER_SKILL _skill = (Protocol.IR_PLAYER_SKILL)(Protocol.IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE + i); //枚举ID
                int _arrayIndex = (int)_skill - (int)Protocol.IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE - 1;
                Protocol.SkillStatInfo skillStatInfo = m_STAntiMultiData.astSkillStatInfo[_arrayIndex];
                skillStatInfo.bSkillID = (Byte)_skill; //填充数组
            }

            // 道具统计类型数组，进行ID枚举化，填充此array数据
            for (int i = ((int)(Protocol.IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE) + 1);
                i < 6;
                i++)
            {
                Protocol.IR_ITEM_TYPE _item = (Protocol.IR_ITEM_TYPE)(Protocol.IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE + i); //枚举ID
                int _arrayIndex = (int)_item - (int)Protocol.IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE - 1;
                Protocol.PropStatInfo propStatInfo = m_STAntiMultiData.astPropStat[_arrayIndex];
                propStatInfo.bPropID = (Byte)_item; //填充数组
            }

            // From here every race-wide field is copied from the internal record into the caller's
            // object; a field added to STAntiMultiData is not sent unless it is also copied here.
            _antiMultiData.bUsePropNum = m_STAntiMultiData.bUsePropNum;
            _antiMultiData.bPickPropNum = m_STAntiMultiData.bPickPropNum;
            _antiMultiData.dwMaxSpeed = m_STAntiMultiData.dwMaxSpeed;
            _antiMultiData.dwMinSpeed = m_STAntiMultiData.dwMinSpeed;
            _antiMultiData.wBeAttackByMissleNum = m_STAntiMultiData.wBeAttackByMissleNum;
            _antiMultiData.wBeAttackByTurtleNum = m_STAntiMultiData.wBeAttackByTurtleNum;
            _antiMultiData.dwTotalGameTime = m_STAntiMultiData.dwTotalGameTime;
            _antiMultiData.bPropStatNum = m_STAntiMultiData.bPropStatNum;
            // Arguments are internal array first, caller's array second; the helper copies element
            // fields from its first parameter into its second.
            CopyPropStatInfoArray(m_STAntiMultiData.astPropStat, _antiMultiData.astPropStat);
            _antiMultiData.bSkillStatNum = m_STAntiMultiData.bSkillStatNum;
            CopySkillStatInfo(m_STAntiMultiData.astSkillStatInfo, _antiMultiData.astSkillStatInfo);
            _antiMultiData.dwPVPctrlCount = m_STAntiMultiData.dwPVPctrlCount;
            _antiMultiData.dwPVPLeftskillCount = m_STAntiMultiData.dwPVPLeftskillCount;
            _antiMultiData.dwPVPRightskillCount = m_STAntiMultiData.dwPVPRightskillCount;
            _antiMultiData.dwPVPUpItemCount = m_STAntiMultiData.dwPVPUpItemCount;
            _antiMultiData.dwPVPspeedMax = m_STAntiMultiData.dwPVPspeedMax;
            _antiMultiData.dwPVPRaceLength = m_STAntiMultiData.dwPVPRaceLength;
            _antiMultiData.dwPVPRoadLength = m_STAntiMultiData.dwPVPRoadLength;
            _antiMultiData.dwPVPQTEShotTime = m_STAntiMultiData.dwPVPQTEShotTime;
            _antiMultiData.bPVPQTEShotLevel = m_STAntiMultiData.bPVPQTEShotLevel;
            _antiMultiData.dwPVPQTEEffect = m_STAntiMultiData.dwPVPQTEEffect;
            _antiMultiData.dwPVPQTETimeTotal = m_STAntiMultiData.dwPVPQTETimeTotal;
            _antiMultiData.dwPVP1stKeep = m_STAntiMultiData.dwPVP1stKeep;
            _antiMultiData.dwPVP2ndKeep = m_STAntiMultiData.dwPVP2ndKeep;
            _antiMultiData.dwPVP3rdKeep = m_STAntiMultiData.dwPVP3rdKeep;
            _antiMultiData.dwPVP4thKeep = m_STAntiMultiData.dwPVP4thKeep;
            _antiMultiData.dwPVPHurryMaxEffect = m_STAntiMultiData.dwPVPHurryMaxEffect;
            _antiMultiData.dwPVPHurryTimeTotal = m_STAntiMultiData.dwPVPHurryTimeTotal;
            _antiMultiData.dwPVPOvertakeTotal = m_STAntiMultiData.dwPVPOvertakeTotal;
            _antiMultiData.dwPVPAtOvertakeTotal = m_STAntiMultiData.dwPVPAtOvertakeTotal;
            _antiMultiData.dwPVPDeformationSkillTimeTotal1 = m_STAntiMultiData.dwPVPDeformationSkillTimeTotal1;
            _antiMultiData.dwPVPNO2TimeMax = m_STAntiMultiData.dwPVPNO2TimeMax;
            _antiMultiData.dwPVPNO2TimeTotal = m_STAntiMultiData.dwPVPNO2TimeTotal;
            _antiMultiData.wPVPMineMakeMax = m_STAntiMultiData.wPVPMineMakeMax;
            _antiMultiData.wPVPMineMakecountTotal = m_STAntiMultiData.wPVPMineMakecountTotal;
            _antiMultiData.wPVPSkillMisscount1 = m_STAntiMultiData.wPVPSkillMisscount1;
            _antiMultiData.wPVPSkillMisscount2 = m_STAntiMultiData.wPVPSkillMisscount2;
            _antiMultiData.wPVPSkillMisscount3 = m_STAntiMultiData.wPVPSkillMisscount3;
            _antiMultiData.wPVPSkillMisscount4 = m_STAntiMultiData.wPVPSkillMisscount4;
            _antiMultiData.wPVPItemMisscount1 = m_STAntiMultiData.wPVPItemMisscount1;
            _antiMultiData.wPVPItemMisscount2 = m_STAntiMultiData.wPVPItemMisscount2;
            _antiMultiData.wPVPItemMisscount3 = m_STAntiMultiData.wPVPItemMisscount3;
            _antiMultiData.wPVPItemMisscount4 = m_STAntiMultiData.wPVPItemMisscount4;
            _antiMultiData.wPVPSkillHitTotal1 = m_STAntiMultiData.wPVPSkillHitTotal1;
            _antiMultiData.wPVPSkillHitTotal2 = m_STAntiMultiData.wPVPSkillHitTotal2;
            _antiMultiData.wPVPSkillAtHitTotal1 = m_STAntiMultiData.wPVPSkillAtHitTotal1;
            _antiMultiData.wPVPSkillAtHitTotal2 = m_STAntiMultiData.wPVPSkillAtHitTotal2;
            _antiMultiData.wPVPRoadBlockCount1 = m_STAntiMultiData.wPVPRoadBlockCount1;
            _antiMultiData.wPVPRoadBlockCount2 = m_STAntiMultiData.wPVPRoadBlockCount2;
            _antiMultiData.wPVPSlowDownCount = m_STAntiMultiData.wPVPSlowDownCount;
            _antiMultiData.dwPVPOverSpeedTimeTotal = m_STAntiMultiData.dwPVPOverSpeedTimeTotal;
            #endregion
        }
    }

    /// <summary>
    /// Copies each element's fields from the first array into the second, in place; on a length
    /// mismatch it logs and copies nothing.
    /// </summary>
    private void CopyPropStatInfoArray(PropStatInfo[] _dest, PropStatInfo[] _src)
    {
        if (_src.Length != _dest.Length)
        {
            ssLogger.LogErrorFinalDistribution("copy prop stat info failed");
            return;
        }
        for (int i = 0, to = _src.Length; i < to; i++)
        {
            _src[i].bPropID = _dest[i].bPropID;
            _src[i].wPickUpNum = _dest[i].wPickUpNum;
            _src[i].wUsePropNum = _dest[i].wUsePropNum;
            _src[i].dwEffectInfo = _dest[i].dwEffectInfo;
            _src[i].wTotalHitCount = _dest[i].wTotalHitCount;
            _src[i].wTotalEffectCount = _dest[i].wTotalEffectCount;
            _src[i].wBeHitCount = _dest[i].wBeHitCount;
            _src[i].wBeEffectCount = _dest[i].wBeEffectCount;
        }
    }

    /// <summary>
    /// Same direction as CopyPropStatInfoArray: fields go from the first array into the second,
    /// including the nested stEffectInfo values, and nothing is copied when lengths differ.
    /// </summary>
    private void CopySkillStatInfo(SkillStatInfo[] _dest, SkillStatInfo[] _src)
    {
        if (_src.Length != _dest.Length)
        {
            ssLogger.LogErrorFinalDistribution("copy skill stat info failed");
            return;
        }
        for (int i = 0, to = _src.Length; i < to; i++)
        {
            _src[i].bSkillID = _dest[i].bSkillID;
            _src[i].wUseNum = _dest[i].wUseNum;
            _src[i].wTotalHitCount = _dest[i].wTotalHitCount;
            _src[i].wTotalEffectCount = _dest[i].wTotalEffectCount;
            _src[i].stEffectInfo.dwSkillEffect1 = _dest[i].stEffectInfo.dwSkillEffect1;
            _src[i].stEffectInfo.dwSkillEffect2 = _dest[i].stEffectInfo.dwSkillEffect2;
            _src[i].stEffectInfo.dwSkillEffect3 = _dest[i].stEffectInfo.dwSkillEffect3;
            _src[i].stEffectInfo.dwMaxEffectTime = _dest[i].stEffectInfo.dwMaxEffectTime;
            _src[i].stEffectInfo.dwTotalEffectTime = _dest[i].stEffectInfo.dwTotalEffectTime;
            _src[i].wBeHitCount = _dest[i].wBeHitCount;
            _src[i].wBeEffectCount = _dest[i].wBeEffectCount;
        }
    }

    #endregion

    #region 出鉴定的数据统计回调方法

    /// <summary>
    /// 通知玩家QTE结果
    /// </summary>
    /// <param name="result"></param>
    public void OnQTEResult(IR_RACESTART_QTERESULT result)
    {
        // Records when the start QTE resolved, in thousandths since the countdown began, and the
        // result as a byte.
        m_STAntiMultiData.dwPVPQTEShotTime = F2UI(irItemRaceInfo.GetTimeSinceCountDownBegin());
        m_STAntiMultiData.bPVPQTEShotLevel = (Byte)result;
        // The effect value is recorded only if the start nitro buffer exists; otherwise the
        // previous dwPVPQTEEffect remains.
        irStartNitroBuffer nitroBuffer = (ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_IR_SKILL_START_NITRO) as irStartNitroBuffer);
        if(nitroBuffer != null)
        {
            m_STAntiMultiData.dwPVPQTEEffect = F2UI(nitroBuffer.AddtionalAccel);
        }
    }
    #endregion

    public static void Create()
    {
        Instance = new irStatMgr();
    }

    public static void Destroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Per-frame entry point: it updates the checkpoint counters and the race-wide counters, then
    /// advances the friction debounce.
    /// </summary>
    public void Update()
    {
        // On the first call the previous real time is seeded with the current one.
        if (LastRealtimeSinceStartup == 0.0f)
        {
            LastRealtimeSinceStartup = Time.realtimeSinceStartup;
        }

        irUpdateCheckPointData();
        irUpdateAntiData();

        //update last real elapse time
        LastRealtimeSinceStartup = Time.realtimeSinceStartup;

        // statistic friction data
        if(irLastFrictionState > 0)
        {
            irLastFrictionState--;
        }
    }

    /// <summary>
    /// Debounces slow-down counting: contact counts only when the window has expired, then the
    /// window is reset to 2. Trace: friction, Update, friction again counts once, because the state
    /// is 1 at the second call. The count resumes after two Updates without friction bring the
    /// state back to 0.
    /// </summary>
    public void OnHostFriction()
    {
        if(irLastFrictionState <= 0)
        {
            m_STAntiMultiData.wPVPSlowDownCount++;
        }
        
        irLastFrictionState = 2;
    }

    /// <summary>
    /// Starts the race-wide minimum at the largest uint and opens the first checkpoint period.
    /// </summary>
    public void OnInitParam(STPVPPlayerGameData param)
    {
        m_STAntiMultiData.dwMinSpeed = uint.MaxValue;
        irResetCheckPointData();
    }

    /// <summary>
    /// Counts an item use in both records and in the item's own slot.
    /// </summary>
    public void OnUseItem(IR_ITEM_TYPE type, ITEM_CONSUME_TYPE consumeType)
    {
        m_STAntiMultiData.bUsePropNum++;
        m_CurRacerInfo.bUsePropNum++;
        m_STAntiMultiData.dwPVPUpItemCount++;

        int index = (int)type - (int)Protocol.IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE - 1;
        m_STAntiMultiData.astPropStat[index].wUsePropNum++;

		// Logs a warning with the updated use count whenever a ROADBLOCK2 item is used.
		if (type == IR_ITEM_TYPE.IR_PLAYER_ITEM_ROADBLOCK2)
		{
			ssLogger.LogWarning(" m_STAntiMultiData.astPropStat[index].wUsePropNum  :  " + 
			                    m_STAntiMultiData.astPropStat[index].wUsePropNum + "      type:" + type);
		}

		PropParam param = player.GetPropParam(type);
        if (param != null)
        {
            // For nitro the effect info comes from dwPara2 and the longest nitro time from
            // dwPara1; every other item stores dwPara1 as its effect info.
            if(type == IR_ITEM_TYPE.IR_PLAYER_ITEM_NITROID)
            {
                m_STAntiMultiData.astPropStat[index].dwEffectInfo = param.dwPara2;
            }
            else
            {
                m_STAntiMultiData.astPropStat[index].dwEffectInfo = param.dwPara1;
            }

            if(type == IR_ITEM_TYPE.IR_PLAYER_ITEM_NITROID)
            {
                m_STAntiMultiData.dwPVPNO2TimeMax = (uint)Mathf.Max(m_STAntiMultiData.dwPVPNO2TimeMax, param.dwPara1);
                ssLogger.LogWarning("dwPVPNO2TimeMax : " + m_STAntiMultiData.dwPVPNO2TimeMax);
            }
        }
    }

    /// <summary>
    /// Called once per frame from irUpdateAntiData; it adds the frame's time in thousandths to the
    /// total of each active buffer that is tracked.
    /// </summary>
    public void UpdateBufferEffectTime()
    {
        // Read once so that every total updated in this call adds the same frame time.
        uint _realDelta = F2UI(GetRealTimeDelta());//当前帧的数据， 用到可能超过范围，所以需使用UINT类型

        //////////////////////////////////////////////////////////////////////////////////////
        //here, contains next info, Buffer s' total effect time and died skill s' effect time//
        //////////////////////////////////////////////////////////////////////////////////////

        //每场比赛 使用氮气的总时间
        if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_IR_NITRO))
        {
            m_STAntiMultiData.dwPVPNO2TimeTotal += _realDelta;
        }

        // Goes through every skill enum value except NONE and NITRO. Nitro time is already counted
        // above through EBT_IR_NITRO, and skills that map to EBT_NONE have no buffer to check.
        foreach (IR_PLAYER_SKILL _skill in System.Enum.GetValues(typeof(IR_PLAYER_SKILL)))
        {
            if (_skill != IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE && _skill != IR_PLAYER_SKILL.IR_PLAYER_SKILL_NITRO)
            {
                EBufferType buffType = irItemRaceManager.Instance.GetBufferTypeBySkillType(_skill);
                if (buffType != EBufferType.EBT_NONE && ssBufferMgr.Instance.IsBufferActive(buffType))
                {
                    int index = (int)_skill - (int)Protocol.IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE - 1;
                    SkillStatInfo skillStatInfo = m_STAntiMultiData.astSkillStatInfo[index];
                    skillStatInfo.stEffectInfo.dwTotalEffectTime += _realDelta;
                }
            }
        }

        //每场比赛 进入光速的总时间
        if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_IR_SKILL_START_NITRO))
        {
            m_STAntiMultiData.dwPVPQTETimeTotal += _realDelta;
        }
        //每场比赛 变形技能的持续时间
        if(ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_IR_SKILL_GIANT))
        {
            m_STAntiMultiData.dwPVPDeformationSkillTimeTotal1 += _realDelta;
        }
    }

    // 使用技能
    public void OnUseSkill(IR_PLAYER_SKILL irSkillType)
    {
        // Left at the slot where the skill was found; the loop below only searches.
        int index = 0;//技能序号数组

        //查找技能在玩家技能栏中的位置，由此得出左右
        for (index = 0; index < player.irPlayerSkill.Length; index++)
        {
            if (player.irPlayerSkill[index] == irSkillType)
            {
                break;
            }
        }

        // Counts the use per skill-bar slot in the checkpoint record.
        m_CurRacerInfo.szUseSkillNum[index]++;

        //0是左边技能， 其他是右边技能
        if (index == 0)
        {
            m_STAntiMultiData.dwPVPLeftskillCount++;      
        }
        else
        {            
            m_STAntiMultiData.dwPVPRightskillCount++;
        }

        // Uses the same enum-to-slot mapping as elsewhere: the value one above NONE is slot 0.
        int arrayIndex = (int)irSkillType - (int)Protocol.IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE - 1;//在结构中技能数组的索引
        SkillStatInfo skillStatInfo = m_STAntiMultiData.astSkillStatInfo[arrayIndex];
        skillStatInfo.wUseNum++;

        PVPSkill skill = player.GetSkillParam(irSkillType);

        if (skill != null)
        {
            // Each attribute keeps a running maximum over all uses of this skill. Types 3, 2 and 4
            // feed dwSkillEffect1, dwSkillEffect2 and dwSkillEffect3, and type 2 also feeds
            // dwMaxEffectTime. Other types are ignored.
            for(int i = 0; i < skill.bAttrNum; i++)
            {
                SkillAttr attr = skill.astSkillAttr[i];
                if(attr.bAttrType == 3)
                {
                    skillStatInfo.stEffectInfo.dwSkillEffect1 = (uint)Mathf.Max(skillStatInfo.stEffectInfo.dwSkillEffect1, attr.dwAttrValue);
                }
                else if(attr.bAttrType == 2)
                {
                    skillStatInfo.stEffectInfo.dwSkillEffect2 = (uint)Mathf.Max(skillStatInfo.stEffectInfo.dwSkillEffect2, attr.dwAttrValue);
                    skillStatInfo.stEffectInfo.dwMaxEffectTime = (uint)Mathf.Max(skillStatInfo.stEffectInfo.dwMaxEffectTime, attr.dwAttrValue);
					if (irSkillType == IR_PLAYER_SKILL.IR_PLAYER_SKILL_HIDE) {
						ssLogger.LogWarning("hide dwMaxEffectTime" + skillStatInfo.stEffectInfo.dwMaxEffectTime);
					}
                }
                else if(attr.bAttrType == 4)
                {
                    skillStatInfo.stEffectInfo.dwSkillEffect3 = (uint)Mathf.Max(skillStatInfo.stEffectInfo.dwSkillEffect3, attr.dwAttrValue);
                }
            }
        }
    }

    // 自己攻击到 Npc
    // 道具和技能都包含在内
    public void OnNpcBeAttacked(IR_ITEM_RESULT attackResult, float _damage, GameObject _killer, GameObject _killerOwner, DamageType _bType)
    {
        // Only hits caused by objects owned by the local player's vehicle are counted.
        if (_killerOwner == ssPlayerVehicle.Instance.gameObject)
        {
            // One damage type can map to a skill, to an item or to neither; each side is counted
            // only when its mapping is not NONE.
            IR_PLAYER_SKILL skill = irItemRaceManager.Instance.GetSkillTypeByDamageType(_bType);
            IR_ITEM_TYPE _itemType = irItemRaceManager.Instance.GetItemTypeByDamageType(_bType);

            //命中总数，无论成功与否
            m_STAntiMultiData.wPVPSkillHitTotal1 ++;

            //有效命中总数
            if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_SUCCESS)
            {
                m_STAntiMultiData.wPVPSkillHitTotal2++;
            }

            if (_itemType != IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE)
            {
                int itemArrayIndex = (int)_itemType - (int)Protocol.IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE - 1; //道具统计数组的序号
                m_STAntiMultiData.astPropStat[itemArrayIndex].wTotalHitCount++;     //道具命中总数统计
				if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_SUCCESS)  //道具有效命中统计
                {
                    m_STAntiMultiData.astPropStat[itemArrayIndex].wTotalEffectCount++;
                }
            }


            if (skill != IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE)
            {
                int skillArrayIndex = (int)skill - (int)Protocol.IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE - 1; //技能统计数组的序号
                m_STAntiMultiData.astSkillStatInfo[skillArrayIndex].wTotalHitCount++;         //技能命中总数统计
                if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_SUCCESS)  //技能有效命中统计
                {
                    m_STAntiMultiData.astSkillStatInfo[skillArrayIndex].wTotalEffectCount++;
                }
            }
        }
    }

    /// <summary>
    /// 武器发射
    /// </summary>
    /// <param name="launcher"></param>
    public void OnWeaponLaunch(LauncherBase launcher)
    {
        // Keeps the largest mine count fired in one launch by the local player's launchers.
        if (launcher.Owner == player.gameObject)
        {
            if (launcher.Bullet && launcher.Bullet.GetComponent<BulletMine>() != null)
            {
                m_STAntiMultiData.wPVPMineMakeMax = (ushort)Math.Max(m_STAntiMultiData.wPVPMineMakeMax, launcher._NumBullet);
            }
        }
    }

    /// <summary>
    /// 子弹生成
    /// </summary>
    /// <param name="bullet"></param>
    public void OnBulletGenerate(BulletBase bullet)
    {
        // Counts each mine bullet created by the local player, so several mines from one launch
        // add several.
        if (bullet.Owner == player.gameObject)
        {
            if (bullet.bulletMine != null)
            {
                m_STAntiMultiData.wPVPMineMakecountTotal++;
            }
        }
    }

    /// <summary>
    /// 玩家使用道具
    /// </summary>
    /// <param name="itemType">道具类型</param>
    /// <param name="srcID">发射者ID</param>
    /// <param name="unDestID">接受者ID</param>
    public void OnPlayerUseItem(IR_ITEM_TYPE itemType, uint SrcID, uint unDestID)
    {
        // Only item uses aimed at the local player are counted; other targets are ignored.
        if (unDestID == ssPlayerInfo.ID)
        {
            if (itemType == IR_ITEM_TYPE.IR_PLAYER_ITEM_NPCMISSILE)//导弹
            {
                m_STAntiMultiData.wBeAttackByMissleNum ++;
            }
            else if (itemType == IR_ITEM_TYPE.IR_PLAYER_ITEM_CAILIN)//乌龟飞出去
            {
                m_STAntiMultiData.wBeAttackByTurtleNum ++;
            }
        }
      
      
    }

    /// <summary>
    /// 玩家被攻击
    /// </summary>
    /// <param name="attackResult">命中结果</param>
    /// <param name="_damage">伤害量</param>
    /// <param name="_killer">攻击者</param>
    /// <param name="_killerOwner">攻击者的拥有者</param>
    /// <param name="_bType">伤害类型 - 道具或技能</param>
    public void OnHostBeAttacked(IR_ITEM_RESULT attackResult, float _damage, GameObject _killer, GameObject _killerOwner, DamageType _bType)
    {
        // Reads the attacker vehicle's UID when the owner object has an ssVehicle component;
        // otherwise it stays 0.
        uint ownerUID = 0;
        ssVehicle ownerVehicle = _killerOwner.GetComponent<ssVehicle>();
        if (ownerVehicle)
        {
            ownerUID = ownerVehicle.UID;
        }

        IR_ITEM_TYPE _itemType = irItemRaceManager.Instance.GetItemTypeByDamageType(_bType);
        IR_PLAYER_SKILL _skillType = irItemRaceManager.Instance.GetSkillTypeByDamageType(_bType);

        //每场比赛 干扰技能对我的命中总数
        m_STAntiMultiData.wPVPSkillAtHitTotal1++;
        ssLogger.LogWarning("wPVPSkillAtHitTotal1:" + m_STAntiMultiData.wPVPSkillAtHitTotal1);
        //每场比赛 干扰技能对我的有效命中总数
        if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_SUCCESS && _bType != DamageType.ITEM_RACE_ROADBLOCK)
        {
            m_STAntiMultiData.wPVPSkillAtHitTotal2 ++;
        }

        if(_bType == DamageType.ITEM_RACE_ROADBLOCK)
        {
            m_STAntiMultiData.wPVPRoadBlockCount1 ++;
            if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_SUCCESS)
            {
                m_STAntiMultiData.wPVPRoadBlockCount2 ++;
            }
        }

        // 被击中总次数
        if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_SUCCESS)
        {
            // Effective hits share this counter with the debounced friction events from
            // OnHostFriction.
            m_STAntiMultiData.wPVPSlowDownCount++;
        }

        // 被道具击中总次数 命中total命中efect
        if (_itemType != IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE)
        {
            int itemArrayIndex = (int) _itemType - (int)Protocol.IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE - 1;
            m_STAntiMultiData.astPropStat[itemArrayIndex].wBeHitCount ++;
            if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_SUCCESS)
            {
                m_STAntiMultiData.astPropStat[itemArrayIndex].wBeEffectCount++;
            }
        }

        // 被技能击中总次数
        if (_skillType != IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE)
        {
            int skillArrayIndex = (int) _skillType - (int)Protocol.IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE - 1;
            m_STAntiMultiData.astSkillStatInfo[skillArrayIndex].wBeHitCount++;
            if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_SUCCESS)
            {
                m_STAntiMultiData.astSkillStatInfo[skillArrayIndex].wBeEffectCount++;
            }
        }

        //每场比赛 干扰技能未命中的次数
        if (_skillType != IR_PLAYER_SKILL.IR_PLAYER_SKILL_NONE)
        {
            if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_MISSEDBYVCOUNT)
            {
                m_STAntiMultiData.wPVPSkillMisscount1++;
            }
            else if(attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_MISSEDBYSHIELD)
            {
                m_STAntiMultiData.wPVPSkillMisscount2 ++;
            }
            else if(attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_MISSEDBYSKILL)
            {
                m_STAntiMultiData.wPVPSkillMisscount3 ++;
                ssLogger.LogWarning("PVPSkillMisscount3" + m_STAntiMultiData.wPVPSkillMisscount3);
            }
            else if(attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_MISSEDBYINVINCIBLE)
            {
                m_STAntiMultiData.wPVPSkillMisscount4++;
            }
        }
        

        //每场比赛 干扰道具未命中的次数
        if (_itemType != IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE)
        {
            if (attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_MISSEDBYVCOUNT)
            {
                m_STAntiMultiData.wPVPItemMisscount1++;
            }
            else if(attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_MISSEDBYSHIELD)
            {
                m_STAntiMultiData.wPVPItemMisscount2 ++;
            }
            else if(attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_MISSEDBYSKILL)
            {
                m_STAntiMultiData.wPVPItemMisscount3++;
            }
            else if(attackResult == IR_ITEM_RESULT.IR_ITEM_RESULT_MISSEDBYINVINCIBLE)
            {
                m_STAntiMultiData.wPVPItemMisscount4 ++;
            }          
        }
    }

    /// <summary>
    /// 玩家拾取道具
    /// </summary>
    /// <param name="type">道具类型</param>
    /// <param name="itemIndex">道具种类号</param>
    /// <param name="dwUID">玩家ID</param>
    public void OnPlayerPickProp(IR_ITEM_TYPE type, UInt32 itemIndex, UInt32 dwUID)
    {
        // Counts the pickup in the checkpoint record, the race-wide record and the item's own
        // slot.
        m_CurRacerInfo.bPickProbNum ++;
        m_STAntiMultiData.bPickPropNum++;

        int index = (int)type - (int)Protocol.IR_ITEM_TYPE.IR_PLAYER_ITEM_NONE - 1;
        m_STAntiMultiData.astPropStat[index].wPickUpNum++;
    }

    /// <summary>
    /// Race-wide per-frame statistics, called from Update after the checkpoint counters.
    /// </summary>
    public void irUpdateAntiData()
    {
        uint _realTime = F2UI(GetRealTimeDelta());//当前帧的数据， 用到可能超过范围，所以需使用UINT类型

        float vz = Mathf.Max(0.0f, player.GetVelocity().z);
        m_STAntiMultiData.dwMaxSpeed = (uint)Mathf.Max(m_STAntiMultiData.dwMaxSpeed, F2UI(vz));
        // dwMinSpeed is started at the largest uint by OnInitParam, so the first frame replaces
        // it; negative speeds were clamped to 0 above.
        m_STAntiMultiData.dwMinSpeed = (uint)Mathf.Min(m_STAntiMultiData.dwMinSpeed, F2UI(vz));
        m_STAntiMultiData.dwPVPspeedMax = m_STAntiMultiData.dwMaxSpeed;

        //每场比赛 替换转向方向的总次数
        if (LastSteerValue * player.irSteerValue < 0)
        {
            m_STAntiMultiData.dwPVPctrlCount++;
        }
        LastSteerValue = player.irSteerValue;

        //每场比赛 跑过的里程
        m_STAntiMultiData.dwPVPRaceLength += F2UI(player.Velocity.z * Time.deltaTime);

        //每场比赛 在第1/2/3/4名的时间
        int myIndex = irItemRaceManager.Instance.GetPlayerLocalRank(ssPlayerInfo.ID);
        // Rank time and overtakes count only after the countdown begins; ranks outside 1 to 4 add
        // no time.
        if (irItemRaceManager.Instance.CountDownBegan)
        {
            switch (myIndex)
            {
                case 1:
                    m_STAntiMultiData.dwPVP1stKeep += _realTime;
                    break;
                case 2:
                    m_STAntiMultiData.dwPVP2ndKeep += _realTime;
                    break;
                case 3:
                    m_STAntiMultiData.dwPVP3rdKeep += _realTime;
                    break;
                case 4:
                    m_STAntiMultiData.dwPVP4thKeep += _realTime;
                    break;
            }

            // 自己的排名变化值为负（排名从大变小 如排名从2到1）， 则自身进行了超越，超越次数增加+变化值
            int delta = myIndex - playerLastRank;
            // A rank falling from 2 to 1 gives delta -1 and adds 1 to overtakes. Rising from 1 to
            // 3 gives delta 2 and adds 2 to being-overtaken. An unchanged rank adds 0.
            if (delta < 0)
            {
                m_STAntiMultiData.dwPVPOvertakeTotal += (uint)Mathf.Abs(delta);
            }
            else
            {
                m_STAntiMultiData.dwPVPAtOvertakeTotal += (uint)delta;
            }
        }


        // update in catch up time
        if (player.CatchingUpStatus)
        {
            m_STAntiMultiData.dwPVPHurryTimeTotal += _realTime;
        }

        // Updated every frame, also before the countdown, so the first counted frame compares
        // against the rank from the frame before.
        playerLastRank = myIndex;


        //每场比赛 落后超过30米时 帧速度的增量最大值
        m_STAntiMultiData.dwPVPHurryMaxEffect = (uint)Mathf.Max((float)m_STAntiMultiData.dwPVPHurryMaxEffect, F2UI(player.irCatchUpAccleration));

      
        UpdateBufferEffectTime();
    }

    /// <summary>
    /// Scales to thousandths and truncates toward zero: 12.3456 becomes 12345, and a 0.0167 s frame
    /// becomes 16.
    /// </summary>
    private uint F2UI(float value)
    {
        return (uint)(value * 1000);
    }

    private int F2I(float value)
    {
        return (int)(value * 1000);
    }
}
