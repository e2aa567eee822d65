/*
 * Drives the player ranking menu: a top tab picks friend, world or area scope, and the rows are
 * fed one at a time into an infinite scroll. Friend rows come from the friend list already in
 * memory, with the player moved to the front. World and area rows are read from ssWorldRankData,
 * which loads them in pages of PageSize and fetches a page when the scroll reaches a row that is
 * not cached. The scroll calls onPrepFront and onPrepEnd for the neighbours of its first and last
 * rows. When it is empty, it starts from seedingPoint instead. Row objects are reused from
 * recycleBin, and each frame Update shows a pinned copy of the player's own row whenever that row
 * is off screen.
 */
using UnityEngine;
using System;
using Protocol;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Rank相关窗口控制，需要引用WorldRankData类的对象
/// </summary>
public class MenuPlayerRank : MenuComponent<MenuPlayerRank>
{
    /// <summary>
    /// The values are cast straight from topTab.State, so their order must match the tab order:
    /// state 0 is Friend, 1 is World, 2 is Local.
    /// </summary>
    public enum RankScope
    {
        Friend,
        World,
        Local,
        Unknown
    }

    /// <summary>
    /// Cast from leftTab.State in the same way, so its order must match the left tab buttons.
    /// </summary>
    public enum RankGameType
    {
        Traditional,
        Championship,
        Sprint,
        Unknown
    }

    /// <summary>
    /// Number of rows requested per page. Half of it is the margin used to centre the player's own
    /// row.
    /// </summary>
    public const uint PageSize = 30u;
    /// <summary>
    /// SeedingFromSelf only jumps to the player's row when their index is below this value.
    /// </summary>
    public const uint MaxDisplaySize = 200u;

    public UIRadioGroup topTab;
    public UIRadioGroup leftTab;
    public UIButton snsButton;
    public GameObject rankItem;
    /// <summary>
    /// Pool of row objects: any inactive child can be reused by getRankItem.
    /// </summary>
    public Transform recycleBin;
    /// <summary>
    /// Container of the pinned own-row shown by SetCurrentPlayer.
    /// </summary>
    public GameObject playerItemSlot;
    public ItemAllRank currentPlayerTab;
    public UIInfiniteScroll infScroll;
    public UIDraggablePanel rankPanel;
    /// <summary>
    /// Row position the scroll starts from when it is empty. For friends it indexes currentList,
    /// and for world or area ranks the row is read at key seedingPoint + 1.
    /// </summary>
    public int seedingPoint = 0;
	/// <summary>
	/// Anchor offsets applied to the pinned row when it docks at the top or at the bottom.
	/// </summary>
	public UnityEngine.Vector2 userItemTopOffset;
	public UnityEngine.Vector2 userItemBottomOffset;
   
    public UILabel localRankTab;
    public UILabel rankTimeInfo;

    private UIGrid grid;
    /// <summary>
    /// Rows for the friend scope. For world and area scopes it is only emptied, since those rows
    /// are read from ssWorldRankData.
    /// </summary>
    private List<PlayerItemData> currentList = new List<PlayerItemData>();

    public RankScope CurrentScope
    {
        get
        {
            return (RankScope)(topTab.State);
        }
    }

	/// <summary>
	/// Looks up the UIGrid on rankPanel on first use and caches it.
	/// </summary>
	public UIGrid Grid
	{
		get
		{
			if ( grid == null )
				grid = rankPanel.GetComponent<UIGrid>();
			return grid;
		}
	}

    /// <summary>
    /// In friend scope this is the row in currentList marked IsSelf. In world or area scope it is a
    /// new WorldRankItem built on each call, or null when the player's UID is 0.
    /// </summary>
    public PlayerItemData CurrentPlayer
    {
        get
        {
            if ( CurrentScope == RankScope.Friend )
            {
                if ( currentList == null )
                    return null;
                
                foreach ( PlayerItemData data in currentList )
                {
                    if ( data.IsSelf )
                        return data;
                }
            }
            else if ( CurrentScope == RankScope.World )
            {
                if ( ssWorldRankData.MyWorldRank != null && ssWorldRankData.MyWorldRank.dwUID > 0 )
                    return new WorldRankItem( ssWorldRankData.MyWorldRank );
                
                return null;
            }
            else if ( CurrentScope == RankScope.Local )
            {
                if ( ssWorldRankData.MyAreaRank != null && ssWorldRankData.MyAreaRank.dwUID > 0 )
                    return new WorldRankItem( ssWorldRankData.MyAreaRank );
                
                return null;
            }

            return null;
        }
    }

