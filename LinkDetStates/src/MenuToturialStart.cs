/*
 * Drives the tutorial start scene. On its first Update it builds the tutorial sub-state machine,
 * grabs the in-game control buttons, starts sound, the player vehicle and the tutorial routine,
 * and creates hidden dialog and tip objects; after that it steps the state machine every frame. A
 * three-entry button-state table, set through SetBtnState and shown through PresentBtnState,
 * decides whether each control is normal, struck out, hidden or flashing a hint. While a hint is
 * pending, OnInGamePress turns a press into a lane change or jump. The end of the tutorial sends
 * an end-game request and chains two dialog lines into a final panel and then the garage, with
 * popups that retry or quit on failure.
 */
using System;
using System.IO;
using Protocol;
using UnityEngine;


/// <summary>
/// 教学流程相关
/// 
/// </summary>
public partial class MenuToturialStart : MenuComponent<MenuToturialStart>
{
    #region Types
    /// <summary>
    /// EFB_BtnNum counts the three real buttons; each value indexes m_tutBtnState.
    /// </summary>
    public enum ETutCtrlBtn
    {
        EFB_Left,
        EFB_Right,
        EFB_Jump,
        EFB_BtnNum,
    }

    //下面的enum定义了各种控制按键状态的类型，其中：
    //ETS_Normal状态表示按钮需要正常显示。
    //ETS_Forbid状态表示按钮显示不可用删除线。
    //ETS_Hide状态表示按钮不显示。
    //ETS_NotifyClk状态则表示按钮需要正常显示，且带有提示动画。
    public enum ETutBtnState
    {
        ETS_Normal = 1,
        ETS_Forbid = ETS_Normal + 1,
        ETS_Hide = ETS_Forbid + 1,
        ETS_NotifyClk = ETS_Hide + 1,
    }
    #endregion // Type

    #region vars
    public int goldnum;

    private static GameObject GNtransBG;
    private static GameObject GNlabel;
    private static GameObject GNstartbutton;
    private static GameObject GNlabelBG;
    private static GameObject GNblackBG;

    public static GameObject tipsBG;
    public static GameObject GoldLB;
    public static GameObject overtakeLB;
    public static GameObject conOvertakesLB;
    public static GameObject takeJumpLB;
    public static GameObject dialogTip;

    private bool bUpdate;

    public int m_iGoldTipTrackIndex = 1;
    public int m_iPassCarTrackIndex = 2;
    public int m_iTruckTrackIndex = 3;

    public float m_fCarDist = 22f;
    public float m_fTruckDist = 35f;

    /// <summary>
    /// One entry per ETutCtrlBtn in declaration order (left, right, jump); all start as Normal.
    /// </summary>
    private ETutBtnState[] m_tutBtnState = { ETutBtnState.ETS_Normal, ETutBtnState.ETS_Normal, ETutBtnState.ETS_Normal };

    /// <summary>
    /// 教学流程模块管理子状态机实例
    /// </summary>
    public TutStartStateMgr m_tutStartStateMgr = new TutStartStateMgr();
    #endregion

    #region Methods
    public bool CanShowPauseDlg()
    {
        return SimpMonoSingleton<TutorRoutineProc>.Instance.CanUIPause();
    }
    
    /// <summary>
    /// PresentBtnState returns early while m_bInitInGameUI is false.
    /// </summary>
    public override void RebuildWidget()
    {
        SimpMonoSingleton<TutorPanelProc>.Instance.OnPanelRebuild();
        m_bInitInGameUI = false;
    }
    public bool NeedProcPause()
    {
        // Only a tutorial entered with ms_iTutorialFrom equal to 2 needs pause handling.
        if (ssGame.ms_iTutorialFrom == 2)
        {
            return true;
        }
        return false;
    }
    
    public void HideInGameUIObjs()
    {
        MenuComponent<MenuInGame>.Instance.m_ChangeCamera.SetActiveRecursively(false);
        MenuComponent<MenuInGame>.Instance.m_GameRecord.SetActiveRecursively(false);

        // The pause button is hidden only when NeedProcPause is false and a MenuInGame instance
        // exists.
        if (!NeedProcPause() && MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.SetPauseBtnShow(false);
        }
    }

