using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// Runs a station (level) race: keeps the station's running values (drive time, mileage,
/// speed, race time...) by ENMCONDPARAMTYPE, checks the end conditions of the started rate each
/// frame and ends the race through ssGameWorld.EndByStationCondition, marking the station complete
/// when the win conditions hold. It also answers what kind of station it is (boss, shooting), how
/// it scores, and the station logic configs (nitro, gems, fast burn).
/// </summary>
public class StationModeManager
{
    public enum StationSocreType
    {
        Normal = 0,
        /// <summary>
        /// Driving events run as usual but give no score (shooting stations score by kills).
        /// </summary>
        NoScore = 1,
        BossModeScore = 2,
    }

    private const int ParamCount = (int)ENMCONDPARAMTYPE.ENMCONDPARAMTYPE_MAX;

    private SingleStationGameCfg m_Cfg;
    private readonly float[] m_StationData = new float[ParamCount];
    private readonly Dictionary<ENMSTATIONLOGICTYPE, object> m_LogicCfgs = new Dictionary<ENMSTATIONLOGICTYPE, object>();
    private bool m_Ended = false;
    private bool m_BossEventStarted = false;

    /// <summary>
    /// The station game config the server sent with the start of this race, or null.
    /// </summary>
    public static SingleStationGameCfg GetCurStationGameCfg()
    {
        ssPlayerInfo info = ssPlayerInfo.Instance;
        if (info != null && info.StartGameDataParam != null && info.StartGameDataParam.bHasStationStartParam > 0
            && info.StartGameDataParam.stStationStartParam != null)
        {
            return info.StartGameDataParam.stStationStartParam.stSingleStationCfg;
        }
        return null;
    }

    /// <summary>
    /// The local (level list) config of the station being played: the selected level of the level
    /// list, or the station the server started when no level is selected.
    /// </summary>
    public static SingleStationCfg GetCurSingleStationLocalCfg()
    {
        ssBaseLevelData levelData = LevelDataFactory.Instance().GetLevelDataObj();
        if (levelData == null)
        {
            levelData = LevelDataFactory.Instance().GetLevelDataObj(LevelDataFactory.LevelType.LevelTypeCommon);
        }
        if (levelData == null)
        {
            return null;
        }
        SingleStationGameCfg gameCfg = GetCurStationGameCfg();
        if (gameCfg != null)
        {
            SingleStationCfg cfg = levelData.GetLevelCfg(gameCfg.dwStationID);
            if (cfg != null)
            {
                return cfg;
            }
        }
        return levelData.GetLevelCfg(levelData.m_SelectedLevelID);
    }

    public StationSocreType ScoreType
    {
        get
        {
            if (IsCurStationBoss)
            {
                return StationSocreType.BossModeScore;
            }
            return IsCurStationShooting ? StationSocreType.NoScore : StationSocreType.Normal;
        }
    }

    public uint CurStationBossId
    {
        get { return m_Cfg != null ? m_Cfg.dwBossID : 0; }
    }

    public bool IsCurStationBoss
    {
        get { return CurStationBossId != 0; }
    }

    public bool IsCurStationShooting
    {
        get { return m_Cfg != null && m_Cfg.bIsDFMode > 0; }
    }

    public bool IsEnded
    {
        get { return m_Ended; }
    }

    public void Initialize()
    {
        m_Cfg = GetCurStationGameCfg();
        for (int i = 0; i < ParamCount; i++)
        {
            m_StationData[i] = 0f;
        }
        m_LogicCfgs.Clear();
        m_Ended = false;
        m_BossEventStarted = false;
    }

    /// <summary>
    /// Registers the config of a station logic (LogicNitro, LogicGetGem, LogicFastBurn) for this
    /// race; GetLogicCfg hands it out.
    /// </summary>
    public void SetLogicCfg(ENMSTATIONLOGICTYPE type, object cfg)
    {
        if (cfg == null)
        {
            m_LogicCfgs.Remove(type);
        }
        else
        {
            m_LogicCfgs[type] = cfg;
        }
    }

    /// <summary>
    /// The config of a station logic, or null when the station does not use it.
    /// </summary>
    public object GetLogicCfg(ENMSTATIONLOGICTYPE type)
    {
        object cfg;
        return m_LogicCfgs.TryGetValue(type, out cfg) ? cfg : null;
    }

    public float GetStationData(ENMCONDPARAMTYPE type)
    {
        int index = (int)type;
        if (index < 0 || index >= ParamCount)
        {
            return 0f;
        }
        return m_StationData[index];
    }

    private void SetStationData(ENMCONDPARAMTYPE type, float value)
    {
        m_StationData[(int)type] = value;
    }

    private void AddStationData(ENMCONDPARAMTYPE type, float value)
    {
        m_StationData[(int)type] += value;
    }

    private RateConds EndConds
    {
        get { return (m_Cfg != null && m_Cfg.stRateCfg != null) ? m_Cfg.stRateCfg.stEndConds : null; }
    }

    private RateConds WinConds
    {
        get { return (m_Cfg != null && m_Cfg.stRateCfg != null) ? m_Cfg.stRateCfg.stWinConds : null; }
    }