    public RankGameType CurrentType
    {
        get
        {
            return (RankGameType)leftTab.State;
        }
    }

    /// <summary>
    /// Refreshes the rows already shown and clears the pinned row's data, so that SetCurrentPlayer
    /// initialises it again on its next activation.
    /// </summary>
    public override void RebuildWidget()
    {
        NGUITools.SetActive( leftTab.buttons[1].gameObject, false );
        NGUITools.SetActive( leftTab.buttons[2].gameObject, false );
        NGUITools.SetActive( rankTimeInfo.gameObject, false );
        
        if(MenuTopNav.HasInstance)
            MenuTopNav.Instance.ShowBack();

		RefreshDisplayRankList();
        currentPlayerTab.itemData = null;

        UpdateRankTimeInfo();
    }

    /// <summary>
    /// Requests a page around the player's own rank and centres on it once the page arrives.
    /// Nothing happens when the rank is at or beyond MaxDisplaySize.
    /// </summary>
    public void SeedingFromSelf()
    {
        if ( CurrentScope == RankScope.World )
        {
            if ( ssWorldRankData.MyWorldRank != null )
            {
                uint myIndex = ssWorldRankData.MyWorldRank.dwIndex;
                if ( myIndex < MaxDisplaySize )
                {
                    // The offset is clamped at zero: index 40 gives 40 - 15 = 25, while index 10
                    // gives -5, which becomes 0.
                    uint offset = (uint)Mathf.Max( 0, (int)myIndex - (int)(PageSize / 2) );
                    LoadWorldRankData( offset, PageSize, SetSelfAtCenter );
                }
            }
        }
        else if ( CurrentScope == RankScope.Local )
        {
            if ( ssWorldRankData.MyAreaRank != null )
            {
                uint myIndex = ssWorldRankData.MyAreaRank.dwIndex;
                if ( myIndex < MaxDisplaySize )
                {
                    uint offset = (uint)Mathf.Max( 0, (int)ssWorldRankData.MyAreaRank.dwIndex - (int)(PageSize / 2) );
                    LoadAreaRankData( offset, PageSize, SetSelfAtCenter );
                }
            }
        }
    }

	/// <summary>
	/// Load callback that centres on the player's rank, but only if that index is a key of the
	/// loaded dictionary.
	/// </summary>
	public void SetSelfAtCenter( uint offset, uint length )
	{
		int myIndex = 0;
		if ( CurrentScope == RankScope.World )
		{
			if ( ssWorldRankData.MyWorldRank != null )
				myIndex = (int)ssWorldRankData.MyWorldRank.dwIndex;

			if ( ssWorldRankData.WorldRankDict != null )
			{
				if ( !ssWorldRankData.WorldRankDict.ContainsKey( (uint)myIndex ) )
					myIndex = -1;
			}
			else
				myIndex = -1;
		}
		else if ( CurrentScope == RankScope.Local )
		{
			if ( ssWorldRankData.MyAreaRank != null )
				myIndex = (int)ssWorldRankData.MyAreaRank.dwIndex;

			if ( ssWorldRankData.AreaRankDict != null )
			{
				if ( !ssWorldRankData.AreaRankDict.ContainsKey( (uint)myIndex ) )
					myIndex = -1;
			}
			else
				myIndex = -1;
		}
		
		// The index is -1 when it is not cached, and index 0 is not centred either.
		if ( myIndex > 0 )
			SetTargetIndexAtCenter( myIndex );
	}

	/// <summary>
	/// The +3 cancels the -3 in SetTargetIndexAtCenter, so offset 30 makes row 30 the first row
	/// seeded.
	/// </summary>
	public void SetRangeAtCenter( uint offset, uint length )
	{
        UpdateRankTimeInfo();
		SetTargetIndexAtCenter( (int)offset + 3 );
	}

