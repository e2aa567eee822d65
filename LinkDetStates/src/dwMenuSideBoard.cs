/*
 * Drives a side board with a collapsible more-options panel and red dots for cars, achievements
 * and daily tasks. m_ShowMoreOption holds the open or closed state, and each open, close or toggle
 * goes through RefreshMoreOption, which sets the panel and arrow and then recomputes the dots. The
 * entry buttons store the current garage state in dwMenuTopNav.m_StateFrom before switching, and
 * fire their optional tutorial callbacks afterward.
 */
using UnityEngine;

public class dwMenuSideBoard : MenuComponent<dwMenuSideBoard>
{
	private bool m_ShowMoreOption;

	public UISprite m_CloseOpenSprit;

	public GameObject m_MoreOption;

	public GameObject m_AccomplishRedPoint;

	public GameObject m_DailyTaskRedPoint;

	public dwTutorialMgr.TutorialCallBack ShowMoreOptionCallBack;

	public dwTutorialMgr.TutorialCallBack ShowCarCallBack;

	public dwTutorialMgr.TutorialCallBack ShowAccomplishCallBack;

	public dwTutorialMgr.TutorialCallBack ShowDailyRoutinesCallBack;

	public dwTutorialMgr.TutorialCallBack OpenMoreOptionCallBack;

	public GameObject m_goRedPointCar;

	public GameObject m_goRedPointArrowButton;

	public GameObject m_MoreOptionBg;

	public void RefreshRedPoint()
	{
		// The skill level-up check counts only when skills are open; any one of the other car
		// checks is enough by itself.
		bool showCarDot = (dwPlayerDriftCarMgr.HasSkillsLevelUpInGarage() && dwPlayerDriftCarMgr.hasSkillOpen()) || dwPlayerDriftCarMgr.HasCarQualityUpInGarage() || dwPlayerDriftCarMgr.HasCarLevelUpInGarage() || dwPlayerDriftCarMgr.HasCarCanExchange() || dwPlayerDriftCarMgr.HasPartCanUpgradeOrReformInGarage();
		bool showDailyTaskDot = false;
		bool showAccomplishDot = false;
		for (int i = 0; i < ssTaskData.m_dwAccomplishList.Count; i++)
		{
			if (ssTaskData.m_dwAccomplishList[i].stTaskInfo.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED)
			{
				showAccomplishDot = true;
				break;
			}
		}
		// A finished task, a type 12 task, or a type 11 task inside its active window lights the
		// daily dot; the type 11 case does not stop the scan.
		for (int j = 0; j < ssTaskData.m_dwDailyTaskList.Count; j++)
		{
			if (ssTaskData.m_dwDailyTaskList[j].stTaskInfo.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED)
			{
				showDailyTaskDot = true;
				break;
			}
			if (ssTaskData.m_dwDailyTaskList[j].stDescInfo.bType == 12)
			{
				showDailyTaskDot = true;
				break;
			}
			if (ssTaskData.m_dwDailyTaskList[j].stDescInfo.bType == 11)
			{
				// Both window bounds are strict, so a server time exactly at the begin or end time
				// does not count.
				uint serverTime = (uint)ssUtil.GetCurrentServerTime();
				if (serverTime > ssTaskData.m_dwDailyTaskList[j].stDescInfo.dwActiveTaskBeginTime && serverTime < ssTaskData.m_dwDailyTaskList[j].stDescInfo.dwActiveTaskEndTime && (bool)m_DailyTaskRedPoint)
				{
					showDailyTaskDot = true;
				}
			}
		}
		// The single dots are only updated while the panel is open, but the arrow button always
		// shows whether any dot applies.
		if (m_ShowMoreOption)
		{
			if ((bool)m_AccomplishRedPoint)
			{
				m_AccomplishRedPoint.SetActiveRecursively(showAccomplishDot);
			}
			if ((bool)m_DailyTaskRedPoint)
			{
				m_DailyTaskRedPoint.SetActiveRecursively(showDailyTaskDot);
			}
			if ((bool)m_goRedPointCar)
			{
				m_goRedPointCar.SetActiveRecursively(showCarDot);
			}
		}
		if ((bool)m_goRedPointArrowButton)
		{
			m_goRedPointArrowButton.SetActiveRecursively(showAccomplishDot || showDailyTaskDot || showCarDot);
		}
	}

