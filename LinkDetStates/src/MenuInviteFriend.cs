/*
 * Drives a scrolling menu that lists friends from outside the game, lets the player search them
 * and select some, and sends invites through the iMSDK friend API. Friend pages come from
 * ssFriendInviteData in pages of FRIENDSIZE and are cached by channel id in m_CachedInviteFriends.
 * Update watches the world y of the first and last grid items and, when isLastFinished allows,
 * asks for the next page at the bottom (from the server or the cache) or for an earlier cached
 * page at the top, while loadFriend keeps at most MAXLOADFRIENDSIZE items in the grid.
 * ShowSearchResult, polled once a second, replaces the grid with search results while the input
 * box has text and restores paging once it is empty. OnSendInviteMsg gathers the selected items,
 * InviteFriends sends one invite each, SendMessageToFriendCallback counts the results, and
 * ShowInviteResult reports them, records the successful ids through SetFriendsLastInviteTime and
 * closes the menu.
 */
using Tencent.iMSDK;
using Protocol;
using System.Collections.Generic;
using System.Collections;
using Tencent;
using System;
using UnityEngine;
/// <summary>
/// The fields below hold three kinds of state: paging (page numbers, cache, grid items), search
/// (input text and flags) and invite results (selected ids and counters).
/// </summary>
public class MenuInviteFriend : MenuComponent<MenuInviteFriend>
{
    public UILabel inputLabel;
    public UIGrid grid;
    public UIDraggablePanel drag;
    public UIInput inputBox;
    /// <summary>
    /// Page size for every server request and cache read; also the number of blank placeholders
    /// ResetFriends creates.
    /// </summary>
    private const int FRIENDSIZE = 10;
    /// <summary>
    /// Upper bound on grid children: loadFriend removes items from the far end once a page pushes
    /// the count past 20, so at most two full pages are in the grid.
    /// </summary>
    private const int MAXLOADFRIENDSIZE = 20;
    private const int SCREENSHOWSIZE = 5;
    //continue getFriens flag 
    private bool isContinueGetFriendsFlag = true;
    /// <summary>
    /// Direction of the current page load: Front reads an earlier page for the top of the grid,
    /// Back reads the next page for the bottom; loadFriend and ResponseGetFriendsList read it from
    /// friendType.
    /// </summary>
    public enum GetFriendType
    {
        Front,
        Back,
    }
    private GetFriendType friendType = GetFriendType.Back;
    /// <summary>
    /// Mirrors the grid children in the same order, so removals from the grid and from this list
    /// use the same index.
    /// </summary>
    private List<GameObject> ItemFriendShowList = new List<GameObject>(MAXLOADFRIENDSIZE);
    /// <summary>
    /// Every friend received from the server, keyed by channel id; a repeated id overwrites the
    /// earlier entry. Cache reads address it by position in its key enumeration.
    /// </summary>
    private Dictionary<string,OutgameFriendInfo> m_CachedInviteFriends = new Dictionary<string,OutgameFriendInfo>();
    private Dictionary<string, OutgameFriendInfo> m_AllFriendsList = new Dictionary<string, OutgameFriendInfo>();
    /// <summary>
    /// The page currently being handled; ResetFriends may fill it with blank entries, and
    /// SetFriendsLastInviteTime updates its invite flag.
    /// </summary>
    private List<OutgameFriendInfo> friends = new List<OutgameFriendInfo>(FRIENDSIZE);
    private List<OutgameFriendInfo> friendsListForSearch = new List<OutgameFriendInfo>(FRIENDSIZE);
    private List<OutgameFriendInfo> searchedFriends = new List<OutgameFriendInfo>();
    /// <summary>
    /// selectedIdAndNameDic and selectedIdList are filled together in OnSendInviteMsg, so index i
    /// in the list names a key of the dictionary; InviteFriends walks them by that index.
    /// </summary>
    private Dictionary<string, string> selectedIdAndNameDic = new Dictionary<string, string>();
    private List<string> selectedIdList = new List<string>();
    /// <summary>
    /// Channel ids that SendMessageToFriendCallback reported as invited, sent to the server by
    /// SetFriendsLastInviteTime.
    /// </summary>
    private List<string> inviteSuccessFriends = new List<string>();
    /// <summary>
    /// Page number before the latest page move; OnClose and OnCancel restore currentPageSeq from
    /// it.
    /// </summary>
    private uint lastPageSeq;
    private uint currentPageSeq;
    /// <summary>
    /// Gate for paging: set false when Update starts a page load and true again when loadFriend, an
    /// early return in GetCachedFriendsList or ResetFriends ends it, so Update starts at most one
    /// load at a time.
    /// </summary>
    private bool isLastFinished = true;

    /// <summary>
    /// World y of the first and last grid children, refreshed by Update each frame.
    /// </summary>
    private float firstItemY;
    private float lastItemY;
    /// <summary>
    /// World-space y of the first grid item when the list is at rest; together with itemHeight it
    /// sets the scroll thresholds in Update.
    /// </summary>
    private float orignalFirstItemY = -99.88398f;
    private float itemHeight= 0.259376f;
    /// <summary>
    /// Counts invite callbacks across a batch; static, so it is shared by every instance, and
    /// OnSendInviteMsg sets it to 0 before each batch.
    /// </summary>
    static private uint inviteFriendsIndex = 0;

