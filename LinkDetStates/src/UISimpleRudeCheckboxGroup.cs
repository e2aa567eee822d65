/*
 * Makes a set of UISimpleRudeCheckbox entries behave like radio buttons. Awake hooks each entry's
 * trigger onClick to CheckboxClickEvent. If several entries start selected, only the last of them
 * stays selected. A click selects the clicked entry and clears the rest. GetChooseValue returns
 * the m_IntVal of the first selected entry, or -999 when none is selected, and null entries are
 * skipped throughout.
 */
using UnityEngine;

public class UISimpleRudeCheckboxGroup : MonoBehaviour {

    public UISimpleRudeCheckbox[] m_GroupCheckBox;
    private bool m_HasValue = false;

    /// <summary>
    /// 将 idx 外的所有gameobject 设为未选中
    /// </summary>
    private void SetOtherAllUnselect(int idx)
    {
        for (int i = 0; i < m_GroupCheckBox.Length; i++)
        {
            if (m_GroupCheckBox[i] == null)
            {
                continue;
            }
            if (idx != i)
            {
                m_GroupCheckBox[i].m_IsSelected = false;
            }
        }
    }

    /// <summary>
    /// 将所有gameobject 设为未选中
    /// </summary>
    public void SetAllUnSelected()
    {
        // -1 matches no index, so every entry is cleared.
        SetOtherAllUnselect(-1);
        m_HasValue = false;
    }

    void Awake()
    {
        for (int i = 0; i < m_GroupCheckBox.Length;i++ )
        {
            if (m_GroupCheckBox[i] == null)
            {
                continue;
            }
            if (m_GroupCheckBox[i].m_IsSelected)
            {
                SetOtherAllUnselect(i);
                m_HasValue = true;
            }
            if (m_GroupCheckBox[i].m_Trigger == null)
            {
                continue;
            }
            // This assignment replaces any onClick handler already on the trigger rather than
            // adding to it.
            m_GroupCheckBox[i].m_Trigger.onClick = CheckboxClickEvent;
        }
    }

    void CheckboxClickEvent(GameObject go)
    {
        for (int i = 0; i < m_GroupCheckBox.Length; i++)
        {
            if (m_GroupCheckBox[i] == null)
            {
                continue;
            }
            if (m_GroupCheckBox[i].m_Trigger != null && m_GroupCheckBox[i].m_Trigger.gameObject == go)
            {
                m_GroupCheckBox[i].m_IsSelected = true;
                SetOtherAllUnselect(i);
                m_HasValue = true;
                break;
            }
        }
    }


    /// <summary>
    /// 组内是否有选中项?
    /// </summary>
    public bool HasValue()
    {
        return m_HasValue;
    }
    /// <summary>
    /// 得到选中项对应的 int 值
    /// </summary>
    public int GetChooseValue()
    {
        for (int i = 0; i < m_GroupCheckBox.Length; i++)
        {
            if (m_GroupCheckBox[i] == null)
            {
                continue;
            }
            if (m_GroupCheckBox[i].m_IsSelected)
            {
                return m_GroupCheckBox[i].m_IntVal;
            }
        }
        return -999;
    }
}