    private void _InitCtrlInGameBtns()
    {
        m_objRightBtn = MenuComponent<MenuInGame>.Instance.m_ButtonRight;
        m_objLeftBtn = MenuComponent<MenuInGame>.Instance.m_ButtonLeft;

        // Left and right use their "Background" child for the hint animation; jump uses the jump
        // button itself, so PresentBtnState treats that one object as both its animation and its
        // button.
        m_objRightBtnAnim = m_objRightBtn.transform.Find("Background").gameObject;
        m_objLeftBtnAnim = m_objLeftBtn.transform.Find("Background").gameObject;
        m_objJumpBtnAnim = MenuComponent<MenuInGame>.Instance.m_ButtonJump;
    }
    #endregion

    #region Callbacks
    private bool m_bInitInGameUI = false;

    private void Update()
    {
        // The first call does the setup; later calls only step the state machine.
        if (!bUpdate)
        {
            // States are built before the first m_tutStartStateMgr.Update at the end of this same
            // call.
            m_tutStartStateMgr.InitStates(this);
            bUpdate = true;
            m_bCanStartConsumeGas = false;

            // Button references are set before m_bInitInGameUI becomes true, so PresentBtnState
            // never touches them while they are unset.
            _InitCtrlInGameBtns();
            ssGameWorld.LoadAndPrePlaySounds();
            ssAudioManager.PlayBGM(BGStatus.BGS_GAME_Tutor, true);

            ssPlayerVehicle.Instance.RealStartGame();

            SimpMonoSingleton<TutorRoutineProc>.Instance.StartRout();

            m_bInitInGameUI = true;


            // The dialog is created at the origin and kept inactive; ResponseEndGame later
            // reparents, fills and shows it.
            GameObject loadDialog = (GameObject)GameObject.Instantiate(((GameObject)Resources.Load("UI/Normal/Tutorial/Talkframe/AlinaTalk") as GameObject), new Vector3(0, 0, 0), Quaternion.identity);
            dialogTip = loadDialog;
            dialogTip.SetActiveRecursively(false);

            #region load提示语句
            // Each tip prefab is created and hidden at once, and the instance is kept in a public
            // static field.
            loadDialog = (GameObject)GameObject.Instantiate(((GameObject)Resources.Load("UI/Normal/Tutorial/tips/bg") as GameObject), new Vector3(0, 0, 0), Quaternion.identity); ;
            tipsBG = loadDialog;
            tipsBG.SetActiveRecursively(false);

            loadDialog = (GameObject)GameObject.Instantiate(((GameObject)Resources.Load("UI/Normal/Tutorial/tips/GoldLB") as GameObject), new Vector3(0, 0, 0), Quaternion.identity); ;
            GoldLB = loadDialog;
            GoldLB.SetActiveRecursively(false);

            loadDialog = (GameObject)GameObject.Instantiate(((GameObject)Resources.Load("UI/Normal/Tutorial/tips/overtakeLB") as GameObject), new Vector3(0, 0, 0), Quaternion.identity); ;
            overtakeLB = loadDialog;
            overtakeLB.SetActiveRecursively(false);

            loadDialog = (GameObject)GameObject.Instantiate(((GameObject)Resources.Load("UI/Normal/Tutorial/tips/conOvertakesLB") as GameObject), new Vector3(0, 0, 0), Quaternion.identity); ;
            conOvertakesLB = loadDialog;
            conOvertakesLB.SetActiveRecursively(false);
            #endregion
        }

        // Runs on every frame, including the first one right after setup.
        m_tutStartStateMgr.Update(this);
    }
    
    /// <summary>
    /// 提示动画是否正在播放
    /// </summary>
    private bool m_bNotifyBtnProcing = false;

    public bool IsNotifyBtnProcing()
    {
        return m_bNotifyBtnProcing;
    }

    /// <summary>
    /// 提示动画开始播放
    /// </summary>
    public void StartNotifyBtnProc()
    {
        m_bNotifyBtnProcing = true;
    }