	/// <summary>
	/// Load callback used while paging; it only refreshes the countdown label.
	/// </summary>
	public void DummyOnLoadCallback( uint offset, uint length )
	{
		UpdateRankTimeInfo();
	}
    
	/// <summary>
	/// Clears the pinned row so it is rebuilt for the new scope, then fills or requests rows for
	/// that scope.
	/// </summary>
	public void OnTabChanged()
	{
        currentPlayerTab.itemData = null;

        if ( CurrentScope == RankScope.Friend )
        {
            seedingPoint = 0;
            // Stays empty unless the friend list has been received and is non-empty, so the scroll
            // is cleared rather than left with the previous scope's rows.
            List<PlayerItemData> fakeList = new List<PlayerItemData>();
            if ( ssFriendData.m_SortedFriendList != null 
                && ssFriendData.m_SortedFriendList.Count > 0 
                && ssFriendData.m_HasGotFriendList )
            {
                foreach ( PlayerVisibleBaseInfoForFriendList data in ssFriendData.m_SortedFriendList )
                {                    
                    fakeList.Add( new PlayerInfoRankItem( data ) );
                }
            }
            
            // Rank numbers must be written before the list becomes currentList, because the scroll
            // reads displayRank and actualRank from these rows.
            WriteRankToListPlayerFirst( fakeList );
            RebuildDisplayItems( fakeList );
        }
        else if ( CurrentScope == RankScope.World )
        {
            ClearList();
            ShowWorldRank();
            UpdateRankTimeInfo();
        }
        else if ( CurrentScope == RankScope.Local )
        {
            ClearList();
            ShowAreaRank();
            UpdateRankTimeInfo();
        }

        UpdateRankTimeInfo();
	}

    /// <summary>
    /// Shows the time until the next rank update during the update cycle, or the freeze/reset time
    /// during a freeze or reset cycle. The label is hidden whenever that time is 0.
    /// </summary>
    public void UpdateRankTimeInfo()
    {
        if ( CurrentScope == RankScope.World )
        {
            uint nextTime = 0;
            
            if ( ssWorldRankData.IsWorldRankInUpdateCycle )
                nextTime = ssWorldRankData.worldRankNextUpdateTime;
            else if ( ssWorldRankData.IsWorldRankInFreezeCycle || ssWorldRankData.IsWorldRankInResetCycle )
                nextTime = ssWorldRankData.worldRestFreezeResetTime;

            string tag = ssWorldRankData.IsWorldRankInUpdateCycle ? "WorldRankUpdate" : "WorldRankReset";
            rankTimeInfo.text = string.Format( Localization.instance.Get( tag ) + " ", ssUtil.GetTimeDesc( (int)nextTime ) );
            NGUITools.SetActive( rankTimeInfo.gameObject, nextTime != 0 );
        }
        else if ( CurrentScope == RankScope.Local )
        {
            uint nextTime = 0;

            if ( ssWorldRankData.IsAreaRankInUpdateCycle )
                nextTime = ssWorldRankData.areaRankNextUpdateTime;
            else if ( ssWorldRankData.IsAreaRankInFreezeCycle || ssWorldRankData.IsAreaRankInResetCycle )
                nextTime = ssWorldRankData.areaRestFreezeResetTime;

            string tag = ssWorldRankData.IsAreaRankInUpdateCycle ? "WorldRankUpdate" : "WorldRankReset";
            rankTimeInfo.text = string.Format( Localization.instance.Get( tag ) + " ", ssUtil.GetTimeDesc( (int)nextTime ) );
            NGUITools.SetActive( rankTimeInfo.gameObject, nextTime != 0 );
        }
        else
            NGUITools.SetActive( rankTimeInfo.gameObject, false );
    }

	public void ShowWorldRank()
    {		
        ShowWorldRank((RankGameType)leftTab.State);
    }

    public void ShowAreaRank()
    {
        localRankTab.text = string.Format(Localization.instance.Get("MenuRank_Tabs_Local"), ssWorldRankData.Area);
        ShowAreaRank((RankGameType)leftTab.State);
    }

