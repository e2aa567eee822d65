/*
 * Drives the top navigation bar on the garage's level-selection screens. It shows gold, trophy and
 * energy totals, plus a key, station ticket or sweep key count that depends on
 * ViewGarage.m_CurrentUIState. RebuildWidget reads that state each time it runs, so the counters
 * match only the state current at the last rebuild. OnBackHome picks the previous screen from the
 * same state and the static m_StateFrom. The other handlers open shop menus or tip popups.
 */
using UnityEngine;

public class MenuLevelTopNav : MenuComponent<MenuLevelTopNav>
{
    public HeartBar m_Heart;

    public UILabel m_Gold;

    public UILabel m_Diamond;

    public UILabel m_LabelKey;

    public GameObject m_Key;

    public GameObject m_StationTicket;

    public UILabel m_LabelTicket;

    public GameObject m_SweepKey;

    public UILabel m_LabelSweepKey;

    float mLastRefillTimeUpdateTime = 0.0f; 

    /// <summary>
    /// Static, so it is shared by every instance and can be set from outside; when it is not
    /// STATE_NULL, it overrides the normal back target in every state except the three level-info
    /// states.
    /// </summary>
    public static ViewGarage.UIState m_StateFrom = ViewGarage.UIState.STATE_NULL;

    /// <summary>
    /// The order of checks matters: in LEVEL_INFO with m_StateFrom set, back goes to SELECT_LEVEL
    /// and m_StateFrom stays set for a later press. States that match no branch do nothing.
    /// </summary>
    public void OnBackHome()
    {
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.ELITE_UNLOCK_LEVEL_INFO)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_ELITE_LEVEL);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.ELITE_LOCK_LEVEL_INFO)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_ELITE_LEVEL);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.LEVEL_INFO)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_LEVEL);
        }
        else if (m_StateFrom != ViewGarage.UIState.STATE_NULL)
        {
            ViewGarage.Instance.SetUIState(m_StateFrom);
            // Cleared so the override applies to a single back press.
            m_StateFrom = ViewGarage.UIState.STATE_NULL;
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SELECT_LEVEL)
        {
            // Leaving the normal level list resets the start mode and race mode to career before
            // game mode selection is shown.
            ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
            ssPlayerInfo.m_RaceMode = Protocol.GameMode.GM_CAREER;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GAME_MODE_SELECT);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SELECT_ELITE_LEVEL)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.LEVEL_MODE);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.LEVEL_MODE)
        {
            ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
            ssPlayerInfo.m_RaceMode = Protocol.GameMode.GM_CAREER;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GAME_MODE_SELECT);
        }
    }

    void OnAddHeart()
    {
        MenuShopGoldMod.Create().BuyHeartView();
    }

    void OnAddWealth()
    {
        MenuShopGoldMod.Create().BuyCoinView();
    }

    void OnAddDiamond()
    {
        MenuShopGoldMod.Create().BuyDiamondView();
    }

    public void OnAddGold()
    {
        MenuShopGold test = MenuShopGold.Create();
        // SendMessage calls a method named Select2 on the shop's GameObject, if one exists.
        test.SendMessage("Select2");
    }

    public void OnAddTrophy()
    {
        MenuShopGold test = MenuShopGold.Create();
        test.SendMessage("Select3");
    }

    public void OnKeyTips()
    {
        MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("Key_tip"));
    }

    public void OnSweepKeyTips()
    {
        MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("SweepKey_tip"));
    }

    public override void RebuildWidget()
    {
        // All three counters start hidden, so states other than the two level lists show none of
        // them.
        m_Key.SetActiveRecursively(false);
        m_StationTicket.SetActiveRecursively(false);
        m_SweepKey.SetActiveRecursively(false);
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SELECT_ELITE_LEVEL)
        {
            m_StationTicket.SetActiveRecursively(true);
            m_LabelTicket.text = string.Format("x{0}", ssPlayerInfo.StationTicket);
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SELECT_LEVEL)
        {
            m_Key.SetActiveRecursively(true);
            m_LabelKey.text = string.Format("x{0}", ssPlayerInfo.KeyNum);
            // The sweep key counter appears only when this tag check returns false.
            if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.GOTO_MOPUP_RUNNING))
            {
                m_SweepKey.SetActiveRecursively(true);
                m_LabelSweepKey.text = string.Format("x{0}", ssPlayerInfo.SweepTicket);
            }
        }
        // These totals are refreshed in every state.
        m_Diamond.text = ssPlayerInfo.Trophy.ToString();
        m_Gold.text = ssPlayerInfo.Gold.ToString();
        m_Heart.currentHeart = ssPlayerInfo.Energy;
    }

    void OnAddEnergy()
    {
        ssItemData.BuyEnergy();
    }

    void Update()
    {
    }
}
