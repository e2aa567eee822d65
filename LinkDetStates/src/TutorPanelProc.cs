/*
 * Drives the tutorial's modal panels. OnPanelShow saves the three control buttons' states, hides
 * the buttons, activates one of six step panels along with the backdrop, and, for panels other
 * than 5, starts a coroutine that walks through the panel's coin-click prompts. Each prompt waits
 * until OnDlg1, OnDlg2 or OnDlg3 records the click index that matches the prompt's position, then
 * animates the coin away and rewrites the panel text. OnTotalBackMaskClk closes the current panel
 * through its step handler, which stops the coroutine, restores the saved button states, marks the
 * panel done and clears the current index. Panel 5 is the final summary shown by OnLastPanelShow
 * and is left through OnStaticBtn instead.
 */
using UnityEngine;
using System.Collections;

/************************/

public class TutorPanelProc : SimpMonoSingleton<TutorPanelProc>
{
    /// <summary>
    /// Indexed by panel; PlayDlgVoice reads only entries 0 to 3.
    /// </summary>
    public AudioClip[] m_tutorVoices;

    /// <summary>
    /// One prompt in a panel: the coin, the message shown while waiting for the click, and a tip
    /// label.
    /// </summary>
    [System.Serializable]
    public class ClickCoinProc
    {
        public GameObject m_objGold;
        public GameObject m_objMsg;
        public GameObject m_objLabelTip;
    }

    [System.Serializable]
    public class PanelObjsCfg
    {
        public ClickCoinProc[] m_clickCoinProc;
        public GameObject m_objLastShowBtn;
        public UILabel m_labContent;
    }

    /// <summary>
    /// OnDlg1 to OnDlg3 set this to 0, 1 or 2, and the coroutine compares it with the prompt index.
    /// It is reset to -1 when a coroutine starts, so an earlier click cannot satisfy the first
    /// prompt.
    /// </summary>
    int m_iButtonIndexClick = -1;   // -1 no click
    /// <summary>
    /// Set by OnPanelHide for the panel being closed and read through IsPanelDone.
    /// </summary>
    bool[] m_fPanelDone = new bool[5];
    /// <summary>
    /// The panel being shown, or -1 when none is. OnPanelShow sets it; the coroutine, the backdrop
    /// handler and GetCurDlgIndex read it.
    /// </summary>
    int m_iProcPanelIndex = -1;

    public PanelObjsCfg[] m_panelCfgs;
    public UILabel m_lab1stPanelTip;

    public GameObject step1GetCoin;
    public GameObject step2GetPass;
    public GameObject step3Combo;
    public GameObject step4Capture;
    public GameObject step5Oil;
    public GameObject step6Static;

    /// <summary>
    /// Backdrop shown under any panel; it is hidden on rebuild and on close.
    /// </summary>
    public GameObject BK;

    public UILabel m_labCoinStatic;
    public GameObject m_objCoinIcon;
    public GameObject m_objFinalUpStr;
    public GameObject m_objFinalDownStr;

    //-----------------------
    // 按钮设置
    //-----------------------

	void Awake() {
		// Registers this object as the singleton instance; OnDestroy clears the registration
		// again.
		SetStPointer(this);
    }

	void OnDestroy() {
		SetStPointer(null);
    }

	/// <summary>
	/// Hides every step panel and the backdrop, without touching the button states or the done
	/// flags.
	/// </summary>
	public void OnPanelRebuild()
    {
        step1GetCoin.SetActiveRecursively(false);
        step2GetPass.SetActiveRecursively(false);
        step3Combo.SetActiveRecursively(false);
        step4Capture.SetActiveRecursively(false);
        step5Oil.SetActiveRecursively(false);
        step6Static.SetActiveRecursively(false);
        
        BK.SetActiveRecursively(false);
    }

    //---------
    public void OnDlg1()
    {
        // Each dialog handler stores the value that _GetClickEvent gives for the prompt at that
        // position: 0, 1 or 2.
        m_iButtonIndexClick = 0;
    }
    //---------
    public void OnDlg2()
    {
        m_iButtonIndexClick = 1;
    }
    //---------
    public void OnDlg3()
    {
        m_iButtonIndexClick = 2;
    }
    //---------
    public bool IsPanelDone(int iPanelIndex)
    {
        return m_fPanelDone[iPanelIndex];
    }

