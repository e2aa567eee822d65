/*
 * Runs the gem bag menu, a paged grid of owned gems or upgrade resources plus an advance resource
 * panel, arranged under three tabs whose visibility and buttons depend on the static mode
 * m_curApplyCondition. RebuildWidget subscribes to GemsDataManager events and calls
 * SetApplyCondition, which shows the mode's tabs and sets the button labels. SetApplyCondition
 * then calls RefreshTabState, which checks the current tab's checkbox and forwards its configured
 * message with true; the tab-activate handlers then build the matching list. The selection lives
 * in GemsDataManager.Instance.m_bagSelectedList and is shared with other screens; item callbacks
 * change it and enable buttons from it. Page buttons and horizontal swipes change pages, and each
 * page rebuild returns the old grid items to their pool first.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;
public class GemsBag : MenuComponent<GemsBag>
{
    /// <summary>
    /// Mode the bag is opened in. None is an alias of Normal and GemSell is an alias of Sell, so
    /// each pair compares equal. Max only marks the count.
    /// </summary>
    public enum ApplyCondition
    {
        Normal,
        GemMount,
        GemChange,
        GemUpgrade,
        GemAdvance,
        GemExtraAttributeReset,
        Sell,
        Max,
        None = Normal,
        GemSell = Sell,
    };
    /// <summary>
    /// Values index m_uiTabBtns directly, and Max (3) bounds every tab loop. UpgradeGemList is an
    /// alias of GemsList, so both are 0.
    /// </summary>
    public enum TabState
    {
        GemsList = 0,
        UpgradeResourceList,
        AdvanceResourceList,
        Max,
        UpgradeGemList = GemsList,
    }

    /// <summary>
    /// Parent of the pooled list items. Its own parent is where the UIDraggablePanel is looked up
    /// to scroll back to the top.
    /// </summary>
    public UIGrid m_uiGrid;
    //bag gems list
    public GameObject m_uiBagList;
    public GameObject m_uiAdvanceResourceList;
    /// <summary>
    /// Indexed by TabState, so it needs at least TabState.Max (3) entries, because every mode's
    /// loop touches indices 0 to 2.
    /// </summary>
    public UICheckbox[] m_uiTabBtns;
    public UILabel m_uiBagCapacity;
    public GameObject m_uiExpansion;
    public GameObject m_uiSellEarningsTips;                //sell button tips

    public UILabel m_uiPage;

    public GameObject m_uiNoResourceTips;

    public GameObject m_uiPageController;

    public GameObject m_uiBottomBg;

    public PrefabCfg m_gemListItem;
    public PrefabCfg m_gemUpgradeResourceListItem;

    public GameObject m_uiGemsListBtns;
    public GameObject m_uiGemsListOptionalBtns;

    public GameObject m_uiUpgradeResourceListBtns;

    public UILabel m_uiUpgradeExpTips;

    public UILabel m_uiGLBtnUniversalLabel;        //gems list universal button label
    public UILabel m_uiRULBtnUniversalLable;       //resource list universal button label
    public UILabel m_uiUpgradeAndAdvanceBtnLabel;

    public UIButton m_uiUpgradeAndAdvanceBtn;
    public UIButton m_uiAttributeResetBtn;
    public UIButton m_uiGLUniversalBtn;
    public UIButton m_uiRUUniversalBtn;

    /// <summary>
    /// Kept so that OnDisable removes exactly the delegate that was added. Null means not
    /// subscribed, which lets RebuildWidget subscribe once per enable.
    /// </summary>
    private GemsDataManager.RespondEventNotify m_eventHandler = null;

    /// <summary>
    /// Static, so the tab survives between openings. SetApplyCondition forces it to GemsList in
    /// every mode except Normal and GemUpgrade.
    /// </summary>
    public static TabState m_curTabState = TabState.GemsList;
    /// <summary>
    /// Static mode read by RebuildWidget, so callers set it before the widget is rebuilt.
    /// </summary>
    public static ApplyCondition m_curApplyCondition = ApplyCondition.Normal;

    /// <summary>
    /// Pointer position saved on press and compared on release to detect a swipe.
    /// </summary>
    private Vector3 m_StartPos = Vector3.zero;
    /// <summary>
    /// Items currently parented to the grid. Both page updaters recycle and clear it before filling
    /// it again.
    /// </summary>
    private List<GameObject> m_gridItemList = new List<GameObject>();
    /// <summary>
    /// Minimum number of selected gems that GemAdvance needs before OnUniversal navigates back.
    /// With the default -1 no count is short, because Count is never below 0.
    /// </summary>
    public static int m_selNumLimit = -1;

    private GameObject[] m_advanceResourceList = new GameObject[15];
    /// <summary>
    /// Hides both tip objects, subscribes once, then applies the stored mode. The mode step already
    /// builds the current tab's list before the capacity text and the default Upgrade label are
    /// written.
    /// </summary>
    public override void RebuildWidget()
    {
        m_uiSellEarningsTips.SetActiveRecursively(false);
        m_uiNoResourceTips.SetActiveRecursively(false);

        if (m_eventHandler == null)
        {
            m_eventHandler = new GemsDataManager.RespondEventNotify(EventHandler);
            GemsDataManager.Instance.m_eventNotifier += m_eventHandler;
        }
            
        SetApplyCondition(m_curApplyCondition);
        
        if (m_uiBagCapacity != null)
        {
            m_uiBagCapacity.text = string.Format(Localization.instance.Get("GemBagCapacity"), 
                GemsDataManager.Instance.GetBagCurSize(), GemsDataManager.Instance.GetBagMaxSize());
        }

        m_uiUpgradeAndAdvanceBtnLabel.text = Localization.instance.Get("GemBtnStatus_Upgrade");

        // Tutorial step in mount mode: points the help hand and guide text at the gem list
        // universal button and makes its collider UICamera's target collider.
        if (GemsDataManager.Instance.m_bNeedGuid && m_curApplyCondition == ApplyCondition.GemMount)
        {
            ssUtil.HelpTips.CreateHelpHand(m_uiGLUniversalBtn.transform, 0f, 0f);
            ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("GemGuidTips_4"), 0f, Screen.height * 0.2f);
            UICamera.TargetCollider = m_uiGLUniversalBtn.collider;
        }
    }
    
    /// <summary>
    /// The item pools must exist before any list build calls pool.Alloc on them.
    /// </summary>
    void Awake()
    {
        m_gemListItem.Init();
        m_gemUpgradeResourceListItem.Init();
    }

    /// <summary>
    /// Stores the mode, shows the tabs it allows, and sets the universal button labels. Expansion
    /// and capacity are visible only in Normal, and the exp tip only in GemUpgrade. It ends with
    /// RefreshTabState, so the tab state must be settled first.
    /// </summary>
    private void SetApplyCondition(ApplyCondition cond)
    {
        m_curApplyCondition = cond;
        switch(m_curApplyCondition)
        {
            // Normal shows all three tabs and does not touch m_curTabState, so any of the three
            // tabs can reopen. Both universal buttons read as sell.
            case ApplyCondition.Normal:
                for (int i = 0; i < (int)TabState.Max; ++ i)
                {
                    m_uiTabBtns[i].gameObject.SetActiveRecursively(true);
                }
                
                m_uiGLBtnUniversalLabel.text = Localization.instance.Get("GemSell");
                m_uiRULBtnUniversalLable.text = Localization.instance.Get("GemSell");
                m_uiExpansion.SetActiveRecursively(true);
                m_uiBagCapacity.gameObject.SetActiveRecursively(true);
                m_uiUpgradeExpTips.gameObject.SetActiveRecursively(false);
                break;
            case ApplyCondition.GemMount:
                for (int i = 0; i < (int)TabState.Max; ++ i)
                {
                    if (i == (int)TabState.GemsList)
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(true);
                    }
                    else
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(false);
                    }                       
                }
                // Only the gems tab is visible here. Without this, RefreshTabState could check a
                // hidden tab.
                m_curTabState = TabState.GemsList;
                
                m_uiGLBtnUniversalLabel.text = Localization.instance.Get("GemInstall");
                m_uiExpansion.SetActiveRecursively(false);
                m_uiBagCapacity.gameObject.SetActiveRecursively(false);                
                m_uiUpgradeExpTips.gameObject.SetActiveRecursively(false);
                break;
            case ApplyCondition.GemChange:
                for (int i = 0; i < (int)TabState.Max; ++ i)
                {
                    if (i == (int)TabState.GemsList)
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(true);
                    }
                    else
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(false);
                    }                       
                }
                m_curTabState = TabState.GemsList;
                
                m_uiGLBtnUniversalLabel.text = Localization.instance.Get("GemUnInstall");
                m_uiExpansion.SetActiveRecursively(false);
                m_uiBagCapacity.gameObject.SetActiveRecursively(false);
                m_uiUpgradeExpTips.gameObject.SetActiveRecursively(false);
                break;
            case ApplyCondition.GemExtraAttributeReset:
                for (int i = 0; i < (int)TabState.Max; ++ i)
                {
                    if (i == (int)TabState.GemsList)
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(true);
                    }
                    else
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(false);
                    }                       
                }
                m_curTabState = TabState.GemsList;
                
                m_uiGLBtnUniversalLabel.text = Localization.instance.Get("GemOKBtn");
                m_uiExpansion.SetActiveRecursively(false);
                m_uiBagCapacity.gameObject.SetActiveRecursively(false);
                m_uiUpgradeExpTips.gameObject.SetActiveRecursively(false);
                break;
            // Upgrade is the only mode with two tabs and the only one that keeps m_curTabState as
            // it was, unless that is the hidden advance tab. Returning to this screen therefore
            // reopens whichever of its two tabs the player used last.
            case ApplyCondition.GemUpgrade:
                for (int i = 0; i < (int)TabState.Max; ++ i)
                {
                    if (i == (int)TabState.UpgradeResourceList || i == (int)TabState.GemsList)
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(true);
                    }
                    else
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(false);
                    }                       
                }
                
                // The advance tab is hidden in this mode, so a stored advance tab falls back to
                // the gems list. A stored upgrade tab is kept.
                if (m_curTabState == TabState.AdvanceResourceList)
                {
                    m_curTabState = TabState.GemsList;
                }

                m_uiRULBtnUniversalLable.text = Localization.instance.Get("GemOKBtn");
                m_uiGLBtnUniversalLabel.text = Localization.instance.Get("GemOKBtn");
                m_uiExpansion.SetActiveRecursively(false);
                m_uiBagCapacity.gameObject.SetActiveRecursively(false);                
                m_uiUpgradeExpTips.gameObject.SetActiveRecursively(true);
                // The sum is rebuilt from the shared selection, which RefreshTabState does not
                // clear in this mode.
                UpdateUpgradeExpTips();
                break;
            case ApplyCondition.GemAdvance:
                for (int i = 0; i < (int)TabState.Max; ++ i)
                {
                    if (i == (int)TabState.GemsList)
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(true);
                    }
                    else
                    {
                        m_uiTabBtns[i].gameObject.SetActiveRecursively(false);
                    }                       
                }
                // Same reset as the other single-tab modes. The selection made for advancing is
                // still kept, because RefreshTabState skips clearing in GemAdvance.
                m_curTabState = TabState.GemsList;


                m_uiGLBtnUniversalLabel.text = Localization.instance.Get("GemOKBtn");
                m_uiExpansion.SetActiveRecursively(false);
                m_uiBagCapacity.gameObject.SetActiveRecursively(false);                
                m_uiUpgradeExpTips.gameObject.SetActiveRecursively(false);
                break;
        }
        // Must come after m_curTabState is final, since it checks and triggers that tab.
        RefreshTabState();
    }

    private void RefreshTabState()
	{
        // Upgrade and advance modes keep the gems and resources already picked. Every other mode
        // starts from an empty selection.
        if (m_curApplyCondition != ApplyCondition.GemUpgrade  && m_curApplyCondition != ApplyCondition.GemAdvance)
        {
            GemsDataManager.Instance.m_bagSelectedList.Clear();
        }

        // Checks the current tab's checkbox, then sends its functionName to its eventReceiver with
        // true. DontRequireReceiver means a missing handler raises no error.
        m_uiTabBtns[(int)m_curTabState].isChecked = true;
        if (m_uiTabBtns[(int)m_curTabState].eventReceiver != null
            && !string.IsNullOrEmpty(m_uiTabBtns[(int)m_curTabState].functionName))
            m_uiTabBtns[(int)m_curTabState].eventReceiver.SendMessage(m_uiTabBtns[(int)m_curTabState].functionName, true, SendMessageOptions.DontRequireReceiver);
	}

    private void OnGemsTabActivate(bool flag)
    {
        // btn是否打开
        if (flag)
        {
            m_curTabState = TabState.GemsList;
            m_uiBottomBg.SetActiveRecursively(true);
            BuildGemsList();
        }
    }
    
    private void OnUpgradeTabActivate(bool flag)
    {
        if (flag)
        {
            m_curTabState = TabState.UpgradeResourceList;
            m_uiBottomBg.SetActiveRecursively(true);
            // In Normal the resource button sells, and it is enabled only once exactly one
            // resource is chosen in OnResourceSelect, so it starts disabled with an empty
            // selection. Other modes leave it enabled as a confirm button.
            if (m_curApplyCondition == ApplyCondition.Normal)
            {
                m_uiRUUniversalBtn.isEnabled = false;
                GemsDataManager.Instance.m_bagSelectedList.Clear();
            }
            else
            {
                m_uiRUUniversalBtn.isEnabled = true;
            }
            BuildUpgradeResourceList();
        }
    }

    private void OnAdvanceTabActivate(bool flag)
    {
        if (flag)
        {
            m_curTabState = TabState.AdvanceResourceList;
            // The advance panel is shown without the bottom background, and the gem and upgrade
            // tabs turn it back on.
            m_uiBottomBg.SetActiveRecursively(false);
            GemsDataManager.Instance.m_bagSelectedList.Clear();
            BuildAdvanceResourceList();
        }
    }
    
    //显示宝石
    private void BuildGemsList()
    {
        // Swaps panels: the advance panel and the resource buttons go off, and the gem buttons and
        // bag list come on. The .active checks skip toggles that are not needed.
        if (m_uiAdvanceResourceList.active)
        {
            m_uiAdvanceResourceList.SetActiveRecursively(false);
        }
        if (m_uiUpgradeResourceListBtns.active)
        {
            m_uiUpgradeResourceListBtns.SetActiveRecursively(false);
        }
        if (!m_uiGemsListBtns.active)
        {
            m_uiGemsListBtns.SetActiveRecursively(true);
        }
        if (!m_uiBagList.active)
        {
            m_uiBagList.SetActiveRecursively(true);
        }
        
        m_uiNoResourceTips.SetActiveRecursively(false);
        
        //normal 
        if (m_curApplyCondition == ApplyCondition.Normal)
        {
            m_uiGemsListOptionalBtns.SetActiveRecursively(true);
            m_uiUpgradeAndAdvanceBtn.isEnabled = false;
            m_uiAttributeResetBtn.isEnabled = false;
            m_uiGLUniversalBtn.isEnabled = false;
            GemsDataManager.Instance.m_bagSelectedList.Clear();
        }
        else
        {
            m_uiGemsListOptionalBtns.SetActiveRecursively(false);
            m_uiGLUniversalBtn.isEnabled = true;
        }
        
        // GemUpgrade does not filter again, so the filter and page that OwnGemsData already holds
        // are shown.
        if (m_curApplyCondition != ApplyCondition.GemUpgrade)
        {
            GemsDataManager.Instance.OwnGemsData.Filter(m_curApplyCondition);
        }

        UpdateGemsListPage();
    }

    /// <summary>
    /// Recycles the previous items, reads the current page's gem instance IDs, updates the
    /// "current/total" page label or the empty state, and then allocates one item per ID.
    /// </summary>
    private void UpdateGemsListPage()
    {
            
        ssObjectPool objectPool = null;
        foreach (GameObject oneGem in m_gridItemList)
        {
            // Detached before recycling, so that the grid's Reposition no longer counts the item.
            // Items without an ssObjectPool component are destroyed instead.
            oneGem.transform.parent = null;
            objectPool = oneGem.GetComponent<ssObjectPool>();
            if (objectPool != null)
            {
                objectPool.Recycle();
            }
            else
            {
                // 回收item
                GameObject.Destroy(oneGem);
            }
        }
        
        m_gridItemList.Clear();
        
        GameObject gemsItemObj = null;
        UIPanel itemPanel = null;
        GemsListItem itemList = null;

        List<ulong> curPageData = GemsDataManager.Instance.OwnGemsData.GetPageList();

        // With zero pages, the paging controls are hidden and the no-resource tip replaces the gem
        // list buttons. The previous BuildGemsList had turned those buttons on.
        if (GemsDataManager.Instance.OwnGemsData.m_totalPage > 0)
        {            
            m_uiPage.text = string.Format("{0}/{1}", 
                GemsDataManager.Instance.OwnGemsData.m_curPage, GemsDataManager.Instance.OwnGemsData.m_totalPage);
 
            m_uiPage.gameObject.SetActiveRecursively(true);
            m_uiPageController.SetActiveRecursively(true);
        }
        else
        {
            //总页数为0 判断是否生成下一页按钮
            m_uiPage.gameObject.SetActiveRecursively(false);
            m_uiPageController.SetActiveRecursively(false);

            m_uiNoResourceTips.SetActiveRecursively(true);
            m_uiGemsListBtns.SetActiveRecursively(false);
        }

        if (curPageData != null)
        {
            // Mount mode replaces the selection with the first gem on the page, so the install
            // button has a gem to act on before any click.
            if (m_curApplyCondition == ApplyCondition.GemMount)
            {
                GemsDataManager.Instance.m_bagSelectedList.Clear();
                GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Add(curPageData[0]);
            }

            GemInfo curGemInfo = null;
            for (int j = 0; j < curPageData.Count; ++j)
            {
                curGemInfo = GemsDataManager.Instance.OwnGemsData[curPageData[j]];
                // A failed Alloc returns nothing, and that gem is skipped without an item.
                gemsItemObj = m_gemListItem.pool.Alloc();
                if (gemsItemObj)
                {
                    // Items are named by their index on the page, starting at 0.
                    gemsItemObj.name = j.ToString();
                    gemsItemObj.transform.parent = m_uiGrid.transform;
                    gemsItemObj.transform.localPosition = Vector3.zero;
                    gemsItemObj.transform.localScale = Vector3.one;

                    // The pooled prefab's own UIPanel is removed, so the item no longer has a
                    // separate panel.
                    itemPanel = gemsItemObj.GetComponent<UIPanel>();
                    if(itemPanel != null)
                    {
                        NGUITools.Destroy(itemPanel);
                    }

                    itemList = gemsItemObj.GetComponent<GemsListItem>();
                    if(itemList != null)
                    {
                        // The last argument is true in GemChange, GemMount, Normal and
                        // GemExtraAttributeReset, and false in GemUpgrade and GemAdvance.
                        itemList.Init(this.gameObject, curGemInfo.gemServerInfo.ullInstanceID, 
                            m_curApplyCondition == ApplyCondition.GemChange || m_curApplyCondition == ApplyCondition.GemMount
                            || m_curApplyCondition == ApplyCondition.Normal || m_curApplyCondition == ApplyCondition.GemExtraAttributeReset );

                    }
                    m_gridItemList.Add(gemsItemObj);
                }
            }
        }

        //back to top
        UIDraggablePanel uiPanel = m_uiGrid.transform.parent.GetComponent<UIDraggablePanel>();
        // Scrolls the list back to the top after the contents change. The null check lets the grid
        // sit under a parent without a draggable panel.
        if(uiPanel != null)
        {
            uiPanel.ResetPosition();
        }

        //reposition
        m_uiGrid.Reposition();
    }

    //build upgrade resource list
    private void BuildUpgradeResourceList()
    {
        // Same panel swap as BuildGemsList, but the resource buttons are shown instead of the gem
        // buttons.
        if (m_uiAdvanceResourceList.active)
        {
            m_uiAdvanceResourceList.SetActiveRecursively(false);
        }
        if (m_uiGemsListBtns.active)
        {
            m_uiGemsListBtns.SetActiveRecursively(false);
        }
        if (!m_uiUpgradeResourceListBtns.active)
        {
            m_uiUpgradeResourceListBtns.SetActiveRecursively(true);
        }
        if (!m_uiBagList.active)
        {
            m_uiBagList.SetActiveRecursively(true);
        }

        m_uiNoResourceTips.SetActiveRecursively(false);
        m_uiRUUniversalBtn.gameObject.SetActiveRecursively(true);
        
        // An empty resource list shows the tip and hides the sell/confirm button. It still goes on
        // to UpdateResourceListPage, so the old items are cleared.
        if (GemsDataManager.Instance.upgradeResourceList.Count == 0)
        {
            m_uiNoResourceTips.SetActiveRecursively(true);
            m_uiRUUniversalBtn.gameObject.SetActiveRecursively(false);
        }

        // Sorted only in Normal. Other modes keep the current order.
        if (m_curApplyCondition == ApplyCondition.Normal)
        {
            GemsDataManager.Instance.upgradeResourceList.SortByDescending();
        }

        UpdateResourceListPage();
    }

    /// <summary>
    /// Same recycle-and-refill cycle as UpdateGemsListPage, but over resource item IDs and their
    /// own pool.
    /// </summary>
    private void UpdateResourceListPage()
    {
            
        ssObjectPool objectPool = null;
        foreach (GameObject oneGem in m_gridItemList)
        {
            oneGem.transform.parent = null;
            objectPool = oneGem.GetComponent<ssObjectPool>();
            if (objectPool != null)
            {
                objectPool.Recycle();
            }
            else
            {
                // 回收item
                GameObject.Destroy(oneGem);
            }
        }
        
        m_gridItemList.Clear();
        
        GameObject itemObj = null;
        GemUpgradeResourceListItem itemList = null;
        
        List<uint> curPageData = GemsDataManager.Instance.upgradeResourceList.GetPageList();
        
        if (GemsDataManager.Instance.upgradeResourceList.m_totalPage > 0)
        {            
            m_uiPage.text = string.Format("{0}/{1}", 
                GemsDataManager.Instance.upgradeResourceList.m_curPage, GemsDataManager.Instance.upgradeResourceList.m_totalPage);

            m_uiPage.gameObject.SetActiveRecursively(true);
            m_uiPageController.SetActiveRecursively(true);
        }
        else
        {
            //总页数为0 判断是否生成下一页按钮
            m_uiPage.gameObject.SetActiveRecursively(false);
            m_uiPageController.SetActiveRecursively(false);

            // With no resource pages the tutorial cannot continue here, so it is ended: the flag
            // is cleared, and the help hand, the guide text and the target collider are removed.
            if (GemsDataManager.Instance.m_bNeedGuid)
            {
                GemsDataManager.Instance.m_bNeedGuid = false;
                ssUtil.HelpTips.DestroyHelpHand();
                ssUtil.HelpTips.DestroyHelpGuid();
                UICamera.ClearTargetCollider();
            }
        }

        if (curPageData != null)
        {
            for (int j = 0; j < curPageData.Count; ++j)
            {
                itemObj = m_gemUpgradeResourceListItem.pool.Alloc();
                if (itemObj)
                {
                    itemObj.name = j.ToString();
                    itemObj.transform.parent = m_uiGrid.transform;
                    itemObj.transform.localPosition = Vector3.zero;
                    itemObj.transform.localScale = Vector3.one;

                    NGUITools.Destroy(itemObj.GetComponent<UIPanel>());
                
                    itemList = itemObj.GetComponent<GemUpgradeResourceListItem>();
                    if(itemList != null)
                    {
                        // Each item gets its resource ID, the current page number, and its index
                        // on that page (0 for the first).
                        itemList.Init(curPageData[j], 
                            GemsDataManager.Instance.upgradeResourceList.m_curPage, (uint)j, this.gameObject, m_curApplyCondition);
                    }
                    m_gridItemList.Add(itemObj);

                    // Tutorial: the help hand, the guide text and the target collider point at the
                    // first resource item of the page.
                    if (GemsDataManager.Instance.m_bNeedGuid && j == 0)
                    {
                        ssUtil.HelpTips.CreateHelpHand(itemObj.transform, 0f, 0f);
                        ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("GemGuidTips_6"), 0f, Screen.height * 0.2f);
                        UICamera.TargetCollider = itemObj.collider;
                    }
                }
            }
        }

        //back to top
        m_uiGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
        
        //reposition
        m_uiGrid.Reposition();
    }

    /// <summary>
    /// Hides the bag list and both button groups, then shows the advance panel. Its contents come
    /// entirely from AdvanceResourceList.Refresh, so there is no paging or grid here.
    /// </summary>
    private void BuildAdvanceResourceList()
    {
        if (m_uiBagList.active)
        {
            m_uiBagList.SetActiveRecursively(false);
        }
        if (m_uiGemsListBtns.active)
        {
            m_uiGemsListBtns.SetActiveRecursively(false);
        }
        if (m_uiUpgradeResourceListBtns.active)
        {
            m_uiUpgradeResourceListBtns.SetActiveRecursively(false);
        }
        
        if (!m_uiAdvanceResourceList.active)
        {
            m_uiAdvanceResourceList.SetActiveRecursively(true);
        }
        m_uiNoResourceTips.SetActiveRecursively(false);



        m_uiAdvanceResourceList.GetComponent<AdvanceResourceList>().Refresh();
    }

    /// <summary>
    /// Sums the exp of the selection: each selected gem's ullExp times the float factor
    /// GetGem2UpgradeExp(), truncated per gem, plus each resource's dwEXP times its count. For
    /// example, a gem with 100 exp at factor 0.8 gives 80, and a resource with dwEXP 50 taken 3
    /// times gives 150, so the total is 230.
    /// </summary>
    private void UpdateUpgradeExpTips()
    {
        ulong sum = 0;

        for (int i = 0; i < GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count; ++i)
        {
            sum += (ulong)((float)GemsDataManager.Instance.OwnGemsData[GemsDataManager.Instance.m_bagSelectedList.m_gemsList[i]].gemServerInfo.ullExp * GemsDataManager.Instance.GetGem2UpgradeExp());
        }

        foreach(ItemValue itemValue in GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Values)
        {
            // A resource with no drop parameters adds no exp.
            SSRes.DropMaterial materialInfo = GemsDataManager.Instance.GetResourceDropParam(itemValue.dwItemID);
            if (materialInfo != null)
            {
                sum += materialInfo.dwEXP * (ulong)itemValue.iItemValue;
            }
        }

        // The text is red only when the sum is strictly greater than m_ullUpgradeExp. An equal sum
        // stays white.
        if (sum > GemsDataManager.Instance.m_ullUpgradeExp)
        {
            m_uiUpgradeExpTips.text = string.Format(Localization.instance.Get("GemUpgradeResourceExpTips"), "[FF0000]", sum, GemsDataManager.Instance.m_ullUpgradeExp);
        }
        else
        {
            m_uiUpgradeExpTips.text = string.Format(Localization.instance.Get("GemUpgradeResourceExpTips"), "[FFFFFF]", sum, GemsDataManager.Instance.m_ullUpgradeExp);
        }
        
    }

    /// <summary>
    /// OK callback of the sell popups in OnUniversal. The request is sent without arguments.
    /// </summary>
    private void ConfirmSell()
    {
        GemsDataManager.Instance.SellRequest();
    }

    //universal button
    private void OnUniversal()
    {
        // One button, one action per mode: sell in Normal, mount, change, and otherwise confirm by
        // navigating back. Any other mode gets an unsupported-function popup.
        if (m_curApplyCondition == ApplyCondition.Normal)
        {
            if (m_curTabState == TabState.GemsList)
            {
                if (GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count > 0)
                {
                    // Price of the first selected gem is dwJewelBasePrice plus level times
                    // wJewelLevelRatio. For example, base 100, ratio 20 and level 3 give 160.
                    // Normal enables this button only with exactly one gem selected.
                    GemInfo gemInfo = GemsDataManager.Instance.OwnGemsData[GemsDataManager.Instance.m_bagSelectedList.m_gemsList[0]];
                    uint money = (uint)(GemsDataManager.Instance.gemsAndResourcePriceCfg.dwJewelBasePrice
                        + gemInfo.level * GemsDataManager.Instance.gemsAndResourcePriceCfg.wJewelLevelRatio);

                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ConfirmSell, null, 
                                 string.Format(Localization.instance.Get("GemSoldConfirm"), money));
                }
            }
            else if (m_curTabState == TabState.UpgradeResourceList)
            {
                if (GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Count > 0)
                {
                    // Only the first selected resource is priced, because the loop breaks after
                    // one entry: unit price times count, for example 5 times 4 gives 20. If that
                    // resource has no price entry, no popup appears.
                    foreach (ItemValue itemValue in GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Values)
                    {
                        if (GemsDataManager.Instance.gemsAndResourcePriceCfg.resourcePriceList.ContainsKey(itemValue.dwItemID))
                        {
                            uint money = GemsDataManager.Instance.gemsAndResourcePriceCfg.resourcePriceList[itemValue.dwItemID] * (uint)itemValue.iItemValue;
                            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ConfirmSell, null,
                                string.Format( Localization.instance.Get("GemSoldConfirm"), money));
                        }
                        break;
                    }
                }
            }
        }
        else if (m_curApplyCondition == ApplyCondition.GemMount)
        {
            // The bag's own GameObject is handed to the data manager for the mount and change
            // requests.
            GemsDataManager.Instance.MountGem(this.gameObject);
        }
        else if (m_curApplyCondition == ApplyCondition.GemChange)
        {
            GemsDataManager.Instance.ChangeGem(this.gameObject);
        }
        else if (m_curApplyCondition == ApplyCondition.GemUpgrade)
        {
            //navigate prev
            MenuGems.NavigateUIPrev(false);          
        }
        else if (m_curApplyCondition == ApplyCondition.GemAdvance)
        {
            // Advancing needs at least m_selNumLimit selected gems. For example, with a limit of 2
            // and 1 gem selected, the popup appears and the screen stays.
            if (GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count < m_selNumLimit)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemLackResourceSelTips"));
            }
            else
            {
                //navigate prev
                MenuGems.NavigateUIPrev(false);

            }
        }
        else if (m_curApplyCondition == ApplyCondition.GemExtraAttributeReset)
        {
            MenuGems.NavigateUIPrev(false);
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemUnSpportFunctionTips"));
        }
    }

    private void OnClose()
    {
    }

    public void OnGemSelect(object[] param)
    {
        // param[0] is the gem instance ID as a ulong and param[1] is true for a select, false for
        // a deselect.
        ulong gemInstanceID = (ulong)param[0];
        if ((bool)param[1])
        {
            // Change and mount allow one gem, so the list is emptied before the add. Picking the
            // gem in m_curSelGemInstanceID turns the button into uninstall, and any other gem
            // makes it change or install.
            if (m_curApplyCondition == ApplyCondition.GemChange || m_curApplyCondition == ApplyCondition.GemMount)
            {
                GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Clear();
                if (GemsDataManager.Instance.m_curSelGemInstanceID != gemInstanceID)
                {
                    if (m_curApplyCondition == ApplyCondition.GemChange)
                    {
                        m_uiGLBtnUniversalLabel.text = Localization.instance.Get("GemChange");
                    }
                    else if (m_curApplyCondition == ApplyCondition.GemMount)
                    {
                        m_uiGLBtnUniversalLabel.text = Localization.instance.Get("GemInstall");
                    }
                }
                else
                {
                    m_uiGLBtnUniversalLabel.text = Localization.instance.Get("GemUnInstall");
                }
            }
            GemsDataManager.Instance.m_bagSelectedList.AddGem(gemInstanceID);
        }
        else
        {
            GemsDataManager.Instance.m_bagSelectedList.RemoveGem(gemInstanceID);
        }

        if (m_curApplyCondition == ApplyCondition.GemUpgrade)
        {
            UpdateUpgradeExpTips();
        }
        else if (m_curApplyCondition == ApplyCondition.Normal)
        {
            // In Normal, selecting more than one gem disables all three actions. Exactly one gem
            // enables them according to its state. None disables them.
            if (GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count > 1)             //如果选中数大于1，则所有操作都禁止
            {
                m_uiUpgradeAndAdvanceBtn.isEnabled = false;
                m_uiAttributeResetBtn.isEnabled = false;
                m_uiGLUniversalBtn.isEnabled = false;
            }
            else if (GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count == 1)       //只有选中数等于1才开放相应按钮
            {
                // Stored so that OnUpgradeAndAdvance, which runs later, acts on this gem.
                GemsDataManager.Instance.m_curSelGemInstanceID = GemsDataManager.Instance.m_bagSelectedList.m_gemsList[0];

                // Advance wins over upgrade: a gem that can advance gets the yellow advance
                // button. One that can only upgrade gets green upgrade. Otherwise the button is
                // disabled but still green and labelled upgrade.
                if (GemsDataManager.Instance.CanAdvanceByLevel(GemsDataManager.Instance.m_curSelGemInstanceID))
                {
                    // show advance button & hidden upgrade button
                    m_uiUpgradeAndAdvanceBtn.isEnabled = true;
                    Transform btnBg = m_uiUpgradeAndAdvanceBtn.transform.FindChild("Background");
                    if (btnBg != null)
                    {
                        btnBg.GetComponent<UISlicedSprite>().spriteName = "ButtonCommonYellow";
                    }
                    m_uiUpgradeAndAdvanceBtnLabel.text = Localization.instance.Get("GemBtnStatus_Advance");
                }
                else if (GemsDataManager.Instance.CanUpgrade(GemsDataManager.Instance.m_curSelGemInstanceID))
                {
                    m_uiUpgradeAndAdvanceBtn.isEnabled = true;
                    Transform btnBg = m_uiUpgradeAndAdvanceBtn.transform.FindChild("Background");
                    if (btnBg != null)
                    {
                        btnBg.GetComponent<UISlicedSprite>().spriteName = "ButtonCommonGreen";
                    }
                    m_uiUpgradeAndAdvanceBtnLabel.text = Localization.instance.Get("GemBtnStatus_Upgrade");
                }
                else
                {
                    m_uiUpgradeAndAdvanceBtn.isEnabled = false;
                    Transform btnBg = m_uiUpgradeAndAdvanceBtn.transform.FindChild("Background");
                    if (btnBg != null)
                    {
                        btnBg.GetComponent<UISlicedSprite>().spriteName = "ButtonCommonGreen";
                    }
                    m_uiUpgradeAndAdvanceBtnLabel.text = Localization.instance.Get("GemBtnStatus_Upgrade");
                }

                GemInfo gemInstanceInfo = GemsDataManager.Instance.GetOwnGemInfo(GemsDataManager.Instance.m_curSelGemInstanceID);
                if (gemInstanceInfo != null)
                {
                    // Attribute reset needs at least one extra attribute, and an unknown gem
                    // disables it.
                    if (gemInstanceInfo.gemServerInfo.bAttriNum > 0)
                    {
                        m_uiAttributeResetBtn.isEnabled = true;
                    }
                    else
                    {
                        m_uiAttributeResetBtn.isEnabled = false;
                    }
                }
                else
                {
                    m_uiAttributeResetBtn.isEnabled = false;
                }


                // A mounted gem cannot be used with the universal button, which sells in Normal.
                if (GemsDataManager.Instance.IsGemMounted(GemsDataManager.Instance.m_bagSelectedList.m_gemsList[0]))
                {
                    m_uiGLUniversalBtn.isEnabled = false;
                }
                else
                {
                    m_uiGLUniversalBtn.isEnabled = true;
                }
                // Runs last, so this check overrides all three buttons set above, and it also
                // shows a popup.
                if(!GemsDataManager.Instance.IsRightGem(GemsDataManager.Instance.m_curSelGemInstanceID))
                {
                    m_uiAttributeResetBtn.isEnabled = false;
                    m_uiGLUniversalBtn.isEnabled = false;
                    m_uiUpgradeAndAdvanceBtn.isEnabled = false;
                    MenuPopUp.Create(MenuPopUp.eStyle.Done,Localization.instance.Get("NewGems_tip"));
                }
            }
            else
            {
                m_uiUpgradeAndAdvanceBtn.isEnabled = false;
                m_uiAttributeResetBtn.isEnabled = false;
                m_uiGLUniversalBtn.isEnabled = false;
            }
        }
    }

    public void OnResourceSelect(object[] param)
    {
        // param[0] is the resource item ID and param[1] the selected flag. param[2] and param[3]
        // become the ItemPageInfo, which only GemUpgrade passes to AddResource and RemoveResource.
        uint itemId = (uint)param[0];

        bool isSelected = (bool)param[1];
        BagSelectList.ItemPageInfo pageInfo = new BagSelectList.ItemPageInfo( (uint)param[2], (uint)param[3]) ;
        if (isSelected)
        {
            if (m_curApplyCondition == ApplyCondition.GemUpgrade)
            {
                GemsDataManager.Instance.m_bagSelectedList.AddResource(itemId, pageInfo);
            }
            else
            {
                GemsDataManager.Instance.m_bagSelectedList.AddResource(itemId);
            }

            ssLogger.Log(string.Format("OnResourceSelect id = {0}", itemId));
        }
        else
        {
            if (m_curApplyCondition == ApplyCondition.GemUpgrade)
            {
                GemsDataManager.Instance.m_bagSelectedList.RemoveResource(itemId, pageInfo);
            }
            else
            {
                GemsDataManager.Instance.m_bagSelectedList.RemoveResource(itemId);
            }
        }

        if (m_curApplyCondition == ApplyCondition.GemUpgrade)
        {
            UpdateUpgradeExpTips();    
        }
        else if (m_curApplyCondition == ApplyCondition.Normal)
        {
            // Selling needs exactly one selected resource entry. Zero or several disable the
            // button.
            if (GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Count == 1)   //只有选中数等于1才开放相应按钮
            {
                m_uiRUUniversalBtn.isEnabled = true;
            }
            else
            {
                m_uiRUUniversalBtn.isEnabled = false;
            }
        }

        // While the tutorial runs, every selection change moves the help hand and the target
        // collider to the resource universal button.
        if (GemsDataManager.Instance.m_bNeedGuid)
        {
            ssUtil.HelpTips.CreateHelpHand(m_uiRUUniversalBtn.transform, 0f, 0f);
            UICamera.TargetCollider = m_uiRUUniversalBtn.collider;
        }
    }

    private void OnExpansion()
    {
        GemsDataManager.Instance.ExtendGemsBag(null);
    }
    
    private void OnUpgradeAndAdvance()
    {
        // Uses the same test as OnGemSelect, so the button does what its label shows.
        if (GemsDataManager.Instance.CanAdvanceByLevel(GemsDataManager.Instance.m_curSelGemInstanceID))
        {
            OnAdvance();
        }
        else
        {
            OnUpgrade();
        }
    }

    private void OnAdvance()
    {
        // Clears the selection, switches the garage to the advance screen, and pushes this bag
        // with its current mode onto the stack, so navigating back can restore both.
        GemsDataManager.Instance.m_bagSelectedList.Clear();
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GEM_ADVANCE);
        MenuGems.m_UIStateStack.Push(new GemsUIStatus(ViewGarage.UIState.GEMS_BAG, m_curApplyCondition));
    }

    /// <summary>
    /// Same sequence as OnAdvance, but it opens the upgrade screen.
    /// </summary>
    private void OnUpgrade()
    {
        GemsDataManager.Instance.m_bagSelectedList.Clear();
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GEM_UPGRADE);
        MenuGems.m_UIStateStack.Push(new GemsUIStatus(ViewGarage.UIState.GEMS_BAG, m_curApplyCondition));
    }
    
    private void OnAttributeReset()
    {
        GemsDataManager.Instance.m_bagSelectedList.Clear();
        // The extra-attribute lock list is also emptied, so the reset screen starts with no locks.
        GemsDataManager.Instance.m_extraAttriLockList.Clear();

        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GEM_EXTRA_ATTRIBUTE_RESET);
        MenuGems.m_UIStateStack.Push(new GemsUIStatus(ViewGarage.UIState.GEMS_BAG, m_curApplyCondition));
    }
    
    private void OnNextPage()
    {
        // Turns the page only when there are pages and NextPage reports a change. In Normal the
        // selection of that list is cleared and its buttons are disabled. Other modes keep
        // selections across pages. The advance tab has no paging.
        if (m_curTabState == TabState.GemsList)
        {
            if (GemsDataManager.Instance.OwnGemsData.m_totalPage > 0)
            {
                if (GemsDataManager.Instance.OwnGemsData.NextPage())
                {
                    if (m_curApplyCondition == ApplyCondition.Normal)
                    {
                        GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Clear();
                        m_uiUpgradeAndAdvanceBtn.isEnabled = false;
                        m_uiAttributeResetBtn.isEnabled = false;
                        m_uiGLUniversalBtn.isEnabled = false;
                    }
                    UpdateGemsListPage();
                }
            }
        }
        else if (m_curTabState == TabState.UpgradeResourceList)
        {
            if (GemsDataManager.Instance.upgradeResourceList.m_totalPage > 0)
            {
                if (GemsDataManager.Instance.upgradeResourceList.NextPage())
                {
                    if (m_curApplyCondition == ApplyCondition.Normal)
                    {
                        GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Clear();
                        m_uiRUUniversalBtn.isEnabled = false;
                    }
                    UpdateResourceListPage();
                }
            }
        }
    }    

    private void OnPrevPage()
    {
        // Mirror of OnNextPage using PrevPage.
        if (m_curTabState == TabState.GemsList)
        {
            if (GemsDataManager.Instance.OwnGemsData.m_totalPage > 0)
            {
                if (GemsDataManager.Instance.OwnGemsData.PrevPage())
                {
                    if (m_curApplyCondition == ApplyCondition.Normal)
                    {
                        GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Clear();
                        m_uiUpgradeAndAdvanceBtn.isEnabled = false;
                        m_uiAttributeResetBtn.isEnabled = false;
                        m_uiGLUniversalBtn.isEnabled = false;
                    }
                    UpdateGemsListPage();
                }
            }
        }
        else if (m_curTabState == TabState.UpgradeResourceList)
        {
            if (GemsDataManager.Instance.upgradeResourceList.m_totalPage > 0)
            {
                if (GemsDataManager.Instance.upgradeResourceList.PrevPage())
                {
                    if (m_curApplyCondition == ApplyCondition.Normal)
                    {
                        GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Clear();
                        m_uiRUUniversalBtn.isEnabled = false;
                    }
                    UpdateResourceListPage();
                }
            }
        }
    }
    //=============================================================================
    private void EventHandler(GemsDataManager.EventNotifyType type)
    {
        // Only a successful bag expansion is handled, by playing the capacity label's animation.
        // The capacity text is rewritten by RebuildWidget, not here.
        if (type == GemsDataManager.EventNotifyType.GemExtendBag_Success)
        {
            Animation anim = m_uiBagCapacity.GetComponent<Animation>();
            if (anim != null)
            {
                anim.Play();
            }
        }
    }

    void OnDisable()
    {
        // Unsubscribing and clearing the field lets the next RebuildWidget subscribe again without
        // adding a duplicate.
        GemsDataManager.Instance.m_eventNotifier -= m_eventHandler;
        m_eventHandler = null;
    }

    void OnPressStart()
    {
        // Start point of a possible swipe, which OnPressEnd compares against.
        m_StartPos = Input.mousePosition;
    }
    
    void OnPressEnd()
    {
        // A swipe counts when the horizontal move beats the vertical one and exceeds 10 pixels.
        // For example, from (100,200) to (160,215) dX is 60 and dY is 15, and because the end lies
        // to the right this calls OnNextPage. A move to the left calls OnPrevPage.
        Vector3 EndPos = Input.mousePosition;
        
        float dX = Mathf.Abs(EndPos.x - m_StartPos.x);
        float dY = Mathf.Abs(EndPos.y - m_StartPos.y);
        
        if (dX > dY && dX > 10)
        {
            if (EndPos.x > m_StartPos.x)
            {
                OnNextPage();
            }
            else
            {
                OnPrevPage();
            }
        }
    }
}