    /// <summary>
    /// A pending reset discards the base info and asks for it again, and a pending update
    /// re-requests the first page. Otherwise, rows from another scope are cleared and the first
    /// page is requested only if it isn't cached.
    /// </summary>
    public void ShowWorldRank( RankGameType type )
    {
        if ( ssWorldRankData.needResetWorldRank )
        {
            ssLogger.Log( "Need reset world rank" );
            ssWorldRankData.HasWorldRankBaseInfo = false;
			seedingPoint = 0;
            ClearList();
            ssWorldRankData.FirstRequestWorldRankInfo();   
        }
        else if ( ssWorldRankData.needUpdateWorldRank )
        {
            ssLogger.Log( "Need update world rank" );
			seedingPoint = 0;
            ClearList();
            ssWorldRankData.RequestWorldRankList( 0, PageSize, true );
        }
		else
		{
			bool forceRefresh = false;
			// Friend rows are PlayerInfoRankItem instances, so a non-WorldRankItem first row means
			// the list still belongs to the friend scope.
			if ( currentList != null 
			    && currentList.Count > 0
			    &&currentList[0].GetType() != typeof(WorldRankItem ) )
			{
				infScroll.RemoveAllItems();
				currentList.Clear();
				forceRefresh = true;
			}

			// An empty scroll also forces the first page to be checked.
			if ( lastVisibleData == null )
				forceRefresh = true;
			
			if ( forceRefresh )
			{
				if ( !ssWorldRankData.HasWorldRankList( 0, PageSize ) )
				{
		            ssLogger.Log( "Request world rank" );
		            ssWorldRankData.RequestWorldRankList( 0, PageSize, false );
		        }
			}
		}
    }

    /// <summary>
    /// Follows the same three cases as ShowWorldRank. In the last case, the first page is requested
    /// only when no row is visible and the page is not cached.
    /// </summary>
    public void ShowAreaRank( RankGameType type )
	{
		if ( ssWorldRankData.needResetAreaRank )
        {
            ssLogger.Log( "Need reset area rank" );
            ssWorldRankData.HasAreaRankBaseInfo = false;
			seedingPoint = 0;
            ClearList();
            ssWorldRankData.FirstRequestAreaRankInfo();   
        }
        else if ( ssWorldRankData.needUpdateAreaRank )
        {
            ssLogger.Log( "Need update area rank" );
			seedingPoint = 0;
            ClearList();
            ssWorldRankData.RequestAreaRankList( 0, PageSize, true );
        }
		else
		{
			bool forceRefresh = false;
			if ( currentList != null 
			    && currentList.Count > 0
			    &&currentList[0].GetType() != typeof(WorldRankItem ) )
			{
				infScroll.RemoveAllItems();
				currentList.Clear();
				forceRefresh = true;
			}
			
			if ( lastVisibleData == null )
            {
                if ( !ssWorldRankData.HasAreaRankList( 0, PageSize ) )
				{
                    ssLogger.Log( "request area rank" );
					ssWorldRankData.RequestAreaRankList( 0, PageSize, false );
				}
			}
		}
    }

    /// <summary>
    /// Empties the rows and the scroll, and hides the pinned row until Update shows it again.
    /// </summary>
    private void ClearList()
    {
        if ( currentList != null )
            currentList.Clear();

        infScroll.RemoveAllItems();
        NGUITools.SetActive(playerItemSlot,false);
    }

    /// <summary>
    /// Ignores data arriving while the menu is absent, hidden or showing another tab; the next tab
    /// change requests it again.
    /// </summary>
    public static void OnGetWorldRankData()
    {        
        if ( !MenuPlayerRank.HasInstance || !MenuPlayerRank.Instance.gameObject.activeInHierarchy )
            return;

        if ( MenuPlayerRank.Instance.CurrentScope != RankScope.World )
            return;
        
        MenuPlayerRank.Instance.ShowWorldRank();
    }
    
    /// <summary>
    /// Takes dataList itself as the new currentList. Passing currentList itself would empty it,
    /// because the old list is cleared first.
    /// </summary>
    public void RebuildDisplayItems( List<PlayerItemData> dataList )
    {
        if ( currentList != null )
            currentList.Clear();

        currentList = null;

        infScroll.RemoveAllItems();
        currentList = dataList;
		infScroll.RefreshPanel( );
    }