    /// <summary>
    /// 游戏教学监听玩家按下控制按键
    /// </summary>
    /// <param name="isPressed"></param>
    /// <param name="strBtnName"></param>
    public void OnInGamePress(bool isPressed, string strBtnName)
    {
        // Presses count only while a hint animation is pending; otherwise the vehicle is not moved
        // from here.
        if (!m_bNotifyBtnProcing)
        {
            return;
        }

        // Releases are ignored, so the hint is cleared only by a press.
        if (!isPressed)
        {
            return;
        }

        if(strBtnName == "RightButton")
        {
            // Right targets the next sub-track up from the current target, left the next one down;
            // for example target 1 becomes 2 or 0.
            ssPlayerVehicle.Instance.Turn2ChannelNoShake(ssPlayerVehicle.Instance.TargetSubTrack + 1);
        }
        else if(strBtnName == "LeftButton")
        {
            ssPlayerVehicle.Instance.Turn2ChannelNoShake(ssPlayerVehicle.Instance.TargetSubTrack - 1);
        }
        else if (strBtnName == "JumpButton")
        {
            ssPlayerVehicle.Instance.EnableInput = true;
            ssPlayerVehicle.Instance.JumpBtnDown = isPressed;
        }

        // Only these three names clear the hint, so a press on any other button leaves it pending.
        if (strBtnName == "RightButton" ||
            strBtnName == "LeftButton" ||
            strBtnName == "JumpButton")
        {
            m_bNotifyBtnProcing = false;
        }
    }

    /// <summary>
    /// 游戏教学监听玩家进入加氮区域
    /// </summary>
    /// <param name="objNpcCar"></param>
    public void OnEnterChaRegion(GameObject objNpcCar)
    {
    }

    /// <summary>
    /// 监听开始消耗氮气
    /// </summary>
    private bool m_bCanStartConsumeGas = false;

    /// <summary>
    /// Stays false from the first Update until ShowAndStartConsumeGas runs.
    /// </summary>
    public bool CanStartConsumeGas()
    {
        return m_bCanStartConsumeGas;
    }

