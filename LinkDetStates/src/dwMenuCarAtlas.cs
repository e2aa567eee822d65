/*
 * Shows a paged car browser with two tabs. "Have" lists the player's cars from
 * dwPlayerDriftCarMgr, and "Atlas" lists opened cars from dwDriftCarCfg. Each page puts up to
 * maxCountPerPage items into m_Grid. Every tab or page change goes through RefreshCarPage: it
 * destroys the current items, shows a tip label, and 0.2 s later ShowCarPage builds the items,
 * page arrows and tab highlight. Page arrow objects are created once in Awake, moved into or out
 * of the grid as needed, and destroyed in OnDestroy. Selecting a car writes static fields on
 * dwMenuDriftCarGarage before the UI state switches.
 */
using Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class dwMenuCarAtlas : MenuComponent<dwMenuCarAtlas>
{
    enum PageType { PageType_Have = 0, PageType_Atlas };
    /// <summary>
    /// Reset clears this on every page refresh.
    /// </summary>
    public static bool m_BackFromInGame = false;
	public UIPanel m_Panel;
	public UIGrid m_Grid;
	public GameObject m_ItemCarAtlas;
	/// <summary>
	/// Tab highlights: index 0 is lit for Have, index 1 for Atlas.
	/// </summary>
	public GameObject[] m_Light;
	PageType m_PageType = PageType.PageType_Have;
	/// <summary>
	/// Optional tutorial hooks. The first runs after an owned car is selected, the second after
	/// each page is built.
	/// </summary>
	public dwTutorialMgr.TutorialCallBack SelectCarHaveCallBack = null;
    public dwTutorialMgr.TutorialCallBack OnShowCar = null;

    public UILabel m_labelTip;
    public GameObject m_goRedPoint1;
    public GameObject m_goRedPoint2;
    public GameObject m_goPageUpItem;
    public GameObject m_goPageDownItem;

    /// <summary>
    /// Zero-based page index. Page p covers items p*maxCountPerPage up to, but not including,
    /// (p+1)*maxCountPerPage.
    /// </summary>
    int curPage = 0;
    /// <summary>
    /// Remembered when the exchange prompt opens, and read by OnExchangeDriftCar once the player
    /// confirms.
    /// </summary>
    uint m_CarItemID = 0;
    public float startPanelClipRangeY;

    List<GameObject> m_ItemList = new List<GameObject>();
    List<GameObject> PageUpList = new List<GameObject>();
    List<GameObject> PageDownList = new List<GameObject>();
    public int maxCountPerPage = 24;
    /// <summary>
    /// Number of arrow objects created per direction. Each fills one grid cell, and only the first
    /// shows its arrow graphic.
    /// </summary>
    int maxPerLine = 2;
    public float startPanelY = -21.81396f;

    void InitPageArrow() 
    {
        for (int i = 0; i < maxPerLine; ++i) 
        {
            GameObject go_u = Instantiate(m_goPageUpItem) as GameObject;
            // Names at the two ends of the int range keep the arrow objects distinct from item
            // names, which are 0, 1, 2….
            go_u.name = ((int.MinValue+i)).ToString();
            var buttons_u = go_u.GetComponentsInChildren<UIButtonMessage>();
            foreach(var b in buttons_u)
            {
                b.target = gameObject;
            }
            // Kept inactive and unparented until ShowPageArrow needs them.
            go_u.SetActiveRecursively(false);
            PageUpList.Add(go_u);

            GameObject go_d = Instantiate(m_goPageDownItem) as GameObject;
            go_d.name = ((int.MaxValue - i)).ToString();
            var buttons_d = go_d.GetComponentsInChildren<UIButtonMessage>();
            foreach (var b in buttons_d)
            {
                b.target = gameObject;
            }
            go_d.SetActiveRecursively(false);
            PageDownList.Add(go_d);
        }
    }

    /// <summary>
    /// Moves each arrow object into the grid with unit scale and zero position. Only element 0
    /// shows its "Arrow" child; the others stay as blank cells.
    /// </summary>
    void ShowArrows(List<GameObject> _list) 
    {
        GameObject t_go = null;
        for (int i = 0; i < _list.Count;++i ) 
        {
            t_go = _list[i];
            if (null != t_go) 
            {
                t_go.SetActiveRecursively(true);
                t_go.transform.parent = m_Grid.transform;
                t_go.transform.localScale = Vector3.one;
                t_go.transform.localPosition = Vector3.zero;
                GameObject arrow_obj = t_go.transform.Find("Arrow").gameObject;
                if (arrow_obj) 
                {
                    if (0 == i)
                    {
                        arrow_obj.SetActiveRecursively(true);
                    }
                    else 
                    {
                        arrow_obj.SetActiveRecursively(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Detaching from the grid keeps hidden arrows out of Reposition. Reset destroys only
    /// m_ItemList entries, so the arrows survive refreshes.
    /// </summary>
    void HideArrows(List<GameObject> _list) 
    {
        for (int i = 0; i < _list.Count; ++i)
        {
            GameObject t_go = _list[i];
            t_go.transform.parent = null;
            t_go.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Example: with 30 items on page 1, temp_count is 24 and pageCount is min(6, 24) = 6. The up
    /// arrows show because 24 &gt; 0. The down arrows hide because 24 + 6 is not less than 30.
    /// </summary>
    void ShowPageArrow(int totalCount) 
    {
        int temp_count = curPage * maxCountPerPage;
        // 当前页数量
        int pageCount = Mathf.Min(totalCount - temp_count, maxCountPerPage);
        if (temp_count > 0)
        {
            ShowArrows(PageUpList);
        }
        else 
        {
            HideArrows(PageUpList);
        }

        if ((temp_count + pageCount) < totalCount) 
        {
            ShowArrows(PageDownList);
        }
        else 
        {
            HideArrows(PageDownList);
        }
    }

    /// <summary>
    /// Moves by pageIndex pages and rebuilds. It returns false without changing curPage if the page
    /// would be negative or would start past the end. For example, with 50 owned cars on page 2,
    /// moving forward gives page 3, and 72 ≥ 50 fails. The limits use the unfiltered source counts.
    /// </summary>
    bool NextPage(int pageIndex = 1)
    {
        int index = curPage + pageIndex;
        if (index < 0)
        {
            return false;
        }

        int temp_count = index * maxCountPerPage;

        if (PageType.PageType_Have == m_PageType)
        {
            // 数量超出限制
            if (temp_count >= dwPlayerDriftCarMgr.m_PlayerDriftCarInfoList.Count)
            {
                return false;
            }
        }

        if (PageType.PageType_Atlas == m_PageType)
        {
            // 数量超出限制
            if (temp_count >= dwDriftCarCfg.m_DriftCarList.Count)
            {
                return false;
            }
        }

        curPage = index;
        RefreshCarPage();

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

    /// <summary>
    /// Arrow objects may be detached from the hierarchy, so they are destroyed explicitly here
    /// rather than with the menu.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < maxPerLine; ++i)
        {
            Destroy(PageUpList[i]);
            PageUpList[i] = null;
            Destroy(PageDownList[i]);
            PageDownList[i] = null;
        }
    }

    private void Awake()
    {
        InitPageArrow();

        // Ensures Guild has a current scene, falling back to the main menu.
        if (null == Guild.Instance.m_Scene)
        {
            Guild.Instance.SetCurrentScene(Guild.SceneType.MainMenu, -1);
        }
    }

    /// <summary>
    /// Items are detached before Destroy because destruction is deferred. Otherwise a Reposition in
    /// the same frame would still lay them out.
    /// </summary>
    private void Reset()
    {
        m_BackFromInGame = false;
        foreach (var item in m_ItemList)
        {
            item.transform.parent = null;
            Destroy(item);
        }
        m_ItemList.Clear();
    }

    /// <summary>
    /// Reopening always starts on the Have tab at page 0.
    /// </summary>
    public override void RebuildWidget()
    {
        m_PageType = PageType.PageType_Have;
        curPage = 0;
        RefreshCarPage();
        RefreshRedPoints();
    }

    /// <summary>
    /// Both dots are hidden first, then each is switched on only if its condition holds. The first
    /// tracks pending skill, quality, level or part upgrades, and the second tracks cars available
    /// for exchange.
    /// </summary>
    void RefreshRedPoints() 
    {
        m_goRedPoint1.SetActiveRecursively(false);
        m_goRedPoint2.SetActiveRecursively(false);

        if ((dwPlayerDriftCarMgr.HasSkillsLevelUpInGarage() && dwPlayerDriftCarMgr.hasSkillOpen())
            || (dwPlayerDriftCarMgr.HasCarQualityUpInGarage() || dwPlayerDriftCarMgr.HasCarLevelUpInGarage() || dwPlayerDriftCarMgr.HasPartCanUpgradeOrReformInGarage()))
        {
            m_goRedPoint1.SetActiveRecursively(true);
        }

        if (dwPlayerDriftCarMgr.HasCarCanExchange())
        {
            m_goRedPoint2.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Items are cleared at once, and the tip label covers the 0.2 s gap until ShowCarPage runs.
    /// </summary>
    void RefreshCarPage()
    {
        Reset();
        Invoke("ShowCarPage", 0.2f);
        m_labelTip.gameObject.SetActiveRecursively(true);
    }

    void ShowCarPage() 
    {
        // Cancels any other ShowCarPage calls queued by rapid clicks, so the page is built only
        // once.
        base.CancelInvoke("ShowCarPage");

        // The menu may have been closed during the delay, in which case nothing is built.
        if (!IsEnabled)
        {
            return;
        }

        m_labelTip.gameObject.SetActiveRecursively(false);

        if (PageType.PageType_Have == m_PageType)
        {
            RefreshCarHave();
            m_Light[0].SetActiveRecursively(true);
            m_Light[1].SetActiveRecursively(false);
        }
        else if (PageType.PageType_Atlas == m_PageType)
        {
            RefreshCarAtlas();
            m_Light[0].SetActiveRecursively(false);
            m_Light[1].SetActiveRecursively(true);
        }
        ResetPanelStartPos();

        if (OnShowCar != null)
        {
            OnShowCar();
        }
    }

    /// <summary>
    /// Atlas entries are cars that have a Thing record and bOpened == 1, sorted by
    /// SortDriftCarsAtlas. If none qualify, the arrows and grid layout are left untouched.
    /// </summary>
    void RefreshCarAtlas()
    {
        List<uint> carThingList = new List<uint>();
        foreach (uint carThingID in dwDriftCarCfg.m_DriftCarList.Keys)
        {
            SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(carThingID);
            SSRes.DriftCarBase driftCarBase = dwDriftCarCfg.GetDriftCarBase(carThingID);
            if (thing != null && driftCarBase.bOpened == 1)
            {
                carThingList.Add(carThingID);
            }
        }

        carThingList.Sort(dwPlayerDriftCarMgr.SortDriftCarsAtlas);

        if (carThingList.Count > 0)
		{
            int temp_count = curPage * maxCountPerPage;
            // 当前页数量
            int pageCount = Mathf.Min(carThingList.Count - temp_count,maxCountPerPage);
            int index = 0;
            // Builds only the current page's slice. For example, 30 cars on page 1 gives indices
            // 24 to 29, named "0" to "5" within the page.
            for (int i = temp_count; i < temp_count + pageCount; i++)
            {
                var go = Instantiate(m_ItemCarAtlas) as GameObject;
                if (go)
                {
                    go.name = index.ToString();
                    go.transform.parent = m_Grid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    var buttons = go.GetComponentsInChildren<UIButtonMessage>();
                    foreach (var button in buttons)
                    {
                        button.target = gameObject;
                        // All buttons on the item are redirected to OnSelectItemCarAtlas on this
                        // menu.
                        button.functionName = "OnSelectItemCarAtlas";
                    }
                    var item = go.GetComponent<dwItemCarAtlas>();
                    // Instance ID 0 and false mark an entry the player does not own.
                    item.Init(0, carThingList[i], false);
                    m_ItemList.Add(go);
                }
                ++index;
            }
            ShowPageArrow(carThingList.Count);
            m_Grid.Reposition();
        }
    }

    /// <summary>
    /// Have entries are owned instance IDs whose item ID resolves to a Thing, sorted by
    /// SortDriftCarsHave. Paging matches RefreshCarAtlas.
    /// </summary>
    void RefreshCarHave()
    {
        List<ulong> list = new List<ulong>();
        foreach (ulong itemInstanceID in dwPlayerDriftCarMgr.m_PlayerDriftCarInfoList.Keys)
        {
            uint itemThingID = dwPlayerDriftCarMgr.GetItemID(itemInstanceID);
            SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(itemThingID);
            if (thing != null)
            {
                list.Add(itemInstanceID);
            }
        }

        list.Sort(dwPlayerDriftCarMgr.SortDriftCarsHave);

        if (list.Count > 0)
		{
            int temp_count = curPage * maxCountPerPage;
            // 当前页数量
            int pageCount = Mathf.Min(list.Count - temp_count, maxCountPerPage);
            int index = 0;
            for (int i = temp_count; i < temp_count + pageCount; i++)
            {
                var go = Instantiate(m_ItemCarAtlas) as GameObject;
                if (go)
                {
                    go.name = index.ToString();
                    go.transform.parent = m_Grid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    var buttons = go.GetComponentsInChildren<UIButtonMessage>();
                    foreach (var button in buttons)
                    {
                        button.target = gameObject;
                        button.functionName = "OnSelectItemCarHave";
                    }
                    ulong itemInstanceID = list[i];
                    // The display item ID is read from the stored car info (dwCarID).
                    uint itemThingID = dwPlayerDriftCarMgr.m_PlayerDriftCarInfoList[itemInstanceID].dwCarID;
                    var item = go.GetComponent<dwItemCarAtlas>();
                    item.Init(itemInstanceID, itemThingID, true);
                    m_ItemList.Add(go);
                }
                ++index;
            }
            ShowPageArrow(list.Count);
            m_Grid.Reposition();
        }
    }

    /// <summary>
    /// Selects the owned car in Garage and hands its instance and item IDs to the garage menu
    /// before switching to it.
    /// </summary>
    void OnSelectItemCarHave(GameObject sender)
    {
        var item = sender.GetComponent<dwItemCarAtlas>();
        if (null != item)
        {
            Garage.Instance.SelectDriftCar(item.m_carInstanceID);
            dwMenuDriftCarGarage.m_carInstanceID = item.m_carInstanceID;
            dwMenuDriftCarGarage.m_carItemID = item.m_carItemID;
            dwMenuDriftCarGarage.m_bHaveThisCar = true;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_DRIFTCAR_GARAGE);

            if (SelectCarHaveCallBack != null)
            {
                SelectCarHaveCallBack();
            }
        }
    }

    void OnSelectItemCarAtlas(GameObject sender)
    {
        var item = sender.GetComponent<dwItemCarAtlas>();
        if (null != item)
        {
            var driftCarBase = dwDriftCarCfg.GetDriftCarBase(item.m_carItemID);
            // Exchange is offered only when the bag holds at least wExchangeItemNum of the car's
            // exchange item.
            if (driftCarBase != null && ssItemData.m_ItemList.ContainsKey(driftCarBase.dwExchangeItemID) && ssItemData.m_ItemList[driftCarBase.dwExchangeItemID].Count >= driftCarBase.wExchangeItemNum)
            {
                if (ssBagCapacityMgr.IsDriftCarBagFull())
                {
                    // The car bag is full, so confirming goes to the garage instead of exchanging.
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnGogoGarage, null, Localization.instance.Get("dwDriftCarBagFull"), new System.Object[0]);
                }
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnExchangeDriftCar, null, string.Format(Localization.instance.Get("dwExchangeDriftCarTip"), driftCarBase.wExchangeItemNum, Localization.instance.Get("Thing_Name_" + item.m_carItemID)), new System.Object[0]);
                    // Stored after the prompt is created; the OK callback reads it later.
                    m_CarItemID = item.m_carItemID;
                }
            }
            else
            {
                // The car is neither owned nor exchangeable. The garage opens in preview mode with
                // instance 0, and the car's prefab is loaded.
                dwMenuDriftCarGarage.m_carInstanceID = 0;
                dwMenuDriftCarGarage.m_carItemID = item.m_carItemID;
                dwMenuDriftCarGarage.m_bHaveThisCar = false;
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_DRIFTCAR_GARAGE);
                Garage.Instance.LoadAtlasCarPrefab(item.m_carItemID);
            }
        }
    }

    /// <summary>
    /// Opens the garage on the currently selected owned car. NextDriftCar(0) stays on that car.
    /// </summary>
    void OnGogoGarage()
    {
        dwMenuDriftCarGarage.m_carInstanceID = Garage.Instance.m_CurrentSelectedDriftCarID;
        dwMenuDriftCarGarage.m_carItemID = dwPlayerDriftCarMgr.GetItemID(dwMenuDriftCarGarage.m_carInstanceID);
        dwMenuDriftCarGarage.m_bHaveThisCar = true;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_DRIFTCAR_GARAGE);
        Garage.Instance.NextDriftCar(0);
    }

    void OnExchangeDriftCar()
    {
        dwPlayerDriftCarMgr.ReqExchangeDriftCar(m_CarItemID);
    }

    /// <summary>
    /// Clicking the tab that is already active does nothing, so the current page is kept.
    /// </summary>
    void OnSelect1() 
    {
        if (PageType.PageType_Have == m_PageType)
        {
            return;
        }

        m_PageType = PageType.PageType_Have;
        curPage = 0;
        RefreshCarPage();
    }

    void OnSelect2()
    {
        if (PageType.PageType_Atlas == m_PageType)
        {
            return;
        }
        m_PageType = PageType.PageType_Atlas;
        curPage = 0;
        RefreshCarPage();
    }

    /// <summary>
    /// Stops any spring motion, then restores the panel's Y position and clip Y, so each new page
    /// starts scrolled to its top.
    /// </summary>
    void ResetPanelStartPos()
    {
        m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
        m_Panel.transform.localPosition = new Vector3(m_Panel.transform.localPosition.x, startPanelY, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(m_Panel.clipRange.x, startPanelClipRangeY, m_Panel.clipRange.z,m_Panel.clipRange.w);
    }

    /// <summary>
    /// Hides every grid child, arrows included, before the menu shows, so old entries do not flash
    /// during the delayed rebuild.
    /// </summary>
    protected override void BeforeVisible()
    {
        for (int i = 0, imax = m_Grid.transform.childCount; i < imax; i++)
        {
            var go = m_Grid.transform.GetChild(i);
            if (go)
            {
                go.gameObject.SetActive(false);
            }
        }
    }
}
