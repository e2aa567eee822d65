using UnityEngine;
using Protocol;

/// <summary>
/// Drift world task award popup: lists the awards of a finished achievement or daily task and
/// claims them on confirm. Closing without claiming frees the task list for another claim.
/// </summary>
public class dwMenuTaskAward : MonoBehaviour
{
    public UIGrid m_Grid;
    /// <summary>Award cell template: children "Icon" (UISprite) and "Num" (UILabel).</summary>
    public GameObject m_AwardTemplate;

    /// <summary>
    /// Only one popup at a time: Creat destroys the previous one first.
    /// </summary>
    private static dwMenuTaskAward m_Instance = null;

    private ssTaskData.TaskType m_TaskType;
    private uint m_TaskID;

    public static void Creat(ssTaskData.TaskType type, uint taskID)
    {
        ReleaseObject();
        // The task is looked up before anything is built. A task not found frees the task list at
        // once instead of showing an empty popup.
        TaskInfoForClient info = FindTask(type, taskID);
        if (info == null)
        {
            NotifyTaskMenu(type);
            return;
        }
        Camera cam = ssGame.UICamera;
        GameObject go = ssUtil.InstantiateResource("UI/DriftWorld/dwMenuTaskAward", new Vector3(0f, 0f, -80f), Quaternion.identity, Vector3.one, cam != null ? cam.transform : null);
        if (go == null)
        {
            NotifyTaskMenu(type);
            return;
        }
        m_Instance = go.GetComponent<dwMenuTaskAward>();
        m_Instance.m_TaskType = type;
        m_Instance.m_TaskID = taskID;
        m_Instance.ShowAwards(info);
    }

    static TaskInfoForClient FindTask(ssTaskData.TaskType type, uint taskID)
    {
        if (type == ssTaskData.TaskType.dwAccomplishTask)
        {
            int index = ssTaskData.m_dwAccomplishIDList.IndexOf(taskID);
            // The ID list and the task list share indexes; an index past the end of the task list
            // yields null.
            return index >= 0 && index < ssTaskData.m_dwAccomplishList.Count ? ssTaskData.m_dwAccomplishList[index] : null;
        }
        if (type == ssTaskData.TaskType.dwDailyTask)
        {
            int index = ssTaskData.m_dwDailyTaskIDList.IndexOf(taskID);
            return index >= 0 && index < ssTaskData.m_dwDailyTaskList.Count ? ssTaskData.m_dwDailyTaskList[index] : null;
        }
        return null;
    }

    void ShowAwards(TaskInfoForClient info)
    {
        if (m_AwardTemplate == null || m_Grid == null)
        {
            return;
        }
        // The template stays hidden and is only cloned; the clones become grid children.
        NGUITools.SetActive(m_AwardTemplate, false);
        for (int i = 0; i < info.stDescInfo.bAwardNum; ++i)
        {
            AwardInfo award = info.stDescInfo.astAwardInfo[i];
            int count;
            ENMAWARDCONTENTTYPE contentType;
            SSRes.THINGTYPE thingType;
            string typeName = ssUtil.GetAwardTypeAndCount(award, out count, out contentType, out thingType);
            // Awards that GetAwardTypeAndCount cannot name get no cell.
            if (typeName == null)
            {
                continue;
            }
            GameObject cell = Instantiate(m_AwardTemplate) as GameObject;
            cell.transform.parent = m_Grid.transform;
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = Vector3.one;
            NGUITools.SetActive(cell, true);
            Transform icon = cell.transform.Find("Icon");
            if (icon != null)
            {
                UISprite sprite = icon.GetComponent<UISprite>();
                // Item awards use the item ID as the sprite name; other awards use the type name.
                sprite.spriteName = award.stContent.stItemValue != null ? award.stContent.stItemValue.dwItemID.ToString() : typeName;
                sprite.MakePixelPerfect();
            }
            Transform num = cell.transform.Find("Num");
            if (num != null)
            {
                num.GetComponent<UILabel>().text = "x" + count;
            }
        }
        m_Grid.Reposition();
    }

    /// <summary>Lets the task list accept the next claim.</summary>
    static void NotifyTaskMenu(ssTaskData.TaskType type)
    {
        if (type == ssTaskData.TaskType.dwAccomplishTask && MenuComponent<dwMenuAccomplish>.HasInstance)
        {
            MenuComponent<dwMenuAccomplish>.Instance.RemoveTaskItemAnimOver();
        }
        else if (type == ssTaskData.TaskType.dwDailyTask && MenuComponent<dwMenuDailyTask>.HasInstance)
        {
            MenuComponent<dwMenuDailyTask>.Instance.RemoveTaskItemAnimOver();
        }
    }

    public static void ReleaseObject()
    {
        if (m_Instance != null)
        {
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }

    void OnGetAward()
    {
        // The ID is read before release. The claim path does not call NotifyTaskMenu.
        uint taskID = m_TaskID;
        ReleaseObject();
        ssTaskData.RequestGetTaskAward(taskID);
    }

    void OnClose()
    {
        // The type is saved before release so the matching task list can be told.
        ssTaskData.TaskType type = m_TaskType;
        ReleaseObject();
        NotifyTaskMenu(type);
    }
}
