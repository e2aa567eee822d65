using System.Collections.Generic;
using UnityEngine;
using Protocol;

/// <summary>
/// Quest screen: lists the normal tasks of ssTaskData (ItemQuest rows), claims finished ones and
/// removes a claimed row with the grid animation.
/// </summary>
public class MenuQuest : MenuComponent<MenuQuest>
{
    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.HOME;

    /// <summary>Set while a race ends on the quest state: the screen opens once the garage is back.</summary>
    public static bool sDelayShowMenuQuest = false;

    /// <summary>The locked train-task chapter that opens next; only it shows the opening countdown.</summary>
    public static uint disPlayRemainTimeChapterNum = 0;

    public UIGrid m_Grid;
    public UIPanel m_Panel;
    public GameObject m_NoTaskTip;

    private Dictionary<uint, ItemQuest> m_ItemList = new Dictionary<uint, ItemQuest>();
    private bool m_IsTaking = false;

    public static void DelayShow()
    {
        if (sDelayShowMenuQuest)
        {
            // The flag is cleared even when no garage exists, so the request is used up once.
            sDelayShowMenuQuest = false;
            if (null != ViewGarage.Instance && ViewGarage.m_CurrentUIState != ViewGarage.UIState.QUEST)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.QUEST);
            }
        }
    }

    public override void RebuildWidget()
    {
        // DestroyImmediate is needed because Destroy removes the child only at the end of the
        // frame, so childCount would never drop and this loop would not end.
        while (m_Grid.transform.childCount > 0)
        {
            DestroyImmediate(m_Grid.transform.GetChild(0).gameObject);
        }
        m_ItemList.Clear();

        SpringPanel springPanel = m_Panel != null ? m_Panel.GetComponent<SpringPanel>() : null;
        if (springPanel != null)
        {
            springPanel.enabled = true;
        }

        UpdateRemainTimeChapter();

        List<TaskInfoForClient> tasks = ssTaskData.m_NormalTaskList;
        for (int i = 0; i < tasks.Count; ++i)
        {
            CreateTaskItem(tasks[i]);
        }
        if (m_NoTaskTip != null)
        {
            NGUITools.SetActive(m_NoTaskTip, tasks.Count == 0);
        }
        m_Grid.Reposition();
        // Rebuilding releases the claim lock too, so a new claim is accepted after a refresh.
        m_IsTaking = false;
    }

    static void UpdateRemainTimeChapter()
    {
        uint maxCompleteChapter = 0;
        List<TrainTaskChapterInfoForClient> chapters = ssTrainTaskData.m_TrainTaskList;
        for (int i = 0; i < chapters.Count; ++i)
        {
            byte status = chapters[i].bChapterStatus;
            if (status == 0)
            {
                // A locked chapter is chosen only when its ID is one more than the last completed
                // chapter seen before it. For example, chapter 5 is chosen after a completed
                // chapter 4. For chapter ID 0 the subtraction wraps, so that chapter never
                // matches.
                if (maxCompleteChapter == chapters[i].dwTrainTaskChapterID - 1u)
                {
                    disPlayRemainTimeChapterNum = chapters[i].dwTrainTaskChapterID;
                }
            }
            else if (status == 2 || status == 3)
            {
                maxCompleteChapter = chapters[i].dwTrainTaskChapterID;
            }
        }
    }

    void CreateTaskItem(TaskInfoForClient info)
    {
        GameObject go = Instantiate(Resources.Load("UI/Normal/ItemQuest")) as GameObject;
        go.transform.parent = m_Grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        ItemQuest quest = go.GetComponent<ItemQuest>();
        quest.m_Index = m_ItemList.Count;
        quest.m_TaskID = info.stTaskInfo.dwID;
        quest.m_TaskInfo = info;
        UIButtonMessage[] buttons = go.GetComponentsInChildren<UIButtonMessage>();
        for (int i = 0; i < buttons.Length; ++i)
        {
            // Points the button messages at this screen, so clicks reach OnGetAward and OnClose.
            buttons[i].target = gameObject;
        }
        // A duplicate task ID overwrites the entry, so only the last item with that ID can be
        // removed through RemoveTask.
        m_ItemList[quest.m_TaskID] = quest;
        quest.Refresh();
    }

    public void RemoveTask(uint taskID)
    {
        ItemQuest quest;
        if (m_ItemList.TryGetValue(taskID, out quest))
        {
            m_Grid.RemoveItem(quest.transform, RemoveTaskItemAnimOver);
            m_ItemList.Remove(taskID);
        }
    }

    public void RemoveTaskItemAnimOver()
    {
        m_IsTaking = false;
    }

    void OnGetAward(GameObject sender)
    {
        // Blocks a second claim until RemoveTaskItemAnimOver or the next RebuildWidget clears the
        // flag.
        if (m_IsTaking)
        {
            return;
        }
        ItemQuest quest = NGUITools.FindInParents<ItemQuest>(sender);
        if (quest == null)
        {
            return;
        }
        m_IsTaking = true;
        ssTaskData.RequestGetTaskAward(quest.m_TaskID);
    }

    void OnClose()
    {
        ViewGarage.Instance.SetUIState(m_BackTo);
    }
}