	/// <summary>
	/// Starts the scroll three rows before index, clamped at zero (index 40 starts at row 37), then
	/// rebuilds it from that seeding point.
	/// </summary>
	public void SetTargetIndexAtCenter( int index )
	{
		index = Mathf.Max( 0, index - 3 );

        if ( currentList == null )
            return;

        infScroll.RemoveAllItems();
		seedingPoint = index;
		infScroll.RefreshPanel( );
	}

    public void OnSNSClick()
    {
        Application.OpenURL( Localization.instance.Get( "FeedBack_UrlFacebook" ) );
    }

    public void Awake()
    {
    }

	/// <summary>
	/// Searches from the end, so a duplicate ID returns its last position. Returns -1 when the ID
	/// is absent.
	/// </summary>
	public int IndexOfPlayerID( uint id )
	{
		for ( int nIndex=currentList.Count-1; nIndex >= 0; nIndex-- )
		{
			if ( id == currentList[nIndex].PlayerID )
				return nIndex;
		}
		
		return -1;
	}

    /// <summary>
    /// The scroll has no rows until these callbacks are wired, since it asks them for every row it
    /// shows.
    /// </summary>
    void Start()
	{
		infScroll.OnLoadFront = onPrepFront;
		infScroll.OnLoadEnd = onPrepEnd;
		Destroy( GetComponent<UIPanel>() );
	}
	
	/// <summary>
	/// When a reset or update is pending, the requested offset and callback are dropped and the
	/// first page is requested instead.
	/// </summary>
	public void LoadAreaRankData(uint offset, uint length, LoadCompleteDelegate callback = null)
	{
		if ( ssWorldRankData.needResetAreaRank )
        {
            ssLogger.Log( "Need reset area rank" );
            ssWorldRankData.HasAreaRankBaseInfo = false;
			seedingPoint = 0;
            ClearList();
            ssWorldRankData.FirstRequestAreaRankInfo();   
        }
        else if ( ssWorldRankData.needUpdateAreaRank )
        {
            ssLogger.Log( "Need update area rank" );
			seedingPoint = 0;
            ClearList();
            ssWorldRankData.RequestAreaRankList( 0, PageSize, true );
        }
		else
        	ssWorldRankData.LoadAreaRankList(offset, length, callback);
	}

	/// <summary>
	/// Same rules as LoadAreaRankData, applied to the world rank.
	/// </summary>
	public void LoadWorldRankData(uint offset, uint length, LoadCompleteDelegate callback = null)
	{
		if ( ssWorldRankData.needResetWorldRank )
        {
            ssLogger.Log( "Need reset world rank" );
            ssWorldRankData.HasWorldRankBaseInfo = false;
			seedingPoint = 0;
            ClearList();
            ssWorldRankData.FirstRequestWorldRankInfo();   
        }
        else if ( ssWorldRankData.needUpdateWorldRank )
        {
            ssLogger.Log( "Need update world rank" );
			seedingPoint = 0;
            ClearList();
            ssWorldRankData.RequestWorldRankList( 0, PageSize, true );
        }
		else
        	ssWorldRankData.LoadWorldRankList(offset, length, callback);
	}

	/// <summary>
	/// Returns the row above trans, or null when there is none or it is still loading.
	/// </summary>
	Transform onPrepFront( Transform trans )
	{		
		// A null trans means the scroll is empty, so the first row comes from seedingPoint.
		if ( trans == null )
			return prepOneFromSeedingPoint();
		
		ItemAllRank item = trans.GetComponent<ItemAllRank>();
		
		if ( CurrentScope == RankScope.Friend )
		{
            if ( currentList == null || currentList.Count == 0 )
                return null;
            
			int now = currentList.IndexOf( item.itemData );
			if ( item == null )
				return null;
			
			// At index 0 there is nothing above, so the scroll stops there.
			if ( now - 1 < 0 || now > currentList.Count )
				return null;
			
			return getRankItem( currentList[now-1] );
		}
		else if ( CurrentScope == RankScope.World )
		{
			// Rows sit at key actualRank + 1, so the row above is at key actualRank, matching the
			// +2 used in onPrepEnd and the +1 in prepOneFromSeedingPoint.
			WRankItem rankItem = ssWorldRankData.GetWorldRankItem( (uint)item.itemData.actualRank );
			if ( rankItem != null )
				return getRankItem( new WorldRankItem( rankItem ) );
			
			if ( item.itemData.actualRank > 0 )
			{
				// Loads the page ending just before this row: actualRank 45 gives offset 15, which
				// covers 15 to 44. Null is returned until the page is cached.
				uint nextOffset = (uint)Mathf.Max( 0, item.itemData.actualRank - (int)PageSize );
				LoadWorldRankData( nextOffset, PageSize, DummyOnLoadCallback );
			}
		}
		else if ( CurrentScope == RankScope.Local )
        {
            WRankItem rankItem = ssWorldRankData.GetAreaRankItem((uint)item.itemData.actualRank);
            if (rankItem != null)
                return getRankItem(new WorldRankItem(rankItem));

            if (item.itemData.actualRank > 0)
            {
                uint nextOffset = (uint)Mathf.Max( 0, item.itemData.actualRank - (int)PageSize );
                LoadAreaRankData(nextOffset, PageSize, DummyOnLoadCallback);
            }
		}

		return null;
	}
	
