/*
 * Computes how fast a drifting car slides sideways across the lane, and decides when the drift
 * ends. _CalcuDriftLaneMove either clears all drift state or calls _CalcuDriftingLaneMoveSpeed.
 * That method turns the input directions into signed press timers through
 * _CalcuDriftPressOffsetSpeed and samples speed curves from the car parameters. It adds a drift, a
 * steer and a bend component into mOffsetSpeed. Timers and smoothing velocities persist in fields
 * between calls, so each call advances them by deltaTime.
 */
using UnityEngine;

public class NssRaceCarDriftCtrl_1 : NssRaceCarDriftCtrl
{
    /// <summary>
    /// Bend ratio and car speed are scaled by these two factors to give the off-centre push in a
    /// bend; for example, bend ratio 0.5 and speed 100 give 3.5 and 1.
    /// </summary>
    const float OFFCENTER_SPEED_BEND_COEF = 7f;
    const float OFFCENTER_SPEED_VEL_COEF = 0.01f;
    /// <summary>
    /// Seconds with no bend and no press, after a bend was met, before the drift is force-ended.
    /// </summary>
    const float BEND_LEAVE_DRIFTTIME = 0.5f;
    const float BEND_SPEED_DUMPTIME = 0.6f;
    const float DRIFT_OFFSET_SPEED_LERPTIME = 0.4f;

    /// <summary>
    /// Chosen only while mDriftStep is 0; later calls keep sampling whichever curve was picked
    /// then.
    /// </summary>
    protected bool mSampleBendDriftOffsetSpeedCurve;

    float mBendSpeed;
    float mBendSpeedDampVel;

    float mDriftOffsetSpeed;
    bool mDriftOffsetSpeedDamping;
    float mDriftOffsetSpeedDampVel;
    bool mDriftOffsetSpeedLerping;
    float mDriftOffsetSpeedLerpVel;

    float mSteerOffsetSpeed;

    /// <summary>
    /// Clamp limit for the drift press timer, taken from the duration of the selected curve.
    /// </summary>
    float mDriftSpeedMaxTime;
    float mSteerSpeedMaxTime;
    float mDriftEndTimer;

    bool mBendDrifting;
    bool mIsOppDrifting;

    float mCurrSteerSpeedSign;
    float mSteerPressTimeCoef;
    float mCurrDriftSpeedSign;
    float mDriftPressTimeCoef;

    bool mBendLeaveDrifting;
    float mBendLeaveDriftingTime;

    /// <summary>
    /// When not drifting, every timer, sign and smoothing flag is zeroed, so the next drift starts
    /// from rest with no leftover sign or lerp.
    /// </summary>
    protected override void _CalcuDriftLaneMove(bool isDrifting, float deltaTime)
    {
        if (!isDrifting)
        {
            mOffsetSpeed = 0;

            mCurrDriftSpeedSign = 0;
            mDriftPressTimeCoef = 0;

            mCurrSteerSpeedSign = 0;
            mSteerPressTimeCoef = 0;

            mDriftOppDumping = false;
            mDriftEndTimer = 0;

            mBendSpeed = 0;

            mDriftOffsetSpeed = 0;
            mSteerOffsetSpeed = 0;

            mBendLeaveDrifting = false;
            mBendLeaveDriftingTime = 0;

            mDriftOffsetSpeedDamping = false;

            mIsOppDrifting = false;
            mSampleBendDriftOffsetSpeedCurve = false;
        }
        else
        {
            _CalcuDriftingLaneMoveSpeed(deltaTime);
        }
    }