    private string inputText = null;
    private string lastInputText = null;
    /// <summary>
    /// Time of Start or of the last restore in ShowSearchResult; clearing a search waits until more
    /// than 2 seconds have passed since then.
    /// </summary>
    private float emptyStartTime;
    /// <summary>
    /// Set while the box has text, so ShowSearchResult restores the paged list only once after a
    /// search.
    /// </summary>
    private bool inputFlag = false;
    private bool isShowingSearchResult = false;
    /// <summary>
    /// Set when a search is cleared, so the next non-empty page that loadFriend shows first removes
    /// the search items still in the grid.
    /// </summary>
    private bool clearSearchResultFlag = false;
    /// <summary>
    /// Per-batch result counters read by ShowInviteResult; reset in RefreshView.
    /// </summary>
    private int inviteSuccessNum = 0;
    private int inviteBlockNum = 0;
    private int inviteFailNum = 0;

    /// <summary>
    /// Drops the live instance's search results; does nothing if no instance exists.
    /// </summary>
    public static void Reset()
    {        
        if (MenuInviteFriend.HasInstance == true)
        {
            MenuInviteFriend.Instance.searchedFriends = null;
        }
    }

    /// <summary>
    /// Begins polling ShowSearchResult after 2 seconds and then every second, moves the menu to
    /// local z -5 and calls MenuGo_SetFrom with FRIEND_CENTER.
    /// </summary>
    void Start()
    {
        grid.sortType = UIGrid.SortType.SortByNameString;

        InvokeRepeating("ShowSearchResult", 2, 1.0f);
        emptyStartTime = Time.time ;

        Vector3 vec3Pos = this.transform.localPosition;
        vec3Pos.z = -5F;
        transform.localPosition = vec3Pos;
        MenuGo_SetFrom(ViewGarage.UIState.FRIEND_CENTER);
        if (isLastFinished == true)
            friendType = GetFriendType.Back;
    }

    void Awake()
    {
        ssLogger.Log("Awake function");
    }

    public override void RebuildWidget()
    {
        RefreshView();       
    }

