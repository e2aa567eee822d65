/*
 * Shows guild members ranked by their best mileage. ShowMileage makes the menu visible, and
 * RebuildWidget empties the member list and destroys earlier rows. FillMileage then copies the
 * first bMemberNum members from the guild info and sorts them with SortByMileage. It instantiates
 * one row prefab per member under the grid, named by zero-based position and filled with rank,
 * score and, when cached, name and portrait.
 */
using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class MenuMileage : MenuComponent<MenuMileage>
{
    public UIGrid m_Grid;
    /// <summary>
    /// Holds the members of the current fill. It must be cleared before each fill, otherwise
    /// members are added twice.
    /// </summary>
    List<GuildMember> itemlist = new List<GuildMember>();

    void Start()
    { 
    }

    /// <summary>
    /// Clears the list and removes the items made by an earlier fill from the grid.
    /// </summary>
    public override void RebuildWidget()
    {
        itemlist.Clear();
        if (m_Grid)
        {
            Transform gridTrans = m_Grid.transform;
            // Runs backward because detaching a child shifts later indices. Detaching before
            // Destroy, which takes effect later, lets Reposition see an already empty grid.
            for (int i = gridTrans.childCount - 1; i >= 0; --i)
            {
                Transform child = gridTrans.GetChild(i);
                child.parent = null;
                GameObject.Destroy(child.gameObject);
            }
            m_Grid.Reposition();
        }
    }

    /// <summary>
    /// 显示里程排行
    /// </summary>
    public void  ShowMileage() 
    {
        this.Visable(true);
        RebuildWidget();
        FillMileage();
    }

    private void FillMileage() 
    {        
        GuildInfo guild = ssMotorcadeData.m_MyGuildInfo;
        if (guild != null)
        {
            // Only the first bMemberNum entries of astMember are used.
            for (int i = 0; i < guild.bMemberNum; i++)
            {
                itemlist.Add(guild.astMember[i]);
            }
            itemlist.Sort(SortByMileage);
            
            for (int i = 0; i < itemlist.Count; ++i)
            {
                GameObject member = Instantiate(Resources.Load("UI/Motorcade/ItemMileage")) as GameObject;
                member.name = i.ToString();
                member.transform.parent = this.m_Grid.transform;
                member.transform.localPosition = Vector3.zero;
                member.transform.localScale = Vector3.one;
                
                // The rank is passed as i + 1, so the top row shows 1.
                FileMileageData(member.transform, itemlist[i], (i+1));
            }
            m_Grid.Reposition();
        }
    }

    private void FileMileageData(Transform tran, GuildMember info, int Index)
    {
        UILabel Name = tran.FindChild("FG/Name").GetComponent<UILabel>();
        UILabel Score = tran.FindChild("FG/Score").GetComponent<UILabel>();
        UILabel Num = tran.FindChild("FG/Num1").GetComponent<UILabel>();
        UITexture Head = tran.Find("FG/Head").GetComponent<UITexture>();
        GameObject bgme = tran.FindChild("BG/GT_bgMe").gameObject;
        GameObject bgother = tran.FindChild("BG/GT_bgOther").gameObject;


        // The local player's row keeps the "me" background and every other row keeps the "other"
        // one.
        if (ssPlayerInfo.ID == info.dwUID)
        {
            bgother.SetActiveRecursively(false);
        }
        else
        {
            bgme.SetActiveRecursively(false);
        }
        // Name and portrait are filled only for members found in the cache; otherwise the prefab's
        // label text stays.
        if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(info.dwUID))
        {
            UserNamePortrait userName = ssMotorcadeData.m_UserNamePortrait[info.dwUID];
            ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref userName.szPortrait),
                                                        info.dwUID, ref Head);
            Name.text = StringUtility.UTF8BytesToString(ref userName.szName);
        }
        if (Num)
        {
            Num.text = Index.ToString();
        }
        if (Score)
        {
            Score.text = info.dwMaxMilage.ToString();
        }
    }

    /// <summary>
    /// Sorts by higher dwMaxMilage first and, on a tie, by smaller dwLastLogin first. For A(500,
    /// login 10) against B(500, login 20), the result is −1, so A is listed first.
    /// </summary>
    public static int SortByMileage(GuildMember memberA, GuildMember memberB)
    {
        if (memberA.dwMaxMilage > memberB.dwMaxMilage)
        {
            return -1;
        }
        else if (memberA.dwMaxMilage == memberB.dwMaxMilage)
        {
            if (memberA.dwLastLogin < memberB.dwLastLogin)
            {
                return -1;
            }
            else if (memberA.dwLastLogin == memberB.dwLastLogin)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return 1;
        }
    }

	// Update is called once per frame
	void Update () {
	}

    void OnClose() 
    {
        GameObject.Destroy(this.gameObject);
    }
}
