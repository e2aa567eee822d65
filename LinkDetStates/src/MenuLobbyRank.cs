/*
 * Drives a sliding side panel that lists player rankings in three scopes (friends, world, area)
 * through an infinite scroller that builds rows lazily. ActualRebuild reads the tab state into the
 * static rankScope, clears the list and prepares that scope. Friend scope installs its loader
 * delegates at once, while world and area scope only ask ssWorldRankData to check its rank data;
 * their loaders are installed later by EnableShowRank. Each loader derives the next row index from
 * the neighbouring row's Rank and takes rows from a recycle bin. On a cache miss it requests a
 * page and pauses the loaders. Update runs every frame and pins a "me" tab to the top or bottom
 * whenever the player's own row is not fully visible.
 */
using System;
using UnityEngine;
public class MenuLobbyRank : MenuComponent<MenuLobbyRank>
{
    /// <summary>
    /// Prefab for the extra social row that can follow a short friend list.
    /// </summary>
    public GameObject socialMediaPrefab;

    /// <summary>
    /// Holds the last social row spawned so OnAnimationStart can take it back out of the scroller.
    /// </summary>
    public GameObject itemSocialMedia;

	public GameObject itemPrefab; //the prefab that we will use to fill the scrolling panel

	public UIDraggablePanel drag; //the draggable panel

    public UIRadioGroup tabs;

    public UIInfiniteScrollLite scroller;

    public RecycleBin bin;

    public SideRankAniControl animationControl;

    /// <summary>
    /// Falls back to a SideRankAniControl on the same GameObject when the field is unassigned, and
    /// stays null if there is none.
    /// </summary>
    public SideRankAniControl AnimationControl
    {
        get
        {
            if (animationControl == null)
            {
                animationControl = GetComponent<SideRankAniControl>();
            }
            return animationControl;
        }
    }

    public UILabel areaTitle;

    public UILabel title;

    public UILabel rankTimeInfo;

    /// <summary>
    /// Slide state handed to newly built rows. While sliding it reports 1 when sliding in and 0
    /// otherwise instead of the Sliding value itself. It is 0 when there is no animation control.
    /// </summary>
    public int NewItemState
    {
        get
        {
            if (AnimationControl != null)
            {
                if (AnimationControl.currentState != SideRankAniControl.SlideState.Sliding)
                {
                    return (int)AnimationControl.currentState;
                }
                return AnimationControl.SlidingIn ? 1 : 0;
            }
            return 0;
        }
    }

    /// <summary>
    /// Number of rows requested per page whenever a world or area row is missing from the cache.
    /// </summary>
    private const int PageSize = 30;

    /// <summary>
    /// Static, so it is shared with the static helpers below. ActualRebuild sets it by casting
    /// tabs.State directly.
    /// </summary>
    public static InternalRankScope rankScope = InternalRankScope.None;

    /// <summary>
    /// True when the panel exists and is not fully In, so a panel that is mid-slide also counts as
    /// out.
    /// </summary>
    public static bool IsOut
    {
        get
        {
            return IsEnabled && null != Instance.AnimationControl &&
                (Instance.AnimationControl.currentState != SideRankAniControl.SlideState.In);
        }
    }

    public static void Close()
    {
        if (MenuLobbyRank.IsEnabled)
        {
            MenuLobbyRank.Instance.CloseView();
        }
    }

    /// <summary>
    /// Callers only compare this against -1. It returns the platform's enum value for WX, FACEBOOK
    /// and GUEST, and -1 for any other platform.
    /// </summary>
    public static int ShouldAddSocialItem
    {
        get
        {
            switch (WGPlatform.LastSelectedPlat)
            {
                case WGPlatform.ePlat.WX:
                    return (int)WGPlatform.ePlat.WX;
                case WGPlatform.ePlat.FACEBOOK:
                    return (int)WGPlatform.ePlat.FACEBOOK;
                case WGPlatform.ePlat.GUEST:
                    return (int)WGPlatform.ePlat.GUEST;
                default:
                    return -1;
            }
        }
    }

