using UnityEngine;

/// <summary>
/// One box of a UISimpleRudeCheckboxGroup: the group sets m_IsSelected when m_Trigger is clicked
/// and reads m_IntVal of the selected box. m_SelectedMark shows the state.
/// </summary>
public class UISimpleRudeCheckbox : MonoBehaviour
{
	public UIEventListener m_Trigger;
	public bool m_IsSelected = false;
	public int m_IntVal = 0;
	public GameObject m_SelectedMark;

	void Update()
	{
		if (m_SelectedMark != null && NGUITools.GetActive(m_SelectedMark) != m_IsSelected)
			NGUITools.SetActive(m_SelectedMark, m_IsSelected);
	}
}
