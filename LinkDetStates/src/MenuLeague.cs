/*
 * Two-step league screen: RebuildWidget shows step 1, OnEnterLeague switches to step 2, and
 * OnStartLeague returns the garage to its GARAGE state.
 */
using UnityEngine;

public class MenuLeague : MenuComponent<MenuLeague>
{
    public GameObject m_Step1;
    public GameObject m_Step2;
    public override void RebuildWidget()
    {
        m_Step1.SetActiveRecursively(true);
        m_Step2.SetActiveRecursively(false);
    }

    void OnEnterLeague()
    {
        m_Step2.SetActiveRecursively(true);
        m_Step1.SetActiveRecursively(false);
    }

    void OnStartLeague()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
    }
}