    /// <summary>
    /// Brings the menu back to its first state: empty input, page 0, paging enabled, no selection
    /// or invite counts, list scrolled back. With the grid empty and isLastFinished true, the next
    /// Update requests page 1.
    /// </summary>
    public void RefreshView()
    {
        ssLogger.Log("refresh view");
        inputBox.text = string.Empty;
        lastInputText = string.Empty ;
     
        currentPageSeq = 0;
        isLastFinished = true;
        isContinueGetFriendsFlag = true;
        inviteSuccessFriends.Clear();
        selectedIdAndNameDic.Clear();
        selectedIdList.Clear();
        inviteSuccessNum = 0;
        inviteBlockNum = 0;
        inviteFailNum = 0;

        inputFlag = false;
        isShowingSearchResult =false;

        ResetFriendList();

        if (isLastFinished == true)
            friendType = GetFriendType.Back;
        // Children get Refresh by SendMessage; those without that method are ignored.
        foreach (Transform go in grid.transform)
        {
        if(go != null)
            go.SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Shows the loading indicator and asks ssFriendInviteData for a page; ResponseGetFriendsList
    /// releases the indicator when the page arrives.
    /// </summary>
    private void getFriendsList(uint pageNum, uint pageSize)
    {
        MenuLoading.Create(string.Empty);
        ssFriendInviteData.GetInviteFriendData(pageNum,pageSize,ResponseGetFriendsList);
    }

    /// <summary>
    /// Fills friends with one page from the cache and hands it to ShowUserInfo, with no server
    /// call. The Back branch starts two pages lower than pageNum: for pageNum 3 and pageSize 10 it
    /// copies cached items 10 to 19. The Front branch starts one page lower, so pageNum 2 also
    /// copies items 10 to 19. A page past the end of the cache is cut short at the last cached
    /// item.
    /// </summary>
    private void GetCachedFriendsList(uint pageNum, uint pageSize, GetFriendType type)
    {
        friends.Clear();
        if (type == GetFriendType.Back)
        {
            // pageNum is tested first so the unsigned pageNum - 1 is never computed for 0. Page 1
            // and too-short caches end the load at once; here currentPageSeq also moves on by one,
            // so after ShowSearchResult asks for page 1 it is left at 2.
            if (pageNum < 2 || pageSize <= 0 || m_CachedInviteFriends.Count < (pageNum - 1) * pageSize)
            {
                currentPageSeq++;
                isLastFinished = true;
                return;
            }
            uint cachedDataStartIndex = (pageNum - 2 )* pageSize;
            // Keys are copied to a list so cached entries can be read by position.
            List<string> keys = new List<string>(m_CachedInviteFriends.Keys);
            for (int i = 0; i < pageSize; i++)
            {
                int dataIndex = (int)(cachedDataStartIndex + i);
                if (dataIndex < m_CachedInviteFriends.Count)
                {
                    friends.Add(m_CachedInviteFriends[keys[dataIndex]]);
                }
                else
                {
                    break;
                }
            }
            int count = getFriendsCount(friends);
            ShowUserInfo(friends, count,false);
        }else{
            // A Front load that finds no data only reopens the paging gate; currentPageSeq stays
            // where Update put it.
            if(pageNum< 1 || pageSize <= 0 || m_CachedInviteFriends.Count < (pageNum-1)*pageSize)
            {
                isLastFinished = true;
                return;
            }

            uint cachedDataStartIndex = (pageNum - 1) * pageSize;
            List<string> keys = new List<string>(m_CachedInviteFriends.Keys);
            for (int i = 0; i < pageSize; i++)
            {
                int dataIndex = (int)(cachedDataStartIndex + i);
                if (dataIndex < m_CachedInviteFriends.Count)
                {
                    friends.Add(m_CachedInviteFriends[keys[dataIndex]]);
                }
                else
                {
                    break;
                }
            }
            int count = getFriendsCount(friends);
            ShowUserInfo(friends, count,false);
        }
    }

    /// <summary>
    /// Builds a request carrying the player's UID and one entry per invited channel id, marks those
    /// friends as no longer needing an invite in the cache and in the current page, updates
    /// ssFriendInviteData and sends the request. With no invited ids nothing is sent and the
    /// loading indicator it just created is released.
    /// </summary>
    private void SetFriendsLastInviteTime()
    {
        MenuLoading.Create(string.Empty);                     
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_REQ_SET_OUTGAME_FRIEND_LAST_UPDATE_TIME);
        CSReqSetOutgameFriendLastUpdateTime para = msg.stMsgPara.stReqSetOutgameFriendLastUpdateTime;

        // TransScr.OpenId must parse as an int; int.Parse throws otherwise.
        para.dwUID = (uint)(int.Parse(TransScr.OpenId));
        para.dwOutgameFriendNum = (uint)inviteSuccessFriends.Count;
        
        int index = 0;
        foreach (string channelId in inviteSuccessFriends)
        {
            OutgameFriendUpdateTimeInfo updateTimeData = new OutgameFriendUpdateTimeInfo();
            updateTimeData.szFriendUID = StringUtility.StringToUTF8Bytes(channelId);
            Debug.LogWarning("The invited success friend channelId is: " + channelId);
            // Entries fill astOutgameFriendUpdateTimeInfo from index 0 in invite order;
            // dwOutgameFriendNum tells how many are set.
            para.astOutgameFriendUpdateTimeInfo[index] = updateTimeData;
            index++;
        }

        if (inviteSuccessFriends.Count > 0)
        {
            foreach (string channelId in inviteSuccessFriends)
            {
                // Ids are matched by decoding each friend's UTF-8 channel id, so every cached
                // friend is checked against every invited id.
                foreach (OutgameFriendInfo friend in m_CachedInviteFriends.Values)
                {
                    if (channelId == StringUtility.UTF8BytesToString(ref friend.szFriendChannelID))
                    {
                        friend.bNeedSendInviteRequest = 0;
                    }
                }
                foreach (OutgameFriendInfo friend in friends)
                {
                    if (channelId == StringUtility.UTF8BytesToString(ref friend.szFriendChannelID))
                    {
                        friend.bNeedSendInviteRequest = 0;
                    }
                }
            }
            ssFriendInviteData.SetInviteState(inviteSuccessFriends);
            //set last send time
            Network.Instance.SendCSMsg(ref msg, ResponseSetFriendsLastInviteTime);
        }else{
        MenuLoading.ReleaseObject();
        }
    }

    /// <summary>
    /// Releases the loading indicator from SetFriendsLastInviteTime whether the call succeeded,
    /// failed or timed out; only a success is logged and nothing else changes.
    /// </summary>
    public void ResponseSetFriendsLastInviteTime(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.kSuccess)
        {
            CSResSetOutgameFriendLastUpdateTime para = msg.stMsgPara.stResSetOutgameFriendLastUpdateTime;
            {
                if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
                {
                    Debug.Log("Set success!");
                }
                else //result error
                {
                    return;  
                }
            }

        }
        else //result timeout
        {
            return;
        }
    }

    /// <summary>
    /// Runs the scroll-driven paging each frame. It reads the world y of the last grid child and
    /// loads the next page when that item has moved above one threshold, then reads the first child
    /// and loads the previous page when it has dropped below another. Both loads need
    /// isLastFinished and an empty input with no search shown.
    /// </summary>
    void Update() 
    {
        int childCount = grid.transform.childCount;
        int i = 0;
        if (childCount == 0)
        {
            // With an empty grid lastItemY takes the rest position, which is above the bottom
            // threshold, so the first page is requested at once.
            lastItemY = orignalFirstItemY;   
        }
        else
        {
            Transform t = grid.transform.GetChild(childCount - 1);
            ItemInviteFriend item = t.GetComponent<ItemInviteFriend>();       
            if (item != null)
            {
                lastItemY = item.transform.position.y;
            }
        }

        // Paging resumes whenever the cache holds more than the current page: with FRIENDSIZE 10 and
        // page 3, more than 30 cached friends are enough, even after the server returned a short page.
        if (m_CachedInviteFriends.Count > (currentPageSeq * FRIENDSIZE))
        {
            isContinueGetFriendsFlag = true;
        }

        if (isContinueGetFriendsFlag && !isShowingSearchResult && string.IsNullOrEmpty(inputBox.text))
        {
            //drag the elements to the bottom
            if (isLastFinished == true && lastItemY > orignalFirstItemY - 3*itemHeight && currentPageSeq >= 0)
            {
                // The threshold is orignalFirstItemY - 3 * itemHeight = -99.88398 - 0.778128 =
                // -100.662108. The page comes from the cache when it holds at least currentPageSeq
                // * FRIENDSIZE friends (30 for page 3), otherwise from the server.
                lastPageSeq = currentPageSeq;
                currentPageSeq++;
                friendType = GetFriendType.Back;
                isLastFinished = false;
                if (m_CachedInviteFriends.Count >= (currentPageSeq * FRIENDSIZE))
                {
                    GetCachedFriendsList(currentPageSeq, FRIENDSIZE, GetFriendType.Back);
                }
                else
                {
                    getFriendsList(currentPageSeq, FRIENDSIZE);
                }
            }
        }

        // An empty grid gives the rest position for firstItemY, which never passes the top
        // threshold.
        if (ItemFriendShowList != null && ItemFriendShowList.Count != 0)
        {
            childCount = grid.transform.childCount;
            if (childCount != 0)
            {
                Transform t = grid.transform.GetChild(i);
                if (t != null)
                {
                    ItemInviteFriend item = t.GetComponent<ItemInviteFriend>();
                    if (item != null)
                    {
                        firstItemY = item.transform.position.y;
                    }
                }
            }
            else
            {
                firstItemY = orignalFirstItemY;
            }

            if (!isShowingSearchResult && string.IsNullOrEmpty(inputBox.text))
            {
                // The threshold is orignalFirstItemY - 0.6 * itemHeight = -100.0396056; when the
                // first item's y falls below it and the current page is at least 2, the previous
                // page is read from the cache only.
                if (isLastFinished == true && firstItemY < orignalFirstItemY - 0.6 * itemHeight && currentPageSeq >= 2)
                {
                    lastPageSeq = currentPageSeq;
                    currentPageSeq--;
                    friendType = GetFriendType.Front;
                    isLastFinished = false;
                    GetCachedFriendsList(currentPageSeq, FRIENDSIZE, GetFriendType.Front);
                }
            }  
        }   
    }