	/// <summary>
	/// Returns the row below trans, or null at the end of the list or while its page is loading.
	/// </summary>
	Transform onPrepEnd( Transform trans )
	{
		if ( trans == null )
			return prepOneFromSeedingPoint();
		
		ItemAllRank item = trans.GetComponent<ItemAllRank>();
		
		if ( item == null )
			return null;
		
		if ( CurrentScope == RankScope.Friend )
		{
            if ( currentList == null || currentList.Count == 0 )
                return null;
            
			int now = 0;
			try
			{
				now = currentList.LastIndexOf( item.itemData );
			}
			catch
			{
				return null;
			}
			// The last row (now = Count - 1) has no successor; for example, with Count 5 and now 4
			// the method returns null.
			if ( now < 0 || now > currentList.Count - 2 )
				return null;
			
			Transform innerTrans = getRankItem( currentList[now+1] );
			return innerTrans;
		}
		else if ( CurrentScope == RankScope.World )	
		{
			// The row below is at key actualRank + 2.
			WRankItem rankItem = ssWorldRankData.GetWorldRankItem( (uint)(item.itemData.actualRank + 2) );
			if ( rankItem != null )
				return getRankItem( new WorldRankItem( rankItem ) );

		    int maxWorldRankLength = (int)ssWorldRankData.WorldRankMaxLength;
            // Stops paging within two rows of the rank's total length.
            if ( item.itemData.actualRank < maxWorldRankLength - 2 )
            {
                // Loads the page starting at this row: actualRank 59 with a length of 200 requests
                // 59 to 88.
                uint nextOffset = (uint)Mathf.Min( item.itemData.actualRank, (int)ssWorldRankData.WorldRankMaxLength );
                LoadWorldRankData( nextOffset, PageSize, DummyOnLoadCallback );
            }
		}
		else if ( CurrentScope == RankScope.Local )
        {
			WRankItem rankItem = ssWorldRankData.GetAreaRankItem( (uint)(item.itemData.actualRank + 2) );
            if ( rankItem != null )
                return getRankItem( new WorldRankItem( rankItem ) );

            int maxAreaRankLength = (int)ssWorldRankData.AreaRankMaxLength;
			if ( item.itemData.actualRank < maxAreaRankLength - 2 )
            {
                uint nextOffset = (uint)Mathf.Min( item.itemData.actualRank, (int)ssWorldRankData.AreaRankMaxLength );
                LoadAreaRankData( nextOffset, PageSize, DummyOnLoadCallback );
            }
		}

		return null;
	}
	
