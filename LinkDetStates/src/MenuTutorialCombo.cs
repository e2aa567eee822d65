/*
 * Runs a combo tutorial overlay through a ComboTutStateMgr. The static OnCountDown and OnEnergy*
 * entry points route their message through OnMsgRaw to the live instance's state manager. That
 * only happens after RebuildWidget has set the static creation flag and before OnDestroy clears
 * it. The first Update hides every panel and the background, initializes the manager, and enters
 * the show-start state; every Update after that ticks the manager. OnContinueClick hides
 * everything, unpauses the game and reports the tutorial-combo menu to MenuInGameShower.
 */
using LinkDetStates;
using UnityEngine;

public class MenuTutorialCombo : MenuComponent<MenuTutorialCombo>
{
    private bool m_bUpdate;
    public GameObject m_panelBK;
    public enum EComboPanels
    {
        ECP_Start,
        ECP_Energy30,
        ECP_Energy60,
        ECP_EnergyFull,
        ECP_Count,
    }
    public ComboTutStateMgr m_ComboTutStateMgr = new ComboTutStateMgr();
    /// <summary>
    /// Indexed by casting an EComboPanels value, so the array length must stay equal to ECP_Count.
    /// </summary>
    public GameObject[] m_panel = new GameObject[(int) EComboPanels.ECP_Count];

    /// <summary>
    /// Static so the static message entry points can tell whether the menu exists; RebuildWidget
    /// sets it and OnDestroy clears it.
    /// </summary>
    static bool ms_MenuTutComboCreate = false;

    public override void RebuildWidget()
    {
        ms_MenuTutComboCreate = true;
    }

    void OnDestroy()
    {
        ms_MenuTutComboCreate = false;
    }

    public void ShowPanel(EComboPanels eComboPanels, bool bShow)
    {
        m_panel[(int)eComboPanels].SetActiveRecursively( bShow );
        // The shared background follows every call, so hiding any single panel also hides the
        // background behind any panel still shown.
        m_panelBK.SetActiveRecursively(bShow);
    }

    public static void OnMsgRaw(DetState<MenuTutorialCombo>.EMsgType msg)
    {
        if (!ms_MenuTutComboCreate)
        {
            return;
        }
        // Messages arriving while the flag is set but no instance is registered are dropped
        // silently.
        if (MenuTutorialCombo.HasInstance)
        {
            MenuTutorialCombo parent = MenuTutorialCombo.Instance;
            MenuTutorialCombo.Instance.m_ComboTutStateMgr.OnMsg(msg, parent);
        }
    }

    void Update()
    {
        if (!m_bUpdate)
        {
            // Set before initialization so the panel reset and state setup run exactly once per
            // component.
            m_bUpdate = true;

            for (int i = 0; i < (int)EComboPanels.ECP_Count; i++)
            {
                m_panel[i].SetActiveRecursively( false );
            }
            m_panelBK.SetActiveRecursively(false);
            m_ComboTutStateMgr.InitStates(this);

            m_ComboTutStateMgr.SetState((int)ComboTutStateMgr.ETutState.ETS_ShowStart);
        }

        m_ComboTutStateMgr.Update(this);
    }

    void OnContinueClick()
    {
        for (int i = 0; i < (int)EComboPanels.ECP_Count; i++)
        {
            m_panel[i].SetActiveRecursively(false);
        }
        m_panelBK.SetActiveRecursively(false);
        Pause<MenuTutorialCombo>.PauseGame(false);
        
        MenuInGameShower<MenuTutorialCombo>.EMenuInGameType eMenuInGameType
               = MenuInGameShower<MenuTutorialCombo>.EMenuInGameType.EMIGT_TutorialCombo;
        MenuInGameShower<MenuTutorialCombo>.ProcShow((int)eMenuInGameType,true);
    }

    public static void OnCountDown()
    {
        OnMsgRaw(DetState<MenuTutorialCombo>.EMsgType.ET_OnCountDown);
    }

    public static void OnEnergy30()
    {
        OnMsgRaw(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergy30);
    }

    public static void OnEnergy60()
    {
        OnMsgRaw(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergy60);
    }

    public static void OnEnergyFull()
    {
        OnMsgRaw(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergyFull);
    }
}