    private void logout()
    {
        MenuSetting.ConnectLogout();
    }


    /// <summary>
    /// Handles a server page: a short page turns off further paging, each friend is copied into
    /// friends and cached by channel id, and a non-empty page is displayed. An empty page undoes
    /// the page step through ResetFriends, and if that leaves currentPageSeq at 0 (the first page
    /// was empty) a popup says there are no friends to invite.
    /// </summary>
    public void ResponseGetFriendsList(List<OutgameFriendInfo> friendData)
    {
                MenuLoading.ReleaseObject();

                friends.Clear();
                int num = friendData.Count;
                // With FRIENDSIZE 10 a page of 7 ends paging; Update turns it back on only if the
                // cache grows past currentPageSeq * 10.
                if (num < FRIENDSIZE)
                {
                    isContinueGetFriendsFlag = false;
                }
                else
                {
                    isContinueGetFriendsFlag = true;
                }
                if (num > 0)
                {
                    for (int i = 0; i < num; i++)
                    {
                        if (friendType == GetFriendType.Front)
                        {
                            friends.Add(friendData[i]);
                        }
                        else if (friendType == GetFriendType.Back)
                        {
                            friends.Add(friendData[i]);
                        }

                        string channelId = StringUtility.UTF8BytesToString(ref friendData[i].szFriendChannelID);
                        string name = StringUtility.UTF8BytesToString(ref friendData[i].szUserName);
                        string url = StringUtility.UTF8BytesToString(ref friendData[i].szPictureUrl);
                        ssLogger.Log("Friend " + i + " channelId is:" + channelId);
                        ssLogger.Log("Friend " + i + " userName is:" + name);
                        ssLogger.Log("Friend " + i + " szPictureUrl is:" + url);


                        // Both branches above add every friend, so friends[i] is friendData[i]
                        // here.
                        m_CachedInviteFriends[channelId] = friends[i];
                    }
                }

                if (friends != null && friends.Count != 0)
                {
                    int count = getFriendsCount(friends);
                    ShowUserInfo(friends, count,false);
                }
                else
                {
                    ResetFriends();
                    if (currentPageSeq == 0)
                    {
                        MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuInviteFriends_NoFriends_ForInvite"));
                    }
                }
    }

    /// <summary>
    /// Ends a load that produced nothing: reopens the gate, steps currentPageSeq back and, when
    /// friends is empty, fills it with FRIENDSIZE blank entries. Blank entries have no channel id,
    /// so getFriendsCount and loadFriend skip them.
    /// </summary>
    private void ResetFriends()
    {
        isLastFinished = true;
        currentPageSeq--;
        if (friends.Count == 0)
        {
            for (int i = 0; i < FRIENDSIZE; i++)
            {
                OutgameFriendInfo data = new OutgameFriendInfo();
                friends.Add(data);
            }
        }
    }

    /// <summary>
    /// Builds FRIENDSIZE made-up friends whose ids and names continue from the cache size, e.g.
    /// testChannelID20 to testChannelID29 with 20 cached. The coroutine it starts only waits one
    /// second; the list is returned at once.
    /// </summary>
    public List<OutgameFriendInfo> GetTestData()
    {
        List<OutgameFriendInfo> testData = new List<OutgameFriendInfo>();
        for (int i = 0; i < FRIENDSIZE; i++)
        {
            OutgameFriendInfo data = new OutgameFriendInfo();
            data.bGender = 1;
            data.szFriendChannelID = StringUtility.StringToUTF8Bytes("testChannelID" + (i + m_CachedInviteFriends.Count));
            data.szPictureUrl = StringUtility.StringToUTF8Bytes("http://www.baidu.com/pic");
            data.szUserName = StringUtility.StringToUTF8Bytes("friend" + (i + m_CachedInviteFriends.Count));

            testData.Add(data);
        }
        StartCoroutine(delayMethod());

        return testData;
    }