    //-------原始按钮保存-------
    MenuToturialStart.ETutBtnState[] m_saveBtnState = {MenuToturialStart.ETutBtnState.ETS_Normal,
                                                       MenuToturialStart.ETutBtnState.ETS_Normal,
                                                       MenuToturialStart.ETutBtnState.ETS_Normal};

    /// <summary>
    /// Order matters here. The coroutine is stopped before the buttons are restored, and
    /// m_iProcPanelIndex is used as the done index before it is reset to -1. Stopping by name works
    /// because OnPanelShow starts the coroutine by name.
    /// </summary>
    private void OnPanelHide()
    {
        BK.SetActiveRecursively(false);
        StopCoroutine("PanelCoroutinePostProc");
        _RecoverBtnStates();

        if (MenuInGame.HasInstance)
        {
            MenuInGame.Instance.SetMileGoldShowNoEff(true);

            // The pause button is shown again only when the tutorial says pausing applies,
            // mirroring the hide in OnPanelShow.
            if (MenuToturialStart.Instance.NeedProcPause())
            {
                MenuInGame.Instance.SetPauseBtnShow(true);
            }
        }

        m_fPanelDone[m_iProcPanelIndex] = true;
        m_iProcPanelIndex = -1;
    }

    void PlayDlgVoice(int iProcPanelIndex)
    {
        // Only panels 0 to 3 get a voice; any other index is silent.
        if (iProcPanelIndex>=0 && iProcPanelIndex<=3)
            ssAudioManager.PlaySfx(m_tutorVoices[iProcPanelIndex], false, 1.0f);
    }

    void OnTotalBackMaskClk()
    {
        // Panel 5 and -1 fall through with nothing done, so the summary panel is never closed
        // here.
        switch (m_iProcPanelIndex)
        {
            case 0:
                OnGetCoinBtn();
                break;
            case 1:
                OnPassBtn();
                break;
            case 2:
                OnComboTutorBtn();
                break;
            case 3:
                OnCaptureTutBtn();
                break;
            case 4:
                OnOilTutBtn();
                break;
            case 5:
                break;
        }
    }

    //---------
    void OnGetCoinBtn()
    {
        step1GetCoin.SetActiveRecursively(false);
        OnPanelHide();
    }

    //---------
    void OnPassBtn()
    {
        step2GetPass.SetActiveRecursively(false);
        OnPanelHide();
    }

    //---------
    void OnComboTutorBtn()
    {
        step3Combo.SetActiveRecursively(false);
        OnPanelHide();
    }

    //---------
    void OnCaptureTutBtn()
    {
        step4Capture.SetActiveRecursively(false);
        OnPanelHide();
    }

    //---------
    void OnOilTutBtn()
    {
        step5Oil.SetActiveRecursively(false);
        OnPanelHide();
        // The last regular panel also ends the tutorial, after it has been hidden and its done
        // flag set.
        MenuToturialStart.Instance.OnToturEnd();
    }

    //---------
    void OnStaticBtn()
    {
        // The summary panel is not hidden here; leaving it is handed to MenuToturialStart.
        MenuToturialStart.Instance.OnLastPanelClick();
    }

    //-------------------
    int _GetClickProcNum(int iPanelIndex)
    {
        return m_panelCfgs[iPanelIndex].m_clickCoinProc.Length;
    }

    //-------------------
    int _GetClickEvent(int iPanelIndex, int iCoinProcIndex)
    {
        // The expected click for a prompt equals its position: prompt 0 waits for OnDlg1, prompt 1
        // for OnDlg2 and prompt 2 for OnDlg3.
        return iCoinProcIndex;
    }

    //-------------------
    void _GetCoinProcObjs(int iPanelIndex, int iCoinProcIndex,
                            ref GameObject objGold,
                            ref GameObject objMsg,
                            ref GameObject objLabelTip)
    {
        ClickCoinProc ccoin = m_panelCfgs[iPanelIndex].m_clickCoinProc[iCoinProcIndex];
        objGold = ccoin.m_objGold;
        objMsg = ccoin.m_objMsg;
        objLabelTip = ccoin.m_objLabelTip;
    }

