/*
 * Keeps a client-side cache of the player's tasks in three buckets (normal, daily and
 * accomplishment), each held as a list of task records plus a parallel list of their IDs at
 * matching indices. RequestGetTaskList sends every cached ID with its display version, and
 * ResponseGetTaskList classifies the returned tasks, merges them in, drops any that are gone,
 * sorts each bucket, rebuilds the ID lists and refreshes whichever task menus are open. Award and
 * trigger requests work against the same static state: a successful trigger with status 1 chains
 * into an award request, and one trigger failure code re-requests the whole list. Each request
 * shows a loading overlay, and its response releases it before doing anything else.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// All members are static, so the cache is shared process-wide and every menu reads the same lists.
/// </summary>
public class ssTaskData
{
    /// <summary>
    /// Values 0 to 4 run in sequence, with Max marking their end.
    /// </summary>
    public enum TaskType
    {
        Non = 0,
        NormalTask,
        dwAccomplishTask,
        dwDailyTask,
        Max,
        /// <summary>
        /// This member takes its number from the protocol's finished task status rather than
        /// continuing the sequence.
        /// </summary>
        dwStatus_Finished = (int)Protocol.TASKSTATUS.TASK_STATUS_FINISHED,
    }

    /// <summary>
    /// Stored by RequestGetTaskList and read by ResponseGetTaskList to decide whether the player's
    /// current task is finished when the reply arrives.
    /// </summary>
    private static bool m_asTask = false;

    /// <summary>
    /// Set to true after a successful task-list response.
    /// </summary>
    public static bool m_HasGotTaskList = false;
    /// <summary>
    /// One-shot flag: when true, the next successful list response clears it and opens the missions
    /// screen.
    /// </summary>
    public static bool m_isLoadMenuQuest = false;

    /// <summary>
    /// Read by needShowTask; nothing here fills it.
    /// </summary>
    public static List<Protocol.TaskInfo> m_EndGameTaskList = new List<Protocol.TaskInfo>();
    /// <summary>
    /// m_NormalTaskIDList[i] must always be the ID of m_NormalTaskList[i]. Every removal drops the
    /// same index from both lists, and after each sort the ID list is rebuilt from the records.
    /// </summary>
    public static List<Protocol.TaskInfoForClient> m_NormalTaskList = new List<Protocol.TaskInfoForClient>();
    public static List<uint> m_NormalTaskIDList = new List<uint>();

    /// <summary>
    /// Daily bucket, kept as parallel lists in the same way as the normal bucket.
    /// </summary>
    public static List<Protocol.TaskInfoForClient> m_dwDailyTaskList = new List<Protocol.TaskInfoForClient>();
    public static List<uint> m_dwDailyTaskIDList = new List<uint>();

    /// <summary>
    /// Accomplishment bucket, kept as parallel lists in the same way as the normal bucket.
    /// </summary>
    public static List<Protocol.TaskInfoForClient> m_dwAccomplishList = new List<Protocol.TaskInfoForClient>();
    public static List<uint> m_dwAccomplishIDList = new List<uint>();

    public static uint dwDriftResetTime = 0;

    /// <summary>
    /// Comparison for List.Sort over raw TaskInfo entries. Each entry is looked up by ID in the
    /// normal cache, so the ordering rules use the cached client record. A negative result puts a
    /// first.
    /// </summary>
    public static int SortByTask(Protocol.TaskInfo a, Protocol.TaskInfo b)
    {
        Protocol.TaskInfoForClient tia = null;
        Protocol.TaskInfoForClient tib = null;
        // Contains followed by IndexOf means two linear scans; the index is valid only because the
        // two normal lists stay aligned.
        if (m_NormalTaskIDList.Contains(a.dwID))
        {
            tia = m_NormalTaskList[m_NormalTaskIDList.IndexOf(a.dwID)];
        }
        if (m_NormalTaskIDList.Contains(b.dwID))
        {
            tib = m_NormalTaskList[m_NormalTaskIDList.IndexOf(b.dwID)];
        }
        // Entries found in the normal cache sort ahead of those that are not. Two unknown entries
        // compare equal.
        if (tia == null && tib == null) { return 0; }
        if (tia != null && tib == null) { return -1; }
        if (tia == null && tib != null) { return 1; }

        // The cached status is checked first; the status carried in the TaskInfo itself only
        // breaks ties when both cached statuses agree on being finished or not.
        if (tia.stTaskInfo.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED && tib.stTaskInfo.bStatus != (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED) { return -1; }
        if (tia.stTaskInfo.bStatus != (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED && tib.stTaskInfo.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED) { return 1; }

        if (a.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED && b.bStatus != (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED) { return -1; }
        if (a.bStatus != (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED && b.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED) { return 1; }

        // Among tasks that are otherwise equal, description type 5 comes before every other type.
        if (tia.stDescInfo.bType == 5 && tib.stDescInfo.bType != 5) { return -1; }
        if (tia.stDescInfo.bType != 5 && tib.stDescInfo.bType == 5) { return 1; }

        // Higher completion ratio comes first. For example, 3/4 = 0.75 sorts before 1/2 = 0.5. If
        // dwTotalProgress is 0, the float division gives Infinity or NaN. NaN fails both
        // comparisons, so such a pair falls through to the time checks.
        float ProgressA = (float)tia.stTaskInfo.dwProgress / (float)tia.stDescInfo.dwTotalProgress;
        float ProgressB = (float)tib.stTaskInfo.dwProgress / (float)tib.stDescInfo.dwTotalProgress;
        if (ProgressA > ProgressB) { return -1; }
        if (ProgressA < ProgressB) { return 1; }

        // Earlier activation begin time first, then earlier end time.
        if (tia.stDescInfo.dwActiveTaskBeginTime < tib.stDescInfo.dwActiveTaskBeginTime) { return -1; }
        if (tia.stDescInfo.dwActiveTaskBeginTime > tib.stDescInfo.dwActiveTaskBeginTime) { return 1; }

        if (tia.stDescInfo.dwActiveTaskEndTime < tib.stDescInfo.dwActiveTaskEndTime) { return -1; }
        if (tia.stDescInfo.dwActiveTaskEndTime > tib.stDescInfo.dwActiveTaskEndTime) { return 1; }

        // Last tiebreak is ascending task ID, so two distinct tasks never compare equal here.
        return (int)tia.stTaskInfo.dwID - (int)tib.stTaskInfo.dwID;
    }

    /// <summary>
    /// Comparison used to sort all three cached buckets. Priority goes: finished tasks, then type
    /// 12, then type 11, then type 5, then higher progress ratio, earlier begin time, earlier end
    /// time, and finally lower ID.
    /// </summary>
    public static int SortByTask(Protocol.TaskInfoForClient a, Protocol.TaskInfoForClient b)
    {
        if (a.stTaskInfo.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED && b.stTaskInfo.bStatus != (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED) { return -1; }
        if (a.stTaskInfo.bStatus != (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED && b.stTaskInfo.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED) { return 1; }

        // Each type check only separates a pair where exactly one side has that type. A type-12
        // task therefore outranks a type-11 task, and both outrank type 5.
        if (a.stDescInfo.bType == 12 && b.stDescInfo.bType != 12) { return -1; }
        if (a.stDescInfo.bType != 12 && b.stDescInfo.bType == 12) { return 1; }

        if (a.stDescInfo.bType == 11 && b.stDescInfo.bType != 11) { return -1; }
        if (a.stDescInfo.bType != 11 && b.stDescInfo.bType == 11) { return 1; }

        if (a.stDescInfo.bType == 5 && b.stDescInfo.bType != 5) { return -1; }
        if (a.stDescInfo.bType != 5 && b.stDescInfo.bType == 5) { return 1; }

        // For example, progress 2 of 10 (0.2) sorts after 5 of 10 (0.5) when both tasks are
        // unfinished and of the same type.
        float ProgressA = (float)a.stTaskInfo.dwProgress / (float)a.stDescInfo.dwTotalProgress;
        float ProgressB = (float)b.stTaskInfo.dwProgress / (float)b.stDescInfo.dwTotalProgress;
        if (ProgressA > ProgressB) { return -1; }
        if (ProgressA < ProgressB) { return 1; }

        if (a.stDescInfo.dwActiveTaskBeginTime < b.stDescInfo.dwActiveTaskBeginTime) { return -1; }
        if (a.stDescInfo.dwActiveTaskBeginTime > b.stDescInfo.dwActiveTaskBeginTime) { return 1; }

        if (a.stDescInfo.dwActiveTaskEndTime < b.stDescInfo.dwActiveTaskEndTime) { return -1; }
        if (a.stDescInfo.dwActiveTaskEndTime > b.stDescInfo.dwActiveTaskEndTime) { return 1; }

        return (int)a.stTaskInfo.dwID - (int)b.stTaskInfo.dwID;
    }

    /// <summary>
    /// Builds a CS_GET_TASK_LIST request that lists every cached task with its display version,
    /// sends it with ResponseGetTaskList as the callback, and shows a loading overlay. asTask is
    /// remembered for the response.
    /// </summary>
    public static void RequestGetTaskList(bool asTask = false)
    {
        Protocol.CSMsg stMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_GET_TASK_LIST);
        Protocol.CSReqGetTaskListPara reqPara = stMsg.stMsgPara.stReqGetTaskListPara;

        // 构建需要更新的任务 ID
        reqPara.bClientTaskInfoNum = (byte)TaskNum;
        // The array is sized once from TaskNum and filled by the three loops below. With an empty
        // cache it is left unallocated, and none of the loops runs.
        if (reqPara.bClientTaskInfoNum > 0)
        {
            reqPara.astClientTaskInfo = new Protocol.ClientTaskInfo[reqPara.bClientTaskInfoNum];
        }
        // nIndex carries on across all three loops. Entries go in the order normal, daily,
        // accomplishment, and the last one written is at TaskNum - 1.
        int nIndex = 0;
        // normal 
        for (int i = 0; i < m_NormalTaskList.Count; i++)
        {
            reqPara.astClientTaskInfo[nIndex] = new Protocol.ClientTaskInfo();
            reqPara.astClientTaskInfo[nIndex].dwID = m_NormalTaskList[i].stTaskInfo.dwID;
            reqPara.astClientTaskInfo[nIndex].dwDisplayVersion = m_NormalTaskList[i].stDescInfo.dwDisplayVersion;

            ++nIndex;
        }

        for (int i = 0; i < m_dwDailyTaskList.Count; i++)
        {
            reqPara.astClientTaskInfo[nIndex] = new Protocol.ClientTaskInfo();
            reqPara.astClientTaskInfo[nIndex].dwID = m_dwDailyTaskList[i].stTaskInfo.dwID;
            reqPara.astClientTaskInfo[nIndex].dwDisplayVersion = m_dwDailyTaskList[i].stDescInfo.dwDisplayVersion;

            ++nIndex;
        }

        for (int i = 0; i < m_dwAccomplishList.Count; i++)
        {
            reqPara.astClientTaskInfo[nIndex] = new Protocol.ClientTaskInfo();
            reqPara.astClientTaskInfo[nIndex].dwID = m_dwAccomplishList[i].stTaskInfo.dwID;
            reqPara.astClientTaskInfo[nIndex].dwDisplayVersion = m_dwAccomplishList[i].stDescInfo.dwDisplayVersion;

            ++nIndex;
        }

        // The reply is handled in ResponseGetTaskList, which also releases the overlay created
        // next.
        Network.Instance.SendCSMsg(ref stMsg, ResponseGetTaskList);
        MenuLoading.Create(string.Empty);
        m_asTask = asTask;
    }

    /// <summary>
    /// Sum of the three bucket sizes. It sets the request array length, so it must count the same
    /// lists that RequestGetTaskList walks.
    /// </summary>
    public static int TaskNum
    {
        get { return m_NormalTaskList.Count + m_dwAccomplishList.Count + m_dwDailyTaskList.Count; }
    }

    /// <summary>
    /// Reconciles the cache with the server's list. Each returned task is classified into a bucket
    /// and marked added when it is not cached there. Each cached ID is marked deleted or updated
    /// depending on whether it came back. Updates and additions are applied, deletions removed, and
    /// each bucket sorted and its ID list rebuilt. Open menus are refreshed last.
    /// </summary>
    public static void ResponseGetTaskList(CSMsgResult result, Protocol.CSMsg msg)
    {
        // FinishCurrentTask runs before the result is checked, so it happens even when the request
        // failed.
        if (m_asTask)
        {
            ssPlayerInfo.Instance.FinishCurrentTask();
        }

        // Runs on every path, including both failure branches below.
        MenuLoading.ReleaseObject();

        // On a transport-level failure the cache is left untouched and the default network error
        // handler runs.
        if (result != CSMsgResult.kSuccess)
        {
            Network.Instance.DefaultErrorHandler(true);
            return;
        }

        { // normal
            Protocol.CSResGetTaskListPara resPara = msg.stMsgPara.stResGetTaskListPara;

            if (ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
            {
                m_HasGotTaskList = true;

                // Per-bucket working lists: names without a suffix belong to the normal bucket,
                // suffix 1 to daily, and suffix 2 to accomplishment.
                List<uint> latestNormalIDList = new List<uint>();

                List<uint> deletedIDList = new List<uint>();
                List<uint> updatedIDList = new List<uint>();
                List<uint> addedIDList = new List<uint>();

                List<uint> latestDailyIDList = new List<uint>();

                List<uint> deletedIDList1 = new List<uint>();
                List<uint> updatedIDList1 = new List<uint>();
                List<uint> addedIDList1 = new List<uint>();

                List<uint> latestAccomplishIDList = new List<uint>();

                List<uint> deletedIDList2 = new List<uint>();
                List<uint> updatedIDList2 = new List<uint>();
                List<uint> addedIDList2 = new List<uint>();

                // 刷新出最新的任务 ID 列表
                for (int i = 0; i < resPara.bTaskNum; ++i)
                {
                    Protocol.TaskInfoForClient clientTaskInfo = resPara.astTaskInfoForClient[i];

                    // Cancelled tasks never enter a "latest" list, so any cached copy of one ends
                    // up in a deleted list below.
                    if (clientTaskInfo.stTaskInfo.bStatus == (int)Protocol.TASKSTATUS.TASK_STATUS_CANCELD)
                        continue;

                    // The bucket is chosen in a fixed order. An ID already in the accomplishment
                    // cache, or description type 10, wins first. Next comes an ID in the daily
                    // cache or type 9, 11 or 12. Everything else is normal. A cached ID stays in
                    // its bucket even if its type changes.
                    if (m_dwAccomplishIDList.Contains(clientTaskInfo.stTaskInfo.dwID) || clientTaskInfo.stDescInfo.bType == 10)
                    {
                        latestAccomplishIDList.Add(clientTaskInfo.stTaskInfo.dwID);

                        if (!m_dwAccomplishIDList.Contains(clientTaskInfo.stTaskInfo.dwID))
                        {
                            addedIDList2.Add(clientTaskInfo.stTaskInfo.dwID);
                        }
                    }
                    else if (m_dwDailyTaskIDList.Contains(clientTaskInfo.stTaskInfo.dwID) ||
                             clientTaskInfo.stDescInfo.bType == 9 ||
                             clientTaskInfo.stDescInfo.bType == 11 ||
                             clientTaskInfo.stDescInfo.bType == 12)
                    {
                        latestDailyIDList.Add(clientTaskInfo.stTaskInfo.dwID);

                        if (!m_dwDailyTaskIDList.Contains(clientTaskInfo.stTaskInfo.dwID))
                        {
                            addedIDList1.Add(clientTaskInfo.stTaskInfo.dwID);
                        }
                    }
                    else
                    {
                        latestNormalIDList.Add(clientTaskInfo.stTaskInfo.dwID);
                        if (!m_NormalTaskIDList.Contains(clientTaskInfo.stTaskInfo.dwID))
                        {
                            addedIDList.Add(clientTaskInfo.stTaskInfo.dwID);
                        }
                    }
                }

                // 找出需要删除的任务 ID 列表
                for (int i = 0; i < m_NormalTaskIDList.Count; ++i)
                {
                    // Cached IDs are split by whether the server returned them. For example,
                    // cached normal [1, 2] with a response holding 2 and 3 gives deleted [1],
                    // updated [2] and added [3].
                    if (!latestNormalIDList.Contains(m_NormalTaskIDList[i]))
                    {
                        deletedIDList.Add(m_NormalTaskIDList[i]);
                    }
                    else
                    {
                        updatedIDList.Add(m_NormalTaskIDList[i]);
                    }
                }
                for (int i = 0; i < m_dwAccomplishIDList.Count; ++i)
                {
                    if (!latestAccomplishIDList.Contains(m_dwAccomplishIDList[i]))
                    {
                        deletedIDList2.Add(m_dwAccomplishIDList[i]);
                    }
                    else
                    {
                        updatedIDList2.Add(m_dwAccomplishIDList[i]);
                    }
                }
                for (int i = 0; i < m_dwDailyTaskIDList.Count; ++i)
                {
                    if (!latestDailyIDList.Contains(m_dwDailyTaskIDList[i]))
                    {
                        deletedIDList1.Add(m_dwDailyTaskIDList[i]);
                    }
                    else
                    {
                        updatedIDList1.Add(m_dwDailyTaskIDList[i]);
                    }
                }

                // 根据获取的任务信息补充本地任务缓存信息
                for (int i = 0; i < resPara.bTaskNum; ++i)
                {
                    // The response is walked again to apply changes. The buckets are disjoint for
                    // one response, so an ID matches at most one updated or added list.
                    Protocol.TaskInfoForClient clientTaskInfo = resPara.astTaskInfoForClient[i];
                    uint dwID = clientTaskInfo.stTaskInfo.dwID;
                    if (updatedIDList.Contains(dwID))
                    {
                        int index = m_NormalTaskIDList.IndexOf(dwID);
                        // With bHasDescInfo == 1 the whole record is replaced. Otherwise only
                        // stTaskInfo is copied, and the cached description, whose display version
                        // went out in the request, is kept.
                        if (clientTaskInfo.bHasDescInfo == 1)
                        {
                            m_NormalTaskList[index] = clientTaskInfo;
                        }
                        else
                        {
                            m_NormalTaskList[index].stTaskInfo = clientTaskInfo.stTaskInfo;
                        }
                    }
                    // New tasks are appended for now; their final position comes from the sort
                    // after deletions.
                    if (addedIDList.Contains(dwID))
                    {
                        m_NormalTaskList.Add(clientTaskInfo);
                        m_NormalTaskIDList.Add(dwID);
                    }

                    if (updatedIDList2.Contains(dwID))
                    {
                        int index = m_dwAccomplishIDList.IndexOf(dwID);
                        if (clientTaskInfo.bHasDescInfo == 1)
                        {
                            m_dwAccomplishList[index] = clientTaskInfo;
                        }
                        else
                        {
                            m_dwAccomplishList[index].stTaskInfo = clientTaskInfo.stTaskInfo;
                        }
                    }
                    if (addedIDList2.Contains(dwID))
                    {
                        m_dwAccomplishList.Add(clientTaskInfo);
                        m_dwAccomplishIDList.Add(dwID);
                    }

                    if (updatedIDList1.Contains(dwID))
                    {
                        int index = m_dwDailyTaskIDList.IndexOf(dwID);
                        if (clientTaskInfo.bHasDescInfo == 1)
                        {
                            m_dwDailyTaskList[index] = clientTaskInfo;
                        }
                        else
                        {
                            m_dwDailyTaskList[index].stTaskInfo = clientTaskInfo.stTaskInfo;
                        }
                    }
                    if (addedIDList1.Contains(dwID))
                    {
                        m_dwDailyTaskList.Add(clientTaskInfo);
                        m_dwDailyTaskIDList.Add(dwID);
                    }
                }

                // 删除多余的任务缓存信息
                for (int i = 0; i < deletedIDList.Count; ++i)
                {
                    // The index is looked up afresh for every deletion, because each RemoveAt
                    // shifts later entries. Removing from both lists at the same index keeps them
                    // aligned.
                    int index = m_NormalTaskIDList.IndexOf(deletedIDList[i]);
                    m_NormalTaskIDList.RemoveAt(index);
                    m_NormalTaskList.RemoveAt(index);
                }
                // Sort reorders only the record list, so the ID list is cleared and rebuilt from
                // it straight after. Without this, IndexOf lookups would point at the wrong
                // records.
                m_NormalTaskList.Sort(SortByTask);

                m_NormalTaskIDList.Clear();
                for (int i = 0; i < m_NormalTaskList.Count; ++i)
                {
                    m_NormalTaskIDList.Add(m_NormalTaskList[i].stTaskInfo.dwID);
                }

                for (int i = 0; i < deletedIDList2.Count; ++i)
                {
                    int index = m_dwAccomplishIDList.IndexOf(deletedIDList2[i]);
                    m_dwAccomplishIDList.RemoveAt(index);
                    m_dwAccomplishList.RemoveAt(index);
                }
                m_dwAccomplishList.Sort(SortByTask);

                m_dwAccomplishIDList.Clear();
                for (int i = 0; i < m_dwAccomplishList.Count; ++i)
                {
                    m_dwAccomplishIDList.Add(m_dwAccomplishList[i].stTaskInfo.dwID);
                }

                for (int i = 0; i < deletedIDList1.Count; ++i)
                {
                    int index = m_dwDailyTaskIDList.IndexOf(deletedIDList1[i]);
                    m_dwDailyTaskIDList.RemoveAt(index);
                    m_dwDailyTaskList.RemoveAt(index);
                }
                m_dwDailyTaskList.Sort(SortByTask);

                m_dwDailyTaskIDList.Clear();
                for (int i = 0; i < m_dwDailyTaskList.Count; ++i)
                {
                    m_dwDailyTaskIDList.Add(m_dwDailyTaskList[i].stTaskInfo.dwID);
                }

                // Exactly one removal lets the open menus drop a single item. Zero or several
                // removals trigger a full refresh instead.
                if (deletedIDList.Count == 1)
                {
                    if (MenuComponent<MenuEndNormal>.HasInstance)
                        MenuComponent<MenuEndNormal>.Instance.RemoveTask(deletedIDList[0]);
                    if (MenuComponent<MenuQuest>.HasInstance)
                        MenuComponent<MenuQuest>.Instance.RemoveTask(deletedIDList[0]);
                }
                else
                {
                    if (MenuComponent<MenuEndNormal>.HasInstance)
                        MenuComponent<MenuEndNormal>.Instance.RefreshTaskList();
                    if (MenuComponent<MenuQuest>.HasInstance)
                        MenuComponent<MenuQuest>.Refresh();
                }

                if (MenuComponent<MenuFriend>.HasInstance)
                    MenuComponent<MenuFriend>.Instance.RefreshTaskPoint();
                if (MenuComponent<dwMenuAccomplish>.HasInstance)
                    MenuComponent<dwMenuAccomplish>.Refresh();
                if (MenuComponent<dwMenuDailyTask>.HasInstance)
                    MenuComponent<dwMenuDailyTask>.Refresh();
                if (MenuComponent<dwMenuSideBoard>.HasInstance)
                    MenuComponent<dwMenuSideBoard>.Instance.RefreshRedPoint();


                // Runs after the lists are rebuilt, so the missions screen opens with current
                // data.
                if (m_isLoadMenuQuest)
                {
                    m_isLoadMenuQuest = false;
                    m_HasGotTaskList = true;
                    MenuComponent<MenuTopNav>.Instance.OnMissions();
                }
            }
            else
            {
                // Server-side failure: the cache is left as it was and the tip text for the result
                // is shown in a popup.
                MenuPopUp.Create(
                        MenuPopUp.eStyle.Done,
                        null,
                        string.Empty,
                        string.Empty,
                        ssUtil.GetTipsString(resPara.stResultInfo)
                        );
            }
        }
    }

    /// <summary>
    /// Linear search of the normal bucket by description ID. It returns that task's type, or
    /// TYPE_NON when no normal task matches; the daily and accomplishment buckets are not searched.
    /// </summary>
    private static byte getTaskType(uint dwTaskID)
    {
        for (int i = 0; i < m_NormalTaskList.Count; i++)
        {
            if (m_NormalTaskList[i].stDescInfo.dwID == dwTaskID)
            {
                return m_NormalTaskList[i].stDescInfo.bType;
            }
        }
        return (byte)Protocol.TASK_TYPE.TYPE_NON;
    }


    /// <summary>
    /// Shows the loading overlay before sending; ResponseGetTaskAward releases it.
    /// </summary>
    public static void RequestGetTaskAward(uint taskID)
    {
        MenuLoading.Create(string.Empty);
        Protocol.CSMsg stMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_GET_TASK_AWARD);
        Protocol.CSReqGetTaskAwardPara reqPara = stMsg.stMsgPara.stReqGetTaskAwardPara;
        reqPara.dwTaskID = taskID;

        Network.Instance.SendCSMsg(ref stMsg, ResponseGetTaskAward);
    }
    
    /// <summary>
    /// Handles the award reply. On success each award is added to mail and the resource totals and
    /// top bars are refreshed. Result 5020 removes the task from the normal cache. Result 5194 goes
    /// through the gem-bag extension flow. Any other result shows a popup. Every branch ends by
    /// clearing the task menus' item animations.
    /// </summary>
    private static void ResponseGetTaskAward(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        switch (result)
        {
            case CSMsgResult.kSuccess:
                {
                    Protocol.CSResGetTaskAwardPara resPara = msg.stMsgPara.stResGetTaskAwardPara;
                    if (ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
                    {
                        // 加入到未领奖邮件
                        for (int i = 0; i < resPara.bAwardNum; ++i)
                        {
                            // Only the first bAwardNum entries of astAwardInfo are read.
                            ssMailData.AddAwardToMe(resPara.astAwardInfo[i]);
                        }

                        // 刷新宝石数
                        GemsDataManager.Instance.InitResourceData();
                        MenuComponent<MenuTopNav>.Refresh();
                        MenuComponent<dwMenuTopNav>.Refresh();
                    }
                    else if(resPara.stResultInfo.wID == 5020)
                    {
                        // The index > -1 guard covers an ID that is not in the normal cache.
                        // Removing at the same index from both lists keeps them aligned. The daily
                        // and accomplishment buckets are not touched.
                        int index = m_NormalTaskIDList.IndexOf(resPara.dwTaskID);
                        if (index > -1)
                        {
                            m_NormalTaskIDList.RemoveAt(index);
                            m_NormalTaskList.RemoveAt(index);
                        }

                        if (MenuComponent<MenuQuest>.HasInstance)
                        {
                            MenuComponent<MenuQuest>.Refresh();
                            MenuComponent<MenuQuest>.Instance.RemoveTaskItemAnimOver();
                        }
                        if (MenuComponent<dwMenuAccomplish>.HasInstance)
                        {
                            MenuComponent<dwMenuAccomplish>.Refresh();
                            MenuComponent<dwMenuAccomplish>.Instance.RemoveTaskItemAnimOver();
                        }
                        if (MenuComponent<dwMenuDailyTask>.HasInstance)
                        {
                            MenuComponent<dwMenuDailyTask>.Refresh();
                            MenuComponent<dwMenuDailyTask>.Instance.RemoveTaskItemAnimOver();
                        }
                    }
                    else if (resPara.stResultInfo.wID == 5194)
                    {
                        //宝石袋子满了
                        GemsDataManager.Instance.ExtendGemsBag(ssPlayerProfile.Instance.GetTipFormat(resPara.stResultInfo.wID));

                        // The cache is unchanged here; only the open task menus are told that the
                        // item animation is over.
                        if (MenuComponent<MenuQuest>.HasInstance)
                        {
                            MenuComponent<MenuQuest>.Instance.RemoveTaskItemAnimOver();
                        }
                        if (MenuComponent<dwMenuAccomplish>.HasInstance)
                        {
                            MenuComponent<dwMenuAccomplish>.Instance.RemoveTaskItemAnimOver();
                        }
                        if (MenuComponent<dwMenuDailyTask>.HasInstance)
                        {
                            MenuComponent<dwMenuDailyTask>.Instance.RemoveTaskItemAnimOver();
                        }
                    }
                    else
                    {
                        // Generic server error: show the tip text, then end item animations in
                        // each open task menu.
                        MenuPopUp.Create(
                            MenuPopUp.eStyle.Done,
                            null,
                            string.Empty,
                            string.Empty,
                            ssUtil.GetTipsString(resPara.stResultInfo)
                            );

                        if (MenuComponent<MenuQuest>.HasInstance)
                        {
                            MenuComponent<MenuQuest>.Instance.RemoveTaskItemAnimOver();
                        }
                        if (MenuComponent<dwMenuAccomplish>.HasInstance)
                        {
                            MenuComponent<dwMenuAccomplish>.Instance.RemoveTaskItemAnimOver();
                        }
                        if (MenuComponent<dwMenuDailyTask>.HasInstance)
                        {
                            MenuComponent<dwMenuDailyTask>.Instance.RemoveTaskItemAnimOver();
                        }
                    }

                    // Runs after whichever server-result branch was taken, so the accomplishment
                    // and daily menus are refreshed even on failure. Branches that already did
                    // this repeat it here.
                    if (MenuComponent<dwMenuAccomplish>.HasInstance)
                    {
                        MenuComponent<dwMenuAccomplish>.Refresh();
                        MenuComponent<dwMenuAccomplish>.Instance.RemoveTaskItemAnimOver();
                    }
                    if (MenuComponent<dwMenuDailyTask>.HasInstance)
                    {
                        MenuComponent<dwMenuDailyTask>.Refresh();
                        MenuComponent<dwMenuDailyTask>.Instance.RemoveTaskItemAnimOver();
                    }

                    break;
                }
            default:
                {
                    // Transport failure: item animations are ended before the default error
                    // handler runs, and the cache is left alone.
                    if (MenuComponent<dwMenuAccomplish>.HasInstance)
                    {
                        MenuComponent<dwMenuAccomplish>.Instance.RemoveTaskItemAnimOver();
                    }
                    if (MenuComponent<dwMenuDailyTask>.HasInstance)
                    {
                        MenuComponent<dwMenuDailyTask>.Instance.RemoveTaskItemAnimOver();
                    }

                    Network.Instance.DefaultErrorHandler(true);
                    break;
                }
        }
    }

    /// <summary>
    /// Returns true as soon as any end-game task has finished status. An empty list gives false.
    /// </summary>
    public static bool needShowTask()
    {
        // 判断是否有（已完成、未领取）的结束通知

        foreach (Protocol.TaskInfo lTask in m_EndGameTaskList)
        {
            if (lTask.bStatus == (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED)
            {
                return true;
            }
        }

        return false;
    }

    /*************** Protocol Triggler Drift Task ***************/

    public static void ReqTrigglerTaskProcessPara(uint taskID)
    {
        // Sends CS_TRIGGLER_TASK for one task, with the overlay released in
        // ResTrigglerTaskProcessPara.
        MenuLoading.Create(string.Empty);

        Protocol.CSMsg stMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_TRIGGLER_TASK);
        Protocol.CSReqTrigglerTaskProcessPara reqPara = stMsg.stMsgPara.stCSReqTrigglerTaskProcessPara;
        reqPara.dwTaskID = taskID;

        Network.Instance.SendCSMsg(ref stMsg, ResTrigglerTaskProcessPara);
    }

    /// <summary>
    /// Handles the trigger reply. When the server reports task status 1, it goes straight to an
    /// award request for the same task, and that request's response then handles the menu
    /// animations. Every other outcome ends the animations here.
    /// </summary>
    private static void ResTrigglerTaskProcessPara(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        switch (result)
        {
            case CSMsgResult.kSuccess:
                {
                    Protocol.CSResTrigglerTaskProcessPara resPara = msg.stMsgPara.stCSResTrigglerTaskProcessPara;
                    if (ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
                    {
                        uint dwTaskID = resPara.dwTaskID;

                        // RequestGetTaskAward opens its own loading overlay, so the one released
                        // above is replaced while the award request is pending.
                        if (resPara.bTaskStatus == 1)
                        {
                            RequestGetTaskAward(dwTaskID);
                        }
                        else
                        {
                            RemoveDriftTaskItemAnimOver();
                        }
                    }
                    else if (resPara.stResultInfo.wID == 5307)
                    {
                        // Unlike the other failures, result 5307 also re-requests the full task
                        // list to resync the cache. asTask keeps its default of false, so the
                        // current task is not finished.
                        RemoveDriftTaskItemAnimOver();
                        MenuPopUp.Create(
                            MenuPopUp.eStyle.Done,
                            null,
                            null,
                            ssUtil.GetTipsString(resPara.stResultInfo)
                            );

                        // 刷新任务列表
                        RequestGetTaskList();
                    }
                    else
                    {
                        // Any other server error shows its tip text without touching the cache.
                        RemoveDriftTaskItemAnimOver();
                        MenuPopUp.Create(
                            MenuPopUp.eStyle.Done,
                            null,
                            null,
                            ssUtil.GetTipsString(resPara.stResultInfo)
                            );
                    }

                    break;
                }
            default:
                {
                    // Transport failure ends only the animations; no error handler or popup runs
                    // on this path.
                    RemoveDriftTaskItemAnimOver();
                    break;
                }
        }
    }

    /// <summary>
    /// Only the accomplishment and daily menus are notified; MenuQuest is not.
    /// </summary>
    private static void RemoveDriftTaskItemAnimOver()
    {
        if (MenuComponent<dwMenuAccomplish>.HasInstance)
        {
            MenuComponent<dwMenuAccomplish>.Instance.RemoveTaskItemAnimOver();
        }
        if (MenuComponent<dwMenuDailyTask>.HasInstance)
        {
            MenuComponent<dwMenuDailyTask>.Instance.RemoveTaskItemAnimOver();
        }
    }
}