    /// <summary>
    /// 显示氮气消耗效果开始。
    /// </summary>
    public void ShowAndStartConsumeGas()
    {
        // Cuts gas to a fifth, for example 50 to 10, before the listeners are told.
        ssPlayerVehicle.Instance.Gas *= 0.2f;
        m_bCanStartConsumeGas = true;

        if( ssGameWorld.NotifyStartConsumeGas != null )
        {
            ssGameWorld.NotifyStartConsumeGas();
        }

        // Each listener is null-checked; the bar is given the same 0.2 factor applied to Gas.
        if( ssGameWorld.NotifyStartFillOilBar != null )
        {
            ssGameWorld.NotifyStartFillOilBar(0.2f);
        }
    }
    #region NetReq_EndGame
    /// <summary>
    /// 教学结束
    /// </summary>
    public void OnToturEnd()
    {
        // Sets the game-over flag, restarts the refill timers, then sends an end-game request with
        // reason 0 and no game data; the loading overlay stays until ResponseEndGame releases it.
        ssGameWorld.IsGameOver = true;
        ssGame.bTutorialShowTip = false;
        ssHeartData.StartRefillTireTiming();
        ssEnergyData.StartRefillEnergyTiming();
        dwPhysicalPointDate.StartRefillPhysicalPointTiming();
        dwSkillPointData.StartRefillSkillPointTiming();

        CSMsg msgReqEndGame = ssProtocolUtility.BuildCSMsg( CSMSGIDS.MSGID_ReqEndGame );
        CSReqEndGamePara reqEndGamePara = msgReqEndGame.stMsgPara.stReqEndGamePara;
        reqEndGamePara.bEndGameReason = (byte)0;
        reqEndGamePara.bHasEndGameData = 0;

        Network.Instance.SendCSMsg( ref msgReqEndGame, new CSMsgDelegate(ResponseEndGame), null );

        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// Three outcomes: full success shows the first closing dialog; a transport success with a
    /// failed result offers OK to resend through OnToturEnd or Cancel to quit through
    /// OnTerminateTutorial; a transport failure shows a Done popup that resends through OnToturEnd.
    /// </summary>
    void ResponseEndGame(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        {
            if (result == CSMsgResult.SUCCESS) 
            {
                // Tutorials entered from source 1 set the flag that opens the start-UI tutorial.
                if (ssGame.ms_iTutorialFrom == 1)
                {
                    ssGame.isOpenStartUITutorial = true;
                }

                CSResEndGamePara resEndGamePara = msg.stMsgPara.stResEndGamePara;
                ssGameData.m_SingleEndGameResult = resEndGamePara;

                if (ssUtil.IsSuccessfulResponse(resEndGamePara.stResultInfo))
                {
                    // dwCurGold becomes the player's gold; dwFinalGold is held in goldnum until
                    // LastPanel hands it on.
                    ssPlayerInfo.Gold = (int)resEndGamePara.dwCurGold;
                    goldnum = (int)resEndGamePara.dwFinalGold;

                    #region NewDialog
                    // The dialog is placed under the object named "ViewInGame(Clone)" with its
                    // local position and scale reset.
                    GameObject parent = GameObject.Find("ViewInGame(Clone)");
                    dialogTip.transform.parent = parent.transform;
                    dialogTip.transform.localPosition = new Vector3(0, 0, 0);
                    dialogTip.transform.localScale = new Vector3(1, 1, 1);

                    MenuTalks menTalk = dialogTip.GetComponent<MenuTalks>();

                    menTalk.m_RightName.text = Localization.instance.Get("Kim");
                    menTalk.m_RightContent.text = Localization.instance.Get("talk_6");
                    // A new TypewriterEffect is added each time the text is set.
                    menTalk.m_RightContent.gameObject.AddComponent<TypewriterEffect>();

                    DlgOnMoveNext lastPanelActi = dialogTip.GetComponent<DlgOnMoveNext>();
                    // Finishing this line calls ActiveSecDlgPanel; dismiss false keeps the dialog
                    // open for the second line.
                    lastPanelActi.onFinished = new DlgOnMoveNext.OnFinished(ActiveSecDlgPanel);
                    lastPanelActi.dismiss = false;
                    dialogTip.SetActiveRecursively(true);

                    // Recursive activation also turns on the left speaker, so it is switched off
                    // afterwards.
                    menTalk.m_Left.SetActiveRecursively(false);
                    #endregion

                }//if
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnToturEnd, OnTerminateTutorial, ssUtil.GetTipsString(resEndGamePara.stResultInfo));
                }
            }//if
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, OnToturEnd, null, Localization.instance.Get("FinishTutorialError"));
                Network.Instance.DefaultErrorHandler(false);
            }
        }
    }

    /// <summary>
    /// Second closing line: same dialog, new text, and this time dismiss is true and finishing
    /// leads to LastPanel.
    /// </summary>
    public void ActiveSecDlgPanel()
    {
        MenuTalks menTalk = dialogTip.GetComponent<MenuTalks>();
        menTalk.m_RightContent.text = Localization.instance.Get("talk_7");
        menTalk.m_RightContent.gameObject.AddComponent<TypewriterEffect>();

        DlgOnMoveNext lastPanelActi = dialogTip.GetComponent<DlgOnMoveNext>();
        lastPanelActi.onFinished = new DlgOnMoveNext.OnFinished(LastPanel);
        lastPanelActi.dismiss = true;

    }

    public void LastPanel()
    {
        // The earned gold is passed on and then cleared to zero.
        SimpMonoSingleton<TutorPanelProc>.Instance.OnLastPanelShow(goldnum);
        goldnum = 0;
    }

    public void OnLastPanelClick()
    {
        ssAudioManager.Instance.UnLoadVoicesAndEffects();
        // Free race mode is set before leaving for the garage.
        ssPlayerInfo.m_RaceMode = GameMode.EM_MODE_FREE;
        Switch2Garage();
    }

    private void Switch2Garage()
    {
        // The garage UI state is set to HOME before the scene load starts.
        ViewGarage.m_CurrentUIState = ViewGarage.UIState.HOME;
        ssAudioManager.Instance.UnLoadVoicesAndEffects();
        MenuLoading.Create(string.Empty);
        ssSceneLoader.LoadGarageScene(null, null);
    }

    /// <summary>
    /// Quit path: clears both tutorial flags, sends an end-game request with reason 1, and moves to
    /// the garage at once without waiting for the response.
    /// </summary>
    private void OnTerminateTutorial()
    {
        ssGame.bTutorial = false;
        ssGame.bTutorialShowTip = false;

        CSMsg msgReqEndGame = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_ReqEndGame);
        CSReqEndGamePara reqEndGamePara = msgReqEndGame.stMsgPara.stReqEndGamePara;
        reqEndGamePara.bEndGameReason = (byte)1; //退出教学
        reqEndGamePara.bHasEndGameData = 0;

        ssPlayerInfo.m_RaceMode = GameMode.EM_MODE_FREE;

        Network.Instance.SendCSMsg(ref msgReqEndGame, OnQuitTutorial, null);
        Switch2Garage();
        return;
    }

    

    void OnQuitTutorial(CSMsgResult result, CSMsg msg)
    {
    }

    #endregion // NetReq_EndGame

    #endregion // Callback
}


