using System.Collections.Generic;
using Protocol;

/// <summary>
/// Station (level) data shared by the common and elite level screens: the station config fetched
/// from the server and cached in a local file, the player's selection, and what the subclasses
/// answer from the player's station records.
/// </summary>
public abstract class ssBaseLevelData
{
    public enum LevelType
    {
        COMMON,
        ELITE,
    }

    public List<SingleStationCfg> m_LevelCfg = new List<SingleStationCfg>();
    public uint m_dwVersion;
    public uint m_stationType;
    public uint m_SelectedLevelID;
    public byte m_SelectedRateID;
    /// <summary>
    /// The config is present, so the level screens may build from it.
    /// </summary>
    public bool m_EnableRefresh;
    /// <summary>
    /// The station positions of m_LevelCfg have been fitted to the screen width.
    /// </summary>
    public bool m_bScaled;

    protected abstract string GetFileName();
    protected abstract void RefreshLevel();
    public abstract bool IsLevelOpened(uint id);
    public abstract bool IsLevelPassed(uint id);
    public abstract byte GetRateRecord(uint id);
    public abstract bool IsRateRecordPassed(uint id, byte bRateStar);
    public abstract bool IsAllLevelPassed();
    public abstract byte GetLeftFreePlayNum(uint id);

    public SingleStationCfg GetLevelCfg(uint id)
    {
        if (id < m_LevelCfg.Count)
        {
            return m_LevelCfg[(int)id];
        }
        return null;
    }

    /// <summary>
    /// Energy cost of the rating rateStar of station id; 0 when the station or rating is unknown.
    /// </summary>
    public int GetEnergyCost(uint id, byte rateStar)
    {
        SingleStationCfg cfg = GetLevelCfg(id);
        if (cfg == null)
        {
            return 0;
        }
        for (int i = 0; i < cfg.bRateNum; ++i)
        {
            if (cfg.astRateCfgs[i].bRateStar == rateStar)
            {
                return cfg.astRateCfgs[i].wEnergyCost;
            }
        }
        return 0;
    }

    /// <summary>
    /// Loads the station config cached by the last server answer.
    /// </summary>
    public void LoadLevelConfigInfo()
    {
        byte[] buff = Utility.ReadFile("Config", GetFileName());
        if (buff == null)
        {
            return;
        }
        CSResGetStationCfg para = new CSResGetStationCfg();
        para.construct();
        tsf4g_tdr_csharp.TdrReadBuf readBuf = new tsf4g_tdr_csharp.TdrReadBuf();
        readBuf.disableEndian();
        readBuf.set(ref buff, buff.Length);
        if (para.unpack(ref readBuf, 0) != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            ssLogger.LogWarning(GetFileName() + " Failed!!!");
            return;
        }
        SetLevelCfg(para);
    }

    void SetLevelCfg(CSResGetStationCfg para)
    {
        m_dwVersion = para.dwVersion;
        m_LevelCfg.Clear();
        for (int i = 0; i < para.wStationNum; ++i)
        {
            m_LevelCfg.Add(para.astStationCfgs[i]);
        }
        m_bScaled = false;
        m_EnableRefresh = m_LevelCfg.Count > 0;
    }

    void SaveLevelCfg(CSResGetStationCfg para)
    {
        byte[] buffer = new byte[262144];
        tsf4g_tdr_csharp.TdrWriteBuf writeBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, buffer.Length);
        if (para.pack(ref writeBuf, 0) == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            if (!Utility.WriteFile("Config", GetFileName(), writeBuf.getBeginPtr(), true, (uint)writeBuf.getUsedSize()))
            {
                ssLogger.LogWarning("Write " + GetFileName() + " Failed!!!");
            }
        }
    }

    /// <summary>
    /// Asks the server for the config of m_stationType, sending the version held; a newer config
    /// replaces the held one and the cache file.
    /// </summary>
    public void ReqGetStationCfg()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETSTATIONCFG);
        CSReqGetStationCfg para = msg.stMsgPara.stReqGetStationCfg;
        para.bStationType = (byte)m_stationType;
        para.dwVersion = m_LevelCfg.Count > 0 ? m_dwVersion : 0;
        Network.Instance.SendCSMsg(ref msg, ResGetStationCfg);
    }

    void ResGetStationCfg(CSMsgResult result, CSMsg msg)
    {
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResGetStationCfg para = msg.stMsgPara.stResGetStationCfg;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            return;
        }
        if (para.bNeedUpdate > 0)
        {
            SetLevelCfg(para);
            SaveLevelCfg(para);
        }
        m_EnableRefresh = m_LevelCfg.Count > 0;
        RefreshLevel();
    }

    /// <summary>
    /// Server notice of the player's new sweep ticket count.
    /// </summary>
    public static void HandleNtyUpdateSweepTicketMsg(CSMsgResult result, CSMsg msg)
    {
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        ssPlayerInfo.SweepTicket = (int)msg.stMsgPara.stNtySweepTicketUpdatedPara.dwCurSweepTicket;
        MenuComponent<MenuLevelTopNav>.Refresh();
        MenuComponent<MenuLevelInfo>.Refresh();
    }
}