	/// <summary>
	/// Builds the first row of an empty scroll from seedingPoint, or returns null when that row is
	/// not available.
	/// </summary>
	Transform prepOneFromSeedingPoint()
	{
		if ( CurrentScope == RankScope.Friend )
		{
			// The clamp keeps seedingPoint within [0, Count] after the friend list shrinks.
			seedingPoint = Mathf.Clamp( seedingPoint, 0, currentList.Count );
            if ( currentList == null || currentList.Count == 0 )
                return null;
			
			ItemAllRank item = getRankItem();
			
			item.Init( currentList[seedingPoint] );
			if ( item != null )
				return item.transform;
			
			return null;	
		}
		else if ( CurrentScope == RankScope.World )
		{
			// World and area rows are keyed one above their seeding position, so seedingPoint 0
			// reads key 1.
			WRankItem rankItem = ssWorldRankData.GetWorldRankItem( (uint)seedingPoint + 1 );
			if ( rankItem != null )
			{
				ItemAllRank item = getRankItem();
				
				item.Init( new WorldRankItem( rankItem ) );
				if ( item != null )
					return item.transform;
				
				return null;
			}
		}
		else if ( CurrentScope == RankScope.Local )
		{
			WRankItem rankItem = ssWorldRankData.GetAreaRankItem((uint)seedingPoint + 1);
            if ( rankItem != null )
            {
                ItemAllRank item = getRankItem();

                item.Init(new WorldRankItem(rankItem));
                if (item != null)
                    return item.transform;

                return null;
            }
		}

		return null;
	}

	/// <summary>
	/// Returns the first inactive child of recycleBin, or null when every pooled object is in use.
	/// </summary>
	GameObject getAvailableFromBin()
	{
		foreach ( Transform child in recycleBin )
		{
			if ( !child.gameObject.activeSelf )
				return child.gameObject;
		}
		
		return null;
	}

    Transform getRankItem( PlayerItemData data )
	{
        ItemAllRank it = getRankItem();
		it.Init( data );
        return it.transform;
	}

    /// <summary>
    /// Reuses a pooled object when one is free and otherwise instantiates rankItem. Either way the
    /// object is activated before it is returned.
    /// </summary>
    ItemAllRank getRankItem()
    {
        GameObject go = getAvailableFromBin();
        if ( go == null )
        {
            go = Instantiate(rankItem, Vector3.zero, Quaternion.identity) as GameObject;
        }

        go.SetActive( true );

        return go.GetComponent<ItemAllRank>();
    }

	/// <summary>
	/// actualRank keeps each row's original sorted position, while displayRank is its position
	/// after the player is moved to the front. For [A, B, Self, C], Self keeps actualRank 2 but
	/// gets displayRank 0.
	/// </summary>
	void WriteRankToListPlayerFirst( List<PlayerItemData> list )
	{
		for ( int i=0; i<list.Count; i++ )
		{
			list[i].actualRank = i;
		}
		
		PlayerItemData selfData = null;
		foreach ( PlayerItemData data in list )
		{
			if ( data.IsSelf )
			{
				selfData = data;
				break;
			}
		}
		
		// Nothing moves when the player is not in the list.
		if ( selfData != null )
		{
			if ( list.Remove( selfData ) )
                list.Insert( 0, selfData );
		}
		
		for ( int i=0; i<list.Count; i++ )
        {
			list[i].displayRank = i;
        }
	}

	/// <summary>
	/// Lays the grid out again and scrolls the panel back to its start.
	/// </summary>
	public void RefreshPanel()
	{
		Grid.Reposition( );
		rankPanel.ResetPosition( );
	}

	/// <summary>
	/// Deactivating every pooled child makes them all available to getRankItem again.
	/// </summary>
	public void RefreshDisplayRankList()
	{
		infScroll.ForEach( RefreshChild );
		NGUITools.SetActiveChildren( recycleBin.gameObject, false );
		NGUITools.SetActive( playerItemSlot, false );
	}
	
	public void RefreshChild( Transform t )
	{
		ItemAllRank aRank = t.GetComponent<ItemAllRank>();
		if ( aRank != null )
			aRank.Refresh();
	}

	/// <summary>
	/// Does nothing when the player's row is not among the visible children.
	/// </summary>
	public void RefreshSelfHeartOrPVP()
	{
		Transform trans = infScroll.FindInVisibleChildren( IsCurrentPlayer );
		if ( trans == null )
			return;
		
		ItemAllRank item = trans.GetComponent<ItemAllRank>();
		if ( item != null )
			item.RefreshHeartOrPVP();
	}

	public void RefreshRankItem( uint playerID )
	{
		Transform trans = infScroll.FindInVisibleChildren( IsPlayerIDMatch, playerID );
		if ( trans == null )
			return;
		
		ItemAllRank item = trans.GetComponent<ItemAllRank>();
		if ( item != null )
			item.Refresh();
	}