    //-------------------
    string ShowFirstHideString(string strPre)
    {
        // Replaces only the first occurrence of the six-character marker, so each finished prompt
        // changes the next marker in the text. For example, "x e8e8e8 y e8e8e8" becomes "x a70000
        // y e8e8e8". Text without the marker is returned unchanged.
        int iFind = strPre.IndexOf("e8e8e8");
        if (iFind<0)
        {
            return strPre;
        }
        string strFront = strPre.Substring(0, iFind);
        string strLeft = strPre.Substring(iFind + 6);

        return strFront + "a70000" + strLeft;
    }

    public int GetCurDlgIndex()
    {
        return m_iProcPanelIndex;
    }

    //----
    IEnumerator PanelCoroutinePostProc()
    {
        // Clears any earlier click so that the first prompt waits for a fresh one.
        m_iButtonIndexClick = -1;

        int iPanelIndex = m_iProcPanelIndex;
        PanelObjsCfg thisPanelBtns = m_panelCfgs[iPanelIndex];
        // The closing button stays hidden until all prompts finish; the last line of the coroutine
        // shows it again.
        thisPanelBtns.m_objLastShowBtn.SetActiveRecursively(false);

        PlayDlgVoice(m_iProcPanelIndex);

        // Messages from the second prompt on are hidden here; each one is shown in turn by the
        // loop below.
        for (int i = 1; i < thisPanelBtns.m_clickCoinProc.Length; ++i )
        {
            thisPanelBtns.m_clickCoinProc[i].m_objMsg.SetActiveRecursively(false);
        }

        // When the gold-tip close tag is set, prompts are skipped: coins and messages are hidden
        // and every text is updated without waiting for clicks.
        bool bDisableGoldTip = ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.TCT_DISABLEGOLDTIP);
        if (!bDisableGoldTip)
        {
            int iClickProcNum = _GetClickProcNum(iPanelIndex);
            for (int i = 0; i < iClickProcNum; ++i)
            {
                GameObject objGold = null;
                GameObject objMsg = null;
                GameObject objLabelTip = null;
                _GetCoinProcObjs(iPanelIndex, i, ref objGold, ref objMsg, ref objLabelTip);

                objMsg.SetActiveRecursively(true);

                objMsg.animation.Play();
                // Makes the coin's first child sprite fully visible before the wait.
                objGold.transform.GetChild(0).GetComponent<UISprite>().alpha = 1;

                int iClickEvent = _GetClickEvent(iPanelIndex, i);
                // Polls once per frame until the matching dialog button is clicked. A click for a
                // different index does not advance the prompt; it stays stored until another click
                // overwrites it.
                while (iClickEvent != m_iButtonIndexClick)
                {
                    yield return 0;
                }

                objGold.animation.Play();
                yield return new WaitForSeconds(0.1f);
                objMsg.SetActiveRecursively(false);

                // Fades the coin to transparent over 0.8 s while the 0.5 s wait below runs, so the
                // text changes before the fade ends.
                TweenAlpha.Begin(objGold, 0.8f, 0.0f);

                yield return new WaitForSeconds(0.5f);

                // The third prompt of panel 0 (i == 2) updates the separate first-panel tip label;
                // every other prompt updates the panel's content label.
                if (iPanelIndex == 0 && i==2)
                {
                    string strContent = m_lab1stPanelTip.text;
                    m_lab1stPanelTip.text = ShowFirstHideString(strContent);
                }
                else
                {
                    string strContent = thisPanelBtns.m_labContent.text;
                    thisPanelBtns.m_labContent.text = ShowFirstHideString(strContent);
                }

                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            int iClickProcNum = _GetClickProcNum(iPanelIndex);
            for (int i = 0; i < iClickProcNum; ++i)
            {
                GameObject objGold = null;
                GameObject objMsg = null;
                GameObject objLabelTip = null;
                _GetCoinProcObjs(iPanelIndex, i, ref objGold, ref objMsg, ref objLabelTip);

                objMsg.SetActiveRecursively(false);
                objGold.SetActiveRecursively(false);
                if (iPanelIndex == 0 && i == 2)
                {
                    string strContent = m_lab1stPanelTip.text;
                    m_lab1stPanelTip.text = ShowFirstHideString(strContent);
                }
                else
                {
                    string strContent = thisPanelBtns.m_labContent.text;
                    thisPanelBtns.m_labContent.text = ShowFirstHideString(strContent);
                }
            }
            // This single wait comes after the whole loop, so on this path all the texts change
            // within one frame.
            yield return new WaitForSeconds(0.1f);
        }
        
        // Reached on both paths, once every prompt has been handled.
        m_panelCfgs[iPanelIndex].m_objLastShowBtn.SetActiveRecursively(true);
    }

