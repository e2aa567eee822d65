/*
 * Lists friends that can be bound for a relay and sends a bind request for the one clicked.
 * RebuildWidget only hides the object until m_EnableRefresh is set; otherwise it recycles the
 * previous items and reads the fighter list in ZoomSprint mode or the normal friend list in other
 * modes. It adds an item for each friend other than the player who has a positive weekly score and
 * whose bind entry is absent or has passed its server time. HaveFriendToShow applies the same
 * filter to choose between the list and a no-friend hint.
 */
using UnityEngine;
using Protocol;
using System.Collections.Generic;

public class MenuRelay : MenuComponent<MenuRelay>
{
    public UIGrid		m_Grid;
	public UIPanel		m_Panel;

    public PrefabCfg	m_itemRelay;

    public UILabel      m_RelayTime;
	public GameObject   m_dfNoFriend;
	public GameObject   m_normalNoFriend;

    /// <summary>
    /// Together with startY, the panel's local Y and clip range Y that _SetPanelToStartPos
    /// restores, putting the list back at its starting scroll position.
    /// </summary>
    const float startLocalY = -27;
    const float startY = 20;

	/// <summary>
	/// Items are keyed by friend UID; a repeated UID replaces the stored object.
	/// </summary>
	private Dictionary<uint, GameObject> m_ItemList = new Dictionary<uint, GameObject>();
	private GameObject m_LastSelectedItem = null;
    public bool m_EnableRefresh;

	private void Awake()
	{
        m_EnableRefresh = false;

        m_itemRelay.Init();

		// Relay info is requested once on wake; until m_EnableRefresh is set, RebuildWidget hides
		// the menu.
		ssFriendRelayInfo.RequestGetFriendRelayInfo();
	}

    public void Reset()
    {
        foreach (GameObject _go in m_ItemList.Values)
        {
            // Each item is detached from the grid before it goes back to its pool, or is destroyed
            // if it has none, so the grid stops laying it out.
            _go.transform.parent = null;

            ssObjectPool _objectPool = _go.GetComponent<ssObjectPool>();
            if (_objectPool != null)
            {
                _objectPool.Recycle();
            }
            else
            {
                Object.Destroy(_go);
            }
        }
        m_ItemList.Clear();

        _SetPanelToStartPos();

		// The current bound friend UID is cleared on every rebuild.
		ssFriendRelayInfo.dwCurrentBindFriendUID = 0;

		m_dfNoFriend.SetActiveRecursively(false);
		m_normalNoFriend.SetActiveRecursively(false);
    }