    public IEnumerator delayMethod()
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Returns the Url of the first shown item that has an ItemPortriat component, a non-empty Url
    /// and is selected, or an empty string when none qualifies.
    /// </summary>
    public string GetSelectedUrl()
    {
        foreach (GameObject go in ItemFriendShowList)
        {
            ItemPortriat Item = go.GetComponent<ItemPortriat>();

            if (Item == null)
            {
                continue;
            }
            if (string.IsNullOrEmpty(Item.Url))
            {
                continue;
            }
            if (!Item.Selected)
            {
                continue;
            }
            return Item.Url;
        }
        return string.Empty;
    }

    public void ShowUserInfo(List<OutgameFriendInfo> friends,int friendsCount,bool isShowSearchResult )
    {
        loadFriend(friends, friendsCount, isShowSearchResult);
    }

    /// <summary>
    /// Scrolls the draggable panel back, then zeroes the clip range y and the drag object's local
    /// y.
    /// </summary>
    public void ResetList()
    {
        drag.ResetPosition();

        Vector4 vec4Clip = drag.panel.clipRange;
        vec4Clip.y = 0.0f;
        drag.panel.clipRange = vec4Clip;

        Vector3 vec3Pos = drag.transform.localPosition;
        vec3Pos.y = 0.0f;
        drag.transform.localPosition = vec3Pos;
    }

    /// <summary>
    /// Sets the clip range y to -152 and the drag object's local y to 132, then resets the drag
    /// position and lays the grid out again; ResetDrag does the same without Reposition.
    /// </summary>
    public void ResetFriendList()
    {
        Vector4 vec4Clip = drag.panel.clipRange;
        vec4Clip.y = -152F;
        drag.panel.clipRange = vec4Clip;

        Vector3 vec3Pos = drag.transform.localPosition;
        vec3Pos.y = 132F;
        drag.transform.localPosition = vec3Pos;
        drag.ResetPosition();
        grid.Reposition();
    }

    /// <summary>
    /// Adds one page of friend items to the grid. In search mode the grid is emptied first and
    /// every list entry is considered; otherwise friendsCount, the number of entries with a channel
    /// id, bounds the loop. Entries without a channel id are skipped, Front pages are walked from
    /// the end and put in front, Back pages are appended, and the opposite end is trimmed to
    /// MAXLOADFRIENDSIZE items. It ends by reopening the paging gate, even for an empty list.
    /// </summary>
    private void loadFriend(List<OutgameFriendInfo> friendsList,int friendsCount,bool isShowSearchResult )
    {
        int count = 0;
        if (isShowSearchResult)
        {
            count = friendsList.Count;
            int childNum = grid.transform.childCount;
            for (int i = 0; i < childNum;  i++)
            {
                // Child 0 is removed each time, because each removal shifts the remaining children
                // down.
                Transform t = grid.transform.GetChild(0);
                grid.RemoveItemIgnoreIsRemoving(t, null);
                t.parent = null;
                Destroy(t.gameObject);
            }
            ItemFriendShowList.Clear();
        }else{
            count = friendsCount;
        }

        // In search mode the grid was already cleared, so an empty result leaves the grid empty.
        if (friendsList != null && friendsList.Count != 0)
        {
            if (clearSearchResultFlag == true)
            {
                int childNum= grid.transform.childCount;
                Debug.Log("the childNum is:" + childNum);
                for (int i = 0; i < childNum;  i++)
                {
                        Transform t = grid.transform.GetChild(0);
                        grid.RemoveItemIgnoreIsRemoving(t, null);
                        t.parent = null;
                        Destroy(t.gameObject);
                }
                ItemFriendShowList.Clear();
                clearSearchResultFlag = false;
            }

            for (int i = 0; i < count; i++)
            {
                //Obj form Prefab
                GameObject go = Instantiate(Resources.Load("UI/Ieod/ItemInviteFriend"), Vector3.zero,   Quaternion.identity) as GameObject;

                if (go != null)
                {
                    ItemInviteFriend item = go.GetComponent<ItemInviteFriend>();
                    if (item != null)
                    {
                        
                        // Front walks the list from its last entry and, outside search mode,
                        // places each item with grid.InsertItem and at the front of
                        // ItemFriendShowList.
                        if (friendType == GetFriendType.Front)
                        {
                            if (string.IsNullOrEmpty(StringUtility.UTF8BytesToString(ref friendsList[count -1 - i].szFriendChannelID)))
                            {
                                continue;
                            }

                            item.Init(friendsList[count - 1 - i]);
                            Debug.Log("Invite Friend i: " + i + " ChannelUserId is: " + item.ChannelUserId);
                            go.transform.localScale = Vector3.one;
                            go.name = item.UserName;

                            string channelId = item.ChannelUserId ;
                            if (isShowSearchResult)
                            {
                                grid.AddItem(go.transform);
                                ItemFriendShowList.Insert(0, go);
                            }
                            else if (!string.IsNullOrEmpty(channelId))
                            {
                                grid.InsertItem(go.transform, true);
                                ItemFriendShowList.Insert(0, go);
                                int childNum = grid.transform.childCount; 
                                // Front trims the last child and Back (below) the first, so the
                                // 20-item window slides in the direction of the scroll.
                                if (childNum > MAXLOADFRIENDSIZE)
                                {
                                    Transform t = grid.transform.GetChild(childNum - 1);
                                    grid.RemoveItemIgnoreIsRemoving(t, null);
                                    ItemFriendShowList.RemoveAt(childNum - 1);
                                    t.parent = null;
                                    Destroy(t.gameObject);
                                }
                            }
                            else
                            {
                                Destroy(go);
                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(StringUtility.UTF8BytesToString(ref friendsList[i].szFriendChannelID)))
                            {
                                continue;
                            }

                            item.Init(friendsList[i]);
                            go.transform.localScale = Vector3.one;
                            go.name =  item.UserName ;
                            string channelId = item.ChannelUserId;
                            Debug.Log("Invite Friend i: " + i + " ChannelUserId is: " + item.ChannelUserId);
                            if (isShowSearchResult)
                            {
                                grid.AddItem(go.transform);
                                ItemFriendShowList.Add(go);
                            }
                            else if (!string.IsNullOrEmpty(channelId))
                            {
                                grid.AddItem(go.transform);
                                ItemFriendShowList.Add(go);
                                int childNum = grid.transform.childCount;
                                if (childNum > MAXLOADFRIENDSIZE)
                                {
                                    ItemFriendShowList.RemoveAt(0);
                                    Transform t = grid.transform.GetChild(0);
                                    grid.RemoveItemIgnoreIsRemoving(t, null);
                                    t.parent = null;
                                    Destroy(t.gameObject);
                                }
                            }
                            else
                            {
                                Destroy(go);
                            }
                        }
                    }
                    else
                    {
                        Destroy(go);
                    }
                }
                else
                {
                    Destroy(go);
                }
            }

            //paddingBottom font portrait  fill enpty grid.
            if (!isShowSearchResult && friendsCount < FRIENDSIZE && currentPageSeq > 2)
            {
                // Only outside search, for a short page after page 2: with friendsCount 6,
                // FRIENDSIZE - 6 = 4 further items are removed, from the last child for Front and
                // from the first for Back.
                if (friendType == GetFriendType.Front)
                {
                    for (int i = 0; i < FRIENDSIZE - friendsCount; i++)
                    {
                        int childNum = grid.transform.childCount;
                        Transform t = grid.transform.GetChild(childNum - 1);
                        grid.RemoveItemIgnoreIsRemoving(t, null);
                        ItemFriendShowList.RemoveAt(childNum - 1);
                        t.parent = null;
                        Destroy(t.gameObject);
                    }
                }
                else
                {
                    for (int i = 0; i < FRIENDSIZE - friendsCount; i++)
                    {
                        if (grid.transform.childCount != 0)
                        {
                            Transform t = grid.transform.GetChild(0);
                            grid.RemoveItemIgnoreIsRemoving(t, null);
                            ItemFriendShowList.RemoveAt(0);
                            t.parent = null;
                            Destroy(t.gameObject);
                        }
                    }
                }
            }
        }
    // Runs whether or not anything was added, so Update may start the next load.
    isLastFinished = true;
    }