	//--------------
	public void OnPanelShow( int iPanelIndex ) 
	{
        // The buttons are saved before they are hidden, so OnPanelHide can restore them.
        _SaveBtnStates();
        _HideAllBtns();

        if (MenuInGame.HasInstance)
        {
            MenuInGame.Instance.SetMileGoldShowNoEff(false);

            if (MenuToturialStart.Instance.NeedProcPause())
            {
                MenuInGame.Instance.SetPauseBtnShow(false);
            }
        }
        
        // An index outside 0 to 5 activates no step panel, but it still becomes the current index
        // and still shows the backdrop.
        switch (iPanelIndex)
        {
            case 0:
                step1GetCoin.SetActiveRecursively(true);
                break;
            case 1:
                step2GetPass.SetActiveRecursively(true);
                break;
            case 2:
                step3Combo.SetActiveRecursively(true);
                break;
            case 3:
                step4Capture.SetActiveRecursively(true);
                break;
            case 4:
                step5Oil.SetActiveRecursively(true);
                break;
            case 5:
                step6Static.SetActiveRecursively(true);
                break;
        }
        
        m_iProcPanelIndex = iPanelIndex;
        BK.SetActiveRecursively(true);

        // Panel 5 gets no prompt coroutine.
        if (m_iProcPanelIndex != 5)
        {
            // Started by name so that OnPanelHide can stop it by name.
            StartCoroutine("PanelCoroutinePostProc");
        }
    }

	public void OnLastPanelShow(int iShowGoldNum) 
	{
		TutorPanelProc.Instance.OnPanelShow(5);
		
        // With ms_iTutorialFrom equal to 2, the coin count and icon are hidden and the upper
        // string is shown; otherwise the count shows iShowGoldNum and the lower string is shown.
        if (ssGame.ms_iTutorialFrom == 2)//第二次进
        {
            m_labCoinStatic.gameObject.SetActiveRecursively(false);
            m_objCoinIcon.SetActiveRecursively(false);

            m_objFinalUpStr.SetActiveRecursively(true);
            m_objFinalDownStr.SetActiveRecursively(false);
        }
        else
        {
            m_labCoinStatic.text = iShowGoldNum.ToString();
            m_objFinalUpStr.SetActiveRecursively(false);
            m_objFinalDownStr.SetActiveRecursively(true);
        }
	}

    //----
    void _SaveBtnStates()
    {
        MenuToturialStart mts = MenuToturialStart.Instance;
        // Buttons 0 to 2 are read by casting the loop index to ETutCtrlBtn, so the array order
        // follows that enum.
        int iSaveNum = 3;
        for (int i = 0; i < iSaveNum; ++i)
        {
            m_saveBtnState[i] = mts.GetBtnState((MenuToturialStart.ETutCtrlBtn)i);
        }
    }

    void _HideAllBtns()
    {
        MenuToturialStart mts = MenuToturialStart.Instance;
        mts.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Left, MenuToturialStart.ETutBtnState.ETS_Hide);
        mts.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Right, MenuToturialStart.ETutBtnState.ETS_Hide);
        mts.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Jump, MenuToturialStart.ETutBtnState.ETS_Hide);

        mts.PresentBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Left);
        mts.PresentBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Right);
        mts.PresentBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Jump);
    }

    void _RecoverBtnStates()
    {
        MenuToturialStart mts = MenuToturialStart.Instance;
        int iSaveNum = 3;
        for (int i = 0; i < iSaveNum; ++i)
        {
            MenuToturialStart.ETutCtrlBtn eChgBtn = (MenuToturialStart.ETutCtrlBtn)i;
            // Writes back the states saved by _SaveBtnStates, in the same index order, presenting
            // each one.
            MenuToturialStart.ETutBtnState eChgState = m_saveBtnState[i];
            mts.SetBtnState(eChgBtn, eChgState);
            mts.PresentBtnState(eChgBtn);
        }
    }
}
