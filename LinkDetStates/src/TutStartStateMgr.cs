/*
 * Builds the table of detection states for the start tutorial and returns them by index.
 * InitStates fills one DetState per NewTutState value. Each state pairs a detector with the event
 * atoms it fires: TrackDet takes a track index, DelayTime takes seconds, CarDist takes a car
 * number and distance, and BtnProcEndDet and GasDet take atoms only. The small factory methods
 * create a new atom on every call, so no atom instance is shared between states. GetState returns
 * the entry for an index, and Create returns the updater for EUpdater_MCR.
 */
using LinkDetStates;
using UnityEngine;

public class TutStartStateMgr : StateMgr<MenuToturialStart>
{
    // 用于划分操作提示s
    public enum NewTutState
    {
        /// <summary>
        /// Each value is an index into m_states. Explicit values must equal the position reached by
        /// counting. If a member is inserted before one of them, two names share a number, since C#
        /// allows duplicate enum values, and one state overwrites the other in InitStates.
        /// </summary>
        NTS_Gold = 0,           // 金币提示+记录时间

        NTS_BGMDelay = 1,
        NTS_GoldDelay = 2,      // 金币提示等待

        NTS_PassWay = 3,        // 超车道
        /// <summary>
        /// Implicitly 4, following NTS_PassWay = 3.
        /// </summary>
        NTS_PassWayDelay0,      // 超车道等待

        NTS_NearCar0 = 5,       // 接近第一个车
        NTS_DlgOver0,           // 等待复位

        NTS_BtnProcEnd0,
        NTS_CancleLight,

        NTS_ToCenter,           // 回到中心位置 左右按键 暂时禁用

        NTS_NearCar1 = 10,      // 接近右侧车
        NTS_NearCar1Noty,
        NTS_DlgOver1,
        NTS_BtnProcEnd1,        // 成功超车

        NTS_NearCar2 = 14,      // 左  
        NTS_NearCar2Noty,
        NTS_DlgOver2,
        NTS_BtnProcEnd2,
        NTS_DelayCombo1,        // 延时恢复右侧

        NTS_NearCar3 = 19,      // 右  
        NTS_NearCar3Noty,
        NTS_DlgOver3,
        NTS_BtnProcEnd3,
        NTS_DelayCombo2,        // 延时恢复左侧


        NTS_NearCar4 = 24,      // 左
        NTS_NearCar4Noty,
        NTS_DlgOver4,
        NTS_BtnProcEnd4,
        NTS_DlgOverHideTip,

        NTS_InTruckWay = 29,    // 进入超车道
        NTS_NearTruck,          // 接近卡车
        NTS_DlgOver5,           // 不对称按键
        NTS_BtnProcEnd5,        // 跳跃按键处理完毕

        NTS_ManyManyCarStart=33,     // 车很多的一分钟开始
        NTS_ManyManyCarEnd = 34,        // 开始
                                
        NTS_Gas = 35,           // 记录时间
        NTS_GasDlgWait = 36,    // 氮气提示等待
                                
        /// <summary>
        /// Implicitly 37; it sizes m_states and bounds GetState, so it must stay last.
        /// </summary>
        NTS_Count
    }
    /// <summary>
    /// One slot per NewTutState value. InitStates fills all 37 slots; before it runs, every slot is
    /// null.
    /// </summary>
    DetState<MenuToturialStart>[] m_states = new DetState<MenuToturialStart>[(int)NewTutState.NTS_Count];
    /// <summary>
    /// Passed unchanged to MenuInGameShower by _HideGasBar.
    /// </summary>
    int iShowItemsFlag = 2;