    private static bool IsLimitParam(byte paramType)
    {
        switch ((ENMCONDPARAMTYPE)paramType)
        {
            case ENMCONDPARAMTYPE.CONDPARAMTYPE_DRIVETIME:
            case ENMCONDPARAMTYPE.CONDPARAMTYPE_MILAGE:
            case ENMCONDPARAMTYPE.ENMCONDPARAMTYPE_RACETIME:
            case ENMCONDPARAMTYPE.TIME:
                return true;
        }
        return false;
    }

    /// <summary>
    /// The race ends when the gas runs out, not by a time or distance limit, so gas is consumed.
    /// </summary>
    public bool HasGasConsumeEndCondition()
    {
        RateConds conds = EndConds;
        if (conds == null || conds.astConds == null)
        {
            return true;
        }
        for (int i = 0; i < conds.bCondNum && i < conds.astConds.Length; i++)
        {
            if (conds.astConds[i] != null && IsLimitParam(conds.astConds[i].bParamType))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The boss of a boss station appears as soon as the race starts.
    /// </summary>
    public void StartBossEvent()
    {
        if (!IsCurStationBoss || m_BossEventStarted || ssGameWorld.Instance == null || ssGameWorld.Instance.EventManager == null)
        {
            return;
        }
        uint bossID = CurStationBossId;
        uint distance = (uint)Mathf.Max(0f, ssGameWorld.Instance.fCurDistance);

        // A boss event configured for this boss gives its delays; otherwise one is made for it.
        SSRes.FlightModeEvent bossEvent = null;
        List<SSRes.FlightModeEvent> events = ssPlayerProfile.Instance != null ? ssPlayerProfile.Instance.m_FlightModeEvent : null;
        if (events != null)
        {
            for (int i = 0; i < events.Count; i++)
            {
                SSRes.FlightModeEvent e = events[i];
                if (e != null && (dfEventManager.DF_EVENT_TYPE)e.bEvenType == dfEventManager.DF_EVENT_TYPE.Boss
                    && e.MechaID != null && e.MechaID.Length > 0 && e.MechaID[0] == bossID)
                {
                    bossEvent = e;
                    break;
                }
            }
        }
        if (bossEvent == null)
        {
            bossEvent = new SSRes.FlightModeEvent();
            bossEvent.bEvenType = (byte)dfEventManager.DF_EVENT_TYPE.Boss;
            bossEvent.bMechaNum = 1;
            bossEvent.MechaID = new uint[] { bossID };
            bossEvent.dwDistance = distance;
        }
        ssGameWorld.Instance.EventManager.StartBossEvent(bossEvent, distance);
        m_BossEventStarted = true;
    }

    public void Update(float deltaTime)
    {
        if (m_Ended || m_Cfg == null || ssGameWorld.Instance == null || ssGame.Paused)
        {
            return;
        }
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        if (player == null || !player.bBeginAccel)
        {
            return;
        }

        float ms = deltaTime * 1000f;
        AddStationData(ENMCONDPARAMTYPE.CONDPARAMTYPE_DRIVETIME, ms);
        AddStationData(ENMCONDPARAMTYPE.ENMCONDPARAMTYPE_RACETIME, ms);
        AddStationData(ENMCONDPARAMTYPE.TIME, ms);
        // The mileage the end report gives for a station (the world distance grows only in boss mode).
        SetStationData(ENMCONDPARAMTYPE.CONDPARAMTYPE_MILAGE, GameDataStaticMgr.TotalMileage);
        // km/h, as the speed goals are shown.
        SetStationData(ENMCONDPARAMTYPE.CONDPARAMTYPE_SPEED, player.Velocity.z * 3.6f);

        if (IsAnyCondReached(EndConds))
        {
            EndStation();
        }
    }

    private bool IsCondReached(JudgeCond cond)
    {
        float value = GetStationData((ENMCONDPARAMTYPE)cond.bParamType);
        if ((ENMPARAMRELATYPE)cond.bParamOp == ENMPARAMRELATYPE.GT)
        {
            return value > cond.dwParamValue;
        }
        return value <= cond.dwParamValue;
    }

    private bool IsAnyCondReached(RateConds conds)
    {
        if (conds == null || conds.astConds == null)
        {
            return false;
        }
        for (int i = 0; i < conds.bCondNum && i < conds.astConds.Length; i++)
        {
            JudgeCond cond = conds.astConds[i];
            if (cond != null && IsCondReached(cond))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// All win conditions hold; station completion and rank are results, not checked here.
    /// </summary>
    public bool IsWinCondsReached()
    {
        RateConds conds = WinConds;
        if (conds == null || conds.astConds == null)
        {
            return true;
        }
        for (int i = 0; i < conds.bCondNum && i < conds.astConds.Length; i++)
        {
            JudgeCond cond = conds.astConds[i];
            if (cond == null)
            {
                continue;
            }
            ENMCONDPARAMTYPE type = (ENMCONDPARAMTYPE)cond.bParamType;
            if (type == ENMCONDPARAMTYPE.CONDPARAMTYPE_STATIONCOMPLETE || type == ENMCONDPARAMTYPE.CONDPARAMTYPE_STATIONRANK)
            {
                continue;
            }
            if (!IsCondReached(cond))
            {
                return false;
            }
        }
        return true;
    }

    private void EndStation()
    {
        m_Ended = true;
        if (IsWinCondsReached())
        {
            SetStationData(ENMCONDPARAMTYPE.CONDPARAMTYPE_STATIONCOMPLETE, 1f);
        }
        ssGameWorld.Instance.EndByStationCondition = true;
    }
}
