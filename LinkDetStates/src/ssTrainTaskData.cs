/*
 * Keeps the player's training-task chapters in two parallel static lists and exchanges them with
 * the server. RequestGetTrainTaskList reports the chapter IDs and sub-task display versions the
 * client holds. ResponseGetTrainTaskList merges the reply into m_TrainTaskList and then rebuilds
 * m_TrainTaskIDList from it, so index i in one list always names the same chapter as index i in
 * the other. RequestGetTrainTaskAward claims a chapter's reward, and its response first replaces
 * both lists with the server's chapters and then applies awards or handles the error code. Each
 * request shows a loading overlay, and its response handler releases that overlay before doing
 * anything else.
 */
using UnityEngine;

using Protocol;

using System;

using System.Collections.Generic;

/// <summary>
/// All state is static, so every caller and both response handlers share one copy of the lists and
/// flags.
/// </summary>
public class ssTrainTaskData
{
    //--------Task------------
    /// <summary>
    /// 问questManager是否已经取得了任务列表
    /// </summary>
    public static bool m_HasGotTrainTaskList = false;
    /// <summary>
    /// One-shot flag that the next successful list reply clears.
    /// </summary>
    public static bool m_IsLoadMenuTrainTask = false;
    //此玩家目前进行任务列表
    public static List<TrainTaskChapterInfoForClient> m_TrainTaskList = new List<TrainTaskChapterInfoForClient>();

    /// <summary>
    /// Chapter IDs in the same order as m_TrainTaskList; the handlers find a chapter's position
    /// here and use that index in the chapter list.
    /// </summary>
    public static List<uint> m_TrainTaskIDList = new List<uint>();


    public static uint dwDriftResetTime = 0;

    //训练任务数量
    public static int TrainTaskNum = 7;

    /// <summary>
    /// Sub-tasks per chapter. Together with TrainTaskNum it bounds the slot loops in the list
    /// request, so each known chapter must have at least this many entries in astTrainTaskDescInfo.
    /// </summary>
    public static int ChapterSubTaskNum = 2;
    //check 任务是否引导
    static bool b_isFirstStartUpTrainTask;

