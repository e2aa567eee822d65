/*
 * Shows training-task chapters from ssTrainTaskData.m_TrainTaskList as ItemTrainTask entries in a
 * grid, stored in m_ItemList by ID. RebuildWidget removes every item and recreates the list, and
 * before building it works out which locked chapter should show a remaining-time label. Buttons
 * inside each item send their messages to this object: claims go through OnGetAward, and the jump
 * buttons go through OnPerformTask and OnGoToTaskUI. m_IsTaking blocks new claims from the moment
 * one is sent until a removal animation ends or the widget is rebuilt.
 */
using UnityEngine;
using Protocol;
using System.Collections.Generic;

/// <summary>
/// 菜单界面，练习任务
/// </summary>
public class MenuTrainTask : MenuComponent<MenuTrainTask>
{
    /// <summary>
    /// 链接到panel的UIGrid和UIPanel
    /// </summary>
    public UIGrid m_Grid;
    public UIPanel m_Panel;
    /// <summary>
    /// 菜单跳转回哪个UI
    /// </summary>
    public static ViewGarage.UIState m_BackTo;
    private List<TrainTaskChapterInfoForClient> taskList = new List<TrainTaskChapterInfoForClient>();
    private Dictionary<uint, ItemTrainTask> m_ItemList = new Dictionary<uint, ItemTrainTask>();
    /// <summary>
    /// Set by checkLockLabelDisplay to the chapter that directly follows the highest completed one.
    /// </summary>
    public static uint disPlayRemainTimeChapterNum;
    /// <summary>
    /// Not reset between rebuilds, so a later pass starts from the last value found.
    /// </summary>
    private uint maxCompleteChapterNum;
    private bool m_IsTaking;

    public static bool sDelayShowMenuTrainTask = false;

    /// <summary>
    /// True when at least one chapter has status 2.
    /// </summary>
    public static bool HasCollectableQuest
    {
        get
        {
            int collectableFlag = 0;
            foreach (var item in ssTrainTaskData.m_TrainTaskList)
            {
                if(item.bChapterStatus == 2)
                    collectableFlag++;
            }
            return collectableFlag > 0;
        }
    }

    /// <summary>
    /// 延迟加载show UI
    /// </summary>
    public static void DelayShow()
    {
        // The flag is cleared whether or not a switch happens; the switch needs a ViewGarage
        // instance that is not already in TRAIN_TASK.
        if (sDelayShowMenuTrainTask)
        {
            if (null != ViewGarage.Instance && ViewGarage.m_CurrentUIState != ViewGarage.UIState.TRAIN_TASK)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.TRAIN_TASK);
            }