    protected void _CalcuDriftingLaneMoveSpeed(float deltaTime)
    {
        var driftDir = mInput.GetDriftingDir();
        var pressDir = mInput.GetDriftingPressingDir();
        var steerDir = mInput.GetDriftingSteeringDir();
        var bendDir = mInput.GetDriftingBendDir();
        float bendSign = NssTools.GetBendSign(bendDir);
        float driftSign = NssTools.GetSteerDirSign(driftDir);
        float pressSign = NssTools.GetSteerDirSign(pressDir);
        float steerSign = NssTools.GetSteerDirSign(steerDir);

        // Opposite drifting means the drift or press direction has the sign opposite to the bend;
        // a zero sign on either side never counts.
        mIsOppDrifting = (driftSign * bendSign < 0) || (pressSign * bendSign < 0);

        if (mInput.mActionParam != null && mInput.mActionParam.mDriftStep == 0)
        {
            mBendDrifting = bendDir != TrackBendDir.None;

            bool useBendDriftCurve = false;
            // The bend curve needs a bend, a drift that does not oppose it, and enough space;
            // otherwise the plain drift curve is used.
            if (mBendDrifting && !mIsOppDrifting && _IsDriftEnoughSpace())
            {
                useBendDriftCurve = true;

                mDriftSpeedMaxTime = mCar.GetParamsWrap().mBendDriftOffsetSpeedCurve.mDuration;
                mSampleBendDriftOffsetSpeedCurve = true;
            }

            if (!useBendDriftCurve)
            {
                mDriftSpeedMaxTime = mCar.GetParamsWrap().mDriftOffsetSpeedCurve.mDuration;
                mSampleBendDriftOffsetSpeedCurve = false;
            }
        }

        float offsetPressDuration = _CalcuDriftPressOffsetSpeed(pressSign, ref mCurrDriftSpeedSign, ref mDriftPressTimeCoef, mDriftSpeedMaxTime, deltaTime);

        float offsetSpeedSign = 0;
        float offsetSpeed = 0;
        if (mSampleBendDriftOffsetSpeedCurve)
        {
            offsetSpeed = mCar.GetParamsWrap().SampleBendDriftOffsetSpeed(offsetPressDuration);
        }
        else
        {
            offsetSpeed = mCar.GetParamsWrap().SampleDriftOffsetSpeed(offsetPressDuration);
        }

        // Outside bends, negative curve samples are cut to zero, so the sign comes only from
        // mCurrDriftSpeedSign.
        if (bendDir == TrackBendDir.None)
        {
            offsetSpeed = Mathf.Clamp(offsetSpeed, 0, Mathf.Infinity);
        }

        offsetSpeedSign = mCurrDriftSpeedSign;
        var driftOffsetSpeed = offsetSpeedSign * offsetSpeed;

        //第一次漂移
        if(Mathf.Abs(mDriftOffsetSpeed) < 0.0001f 
            && Mathf.Abs(driftOffsetSpeed) > 0.001f
            && !mBendDrifting)
        {
            mDriftOffsetSpeedLerping = true;
        }

        //平滑阻尼过渡
        if(mDriftOffsetSpeedLerping)
        {
            mDriftOffsetSpeed = NssTools.SmoothDamp(mDriftOffsetSpeed, driftOffsetSpeed, ref mDriftOffsetSpeedLerpVel, DRIFT_OFFSET_SPEED_LERPTIME, Mathf.Infinity, deltaTime);
            if(Mathf.Abs(driftOffsetSpeed - mDriftOffsetSpeed) < 0.001f)
            {
                mDriftOffsetSpeedLerping = false;
            }
        }


        // An opposite-drift turn switches to damping over the turn duration; this is checked after
        // the lerp, so damping has the last word that frame.
        if (mStartOppDriftTurning)
        {
            mDriftOffsetSpeedDamping = true;
        }

        if (mDriftOffsetSpeedDamping)
        {
            mDriftOffsetSpeed = NssTools.SmoothDamp(
                    mDriftOffsetSpeed
                    , driftOffsetSpeed
                    , ref mDriftOffsetSpeedDampVel
                    , mInput.mDriftOppTurnDuration
                    , Mathf.Infinity
                    , deltaTime
                );

            if(Mathf.Abs(driftOffsetSpeed - mDriftOffsetSpeed) < 0.001f)
            {
                mDriftOffsetSpeedDamping = false;
            }
        }

        // With neither smoothing active, the target is taken as is.
        if(!mDriftOffsetSpeedDamping
            && !mDriftOffsetSpeedLerping)
        {
            mDriftOffsetSpeed = driftOffsetSpeed;
        }

        // The steer timer is clamped by the steer curve's mMaxValue, not by its duration.
        mSteerSpeedMaxTime = mCar.GetParamsWrap().mDriftSteerOffsetSpeedCurve.mMaxValue;

        float offsetSteerDuration = _CalcuDriftPressOffsetSpeed(steerSign, ref mCurrSteerSpeedSign, ref mSteerPressTimeCoef, mSteerSpeedMaxTime, deltaTime);
        offsetSpeed = mCar.GetParamsWrap().SampleDriftSteerOffsetSpeed(offsetSteerDuration);
        offsetSpeedSign = mCurrSteerSpeedSign;
        mSteerOffsetSpeed = offsetSpeedSign * offsetSpeed;

        //弯道的离心力
        if (bendDir != TrackBendDir.None)
        {
            if (!mIsOppDrifting)
            {
                float carSpeed = mInput.mCarSpeed * OFFCENTER_SPEED_VEL_COEF;
                float bendSpeed = mInput.mActionParam.mBendRatio * OFFCENTER_SPEED_BEND_COEF;
                float bendRadCoef = mCar.GetParamsWrap().SampleBendDriftProgressCoef(mInput.mActionParam.mBendProgress);
                mBendSpeed = -bendSign * bendSpeed * carSpeed * bendRadCoef;
            }
            else
            {
                // Opposing: the bend speed is not replaced; the acceleration from
                // _CalcuOffCenterAccFromBend is added to it each call.
                float addBendAcc = 0f;
                _CalcuOffCenterAccFromBend(ref addBendAcc);
                float addBendSpeed = addBendAcc * deltaTime;
                mBendSpeed += addBendSpeed;
            }

            mBendLeaveDrifting = true;

        }
        else
        {
            // After a bend, the leftover push decays toward zero over about 0.6 seconds.
            mBendSpeed = NssTools.SmoothDamp(mBendSpeed, 0f, ref mBendSpeedDampVel, BEND_SPEED_DUMPTIME, Mathf.Infinity, deltaTime);
        }

        mOffsetSpeed = mDriftOffsetSpeed + mSteerOffsetSpeed + mBendSpeed;

        if (!mDriftOppDumping)
        {
            // Steering against the drift with no press turns the drift rotation back to identity.
            // Steering that no longer opposes restores mDriftMaxRot.
            if (steerSign * driftSign < 0 && pressDir == VehicleSteerDir.None)
            {
                mDriftOppDumping = true;
                _ContinueDriftTurn(mDriftRot, Quaternion.identity, mInput.mDriftOppSteerDuration);
            }
        }
        else
        {
            if (steerSign * driftSign >= 0)
            {
                _ContinueDriftTurn(mDriftRot, mDriftMaxRot, mInput.mDriftOppSteerDuration);
                mDriftOppDumping = false;
            }
        }

        // Either condition must hold for longer than mDriftLeaveTime in a row; any call without
        // one resets the timer.
        bool forceEndCond = pressDir == VehicleSteerDir.None && steerDir == VehicleSteerDir.None && bendDir == TrackBendDir.None;
        bool directionEndCond = Mathf.Abs(mOffsetSpeed) < 0.3f;

        VehicleDriftEndType endType = VehicleDriftEndType.None;
        if (forceEndCond || directionEndCond)
        {
            mDriftEndTimer += deltaTime;
            if (mDriftEndTimer > mInput.mDriftLeaveTime)
            {
                endType = VehicleDriftEndType.CodeForceEnd;
            }
        }
        else
        {
            mDriftEndTimer = 0;
        }

        // Checked after the timer, so OppSteerOverHead replaces CodeForceEnd when the rotation is
        // within mDriftLeaveAngle of identity.
        if (mDriftOppDumping)
        {
            float deltaAngle = Quaternion.Angle(mDriftRot, Quaternion.identity);
            if (deltaAngle < mInput.mDriftLeaveAngle)
            {
                mDriftOppDumping = false;
                endType = VehicleDriftEndType.OppSteerOverHead;
            }
        }

        // This timer is not reset when a bend reappears, so gaps without a bend add up until it
        // fires or the drift stops.
        if(mBendLeaveDrifting && bendDir == TrackBendDir.None && pressDir == VehicleSteerDir.None)
        {
            mBendLeaveDriftingTime += deltaTime;
            if(mBendLeaveDriftingTime > BEND_LEAVE_DRIFTTIME)
            {
                mBendLeaveDriftingTime = 0;
                endType = VehicleDriftEndType.CodeForceEnd;
            }
        }

        if (endType != VehicleDriftEndType.None)
        {
            _ToggleDriftingEnd(endType);
        }

    }

    /// <summary>
    /// Keeps a signed press timer and returns its size as the curve sample time. Input moves it by
    /// sign×deltaTime within ±maxPressTime; with no input it moves back toward zero at one unit per
    /// second. For example, with max 0.5, 0.3 s right gives 0.3, then 0.4 s left gives -0.1 and
    /// returns 0.1.
    /// </summary>
    private float _CalcuDriftPressOffsetSpeed(float currSign, ref float outSign, ref float pressTimeCoef, float maxPressTime, float deltaTime)
    {
        if (Mathf.Abs(currSign) > 0.001f)
        {
            pressTimeCoef = Mathf.Clamp(pressTimeCoef + currSign * deltaTime, -maxPressTime, maxPressTime);
        }
        else
        {
            pressTimeCoef = Mathf.MoveTowards(pressTimeCoef, 0, deltaTime);
        }

        float absCoef = Mathf.Abs(pressTimeCoef);
        if (absCoef > 0.00001f)
        {
            // outSign follows the timer's sign. At zero it keeps its previous value, and the
            // caller multiplies it by a zero-time curve sample.
            outSign = pressTimeCoef / absCoef;
        }
        else
        {
            absCoef = 0f;
        }

        return absCoef;

    }
}
