/*
 * Holds a lookup table of four combo-tutorial states, one per energy or countdown message.
 * InitStates fills each slot with a MsgReceiver that, on its message, pauses the game, opens the
 * matching combo panel and hides in-game items. GetState reads back the slot for a state number.
 * ShowComboDlg is the step that hands its stored panel and show flag to
 * MenuTutorialCombo.ShowPanel.
 */
using LinkDetStates;
using UnityEngine;

public class ComboTutStateMgr : StateMgr<MenuTutorialCombo>
{
    /// <summary>
    /// One slot per ETutState value, indexed by the enum cast to int; every slot is null until
    /// InitStates runs.
    /// </summary>
    private DetState<MenuTutorialCombo>[] m_states = new DetState<MenuTutorialCombo>[(int)ETutState.ETS_Count];

    public enum ETutState
    {
        ETS_ShowStart = 0,
        ETS_ShowPanel30,
        ETS_ShowPanel60,
        ETS_ShowPanelFull,

        /// <summary>
        /// Count sentinel, not a real state: it sizes m_states and is the exclusive upper bound
        /// that GetState checks.
        /// </summary>
        ETS_Count,
    }

    private EventAtom<MenuTutorialCombo> _TPause()
    {
        // Each builder returns a new atom, so every state gets its own instances rather than
        // sharing one.
        return new Pause<MenuTutorialCombo>(true);
    }

    private EventAtom<MenuTutorialCombo> _TDlg0()
    {
        return new ShowComboDlg(MenuTutorialCombo.EComboPanels.ECP_Start, true);
    }

    private EventAtom<MenuTutorialCombo> _TDlg1()
    {
        return new ShowComboDlg(MenuTutorialCombo.EComboPanels.ECP_Energy30, true);
    }

    private EventAtom<MenuTutorialCombo> _TDlg2()
    {
        return new ShowComboDlg(MenuTutorialCombo.EComboPanels.ECP_Energy60, true);
    }

    private EventAtom<MenuTutorialCombo> _TDlg3()
    {
        return new ShowComboDlg(MenuTutorialCombo.EComboPanels.ECP_EnergyFull, true);
    }

    /// <summary>
    /// Passed unchanged to MenuInGameShower together with false.
    /// </summary>
    int iShowItemsFlag = 4;

    private EventAtom<MenuTutorialCombo> _HidePauseBtn()
    {
        return new MenuInGameShower<MenuTutorialCombo>(false, iShowItemsFlag);
    }

    /// <summary>
    /// Every state is built from the same three steps in the same order (pause, panel, hide); only
    /// the trigger message and the panel differ.
    /// </summary>
    public override void InitStates(MenuTutorialCombo t)
    {
        m_states[(int)ETutState.ETS_ShowStart] = new MsgReceiver<MenuTutorialCombo>(DetState<MenuTutorialCombo>.EMsgType.ET_OnCountDown, _TPause(), _TDlg0(), _HidePauseBtn());
        m_states[(int)ETutState.ETS_ShowPanel30] = new MsgReceiver<MenuTutorialCombo>(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergy30, _TPause(), _TDlg1(), _HidePauseBtn());
        m_states[(int)ETutState.ETS_ShowPanel60] = new MsgReceiver<MenuTutorialCombo>(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergy60, _TPause(), _TDlg2(), _HidePauseBtn());
        m_states[(int)ETutState.ETS_ShowPanelFull] = new MsgReceiver<MenuTutorialCombo>(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergyFull, _TPause(), _TDlg3(), _HidePauseBtn());
    }

    /// <summary>
    /// Any number outside 0..ETS_Count-1 returns null, for example 4 or -1; before InitStates an
    /// in-range number also returns null.
    /// </summary>
    public override DetState<MenuTutorialCombo> GetState(int iTutState)
    {
        if (iTutState >= 0 && iTutState < (int)ETutState.ETS_Count)
        {
            return m_states[iTutState];
        }

        return null;
    }
}


namespace LinkDetStates
{
    /// <summary>
    /// Event step that opens or closes one combo panel, with the panel and flag fixed at
    /// construction.
    /// </summary>
    public class ShowComboDlg : EventAtom<MenuTutorialCombo>
    {
        MenuTutorialCombo.EComboPanels m_eComboPanels;
        private bool m_bShow;

        public ShowComboDlg(MenuTutorialCombo.EComboPanels eComboPanels, bool bShow)
        {
            m_eComboPanels = eComboPanels;
            m_bShow = bShow;
        }

        public override void OnEventAct(MenuTutorialCombo tutorMain)
        {
            // Forwards both stored values to ShowPanel on the menu instance passed in when the
            // event fires.
            tutorMain.ShowPanel(m_eComboPanels, m_bShow);
        }
    }
}
