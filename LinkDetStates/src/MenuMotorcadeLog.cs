/*
 * Rebuilds the guild log list each time the panel is enabled. Refresh clears the grid, copies the
 * first bLogNum entries of ssMotorcadeData.m_MyGuildInfo.astGuildLog, sorts them with SortBySeq,
 * and creates one item prefab per entry. Each item's label gets a local timestamp prefix and a
 * localized sentence picked by bLogType. User names are looked up in
 * ssMotorcadeData.m_UserNamePortrait, and an unknown id leaves that name slot empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMotorcadeLog : MonoBehaviour 
{	
	public UIGrid m_Grid;
	void OnEnable()
	{
		Refresh();
	}
	/// <summary>
	/// Descending comparer, so a larger dwSeq sorts first: with A=3 and B=7 it returns 1, which
	/// puts 7 ahead of 3.
	/// </summary>
	public static int SortBySeq(Protocol.GuildLog A,Protocol.GuildLog B)
	{
		int ASeq = (int)A.dwSeq;
		int BSeq = (int)B.dwSeq;
		if(ASeq < BSeq)
			return 1;
		if(ASeq > BSeq)
			return -1;
		return 0;
	}
	public void Refresh()
	{
		// DestroyImmediate removes the child at once, so childCount drops on each pass; Destroy is
		// deferred to the end of the frame, and this loop would never end.
		while (m_Grid.transform.childCount > 0)
        {
            DestroyImmediate(m_Grid.transform.GetChild(0).gameObject);
        }
		// With no guild info the grid is left empty.
		if(ssMotorcadeData.m_MyGuildInfo == null)
			return;
		List<Protocol.GuildLog> GuildLogList = new List<Protocol.GuildLog>();
		for(int i = 0;i < ssMotorcadeData.m_MyGuildInfo.bLogNum;++i)
		{
			Protocol.GuildLog info = ssMotorcadeData.m_MyGuildInfo.astGuildLog[i];
			GuildLogList.Add(info);
		}
		GuildLogList.Sort(SortBySeq);
		for(int i = 0;i < GuildLogList.Count;++i)
		{
			GameObject obj = Instantiate(Resources.Load("UI/Motorcade/ItemMotorcadeLog")) as GameObject;
	        // Items are named by their index in the sorted list.
	        obj.name = i.ToString();
	        obj.transform.parent = m_Grid.transform;
	        obj.transform.localPosition = Vector3.zero;
	        obj.transform.localScale = Vector3.one;
			UIButtonMessage[] btns = obj.GetComponentsInChildren<UIButtonMessage>();
			// Button clicks inside the item are sent to this component.
			foreach(UIButtonMessage btn in btns)
				btn.target = gameObject;
			UILabel label = obj.GetComponentInChildren<UILabel>();
			string str = string.Empty;
			string tabstr = string.Empty;
			string tabstr1 = string.Empty;
			Protocol.GuildLog log = GuildLogList[i];
			// dwLogParam1 is read as a user id for the first name, which is cut by
			// ssUtil.ShortName with 6.
			if(ssMotorcadeData.m_UserNamePortrait.ContainsKey(log.dwLogParam1))
			{
				tabstr = ssUtil.ShortName(ref ssMotorcadeData.m_UserNamePortrait[log.dwLogParam1].szName,6);
			}
			switch(log.bLogType)
			{
			// Type 0 also needs a second user from dwLogParam2, and a duty text keyed "GuildDuty"
			// plus dwLogParam3.
			case 0:
				if(ssMotorcadeData.m_UserNamePortrait.ContainsKey(log.dwLogParam2))
				{
					tabstr1 = ssUtil.ShortName(ref ssMotorcadeData.m_UserNamePortrait[log.dwLogParam2].szName,6);
				}
				str = string.Format(Localization.instance.Get("GuildLog0"),tabstr,tabstr1,Localization.instance.Get("GuildDuty" + log.dwLogParam3.ToString()));
				break;
			case 1:
				str = string.Format(Localization.instance.Get("GuildLog1"),tabstr);
				break;
			case 2:
				str = string.Format(Localization.instance.Get("GuildLog2"),tabstr);
				break;
			case 3:
				str = string.Format(Localization.instance.Get("GuildLog3"),tabstr);
				break;
			case 4:
				if(ssMotorcadeData.m_UserNamePortrait.ContainsKey(log.dwLogParam2))
				{
					tabstr1 = ssUtil.ShortName(ref ssMotorcadeData.m_UserNamePortrait[log.dwLogParam2].szName,6);
				}
				str = string.Format(Localization.instance.Get("GuildLog4"),tabstr,tabstr1);
				break;
			case 5:
				// Type 5 prints dwLogParam1 plus one, so a stored 2 is shown as "3".
				str = string.Format(Localization.instance.Get("GuildLog5"),(log.dwLogParam1+1).ToString());
				break;
			// Unknown types leave str empty, so the label shows only the timestamp.
			default:
				break;
			}
			label.text = ssUtil.ConvertServerTime2LocalDataTime(log.dwCreateTime).ToString("[MM/dd HH:mm] ") + str;
		}
		// Reposition runs after all children exist so the grid lays out the full list.
		m_Grid.Reposition();
	}
	void OnChangeIcon()
	{
		
	}
	
	void OnCreateNow()
	{
		
	}
}