	/// <summary>
	/// Pushes the panel to z = -5, anchors it to the top nav background when one exists, and hooks
	/// the slide callbacks.
	/// </summary>
	void Start()
    {
        UIAnchor anchor = GetComponent<UIAnchor>();
        if (anchor != null)
        {
            if (MenuTopNav.HasInstance)
            {
                anchor.widgetContainer = MenuTopNav.Instance.background;
            }
        }
        Vector3 localPosition = transform.localPosition;
        localPosition.z = -5f;
        transform.localPosition = localPosition;
        if (AnimationControl != null)
        {
            AnimationControl.RegisterDoneCallback(OnAnimationDone);
            AnimationControl.RegisterStartCallback(OnAnimationStart);
        }
	}

    /// <summary>
    /// Hides the me tab and rebuilds the list, but only when the panel is not mid-slide; during a
    /// slide nothing is rebuilt.
    /// </summary>
    public override void RebuildWidget()
    {
        NGUITools.SetActive(meParent, false);
        if (AnimationControl.currentState != SideRankAniControl.SlideState.Sliding)
        {
            ActualRebuild(AnimationControl.currentState);
        }
    }

    /// <summary>
    /// Re-runs the done handler with the current state so the lobby play-button effects match the
    /// panel once it becomes visible.
    /// </summary>
    protected override void AfterVisible()
    {
        AnimationControl.RefreshInput();
        OnAnimationDone(AnimationControl.currentState);
    }

    /// <summary>
    /// Order matters here. The me tab is hidden and the list cleared, which also resets
    /// SeedingPoint, before the new scope is read and its loaders or data check are set up. The
    /// title and time label are updated last.
    /// </summary>
    public void ActualRebuild(SideRankAniControl.SlideState state)
    {
        NGUITools.SetActive(meParent, false);
        ClearCurrentList();
        rankScope = (InternalRankScope)tabs.State;
        switch (rankScope)
        {
            case InternalRankScope.Friend:
                InitFriendList();
                break;
            case InternalRankScope.World:
                InitWorldList();
                break;
            case InternalRankScope.Area:
                InitAreaList();
                break;
        }
        SetTitle();
        UpdateRankTimeInfo();
    }

