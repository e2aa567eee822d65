/*
 * Shows the drift world daily task list and handles its award and jump buttons. RebuildWidget
 * shows the hours left until reset, destroys the old rows and creates one dwItemTask row per task
 * in ssTaskData.m_dwDailyTaskList. It skips activity tasks that have ended and then resets the
 * scroll panel. Rows are kept by task ID in m_ItemList so RemoveTask and AddTaskItem can edit the
 * grid later. OnGetAward and OnJump read the task ID from button object names, find the task
 * through ssTaskData's parallel ID and task lists, and then open the award popup or switch the
 * garage UI state.
 */
using UnityEngine;
using SSRes;
using Protocol;
using System.Collections.Generic;

public class dwMenuDailyTask : MenuComponent<dwMenuDailyTask>
{
    /// <summary>
    /// Task type byte whose reward can be claimed without the finished status.
    /// </summary>
    private const byte TaskTypeDirectAward = 12;

    public UIPanel          m_Panel;
    public UIGrid m_Grid;

	public GameObject		m_NoTaskTip;

    private GameObject       itemTask;

	public UILabel			m_LabelNoTaskTip;	// 无任务提示
    public UILabel m_RefreshDay;
    public UILabel m_RefreshHour;
	
	/// <summary>
	/// Set when an award popup is opened and cleared by RemoveTaskItemAnimOver or the next
	/// RebuildWidget, so further award clicks are ignored meanwhile.
	/// </summary>
	private bool m_IsTaking = false;

	/// <summary>
	/// UI state that OnClose returns to; it is public and static, so it can be set before this menu
	/// opens.
	/// </summary>
	public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.DRIFTWORLD_HOME;

	/// <summary>
	/// Rows keyed by task ID; a repeated ID replaces the earlier dictionary entry while both rows
	/// stay in the grid.
	/// </summary>
	Dictionary<uint,dwItemTask> m_ItemList = new Dictionary<uint,dwItemTask>();

    private float startPanelY = 32f;    // 列表位置
    float startPanelClipY = -18f;

	void Awake () 
	{
        if (itemTask == null)
            itemTask = Resources.Load("UI/DriftWorld/dwItemTask") as GameObject;
	}

	public override void RebuildWidget ()
	{
        Reset();
        // A zero reset time leaves the hour label unchanged. Otherwise the value is divided by
        // 3600 and truncated, so 7199 shows 1.
        if (ssTaskData.dwDriftResetTime != 0)
        {
            uint nLeftTime = ssTaskData.dwDriftResetTime;
            uint nLeftHour = nLeftTime / 3600; //剩余小时
            if (m_RefreshHour)
                m_RefreshHour.text = nLeftHour.ToString();
        }

        //重建显示列表
        while (m_Grid.transform.childCount > 0)
        {
            // DestroyImmediate is what lets this loop end: Destroy would leave the child in place
            // until the end of the frame, so childCount would never drop.
            DestroyImmediate(m_Grid.transform.GetChild(0).gameObject);
        }

        m_ItemList.Clear();
        SpringPanel spring = m_Panel.GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = true;
        }
        CreatTaskList();
        m_Grid.Reposition();

