using System.Collections.Generic;
using UnityEngine;
using SSRes;

/// <summary>
/// Item-race skill list: every PVP skill of the table, paged, each showing whether the player owns
/// it, can compose it, lacks fragments or has it locked. Picking one opens irMenuSkillInfo on it.
/// </summary>
public class irMenuSkillList : MenuComponent<irMenuSkillList>
{
    /// <summary>
    /// Static, so the return target survives a rebuilt or reloaded menu. OnClose goes back to it,
    /// GARAGE unless a caller sets it.
    /// </summary>
    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.GARAGE;

    public UIGrid m_Grid;
    /// <summary>Row template: children "Icon" (UISprite), "Name", "Frag" (UILabel), "Got", "Lock", "Compose", "Select".</summary>
    public GameObject m_ItemTemplate;
    public UILabel m_PageLabel;
    public int m_SkillsPerPage = 8;

    private int mPage = 0;
    private List<GameObject> m_ItemList = new List<GameObject>();

    /// <summary>
    /// Ceiling division that never returns less than 1. Example: 17 skills at 8 per page gives (17
    /// + 7) / 8 = 3 pages. An empty list still gives 1 page, so the label reads "1/1" and the clamp
    /// in RebuildWidget keeps a valid range.
    /// </summary>
    int PageCount
    {
        get
        {
            // Guards against a zero or negative m_SkillsPerPage set in the inspector, which would
            // divide by zero.
            int perPage = Mathf.Max(1, m_SkillsPerPage);
            return Mathf.Max(1, (irPVPSkillData.m_PVPSkillList.Count + perPage - 1) / perPage);
        }
    }

    /// <summary>Turns to the page holding irPVPSkillData.m_SelectedSkillID (the first page when none).</summary>
    public void SetSkillPage()
    {
        // Starts from the first page, so a selected id that is not in the list falls back to page
        // 0.
        mPage = 0;
        List<PVPSkillParam> skills = irPVPSkillData.m_PVPSkillList;
        for (int i = 0; i < skills.Count; ++i)
        {
            if (skills[i].bPVPSkillID == irPVPSkillData.m_SelectedSkillID)
            {
                // Example: the skill at index 9 with 8 per page lands on page 1, the second page.
                mPage = i / Mathf.Max(1, m_SkillsPerPage);
                break;
            }
        }
    }

    public override void RebuildWidget()
    {
        // Rows are detached before Destroy because Unity destroys objects only at the end of the
        // frame. Without this, Reposition below would still lay out the old rows.
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            m_ItemList[i].transform.parent = null;
            Destroy(m_ItemList[i]);
        }
        m_ItemList.Clear();
        // Only clones of the template are ever shown. CreateItem activates each clone itself.
        NGUITools.SetActive(m_ItemTemplate, false);

        // mPage can fall out of range when the skill list shrinks or m_SkillsPerPage changes after
        // SetSkillPage.
        mPage = Mathf.Clamp(mPage, 0, PageCount - 1);
        List<PVPSkillParam> skills = irPVPSkillData.m_PVPSkillList;
        int perPage = Mathf.Max(1, m_SkillsPerPage);
        // Example: 17 skills on page 2 at 8 per page runs i from 16 to min(17, 24) = 17, which is
        // one row.
        int end = Mathf.Min(skills.Count, (mPage + 1) * perPage);
        for (int i = mPage * perPage; i < end; ++i)
        {
            m_ItemList.Add(CreateItem(skills[i]));
        }
        m_Grid.Reposition();
        if (m_PageLabel != null)
        {
            m_PageLabel.text = string.Format("{0}/{1}", mPage + 1, PageCount);
        }
    }

    GameObject CreateItem(PVPSkillParam skill)
    {
        GameObject go = Instantiate(m_ItemTemplate) as GameObject;
        // OnSelectSkill parses this name back into the skill id, so it must stay a plain unsigned
        // number.
        go.name = skill.bPVPSkillID.ToString();
        // The scale and position are reset after parenting, so each clone starts at the grid
        // origin at unit scale before Reposition places it.
        go.transform.parent = m_Grid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        NGUITools.SetActive(go, true);

        Transform icon = go.transform.Find("Icon");
        if (icon != null)
        {
            UISprite sprite = icon.GetComponent<UISprite>();
            // The sprite name is the enum member name for the id. An id with no member gives its
            // number as text.
            sprite.spriteName = ((Protocol.IR_PLAYER_SKILL)(int)skill.bPVPSkillID).ToString();
            sprite.MakePixelPerfect();
        }
        Transform name = go.transform.Find("Name");
        if (name != null)
        {
            name.GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref skill.szPVPSkillName);
        }
        irPVPPlayerInfo.SkillState state = irPVPPlayerInfo.GetSkillState(skill.bPVPSkillID);
        Transform frag = go.transform.Find("Frag");
        if (frag != null)
        {
            frag.GetComponent<UILabel>().text = string.Format("{0}/{1}", irPVPPlayerInfo.GetPlayerSkillFragNum(skill.bPVPSkillID), skill.bFragNum);
            // Fragment progress is shown only while the skill still has to be composed.
            NGUITools.SetActive(frag.gameObject, state == irPVPPlayerInfo.SkillState.NEED_COMPOSE || state == irPVPPlayerInfo.SkillState.CAN_COMPOSE);
        }
        SetChildActive(go, "Got", state == irPVPPlayerInfo.SkillState.HAS_GOT);
        SetChildActive(go, "Lock", state == irPVPPlayerInfo.SkillState.NEED_UNLOCK);
        SetChildActive(go, "Compose", state == irPVPPlayerInfo.SkillState.CAN_COMPOSE);
        SetChildActive(go, "Select", skill.bPVPSkillID == irPVPSkillData.m_SelectedSkillID);

        // Every button in the row reports to this menu. OnSelectSkill walks up to the row itself,
        // so which child was clicked does not matter.
        UIButtonMessage[] buttons = go.GetComponentsInChildren<UIButtonMessage>();
        for (int i = 0; i < buttons.Length; ++i)
        {
            buttons[i].target = gameObject;
            buttons[i].functionName = "OnSelectSkill";
        }
        return go;
    }

    static void SetChildActive(GameObject go, string child, bool active)
    {
        Transform t = go.transform.Find(child);
        if (t != null)
        {
            NGUITools.SetActive(t.gameObject, active);
        }
    }

    void OnSelectSkill(GameObject sender)
    {
        Transform t = sender.transform;
        // Climbs to the direct child of the grid, which is the row. t ends as null when the sender
        // is not under the grid.
        while (t != null && t.parent != m_Grid.transform)
        {
            t = t.parent;
        }
        uint skillID;
        // A row name that is not a number fails TryParse, and the click is then ignored.
        if (t != null && uint.TryParse(t.name, out skillID))
        {
            irPVPSkillData.m_SelectedSkillID = skillID;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_SKILLINFO_IR);
        }
    }

    void OnPrevPage()
    {
        // A rebuild happens only when the page really changes.
        if (mPage > 0)
        {
            --mPage;
            RebuildWidget();
        }
    }

    void OnNextPage()
    {
        if (mPage < PageCount - 1)
        {
            ++mPage;
            RebuildWidget();
        }
    }

    void OnClose()
    {
        ViewGarage.Instance.SetUIState(m_BackTo);
    }
}
