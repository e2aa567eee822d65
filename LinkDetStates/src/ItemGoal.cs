/*
 * Shows one level goal condition as a type label, a current value and a goal value. Init stores
 * the JudgeCond, and Refresh draws the type, goal and starting value once. Update then reads the
 * live station-mode value for the condition's parameter type every frame and rewrites only the
 * current label. It relies on GoalLabelValue and m_cond from Init, so Init must run first.
 */
using UnityEngine;
using Protocol;

public class ItemGoal : MonoBehaviour
{
    public JudgeCond m_cond;
    private int GoalLabelValue;

    public void Init(JudgeCond cond)
	{
		m_cond = cond;
        Refresh();
	}

    public void Refresh()
    {
        ENMCONDPARAMTYPE nParamType = (ENMCONDPARAMTYPE)m_cond.bParamType;
        ENMPARAMRELATYPE nRelaType = (ENMPARAMRELATYPE)m_cond.bParamOp;
        int nCurrentValue = 0;
        // For less-or-equal goals the shown goal is the limit plus one, and the counter starts
        // full and counts down. A dwParamValue of 4 shows goal 5 and current 5, while other
        // relations start at 0.
        if (nRelaType == ENMPARAMRELATYPE.ENMPARARELATYPE_LESSEQUAL)
        {
            GoalLabelValue = (int)m_cond.dwParamValue + 1;
            nCurrentValue = GoalLabelValue;
        }
        else
        {
            GoalLabelValue = (int)m_cond.dwParamValue;
            nCurrentValue = 0;
        }

        this.transform.Find("LabelType").GetComponent<UILabel>().text = Localization.instance.Get(nParamType.ToString());
        this.transform.Find("LabelCurrent").GetComponent<UILabel>().text = nCurrentValue.ToString();

        switch(nParamType)
        {
            case ENMCONDPARAMTYPE.ENMCONDPARAMTYPE_RACETIME:
                // Race time is stored in milliseconds and shown in whole seconds by integer
                // division, so 65500 shows 65.
                this.transform.Find("LabelGoal").GetComponent<UILabel>().text = (GoalLabelValue / 1000).ToString() + Localization.instance.Get("LevelGoal_Second");
                break;
            case ENMCONDPARAMTYPE.ENMCONDPARAMTYPE_RACE_OVERTAKE_MAXTIME:
            case ENMCONDPARAMTYPE.ENMCONDPARAMTYPE_RACE_OVERTAKE_STATIONTIME:
                this.transform.Find("LabelGoal").GetComponent<UILabel>().text = GoalLabelValue.ToString() + Localization.instance.Get("LevelGoal_MSecond");
                break;
            default:
                this.transform.Find("LabelGoal").GetComponent<UILabel>().text = GoalLabelValue.ToString();
                break;
        }

        bool bShowLabelCurrent = true;
        // The goal and slash labels are hidden for a non-positive goal, a Prix start or
        // StarEndless mode; the current label stays visible.
        if ((int)GoalLabelValue <= 0 || ssGameData.m_StartGameMode == ssGameData.StartGameMode.Prix || ssPlayerInfo.m_RaceMode == GameMode.GameMode_StarEndless)
        {
            bShowLabelCurrent = false;
        }
        this.transform.Find("LabelGoal").gameObject.SetActiveRecursively(bShowLabelCurrent);
        this.transform.Find("LabelSlash").gameObject.SetActiveRecursively(bShowLabelCurrent);
    }

    public void Update()
    {
        ENMCONDPARAMTYPE nParamType = (ENMCONDPARAMTYPE)m_cond.bParamType;
        ENMPARAMRELATYPE nRelaType = (ENMPARAMRELATYPE)m_cond.bParamOp;
        int nCurrentValue = 0;
        int nStationModeData = (int)ssGameWorld.Instance.StationModeMgr.GetStationData(nParamType);
        if (nRelaType == ENMPARAMRELATYPE.ENMPARARELATYPE_LESSEQUAL)
        {
            // The remaining amount is the goal minus the live value, clamped at zero. With goal 5
            // and a live value of 7, it shows 0.
            nCurrentValue = GoalLabelValue - nStationModeData;
            if (nCurrentValue < 0)
            {
                nCurrentValue = 0;
            }
        }
        else
        {
            nCurrentValue = nStationModeData;
        }
        switch (nParamType)
        {
            case ENMCONDPARAMTYPE.ENMCONDPARAMTYPE_RACETIME:
                // Milliseconds are converted to whole seconds here too, matching the goal label.
                this.transform.Find("LabelCurrent").GetComponent<UILabel>().text = (nCurrentValue / 1000).ToString();
                break;
            default:
                this.transform.Find("LabelCurrent").GetComponent<UILabel>().text = nCurrentValue.ToString();
                break;
        }
    }
}
