/// <summary>
/// Steps of one drift round: start show (start camera), start skills, count down, racing, the end
/// show once the player's car finishes (the result is sent to the server), and the end menu once
/// the server has answered. Each step starts the modules that own it.
/// </summary>
public class InGameMgr : MonoBaseModule, IInGameMgr
{
    /// <summary>
    /// Starts at None. Start moves it to InGameStart, and Release puts it back to None.
    /// </summary>
    private InGameStep mCurStep = InGameStep.None;

    public InGameStep GetCurStep()
    {
        return mCurStep;
    }

    /// <summary>
    /// Entering the step already current does nothing.
    /// </summary>
    public void EnterStep(InGameStep NextStep)
    {
        if (NextStep == mCurStep)
        {
            return;
        }
        Logger.DebugLog("[InGameMgr]EnterStep " + NextStep);
        // The step is stored before its modules are started, so a module that reads GetCurStep
        // during the switch already sees the new step.
        mCurStep = NextStep;
        // A step with no case here, such as InGameStart or None, only changes mCurStep.
        switch (NextStep)
        {
            case InGameStep.StartShow:
                {
                    ICameraMgr cameraMgr = GamePub.GetInstance().GetModule<ICameraMgr>();
                    // Each module is looked up when it is needed and skipped if it is absent, so a
                    // scene without it still moves on to the step.
                    if (cameraMgr != null)
                    {
                        cameraMgr.ChangeToStartShowCamera();
                    }
                }
                break;
            case InGameStep.StartSkill:
                {
                    IViewInGameDrift view = GamePub.GetInstance().GetModule<IViewInGameDrift>();
                    if (view != null)
                    {
                        view.ShowMenuStartSkill(true);
                    }
                }
                break;
            case InGameStep.CountDown:
                {
                    IViewInGameDrift view = GamePub.GetInstance().GetModule<IViewInGameDrift>();
                    if (view != null)
                    {
                        // The start-skill menu is hidden before the in-game menu is shown. The
                        // countdown starts only if the in-game menu exists.
                        view.ShowMenuStartSkill(false, true);
                        view.ShowMenuInGame(true);
                    }
                    if (MenuComponent<dwMenuInGame>.HasInstance)
                    {
                        MenuComponent<dwMenuInGame>.Instance.StartCountDown();
                    }
                }
                break;
            case InGameStep.InRacing:
                {
                    IDataStatisticsMgr dataMgr = GamePub.GetInstance().GetModule<IDataStatisticsMgr>();
                    if (dataMgr != null)
                    {
                        dataMgr.OnStartRacing();
                    }
                    IActorMgr actorMgr = GamePub.GetInstance().GetModule<IActorMgr>();
                    if (actorMgr != null)
                    {
                        actorMgr.OnRacingBegin();
                    }
                    IInputModule input = GamePub.GetInstance().GetModule<IInputModule>();
                    if (input != null)
                    {
                        input.StartUpdateInput();
                    }
                    IN2oMgr n2oMgr = GamePub.GetInstance().GetModule<IN2oMgr>();
                    if (n2oMgr != null)
                    {
                        n2oMgr.StartN2oMgrUpdate(true);
                    }
                }
                break;
            case InGameStep.EndedShow:
                {
                    IDataStatisticsMgr dataMgr = GamePub.GetInstance().GetModule<IDataStatisticsMgr>();
                    if (dataMgr != null)
                    {
                        dataMgr.OnFinishRacing();
                    }
                    IN2oMgr n2oMgr = GamePub.GetInstance().GetModule<IN2oMgr>();
                    if (n2oMgr != null)
                    {
                        n2oMgr.StartN2oMgrUpdate(false);
                    }
                    ICameraMgr cameraMgr = GamePub.GetInstance().GetModule<ICameraMgr>();
                    if (cameraMgr != null)
                    {
                        cameraMgr.ChangeToEndShowCamera();
                    }
                    // The end request is sent after N2o updates and the race statistics stop.
                    // EndedMenu later reads the reply from stCSResDriftEndRound.
                    dwNetWorkManager.RequestEndGameDrift();
                }
                break;
            case InGameStep.EndedMenu:
                {
                    IViewInGameDrift view = GamePub.GetInstance().GetModule<IViewInGameDrift>();
                    if (view != null)
                    {
                        view.ShowMenuInGame(false);
                    }
                    IViewGameEndDrift endView = GamePub.GetInstance().GetModule<IViewGameEndDrift>();
                    // With no server reply yet, the in-game menu is still hidden but no end view
                    // is shown.
                    if (endView != null && dwNetWorkManager.stCSResDriftEndRound != null)
                    {
                        endView.ShowViewGameEndUI(dwNetWorkManager.stCSResDriftEndRound);
                    }
                }
                break;
        }
    }

    void Start()
    {
        // Start only marks the step. No module is touched until Update moves on to StartShow.
        EnterStep(InGameStep.InGameStart);
    }

    /// <summary>
    /// The start show begins on the first frame after every module has started, so the cars and
    /// cameras exist.
    /// </summary>
    void Update()
    {
        if (mCurStep == InGameStep.InGameStart)
        {
            EnterStep(InGameStep.StartShow);
        }
    }

    public override void Release()
    {
        // Release sets the step directly, without EnterStep, so no module is notified. Update does
        // not start the show again until InGameStart is entered.
        mCurStep = InGameStep.None;
    }
}