    #region Qeust
    /// <summary>
    /// 请求训练任务列表
    /// </summary>
    public static void RequestGetTrainTaskList(bool asTask = false)
    {
        // Send Request
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_GETTRAINTASKLIST);
		#region //CSReqGetTrainTaskListPara;
        CSReqGetTrainTaskListPara msgPara = msg.stMsgPara.stReqGetTrainTaskListPara;
		// The count is cast to byte, so TrainTaskNum must stay within 0..255; with 7 the request
		// carries seven chapter slots, one per index.
		msgPara.bClientTrainTaskInfoNum = (byte)TrainTaskNum;
		// A zero count leaves the slot array unallocated, and the loop below then runs no
		// iterations.
		if(msgPara.bClientTrainTaskInfoNum > 0)
		{
			msgPara.astClientTrainTaskInfo = new ClientTrainTaskInfo[msgPara.bClientTrainTaskInfoNum];
		}
		int index = 0;
		// A known chapter's slot is created on the first sub-task pass only, so every sub-task's
		// ID and version is kept in the slot; the counter index is not read afterwards.
		for (int i = 0;i<TrainTaskNum;i++)
		{
			for (int k = 0; k < ChapterSubTaskNum; k++)
			{
				// A chapter the client already holds sends its real ID and the ID and display
				// version of each sub-task; an index past the list's end or a null entry gets a
				// placeholder slot.
				if(i < m_TrainTaskList.Count && m_TrainTaskList[i]!=null)
				{
					if (k == 0)
						msgPara.astClientTrainTaskInfo[i] = new ClientTrainTaskInfo();
					msgPara.astClientTrainTaskInfo[i].dwTrainTaskChapterID = m_TrainTaskList[i].dwTrainTaskChapterID;
					msgPara.astClientTrainTaskInfo[i].bChapterSubTaskNum = m_TrainTaskList[i].bChapterSubTaskNum;
					msgPara.astClientTrainTaskInfo[i].astClientTaskInfo[k].dwID = m_TrainTaskList[i].astTrainTaskDescInfo[k].dwID;
					msgPara.astClientTrainTaskInfo[i].astClientTaskInfo[k].dwDisplayVersion = m_TrainTaskList[i].astTrainTaskDescInfo[k].dwDisplayVersion;
				}
				else
				{
					// Placeholder slot: the chapter ID is the 1-based slot number, so slot 0 asks
					// for chapter 1 and slot 6 for chapter 7, and no sub-task IDs or versions are
					// filled in.
					msgPara.astClientTrainTaskInfo[i] = new ClientTrainTaskInfo();
					msgPara.astClientTrainTaskInfo[i].dwTrainTaskChapterID =(uint) i +1;
					msgPara.astClientTrainTaskInfo[i].bChapterSubTaskNum = (byte)ChapterSubTaskNum;
				}
			}
            index++;
		}
		#endregion
        // The reply arrives later through ResponseGetTrainTaskList, which releases the overlay
        // created next.
        Network.Instance.SendCSMsg(ref msg, ResponseGetTrainTaskList);
        
        
        MenuLoading.Create(string.Empty);
    }
    /// <summary>
    /// Handles the list reply. A transport failure goes to the default network handler, and a
    /// rejected result shows the server's tip; in both cases the lists are left untouched.
    /// </summary>
    public static void ResponseGetTrainTaskList(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResGetTrainTaskListPara _para = msg.stMsgPara.stResGetTrainTaskListPara;
            if (ssUtil.IsSuccessfulResponse(_para.stResultInfo))
            {
                //return succeed ,has got task list
                m_HasGotTrainTaskList = true;
                List<uint> NewTrainTaskIds = new List<uint>();
                List<uint> TmpTrainTaskIds = new List<uint>();
                List<uint> AddTrainTaskIds = new List<uint>();
                // First pass: an entry counts as new only when its first sub-task has the chapter
                // type and its ID is not yet in m_TrainTaskIDList.
                for (int i = 0; i < _para.bTrainTaskChapterNum; i++)
                {
                    TrainTaskChapterInfoForClient NewTrainTaskInfo = _para.astTrainTaskChapterInfoForClient[i];
                    if (NewTrainTaskInfo.astTrainTaskDescInfo[0].bType == (byte)(TrainTaskType.TRAIN_TASK_TYPE_CHAPTER))
                    {
                        //train chapter
                        NewTrainTaskIds.Add(NewTrainTaskInfo.dwTrainTaskChapterID);//to record the new train task 
                        if (!m_TrainTaskIDList.Contains(NewTrainTaskInfo.dwTrainTaskChapterID))
                        {
                            AddTrainTaskIds.Add(NewTrainTaskInfo.dwTrainTaskChapterID);
                        }
                    }
                }
                
                // Snapshot of the IDs known before this reply, so chapters appended in the next
                // loop are not treated as known ones.
                for (int i = 0; i < m_TrainTaskIDList.Count; i++)
                {
                    TmpTrainTaskIds.Add(m_TrainTaskIDList[i]);
                }
                // Second pass over every reply entry, whatever its type. A known ID has its data
                // replaced at its existing index, and a new chapter-type ID is appended. Example:
                // known [3, 5] and a reply of [5, 8], with 8 of chapter type, gives [3, 5, 8] with
                // 5 refreshed; chapters missing from the reply are kept.
                for (int i = 0; i < _para.bTrainTaskChapterNum; i++)
                {
                    TrainTaskChapterInfoForClient trainTaskChapterInfo = _para.astTrainTaskChapterInfoForClient[i];
                    uint taskId = trainTaskChapterInfo.dwTrainTaskChapterID;
                    if (TmpTrainTaskIds.Contains(taskId))
                    {
                        int index = m_TrainTaskIDList.IndexOf(taskId);
                        m_TrainTaskList[index] = trainTaskChapterInfo;
                    }
                    if (AddTrainTaskIds.Contains(taskId))
                    {
                        m_TrainTaskList.Add(trainTaskChapterInfo);
                        m_TrainTaskIDList.Add(taskId);
                    }
                }
                // The ID list is rebuilt from the merged chapter list so the two stay
                // index-aligned.
                m_TrainTaskIDList.Clear();
                for (int i = 0; i < m_TrainTaskList.Count; i++)
                {
                    m_TrainTaskIDList.Add(m_TrainTaskList[i].dwTrainTaskChapterID);
                }

                // The quest menu is refreshed only if it exists, so the list can be fetched
                // without that menu open.
                if (MenuComponent<MenuQuest>.HasInstance)
                {
                    MenuComponent<MenuQuest>.Refresh();
                }
                
                if (m_IsLoadMenuTrainTask)
                {
                    m_IsLoadMenuTrainTask = false;
					m_HasGotTrainTaskList = true;
                }
            }
            else
            {
                // The server rejected the request, so its tip text is shown and the cached lists
                // stay as they were.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(_para.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();

        }
        // Runs on every path, failures included.
        ssLogger.LogWarning("m_TrainTaskList Count is: " + m_TrainTaskList.Count);
    }
    #endregion
	
	#region Award
	//asking 完成任务
	public static void RequestGetTrainTaskAward(uint taskID)
	{
        // The overlay is shown before sending, and ResponseGetTrainTaskAward releases it.
        MenuLoading.Create(string.Empty);
		// Send Request
		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_GETTRAINTASKAWARD);
		#region //CSReqGetTrainTaskAwardPara;
		CSReqGetTrainTaskAwardPara msgPara = msg.stMsgPara.stReqGetTrainTaskAwardPara;
		// Only the chapter ID is sent; the server decides the awards.
		msgPara.dwTrainTaskChapterID = taskID; 
		#endregion
		Network.Instance.SendCSMsg(ref msg, ResponseGetTrainTaskAward);
	}
	/// <summary>
	/// Handles the award reply. A transport failure goes to the default network handler.
	/// </summary>
	static void ResponseGetTrainTaskAward(CSMsgResult result, CSMsg msg)
	{
        MenuLoading.ReleaseObject();
		switch (result)
		{
			case CSMsgResult.Success:
			#region //CSResGetTrainTaskAwardPara;
			CSResGetTrainTaskAwardPara msgPara = msg.stMsgPara.stResGetTrainTaskAwardPara;

            // Any delivered reply, whatever its status, replaces both lists with its chapters in
            // reply order. This keeps their indexes aligned for the removal below.
            m_TrainTaskList.Clear();
            m_TrainTaskIDList.Clear();
            for (int i = 0; i < msgPara.bTrainTaskChapterNum; i++)
            {
			    TrainTaskChapterInfoForClient infoReturn = msgPara.astTrainTaskChapterInfoForClient[i];
                m_TrainTaskList.Add(infoReturn);
                m_TrainTaskIDList.Add(infoReturn.dwTrainTaskChapterID);
            }
			if(ssUtil.IsSuccessfulResponse(msgPara.stResultInfo) )
			{
				// On success each award in the reply is added to the local mail data. Gem resource
				// data is then reinitialised before the quest and top-navigation menus refresh.
				for (int i =0;i<msgPara.bAwardNum;i++)
				{
					ssMailData.AddAwardToMe(msgPara.astAwardInfo[i]);
				}

				GemsDataManager.Instance.InitResourceData();
				//fresh data
				if(MenuComponent<MenuQuest>.HasInstance)
				{
					MenuComponent<MenuQuest>.Refresh();
				}
				MenuComponent<MenuTopNav>.Refresh();
                MenuComponent<dwMenuTopNav>.Refresh();

			}
			else
			{
				// A bad-status reply removes the chapter at the ID's position in both lists;
				// m_TrainTaskIDList is rebuilt alongside the chapter list above, so the index matches.
				if (msgPara.stResultInfo.wID == (ushort)Protocol.ENMCLIENTERRORCODE.ENMERR_TRAIN_TASK_BAD_STATUS)
                {

                    int index = m_TrainTaskIDList.IndexOf(msgPara.dwTrainTaskChapterID);
                    if (index > -1)
                    {
                        m_TrainTaskIDList.RemoveAt(index);
                        m_TrainTaskList.RemoveAt(index);
                    }
					if(MenuComponent<MenuQuest>.HasInstance)
					{
						MenuComponent<MenuQuest>.Refresh();
					}
				}
				else if(msgPara.stResultInfo.wID == (ushort)Protocol.ENMCLIENTERRORCODE.ENMERR_TRAIN_WARD_FULL )
				{
					// A full-bag error starts the gem bag extension flow with the formatted tip
					// for this error code.
					GemsDataManager.Instance.ExtendGemsBag(ssPlayerProfile.Instance.GetTipFormat(msgPara.stResultInfo.wID));
					if(MenuComponent<MenuQuest>.HasInstance)
					{
						MenuComponent<MenuQuest>.Refresh();
					}
				}
				else
				{
					// Any other error shows the server's tip and refreshes the quest menu.
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(msgPara.stResultInfo));
					if(MenuComponent<MenuQuest>.HasInstance)
					{
						MenuComponent<MenuQuest>.Refresh();
					}
				}
			}
			#endregion
			break;
			// A transport failure leaves the lists unchanged and goes to the default network
			// handler.
			default:
			Network.Instance.DefaultErrorHandler();
			break;
		}
	}
	#endregion
}
