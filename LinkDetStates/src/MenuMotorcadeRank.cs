/*
 * Shows two guild rankings in one grid: the members of the player's guild and guilds worldwide. It
 * also handles clicks on member rows. RebuildWidget wipes the grid and fills the reset-time
 * labels. It then builds one row prefab per entry for the tab held in m_RankType and fills each
 * row through SetMemberInfo or SetItemInfo. Member rows are named by their index in the sorted
 * ssMotorcadeData.m_GuildMember list, and OnAddFriend and OnMemberInfo parse that name back to
 * find the member, so the list order must stay the same between a rebuild and a click.
 */
using UnityEngine;
using Protocol;

public class MenuMotorcadeRank: MenuComponent<MenuMotorcadeRank>
{    
    public enum RankType
    {
        GuildMember,
        GuildInWorld,
    }
    public UIGrid m_Grid;

    public UISprite m_ButtonBG1;
    public UISprite m_ButtonBG2;

    public UILabel m_DayFresh;        
    public UILabel m_HourFresh;

    public RankType m_RankType = RankType.GuildMember;

    /// <summary>
    /// Fills one member row through fixed child paths under FG, so the prefab must contain every
    /// one of them. The player's own row keeps BG2 and hides BG1, and other rows do the reverse.
    /// Name and portrait are set only when the member is cached in m_UserNamePortrait; otherwise
    /// those widgets keep the prefab's content.
    /// </summary>
    public static void SetMemberInfo(int idx, GameObject obj, GuildMember info)
    {
        UILabel nLabel = obj.transform.Find("FG/Name").GetComponent<UILabel>();
        UILabel tLabel = obj.transform.Find("FG/Title").GetComponent<UILabel>();
        UILabel aLabel = obj.transform.Find("FG/Active").GetComponent<UILabel>();
        UILabel sLabel = obj.transform.Find("FG/Score").GetComponent<UILabel>();
        UILabel iLabel = obj.transform.Find("FG/Num").GetComponent<UILabel>();
        UITexture pTexture = obj.transform.Find("FG/Head").GetComponent<UITexture>();
        GameObject dObj = obj.transform.Find("FG/Flag").gameObject;
        UISprite fSprite = obj.transform.Find("FG/ButtonAdd/Background").GetComponent<UISprite>();
        GameObject b1Obj = obj.transform.Find("FG/BG1").gameObject;
        GameObject b2Obj = obj.transform.Find("FG/BG2").gameObject;
        if (ssPlayerInfo.ID == info.dwUID)
        {
            b1Obj.SetActiveRecursively(false);
        }
        else
        {
            b2Obj.SetActiveRecursively(false);
        }
        // The shown rank is the zero-based list index plus one, so index 0 reads 1.
        iLabel.text = (idx + 1).ToString();
        if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(info.dwUID))
        {
            UserNamePortrait pInfo = ssMotorcadeData.m_UserNamePortrait[info.dwUID];
            ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref pInfo.szPortrait), info.dwUID, ref pTexture, false);
            nLabel.text = ssUtil.ShortName(ref pInfo.szName, 6);
        }

        tLabel.text = Localization.instance.Get("GuildDuty" + info.bTitle.ToString());
        aLabel.text = info.dwVitality.ToString();
        sLabel.text = info.ullMaxScore64.ToString();
        // Bit 0x08 of bMsgPushFlag is the same bit that OnAddFriend toggles together with the
        // car-team message push request. The player's own row shows it as on or off. For other
        // members the checks run in order: done when already friends or already applied, add when
        // the bit is set, and refusal otherwise.
        if (info.dwUID == ssPlayerInfo.ID)
        {
            if ((info.bMsgPushFlag & 0x08) != 0)
                fSprite.spriteName = "GarageTeam_IconFriendOn";
            else
                fSprite.spriteName = "GarageTeam_IconFriendOff";
        }
        else
        {
            if (ssFriendData.m_FriendList.ContainsKey(info.dwUID))
                fSprite.spriteName = "GarageTeam_IconFriendFinish";
            else if (ssMotorcadeData.m_AlreadyAddFriendList.Contains(info.dwUID))
                fSprite.spriteName = "GarageTeam_IconFriendFinish";
            else if ((info.bMsgPushFlag & 0x08) != 0)
                fSprite.spriteName = "GarageTeam_IconFriendAdd";
            else
                fSprite.spriteName = "GarageTeam_IconFriendRefusal";
        }
        
        if (info.bTitle != 3)
            dObj.SetActiveRecursively(false); // 不是团长
	
		//VIP
		UISprite vipSprite = obj.transform.Find("Icon_QQVip").GetComponent<UISprite>();
		if(vipSprite != null)
		{
			// The VIP icon gets the level's sprite and is visible only for a level above 0.
			int nVipLevel = ssUtil.GetQQVipLevelByUID(info.dwUID);
			vipSprite.spriteName = ssUtil.GetQQVipSpriteName(nVipLevel);
			vipSprite.gameObject.SetActive(nVipLevel > 0 ? true : false);
		}
	}

    /// <summary>
    /// Fills one guild row and names the object by n. The player's own guild keeps BG2, the rank
    /// label shows n + 1, and the icon sprite name is the guild icon ID as text.
    /// </summary>
    public static void SetItemInfo(int n, GameObject obj, GuildBriefInfo info)
    {
        obj.name = n.ToString();
        UILabel nLabel = obj.transform.Find("Parent/FG/Name").GetComponent<UILabel>();
        UILabel aLabel = obj.transform.Find("Parent/FG/Active").GetComponent<UILabel>();
        UILabel iLabel = obj.transform.Find("Parent/FG/Num").GetComponent<UILabel>();
        UISprite iSprite = obj.transform.Find("Parent/FG/Icon").GetComponent<UISprite>();
        GameObject b1Obj = obj.transform.Find("Parent/FG/BG1").gameObject;
        GameObject b2Obj = obj.transform.Find("Parent/FG/BG2").gameObject;
        if (ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID == info.dwGuildID)
        {
            b1Obj.SetActiveRecursively(false);
        }
        else
        {
            b2Obj.SetActiveRecursively(false);
        }
        
        iLabel.text = (n + 1).ToString();
        nLabel.text = StringUtility.UTF8BytesToString(ref info.szGuildName);
        aLabel.text = info.dwVitality.ToString();
        iSprite.spriteName = info.bGuildIconID.ToString();
    }

    /// <summary>
    /// Compares guilds by ascending vitality, so List.Sort with it puts the lowest vitality first.
    /// Equal values get no fixed order, because List.Sort is not stable.
    /// </summary>
    public static int SortByGuild(GuildBriefInfo guildA, GuildBriefInfo guildB)
    {
        if (guildA.dwVitality < guildB.dwVitality)
        {
            return -1;
        }
        else if (guildA.dwVitality == guildB.dwVitality)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
    
    public override void RebuildWidget()
    {
        // DestroyImmediate removes the child at once, so childCount drops on each pass. With the
        // deferred Destroy the count would not change and the loop would not end.
        while (m_Grid.transform.childCount > 0)
            DestroyImmediate(m_Grid.transform.GetChild(0).gameObject);

        if (ssMotorcadeData.m_GuildCfg != null)
        {
            // Same split as the raid screen; for example, 90000 seconds gives day 1 and hour 3600
            // / 3600 = 1.
            uint resetTime = ssMotorcadeData.m_GuildCfg.dwResetTime;
            uint day = resetTime / (24 * 3600);
            uint hour = (resetTime - day * (24 * 3600)) / 3600;
            if (day < 7)
            {
                string DayFresh = "RaidFleshDay" + day.ToString();
                if (m_DayFresh)
                {
                	m_DayFresh.text = Localization.instance.Get(DayFresh);
				}
				if(m_HourFresh)
				{
                	m_HourFresh.text = hour.ToString();
				}
            }
            
        }
        if (m_RankType == RankType.GuildMember)
        {
            // The list is sorted before the rows are built, so the index in each row name matches
            // the member's place in the list that the click handlers read.
            ssMotorcadeData.m_GuildMember.Sort(ssMotorcadeData.SortByMember);
            for (int i = 0; i < ssMotorcadeData.m_GuildMember.Count; ++i)
            {
                GameObject prefabObj = Instantiate(Resources.Load("UI/Motorcade/ItemRankMember")) as GameObject;
                prefabObj.name = i.ToString();
                prefabObj.transform.parent = m_Grid.transform;
                prefabObj.transform.localPosition = Vector3.zero; 
                prefabObj.transform.localScale = Vector3.one;
                // Every UIButtonMessage in the row is retargeted to this object so that the row's
                // clicks reach OnAddFriend, OnMemberInfo and the other handlers here.
                UIButtonMessage[] oldButtons = prefabObj.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage oldButton in oldButtons)
                {
                    oldButton.target = gameObject;
                }
                SetMemberInfo(i, prefabObj, ssMotorcadeData.m_GuildMember[i]);
            }
            // The member tab is drawn pressed and the world tab normal; the other branch swaps
            // them.
            m_ButtonBG1.spriteName = "GarageTeam_TabBlue01_Down";
            m_ButtonBG2.spriteName = "GarageTeam_TabBlue03_Normal";
        }
        else 
        {
            for (int i = 0; i < ssMotorcadeData.m_GuildListWorld.Count; ++i)
            {
                GameObject prefabObj = Instantiate(Resources.Load("UI/Motorcade/ItemRankGuild")) as GameObject;
                prefabObj.transform.parent = m_Grid.transform;
                prefabObj.transform.localPosition = Vector3.zero;
                prefabObj.transform.localScale = Vector3.one;
                UIButtonMessage[] oldButtons = prefabObj.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage oldButton in oldButtons)
                {
                    oldButton.target = gameObject;
                }
                SetItemInfo(i, prefabObj, ssMotorcadeData.m_GuildListWorld[i]);
            }
            // When the player's guild rank lies beyond the listed guilds, one extra row for that
            // guild is appended after the list, numbered from m_MyGuildRank through SetItemInfo.
            if (ssMotorcadeData.m_MyGuildRank > ssMotorcadeData.m_GuildListWorld.Count)
            {
                GameObject prefabObj = Instantiate(Resources.Load("UI/Motorcade/ItemRankGuild")) as GameObject;
                prefabObj.transform.parent = m_Grid.transform;
                prefabObj.transform.localPosition = Vector3.zero;
                prefabObj.transform.localScale = Vector3.one;
                UIButtonMessage[] oldButtons = prefabObj.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage oldButton in oldButtons)
                {
                    oldButton.target = gameObject;
                }
                SetItemInfo(ssMotorcadeData.m_MyGuildRank, prefabObj, ssMotorcadeData.m_MyGuildRankInfo);
            }

            m_ButtonBG1.spriteName = "GarageTeam_TabBlue01_Normal";
            m_ButtonBG2.spriteName = "GarageTeam_TabBlue03_Down";

        }
        m_Grid.Reposition();
        // SendMessage requires a receiver by default, so some component on the grid must handle
        // Recenter or Unity logs an error.
        m_Grid.SendMessage("Recenter");
    }

    private void Awake()
    {
        // Requests the member list as soon as the menu object wakes.
        ssMotorcadeData.ReqGetGuildList(GUILD_LIST_TYPE.GUILD_LIST_TYPE_MEMBER);
    }

    /// <summary>
    /// Returns at once when the tab is already selected, so repeated clicks don't rebuild.
    /// Otherwise it sets m_RankType, which RebuildWidget branches on, and then calls Refresh.
    /// </summary>
    void OnGuildMemberList()
    {
        if (m_RankType == RankType.GuildMember)
        {
            return;
        }
        m_RankType = RankType.GuildMember;
        Refresh();
    }

    void OnGuildInWorld()
    {
        if (m_RankType == RankType.GuildInWorld)
        {
            return;
        }
        m_RankType = RankType.GuildInWorld;
        Refresh();
    }
    
    void OnGuildHome()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
    }

    /// <summary>
    /// The button sits two levels below its row, so the grandparent's name is the row index written
    /// in RebuildWidget. For example, a row named "3" selects m_GuildMember[3].
    /// </summary>
    void OnAddFriend(GameObject sender)
    {
        int idx = int.Parse(sender.transform.parent.parent.name);
        GuildMember member = ssMotorcadeData.m_GuildMember[idx];
        UISprite iSprite = sender.transform.Find("Background").GetComponent<UISprite>();
        // self
        if (member.dwUID == ssPlayerInfo.ID)
        {
            // For the player's own row, the bit is toggled on the cached member as well as sent to
            // the server, so the icon and later rebuilds match without reloading the list.
            if ((member.bMsgPushFlag & 0x08) != 0)
            {
                member.bMsgPushFlag = (byte)(member.bMsgPushFlag & ~0x08);
                ssMotorcadeData.ReqDisableMsgPush(GUILD_MSGPUSH_TYPE.GUILD_MSGPUSH_TYPE_CARTEAM);
                iSprite.spriteName = "GarageTeam_IconFriendOff";
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, 
                                                 string.Format(Localization.instance.Get("GuildRejectAdd")));
            }
            else
            {
                member.bMsgPushFlag = (byte)(member.bMsgPushFlag | 0x08);
                ssMotorcadeData.ReqEnableMsgPush(GUILD_MSGPUSH_TYPE.GUILD_MSGPUSH_TYPE_CARTEAM);
                iSprite.spriteName = "GarageTeam_IconFriendOn";
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, 
                                                 string.Format(Localization.instance.Get("GuildAcceptAdd")));
            }
        }
        // friend
        else if (ssFriendData.m_FriendList.ContainsKey(member.dwUID))
        {
            iSprite.spriteName = "GarageTeam_IconFriendFinish";
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, 
                                             string.Format(Localization.instance.Get("GuildAlreadyFriends")));
        }
        // already add
        else if (ssMotorcadeData.m_AlreadyAddFriendList.Contains(member.dwUID))
        {
            iSprite.spriteName = "GarageTeam_IconFriendFinish";
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, 
                             string.Format(Localization.instance.Get("GuildAlreadyApply")));
        }
        //  can add
        else if ((member.bMsgPushFlag & 0x08) != 0)
        {
            // The UID is recorded before the request is sent, so a second click on the same row
            // takes the already-applied branch instead of sending again.
            ssMotorcadeData.m_AlreadyAddFriendList.Add(member.dwUID);
            ssMotorcadeData.ReqAddInGameFriend(member.dwUID);
            iSprite.spriteName = "GarageTeam_IconFriendFinish";
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, 
                                             string.Format(Localization.instance.Get("GuildAddFriendDone")));
        }
        // other refusal add
        else
        {
            iSprite.spriteName = "GarageTeam_IconFriendRefusal";
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, 
                                             string.Format(Localization.instance.Get("GuildOtherReject")));
        }
    }

    void OnMemberInfo(GameObject sender)
    {
        // This button sits directly under its row, so one parent up gives the row index.
        // MOTORCADE_RANK is passed along as the UI state.
        int idx = int.Parse(sender.transform.parent.name);
        GuildMember member = ssMotorcadeData.m_GuildMember[idx];
        MenuComponent<MenuPlayerInfo>.Instance.Open(member.dwUID, ViewGarage.UIState.MOTORCADE_RANK, 0, false);     
    }

    private void OnClose()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
    }
}
