/*
 * Shows a paged ranking of friends for an item-race PVP mode, together with the player's own
 * score, grade and progress, and the buttons that start a match. RebuildWidget is the entry point:
 * it hides everything until the PVP config has arrived, then rebuilds the list, refreshes the
 * record, resets the buttons, shows queued race results and greys out matching while the system is
 * closed. The list holds 30 pooled rows per page, with reusable PageUp/PageDown rows added at the
 * ends when more pages exist. NextPage and _SetPanelToStartPos share curFriendPage and
 * preFriendPage, so the scroll offset depends on the direction of the last page turn. Button
 * messages from rows and page items are routed to the On* handlers on this object.
 */
using System.Collections.Generic;
using Protocol;
using ProtoBuf;
using UnityEngine;
using System.Collections;

public class MenuFriendIR : MenuComponent<MenuFriendIR>
{
    /// <summary>
    /// Rows on the current page, keyed by friend UID; Reset recycles every value and empties it.
    /// The PageUp/PageDown objects are never stored here, so they survive a Reset.
    /// </summary>
    private Dictionary<uint, GameObject> m_ItemList = new Dictionary<uint, GameObject>();
    private const long MaxScore = 4294967295;
    private const int maxCountPerFriendPage = 30;
    /// <summary>
    /// Equal to startLocalY, so at the start position the clip-range Y works out to zero.
    /// </summary>
    private const float curPanelTotal = -55f;
    private const float startLocalY = -55f;
    /// <summary>
    /// Start-button layout: the first button sits at X 160 and each later one 130 further right,
    /// all at Y -244.
    /// </summary>
    private const float m_StartPosX = 160.0f;
    private const float m_DeltaX = 130.0f;
    private const float m_PosY = -244.0f;
    //排行榜
    public UIGrid m_Grid;
    public UIPanel m_Panel;
	public PrefabCfg   itemFriendIR;
    public UILabel m_LabelScore;
    public UILabel m_LabelWin;
    public UILabel m_LabelTip;
    public UILabel m_LabelTimesCanPlay;
    public GameObject m_NormalGrade;
    public UILabel m_LabelGrade;
    public UISprite m_SpriteGrade;
    public UIFilledSprite m_Process;
    public GameObject m_MaxGrade;
    public UILabel m_LabelGradeMax;
    public UISprite m_SpriteGradeMax;

    public GameObject m_ButtonMatch;
    public GameObject m_StartButtons;
    public GameObject buttonRule;
    public UILabel m_LabelCloseTip;
    public UISlicedSprite m_ButtonMatchBG;
    public UILabel m_LabelRecord;

    public Transform[] m_TransButtons;


    //第N页类似于下一页的按钮
    GameObject PageUp;
    GameObject PageDown;
    /// <summary>
    /// curFriendPage is the page now shown. preFriendPage is the page shown before the last turn
    /// and is only updated after the rebuild, which lets _SetPanelToStartPos tell forward from
    /// backward turns.
    /// </summary>
    private int curFriendPage = 0;
    private int preFriendPage = 0;
    private int pvpCountNum = 0;

    static Dictionary<string, int> kc;
    static Dictionary<string, int> kd;

    /// <summary>
    /// Detaches each row first so it no longer belongs to the grid, returns it to its pool or
    /// destroys it if it has none, then moves the panel to the start position for the current page
    /// turn.
    /// </summary>
    public void Reset()
    {
        foreach (GameObject tmp in m_ItemList.Values)
        {
            tmp.transform.parent = null;
            ssObjectPool pool = tmp.GetComponent<ssObjectPool>();
            if (pool != null)
            {
                pool.Recycle();
            }
            else
            {
                Destroy(tmp);
            }
        }

        m_ItemList.Clear();

        _SetPanelToStartPos(m_Panel, maxCountPerFriendPage, curFriendPage, preFriendPage);
    }

