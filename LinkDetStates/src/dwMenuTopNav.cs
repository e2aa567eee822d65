using UnityEngine;

/// <summary>
/// Top bar of the drift world's screens: red diamonds, gold, silver coins and physical
/// points, the back button and the buy-trophy entry. Back goes to m_StateFrom when a screen recorded
/// one, else to the drift world home.
/// </summary>
public class dwMenuTopNav : MenuComponent<dwMenuTopNav>
{
    public static ViewGarage.UIState m_StateFrom = ViewGarage.UIState.STATE_NULL;

    public GameObject m_TopBackButton;
    public UILabel m_Trophy;
    public UILabel m_Gold;
    public UILabel m_Silver;
    public UILabel m_PhysicalPoint;

    public override void RebuildWidget()
    {
        if (m_Trophy != null)
        {
            m_Trophy.text = ssPlayerInfo.dwRedTrophy.ToString();
        }
        if (m_Gold != null)
        {
            m_Gold.text = ssPlayerInfo.Gold.ToString();
        }
        if (m_Silver != null)
        {
            m_Silver.text = ssPlayerInfo.dwSilverCoin.ToString();
        }
        if (m_PhysicalPoint != null)
        {
            m_PhysicalPoint.text = string.Format("{0}/{1}", ssPlayerInfo.dwPhysicalPoint, dwPhysicalPointDate.MaxPhysicalPoint);
        }
        RefreshTopBackButton();
    }

    /// <summary>The back button shows on every drift screen except the drift world home.</summary>
    public void RefreshTopBackButton()
    {
        if (m_TopBackButton != null)
        {
            NGUITools.SetActive(m_TopBackButton, ViewGarage.m_CurrentUIState != ViewGarage.UIState.DRIFTWORLD_HOME);
        }
    }

    public void OnAddTrophy()
    {
        dwMenuShopGold shop = dwMenuShopGold.Create();
        shop.SendMessage("SelectThory");
    }

    void OnGoBack()
    {
        if (m_StateFrom != ViewGarage.UIState.STATE_NULL)
        {
            ViewGarage.UIState to = m_StateFrom;
            m_StateFrom = ViewGarage.UIState.STATE_NULL;
            ViewGarage.Instance.SetUIState(to);
            return;
        }
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_HOME);
    }
}
