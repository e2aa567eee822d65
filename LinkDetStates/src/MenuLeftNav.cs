/*
 * Drives a left navigation bar: each OnNav handler switches ViewGarage to one UI state and then
 * calls the static Refresh, and SetLeftNavButtonState highlights at most one button.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuLeftNav : MenuComponent<MenuLeftNav>
{
    public List<UISlicedSprite> m_LeftNavButton;
    public GameObject m_QuestCount;
    public GameObject m_ChallengeCount;
	// Use this for initialization
    private void Awake()
    {
    }
    public override void  RebuildWidget()
    {
    }

    /// <summary>
    /// Resets every button to this object's name plus "_Normal", then gives the button at index the
    /// "_Hover" sprite; the default of 100 highlights none unless the list holds more than 100
    /// buttons.
    /// </summary>
    public void SetLeftNavButtonState(int index = 100)
    {
        for (int i = 0; i < m_LeftNavButton.Count; i++)
        {
            m_LeftNavButton[i].spriteName = this.name + "_Normal";
            if (index == i)
            {
                m_LeftNavButton[i].spriteName = this.name + "_Hover";
            }
        }
    }

    void OnNav1()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
        MenuLeftNav.Refresh();
    }

    void OnNav2()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.QUEST);
        MenuLeftNav.Refresh();
    }
    void OnNav3()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
        MenuLeftNav.Refresh();
    }
    void OnNav4()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.RACER);
        MenuLeftNav.Refresh();
    }

    void OnNav5()
    {
    }
}