    private void _SetPanelToStartPos()
    {
        // The spring is disabled so the draggable panel does not move away from the position set
        // below.
        m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
        m_Panel.transform.localPosition = new Vector3(m_Panel.transform.localPosition.x, startLocalY, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(m_Panel.clipRange.x, startY, m_Panel.clipRange.z, m_Panel.clipRange.w);
    }

    public override void RebuildWidget()
    {
        if (!m_EnableRefresh)
        {
            gameObject.SetActiveRecursively(false);
            return;
        }

        Reset();

        m_RelayTime.text = string.Format("{0}", ssFriendRelayInfo.RelayTime);


		if (ssPlayerInfo.m_RaceMode == GameMode.GameMode_ZoomSprint)
		{
			if (HaveFriendToShow(true))
			{
				for (int i = 0; i < ssFriendData.m_SortedFighterFriendList.Count; i++)
				{
					PlayerVisibleBaseInfoForFriendList item = ssFriendData.m_SortedFighterFriendList[i];

					if (ssPlayerInfo.ID != item.dwUID)
					{
						if (item.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore > 0)//FightMode check
						{
							int nowTime = ssUtil.GetCurrentServerTime();

							if (!ssFriendRelayInfo.m_BindedFriendList.ContainsKey(item.dwUID))
							{
								AddItemRelay(item);
							}
							else  if (ssUtil.GetCurrentServerTime() > (long)ssFriendRelayInfo.m_BindedFriendList[item.dwUID])
							{
								AddItemRelay(item);
								ssFriendRelayInfo.m_BindedFriendList.Remove(item.dwUID);
							}

						}
					}
				}
			}
			else
			{
				m_dfNoFriend.SetActiveRecursively(true);
				m_dfNoFriend.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("BindFriend_NoFriend_DF");
			}
		}
		else
		{
			if (HaveFriendToShow(false))
			{
				for (int i = 0; i < ssFriendData.m_SortedFriendList.Count; i++)
				{
					PlayerVisibleBaseInfoForFriendList item = ssFriendData.m_SortedFriendList[i];

					if (ssPlayerInfo.ID != item.dwUID)
					{
						if (item.ullEnlareMaxSingleGameScoreThisWeek > 0)
						{
							int nowTime = ssUtil.GetCurrentServerTime();

							if (!ssFriendRelayInfo.m_BindedFriendList.ContainsKey(item.dwUID))
							{
								AddItemRelay(item);
							}
							else  if (ssUtil.GetCurrentServerTime() > (long)ssFriendRelayInfo.m_BindedFriendList[item.dwUID])
							{
								AddItemRelay(item);
								ssFriendRelayInfo.m_BindedFriendList.Remove(item.dwUID);
							}

						}
					}
				}
			}
			else
			{
				m_normalNoFriend.SetActiveRecursively(true);
				m_normalNoFriend.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("BindFriend_NoFriend_Normal");
			}
		}

        // Lays out the items added above under the grid.
        m_Grid.Reposition();
    }


    private void OnSelectFriend(GameObject sender)
    {
		if(null != m_LastSelectedItem)
		{
			// Keeps one item highlighted: the previous one returns to InsidePanelBG2 and the
			// clicked one gets InsidePanelBG1.
			m_LastSelectedItem.transform.FindChild("BackGround").gameObject.GetComponent<UISlicedSprite>().spriteName = "InsidePanelBG2";
		}

		sender.transform.FindChild("BackGround").gameObject.GetComponent<UISlicedSprite>().spriteName = "InsidePanelBG1";

        ssFriendRelayInfo.RequestBindFriend(sender.transform.GetComponent<ItemRelay>().UID);

		m_LastSelectedItem = sender;
    }

    private void AddItemRelay(PlayerVisibleBaseInfoForFriendList item)
    {
        GameObject go = m_itemRelay.pool.Alloc();
        go.transform.parent = m_Grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        // Button messages on the new item are retargeted to this menu's object so clicks reach it.
        UIButtonMessage[] messages = go.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage message in messages)
        {
            message.target = gameObject;
        }

        go.GetComponent<ItemRelay>().Init(item);

        m_ItemList[item.dwUID] = go;
    }

	/// <summary>
	/// Mirrors the filter in RebuildWidget and returns true at the first friend that would be
	/// added; unlike RebuildWidget, it leaves the bind list unchanged.
	/// </summary>
	private bool HaveFriendToShow(bool isFighter)
	{
		if (isFighter)
		{
			for (int i = 0; i < ssFriendData.m_SortedFighterFriendList.Count; i++)
			{
				PlayerVisibleBaseInfoForFriendList item = ssFriendData.m_SortedFighterFriendList[i];

				if (ssPlayerInfo.ID != item.dwUID)
				{
					if (item.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore > 0)
					{
						if (!ssFriendRelayInfo.m_BindedFriendList.ContainsKey(item.dwUID))
						{
							return true;
						}
						else  if (ssUtil.GetCurrentServerTime() > (long)ssFriendRelayInfo.m_BindedFriendList[item.dwUID])
						{
							return true;
						}
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < ssFriendData.m_SortedFriendList.Count; i++)
			{
				PlayerVisibleBaseInfoForFriendList item = ssFriendData.m_SortedFriendList[i];

				if (ssPlayerInfo.ID != item.dwUID)
				{
					if (item.ullEnlareMaxSingleGameScoreThisWeek > 0)
					{
						if (!ssFriendRelayInfo.m_BindedFriendList.ContainsKey(item.dwUID))
						{
							return true;
						}
						else  if (ssUtil.GetCurrentServerTime() > (long)ssFriendRelayInfo.m_BindedFriendList[item.dwUID])
						{
							return true;
						}
					}
				}
			}
		}

		return false;
	}
}
