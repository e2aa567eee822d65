/*
 * Shows the player's car trunk as a paged grid of owned items, split into three tabs: tuning
 * parts, tuning make materials and tuning consumables. RebuildWidget clears the previous item
 * cells and collects the IDs of owned items with a positive count whose Thing type matches the
 * selected tab. It sorts those IDs and instantiates cells for the current page only. Page-up and
 * page-down arrow cells are made once in Awake, moved into the grid or detached on each rebuild,
 * and destroyed in OnDestroy. Tab, page and item buttons send UI messages back to this component,
 * which changes the tab or page and asks the base class to refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SSRes;

public class dwMenuCarTrunk : MenuComponent<dwMenuCarTrunk>
{
    public enum TrunkPageType
    { 
         PageType_ReformMaterial = 0,
         PageType_ComposeMaterial = 1,
         PageType_ConsumeMaterial = 2,
    }

    public UIPanel m_Panel;
    public UIGrid m_Grid;
    public UnityEngine.GameObject m_dwItem;
    public GameObject[] m_Light;
    public float startPanelClipRangeY = 0f;
    public GameObject m_goPageUpItem ;
    public GameObject m_goPageDownItem ;

    /// <summary>
    /// Static, so the selected tab persists across menu instances; its values 0 to 2 also index
    /// m_Light.
    /// </summary>
    public static TrunkPageType m_PageType = TrunkPageType.PageType_ReformMaterial;

    /// <summary>
    /// Zero-based page within m_itemIDList. It is reset to 0 on tab changes and otherwise moved
    /// only by NextPage, which keeps it inside the list.
    /// </summary>
    private int curPage;
    /// <summary>
    /// Item cells created for the current page. Reset recycles or destroys exactly these, which is
    /// why the reused arrow cells are never added here.
    /// </summary>
    private List<GameObject> m_ItemList = new List<GameObject> ();
    private List<uint> m_itemIDList = new List<uint>();

    public float startPanelY = -21.81396f; //改装道具居左排列   33居中排列 7

    private List<GameObject> PageUpList = new List<GameObject>();
    private List<GameObject> PageDownList = new List<GameObject>();

    /// <summary>
    /// Items per page; with 24, page 1 starts at index 24.
    /// </summary>
    public int maxCountPerPage = 24;
    /// <summary>
    /// Number of page-up cells and of page-down cells created, shown or hidden as a group.
    /// </summary>
    private int maxPerLine = 6;

    void Awake()
    {
        InitPageArrow();
    }
    
    void Reset()
    {
        // Detaches each cell before returning it to its pool, or destroys it when it has no pool
        // component, so the grid no longer lays it out.
        foreach (GameObject go in m_ItemList)
        {
            go.transform.parent = null;
            ssObjectPool pool = go.GetComponent<ssObjectPool>();
            if (pool != null)
            {
                pool.Recycle();
            }
            else
            {
                UnityEngine.Object.Destroy(go);
            }
        }
        m_ItemList.Clear();

        m_itemIDList.Clear();
    }

    public override void RebuildWidget()
    {
        // Old cells and IDs must be cleared first, because each Refresh*Page method appends to
        // m_itemIDList and m_ItemList.
        Reset();

        if (m_PageType == TrunkPageType.PageType_ReformMaterial)
        {
            RefreshReformPage();

            // m_Light needs at least three entries; the lit index equals the tab's enum value.
            m_Light[0].SetActiveRecursively(true);
            m_Light[1].SetActiveRecursively(false);
            m_Light[2].SetActiveRecursively(false);
        }
        else if (m_PageType == TrunkPageType.PageType_ComposeMaterial)
        {
            RefreshComposePage();

            m_Light[0].SetActiveRecursively(false);
            m_Light[1].SetActiveRecursively(true);
            m_Light[2].SetActiveRecursively(false);
        }
        else if (m_PageType == TrunkPageType.PageType_ConsumeMaterial)
        {
            RefreshConsumePage();

            m_Light[0].SetActiveRecursively(false);
            m_Light[1].SetActiveRecursively(false);
            m_Light[2].SetActiveRecursively(true);
        }

        // Puts the scroll panel back at its configured start so a new tab or page is not shown at
        // the old scroll offset.
        ResetPanelStartPos();
    }

    void ResetPanelStartPos()
    {
        // Stops any running spring motion first so it cannot pull the panel away from the position
        // set below.
        m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
        m_Panel.transform.localPosition = new Vector3(m_Panel.transform.localPosition.x, startPanelY, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(m_Panel.clipRange.x, startPanelClipRangeY, m_Panel.clipRange.z, m_Panel.clipRange.w);
    }

    void RefreshReformPage()
    {
        // Only items with a positive count and a known Thing of the tuning parts type are listed;
        // the other two pages repeat this filter with their own type.
        foreach (uint itemID in ssItemData.m_ItemList.Keys)
        {
            if (ssItemData.m_ItemList[itemID].Count > 0)
            {
                SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(itemID);
                if (thing != null)
                {
                    if ((int)THINGTYPE.ThingType_TuningParts == thing.chType)
                    {
                        m_itemIDList.Add(itemID);
                    }
                }
            }
        }
        
        // Sorting before paging keeps each item on the same page between rebuilds with an
        // unchanged inventory.
        m_itemIDList.Sort(dwPlayerDriftCarMgr.SortTrunkItem);

        RefreshCommonPage();
    }
    void RefreshComposePage()
    {
        foreach (uint itemID in ssItemData.m_ItemList.Keys)
        {
            if (ssItemData.m_ItemList[itemID].Count > 0)
            {
                SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(itemID);
                if (thing != null)
                {
                    if ((int)THINGTYPE.ThingType_TuningMake == thing.chType)
                    {
                        m_itemIDList.Add(itemID);
                    }
                }
            }
        }

        m_itemIDList.Sort(dwPlayerDriftCarMgr.SortTrunkItem);
        
        RefreshCommonPage();
    }
    void RefreshConsumePage()
    {
        foreach (uint itemID in ssItemData.m_ItemList.Keys)
        {
            if (ssItemData.m_ItemList[itemID].Count > 0)
            {
                SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(itemID);
                if (thing != null)
                {
                    if ((int)THINGTYPE.ThingType_TuningConsume == thing.chType)
                    {
                        m_itemIDList.Add(itemID);
                    }
                }
            }
        }

        m_itemIDList.Sort(dwPlayerDriftCarMgr.SortTrunkItem);
        
        RefreshCommonPage();
    }
    
    void RefreshCommonPage()
    {
        // With 30 items and 24 per page, page 0 shows indices 0 to 23 and page 1 shows 24 to 29;
        // an empty list gives displayNum 0 and no cells.
        int startIndex = curPage * maxCountPerPage;
        int displayNum = Mathf.Min(m_itemIDList.Count - startIndex, maxCountPerPage);
        for (int i = startIndex; i < (startIndex + displayNum); i++)
        {
            RefreshItem(m_itemIDList[i], i);
        }

        // Arrow cells are placed after the item cells, then Reposition lays out everything now
        // under the grid.
        ShowPageArrow(m_itemIDList.Count);
        m_Grid.Reposition();
    }
    void RefreshItem(uint _itemID, int index)
    {
        SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(_itemID);
        if (null != thing)
        {
            
            GameObject go = Instantiate(m_dwItem) as GameObject;
            if (go)
            {
                // Cells are named by their index in the whole m_itemIDList, not by their position
                // on the page.
                go.name = index.ToString();
                go.transform.parent = m_Grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                UIButtonMessage[] btnMessage = go.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage message in btnMessage)
                {
                    // Redirects the cell's button messages to this menu so its clicks are handled
                    // here.
                    message.target = gameObject;
                }

                dwItem item = go.GetComponent<dwItem>();
                if (item)
                {
                    // Passes the owned count from ssItemData; the remaining arguments are fixed
                    // values for trunk display.
                    item.InitItem(_itemID, (THINGTYPE)thing.chType,ssItemData.m_ItemList[_itemID].Count, 0, false, 0, false, false, false);
                }

                m_ItemList.Add(go);
            }
        }
    }

    void OnSelectReform()
    {
        if (TrunkPageType.PageType_ReformMaterial == m_PageType)
            return;

        m_PageType = TrunkPageType.PageType_ReformMaterial;
        
        curPage = 0;
        Refresh();
    }
    void OnSelectCompose()
    {
        if (TrunkPageType.PageType_ComposeMaterial == m_PageType)
            return;

        m_PageType = TrunkPageType.PageType_ComposeMaterial;
        
        curPage = 0;
        Refresh();
    }
    void OnSelectConsume()
    {
        if (TrunkPageType.PageType_ConsumeMaterial == m_PageType)
            return;

        m_PageType = TrunkPageType.PageType_ConsumeMaterial;
        
        curPage = 0;
        Refresh();

    }


    void OnClickItem(GameObject sender)
    {
        dwItem currItem = sender.GetComponent<dwItem>();
        if (null != currItem)
        {
            // Opens the item detail popup when the item's Thing is known; otherwise shows a client
            // update prompt with the latest version from LoginInfo.
            SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(currItem.itemProperty.itemID);
            if (thing != null)
            {
                dwMenuTrunkInfo.Create(currItem.itemProperty.itemID);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.YesNo, ssGame.Instance.gameObject, "UpdateGameVersion", null, string.Format(Localization.instance.Get("UpdateGameClient"), LoginInfo.Instance.m_LatestVer));
            }
        }
    }

    void InitPageArrow()
    {
        // Arrow cells are created once per menu and reused by every rebuild, so they stay out of
        // m_ItemList and survive Reset.
        for (int i = 0; i < maxPerLine; ++i)
        {
            //上一页
            GameObject pageUp = Instantiate(m_goPageUpItem) as GameObject;
            // Page-up names count up from int.MinValue and page-down names count down from
            // int.MaxValue, far from the small index names given to item cells.
            pageUp.name = (int.MinValue + i).ToString();

            UIButtonMessage[] btnMessage = pageUp.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage message in btnMessage)
            {
                message.target = gameObject;
            }

            // Cells start hidden and unparented; ShowPageArrow decides on each rebuild whether
            // they join the grid.
            pageUp.SetActiveRecursively(false);
            PageUpList.Add(pageUp);

            //下一页
            GameObject pageDown = Instantiate(m_goPageDownItem) as GameObject;
            pageDown.name = (int.MaxValue - i).ToString();

            btnMessage = pageDown.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage message in btnMessage)
            {
                message.target = gameObject;
            }

            pageDown.SetActiveRecursively(false);
            PageDownList.Add(pageDown);
        }
    }

    void ShowArrows(List<GameObject> _list)
    {
        GameObject page = null;
        for (int i = 0; i < _list.Count; ++i)
        {
            page = _list[i];
            if (null != page)
            {
                page.SetActiveRecursively(true);
                page.transform.parent = m_Grid.transform;
                page.transform.localScale = Vector3.one;
                page.transform.localPosition = Vector3.zero;

                // Only the first cell of a group shows its Arrow child; the other cells in the
                // group stay blank.
                GameObject arrow = page.transform.Find("Arrow").gameObject;
                if (arrow)
                {
                    if (i == 0)
                    {
                        arrow.SetActiveRecursively(true);
                    }
                    else 
                    {
                        arrow.SetActiveRecursively(false);
                    }
                }
            }
        }
    }

    void HideArrows(List<GameObject> _list)
    {
        for (int i = 0; i < _list.Count; ++i)
        {
            // Unparenting takes the cells out of the grid so Reposition ignores them while they
            // are hidden.
            _list[i].transform.parent = null;
            _list[i].SetActiveRecursively(false);
        }
    }

    void ShowPageArrow(int totalCount)
    {
        int startIndex = curPage * maxCountPerPage;
        int displayNum = Mathf.Min(totalCount - startIndex, maxCountPerPage);
        // Page-up cells appear on any page after the first.
        if (startIndex > 0)
        {
            ShowArrows(PageUpList);
        }
        else
        {
            HideArrows(PageUpList);
        }

        // Page-down cells appear when items remain after this page. With 30 items, page 0 ends at
        // 24 and shows them, while page 1 ends at 30 and hides them.
        if (startIndex + displayNum < totalCount)
        {
            ShowArrows(PageDownList);
        }
        else
        {
            HideArrows(PageDownList);
        }
    }
    
    bool NextPage(int pageIndex = 1)
    {
        // Refuses moves before page 0 or to a page whose first index is past the list. With 30
        // items, moving to page 2 gives index 48, so it returns false and leaves curPage
        // unchanged.
        int page = curPage + pageIndex;
        if (page < 0)
            return false;

        int cur = page * maxCountPerPage;
        if (cur >= m_itemIDList.Count)
            return false;

        curPage = page;

        Refresh();

        return true;
    }

    void OnPageUp()
    {
        NextPage(-1);
    }

    void OnPageDown()
    {
        NextPage(1);
    }

    void OnDestroy()
    {
        for (int i = 0; i < maxPerLine; ++i)
        {
            // The arrow cells are destroyed explicitly because, while hidden, they are not
            // children of this menu and would outlive it.
            UnityEngine.Object.Destroy(PageUpList[i]);
            PageUpList[i] = null;
            
            UnityEngine.Object.Destroy(PageDownList[i]);
            PageDownList[i] = null;
        }
    }

 
    
}
