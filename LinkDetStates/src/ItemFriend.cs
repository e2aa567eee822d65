/*
 * Drives one row of a friend ranking list. Init stores a friend's visible info and a page start
 * offset, clears per-row state and calls Reflesh, which fills in name, score, vehicle,
 * backgrounds, VIP marks and the gift and PVP buttons; the mode flags on MenuFriend pick which
 * score record is shown. Each LateUpdate compares the row's position with the UIPanel two levels
 * up. Far out of view, the row turns off all children and its collider; on return it restores the
 * children's captured active states, rank, portrait and buttons. One timestamp times both the
 * two-second gift countdown and the PVP tip.
 */
using Protocol;
using UnityEngine;

public class ItemFriend : MonoBehaviour
{
	/// <summary>
	/// Zero-based position within the current page, set by OnOrderChange; UpdateRank combines it
	/// with startRankIndex.
	/// </summary>
	public int RankIndex;
	public UILabel score;
	public UILabel nonScore;
	public UILabel lastScore;
	public UILabel lastWeek;
	public UILabel tenThousand;
	private const long MaxScore = 4294967295L;
	public UILabel nextSendTime;
	public UISprite nextSendBK;
	public GameObject m_PVPTips;
	public GameObject m_ButtonPass;
	public GameObject m_ButtonPVP;
	public UITexture uiPortrait;
	public UISprite uiQQVip;
	public GameObject m_OtherBackGround;
	public GameObject m_SelfBackGround;
	public GameObject m_InGameFriendFlag;
	/// <summary>
	/// True while the gift countdown label is shown in place of nextSendBK.
	/// </summary>
	private bool bShowSendTime;
	/// <summary>
	/// Time.time when the countdown or PVP tip was last shown; both use this one field, so showing
	/// one restarts the other's two-second window.
	/// </summary>
	private float lastShowSendTime;
	private const float ShowSendTime = 2f;
	private UIPanel _ClipPanel;
	/// <summary>
	/// Texture the portrait held at Awake, put back by Reset before a new portrait download.
	/// </summary>
	private Texture defaultPortrait;
	private Transform selfTrans;
	[HideInInspector]
	public uint playerID;
	[HideInInspector]
	public uint UID;
	/// <summary>
	/// Page start offset from Init; when above zero, UpdateRank subtracts one from the displayed
	/// rank.
	/// </summary>
	private int startRankIndex;
	public GameObject goSpeBackGround;
	private const int SpeBackGroundItemId = 30001;
	public bool enablePVP = true;
	public bool enableGift = true;
	/// <summary>
	/// Set to PortraitDone as soon as a download is requested, so RequestDownloadPortrait asks only
	/// once per Reset.
	/// </summary>
	private ssUtil.PortraitStatus portraitStatus;
	private string NextGiftTimeStr = string.Empty;
	/// <summary>
	/// Makes the next LateUpdate capture the children's active states; Reset sets it again.
	/// </summary>
	private bool bFirstUpdate = true;
	/// <summary>
	/// Whether the children are currently switched on by ActiveChildren; starts false after Reset.
	/// </summary>
	private bool bChildrenActive;
	/// <summary>
	/// Active state of each child captured on the first LateUpdate, indexed like the transform's
	/// children; ActiveChildren(true) restores from it, so the child count and order must not
	/// change in between.
	/// </summary>
	private bool[] ChildrenActiveStatus;
	private Protocol.PlayerVisibleBaseInfoForFriendList m_VisibleInfo;
	private void Awake()
	{
		if (this.uiPortrait != null)
		{
			// Captured before any downloaded portrait replaces it, so Reset can restore the
			// placeholder.
			this.defaultPortrait = this.uiPortrait.mainTexture;
		}
		this.ShowHideSendTime(false);
		this.m_PVPTips.SetActiveRecursively(false);
		this.selfTrans = base.transform;
		// The localized prefix is read only once per component.
		if (this.NextGiftTimeStr == string.Empty)
		{
			this.NextGiftTimeStr = Localization.instance.Get("NextSendHeartTime");
		}
	}
	private void UpdateRank()
	{
		// Example: RankIndex 2 with startRankIndex 0 gives rank 3; RankIndex 2 with startRankIndex
		// 10 gives 13, then 12 after the decrement below.
		int rank = this.RankIndex + this.startRankIndex + 1;
		if (this.startRankIndex > 0)
		{
			rank--;
		}
		if (rank <= 3)
		{
			// The crown sprite suffix is the raw sum RankIndex + startRankIndex, not the
			// decremented rank shown in the label.
			this.selfTrans.Find("RankMask").GetComponent<UISprite>().spriteName = "FriendCrown" + (this.RankIndex + this.startRankIndex).ToString();
			this.selfTrans.Find("Rank").GetComponent<UILabel>().text = rank.ToString();
		}
		else
		{
			this.selfTrans.Find("Rank").gameObject.SetActiveRecursively(true);
			this.selfTrans.Find("Rank").GetComponent<UILabel>().text = rank.ToString();
			this.selfTrans.Find("RankMask").gameObject.SetActiveRecursively(false);
		}
	}
	private void OnOrderChange(int newOrder)
	{
		// In star mode on the FRIEND screen the incoming order is shifted down by one before it
		// becomes RankIndex.
		if (MenuFriend.m_IsStarMode && ViewGarage.m_CurrentUIState == ViewGarage.UIState.FRIEND)
		{
			newOrder--;
		}
		this.RankIndex = newOrder;
		if (this.UID == ssPlayerInfo.ID)
		{
			// The local player's own row records its one-based rank on the shared player info.
			ssPlayerInfo.Instance.m_LastRank = this.RankIndex + 1;
		}
		this.UpdateRank();
	}
	/// <summary>
	/// Formats as H:MM:SS, dropping the hour part when zero and the minute part when both are zero.
	/// Examples: 3725 gives "1:02:05", 3605 gives "1:00:05", 65 gives "01:05", 45 gives "45".
	/// </summary>
	private string ConvertSeconds2String(int seconds)
	{
		string text = string.Empty;
		int hours = seconds / 3600;
		if (hours > 0)
		{
			text = text + hours.ToString() + ":";
		}
		int minutes = (seconds - hours * 3600) / 60;
		if (minutes > 0)
		{
			if (minutes > 9)
			{
				text = text + minutes.ToString() + ":";
			}
			else
			{
				text = text + "0" + minutes.ToString() + ":";
			}
		}
		else if (hours > 0)
		{
			text += "00:";
		}
		int secs = seconds % 60;
		if (secs > 9)
		{
			text += secs.ToString();
		}
		else
		{
			text = text + "0" + secs.ToString();
		}
		return text;
	}
	/// <summary>
	/// Swaps between the heart background and the countdown label; they are never shown together.
	/// Showing also restarts the two-second window checked by UpdateNextSendTime.
	/// </summary>
	public void ShowHideSendTime(bool bShow)
	{
		this.bShowSendTime = bShow;
		if (bShow)
		{
			this.lastShowSendTime = Time.time;
		}
		if (this.nextSendBK != null)
		{
			this.nextSendBK.enabled = !bShow;
		}
		if (this.nextSendTime != null)
		{
			this.nextSendTime.enabled = bShow;
		}
	}
	public void ShowPVPTips()
	{
		this.lastShowSendTime = Time.time;
		this.m_PVPTips.SetActiveRecursively(true);
	}
	public void UpdatePVPTips()
	{
		// Two seconds after the last ShowPVPTips or ShowHideSendTime(true), the tip is hidden; the
		// caller must call this repeatedly for that to happen.
		if (Time.time - this.lastShowSendTime > 2f)
		{
			this.m_PVPTips.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Does nothing unless the countdown is showing. Hides it once two seconds have passed or the
	/// remaining time reaches zero; otherwise rewrites the label as the localized prefix plus the
	/// formatted seconds.
	/// </summary>
	public void UpdateNextSendTime(int time)
	{
		if (!this.bShowSendTime || this.nextSendTime == null)
		{
			return;
		}
		if (Time.time - this.lastShowSendTime > 2f)
		{
			this.ShowHideSendTime(false);
		}
		else if (time > 0)
		{
			this.nextSendTime.text = this.NextGiftTimeStr + this.ConvertSeconds2String(time);
		}
		else
		{
			this.ShowHideSendTime(false);
		}
	}
	/// <summary>
	/// Looks up the UIPanel on the row's grandparent lazily and caches it; a missing panel is
	/// looked up again on each access, and Reset clears the cache.
	/// </summary>
	private UIPanel ClipPanel
	{
		get
		{
			if (this._ClipPanel == null && this.selfTrans.parent != null && this.selfTrans.parent.parent != null)
			{
				this._ClipPanel = this.selfTrans.parent.parent.GetComponent<UIPanel>();
			}
			return this._ClipPanel;
		}
	}
	/// <summary>
	/// With no clipping panel every row counts as in range. Example: clipRange.y 0, clipRange.w 400
	/// and local y -150 give offset 150, inside (-100, 500), so true; local y -600 gives offset
	/// 600, so false.
	/// </summary>
	public bool InRange(float Margin = 100f)
	{
		if (this.ClipPanel == null)
		{
			return true;
		}
		float offset = this.ClipPanel.clipRange.y - this.selfTrans.localPosition.y;
		if (offset > -Margin && offset < this.ClipPanel.clipRange.w + Margin)
		{
			return true;
		}
		return false;
	}
	public void RequestDownloadPortrait()
	{
		if (this.uiPortrait != null && this.portraitStatus == ssUtil.PortraitStatus.PortraitNone)
		{
			// The status is set before the request, so this call is not repeated even though the
			// texture arrives later through the ref to uiPortrait.
			this.portraitStatus = ssUtil.PortraitStatus.PortraitDone;
			ssNetTextureMgr.Instance.GetPortraitByID(this.playerID, ref this.uiPortrait, false);
		}
	}
	/// <summary>
	/// Uses a wider margin for hiding (300) than for showing (100). A row between the two keeps its
	/// current state, so it does not flicker on and off at one edge.
	/// </summary>
	private void CheckVisibility()
	{
		if (this.bChildrenActive && !this.InRange(300f))
		{
			this.ActiveChildren(false);
		}
		else
		{
			if (!this.bChildrenActive && this.InRange(100f))
			{
				this.ActiveChildren(true);
			}
		}
	}
	private void LateUpdate()
	{
		// The children's active states are captured after the first frame's setup, not in Awake,
		// so the states set by Reflesh are the ones restored later.
		if (this.bFirstUpdate)
		{
			this.bFirstUpdate = false;
			int childCount = this.selfTrans.GetChildCount();
			// A snapshot that already exists is kept; only Reset clears it for a new capture.
			if (this.ChildrenActiveStatus == null)
			{
				this.ChildrenActiveStatus = new bool[childCount];
				for (int i = 0; i < childCount; i++)
				{
					this.ChildrenActiveStatus[i] = this.selfTrans.GetChild(i).gameObject.active;
				}
			}
		}
		this.CheckVisibility();
	}
	/// <summary>
	/// Hiding deactivates every child and disables the collider, so the row cannot be clicked.
	/// Showing restores each child from the snapshot and, if none was captured yet, leaves children
	/// as they are. It then redraws rank, requests the portrait and resets the buttons.
	/// </summary>
	private void ActiveChildren(bool bFlag)
	{
		this.bChildrenActive = bFlag;
		int childCount = this.selfTrans.GetChildCount();
		for (int i = 0; i < childCount; i++)
		{
			if (!bFlag)
			{
				this.selfTrans.GetChild(i).gameObject.active = false;
			}
			else
			{
				if (this.ChildrenActiveStatus != null)
				{
					this.selfTrans.GetChild(i).gameObject.active = this.ChildrenActiveStatus[i];
				}
			}
		}
		base.collider.enabled = bFlag;
		if (bFlag)
		{
			this.UpdateRank();
			this.RequestDownloadPortrait();
			// Same rule as in Reflesh: a friend with no in-game flag entry, a zero entry, or the
			// local player gets a button; any other friend gets neither button.
			if (!ssFriendData.m_InGameFriendFlag.ContainsKey(this.m_VisibleInfo.dwUID) || (ssFriendData.m_InGameFriendFlag.ContainsKey(this.m_VisibleInfo.dwUID) && ssFriendData.m_InGameFriendFlag[this.m_VisibleInfo.dwUID] == 0u) || this.m_VisibleInfo.dwUID == ssPlayerInfo.ID)
			{
				// The WORLD_PVP_FRIEND screen shows the PVP button; every other screen shows the
				// gift button.
				if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP_FRIEND)
				{
					this.m_ButtonPass.SetActiveRecursively(false);
					this.m_ButtonPVP.SetActiveRecursively(true);
				}
				else
				{
					this.m_ButtonPass.SetActiveRecursively(true);
					this.m_ButtonPVP.SetActiveRecursively(false);
				}
			}
			else
			{
				this.m_ButtonPass.SetActiveRecursively(false);
				this.m_ButtonPVP.SetActiveRecursively(false);
			}
			this.m_PVPTips.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Clears everything tied to the previous friend so the next Init starts clean. It forces a new
	/// child snapshot and a new portrait download on the next LateUpdate and ActiveChildren(true).
	/// </summary>
	public void Reset()
	{
		this._ClipPanel = null;
		if (this.uiPortrait != null)
		{
			this.uiPortrait.mainTexture = this.defaultPortrait;
		}
		this.portraitStatus = ssUtil.PortraitStatus.PortraitNone;
		this.ChildrenActiveStatus = null;
		this.bChildrenActive = false;
		this.bFirstUpdate = true;
		this.startRankIndex = 0;
	}
	/// <summary>
	/// Order matters: Reset first, then the new info and offset, then Reflesh. CheckVisibility runs
	/// again after 0.1 s as well as from every LateUpdate.
	/// </summary>
	public void Init(Protocol.PlayerVisibleBaseInfoForFriendList info, int pageStartIndex)
	{
		this.Reset();
		this.m_VisibleInfo = info;
		// A UIPanel on the row itself is destroyed; ClipPanel only looks at the grandparent.
		UIPanel panel = base.GetComponent<UIPanel>();
		if (panel != null)
		{
			NGUITools.Destroy(panel);
		}
		this.startRankIndex = pageStartIndex;
		this.Reflesh();
		base.Invoke("CheckVisibility", 0.1f);
	}
	public void Reflesh()
	{
		// playerID and UID are both the friend's dwUID; other methods compare either of them with
		// ssPlayerInfo.ID to detect the local player's own row.
		this.playerID = this.m_VisibleInfo.dwUID;
		bool isSelf = this.playerID == ssPlayerInfo.ID;
		this.UID = this.m_VisibleInfo.dwUID;
		this.selfTrans.FindChild("Name").GetComponent<UILabel>().text = ssUtil.ShortName(ref this.m_VisibleInfo.szName, 6);
		// Mode flags are checked in a fixed priority: star, then fighter, then relay; normal is
		// used only when none is set.
		if (MenuFriend.m_IsStarMode)
		{
			this.RefreshStarGameModeFriendItem();
		}
		else
		{
			if (MenuFriend.m_IsFighter)
			{
				this.RefreshFighterGameModeFriendItem();
			}
			else
			{
				if (MenuFriend.m_IsRelay)
				{
					this.RefreshRelayGameModeFriendItem();
				}
				else
				{
					this.RefreshNormalGameModeFriendItem();
				}
			}
		}
		this.m_OtherBackGround.SetActiveRecursively(false);
		this.m_SelfBackGround.SetActiveRecursively(false);
		if (isSelf)
		{
			this.m_SelfBackGround.SetActiveRecursively(true);
		}
		else
		{
			this.m_OtherBackGround.SetActiveRecursively(true);
		}
		// The special background starts hidden for every row; only the local player's row can turn
		// it back on.
		if (goSpeBackGround)
		{
			goSpeBackGround.SetActiveRecursively(false);
		}
		if (isSelf)
		{
			// Owning item 30001 replaces the self background with goSpeBackGround.
			bool hasSpecialBackground = ssPlayerInfo.Instance.HasItem(SpeBackGroundItemId);
			if (m_SelfBackGround)
			{
				m_SelfBackGround.SetActiveRecursively(!hasSpecialBackground);
			}
			if (goSpeBackGround)
			{
				goSpeBackGround.SetActiveRecursively(hasSpecialBackground);
			}
		}
		// Gift and PVP buttons appear only for friends without a nonzero in-game flag, or for the
		// local player. The in-game flag object is shown exactly when both buttons are hidden.
		if (!ssFriendData.m_InGameFriendFlag.ContainsKey(this.m_VisibleInfo.dwUID) || (ssFriendData.m_InGameFriendFlag.ContainsKey(this.m_VisibleInfo.dwUID) && ssFriendData.m_InGameFriendFlag[this.m_VisibleInfo.dwUID] == 0u) || this.m_VisibleInfo.dwUID == ssPlayerInfo.ID)
		{
			if (m_InGameFriendFlag)
			{
				m_InGameFriendFlag.SetActiveRecursively(false);
			}
			if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP_FRIEND)
			{
				this.m_ButtonPass.SetActiveRecursively(false);
				this.m_ButtonPVP.SetActiveRecursively(true);
			}
			else
			{
				this.m_ButtonPass.SetActiveRecursively(true);
				this.m_ButtonPVP.SetActiveRecursively(false);
			}
		}
		else
		{
			if (m_InGameFriendFlag)
			{
				m_InGameFriendFlag.SetActiveRecursively(true);
			}
			this.m_ButtonPass.SetActiveRecursively(false);
			this.m_ButtonPVP.SetActiveRecursively(false);
		}

		this.ReflashHeartOrPVP(this.m_VisibleInfo);
		this.m_PVPTips.SetActiveRecursively(false);
		// The VIP and NobleVIP markers are only ever deactivated in this method, never turned back
		// on here.
		if (this.m_VisibleInfo.bVipLevel == 0)
		{
			this.selfTrans.FindChild("VIP").gameObject.SetActiveRecursively(false);
		}
		// The local player's noble level comes from ssVipData; other players use the level carried
		// in the friend info.
		if ((isSelf && ssVipData.m_NobleVipLevel == 0u) || (!isSelf && this.m_VisibleInfo.bNobleLevel == 0))
		{
			this.selfTrans.FindChild("NobleVIP").gameObject.SetActiveRecursively(false);
		}

		if (uiQQVip != null) {
			// The sprite is set even for level 0, but the object stays active only for a positive
			// level.
			int qqVipLevelByUID = ssUtil.GetQQVipLevelByUID(playerID);
			uiQQVip.spriteName = ssUtil.GetQQVipSpriteName(qqVipLevelByUID);
			uiQQVip.gameObject.SetActive(qqVipLevelByUID > 0);
		}
	}
	/// <summary>
	/// Shows this week's best score, or last week's with its label if this week is zero, or the
	/// no-score label. The GameObject name becomes a number: score times 10 (plus 1 for the local
	/// player) this week, and (score - 4294967295) times 10 (plus 1) last week. For scores up to
	/// 4294967295 this puts this-week rows above last-week rows in numeric order, with self above
	/// an equal score.
	/// </summary>
	private void RefreshNormalGameModeFriendItem()
	{
		bool isSelf = this.playerID == ssPlayerInfo.ID;
		if (this.m_VisibleInfo.ullEnlareMaxSingleGameScoreThisWeek > 0uL)
		{
			this.score.gameObject.SetActiveRecursively(true);
			this.score.text = ssUtil.FmtNum((long)this.m_VisibleInfo.ullEnlareMaxSingleGameScoreThisWeek);
			this.tenThousand.gameObject.SetActiveRecursively(false);
			this.score.color = new Color(0.30980393f, 0.30980393f, 0.30980393f);
			this.nonScore.gameObject.SetActiveRecursively(false);
			this.lastWeek.gameObject.SetActiveRecursively(false);
			this.lastScore.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				// Example: a this-week score of 1234 names the local player's row "12341" and
				// another friend's "12340".
				base.name = ((long)this.m_VisibleInfo.ullEnlareMaxSingleGameScoreThisWeek * 10L + 1L).ToString();
			}
			else
			{
				base.name = ((long)this.m_VisibleInfo.ullEnlareMaxSingleGameScoreThisWeek * 10L).ToString();
			}
		}
		else if (this.m_VisibleInfo.ullEnlareMaxSingleGameScoreLastWeek > 0uL)
		{
			this.score.gameObject.SetActiveRecursively(false);
			this.lastWeek.gameObject.SetActiveRecursively(true);
			this.lastScore.gameObject.SetActiveRecursively(true);
			this.lastScore.text = ssUtil.FmtNum((long)this.m_VisibleInfo.ullEnlareMaxSingleGameScoreLastWeek);
			this.tenThousand.gameObject.SetActiveRecursively(false);
			this.nonScore.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				// Example: last week 1000 gives (1000 - 4294967295) * 10 + 1 = -42949662949 for
				// self; a negative key for any last-week score up to 4294967295.
				base.name = (((long)this.m_VisibleInfo.ullEnlareMaxSingleGameScoreLastWeek - 4294967295L) * 10L + 1L).ToString();
			}
			else
			{
				base.name = (((long)this.m_VisibleInfo.ullEnlareMaxSingleGameScoreLastWeek - 4294967295L) * 10L).ToString();
			}
		}
		else
		{
			this.score.gameObject.SetActiveRecursively(false);
			this.nonScore.gameObject.SetActiveRecursively(true);
			this.lastWeek.gameObject.SetActiveRecursively(false);
			this.lastScore.gameObject.SetActiveRecursively(false);
			this.tenThousand.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				// Equals (0 - 4294967295) * 10 + 1, the key the last-week formula gives for a zero
				// score, so no-score rows fall below any last-week row.
				base.name = (-42949672949L).ToString();
			}
			else
			{
				base.name = (-42949672950L).ToString();
			}
		}
		// The car icon is updated only if the vehicle id is known in m_ThingData; otherwise the
		// previous sprite stays.
		if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(this.m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek))
		{
			this.selfTrans.FindChild("CarIcon").GetComponent<UISprite>().spriteName = this.m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek.ToString();
			this.selfTrans.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();
		}
		if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(this.m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek))
		{
			// The class sprite is "FriendClass" plus the rate, with an R or T variant for racing
			// and transform vehicle types; unknown vehicle ids leave the sprite unchanged.
			sbyte chRate = ssPlayerProfile.Instance.m_VehicleData[this.m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek].chRate;
			byte bVehicleType = ssPlayerProfile.Instance.m_VehicleData[this.m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek].bVehicleType;
			string spriteName = "FriendClass" + chRate.ToString();
			if ((VEHICLE_TYPE)bVehicleType == VEHICLE_TYPE.VEHICLE_SUB_TYPE_RACING)
			{
				spriteName = "FriendClassR" + chRate.ToString();
			}
			else
			{
				if ((VEHICLE_TYPE)bVehicleType == VEHICLE_TYPE.VEHICLE_TRANSFOR)
				{
					spriteName = "FriendClassT" + chRate.ToString();
				}
			}
			this.selfTrans.FindChild("Class").GetComponent<UISprite>().spriteName = spriteName;
		}
	}
	/// <summary>
	/// Same layout and name keys as the normal mode, but using the main weapon high score from this
	/// week's and last week's fighter-mode info and that info's car id.
	/// </summary>
	private void RefreshFighterGameModeFriendItem()
	{
		bool isSelf = this.playerID == ssPlayerInfo.ID;
		if (this.m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore > 0u)
		{
			this.score.gameObject.SetActiveRecursively(true);
			this.score.text = ssUtil.FmtNum((long)((ulong)this.m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore));
			this.tenThousand.gameObject.SetActiveRecursively(false);
			this.score.color = new Color(0.30980393f, 0.30980393f, 0.30980393f);
			this.nonScore.gameObject.SetActiveRecursively(false);
			this.lastWeek.gameObject.SetActiveRecursively(false);
			this.lastScore.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				// The uint score is widened to ulong by the 10uL factor, so the multiplication
				// cannot overflow 32 bits.
				base.name = (this.m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore * 10uL + 1uL).ToString();
			}
			else
			{
				base.name = (this.m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore * 10uL).ToString();
			}
		}
		else if (this.m_VisibleInfo.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore > 0u)
		{
			this.score.gameObject.SetActiveRecursively(false);
			this.lastWeek.gameObject.SetActiveRecursively(true);
			this.lastScore.gameObject.SetActiveRecursively(true);
			this.lastScore.text = ssUtil.FmtNum((long)((ulong)this.m_VisibleInfo.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore));
			this.tenThousand.gameObject.SetActiveRecursively(false);
			this.nonScore.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				base.name = (((long)((ulong)this.m_VisibleInfo.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore) - 4294967295L) * 10L + 1L).ToString();
			}
			else
			{
				base.name = (((long)((ulong)this.m_VisibleInfo.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore) - 4294967295L) * 10L).ToString();
			}
		}
		else
		{
			this.score.gameObject.SetActiveRecursively(false);
			this.nonScore.gameObject.SetActiveRecursively(true);
			this.lastWeek.gameObject.SetActiveRecursively(false);
			this.lastScore.gameObject.SetActiveRecursively(false);
			this.tenThousand.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				base.name = (-42949672949L).ToString();
			}
			else
			{
				base.name = (-42949672950L).ToString();
			}
		}
		if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(this.m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID))
		{
			this.selfTrans.FindChild("CarIcon").GetComponent<UISprite>().spriteName = this.m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID.ToString();
			this.selfTrans.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();
		}
		if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(this.m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID))
		{
			sbyte chRate = ssPlayerProfile.Instance.m_VehicleData[this.m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID].chRate;
			byte bVehicleType = ssPlayerProfile.Instance.m_VehicleData[this.m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID].bVehicleType;
			string spriteName = "FriendClass" + chRate.ToString();
			if ((VEHICLE_TYPE)bVehicleType == VEHICLE_TYPE.VEHICLE_SUB_TYPE_RACING)
			{
				spriteName = "FriendClassR" + chRate.ToString();
			}
			else
			{
				if ((VEHICLE_TYPE)bVehicleType == VEHICLE_TYPE.VEHICLE_TRANSFOR)
				{
					spriteName = "FriendClassT" + chRate.ToString();
				}
			}
			this.selfTrans.FindChild("Class").GetComponent<UISprite>().spriteName = spriteName;
		}
	}
	/// <summary>
	/// Same layout and name keys as the normal mode, using the star-mode record's this-week and
	/// last-week max score and its this-week vehicle.
	/// </summary>
	private void RefreshStarGameModeFriendItem()
	{
		bool isSelf = this.playerID == ssPlayerInfo.ID;
		if (this.m_VisibleInfo.stStarModeRecord.dwMaxScoreValueThisWeek > 0u)
		{
			this.score.gameObject.SetActiveRecursively(true);
			this.score.text = ssUtil.FmtNum((long)((ulong)this.m_VisibleInfo.stStarModeRecord.dwMaxScoreValueThisWeek));
			this.tenThousand.gameObject.SetActiveRecursively(false);
			this.score.color = new Color(0.30980393f, 0.30980393f, 0.30980393f);
			this.nonScore.gameObject.SetActiveRecursively(false);
			this.lastWeek.gameObject.SetActiveRecursively(false);
			this.lastScore.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				base.name = (this.m_VisibleInfo.stStarModeRecord.dwMaxScoreValueThisWeek * 10uL + 1uL).ToString();
			}
			else
			{
				base.name = (this.m_VisibleInfo.stStarModeRecord.dwMaxScoreValueThisWeek * 10uL).ToString();
			}
		}
		else if (this.m_VisibleInfo.stStarModeRecord.dwMaxScoreValueLastWeek > 0u)
		{
			this.score.gameObject.SetActiveRecursively(false);
			this.lastWeek.gameObject.SetActiveRecursively(true);
			this.lastScore.gameObject.SetActiveRecursively(true);
			this.lastScore.text = ssUtil.FmtNum((long)((ulong)this.m_VisibleInfo.stStarModeRecord.dwMaxScoreValueLastWeek));
			this.tenThousand.gameObject.SetActiveRecursively(false);
			this.nonScore.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				base.name = (((long)((ulong)this.m_VisibleInfo.stStarModeRecord.dwMaxScoreValueLastWeek) - 4294967295L) * 10L + 1L).ToString();
			}
			else
			{
				base.name = (((long)((ulong)this.m_VisibleInfo.stStarModeRecord.dwMaxScoreValueLastWeek) - 4294967295L) * 10L).ToString();
			}
		}
		else
		{
			this.score.gameObject.SetActiveRecursively(false);
			this.nonScore.gameObject.SetActiveRecursively(true);
			this.lastWeek.gameObject.SetActiveRecursively(false);
			this.lastScore.gameObject.SetActiveRecursively(false);
			this.tenThousand.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				base.name = (-42949672949L).ToString();
			}
			else
			{
				base.name = (-42949672950L).ToString();
			}
		}
		if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(this.m_VisibleInfo.stStarModeRecord.dwMaxScoreVehicleThisWeek))
		{
			this.selfTrans.FindChild("CarIcon").GetComponent<UISprite>().spriteName = this.m_VisibleInfo.stStarModeRecord.dwMaxScoreVehicleThisWeek.ToString();
			this.selfTrans.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();
		}
		if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(this.m_VisibleInfo.stStarModeRecord.dwMaxScoreVehicleThisWeek))
		{
			sbyte chRate = ssPlayerProfile.Instance.m_VehicleData[this.m_VisibleInfo.stStarModeRecord.dwMaxScoreVehicleThisWeek].chRate;
			byte bVehicleType = ssPlayerProfile.Instance.m_VehicleData[this.m_VisibleInfo.stStarModeRecord.dwMaxScoreVehicleThisWeek].bVehicleType;
			string spriteName = "FriendClass" + chRate.ToString();
			if ((VEHICLE_TYPE)bVehicleType == VEHICLE_TYPE.VEHICLE_SUB_TYPE_RACING)
			{
				spriteName = "FriendClassR" + chRate.ToString();
			}
			else
			{
				if ((VEHICLE_TYPE)bVehicleType == VEHICLE_TYPE.VEHICLE_TRANSFOR)
				{
					spriteName = "FriendClassT" + chRate.ToString();
				}
			}
			this.selfTrans.FindChild("Class").GetComponent<UISprite>().spriteName = spriteName;
		}
	}
	/// <summary>
	/// Same layout and name keys as the normal mode, using the relay-mode record's this-week and
	/// last-week max score and its this-week vehicle.
	/// </summary>
	private void RefreshRelayGameModeFriendItem()
	{
		bool isSelf = this.playerID == ssPlayerInfo.ID;
		if (this.m_VisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek > 0uL)
		{
			this.score.gameObject.SetActiveRecursively(true);
			this.score.text = ssUtil.FmtNum((long)this.m_VisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek);
			this.tenThousand.gameObject.SetActiveRecursively(false);
			this.score.GetComponent<UILabel>().color = new Color(0.30980393f, 0.30980393f, 0.30980393f);
			this.nonScore.gameObject.SetActiveRecursively(false);
			this.lastWeek.gameObject.SetActiveRecursively(false);
			this.lastScore.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				base.name = ((long)this.m_VisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek * 10L + 1L).ToString();
			}
			else
			{
				base.name = ((long)this.m_VisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek * 10L).ToString();
			}
		}
		else if (this.m_VisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek > 0uL)
		{
			this.score.gameObject.SetActiveRecursively(false);
			this.lastWeek.gameObject.SetActiveRecursively(true);
			this.lastScore.gameObject.SetActiveRecursively(true);
			this.lastScore.text = ssUtil.FmtNum((long)this.m_VisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek);
			this.tenThousand.gameObject.SetActiveRecursively(false);
			this.nonScore.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				base.name = (((long)this.m_VisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek - 4294967295L) * 10L + 1L).ToString();
			}
			else
			{
				base.name = (((long)this.m_VisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek - 4294967295L) * 10L).ToString();
			}
		}
		else
		{
			this.score.gameObject.SetActiveRecursively(false);
			this.nonScore.gameObject.SetActiveRecursively(true);
			this.lastWeek.gameObject.SetActiveRecursively(false);
			this.lastScore.gameObject.SetActiveRecursively(false);
			this.tenThousand.gameObject.SetActiveRecursively(false);
			if (isSelf)
			{
				base.name = (-42949672949L).ToString();
			}
			else
			{
				base.name = (-42949672950L).ToString();
			}
		}
		if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(this.m_VisibleInfo.stRelayModeRecord.dwMaxScoreVehicleThisWeek))
		{
			this.selfTrans.FindChild("CarIcon").GetComponent<UISprite>().spriteName = this.m_VisibleInfo.stRelayModeRecord.dwMaxScoreVehicleThisWeek.ToString();
			this.selfTrans.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();
		}
		if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(this.m_VisibleInfo.stRelayModeRecord.dwMaxScoreVehicleThisWeek))
		{
			sbyte chRate = ssPlayerProfile.Instance.m_VehicleData[this.m_VisibleInfo.stRelayModeRecord.dwMaxScoreVehicleThisWeek].chRate;
			byte bVehicleType = ssPlayerProfile.Instance.m_VehicleData[this.m_VisibleInfo.stRelayModeRecord.dwMaxScoreVehicleThisWeek].bVehicleType;
			string spriteName = "FriendClass" + chRate.ToString();
			if ((VEHICLE_TYPE)bVehicleType == VEHICLE_TYPE.VEHICLE_SUB_TYPE_RACING)
			{
				spriteName = "FriendClassR" + chRate.ToString();
			}
			else
			{
				if ((VEHICLE_TYPE)bVehicleType == VEHICLE_TYPE.VEHICLE_TRANSFOR)
				{
					spriteName = "FriendClassT" + chRate.ToString();
				}
			}
			this.selfTrans.FindChild("Class").GetComponent<UISprite>().spriteName = spriteName;
		}
	}
	/// <summary>
	/// Replaces the stored info with the given item, then sets only the PVP flag sprite, the gift
	/// button background and enableGift; it does not touch button visibility.
	/// </summary>
	public void ReflashHeartOrPVP(Protocol.PlayerVisibleBaseInfoForFriendList item)
	{
		this.m_VisibleInfo = item;
		bool isSelf = item.dwUID == ssPlayerInfo.ID;
		UISprite pvpFlag = this.selfTrans.FindChild("ButtonPVP/Flag").gameObject.GetComponent<UISprite>();
		// The local player's flag shows only whether their own challenge shield privacy bit is on.
		if (isSelf)
		{
			if (ssPlayerInfo.GetPrivacyFlag(ref item.szPrivacyFlag, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAGIDX_SHIELD_CHALLENGE) == 1)
			{
				pvpFlag.spriteName = "PKOff";
			}
			else
			{
				pvpFlag.spriteName = "PKOn";
			}
		}
		else
		{
			// Any pending challenge record with this friend (invited, backed or challenged) shows
			// the waiting flag, checked before the friend's shield setting.
			if (ssPvpData.GetChallengeInfo(this.UID, FRIEND_CHALLENGE_INFO_TYPE.FRIEND_CHALLENGE_INFO_INVITED) != null || ssPvpData.GetChallengeInfo(this.UID, FRIEND_CHALLENGE_INFO_TYPE.FRIEND_CHALLENGE_INFO_BACKED) != null || ssPvpData.GetChallengeInfo(this.UID, FRIEND_CHALLENGE_INFO_TYPE.FRIEND_CHALLENGE_INFO_BE_CHALLENGED) != null)
			{
				pvpFlag.spriteName = "PKWait";
			}
			else
			{
				if (ssPlayerInfo.GetPrivacyFlag(ref item.szPrivacyFlag, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAGIDX_SHIELD_CHALLENGE) == 1)
				{
					pvpFlag.spriteName = "PKOff";
				}
				else
				{
					pvpFlag.spriteName = "PKArrow";
				}
			}
		}
		pvpFlag.MakePixelPerfect();
		UISlicedSprite passBackground = this.selfTrans.FindChild("ButtonPass/Background").gameObject.GetComponent<UISlicedSprite>();
		// A friend who shields heart exchange cannot receive gifts: enableGift is cleared and the
		// button shows the banned background, or the off background on the local player's row.
		if (ssPlayerInfo.GetPrivacyFlag(ref item.szPrivacyFlag, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAGIDX_SHIELD_EXCHG_FRIENDS_HEART) == 1)
		{
			if (isSelf)
			{
				passBackground.spriteName = "PassOff";
			}
			else
			{
				passBackground.spriteName = "PassBan";
			}
			this.enableGift = false;
		}
		else
		{
			this.enableGift = true;
			if (isSelf)
			{
				passBackground.spriteName = "PassOn";
			}
			else
			{
				// Friends with no entry in m_TimeToNextGift keep whatever background they already
				// had.
				if (ssFriendData.m_TimeToNextGift.ContainsKey(item.dwUID))
				{
					// The stored value is truncated to int and passed on; UpdateNextSendTime
					// changes the label only while the countdown is shown.
					int time = (int)ssFriendData.m_TimeToNextGift[item.dwUID];
					this.UpdateNextSendTime(time);
					// The stored value is compared with Time.realtimeSinceStartup: before it the
					// button shows PassOK, at or after it Pass.
					if (Time.realtimeSinceStartup < ssFriendData.m_TimeToNextGift[item.dwUID])
					{
						passBackground.spriteName = "PassOK";
					}
					else
					{
						passBackground.spriteName = "Pass";
					}
				}
			}
		}
	}
}
