/*
 * Builds and runs a paged friend leaderboard menu. A rebuild recycles the current rows, picks one
 * of four sorted friend lists by the static mode flags, and fills up to 30 rows into a grid
 * between optional page-up and page-down markers. It then refreshes the countdown label, red
 * points, buttons and the mode switch. Awake prepares the row pools and the two markers and sets
 * the mode from saved prefs. Click messages from every row come back to this component, whose
 * handlers page, switch mode or open other views. m_ItemList, keyed by friend UID, is the shared
 * record of rows now in the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuFriend : MenuComponent<MenuFriend>
{
	private const float curPanelTotal = -39f;
	private const float startLocalY = -39f;
	/// <summary>
	/// Used only as the base for the numeric object names given to the page markers and the
	/// star-mode info row.
	/// </summary>
	private const long MaxScore = 4294967295L;
	/// <summary>
	/// Rows per page; paging, panel positioning and the self-page calculations all divide or
	/// multiply by this.
	/// </summary>
	private const int maxCountPerFriendPage = 30;
	public UIGrid m_Grid;
	public UIPanel m_Panel;
	public GameObject m_FriendListRoot;
	public GameObject m_FriendBG;
	public GameObject m_ButtonLottery;
	public GameObject m_ButtonGuild;
	public GameObject m_ButtonShop;
	public GameObject m_TaskPoint;
	public UISprite m_MoreOptionBG;
	public GameObject m_MoreOptionButton;
	public GameObject m_MoreOption;
	public UISprite m_CloseOpenSprit;
	public UILabel m_UpdatePeriod;
	public UILabel m_FriendCount;
	public UIFilledSprite m_FriendBounusTaskProgress;
	/// <summary>
	/// Time.time of the last Update pass that did work; it limits row refreshes to about one per
	/// second.
	/// </summary>
	private float lastUpdateTime;
	public GameObject m_MailFlag;
	public PrefabCfg itemFriend;
	public PrefabCfg itemFriendDF;
	public PrefabCfg itemFriendStar;
	public PrefabCfg itemFriendRelay;
	private GameObject PageUp;
	private GameObject PageDown;
	/// <summary>
	/// Rows currently parented under the grid, keyed by friend UID; the star-mode info row is
	/// stored under key 0. Reset empties it on every rebuild.
	/// </summary>
	private Dictionary<uint, GameObject> m_ItemList = new Dictionary<uint, GameObject>();
	private bool m_ShowMoreOption;
	/// <summary>
	/// These statics are shared by all instances and outlive the menu. The handlers here set at
	/// most one of them; all false selects the normal list. Awake overwrites the initial values.
	/// </summary>
	public static bool m_IsFighter = false;
	public static bool m_IsRelay = false;
	public static bool m_IsStarMode = true;
	public GameObject m_ModeSwitch0;
	public GameObject m_ModeSwitch1;
	public GameObject m_ModeSwitch2;
	public GameObject m_ModeSwitch3;
	public GameObject m_ArrorButton;
	public GameObject m_SocialRedPoint;
	public GameObject m_MoreRedPoint;
	public GameObject m_LoginAwardRedPoint;
	public GameObject m_AgreeJoinPoint;
	/// <summary>
	/// preFriendPage lags curFriendPage during a rebuild, so _SetPanelToStartPos can tell which way
	/// the page moved.
	/// </summary>
	private int curFriendPage;
	private int preFriendPage;
	/// <summary>
	/// Last shown quotient for days, hours and minutes, so UpdateRestTime rewrites the label only
	/// when the shown value changes.
	/// </summary>
	private uint[] mRest = new uint[3];

	public void Reset ()
	{
		// Each row is detached from the grid first. Rows carrying ssObjectPool go back to their
		// pool and any other row, such as the star info row, is destroyed.
		foreach (KeyValuePair<uint, GameObject> pair in m_ItemList) {
			pair.Value.transform.parent = null;
			ssObjectPool pool = pair.Value.GetComponent<ssObjectPool> ();
			if (pool != null) {
				pool.Recycle ();
			} else {
				Destroy (pair.Value);
			}
		}
		
		m_ItemList.Clear ();
		
		// Called from RebuildWidget after NextPage has set the new curFriendPage but before it
		// updates preFriendPage, so both values describe the move in progress.
		_SetPanelToStartPos (m_Panel, maxCountPerFriendPage, curFriendPage, preFriendPage);
	}

	/// <summary>
	/// Starts at index 0 (days) and steps down a unit whenever the quotient is 0, so the label
	/// shows the largest non-zero unit. Example: restTime 7200 gives 7200/86400 = 0, then 7200/3600
	/// = 2, so it shows 2 plus the hours tag. If the quotient is unchanged and non-zero, the label
	/// is left as it is.
	/// </summary>
	private void UpdateRestTime (uint restTime, int time = 0)
	{
		uint[] sec = { 24 * 60 * 60, 60 * 60, 60};
		string[] tag = { "天", "小时", "分", "秒" };
		// Index 3 is reached only when restTime/60 is 0, so restTime is already under 60 and is
		// shown raw as seconds.
		if (time == 3) {
			m_UpdatePeriod.text = string.Format (Localization.instance.Get ("FriendListReflash"), restTime.ToString () + tag [time]);
			return;
		}
		uint current_rest = restTime / sec [time];
			
		if (current_rest != mRest [time]) {
			mRest [time] = current_rest;
			if (current_rest != 0) {
				m_UpdatePeriod.text = string.Format (Localization.instance.Get ("FriendListReflash"), current_rest.ToString () + tag [time]);
			} else {
				UpdateRestTime (restTime, time + 1);
			}
		} else {
			if (current_rest == 0) {
				UpdateRestTime (restTime, time + 1);
			} else {
				return;
			}
		}
	}

	/// <summary>
	/// Sets the panel's vertical start from the paging direction and shifts the clip range by the
	/// opposite amount so the visible window stays in place. Going forward puts the view at the
	/// top. Going back shows the end of the page. With equal indices the position stays at the
	/// initial -39.
	/// </summary>
	private void _SetPanelToStartPos (UIPanel setPanel, int PangeEleCount, int iCurPageIndex, int iPrePageIndex)
	{
		(setPanel.GetComponent<UIDraggablePanel> ()).DisableSpring ();
		float localStartPosY = -39;
		
		if (iCurPageIndex > iPrePageIndex) {
			localStartPosY = -39f;
		} else if (iCurPageIndex < iPrePageIndex && iCurPageIndex == 0) {
			// Page 0 has no PageUp marker row, one fewer row than later pages, hence 4 here and 3
			// below. Example with cellHeight 100: -39 + 100*26 = 2561.
			localStartPosY = -39f + m_Grid.cellHeight * (PangeEleCount - 4);
		} else if (iCurPageIndex < iPrePageIndex) {
			localStartPosY = -39f + m_Grid.cellHeight * (PangeEleCount - 3);
		}
		
		setPanel.transform.localPosition = new Vector3 (setPanel.transform.localPosition.x, localStartPosY, setPanel.transform.localPosition.z);
		// The clip y mirrors the offset: at the top start (-39) it is 0, and at 2561 it is -2600.
		setPanel.clipRange = new Vector4 (setPanel.clipRange.x, -39f - localStartPosY, setPanel.clipRange.z, setPanel.clipRange.w);
	}

	/// <summary>
	/// Scrolls the current page so the player's own row is in view. Example: rank 35 on page 1
	/// gives 35 % 30 = 5, plus 1 for the PageUp row = 6. That is at least 4, so y = -39 +
	/// cellHeight*3 + 2. Indices below 4 leave the panel at the top.
	/// </summary>
	public void ScrollFriend2SelfPos ()
	{
		int rank = ssFriendData.GetSelfRank ();
		(m_Panel.GetComponent<UIDraggablePanel> ()).DisableSpring ();
		float localStartPosY = -39;
		
		int posIndex = rank % MenuFriend.maxCountPerFriendPage;
		if (curFriendPage > 0) {
			posIndex += 1;
		}
		localStartPosY = -39f;
		if (posIndex >= 4) {
			localStartPosY = -39f + m_Grid.cellHeight * (posIndex - 3) + 2;
		}
		
		m_Panel.transform.localPosition = new Vector3 (m_Panel.transform.localPosition.x, localStartPosY, m_Panel.transform.localPosition.z);
		m_Panel.clipRange = new Vector4 (m_Panel.clipRange.x, -39f - localStartPosY, m_Panel.clipRange.z, m_Panel.clipRange.w);
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	public void SetSelfPage ()
	{
		// Only sets the page index and does not rebuild. Rank 1..30 maps to page 0 and rank 31 to
		// (30)/30 = 1; the Max keeps ranks of 0 or less on page 0.
		curFriendPage = Mathf.Max ((ssFriendData.GetSelfRank () - 1) / MenuFriend.maxCountPerFriendPage, 0);
	}
	
	void Awake ()
	{
		// The pools must be ready before the first RebuildWidget allocates rows from them.
		itemFriend.Init ();
		itemFriendDF.Init ();
		itemFriendStar.Init ();
		itemFriendRelay.Init ();
		
		// The page markers are created once and are not pooled. RebuildWidget moves them into and
		// out of the grid, and OnDestroy frees them.
		PageUp = Instantiate (Resources.Load ("UI/Normal/ItemPageUp")) as GameObject;
		// Evaluates to "42949672950"; PageDown below gets "-42949673950".
		PageUp.name = (MaxScore * 10).ToString ();
		UIButtonMessage[] message = PageUp.GetComponentsInChildren<UIButtonMessage> ();
		foreach (UIButtonMessage item in message) {
			// Marker clicks are sent to this component, which handles them through its OnPageUp
			// and OnPageDown methods.
			item.target = gameObject;
		}
		PageUp.SetActiveRecursively (false);
		
		PageDown = Instantiate (Resources.Load ("UI/Normal/ItemPageDown")) as GameObject;
		PageDown.name = ((-MaxScore - 100) * 10).ToString ();
		message = PageDown.GetComponentsInChildren<UIButtonMessage> ();
		foreach (UIButtonMessage item in message) {
			item.target = gameObject;
		}
		PageDown.SetActiveRecursively (false);

		// A mode saved under "GameMode" is restored only if that mode's close tag is not set;
		// otherwise the normal list is used.
		if( ( !ssUtil.CheckCloseTag( Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_STAR_MODE ) ) && PlayerPrefs.HasKey( "GameMode" ) && ( PlayerPrefs.GetInt( "GameMode" ) == (int)Protocol.GameMode.RACE_MODE_STAR_RANKSHIP ) )
		{
			m_IsStarMode = true;
			m_IsFighter = false;
			m_IsRelay = false;
		}
		else if( ( !ssUtil.CheckCloseTag( Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_RELAY_MODE ) ) && PlayerPrefs.HasKey( "GameMode" ) && ( PlayerPrefs.GetInt( "GameMode" ) == (int)Protocol.GameMode.RACE_MODE_RELAY_RANKSHIP ) )
		{
			m_IsStarMode = false;
			m_IsFighter = false;
			m_IsRelay = true;
		}
		else
		{
			m_IsFighter = false;
			m_IsStarMode = false;
			m_IsRelay = false;
		}
	}
	
	/// <summary>
	/// Swaps the More button for the option panel and tweens the arrow sprite to 180 or 0 degrees
	/// over 0.5s. The red points are refreshed afterwards because which one is shown depends on
	/// m_ShowMoreOption.
	/// </summary>
	private void RefreshMoreOption ()
	{
		if (m_ShowMoreOption) {
			m_MoreOptionButton.SetActiveRecursively (false);
			m_MoreOption.SetActiveRecursively (true);
			TweenRotation.Begin (m_CloseOpenSprit.gameObject,0.5f, Quaternion.AngleAxis (180, new Vector3 (0, 0, 1)));
		} else {
			TweenRotation.Begin (m_CloseOpenSprit.gameObject, 0.5f, Quaternion.AngleAxis (0, new Vector3 (0, 0, 1)));
			m_MoreOptionButton.SetActiveRecursively (true);
			m_MoreOption.SetActiveRecursively (false);
		}

		RefreshSocialButtonRedPoint();
	}

	// Update is called once per frame
	void Update ()
	{
		Dictionary<uint, float> mapNextSendTime = ssFriendData.m_TimeToNextGift;
		// Throttled by Time.time. The countdown below uses realtimeSinceStartup because the stored
		// gift times are compared against it.
		float delta = Time.time - lastUpdateTime;
		// With no pending gift timers, nothing is refreshed and lastUpdateTime is not advanced.
		if (delta < 1.0f || mapNextSendTime.Count == 0) {
			return;
		}
		
		lastUpdateTime = Time.time;
		
		float now = Time.realtimeSinceStartup;
		foreach (KeyValuePair<uint, GameObject> pair in m_ItemList) {
			// Rows whose UID has no timer are skipped, which includes the star info row under key
			// 0 unless a timer exists for UID 0.
			if (!mapNextSendTime.ContainsKey (pair.Key)) {
				continue;
			}
			
			ItemFriend friend = pair.Value.GetComponent<ItemFriend> ();
			// Whole seconds left. Example: stored 1000.5 and now 940.2 give (int)60.3 = 60.
			int sec = (int)(mapNextSendTime [pair.Key] - now);
			
			//更新送心或者PVP求战的逻辑
			if (friend.enableGift) {
				friend.UpdateNextSendTime (sec);
			}
			// PVP tips are refreshed even on rows that cannot receive gifts.
			friend.UpdatePVPTips ();
		}
	}

	public void NotifyDelItem (uint key)
	{
		// Only forgets the entry. The row object is not recycled or destroyed here, so the next
		// Reset will not touch it.
		m_ItemList.Remove (key);
	}
	
	bool hasMorePage {
		get {
			if ((curFriendPage + 1) * MenuFriend.maxCountPerFriendPage > ssFriendData.m_SortedFriendList.Count) {
				return true;
			}
			
			return false;
		}
	}
	
	bool hasFrontPage {
		get {
			return curFriendPage > 0;
		}
	}
	
	public void GotoSelfPage ()
	{
		// Example: rank 75 on page 0 gives (74)/30 = 2, so NextPage(2) is called. If already on
		// that page, NextPage(0) rebuilds the same page.
		int pageIdx = Mathf.Max ((ssFriendData.GetSelfRank () - 1) / maxCountPerFriendPage, 0);
		NextPage (pageIdx - curFriendPage);
	}
	
	/// <summary>
	/// Moves by a relative page offset. It returns false and changes nothing if the target is
	/// negative or starts beyond m_SortedFriendList. Example with 45 friends: page 1 starts at 30
	/// and is accepted; page 2 starts at 60 and is rejected.
	/// </summary>
	bool NextPage (int pageIndex = 1)
	{
		int page = curFriendPage + pageIndex;
		if (page < 0) {
			return false;
		}
		
		int start = page * MenuFriend.maxCountPerFriendPage;
		if (start >= ssFriendData.m_SortedFriendList.Count) {
			return false;
		}
		
		curFriendPage = page;
		RebuildWidget ();
		// Assigned only after the rebuild, so Reset inside RebuildWidget still sees the previous
		// page.
		preFriendPage = curFriendPage;
		return true;
	}
	
	void OnPageUp ()
	{
		NextPage (-1);
	}
	
	void OnPageDown ()
	{
		NextPage (1);
	}
	
	public void RefreshSelfHeartOrPVP ()
	{
		// Returns early when the player's own row is not on the current page or their base info
		// has not arrived.
		if (m_ItemList.ContainsKey (ssPlayerInfo.ID) == false
		    || ssPlayerInfo.m_SelfPlayerBaseInfo == null)
			return;
		Protocol.PlayerVisibleBaseInfo playerInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
		ItemFriend item = m_ItemList [playerInfo.stID.dwUID].GetComponent<ItemFriend> ();
		item.ReflashHeartOrPVP (ssUtil.ConvertVisibleInfoToFriendInfo (playerInfo));
	}
	
	/// <summary>
	/// Counts the mail types that drive the mail flag: system, gift, shop-buy and guild messages.
	/// Greeting mails are counted separately by GetNeighbourMsgCount.
	/// </summary>
	int GetMailCount ()
	{
		int nCount = 0;
		
		foreach (KeyValuePair<string, Protocol.MailInfo> var in ssMailData.m_MailList) {
			Protocol.MailInfo mailInfo = var.Value;
			if (mailInfo.stContent.bType == (int)Protocol.MAIL_TYPE.EMT_SYSTEM || mailInfo.stContent.bType == (int)Protocol.MAIL_TYPE.EMT_GIFT || mailInfo.stContent.bType == (int)Protocol.MAIL_TYPE.EMT_SHOP_BUY || mailInfo.stContent.bType == (int)Protocol.MAIL_TYPE.EMT_GUILD_MSG) {
				nCount += 1;
			}
		}
		
		return nCount;
	}
	
	int GetNeighbourMsgCount ()
	{
		int nCount = 0;
		
		foreach (KeyValuePair<string, Protocol.MailInfo> var in ssMailData.m_MailList) {
			Protocol.MailInfo mailInfo = var.Value;
			if (mailInfo.stContent.bType == (int)Protocol.MAIL_TYPE.EMT_GREETING) {
				nCount += 1;
			}
		}
		
		return nCount;
	}
	
	public void RefreshButtonStateAndCount ()
	{
		// The join point shows when the player is in a guild with a title other than common member
		// and there are pending applications, or when the separate red-point flag is set.
		if (((ssMotorcadeData.m_SelfMemberInfo != null) && ssMotorcadeData.m_SelfMemberInfo.bTitle != (int)Protocol.GUILD_PERMISSION_TYPE.GUILD_PERMI_TYPE_COMMEMBER && ssMotorcadeData.m_GuildApplyArray.Count > 0) || ssMotorcadeData.m_AgreeJoinGuildRedPoint)
			m_AgreeJoinPoint.SetActiveRecursively (true);
		else
			m_AgreeJoinPoint.SetActiveRecursively (false);
		
		if (ssPrixData.m_MatchHistoryList.Count > 0) {
			foreach (KeyValuePair<ulong, Protocol.MailInfo> var in ssPrixData.m_MatchHistoryList) {
				Protocol.MatchResultInfo info = var.Value.stContent.stData.stMatchResultInfo;
				if (info.bAwardStatus == (byte)Protocol.MATCH_AWARD_TYPE.MAT_NOT_TAKEN) {
					break;
				}
			}
		}
		
		int nCount = GetMailCount ();
		if (nCount > 0) {
			m_MailFlag.SetActiveRecursively (true);
		} else {
			m_MailFlag.SetActiveRecursively (false);
		}
		
		// A closed feature's button is deactivated; this method never activates these buttons.
		if (ssUtil.CheckCloseTag ((Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_LOTTERY))) {
			m_ButtonLottery.SetActiveRecursively (false);
		}
		
		if (ssUtil.CheckCloseTag ((Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_UNION))) {
			m_ButtonGuild.SetActiveRecursively (false);
		}
		
		if (ssUtil.CheckCloseTag ((Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_SELECT_CAR_SHOP))) {
			m_ButtonShop.SetActiveRecursively (false);
		}
	}
	
	/// <summary>
	/// Fixed order: recycle old rows, place PageUp, the optional star info row, the friend rows and
	/// PageDown, lay out the grid once, then refresh the surrounding widgets.
	/// </summary>
	public override void RebuildWidget ()
	{
		Reset ();

		int startPageIndex = curFriendPage * maxCountPerFriendPage;
		// Page bounds are measured against m_SortedFriendList in every mode. Example with 45
		// friends on page 1: start 30, getCount = min(15, 30) = 15. A negative count skips the
		// loop.
		int getCount = Mathf.Min (ssFriendData.m_SortedFriendList.Count - startPageIndex, maxCountPerFriendPage);
		
		// PageUp appears only after the first page and is added before the rows so it comes first
		// in the grid.
		if (startPageIndex > 0) {
			PageUp.SetActiveRecursively (true);
			PageUp.transform.parent = m_Grid.transform;
			PageUp.transform.localScale = Vector3.one;
			PageUp.transform.localPosition = Vector3.zero;
		} else {
			PageUp.transform.parent = null;
			PageUp.SetActiveRecursively (false);
		}

		List<Protocol.PlayerVisibleBaseInfoForFriendList> friendList = null;
		if(m_IsStarMode)
		{
			// The info row is added to the grid ahead of the friend rows and tracked in
			// m_ItemList, so the next Reset removes it.
			RebuildStarModeInfo();
			friendList = ssFriendData.m_SortedStarFriendList;
		}
		else if(m_IsFighter)
		{
			friendList = ssFriendData.m_SortedFighterFriendList;
		}
		else if(m_IsRelay)
		{
			friendList = ssFriendData.m_SortedRelayFriendList;
		}
		else
		{
			friendList = ssFriendData.m_SortedFriendList;
		}
		// The row pool follows the same precedence as the list: star, fighter, relay, then normal.
		for (int i = startPageIndex; i < startPageIndex + getCount; i++) {
			GameObject go = null;
			if(m_IsStarMode)
			{
				go = itemFriendStar.pool.Alloc ();
			}
			else if(m_IsFighter)
			{
				go = itemFriendDF.pool.Alloc ();
			}
			else if(m_IsRelay)
			{
				go = itemFriendRelay.pool.Alloc ();
			}
			else
			{
				go = itemFriend.pool.Alloc();
			}
			Protocol.PlayerVisibleBaseInfoForFriendList friChatInfo = friendList [i];
			go.transform.parent = m_Grid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			UIButtonMessage[] message = go.GetComponentsInChildren<UIButtonMessage> ();
			foreach (UIButtonMessage item in message) {
				// Row clicks such as OnPVP, OnGiftPass and OnShowPlayerInfo are delivered to this
				// component.
				item.target = gameObject;
			}
			
			// The row receives the page's first list index along with its data.
			go.GetComponent<ItemFriend> ().Init (friChatInfo, startPageIndex);
			
			m_ItemList [friChatInfo.dwUID] = go;
		}
		
		// PageDown appears only when friends remain after this page.
		if (startPageIndex + getCount < ssFriendData.m_SortedFriendList.Count) {
			PageDown.SetActiveRecursively (true);
			PageDown.transform.parent = m_Grid.transform;
			PageDown.transform.localScale = Vector3.one;
			PageDown.transform.localPosition = Vector3.zero;
		} else {
			PageDown.transform.parent = null;
			PageDown.SetActiveRecursively (false);
		}
		
		// Called once after all children are added, so the grid lays out the final set.
		m_Grid.Reposition ();
		
		UpdateRestTime (ssFriendData.m_TimeToReflashFriendList);
		
		m_FriendBG.SetActiveRecursively (true);
		// Cleared here and recomputed by RefreshSocialButtonRedPoint, which also runs from
		// RefreshMoreOption, so it is evaluated twice per rebuild.
		m_SocialRedPoint.SetActiveRecursively (false);
		m_MoreRedPoint.SetActiveRecursively (false);
		
		RefreshMoreOption ();
		RefreshButtonStateAndCount ();
		RefreshModeSwitch();
		RefreshTaskPoint();
		RefreshSocialButtonRedPoint();
	}
	
	/// <summary>
	/// Counts unclaimed invitation awards (status 1) and friends whose fund status is 1. If either
	/// is non-zero, the More point shows while the option panel is closed and the social point
	/// while it is open. Later steps only switch the More point on, so the reset to hidden must
	/// come first.
	/// </summary>
	public void RefreshSocialButtonRedPoint()
	{
		int cnt = 0;
		int cntInvite = 0;
		Protocol.CSResFriendGetInvitationInfoPara friendInvitationInfo = ssPlayerInfo.Instance.m_stFriendInvitationInfo;
		if(friendInvitationInfo != null)
		{
			for(int i = 0; i < friendInvitationInfo.bInfoNum; ++i)
			{
				if(friendInvitationInfo.astFriendInvitationAwardInfo[i].bAwardStatus == 1)
					cntInvite++;
			}
		}

		if(ssFriendData.m_FriendList != null)
		{
			foreach(Protocol.PlayerVisibleBaseInfoForFriendList varFriend in ssFriendData.m_FriendList.Values)
			{
				if(ssFriendFundData.m_FriendFundStatueList.ContainsKey(varFriend.dwUID))
				{
					byte friendFundStatus = ssFriendFundData.m_FriendFundStatueList[varFriend.dwUID];
					if(friendFundStatus == 1)
						cnt++;
				}
			}
		}

		if( ( cnt > 0 ) || ( cntInvite > 0 ) )
		{ 
			m_MoreRedPoint.SetActiveRecursively (!m_ShowMoreOption);
			m_SocialRedPoint.SetActiveRecursively (m_ShowMoreOption);
		}else
		{
			m_SocialRedPoint.SetActiveRecursively (false);
			m_MoreRedPoint.SetActiveRecursively (false);
			m_LoginAwardRedPoint.SetActiveRecursively(false);
		}

		// A pending login award lights the More point when closed or the login award point when
		// open.
		bool loginPoint = RefreshLoginPoint();
		if(loginPoint)
		{
			m_MoreRedPoint.SetActiveRecursively (!m_ShowMoreOption);
			m_LoginAwardRedPoint.SetActiveRecursively(m_ShowMoreOption);
		}else
		{
			m_LoginAwardRedPoint.SetActiveRecursively(false);
		}
		// The AD red point only forces the More point on while the panel is closed.
		if (ssPlayerProfile.Instance.IsRedPointEnable ("ADButton")) {
			m_MoreRedPoint.SetActiveRecursively (!m_ShowMoreOption);
		}
	}
	
	/// <summary>
	/// True only when a login award config exists and today's award flag is not 1. A null config
	/// gives false.
	/// </summary>
	public bool RefreshLoginPoint()
	{
		Protocol.MonthAccLoginTaskInfo loginAward = ssLoginAwardData.GetLoginAwardCfg();
		if(loginAward != null)
		{
			if(loginAward.bAlreadyTakenAwardToday == 1) // 今天登录已经领取礼物
				return false;
			else
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Starts hidden and shows the point at the first task that is neither a story task nor a VIP
	/// tip task and still has status ETS_NOT_FNSH.
	/// </summary>
	public void RefreshTaskPoint()
	{
		m_TaskPoint.SetActiveRecursively (false);
		for (int i = 0; i < ssTaskData.m_NormalTaskList.Count; ++i) {
			if (ssTaskData.m_NormalTaskList [i].stDescInfo.bType != (int)Protocol.TASK_TYPE.TT_STORY_TASK && ssTaskData.m_NormalTaskList [i].stDescInfo.bType != (int)Protocol.TASK_TYPE.TT_VIP_TIP_TASK &&
				ssTaskData.m_NormalTaskList [i].stTaskInfo.bStatus == (int)Protocol.TASK_STATUS.ETS_NOT_FNSH) {
				m_TaskPoint.SetActiveRecursively (true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Shows exactly one of four switch variants: 0 when star and relay are both closed, 1 when
	/// only star is closed, 2 when only relay is closed, 3 when both are open. The selected label
	/// turns brown (0.49, 0.153, 0), the others white, and the knob tweens for 0.2s to the selected
	/// x.
	/// </summary>
	private void RefreshModeSwitch()
	{
		m_ModeSwitch0.SetActiveRecursively(false);
		m_ModeSwitch1.SetActiveRecursively(false);
		m_ModeSwitch2.SetActiveRecursively(false);
		m_ModeSwitch3.SetActiveRecursively(false);
		// No switch
		if(ssUtil.CheckCloseTag((Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_STAR_MODE)) 
		   && ssUtil.CheckCloseTag((Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_RELAY_MODE)))
		{
			m_ModeSwitch0.SetActiveRecursively(true);
		}
		else if(ssUtil.CheckCloseTag((Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_STAR_MODE)))
		{
			m_ModeSwitch1.SetActiveRecursively(true);
			GameObject switchMsg = (m_ModeSwitch1.transform.FindChild("Switch") as Transform).gameObject;
			if(m_IsRelay == true)
			{
				// Relay selected: knob at x -166 with Mode2 highlighted. Otherwise x 63 with
				// Mode3.
				TweenPosition.Begin(switchMsg, 0.2f, new Vector3(-166, -26, 10));
				(m_ModeSwitch1.transform.FindChild("Mode2") as Transform).GetComponent<UILabel>().color = new Color(0.49f, 0.153f, 0.0f);
				(m_ModeSwitch1.transform.FindChild("Mode3") as Transform).GetComponent<UILabel>().color = Color.white;				
			}
			else
			{
				TweenPosition.Begin(switchMsg, 0.2f, new Vector3(63, -26, 10));
				(m_ModeSwitch1.transform.FindChild("Mode2") as Transform).GetComponent<UILabel>().color = Color.white;
				(m_ModeSwitch1.transform.FindChild("Mode3") as Transform).GetComponent<UILabel>().color = new Color(0.49f, 0.153f, 0.0f);
			}
		}
		else if(ssUtil.CheckCloseTag((Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_RELAY_MODE)))
		{
			m_ModeSwitch2.SetActiveRecursively(true);
			GameObject switchMsg = (m_ModeSwitch2.transform.FindChild("Switch") as Transform).gameObject;
			if(m_IsStarMode == true)
			{
				// Star selected: knob at x -166 with Mode2 highlighted. Otherwise x 63 with Mode3.
				TweenPosition.Begin(switchMsg, 0.2f, new Vector3(-166, -26, 10));
				(m_ModeSwitch2.transform.FindChild("Mode2") as Transform).GetComponent<UILabel>().color = new Color(0.49f, 0.153f, 0.0f);
				(m_ModeSwitch2.transform.FindChild("Mode3") as Transform).GetComponent<UILabel>().color = Color.white;				
			}
			else
			{
				TweenPosition.Begin(switchMsg, 0.2f, new Vector3(63, -26, 10));
				(m_ModeSwitch2.transform.FindChild("Mode2") as Transform).GetComponent<UILabel>().color = Color.white;
				(m_ModeSwitch2.transform.FindChild("Mode3") as Transform).GetComponent<UILabel>().color = new Color(0.49f, 0.153f, 0.0f);
			}
		}
		else
		{
			m_ModeSwitch3.SetActiveRecursively(true);
			GameObject switchMsg = (m_ModeSwitch3.transform.FindChild("Switch") as Transform).gameObject;
			
			// In the three-way switch, relay is x -56 (Mode1), star x -206 (Mode2) and normal x 94
			// (Mode3).
			if (m_IsRelay) {
				TweenPosition.Begin (switchMsg, 0.2f, new Vector3 (-56, -26, 10));
				(m_ModeSwitch3.transform.FindChild ("Mode1") as Transform).GetComponent<UILabel> ().color = new Color (0.49f, 0.153f, 0.0f);
				(m_ModeSwitch3.transform.FindChild ("Mode2") as Transform).GetComponent<UILabel> ().color = Color.white;
				(m_ModeSwitch3.transform.FindChild ("Mode3") as Transform).GetComponent<UILabel> ().color = Color.white;				
			} else if (m_IsStarMode) {
				TweenPosition.Begin (switchMsg, 0.2f, new Vector3 (-206, -26, 10));
				(m_ModeSwitch3.transform.FindChild ("Mode1") as Transform).GetComponent<UILabel> ().color = Color.white;
				(m_ModeSwitch3.transform.FindChild ("Mode2") as Transform).GetComponent<UILabel> ().color = new Color (0.49f, 0.153f, 0.0f);
				(m_ModeSwitch3.transform.FindChild ("Mode3") as Transform).GetComponent<UILabel> ().color = Color.white;				
			} else {
				TweenPosition.Begin (switchMsg, 0.2f, new Vector3 (94, -26, 10));
				(m_ModeSwitch3.transform.FindChild ("Mode1") as Transform).GetComponent<UILabel> ().color = Color.white;
				(m_ModeSwitch3.transform.FindChild ("Mode2") as Transform).GetComponent<UILabel> ().color = Color.white;
				(m_ModeSwitch3.transform.FindChild ("Mode3") as Transform).GetComponent<UILabel> ().color = new Color (0.49f, 0.153f, 0.0f);
			}
		}
	}

	void RebuildStarModeInfo ()
	{
		// A new instance is made on every star-mode rebuild rather than taken from a pool.
		GameObject go = Instantiate (Resources.Load ("UI/Normal/ItemStarModeInfo")) as GameObject;
			
		go.transform.parent = m_Grid.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		UIButtonMessage[] message = go.GetComponentsInChildren<UIButtonMessage> ();
		foreach (UIButtonMessage item in message) {
			item.target = gameObject;
		}
		
		
		// Evaluates to "429496729500".
		go.name = ((MaxScore) * 100).ToString ();
		UILabel label = go.transform.FindChild ("LabelStarMode").GetComponent<UILabel> ();
		label.text = ssStarModeData.title;
		UISprite sprite = go.transform.FindChild ("SpriteStarMode").GetComponent<UISprite> ();

		sprite.spriteName = "StarMode" + ssStarModeData.id;
		sprite.MakePixelPerfect ();
		
		// Key 0 is used so Reset removes this row along with the friend rows.
		m_ItemList [0] = go;
	}
	
	void OnStarModeInfo (GameObject sender)
	{
		MenuComponent<MenuWebView>.Instance.ShowURL (ssStarModeData.url, false, false, false);
	}

	void InviteFriends()
	{
		Share.SNSShareInfo(Protocol.ENMOPENPLATTIPSTYPE.EOPT_CSShareType_InvitFriend, true, false, null, 0);
	}

	void OnShowPlayerInfo (GameObject sender)
	{
		// The lock is shared with OnGiftPass, so while it is set neither handler opens anything.
		if (!LockPlayerInfoOrGiftPass) {
			LockPlayerInfoOrGiftPass = true;
			MenuComponent<MenuPlayerInfo>.Instance.Open(sender.transform.GetComponent<ItemFriend>().UID,ViewGarage.UIState.HOME,0,false);
		}
	}

	void OnShowPlayerInfoFund (GameObject sender)
	{
		MenuComponent<MenuPlayerInfo>.Instance.Open(sender.transform.GetComponent<ItemFundData>().UID,ViewGarage.UIState.HOME,0,false);
	}

	void OnPVP(GameObject sender)
	{
		// The click comes from a child of the row, so the ItemFriend is on the sender's parent.
		ItemFriend item = sender.transform.parent.GetComponent<ItemFriend>();
		uint uid = item.UID;
		// On the player's own row the button toggles their own no-PVP privacy flag and sends it.
		// Example: a flag of 1 becomes false.
		if(uid == ssPlayerInfo.ID)
		{
			byte[] privacyFlags = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.szPrivacyFlag;
			bool bFlag = ssPlayerInfo.GetPrivacyFlag(ref privacyFlags, Protocol.PLAYERPRIVACYFLAGIDX.EPPFI_BEY_PVP) == 1 ? true : false;
			bFlag = !bFlag;
			ssPlayerInfo.SetPrivacyFlag(ref privacyFlags, Protocol.PLAYERPRIVACYFLAGIDX.EPPFI_BEY_PVP, bFlag);
			ssPlayerInfo.Instance.RequestSetPrivacyFlag(privacyFlags);
			return;
		}
		
		Protocol.PlayerVisibleBaseInfoForFriendList playerInfo = ssFriendData.m_FriendList[uid];
		
		// An existing challenge record takes priority. If this player is the challenger, tips are
		// shown. If this player is being challenged, that race starts. A record of approve type
		// alone does nothing.
		if (ssPvpData.GetChallengeInfo(uid, Protocol.FRIEND_CHALLENGE_INFO_TYPE.FCIT_CHANLLENGER) != null
		    || ssPvpData.GetChallengeInfo(uid, Protocol.FRIEND_CHALLENGE_INFO_TYPE.FCIT_BECHALLANGER) != null
		    || ssPvpData.GetChallengeInfo(uid, Protocol.FRIEND_CHALLENGE_INFO_TYPE.FCIT_APPORVE) != null) {
			//挑战状态判断
			if (ssPvpData.GetChallengeInfo(uid, Protocol.FRIEND_CHALLENGE_INFO_TYPE.FCIT_CHANLLENGER) != null) {
				item.ShowPVPTips();
			}
			else if (ssPvpData.GetChallengeInfo(uid, Protocol.FRIEND_CHALLENGE_INFO_TYPE.FCIT_BECHALLANGER) != null) {
				ssPvpData.SetPvpInfo(Protocol.GameMode.RACE_MODE_FRIEND_BECHALLENGE, playerInfo);                 
				ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
			}
			return;
		}
		
		byte[] privacyFlag = playerInfo.szPrivacyFlag;
		// A flag of 0 lets the friend be challenged; otherwise a rejection popup names them.
		if (ssPlayerInfo.GetPrivacyFlag(ref privacyFlag, Protocol.PLAYERPRIVACYFLAGIDX.EPPFI_BEY_PVP) == 0) {
			ssPvpData.SetPvpInfo(Protocol.GameMode.RACE_MODE_FRIEND_CHALLENGE, playerInfo);  
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
		} else {
			MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, string.Format(Localization.instance.Get("RejectChallenge"), StringUtility.UTF8BytesToString(ref playerInfo.szName)));
		}
	}

	void OnClickLottery()
	{
		MenuLottery.OnLotteryBtnClick();
		RedPoint.Touch("LotteryButton", false);
	}

	void OnClickVip()
	{
		// The VIP screen follows the shop close tag, so closing the shop also disables it.
		bool flag = ssUtil.CheckCloseTag((Protocol.ENMCLIENTTAGCLOSETTYPE.ECTT_SELECT_CAR_SHOP));
		if(flag)
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "VIPDisable" ) );
			return;
		}
		else
		{
			MenuBuyVIPMod.m_From = ViewGarage.UIState.HOME;
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
			RedPoint.Touch("VIPButton", false);
		}
	}
	public void CheckAndProc1stTakeFund()
	{
		// The tip is shown only once per device, tracked by the PlayerPrefs key set after the
		// popup.
		int hasNotify1stTake = PlayerPrefs.GetInt("iHasNotify1stFundTake", 0);
		if(hasNotify1stTake == 0)
		{
			uint wMaxFriendFundNum = ssFriendFundData.m_wMaxFriendFundNum;
			uint dwMinFriendFundScore = ssFriendFundData.m_dwMinFriendFundScore;
			string contentTip = string.Format(Localization.instance.Get("FundMsg_1stFundTakeTip"), wMaxFriendFundNum, dwMinFriendFundScore);
			MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, contentTip);

			
			PlayerPrefs.SetInt("iHasNotify1stFundTake", 1);
		}
	}
	public bool LockPlayerInfoOrGiftPass = false; 
	void OnGiftPass (GameObject sender)
	{
		if (!LockPlayerInfoOrGiftPass) {
			LockPlayerInfoOrGiftPass = true;
			giftSender = sender;
			// The first gift ever shows a tip whose confirm callback sends the gift. The key is
			// set before the popup, so the tip appears once.
			if (!PlayerPrefs.HasKey ("GiftPass")) {
				PlayerPrefs.SetInt ("GiftPass", 1);
				MenuPopUp.Create (MenuPopUp.eStyle.Done, OnGiftPassImmediate, null, Localization.instance.Get ("GiftEnergyTip"));
			} else {
				OnGiftPassImmediate ();
			}
		}
	}
	
	/// <summary>
	/// Set in OnGiftPass so the deferred popup callback knows which row was clicked.
	/// </summary>
	private GameObject giftSender;
	
	void OnGiftPassImmediate ()
	{
		ItemFriend item = giftSender.transform.parent.GetComponent<ItemFriend>();
		uint uid = item.UID;
		
		// On the player's own row this toggles their own no-gift privacy flag instead of sending.
		if(uid == ssPlayerInfo.ID)
		{
			byte[] privacyFlags = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.szPrivacyFlag;
			bool bFlag = ssPlayerInfo.GetPrivacyFlag(ref privacyFlags, Protocol.PLAYERPRIVACYFLAGIDX.EPPFI_BEY_SEND_TIRE) == 1 ? true : false;
			bFlag = !bFlag;
			ssPlayerInfo.SetPrivacyFlag(ref privacyFlags, Protocol.PLAYERPRIVACYFLAGIDX.EPPFI_BEY_SEND_TIRE, bFlag);
			ssPlayerInfo.Instance.RequestSetPrivacyFlag(privacyFlags);
		}
		else
		{
			Protocol.PlayerVisibleBaseInfoForFriendList playerInfo = ssFriendData.m_FriendList [uid];
			
			// 送爱心
			
			byte[] privacyFlag = playerInfo.szPrivacyFlag;
			if (ssPlayerInfo.GetPrivacyFlag (ref privacyFlag, Protocol.PLAYERPRIVACYFLAGIDX.EPPFI_BEY_SEND_TIRE) == 0) {
				// If the send request is refused, the row's send time is shown again and the lock
				// is released so another click works.
				if (!ssPlayerInfo.Instance.RequestSendFriendTire (uid)) {
					item.ShowHideSendTime (true);
					LockPlayerInfoOrGiftPass = false;
				}
			} else {
				LockPlayerInfoOrGiftPass = false;
				MenuPopUp.Create (MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, string.Format (Localization.instance.Get ("ForbidHeart"), StringUtility.UTF8BytesToString (ref playerInfo.szName)));
			}
		}
	}
	
	void OnGetLocation ()
	{
		ViewGarage.Instance.SetUIState (ViewGarage.UIState.SOCIAL);
	}
	
	public void OnSetting ()
	{
		ViewGarage.Instance.SetUIState (ViewGarage.UIState.SETTING);
	}
	
	public void OnShowLoginTask ()
	{
		Protocol.MonthAccLoginTaskInfo loginAward = null;
		loginAward = ssLoginAwardData.GetLoginAwardCfg();
		// A bDayNum of 0 is treated the same as a missing config.
		if(loginAward != null && loginAward.bDayNum != 0)
		{
			MenuLoginAward award = MenuComponent<MenuLoginAward>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Normal/MenuLoginAward", true );
			if(award != null)
			{
				award.OnShowLoginAward(loginAward);
			}
		}
		else
		{
			// The request is sent through the network layer, and its result reaches
			// ssLoginAwardData through ResponseGetAccLoginCfg.
			RequestReqGetAccLoginCfg();
			loginAward = ssLoginAwardData.GetLoginAwardCfg();
			
			if(loginAward != null && loginAward.bDayNum != 0)
			{
				MenuLoginAward award = MenuComponent<MenuLoginAward>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Normal/MenuLoginAward", true );
				if(award != null)
				{
					award.OnShowLoginAward(loginAward);
				}
			}
		}
	}
	
	public void RequestReqGetAccLoginCfg()
	{
		Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ECSMI_ReqGetGlobalCfg);
		Protocol.CSReqGetGlobalCfgPara para = msg.stMsgPara.stCSReqGetGlobalCfgPara;
		
		para.ullFlag = (ulong)Protocol.CS_REQ_GET_GLOBAL_CFG_FLAG.CRGGCF_MONTHACCLOGIN;
		
		Network.Instance.SendCSMsg(ref msg, ResponseGetAccLoginCfg);
		// The loading overlay opened here is released at the top of ResponseGetAccLoginCfg.
		MenuLoading.Create(string.Empty);
	}
	
	public void ResponseGetAccLoginCfg(CSMsgResult result, Protocol.CSMsg msg)
	{
		MenuLoading.ReleaseObject();

		if(CSMsgResult.kCon_Success == result)
		{
			Protocol.CSResGetGlobalCfgPara para = msg.stMsgPara.stCSResGetGlobalCfgPara;
			// The cache is updated only on a successful result with the update flag set, and a day
			// count of 0 is reported as an error instead of being stored.
			if(ssUtil.IsSuccessfulResponse(para.stResultInfo) && para.bNeedUpdateMonthAccLoginTaskInfo == 1)
			{
				Protocol.MonthAccLoginTaskInfo taskInfo = new Protocol.MonthAccLoginTaskInfo();
				taskInfo.bAlreadyTakenAwardToday = para.stMonthAccLoginTaskInfo.bAlreadyTakenAwardToday;
				taskInfo.astAwardInfo = para.stMonthAccLoginTaskInfo.astAwardInfo;
				taskInfo.bCurAwardIdx = para.stMonthAccLoginTaskInfo.bCurAwardIdx;
				taskInfo.bDayNum = para.stMonthAccLoginTaskInfo.bDayNum;
				if(taskInfo.bDayNum != 0)
				{
					ssLoginAwardData.SetLoginAwardCfg(taskInfo);
				}
				else
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("ResponseGetAccLoginCfg_Error"));
				}
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler();
		}
	}

	void OnShowAD()
	{
		
	}
	
	void OnMessage ()
	{
		MenuLoading.Create( Localization.instance.Get( "PrepareMail" ) );
		// Invoke finds the method by its name string, so renaming ShowMailMenu breaks this call.
		Invoke( "ShowMailMenu",0.1f );
	}

	void ShowMailMenu()
	{
		ViewGarage.Instance.SetUIState (ViewGarage.UIState.MAIL);
	}
	
	void OnMyPVP ()
	{
		ViewGarage.Instance.SetUIState (ViewGarage.UIState.PVP);
	}
	
	void OnAddFriend ()
	{
	}
	
	void OnOpenGem ()
	{
		// Station configs are requested for both the common (type 0) and elite (type 1) levels
		// before the gems view opens.
		ssBaseLevelData levelData = LevelDataFactory.Instance ().GetLevelDataObj (LevelDataFactory.LevelType.LevelTypeCommon);
		if (levelData != null) {
			levelData.m_stationType = 0;
			levelData.ReqGetStationCfg ();
		}
		ssBaseLevelData eleteLevelData = LevelDataFactory.Instance ().GetLevelDataObj (LevelDataFactory.LevelType.LevelTypeElite);
		if (eleteLevelData != null) {
			eleteLevelData.m_stationType = 1;
			eleteLevelData.ReqGetStationCfg ();
		}
		
		MenuComponent<MenuGems>.Instance.m_BackTo = ViewGarage.UIState.HOME;
		ViewGarage.Instance.SetUIState (ViewGarage.UIState.MENU_GEMS);
	}
	
	void OnPrix ()
	{
		ViewGarage.Instance.SetUIState (ViewGarage.UIState.WORLD_PVP);
	}
	
	void OnGuild ()
	{
		RedPoint.Touch("GuildButton", false);
		ssMotorcadeData.m_AgreeJoinGuildRedPoint = false;
		
		// A guild ID of 0 sends the player to the join screen; otherwise the guild home opens and
		// join notifications are enabled.
		if (ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID == 0) {
			ViewGarage.Instance.SetUIState (ViewGarage.UIState.MOTORCADE_JOIN);
			
		} else {
			ViewGarage.Instance.SetUIState (ViewGarage.UIState.MOTORCADE_HOME);
			ssMotorcadeData.ReqEnableMsgPush (Protocol.GUILD_MSGPUSH_TYPE.PUSH_TYPE_NEW_GS_JOIN_SHOW);
		}
	}

	public void ReflashItemState(uint uid)
	{
		// Throws if uid has no row on the current page.
		ItemFriend item = m_ItemList [uid].GetComponent<ItemFriend>();
		item.Reflesh();
	}

	public void ReflashAllItemState()
	{
		foreach(uint uid in m_ItemList.Keys)
		{
			ReflashItemState(uid);
		}
	}
	
	void OnShowMoreOption ()
	{
		// Toggles the panel; RefreshMoreOption applies it along with the matching red points.
		m_ShowMoreOption = !m_ShowMoreOption;
		RefreshMoreOption ();
	}

	void OnStarRank(GameObject sender)
	{
		m_IsStarMode = true;
		m_IsFighter = false;
		m_IsRelay = false;
		// The page index is kept across a mode change, so the new list is shown from the same
		// page.
		RebuildWidget();
	}

	void OnRelayRank(GameObject sender)
	{
		m_IsStarMode = false;
		m_IsFighter = false;
		m_IsRelay = true;
		RebuildWidget();
	}
	
	void OnNormalRank(GameObject sender)
	{

		m_IsStarMode = false;
		m_IsFighter = false;
		m_IsRelay = false;
		RebuildWidget();
	}
	
	void OnQuest (GameObject sender)
	{
		MenuQuest.m_BackTo = ViewGarage.UIState.HOME;
		ssPlayerInfo.m_RaceMode = Protocol.GameMode.RACE_MODE_TASK;
		ViewGarage.Instance.SetUIState (ViewGarage.UIState.QUEST);
		RedPoint.Touch("TaskButton", false);
	}
	
	void OnDestroy ()
	{
		// The markers are made separately and may be detached from the grid, so they are destroyed
		// explicitly.
		if (PageDown) {
			Destroy (PageDown);
			PageDown = null;
		}
		if (PageUp) {
			Destroy (PageUp);
			PageUp = null;
		}
	}
}
