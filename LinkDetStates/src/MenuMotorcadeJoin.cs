/*
 * Lists recommended guilds to join. AfterVisible requests the recommended list, and RebuildWidget
 * builds one item per entry of ssMotorcadeData.m_RecommendList in order. The static SetItemInfo,
 * also used by the find screen, names an item after its guild ID and fills its labels. It shows
 * either the Join or the Joined button, depending on whether the guild is in m_AlreadyApplyList.
 * OnJoin reads the ID back from the item name to send a join request, and SetItemState flips an
 * item to Joined by its list index.
 */
using UnityEngine;
using Protocol;
using System.Collections.Generic;

public class MenuMotorcadeJoin : MenuComponent<MenuMotorcadeJoin>
{
    public UIGrid m_Grid;

    /// <summary>
    /// Kept in the same order as m_RecommendList, so an index into that list also selects its item
    /// here.
    /// </summary>
    public List<GameObject> m_ItemList = new List<GameObject>();        //item显示列表

    public static void SetItemInfo(GameObject obj, Protocol.GuildBriefInfo info)
    {
        // OnJoin on both the join and find screens parses the guild ID from this name.
        obj.name = info.dwGuildID.ToString();

        GameObject joinBtn = obj.transform.Find("FG/ButtonJoin").gameObject;
        GameObject joinedBtn = obj.transform.Find("FG/ButtonJoined").gameObject;
        UILabel name = obj.transform.Find("FG/Name").GetComponent<UILabel>();
        UILabel active = obj.transform.Find("FG/Active").GetComponent<UILabel>();
        UILabel memberNum = obj.transform.Find("FG/MemberNum").GetComponent<UILabel>();
        UISprite icon = obj.transform.Find("FG/Icon").GetComponent<UISprite>();       

        name.text = StringUtility.UTF8BytesToString(ref info.szGuildName);
        active.text = info.dwVitality.ToString();
        memberNum.text = string.Format("{0}/{1}", info.bMemberNum, info.bMemberMax);
		icon.spriteName = info.bGuildIconID.ToString();

        // Hides one of the two buttons, which relies on the prefab starting with both active.
        // Already applied guilds show Joined, and all others show Join.
        if (ssMotorcadeData.m_AlreadyApplyList.Contains(info.dwGuildID))
        {
            joinBtn.SetActiveRecursively(false);
        }
        else
        {
            joinedBtn.SetActiveRecursively(false);
        }
    }

    public override void RebuildWidget()
    {
        m_ItemList.Clear();

        while (this.m_Grid.transform.childCount > 0)
        {
            // DestroyImmediate makes childCount drop on each pass, so this loop ends.
            UnityEngine.Object.DestroyImmediate(this.m_Grid.transform.GetChild(0).gameObject);
        }

        for (int i = 0; i < ssMotorcadeData.m_RecommendList.Count; i++)
        {
			GameObject item = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Motorcade/ItemMotorcade")) as GameObject;
            item.transform.parent = this.m_Grid.transform;
            item.transform.localPosition = UnityEngine.Vector3.zero;
            item.transform.localScale = UnityEngine.Vector3.one;

            UIButtonMessage[] comps = item.GetComponentsInChildren<UIButtonMessage>();

            foreach (UIButtonMessage comp in comps)
            {
                // Sends the item's button messages, such as OnJoin, to this menu.
                comp.target = this.gameObject;
            }

            SetItemInfo(item, ssMotorcadeData.m_RecommendList[i]);

            m_ItemList.Add(item);
        }

        m_Grid.Reposition();
    }

    protected override void AfterVisible()
    {
        // A fresh recommended list is requested each time the menu becomes visible.
        ssMotorcadeData.ReqGetGuildList(GUILD_LIST_TYPE.GLT_RECOMMEND);
    }

    void OnJoin(GameObject sender)
    {
        // The button's grandparent is the item root named by SetItemInfo. uint.Parse throws if
        // that name is not numeric.
        uint guildID = uint.Parse(sender.transform.parent.parent.name);
        ssMotorcadeData.ReqJoinGuild(guildID);
    }

    public void SetItemState(int index)
    {
        // An index at or beyond the item count is ignored.
        if (m_ItemList.Count > index)
        {
            GameObject joinBtn = m_ItemList[index].transform.Find("FG/ButtonJoin").gameObject;
            GameObject joinedBtn = m_ItemList[index].transform.Find("FG/ButtonJoined").gameObject;
            joinBtn.SetActiveRecursively(false);
            joinedBtn.SetActiveRecursively(true);
        }
    }

    void OnFind()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_FIND);
    }

    void OnCreate()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_CREATE);
    }

    void OnJoinGuild()
    {
    }

    void OnEnable()
    {
        // Sets the guide scene, but unlike the home screen binds no guide points.
        Guild.Instance.SetCurrentScene(Guild.SceneType.CarTeam);
    }
}
