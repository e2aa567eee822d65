using System.Collections.Generic;
using UnityEngine;
using Protocol;
using SSRes;

/// <summary>
/// Drift car-team grade table (DriftExp: experience threshold, max car level, physical points and
/// the function each level unlocks) and the pending level-up notification.
/// </summary>
public class dwCarTeamGradeData
{
    /// <summary>Functions a team level unlocks; the values are DriftExp.bUnlockID.</summary>
    public enum CarTeamFunctionID
    {
        Dismantling = (int)ssPlayerInfo.OptionFlagType.DriftWorldCarDepose,
    }

    static List<DriftExp> _DriftExp = null;

    /// <summary>Rows sorted by iLevel (so by ullMinExp too); loaded on first use.</summary>
    public static List<DriftExp> m_DriftExp
    {
        get
        {
            if (_DriftExp == null)
            {
                _DriftExp = new List<DriftExp>();
                if (ssPlayerProfile.Instance == null || !ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.DriftExp))
                {
                    LoadDriftExpData();
                }
            }
            return _DriftExp;
        }
    }

    /// <summary>Level-up notified by the server and not shown yet.</summary>
    public static CSNtyDriftLevelUpPara m_driftLevelUpPara = null;

    public static void LoadDriftExpData()
    {
        TextAsset textAsset = Resources.Load("LocalConfig/DriftExp") as TextAsset;
        if (textAsset)
        {
            FillDriftExpData(textAsset.bytes);
        }
        Resources.UnloadAsset(textAsset);
    }

    public static void FillDriftExpData(byte[] data)
    {
        if (null == data)
        {
            return;
        }
        if (_DriftExp == null)
        {
            _DriftExp = new List<DriftExp>();
        }
        _DriftExp.Clear();
        DriftExp[] rows = ResourceManager.GetTDRData<DriftExp>(data);
        for (int i = 0; i < rows.Length; i++)
        {
            _DriftExp.Add(rows[i]);
        }
        _DriftExp.Sort((a, b) => a.iLevel.CompareTo(b.iLevel));
    }

    public static void Clear()
    {
        _DriftExp = null;
        m_driftLevelUpPara = null;
    }

    public static DriftExp GetDriftExpDataByLevel(uint level)
    {
        List<DriftExp> rows = m_DriftExp;
        for (int i = 0; i < rows.Count; i++)
        {
            if (rows[i].iLevel == (int)level)
            {
                return rows[i];
            }
        }
        return null;
    }

    /// <summary>Highest level whose threshold the experience reaches; 0 when the table is empty.</summary>
    public static int GetCarTeamLvByExp(ulong exp)
    {
        List<DriftExp> rows = m_DriftExp;
        int level = 0;
        for (int i = 0; i < rows.Count; i++)
        {
            if (exp >= rows[i].ullMinExp)
            {
                level = rows[i].iLevel;
            }
            else
            {
                break;
            }
        }
        return level;
    }

    /// <summary>Team level that unlocks the function; int.MaxValue when no level does.</summary>
    public static int GetUnlockLevelByFunId(int funId)
    {
        List<DriftExp> rows = m_DriftExp;
        for (int i = 0; i < rows.Count; i++)
        {
            if (rows[i].bUnlockID == funId)
            {
                return rows[i].iLevel;
            }
        }
        return int.MaxValue;
    }

    /// <summary>
    /// Server notification of a team level-up: the level and physical points are taken at once; the
    /// summary waits for the end of the race when one is running.
    /// </summary>
    public static void HandleNtyCarTeamGrade(CSMsgResult result, CSMsg msg)
    {
        if (result != 0)
        {
            return;
        }
        CSNtyDriftLevelUpPara para = msg.stMsgPara.stCSNtyDriftLevelUpPara;
        if (para == null)
        {
            return;
        }
        ssPlayerInfo.dwCarTeamLv = para.wLevel;
        ssPlayerInfo.dwPhysicalPoint = (int)para.dwCurPhysicalPoint;
        m_driftLevelUpPara = para;
        if (ssGame.Instance == null || !ssGame.Instance.InGameMode)
        {
            PopUpdwMenuCarTeamGrade();
        }
    }

    public static void PopUpdwMenuCarTeamGrade()
    {
        if (m_driftLevelUpPara != null)
        {
            dwMenuCarTeamGrade.Create(m_driftLevelUpPara);
        }
    }
}