    /// <summary>
    /// Moves the clip range to x 0, y 0 and the drag object to x 0, y 82, without calling
    /// ResetPosition.
    /// </summary>
    public void AdjustPosition()
    {
        Vector4 vec4Clip = drag.panel.clipRange;
        vec4Clip.y = 0.0f;
        vec4Clip.x = 0.0F;
        drag.panel.clipRange = vec4Clip;

        Vector3 vec3Pos = drag.transform.localPosition;
        vec3Pos.y = 82F;
        vec3Pos.x = 0.0F;
        drag.transform.localPosition = vec3Pos;
    }

    /// <summary>
    /// Polled every second by Start's InvokeRepeating. While the box has text it searches only when
    /// the text differs from the last search and shows the results through loadFriend in search
    /// mode; once the box is empty after a search it restores the paged list.
    /// </summary>
    public void ShowSearchResult()
    {
        if (!String.IsNullOrEmpty(inputBox.text))
        {
            inputFlag = true;
            inputText = inputBox.text;

            // Comparing with lastInputText keeps the same text from rebuilding the grid every
            // second.
            if (!inputText.Equals(lastInputText))
            {
                lastInputText = inputText;
                searchedFriends = SearchFriends(inputText);
                if (searchedFriends != null && searchedFriends.Count != 0)
                {
                    isShowingSearchResult = true;
                    int count = getFriendsCount(searchedFriends);
                    loadFriend(searchedFriends, count, true);
                    ResetFriendList();
                }else{
                    // An empty result still goes through loadFriend, which empties the grid, so no
                    // earlier search items stay shown.
                    searchedFriends.Clear();
                    isShowingSearchResult = true;
                    int count = getFriendsCount(searchedFriends);
                    loadFriend(searchedFriends, count, true);
                    ResetFriendList();
                }
            }
        }
        else
        {
            // emptyStartTime is only set in Start and here, so the 2 second wait is counted from
            // the last restore, not from when the box was cleared.
            if (Time.time - emptyStartTime > 2 && inputFlag == true)
            {
                isShowingSearchResult = false;
                inputFlag = false;
                int count = getFriendsCount(friends);
                clearSearchResultFlag = true;
                // With page 1 the Back branch of GetCachedFriendsList returns at once and leaves
                // currentPageSeq at 2; the search items go when loadFriend next shows a non-empty
                // page, because clearSearchResultFlag is set.
                currentPageSeq =1;
                GetCachedFriendsList(currentPageSeq, FRIENDSIZE, GetFriendType.Back);
                ResetDrag();
                emptyStartTime = Time.time;
            }
            // Reset so typing the same text again starts a new search.
            lastInputText = string.Empty;   
        }
    }