    /// <summary>
    /// During the update cycle the label shows the next update time. During a freeze or reset cycle
    /// it shows the rest time. Otherwise it shows 0. A space is appended to the localized format
    /// string before the formatted time is inserted, and the label is hidden for friend scope.
    /// </summary>
    public void UpdateRankTimeInfo()
    {
        if (rankScope == InternalRankScope.World)
        {
            UInt32 time = 0u;
            if (ssWorldRankData.IsWorldRankInUpdateCycle)
            {
                time = ssWorldRankData.worldRankNextUpdateTime;
            }
            else if (ssWorldRankData.IsWorldRankInFreezeCycle || ssWorldRankData.IsWorldRankInResetCycle)
            {
                time = ssWorldRankData.worldRestFreezeResetTime;
            }
            string str = ssWorldRankData.IsWorldRankInUpdateCycle ? "WorldRankUpdate" : "WorldRankReset";
            rankTimeInfo.text = String.Format(Localization.instance.Get(str) + " ", ssUtil.GetTimeDesc((int)time));
            NGUITools.SetActive(rankTimeInfo.gameObject, true);
        }
        else if (rankScope == InternalRankScope.Area)
        {
            UInt32 time = 0u;
            if (ssWorldRankData.IsAreaRankInUpdateCycle)
            {
                time = ssWorldRankData.areaRankNextUpdateTime;
            }
            else if (ssWorldRankData.IsAreaRankInFreezeCycle || ssWorldRankData.IsAreaRankInResetCycle)
            {
                time = ssWorldRankData.areaRestFreezeResetTime;
            }
            string str = ssWorldRankData.IsAreaRankInUpdateCycle ? "WorldRankUpdate" : "WorldRankReset";
            rankTimeInfo.text = String.Format(Localization.instance.Get(str) + " ", ssUtil.GetTimeDesc((int)time));
            NGUITools.SetActive(rankTimeInfo.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(rankTimeInfo.gameObject, false);
        }
    }

    public void OnTimeInfo()
    {
        MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuLobbyRank_Time_Info"));
    }

    /// <summary>
    /// Sends "Refresh" to every direct child of the drag panel with DontRequireReceiver, so
    /// children without a handler are skipped silently. The me tab is refreshed only when both it
    /// and its parent are assigned.
    /// </summary>
    public void RefreshItems()
    {
        foreach (Transform entry in drag.transform)
        {
            entry.SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);
        }
        if (meParent != null && meTab != null)
        {
            meTab.SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Returns -1 when there is no neighbour (the first load on an empty list), so loaders then
    /// start at GetInitIndex. Returns int.MinValue for a neighbour without an ItemLobbyRank, which
    /// makes every loader return null.
    /// </summary>
    public int GetRank(Transform reference)
    {
        if (reference == null)
        {
            return -1;
        }
        ItemLobbyRank item = reference.GetComponent<ItemLobbyRank>();
        if (item == null)
        {
            return int.MinValue;
        }
        return item.Rank;
    }

    /// <summary>
    /// Resetting SeedingPoint to 0 makes the next initial load start at the top unless showMe sets
    /// a new seed.
    /// </summary>
    public void ClearCurrentList()
    {
        scroller.Clear(true);
        SeedingPoint = 0;
    }

    #region Friend / Rank

    public void InitFriendList()
    {
        InitMeTab();
        scroller.LoadFront = FriendListLoadFront;
        scroller.LoadEnd = FriendListLoadEnd;
    }

    /// <summary>
    /// Loads the row above the neighbour, at rank minus 1. For example, a top row of rank 0 gives
    /// index -1, which fails the range check and returns null, so scrolling stops at the first
    /// friend.
    /// </summary>
    public Transform FriendListLoadFront(Transform reference, int position)
    {
        ItemLobbyRank item = null;
        int index = GetRank(reference);
        if (index != int.MinValue)
        {
            if (index == -1)
            {
                index = GetInitIndex();
            }
            else
            {
                index -= 1;
            }
            if (index >= 0 && index < ssFriendData.m_SortedFriendList.Count)
            {
                item = bin.Get<ItemLobbyRank>(itemPrefab, itemPrefab.transform.localPosition, Quaternion.identity, drag.transform);
                NGUITools.SetActive(item.gameObject, true);
                item.Init(new PlayerInfoRankItem(ssFriendData.m_SortedFriendList[index]), index, InternalRankScope.Friend, NewItemState, false);
            }
        }
        if (item == null)
        {
            return null;
        }
        return item.transform;
    }

    /// <summary>
    /// Loads the row below the neighbour, at rank plus 1. When the list has at most 5 friends the
    /// next slot after the last friend can become a social row, but only on a supported platform
    /// and while the panel is fully In. Example: with 3 friends, rows 0–2 load and index 3 becomes
    /// the social row.
    /// </summary>
    public Transform FriendListLoadEnd(Transform reference, int position)
    {
        ItemLobbyRank item = null;
        int index = GetRank(reference);
        if (index != int.MinValue)
        {
            if (index == -1)
            {
                index = GetInitIndex();
            }
            else
            {
                index += 1;
            }
            int count = ssFriendData.m_SortedFriendList.Count;
            if (index >= 0 && index < count)
            {
                item = bin.Get<ItemLobbyRank>(itemPrefab, itemPrefab.transform.localPosition, Quaternion.identity, drag.transform);
                NGUITools.SetActive(item.gameObject, true);
                item.Init(new PlayerInfoRankItem(ssFriendData.m_SortedFriendList[index]), index, InternalRankScope.Friend, NewItemState, false);
            }
            else if (count <= 5 && index == count && MenuLobbyRank.ShouldAddSocialItem != -1)
            {
                if (this.AnimationControl.currentState == SideRankAniControl.SlideState.In)
                {
                    item = bin.Get<ItemLobbyRank>(socialMediaPrefab, socialMediaPrefab.transform.localPosition, Quaternion.identity, drag.transform);
                    itemSocialMedia = item.gameObject;
                    NGUITools.SetActive(item.gameObject, true);
                    item.Init(null, index, InternalRankScope.Friend, NewItemState, true);
                }
            }
        }
        if (item == null)
        {
            return null;
        }
        return item.transform;
    }

    #endregion

    /// <summary>
    /// Clears the rows and detaches the loaders, so nothing reloads until they are installed again.
    /// </summary>
    public static void ClearAndPause()
    {
        if (MenuLobbyRank.IsEnabled)
        {
            MenuLobbyRank.Instance.ClearCurrentList();
            MenuLobbyRank.Instance.pause();
        }
    }

    /// <summary>
    /// Acts only in world or area scope, because friend scope installs its loaders directly in
    /// InitFriendList.
    /// </summary>
    public static void EnableShowRank()
    {
        if (MenuLobbyRank.IsEnabled && (rankScope == InternalRankScope.World || rankScope == InternalRankScope.Area))
        {
            MenuLobbyRank.Instance.enableShowRank();
        }
    }

    public static void Pause()
    {
        if (MenuLobbyRank.IsEnabled)
        {
            MenuLobbyRank.Instance.pause();
        }
    }

    #region World Rank
	/// <summary>
	/// Only checks the world data; rows do not appear until enableShowRank installs the world
	/// loaders.
	/// </summary>
	public void InitWorldList()
	{
        ssWorldRankData.CheckWorldRank();
	}

    /// <summary>
    /// Sets the area title when needed, fills the me tab, installs the loaders and refreshes the
    /// time label, then releases the loading overlay.
    /// </summary>
    void enableShowRank()
    {
        if (rankScope == InternalRankScope.Area)
        {
            SetAreaName();
        }
        InitMeTab();
        scroller.LoadEnd = WorldListLoadEnd;
        scroller.LoadFront = WorldListLoadFront;
        UpdateRankTimeInfo();
        MenuLoading.ReleaseObject();
    }

    /// <summary>
    /// With both delegates null the scroller has nothing to call, so it stops building rows.
    /// </summary>
    void pause() {
        scroller.LoadEnd = null;
        scroller.LoadFront = null;
    }

    /// <summary>
    /// Starts two rows above SeedingPoint, clamped to the range 0 to the scope's maximum. For
    /// example, a SeedingPoint of 50 gives 48, and a SeedingPoint of 0 or 1 gives 0. The friend
    /// maximum is the list count.
    /// </summary>
    public int GetInitIndex()
    {
        int maxLength = ssFriendData.m_SortedFriendList.Count;
        if (rankScope == InternalRankScope.World)
        {
            maxLength = (int)ssWorldRankData.WorldRankMaxLength;
        }
        if (rankScope == InternalRankScope.Area)
        {
            maxLength = (int)ssWorldRankData.AreaRankMaxLength;
        }
        return Mathf.Clamp(SeedingPoint - 2, 0, maxLength);
    }

    /// <summary>
    /// Row indices are zero-based while cached rank items are fetched at index + 1. On a miss that
    /// is not above the first row (index -1) and lies under the maximum, it pulls a page starting
    /// 11 rows earlier. PullRankItems clamps that start at 0, so index 5 pulls from 0.
    /// </summary>
    public Transform WorldListLoadFront(Transform reference, int position)
    {
        ItemLobbyRank item = null;
        int index = GetRank(reference);
        if (index != int.MinValue)
        {
            if (index == -1)
            {
                index = GetInitIndex();
            }
            else
            {
                index -= 1;
            }
            Protocol.WRankItem rankItem = GetAreaWorldRankItem(index + 1);
            if (rankItem != null)
            {
                item = bin.Get<ItemLobbyRank>(itemPrefab, itemPrefab.transform.localPosition, Quaternion.identity, drag.transform);
                NGUITools.SetActive(item.gameObject, true);
                item.Init(new WorldRankItem(rankItem), index, InternalRankScope.World, NewItemState, false);
            }
            else if (index + 1 != 0 && index < MaxRankLength)
            {
                PullRankItems(index - 11, PageSize);
            }
        }
        if (item == null)
        {
            return null;
        }
        return item.transform;
    }

    /// <summary>
    /// Same lookup as WorldListLoadFront, but on a miss under the maximum the page starts at the
    /// missing index itself. This returns null, so the scroller waits until the loaders are
    /// reinstalled.
    /// </summary>
    public Transform WorldListLoadEnd(Transform reference, int position)
    {
        ItemLobbyRank item = null;
        int index = GetRank(reference);
        if (index != int.MinValue)
        {
            if (index == -1)
            {
                index = GetInitIndex();
            }
            else
            {
                index += 1;
            }
            Protocol.WRankItem rankItem = GetAreaWorldRankItem(index + 1);
            if (rankItem != null)
            {
                item = bin.Get<ItemLobbyRank>(itemPrefab, itemPrefab.transform.localPosition, Quaternion.identity, drag.transform);
                NGUITools.SetActive(item.gameObject, true);
                item.Init(new WorldRankItem(rankItem), index, InternalRankScope.World, NewItemState, false);
            }
            else if (index < MaxRankLength)
            {
                PullRankItems(index, PageSize);
            }
        }
        if (item == null)
        {
            return null;
        }

        return item.transform;
    }

    /// <summary>
    /// Takes the 1-based position the loaders pass and reads the cache for the current scope. It
    /// returns null in friend scope, which makes the world loaders build no rows there.
    /// </summary>
    public Protocol.WRankItem GetAreaWorldRankItem(int pos)
    {
        if (rankScope == InternalRankScope.World)
        {
            return ssWorldRankData.GetWorldRankItem((uint)pos);
        }
        else if (rankScope == InternalRankScope.Area)
        {
            return ssWorldRankData.GetAreaRankItem((uint)pos);
        }
        return null;
    }

    /// <summary>
    /// Clamps a negative start to 0 and pauses the loaders before requesting. The request is sent
    /// only when the scope's data check returns true; otherwise the loaders simply stay paused.
    /// </summary>
    public void PullRankItems(int pos, int PageSize)
    {
        if (pos < 0)
        {
            pos = 0;
        }
        if (rankScope == InternalRankScope.World)
        {
            Pause();
            if (ssWorldRankData.CheckWorldRank())
            {
                ssWorldRankData.RequestWorldRankItems((uint)pos, (uint)PageSize);
            }
        }
        else if (rankScope == InternalRankScope.Area)
        {
            Pause();
            if (ssWorldRankData.CheckAreaRank())
            {
                ssWorldRankData.RequestAreaRankItems((uint)pos, (uint)PageSize);
            }
        }
    }
    #endregion

    #region Area Rank

    public void InitAreaList()
    {
        ssWorldRankData.CheckAreaRank();
    }

    /// <summary>
    /// An empty area name just has its colons removed. A US area replaces the whole formatted text
    /// with "Local". Otherwise the area label keeps the colon and the main title splits on it into
    /// two lines.
    /// </summary>
    public void SetAreaName()
    {
        string area = String.Format(Localization.instance.Get("MenuRank_Tabs_Local"), ssWorldRankData.Area);
        if (String.IsNullOrEmpty(ssWorldRankData.Area))
        {
            area = area.Replace(":", String.Empty);
            areaTitle.text = area;
            title.text = area;
        }
        else
        {
            if (ssUtil.GetCountryStr(Protocol.ENMCOUNTRY.ENMCOUNTRY_US) == ssWorldRankData.Area)
            {
                area = "Local";
            }
            areaTitle.text = area;
            title.text = area.Replace(":", "\n");
        }
    }

    #endregion
    
    public void SetTitle()
    {
        if (rankScope == InternalRankScope.Area)
        {
            SetAreaName();
        }
        else if (rankScope == InternalRankScope.World)
        {
            title.text = Localization.instance.Get("MenuRank_Tabs_World");
        }
        else if (rankScope == InternalRankScope.Friend)
        {
            title.text = Localization.instance.Get("MenuRank_Tabs_Friend");
        }
    }

    /// <summary>
    /// The passed state is not used, because ActualRebuild reads tabs.State itself. Tab changes
    /// during a slide are ignored.
    /// </summary>
    public void OnTabChanged(int state)
    {
        if (AnimationControl.currentState != SideRankAniControl.SlideState.Sliding)
        {
            ActualRebuild(AnimationControl.currentState);
        }
    }

    /// <summary>
    /// Saved copies of the scroller loaders, written by PushScrollerCallback and read back by
    /// PopScrollerCallback.
    /// </summary>
    private UIInfiniteScrollLite.LoadItemDelegate loadFront;
    private UIInfiniteScrollLite.LoadItemDelegate loadEnd;

    /// <summary>
    /// Saves the scroller's current loaders so PopScrollerCallback can put them back, for example
    /// after pause has cleared them.
    /// </summary>
    public void PushScrollerCallback()
    {
        if (scroller != null)
        {
            loadFront = scroller.LoadFront;
            loadEnd = scroller.LoadEnd;
        }
    }

    public void PopScrollerCallback()
    {
        if (scroller != null)
        {
            scroller.LoadFront = loadFront;
            scroller.LoadEnd = loadEnd;
        }
    }

    /// <summary>
    /// Play-button effects are on only when the panel is fully In.
    /// </summary>
    public void OnAnimationDone(SideRankAniControl.SlideState state)
    {
        if (MenuLobby.IsEnabled)
        {
            MenuLobby.Instance.SetPlayButtonEffects(state == SideRankAniControl.SlideState.In);
        }
    }

    /// <summary>
    /// Hides the me tab and removes the social row as a slide begins, because the social row is
    /// only added while the panel is In.
    /// </summary>
    public void OnAnimationStart(SideRankAniControl.SlideState state)
    {
        NGUITools.SetActive(meParent, false);
        if (itemSocialMedia != null)
        {
            scroller.RemoveItem(itemSocialMedia.transform);
            itemSocialMedia = null;
        }
    }

    public void OnEnable()
    {
    }

    /// <summary>
    /// Slides the panel only when it is fully In; calls during a slide or while it is out do
    /// nothing.
    /// </summary>
    public void CloseView()
    {
        if (AnimationControl != null && AnimationControl.currentState == SideRankAniControl.SlideState.In)
        {
            AnimationControl.OnSlide();
        }
    }

    public void OnInvite()
    {
        MenuFriendRecommendation.Create();
    }

    #region Me

    /// <summary>
    /// Values match the tab indices because ActualRebuild casts tabs.State straight to this enum.
    /// </summary>
    public enum InternalRankScope
    {
        None = -1,
        Friend = 0,
        World = 1,
        Area = 2,
    }
    
    /// <summary>
    /// Update casts scroller visibility states to this enum, so its numeric values must stay
    /// aligned with the scroller's non-Full states.
    /// </summary>
    public enum MeTabStatus
    {
        None,
        Top,
        Bottom
    }

    /// <summary>
    /// Builds a new item on every read and returns null when the own data is missing or when the
    /// world or area entry has a zero UID or zero place.
    /// </summary>
    public PlayerItemData Me
    {
        get
        {
            switch (rankScope)
            {
                case InternalRankScope.None:
                    return null;
                case InternalRankScope.Friend:
                    if (ssPlayerInfo.m_SelfPlayerBaseInfo != null && ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo != null)
                    {
                            return new PlayerInfoRankItem(ssUtil.ConvertVisibleInfoToFriendInfo(ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo), MeRank, MeRank);
                    }
                    else
                    {
                        return null;
                    }
                case InternalRankScope.World:
                    if (ssWorldRankData.MyWorldRank == null) { return null; }
                    if (ssWorldRankData.MyWorldRank.dwUID == 0) { return null; }
                    if (ssWorldRankData.MyWorldRank.dwPlace == 0) { return null; }
                    return new WorldRankItem(ssWorldRankData.MyWorldRank, MeRank, MeRank);
                case InternalRankScope.Area:
                    if (ssWorldRankData.MyAreaRank == null) { return null; }
                    if (ssWorldRankData.MyAreaRank.dwUID == 0) { return null; }
                    if (ssWorldRankData.MyAreaRank.dwPlace == 0) { return null; }
                    return new WorldRankItem(ssWorldRankData.MyAreaRank, MeRank, MeRank);
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Returns 0 outside world and area scope, so the world loaders' page-pull branch can never
    /// fire there.
    /// </summary>
    public uint MaxRankLength
    {
        get
        {
			if(rankScope == InternalRankScope.Area)
			{
				return ssWorldRankData.AreaRankMaxLength;
			}
			else if(rankScope == InternalRankScope.World)
			{
				return ssWorldRankData.WorldRankMaxLength;
			}
			return 0;
        }
    }
    
    /// <summary>
    /// Zero-based own rank. World and area entries store a 1-based dwIndex, so it subtracts 1, and
    /// -1 means unknown.
    /// </summary>
    public int MeRank
    {
        get
        {
            switch (rankScope)
            {
                case InternalRankScope.None:
                    return -1;
                case InternalRankScope.Friend:
                    return ssFriendData.MeSortedFriendListIndex;
                case InternalRankScope.World:
                    if (ssWorldRankData.MyWorldRank == null) { return -1; }
                    return (int)ssWorldRankData.MyWorldRank.dwIndex - 1;
                case InternalRankScope.Area:
                    if (ssWorldRankData.MyAreaRank == null) { return -1; }
                    return (int)ssWorldRankData.MyAreaRank.dwIndex - 1;
                default:
                    return -1;
            }
        }
    }

    /// <summary>
    /// Pinned row that stands in for the player's own entry when it is scrolled out of view.
    /// </summary>
    public ItemLobbyRank meTab;
    public GameObject meParent;
    public UIAnchor meTabAnchor;

    /// <summary>
    /// Anchor relative offsets applied when the me tab is pinned to the top or the bottom.
    /// </summary>
    public Vector2 topOffset;
    public Vector2 bottomOffset;

    /// <summary>
    /// The me tab always starts with slide state 0. When there is no own entry its parent is hidden
    /// instead.
    /// </summary>
    public void InitMeTab()
    {
        if (Me != null)
        {
            meTab.Init(Me, MeRank, rankScope, 0, false);
        }
        else
        {
            NGUITools.SetActive(meParent, false);
        }
    }

    /// <summary>
    /// Does nothing without an own entry. A None status shows the tab without moving its anchor.
    /// </summary>
    public void SetMeTab(MeTabStatus status)
    {
        if (Me == null) { return; }
        NGUITools.SetActive(meParent, true);
        if (status == MeTabStatus.Top)
        {
            meTabAnchor.side = UIAnchor.Side.TopLeft;
            meTabAnchor.relativeOffset = topOffset;
        }
        else if (status == MeTabStatus.Bottom)
        {
            meTabAnchor.side = UIAnchor.Side.BottomLeft;
            meTabAnchor.relativeOffset = bottomOffset;
        }
    }

    public bool IsUser(ItemLobbyRank item)
    {
        return item.IsSelf;
    }

    public static bool ShowMe()
    {
        if (MenuLobbyRank.IsEnabled)
        {
            return MenuLobbyRank.Instance.showMe();
        }
        return false;
    }

    /// <summary>
    /// Reseeds the list on the player's rank when that rank lies outside the visible rows' ranks.
    /// With no lower child the bound is int.MaxValue, so it nearly always reseeds. An unknown rank
    /// of -1 reseeds to -1, which GetInitIndex clamps to 0.
    /// </summary>
    public bool showMe()
    {
        bool result = false;
        int meRank = MeRank;
        ItemLobbyRank lower = scroller.GetVisibleLowerChild<ItemLobbyRank>();
        int lowerValue = int.MaxValue;
        if (lower != null)
        {
            lowerValue = lower.Rank;
        }
        if (meRank < lowerValue)
        {
            result = true;
        }
        else
        {
            ItemLobbyRank upper = scroller.GetVisibleUpperChild<ItemLobbyRank>();
            int upperValue = int.MinValue;
            if (upper != null)
            {
                upperValue = upper.Rank;
            }
            if (meRank > upperValue)
            {
                result = true;
            }
        }
        if (result)
        {
            ClearCurrentList();
            SeedingPoint = meRank;
        }
        return result;
    }
    #endregion

    /// <summary>
    /// Each frame while fully In, the me tab is placed as follows. If the own row is not built, the
    /// tab goes to the bottom when MeRank exceeds the upper visible rank and to the top otherwise.
    /// With no upper row, GetRank gives -1, so a known rank goes to the bottom. A partly visible
    /// own row casts its visibility to MeTabStatus, and a fully visible own row hides the tab.
    /// </summary>
    public void Update()
    {
        if (scroller != null && AnimationControl.currentState == SideRankAniControl.SlideState.In)
        {
            ItemLobbyRank meItem = null;
            meItem = scroller.FindInVisibleChildren<ItemLobbyRank>(IsUser);
            if (meItem == null)
            {
                int upper = GetRank(scroller.visibleUpperChild);
                if (MeRank != -1)
                {
                    if (MeRank > upper)
                    {
                        SetMeTab(MeTabStatus.Bottom);
                    }
                    else
                    {
                        SetMeTab(MeTabStatus.Top);
                    }
                }
                else
                {
                    NGUITools.SetActive(meParent, false);
                }
            }
            else
            {
                UIInfiniteScrollLite.VisibleState state = scroller.GetChildVisibleState(meItem.transform);
                if (state != UIInfiniteScrollLite.VisibleState.Full)
                {
                    SetMeTab((MeTabStatus)state);
                }
                else
                {
                    NGUITools.SetActive(meParent, false);
                }
            }

        }
        else
        {
            NGUITools.SetActive(meParent, false);
        }
    }

    /// <summary>
    /// Rank the next initial load is centred near, through GetInitIndex. showMe sets it and
    /// ClearCurrentList resets it to 0.
    /// </summary>
    public int SeedingPoint = 0;
}