//define the all the panel funtion
public partial class MenuToturialStart : MenuComponent<MenuToturialStart>
{
    /// <summary>
    /// 按钮提示
    /// </summary>
    public GameObject m_objRightTip;
    public GameObject m_objLeftTip;
    public GameObject m_objJumpTip;

    /// <summary>
    /// 按钮删除线显示Node
    /// </summary>
    public GameObject m_objForbidBtnLeft;
    public GameObject m_objForbidBtnRight;
    public GameObject m_objForbidBtnJump;

    /// <summary>
    /// 提示动画
    /// </summary>
    private GameObject m_objRightBtnAnim;
    private GameObject m_objLeftBtnAnim;
    private GameObject m_objJumpBtnAnim;

    private GameObject m_objRightBtn;
    private GameObject m_objLeftBtn;

    public ssNPCVehicleManager.StrictProbalityPrefabCfg truckPrefab;
    private GameObject[] m_pNormalNpcCars = new GameObject[15];
    private int m_iCurNormalNpcIndex;
    

    /// <summary>
    /// The enum is cast straight to an array index with no range check; EFB_BtnNum is past the end.
    /// </summary>
    public ETutBtnState GetBtnState(ETutCtrlBtn btn)
    {
        return m_tutBtnState[(int)btn];
    }

    /// <summary>
    /// Only records the state; nothing changes on screen until PresentBtnState is called for that
    /// button.
    /// </summary>
    public void SetBtnState(ETutCtrlBtn setBtn, ETutBtnState setState)
    {
        m_tutBtnState[(int)setBtn] = setState;
    }

