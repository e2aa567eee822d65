using System;
using UnityEngine;
using Protocol;

/// <summary>
/// Start QTE of the item race, shown with the countdown: the press window opens PreActiveTime
/// seconds before the start (the pre-active handler fires then); a press close to the start is
/// perfect, a bit further off good, and a press before the window or none at all fails. The result
/// is handed over once, for the local player.
/// </summary>
public class irQTEBase : MonoBehaviour
{
    public float CountDownTime = 3f;
    public float PreActiveTime = 1f;
    public float PerfectWindow = 0.1f;
    public float GoodWindow = 0.3f;

    private Func<bool> mInputHandler;
    private Action<IR_RACESTART_QTERESULT, uint> mResultHandler;
    private Action mPreActiveHandler;

    private bool mActive = false;
    private bool mPreActivated = false;
    private float mElapsed = 0f;

    public void SetHandlers(Func<bool> inputHandler, Action<IR_RACESTART_QTERESULT, uint> resultHandler, Action preActiveHandler)
    {
        mInputHandler = inputHandler;
        mResultHandler = resultHandler;
        mPreActiveHandler = preActiveHandler;
    }

    public void Activate()
    {
        mActive = true;
        mPreActivated = false;
        mElapsed = 0f;
    }

    void Update()
    {
        if (!mActive)
        {
            return;
        }
        mElapsed += Time.deltaTime;
        float toStart = CountDownTime - mElapsed;

        if (!mPreActivated && toStart <= PreActiveTime)
        {
            mPreActivated = true;
            if (mPreActiveHandler != null)
            {
                mPreActiveHandler();
            }
        }

        bool pressed = mInputHandler != null && mInputHandler();
        if (pressed)
        {
            float offset = Mathf.Abs(toStart);
            if (!mPreActivated)
            {
                Finish(IR_RACESTART_QTERESULT.IR_RACESTART_QTERESULT_FAIL);
            }
            else if (offset <= PerfectWindow)
            {
                Finish(IR_RACESTART_QTERESULT.IR_RACESTART_QTERESULT_PERFRCT);
            }
            else if (offset <= GoodWindow)
            {
                Finish(IR_RACESTART_QTERESULT.IR_RACESTART_QTERESULT_GOOD);
            }
            else
            {
                Finish(IR_RACESTART_QTERESULT.IR_RACESTART_QTERESULT_FAIL);
            }
        }
        else if (toStart < -GoodWindow)
        {
            Finish(IR_RACESTART_QTERESULT.IR_RACESTART_QTERESULT_FAIL);
        }
    }

    void Finish(IR_RACESTART_QTERESULT result)
    {
        mActive = false;
        if (mResultHandler != null)
        {
            mResultHandler(result, ssPlayerInfo.ID);
        }
        // The countdown display stays until the start, then goes.
        Destroy(gameObject, Mathf.Max(0f, CountDownTime - mElapsed) + 0.5f);
    }
}
