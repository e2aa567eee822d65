using UnityEngine;

/// <summary>
/// Two-state look of a button (a chat channel tab): shows m_SelectedState when selected and
/// m_NormalState otherwise.
/// </summary>
public class UIBaseState : MonoBehaviour
{
	public GameObject m_NormalState;
	public GameObject m_SelectedState;

	public bool IsSelected { get; private set; }

	public void SetState(bool selected)
	{
		IsSelected = selected;
		if (m_NormalState != null) NGUITools.SetActive(m_NormalState, !selected);
		if (m_SelectedState != null) NGUITools.SetActive(m_SelectedState, selected);
	}
}
