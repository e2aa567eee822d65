using UnityEngine;
using Protocol;

/// <summary>
/// Step machine of the item-race tutorial. Each talk step shows for a while; the welcome, QTE, move
/// and follow-car talks then end by themselves, the missile and rush-skill talks end when the
/// player uses the item or the skill (the HUD moves them on). After each end step the next talk
/// follows; the finish talk ends the tutorial and the race.
/// </summary>
public static class irItemRaceTutorialMgr
{
    /// <summary>Seconds a talk shows before it counts as finished.</summary>
    const float DefaultTalkTime = 3f;
    /// <summary>Seconds between an end step and the next talk.</summary>
    const float StepGap = 2f;

    /// <summary>True until the player has done the item-race guide once.</summary>
    public static bool bInTutorialMode = true;

    static ENMIRTUTORIALMODE mCurStep = ENMIRTUTORIALMODE.GameBegin;
    static float mStepTime = 0f;
    static float mTalkTime = DefaultTalkTime;

    static bool mHasPending = false;
    static ENMIRTUTORIALMODE mPendingStep;
    static float mPendingDelay;
    static float mPendingTalkTime;

    public static void InitIRTutorial()
    {
        mCurStep = ENMIRTUTORIALMODE.GameBegin;
        mStepTime = 0f;
        mTalkTime = DefaultTalkTime;
        mHasPending = false;
    }

    public static bool InStep(ENMIRTUTORIALMODE step)
    {
        return mCurStep == step;
    }

    /// <summary>The talk of the current step has been shown long enough.</summary>
    public static bool IsFinishTalk()
    {
        return mStepTime >= mTalkTime;
    }

    /// <summary>
    /// Enters the step after delay seconds; talkTime is how long its talk shows (the default when 0).
    /// </summary>
    public static void PreEnterTutorialStep(ENMIRTUTORIALMODE step, float delay, float talkTime)
    {
        mPendingStep = step;
        mPendingDelay = delay;
        mPendingTalkTime = talkTime > 0f ? talkTime : DefaultTalkTime;
        mHasPending = true;
        if (delay <= 0f)
        {
            EnterPendingStep();
        }
    }

    static void EnterPendingStep()
    {
        mHasPending = false;
        mCurStep = mPendingStep;
        mStepTime = 0f;
        mTalkTime = mPendingTalkTime;
        OnEnterStep(mCurStep);
    }

    static void OnEnterStep(ENMIRTUTORIALMODE step)
    {
        MenuInGameIR hud = MenuComponent<MenuInGameIR>.HasInstance ? MenuComponent<MenuInGameIR>.Instance : null;
        switch (step)
        {
            case ENMIRTUTORIALMODE.Move_Talk:
                if (hud != null) hud.irShowSteerTutrial(true);
                break;
            case ENMIRTUTORIALMODE.Move_End:
                if (hud != null) hud.irShowSteerTutrial(false);
                break;
            case ENMIRTUTORIALMODE.RushSkill_Talk:
                if (hud != null) hud.irShowSkillButton1(true);
                break;
            case ENMIRTUTORIALMODE.Tutorial_End:
                bInTutorialMode = false;
                if (irItemRaceManager.Instance)
                {
                    irItemRaceManager.Instance.gameState = IR_GAME_STATE.IR_GAME_STATE_OVER;
                }
                break;
        }
    }

    /// <summary>Driven every frame by irItemRaceManager while the tutorial runs.</summary>
    public static void Update()
    {
        if (mHasPending)
        {
            mPendingDelay -= Time.deltaTime;
            if (mPendingDelay <= 0f)
            {
                EnterPendingStep();
            }
            return;
        }

        mStepTime += Time.deltaTime;
        switch (mCurStep)
        {
            case ENMIRTUTORIALMODE.Welcome_Talk:
            case ENMIRTUTORIALMODE.QTE_Talk:
            case ENMIRTUTORIALMODE.Move_Talk:
            case ENMIRTUTORIALMODE.FollowCar_Talk:
                if (IsFinishTalk())
                {
                    PreEnterTutorialStep(mCurStep + 1, 0f, 0f);
                }
                break;
            case ENMIRTUTORIALMODE.Finish_Talk:
                if (IsFinishTalk())
                {
                    PreEnterTutorialStep(ENMIRTUTORIALMODE.Tutorial_End, 0f, 0f);
                }
                break;
            case ENMIRTUTORIALMODE.Welcome_End:
            case ENMIRTUTORIALMODE.QTE_End:
            case ENMIRTUTORIALMODE.Move_End:
            case ENMIRTUTORIALMODE.Missiles_End:
            case ENMIRTUTORIALMODE.FollowCar_End:
                PreEnterTutorialStep(mCurStep + 1, StepGap, 0f);
                break;
        }
    }
}
