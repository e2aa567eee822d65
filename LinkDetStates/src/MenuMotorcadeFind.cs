/*
 * Searches for a guild by ID or by name and shows the single result. RebuildWidget clears the
 * inputs, the stored result and the grid. OnFindNow sends ReqFindGuild, and ShowResult or
 * ShowNotFindResult then draw the outcome from ssMotorcadeData.m_FindResult. The result item is
 * filled by MenuMotorcadeJoin.SetItemInfo, which names it by guild ID. OnJoin reads that name
 * back, and SetItemState switches the item to its joined look.
 */
using UnityEngine;
using Protocol;

public class MenuMotorcadeFind : MenuComponent<MenuMotorcadeFind>
{
    public UIGrid m_Grid;
    public UILabel m_GuildID;       //公会ID输入
    public UILabel m_GuildName;     //公会名称输入
    public GameObject m_Tips;       //提示信息
    /// <summary>
    /// The only result item currently shown, kept so SetItemState can flip its buttons.
    /// </summary>
    private GameObject m_ResultItem;

    public override void RebuildWidget()
    {
        m_Tips.SetActiveRecursively(false);

        // Clears any earlier search result so that it cannot be redrawn.
        ssMotorcadeData.m_FindResult = null;
        m_ResultItem = null;

        m_GuildID.text = string.Empty;
        m_GuildName.text = string.Empty;

        while (this.m_Grid.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(this.m_Grid.transform.GetChild(0).gameObject);
        }
    }

    public void ShowResult()
    {
        m_Tips.SetActiveRecursively(false);

        // With no result, the grid and the previous item are left as they were.
        if (ssMotorcadeData.m_FindResult != null)
        {
            while (this.m_Grid.transform.childCount > 0)
            {
                UnityEngine.Object.DestroyImmediate(this.m_Grid.transform.GetChild(0).gameObject);
            }

			GameObject item = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Motorcade/ItemMotorcade")) as GameObject;
		    item.transform.parent = this.m_Grid.transform;
            item.transform.localPosition = UnityEngine.Vector3.zero;
            item.transform.localScale = UnityEngine.Vector3.one;

            UIButtonMessage[] comps = item.GetComponentsInChildren<UIButtonMessage>();

            foreach (UIButtonMessage comp in comps)
            {
                // Routes the item's button messages, such as OnJoin, to this menu instead of the
                // prefab's own target.
                comp.target = this.gameObject;
            }

            MenuMotorcadeJoin.SetItemInfo(item, ssMotorcadeData.m_FindResult);
            m_ResultItem = item;
        }
    }

    public void SetItemState()
    {
        if (m_ResultItem != null)
        {
            GameObject joinBtn = m_ResultItem.transform.Find("FG/ButtonJoin").gameObject;
            GameObject joinedBtn = m_ResultItem.transform.Find("FG/ButtonJoined").gameObject;
            joinBtn.SetActiveRecursively(false);
            joinedBtn.SetActiveRecursively(true);
        }
    }

    public void ShowNotFindResult()
    {
        while (this.m_Grid.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(this.m_Grid.transform.GetChild(0).gameObject);
        }

        m_Tips.SetActiveRecursively(true);
    }

    void Awake()
    {
    }

    void OnFindNow()
    {
        uint guildID = 0;
        // Returns only when both fields are empty or still hold their placeholders; one filled
        // field is enough to search.
        if ((m_GuildID.text == Localization.instance.Get("NormalGuildID") || m_GuildID.text == string.Empty)
         && (m_GuildName.text == Localization.instance.Get("NormalGuildName") || m_GuildName.text == string.Empty))
        {
            return;
        }        

        // A non-numeric ID, such as the placeholder or "abc", searches by name with ID 0. Example:
        // ID "123" and an empty name send ReqFindGuild(123, "").
        if (uint.TryParse(m_GuildID.text, out guildID))
        {
            ssMotorcadeData.ReqFindGuild(guildID, m_GuildName.text);
        }
        else
        {
            ssMotorcadeData.ReqFindGuild(0, m_GuildName.text);
        }
    }

    void OnJoin(GameObject sender)
    {        
        // The button sits under FG inside the item root, whose name SetItemInfo set to the guild
        // ID. uint.Parse throws if that name is not numeric.
        uint guildID = uint.Parse(sender.transform.parent.parent.name);
        ssMotorcadeData.ReqJoinGuild(guildID);
    }

    void OnJoinGuild()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_JOIN);
    }

    void OnCreate()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_CREATE);
    }
}