    private void ResetDrag()
    {
        Vector4 vec4Clip = drag.panel.clipRange;
        vec4Clip.y = -152F;
        drag.panel.clipRange = vec4Clip;

        Vector3 vec3Pos = drag.transform.localPosition;
        vec3Pos.y = 132F;
        drag.transform.localPosition = vec3Pos;
        drag.ResetPosition();
    }
    /// <summary>
    /// Counts entries with a non-empty channel id; null, empty or all-blank lists give 0, so the
    /// placeholders from ResetFriends add nothing.
    /// </summary>
    private int getFriendsCount(List<OutgameFriendInfo> friends)
    {
        int returnCount = 0;
        if (null == friends || friends.Count == 0)
        {
            return 0;
        }

        foreach (OutgameFriendInfo friend in friends)
        {
            string channelId = StringUtility.UTF8BytesToString(ref friend.szFriendChannelID) ;
            if (!string.IsNullOrEmpty(channelId))
            {
                returnCount++;
            }
        }
        return returnCount;
    }

    public List<OutgameFriendInfo> SearchFriends(string input)
    {
        return ssFriendInviteData.SearchByName(input);
    }

    /// <summary>
    /// Destroys the shown items, empties the cache and sets currentPageSeq back to lastPageSeq, two
    /// pages lower after a Front move, before MenuGo_OnBack.
    /// </summary>
    public void OnClose()
    {
        foreach (GameObject go in ItemFriendShowList)
        {
            Destroy(go);
        }                 
        ItemFriendShowList.Clear();
        m_CachedInviteFriends.Clear();
        currentPageSeq = lastPageSeq;      
        if (friendType == GetFriendType.Front)
        {
            currentPageSeq = currentPageSeq - 2;
        }

        MenuGo_OnBack();
    }

    /// <summary>
    /// Same steps as OnClose; ShowInviteResult schedules it one second after reporting.
    /// </summary>
    public void OnCancel()
    {
        foreach (GameObject go in ItemFriendShowList)
        {
            Destroy(go);
        }
        ItemFriendShowList.Clear();
        m_CachedInviteFriends.Clear();
        currentPageSeq = lastPageSeq;
        if (friendType == GetFriendType.Front)
        {
            currentPageSeq = currentPageSeq - 2;
        }
        MenuGo_OnBack();
    }

   
    /// <summary>
    /// Collects items marked SelectedForInvite that have a channel id into both selection
    /// collections; if any were found it resets the static callback counter, shows the loading
    /// indicator and starts the invites. The selection is not cleared here; RefreshView and the
    /// not-installed path in InviteFriends clear it.
    /// </summary>
    void OnSendInviteMsg()
    {
        foreach (GameObject go in ItemFriendShowList)
        {
            if (go != null)
            {
                ItemInviteFriend item = go.GetComponent<ItemInviteFriend>();
                if (item.FriendStatus == ItemInviteFriend.InviteFriendStatus.SelectedForInvite && !string.IsNullOrEmpty(item.ChannelUserId))
                {
                    selectedIdAndNameDic.Add(item.ChannelUserId, item.UserName);
                    selectedIdList.Add(item.ChannelUserId);
                }
            }
        }

        if (selectedIdList != null && selectedIdList.Count != 0)
        {
            inviteFriendsIndex = 0;
            MenuLoading.Create(string.Empty);
            InviteFriends();
        }
    }

    /// <summary>
    /// Keeps at most the first 25 characters: a 30-character title becomes 25, a 10-character one
    /// is unchanged.
    /// </summary>
    public static string clampText(string text)
    {
        return text.Substring(0, Mathf.Min(25, text.Length));
    }

    /// <summary>
    /// Guest players are sent to account binding and no invite is sent. Otherwise one
    /// IMFriendContent per selected friend is built with localized title and text, the iMSDK
    /// channel is chosen from the last login platform, and IMFriend.Instance.Invite is called with
    /// SendMessageToFriendCallback, which receives one result per invite.
    /// </summary>
    public void InviteFriends()
    {
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
        {
            TransScr.ReportEvent("FriendCenterFBBind", true);
            IMLogin.Instance.SetChannel("Guest");
            IMLogin.Instance.Bind("Lanmeza", MenuSetting.ConnectSucc);
            return;
        }

        // The loop bound is the dictionary size while index i reads selectedIdList, which holds
        // the same ids in the same count.
        for (int i = 0; i < selectedIdAndNameDic.Count; i++)
        {
            IMFriendContent content = new IMFriendContent();
            IMLog.setLevel(IMLog.Level.Log);
            content.Type = IMFriendContent.MessageType.TEXT_DIALOG;
            content.Title = clampText(Localization.instance.Get("Lanmeza_InviteFriendButton"));
            content.Content = Localization.instance.Get("Lanmeza_InviteFriendContent");
            content.Link = "https://app.adjust.com/YOUR_TRACKER_TOKEN";
            // The clamped title is also embedded as the caption in ExtraJson.
            content.ExtraJson = "{\"type\":1, \"caption\":\"" + content.Title + "\", \"action\":\"vbYOUR_APP_ID://open-app\"}";
            if (selectedIdAndNameDic != null && selectedIdAndNameDic.Count > 0)
            {
                content.User = selectedIdList[i];
                content.ImagePath = Localization.instance.Get("Lanmeza_InviteUrl");
            }
            // The channel follows the last login platform; ZALO logins whose
            // ssGame.ZaloLoginChannel equals ssUtil.ZaloChannelFBLogin take the same channel as
            // FACEBOOK. With no matching platform, no SetChannel call is made for this invite.
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK || (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO && ssGame.ZaloLoginChannel == ssUtil.ZaloChannelFBLogin))
            {
                IMFriend.Instance.SetChannel("Facebook");
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                IMFriend.Instance.SetChannel("WeChat");
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
            {
                ssLogger.LogWarning("Set Channel Lanmeza");
                IMFriend.Instance.SetChannel("Lanmeza");
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO && ssGame.ZaloLoginChannel!=ssUtil.ZaloChannelFBLogin)
            {
                IMFriend.Instance.SetChannel("Zalo");
            }
            ssLogger.LogWarning("Try to Invite Friend ChannelId is: " + selectedIdList[i]);
            // Without the Lanmeza app the whole loop stops with no callback, so the loading
            // indicator created by OnSendInviteMsg is released here and the selection cleared.
            if (!WGPlatform.Instance.WGIsPlatformInstalled(WGPlatform.ePlat.LANMEZA))
            {
                MenuLoading.ReleaseObject();
                selectedIdAndNameDic.Clear();
                selectedIdList.Clear();
                return;
            }
            string name = selectedIdAndNameDic[selectedIdList[i]];
            Debug.Log("MenuInviteFriend Invite friend name is: " + name);
            IMFriend.Instance.Invite(content, SendMessageToFriendCallback);
        }

    }

