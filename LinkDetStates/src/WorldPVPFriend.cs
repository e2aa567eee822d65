    /*
     * Shows the sorted friend list for friend PVP in pages of 30 rows on a clipped, draggable
     * panel, using pooled row objects plus separate page-up and page-down items. curFriendPage
     * selects the slice. NextPage, the page buttons and GotoSelfPage change it and call
     * RebuildWidget, which returns old rows through Reset and lays out the new slice. Awake must
     * run first: it records the panel's starting Y, which the scrolling code uses to move the
     * panel and shift its clip range, and it prepares the row pool. OnPVP handles a row's button,
     * either toggling the player's own accept-challenge flag or starting, showing or refusing a
     * challenge with a friend.
     */
    using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

    public class WorldPVPFriend : MenuComponent<WorldPVPFriend>
    {
        private const long MaxScore = 0xFFFFFFFF;

        private const int maxCountPerFriendPage = 30;

        private bool hasMorePage
        {
            get
            {
                if ((curFriendPage + 1) * maxCountPerFriendPage > ssFriendData.m_SortedFriendList.Count)
                    return true;
                else
                    return false;
            }
        }

        private bool hasFrontPage
        {
            get { return curFriendPage > 0; }
        }

        public UIGrid m_Grid;

        public UIPanel m_Panel;

        public UnityEngine.GameObject m_Num;

        public PrefabCfg itemFriend;

        /// <summary>
        /// Rows on the current page, keyed by friend UID, so a single row such as the player's own
        /// can be found again.
        /// </summary>
        private Dictionary<uint, GameObject> m_ItemList = new Dictionary<uint, GameObject>();

        private GameObject PageUp;

        private GameObject PageDown;

        //当前好友页数,从0开始
        private int curFriendPage = 0;
        //之前的好友页数
        private int preFriendPage = 0;
        /// <summary>
        /// Both hold the panel's local Y from Awake; scrolling measures moves from startLocalY and
        /// sets the clip centre to curPanelTotal minus the new Y.
        /// </summary>
        private float curPanelTotal = 0.0f;
        private float startLocalY = 0.0f;

        void Awake()
        {
            // Read before anything scrolls the panel, so this is the unscrolled position.
            curPanelTotal = m_Panel.transform.localPosition.y;
            startLocalY = m_Panel.transform.localPosition.y;
            // Prepares the pool that RebuildWidget allocates rows from.
            itemFriend.Init();

            // The page items are made once and kept; RebuildWidget either parents them into the
            // grid or detaches and hides them.
            PageUp = Instantiate(Resources.Load("UI/Normal/ItemPageUp")) as GameObject;
            PageUp.name = ((long)0xFFFFFFFF * 0xa).ToString();
            PageUp.GetComponentInChildren<UIButtonMessage>().target = gameObject;
            PageUp.SetActiveRecursively(false);

            PageDown = Instantiate(Resources.Load("UI/Normal/ItemPageDown")) as GameObject;
            PageDown.name = (-(long)0xFFFFFFFF * 0xa - 1000).ToString();
            PageDown.GetComponentInChildren<UIButtonMessage>().target = gameObject;
            PageDown.SetActiveRecursively(false);
        }

        /// <summary>
        /// Positions the panel after a page change: moving forward shows the top, and moving back
        /// shows the end of the page. Going back to page 0 scrolls PangeEleCount-4 rows, while
        /// other pages scroll one row more because their grid starts with the page-up item, e.g. 30
        /// rows with cellHeight 100 gives 2600 or 2700. Equal indices keep the start position.
        /// </summary>
        private void _SetPanelToStartPos(UIPanel setPanel, int PangeEleCount, int iCurPageIndex, int iPrePageIndex)
        {
            setPanel.GetComponent<UIDraggablePanel>().DisableSpring();
            float localPoint = startLocalY;
            if (iCurPageIndex > iPrePageIndex)
            {
                localPoint = startLocalY;
            }
            else if (iCurPageIndex < iPrePageIndex && iCurPageIndex == 0)
            {
                localPoint = startLocalY + m_Grid.cellHeight*(PangeEleCount-4);
            }
            else if (iCurPageIndex < iPrePageIndex)
            {
                localPoint = startLocalY + m_Grid.cellHeight * (PangeEleCount - 3);
            }
            setPanel.transform.localPosition = new Vector3(setPanel.transform.localPosition.x, localPoint, setPanel.transform.localPosition.z);
            // Shifting the clip centre by the opposite of the move keeps the visible window in
            // place while the contents scroll.
            setPanel.clipRange = new Vector4(setPanel.clipRange.x, curPanelTotal - localPoint, setPanel.clipRange.z, setPanel.clipRange.w);
        }
        /// <summary>
        /// Scrolls so the player's own row sits near the top of the view; rows above the fourth
        /// need no move.
        /// </summary>
        public void ScrollFriend2SelfPos()
        {
            int rank = ssFriendData.GetSelfRank();
            m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
            float localPoint = startLocalY;
            // Row within the page. On pages after the first, one is added for the page-up item
            // above the rows. Example: rank 35 on page 1 gives 5, then 6, so the panel moves 3
            // cell heights plus 2.
            int selfIndex = (rank % maxCountPerFriendPage);
            if (curFriendPage > 0)
            {
                selfIndex = selfIndex + 1;
            }
            localPoint = startLocalY;
            const int iSelfEdge = 4;//小于edge就不用移动了
            if (selfIndex >= iSelfEdge)
            {
                localPoint = startLocalY + (m_Grid.cellHeight * (selfIndex - 3)) + 2;
            }
            
            m_Panel.transform.localPosition = new Vector3(m_Panel.transform.localPosition.x, localPoint, m_Panel.transform.localPosition.z);
            m_Panel.clipRange = new Vector4(m_Panel.clipRange.x, curPanelTotal - localPoint, m_Panel.clipRange.z, m_Panel.clipRange.w);
        }

        public void SetSelfPage()
        {
            // Converts a 1-based rank to a 0-based page: rank 30 gives 29/30 = 0 and rank 31 gives
            // 1. Rank 0 gives 0, because integer division truncates toward zero and Max clamps the
            // result.
            curFriendPage = Mathf.Max((ssFriendData.GetSelfRank() - 1) / maxCountPerFriendPage,0);
        }

        void Update()
        {
        }
        public void GotoSelfPage()
        {
            // This value is an absolute page number; NextPage receives its offset from the
            // current page.
            int iSelfPage = Mathf.Max((ssFriendData.GetSelfRank() - 1) / maxCountPerFriendPage, 0);
            NextPage(iSelfPage - curFriendPage);
        }
        /// <summary>
        /// Moves by a relative number of pages. A target below 0, or one starting past the end of
        /// the list, returns false and leaves the page unchanged; with an empty list every move
        /// fails.
        /// </summary>
        bool NextPage(int pageIndex = 1)
        {
            int page = curFriendPage + pageIndex;
            if (page < 0)
                return false;
            int indexBase = page * maxCountPerFriendPage;
            if (indexBase >= ssFriendData.m_SortedFriendList.Count)
                return false;

            curFriendPage = page;
            RebuildWidget();
            // preFriendPage is recorded only after the rebuild, so it names the page just shown.
            preFriendPage = curFriendPage;
            return true;
        }

        private void OnPageUp()
        {
            NextPage(-1);
        }

        private void OnPageDown()
        {
            NextPage(1);
        }

        public void RefreshSelfHeartOrPVP()
        {
            // Only refreshes when the player's own row is on the current page and their base info
            // is loaded.
            if (m_ItemList.ContainsKey(ssPlayerInfo.ID) && ssPlayerInfo.m_SelfPlayerBaseInfo != null)
            {
                PlayerVisibleBaseInfo info = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
                ItemFriend inf = m_ItemList[info.stID.dwUID].GetComponent<ItemFriend>();
                inf.ReflashHeartOrPVP(ssUtil.ConvertVisibleInfoToFriendInfo(info));
            }
        }

        /// <summary>
        /// Returns every row: pooled objects go back to their pool and others are destroyed. Rows
        /// are detached first so the grid no longer lists them.
        /// </summary>
        public void Reset()
        {
            foreach (GameObject go in m_ItemList.Values)
            {
                go.transform.parent = null;
                ssObjectPool op = go.GetComponent<ssObjectPool>();
                if (op != null)
                {
                    op.Recycle();
                }
                else
                {
                    GameObject.Destroy(go);
                }
            }
            m_ItemList.Clear();
            m_Panel.GetComponent<UIDraggablePanel>().ResetPosition();
        }
        
        public override void RebuildWidget()
        {
            //清除旧好友
            Reset();

            // Example: 65 friends on page 2 gives indexBase 60 and countPageEnd 5, so page-up is
            // shown and page-down hidden, since 65 is not below 65.
            int indexBase = curFriendPage * maxCountPerFriendPage;
            int countPageEnd = Mathf.Min(ssFriendData.m_SortedFriendList.Count - indexBase, maxCountPerFriendPage);

            //Previous page
            if (indexBase > 0)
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

            UIDraggablePanel panel = m_Panel.GetComponent<UIDraggablePanel>();

            for (int i = indexBase; i < indexBase + countPageEnd; ++i)
            {
                GameObject go = itemFriend.pool.Alloc();
                var friend = ssFriendData.m_SortedFriendList[i];
                go.transform.parent = m_Grid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                UIButtonMessage[] uibs = go.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage u in uibs)
                {
                    // Row buttons message this component, which is how OnPVP receives them.
                    u.target = gameObject;
                }
                go.GetComponent<ItemFriend>().Init(friend, indexBase);
                // Lets dragging a row scroll the panel.
                go.GetComponent<UIDragPanelContents>().draggablePanel = panel;
                m_ItemList[friend.dwUID] = go;
            }
            panel = null;

            // Next page
            if (indexBase + countPageEnd < ssFriendData.m_SortedFriendList.Count)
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
            // Reposition lays the rows out, then the panel returns to its start position.
            m_Panel.GetComponent<UIDraggablePanel>().ResetPosition();

            // The badge counts challenges of every type except TARGET and is hidden when there are
            // none.
            int iChallengeNum = 0;
            for (int i = 0; i < ssPvpData.m_FriendChallengeList.Count; i++)
            {
                if (ssPvpData.m_FriendChallengeList[i].bInfoType != (byte)FRIEND_CHALLENGE_INFO_TYPE.TARGET)
                {
                    iChallengeNum++;
                }
            }

            if (iChallengeNum > 0)
            {
                UILabel num = m_Num.transform.Find("count").GetComponent<UILabel>();
                num.text = iChallengeNum.ToString();
                m_Num.SetActiveRecursively(true);
            }
            else
            {
                m_Num.SetActiveRecursively(false);
            }
        }

        void OnPVP(GameObject sender)
        {
            // The sender is a button inside a row, so the ItemFriend sits on its parent.
            ItemFriend itemFriend = sender.transform.parent.GetComponent<ItemFriend>();
            uint uid = itemFriend.UID;

            ssPlayerInfo info = ssPlayerInfo.Instance;
            if (uid == ssPlayerInfo.ID)//自己
            {
                // On the player's own row the button flips the accept-challenge bit in the privacy
                // bytes and sends the whole byte array to the server.
                byte[] bits = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.szPrivacyFlag;
                bool bRet = ssPlayerInfo.GetPrivacyFlag(ref bits, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAG_ACCEPT_CHALLENGE_REQUEST) == 1 ? true : false;
                bRet = !bRet;
                ssPlayerInfo.SetPrivacyFlag(ref bits, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAG_ACCEPT_CHALLENGE_REQUEST, bRet);
                info.RequestSetPrivacyFlag(bits);
            }
            else
            {
                PlayerVisibleBaseInfoForFriendList playerVisibleInfo = ssFriendData.m_FriendList[uid];
                // An existing challenge takes precedence: TARGET shows tips, SELF_VS_RIVAL goes to
                // car choice for a friend race, and WAITING_ACCEPT does nothing.
                if (ssPvpData.GetChallengeInfo(uid, FRIEND_CHALLENGE_INFO_TYPE.TARGET) != null ||
                  ssPvpData.GetChallengeInfo(uid, FRIEND_CHALLENGE_INFO_TYPE.SELF_VS_RIVAL) != null ||
                  ssPvpData.GetChallengeInfo(uid, FRIEND_CHALLENGE_INFO_TYPE.WAITING_ACCEPT) != null)
                {
                    if (ssPvpData.GetChallengeInfo(uid, FRIEND_CHALLENGE_INFO_TYPE.TARGET) != null)
                    {
                        itemFriend.ShowPVPTips();
                    }
                    else if (ssPvpData.GetChallengeInfo(uid, FRIEND_CHALLENGE_INFO_TYPE.SELF_VS_RIVAL) != null)
                    {
                        ssPvpData.SetPvpInfo(GameMode.GM_TOURFRIEND, playerVisibleInfo);
                        ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
                        // Car choice is told to come back to this screen and to go to the shop
                        // next.
                        MenuChooseCar.m_BackTo = ViewGarage.UIState.WORLD_PVP_FRIEND;
                        MenuChooseCar.m_Goto = ViewGarage.UIState.SHOP;
                        ViewGarage.Instance.SetUIState(ViewGarage.UIState.CHOOSE_CAR);
                    }
                }
                else if (ssPlayerInfo.GetPrivacyFlag(ref playerVisibleInfo.szPrivacyFlag, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAG_ACCEPT_CHALLENGE_REQUEST) == 0)
                {
                    // With no challenge pending, a friend whose accept flag reads 0 can be
                    // challenged, and car choice opens in the ready mode; any other value shows
                    // the rejection popup with the friend's name.
                    ssPvpData.SetPvpInfo(GameMode.GM_TOURFRIEND_READY, playerVisibleInfo);
                    ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
                    MenuChooseCar.m_BackTo = ViewGarage.UIState.WORLD_PVP_FRIEND;
                    MenuChooseCar.m_Goto = ViewGarage.UIState.SHOP;
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.CHOOSE_CAR);
                }
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, string.Format(Localization.instance.Get("RejectChallenge"), StringUtility.UTF8BytesToString(ref playerVisibleInfo.szName)));
                }
            }
        }

        void OnMyPVP()
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.PVP);
        }

        void OnDestroy()
        {
            // The page items may be detached from the grid, so they are destroyed here rather than
            // along with it.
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
    }
