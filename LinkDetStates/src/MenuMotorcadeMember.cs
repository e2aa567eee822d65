/*
 * Shows guild members in a grid, ordered by one of three modes, and opens a detail panel when a
 * row is clicked. The static sortMode is shared by the comparer SortByMember and by SetMemberInfo,
 * which uses it to pick the stat column and the tab colours. OnEnable resets it to last-login
 * order, and each OnShow handler switches it and calls Refresh. Refresh clears the grid, then
 * FillDataMemberInfo sorts ssMotorcadeData.m_GuildMember in place and builds one row per member.
 * Each row is named by its index, so OnMemberInfo can map a click back into that sorted list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMotorcadeMember : MonoBehaviour 
{
    private List<Protocol.GuildMember> m_ItemList = new List<Protocol.GuildMember>();
    public UIGrid m_Grid;
    /// <summary>
    /// The tab button for the current mode gets m_BGColor2, and the other two get m_BGColor1.
    /// </summary>
    public Color m_BGColor1;
    public Color m_BGColor2;
    public UISprite m_ButtonBG1;
    public UISprite m_ButtonBG2;
    public UISprite m_ButtonBG3;

    public MenuMotorcadeMemberInfo m_MemberInfo;
    /// <summary>
    /// Only the three middle values select a column in SetMemberInfo and an order in SortByMember;
    /// none and count match no branch.
    /// </summary>
    public enum MenuSortMode
    {
        none = -1,
        LastTimeOnLine,
        ActivityInWeekly,
        NumRaid,
        count,
    }
    /// <summary>
    /// Static so the static comparer can read it; its value is shared by every instance.
    /// </summary>
    private static MenuSortMode sortMode = MenuSortMode.LastTimeOnLine;

    public void SetMemberInfo(GameObject obj, Protocol.GuildMember info, MenuSortMode sortType)
    {
        UILabel name = obj.transform.Find("Parent/FG/Name").GetComponent<UILabel>();
        UILabel title = obj.transform.Find("Parent/FG/Title").GetComponent<UILabel>();
        UITexture head = obj.transform.Find("Parent/FG/Head").GetComponent<UITexture>();
		GameObject flag = obj.transform.Find("Parent/FG/Flag").gameObject;
        GameObject Line = obj.transform.Find("Parent/FG/BG1").gameObject;
        GameObject Line2 = obj.transform.Find("Parent/FG/BG2").gameObject;
        // Each row switches off one of its two backgrounds: the local player's row turns off BG1,
        // and every other row turns off BG2.
        if (ssPlayerInfo.ID == info.dwUID)
        {
            Line.SetActiveRecursively(false);
        }
        else
            Line2.SetActiveRecursively(false);

        // Without a name/portrait entry, the row's name and head keep whatever the prefab holds.
        if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(info.dwUID))
        {
            Protocol.UserNamePortrait user = ssMotorcadeData.m_UserNamePortrait[info.dwUID];
            ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref user.szPortrait),info.dwUID,ref head);
            name.text = StringUtility.UTF8BytesToString(ref user.szName);
			
        }
		
        GameObject numAct = obj.transform.Find("Parent/FG/ActivityWeekly").gameObject;
        GameObject numRaid = obj.transform.Find("Parent/FG/NumRaid").gameObject;
        GameObject lastonline = obj.transform.Find("Parent/FG/LastLogin").gameObject;

        // All three stat columns are hidden first; the branch below re-shows the one for the
        // current mode.
        numAct.SetActiveRecursively(false);
        numRaid.SetActiveRecursively(false);
        lastonline.SetActiveRecursively(false);

        title.text = Localization.instance.Get("GuildDuty" + info.bTitle.ToString());
        if (sortType == MenuSortMode.LastTimeOnLine)
        {
            m_ButtonBG1.color = m_BGColor2;
            m_ButtonBG2.color = m_BGColor1;
            m_ButtonBG3.color = m_BGColor1;
            lastonline.SetActiveRecursively(true);
            UILabel lastonlineNum = lastonline.transform.FindChild("Number").GetComponent<UILabel>();
            // Time since dwLastLogin by the server clock, formatted by GetExpireString and
            // followed by the localized "Before" text.
            lastonlineNum.text = ssUtil.GetExpireString((uint)(ssUtil.GetCurrentServerTime()-info.dwLastLogin))+Localization.instance.Get("Before");
        }
        else if (sortType == MenuSortMode.ActivityInWeekly)
        {
            m_ButtonBG1.color = m_BGColor1;
            m_ButtonBG2.color = m_BGColor2;
            m_ButtonBG3.color = m_BGColor1;
            numAct.SetActiveRecursively(true);
            UILabel numActiveInWeeklyNum = numAct.transform.FindChild("Number").GetComponent<UILabel>();
            numActiveInWeeklyNum.text = info.dwVitality.ToString();
        }
        else if (sortType == MenuSortMode.NumRaid)
        {
            m_ButtonBG1.color = m_BGColor1;
            m_ButtonBG2.color = m_BGColor1;
            m_ButtonBG3.color = m_BGColor2;
            numRaid.SetActiveRecursively(true);
            UILabel numInRaidNum = numRaid.transform.FindChild("Number").GetComponent<UILabel>();
            numInRaidNum.text = info.bRaidNum.ToString();
        }
        // The flag stays visible only on rows whose bTitle is 3.
        if (info.bTitle != 3)
        {
            
            flag.SetActiveRecursively(false);
            
        }

		//VIP标记
		UISprite vipflag = obj.transform.Find("Parent/FG/Icon_QQVip").GetComponent<UISprite>();
		// The VIP sprite is hidden when the level is 0 or less.
		if(vipflag!=null)
		{
			int level = ssUtil.GetQQVipLevelByUID(info.dwUID);
			vipflag.spriteName = ssUtil.GetQQVipSpriteName(level);
			vipflag.gameObject.SetActive(level > 0);
		}
    }
    public void OnEnable()
    {
        sortMode = MenuSortMode.LastTimeOnLine;
    }
    public void Refresh()
    {
        // Does nothing while inactive, so OnMember in MenuMotorcadeMgr activates this panel before
        // calling Refresh.
        if (gameObject.active)
        {
            while (m_Grid.transform.childCount > 0)
            {
                DestroyImmediate(m_Grid.transform.GetChild(0).gameObject);
            }
            m_ItemList.Clear();
            FillDataMemberInfo(sortMode);
        }
    }
    void OnMemberInfo(GameObject sender)
    {
        // The button sits three levels below the row root, whose name is the row's index. That
        // index is only valid while m_GuildMember keeps the order from the last fill.
        int id = int.Parse(sender.transform.parent.parent.parent.name);
        m_MemberInfo.gameObject.SetActiveRecursively(true);
        m_MemberInfo.Refresh(ssMotorcadeData.m_GuildMember[id]);
    }
    void FillDataMemberInfo(MenuSortMode sortType)
    {
        // Sorts the shared list in place, so later readers of m_GuildMember see this order too.
        ssMotorcadeData.m_GuildMember.Sort(SortByMember);
        for (int i = 0; i < ssMotorcadeData.m_GuildMember.Count; i++)
        {
            GameObject obj = Instantiate(Resources.Load("UI/Motorcade/ItemMember")) as GameObject;
            obj.name = i.ToString();
            obj.transform.parent = m_Grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            UIButtonMessage[] btns = obj.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage btn in btns)
                btn.target = gameObject;
            SetMemberInfo(obj, ssMotorcadeData.m_GuildMember[i], sortMode);
        }
        m_Grid.Reposition();
        // DontRequireReceiver keeps the call silent if the grid has no Recenter handler.
        m_Grid.SendMessage("Recenter", SendMessageOptions.DontRequireReceiver);
    }
    void OnShowLastOnLineTime()
    {
        // Clicking the tab that is already active skips the rebuild.
        if (sortMode == MenuSortMode.LastTimeOnLine)
            return;
        sortMode = MenuSortMode.LastTimeOnLine;
        Refresh();
    }
    void OnShowActivityInWeekly()
    {
        if (sortMode == MenuSortMode.ActivityInWeekly)
            return;
        sortMode = MenuSortMode.ActivityInWeekly;
        Refresh();
    }
    void OnShowNumRaid()
    {
        if (sortMode == MenuSortMode.NumRaid)
            return;
        sortMode = MenuSortMode.NumRaid;
        Refresh();
    }
    /// <summary>
    /// Comparer for the current sortMode: the most recent dwLastLogin first, or the highest
    /// dwVitality or bRaidNum first. For example, vitality 50 against 80 returns 1, so 80 comes
    /// first. Any other mode returns 1.
    /// </summary>
    public static int SortByMember(Protocol.GuildMember memberA, Protocol.GuildMember memberB)
    {
        if (sortMode == MenuSortMode.LastTimeOnLine)
        {
			if (memberA.dwLastLogin < memberB.dwLastLogin)
            {
                return 1;
            }
            else if(memberA.dwLastLogin == memberB.dwLastLogin)
            {
                return 0;
            }
            else
                return -1;
        }
        else if (sortMode == MenuSortMode.ActivityInWeekly)
        {
            if (memberA.dwVitality > memberB.dwVitality)
            {
                return -1;
            }
			else if(memberA.dwVitality == memberB.dwVitality)
			{
				return 0;
			}
            else
                return 1;
        }
        else if (sortMode == MenuSortMode.NumRaid)
        {
            if (memberA.bRaidNum > memberB.bRaidNum)
            {
                return -1;
            }
            else if (memberA.bRaidNum == memberB.bRaidNum)
                return 0;
            else
                return 1;
        }
        return 1;
    }
    
}