	/// <summary>
	/// param[0] must be a boxed uint; a boxed int or any other type makes the cast throw.
	/// </summary>
	bool IsPlayerIDMatch( Transform trans, params object[] param )
	{
		if ( trans == null )
			return false;

		ItemAllRank itemRank = trans.GetComponent<ItemAllRank>();
		if ( itemRank == null )
			return false;
		
		return itemRank.itemData.PlayerID == (uint)param[0];
	}

	bool IsCurrentPlayer( Transform trans )
	{
		ItemAllRank itemRank = trans.GetComponent<ItemAllRank>();
		if ( itemRank == null )
			return false;
		
		return itemRank.IsSelf;
	}
	
	/// <summary>
	/// Shows or hides the pinned own-row, anchoring it to the top-left or bottom-left with the
	/// matching offset.
	/// </summary>
	void SetCurrentPlayer( bool active, bool dockTop )
	{
        if (active)
        {
			playerItemSlot.SetActive( true );
			UIAnchor anchor = currentPlayerTab.GetComponent<UIAnchor>();
			if ( anchor != null )
			{
				if ( !dockTop )
				{
					anchor.side = UIAnchor.Side.BottomLeft;
					anchor.relativeOffset = userItemBottomOffset;
				}
				else
				{
					anchor.side = UIAnchor.Side.TopLeft;
					anchor.relativeOffset = userItemTopOffset;
				}
			}
            // Data is set only while itemData is null. After that it stays fixed until
            // RebuildWidget or OnTabChanged clears it.
            if (currentPlayerTab.itemData == null)
            {
      		  	if ( CurrentPlayer != null ) 
  	          		currentPlayerTab.Init( CurrentPlayer );
            }
        }
        else
        {
            playerItemSlot.SetActive(false);
        }
	}

	/// <summary>
	/// Data of the last visible row, or null when the scroll holds one child or fewer, or when no
	/// row is visible.
	/// </summary>
	PlayerItemData lastVisibleData
	{
		get
		{
			if ( infScroll == null )
				return null;
			if ( infScroll.transform.childCount <= 1 )
				return null;
            
			Transform visibleLast = infScroll.LastVisibleTransform;
			if ( visibleLast == null )
                return null;
            
			ItemAllRank visibleLastRank = visibleLast.GetComponent< ItemAllRank >();
			return visibleLastRank.itemData;
		}
	}

    /// <summary>
    /// Runs every frame to decide whether the pinned own-row is shown and whether it docks at the
    /// top or the bottom.
    /// </summary>
    void Update()
    {
        if ( CurrentPlayer == null )
            return;

        if ( CurrentScope == RankScope.Friend )			
	    {
			// The friend list always puts the player first, so that scope never shows the pinned
			// row.
			SetCurrentPlayer( false, false );
	    }        
        else
        {
			if ( infScroll == null )
				return;
			if ( playerItemSlot == null )
				return;
			if ( infScroll.transform.childCount <= 1 )
				return;

			// If the player's row is not visible, its displayRank is compared with the last
			// visible row. For example, with a last visible index of 40, displayRank 12 docks at
			// the top and displayRank 120 docks at the bottom.
			Transform child = infScroll.FindInVisibleChildren( IsCurrentPlayer );
			if ( child == null )
			{
				Transform visibleLast = infScroll.LastVisibleTransform;
				if ( visibleLast == null )
					return;
					
				ItemAllRank visibleLastRank = visibleLast.GetComponent< ItemAllRank >();
				if ( visibleLastRank == null )
					return;
				
				int firstAbove = visibleLastRank.DisplayIndex;
                PlayerItemData myItem = CurrentPlayer;
                if (myItem == null)
                    return;
				SetCurrentPlayer( true, myItem.displayRank <= firstAbove == true && myItem.actualRank >= 0);
            }
			else
			{
				// A fully visible row hides the pinned copy; a partly visible one docks at the top
				// when IsChildUpperVisible reports true.
				if ( infScroll.IsChildColliderFullyVisible( child ) )
					SetCurrentPlayer( false, false );
				else
					SetCurrentPlayer( true, infScroll.IsChildUpperVisible( child ) );
			}
        }
    }
}
