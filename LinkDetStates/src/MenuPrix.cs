/*
 * Drives the grand-prix menu, which shows one of two panels chosen by the static showHistoryPanel
 * flag: a list of current matches or a list of past match results. Start asks ssPrixData for both
 * data sets. RebuildWidget then destroys the previous rows, builds fresh rows from prefabs using
 * ssPrixData's tables, and routes every row button's messages back to this object. Row names carry
 * keys: a match row is named by its match ID, which OnPrixDetail and RefreshTime parse back, and a
 * history row is named by its mail version key, which OnGetAward reads from a button's parent.
 * Update reruns RefreshTime about once a second to keep countdowns current, and
 * RefreshCanTakenAwardCount updates the award badge from the history table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class MenuPrix : MenuComponent<MenuPrix>
{
    public GameObject m_Panel1;
    public GameObject m_Panel2;
    public UIGrid m_Grid;
    public UIGrid m_HistoryGrid;
    /// <summary>
    /// Static, so the chosen panel is shared by every instance and survives a rebuild;
    /// OnPrixHistory sets it before refreshing, and RefreshCanTakenAwardCount hides the badge while
    /// it is true.
    /// </summary>
    public static bool showHistoryPanel = false;
    public GameObject m_Title1;
    public GameObject m_Title2;
    public GameObject m_AwardFlag;
    public UILabel m_AwardCount;
    public GameObject m_Tips;
    /// <summary>
    /// Rows built for the match panel, including padding rows; kept so the next rebuild can destroy
    /// them and so RefreshTime can walk them.
    /// </summary>
    List<GameObject> m_ItemList = new List<GameObject>();
    /// <summary>
    /// Rows built for the history panel, destroyed and rebuilt on each history rebuild.
    /// </summary>
    List<GameObject> m_HistoryItemList = new List<GameObject>();
    /// <summary>
    /// Scratch copy of the history table's values, refilled and sorted by SortMatchHistoryList
    /// before the history rows are built.
    /// </summary>
    List<MailInfo> m_MatchHistorySortList = new List<MailInfo>();
    /// <summary>
    /// Seconds left until Update next calls RefreshTime; RefreshTime resets it to 1.
    /// </summary>
    float m_RefreshTime = 1f;
    /// <summary>
    /// Copies every mail from ssPrixData.m_MatchHistoryList into the scratch list and sorts it
    /// largest key first, so history rows appear in descending version order rather than dictionary
    /// order.
    /// </summary>
    void SortMatchHistoryList()
    {
        m_MatchHistorySortList.Clear();
        foreach (var match in ssPrixData.m_MatchHistoryList)
        {
            MailInfo mInfo = match.Value;
            m_MatchHistorySortList.Add(mInfo);
        }

        m_MatchHistorySortList.Sort(new MailInfoComparer());
    }

    /// <summary>
    /// Orders mails by a 64-bit key built from the header version, putting the larger key first.
    /// </summary>
    public class MailInfoComparer : IComparer<MailInfo>
    {
        public int Compare(MailInfo A, MailInfo B)
        {
            // Major fills the high 32 bits and minor the low 32, so major dominates: major 2,
            // minor 5 gives 2×2^32 + 5 = 8589934597, which sorts ahead of major 1 with any minor.
            // Widening to ulong before the shift is what lets the shift by 32 land in the upper
            // half.
            ulong a = ((ulong)A.stHead.stVersion.dwMajor << 32) | A.stHead.stVersion.dwMinor;
            ulong b = ((ulong)B.stHead.stVersion.dwMajor << 32) | B.stHead.stVersion.dwMinor;
            // Two mails with the same key compare as equal; the relative
            // order of such ties is not fixed.
            if (a > b)
                return -1;
            if (a < b)
                return 1;
            return 0;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Both requests are sent when the component starts; RebuildWidget builds the rows from
        // whatever ssPrixData holds when it runs.
        ssPrixData.RequestGetMatchInfo();
        ssPrixData.RequestGetMatchHistory();
    }

    /// <summary>
    /// Rebuilds whichever panel showHistoryPanel selects, then always refreshes the award badge.
    /// Each branch first destroys its own earlier rows, so repeated calls do not stack duplicates;
    /// the other panel's rows stay in place but are hidden along with their panel.
    /// </summary>
    public override void RebuildWidget()
    {
        // The empty-history tip is hidden first and shown again only when the history branch finds
        // no mails.
        m_Tips.SetActiveRecursively(false);
        if (showHistoryPanel)
        {
            m_Panel1.SetActiveRecursively(false);
            m_Panel2.SetActiveRecursively(true);
            m_Title1.SetActiveRecursively(false);
            m_Title2.SetActiveRecursively(true);
            foreach (GameObject obj in m_HistoryItemList)
            {
                // A destroyed Unity object converts to false, so rows that are already gone are
                // not detached. Destroy only takes effect at the end of the frame, so detaching
                // first keeps the dying rows out of the grid's children when Reposition runs
                // below.
                if ((bool)obj)
                {
                    obj.transform.parent = null;
                }
                GameObject.Destroy(obj);
            }
            m_HistoryItemList.Clear();

            SortMatchHistoryList();
            if (m_MatchHistorySortList.Count == 0)
            {
                m_Tips.SetActiveRecursively(true);
            }
            for (int i = 0; i < m_MatchHistorySortList.Count; ++i)
            {
                MailInfo mInfo = m_MatchHistorySortList[i];
                MatchResultInfo result = mInfo.stContent.stData.stMatchResultInfo;
                // This is the same key MailInfoComparer uses; stored as the row's name, it lets
                // OnGetAward tell which mail a claim button belongs to.
                ulong suffix = ((ulong)mInfo.stHead.stVersion.dwMajor << 32) | mInfo.stHead.stVersion.dwMinor;

                GameObject item = Instantiate(Resources.Load("UI/Prix/ItemPrixHistory")) as GameObject;
                item.name = suffix.ToString();
                item.transform.parent = m_HistoryGrid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                // Points every button in the row at this component, so its clicks reach handlers
                // here such as OnGetAward.
                UIButtonMessage[] btsMsg = item.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage btMsg in btsMsg)
                {
                    btMsg.target = this.gameObject;
                }
                m_HistoryItemList.Add(item);
                
                // Loads a flag prefab by icon ID and falls back to PrixFlag100 when no prefab of
                // that name loads, e.g. icon 7 with no PrixFlag7 resource.
                GameObject flagRes = (GameObject)Resources.Load("UI/Prix/PrixFlag" + result.dwIconID.ToString());
                GameObject flag = null ;
                if( flagRes != null )
                {
                    flag = GameObject.Instantiate(flagRes) as GameObject;
                }
                else
                {
                    flag = GameObject.Instantiate(Resources.Load("UI/Prix/PrixFlag100")) as GameObject ;
                }
                flag.transform.parent = item.transform.Find("FlagRoot");
                flag.transform.localPosition = Vector3.zero;
                flag.transform.localScale = Vector3.one;

                GameObject ButtonRoot = item.transform.Find("Button").gameObject;
                GameObject GotRoot = item.transform.Find("Got").gameObject;

                UILabel txtName = item.transform.Find("Name").GetComponent<UILabel>();
                UILabel txtRank = item.transform.Find("Rank").GetComponent<UILabel>();
                UILabel txtMode = item.transform.Find("GameMode").GetComponent<UILabel>();
                UILabel txtDate = item.transform.Find("Date").GetComponent<UILabel>();
                UILabel txtGot = item.transform.Find("Got/Award").GetComponent<UILabel>();
                GameObject TipsRoot = item.transform.Find("Tips").gameObject;

                txtName.text = StringUtility.UTF8BytesToString(ref result.szName);

                // A rank of 0 means the player has no placing; only a ranked row shows its rank
                // and score text and hides its Tips child.
                if (result.bMyRank == 0)
                    txtRank.text = Localization.instance.Get("PrixNoRank");
                else
                {
                    txtRank.text = string.Format(Localization.instance.Get("PrixYourRank"),result.bMyRank.ToString(),ssUtil.FmtNum((long)result.ullEnlareFinalScore));
                    TipsRoot.active = false;
                }

                txtMode.text = Localization.instance.Get("GamePlay" + result.bGamePlay.ToString());
                txtDate.text = ssUtil.ConvertServerTime2LocalDataTime(result.dwBeginTime).ToString("yyyy/MM/dd");

                string t = string.Empty;
                // Builds one string listing every attached award. Item type 3 shows its validity
                // ("forever" when the value is -1, otherwise an expiry string); any other award
                // shows name and count, e.g. name followed by " x3".
                for (int j = 0; j < mInfo.stContent.bAttachAwardNum; ++j)
                {
                    AwardInfo aInfo = mInfo.stContent.astAttachAward[j];
                    int count = 0;
                    string name = ssUtil.GetAwardNameAndCount(aInfo, out count);
                    if (aInfo.stContent.stItemValue != null && aInfo.stContent.stItemValue.bItemType == 3)
                    {
                        if (aInfo.stContent.stItemValue.iItemValue == -1)
                        {
                            t += name + "(" + Localization.instance.Get("forever") + ")   ";
                        }
                        else
                        {
                            t += name + "(" + ssUtil.GetExpireString((uint)aInfo.stContent.stItemValue.iItemValue) + ")   ";
                        }
                    }
                    else
                    {
                        t += name + " x" + count.ToString() + "  ";
                    }
                }
                txtGot.text = t;
                // Award status decides which controls stay visible: 0 hides both the button and
                // the taken marker; 1 keeps only the button, and this is the status
                // GetCanTakenAwardCount counts; 2 keeps only the taken marker. Any other value
                // leaves both visible.
                if (result.bAwardStatus == 0)
                {
                    GotRoot.SetActiveRecursively(false);
                    ButtonRoot.SetActiveRecursively(false);
                }
                else if (result.bAwardStatus == 1)
                {
                    GotRoot.SetActiveRecursively(false);
                }
                else if (result.bAwardStatus == 2)
                {
                    ButtonRoot.SetActiveRecursively(false);
                }
            }
            m_HistoryGrid.Reposition();
        }
        else
        {
            m_Panel1.SetActiveRecursively(true);
            m_Panel2.SetActiveRecursively(false);
            m_Title1.SetActiveRecursively(true);
            m_Title2.SetActiveRecursively(false);
            foreach (GameObject obj in m_ItemList)
            {
                if ((bool)obj)
                {
                    obj.transform.parent = null;
                }
                GameObject.Destroy(obj);
            }
            m_ItemList.Clear();
            // m_MatchSortList holds match IDs in display order, and each ID is a key into
            // m_MatchList.
            for (int i = 0; i < ssPrixData.m_MatchSortList.Count; ++i)
            {
                MatchDetailInfo mInfo = ssPrixData.m_MatchList[ssPrixData.m_MatchSortList[i]];
                GameObject item = Instantiate(Resources.Load("UI/Prix/ItemPrix")) as GameObject;
                // RefreshTime and OnPrixDetail parse item.name back to a uint, so the row must be
                // named by its match ID.
                item.name = mInfo.stMatchInfo.dwID.ToString();

                item.transform.parent = m_Grid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                UIButtonMessage[] btsMsg = item.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage btMsg in btsMsg)
                {
                    btMsg.target = this.gameObject;
                }

                m_ItemList.Add(item);

                UILabel name = item.transform.Find("Name").GetComponent<UILabel>();
                UILabel mode = item.transform.Find("GameMode").GetComponent<UILabel>();
                UILabel num = item.transform.Find("TotalPlayerNum").GetComponent<UILabel>();
                UILabel join = item.transform.Find("HasJoinMatch").GetComponent<UILabel>();
                MatchInfo m = mInfo.stMatchInfo;
                name.text = StringUtility.UTF8BytesToString(ref m.szName);
                mode.text = Localization.instance.Get("GamePlay" + m.bGamePlay.ToString());
                num.text = m.dwTotalPlayerNum.ToString();

                GameObject redRes = (GameObject)Resources.Load("UI/Prix/RedPoint");
                GameObject red = GameObject.Instantiate(redRes) as GameObject;
                // The red point's name, "Match" plus the ID, is the same string OnPrixDetail
                // passes to TouchRedPoint when the row is opened.
                red.name = "Match" + mInfo.stMatchInfo.dwID.ToString();
                red.transform.parent = item.transform.Find("FlagRoot");
                red.transform.localPosition = new Vector3(138, 125, 0);
                red.transform.localScale = Vector3.one;
                red.SetActiveRecursively(true);

                GameObject flagRes = (GameObject)Resources.Load("UI/Prix/PrixFlag" + m.dwIconID.ToString());
                GameObject flag = null ;
                if( flagRes != null )
                {
                    flag = GameObject.Instantiate(flagRes) as GameObject;
                }
                else
                {
                    flag = GameObject.Instantiate(Resources.Load("UI/Prix/PrixFlag100")) as GameObject ;
                }
                flag.transform.parent = item.transform.Find("FlagRoot");
                flag.transform.localPosition = Vector3.zero;
                flag.transform.localScale = Vector3.one;

                // Any nonzero bHasJoinMatch counts as joined; OnPrixDetail uses the same test to
                // choose the rank view over the detail view.
                if(mInfo.bHasJoinMatch > 0)
                {
                    join.text = Localization.instance.Get("PrixJoined");
                }
                else
                {
                    join.text = Localization.instance.Get("PrixNonJoin");
                }
            }

            // Pads the grid to at least three rows with placeholder prefabs: with one match, two
            // placeholders named "100000" and "100001" are added; with three or more matches, none
            // are added.
            for(int i = 0; i < 3 - ssPrixData.m_MatchSortList.Count; ++i)
            {
                GameObject item = Instantiate(Resources.Load("UI/Prix/ItemPrixDefault")) as GameObject;
                item.name = (100000 + i).ToString();
                
                item.transform.parent = m_Grid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                m_ItemList.Add(item);
            }

            m_Grid.Reposition();

            // Fills the countdown labels immediately and restarts the one-second timer instead of
            // waiting for Update.
            RefreshTime();
        }

        RefreshCanTakenAwardCount();
    }

    /// <summary>
    /// Counts down by frame time and refreshes once the timer drops below zero; because RefreshTime
    /// resets it to one second, the labels update roughly once a second.
    /// </summary>
    void Update()
    {
        m_RefreshTime -= Time.deltaTime;
        if( m_RefreshTime < 0 )
        {
            RefreshTime();
        }
    }

    /// <summary>
    /// For each row with a RemainTime child, picks one of three states by comparing server time
    /// with the match times. Past the end shows the "over" text; past the start shows the time left
    /// until the end; otherwise it shows the time left until the start. For begin 1000, end 4600
    /// and now 2000, GetExpireString receives 2600 seconds.
    /// </summary>
    public void RefreshTime()
    {
        m_RefreshTime = 1.0f;
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            GameObject item = m_ItemList[i];
            // Rows without a RemainTime child are skipped, so only rows whose prefab has that
            // child have their names parsed as match IDs.
            if (item.transform.Find("RemainTime") != null)
            {
                UILabel nameLabel = item.transform.Find("RemainTime").GetComponent<UILabel>();
                UILabel m_PrixRemain = item.transform.Find("Label").GetComponent<UILabel>();
                MatchInfo m = ssPrixData.m_MatchList[uint.Parse(item.name)].stMatchInfo;
                if (ssUtil.GetCurrentServerTime() > m.dwEndTime)
                {
                    nameLabel.text = Localization.instance.Get("PrixOver");
                    m_PrixRemain.text = Localization.instance.Get("PrixRemainTime");
                }
                else if (ssUtil.GetCurrentServerTime() > m.dwBeginTime)
                {
                    nameLabel.text = ssUtil.GetExpireString((uint)(m.dwEndTime - ssUtil.GetCurrentServerTime()));
                    m_PrixRemain.text = Localization.instance.Get("PrixRemainTime");
                }
                else
                {
                    nameLabel.text = ssUtil.GetExpireString((uint)(m.dwBeginTime - ssUtil.GetCurrentServerTime()));
                    m_PrixRemain.text = Localization.instance.Get("PrixAwayStart");
                }
            }
        }
    }

    /// <summary>
    /// Stores the clicked match ID, sets the start mode to Prix, clears that match's red point,
    /// then opens the rank view for a joined match and the detail view otherwise. The sender's name
    /// must parse as a uint that is a key in m_MatchList.
    /// </summary>
    void OnPrixDetail(GameObject sender)
    {
        ssPrixData.m_CurrentSelectedMatchID = uint.Parse(sender.name);
        ssGameData.m_StartGameMode = ssGameData.StartGameMode.Prix;
        string redPointID = "Match" + sender.name;
        ssPlayerProfile.Instance.TouchRedPoint(redPointID);
        if (ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].bHasJoinMatch > 0)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX_RANK);
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX_DETAIL);
        }
    }

    /// <summary>
    /// Switches to the history panel and calls the base Refresh.
    /// </summary>
    void OnPrixHistory()
    {
        showHistoryPanel = true;
        Refresh();
    }

    /// <summary>
    /// Sends the name of the button's parent as the claim key; for a button sitting directly under
    /// a history row, this is the row's version key.
    /// </summary>
    void OnGetAward(GameObject sender)
    {
        ssPrixData.RequestTakeMatchAward(sender.transform.parent.name);
    }

    protected override void AfterVisible()
    {
    }

    protected override void AfterInvisible()
    {
    }

    /// <summary>
    /// Shows the badge with the claimable count only on the match panel and only when the count is
    /// above zero.
    /// </summary>
    public void RefreshCanTakenAwardCount()
    {
        int count = GetCanTakenAwardCount();
        if (count > 0 && !showHistoryPanel)
        {
            m_AwardFlag.SetActiveRecursively(true);
            m_AwardCount.text = count.ToString();
        }
        else
        {
            m_AwardFlag.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Counts history entries whose award status is 1, the same status for which a history row
    /// keeps its award button.
    /// </summary>
    int GetCanTakenAwardCount()
    {
        int ret = 0;
        foreach (var match in ssPrixData.m_MatchHistoryList)
        {
            MailInfo mInfo = match.Value;
            MatchResultInfo result = mInfo.stContent.stData.stMatchResultInfo;
            if (result.bAwardStatus == 1)
            {
                ret++;
            }
        }

        return ret;
    }
}
