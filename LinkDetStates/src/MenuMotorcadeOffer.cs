/*
 * Lists pending join applications from ssMotorcadeData.m_GuildApplyArray, newest first, and lets
 * the player accept or reject each one. Refresh copies the non-null entries, sorts them with
 * SortByTime, creates one item per application and fills it through SetItemInfo, which stores the
 * applicant's uid in a hidden label. OnAgree and OnReject read that label back, send
 * ssMotorcadeData.ReqAgreeJoinGuild, remove the entry from the shared collection by uid, and
 * refresh the red points on the home and manager menus.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMotorcadeOffer : MonoBehaviour 
{	
	public UIGrid m_Grid;

	private List<Protocol.GuildApplyItem> m_GuildApplyArray = new List<Protocol.GuildApplyItem>();
	public static void SetItemInfo(GameObject obj,Protocol.GuildApplyItem info)
	{
	    UILabel name =  obj.transform.Find("Parent/FG/Name").GetComponent<UILabel>();
		UILabel score =  obj.transform.Find("Parent/FG/Score").GetComponent<UILabel>();
		UILabel time =  obj.transform.Find("Parent/FG/Time").GetComponent<UILabel>();
		UILabel level = obj.transform.Find("Parent/FG/LV").GetComponent<UILabel>();
        // The UID label is filled but hidden; it only carries the id for OnAgree and OnReject.
        UILabel uid = obj.transform.Find("Parent/FG/UID").GetComponent<UILabel>();
		UITexture head = obj.transform.Find("Parent/FG/Head").GetComponent<UITexture>();
		GameObject agree = obj.transform.Find("Parent/FG/ButtonAgree").gameObject;
		GameObject reject = obj.transform.Find("Parent/FG/ButtonReject").gameObject;
        if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(info.dwUID))
        {
            Protocol.UserNamePortrait user = ssMotorcadeData.m_UserNamePortrait[info.dwUID];
            ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref user.szPortrait), info.dwUID, ref head);
            name.text = StringUtility.UTF8BytesToString(ref user.szName);
        }
		level.text = info.bLevel.ToString();
		score.text = info.ullScore64.ToString();
		// Time since the application on the server clock, formatted by GetExpireString and
		// followed by the localized "Before" text.
		time.text = ssUtil.GetExpireString((uint)(ssUtil.GetCurrentServerTime()-info.dwTime))+Localization.instance.Get("Before");
		uid.text = info.dwUID.ToString();
        uid.gameObject.SetActiveRecursively(false);

        // Players whose own bTitle is 1 see applications without the agree and reject buttons.
        if (ssMotorcadeData.m_SelfMemberInfo.bTitle == 1)
        {
            agree.SetActiveRecursively(false);
            reject.SetActiveRecursively(false);
        }
	}
	void OnEnable()
	{
		Refresh();
	}	
	public void Refresh()
	{
		while (m_Grid.transform.childCount > 0)
        {
            DestroyImmediate(m_Grid.transform.GetChild(0).gameObject);
        }
		m_GuildApplyArray.Clear();
		// Null entries are skipped, so they never reach SortByTime or SetItemInfo.
		foreach(Protocol.GuildApplyItem item in ssMotorcadeData.m_GuildApplyArray.Values)
		{
			if(item != null)
			{
				m_GuildApplyArray.Add(item);
			}
		}
		m_GuildApplyArray.Sort(SortByTime);
		for(int i = 0;i < m_GuildApplyArray.Count;++i)
		{
			GameObject obj = Instantiate(Resources.Load("UI/Motorcade/ItemOffer")) as GameObject;
	        obj.name = i.ToString();
	        obj.transform.parent = m_Grid.transform;
	        obj.transform.localPosition = Vector3.zero;
	        obj.transform.localScale = Vector3.one;
			UIButtonMessage[] btns = obj.GetComponentsInChildren<UIButtonMessage>();
			foreach(UIButtonMessage btn in btns)
				btn.target = gameObject;
			SetItemInfo(obj,m_GuildApplyArray[i]);
		}
		m_Grid.Reposition();
	}
	
	/// <summary>
	/// The larger dwTime sorts first: with A=100 and B=200 it returns 1, putting B first.
	/// </summary>
	public static int SortByTime(Protocol.GuildApplyItem memberA,Protocol.GuildApplyItem memberB)
	{
		if(memberA.dwTime < memberB.dwTime)
		{
			return 1;
		}
		else if(memberA.dwTime == memberB.dwTime)
		{
			return 0;
		}
		else
			return -1;
	}
	void OnChangeIcon()
	{
		
	}
	void OnAgree(GameObject sender)
	{
        // The button's parent row must hold a child named UID for the parse to find the id.
        Transform board = sender.transform.parent;
        uint uid = uint.Parse(board.FindChild("UID").GetComponent<UILabel>().text);
		ssMotorcadeData.ReqAgreeJoinGuild(uid,true);
		// The entry is removed before RefreshRedPoint runs, so the count check sees the smaller
		// collection: with one application left, Count becomes 0 and the manager hides its red
		// point.
		ssMotorcadeData.m_GuildApplyArray.Remove(uid);
        MenuComponent<MenuMotorcadeHome>.Instance.RefreshRedPoint();
		MenuComponent<MenuMotorcadeMgr>.Instance.RefreshRedPoint();
	}
	void OnReject(GameObject sender)
	{
        Transform board = sender.transform.parent;
        uint uid = uint.Parse(board.FindChild("UID").GetComponent<UILabel>().text);
		ssMotorcadeData.ReqAgreeJoinGuild(uid,false);
        ssMotorcadeData.m_GuildApplyArray.Remove(uid);
        MenuComponent<MenuMotorcadeHome>.Instance.RefreshRedPoint();
		MenuComponent<MenuMotorcadeMgr>.Instance.RefreshRedPoint();
	}
}