	public override void RebuildWidget()
	{
		m_ShowMoreOption = false;
		RefreshMoreOption();
		RefreshEntries();
	}

	public void RefreshEntries()
	{
		dwTutorialMgr dwTutoMgr = ViewGarage.Instance.dwTutoMgr;
		if (dwTutoMgr != null)
		{
			dwTutoMgr.RefreshEntries(this);
		}
	}

	public void OnShowMoreOption()
	{
		// Guild movement is off during the toggle and the tutorial callback and is turned back on
		// afterward.
		if (Guild.Instance != null)
		{
			Guild.Instance.enableMove = false;
		}
		m_ShowMoreOption = !m_ShowMoreOption;
		RefreshMoreOption();
		if (ShowMoreOptionCallBack != null)
		{
			ShowMoreOptionCallBack();
		}
		if (Guild.Instance != null)
		{
			Guild.Instance.enableMove = true;
		}
	}

	private void RefreshMoreOption()
	{
		if (m_ShowMoreOption)
		{
			if ((bool)m_MoreOption)
			{
				m_MoreOption.SetActiveRecursively(true);
			}
			if ((bool)m_CloseOpenSprit)
			{
				// The arrow turns to 180 degrees when opening and back to 0 when closing, over
				// half a second.
				TweenRotation.Begin(m_CloseOpenSprit.gameObject, 0.5f, Quaternion.AngleAxis(180f, Vector3.back));
			}
			if ((bool)m_MoreOptionBg)
			{
				// The panel background is shown in every state except DRIFTWORLD_HOME.
				m_MoreOptionBg.SetActiveRecursively(ViewGarage.m_CurrentUIState != ViewGarage.UIState.DRIFTWORLD_HOME);
			}
		}
		else
		{
			if ((bool)m_CloseOpenSprit)
			{
				TweenRotation.Begin(m_CloseOpenSprit.gameObject, 0.5f, Quaternion.AngleAxis(0f, Vector3.back));
			}
			if ((bool)m_MoreOption)
			{
				m_MoreOption.SetActiveRecursively(false);
			}
		}
		// Dots are recomputed on every open and close so they match the panel's new visibility.
		RefreshRedPoint();
	}

	private void OnDailyTask()
	{
		// The task list is requested first when it has not been fetched yet.
		if (!ssTaskData.m_HasGotTaskList)
		{
			ssTaskData.RequestGetTaskList();
		}
		dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_DAILYTASK);
		if (ShowDailyRoutinesCallBack != null)
		{
			ShowDailyRoutinesCallBack();
		}
	}

	private void OnShowCar()
	{
		// Pressing the car atlas entry while already in the atlas only closes the panel.
		if (ViewGarage.m_CurrentUIState != ViewGarage.UIState.DRIFTWORLD_CARATLAS)
		{
			dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CARATLAS);
			CloseMoreOption();
			if (ShowCarCallBack != null)
			{
				ShowCarCallBack();
			}
		}
		else
		{
			CloseMoreOption();
		}
	}

	private void OnAccomplish()
	{
		if (!ssTaskData.m_HasGotTaskList)
		{
			ssTaskData.RequestGetTaskList();
		}
		dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_ACCOMPLISH);
		CloseMoreOption();
		if (ShowAccomplishCallBack != null)
		{
			ShowAccomplishCallBack();
		}
	}

	private void OnShowTrunk()
	{
		dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CAR_TRUNK);
	}

	private void CloseMoreOption()
	{
		m_ShowMoreOption = false;
		RefreshMoreOption();
	}

	public void OpenMoreOption()
	{
		m_ShowMoreOption = true;
		RefreshMoreOption();
	}
}