    /// <summary>
    /// Factory helpers: each call returns a new atom, so a helper used in several states gives each
    /// state its own instance.
    /// </summary>
    EventAtom<MenuToturialStart> _TCenter() { return new GoCenter< MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _TBtnProc() { return new StartBtnProc(); }

    /// <summary>
    /// Notify atoms pass the tutorial button enum, cast to int, as the InputKey parameter.
    /// </summary>
    EventAtom<MenuToturialStart> _TNotifyLeft() { return new InputKey(InputKey.EParaType.EIT_Notify , (int)MenuToturialStart.ETutCtrlBtn.EFB_Left); }
    EventAtom<MenuToturialStart> _TNotifyRight() { return new InputKey(InputKey.EParaType.EIT_Notify , (int)MenuToturialStart.ETutCtrlBtn.EFB_Right); }
    EventAtom<MenuToturialStart> _TNotifyJump() { return new InputKey(InputKey.EParaType.EIT_Notify , (int)MenuToturialStart.ETutCtrlBtn.EFB_Jump); }
    EventAtom<MenuToturialStart> _TPause() { return new Pause<MenuToturialStart>(true); }
    EventAtom<MenuToturialStart> _TContinue() { return new Pause<MenuToturialStart>(false); }
    EventAtom<MenuToturialStart> _TDlg(int iDlg) { return new ShowDlg(iDlg); }

    EventAtom<MenuToturialStart> _TManyCarOn() { return new ManyManyCar<MenuToturialStart>(this, true); }
    EventAtom<MenuToturialStart> _TManyCarOff() { return new ManyManyCar<MenuToturialStart>(this, false); }

    EventAtom <MenuToturialStart> _HideGasBar() { return new MenuInGameShower<MenuToturialStart>(false, iShowItemsFlag); }

    EventAtom<MenuToturialStart> _ShowTip1(int i) { return new ShowTip1<MenuToturialStart>(i); }
    EventAtom<MenuToturialStart> _HideTip1() { return new HideTip1<MenuToturialStart>(); }

    EventAtom<MenuToturialStart> _ShowTip2(int i) { return new ShowTip2<MenuToturialStart> (i); }
    EventAtom<MenuToturialStart> _HideTip2() { return new HideTip2<MenuToturialStart>(); }

    EventAtom<MenuToturialStart> _ShowTip3() { return new ShowTip3<MenuToturialStart>( ); }
    EventAtom<MenuToturialStart> _HideTip3() { return new HideTip3<MenuToturialStart>(); }

    EventAtom<MenuToturialStart> _LeftBtnHighlight() { return new leftbtnHighlight<MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _RightBtnHighlight() { return new rightbtnHighlight<MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _DouBtnHighlight( ) { return new doubtnHighlight<MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _JumpBtnHighlight() { return new jumpbtnHighlight<MenuToturialStart>(); }


    EventAtom<MenuToturialStart> _CancelDouBtnHighlight() { return new CancelDouBtnHighlight<MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _CancelRightBtnHighlight() { return new CancelRightBtnHighlight<MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _CancelJumpBtnHighlight() { return new CancelJumpBtnHighlight<MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _beginNewRacePanel() { return new beginnewracepanel<MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _speedUP() { return new speedUp<MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _speedUPWind() { return new speedUpWind<MenuToturialStart>(); }


    /// <summary>
    /// Input mode atoms: these InputKey modes take no button, so 0 is passed.
    /// </summary>
    EventAtom<MenuToturialStart> _TBtnNormal0() { return new InputKey(InputKey.EParaType.EIT_Normal0 , 0); }
    EventAtom<MenuToturialStart> _TBtnNormAllBtn() { return new InputKey(InputKey.EParaType.EIT_NormAllBtn1 , 0); }
    EventAtom<MenuToturialStart> _TForbidLeft() { return new InputKey(InputKey.EParaType.EIT_ForbidLeft , 0); }
    EventAtom<MenuToturialStart> _TForbidRight() { return new InputKey(InputKey.EParaType.EIT_ForbidRight , 0); }
    EventAtom<MenuToturialStart> _TEnableBtns() { return new Enablebtn<MenuToturialStart>(  ); }
    EventAtom<MenuToturialStart> _TForbidBtns() { return new InputKey(InputKey.EParaType.EIT_ForbidAll , 0); }

    EventAtom<MenuToturialStart> _MTA_update(int i) { return new mta_update<MenuToturialStart>(i); }

    EventAtom<MenuToturialStart> _playBGM() { return new playBGM<MenuToturialStart>(); }
    EventAtom<MenuToturialStart> _DelayCombo(bool dy) { return new delayCombo(dy); }
    EventAtom<MenuToturialStart> _ShowHand(bool isShow) { return new ShowHand<MenuToturialStart>(isShow); }

    public override void InitStates(MenuToturialStart t)
    {
        // The gold entry fires _MTA_update(0) at t.m_iGoldTipTrackIndex, the BGM entry plays music
        // after 0.5 s, and the gold delay entry highlights the double button with tip 1 page 0
        // after 3 s.
        m_states[(int)NewTutState.NTS_Gold] = new TrackDet<MenuToturialStart>(t.m_iGoldTipTrackIndex , _MTA_update(0));
        m_states[(int)NewTutState.NTS_BGMDelay] = new DelayTime<MenuToturialStart>(0.5f , _playBGM());

        m_states[(int)NewTutState.NTS_GoldDelay] = new DelayTime<MenuToturialStart>(3f , _DouBtnHighlight(), _ShowTip1(0));
        // At t.m_iPassCarTrackIndex this cancels the double-button highlight, forbids all buttons
        // and runs GoCenter. The zero-delay entry that follows hides tip 1 and fires
        // _MTA_update(1).
        m_states[(int)NewTutState.NTS_PassWay] = new TrackDet<MenuToturialStart>(t.m_iPassCarTrackIndex , _CancelDouBtnHighlight( ),  _TForbidBtns( ) , _TCenter()  );

        m_states[(int)NewTutState.NTS_PassWayDelay0] = new DelayTime<MenuToturialStart>(0 , _HideTip1() , _MTA_update(1) );

        // Car 0 within t.m_fCarDist highlights the double button, shows tip 1 page 1 and pauses.
        // DlgOver0 restores normal input, enables buttons and starts button handling. BtnProcEnd0
        // hides the tip, resumes and cancels the highlight.
        m_states[(int)NewTutState.NTS_NearCar0] = new CarDist(0 , t.m_fCarDist, _DouBtnHighlight(), _ShowTip1(1), _TPause());
        m_states[(int)NewTutState.NTS_DlgOver0] = new DelayTime<MenuToturialStart>(0 , _TBtnNormal0(),_TEnableBtns(), _TBtnProc());

        m_states[(int)NewTutState.NTS_BtnProcEnd0] = new BtnProcEndDet(_HideTip1(), _TContinue(), _CancelDouBtnHighlight());
        m_states[(int)NewTutState.NTS_CancleLight] = new DelayTime<MenuToturialStart>(0 , _CancelRightBtnHighlight() , _TBtnNormal0( ));


        m_states[(int)NewTutState.NTS_ToCenter] = new DelayTime<MenuToturialStart>(1f , _TForbidBtns( ) , _TCenter()  );

        // Cars 1 to 4 follow one pattern. CarDist highlights a side button and pauses; the Noty
        // entry restores normal input; DlgOver forbids the opposite side, notifies the expected
        // one and starts button handling; BtnProcEndDet resumes and forbids all buttons again.
        // Cars 1 and 3 expect right, cars 2 and 4 expect left.
        m_states[(int)NewTutState.NTS_NearCar1] = new CarDist(1 , t.m_fCarDist, _RightBtnHighlight(), _ShowTip1(2),  _TPause());
        m_states[(int)NewTutState.NTS_NearCar1Noty] = new DelayTime<MenuToturialStart>(0 , _TBtnNormal0() , null );
        m_states[(int)NewTutState.NTS_DlgOver1] = new DelayTime<MenuToturialStart>(0 , _TForbidLeft(), _TNotifyRight(), _TBtnProc());
        m_states[(int)NewTutState.NTS_BtnProcEnd1] = new BtnProcEndDet(_TContinue(), _CancelDouBtnHighlight(), _TForbidBtns());

        // Cars 2 to 4 also turn _DelayCombo on at the approach. The DelayCombo1, DelayCombo2 and
        // DlgOverHideTip entries turn it off again.
        m_states[(int)NewTutState.NTS_NearCar2] = new CarDist(2 , t.m_fCarDist, _LeftBtnHighlight(), _TPause(), _DelayCombo(true ));
        m_states[(int)NewTutState.NTS_NearCar2Noty] = new DelayTime<MenuToturialStart>(0 , _TBtnNormal0(), null );
        m_states[(int)NewTutState.NTS_DlgOver2] = new DelayTime<MenuToturialStart>(0 , _TForbidRight(), _TNotifyLeft(), _TBtnProc());
        m_states[(int)NewTutState.NTS_BtnProcEnd2] = new BtnProcEndDet(_TContinue(), _CancelDouBtnHighlight(), _TForbidBtns());
        m_states[(int)NewTutState.NTS_DelayCombo1] = new DelayTime<MenuToturialStart>(0 , _DelayCombo(false), null);

        m_states[(int)NewTutState.NTS_NearCar3] = new CarDist(3 , t.m_fCarDist, _RightBtnHighlight( ), _TPause(), _DelayCombo( true ));
        m_states[(int)NewTutState.NTS_NearCar3Noty] = new DelayTime<MenuToturialStart>(0 , _TBtnNormal0(), null );
        m_states[(int)NewTutState.NTS_DlgOver3] = new DelayTime<MenuToturialStart>(0 , _TForbidLeft(), _TNotifyRight(), _TBtnProc());
        m_states[(int)NewTutState.NTS_BtnProcEnd3] = new BtnProcEndDet(_TContinue(), _CancelDouBtnHighlight(), _TForbidBtns());
        m_states[(int)NewTutState.NTS_DelayCombo2] = new DelayTime<MenuToturialStart>(0 , _DelayCombo(false), null);

        m_states[(int)NewTutState.NTS_NearCar4] = new CarDist(4 , t.m_fCarDist, _LeftBtnHighlight( ), _TPause(), _DelayCombo( true ));
        m_states[(int)NewTutState.NTS_NearCar4Noty] = new DelayTime<MenuToturialStart>(0 , _TBtnNormal0(), null );
        m_states[(int)NewTutState.NTS_DlgOver4] = new DelayTime<MenuToturialStart>(0, _TForbidRight(), _TNotifyLeft(), _TBtnProc());
        m_states[(int)NewTutState.NTS_BtnProcEnd4] = new BtnProcEndDet(_TContinue(), _CancelDouBtnHighlight(), _TForbidBtns());

        // Closes the car section: hides tip 1, turns _DelayCombo off and fires _MTA_update(2).
        m_states[(int)NewTutState.NTS_DlgOverHideTip] = new DelayTime<MenuToturialStart>(0, _HideTip1( ), _DelayCombo( false ), _MTA_update(2));


        // Unlike the other TrackDet entries, this one uses the fixed track index 4 rather than a
        // value read from t.
        m_states[(int)NewTutState.NTS_InTruckWay] = new TrackDet<MenuToturialStart>(4 , _TForbidBtns());

        // The truck is car number 5 and uses t.m_fTruckDist instead of t.m_fCarDist.
        m_states[(int)NewTutState.NTS_NearTruck] = new CarDist(5 , t.m_fTruckDist , _TPause());

        // After 0.1 s, the jump button is highlighted with the hand shown and button handling
        // starts. BtnProcEnd5 resumes and removes both the highlight and the hand.
        m_states[(int)NewTutState.NTS_DlgOver5] = new DelayTime<MenuToturialStart>(0.1f , _JumpBtnHighlight() , _ShowHand(true) , _TBtnProc());
        m_states[(int)NewTutState.NTS_BtnProcEnd5] = new BtnProcEndDet(_TContinue() , _CancelJumpBtnHighlight() , _ShowHand(false));

        // Many-cars entries: on after 0.5 s and off after 1.6 s, each with one atom and its other
        // slots null.
        m_states[(int)NewTutState.NTS_ManyManyCarStart] = new DelayTime<MenuToturialStart>(0.5f , _TManyCarOn()
            , null, null
            );
        m_states[(int)NewTutState.NTS_ManyManyCarEnd] =  new DelayTime<MenuToturialStart>( 1.6f, _TManyCarOff( ) , null,null);


        // GasDet fires _MTA_update(3). The wait entry, after 2 s, runs _HideGasBar, opens the new
        // race panel and fires _MTA_update(4).
        m_states[(int)NewTutState.NTS_Gas] = new GasDet<MenuToturialStart>(_MTA_update(3), null , null );
        m_states[(int)NewTutState.NTS_GasDlgWait] = new DelayTime<MenuToturialStart>(2f, _HideGasBar(),_beginNewRacePanel(), _MTA_update(4) );
    }

    public override DetState<MenuToturialStart> GetState(int iTutState)
    {
        // Any index outside 0 to 36 returns null instead of throwing; in range, the result is null
        // only if InitStates has not run yet.
        if (iTutState >=0 && iTutState < (int)NewTutState.NTS_Count)
        {
            return m_states[iTutState];
        }

        return null;
    }

    public override AtomUpdater<MenuToturialStart> Create(AtomUpdater<MenuToturialStart>.EType eType)
    {
        AtomUpdater<MenuToturialStart> ret = null;

        // Only EUpdater_MCR yields an updater, a ManyManyCarUd; every other type returns null.
        switch (eType)
        {
            case AtomUpdater<MenuToturialStart>.EType.EUpdater_MCR: ret = new ManyManyCarUd<MenuToturialStart>(); break;
        }

        return ret;
    }
}
