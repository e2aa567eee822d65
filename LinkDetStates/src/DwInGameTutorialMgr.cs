/// <summary>
/// The drift race's in-game tutorial (the tutorial round of dwNetWorkManager): its steps only move
/// forward, in EDWTUTORIALSTEP order, until Tutorial_End. A talk step (odd values) holds the race
/// for the player: only the inputs that answer it (move, drift, N2O talks) are let through. Plain
/// N2O is locked until its own talk is reached.
/// </summary>
public class DwInGameTutorialMgr : MonoBaseModule, IDwInGameTutorialMgr
{
    private EDWTUTORIALSTEP mCurStep = EDWTUTORIALSTEP.GameBegin;

    public void TryEnterTutorialStep(EDWTUTORIALSTEP eStep)
    {
        if (InTutorial() && eStep > mCurStep)
        {
            Logger.DebugLog("[DwInGameTutorialMgr]Step " + eStep);
            mCurStep = eStep;
        }
    }

    public bool InTutorial()
    {
        return dwNetWorkManager.bTutorialGame && mCurStep != EDWTUTORIALSTEP.Tutorial_End;
    }

    public bool InStep(EDWTUTORIALSTEP eStep)
    {
        return InTutorial() && mCurStep == eStep;
    }

    public bool IsPause()
    {
        return InTutorial() && ((int)mCurStep & 1) == 1;
    }

    public bool CanInPutUIMessage()
    {
        if (!IsPause())
        {
            return true;
        }
        return mCurStep == EDWTUTORIALSTEP.Move_Talk || mCurStep == EDWTUTORIALSTEP.Drift_Talk
            || mCurStep == EDWTUTORIALSTEP.MiniBoost_Talk || mCurStep == EDWTUTORIALSTEP.N2oUse_Talk
            || mCurStep == EDWTUTORIALSTEP.SuperN2o_Talk;
    }

    public bool CanUseN2o()
    {
        return !InTutorial() || mCurStep >= EDWTUTORIALSTEP.N2oUse_Talk;
    }

    public override void Release()
    {
        mCurStep = EDWTUTORIALSTEP.GameBegin;
    }
}
