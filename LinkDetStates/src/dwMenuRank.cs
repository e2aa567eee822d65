/*
 * Paged friend ranking list. RebuildWidget recycles the current rows, then lays out up to 30
 * entries of ssFriendData.m_SortedDWCombatInfoFriendList for page curRankPage, framed by page-up
 * and page-down buttons created once in Awake, and resets the scroll panel to its start. Button
 * messages from rows and page buttons come back to this object: OnPageUp and OnPageDown move
 * through NextPage, and OnPlayerInfo opens dwMenuRankPlayInfo for a row. The static
 * isLockPlayerInfo flag stops a second detail window from opening until
 * dwMenuRankPlayInfo.ReleaseObject clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class dwMenuRank : MenuComponent<dwMenuRank>
{
    public UIPanel m_UIPanel;
    public UIGrid m_Grid;
    private GameObject PageUp;
    private GameObject PageDown;
    public PrefabCfg itemRank;
	public UILabel m_UILabelUpdateTime;

    private int curRankPage = 0;
    private int preRankPage = 0;
    private const int maxCountPerRankPage = 30;
    private const long MaxScore = 4294967295;

    /// <summary>
    /// Rows currently shown, keyed by player UID; Reset empties it before each rebuild.
    /// </summary>
    private Dictionary<uint, GameObject> m_ItemList = new Dictionary<uint, GameObject>();

    public float startPanelClipY;
    public float startPanelY =  24;

    /// <summary>
    /// Set when a detail window opens; cleared by Awake and by dwMenuRankPlayInfo.ReleaseObject.
    /// </summary>
    public static bool isLockPlayerInfo = false;

    private uint[] mRest = new uint[3] { 0, 0, 0 };

    public void Reset()
    {
        // Each row is detached first so pooled objects do not stay under the grid; rows without
        // ssObjectPool are destroyed instead.
        foreach (GameObject go in m_ItemList.Values)
        {
            go.transform.parent = null;
            ssObjectPool pool = go.GetComponent<ssObjectPool>();
            if (pool != null)
            {
                pool.Recycle(-1f, false);
            }
            else
            {
                Destroy(go);
            }
        }
        m_ItemList.Clear();
    }
    
    public override void RebuildWidget()
    {
        Reset();

        // Example with 65 friends on page 2: startRank is 60 and count is min(5, 30) = 5; page-up
        // is shown, and page-down is hidden because 65 is not below 65.
        int startRank = curRankPage * maxCountPerRankPage;
        int count = Mathf.Min(ssFriendData.m_SortedDWCombatInfoFriendList.Count - startRank, maxCountPerRankPage);

        // Page buttons are put into the grid only when needed, so Reposition lays them out with
        // the rows; when hidden they are detached and take no grid slot.
        if (startRank > 0)
        {
            PageUp.SetActiveRecursively(true);
            PageUp.transform.parent = m_Grid.transform;
            PageUp.transform.localScale = Vector3.one;
            PageUp.transform.localPosition = Vector3.one;
        }
        else
        {
            PageUp.transform.parent = null;
            PageUp.SetActiveRecursively(false);
        }

        List<Protocol.PlayerVisibleBaseInfoForFriendList> friendlist = null;

        friendlist = ssFriendData.m_SortedDWCombatInfoFriendList;

        for (int i = startRank; i < startRank + count; i++)
        {
            GameObject m_itemRank = null;
            m_itemRank = itemRank.pool.Alloc();

            Protocol.PlayerVisibleBaseInfoForFriendList info = friendlist[i];

            m_itemRank.transform.parent = m_Grid.transform;
            m_itemRank.transform.localScale = Vector3.one;
            m_itemRank.transform.localPosition = Vector3.zero;

            UIButtonMessage[] info_buttonMessage = m_itemRank.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage o in info_buttonMessage)
            {
                // Sends each row's button messages to this component so that clicks reach
                // OnPlayerInfo.
                o.target = this.gameObject;
            }

            m_itemRank.GetComponent<dwItemRank>().Init(info, i);

            // Dictionary.Add throws if two entries share a UID.
            m_ItemList.Add(info.dwUID, m_itemRank);
        }

        if (startRank + count < ssFriendData.m_SortedDWCombatInfoFriendList.Count)
        {
            PageDown.SetActiveRecursively(true);
            PageDown.transform.parent = m_Grid.transform;
            PageDown.transform.localScale = Vector3.one;
            PageDown.transform.localPosition = Vector3.one;
        }
        else
        {
            PageDown.transform.parent = null;
            PageDown.SetActiveRecursively(false);
        }
        
        // Reposition runs after every row and button is attached; the scroll reset then puts the
        // new page at its top.
        m_Grid.Reposition();

        ResetPanelStartPos();
    }

    public void ResetPanelStartPos()
    {
        // Stops any running spring first so it cannot move the panel after the position is reset.
        m_UIPanel.GetComponent<UIDraggablePanel>().DisableSpring();

        //设置mUIPanel的startY值
        m_UIPanel.transform.localPosition = new Vector3(0, startPanelY, m_UIPanel.transform.localPosition.z);
        // Restores the position and the clip centre together, which returns the visible area to
        // the start of the list.
        m_UIPanel.clipRange = new Vector4(0, startPanelClipY, m_UIPanel.clipRange.z, m_UIPanel.clipRange.w);
    }

    void Awake()
    {
        itemRank.Init();

        isLockPlayerInfo = false;

        // The page buttons are built once here and reused across rebuilds; OnDestroy removes them.
        PageUp = Instantiate(Resources.Load("UI/Normal/ItemPageUp_Rank")) as GameObject;
        // These names come out as -42949673950 for page-up and 42949672950 for page-down; neither
        // parses as a uint, so OnPlayerInfo's TryParse rejects them if they arrive as sender.
        PageUp.name = (-MaxScore * 10 - 1000).ToString();
        UIButtonMessage[] info_buttonMessage = PageUp.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage o in info_buttonMessage)
        {
            o.target = this.gameObject;
        }
        PageUp.SetActiveRecursively(false);

        PageDown = Instantiate(Resources.Load("UI/Normal/ItemPageDown_Rank")) as GameObject;
        PageDown.name = (MaxScore * 10).ToString();
        info_buttonMessage = PageDown.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage o in info_buttonMessage)
        {
            o.target = this.gameObject;
        }
        PageDown.SetActiveRecursively(false);

    }

    void OnPageUp()
    {
        NextPage(-1);
    }

    void OnPageDown()
    {
        NextPage(1);
    }
    /// 切换页码
    /// <param name="pageIndex">相当于当前页码的偏移</param>
    /// <returns>成功</returns>
    bool NextPage(int pageIndex = 1)
    {
        // Example: on page 0, NextPage(-1) gives -1 and returns false without rebuilding.
        int nextRankPageIndex = curRankPage + pageIndex;
        if (nextRankPageIndex < 0)
            return false;

        int startRank = nextRankPageIndex * maxCountPerRankPage;
        // Refuses a page whose first index is past the end of the list, which also keeps
        // RebuildWidget's count from going negative.
        if (startRank >= ssFriendData.m_SortedDWCombatInfoFriendList.Count)
            return false;
  
        curRankPage = nextRankPageIndex;
        RebuildWidget();
        preRankPage = curRankPage;

        return true;
    }

    void OnClose()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_HOME);
    }

    void OnDestroy()
    {
        if (PageDown)
        {
            GameObject.Destroy(PageDown);
            PageDown = null;
        }
        if (PageUp)
        {
            GameObject.Destroy(PageUp);
            PageUp = null;
        }
    }

    void OnPlayerInfo(GameObject sender)
    {
        // While the lock is set, further clicks are ignored.
        if (!isLockPlayerInfo)
        {
            isLockPlayerInfo = true;
            string name = sender.name;
            uint Index = 0;
            // Expects the sender's name to be the row's index in the sorted friend list; a name
            // that fails to parse or is out of range opens nothing.
            if (uint.TryParse(name, out Index) && Index < ssFriendData.m_SortedDWCombatInfoFriendList.Count)
            {
                Protocol.PlayerVisibleBaseInfoForFriendList info = ssFriendData.m_SortedDWCombatInfoFriendList[(int)Index];
                dwMenuRankPlayInfo.Create(info, (int)Index);
            }
        }
    }
}
