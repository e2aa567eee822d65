using UnityEngine;

/// <summary>
/// Drift world silver exchange: red diamonds or gold for silver coins, each with its cost, its
/// gain and the exchanges left today. Closing goes back to the screen that opened it.
/// </summary>
public class dwMenuSilverExchange : MenuComponent<dwMenuSilverExchange>
{
    /// <summary>
    /// OnClose returns to this state. It stays the drift world home unless something sets it, being
    /// public static.
    /// </summary>
    public static ViewGarage.UIState m_OldState = ViewGarage.UIState.DRIFTWORLD_HOME;

    public UILabel m_TrophyCost;
    public UILabel m_TrophyGain;
    public UILabel m_TrophyLeft;
    public GameObject m_TrophyButton;
    public UILabel m_GoldCost;
    public UILabel m_GoldGain;
    public UILabel m_GoldLeft;
    public GameObject m_GoldButton;

    public override void RebuildWidget()
    {
        Fill(ssSilverInfo.ExchangeType.ByTrophy, m_TrophyCost, m_TrophyGain, m_TrophyLeft, m_TrophyButton);
        Fill(ssSilverInfo.ExchangeType.ByGold, m_GoldCost, m_GoldGain, m_GoldLeft, m_GoldButton);
    }

    /// <summary>
    /// Any label or button left unassigned is skipped. The button is disabled once no exchanges are
    /// left, e.g. "0/5".
    /// </summary>
    static void Fill(ssSilverInfo.ExchangeType type, UILabel cost, UILabel gain, UILabel left, GameObject button)
    {
        if (cost != null)
        {
            cost.text = ssSilverInfo.GetCost(type).ToString();
        }
        if (gain != null)
        {
            gain.text = ssSilverInfo.GetSilverGain(type).ToString();
        }
        int leftNum = ssSilverInfo.GetLeftExchangeNum(type);
        if (left != null)
        {
            left.text = string.Format("{0}/{1}", leftNum, ssSilverInfo.GetMaxExchangeNum(type));
        }
        if (button != null)
        {
            UIButton btn = button.GetComponent<UIButton>();
            if (btn != null)
            {
                btn.isEnabled = leftNum > 0;
            }
        }
    }

    void OnExchangeByTrophy()
    {
        // The counts shown here are not lowered locally; they change only on the next
        // RebuildWidget.
        ssSilverInfo.RequestExchangeSilverCoin(ssSilverInfo.ExchangeType.ByTrophy);
    }

    void OnExchangeByGold()
    {
        ssSilverInfo.RequestExchangeSilverCoin(ssSilverInfo.ExchangeType.ByGold);
    }

    void OnClose()
    {
        ViewGarage.Instance.SetUIState(m_OldState);
    }
}
