/*
 * Shows one summary panel for the local player. Create destroys any panel already held in
 * m_Current, instantiates the prefab under the UI camera and fills it straight away from
 * ssPlayerInfo's own base info. FillBaseData sets the portrait, the name, the car team level, the
 * exp bar measured against dwCarTeamGradeData's level table, and the uiQQVip badge. OnClose and
 * OnSetting both go through ReleaseObject, so m_Current is the only handle to the live panel and
 * is null while none exists.
 */
using UnityEngine;
using System;

public class dwMenuPlayerInfo : MonoBehaviour {

	/// <summary>
	/// Static handle to the single live panel; Create sets it and ReleaseObject clears it.
	/// </summary>
	public static dwMenuPlayerInfo m_Current = null;
	public UILabel		m_PlayerMaxCarLv		= null;
	public GameObject m_MaxCarLv = null;
	public UILabel		m_PlayerName		= null;
	public UILabel		m_ProgressExp		= null;
	public UILabel		m_ExpLV				= null;
	public UITexture	m_Portrait			= null;	// 玩家头像
	public UISlider	m_Progress			= null;	// 经验条
	public UISprite		uiQQVip = null;

	public static void Create() {		
	    ReleaseObject();

	    // 创建Object
	    GameObject go = Instantiate(Resources.Load("UI/DriftWorld/dwMenuPlayerInfo")) as GameObject;
        // 挂载到针机的下面
        GameObject objUICamera = ssGame.UICamera.gameObject;
        // With no UI camera object, the panel keeps the prefab's default transform and is not
        // attached.
        if (objUICamera != null) {
            go.transform.parent = objUICamera.transform;
            go.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }
		// 初始化
		dwMenuPlayerInfo item = go.GetComponent<dwMenuPlayerInfo>();
		
		m_Current = item;

        // GetComponent returns null when the prefab lacks this component, and then nothing is
        // filled.
        if (null != m_Current)
        {
            m_Current.OnShowLoginAward();
        }
	}


	public void OnShowLoginAward()
	{
		// Always reads the local player's own info, not a chosen player's.
		Protocol.PlayerVisibleBaseInfo parameter = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
		if (parameter != null) {
			// 显示玩家的基本信息
			FillBaseData(parameter);		
		}		
	}

	// 显示玩家的基本信息
	private void	FillBaseData(Protocol.PlayerVisibleBaseInfo info) {

        ulong dwExp = info.ullDriftExp;
		// 设置头像;
		if ( m_Portrait )
		{
            ssNetTextureMgr.Instance.GetPortraitByID(info.stID.dwUID, ref m_Portrait, false);
		}

		if ( m_PlayerName )
		{
			m_PlayerName.text	= ssUtil.ShortName( ref(info.szName), 6 );		
		}

		if ( m_ExpLV )
		{
            m_ExpLV.text = System.String.Format(Localization.instance.Get("dwCarTeamLvCur"), ssPlayerInfo.dwCarTeamLv);
		}

        // Needs a non-empty level table and all three progress widgets; otherwise the whole
        // m_MaxCarLv group is hidden.
        if (dwCarTeamGradeData.m_DriftExp != null && dwCarTeamGradeData.m_DriftExp.Count > 0 && m_PlayerMaxCarLv && m_ProgressExp && m_Progress)
        {
            // Stops one short of the last entry because each level's span is read from the next
            // entry's ullMinExp; the top level is handled below. Example: a level minimum of 100,
            // a next minimum of 250 and exp of 160 pass 60 and 150 to the dwCarTeamLvFill format
            // and give a fill of 60/150 = 0.4.
            for (int i = 0; i < dwCarTeamGradeData.m_DriftExp.Count - 1; i++)
            {
                if (ssPlayerInfo.dwCarTeamLv == dwCarTeamGradeData.m_DriftExp[i].iLevel)
                {
                    m_PlayerMaxCarLv.text = dwCarTeamGradeData.m_DriftExp[i].dwMaxCarLevel.ToString();
                    m_ProgressExp.text = String.Format(Localization.instance.Get("dwCarTeamLvFill"), ssPlayerInfo.dwExp - (long)dwCarTeamGradeData.m_DriftExp[i].ullMinExp, dwCarTeamGradeData.m_DriftExp[i + 1].ullMinExp - dwCarTeamGradeData.m_DriftExp[i].ullMinExp);
                    float fill = (ssPlayerInfo.dwExp - (long)dwCarTeamGradeData.m_DriftExp[i].ullMinExp) / (float)(dwCarTeamGradeData.m_DriftExp[i + 1].ullMinExp - dwCarTeamGradeData.m_DriftExp[i].ullMinExp);
                    // Clamped so exp past the next threshold never overfills the slider.
                    m_Progress.sliderValue = Mathf.Min(fill, 1);
                }
            }
			// The top level has no next threshold, so the slider is forced full and the
			// dwCarTeamLvFillMax text is shown.
			if (ssPlayerInfo.dwCarTeamLv == dwCarTeamGradeData.m_DriftExp[dwCarTeamGradeData.m_DriftExp.Count - 1].iLevel)
            {
			    m_PlayerMaxCarLv.text = dwCarTeamGradeData.m_DriftExp[dwCarTeamGradeData.m_DriftExp.Count - 1].dwMaxCarLevel.ToString();
                m_ProgressExp.text = String.Format(Localization.instance.Get("dwCarTeamLvFillMax"));
                m_Progress.sliderValue = 1;
            }
        }
		else if ( m_MaxCarLv )
		{
			m_MaxCarLv.SetActiveRecursively(false);
		}


        if (uiQQVip != null)
        {
            int iQQVipLevel = ssUtil.GetQQVipLevelByUID(info.stID.dwUID);
            uiQQVip.spriteName = ssUtil.GetQQVipSpriteName(iQQVipLevel);
            // The badge sprite is always set, but the badge is visible only for a level above
            // zero.
            uiQQVip.gameObject.SetActive(iQQVipLevel > 0);
        }

	}
	
    // 关闭界面
	public void	OnClose() {
		// 返回，回到主界面
		ReleaseObject();
	}
	
	/// <summary>
	/// Does nothing when no panel exists; Create calls it first, so a second Create replaces the
	/// panel instead of stacking another.
	/// </summary>
	public static void ReleaseObject() {
        if (m_Current != null)
        {
            Destroy(m_Current.gameObject);
            m_Current = null;
        }
	}

    void OnSetting()
    {
        // The panel is destroyed before the garage switches to the settings state.
        ReleaseObject();
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SETTING);
    }
}