    public void PresentBtnState(ETutCtrlBtn btn)
    {
        // Calls made before first-frame setup, or after RebuildWidget, do nothing.
        if(!m_bInitInGameUI)
        {
            return;
        }

        // For example, Forbid on the left button stops its animation, hides its tip, shows its
        // strike line and keeps the button visible.
        ETutBtnState tutBtnState = m_tutBtnState[(int)btn];
        GameObject objTip = null;
        GameObject objBtnAnim = null;
        GameObject objForbidLine = null;
        GameObject objNormalBtn = null;

        //得到该按钮相关顶层对象
        switch(btn)
        {
            case ETutCtrlBtn.EFB_Left:
                objTip = m_objLeftTip;
                objBtnAnim = m_objLeftBtnAnim;
                objForbidLine = m_objForbidBtnLeft;
                objNormalBtn = m_objLeftBtn;
                break;

            case ETutCtrlBtn.EFB_Right:
                objTip = m_objRightTip;
                objBtnAnim = m_objRightBtnAnim;
                objForbidLine = m_objForbidBtnRight;
                objNormalBtn = m_objRightBtn;
                break;

            case ETutCtrlBtn.EFB_Jump:
                objTip = m_objJumpTip;
                objBtnAnim = m_objJumpBtnAnim;
                objForbidLine = m_objForbidBtnJump;
                objNormalBtn = m_objJumpBtnAnim;
                break;
        }

        //根据按钮的状态显示/隐藏提示动画/删除线/按钮
        switch(tutBtnState)
        {
            case ETutBtnState.ETS_Normal:
                // Each case sets all four objects, so the result does not depend on the previous
                // state.
                objBtnAnim.animation.Stop();
                objTip.SetActiveRecursively(false);
                objForbidLine.SetActiveRecursively(false);
                objNormalBtn.SetActiveRecursively(true);
                break;
            case ETutBtnState.ETS_Forbid:
                objBtnAnim.animation.Stop();
                objTip.SetActiveRecursively(false);
                objForbidLine.SetActiveRecursively(true);
                objNormalBtn.SetActiveRecursively(true);
                break;
            case ETutBtnState.ETS_Hide:
                objBtnAnim.animation.Stop();
                objTip.SetActiveRecursively(false);
                objForbidLine.SetActiveRecursively(false);
                objNormalBtn.SetActiveRecursively(false);     
                break;
            case ETutBtnState.ETS_NotifyClk:
                objBtnAnim.animation.Play();
                objTip.SetActiveRecursively(true);
                objForbidLine.SetActiveRecursively(false);
                objNormalBtn.SetActiveRecursively(true);     
                break;
        }

        //如果按钮被隐藏则按钮效果取消。
        if(tutBtnState == ETutBtnState.ETS_Hide)
        {
            // A hidden button also drops its pressed flag on the vehicle, so its effect ends as it
            // disappears.
            if(btn == ETutCtrlBtn.EFB_Left)
            {
                ssPlayerVehicle.Instance.LeftBtnPressed = false;
            }
            else if(btn == ETutCtrlBtn.EFB_Right)
            {
                ssPlayerVehicle.Instance.RightBtnPressed = false;
            }
            else if(btn == ETutCtrlBtn.EFB_Jump)
            {
                ssPlayerVehicle.Instance.JumpBtnDown = false;
            }
        }
    }

    /// <summary>
    /// Returns the raw slot with no range check; GenNormalCar fills the slots in order and GenTruck
    /// writes slot 5.
    /// </summary>
    public GameObject GetNpcCar(int iCarIndex)
    {
        return m_pNormalNpcCars[iCarIndex];
    }

    public float GetLastNpcCarZ()
    {
        // Reads the z position of the car in slot 10.
        return m_pNormalNpcCars[10].transform.position.z;
    }


    /// <summary>
    /// Looks up the track tile at the player's z plus the distance; for example z 100 and distance
    /// 22 give the tile at 122.
    /// </summary>
    public void GenNormalCar(float fDistToMe, int iChannel)
    {
        ssTrackManager trackMgr = ssTrackManager.Instance;
        GameObject objTrack;
        Vector3 startPos = ssPlayerVehicle.Instance.Position;

        objTrack = trackMgr.GetTileByZ(startPos.z + fDistToMe);
        // The car goes into the current slot and the index then moves to the next of the 15.
        m_pNormalNpcCars[m_iCurNormalNpcIndex++] = ssNPCVehicleManager.Instance.GenerateSpecNpc(objTrack, fDistToMe, iChannel, null);
    }

    public void GenTruck(float fDistToMe, int iChannel)
    {
        // Finds the tile the same way GenNormalCar does.
        GameObject objTrack = ssTrackManager.Instance.GetTileByZ(ssPlayerVehicle.Instance.Position.z + fDistToMe);

        // Init runs before the prefab's pool is passed to the spawner.
        truckPrefab.Init();
        // Always writes slot 5 and leaves m_iCurNormalNpcIndex unchanged.
        m_pNormalNpcCars[5] = ssNPCVehicleManager.Instance.GenerateSpecNpc(objTrack, fDistToMe, iChannel, truckPrefab.pool);
    }
}