        ResetPanelStartPos();
        m_IsTaking = false;
	}


    //重置列表
    public void ResetPanelStartPos()
    {
        m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
        // Places the panel at y = -32 with its clip centre at y = -18, and both x values at zero.
        m_Panel.transform.localPosition = new Vector3(0, -startPanelY, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(0, startPanelClipY, m_Panel.clipRange.z, m_Panel.clipRange.w);
    }

    void CreatTaskList()
    {
        List<TaskInfoForClient> taskList = ssTaskData.m_dwDailyTaskList;

        for (int i = 0; i < taskList.Count; i++)
        {
            CreatTaskItem(taskList[i]);
        }

        if (taskList.Count > 0)
        {
            if (m_NoTaskTip)
                m_NoTaskTip.SetActiveRecursively(false);
        }
        else
        {
            if (m_NoTaskTip)
                m_NoTaskTip.SetActiveRecursively(true);

            if (m_LabelNoTaskTip)
                m_LabelNoTaskTip.text = Localization.instance.Get("dwDailyTaskNoTaskTip");
        }
    }

    void CreatTaskItem(TaskInfoForClient info)
    {
        // Activity tasks whose end time is already past by server time get no row; tasks of other
        // types always get one.
        if (info.stDescInfo.bType == (byte)ENM_TaskType.ENM_TaskType_DailyActivityTask)
        {
        
            uint currentServerTime = (uint)ssUtil.GetCurrentServerTime();
            if (currentServerTime > info.stDescInfo.dwActiveTaskEndTime)
            {
                return;   
            }
        }

        GameObject go = Instantiate(Resources.Load("UI/DriftWorld/dwItemTask")) as GameObject;
        go.transform.parent = m_Grid.transform;

        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        dwItemTask item = go.GetComponent<dwItemTask>();
        // The index is the number of rows already created, so skipped tasks leave no gaps.
        item.m_Index = m_ItemList.Count;
        item.m_TaskInfo = info;

        UIButtonMessage[] btnMessage = go.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage message in btnMessage)
        {
            message.target = gameObject;
        }
        m_ItemList[info.stTaskInfo.dwID] = item ;
        item.Refresh();
    }

	public void RemoveTask(uint taskID )
    {
        if (m_ItemList.ContainsKey(taskID))
        {
            // The grid removes the row and then calls RemoveTaskItemAnimOver, which clears
            // m_IsTaking; unknown IDs are ignored.
            m_Grid.RemoveItem(m_ItemList[taskID].transform ,RemoveTaskItemAnimOver);
            m_ItemList.Remove(taskID);
        }
    }

	public void AddTaskItem(TaskInfoForClient info)
	{
		// Rows added this way use a different prefab, get no m_Index, and are placed by the grid's
		// AddItem instead of a full rebuild.
		GameObject go= Instantiate(Resources.Load("UI/Normal/ItemQuest")) as GameObject;
        dwItemTask item = go.GetComponent<dwItemTask>();
		item.m_TaskInfo = info;

		UIButtonMessage[] btnMessage = go.GetComponentsInChildren<UIButtonMessage>();
		foreach (UIButtonMessage message in btnMessage)
		{
			message.target = gameObject;
		}
		m_ItemList[info.stTaskInfo.dwID] = item ;

		item.Refresh();
		m_Grid.AddItem(go.transform);

		return;
	}

	void OnGetAward(GameObject sender)
	{
        if (!m_IsTaking)
		{
			// The button name must split on underscores into exactly two parts with the task ID
			// second, as in Award_105; any other shape does nothing.
			string[] path = sender.name.Split('_');

			if (path.Length == 2)
			{
				string idStr = path[1];
				uint taskID = 0;
				if(uint.TryParse(idStr,out taskID))
				{
					// The ID list and the task list are treated as parallel: the ID's position in
					// m_dwDailyTaskIDList selects the task. IndexOf returns -1 for an unknown ID,
					// which the range check rejects.
					int index = ssTaskData.m_dwDailyTaskIDList.IndexOf(taskID);
					if (0<=index && index<ssTaskData.m_dwDailyTaskList.Count)
					{
                        TaskInfoForClient taskInfo = ssTaskData.m_dwDailyTaskList[index];

                        if (taskInfo != null)
						{
                            // Finished tasks and direct-award tasks open the award popup at once.
                            // Unfinished activity tasks are checked against their time window
                            // below, and any other task does nothing.
                            if (taskInfo.stTaskInfo.bStatus == (byte)ssTaskData.TaskType.dwStatus_Finished
                                || taskInfo.stDescInfo.bType == TaskTypeDirectAward)
                            {
                                m_IsTaking = true;
                                dwMenuTaskAward.Creat(ssTaskData.TaskType.dwDailyTask, taskID);
                            }
                            else if (taskInfo.stDescInfo.bType == (byte)ENM_TaskType.ENM_TaskType_DailyActivityTask)
                            {
                                uint currentServerTime = (uint)ssUtil.GetCurrentServerTime();
                                // For activity tasks, the task must have started and must not yet
                                // have reached its end time.
                                if (currentServerTime > taskInfo.stDescInfo.dwActiveTaskBeginTime
                                    && currentServerTime < taskInfo.stDescInfo.dwActiveTaskEndTime)
                                {
                                    m_IsTaking = true;
                                    dwMenuTaskAward.Creat(ssTaskData.TaskType.dwDailyTask, taskID);
                                }
                            }
						}
					}

				}
			}



		}
	}

	void OnJump(GameObject sender)
	{
        // Jump buttons sit three levels below the row object, whose name carries the task ID in
        // the same two-part form as the award button.
        string[] path = sender.transform.parent.parent.parent.name.Split('_');

		if (path.Length == 2)
		{
			string idStr = path[1];
			uint taskID = 0;
            if (uint.TryParse(idStr, out taskID))
            {
                int index = ssTaskData.m_dwDailyTaskIDList.IndexOf(taskID);
                TaskInfoForClient taskInfo = ssTaskData.m_dwDailyTaskList[index];
                if (taskInfo != null )
                {
                    if (taskInfo.stDescInfo.bTaskJumpModuleType > 0)
                    {
                        // Records the daily task screen as the origin state before switching to
                        // the target screen.
                        dwMenuTopNav.m_StateFrom = ViewGarage.UIState.DRIFTWORLD_DAILYTASK;

                        switch (taskInfo.stDescInfo.bTaskJumpModuleType)
                        {
                            case (byte)DWDailyJump.DWDailyJump_Exchange:
                                dwMenuSilverExchange.m_OldState = ViewGarage.UIState.DRIFTWORLD_DAILYTASK;
                                ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SILVEREXCHANGE);
                                break;
                            case (byte)DWDailyJump.DWDailyJump_Competition:
                                dwStationCfg.m_StationType = ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATIONTYPE_COMPETITION;
                                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_SELECT);
                                break;
                            case (byte)DWDailyJump.DWDailyJump_Training:
                                dwStationCfg.m_StationType = ENMDRIFTSTATIONTYPE.ENM_DRIFTSTATIONTYPE_TRAINING;
                                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_SELECT);
                                break;
                            case (byte)DWDailyJump.DWDailyJump_Turnplate:
                                // When the lottery is not open, a short fade message is shown and
                                // the UI state stays unchanged.
                                if (dwMenuLottery.Bopen())
                                {
                                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_LOTTERY);
                                }
                                else
                                {
                                    DialogFadeInOut.CreateFadeDialog(transform, Localization.instance.Get("dwLotteryNotOpen"), 0.5f, 1.0f, 0.5f);
                                    return;
                                }
                                break;
                            case (byte)DWDailyJump.DWDailyJump_CrazyDrift:
                                // GroupID chooses which copy group the drift copy screen opens
                                // with, 1 here and 0 for the car drift jump.
                                dwMenuDriftCopy.GroupID = 1;
                                ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_COPY);
                                break;
                            case (byte)DWDailyJump.DWDailyJump_CarDrift:
                                dwMenuDriftCopy.GroupID = 0;
                                ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_COPY);
                                break;
                            case (byte)DWDailyJump.DWDailyJump_CarAtlas:
                                ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CARATLAS);
                                break;
                            default:
                                ssLogger.LogError("dwTask jump error!");
                                break;
                        }
                    }
                }
            }
		}
	}

    public void RemoveTaskItemAnimOver()
    {
        m_IsTaking = false;
    }

	/// <summary>
	/// Clears the row map and repositions the grid; RebuildWidget calls this first, before it
	/// destroys the grid children and builds new rows.
	/// </summary>
	void Reset()
	{
		m_ItemList.Clear();
        m_Grid.Reposition();
        
	}
	void OnClose()
	{
		ViewGarage.Instance.SetUIState(m_BackTo);
	}
	
	
	
}