    /// <summary>
    /// Counts one invite result: RetCode 0 with a channel id records a success, 1512 adds to
    /// inviteBlockNum, 1504 and 1505 add to inviteFailNum and set refreshFlag, anything else adds
    /// to inviteFailNum. When inviteFriendsIndex reaches the number of selected friends the batch
    /// is over: the loading indicator is released and the result is shown, behind an OkCancel popup
    /// offering MenuSetting.ConnectLogout if refreshFlag was set. refreshFlag is local, so only the
    /// last result's code decides that popup.
    /// </summary>
    public void SendMessageToFriendCallback(IMFriendResult result)
    {
        Debug.Log("MenuInvite the SendMessageToFriendCallback result.RetCode is: " + result.RetCode);
        Debug.Log("MenuInvite the SendMessageToFriendCallback result.ChannelUserId is: " + result.ChannelUserId);
        bool refreshFlag = false;
        if (result.RetCode == 0)
        {
            if (!string.IsNullOrEmpty(result.ChannelUserId))
            {
                inviteSuccessFriends.Add(result.ChannelUserId);
                inviteSuccessNum++;

                string name = selectedIdAndNameDic[result.ChannelUserId];
                Debug.Log("MenuInviteFriend the invite success friend name is: " + name);
            }
        }
        else if (result.RetCode == 1512)
        {
            inviteBlockNum++;
        }
        else if (result.RetCode == 1505 || result.RetCode == 1504)
        {
            refreshFlag = true;
            inviteFailNum++;
        }
        else
        {
            inviteFailNum++;
        }
        inviteFriendsIndex++;


        if (inviteFriendsIndex >= selectedIdAndNameDic.Keys.Count)
        {
            MenuLoading.ReleaseObject();
            if (refreshFlag)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, MenuSetting.ConnectLogout, ShowInviteResult, Localization.instance.Get("Lanmeza_TokenInvalidRelogin"));
            }
            else
            {
                ShowInviteResult();
            }
        }
    }

    /// <summary>
    /// Picks one popup from the counters: any success shows the success hint; with no success the
    /// blocked hint appears only when every selected friend was blocked, else the failed hint. With
    /// 3 selected and 3 blocked it is the blocked hint; with 3 selected, 1 blocked and 2 failed it
    /// is the failed hint. It then records successes through SetFriendsLastInviteTime and calls
    /// OnCancel one second later.
    /// </summary>
    public void ShowInviteResult()
    {
        if (inviteSuccessNum >= 1)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("SendMessageToFriendSuccessHint"));
        }
        else if (inviteSuccessNum == 0 && inviteBlockNum != selectedIdAndNameDic.Keys.Count)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("SendMessageToFriendFailedHint"));
        }
        else if (inviteSuccessNum == 0 && inviteBlockNum == selectedIdAndNameDic.Keys.Count)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("SendMessageToFriendBlockedHint"));
        }
        Debug.Log("MenuInvite the SendMessageToFriendCallback inviteSuccessFriends.Count is: " + inviteSuccessFriends.Count);

        SetFriendsLastInviteTime();

        Invoke("OnCancel", 1.0f);
    }

    /// <summary>
    /// Maps a single invite result to a popup with the same code groups as
    /// SendMessageToFriendCallback; code 1512 uses the gift blocked hint, and 1504 or 1505 offer
    /// logout with no cancel callback.
    /// </summary>
    public static void SendMessageToFriendGenericHint(IMFriendResult result)
    {
        if (result.RetCode == 0)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("SendMessageToFriendSuccessHint"));
        }
        else if (result.RetCode == 1512)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("SendGiftToFriendBlockedHint"));
        }
        else if (result.RetCode == 1505 || result.RetCode == 1504)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, MenuSetting.ConnectLogout, null, Localization.instance.Get("Lanmeza_TokenInvalidRelogin"));
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("SendMessageToFriendFailedHint"));
        }
    }
}