            sDelayShowMenuTrainTask = false;
        }
    }

    /// <summary>
    /// Stops the spring first, then resets only x of the panel position and of the clip range,
    /// keeping y, z and w.
    /// </summary>
    private void _SetPanelToStartPos()
    {
        (m_Panel.GetComponent<UIDraggablePanel>()).DisableSpring();
        m_Panel.transform.localPosition = new Vector3(0, m_Panel.transform.localPosition.y, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(0, m_Panel.clipRange.y, m_Panel.clipRange.z, m_Panel.clipRange.w);
    }

    public override void RebuildWidget()
    {
        // DestroyImmediate removes the child at once, so childCount drops each pass and the loop
        // ends; a deferred Destroy would leave the count unchanged within this loop.
        while(m_Grid.transform.childCount > 0)
        {
            DestroyImmediate(m_Grid.transform.GetChild(0).gameObject);
        }

        m_ItemList.Clear();

        //启用SpringPanel
        SpringPanel springPanel = m_Panel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = true;
        }

        CreateQuestItem();
        // Clears a pending claim, since the item it belonged to no longer exists.
        m_IsTaking = false;
    }

    void CreateQuestItem()
    {
        taskList = ssTrainTaskData.m_TrainTaskList;
        // Runs before the items are created.
        checkLockLabelDisplay();
        for (int i = 0; i < taskList.Count; i++)
        {
            CreateTaskItem(taskList[i], i);
        }
    }

    /// <summary>
    /// Scans in list order; statuses 2 and 3 raise the completed mark, and a status-0 chapter whose
    /// ID is one above it is picked. For example statuses 2, 3, 0 for IDs 1, 2, 3 give a mark of 2,
    /// so chapter 3 is picked.
    /// </summary>
    private void checkLockLabelDisplay()
    {
        for (int i = 0; i < taskList.Count; i++)
        {
            byte isFinish = taskList[i].bChapterStatus;
            if(isFinish == 0)
            {
                if((maxCompleteChapterNum) == (taskList[i].dwTrainTaskChapterID - 1u))
                {
                    disPlayRemainTimeChapterNum = taskList[i].dwTrainTaskChapterID;
                }
            }
            else if(isFinish == 2)
            {
                maxCompleteChapterNum = taskList[i].dwTrainTaskChapterID;
            }
            else if(isFinish == 3)
            {
                maxCompleteChapterNum = taskList[i].dwTrainTaskChapterID;
            }
        }
    }

    void GetTestData(List<TrainTaskChapterInfoForClient> taskList)
    {
        // Builds seven chapters with IDs 0 to 6, each status 1 with two task descriptions, and
        // each description holds one award.
        for (int i = 0; i < 7; i++)
        {
            TrainTaskChapterInfoForClient o = new TrainTaskChapterInfoForClient();
            o.dwTrainTaskChapterID = (uint)i;
            o.bChapterStatus = (byte)1;
            o.bChapterSubTaskNum = (byte)2;

            TrainTaskDescInfo desc1 = new TrainTaskDescInfo();
            TaskInfo task = new TaskInfo();
            task.bStatus = (byte)0;
            desc1.bTaskJumpModuleType = (byte)1;
            AwardInfo a1 = new AwardInfo();
            a1.stContent.stItemValue = new ItemValueInfo();
            a1.stContent.stItemValue.dwItemID = 14;
            a1.bContentType = (byte)2;
            a1.stContent.stItemValue.bItemType = (byte)3;
            a1.stContent.stItemValue.iItemValue = 5;
            desc1.szDesc = StringUtility.StringToUTF8Bytes("挑战一种竞速模式游戏");
            desc1.astAwardInfo[0] = a1;

            TrainTaskDescInfo desc2 = new TrainTaskDescInfo();
            TaskInfo task2 = new TaskInfo();
            task2.bStatus = (byte)0;
            desc2.bTaskJumpModuleType = (byte)1;
            AwardInfo a2 = new AwardInfo();
            a2.stContent.stItemValue = new ItemValueInfo();
            a2.stContent.stItemValue.dwItemID = 11;
            a2.bContentType = (byte)2;
            a2.stContent.stItemValue.bItemType = (byte)3;
            a2.stContent.stItemValue.iItemValue = 10;
            desc2.szDesc = StringUtility.StringToUTF8Bytes("购买两种竞速模式游戏");
            desc2.astAwardInfo[0] = (a2);

            o.astTrainTaskDescInfo[0] = desc1;
            o.astTrainTaskDescInfo[1] = desc2;


            taskList.Add(o);
        }
    }

    /// <summary>
    /// 创建任务
    /// </summary>
    private void CreateTaskItem(TrainTaskChapterInfoForClient info, int i)
    {
        // The item is parented to the grid and placed 363 units apart on x; for example index 2
        // sits at x 726.
        GameObject obj = Instantiate(Resources.Load("UI/Belrilio/ItemTrainTask")) as GameObject;
        obj.transform.parent = m_Grid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero + new Vector3(i * 363, 0, 0);
        ItemTrainTask item = obj.GetComponent<ItemTrainTask>();
        // The index is the number of items already stored, and the item is stored by chapter ID.
        item.m_Index = m_ItemList.Count;
        item.m_ChapterID = info.dwTrainTaskChapterID;
        item.m_TaskInfo = info;
        UIButtonMessage[] btnMgs = obj.GetComponentsInChildren<UIButtonMessage>();
        for (int j = 0; j < btnMgs.Length; j++)
        {
            btnMgs[j].target = this.gameObject;
        }
        m_ItemList[info.dwTrainTaskChapterID] = item;

        item.Refresh();
    }

    /// <summary>
    /// 从列表中移除某一项
    /// </summary>
    /// <param name="taskID"></param>
    public void RemoveTask(uint taskID)
    {
        // Unknown IDs are ignored; the grid animation calls RemoveTaskItemAnimOver when it
        // finishes, which clears m_IsTaking.
        if (m_ItemList.ContainsKey(taskID))
        {
            m_Grid.RemoveItem(m_ItemList[taskID].transform, RemoveTaskItemAnimOver);
            m_ItemList.Remove(taskID);
        }
    }


    /// <summary>
    /// 添加一项
    /// </summary>
    /// <param name="info"></param>
    public void AddTaskItem(TaskInfoForClient info)
    {
        // The item is stored by the task's dwID and is not parented here; m_Grid.AddItem places it
        // after Refresh.
        GameObject obj = Instantiate(Resources.Load("UI/Belrilio/ItemTrainTask")) as GameObject;
        ItemTrainTask item = obj.GetComponent<ItemTrainTask>();
        item.m_Index = m_ItemList.Count;
        item.m_ChapterID = info.stTaskInfo.dwID;
        UIButtonMessage[] btnMgs = obj.GetComponentsInChildren<UIButtonMessage>();
        for (int j = 0; j < btnMgs.Length; j++)
        {
            btnMgs[j].target = this.gameObject;
        }
        m_ItemList[info.stTaskInfo.dwID] = item;

        item.Refresh();

        //添加动画
        m_Grid.AddItem(obj.transform);
    }

    private void OnBackHome()
    {
    }

    /// <summary>
    /// 刷新某个ITEM
    /// </summary>
    /// <param name="taskID"></param>
    public void ReflashItem(uint taskID)
    {
        // Unknown IDs are ignored.
        if (m_ItemList.ContainsKey(taskID))
        {
            m_ItemList[taskID].Refresh();
        }
    }

    /// <summary>
    /// 当点击领取按钮的时候，领取
    /// </summary>
    void OnGetAward(GameObject sender)
    {
        // Ignores clicks while a claim is in progress.
        if(m_IsTaking)
        {
            return;
        }
        // The item's name is read from the button's grandparent and must split on '_' into exactly
        // two parts with a whole-number second part, as in a name like "Item_4" giving 4; anything
        // else sends nothing.
        string [] splite = sender.transform.parent.parent.name.Split('_');
        if(splite.Length == 2)
        {
            string num = splite[1];
            uint chapterNum = 0;
            if (uint.TryParse(num, out chapterNum))
            {
                m_IsTaking = true;
                ssTaskData.RequestGetTaskAward(chapterNum);
            }
        }
    }

    //领取任务结束
    public void RemoveTaskItemAnimOver()
    {
        m_IsTaking = false;

    }

    public void OnPerformTask(GameObject sender)
    {
        // Reads the chapter number from the great-grandparent's name and uses it as a 1-based
        // index into taskList, so chapter 3 reads taskList[2].
        string [] splits = sender.transform.parent.parent.parent.gameObject.name.Split('_');
        int chapterNum = int.Parse(splits[1]);
        // A name containing "1" uses the first description's target, and one containing "2" uses
        // the second; the "1" test is checked first.
        if(sender.name.Contains("1"))
        {
            OnGoToTaskUI(taskList[chapterNum - 1].astTrainTaskDescInfo[0].bTaskJumpModuleType);
        }
        else if(sender.name.Contains("2"))
        {
            OnGoToTaskUI(taskList[chapterNum - 1].astTrainTaskDescInfo[1].bTaskJumpModuleType);
        }
    }

    public void OnGoToTaskUI(byte target)
    {
        // Targets 1 to 5 each open one menu; any other value does nothing.
        if(target == 1)
        {
            MenuComponent<MenuGameModeSelect>.Instance.OnRacingMode();
        }
        else if(target == 2)
        {
            MenuComponent<MenuLobby>.Instance.OnModify();
        }
        else if (target == 3)
        {
            MenuComponent<MenuGameModeSelect>.Instance.OnDelayLevelMode();
        }
        else if (target == 4)
        {
            MenuComponent<MenuGameModeSelect>.Instance.OnLevelMode();
        }
        else if (target == 5)
        {
            MenuComponent<MenuSelectLevel>.Instance.OnGotoArsenal();
        }
    }
}
