/*
 * Builds and drives a scrollable list of drift-world accomplishment tasks. RebuildWidget clears
 * the grid, creates one dwItemTask row per entry in ssTaskData.m_dwAccomplishList, and keys each
 * row by task ID in m_ItemList. Every row's buttons send their messages back to this component.
 * There, OnGetAward opens the award dialog for a finished task, and OnJump switches the garage UI
 * to the screen named by the task's jump type. m_IsTaking blocks a second award request until
 * RemoveTaskItemAnimOver or the next rebuild clears it.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class dwMenuAccomplish : MenuComponent<dwMenuAccomplish>
{
    /// <summary>
    /// Static, so it keeps its value across rebuilds. OnClose returns to this state, which is the
    /// drift-world home unless something assigns another.
    /// </summary>
    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.DRIFTWORLD_HOME;
    public UIPanel m_Panel;
    public UIGrid m_Grid;
    public GameObject m_NoTaskTip;
    public UILabel m_LabelNoTaskTip;

    private GameObject itemTask;
    /// <summary>
    /// Award lock. It is set when the award dialog opens, and cleared by the grid removal callback
    /// or by RebuildWidget.
    /// </summary>
    private bool m_IsTaking;
    /// <summary>
    /// Rows keyed by stTaskInfo.dwID. A repeated ID overwrites the entry, but the earlier row
    /// object stays in the grid.
    /// </summary>
    private Dictionary<uint, dwItemTask> m_ItemList = new Dictionary<uint, dwItemTask>();

    private void Awake()
    {
        if (itemTask == null)
        {
            itemTask = Resources.Load("UI/DriftWorld/dwItemTask") as GameObject;
        }
    }

    public override void RebuildWidget()
    {
        Reset();
        // DestroyImmediate lowers childCount on every pass. Destroy is deferred to the end of the
        // frame, so with it this loop would never end.
        while (m_Grid.transform.childCount > 0)
        {
            DestroyImmediate(m_Grid.transform.GetChild(0).gameObject);
        }
        m_ItemList.Clear();
        // Re-enables the panel's SpringPanel, if there is one, before the list is replaced.
        var sp = m_Panel.GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = true;
        }

        CreatTaskList();
        m_Grid.Reposition();
        // A rebuild also releases any pending award lock.
        m_IsTaking = false;
    }

    private void CreatTaskList()
    {
        var list = ssTaskData.m_dwAccomplishList;
        for (int i = 0; i < list.Count; ++i)
        {
            CreatTaskItem(list[i]);
        }
        // The tip object and its localized text appear only when the task list is empty.
        if (list.Count > 0)
        {
            if (m_NoTaskTip)
            {
                m_NoTaskTip.SetActiveRecursively(false);
            }
        }
        else
        {
            if (m_NoTaskTip)
            {
                m_NoTaskTip.SetActiveRecursively(true);
            }
            if (m_LabelNoTaskTip)
            {
                m_LabelNoTaskTip.text = Localization.instance.Get("dwAccomplishNoTaskTip");
            }
        }
    }

    private void CreatTaskItem(TaskInfoForClient info)
    {
        var go = Instantiate(Resources.Load("UI/DriftWorld/dwItemTask")) as GameObject;
        go.transform.parent = m_Grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        var item = go.GetComponent<dwItemTask>();
        // The index is the row count before insertion, so rows are numbered 0, 1, 2… in creation
        // order.
        item.m_Index = m_ItemList.Count;
        item.m_TaskInfo = info;
        // Every UIButtonMessage in the row targets this menu, so OnGetAward and OnJump here
        // receive the clicks.
        var buttons = go.GetComponentsInChildren<UIButtonMessage>();
        foreach (var b in buttons)
        {
            b.target = gameObject;
        }
        m_ItemList[info.stTaskInfo.dwID] = item;
        item.Refresh();
    }

    public void RemoveTask(uint taskID)
    {
        if (m_ItemList.ContainsKey(taskID))
        {
            // The grid animates the removal and calls RemoveTaskItemAnimOver when done, which
            // clears m_IsTaking. The map entry is dropped at once. Unknown IDs are ignored.
            m_Grid.RemoveItem(m_ItemList[taskID].transform, RemoveTaskItemAnimOver);
            m_ItemList.Remove(taskID);
        }
    }

    public void AddTaskItem(TaskInfoForClient info)
    {
        // This path uses a different prefab from CreatTaskItem and leaves m_Index unset. Parenting
        // and placement are left to m_Grid.AddItem.
        var go = Instantiate(Resources.Load("UI/Normal/ItemQuest")) as GameObject;
        var item = go.GetComponent<dwItemTask>();
        item.m_TaskInfo = info;
        var buttons = go.GetComponentsInChildren<UIButtonMessage>();
        foreach (var b in buttons)
        {
            b.target = gameObject;
        }
        m_ItemList[info.stTaskInfo.dwID] = item;
        item.Refresh();
        m_Grid.AddItem(go.transform);
    }

    void OnGetAward(GameObject sender)
    {
        // Clicks are ignored while an award request is pending.
        if (!m_IsTaking)
        {
            var names = sender.name.Split('_');
            // The task ID comes from the sender's name. For example, "Get_1003" splits into two
            // parts, giving id 1003. Names with no underscore or with several are ignored.
            if (names.Length == 2)
            {
                var nameStr = names[1];
                uint id = 0;
                if (uint.TryParse(nameStr, out id))
                {
                    // The ID list and the task list are read as parallel: the position of id in
                    // one selects the entry in the other.
                    var index = ssTaskData.m_dwAccomplishIDList.IndexOf(id);
                    var info = ssTaskData.m_dwAccomplishList[index];
                    if (info != null && info.stTaskInfo.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED)
                    {
                        // The lock is set before the dialog opens, so repeated clicks cannot open
                        // a second one.
                        m_IsTaking = true;
                        dwMenuTaskAward.Creat(ssTaskData.TaskType.dwAccomplishTask, id);
                    }
                }
            }
        }
    }

    void OnJump(GameObject sender)
    {
        // Here the ID is read from the object three levels above the button, not from the button
        // itself.
        var names = sender.transform.parent.parent.parent.name.Split('_');
        if (names.Length == 2)
        {
            var nameStr = names[1];
            uint id = 0;
            if (uint.TryParse(nameStr, out id))
            {
                var index = ssTaskData.m_dwAccomplishIDList.IndexOf(id);
                var info = ssTaskData.m_dwAccomplishList[index];
                // A jump type of 0 means the task has no target screen.
                if (info != null && info.stDescInfo.bTaskJumpModuleType > 0)
                {
                    // Set before the switch, so it is written even when the jump type is unknown.
                    dwMenuTopNav.m_StateFrom = ViewGarage.UIState.DRIFTWORLD_ACCOMPLISH;
                    // Types 2 and 3 both open level select and differ only in station type. Types
                    // 5 and 6 both open the copy screen, with group 1 and group 0.
                    switch (info.stDescInfo.bTaskJumpModuleType)
                    {
                        case 1:
                            dwMenuSilverExchange.m_OldState = ViewGarage.UIState.DRIFTWORLD_ACCOMPLISH;
                            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SILVEREXCHANGE);
                            break;
                        case 2:
                            dwStationCfg.m_StationType = ENMDRIFTSTATIONTYPE.ENMDRIFTSTATIONTYPE_NORMAL;
                            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_SELECT);
                            break;
                        case 3:
                            dwStationCfg.m_StationType = ENMDRIFTSTATIONTYPE.ENMDRIFTSTATIONTYPE_MONTH_CARD;
                            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_SELECT);
                            break;
                        case 4:
                            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_LOTTERY);
                            break;
                        case 5:
                            dwMenuDriftCopy.GroupID = 1;
                            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_COPY);
                            break;
                        case 6:
                            dwMenuDriftCopy.GroupID = 0;
                            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_COPY);
                            break;
                        case 7:
                            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_DRIFTCAR_GARAGE);
                            break;
                        default:
                            ssLogger.LogError("dwTask jump error!");
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Completion callback passed to m_Grid.RemoveItem.
    /// </summary>
    public void RemoveTaskItemAnimOver()
    {
        m_IsTaking = false;
    }

    /// <summary>
    /// Clears only the map. The row objects themselves are destroyed afterwards in RebuildWidget.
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