    /// <summary>
    /// The page items are created once and reused for every rebuild. Their button messages are
    /// retargeted to this object so clicks reach OnPageUp/OnPageDown, and they stay hidden and
    /// unparented until RebuildFriendList needs them.
    /// </summary>
    void Awake()
    {
        itemFriendIR.Init();
        
        PageUp = Instantiate(Resources.Load("UI/Normal/ItemPageUp")) as GameObject;
        PageUp.name = "42949672950";
        UIButtonMessage[] msgarrayup = PageUp.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage uiBM in msgarrayup)
        {
            uiBM.target = gameObject;
        }
        PageUp.SetActiveRecursively(false);

        PageDown = Instantiate(Resources.Load("UI/Normal/ItemPageDown")) as GameObject;
        PageDown.name = "-42949673950";
        UIButtonMessage[] msgarraydown = PageDown.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage uiBM in msgarraydown)
        {
            uiBM.target = gameObject;
        }
        PageDown.SetActiveRecursively(false);
    }
    /// <summary>
    /// Picks the scroll Y from the direction of the page turn. A forward turn, or no turn, starts
    /// at the top. Back to page 0 lands near the bottom, 26 rows down. Back to a later page goes
    /// one row further, 27 rows, because that page also starts with the PageUp row. For example,
    /// with a cellHeight of 80, returning to page 0 gives -55 + 80 * 26 = 2025.
    /// </summary>
    private void _SetPanelToStartPos(UIPanel setPanel, int PangeEleCount, int iCurPageIndex, int iPrePageIndex)
    {
        // 禁掉UIDraggablePanel上的弹簧效果
        setPanel.GetComponent<UIDraggablePanel>().DisableSpring();

        // 初始列表位置
        float tSetY = startLocalY;
        if (iCurPageIndex > iPrePageIndex)
        {
            // 向后翻页 scorllView起始位置不需要偏移
            tSetY = startLocalY;
        }
        else if (iCurPageIndex < iPrePageIndex && iCurPageIndex == 0)
        {
            // 向前翻页
            tSetY = startLocalY + m_Grid.cellHeight * (PangeEleCount - 4);
        }
        else if (iCurPageIndex < iPrePageIndex)
        {
            // 向前翻页
            tSetY = startLocalY + m_Grid.cellHeight * (PangeEleCount - 3);
        }

        // 设置panel的LocalPosition以及ClipRange
        float tSetX = setPanel.transform.localPosition.x;
        float tSetZ = setPanel.transform.localPosition.z;
        setPanel.transform.localPosition = new Vector3(tSetX, tSetY, tSetZ);
        setPanel.clipRange = new Vector4(setPanel.clipRange.x, curPanelTotal - tSetY, setPanel.clipRange.z, setPanel.clipRange.w);
    }

    /// <summary>
    /// Scrolls so the player's own row is in view. It uses the rank's position within its page,
    /// counting one more when a PageUp row sits on top, and only scrolls once that position is 4 or
    /// more. For example, rank 35 on page 1 gives 5 + 1 = 6, so Y = -55 + 3 * cellHeight + 2. Rank
    /// 2 on page 0 stays at the top.
    /// </summary>
    public void ScrollFriend2SelfPos()
    {
        int iRank = ssFriendData.GetSelfRankIR();

        // 禁掉UIDraggablePanel上的弹簧效果
        m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();

        // 初始列表位置
        float tSetY = startLocalY;
        int iRemainder = iRank % maxCountPerFriendPage;
        if (curFriendPage > 0)
        {
            iRemainder++;
        }

        tSetY = startLocalY;
        if (iRemainder >= 4)
        {
            tSetY = startLocalY + m_Grid.cellHeight * (iRemainder - 3) + 2;
        }
        
        // 设置panel的LocalPosition以及ClipRange
        float tSetX = m_Panel.transform.localPosition.x;
        float tSetZ = m_Panel.transform.localPosition.z;
        m_Panel.transform.localPosition = new Vector3(tSetX, tSetY, tSetZ);
        m_Panel.clipRange = new Vector4(m_Panel.clipRange.x, curPanelTotal - tSetY, m_Panel.clipRange.z, m_Panel.clipRange.w);
    }

    /// <summary>
    /// Each branch of the PVP-type flag test ends in HideStartButtons, so after a rebuild the
    /// single match button is visible and the mode buttons are hidden.
    /// </summary>
    public override void RebuildWidget()
    {
        if (!irPVPConfigData.m_bHasGotConfig)
        {
            gameObject.SetActiveRecursively(false);
            return;
        }

        uint flag = irPVPConfigData.m_PVPTypeFlag;
        NGUITools.SetActive(buttonRule, false);

        RebuildFriendList();
        RefreshRecordInfo();

        if ((irPVPConfigData.m_PVPTypeFlag & 1u) != 0 && (irPVPConfigData.m_PVPTypeFlag & 4u) != 0)
        {
            HideStartButtons();
        }
        else if ((irPVPConfigData.m_PVPTypeFlag & 1u) == 0)
        {
            HideStartButtons();
        }
        else
        {
            HideStartButtons();
        }

        CheckItemRaceResult();

        CheckPVPSystemClosed();
    }

    /// <summary>
    /// Counts the mode buttons that PrepareShowStartButtons will collect. Bits 0 to 2 of the
    /// PVP-type flag map to children named "2", "3" and "4" under m_StartButtons, and a set bit
    /// only counts if that child exists. Both methods must apply the same rule so the array is
    /// filled exactly.
    /// </summary>
    int getStartButtonCount()
    {
        int count = 0;
        for (int i = 0; i < 3; i++)
        {
            if ((irPVPConfigData.m_PVPTypeFlag & (1 << i)) != 0)
            {
                Transform trans = m_StartButtons.transform.Find((i + 2).ToString());
                if (trans != null)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// While closed, the match button is disabled and greyed, and the remaining-plays label is
    /// swapped for a tip showing the disabled window's start and end as hour and minute. The open
    /// branch re-enables the button and swaps the labels back.
    /// </summary>
    void CheckPVPSystemClosed()
    {
        if (irPVPConfigData.IsPVPSystemClosed())
        {
            m_ButtonMatch.GetComponent<UIButton>().isEnabled = false;
            m_ButtonMatchBG.spriteName = "ButtonCommonGrey";
            m_LabelTimesCanPlay.gameObject.SetActiveRecursively(false);
            m_LabelCloseTip.gameObject.SetActiveRecursively(true);
            m_LabelCloseTip.text = string.Format(Localization.instance.Get("irPVPSytemClosed"), ssUtil.GetHourMinuteTimeString((float)irPVPConfigData.m_DisableBeginTime), ssUtil.GetHourMinuteTimeString((float)irPVPConfigData.m_DisableEndTime));
        }
        else
        {
            m_ButtonMatch.GetComponent<UIButton>().isEnabled = true;
            m_LabelTimesCanPlay.gameObject.SetActiveRecursively(true);
            m_LabelCloseTip.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Shows one queued result at a time and removes it from the queue. The popup calls this method
    /// again when it closes, so results chain until the queue is empty. Only then, if the flag is
    /// set, is the result mail requested.
    /// </summary>
    public void CheckItemRaceResult()
    {
        if (irItemRaceInfo.listItemRaceOutGameResult.Count > 0)
        {
            MulMathResult stResult = irItemRaceInfo.listItemRaceOutGameResult[0];
            MenuIRMatchResultPopUp.Create(CheckItemRaceResult, stResult);
            irItemRaceInfo.listItemRaceOutGameResult.RemoveAt(0);
        }
        else if (irItemRaceInfo.bNeedCheckItemRaceResult)
        {
            irItemRaceInfo.RequestGetRaceResultMail();
        }
    }

    // 创建排行榜列表
    private void RebuildFriendList()
    {
        // Reset runs first so the old rows are recycled and the panel position uses the new
        // curFriendPage against the old preFriendPage.
        Reset();

        int startIndex = curFriendPage * maxCountPerFriendPage;
        // Page size is capped at 30 and shrinks on the last page, for example 75 friends on page 2
        // gives startIndex 60 and 15 rows.
        int numPerPage = Mathf.Min(ssFriendData.m_SortedFriendList.Count - startIndex, maxCountPerFriendPage);

        // PageUp is parented before the rows and PageDown after them. Grid.Reposition then lays
        // out the grid's children, so the ends of the list carry the page-turn items.
        if (startIndex > 0)
        {
            PageUp.SetActiveRecursively(true);
            PageUp.transform.parent = m_Grid.transform;
            PageUp.transform.localScale = Vector3.one;
            PageUp.transform.localPosition = Vector3.zero;
        }
        else
        {
            PageUp.transform.parent = null;
            PageUp.SetActiveRecursively(false);
        }

        List<PlayerVisibleBaseInfoForFriendList> tmpfriendsList = ssFriendData.m_SortedItemRaceFriendList;

        for (int i = startIndex; i < (startIndex + numPerPage); ++i)
        {
            GameObject item = itemFriendIR.pool.Alloc();

            PlayerVisibleBaseInfoForFriendList friendData = tmpfriendsList[i];
            item.transform.parent = m_Grid.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            // Rows forward their button messages here so OnShowPlayerInfo receives the clicked row
            // as sender.
            UIButtonMessage[] msgarray = item.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage uiBM in msgarray)
            {
                uiBM.target = this.gameObject;
            }

            // The row gets the page's start index along with its data.
            item.GetComponent<ItemFriendIR>().Init(friendData, startIndex);
            m_ItemList[friendData.dwUID] = item;
        }

        // PageDown is only shown when friends remain beyond this page, for example 60 < 75 on page
        // 1.
        if ((startIndex + numPerPage) < ssFriendData.m_SortedFriendList.Count)
        {
            PageDown.SetActiveRecursively(true);
            PageDown.transform.parent = m_Grid.transform;
            PageDown.transform.localScale = Vector3.one;
            PageDown.transform.localPosition = Vector3.zero;
        }
        else
        {
            PageDown.transform.parent = null;
            PageDown.SetActiveRecursively(false);
        }

        m_Grid.Reposition();
    }

    /// <summary>
    /// Does nothing until the player's PVP record exists. At or past the top grade, progress runs
    /// from that grade's required score to the max grade score. Below it, progress runs toward the
    /// next grade.
    /// </summary>
    void RefreshRecordInfo()
    {
        if (irPVPPlayerInfo.m_SelfMultiPVPRecord != null)
        {
            uint score = irPVPPlayerInfo.m_SelfMultiPVPRecord.dwCurrPVPScore;
            m_LabelScore.text = score.ToString();
            m_LabelWin.text = irPVPPlayerInfo.m_SelfMultiPVPRecord.wAllWinNum.ToString();

            if (irPVPPlayerInfo.m_SelfMultiPVPInfo != null)
            {
                m_LabelTimesCanPlay.text = string.Format(Localization.instance.Get("PVPTimesCanPlay"), irPVPPlayerInfo.m_SelfMultiPVPInfo.wAttendNum, irPVPConfigData.m_PVPNumPerDay);
            }

            if (irPVPConfigData.IsMaxGrade(score))
            {
                m_NormalGrade.SetActiveRecursively(false);
                m_MaxGrade.SetActiveRecursively(true);

                SingleGrade curGrade = irPVPConfigData.GetPlayerPVPGrade(score);
                if (curGrade != null)
                {
                    m_LabelGradeMax.text = StringUtility.UTF8BytesToString(ref curGrade.szGradeName);
                    m_SpriteGradeMax.spriteName = curGrade.bGradeID.ToString();

                    // Example: grade needs 3000, max is 5000, score 4000 gives "1000/2000" and a
                    // fill of 0.5.
                    m_LabelRecord.text = string.Format(Localization.instance.Get("irGradeRecord"), score - curGrade.dwNeedScore, irPVPConfigData.m_MaxGradeScore - curGrade.dwNeedScore);
                    m_Process.fillAmount = (float)(score - curGrade.dwNeedScore) / (float)(irPVPConfigData.m_MaxGradeScore - curGrade.dwNeedScore);
                    if (score >= irPVPConfigData.m_MaxGradeScore) {
                        ssLogger.LogWarning ("The local language is:" + Localization.instance.mLanguage);
                        m_LabelTip.text = Localization.instance.Get ("irMaxGradeScore");
                    } else {
                        #region
                        string currentLanguage = Localization.instance.currentLanguage;
                        setTipsLabelDependOnLanguage (m_LabelTip, currentLanguage, curGrade);
                        #endregion
                    }

                }
            }
            else
            {
                m_NormalGrade.SetActiveRecursively(true);
                m_MaxGrade.SetActiveRecursively(false);

                SingleGrade curGrade = irPVPConfigData.GetPlayerPVPGrade(score);
                if (curGrade != null)
                {
                    string currentLanguage = Localization.instance.currentLanguage;
                    setGradeLabelDependOnLanguage(m_LabelGrade, currentLanguage, curGrade);
                    m_SpriteGrade.spriteName = curGrade.bGradeID.ToString();
                    setTipsLabelDependOnLanguage (m_LabelTip, currentLanguage, curGrade);
                }

                SingleGrade nextGrade = irPVPConfigData.GetNextPVPGrade(score);
                if (curGrade != null && nextGrade != null)
                {
                    // Grade 0 measures from the initial PVP score instead of a grade threshold:
                    // with an initial score of 1000, a next grade at 1200 and a score of 1100,
                    // this gives 100/200 and a fill of 0.5.
                    if (curGrade.bGradeID == 0)
                    {
                        m_LabelRecord.text = string.Format(Localization.instance.Get("irGradeRecord"), score - irPVPConfigData.m_InitPVPScore, nextGrade.dwNeedScore - irPVPConfigData.m_InitPVPScore);
                        m_Process.fillAmount = (float)(score - irPVPConfigData.m_InitPVPScore) / (float)(nextGrade.dwNeedScore - irPVPConfigData.m_InitPVPScore);
                    }
                    else
					{
                        m_LabelRecord.text = string.Format(Localization.instance.Get("irGradeRecord"), score - curGrade.dwNeedScore, nextGrade.dwNeedScore - curGrade.dwNeedScore);
                        m_Process.fillAmount = (float)(score - curGrade.dwNeedScore) / (float)(nextGrade.dwNeedScore - curGrade.dwNeedScore);
					}
                }
            }
        }
    }

    /// <summary>
    /// Selects the grade tip that matches the localization language name and falls back to the base
    /// tip field for any other language. setGradeLabelDependOnLanguage below does the same for the
    /// grade name.
    /// </summary>
    private void setTipsLabelDependOnLanguage(UILabel m_LabelTip, string currentLanguage, SingleGrade curGrade)
    {
        switch (currentLanguage) {
        case "Chinese":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_ZH);
            break;
        case "English":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_EN);
            break;
        case "Dutch":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_NL);
            break;
        case "French":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_FR);
            break;
        case "German":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_DE);
            break;
        case "Italian":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_IT);
            break;
        case "Portuguese":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_PT);
            break;
        case "Russian":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_RU);
            break;
        case "Spanish":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_ES);
            break;
        case "Turkish":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_TR);
            break;
        case "Vietnamese":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_VI);
            break;
        case "ChineseTW":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips_CT);
            break;
        default:
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeTips);
            break;
        }
    }

    private void setGradeLabelDependOnLanguage(UILabel m_LabelTip, string currentLanguage, SingleGrade curGrade)
    {
        switch (currentLanguage) {
        case "Chinese":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_ZH);
            break;
        case "English":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_EN);
            break;
        case "Dutch":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_NL);
            break;
        case "French":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_FR);
            break;
        case "German":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_DE);
            break;
        case "Italian":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_IT);
            break;
        case "Portuguese":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_PT);
            break;
        case "Russian":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_RU);
            break;
        case "Spanish":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_ES);
            break;
        case "Turkish":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_TR);
            break;
        case "Vietnamese":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_VI);
            break;
        case "ChineseTW":
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName_CT);
            break;
        default:
            m_LabelTip.text = StringUtility.UTF8BytesToString (ref curGrade.szGradeName);
            break;
        }
    }

    // 向上下翻一页
    private void OnPageUp()
    {
        NextPage(-1);
    }

    private void OnPageDown()
    {
        NextPage(1);
    }

    /// <summary>
    /// Refuses turns before page 0 or past the last friend, for example with 60 friends page 2
    /// starts at 60 and is rejected. preFriendPage is updated only after the rebuild so the rebuild
    /// still sees the turn direction.
    /// </summary>
    private bool NextPage(int pageIndex = 1)
    {
        int nowPage = curFriendPage + pageIndex;
        if (nowPage < 0)
        {
            return false;
        }
        int startIndex = nowPage * maxCountPerFriendPage;
        if (startIndex >= ssFriendData.m_SortedFriendList.Count)
            return false;

        curFriendPage = nowPage;
        RebuildFriendList();

        preFriendPage = curFriendPage;
        return true;
    }

    /// <summary>
    /// Only sets the page, and the caller has to rebuild afterwards. Rank 30 maps to page 0 and
    /// rank 31 to page 1, and the Max keeps ranks of 0 or below on page 0.
    /// </summary>
    public void SetSelfPage()
    {
        curFriendPage = Mathf.Max((ssFriendData.GetSelfRankIR() - 1) / maxCountPerFriendPage, 0);
    }

    //开始匹配
    private void OnMatch()
    {
        // Checks run in order. With no tire left, the player is offered a charge. With no attends
        // left, a paid refresh is offered, priced by how many refreshes were already used today,
        // or a notice appears if none remain. Otherwise a mode is started. Nothing happens before
        // the player's PVP info has arrived.
        if (irPVPPlayerInfo.m_SelfMultiPVPInfo != null)
        {
            if (ssPlayerInfo.Tire <= 0)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,ssPlayerInfo.ChargeHeart , null, Localization.instance.Get("NotEnoughTire"));
            }
            else if (irPVPPlayerInfo.m_SelfMultiPVPInfo.wAttendNum <= 0)
            {
                uint remainRefreshNum = irPVPConfigData.m_PVPRefreshNumPerDay - irPVPPlayerInfo.m_SelfMultiPVPInfo.bRefreshPVPNum;
                if (remainRefreshNum <= 0)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("irPVPRefreshNumFull"));
                }
                else
                {
                    string tips = string.Format(Localization.instance.Get("irPVPRefreshTip"), irPVPConfigData.m_PVPRefreshCostList[irPVPPlayerInfo.m_SelfMultiPVPInfo.bRefreshPVPNum]);
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, RefreshPlayNum, null, tips);
                }
            }
            else
            {
                PrepareShowStartButtons();
            }
        }
    }

    void RefreshPlayNum()
    {
        // Runs as the popup's OK callback and re-checks affordability before sending the refresh
        // request.
        if (irPVPPlayerInfo.m_SelfMultiPVPInfo != null
            && ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_RMB, (int)irPVPConfigData.m_PVPRefreshCostList[irPVPPlayerInfo.m_SelfMultiPVPInfo.bRefreshPVPNum]))
        {
            irPVPConfigData.ReqRefreshPVPNum();
        }        
    }

    //自由匹配
    void PrepareShowStartButtons()
    {
        // Collects the enabled mode buttons and then starts the last one directly, which is the
        // highest enabled flag bit, instead of showing a choice.
        int count = getStartButtonCount();
        m_TransButtons = new Transform[count];
        int index = 0;
        // 匹配方式 单挑(0)/三对三(1)/六对六(2)/自由匹配(3)
        for (int i = 0; i < 3; i++)
        {
            if ((irPVPConfigData.m_PVPTypeFlag & (1 << i)) != 0)
            {
                // The child's name is parsed as the player count in OnStartMatch, so these
                // children must keep numeric names.
                Transform trans = m_StartButtons.transform.Find((i + 2).ToString());
                if (trans != null)
                {
                    m_TransButtons[index] = trans;
                    index++;
                }
            }
        }

        int len = m_TransButtons.Length;
        if (len >= 1)
        {
            if (m_TransButtons[len - 1] != null)
            {
                OnStartMatch(m_TransButtons[len - 1].gameObject);
            }
        }
    }

    /// <summary>
    /// Swaps the match button for the mode buttons, turns on the background sized for two or three
    /// buttons, and reveals them in sequence.
    /// </summary>
    void ShowStartButtons()
    {
        m_ButtonMatch.SetActiveRecursively(false);
        m_StartButtons.active = true;
        if (m_TransButtons.Length == 2)
        {
            m_StartButtons.transform.Find("Com_BG2").gameObject.active = true;
        }
        else if (m_TransButtons.Length == 3)
        {
            m_StartButtons.transform.Find("Com_BG3").gameObject.active = true;
        }

        StartCoroutine(ShowStartButtonOneByOne());
    }

    void HideMatchButtons()
    {
        m_StartButtons.SetActiveRecursively(true);
        m_ButtonMatch.SetActiveRecursively(false);
    }

    void HideStartButtons()
    {
        m_StartButtons.SetActiveRecursively(false);
        m_ButtonMatch.SetActiveRecursively(true);
    }

    IEnumerator ShowStartButtonOneByOne()
    {
        if (m_TransButtons.Length > 0)
        {
            float startX = m_StartPosX;
            float waitTime = 0f;
            foreach (Transform trans in m_TransButtons)
            {
                // Delays grow by 0.03 s per button, so the buttons appear at 0, 0.03 and 0.09 s,
                // at X 160, 290 and 420.
                yield return new UnityEngine.WaitForSeconds(waitTime);
                trans.gameObject.SetActiveRecursively(true);
                trans.localPosition = new Vector3(startX, m_PosY, 0f);
                startX += m_DeltaX;
                waitTime += 0.03f;
            }
        }
    }

    /// <summary>
    /// sender.name must be numeric because uint.Parse throws otherwise. If the current grade allows
    /// fewer players than requested, the grade that unlocks this count is named. Otherwise the
    /// count is stored for matching, car selection is opened, and it is told to go on to the match
    /// screen or back to this menu.
    /// </summary>
    void OnStartMatch(GameObject sender)
    {
        uint playerNum = uint.Parse(sender.name);
        if (irPVPPlayerInfo.m_SelfMultiPVPRecord != null)
        {
            SingleGrade curGrade = irPVPConfigData.GetPlayerPVPGrade(irPVPPlayerInfo.m_SelfMultiPVPRecord.dwCurrPVPScore);
            if (curGrade != null)
            {
                if (curGrade.bAttendeeNum < playerNum)
                {
                    SingleGrade unlockGrade = irPVPConfigData.GetUnlockGrade(playerNum);
                    if (unlockGrade != null)
                    {
                        string temp = string.Format(Localization.instance.Get("irUnlockGrade"), StringUtility.UTF8BytesToString(ref unlockGrade.szGradeName));
                        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, temp);
                    }
                }
                else
                {
                    irPVPMatchData.m_PlayerNum = playerNum;
                    MenuChooseCar.m_BackTo = ViewGarage.UIState.MENU_FRIEND_IR;
                    MenuChooseCar.m_Goto = ViewGarage.UIState.MENU_PVP_MATCH_IR;
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.CHOOSE_CAR);
                }
            }
        }
    }

    void OnSingleMode()
    {
        ssPlayerInfo.CurVehicleID = 10493;

        ssGameData.WaitSubTireAnim();
    }

    void OnRule()
    {
        string url = Localization.instance.Get("ItemRaceRuleURL");
        MenuWebView.Instance.ShowURL(url, false, false);
    }

    void OnControlSelect()
    {
        MenuSelectControlModeIR.Create(null);
    }

    void OnPackShop()
    {
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
    }

    /// <summary>
    /// sender has to be a row carrying ItemFriendIR, as set up in RebuildFriendList.
    /// </summary>
    void OnShowPlayerInfo(GameObject sender)
    {
        MenuPlayerInfo.Instance.Open(sender.transform.GetComponent<ItemFriendIR>().playerID, ViewGarage.UIState.MENU_FRIEND_IR);
    }

    /// <summary>
    /// The page items are unparented whenever they are not in use, so they are not destroyed along
    /// with this menu's hierarchy and must be destroyed here. The double negation uses
    /// UnityEngine.Object's bool conversion, which is also false for an already destroyed object.
    /// </summary>
    void OnDestroy()
    {
		if( !!PageDown )
		{
	        Destroy(PageDown);
	        PageDown = null;
		}

		if( !!PageUp )
		{
	        Destroy(PageUp);
	        PageUp = null;
		}
    }
}
